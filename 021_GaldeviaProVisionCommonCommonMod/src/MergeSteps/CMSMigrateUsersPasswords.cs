/*
 * Merges colon-separated user password records from several source switches into one file on the
 * target switch, following the merge rule set for the form. Under a core- or candidate-prevailing
 * rule, the core switch's file is copied over the target first and its keys are collected. Each
 * other source file is then appended line by line, and any record whose key already came from the
 * core file is dropped. m_CoreEntries holds the core keys. iMergedRcds and iDuplicateRcds count
 * records across all sources, and each count is logged and written to the merge report.
 */
using System;
using System.IO;
using System.Collections;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.CMSMigrateUsersPasswords)]
    public class CMSMigrateUsersPasswords : MergeStep
    {
        /// <summary>
        /// Keys read from the core switch's file by ProcessCoreForm and checked by CanAdd; keys
        /// appended from other sources are never added here, so only core keys block a record.
        /// </summary>
        private ArrayList m_CoreEntries = new ArrayList();
        /// <summary>
        /// Incremented for every appended line and never reset, so the report rows written after
        /// each source device show the running total over all sources processed so far.
        /// </summary>
        private int iMergedRcds = 0;
        /// <summary>
        /// Incremented by CanAdd for each record dropped because its key is a core key; like
        /// iMergedRcds it accumulates across devices.
        /// </summary>
        private int iDuplicateRcds = 0;

        /// <summary>
        /// Looks up the merge rule for the step's form and hands off to one of three strategies; a
        /// missing rule is logged as an error and fails the step before any report or file work
        /// happens.
        /// </summary>
        protected override bool OnProcess()

        {
            bool retVal = true;

            // get merge rule
            string formName = m_stepParam.FormName;
            MergeRule merRule = AbstractDataset.Instance.GetMergeRule(formName);

            if (merRule == null)
            {
                LogEvent(Severity.Error, true, "Merge rule is not defined for form '{0}'", formName);
                return false;
            }

            // report
            AddMergeReport();

            // Chosen from the merge rule; stays null when no switch holds the core form, and the
            // prevailing path then appends every source without a core copy.
            m_coreFormSwitch = FindSwitchWithCoreForm(merRule);

            // IGNORE_ALL and REPORT_CONFLICT_OLNY share one path, core and candidate prevailing
            // share the overridden path below, and any other rule value goes to the win-rule path.
            if (merRule.SelectedRule == MergeRule.IGNORE_ALL
                        || merRule.SelectedRule == MergeRule.REPORT_CONFLICT_OLNY)
            {
                retVal = ExecuteIgnoreRule(formName);
            }
            else
                if (merRule.SelectedRule == MergeRule.CORE_PREVAILING
                        || merRule.SelectedRule == MergeRule.CANDIDATE_PREVAILING)
                {
                    retVal = ExecutePrevailingRule(formName);
                }
                else
                {
                    retVal = ExecuteWinRule(formName);
                }

            return retVal;
        }

        /// <summary>
        /// Runs in two passes over m_sourceSwitches: the first lets ProcessCoreForm seed the target
        /// and m_CoreEntries from the core switch, the second appends every other switch's lines. A
        /// missing source or target file returns false at once; an exception while copying lines
        /// only sets the result to false and moves on to the next device.
        /// </summary>
        protected override bool ExecutePrevailingRule(string formName)
        {
            bool retVal = true;
            // The first step field's Name is passed on as the key position for reading the core
            // file; source lines below always take their key from the first colon field.
            StepField field = (StepField)m_stepParam.StepFields[0];

            // The core switch is processed before the other switches so its keys are in
            // m_CoreEntries before any source is appended.
            for (int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice coreCandidate = (BaseDevice)m_sourceSwitches[i];

                if (m_coreFormSwitch != null && coreCandidate.DeviceName == m_coreFormSwitch.DeviceName)
                {
                    // The matching entry from m_sourceSwitches replaces the switch found by
                    // FindSwitchWithCoreForm, so later device-name comparisons and file paths use
                    // that instance.
                    m_coreFormSwitch = coreCandidate;
                    // This copies the core file over the target before any source is appended.
                    ProcessCoreForm(formName, field.Name);
                }
            }

            for (int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice deviceToMerge = (BaseDevice)m_sourceSwitches[i];

                // The core switch was already processed before this loop.
                if (m_coreFormSwitch == null || deviceToMerge.DeviceName != m_coreFormSwitch.DeviceName)
                {
                    string filePath = deviceToMerge.GetFilePath(formName);
                    // The target path is the same for every source, so each source's accepted
                    // lines pile up in one file after the core content.
                    string targetPath = m_targetSwitch.GetFilePath(formName);

                    if (!File.Exists(filePath))
                    {
                        LogEvent("'{0}' file does not present in {1}.",
                                                                formName,
                                                                deviceToMerge.DeviceName);
                        return false;
                    }

                    if (!File.Exists(targetPath))
                    {
                        LogEvent("'{0}' file does not present in {1}.",
                                                                formName,
                                                                m_targetSwitch.DeviceName);
                        return false;
                    }

                    LogEvent("Processing file {0} of {1}.", formName,
                        deviceToMerge.DeviceName);

                    StreamReader strio = null;
                    StreamWriter strout = null;

                    try
                    {
                        strio = new StreamReader(filePath);
                        // Opened in append mode, so lines are added after the core content copied
                        // in by ProcessCoreForm and after lines from earlier sources.
                        strout = new StreamWriter(targetPath, true);
                        String line;
                        while ((line = strio.ReadLine()) != null)
                        {
                            // For a line such as "jsmith:xyz:100" the split gives "jsmith" as the
                            // key; a line without a colon yields the whole line as its key.
                            string[] fields = line.Split(':');
                            if (fields.Length >= 0)
                            {
                                string key = fields[0];
                                
                                // CanAdd logs and reports a dropped record itself, so only
                                // accepted lines are reported here.
                                if (this.CanAdd(key, formName, deviceToMerge.DeviceName))
                                {
                                    strout.WriteLine(line);
                                    this.iMergedRcds++;

                                    string rptMessage = string.Format("Record {0} from {1} is added to the target {2}", key, deviceToMerge.DeviceName, this.m_targetSwitch.DeviceName);
                                    LogEvent(Severity.Info, true, rptMessage);
                                    m_report.AddMergeReportRow(deviceToMerge.DeviceName, formName, "User ID", rptMessage);
                                }
                            }

                        }
                    }
                    catch
                    {
                        // Setting only the flag lets the finally block close both streams and lets
                        // the remaining devices still be processed.
                        retVal = false;
                    }
                    finally
                    {
                        if (strout != null)
                        {
                            strout.Close();
                        }
                        if (strio != null)
                        {
                            strio.Close();
                        }
                    }

                    // Written for every non-core device, even when an exception cut its copy
                    // short.
                    m_report.AddMergeReportRow(deviceToMerge.DeviceName, formName, "", "Number of user password merged: " + this.iMergedRcds);
                    m_report.AddMergeReportRow(deviceToMerge.DeviceName, formName, "", "Number of user password dropped (due to duplication): " + this.iDuplicateRcds);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Copies one switch's form file over the target's file, overwriting it; a missing source
        /// file is logged and returns false with the target unchanged.
        /// </summary>
        private bool CopyFileToTarget(BaseDevice aSwitch, string formName)
        {
            string filePath = aSwitch.GetFilePath(formName);

            if (!File.Exists(filePath))
            {
                LogEvent("'{0}' file does not present in switch {1}.",
                                                        formName,
                                                        aSwitch.DeviceName);
                return false;
            }

            BaseConfig.CopyFile(filePath, m_targetSwitch.GetFilePath(formName), true);

            return true;
        }

        /// <summary>
        /// Copies the core switch's file over the target and records each distinct key from it in
        /// m_CoreEntries; with no core switch it returns true and does nothing.
        /// </summary>
        protected bool ProcessCoreForm(string formName, string stepField)
        {
            if (m_coreFormSwitch == null)
            {
                return true;
            }

            string filePath = m_coreFormSwitch.GetFilePath(formName);

            if (!File.Exists(filePath))
            {
                LogEvent("'{0}' file does not present in {1}.",
                                                        formName,
                                                        m_coreFormSwitch.DeviceName);
                return false;
            }

            // The overwrite happens before any key is read, so the target starts with the full
            // core file whatever its keys hold.
            BaseConfig.CopyFile(filePath, m_targetSwitch.GetFilePath(formName), true);

            StreamReader strio = null;


            strio = new StreamReader(filePath);

            int keyPosition;
            String line;

            // stepField is read as a 1-based field number; a non-numeric value such as a field
            // name falls back to 1, so for "jsmith:xyz" the key is "jsmith".
            if (!Int32.TryParse(stepField, out keyPosition))
            {
                keyPosition = 1;
            }

            while ((line = strio.ReadLine()) != null)
            {
                string[] fields = line.Split(':');
                if (fields.Length >= 0)
                {
                    // A position larger than the number of colon fields in a line makes this index
                    // throw.
                    string key = fields[keyPosition - 1];

                    // Contains is a linear search, so duplicate keys in the core file are stored
                    // once.
                    if (!this.m_CoreEntries.Contains(key))
                    {
                        this.m_CoreEntries.Add(key);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false for a key already taken from the core file, counting the drop in
        /// iDuplicateRcds and writing it to the log and the merge report; any other key is allowed.
        /// </summary>
        private bool CanAdd(string key, string formName, string switchName)
        {
            //Now we cannot just check the allowed number of Data elements.
            //We have to check the password records as well.
            //The password records will be added only if the agent is added. 
            //If the agent was dropped due to previous duplicate checking, the password record should not be added.

            if (this.m_CoreEntries.Contains(key))
            {
                iDuplicateRcds++;

                string rptMessage = string.Format("Record with key {0} in form '{1}' of {2} not added due to a duplicate key.", key, formName, switchName);
                LogEvent(Severity.Info, true, rptMessage);
                m_report.AddMergeReportRow(switchName, formName, "User ID", rptMessage);
                return false;
            }

            return true;
        }
    }
}
