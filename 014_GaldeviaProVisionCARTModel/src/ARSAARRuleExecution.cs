/*
 * Runs the ARS and AAR checks for one rule step. RunStepForARSAAR matches the step's name against
 * seven fixed texts and hands the step to one private check. Each check reads its tables from the
 * shared CMTables.CMTableData set and first confirms that its main table is present and non-empty.
 * The row checks then walk every row, log it through RuleExecution.Instance, and add a key value
 * to the step's PassedRecordsList or FailedRecordsList. The returned CARTSuccess stays INITIAL
 * when nothing fails and becomes FAILED when a row fails; it is DEPENDEDCHKFAIL when a needed
 * table is missing or empty, and ERROR when an exception is caught.
 */
using System;
using System.Linq;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// This Class is used to Execute the Rule Step defined in the Rule Execution for ARS and AAR Forms.
    /// </summary>
    public static class ARSAARRuleExecution
    {
        /// <summary>
        /// Step count for the topic
        /// </summary>
        public const int STEP_COUNT = 7;

        /// <summary>
        /// This function determines which Rule Step is called and return the Step Result
        /// </summary>
        /// <param name="ruleStep">RuleStepDetails</param>
        /// <returns>Returns CARTSuccess.</returns>
        public static CARTSuccess RunStepForARSAAR(RuleStepDetails ruleStep)
        {
            // A StepName that matches no case falls through the switch. The caller then gets
            // INITIAL, with no check run and nothing logged.
            CARTSuccess result = CARTSuccess.INITIAL;
            // A string switch compares exactly and case-sensitively, so any difference in spacing,
            // quotes or letter case in the configured step name means the step is skipped.
            switch (ruleStep.StepName)
            {
                case "Check for 'ars' Call Type in aar digit-conversion":
                    result = RunCheckARSCallTypeAARDigitConversion(ruleStep);
                    break;
                case "Check for 'aar' Call Type in ars digit-conversion":
                    result = RunCheckAARCallTypeARSDigitConversion(ruleStep);
                    break;
                case "Check dialplan analysis table for AAR digit conversion 'ext' type entries":
                    result = RunCheckDPAarAnalysisDigitConvExtType(ruleStep);
                    break;
                case "Check dialplan analysis table for ARS digit conversion 'ext' type entries":
                    result = RunCheckDPArsAnalysisDigitConvExtType(ruleStep);
                    break;
                case "'ARS/AAR Dialing without FAC' should be set to 'n'":
                    result = RunCheckArsAarDialingWithoutFAC(ruleStep);
                    break;
                // The two route-index cases differ only in which analysis table they walk; both
                // look up the same partition-route table.
                case "Corresponding route index should be present in partition-route-table for p# type route pattern in AAR analysis table":
                    result = RunRIndexPartitionTblAARAnalysis(ruleStep);
                    break;
                case "Corresponding route index should be present in partition-route-table for p# type route pattern in ARS analysis table":
                    result = RunRIndexPartitionTblARSAnalysis(ruleStep);
                    break;
            }
            return result;
        }

        #region Instance Methods

        /// <summary>
        /// Run the ARS step for "aar digit conversion" rule in "Check for 'ars' Call Type in aar digit-conversion".
        /// </summary>
        /// <param name="ruleStep">Step to execute</param>
        /// <returns>Returns step result.</returns>
        private static CARTSuccess RunCheckARSCallTypeAARDigitConversion(RuleStepDetails ruleStep)
        {
            // INITIAL also serves as the pass value. It changes only when a row fails or an
            // exception is caught, so a run in which every row passes returns INITIAL.
            CARTSuccess result = CARTSuccess.INITIAL;
            try
            {
                // Check Data Availability - Main Table
                if (null == CMTables.CMTableData.CMAarDigitConversion || CMTables.CMTableData.CMAarDigitConversion.Rows.Count == 0)
                {
                    // A missing or empty main table ends the step before any row is logged. It
                    // returns DEPENDEDCHKFAIL, which callers can tell apart from a row failure.
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form aar digit-conversion not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form aar digit-conversion!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }

                // The ARS analysis table supplies the dialed-string prefixes tested below. Without
                // it no 'ars' row could pass, so the step stops here instead.
                if (null == CMTables.CMTableData.CMArsAnalysis || CMTables.CMTableData.CMArsAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form ars analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ars analysis!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }

                // Execute Rule Step
                foreach (CARTDataset.CMAARDigitConversionRow meridianRow in CMTables.CMTableData.CMAarDigitConversion)
                {
                    // default
                    bool recordPassed = false;
                    // Stays empty when MatchingPattern is null or empty. An empty string then
                    // matches only an analysis row whose DialedString is also empty, because
                    // StartsWith with an empty argument is true.
                    string replacementString = string.Empty;

                    // Do for ars only.
                    if ("ars" == meridianRow.Net.ToLower())
                    {
                        // Net was lowered before the comparison, so 'ARS' and 'Ars' also reach
                        // this branch; a null Net throws and is handled by the general catch.
                        if (false == string.IsNullOrEmpty(meridianRow.MatchingPattern))
                        {
                            // The converted number is built in two steps. DeleteString is applied
                            // to MatchingPattern with the row's Delete value, then InsertString is
                            // applied to what DeleteString returned, with ReplacementString.
                            // Swapping the two calls would change the input each helper sees.
                            replacementString = RuleExecuteHelper.DeleteString(meridianRow.MatchingPattern, meridianRow.Delete);
                            replacementString = RuleExecuteHelper.InsertString(replacementString, meridianRow.ReplacementString);
                        }

                        // Linear scan of the ARS analysis rows. The record passes as soon as its
                        // converted string begins with any DialedString, and the break ends the
                        // scan at that first hit. For example, a converted '91555' passes against
                        // a DialedString of '9' or '915' but not against '8'.
                        foreach (CARTDataset.CMArsAnalysisRow meridianRow1 in CMTables.CMTableData.CMArsAnalysis)
                        {
                            if (replacementString.StartsWith(meridianRow1.DialedString))
                            {
                                recordPassed = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Rows of any other Net type are outside this check and count as passed,
                        // so they also appear in PassedRecordsList.
                        recordPassed = true;
                    }

                    if (recordPassed)
                    {
                        // Passed rows are logged at INFORMATION, while failed rows use the step's
                        // own StepSeverity, so the configured severity only affects failures.
                        RuleExecution.Instance.DoLog(CARTSeverity.INFORMATION, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.MatchingPattern, meridianRow.Location));
                        // MatchingPattern is the key stored in the lists, so two rows with the
                        // same pattern at different locations add two identical entries.
                        ruleStep.PassedRecordsList.Add(meridianRow.MatchingPattern);
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.MatchingPattern, meridianRow.Location));
                        ruleStep.FailedRecordsList.Add(meridianRow.MatchingPattern);
                        // Later passing rows never reset FAILED. The loop still runs to the end,
                        // so every row is logged and listed.
                        result = CARTSuccess.FAILED;
                    }
                }
            }
            catch (TableInUseException exTable)
            {
                // TableInUseException is caught ahead of the general handler so that its own
                // message reaches both logs. The general handler logs a fixed text and puts
                // ex.Message only in the summary.
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, exTable.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, exTable.Message);
                // Rows handled before the exception keep their entries in the passed and failed
                // lists, even though the step returns ERROR.
                result = CARTSuccess.ERROR;
            }
            catch (System.Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                result = CARTSuccess.ERROR;
            }
            return result;
        }

        /// <summary>
        /// Run the AAR step for "ars digit conversion" rule in "Check for 'aar' Call Type in ars digit-conversion".
        /// </summary>
        /// <param name="ruleStep">Step to execute</param>
        /// <returns>Returns step result.</returns>
        private static CARTSuccess RunCheckAARCallTypeARSDigitConversion(RuleStepDetails ruleStep)
        {
            // Mirror of the 'ars' check with the tables swapped. ARS digit-conversion rows of Net
            // 'aar' must convert to a string that begins with some AAR analysis DialedString.
            CARTSuccess result = CARTSuccess.INITIAL;
            try
            {
                // Check Data Availability - Main Table
                if (null == CMTables.CMTableData.CMArsDigitConversion || CMTables.CMTableData.CMArsDigitConversion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form aar digit-conversion not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form aar digit-conversion!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }

                // The AAR analysis table supplies the prefixes for the match below, so an empty
                // table stops the step before any row is judged.
                if (null == CMTables.CMTableData.CMAarAnalysis || CMTables.CMTableData.CMAarAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form aar analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form aar analysis!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }

                // Execute Rule Step
                foreach (CARTDataset.CMARSDigitConversionRow meridianRow in CMTables.CMTableData.CMArsDigitConversion)
                {
                    // default
                    bool recordPassed = false;
                    // Left empty for an empty MatchingPattern, with the same effect on prefix
                    // matching as in the 'ars' check.
                    string replacementString = string.Empty;

                    // Do for aar only.
                    if ("aar" == meridianRow.Net.ToLower())
                    {
                        // This is the same two-step conversion used for the AAR digit-conversion
                        // rows, so a change to either helper affects both checks alike.
                        if (false == string.IsNullOrEmpty(meridianRow.MatchingPattern))
                        {
                            replacementString = RuleExecuteHelper.DeleteString(meridianRow.MatchingPattern, meridianRow.Delete);
                            replacementString = RuleExecuteHelper.InsertString(replacementString, meridianRow.ReplacementString);
                        }

                        foreach (CARTDataset.CMAarAnalysisRow meridianRow1 in CMTables.CMTableData.CMAarAnalysis)
                        {
                            // The first matching prefix passes the record. If no AAR analysis row
                            // matches, the record fails and the whole step returns FAILED.
                            if (replacementString.StartsWith(meridianRow1.DialedString))
                            {
                                recordPassed = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Rows whose Net is anything other than 'aar', in any case, pass without a
                        // lookup.
                        recordPassed = true;
                    }

                    if (recordPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.INFORMATION, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.MatchingPattern, meridianRow.Location));
                        // The pass and fail bookkeeping matches the other row checks:
                        // MatchingPattern is the listed key, and failures use StepSeverity.
                        ruleStep.PassedRecordsList.Add(meridianRow.MatchingPattern);
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.MatchingPattern, meridianRow.Location));
                        ruleStep.FailedRecordsList.Add(meridianRow.MatchingPattern);
                        result = CARTSuccess.FAILED;
                    }
                }
            }
            catch (TableInUseException exTable)
            {
                // Exceptions are handled as in the other checks, and any rows already processed
                // stay in the lists.
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, exTable.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, exTable.Message);
                result = CARTSuccess.ERROR;
            }
            catch (System.Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                result = CARTSuccess.ERROR;
            }
            return result;
        }

        /// <summary>
        /// Run the ARS step for "ARS/AAR" rule in "Check dialplan analysis table for AAR digit conversion 'ext' type entries".
        /// </summary>
        /// <param name="ruleStep">Step to execute</param>
        /// <returns>Returns step result.</returns>
        private static CARTSuccess RunCheckDPAarAnalysisDigitConvExtType(RuleStepDetails ruleStep)
        {
            // Checks that AAR digit-conversion rows of Net 'ext' convert to a number that the
            // dialplan analysis table covers by both prefix and total length.
            CARTSuccess result = CARTSuccess.INITIAL;
            try
            {
                // Check Data Availability - Main Table
                if (null == CMTables.CMTableData.CMAarDigitConversion || CMTables.CMTableData.CMAarDigitConversion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form aar digit-conversion not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form aar digit-conversion!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }

                // The dialplan analysis table provides the DialedString prefixes and TotalLength
                // values compared below.
                if (null == CMTables.CMTableData.CMDialplanAnalysis || CMTables.CMTableData.CMDialplanAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Dialplan analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form Dialplan analysis!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }

                // Execute Rule Step
                foreach (CARTDataset.CMAARDigitConversionRow meridianRow in CMTables.CMTableData.CMAarDigitConversion)
                {
                    // default
                    bool recordPassed = false;
                    // Stays empty when MatchingPattern is empty, so such a row can only match a
                    // dialplan row with an empty DialedString and a fitting TotalLength.
                    string replacementString = string.Empty;
                    // default to false to check min to max range
                    bool notRangeAvailable = false;

                    // Only 'ext' rows are checked; any other Net passes untouched.
                    if ("ext" == meridianRow.Net.ToLower())
                    {
                        // A row counts as rewritten when Delete is anything other than the exact
                        // text '0' or when a ReplacementString is given. string.Equals compares
                        // ordinally, so '00', an empty Delete or a null Delete all count as
                        // rewritten.
                        if (false == string.Equals(meridianRow.Delete, "0") || false == string.IsNullOrEmpty(meridianRow.ReplacementString))
                        {
                            notRangeAvailable = true;
                        }

                        if (false == string.IsNullOrEmpty(meridianRow.MatchingPattern))
                        {
                            // Same delete-then-insert conversion as the other digit-conversion
                            // checks; its result feeds both the prefix test and, for rewritten
                            // rows, the length window.
                            replacementString = RuleExecuteHelper.DeleteString(meridianRow.MatchingPattern, meridianRow.Delete);
                            replacementString = RuleExecuteHelper.InsertString(replacementString, meridianRow.ReplacementString);
                        }

                        // The window chosen here is the range that a dialplan row's TotalLength
                        // must fall in below.
                        int min, max;
                        if (notRangeAvailable)
                        {
                            // For a rewritten row, the row's Min and Max are ignored and the
                            // window shrinks to the exact length of the converted string. A
                            // converted string of 5 characters accepts only dialplan rows with
                            // TotalLength 5.
                            min = max = replacementString.Length;
                        }
                        else
                        {
                            // For an untouched row the stored Min and Max apply. With Min 4 and
                            // Max 5, dialplan rows of TotalLength 4 or 5 qualify and a TotalLength
                            // of 6 does not; if Min exceeds Max, no row can qualify.
                            min = meridianRow.Min;
                            max = meridianRow.Max;
                        }

                        foreach (CARTDataset.CMDialPlanAnalysisRow meridianRow1 in CMTables.CMTableData.CMDialplanAnalysis)
                        {
                            // Both tests must hold for the same dialplan row. A row with a
                            // matching DialedString but a TotalLength outside min..max does not
                            // pass the record, and the scan moves on to the next dialplan row.
                            if (replacementString.StartsWith(meridianRow1.DialedString) && meridianRow1.TotalLength >= min && meridianRow1.TotalLength <= max)
                            {
                                recordPassed = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Rows with a Net other than 'ext' are not length-checked and count as
                        // passed.
                        recordPassed = true;
                    }

                    if (recordPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.INFORMATION, ruleStep.TopicName, ruleStep.StepName,
                            string.Format("Step Passed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.MatchingPattern, meridianRow.Location));
                        ruleStep.PassedRecordsList.Add(meridianRow.MatchingPattern);
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                            string.Format("Step Failed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.MatchingPattern, meridianRow.Location));
                        ruleStep.FailedRecordsList.Add(meridianRow.MatchingPattern);
                        // A single failing 'ext' row makes the step return FAILED, while the
                        // remaining rows are still checked and listed.
                        result = CARTSuccess.FAILED;
                    }
                }
            }
            catch (TableInUseException exTable)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, exTable.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, exTable.Message);
                result = CARTSuccess.ERROR;
            }
            catch (System.Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                result = CARTSuccess.ERROR;
            }
            return result;
        }

        /// <summary>
        /// Run the ARS step for "ARS/AAR" rule in "Check dialplan analysis table for ARS digit conversion 'ext' type entries"
        /// </summary>
        /// <param name="ruleStep">Step to execute</param>
        /// <returns>Returns step result.</returns>
        private static CARTSuccess RunCheckDPArsAnalysisDigitConvExtType(RuleStepDetails ruleStep)
        {
            // Same 'ext' check as the AAR version, applied to the ARS digit-conversion table
            // against the same dialplan analysis table.
            CARTSuccess result = CARTSuccess.INITIAL;
            try
            {
                // Check Data Availability - Main Table
                if (null == CMTables.CMTableData.CMArsDigitConversion || CMTables.CMTableData.CMArsDigitConversion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form ars digit-conversion not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ars digit-conversion!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }

                // Shares the dialplan analysis table with the AAR 'ext' check, so an empty table
                // blocks both checks.
                if (null == CMTables.CMTableData.CMDialplanAnalysis || CMTables.CMTableData.CMDialplanAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form Dialplan analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form Dialplan analysis!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }

                // Execute Rule Step
                foreach (CARTDataset.CMARSDigitConversionRow meridianRow in CMTables.CMTableData.CMArsDigitConversion)
                {
                    // default
                    bool recordPassed = false;
                    string replacementString = string.Empty;
                    // default to false to check min to max range
                    bool notRangeAvailable = false;

                    if ("ext" == meridianRow.Net.ToLower())
                    {
                        // Same rule for a rewritten row: any Delete other than exactly '0', or a
                        // non-empty ReplacementString, switches the length test to the converted
                        // string's own length.
                        if (false == string.Equals(meridianRow.Delete, "0") || false == string.IsNullOrEmpty(meridianRow.ReplacementString))
                        {
                            notRangeAvailable = true;
                        }

                        if (false == string.IsNullOrEmpty(meridianRow.MatchingPattern))
                        {
                            replacementString = RuleExecuteHelper.DeleteString(meridianRow.MatchingPattern, meridianRow.Delete);
                            replacementString = RuleExecuteHelper.InsertString(replacementString, meridianRow.ReplacementString);
                        }

                        int min, max;
                        if (notRangeAvailable)
                        {
                            // The converted length sets both bounds, so only an exact TotalLength
                            // match can pass.
                            min = max = replacementString.Length;
                        }
                        else
                        {
                            // For untouched rows the window is the row's own Min and Max,
                            // inclusive at both ends.
                            min = meridianRow.Min;
                            max = meridianRow.Max;
                        }

                        foreach (CARTDataset.CMDialPlanAnalysisRow meridianRow1 in CMTables.CMTableData.CMDialplanAnalysis)
                        {
                            // Prefix and length must match on one dialplan row; the first such row
                            // ends the scan.
                            if (replacementString.StartsWith(meridianRow1.DialedString) && meridianRow1.TotalLength >= min && meridianRow1.TotalLength <= max)
                            {
                                recordPassed = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Non-'ext' rows pass without a lookup.
                        recordPassed = true;
                    }

                    if (recordPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.INFORMATION, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.MatchingPattern, meridianRow.Location));
                        ruleStep.PassedRecordsList.Add(meridianRow.MatchingPattern);
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.MatchingPattern, meridianRow.Location));
                        ruleStep.FailedRecordsList.Add(meridianRow.MatchingPattern);
                        // Once FAILED is set it stays set, and later rows are still logged.
                        result = CARTSuccess.FAILED;
                    }
                }
            }
            catch (TableInUseException exTable)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, exTable.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, exTable.Message);
                result = CARTSuccess.ERROR;
            }
            catch (System.Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                result = CARTSuccess.ERROR;
            }
            return result;
        }

        /// <summary>
        /// Run the ARS step for "ARS/AAR" rule in "'ARS/AAR Dialing without FAC' should be set to 'n'"
        /// </summary>
        /// <param name="ruleStep">Step to execute</param>
        /// <returns>Returns step result.</returns>
        private static CARTSuccess RunCheckArsAarDialingWithoutFAC(RuleStepDetails ruleStep)
        {
            // Checks a single setting rather than a set of rows, so nothing is added to
            // PassedRecordsList or FailedRecordsList.
            CARTSuccess result = CARTSuccess.INITIAL;
            try
            {
                // Without the customer-option table there is no setting to read, so the step
                // returns DEPENDEDCHKFAIL.
                if (null == CMTables.CMTableData.CMSystemParameterCustomerOption || CMTables.CMTableData.CMSystemParameterCustomerOption.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form System-Parameters Customer Option not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form  System-Parameters Customer Option!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }

                // Only the first customer-option row is read. The emptiness check above keeps
                // FirstOrDefault from returning null, and lowering the value lets 'N' pass too. A
                // null ArsAarDialingNoFAC throws and ends in the general catch.
                if (CMTables.CMTableData.CMSystemParameterCustomerOption.FirstOrDefault().ArsAarDialingNoFAC.ToLower() == "n")
                {
                    // A pass leaves result at INITIAL, the same value the row checks return when
                    // nothing fails.
                    RuleExecution.Instance.DoLog(CARTSeverity.INFORMATION, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0}", ruleStep.KeyFieldValue));
                }
                else
                {
                    // Any value other than 'n', such as 'y' or a blank, fails the step. This check
                    // returns ERROR for that case, not FAILED, and writes no summary line.
                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0}", ruleStep.KeyFieldValue));
                    result = CARTSuccess.ERROR;
                }
            }
            catch (TableInUseException exTable)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, exTable.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, exTable.Message);
                result = CARTSuccess.ERROR;
            }
            catch (System.Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                result = CARTSuccess.ERROR;
            }
            return result;
        }

        /// <summary>
        /// Run the ARS step for "ARS/AAR" rule in "Corresponding route index should be present in partition-route-table for ‘p#’ type route pattern in AAR analysis table"
        /// </summary>
        /// <param name="ruleStep">Step to execute</param>
        /// <returns>Returns step result.</returns>
        private static CARTSuccess RunRIndexPartitionTblAARAnalysis(RuleStepDetails ruleStep)
        {
            // Checks that each AAR analysis row whose route pattern starts with 'p' names a route
            // index found in the partition-route table; other route patterns pass.
            CARTSuccess result = CARTSuccess.INITIAL;
            try
            {
                // Check Data Availability - Main Table
                if( null == CMTables.CMTableData.CMAarAnalysis || CMTables.CMTableData.CMAarAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form aar analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form aar analysis!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }
                        
                // Execute Rule Step
                foreach (CARTDataset.CMAarAnalysisRow meridianRow in CMTables.CMTableData.CMAarAnalysis)
                {
                    // Rows pass only when set below, either through a found route index or because
                    // their route pattern is not a 'p' type.
                    bool recordPassed = false;

                    // The prefix test lowers the pattern first, so both 'P2' and 'p2' enter this
                    // branch.
                    if (meridianRow.RoutePattern.ToLower().StartsWith("p"))
                    {
                        // Replace is case-sensitive and removes every lowercase 'p', not just the
                        // leading one. So 'p2' gives '2', but 'P2' keeps its 'P' and is compared
                        // as 'P2'.
                        string routeIndex = meridianRow.RoutePattern.Replace("p", "");

                        // Check Data Availability - Auxillary Table
                        if (null == CMTables.CMTableData.CMPartitionRouteTable || CMTables.CMTableData.CMPartitionRouteTable.Rows.Count == 0)
                        {
                            // The partition-route table is checked only when a 'p' row is met, so
                            // an analysis table with no such rows passes even when that table is
                            // empty. Returning here leaves the rows already processed in the
                            // lists.
                            RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form aar digit-conversion not available in config or no data in that form.");
                            RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form aar digit-conversion!");
                            return CARTSuccess.DEPENDEDCHKFAIL;
                        }

                        // Route is compared by plain string equality, so '2' does not match '02'.
                        // Any stops at the first matching partition row.
                        if (CMTables.CMTableData.CMPartitionRouteTable.Where(rec => rec.Route == routeIndex).Any())
                        {
                            recordPassed = true;
                        }
                        
                    }
                    else
                    {
                        // Route patterns that do not start with 'p' have no index to look up and
                        // pass.
                        recordPassed = true;
                    }

                    if (recordPassed)
                    {
                        // For analysis rows the logged and listed key is DialedString, not the
                        // route pattern.
                        RuleExecution.Instance.DoLog(CARTSeverity.INFORMATION, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.DialedString, meridianRow.Location));
                        ruleStep.PassedRecordsList.Add(meridianRow.DialedString);
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.DialedString, meridianRow.Location));
                        ruleStep.FailedRecordsList.Add(meridianRow.DialedString);
                        // One 'p' route with no partition entry is enough to return FAILED for the
                        // step.
                        result = CARTSuccess.FAILED;
                    }
                }
            }
            catch (TableInUseException exTable)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, exTable.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, exTable.Message);
                // Exception handling matches the other checks, and entries added before the
                // exception stay in the lists.
                result = CARTSuccess.ERROR;
            }
            catch (System.Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                result = CARTSuccess.ERROR;
            }
            return result;
        }

        /// <summary>
        /// Run the ARS step for "ARS/AAR" rule in "Corresponding route index should be present in partition-route-table for ‘p#’ type route pattern in ARS analysis table"
        /// </summary>
        /// <param name="ruleStep">Step to execute</param>
        /// <returns>Returns step result.</returns>
        private static CARTSuccess RunRIndexPartitionTblARSAnalysis(RuleStepDetails ruleStep)
        {
            // Same route-index check as the AAR version, walking the ARS analysis table instead.
            CARTSuccess result = CARTSuccess.INITIAL;
            try
            {
                // Check Data Availability - Main Table
                if( null == CMTables.CMTableData.CMArsAnalysis || CMTables.CMTableData.CMArsAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form ars analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ars analysis!");
                    return CARTSuccess.DEPENDEDCHKFAIL;
                }
                        
                // Execute Rule Step
                foreach (CARTDataset.CMArsAnalysisRow meridianRow in CMTables.CMTableData.CMArsAnalysis)
                {
                    bool recordPassed = false;

                    // Lowered before the test, so an upper-case 'P' route also enters this branch.
                    if (meridianRow.RoutePattern.ToLower().StartsWith("p"))
                    {
                        // As in the AAR check, only lowercase 'p' characters are removed, and all
                        // of them are removed.
                        string routeIndex = meridianRow.RoutePattern.Replace("p", "");

                        // Check Data Availability - Auxillary Table
                        if (null == CMTables.CMTableData.CMPartitionRouteTable || CMTables.CMTableData.CMPartitionRouteTable.Rows.Count == 0)
                        {
                            // Unlike the AAR version, this path writes only the step log and no
                            // summary line before returning DEPENDEDCHKFAIL.
                            RuleExecution.Instance.DoLog(CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "partition-route-table is empty.");
                            return CARTSuccess.DEPENDEDCHKFAIL;
                        }
                        // The route index must equal a partition Route exactly; the first match is
                        // enough.
                        if (CMTables.CMTableData.CMPartitionRouteTable.Where(rec => rec.Route == routeIndex).Any())
                        {
                            recordPassed = true;
                        }
                    }
                    else
                    {
                        // Non-'p' route patterns pass without a lookup.
                        recordPassed = true;
                    }

                    if (recordPassed)
                    {
                        // DialedString is the key stored for each ARS analysis row in both lists.
                        RuleExecution.Instance.DoLog(CARTSeverity.INFORMATION, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.DialedString, meridianRow.Location));
                        ruleStep.PassedRecordsList.Add(meridianRow.DialedString);
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1} and Location = {2}", ruleStep.KeyFieldValue, meridianRow.DialedString, meridianRow.Location));
                        ruleStep.FailedRecordsList.Add(meridianRow.DialedString);
                        // FAILED stays set for the rest of the loop, even when later rows pass.
                        result = CARTSuccess.FAILED;
                    }
                }
            }
            catch (TableInUseException exTable)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, exTable.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, exTable.Message);
                result = CARTSuccess.ERROR;
            }
            catch (System.Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                result = CARTSuccess.ERROR;
            }
            // Returns INITIAL when every row passed, FAILED when any row failed, or ERROR after an
            // exception.
            return result;
        }

        #endregion Instance Methods
    }
}
