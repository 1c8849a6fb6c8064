/*
 * Rebuilds the media gateway form with renumbered copies of existing gateway records, following
 * the gateway number mapping. The form is opened twice: m_oldMediaGateway is searched, and
 * m_newMediaGateway is emptied and refilled with one copy per mapping row. Gateways not named in
 * the mapping are therefore absent from the saved form. Any exception, including a missing gateway
 * or a non-numeric number, aborts without saving.
 */
using System;
using System.Collections;

using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// Summary description for ReplaceGatewayNumberStep.
	/// </summary>
	[StepAction(BaseStep.Actions.ReplaceGatewayNumber)]
	public class ReplaceGatewayNumberStep : UpdateRecordsStep
	{
		protected TableRecords m_oldMediaGateway;
		protected TableRecords m_newMediaGateway;

		protected override bool OnRun()
		{
			// With no mapping the step logs a message and succeeds.
			if (AbstractDataset.Instance.GatewayNumberMapping == null 
				|| AbstractDataset.Instance.GatewayNumberMapping.Count < 1)
			{
				Log.Instance().LogEvent(m_stepRow, true, "No gateway numbers are specified.");
				return true;
			}

			string mediaGatewayName = m_targetSwitch.GetPath(AbstractDataset.Instance.MediaGateway.Name);
			m_oldMediaGateway = BaseDevice.OpenForm(mediaGatewayName);
			if (m_oldMediaGateway == null)
			{
				return false;
			}
			string mediaGatewayFilename = m_targetSwitch.GetPath(AbstractDataset.Instance.MediaGateway.Name);
			m_newMediaGateway = BaseDevice.OpenForm(mediaGatewayFilename);
			// A failed second load is treated as a warning with success, while a failed first load
			// returns false.
			if (m_newMediaGateway == null)
			{
				Log.Instance().LogEvent(
					Severity.Warning,
					m_stepRow,
					true,
					"Could not find media gateway form!");

				return true;
			}

			try
			{
				// Clearing must precede the rebuild, since new records are only ever added.
				m_newMediaGateway.Clear();
				ReplaceMediaGateway();
			}
			catch(Exception e)
			{
				Log.Instance().LogEvent(
					Severity.Error,
					m_stepRow,
					true,
					"Failed to replace media gateway! {0}",
					e.Message);

				return false;
			}

			return BaseDevice.SaveForm(m_newMediaGateway, mediaGatewayFilename);
		}

		private void ReplaceMediaGateway()
		{
			ArrayList rows = AbstractDataset.Instance.GatewayNumberMapping.MappingTableRows;
			for (int i = 0; i < rows.Count; i++)
			{
				MappingTableRow row = (MappingTableRow)rows[i];
				TableRecord oldRecord = FindRecord(row.OldValue);
				if (oldRecord != null)
				{
					// The copy keeps every field of the old record except the number, which is
					// overwritten with the mapped value. Records are added in mapping-row order.
					TableRecord newRecord = new TableRecordClass();
					TableRecords.CopyRecord(oldRecord, newRecord);					
					newRecord.Set(AbstractDataset.Instance.MediaGateway.NumberFid, row.NewValue);
					BaseDevice.SetGenerated(newRecord, false);
					m_newMediaGateway.Add(newRecord);
				}
			}
		}

		/// <summary>
		/// Compares numbers as integers, so "007" matches "7". int.Parse throws on non-numeric
		/// text. This method never returns null: it either returns a record or throws.
		/// </summary>
		private TableRecord FindRecord(string oldNumber)
		{
			foreach (TableRecord record in m_oldMediaGateway)
			{
				string value = record.Get(AbstractDataset.Instance.MediaGateway.NumberFid);
				if (record.Has(AbstractDataset.Instance.MediaGateway.NumberFid)
					&& (int.Parse(value) == int.Parse(oldNumber)))
				{
					return record;
				}
			}

			throw new System.ArgumentException(string.Format(
				"Media Gateway {0} not found! Media Gateway records must be created by the user!", oldNumber));
		}
	}
}
