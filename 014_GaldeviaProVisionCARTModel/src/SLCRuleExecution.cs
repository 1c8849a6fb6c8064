/*
 * Runs solution-level checks that compare data across all CM site datasets instead of within one.
 * A dispatcher picks one of four checks by exact step name. Three checks walk CMTables.AllCMData,
 * switching the shared current config to each site and switching back to the previously selected
 * config at the end. The provision pull check reads only the currently selected dataset's event
 * log. Each check logs through RuleExecution.Instance, fills the step's record lists, and folds
 * per-site outcomes into one CARTSuccess, with any caught exception becoming failAllRecords.
 */
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Stateless holder of static check methods; all shared state lives in CMTables and in the
    /// RuleStepDetails passed in.
    /// </summary>
    internal class SLCRuleExecution
    {
        /// <summary>
        /// Equals the number of step names handled by the switch in RunStepForSolutionLevelChecks.
        /// </summary>
        public const int STEP_COUNT = 4;
        public static CARTSuccess RunStepForSolutionLevelChecks(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.ok;
            // Matching is by exact, case-sensitive step text, so a step whose wording differs by
            // even one character falls to the default case and reports ok without running
            // anything.
            switch (ruleStep.StepName)
            {
                case "Network region names do not match location names configured on ASM":
                    success = RunNetworkRegionMatchesASMLocationCheck(ruleStep);
                    break;
                case "Verify in a multi site CM system that all remote sites have same load/patches of CM":
                    success = RunMultisiteCMSWVersionCheck(ruleStep);
                    break;
                case "Verify in a multi site CM system that MID/SID is correct":
                    success = RunMultiSiteCMMidSidCheck(ruleStep);
                    break;
                case "Provision pull completed without errors":
                    success = RunProvisionPullCheck(ruleStep);
                    break;
                default:
                    break;
            }

            return success;
        }

        /// <summary>
        /// Checks each site's network regions against the keys of that site's Sip Location form.
        /// Every site gets its own start and completion log, and the returned status is the worst
        /// seen: failFewRecords sticks once set, exception from a missing form outranks ok.
        /// </summary>
        private static CARTSuccess RunNetworkRegionMatchesASMLocationCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.ok;
            // Captured before the loop because SwitchToConfig changes the globally selected
            // dataset; it is restored after the try/catch so callers see the same selection
            // whether or not an exception occurred.
            string currentConfig = CMTables.CMTableData.DatasetConfig; //Store currently selected config
            try
            {
                foreach (CARTDatasetAdapter cmTable in CMTables.AllCMData)
                {
                    // Logging and FailedRecordsList use the selected config, so the switch must
                    // happen before anything else for this site.
                    CMTables.SwitchToConfig(cmTable.DatasetConfig);
                    LogStepStartedForConfig(ruleStep);
                    // Cleared per site so each completion log lists only this site's failing
                    // regions, not those carried over from earlier sites.
                    ruleStep.FailedRecordsList.Clear();

                    CARTSuccess stepStatus = CARTSuccess.ok;

                    if (cmTable.ASMLocation == null || cmTable.ASMLocation.Rows.Count == 0)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.warning, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form Sip Location is not available in config or no data in that form.");
                        RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form sip location!");
                        // A missing 'Sip Location' form, like a missing IP Network Region form,
                        // only marks that site and moves on.
                        stepStatus = CARTSuccess.exception;
                        LogStepCompletedForConfig(ruleStep, stepStatus);
                        if (success != CARTSuccess.failFewRecords)
                        {
                            success = stepStatus;
                        }
                        continue;
                    }

                    if (cmTable.CMIPNetworkRegion == null || cmTable.CMIPNetworkRegion.Rows.Count == 0)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.warning, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form IP Network Region is not available in config or no data in that form.");
                        RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form IP Network Region!");
                        stepStatus = CARTSuccess.exception;
                        LogStepCompletedForConfig(ruleStep, stepStatus);
                        if (success != CARTSuccess.failFewRecords)
                        {
                            success = stepStatus;
                        }
                    }
                    else
                    {
                        //Get all Network Regions whose names aren't present in ASM form 'Sip Location' 
                        IEnumerable<CARTDataset.CMIPNetworkRegionRow> records = cmTable.CMIPNetworkRegion.Where(nr => cmTable.ASMLocation.Rows.Find(nr.Name) == null);

                        // The query above uses DataRowCollection.Find, a primary-key lookup, so a
                        // region matches when its Name is a key value of the Sip Location table; a
                        // table without a primary key makes Find throw, which the generic catch
                        // turns into failAllRecords.
                        if (records != null && records.Any())
                        {
                            foreach (CARTDataset.CMIPNetworkRegionRow row in records)
                            {
                                stepStatus = CARTSuccess.failFewRecords;
                                RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, row.Region));
                                // Failures are reported by Region while the match used Name, so
                                // the logged value and the value looked up can differ.
                                ruleStep.FailedRecordsList.Add(row.Region.ToString());
                            }
                        }

                        LogStepCompletedForConfig(ruleStep, stepStatus);

                        // Once any site has failed, later sites cannot overwrite the result, so a
                        // failure is never masked by a later passing or empty site; an exception
                        // status from a missing form can still be replaced by a later site's
                        // failure, but not by a pass.
                        if (success != CARTSuccess.failFewRecords && stepStatus != CARTSuccess.ok)
                        { 
                            success = stepStatus;
                        }
                    }
                }
            }
            catch (TableInUseException ex)
            {
                // Reaching a catch abandons the remaining sites, so the result covers only the
                // sites processed before the exception.
                RuleExecution.Instance.DoLog(CARTSeverity.error, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.failAllRecords;
            }
            catch (Exception ex)  //to catch any unhandled exception in the runstep
            {
                RuleExecution.Instance.DoLog(CARTSeverity.error, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.failAllRecords;  
            }
            CMTables.SwitchToConfig(currentConfig);
            return success;
        }

        /// <summary>
        /// Compares the release prefix of every site against the first site that has release data,
        /// logging start and completion once for the whole solution rather than per site.
        /// </summary>
        private static CARTSuccess RunMultisiteCMSWVersionCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.ok;
            string currentConfig = CMTables.CMTableData.DatasetConfig; //Store currently selected config
            bool isProvisionPull = false;
            bool isSolutionLevelCheck = true;

            try
            {
                // Accumulates ", site - release" pairs for the mismatch log; the leading separator
                // is trimmed only when a mismatch is reported.
                string fullCMReleaseString = string.Empty;
                String previousFullRelease = String.Empty;

                LogStepStartedForConfig(ruleStep, isSolutionLevelCheck);

                //Run the step for records in each CM table
                bool versionMismatchDetected = false;  //Set this to true if load version doesn't match across all sites in multi site system

                foreach (CARTDatasetAdapter cmTable in CMTables.AllCMData)
                {                    
                    CMTables.SwitchToConfig(cmTable.DatasetConfig);

                    //Fail step if Load information was not found
                    if (cmTable.CMFullRelease == null || cmTable.CMFullRelease.Rows.Count == 0 || string.IsNullOrEmpty(cmTable.CMFullRelease.First().FullRelease))
                    {
                        // A site without release data is skipped but marks the whole check as
                        // exception, which wins over any mismatch found among the other sites.
                        RuleExecution.Instance.DoLog(CARTSeverity.warning, ruleStep.TopicName, ruleStep.StepName, "Step failed as 'fullCMrelease' data was not available for config - " + cmTable.DatasetConfig);
                        RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as 'fullCMrelease' data was not found - " + cmTable.DatasetConfig);
                        isProvisionPull = true;
                        continue; //skip further step processing for this config/site
                    }

                    // Only the first release row is used, and only the text before the first '-'
                    // is compared, so "8.1-2" and "8.1-7" both reduce to "8.1" and count as equal.
                    string fullCMRelease = cmTable.CMFullRelease.First().FullRelease;

                    //Extract SW Release number OR load/patch numbers
                    fullCMRelease = fullCMRelease.Split('-').First();

                    // The site label is the text starting five characters after ".prj", skipping
                    // the extension and one separator: "x.prj/SiteA" gives "SiteA". Without
                    // ".prj", IndexOf returns -1 and the label starts at index 4.
                    fullCMReleaseString = fullCMReleaseString + ", " + cmTable.DatasetConfig.Substring((cmTable.DatasetConfig.IndexOf(".prj") + 5)) + " - " + fullCMRelease;

                    // previousFullRelease is set only once, so each site is compared with the
                    // first site that had data, not with the site just before it.
                    if (previousFullRelease != string.Empty)
                    {
                        if(!fullCMRelease.Equals(previousFullRelease)) 
                        {
                            //load version does not match for current config being checked
                            versionMismatchDetected = true;
                        }
                    }
                    else
                    {
                        previousFullRelease = fullCMRelease;
                    }
                }
                // With no sites at all, neither flag is set and the check returns ok.
                if (isProvisionPull)
                {
                    success = CARTSuccess.exception;
                }
                else if (versionMismatchDetected)
                {
                    fullCMReleaseString = fullCMReleaseString.Trim(new char[] { ',', ' ' });
                    RuleExecution.Instance.DoLog(CARTSeverity.warning, ruleStep.TopicName, ruleStep.StepName, "Step failed as not all CM sites are with same load/patches.", isSolutionLevelCheck);
                    RuleExecution.Instance.DoLog(CARTSeverity.warning, ruleStep.TopicName, ruleStep.StepName, "CM Versions = " + fullCMReleaseString, isSolutionLevelCheck);
                    success = CARTSuccess.failFewRecords;
                }
                // FailedRecordsList is not filled by this check, so a mismatch completion log
                // shows no record names; the version list logged above carries that detail.
                LogStepCompletedForConfig(ruleStep, success, isSolutionLevelCheck);
            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.error, ruleStep.TopicName, ruleStep.StepName, ex.Message, isSolutionLevelCheck);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message, isSolutionLevelCheck);
                success = CARTSuccess.failAllRecords;
            }
            catch (Exception ex)  //to catch any unhandled exception in the runstep
            {
                RuleExecution.Instance.DoLog(CARTSeverity.error, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.", isSolutionLevelCheck);
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message, isSolutionLevelCheck);
                success = CARTSuccess.failAllRecords;
            }
            CMTables.SwitchToConfig(currentConfig);
            return success;
        }

        /// <summary>
        /// Requires every site to share the first site's SID and to have a MID not used by any
        /// earlier site. Example: A(SID 5, MID 1), B(5, 2), C(7, 1): A and B pass; C fails on SID
        /// and is listed once even though its MID also repeats.
        /// </summary>
        private static CARTSuccess RunMultiSiteCMMidSidCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.ok;
            string currentConfig = CMTables.CMTableData.DatasetConfig; //Store currently selected config
            try
            {
                // -1 marks that no site with customer options has been seen yet; the first such
                // site sets the reference SID and is always passed.
                int firstSid = -1;
                // Holds the MIDs seen so far; a MID is added only when it is new, including at
                // sites that failed on SID.
                ArrayList firstMid = new ArrayList();

                //Run the step for records in each CM table
                foreach (CARTDatasetAdapter cmTable in CMTables.AllCMData)
                {
                    CARTSuccess stepStatus = CARTSuccess.ok;
                    CMTables.SwitchToConfig(cmTable.DatasetConfig);

                    LogStepStartedForConfig(ruleStep);

                    if (cmTable.CMSystemParameterCustomerOption == null || cmTable.CMSystemParameterCustomerOption.Rows.Count == 0)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.warning, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form system-parameter customer-options not available in config or no data in that form.");
                        RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form system-parameter customer-options!");
                        // A site without customer options fails this step, though the completion
                        // log reports it as exception.
                        stepStatus = CARTSuccess.failFewRecords;
                        LogStepCompletedForConfig(ruleStep, CARTSuccess.exception);
                        // Assigned unconditionally, unlike the data branch below, so a site
                        // without customer options always leaves the result at failFewRecords.
                        success = stepStatus;
                    }
                    else
                    {
                        // Only the first customer-options row of each site is read.
                        int sid = cmTable.CMSystemParameterCustomerOption.First().SID;
                        int mid = cmTable.CMSystemParameterCustomerOption.First().MID;
                        if (firstSid == -1)
                        {
                            firstSid = sid;
                            firstMid.Add(mid);
                            ruleStep.PassedRecordsList.Add(cmTable.DatasetConfig);
                        }
                        else
                        {
                            // FailedRecordsList is not cleared between sites here, so each
                            // completion log lists all failures found so far;
                            // LogStepCompletedForConfig also removes duplicates.
                            if (sid != firstSid)
                            {
                                RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, cmTable.DatasetConfig));
                                ruleStep.FailedRecordsList.Add(cmTable.DatasetConfig);
                                stepStatus = CARTSuccess.failFewRecords;
                            }
                            // The status check keeps a site that fails on both SID and MID from
                            // being logged and listed twice.
                            if (firstMid.Contains(mid))
                            {
                                if (stepStatus != CARTSuccess.failFewRecords)
                                {
                                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, cmTable.DatasetConfig));
                                    ruleStep.FailedRecordsList.Add(cmTable.DatasetConfig);
                                }
                                stepStatus = CARTSuccess.failFewRecords;
                            }
                            else
                            {
                                // A site that already failed on SID still contributes its new MID,
                                // so a later site with that MID will fail.
                                firstMid.Add(mid);
                                if(stepStatus != CARTSuccess.failFewRecords)
                                {
                                    ruleStep.PassedRecordsList.Add(cmTable.DatasetConfig);
                                }
                            }
                        }

                        LogStepCompletedForConfig(ruleStep, stepStatus);
                        // failFewRecords sticks once set; otherwise the latest site's status
                        // replaces the result.
                        if (success != CARTSuccess.failFewRecords)
                        {
                            success = stepStatus;
                        }
                    }

                    
                }
            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.error, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.failAllRecords;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.error, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.failAllRecords;
            }
            CMTables.SwitchToConfig(currentConfig);
            return success;
        }

        /// <summary>
        /// Scans the current dataset's provision event log for error entries and reports one
        /// failure line per entry; no config switching happens, so only the currently selected
        /// dataset's log is read.
        /// </summary>
        private static CARTSuccess RunProvisionPullCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.ok;

            try
            {
                LogStepStartedForConfig(ruleStep, true);     

                //Fail and log step if event had severity as 'Error'
                if (CMTables.CMTableData.CMProvisionEventLog == null || CMTables.CMTableData.CMProvisionEventLog.Rows.Count == 0)
                {
                    // An empty or absent event log means there is nothing to judge, not that the
                    // pull failed.
                    RuleExecution.Instance.DoLog(CARTSeverity.warning, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either Eventlog file is not available or it has been cleared.", true);
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no data was found in the Event log file!", true);
                    // Returning here skips the completion log at the end of the method, so this
                    // case writes only the warning and summary lines above.
                    return CARTSuccess.exception;
                }

                // Entries with Severity 0 are the errors; the query is lazy and runs when the
                // foreach below enumerates it.
                var logsOfSeverityError = CMTables.CMTableData.CMProvisionEventLog.AsEnumerable().Where(logs => logs.Severity == 0).Select(logs => new { log = logs.Log, config = logs.Config });

                foreach (var log in logsOfSeverityError)
                {
                    success = CARTSuccess.failFewRecords;

                    var configName = log.config;
                    // The ".prj" guard avoids the IndexOf(-1) offset; names without the extension
                    // are logged unchanged.
                    if(configName.Contains(".prj"))
                    {
                        configName = configName.Substring(configName.IndexOf(".prj") + 5);
                    }

                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for- {0} : {1}", configName, log.log), true);
                }                
            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.error, ruleStep.TopicName, ruleStep.StepName, ex.Message, true);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message, true);
                success = CARTSuccess.failAllRecords;
            }
            catch (Exception ex)  //to catch any unhandled exception in the runstep
            {
                RuleExecution.Instance.DoLog(CARTSeverity.error, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.failAllRecords;  
            }

            // FailedRecordsList is not filled here, so a failFewRecords completion shows no record
            // names; the per-entry lines above give the details.
            LogStepCompletedForConfig(ruleStep, success, true);

            return success;
        }

        /// <summary>
        /// Writes one detail line plus rule, step and description summary lines; isSLC routes them
        /// to the solution-level log when true, otherwise the default log is used.
        /// </summary>
        private static void LogStepStartedForConfig(RuleStepDetails ruleStep, bool isSLC = false)
        {
            RuleExecution.Instance.DoLog(CARTSeverity.info, ruleStep.TopicName, ruleStep.StepName, "Step execution started.", isSLC);

            RuleExecution.Instance.DoSummaryLog(string.Empty, string.Format("Rule Name: {0}", ruleStep.TopicName), isSLC);
            RuleExecution.Instance.DoSummaryLog(string.Empty, string.Format("Step Name: {0}", ruleStep.StepName), isSLC);
            RuleExecution.Instance.DoSummaryLog(string.Empty, string.Format("Description: {0}", ruleStep.Description), isSLC);
        }

        /// <summary>
        /// Writes the outcome for one site or one whole check according to status; statuses other
        /// than the four handled here get only the closing blank summary line.
        /// </summary>
        private static void LogStepCompletedForConfig(RuleStepDetails ruleStep, CARTSuccess success, bool isSLC = false)
        {
            if (success == CARTSuccess.ok)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.info, ruleStep.TopicName, ruleStep.StepName, "Step completed successfully.", isSLC);
                RuleExecution.Instance.DoSummaryLog(string.Empty, "Step completed successfully.", isSLC);
            }
            else if (success == CARTSuccess.failFewRecords)
            {
                // Stays empty when no records were listed, so the failure message then ends
                // without a record list.
                string failedRecords = string.Empty;
                if (ruleStep.FailedRecordsList.Count != 0)
                {
                    // Replaces the step's list with a deduplicated copy, so later callers see the
                    // list without duplicates. Example: ["A", "B", "A"] yields "with key = A, B".
                    ruleStep.FailedRecordsList = ruleStep.FailedRecordsList.Distinct().ToList();
                    int indx = 0;
                    // The counter adds ", " between entries but not after the last one.
                    failedRecords = string.Format("with {0} = ", ruleStep.KeyFieldValue);
                    foreach (string key in ruleStep.FailedRecordsList)
                    {
                        failedRecords += key;
                        indx++;
                        if (indx < ruleStep.FailedRecordsList.Count)
                        {
                            failedRecords += ", ";
                        }
                    }
                }
                RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step failed for one or more records {0}", failedRecords), isSLC);
                RuleExecution.Instance.DoSummaryLog(string.Empty, "Failed Records : " + failedRecords, isSLC);
                RuleExecution.Instance.DoLog(CARTSeverity.remediation, ruleStep.TopicName, ruleStep.StepName, ruleStep.Recommendation, isSLC);
                RuleExecution.Instance.DoSummaryLog(string.Empty, string.Format("Recommendation: {0}", ruleStep.Recommendation), isSLC);
            }
            else if (success == CARTSuccess.failAllRecords)
            {
                // No recommendation is logged for failAllRecords; the catch blocks that set it
                // have already logged the cause.
                RuleExecution.Instance.DoLog(CARTSeverity.warning, ruleStep.TopicName, ruleStep.StepName, "Step failed all records.", isSLC);
            }
            else if (success == CARTSuccess.exception)
            {
                // Exception status here means missing input data, matching how the checks use it
                // for absent forms or logs.
                RuleExecution.Instance.DoLog(CARTSeverity.warning, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step!", isSLC);
            }

            // A blank summary line separates this outcome from the next block and is written for
            // every status.
            RuleExecution.Instance.DoSummaryLog(string.Empty, string.Empty);
        }
    }
}
