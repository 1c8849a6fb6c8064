/*
 * Checks, before a CMS merge, that records in a source form have entries in an old/new mapping
 * spreadsheet. For every source switch except the core one, it works out the selected source ACD
 * number and loads the spreadsheet once into a shared static cache. It then walks the form's
 * records for that ACD, looking up each non-empty old value in the sheets that match the form.
 * Each match, each miss and a final summary go to the log and the CMS report. An exception while
 * checking any switch makes ProcessForm return -1, which stops OnProcess with false.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Collections.Generic;

using PVN;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using System.Windows.Forms;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.CMSOldNewMappingValidationExcel)]
    public class CMSOldNewMappingValidationExcel : ResolveKeyConflictStep
    {

        /// <summary>
        /// The first step field names the ACD column and the second the value column being mapped;
        /// the core switch is skipped because only non-core sources need checking.
        /// </summary>
        protected override bool OnProcess()
        {
            string formName = m_stepParam.FormName;
            ArrayList listStepFields = m_stepParam.StepFields;
            StepField stepFieldACD = (StepField)listStepFields[0];
            StepField stepField = (StepField)listStepFields[1];
            MergeRule merRule = AbstractDataset.Instance.GetMergeRule(formName);

            m_coreFormSwitch = FindSwitchWithCoreForm(merRule);

            // The report must exist before ProcessForm runs, since VarifyOldNewMapping writes its
            // rows into m_report.
            CreateReportCMS(m_stepRow.Step, null);

            foreach (BaseDevice deviceToMerge in m_sourceSwitches)
            {
                if (m_coreFormSwitch != null && deviceToMerge.DeviceName == m_coreFormSwitch.DeviceName)
                    continue;

                // Passed as false for every source; this class's ProcessForm ignores it.
                const bool prevailing = false;
                int processSeq = this.ProcessForm(formName, deviceToMerge, stepFieldACD, stepField, prevailing);

                if (processSeq == -1)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the list of update forms from the step parameters; it never fails, so
        /// preprocessing always returns true.
        /// </summary>
        protected override bool Preprocess(ArrayList parameters)
        {
            BuildUpdateForms(parameters);

            return true;
        }

        /// <summary>
        /// Turns a list of Pair objects into a SortedList keyed by First; a duplicate or null First
        /// makes SortedList.Add throw.
        /// </summary>
        protected virtual SortedList RearrangeList(ArrayList list)
        {
            SortedList sortedList = new SortedList();

            for (int i = 0; i < list.Count; i++)
            {
                Pair p = (Pair)list[i];
                sortedList.Add(p.First, p.Second);
            }

            return sortedList;
        }

        /// <summary>
        /// Returns 1 when validation ran and -1 when anything in it threw, including a failure
        /// inside VarifyOldNewMapping that is rethrown after logging.
        /// </summary>
        protected virtual int ProcessForm(string formName, BaseDevice aSwitch, StepField stepFieldACD, StepField stepField, bool prevailing)
        {
            try
            {

                //verify new mapping excel
                //Get ACD value to be included in mapping from the form
                MergeStep.m_sourceACDToMerge = FindSourceACDToMerge();
                // The selected ACD text is expected in the form "3 - Sales", giving the number
                // "3"; without " - " IndexOf returns -1 and Substring throws, which ends up as -1
                // here.
                int hyphenPosition = MergeStep.m_sourceACDToMerge.IndexOf(" - ");
                MergeStep.m_sourceACDNumber = MergeStep.m_sourceACDToMerge.Substring(0, hyphenPosition);

                // The spreadsheet is loaded only while the static MappingExcelData is empty, so
                // every later switch, and any later step sharing MergeStep, reuses the first file
                // loaded.
                if (MergeStep.MappingExcelData.Count == 0)
                {// get mapping excel file
                    MergeStep.m_CMSMappingExcelFile = FindMappingExcelFile();
                    LoadMappingExcel LoadMappingExcel = new LoadMappingExcel(MergeStep.m_CMSMappingExcelFile);
                    MergeStep.MappingExcelData = LoadMappingExcel.GetExcel();
                    // Caches the "Agent Groups" sheet in the static agentGrp; TryGetValue leaves
                    // it null when no such sheet exists.
                    MergeStep.MappingExcelData.TryGetValue("Agent Groups", out MergeStep.agentGrp);
                }

                VarifyOldNewMapping(formName, aSwitch, stepFieldACD.Fid, stepField.Fid, MergeStep.MappingExcelData);


                return 1;
            }
            catch
            {
                return -1;
            }

        }

        /// <summary>
        /// excelData maps sheet names to old-to-new value dictionaries. Each record of the form is
        /// checked only when its ACD field equals m_sourceACDNumber and its old value is non-empty.
        /// A record is counted once for every matching sheet that has its old value as a key, so
        /// several matching sheets can count it more than once.
        /// </summary>
        public virtual void VarifyOldNewMapping(String formName, BaseDevice aSwitch, String fidACD, String fid, Dictionary<String, Dictionary<String, string>> excelData)
        {
            TableRecords tableRecords = BaseDevice.OpenForm(aSwitch.GetPath(formName));

            if (tableRecords == null)
            {
                Log.Instance().LogEvent(Severity.Warning, true, "No table/record found. Table '{0}' in {1}", formName, aSwitch.DeviceName);
            }

            string oldValue = null, sourceACD = null;
            int match = 0;
            foreach (TableRecord record in tableRecords)
            {

                try
                {
                        sourceACD = record.Get(Field.GetFid(fidACD));
                        oldValue = record.Get(Field.GetFid(fid));
                    // Both values are strings, so this is an ordinal string comparison; "03" does
                    // not match "3".
                    if (m_sourceACDNumber != sourceACD)
                        continue;
                    if (oldValue != null && oldValue != string.Empty)
                    {                       
                        foreach (KeyValuePair<String, Dictionary<String, string>> sheetName in excelData)
                        {
                            String sheet = sheetName.Key;

                            // The sheet name is lowercased and looked up inside the form name, so
                            // sheet "Agent Groups" applies to a form named "cms agent groups"; the
                            // aux reason codes form is paired with "Aux Codes" explicitly.
                            if (formName.Contains(sheet.ToLower()) || (formName.Equals("cms aux reason codes") && sheet.Equals("Aux Codes")))
                            {
                                bool isKeyFound = false;
                                foreach (KeyValuePair<String, string> keyValue in sheetName.Value)
                                {
                                    if (keyValue.Key == oldValue && m_sourceACDNumber == sourceACD)                                   
                                    {
                                        isKeyFound = true;
                                        match++;
                                        String[] valueString = { "Old Value = " + oldValue + " New Value = " + keyValue.Value };
                                        m_report.AddRow(valueString);

                                        // Old values are dictionary keys, so at most one entry can
                                        // match and the search stops there.
                                        break;

                                    }

                                }

                                if (!isKeyFound)
                                {
                                    string logMessage = string.Format("Record with keys: {0} {1} from table '{2}' in {3} is not part of merge process as Old/New value not found in selected mapping excel.", sourceACD ,oldValue, formName, aSwitch.DeviceName);
                                    Log.Instance().LogEvent(Severity.Warning, true, logMessage);
                                    string[] logMessageString = { logMessage };
                                    m_report.AddRow(logMessageString);
                                }
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    Log.Instance().LogEvent(Severity.Error, true, e.ToString() + " for {0} in form {1} of {2}.", oldValue, formName, aSwitch.DeviceName);
                    // Rethrowing ends the whole record loop for this switch, and ProcessForm turns
                    // it into -1.
                    throw e;
                }
            }
            // The summary counts matches over all records and sheets for this switch; zero also
            // adds a hint about what to check.
            if (match == 0)
            {
                String logNoMatchMessage = string.Format("None of the records from table '{0}' in {1} with selected ACD : {2} has matched old values  from selected excel file.", formName, aSwitch.DeviceName, m_sourceACDNumber);
                Log.Instance().LogEvent(Severity.Warning, true, logNoMatchMessage);
                String[] logNoMatchMessageString = { logNoMatchMessage };
                m_report.AddRow(logNoMatchMessageString);
                Log.Instance().LogEvent(Severity.Warning, true, "Make sure proper source cms configuration, source ACD and mapping excel file is selected.");
                logNoMatchMessageString = (new String[] {"Make sure proper source cms configuration, source ACD and mapping excel file is selected."});
                m_report.AddRow(logNoMatchMessageString);
            }
            else
            {
                string logMatchMessage = string.Format(match.ToString() + " records found from table '{0}' in {1} having Old/New mapping in selected mapping excel.", formName, aSwitch.DeviceName);
                Log.Instance().LogEvent(Severity.Info, true, logMatchMessage);
                String[] logMatchMessageString = { logMatchMessage };
                m_report.AddRow(logMatchMessageString);

            }
        }

    }
}
