/*
 * Rewrites a single field value in a record according to the field parameter's filter mode and
 * filter text. ReadOnly reports false for this step. Both Filter and FilterMode are required, and
 * the mode is parsed case-insensitively. Any failure parsing the mode, including a missing one, is
 * rethrown as "Unknown Filter Mode". After rewriting, the record's generated flag is cleared.
 */
using PVN;
using Galdevia.ProVision.Common.CommonData;
using System;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// Summary description for ReplaceStep.
	/// </summary>
	[StepAction(BaseStep.Actions.Replace)]
	public class ReplaceStep : SelectRecordsStep
	{
		public override bool ReadOnly
		{
			get { return false; }
		}
		
		protected override bool OnProcessField(TableRecord record, StepField fieldParam) 
		{
			// Check mandatory field
			if (fieldParam.IsFilterNull())
			{
				throw new System.ArgumentException("Filter not specified!");
			}

			FilterMode mode = FilterMode.Normal;
			try
			{
				if (!fieldParam.IsFilterModeNull()) 
				{
					// The "not specified" exception thrown below is also caught by the general
					// catch, so it surfaces as "Unknown Filter Mode".
					mode = (FilterMode) Enum.Parse(typeof(FilterMode), fieldParam.FilterMode, true);
				}
				else 
				{
					throw new System.ArgumentException("Filter Mode not specified!");
				}
			}
			catch
			{
				throw new System.ArgumentException("Unknown Filter Mode specified!", fieldParam.FilterMode);
			}

			int fid = GetFid(fieldParam.Fid);
			string oldValue = record.Get(fid);
			string tmpString;
			bool changed = false;

			switch(mode) 
			{
				case FilterMode.ReplaceStart:
					// Strips Filter.Length characters without checking that they equal the filter.
					// For example, Filter "12", Value "9" and old "12345" give "9345".
					// String.Remove throws if the value is shorter than the filter.
					tmpString = oldValue.Remove(0, fieldParam.Filter.Length);
					oldValue = fieldParam.Value + tmpString;
					changed = true;
				break;

				case FilterMode.Equal:
					// Filters are comma-separated, and the first prefix that matches wins. For
					// example, Filter "1,2", Value "81", old "2345" gives "81345". With Length 4,
					// that is cut to "8134". Only this mode can leave the record unchanged.
					string[] filters = fieldParam.Filter.Split(',');
					foreach (string filterValue in filters)
					{
						if (oldValue.StartsWith(filterValue) && (!oldValue.StartsWith(fieldParam.Value)))
						{
							tmpString = oldValue.Remove(0, filterValue.Length);

							// First test- only replace filter if the new one does not start with the filter
							// e.g. 1xxxx filter becomes 1xxxxx when applying '1' fixed plan
							// Second test - stop at length
							oldValue = fieldParam.Value + tmpString;
							if ((!fieldParam.IsLengthNull()) && (oldValue.Length > fieldParam.Length))
							{
								oldValue = oldValue.Substring(0, fieldParam.Length);
							}
							changed = true;
							break;
						}
					}
				break;			

				case FilterMode.ReplaceEnd: // ReplaceEnd
					// Drops the last Filter.Length characters regardless of content and appends
					// Value.
					tmpString = oldValue.Remove(oldValue.Length - fieldParam.Filter.Length, fieldParam.Filter.Length);
					oldValue = tmpString + fieldParam.Value;
					changed = true;
				break;

				case FilterMode.Contains:  // Replace containing string with value
				case FilterMode.ReplaceAll: // Replace all containing string with value
					// Both modes replace every occurrence. String.Replace throws on an empty
					// filter. The record is still rewritten and flagged even when nothing was
					// replaced.
					tmpString = oldValue.Replace(fieldParam.Filter, fieldParam.Value);
					oldValue = tmpString;
					changed = true;
				break;			

				default:
					throw new System.ArgumentException("Unsupported Filter Mode specified!", fieldParam.FilterMode);
			}

			if (changed)
			{
				record.SetAppend(fid, oldValue);
				BaseDevice.SetGenerated(record, false);
				Log.Instance().LogEvent(
					Severity.Info,
					m_stepRow,
					false,
					"Replaced with value {0}", 
					oldValue);
			}

			return true;
		}		
	}
}
