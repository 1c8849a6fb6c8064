/*
 * Rewrites list-and-range values in one field of a form on each source switch, using that switch's
 * mapping table of old to new values. OnProcess walks the records, and UpdateValue expands entries
 * such as "3,5-7" into single values, replaces the mapped ones, sorts them and folds consecutive
 * numbers back into ranges. Results longer than the limit are left unchanged with a warning, and
 * each switch's form is saved back in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galdevia.ProVision.Common.CommonData;

using PVN;


using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// OldNewRangeUpdateStep implement range updates from mapping tables. The first step field defines the record capacity.
    /// 
    /// </summary>
    [StepAction(BaseStep.Actions.OldNewRangeUpdate)]
    class OldNewRangeUpdateStep : CommonMergeStep
    {
        const char COMMA = ',';
        const char DASH = '-';
        protected override bool OnProcess()
        {
			// A report is created only when none exists, so an existing one gets these rows
			// appended.
			if (m_report == null)
			{
				AddMergeReport();
			}
			StepField capacityField = (StepField)m_stepParam.StepFields[0];
			StepField nameField = (StepField)m_stepParam.StepFields[1];
			// The first step field's value is a length limit in characters and must parse as an
			// integer. Its Fid is also the field being rewritten; the second field only names
			// records in messages.
			int maxLen = Int32.Parse(capacityField.Value);
			if (m_stepParam.IsInputNull())
            {
                LogEvent(Severity.Error, true, "Input table name is undefined");
                return false;
            }
            foreach (BaseDevice srcSwitch in m_sourceSwitches)
            {
                // Each switch has its own mapping table, named from the input and the device name.
                // A switch with no table, or with a missing or empty form, is skipped and not
                // saved.
                string mapName = MappingTable.GetMappingTableName(m_stepParam.Input, srcSwitch.DeviceName);
                MappingTable table = AbstractDataset.Instance.GetMappingTable(mapName);
                if (table == null)
                    continue;
                TableRecords recs = BaseDevice.OpenForm(srcSwitch.GetPath(m_stepParam.FormName));
                if (recs == null || recs.Count == 0)
                    continue;

                for (int i = 0; i < recs.Count; i++)
                {
                    TableRecord rec = recs[i];
					if (srcSwitch.FilterRecord(rec, 0, capacityField))
					{
	                    continue;
					}
					string oldVal = rec.Get(Field.GetFid(capacityField.Fid));
					string val = oldVal;
                    if (UpdateValue(capacityField, table, ref val))
                    {
						// The whole rebuilt string is checked; e.g. with a limit of 8, "100-102"
						// with 101 mapped to 205 becomes "100,102,205" (11 characters) and is
						// rejected.
						if ((val.Length > maxLen))
						{
							LogEvent(Severity.Warning, "Cannot update value in field '{0}' of record '{1}' of form '{2}' of switch '{3}'. This field will exceed {4} characters when extensions are resolved",
								capacityField.Name, rec.Get(Field.GetFid(nameField.Fid)), m_stepParam.FormName, srcSwitch.DeviceName, maxLen);
						}
						else
						{
							rec.Set(Field.GetFid(capacityField.Fid), val);
							string str = string.Format("Updated value from '{0}' to '{1}' in field '{2}' of record '{3}' of switch '{4}'", oldVal, val, capacityField.Name, rec.Get(Field.GetFid(nameField.Fid)), srcSwitch.DeviceName);
							LogEvent(Severity.Info, false, str);
							m_report.AddMergeReportRow(srcSwitch.DeviceName, m_stepParam.FormName, capacityField.Name, str);
						}
                    }
                }
                // Saved back to the source switch's own path, even when no record changed.
                BaseDevice.SaveForm(recs, srcSwitch.GetPath(m_stepParam.FormName));
            }						
			m_report.AddEmptyLine();
			return true;
        }

        /// <summary>
        /// Returns false and leaves value untouched when no part maps to a different value. A part
        /// with a dash after its first character is a range and is expanded; blank parts are
        /// dropped.
        /// </summary>
        private bool UpdateValue(StepField sField, MappingTable table, ref string value)
        {
            ArrayList fields = new ArrayList();
            bool hasValue;
            string[] refs = value.Split(COMMA);
            foreach (string str in refs)
            {
                string fromStr = str;
                fromStr = fromStr.Trim();
                if (fromStr.IndexOf(DASH) > 0)
                {
					string[] ends = fromStr.Split(DASH);
					if (ends.Length != 2 || ends[0].Length > ends[1].Length)
					{
						LogEvent(Severity.Error, "Invalid range {0}" ,fromStr);
					}
					string x = ends[0];
					fields.Add(x);
					int maxVal = Int32.Parse(ends[1]);
					while (IncrementValue(maxVal, ref x))
					{
						fields.Add(x);
					}
                }
                else if (fromStr != string.Empty)
                    fields.Add(fromStr);
            }
            hasValue = false;
            // search for old values
            for (int i = 0; i < fields.Count; i++)
            {
                string val = fields[i].ToString();
                MappingTableRow row = table.FindByOldValue(val);
                if (row!= null && row.OldValue != row.NewValue)
                {
                    fields[i] = row.NewValue;
                    hasValue = true;
                }
            }
            // Past this point at least one value exists, so fields[0] below is valid.
            if (!hasValue)
                return false;
            // a ranged list cannot be sorted
            IComparer comp = null;
			if (sField.Name == "Allow Only1")
			{
				comp = new ExtensionComparer();
			}
			else
			{
				comp = new IntComparer();
			}
            fields.Sort(comp);
            value = null;
            string prevField = fields[0].ToString(); ;
            string currField = null;
            string firstField = null;
            // Example: [3,4,5,8] runs 3→4→5, stops at 8 and writes "3-5", then the tail check
            // appends 8 to give "3-5,8". A run reaching the last element leaves prevField equal to
            // currField, so nothing is appended twice.
            for (int i = 1; i < fields.Count; i++)
            {
                currField = prevField;
                firstField = currField;
                prevField = fields[i].ToString();
                while (IsConsecutive(currField, prevField))
                {
                    currField = prevField;
                    if (i + 1 >= fields.Count)
                        break;
                    prevField = fields[++i].ToString();
                }
                if (firstField == currField)
						value = (value == null) ? firstField : value + COMMA + firstField;
                else
						value = (value == null) ? firstField + DASH + currField : value + COMMA + firstField + DASH + currField;
            }
            // don't forget the last field because loop breaks early
			if (currField == null || prevField != currField)
				value = (value == null) ? prevField : value + COMMA + prevField;
			return true;
        }


		/// <summary>
		/// Stops at maxVal. Zero-padding keeps the old width, so "007" becomes "008"; the width can
		/// grow, as from "99" to "100".
		/// </summary>
		private bool IncrementValue(int maxVal, ref string val)
		{
			int len = val.Length;
			int i = Int32.Parse(val);
			if(i >= maxVal)
				return false;
			i++;
			val = i.ToString().PadLeft(len, (char)48);
			return true;
		}

        /// <summary>
        /// Compared as integers, so "09" and "10" count as consecutive.
        /// </summary>
        private bool IsConsecutive(string prev, string next)
        {
            int prevVal = Int32.Parse(prev);
            if (Int32.Parse(next) - prevVal == 1)
                return true;
            return false;
        }
    }
}
