/*
 * Checks that capacity fields in a source device form equal the number of records in other forms.
 * Each step field with a Filter names one or more forms joined by '+'. IsMatching opens each of
 * those forms on the source device, sums their record counts and compares the total with the
 * trimmed field value. OnFilterRecord checks every field so all mismatches are logged, and a
 * missing or empty capacity form returns false.
 */
using Galdevia.ProVision.Common.CommonData;
using System;
using System.Collections;
using PVN;
using IO = System.IO;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>   
	/// VerifySourceCapacities
	/// </summary>   
	[StepAction(BaseStep.Actions.VerifySourceCapacities)]
	public class VerifySourceCapacitiesStep : SelectRecordsStep
	{
		public const char SUM_DELIMITER = '+';

		protected override string GetFormPath(string form)
		{
			return m_sourceSwitch.GetPath(form);
		}

		protected override bool OnFormNotFound()
		{
			return false;
		}

		protected override bool OnFormEmpty()
		{
			return false;
		}

		protected override bool OnFilterRecord(StepParameter param, TableRecord record)
		{
			ArrayList fields = param.StepFields;
			bool b = true;
			for (int i = 0; i < fields.Count; i++)
			{
				StepField fld = (StepField) fields[i];
				if (!IsMatching(record, fld))
					b = false;
			}
			return b;
		}

		protected override bool IsMatching(TableRecord record, StepField fieldParam)
		{
			if (fieldParam.IsFilterNull())
				return true;

			int fid = GetFid(fieldParam.Fid);
			if (!record.Has(fid))
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true,
					"Field {0} is not present in form!", fieldParam.Name);
				return false;
			}

			// Sum up the record counts in all forms
			String[] forms = fieldParam.Filter.Split(SUM_DELIMITER);
			int sum = 0;
			foreach (String f in forms)
			{
				String path = m_sourceSwitch.GetPath(f.Trim());
				// A listed form that is missing adds nothing to the sum and only raises a warning.
				if (!IO.File.Exists(path))
				{
					Log.Instance().LogEvent(Severity.Warning, m_stepRow, true,
						"{0} form not found!", f);
					continue;
				}
				TableRecords records = BaseDevice.OpenForm(path);
				if (null == records)
					return false;
				sum += records.Count;
			}

			String capacity = record.Get(fid).Trim();
			// The comparison is between strings, so "015" does not equal "15".
			if (capacity != sum.ToString())
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true,
					"{0} capacity is {1} while {2} record count is {3}!",
					fieldParam.Name, capacity, fieldParam.Filter, sum);
				return false;
			}

			Log.Instance().LogEvent(m_stepRow, false, "{0} capacity and {1} record count are both {2}.",
				fieldParam.Name, fieldParam.Filter, capacity);
			return true;
		}
	}
}
