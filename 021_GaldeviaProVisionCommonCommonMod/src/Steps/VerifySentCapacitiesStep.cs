/*
 * Compares capacity values between the source and target devices' copies of one form, pairing
 * records by position. OnProcessForm opens both .tbl files under each device's ConfigPath and
 * requires both to be non-empty with equal record counts. It then calls OnProcessField once per
 * step field with a null record. Every field is checked even after a mismatch, so each difference
 * is logged before false is returned.
 */
using Galdevia.ProVision.Common.CommonData;
using System;
using System.Collections;
using PVN;
using IO = System.IO;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>   
	/// VerifySentCapacities
	/// </summary>   
	[StepAction(BaseStep.Actions.VerifySentCapacities)]
	public class VerifySentCapacitiesStep : SelectRecordsStep
	{
		/// <summary>
		/// Set by OnProcessForm and read by OnProcessField, so they must be loaded before any field
		/// is checked.
		/// </summary>
		TableRecords m_sourceRecords;
		TableRecords m_targetRecords;

		protected override bool OnFormNotFound()
		{
			return false;
		}

		protected override bool OnProcessForm()
		{
			String form = m_stepParam.FormName + ".tbl";

			String sourcePath = IO.Path.Combine(m_sourceSwitch.ConfigPath, form);
			String targetPath = IO.Path.Combine(m_targetSwitch.ConfigPath, form);

			m_sourceRecords = BaseDevice.OpenForm(sourcePath);
			m_targetRecords = BaseDevice.OpenForm(targetPath);

			// If OpenForm returns null, the step fails with no log entry here.
			if (null == m_sourceRecords || null == m_targetRecords)
				return false;

			if (m_sourceRecords.Count < 1 || m_targetRecords.Count < 1)
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Empty display capacity form(s)!");
				return false;
			}

			if (m_sourceRecords.Count != m_targetRecords.Count)
			{
				Log.Instance().LogEvent(Severity.Error, true, "Mismatching display capacity record numbers!");
				return false;
			}

			bool b = true;
			ArrayList fields = m_stepParam.StepFields;
			for (int i = 0; i < fields.Count; i++)
			{
				StepField fld = (StepField) fields[i];
				if (!OnProcessField(null, fld))
					b = false;
			}
			return b;
		}

		protected override bool OnProcessField(TableRecord record, StepField fieldParam)
		{
			int fid = GetFid(fieldParam.Fid);
			bool valid = true;
			// Record i of the source is compared with record i of the target. A field missing from
			// either side is logged and skipped. The fid is shown in hex; for example, 255 appears
			// as 0xff.
			for (int i = 0; i < m_sourceRecords.Count; i++)
			{
				if (!(m_sourceRecords[i].Has(fid) && m_targetRecords[i].Has(fid)))
				{
					Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Missing field: {0} ({1})", fieldParam.Name, fid);
					valid = false;
					continue;
				}

				String sourceValue = m_sourceRecords[i].Get(fid);
				String targetValue = m_targetRecords[i].Get(fid);
				String capacityMsg = String.Format(" capacities: {0} (0x{1:x}), source={2}, target={3}",
					fieldParam.Name, fid, sourceValue, targetValue);

				// This is an exact string comparison with no trimming, so " 10" and "10" count as
				// a mismatch.
				if (sourceValue != targetValue)
				{
					Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Mismatching" + capacityMsg);
					valid = false;
				}
				else
				{
					Log.Instance().LogEvent(m_stepRow, false, "Matching" + capacityMsg);
				}
			}
			return valid;
		}
	}
}
