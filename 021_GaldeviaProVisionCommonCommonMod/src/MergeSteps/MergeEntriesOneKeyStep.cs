/*
 * Merges a form whose single record holds entries in array slots. The core switch's record is the
 * base, and each non-empty, non-duplicate entry from the other source switches is copied into the
 * lowest free slot. The result is saved to the target switch. m_usedList maps slot index to key
 * and is shared by InitUsedList, CanAdd, CheckMax and MergeEntry. The two- and three-key steps
 * override these four with composite keys, while MinParamCount sets how many leading step fields
 * act as keys.
 */
using System;
using System.Web.UI;
using System.Collections;
using System.Collections.Generic;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using TableRecord = PVN.TableRecord;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// MergeTemplateProcessor Step - This step requires the key field to have the same name as the PV form name
    /// </summary>
    [StepAction(BaseStep.Actions.MergeEntriesOneKey)]
    public class MergeEntriesOneKeyStep : MergeEntriesStep
    {
        // used extension list
        protected SortedList m_usedList = new SortedList();
        
        protected override bool MergeEntries(string formName, ArrayList stepFields)
        {
            LogEvent("Merge form {0}", formName);

            // Holds the Fids of the first MinParamCount step fields, which are the key fields.
            string[] fid = new string[MinParamCount];
            // Cleared on each call, so used slots from an earlier form do not carry over.
            m_usedList.Clear();

            // obtain the list of keys
            for (int i = 0; i < MinParamCount; i++)
            {
                StepField stepField = (StepField)stepFields[i];
                fid[i] = stepField.Fid;
            }

            // obtain the array fields
            ArrayList fields = BuildStepFieldNames(stepFields);
            int size = m_stepParam.FieldArraySize;
            int arrayBase = m_stepParam.FieldArrayIndexBase;

            // get the fields of this form
            ArrayList tableFields = BaseDevice.GetFormFields(formName, fields);

            // open the Merge switch form
            TableRecords tableRecords = BaseDevice.OpenForm(m_coreFormSwitch.GetPath(formName));
            TableRecord mergeRecord = null;
            // Without a core form the merge starts from an empty record with no slots used.
            if (tableRecords == null || tableRecords.Count == 0)
            {
                tableRecords = new TableRecords();
                mergeRecord = new TableRecord();
                tableRecords.Add(mergeRecord);
            }
            else
            {
                mergeRecord = tableRecords[0]; // only one record
                // Existing non-empty slots of the core record are registered first, so entries
                // from source switches never overwrite them.
                InitUsedList(mergeRecord, fid, arrayBase, size);
            }

            // loop each switch for processing
            for (int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice aSwitch = (BaseDevice)m_sourceSwitches[i];
                if (aSwitch.DeviceName == m_coreFormSwitch.DeviceName)
                    continue;

                // open the record of formName
                TableRecords tr = BaseDevice.OpenForm(aSwitch.GetPath(formName));
                if (tr == null || tr.Count == 0)
                    continue;

                // only one record is available
                TableRecord record = tr[0];
                for (int index = arrayBase; index < size; index++)
                {
                    string[] key = new string[MinParamCount];
                    for (int k = 0; k < MinParamCount; k++)
                    {
                        // The key for a slot is the key field's fid plus the slot index.
                        key[k] = record.Get(Field.GetFid(fid[k]) + index);
                    }

                    // check the keys
                    if (!CanAdd(key, size, formName, aSwitch.DeviceName))
                        continue;

                    // add this to the core record
                    if (!CheckMax(size))
                        return false;

                    MergeEntry(mergeRecord, record, tableFields, index, formName,
                        aSwitch.DeviceName);
                }
                m_report.AddEmptyLine();
            }

            // The merged record is written to the target switch's path, not back to the core
            // switch.
            BaseDevice.SaveForm(tableRecords, m_targetSwitch.GetPath(formName));
            return true;
        }

        protected virtual void MergeEntry(TableRecord mergeRecord, TableRecord record,
            ArrayList fields, int index, string formName, string switchName)
        {
            //find available index
            int newIndex = m_stepParam.FieldArrayIndexBase;
            // SortedList keys come in ascending order, so this finds the lowest free slot from the
            // array index base. For example, with base 0 and used slots 0, 1 and 3, the new slot is 2.
            foreach (int defIndex in m_usedList.Keys)
            {
                if(defIndex!=newIndex)
                    break;
                
                newIndex++;
            }

            bool modified = false;

            // loop each field
            for (int i = 0; i < fields.Count; i++)
            {
                // obtain the index field
                int fid = Field.GetFid(((Field)fields[i]).Fid) + index;
                // The value is read at the source slot and written to the same field at newIndex,
                // so a source slot 5 may land in core slot 2.
                string val = record.Get(fid);

                // add extension
                fid = Field.GetFid(((Field)fields[i]).Fid) + newIndex;
                mergeRecord.Set(fid, val);

                if (!modified)
                {
                    modified = true;
                    // Flags the core record as not generated on the first field written.
                    BaseDevice.SetGenerated(mergeRecord, false);
                }

                // The first field's value is stored as the used key and reported once for the
                // whole entry.
                if (i == 0)
                {
                    // only one to report since key applies to all
                    m_usedList.Add(newIndex, val);

                    string desc = "Add entry of form {0} in switch {1} to prevailing form. The key = {2} {3}";
                    ReportAndLog(Severity.Info, false, formName, switchName, desc, val, "");
                }
            }
        }

        protected virtual void ReportAndLog(Severity severity, bool summary, string formName, string switchName,
            string desc, string val1, string val2)
        {
            // Placeholders 0 to 3 take the form, switch, val1 and val2. Newlines become spaces so
            // the text stays on one line.
            string speed = string.Format(desc, formName, switchName, val1, val2).Replace('\n', ' ');
            LogEvent(severity, summary, speed);
            m_report.AddMergeReportRow(switchName, formName, "", speed);
        }

        private bool CheckMax(int max)
        {
            // Capacity is counted in used slots. For example, size 10 with 10 slots used stops the
            // merge.
            if (m_usedList.Count == max)
            {
                LogEvent(Severity.Error, true,
                    "Form {0} merge failed because there is insufficient capacity for the number of entries needing merging!",
                    m_stepParam.FormName);
                return false;
            }
            return true;
        }

        protected virtual bool CanAdd(string[] key, int max, string formName, string switchName)
        {
            // A slot with an empty key is skipped silently, without a report.
            if (key[0] == null || key[0] == string.Empty)
                return false;

            foreach (string val in m_usedList.Values)
            {
                // The comparison ignores case, so "ab" and "AB" count as the same key and the
                // later one is dropped.
                if (val.ToUpper() == key[0].ToUpper())
                {
                    string desc = "Entry in form {0} of switch {1} is dropped due to duplication. The key is {2} {3}";
                    ReportAndLog(Severity.Info, false, formName, switchName, desc, key[0], "");
                    return false;
                }
            }
            return true;
        }

        protected virtual void InitUsedList(TableRecord mergeRecord, string[] keyFid, int arrayBase, int arraySize)
        {
            for (int index = arrayBase; index < arraySize; index++)
            {
                // Only slots with a non-empty key are registered. Blank slots stay free for
                // MergeEntry.
                string key = mergeRecord.Get(Field.GetFid(keyFid[0]) + index);

                if (key != null && key != string.Empty)
                    m_usedList.Add(index, key);
            }
        }
    }
}
