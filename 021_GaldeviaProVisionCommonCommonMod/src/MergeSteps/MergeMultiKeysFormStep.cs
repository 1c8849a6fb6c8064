using System;
using System.Collections;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using System.Web.UI;



namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// MergeMultiKeysFormStep defines PreProc step. 
    /// Its functionality is as follows:
    /// if StepFields of the step are defined, MergeMultiKeysFormStep processes the prevailing form, collecting values 
    ///  of the StepFields and then uses the results to merge records in other forms. 
    /// Prevailing is optional, if no prevailing form is defined, the records in the forms are merged unconditionally. 
    /// Record is added into the switch instance when two conditions are satisfied,
    /// 1. there is less than capacity 
    /// 2. the record does not identify an existing record having the same values in the first 2 or 3 step fields (in order)
    /// </summary>
    [StepAction(BaseStep.Actions.MergeMultiKeysForm)]
    public class MergeMultiKeysFormStep : MergeRecordsStep
    {
        /// <summary>
        /// Accumulated keys of every record kept so far, as Pair (two step fields) or Triplet
        /// (three step fields); starts from the prevailing form's keys and grows as records are
        /// merged.
        /// </summary>
        protected ArrayList m_accumlist;
        /// <summary>
        /// Records that will be written to the target form; seeded with the prevailing form's
        /// records so they always survive.
        /// </summary>
        protected TableRecords m_mergedRecords;

        // We must save the form regardless of whether anything has been merged or not.
        protected override bool ExecutePrevailingRule(string formName)
        {
            ArrayList stepFields = m_stepParam.StepFields;
            ArrayList fieldNames = BuildStepFieldNames(stepFields);
            // get MCC form fields
            Form formObj = AbstractDataset.Instance.GetForm(formName);
            // The following function handles two or three key fields.
            ProcessCoreForm(formName, fieldNames, stepFields);

            // get target Galdevia switch form fields
            ArrayList tFormFields = BaseDevice.GetFormFields(formName, fieldNames);
            // The prevailing switch is skipped because its records are already in m_mergedRecords.
            for (int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice switchObj = (BaseDevice)m_sourceSwitches[i];
                if (switchObj.DeviceName == m_coreFormSwitch.DeviceName)
                    continue;
                TableRecords formRecs = BaseDevice.OpenForm(switchObj.GetPath(formName));
                if (formRecs == null || formRecs.Count == 0)
                    continue;
                foreach (TableRecord record in formRecs)
                {
                    // Save the whole form after all records have been processed.
                    if (!ProcessRecord(record, tFormFields, formObj, switchObj))
                    {
                        // A record failure aborts the whole step before the save, so nothing of
                        // this form reaches the target.
                        return false;
                    }
                }
                m_report.AddEmptyLine();
            }
            // Saved even when nothing was merged, so the target still receives the prevailing
            // records.
            return BaseDevice.SaveForm(m_mergedRecords, m_targetSwitch.GetPath(formName));
        }

        protected virtual void ProcessCoreForm(string formName, ArrayList fieldNames, ArrayList stepFields)
        {

            // Returns a flat list of Pairs whose Second holds a field value; RearrangeLists groups
            // them per record.
            m_accumlist = m_coreFormSwitch.ExtractFields(formName, stepFields);
            //If Prevailing form does not exist or empty, still move on with step but just return empty list
            if (m_accumlist == null || m_accumlist.Count == 0)
            {
                LogEvent(Severity.Warning, true, "Prevailing form '{0}' does not exist or is empty", m_coreFormSwitch.GetRelativePath(formName));

                //If prevailing form not exist, keep m_accumulist empty so that all records in other switches
                //will be merged
                m_accumlist = new ArrayList();

            }
            else
            {
                // If there are 3 keyfields, rearrange the list to 1st key, 2nd key, and 3rd key groups.
                m_accumlist = RearrangeLists(m_accumlist, fieldNames);
            }
            // Each table in the matching switch should be compared to the master table in the MCC
            m_mergedRecords = BaseDevice.OpenForm(m_coreFormSwitch.GetPath(formName));
            // A missing prevailing form still yields an empty collection so later Add calls have a
            // target.
            if (m_mergedRecords == null)
            {
                m_mergedRecords = new TableRecords();
            }
        }

        // due to making the Add-Code unique, the form must be saved anyway, else all records will be lost
        protected virtual bool ProcessRecord(PVN.TableRecord record, ArrayList fields, Form form, BaseDevice aSwitch)
        {
            // save all recieved records regardless of whether the record got merged or filtered by
            // save the form in MergeMultiKeysFormStep.ExecutePrevailingRule
            return MergeRecord(record, fields, form.Name, aSwitch);
        }

        protected virtual bool MergeRecord(PVN.TableRecord record, ArrayList fields, string formName, BaseDevice aSwitch)
        {
            // Records coming from other switches have their generated flag set from clearGenFlag
            // before being kept.
            BaseDevice.SetGenerated(record, clearGenFlag);
            bool duplicated = false;

            // Only two or three step fields are supported; m_accumlist entries must be Triplets
            // here and Pairs in the two-field branch, or the casts fail.
            if (fields.Count == 3)
            {
                string firstValueToStep = record.Get(Field.GetFid(((Field)fields[0]).Fid));
                string secondValueToStep = record.Get(Field.GetFid(((Field)fields[1]).Fid));
                string thridValueToStep = record.Get(Field.GetFid(((Field)fields[2]).Fid));               
                // Linear scan, so merging n records against m keys costs n*m string comparisons.
                for (int i = 0; i < m_accumlist.Count; i++)
                {
                    Triplet triRecord = (Triplet)m_accumlist[i];
                    // Keys compare as exact strings; "01" and "1" are different keys.
                    if (triRecord.First.ToString() == firstValueToStep && 
                        triRecord.Second.ToString() == secondValueToStep &&
                        triRecord.Third.ToString() == thridValueToStep)
                    {
                        duplicated = true;
                        ReportAndLog(Severity.Info, false, formName, aSwitch.DeviceName, "Record with key: {0} {1} {2} in form {3} of switch {4} is dropped due to duplication", firstValueToStep, secondValueToStep, thridValueToStep);
                        break;
                    }
                }

                if (!duplicated)
                {
                    m_mergedRecords.Add(record);
                    // The new key is added at once so a later duplicate from the same or another
                    // switch is dropped too.
                    m_accumlist.Add(new Triplet(firstValueToStep, secondValueToStep, thridValueToStep));
                    ReportAndLog(Severity.Info, false, formName, aSwitch.DeviceName, "Record with key: {0} {1} {2} in form {3} of switch {4} is merged", firstValueToStep, secondValueToStep, thridValueToStep);
                }
            }
            else if (fields.Count == 2)
            {
                string firstValueToStep = record.Get(Field.GetFid(((Field)fields[0]).Fid));
                string secondValueToStep = record.Get(Field.GetFid(((Field)fields[1]).Fid));
                for (int i = 0; i < m_accumlist.Count; i++)
                {
                    Pair record2 = (Pair)m_accumlist[i];
                    if (record2.First.ToString() == firstValueToStep &&
                        record2.Second.ToString() == secondValueToStep)
                    {
                        duplicated = true;
                        // An empty third value keeps the shared three-placeholder message format.
                        ReportAndLog(Severity.Info, false, formName, aSwitch.DeviceName, "Record with key: {0} {1} {2} in form {3} of switch {4} is dropped due to duplication", firstValueToStep, secondValueToStep, "");
                        break;
                    }
                }
                if (!duplicated)
                {
                    m_mergedRecords.Add(record);
                    m_accumlist.Add(new Pair(firstValueToStep, secondValueToStep));
                    ReportAndLog(Severity.Info, false, formName, aSwitch.DeviceName, "Record with key: {0} {1} {2} in form {3} of switch {4} is merged", firstValueToStep, secondValueToStep, "");
                }
            }
            else
            {
                // Any other field count aborts the step for this form.
                LogEvent(Severity.Error, true, "Number of step fields are incorrect");
                return false;
            }
            
            return true;
        }

        protected virtual void ReportAndLog(Severity severity, bool summary, string formName, string switchName, string desc, string val0, string val1, string val2)
        {
            // Format slots are fixed: {0}-{2} key values, {3} form name, {4} switch name. Newlines
            // are flattened so each report row stays on one line.
            string finalDesc = string.Format(desc, val0, val1, val2, formName, switchName).Replace('\n', ' ');
            LogEvent(severity, summary, finalDesc);
            m_report.AddMergeReportRow(switchName, formName, "", finalDesc);
        }

        /// Rearrange the list (field keys and values) into [3 key fields, 3 individual value lists] or [2 key fields, 2 individual value lists] as needed.
        /// Example: for a pair with 3 fields: [key1, key2, key3, key1value1, key1value2, key1value3, key2value1 ..... key3valuen], it will return a Pair like this [key1value1, key k2value1 key3=value1]

        protected ArrayList RearrangeLists(ArrayList list, ArrayList fieldNames)
        {
            ArrayList newlist = new ArrayList();
            for (int i = 0; i < list.Count; i++)
            {
                if (fieldNames.Count == 3)
                {
                    // For three fields this reads list[i], list[i+1], list[i+2]; e.g. six Pairs
                    // with Seconds a,b,c,d,e,f give Triplets (a,b,c) and (d,e,f).
                    if (i+2 <= list.Count)
                    {
                        Triplet newtriplet = new Triplet(((Pair)list[i++]).Second, ((Pair)list[i++]).Second, ((Pair)list[i]).Second);
                        newlist.Add(newtriplet);
                    }
                }
                else if (fieldNames.Count == 2)
                {
                    if (i+1 <= list.Count)
                    {
                        // For two fields, four Pairs with Seconds a,b,c,d give Pairs (a,b) and
                        // (c,d).
                        Pair newpair = new Pair(((Pair)list[i++]).Second, ((Pair)list[i]).Second);
                        newlist.Add(newpair);
                    }
                }
                else
                {
                    // Logged for every list element, yet an empty list is still returned and
                    // processing continues.
                    LogEvent(Severity.Error, true, "Number of step fields are incorrect");
                }
            }
            return newlist;
        }

    }
}
