/*
 * Rebuilds the shared gateway number mapping from the target switch's media gateway form. Each
 * record's gateway number becomes an old value and the record's 1-based position a new value, both
 * left-padded with zeros to three digits. A record without a number stops the run with an error.
 */
using System;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	using Galdevia.ProVision.Common.CommonData;
	using Galdevia.ProVision.Common.CommonData.Second_Layer;

	/// <summary>
	/// Builds the mapping from old to new media gateway numbers.
	/// </summary>
	[StepAction(BaseStep.Actions.CollectGatewayInfo)]
	public class CollectGatewayInfoStep : SelectRecordsStep
	{
		protected override bool OnRun()
		{
			// Cleared first so a rerun does not pile up rows; an early return leaves it empty or
			// partly filled.
			AbstractDataset.Instance.GatewayNumberMapping.Clear();

			// read replacement form
			string tableName = AbstractDataset.Instance.MediaGateway.Name;
			TableRecords records = BaseDevice.OpenForm(m_targetSwitch.GetPath(tableName));
			if (records == null)
				return false;

			// An empty form is only a warning: the step succeeds with an empty mapping.
			if (records.Count < 1)
			{
				Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "The media gateway form is empty!");
				return true;
			}

			// count is pre-incremented, so the first record is numbered 1.
			int count = 0;
			foreach(PVN.TableRecord record in records)
				if (!OnProcessRecords(record, ++count))
					return false;

			return true;
		}

		protected bool OnProcessRecords(PVN.TableRecord record, int count)
		{
			MediaGateway mga = AbstractDataset.Instance.MediaGateway;
			if (!record.Has(mga.NumberFid))
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Missing Media Gateway Number in record!");
				return false;
			}
			string strMgNumber = record.Get(mga.NumberFid);
			// For number "7" in the third record the row is old "007", new "003"; PadLeft never
			// shortens, so "1234" stays four digits.
			MappingTableRow newRow = AbstractDataset.Instance.GatewayNumberMapping.AddRow(strMgNumber.PadLeft(3,'0'), count.ToString().PadLeft(3,'0'));
			AbstractDataset.Instance.GatewayNumberMapping.AcceptChanges();

			Log.Instance().LogEvent(m_stepRow, false, "Old Number={0}, New Number={1}", newRow.OldValue, newRow.NewValue);
			return true;
		}
	}
}
