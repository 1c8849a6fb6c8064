/*
 * Runs configuration checks on trunk-group data. RunStepForTrunkGroup picks one private check by
 * the exact text of the step name and returns that check's CARTSuccess result. Each check reads
 * the shared tables in CMTables.CMTableData and returns NODATA when a table it needs is null or
 * empty. Otherwise it walks every trunk-group row and sorts the group number into the step's
 * PassedRecordsList or FailedRecordsList, reporting through RuleExecution.Instance.DoLog and, for
 * missing data and exceptions, DoSummaryLog. One failing row makes the step FAILED, and a caught
 * exception makes it ERROR while keeping the records sorted before the throw.
 */
using Galdevia.ProVision.CART.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Holds no state of its own. Every check reads whatever tables are loaded in
    /// CMTables.CMTableData when it is called, and reports NODATA for the step if a table it needs
    /// has not been filled.
    /// </summary>
    public static class TrunkGroupRuleExecution
    {
        /// <summary>
        /// The switch in RunStepForTrunkGroup has fourteen case labels, the same count as this
        /// constant. Keep the two in step when a check is added or removed.
        /// </summary>
        public const int STEP_COUNT = 14;

        /// <summary>
        /// Routes one rule step to its check using the step name alone. The chosen check then reads
        /// TopicName, StepName, StepSeverity, KeyFieldValue and the two record lists from the same
        /// ruleStep object.
        /// </summary>
        public static CARTSuccess RunStepForTrunkGroup(RuleStepDetails ruleStep)
        {
            // An unknown step name falls through the switch and is reported as PASSED. Nothing is
            // logged and no records are added to either list.
            CARTSuccess success = CARTSuccess.PASSED;

            // Trim removes only leading and trailing whitespace. The match against the labels is
            // otherwise exact and case-sensitive, so a name differing by one letter, capital or
            // inner space matches no case. A null StepName throws here, outside any try block, so
            // the exception reaches the caller.
            switch (ruleStep.StepName.Trim())
            {
                case "'Dial Access' should not be set to 'y' for trunks to access AAR/ARS":
                    success = RunAARARSDialAccessCheck(ruleStep);
                    break;
                case "CDR setting for incoming Trunk should be set to 'r' or 'y'":
                    success = RunCDRIncommingTrunkCheck(ruleStep);
                    break;
                case "'CDR Reports' for ISDN trunks should not be set to 'y' if 'Charge Advice' is 'none'":
                    success = RunCDRReportISDNTrunk(ruleStep);
                    break;
                case "CDR Reports should not be set to 'n'":
                    success = RunTrunkCDRReportCheck(ruleStep);
                    break;
                case "For Trunk group Direction, COR Calling Party or Called Party restrictions should not be set":
                    success = RunTrunkDirectionCORCheck(ruleStep);
                    break;
                case "'Duplex' settings for ISDN Trunks should be full for better efficiency":
                    success = RunISDNTrunkDuplexCheck(ruleStep);
                    break;
                case "'Enable Busy Tone Disconnect for Analog loop-start Trunks' should be set to 'y'":
                    success = RunSetBusyToneDisconnectAnalogLS(ruleStep);
                    break;
                case "Trunk Groups should have members":
                    success = RunTGMandateMembersCheck(ruleStep);
                    break;
                case "Trunk Group 'Measured' field should not be set to none, in order to get Reports":
                    success = RunTrunkMeasuredFieldCheck(ruleStep);
                    break;
                case "Trunk group name should not be set to trunk type":
                    success = RunTrunkGroupNameCheck(ruleStep);
                    break;
                case "'Queue length' should not be set to '0' to avoid busy signal when no trunks are available":
                    success = RunTrunkQueueLengthCheck(ruleStep);
                    break;
                case "Route-Pattern should not reference incoming Trunk":
                    success = RunIncomingTrunkRoutePatternCheck(ruleStep);
                    break;
                case "'Send Name' and 'Send Calling Number' should not be set to 'n' for ISDN trunks":
                    success = RunTrunkSendNameAndSendCallingNumCheck(ruleStep);
                    break;
                // The label describes the groups that fail. The check itself passes a SIP public
                // group only when a matching numbering row has ExtnLength above 10.
                case "SIP Trunks groups with public numbering format with length less than 11 (NANP)":
                    success = RunSIPPublicNumberFormatCheck(ruleStep);
                    break;
            }

            return success;
        }

        #region Rule-Execution

        /// <summary>
        /// Flags SIP trunk groups that use public numbering but have no numbering entry long enough
        /// for a full number. A group with GroupType 'sip' and NumberingFormat 'public' passes only
        /// when some Public-Unknown-Numbering row with the same TGNumber has ExtnLength above 10.
        /// Every other group passes.
        /// </summary>
        private static CARTSuccess RunSIPPublicNumberFormatCheck(RuleStepDetails ruleStep)
        {
            // Starts as PASSED and only ever moves to FAILED or ERROR. A later passing record
            // never resets it, the same pattern used by every check below.
            CARTSuccess success = CARTSuccess.PASSED;
            // Reassigned on every pass of the loop, so its starting value never carries over from
            // one group to the next.
            bool passed = false;
            try
            {
                // Both required tables are checked before any record is touched, so a NODATA
                // result leaves both record lists unchanged. The return inside the try block hands
                // NODATA straight to the caller.
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                // Required even when no trunk group is SIP with public numbering. An empty
                // numbering table therefore gives NODATA for the whole step.
                if (CMTables.CMTableData.CMPublicUnknownNumbering == null || CMTables.CMTableData.CMPublicUnknownNumbering.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form Public-Unknown-Numbering not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form Public-Unknown-Numbering!");
                    return CARTSuccess.NODATA;
                }

                // The projection is lazy, so each row is read as the loop reaches it. An exception
                // from one row stops the loop with earlier groups already recorded. Rows sharing a
                // GroupNumber are each checked on their own.
                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGGroupType = rec.GroupType, TGNumberingFormat = rec.NumberingFormat }))
                {
                    // Both values are lowered first, so 'SIP' and 'Public' also match. A null
                    // GroupType or NumberingFormat throws here and ends the step as ERROR.
                    if (rec.TGGroupType.ToLower() == "sip" && rec.TGNumberingFormat.ToLower() == "public")
                    {
                        // Any stops at the first matching row, so the empty projection before it
                        // does not change the result. Example: group 12 with one numbering row of
                        // ExtnLength 10 fails. Adding a second row for group 12 with ExtnLength 11
                        // makes it pass. A row for a different TGNumber never counts.
                        passed = CMTables.CMTableData.CMPublicUnknownNumbering
                            .Where(unknownNumber => unknownNumber.TGNumber == rec.TGNo && unknownNumber.ExtnLength > 10)
                            .Select(unknownNumber => new { })
                            .Any();
                    }
                    else
                    {
                        passed = true;
                    }


                    // Passes are logged at Log severity, while failures use the step's own
                    // StepSeverity.
                    if (passed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        // Contains keeps each group number at most once per list. A group number
                        // on two rows with different outcomes still ends up in both lists.
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        // Set for each failing record, but the loop keeps going, so every group is
                        // still evaluated and logged.
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                // A TableInUseException is reported with its own message in both logs. The step
                // becomes ERROR even if records had already failed, and the lists keep what was
                // added before the throw.
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                // Any other exception, including one caused by a null or malformed field in a row,
                // gets a fixed text in the detailed log. Its message appears only in the summary
                // log.
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            // Returns PASSED when every group passed, FAILED when at least one failed, or ERROR
            // after a caught exception.
            return success;
        }

        /// <summary>
        /// To verify if AAR/ARS Dial Access is set to 'n' for trunks, except sip, did, cama and rlt trunk group type.
        /// </summary>
        /// <param name="ruleStep">Rule step details</param>
        /// <returns>Step result</returns>
        private static CARTSuccess RunAARARSDialAccessCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;
            // Groups of these types pass whenever a route references them. GroupType is lowered
            // before the lookup, so 'SIP' or 'DID' are exempt too.
            List<string> tgGroupTypeList = new List<string> { "sip", "did", "cama", "rlt" };
            bool passed = false;

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                // Route-pattern data is required because only groups that some route pattern
                // points at are judged.
                if (CMTables.CMTableData.CMRoutePattern == null || CMTables.CMTableData.CMRoutePattern.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form Route-pattern not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form Route-pattern!");
                    return CARTSuccess.NODATA;
                }

                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGGroupType = rec.GroupType, TGDialAccess = rec.DialAccess }))
                {
                    // Collects the route-pattern rows whose TGNumber equals this group number. The
                    // empty projection means only the count is used, and the route table is
                    // scanned again for every trunk group.
                    var routes = CMTables.CMTableData.CMRoutePattern.Where(route => route.TGNumber == rec.TGNo).Select(route => new { }); 
                    // A group that no route uses passes whatever its Dial Access value is.
                    if (routes != null && routes.Count() > 0)
                    {
                        if (tgGroupTypeList.Contains(rec.TGGroupType.ToLower()))
                        {
                            passed = true;
                        }
                        else
                        {
                            // Lowered before comparing, so 'N' also passes, and any other value,
                            // including empty, fails. Example: group 7 of type 'co', used by a
                            // route, with DialAccess 'y' lands in FailedRecordsList. A null
                            // DialAccess throws and the step ends as ERROR.
                            passed = (rec.TGDialAccess.ToLower() == "n");
                        }
                    }
                    else
                    {
                        passed = true;
                    }

                    if (passed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }

        /// <summary>
        /// Verifies that busy tone disconnect is enabled when analog loop-start trunks are used.
        /// </summary>
        /// <param name="ruleStep">Rule step details</param>
        /// <returns>Step result</returns>
        private static CARTSuccess RunSetBusyToneDisconnectAnalogLS(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;
            // Group types that this check treats as analog. A group of any other type passes
            // without the system parameter being read.
            List<string> listTGGroupType = new List<string> { "co", "did", "diod", "fx", "wats" };

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                // Required even when no group is a loop-start analog trunk, so an empty table
                // gives NODATA for the whole step.
                if (CMTables.CMTableData.CMSysParametersCountryOptions == null || CMTables.CMTableData.CMSysParametersCountryOptions.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form SystemParametersCountryOptions not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form SystemParametersCountryOptions!");
                    return CARTSuccess.NODATA;
                }

                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGGroupType = rec.GroupType, TGTrunkType = rec.TrunkType }))
                {
                    // Both fields are lowered, so 'CO' or 'Loop-Start' also match. A null
                    // GroupType or TrunkType throws and ends the step as ERROR.
                    if (listTGGroupType.Contains(rec.TGGroupType.ToLower()) && rec.TGTrunkType.ToLower() == "loop-start")
                    {
                        // The setting comes from the first country-options row and is compared
                        // case-sensitively with 'n', so 'N' or an empty value passes. One
                        // system-wide value decides every matching group, so they all fail or all
                        // pass together. FirstOrDefault finds a row here because the table was
                        // checked as non-empty above.
                        if (CMTables.CMTableData.CMSysParametersCountryOptions.FirstOrDefault().BTDAnalogLoopstartTrunk == "n")
                        {
                            success = CARTSuccess.FAILED;
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                            if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                            { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                        }
                        else
                        {
                            RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                            if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                            { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                        }
                    }
                    else
                    {
                        // Groups outside the analog type list, or with another trunk type, are
                        // recorded as passed without any further test.
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }
        /// <summary>
        /// Fails any trunk group whose GroupName is exactly one of the fifteen type words in
        /// listTGName. Only the TrunkGroup table is needed, and every group is either passed or
        /// failed.
        /// </summary>
        private static CARTSuccess RunTrunkGroupNameCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;
            List<string> listTGName = new List<string> { "access", "aplt", "cama", "co", "cpe", "did", "diod", "dmi-bos", "fx", "isdn", "rlt", "sip", "tandem", "tie", "wats" };

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGName = rec.GroupName }))
                {
                    // The comparison is whole-string and case-sensitive: 'sip' fails, while 'SIP'
                    // or 'sip-1' passes. A null or empty name is not in the list and passes.
                    if (!listTGName.Contains(rec.TGName))
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }
        /// <summary>
        /// Fails incoming trunk groups that some route pattern references. Groups of any other
        /// direction pass without a lookup.
        /// </summary>
        private static CARTSuccess RunIncomingTrunkRoutePatternCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;
            // In this method passed records whether a route references an incoming group. True
            // leads to the failure branch and false to the pass branch.
            bool passed = false;

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                // Route-Pattern must hold data even if no group is incoming, otherwise the whole
                // step is NODATA.
                if (CMTables.CMTableData.CMRoutePattern == null || CMTables.CMTableData.CMRoutePattern.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form Route-Pattern not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form Route-Pattern!");
                    return CARTSuccess.NODATA;
                }

                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGGroupType = rec.GroupType, TGDirection = rec.Direction }))
                {
                    // Compared exactly and case-sensitively, so a direction of 'Incoming' counts
                    // as not incoming and passes.
                    if (rec.TGDirection == "incoming")
                    {
                        // Example: incoming group 20 with a route-pattern row whose TGNumber is 20
                        // sets passed to true and is recorded as failed. With no such row it is
                        // recorded as passed.
                        passed = CMTables.CMTableData.CMRoutePattern.Where(route => route.TGNumber == rec.TGNo).Select(route => new { }).Any();
                    }
                    else
                    {
                        // Non-incoming groups are never looked up in the route table and are
                        // always recorded as passed.
                        passed = false;
                    }

                    // Inverted test: the absence of a route reference is what makes a group pass.
                    if (!passed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }

        /// <summary>
        /// Requires a positive queue length on outgoing and two-way trunk groups, except for the
        /// group types in listGrpType, which are exempt.
        /// </summary>
        private static CARTSuccess RunTrunkQueueLengthCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;
            // Direction values the rule applies to, matched exactly and case-sensitively.
            List<string> outgoingDirection = new List<string> { "outgoing", "two-way" };
            // Group types exempt from the queue-length rule, also matched case-sensitively.
            List<string> listGrpType = new List<string> { "cpe", "did", "dmi-bos", "cama" };

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                // QueueLength is read as text. Convert.ToInt32 runs only after the direction and
                // type tests succeed, so a non-numeric value ends the step as ERROR only when it
                // sits on a non-exempt outgoing or two-way group.
                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGGroupType = rec.GroupType, TGDirection = rec.Direction, TGQueueLength = rec.QueueLength }))
                {
                    // Passes in three cases: an outgoing or two-way group of a non-exempt type
                    // whose QueueLength parses above zero, a group whose Direction is set to
                    // anything else, or a group of an exempt type. Everything else fails, such as
                    // a non-exempt group with null or empty Direction. Examples: two-way 'co' with
                    // '4' passes, but with '0' or empty it fails. Incoming 'co' passes without its
                    // queue being read, and outgoing 'did' passes.
                    if ((outgoingDirection.Contains(rec.TGDirection) && !listGrpType.Contains(rec.TGGroupType)
                        && !string.IsNullOrEmpty(rec.TGQueueLength) && Convert.ToInt32(rec.TGQueueLength) > 0)
                        || ((!string.IsNullOrEmpty(rec.TGDirection) && !outgoingDirection.Contains(rec.TGDirection)) || listGrpType.Contains(rec.TGGroupType))
                        )
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }

        /// <summary>
        /// Fails trunk groups with GroupType 'isdn' and Carrier 'PRI/BRI' whose Duplex is anything
        /// other than 'full'. Every other group passes, and only the TrunkGroup table is needed.
        /// </summary>
        private static CARTSuccess RunISDNTrunkDuplexCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGGroupType = rec.GroupType, TGCarrier = rec.Carrier, TGDuplex = rec.Duplex }))
                {
                    // All three comparisons are exact and case-sensitive, so 'ISDN' or 'pri/bri'
                    // groups are not checked. A null or empty Duplex on a matching group fails.
                    // Example: isdn, PRI/BRI, 'half' fails, while isdn, PRI/BRI, 'full' passes.
                    if (rec.TGGroupType == "isdn" && rec.TGCarrier == "PRI/BRI" && rec.TGDuplex != "full")
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }

        /// <summary>
        /// Fails only ISDN groups that have both CDR Reports 'y' and Charge Advice 'none'. Other
        /// values of either field pass.
        /// </summary>
        private static CARTSuccess RunCDRReportISDNTrunk(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGGroupType = rec.GroupType, TGCDReport = rec.CDRReports, TGChargeAdvoice = rec.ChargeAdvice }))
                {
                    // Exact, case-sensitive matches. Example: 'isdn' with 'none' and 'y' fails,
                    // but 'isdn' with 'none' and 'r' passes, as does 'isdn' with any other
                    // ChargeAdvice.
                    if (rec.TGGroupType == "isdn" && rec.TGChargeAdvoice == "none" && rec.TGCDReport == "y")
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }

        /// <summary>
        /// Fails ISDN groups where Send Name or Send Calling Number is 'n'. Non-ISDN groups always
        /// pass.
        /// </summary>
        private static CARTSuccess RunTrunkSendNameAndSendCallingNumCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGGroupType = rec.GroupType, TGSendName = rec.SendName, TGSendCallingNum = rec.SendCallingNumber }))
                {
                    // This reduces to failing when GroupType is 'isdn' and either field equals
                    // 'n'. Comparisons are case-sensitive, and a null or empty field counts as not
                    // 'n' and passes. Example: isdn with SendName 'y' and SendCallingNumber 'n'
                    // fails.
                    if (rec.TGGroupType != "isdn" || (rec.TGGroupType == "isdn" && (rec.TGSendName != "n" && rec.TGSendCallingNum != "n")))
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }

        /// <summary>
        /// Fails groups whose Measured value is 'none', null or empty. Any other value passes.
        /// </summary>
        private static CARTSuccess RunTrunkMeasuredFieldCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGMeasured = rec.Measured }))
                {
                    // Case-sensitive, so 'None' passes. Whitespace-only text is neither empty nor
                    // 'none' and also passes.
                    if (rec.TGMeasured != "none" && !string.IsNullOrEmpty(rec.TGMeasured))
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }
        /// <summary>
        /// Checks that incoming trunk groups produce CDR records, but only after confirming that
        /// the system-wide CDR setting records more than outgoing calls.
        /// </summary>
        private static CARTSuccess RunCDRIncommingTrunkCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;
            // Allowed single-character CDR Reports values. The match is case-sensitive, so 'Y'
            // fails.
            char[] allowedCDRReport = new[] { 'y', 'r' };

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                // The system CDR parameters are required because the step depends on their
                // RecordOutgoingCallsOnly setting.
                if (CMTables.CMTableData.CMSysParametersCDR == null || CMTables.CMTableData.CMSysParametersCDR.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form SystemParametersCDR not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form SystemParametersCDR!");
                    return CARTSuccess.NODATA;
                }

                // Only the first SystemParametersCDR row is read. Any value other than exactly 'n'
                // ends the step as ERROR before any group is examined, so both lists stay
                // unchanged. Unlike the no-data paths, nothing goes to the summary log.
                if (CMTables.CMTableData.CMSysParametersCDR.FirstOrDefault().RecordOutgoingCallsOnly != "n")
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "Step failed for all records. In SystemParametersCDR table, RecordOutgoingCallsOnly not set to 'n'");
                    return CARTSuccess.ERROR;
                }

                // Convert.ToChar needs CDRReports to be exactly one character. A null value or
                // text of another length throws when the loop reaches that row, leaving the step
                // ERROR with earlier groups already recorded.
                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGDirection = rec.Direction, TGCDRReport = Convert.ToChar(rec.CDRReports) }))
                {
                    // Groups whose Direction is not exactly 'incoming' pass without their CDR
                    // value being judged. Incoming groups pass only with 'y' or 'r'. Example: an
                    // incoming group with 'n' fails, while an outgoing group with 'n' passes.
                    if (rec.TGDirection != "incoming" || (rec.TGDirection == "incoming" && allowedCDRReport.Contains(rec.TGCDRReport)))
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }

        /// <summary>
        /// Applies the same y-or-r rule as RunCDRIncommingTrunkCheck to every trunk group, whatever
        /// its direction. It does not need the system CDR parameters.
        /// </summary>
        private static CARTSuccess RunTrunkCDRReportCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;
            char[] allowedCDRReport = new[] { 'y', 'r' };

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                // As in the incoming check, a CDRReports value that is not exactly one character
                // throws here and the step ends as ERROR.
                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGCDRReport = Convert.ToChar(rec.CDRReports) }))
                {
                    // Any value other than lowercase y or r fails, for example 'n', 'Y' or a
                    // digit.
                    if (allowedCDRReport.Contains(rec.TGCDRReport))
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TGNo))
                        { ruleStep.PassedRecordsList.Add(rec.TGNo); }
                    }
                    else
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TGNo))
                        { ruleStep.FailedRecordsList.Add(rec.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }

        /// <summary>
        /// For each trunk group, finds its COR row and fails the group when the restriction that
        /// matches its direction is not 'none'. Groups of type did or cpe skip the lookup and pass.
        /// </summary>
        private static CARTSuccess RunTrunkDirectionCORCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;
            // Exempt group types, compared after lowering GroupType, so 'DID' is exempt too.
            List<String> TgType = new List<string> { "did", "cpe" };
            // passed is set for every group. A direction that matches none of the three cases
            // sets it to true.
            bool passed = true;

            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                // COR data is required even when every group is of an exempt type.
                if (CMTables.CMTableData.CMCOR == null || CMTables.CMTableData.CMCOR.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form COR not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form COR!");
                    return CARTSuccess.NODATA;
                }

                foreach (var tg in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TGNo = rec.GroupNumber, TGGroupType = rec.GroupType, TGDirection = rec.Direction, TGCor = rec.COR }))
                {
                    // A null GroupType throws here and ends the step as ERROR.
                    if (TgType.Contains(tg.TGGroupType.ToLower()))
                    {
                        passed = true;
                    }
                    else
                    {
                        // Takes the first COR row whose COR equals the group's COR value. The
                        // comparison is exact, so a difference in case or padding finds no row.
                        var cor = CMTables.CMTableData.CMCOR.Where(c => c.COR == tg.TGCor).Select(c => new { c.CalledPartyRestriction, CallingPartyRestriction = c.CallingPartyRestrictions }).FirstOrDefault();

                        // A group with no matching COR row is logged at Error severity and
                        // skipped. It goes into neither list and does not change the step result,
                        // so the step can still report PASSED.
                        if (cor == null)
                        {
                            RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, string.Format("No COR record found for Trunk-Group: {0}", tg.TGNo));
                            continue;
                        }

                        // Direction decides which restriction must be 'none'. Example: a COR whose
                        // CallingPartyRestriction is anything other than 'none' and whose
                        // CalledPartyRestriction is 'none' fails an outgoing group but passes an
                        // incoming one.
                        switch (tg.TGDirection)
                        {
                            case "incoming":
                                passed = (cor.CalledPartyRestriction == "none");
                                break;
                            case "outgoing":
                                passed = (cor.CallingPartyRestriction == "none");
                                break;
                            case "two-way":
                                // Two-way groups need both restrictions set to 'none'.
                                passed = (cor.CallingPartyRestriction == "none" && cor.CalledPartyRestriction == "none");
                                break;
                            default:
                                // The labels are lowercase and exact, so a direction such as
                                // 'Incoming' or 'Two-Way' ends up here.
                                passed = true;
                                break;
                        }
                    }

                    if (passed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, tg.TGNo));
                        if (!ruleStep.PassedRecordsList.Contains(tg.TGNo))
                        { ruleStep.PassedRecordsList.Add(tg.TGNo); }
                    }
                    else
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, tg.TGNo));
                        if (!ruleStep.FailedRecordsList.Contains(tg.TGNo))
                        { ruleStep.FailedRecordsList.Add(tg.TGNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }

        /// <summary>
        /// Fails trunk groups whose Members field is null or empty. The content of a non-empty
        /// value is not examined, so any text counts as having members.
        /// </summary>
        private static CARTSuccess RunTGMandateMembersCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.PASSED;


            try
            {
                if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.NODATA;
                }

                foreach (var rec in CMTables.CMTableData.CMTrunkGroup.Select(rec => new { TrunkGroupNo = rec.GroupNumber, Members = rec.Members }))
                {
                    // Whitespace-only text is not empty and passes.
                    if (!string.IsNullOrEmpty(rec.Members))
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Log, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TrunkGroupNo));
                        if (!ruleStep.PassedRecordsList.Contains(rec.TrunkGroupNo))
                        { ruleStep.PassedRecordsList.Add(rec.TrunkGroupNo); }
                    }
                    else
                    {
                        success = CARTSuccess.FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rec.TrunkGroupNo));
                        if (!ruleStep.FailedRecordsList.Contains(rec.TrunkGroupNo))
                        { ruleStep.FailedRecordsList.Add(rec.TrunkGroupNo); }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Exception, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.ERROR;
            }

            return success;
        }
        #endregion
    }
}
