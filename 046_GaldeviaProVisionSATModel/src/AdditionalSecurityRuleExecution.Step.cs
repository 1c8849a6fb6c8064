/*
 * Runs four security checks over telephony configuration tables and returns, for each check, a
 * SATSuccess result and a short summary of the failing records. RunStepForAdditionalSecurity picks
 * the check by its exact step text. When RuleExecution.Instance.ExecuteFollowupAudit is set, each
 * check first audits the snapshot tables in CMTables.CMFollowupDataAdapter into
 * CMTables.ReportFollowupData. It then audits the current tables in CMTables.CMTableDataAdapter
 * into CMTables.ReportData, and that pass alone decides the returned result and summary. Last,
 * each non-empty snapshot report table is passed to
 * RuleExecution.CompareSATFollowupReportDataTables with its current counterpart, which fills a
 * matching ChangesMade table.
 */
using Galdevia.ProVision.SAT.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdevia.ProVision.SAT.Model
{
    /// <summary>
    /// Holds no state of its own; every table it reads or writes lives in CMTables or
    /// RuleExecution.Instance, so the steps share those static tables and each step clears its own
    /// report tables before refilling them.
    /// </summary>
    public static class AdditionalSecurityRuleExecution
    {
        /// <summary>
        /// Keep this in line with the four case labels in RunStepForAdditionalSecurity; each case
        /// there is one step.
        /// </summary>
        public const int STEP_COUNT = 4; // Total steps in SAT rule.
        /// <summary>
        /// Used only in the VDN step: a COR whose CallingPartyRestrictions is none is flagged when
        /// its FRL is this value or higher, e.g. FRL 4 or 7 is flagged and FRL 3 is not.
        /// </summary>
        private const int FRL_RISK_LIMIT_VAL = 4; // FRL RISK LIMIT
        /// <summary>
        /// These labels prefix the comma list in stepFailedRecords: VDN extensions, trunk group
        /// numbers or vector numbers, e.g. "Trunk Groups: 1, 2".
        /// </summary>
        private const string STR_VDN = "VDNs";
        private const string STR_TRUNK_GROUP = "Trunk Groups";
        private const string STR_VECTOR = "Vector";
        /// <summary>
        /// A route-to step counts as risky when its Destination starts with this prefix or is at
        /// least ROUTE_TO_NUMBER_LENGTH_THRESHOLD characters long, e.g. "912" and "5551234567" are
        /// both risky and "4001" is not.
        /// </summary>
        private const string STR_ROUTE_TO_NUMBER_91 = "91";
        private const int ROUTE_TO_NUMBER_LENGTH_THRESHOLD = 10;

        /// <summary>
        /// SAT rule execution steps.
        /// </summary>
        public static SATSuccess RunStepForAdditionalSecurity(string step, out string stepFailedRecords)
        {
            // Step text that matches no case falls through the switch, so the caller gets
            // No_Result and a null stepFailedRecords; matching is exact and case-sensitive.
            SATSuccess result = SATSuccess.No_Result;
            string failRecord = null;

            switch (step)
            {
                case "Check Automatic Circuit Assurance (ACA) settings":                               // Step 1: Check ACA Assignment
                    result = RunACAEnabledStep(out failRecord);
                    break;
                case "Check Call Detail Recording settings":                               // Step 2: Check CDR settings
                    result = RunCDREnabledStep(out failRecord);
                    break;
                case "Check Vector Directory Number COR settings":                               // Step 3: Check Vector Directory Number COR settings
                    result = RunVDNSettingsStep(out failRecord);
                    break;
                case "Check for Vectors with collect digits and route-to":
                    result = RunVectorWithCOllectDigitsStep(out failRecord);
                    break;
            }
            // Each inner method sets its out value to an empty string before anything else, so a
            // handled step hands back its summary, or an empty string if nothing failed, while
            // unmatched text hands back null.
            stepFailedRecords = failRecord;
            return result;
        }

        /// <summary>
        /// Flags the system-parameters features row when its ACA value is "n", and each trunk group
        /// whose ACAAssignment is "n". A null or empty features or trunk-group table logs an error
        /// and returns No_Data; if that happens in the snapshot pass, the current-table pass and
        /// the comparisons never run.
        /// </summary>
        private static SATSuccess RunACAEnabledStep(out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.No_Result;
            // failRecordString holds at most five group numbers, while failRecordsCount keeps
            // counting past five so the suffix can show the full total.
            string failRecordString = string.Empty;
            stepFailedRecords = string.Empty;
            int failRecordsCount = 0;
            // PRE UPGRADE REALTIME AUDIT
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Both snapshot tables need at least one row, because First() below throws on an
                // empty sequence.
                if ((CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures == null || CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures.Count < 1)
                    || (CMTables.CMFollowupDataAdapter.CMTrunkGroup == null || CMTables.CMFollowupDataAdapter.CMTrunkGroup.Count < 1))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check Automatic Circuit Assurance (ACA) settings", "Initial Config: System Parameter Features/Trunk Group is empty.");
                    return SATSuccess.No_Data;
                }
                // Clearing first keeps rows from an earlier run of this step out of the snapshot
                // report and out of the comparison at the end.
                CMTables.ReportFollowupData.ACAEnabledStepSystemParamFeatures.Clear();
                CMTables.ReportFollowupData.ACAEnabledStepTrunkGroup.Clear();

                // Only the first features row is read and any further rows are ignored; the test
                // is exact, so a value such as "N" is not flagged.
                var cmSysParamFeaturesRow = CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures.First();
                if (cmSysParamFeaturesRow.AutomaticCircuitAssuranceEnabled == "n")
                {
                    result = SATSuccess.Need_Action;
                    CMTables.ReportFollowupData.ACAEnabledStepSystemParamFeatures.AddACAEnabledStepSystemParamFeaturesRow(cmSysParamFeaturesRow.AutomaticCircuitAssuranceEnabled);
                }
                // Every trunk group with ACAAssignment "n" gets a report row, not just the five
                // that appear in the summary.
                foreach (var cmT_RowItem in CMTables.CMFollowupDataAdapter.CMTrunkGroup)
                {
                    if (cmT_RowItem.ACAAssignment == "n")
                    {
                        result = SATSuccess.Need_Action;
                        // The snapshot summary is built the same way as the current one, but it is
                        // reset before the current pass and never returned.
                        if (failRecordsCount < 5)
                        {
                            if (string.IsNullOrEmpty(failRecordString))
                                failRecordString = cmT_RowItem.GroupNumber.ToString();
                            else
                                failRecordString = failRecordString + ", " + cmT_RowItem.GroupNumber.ToString();
                        }
                        failRecordsCount++;
                        CMTables.ReportFollowupData.ACAEnabledStepTrunkGroup.AddACAEnabledStepTrunkGroupRow(cmT_RowItem.GroupNumber.ToString(), cmT_RowItem.GroupType, cmT_RowItem.ACAAssignment);
                    }
                }

            }
            // POST UPGRADE REALTIME AUDIT
            failRecordsCount = 0;
            // The snapshot pass's result, count and summary are discarded here; what the caller
            // gets comes from the current tables only.
            result = SATSuccess.No_Result;
            failRecordString = string.Empty;
            // Same emptiness guard as the snapshot pass, now on the current tables; failing it
            // returns No_Data and skips the comparisons below.
            if (CMTables.CMTableDataAdapter.CMSystemParametersFeatures == null || CMTables.CMTableDataAdapter.CMSystemParametersFeatures.Count < 1
                || CMTables.CMTableDataAdapter.CMTrunkGroup == null || CMTables.CMTableDataAdapter.CMTrunkGroup.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check Automatic Circuit Assurance (ACA) settings", "System Parameter Features/Trunk Group is empty.");
                return SATSuccess.No_Data;
            }
            // Both current report tables are emptied before refilling, so they hold only this
            // run's failures when compared.
            CMTables.ReportData.ACAEnabledStepSystemParamFeatures.Clear();
            CMTables.ReportData.ACAEnabledStepTrunkGroup.Clear();

            // Only the first features row of the current config is checked; a value of "n" adds
            // one report row holding that value.
            var cmSystemParametersFeaturesRow = CMTables.CMTableDataAdapter.CMSystemParametersFeatures.First();
            if (cmSystemParametersFeaturesRow.AutomaticCircuitAssuranceEnabled == "n")
            {
                result = SATSuccess.Need_Action;
                CMTables.ReportData.ACAEnabledStepSystemParamFeatures.AddACAEnabledStepSystemParamFeaturesRow(cmSystemParametersFeaturesRow.AutomaticCircuitAssuranceEnabled);
            }
            foreach (var cmTrunkGroupRow in CMTables.CMTableDataAdapter.CMTrunkGroup)
            {
                if (cmTrunkGroupRow.ACAAssignment == "n")
                {
                    result = SATSuccess.Need_Action;
                    // Worked example: seven failing groups numbered 1 to 7 add 1 through 5 here
                    // while failRecordsCount reaches 7, which gives "Trunk Groups: 1, 2, 3, 4,
                    // 5...( 7 records)".
                    if (failRecordsCount < 5)
                    {
                        if (string.IsNullOrEmpty(failRecordString))
                            failRecordString = cmTrunkGroupRow.GroupNumber.ToString();
                        else
                            failRecordString = failRecordString + ", " + cmTrunkGroupRow.GroupNumber.ToString();
                    }
                    failRecordsCount++;
                    CMTables.ReportData.ACAEnabledStepTrunkGroup.AddACAEnabledStepTrunkGroupRow(cmTrunkGroupRow.GroupNumber.ToString(), cmTrunkGroupRow.GroupType, cmTrunkGroupRow.ACAAssignment);
                }
            }
            if (result == SATSuccess.Need_Action)
            {
                // The suffix is added at exactly five as well, e.g. "1, 2, 3, 4, 5...( 5
                // records)". If only the features row failed, no group is listed and the summary
                // is "Trunk Groups: " with nothing after it.
                if (failRecordsCount >= 5)
                {
                    failRecordString = failRecordString + "...( " + failRecordsCount.ToString() + " records)";
                }
                stepFailedRecords = STR_TRUNK_GROUP + ": " + failRecordString;
            }
            // Runs only when follow-up auditing is on and the snapshot pass recorded at least one
            // failing row; otherwise the ChangesMade table is neither cleared nor filled. A failed
            // comparison is only logged and leaves the returned result as it is.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.ACAEnabledStepSystemParamFeatures.Count > 0)
            {
                CMTables.ReportFollowupData.ACAEnabledStepSystemParamFeaturesChangesMade.Clear();
                // Arguments go in this order: snapshot report table, current report table, then
                // the ChangesMade table that the comparison fills.
                var success = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.ACAEnabledStepSystemParamFeatures, CMTables.ReportData.ACAEnabledStepSystemParamFeatures, CMTables.ReportFollowupData.ACAEnabledStepSystemParamFeaturesChangesMade);
                if (!success)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Failed, "Additional Security Measures from SAT Report", "Check Automatic Circuit Assurance (ACA) settings", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.ACAEnabledStepSystemParamFeatures.TableName}");
                }
            }
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.ACAEnabledStepTrunkGroup.Count > 0)
            {
                // The trunk-group comparison is gated and logged on its own, independent of
                // whether the features comparison above ran.
                CMTables.ReportFollowupData.ACAEnabledStepTrunkGroupChangesMade.Rows.Clear();
                var success = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.ACAEnabledStepTrunkGroup, CMTables.ReportData.ACAEnabledStepTrunkGroup, CMTables.ReportFollowupData.ACAEnabledStepTrunkGroupChangesMade);
                if (!success)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Failed, "Additional Security Measures from SAT Report", "Check Automatic Circuit Assurance (ACA) settings", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.ACAEnabledStepTrunkGroup.TableName}");
                }
            }
            // Need_Action if any current row failed, otherwise No_Result; No_Data is returned only
            // from the guards above.
            return result;
        }

        /// <summary>
        /// Same two-pass shape as the ACA step, applied to the system-parameters CDR row and to
        /// each trunk group's CDRReports field. Empty tables give No_Data, and only the current
        /// pass sets the result and the summary.
        /// </summary>
        private static SATSuccess RunCDREnabledStep(out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.No_Result;
            string failRecordString = string.Empty;
            stepFailedRecords = string.Empty;
            int failRecordsCount = 0;
            // PRE UPGRADE REALTIME AUDIT
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // A null or empty CDR or trunk-group snapshot table ends the whole step here,
                // before the current tables are looked at.
                if ((CMTables.CMFollowupDataAdapter.CMSystemParametersCDR == null || CMTables.CMFollowupDataAdapter.CMSystemParametersCDR.Count < 1)
                    || (CMTables.CMFollowupDataAdapter.CMTrunkGroup == null || CMTables.CMFollowupDataAdapter.CMTrunkGroup.Count < 1))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check Call Detail Recording settings", "Initial Config: System Parameter CDR/Trunk Group is empty.");
                    result = SATSuccess.No_Data;
                    return result;
                }
                CMTables.ReportFollowupData.CDREnabledStepSystemParam.Clear(); // Clear the Report DataTable
                CMTables.ReportFollowupData.CDREnabledStepTrunkGroup.Clear(); // Clear the Report DataTable
                                                                              //Initial Report
                var cmSystemParameterCDRRow = CMTables.CMFollowupDataAdapter.CMSystemParametersCDR.First();
                // The CDR row fails when RecordOutgoingCallsOnly is "y" or any of the other three
                // fields is "n". Whichever field triggered it, one report row stores all four
                // values.
                if (cmSystemParameterCDRRow.RecordOutgoingCallsOnly == "y"
                    || cmSystemParameterCDRRow.OutgTrkCallSplitting == "n"
                    || cmSystemParameterCDRRow.OutgAttdCallRecord == "n"
                    || cmSystemParameterCDRRow.IncTrkCallSplitting == "n")
                {
                    result = SATSuccess.Need_Action;
                    CMTables.ReportFollowupData.CDREnabledStepSystemParam.AddCDREnabledStepSystemParamRow(cmSystemParameterCDRRow.RecordOutgoingCallsOnly, cmSystemParameterCDRRow.OutgTrkCallSplitting,
                        cmSystemParameterCDRRow.OutgAttdCallRecord, cmSystemParameterCDRRow.IncTrkCallSplitting);
                }
                foreach (var cmTrunkGroupRow in CMTables.CMFollowupDataAdapter.CMTrunkGroup)
                {
                    // Each trunk group with CDRReports "n" is flagged; the summary keeps the first
                    // five numbers and every match gets a report row.
                    if (cmTrunkGroupRow.CDRReports == "n")
                    {
                        result = SATSuccess.Need_Action;
                        if (failRecordsCount < 5)
                        {
                            if (string.IsNullOrEmpty(failRecordString))
                                failRecordString = cmTrunkGroupRow.GroupNumber.ToString();
                            else
                                failRecordString = failRecordString + ", " + cmTrunkGroupRow.GroupNumber.ToString();
                        }
                        failRecordsCount++;
                        // GroupNumber is passed without conversion here, whereas the ACA step
                        // converts it to a string first.
                        CMTables.ReportFollowupData.CDREnabledStepTrunkGroup.AddCDREnabledStepTrunkGroupRow(cmTrunkGroupRow.GroupNumber, cmTrunkGroupRow.GroupType, cmTrunkGroupRow.CDRReports);
                    }
                }

            }
            // POST UPGRADE REALTIME AUDIT
            result = SATSuccess.No_Result;
            // Reset for the current pass; nothing the snapshot pass computed in these locals
            // reaches the caller.
            failRecordString = string.Empty;
            failRecordsCount = 0;
            // Guard on the current tables; returning No_Data here skips the comparisons as well.
            if (CMTables.CMTableDataAdapter.CMSystemParametersCDR == null || CMTables.CMTableDataAdapter.CMSystemParametersCDR.Count < 1
                || CMTables.CMTableDataAdapter.CMTrunkGroup == null || CMTables.CMTableDataAdapter.CMTrunkGroup.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check Call Detail Recording settings", "System Parameter CDR/Trunk Group is empty.");
                result = SATSuccess.No_Data;
                return result;
            }
            CMTables.ReportData.CDREnabledStepSystemParam.Clear(); // Clear the Report DataTable
            CMTables.ReportData.CDREnabledStepTrunkGroup.Clear(); // Clear the Report DataTable
            // Only the first CDR row of the current config is evaluated.
            var cmSystemParameterCDRRow2 = CMTables.CMTableDataAdapter.CMSystemParametersCDR.First();
            if (cmSystemParameterCDRRow2.RecordOutgoingCallsOnly == "y"     // Field values in System-parameters CDR Table
                || cmSystemParameterCDRRow2.OutgTrkCallSplitting == "n"
                || cmSystemParameterCDRRow2.OutgAttdCallRecord == "n"
                || cmSystemParameterCDRRow2.IncTrkCallSplitting == "n")
            {
                result = SATSuccess.Need_Action;
                CMTables.ReportData.CDREnabledStepSystemParam.AddCDREnabledStepSystemParamRow(cmSystemParameterCDRRow2.RecordOutgoingCallsOnly, cmSystemParameterCDRRow2.OutgTrkCallSplitting,
                    cmSystemParameterCDRRow2.OutgAttdCallRecord, cmSystemParameterCDRRow2.IncTrkCallSplitting);
            }
            foreach (var cmTrunkGroupRow in CMTables.CMTableDataAdapter.CMTrunkGroup)
            {
                if (cmTrunkGroupRow.CDRReports == "n")              //Default Failing Values
                {
                    result = SATSuccess.Need_Action;
                    // Same five-name cap as the ACA step: the first five failing group numbers are
                    // joined with ", " and the rest are only counted.
                    if (failRecordsCount < 5)
                    {
                        if (string.IsNullOrEmpty(failRecordString))
                            failRecordString = cmTrunkGroupRow.GroupNumber.ToString();
                        else
                            failRecordString = failRecordString + ", " + cmTrunkGroupRow.GroupNumber.ToString();
                    }
                    failRecordsCount++;
                    CMTables.ReportData.CDREnabledStepTrunkGroup.AddCDREnabledStepTrunkGroupRow(cmTrunkGroupRow.GroupNumber, cmTrunkGroupRow.GroupType, cmTrunkGroupRow.CDRReports);
                }
            }
            // Builds "Trunk Groups: " plus up to five numbers, adding "...( n records)" once five
            // or more groups failed; a failure in the CDR row alone gives an empty list after the
            // label.
            if (result == SATSuccess.Need_Action && failRecordString != null)
            {
                if (failRecordsCount >= 5)
                {
                    failRecordString = failRecordString + "...( " + failRecordsCount.ToString() + " records)";
                }
                stepFailedRecords = STR_TRUNK_GROUP + ": " + failRecordString;
            }
            // Compares the snapshot and current CDR row tables only when follow-up auditing is on
            // and the snapshot CDR row failed; a failed comparison is logged with the table name.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.CDREnabledStepSystemParam.Count > 0)
            {
                CMTables.ReportFollowupData.CDREnabledStepSystemParamChangesMade.Rows.Clear();
                var success = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.CDREnabledStepSystemParam, CMTables.ReportData.CDREnabledStepSystemParam, CMTables.ReportFollowupData.CDREnabledStepSystemParamChangesMade);
                if (!success)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Failed, "Additional Security Measures from SAT Report", "Check Call Detail Recording settings", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.CDREnabledStepSystemParam.TableName}");
                }
            }
            // The trunk-group comparison has its own gate, so it can run even when the CDR row
            // comparison above did not.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.CDREnabledStepTrunkGroup.Count > 0)
            {
                CMTables.ReportFollowupData.CDREnabledStepTrunkGroupChangesMade.Rows.Clear();
                var success = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.CDREnabledStepTrunkGroup, CMTables.ReportData.CDREnabledStepTrunkGroup, CMTables.ReportFollowupData.CDREnabledStepTrunkGroupChangesMade);
                if (!success)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Failed, "Additional Security Measures from SAT Report", "Check Call Detail Recording settings", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.CDREnabledStepTrunkGroup.TableName}");
                }
            }
            // The returned value reflects only the current configuration, never the snapshot.
            return result;
        }

        /// <summary>
        /// Looks up each VDN's COR in the COR table and flags VDNs whose COR is undefined or meets
        /// the risk test below. The snapshot pass fills ReportFollowupData.VDNSettingsStep, the
        /// current pass fills ReportData.VDNSettingsStep and decides the result, and the two tables
        /// are compared at the end.
        /// </summary>
        private static SATSuccess RunVDNSettingsStep(out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.No_Result;
            string failRecordString = string.Empty;
            stepFailedRecords = string.Empty;
            int failRecordsCount = 0;
            // PRE UPGRADE REALTIME AUDIT
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // An empty snapshot VDN table returns No_Data before the current pass runs.
                if (CMTables.CMFollowupDataAdapter.CMVdn == null || CMTables.CMFollowupDataAdapter.CMVdn.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check Vector Directory Number COR settings", "Initial Config: VDN is empty.");
                    result = SATSuccess.No_Data;
                    return result;
                }
                CMTables.ReportFollowupData.VDNSettingsStep.Clear();
                foreach (var cmVdn_RowItem in CMTables.CMFollowupDataAdapter.CMVdn)
                {
                    int cor = cmVdn_RowItem.COR;
                    // The COR table check runs inside the loop, once per VDN. The VDN table is
                    // known to be non-empty here, so an empty COR table always ends the step with
                    // No_Data on the first VDN.
                    if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check Vector Directory Number COR settings", "Initial Config: COR is empty.");
                        return SATSuccess.No_Data;
                    }
                    // finding the COR Object with related COR value
                    var cmCor_RowItem = CMTables.CMFollowupDataAdapter.CMCOR.FindByCOR(cor);               //Creating search request for COR Value in COR table
                    // A VDN whose COR number is missing from the COR table sets Need_Action and
                    // gets a report row with the literal text "null" in its three COR columns. It
                    // is not added to the summary string or to failRecordsCount.
                    if (cmCor_RowItem == null)                                      //if result is null
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check Vector Directory Number COR settings", "Initial Config: Cor " + cor.ToString() + " is not defined.");           // COR NOT DEFINED
                        result = SATSuccess.Need_Action;
                        CMTables.ReportFollowupData.VDNSettingsStep.AddVDNSettingsStepRow(cmVdn_RowItem.Extension, cmVdn_RowItem.Name, cor.ToString(), "null", "null", "null");
                        continue;
                    }
                    else if ((cmCor_RowItem.FacilityAccessTrunkTest == "y"
                        || cmCor_RowItem.CallingPartyRestrictions.Equals("none",
                        StringComparison.CurrentCultureIgnoreCase) && cmCor_RowItem.FRL >= FRL_RISK_LIMIT_VAL))
                    {
                        // Reached when FacilityAccessTrunkTest is "y", or when
                        // CallingPartyRestrictions equals "none" (ignoring case) and FRL is at
                        // least FRL_RISK_LIMIT_VAL. Because && binds tighter than ||, a "y" flags
                        // the VDN whatever its FRL.
                        result = SATSuccess.Need_Action;
                        if (failRecordsCount < 5)
                        {
                            if (string.IsNullOrEmpty(failRecordString))
                                failRecordString = cmVdn_RowItem.Extension;
                            else
                                failRecordString = failRecordString + ", " + cmVdn_RowItem.Extension;
                        }
                        failRecordsCount++;
                        CMTables.ReportFollowupData.VDNSettingsStep.AddVDNSettingsStepRow(cmVdn_RowItem.Extension, cmVdn_RowItem.Name, cor.ToString(), cmCor_RowItem.FRL.ToString(),      //Default Failing Values
                        cmCor_RowItem.CallingPartyRestrictions, cmCor_RowItem.FacilityAccessTrunkTest);
                    }
                }

            }
            // POST UPGRADE REALTIME AUDIT
            result = SATSuccess.No_Result;
            // Reset for the current pass; the snapshot result and summary are dropped.
            failRecordString = string.Empty;
            failRecordsCount = 0;
            // An empty current VDN table returns No_Data without running the comparison.
            if (CMTables.CMTableDataAdapter.CMVdn == null || CMTables.CMTableDataAdapter.CMVdn.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check Vector Directory Number COR settings", "VDN is empty.");
                result = SATSuccess.No_Data;
                return result;
            }
            CMTables.ReportData.VDNSettingsStep.Clear();
            foreach (var cmVdn_RowItem in CMTables.CMTableDataAdapter.CMVdn)
            {
                int cor = cmVdn_RowItem.COR;
                // The same per-VDN COR emptiness test as the snapshot pass; on the current tables
                // it returns No_Data from the first VDN.
                if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check Vector Directory Number COR settings", "COR is empty.");
                    return SATSuccess.No_Data;
                }
                // finding the COR Object with related COR value
                var cmCor_RowItem = CMTables.CMTableDataAdapter.CMCOR.FindByCOR(cor);               //Creating search request for COR Value in COR table
                // An undefined COR in the current config is logged by number, reported with "null"
                // columns, and skipped by the summary and the count.
                if ((cmCor_RowItem == null))                                      //if result is null
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check Vector Directory Number COR settings", "Cor " + cor.ToString() + " is not defined.");           // COR NOT DEFINED
                    result = SATSuccess.Need_Action;
                    CMTables.ReportData.VDNSettingsStep.AddVDNSettingsStepRow(cmVdn_RowItem.Extension, cmVdn_RowItem.Name, cor.ToString(), "null", "null", "null");
                    continue;
                }
                else if ((cmCor_RowItem.FacilityAccessTrunkTest == "y"
                    || cmCor_RowItem.CallingPartyRestrictions.Equals("none",
                    StringComparison.CurrentCultureIgnoreCase) && cmCor_RowItem.FRL >= FRL_RISK_LIMIT_VAL))
                {
                    // Worked example: with failing COR settings, restrictions "none" and FRL 2
                    // passes while FRL 5 fails. Failing VDNs 100 and 101 give "VDNs: 100, 101"; a
                    // sixth failing VDN is not listed but raises the count to 6.
                    result = SATSuccess.Need_Action;
                    if (failRecordsCount < 5)
                    {
                        if (string.IsNullOrEmpty(failRecordString))
                            failRecordString = cmVdn_RowItem.Extension;

                        else
                            failRecordString = failRecordString + ", " + cmVdn_RowItem.Extension;
                    }
                    failRecordsCount++;
                    CMTables.ReportData.VDNSettingsStep.AddVDNSettingsStepRow(cmVdn_RowItem.Extension, cmVdn_RowItem.Name, cor.ToString(), cmCor_RowItem.FRL.ToString(),
                        cmCor_RowItem.CallingPartyRestrictions, cmCor_RowItem.FacilityAccessTrunkTest);
                }
            }
            // Because undefined CORs set Need_Action without adding an extension, the summary can
            // be "VDNs: " with nothing after the label.
            if (result == SATSuccess.Need_Action)
            {
                if (failRecordsCount >= 5)
                {
                    failRecordString = failRecordString + "...( " + failRecordsCount.ToString() + " records)";
                }
                stepFailedRecords = STR_VDN + ": " + failRecordString;
            }
            // Compared only when follow-up auditing is on and the snapshot pass produced rows; a
            // failed comparison is logged and does not change the result.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.VDNSettingsStep.Count > 0)
            {
                CMTables.ReportFollowupData.VDNSettingsStepChangesMade.Rows.Clear();
                var success = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.VDNSettingsStep, CMTables.ReportData.VDNSettingsStep, CMTables.ReportFollowupData.VDNSettingsStepChangesMade);
                if (!success)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Failed, "Additional Security Measures from SAT Report", "Check Vector Directory Number COR settings", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.VDNSettingsStep.TableName}");
                }
            }
            // Need_Action, No_Result or No_Data, all taken from the current-config pass.
            return result;
        }

        /// <summary>
        /// Flags each vector that has a collect step or a risky route-to step and sorts the vector
        /// numbers into three lists: both kinds, collect only, and risky route-to only. The lists
        /// become one report row of comma-joined strings, each risky route-to step also gets its
        /// own row, and the customer-options vectoring values get one row.
        /// </summary>
        private static SATSuccess RunVectorWithCOllectDigitsStep(out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.No_Result;
            string failRecordString = string.Empty;
            stepFailedRecords = string.Empty;
            // Each flagged vector number sits in exactly one of these three lists; the moves below
            // take it out of one list when putting it into another.
            List<string> bothCollectAndRouteToSteps = new List<string>();
            List<string> routeToStepOnly = new List<string>();
            List<string> collectStepOnly = new List<string>();
            // Counts distinct flagged vectors and rises only when a vector first enters a list, so
            // moving between lists does not count it again.
            int failRecordsCount = 0;
            // PRE UPGRADE REALTIME AUDIT
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // An empty snapshot customer-options table ends the whole step with No_Data.
                if (CMTables.CMFollowupDataAdapter.CMSystemParametersCustomerOptions == null || CMTables.CMFollowupDataAdapter.CMSystemParametersCustomerOptions.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check for Vectors with collect digits and route-to", "Initial Config: System-parameters customer-options table is empty.");
                    result = SATSuccess.No_Data;
                    return result;
                }
                // Only the first customer-options row is read to decide whether vectoring is on.
                var sysParamForVector = CMTables.CMFollowupDataAdapter.CMSystemParametersCustomerOptions.First();
                // With both vectoring options off, the snapshot audit is skipped and the
                // current-config audit below still runs.
                if (RuleExecution.IsOff(sysParamForVector._VectoringBasic_) && RuleExecution.IsOff(sysParamForVector._VectoringPrompting_))
                {
                    goto PostUpgradeAudit;
                }
                // Checked only after vectoring is known to be on, so an empty vector table does
                // not matter when both options are off.
                if (CMTables.CMFollowupDataAdapter.CMVector == null || CMTables.CMFollowupDataAdapter.CMVector.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check for Vectors with collect digits and route-to", "Initial Config: Vector table is empty.");
                    result = SATSuccess.No_Data;
                    return result;
                }
                // These three snapshot tables are cleared only on this path; when the goto above
                // is taken they keep whatever they held before.
                CMTables.ReportFollowupData.VectorWithCOllectDigitsStep.Clear(); // Clear the Report DataTable
                CMTables.ReportFollowupData.VectorWithCOllectDigitsStepSysParam.Clear();
                CMTables.ReportFollowupData.VectorWithCollectDigitsStepRouteTo.Clear();

                foreach (var vectorRow in CMTables.CMFollowupDataAdapter.CMVector)
                {
                    // Step names are compared after ToLower, so case does not matter; any collect
                    // step flags its vector, whatever its other fields hold.
                    if (vectorRow.StepName.ToLower().Equals("collect"))
                    {
                        result = SATSuccess.Need_Action;
                        // The first flagged vector always starts the summary. Later vectors are
                        // appended only if they are in no list yet, and this check runs before the
                        // list update below, so each vector appears at most once.
                        if (failRecordsCount < 5)
                        {
                            if (string.IsNullOrEmpty(failRecordString))
                                failRecordString = vectorRow.Vector.ToString();
                            else if (!collectStepOnly.Contains(vectorRow.Vector.ToString()))
                            {
                                if (!bothCollectAndRouteToSteps.Contains(vectorRow.Vector.ToString()))
                                {
                                    if (!routeToStepOnly.Contains(vectorRow.Vector.ToString()))
                                    {
                                        failRecordString = failRecordString + ", " + vectorRow.Vector.ToString();
                                    }
                                }
                            }
                        }
                        // A vector already placed in routeToStepOnly by a route-to step moves to
                        // bothCollectAndRouteToSteps on reaching a collect step.
                        if (routeToStepOnly.Contains(vectorRow.Vector.ToString()))
                        {
                            routeToStepOnly.Remove(vectorRow.Vector.ToString());
                            bothCollectAndRouteToSteps.Add(vectorRow.Vector.ToString());
                        }
                        else if (!collectStepOnly.Contains(vectorRow.Vector.ToString()))
                        {
                            if (!bothCollectAndRouteToSteps.Contains(vectorRow.Vector.ToString()))
                            {
                                if (!routeToStepOnly.Contains(vectorRow.Vector.ToString()))
                                {
                                    collectStepOnly.Add(vectorRow.Vector.ToString());
                                    failRecordsCount++;
                                }
                            }
                        }
                    }
                    else if (vectorRow.StepName.ToLower().Equals("route-to"))
                    {
                        // A route-to step whose destination fails both tests is ignored and leaves
                        // its vector unlisted.
                        if (vectorRow.Destination.StartsWith(STR_ROUTE_TO_NUMBER_91) || vectorRow.Destination.Length >= ROUTE_TO_NUMBER_LENGTH_THRESHOLD)
                        {
                            result = SATSuccess.Need_Action;
                            // Every risky route-to step gets its own row with its step number and
                            // destination, even if its vector is already in a list.
                            CMTables.ReportFollowupData.VectorWithCollectDigitsStepRouteTo.AddVectorWithCollectDigitsStepRouteToRow(vectorRow.Vector.ToString(), vectorRow.StepNumber, vectorRow.Destination);
                            if (failRecordsCount < 5)
                            {
                                if (string.IsNullOrEmpty(failRecordString))
                                    failRecordString = vectorRow.Vector.ToString();
                                else if (!collectStepOnly.Contains(vectorRow.Vector.ToString()))
                                {
                                    if (!bothCollectAndRouteToSteps.Contains(vectorRow.Vector.ToString()))
                                    {
                                        if (!routeToStepOnly.Contains(vectorRow.Vector.ToString()))
                                        {
                                            failRecordString = failRecordString + ", " + vectorRow.Vector.ToString();
                                        }
                                    }
                                }
                            }
                            // A vector already in collectStepOnly moves to bothCollectAndRouteToSteps
                            // once a risky route-to appears. A vector seen for the first time here
                            // goes into routeToStepOnly. Only a first sighting adds to
                            // failRecordsCount, so a vector that moves between lists is not
                            // counted twice.
                            if (collectStepOnly.Contains(vectorRow.Vector.ToString()))
                            {
                                collectStepOnly.Remove(vectorRow.Vector.ToString());
                                bothCollectAndRouteToSteps.Add(vectorRow.Vector.ToString());
                            }
                            else if (!collectStepOnly.Contains(vectorRow.Vector.ToString()))
                            {
                                if (!bothCollectAndRouteToSteps.Contains(vectorRow.Vector.ToString()))
                                {
                                    if (!routeToStepOnly.Contains(vectorRow.Vector.ToString()))
                                    {
                                        routeToStepOnly.Add(vectorRow.Vector.ToString());
                                        failRecordsCount++;
                                    }
                                }
                            }
                        }
                    }
                }
                // Worked example: vector 3 with a collect step and a risky route-to, plus vector 5
                // with only a risky route-to, give the lists "3", "" and "5". The summary is built
                // here too, but it is cleared again before the current pass.
                if (result == SATSuccess.Need_Action)
                {
                    CMTables.ReportFollowupData.VectorWithCOllectDigitsStep.AddVectorWithCOllectDigitsStepRow(string.Join(", ", bothCollectAndRouteToSteps.ToArray()),
                        string.Join(", ", collectStepOnly.ToArray()), string.Join(", ", routeToStepOnly.ToArray()));
                    if (failRecordsCount >= 5)
                    {
                        failRecordString = failRecordString + "...( " + failRecordsCount.ToString() + " records)";
                    }
                    stepFailedRecords = STR_VECTOR + ": " + failRecordString;
                    // The vectoring option values are recorded only when something was flagged, so
                    // this table stays empty on a clean snapshot.
                    CMTables.ReportFollowupData.VectorWithCOllectDigitsStepSysParam.AddVectorWithCOllectDigitsStepSysParamRow(sysParamForVector._VectoringBasic_, sysParamForVector._VectoringPrompting_);
                }
            }
            // POST UPGRADE REALTIME AUDIT
            PostUpgradeAudit:
            result = SATSuccess.No_Result;
            // Everything the snapshot pass built, including stepFailedRecords and the three lists,
            // is reset. The lists are new objects, so the snapshot's findings survive only in
            // ReportFollowupData.
            failRecordString = string.Empty;
            stepFailedRecords = string.Empty;
            bothCollectAndRouteToSteps = new List<string>();
            routeToStepOnly = new List<string>();
            collectStepOnly = new List<string>();
            failRecordsCount = 0;
            // An empty current customer-options table returns No_Data and skips all three
            // comparisons.
            if (CMTables.CMTableDataAdapter.CMSystemParametersCustomerOptions == null || CMTables.CMTableDataAdapter.CMSystemParametersCustomerOptions.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check for Vectors with collect digits and route-to", "System-parameters customer-options table is empty.");
                result = SATSuccess.No_Data;
                return result;
            }
            var sysParamOption = CMTables.CMTableDataAdapter.CMSystemParametersCustomerOptions.First();
            // With both vectoring options off, the step returns No_Result before clearing or
            // filling any ReportData vector table and before any comparison, even when follow-up
            // auditing is on.
            if (RuleExecution.IsOff(sysParamOption._VectoringBasic_) && RuleExecution.IsOff(sysParamOption._VectoringPrompting_))
            {
                return result;
            }
            // The vector table is required only once vectoring is known to be on.
            if (CMTables.CMTableDataAdapter.CMVector == null || CMTables.CMTableDataAdapter.CMVector.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Additional Security Measures from SAT Report", "Check for Vectors with collect digits and route-to", "Vector table is empty.");
                result = SATSuccess.No_Data;
                return result;
            }
            // The current report tables are cleared before this pass so they hold only this run's
            // rows for the comparison.
            CMTables.ReportData.VectorWithCOllectDigitsStep.Clear(); // Clear the Report DataTable
            CMTables.ReportData.VectorWithCOllectDigitsStepSysParam.Clear();
            CMTables.ReportData.VectorWithCollectDigitsStepRouteTo.Clear();
            foreach (var vectorRow in CMTables.CMTableDataAdapter.CMVector)
            {
                // Any collect step sets Need_Action; the lists and the summary then follow the
                // same rules as the snapshot pass.
                if (vectorRow.StepName.ToLower().Equals("collect"))
                {
                    result = SATSuccess.Need_Action;
                    if (failRecordsCount < 5) // to display upto five records
                    {
                        if (string.IsNullOrEmpty(failRecordString))
                            failRecordString = vectorRow.Vector.ToString();
                        else if (!collectStepOnly.Contains(vectorRow.Vector.ToString()) )
                        {
                            if (!bothCollectAndRouteToSteps.Contains(vectorRow.Vector.ToString()))
                            {
                                if (!routeToStepOnly.Contains(vectorRow.Vector.ToString()))
                                {
                                    failRecordString = failRecordString + ", " + vectorRow.Vector.ToString();
                                }
                            }
                        }
                    }
                    // A vector that first appeared through a risky route-to moves to
                    // bothCollectAndRouteToSteps when a later row shows a collect step.
                    if (routeToStepOnly.Contains(vectorRow.Vector.ToString()))
                    {
                        routeToStepOnly.Remove(vectorRow.Vector.ToString());
                        bothCollectAndRouteToSteps.Add(vectorRow.Vector.ToString());
                    }
                    else if (!collectStepOnly.Contains(vectorRow.Vector.ToString()))
                    {
                        if (!bothCollectAndRouteToSteps.Contains(vectorRow.Vector.ToString()))
                        {
                            if (!routeToStepOnly.Contains(vectorRow.Vector.ToString()))
                            {
                                collectStepOnly.Add(vectorRow.Vector.ToString());
                                failRecordsCount++;
                            }
                        }
                    }
                }
                else if (vectorRow.StepName.ToLower().Equals("route-to"))
                {
                    // Uses the same destination test as the snapshot pass: prefix
                    // STR_ROUTE_TO_NUMBER_91 or length of at least
                    // ROUTE_TO_NUMBER_LENGTH_THRESHOLD.
                    if (vectorRow.Destination.StartsWith(STR_ROUTE_TO_NUMBER_91) || vectorRow.Destination.Length >= ROUTE_TO_NUMBER_LENGTH_THRESHOLD)
                    {
                        result = SATSuccess.Need_Action;
                        // One row per risky route-to step, so a vector with two risky steps gets
                        // two rows here but appears once in the lists.
                        CMTables.ReportData.VectorWithCollectDigitsStepRouteTo.AddVectorWithCollectDigitsStepRouteToRow(vectorRow.Vector.ToString(), vectorRow.StepNumber, vectorRow.Destination);
                        if (failRecordsCount < 5)
                        {
                            if (string.IsNullOrEmpty(failRecordString))
                                failRecordString = vectorRow.Vector.ToString();
                            else if (!collectStepOnly.Contains(vectorRow.Vector.ToString()))
                            {
                                if (!bothCollectAndRouteToSteps.Contains(vectorRow.Vector.ToString()))
                                {
                                    if (!routeToStepOnly.Contains(vectorRow.Vector.ToString()))
                                    {
                                        failRecordString = failRecordString + ", " + vectorRow.Vector.ToString();
                                    }
                                }
                            }
                        }
                        // Same moves as the initial pass: collect followed by a risky route-to
                        // ends in bothCollectAndRouteToSteps, and a risky route-to seen first goes
                        // into routeToStepOnly.
                        if (collectStepOnly.Contains(vectorRow.Vector.ToString()))
                        {
                            collectStepOnly.Remove(vectorRow.Vector.ToString());
                            bothCollectAndRouteToSteps.Add(vectorRow.Vector.ToString());
                        }
                        else if (!collectStepOnly.Contains(vectorRow.Vector.ToString()))
                        {
                            if (!bothCollectAndRouteToSteps.Contains(vectorRow.Vector.ToString()))
                            {
                                if (!routeToStepOnly.Contains(vectorRow.Vector.ToString()))
                                {
                                    routeToStepOnly.Add(vectorRow.Vector.ToString());
                                    failRecordsCount++;
                                }
                            }
                        }
                    }
                }
            }
            // Worked example, rows in order: vector 3 collect, vector 3 risky route-to, vector 5
            // collect give "3", "5" and "". With seven flagged vectors the summary lists five
            // numbers and ends with "...( 7 records)".
            if (result == SATSuccess.Need_Action)
            {
                CMTables.ReportData.VectorWithCOllectDigitsStep.AddVectorWithCOllectDigitsStepRow(string.Join(", ", bothCollectAndRouteToSteps.ToArray()), string.Join(", ", collectStepOnly.ToArray()), string.Join(", ", routeToStepOnly.ToArray()));
                if (failRecordsCount >= 5)
                {
                    failRecordString = failRecordString + "...( " + failRecordsCount.ToString() + " records)";
                }
                stepFailedRecords = STR_VECTOR + ": " + failRecordString;
                // The customer-options vectoring values are stored only when the check flagged
                // something in the current config.
                CMTables.ReportData.VectorWithCOllectDigitsStepSysParam.AddVectorWithCOllectDigitsStepSysParamRow(sysParamOption._VectoringBasic_, sysParamOption._VectoringPrompting_);
            }
            //POST AUDIT 
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.VectorWithCOllectDigitsStep.Count > 0)
            {
                // Three comparisons follow, one per vector report table. Each runs only when its
                // snapshot table has rows, and a failure is only logged.
                CMTables.ReportFollowupData.VectorWithCOllectDigitsStepChangesMade.Rows.Clear();
                var success = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.VectorWithCOllectDigitsStep, CMTables.ReportData.VectorWithCOllectDigitsStep, CMTables.ReportFollowupData.VectorWithCOllectDigitsStepChangesMade);
                if (!success)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Failed, "Additional Security Measures from SAT Report", "Check for Vectors with collect digits and route-to", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.VectorWithCOllectDigitsStep.TableName}");
                }
            }
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.VectorWithCOllectDigitsStepSysParam.Count > 0)
            {
                // Compares the recorded vectoring option values; this snapshot table has a row
                // only if the snapshot pass flagged something.
                CMTables.ReportFollowupData.VectorWithCOllectDigitsStepSysParamChangesMade.Rows.Clear();
                var success = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.VectorWithCOllectDigitsStepSysParam, CMTables.ReportData.VectorWithCOllectDigitsStepSysParam, CMTables.ReportFollowupData.VectorWithCOllectDigitsStepSysParamChangesMade);
                if (!success)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Failed, "Additional Security Measures from SAT Report", "Check for Vectors with collect digits and route-to", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.VectorWithCOllectDigitsStepSysParam.TableName}");
                }
            }
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.VectorWithCollectDigitsStepRouteTo.Count > 0)
            {
                // Compares the per-step route-to rows, which exist only when the snapshot had at
                // least one risky route-to step.
                CMTables.ReportFollowupData.VectorWithCollectDigitsStepRouteToChangesMade.Rows.Clear();
                var success = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.VectorWithCollectDigitsStepRouteTo, CMTables.ReportData.VectorWithCollectDigitsStepRouteTo, CMTables.ReportFollowupData.VectorWithCollectDigitsStepRouteToChangesMade);
                if (!success)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Failed, "Additional Security Measures from SAT Report", "Check for Vectors with collect digits and route-to", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.VectorWithCollectDigitsStepRouteTo.TableName}");
                }
            }
            // Need_Action if any collect or risky route-to step exists in the current config,
            // otherwise No_Result.
            return result;
        }
    }
}
