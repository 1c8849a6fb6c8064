/*
 * Merges records of a form across switches by their table-number key in two phases. OnProcess
 * collects, from every source switch, the table numbers of records that pass the filter step
 * fields, hands them to PopulateMappingTable and raises a user-input event without changing any
 * form. MapOldNewValues then either leaves the forms as they are or calls MergeMappedRecords. For
 * each mapping row of a non-core switch, MergeMappedRecords copies that switch's record's
 * non-empty array entries into empty slots of the core record with the new key, deletes the
 * switch's record and saves both forms. FindEntries reads those entries and AddEntries writes
 * them, both walking the same member fields and slots.
 */
namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    using System;
    using System.Collections;
    using System.Web.UI;
    using Galdevia.ProVision.Common.CommonData;
    using Galdevia.ProVision.Common.CommonData.Second_Layer;
    using PVN;

    [StepAction(BaseStep.Actions.MergeMappedRecord)]
    public class MergeMappedRecordStep : OldNewMappingStep
    {
        /// <summary>
        /// Only gathers candidate keys into mapping tables; the actual record merge happens later
        /// in MergeMappedRecords.
        /// </summary>
        protected override bool OnProcess()
        {
            string formName = m_stepParam.FormName;
            ArrayList stepFields = m_stepParam.StepFields;

            // Step field 0 is the table-number key; the remaining fields may act as filters.
            StepField tableNumbField = (StepField)stepFields[0];
            ArrayList filterFields = BuildFilterFields(stepFields);

            MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(formName);
            m_coreFormSwitch = FindSwitchWithCoreForm(mergeRule);

            foreach(BaseDevice aSwitch in m_sourceSwitches)
            {
                bool isCoreSwitch = false;
                // The core switch is processed as well, but flagged with isCoreSwitch when passed
                // to PopulateMappingTable.
                if( aSwitch.DeviceName == m_coreFormSwitch.DeviceName)
                    isCoreSwitch = true;

                ArrayList list = null; 
                SortedList slist;

                try
                {
                    // Only the table-number field is extracted; the filter fields decide which
                    // records contribute.
                    ArrayList fields = new ArrayList();
                    fields.Add(tableNumbField);
                    list = aSwitch.ExtractFieldsWithFilters(formName,
                            fields, filterFields);
                }
                catch
                {
                    // Any exception during extraction ends the step with false, after earlier
                    // switches have already been passed to PopulateMappingTable.
                    return false;
                }

                // A null list skips the switch without populating its mapping table.
                if(list != null)
                {
                    slist = RearrangeList(list);
                    aSwitch.PopulateMappingTable(this.StepName, 
                            slist, false, isCoreSwitch);
                }
            }

            // The step passes itself to the event handler; no form has been written at this point.
            OnUserInputEvent(formName, this);
            return true;
        }

        /// <summary>
        /// No-op override, so no core-form or merge-rule setup runs before OnProcess.
        /// </summary>
        protected override bool Preprocess(ArrayList parameters)
        {
            return true;
        }

        protected override SortedList RearrangeList(ArrayList list)
        {
            SortedList slist = new SortedList();
            for(int i=0; i < list.Count; i++)
            {
                Pair fieldPair = (Pair)list[i];
                // Each Pair's Second value, the extracted key, is both key and value;
                // SortedList.Add throws ArgumentException if two records share a key value.
                slist.Add(fieldPair.Second, fieldPair.Second);
            }
            return slist;
        }

        protected ArrayList BuildFilterFields(ArrayList stepFields)
        {
            ArrayList retVal = new ArrayList();
            // Starts at 1 to skip the table-number field, and keeps only fields that have a filter
            // mode.
            for(int i=1; i < stepFields.Count; i++)
            {
                StepField stepField = (StepField)stepFields[i];
                if( !stepField.IsFilterModeNull())
                    retVal.Add(stepField);
            }				
            return retVal;
        }

        public override bool MapOldNewValues(bool exeMapping)
        {
            // When exeMapping is false nothing is written and the step still succeeds, with only a
            // warning.
            if (exeMapping)
                return MergeMappedRecords();
            else
            {
                LogEvent(Severity.Warning, true, "The old/new mappings have not been applied to forms");
                return true;
            }
        }

        protected virtual bool MergeMappedRecords()
        {
            // get all mapping records from all switches
            // merge these records.
            string formName = this.m_stepParam.FormName;
            StepField tableNumbField = (StepField)m_stepParam.StepFields[0];

            ArrayList stepRows = m_stepRow.StepParameters;
            // Member field names come from the first step field of each step-row parameter from
            // index 1 on; parameter 0 is skipped, so three parameters give two names.
            string[] fieldNames = new string[stepRows.Count-1];
            for(int i=1; i < stepRows.Count; i++)
            {
                StepField stepf = (StepField)((StepParameter)stepRows[i]).StepFields[0];
                fieldNames[i-1] = stepf.Name;
            }

            // The core form is loaded once and accumulates merges from every switch.
            TableRecords tabRecs = BaseDevice.OpenForm(m_coreFormSwitch.GetPath(formName));
            foreach(BaseDevice aSwitch in m_sourceSwitches)
            {
                if( aSwitch.DeviceName == m_coreFormSwitch.DeviceName)
                    continue;

                string mapTableName = GetMappingTableName(StepName, aSwitch.DeviceName);
                MappingTable mapTable = AbstractDataset.Instance.GetMappingTable(mapTableName);
                // Switches without mapping rows are skipped with a warning and their form is left
                // as it is.
                if ( (mapTable == null) || (mapTable.Count == 0))
                {
                    LogEvent(Severity.Warning, true, "Mapping table for form {0} does not exist in switch: {1}",
                        formName, aSwitch.DeviceName);
                    continue;
                }

                TableRecords swRecs = BaseDevice.OpenForm(aSwitch.GetPath(formName));

                // for each switch's mapping table record, find prevailing record
                // and candidate record, then merge these 2 records.
                foreach(MappingTableRow mapRow in mapTable.MappingTableRows)
                {
                    // NewValue keys the prevailing record in the core form; OldValue keys the
                    // candidate record in this switch.
                    TableRecord prevailRec = FindRecord(tabRecs, 
                            tableNumbField.Fid, mapRow.NewValue);
                    int idx;	// the index of candidate record
                    // idx is looked up again for every row, so earlier RemoveAt calls on swRecs do
                    // not leave it pointing at the wrong record.
                    TableRecord candiRec = FindRecord(swRecs, 
                            tableNumbField.Fid, mapRow.OldValue, out idx);

                    if (prevailRec == null || candiRec == null)
                    {
                        LogEvent(Severity.Error, true, "Form {0} does not contain record" +
                            " with key {1} in switch: {2}", formName,
                            prevailRec == null ? mapRow.NewValue : mapRow.OldValue, 
                            prevailRec == null ? m_coreFormSwitch.DeviceName : aSwitch.DeviceName);
                        // Returning here leaves forms of switches handled earlier already saved,
                        // while this switch's changes stay unsaved.
                        return false;
                    }

                    // The candidate is deleted only after all its entries fit into the prevailing
                    // record; a candidate with no entries is deleted too.
                    if (MergeRecord(candiRec, prevailRec, fieldNames, aSwitch.DeviceName))
                    {
                        swRecs.RemoveAt(idx);
                        LogEvent(Severity.Info, false, 
                        "Delete the mapped record with key = {0} in form {1} of switch {2}.", 
                        mapRow.OldValue.ToString(), formName, aSwitch.DeviceName);
                        string desc = string.Format("Delete the mapped record with key = {0}",
                            mapRow.OldValue.ToString());
                        m_report.AddMergeReportRow(aSwitch.DeviceName, formName, tableNumbField.Name, desc);
                    }
                    else
                        return false;
                }
                m_report.AddEmptyLine();
                // The core form is written after each switch, so a later failure still leaves
                // earlier merges on disk.
                if (!BaseDevice.SaveForm(tabRecs, m_coreFormSwitch.GetPath(formName)))
                {
                    LogEvent(Severity.Error, true, "Failed to save form {0} in swithc {1}",
                            formName, m_coreFormSwitch.DeviceName);
                    return false;
                }
                if(!BaseDevice.SaveForm(swRecs, aSwitch.GetPath(formName)))
                {
                    LogEvent(Severity.Error, true, "Failed to save form {0} in swithc {1}",
                            formName, aSwitch.DeviceName);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false only when the candidate has entries that do not all fit; by then the
        /// prevailing record may already hold some of them in memory.
        /// </summary>
        private bool MergeRecord(TableRecord sourceRec, TableRecord targetRecord, 
                                     string[] fieldNames, string switchName)
        {
            ArrayList entryList = FindEntries(sourceRec, fieldNames);
            if ((entryList.Count > 0) && (!AddEntries(targetRecord, fieldNames, entryList, switchName)))
            {
                Log.Instance().LogEvent(Severity.Error, true, "Unable to merge members of "
                    + "form {0} . The prevailing record has not got enough entries.", 
                    m_stepParam.FormName);
                return false;
            }
            return true;
        }

        private ArrayList FindEntries(TableRecord record, string[] fieldNames)
        {
            int fieldNumber = 0;
            string val = null;
            ArrayList list = new ArrayList();

            Form form = AbstractDataset.Instance.GetForm(m_stepParam.FormName);
            for(int j = 0; j < fieldNames.Length; j++)
            {
                Field field = form.FindField(fieldNames[j]);
                int len = field.FieldArraySize;
                int start = field.FieldArrayIndexBase;
                string fid = field.Fid;
                // Slots run from FieldArrayIndexBase up to but not including FieldArraySize, each
                // at the field's base Fid plus the slot number.
                for(int k=start; k < len; k++)
                {
                    fieldNumber = Field.GetFid(fid)+k;
                    val = record.Get(fieldNumber);
                    // Null and empty slots are skipped, so entries are gathered in field order
                    // then slot order without gaps.
                    if( (val != null) && (val != String.Empty))
                        list.Add(val);
                }
            }

            return list;
        }

        /// <summary>
        /// Fills empty slots in field then slot order with the entries in their given order.
        /// Example: entries A, B, C and slots "X", "", "", "Y", "" put A, B and C in slots 1, 2 and
        /// 4; with only two empty slots k stops at 2 and the result is false.
        /// </summary>
        private bool AddEntries(TableRecord record, string[] fieldNames,
                ArrayList entries, string switchName)
        {
            int fieldNumber = 0;
            string val = null;
            // k counts the entries placed so far and indexes the next one to place.
            int k = 0;

            Form form = AbstractDataset.Instance.GetForm(m_stepParam.FormName);
            bool isGenerated = false;

            for(int j = 0; j < fieldNames.Length; j++)
            {
                Field field = form.FindField(fieldNames[j]);
                int len = field.FieldArraySize;
                int start = field.FieldArrayIndexBase;
                string fid = field.Fid;
                for(int i = start; i < len; i++)
                {
                    fieldNumber = Field.GetFid(fid)+i;
                    val = record.Get(fieldNumber);
                    if( (val == null) || (val == String.Empty))
                    {
                        // Once every entry is placed the scan stops early with success.
                        if(k < entries.Count)
                        {
                            record.Set(fieldNumber, entries[k++].ToString());
                            // The record is flagged as not generated on its first write only.
                            if (!isGenerated)
                            {
                                isGenerated = true;
                                BaseDevice.SetGenerated(record, false);
                            }
                            LogEvent("Merge field {0} with value {1} to the record"
                                + " in prevailing form {2}.", field.Name, 
                                entries[k-1].ToString(), form.Name);
                                
                            string desc = string.Format("Merge field {0} with value {1} to the record in prevailing form", 
                                field.Name, entries[k-1].ToString());
                            m_report.AddMergeReportRow(switchName, form.Name, 
                                field.Name, desc);
                        }
                        else
                            return true;
                    }
                }
            }

            // Entries left over mean the prevailing record had too few empty slots.
            if (k < entries.Count)
                return false;
            return true;
        }

        /// <summary>
        /// Overload for callers that do not need the record's position in the list.
        /// </summary>
        private TableRecord FindRecord(TableRecords records, string fid, string val)
        {
            int idx;
            return FindRecord(records, fid, val, out idx);
        }
    }
}
