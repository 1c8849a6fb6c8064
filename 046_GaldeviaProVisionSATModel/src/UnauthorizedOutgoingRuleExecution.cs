/*
 * Audits configuration tables for outgoing call routes that long-distance call types could use
 * without restriction, one named step per call. RunStepForUnauthorizedOutgoing maps a step label
 * to one of seven private step methods. Each step walks AAR or ARS analysis rows, drops those
 * CheckForCallRestrictions excludes, tests the rest against route pattern, trunk group, COR, digit
 * conversion or toll tables, and writes failing rows to report tables. When a follow-up audit is
 * requested, each step first runs the same test on the initial-configuration dataset, then on the
 * current dataset, and then passes both report tables to a comparison. The FRL helpers read the
 * row under test from static fields, which the step methods assign just before each call.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.SAT.Model;

namespace Galdevia.ProVision.SAT.Model
{
    /// <summary>
    /// Holds no instance state: every member is static. The row fields below therefore persist
    /// between calls and between steps, and each step method reassigns them for every analysis row
    /// before they are read.
    /// </summary>
    public class UnauthorizedOutgoingRuleExecution
    {
        /// <summary>
        /// Call types that CheckForCallRestrictions treats as needing a check. It compares them
        /// with the lowercased row value, so entries here must stay lowercase. A row whose
        /// non-empty call type is absent from this list is skipped by the analysis, digit
        /// conversion and toll steps.
        /// </summary>
        private static string[] RestrictCallTypes = { "fnpa", "natl", "intl" };
        /// <summary>
        /// Equals the number of case labels in the switch of RunStepForUnauthorizedOutgoing, which
        /// is seven.
        /// </summary>
        public const int STEP_COUNT = 7;

        /// <summary>
        /// Serves two roles. Every step lists at most this many failing dialed strings (5) in its
        /// summary. In the lower-FRL check it is also the threshold that a route pattern FRL must
        /// stay below when no COR is consulted.
        /// </summary>
        private const int FRL_RISK_LIMIT_VAL = 5;

        /// <summary>
        /// Row context shared with the FRL helpers. The step methods copy the current analysis
        /// row's dialed string, call type, location and min/max here. CheckForFRLRestrictions and
        /// its initial-config twin pass dialedString, min and max to the route-list lookup and
        /// write dialedString, callType and location into report rows. A helper called without
        /// assigning these first uses whatever row was assigned last.
        /// </summary>
        static string dialedString;
        static string callType;
        static string location;
        static int min;
        static int max;
        /// <summary>
        /// Prefix of the summary returned through stepFailedRecords, for example "Dialed Strings:
        /// 1800, 1900".
        /// </summary>
        private const string STR_DIALED_STRING = "Dialed Strings";

        /// <summary>
        /// Dispatches on the exact, case-sensitive step label. A label that matches no case leaves
        /// success as OK and returns null through stepFailedRecords, so an unknown label looks like
        /// a passing step with no record text.
        /// </summary>
        public static SATSuccess RunStepForUnauthorizedOutgoing(string step, out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.OK;
            // Stays null when no case matches, and that null is what the caller receives.
            string failedRecords = null;
            switch (step)
            {
                case "Check if long distance calling is restricted in AAR Analysis":
                    success = RunAARAnalysisLimitAreaCallingStep(out failedRecords);
                    break;
                case "Check if long distance calling is restricted in ARS Analysis":
                    success = RunARSAnalysisLimitAreaCallingStep(out failedRecords);
                    break;
                case "Check if Digit Conversion is administered for AAR Analysis":
                    success = RunAARDigtConveresionLimitAreaCallingStep(out failedRecords);
                    break;
                case "Check if Digit Conversion is administered for ARS Analysis":
                    success = RunARSDigtConveresionLimitAreaCallingStep(out failedRecords);
                    break;
                case "Check Toll restrictions":
                    success = RunTollAnalysisDigtConveresionLimitAreaCallingStep(out failedRecords);
                    break;
                case "Check ARS settings for limited area calling":
                    success = RunARSFRLsLimitAreaCallingStep(out failedRecords);
                    break;
                case "Check AAR settings for limited area calling":
                    success = RunAARFRLsLimitAreaCallingStep(out failedRecords);
                    break;
            }
            stepFailedRecords = failedRecords;
            return success;
        }

        /// <summary>
        /// Checks that each AAR analysis row with a listed call type routes only through trunk
        /// groups whose COR FRL is below the route pattern's FRL. Returns NoData when any of the
        /// four required tables is missing or empty. Otherwise it returns the status built by the
        /// aggregation rule in the loop, and lists failing dialed strings in stepFailedRecords only
        /// when that status is Failed.
        /// </summary>
        private static SATSuccess RunAARAnalysisLimitAreaCallingStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.OK;
            string strFailedList = null;
            stepFailedRecords = String.Empty;
            int failedCounter = 0;

            // With a follow-up audit, the same check first runs against the initial-configuration
            // dataset, filling the ReportFollowupData table that is compared with the current
            // results at the end. The status and failure list built in this pass are discarded at
            // the reset below.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // If any initial-configuration table is missing or empty, the method returns
                // NoData here, so the current dataset is not checked at all in that case.
                if (CMTables.CMFollowupDataAdapter.CMAarAnalysis == null ||
                    CMTables.CMFollowupDataAdapter.CMAarAnalysis.Count < 1 ||
                    CMTables.CMFollowupDataAdapter.CMRoutePattern == null ||
                    CMTables.CMFollowupDataAdapter.CMRoutePattern.Count < 1 ||
                    CMTables.CMFollowupDataAdapter.CMTrunkGroup == null ||
                    CMTables.CMFollowupDataAdapter.CMTrunkGroup.Count < 1 ||
                    CMTables.CMFollowupDataAdapter.CMCOR == null ||
                    CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if long distance calling is restricted in AAR Analysis", "Initial Config: Aar Analysis/Route Pattern/Trunk Group/COR is empty.");
                    stepFailedRecords = String.Empty;
                    return SATSuccess.NoData;
                }

                // Cleared before the loop because the FRL helper only appends rows to it; without
                // this, rows from an earlier run of the step would remain and take part in the
                // comparison.
                CMTables.ReportFollowupData.AARAnalysisLimitAreaCallingStep.Clear();
                foreach (SATFollowupDataset.CMAarAnalysisRow row in CMTables.CMFollowupDataAdapter.CMAarAnalysis)
                {

                    // Must be assigned before the helper call, because
                    // InitialConfigCheckForFRLRestrictions reads these static fields rather than
                    // the row.
                    dialedString = row.DialedString; callType = row.CallType; location = row.Location; min = row.Min; max = row.Max;

                    // Rows routed to Deny, or whose call type is not in RestrictCallTypes, are
                    // left out and count neither as passing nor as failing.
                    if (CheckForCallRestrictions(row.RoutePattern, row.CallType) == false)
                    {

                        SATSuccess tempSuccess = SATSuccess.Failed;
                        // isARS false selects the AAR route-list lookup and the AAR report table.
                        // chkAgainstCOR keeps its default of true, so each route's FRL is compared
                        // with the FRL of its trunk group's COR.
                        tempSuccess = InitialConfigCheckForFRLRestrictions(row.RoutePattern, "Check if long distance calling is restricted in AAR Analysis", false);

                        if (tempSuccess == SATSuccess.Failed)
                        {
                            // Only the first five failing dialed strings are listed, but the
                            // counter keeps counting so the summary can report the total.
                            if (failedCounter < FRL_RISK_LIMIT_VAL)
                            {
                                if (String.IsNullOrEmpty(strFailedList))
                                {
                                    strFailedList = dialedString;
                                }
                                else
                                {
                                    strFailedList = strFailedList + ", " + dialedString;
                                }
                            }
                            failedCounter++;
                        }
                        // Status aggregation: OK and NoData results never change the step status,
                        // and once the status is Error it is kept. Otherwise the latest non-OK
                        // result is taken, so a Failed row turns an OK step into Failed.
                        if ((tempSuccess != SATSuccess.OK) && (success != SATSuccess.Error) && (tempSuccess != SATSuccess.NoData))
                        {
                            success = tempSuccess;
                        }
                    }

                }
            }

            // Reset before the current-data pass. Whatever the follow-up pass found survives only
            // in the ReportFollowupData table.
            failedCounter = 0;
            success = SATSuccess.OK;
            strFailedList = String.Empty;
            stepFailedRecords = String.Empty;
            // The current dataset needs analysis rows, route patterns, trunk groups and COR
            // entries. An empty or missing table ends the step with NoData and an empty
            // stepFailedRecords.
            if (CMTables.CMTableDataAdapter.CMAarAnalysis == null ||
                CMTables.CMTableDataAdapter.CMAarAnalysis.Count < 1 ||
                CMTables.CMTableDataAdapter.CMRoutePattern == null ||
                CMTables.CMTableDataAdapter.CMRoutePattern.Count < 1 ||
                CMTables.CMTableDataAdapter.CMTrunkGroup == null ||
                CMTables.CMTableDataAdapter.CMTrunkGroup.Count < 1 ||
                CMTables.CMTableDataAdapter.CMCOR == null ||
                CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if long distance calling is restricted in AAR Analysis", "Aar Analysis/Route Pattern/Trunk Group/COR is empty.");
                stepFailedRecords = String.Empty;
                return SATSuccess.NoData;
            }

            // Cleared for the same reason as the follow-up table; CheckForFRLRestrictions adds the
            // failing routes to it.
            CMTables.ReportData.AARAnalysisLimitAreaCallingStep.Clear();
            foreach (SATDataset.CMAarAnalysisRow row in CMTables.CMTableDataAdapter.CMAarAnalysis)
            {

                dialedString = row.DialedString; callType = row.CallType; location = row.Location; min = row.Min; max = row.Max;

                if (CheckForCallRestrictions(row.RoutePattern, row.CallType) == false)
                {

                    SATSuccess tempSuccess = SATSuccess.Failed;
                    // Same test as the follow-up pass, but against CMTableDataAdapter tables and
                    // the current report table.
                    tempSuccess = CheckForFRLRestrictions(row.RoutePattern, "Check if long distance calling is restricted in AAR Analysis", false);

                    if (tempSuccess == SATSuccess.Failed)
                    {
                        if (failedCounter < FRL_RISK_LIMIT_VAL)
                        {
                            if (String.IsNullOrEmpty(strFailedList))
                            {
                                strFailedList = dialedString;
                            }
                            else
                            {
                                strFailedList = strFailedList + ", " + dialedString;
                            }
                        }
                        failedCounter++;
                    }
                    if ((tempSuccess != SATSuccess.OK) && (success != SATSuccess.Error) && (tempSuccess != SATSuccess.NoData))
                    {
                        success = tempSuccess;
                    }
                }

            }
            // The summary is built only for Failed. With Error, NoData or OK the caller gets the
            // empty string set above.
            if (success == SATSuccess.Failed)
            {
                // Worked example: failures on dialed strings 11, 12, 13, 14, 15, 16 and 17 leave
                // the first five in the list and a counter of 7, giving "Dialed Strings: 11, 12,
                // 13, 14, 15...( 7 records)". With exactly five failures the suffix still appears,
                // reading "...( 5 records)".
                if (failedCounter >= FRL_RISK_LIMIT_VAL) { strFailedList = strFailedList + "...( " + failedCounter.ToString() + " records)"; }
                stepFailedRecords = STR_DIALED_STRING + ": " + strFailedList;
            }

            // The comparison runs after both passes, so both report tables are complete. It is
            // skipped when the initial configuration produced no failing rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.AARAnalysisLimitAreaCallingStep.Rows.Count > 0)
                {
                    // The changes table is emptied first so it holds only what this comparison
                    // produces.
                    CMTables.ReportFollowupData.AARAnalysisLimitAreaCallingStepChangesMade.Rows.Clear();
                    // A false return is only logged as a warning and does not change the status
                    // the step returns.
                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.AARAnalysisLimitAreaCallingStep, CMTables.ReportData.AARAnalysisLimitAreaCallingStep, CMTables.ReportFollowupData.AARAnalysisLimitAreaCallingStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Warn, "Unauthorized Outgoing Calls", "Check if long distance calling is restricted in AAR Analysis", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.AARAnalysisLimitAreaCallingStep.TableName));
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// ARS counterpart of the AAR analysis step, with the same two passes, status rule and
        /// summary. It reads ARS analysis rows and passes isARS true, which makes the helpers use
        /// the ARS route-list lookup and write ARS report rows that also carry the row's location.
        /// </summary>
        private static SATSuccess RunARSAnalysisLimitAreaCallingStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.OK;
            stepFailedRecords = String.Empty;
            string strFailedList = String.Empty;
            int failedCounter = 0;


            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Requires the same four tables as the AAR step, read here from the
                // initial-configuration dataset.
                if (CMTables.CMFollowupDataAdapter.CMArsAnalysis == null ||
                    CMTables.CMFollowupDataAdapter.CMArsAnalysis.Count < 1 ||
                    CMTables.CMFollowupDataAdapter.CMRoutePattern == null ||
                    CMTables.CMFollowupDataAdapter.CMRoutePattern.Count < 1 ||
                    CMTables.CMFollowupDataAdapter.CMTrunkGroup == null ||
                    CMTables.CMFollowupDataAdapter.CMTrunkGroup.Count < 1 ||
                    CMTables.CMFollowupDataAdapter.CMCOR == null ||
                    CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                {
                    // An empty initial-configuration table stops the step here, before the current
                    // dataset is examined; stepFailedRecords keeps the empty string assigned at
                    // the top.
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if long distance calling is restricted in ARS Analysis", "Initial Config: Ars Analysis/Route Pattern/Trunk Group/COR is empty.");
                    return SATSuccess.NoData;
                }

                CMTables.ReportFollowupData.ARSAnalysisLimitAreaCallingStep.Clear();
                // Each ARS analysis row is handled as in the AAR step; only the typed row class,
                // the lookup and the report table differ.
                foreach (SATFollowupDataset.CMArsAnalysisRow row in CMTables.CMFollowupDataAdapter.CMArsAnalysis)
                {


                    dialedString = row.DialedString; callType = row.CallType; location = row.Location; min = row.Min; max = row.Max;

                    if (CheckForCallRestrictions(row.RoutePattern, row.CallType) == false)
                    {

                        SATSuccess tempSuccess = SATSuccess.Failed;

                        // true sends the route lookup through ARS data and places failing routes,
                        // with location, in the ARS report table.
                        tempSuccess = InitialConfigCheckForFRLRestrictions(row.RoutePattern, "Check if long distance calling is restricted in ARS Analysis", true);

                        if (tempSuccess == SATSuccess.Failed)
                        {
                            if (failedCounter < FRL_RISK_LIMIT_VAL)
                            {
                                if (String.IsNullOrEmpty(strFailedList))
                                {
                                    strFailedList = dialedString;
                                }
                                else
                                {
                                    strFailedList = strFailedList + ", " + dialedString;
                                }
                            }
                            failedCounter++;
                        }
                        // Same aggregation rule as the AAR step: OK and NoData are ignored, and an
                        // Error status is kept once reached.
                        if ((tempSuccess != SATSuccess.OK) && (success != SATSuccess.Error) && (tempSuccess != SATSuccess.NoData))
                        {
                            success = tempSuccess;
                        }
                    }

                }
            }


            // Reset before the current pass. stepFailedRecords still holds the empty string from
            // the top of the method, so it needs no reset here.
            failedCounter = 0; strFailedList = String.Empty;
            success = SATSuccess.OK;
            if (CMTables.CMTableDataAdapter.CMArsAnalysis == null ||
                CMTables.CMTableDataAdapter.CMArsAnalysis.Count < 1 ||
                CMTables.CMTableDataAdapter.CMRoutePattern == null ||
                CMTables.CMTableDataAdapter.CMRoutePattern.Count < 1 ||
                CMTables.CMTableDataAdapter.CMTrunkGroup == null ||
                CMTables.CMTableDataAdapter.CMTrunkGroup.Count < 1 ||
                CMTables.CMTableDataAdapter.CMCOR == null ||
                CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                // Missing current-data tables end the step with NoData even if the follow-up pass
                // ran.
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if long distance calling is restricted in ARS Analysis", "Ars Analysis/Route Pattern/Trunk Group/COR is empty.");
                return SATSuccess.NoData;
            }

            // The helper appends failing routes here, so stale rows from an earlier run are
            // removed first.
            CMTables.ReportData.ARSAnalysisLimitAreaCallingStep.Clear();
            foreach (SATDataset.CMArsAnalysisRow row in CMTables.CMTableDataAdapter.CMArsAnalysis)
            {


                // Reassigned from the current row, overwriting the values left by the follow-up
                // pass.
                dialedString = row.DialedString; callType = row.CallType; location = row.Location; min = row.Min; max = row.Max;

                if (CheckForCallRestrictions(row.RoutePattern, row.CallType) == false)
                {

                    SATSuccess tempSuccess = SATSuccess.Failed;
                    tempSuccess = CheckForFRLRestrictions(row.RoutePattern, "Check if long distance calling is restricted in ARS Analysis", true);

                    if (tempSuccess == SATSuccess.Failed)
                    {
                        if (failedCounter < FRL_RISK_LIMIT_VAL)
                        {
                            if (String.IsNullOrEmpty(strFailedList))
                            {
                                strFailedList = dialedString;
                            }
                            else
                            {
                                strFailedList = strFailedList + ", " + dialedString;
                            }
                        }
                        failedCounter++;
                    }
                    if ((tempSuccess != SATSuccess.OK) && (success != SATSuccess.Error) && (tempSuccess != SATSuccess.NoData))
                    {
                        success = tempSuccess;
                    }
                }

            }

            // Same summary format and five-entry cap as the AAR step.
            if (success == SATSuccess.Failed)
            {
                if (failedCounter >= FRL_RISK_LIMIT_VAL) { strFailedList = strFailedList + "...( " + failedCounter.ToString() + " records)"; }
                stepFailedRecords = STR_DIALED_STRING + ": " + strFailedList;
            }

            // Compares initial and current ARS report tables only when the initial pass reported
            // something.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.ARSAnalysisLimitAreaCallingStep.Rows.Count > 0)
                {
                    CMTables.ReportFollowupData.ARSAnalysisLimitAreaCallingStepChangesMade.Rows.Clear();
                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.ARSAnalysisLimitAreaCallingStep, CMTables.ReportData.ARSAnalysisLimitAreaCallingStep, CMTables.ReportFollowupData.ARSAnalysisLimitAreaCallingStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Warn, "Unauthorized Outgoing Calls", "Check if long distance calling is restricted in ARS Analysis", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.ARSAnalysisLimitAreaCallingStep.TableName));
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Checks that each AAR analysis row with a listed call type has a covering AAR digit
        /// conversion entry. The dialed string must start with the entry's matching pattern, and
        /// the entry's Min and Max must equal the row's. Rows with no such entry are written to the
        /// report table and listed in the summary.
        /// </summary>
        private static SATSuccess RunAARDigtConveresionLimitAreaCallingStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.OK;
            string strFailedList = null;
            stepFailedRecords = String.Empty;
            int failedCounter = 0;

            // The follow-up pass only fills ReportFollowupData; its status is reset before the
            // current pass.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // The analysis table and the digit conversion table are checked separately, so the
                // log names which one was empty.
                if (CMTables.CMFollowupDataAdapter.CMAarAnalysis == null ||
                    CMTables.CMFollowupDataAdapter.CMAarAnalysis.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if Digit Conversion is administered for AAR Analysis", "Initial Config: Aar Analysis is empty.");

                    return SATSuccess.NoData;
                }

                if (CMTables.CMFollowupDataAdapter.CMAARDigitConversion == null ||
                        CMTables.CMFollowupDataAdapter.CMAARDigitConversion.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if Digit Conversion is administered for AAR Analysis", "Initial Config: Aar Digit Conversion is empty");

                    return SATSuccess.NoData;
                }

                // Cleared because rows are appended below for each uncovered analysis row.
                CMTables.ReportFollowupData.AARDigtConveresionLimitAreaCallingStep.Clear();
                foreach (SATFollowupDataset.CMAarAnalysisRow row in CMTables.CMFollowupDataAdapter.CMAarAnalysis)
                {
                    SATSuccess tempSuccess = SATSuccess.Failed;

                    // Rows with a null or empty dialed string are skipped before the call-type
                    // filter, so they never count as failures.
                    if (String.IsNullOrEmpty(row.DialedString)) { continue; }

                    if (CheckForCallRestrictions(row.RoutePattern, row.CallType) == false)
                    {
                        // Linear search that stops at the first covering entry, so entry order
                        // affects only how long the search takes, not the outcome.
                        foreach (SATFollowupDataset.CMAARDigitConversionRow DigiRow in CMTables.CMFollowupDataAdapter.CMAARDigitConversion)
                        {
                            // Example: a row with dialed string 1800, Min 11 and Max 11 is covered
                            // by an entry with matching pattern 18, Min 11 and Max 11, but not by
                            // one with Min 10. String.StartsWith with one argument uses
                            // culture-sensitive comparison.
                            if (row.DialedString.StartsWith(DigiRow.MatchingPattern) && DigiRow.Min == row.Min && DigiRow.Max == row.Max)
                            {
                                tempSuccess = SATSuccess.OK;
                                break;
                            }
                        }

                        // No conversion entry covered the row, so it is listed in the summary and
                        // written to the report table.
                        if (tempSuccess == SATSuccess.Failed)
                        {
                            if (failedCounter < FRL_RISK_LIMIT_VAL)
                            {
                                if (String.IsNullOrEmpty(strFailedList))
                                {
                                    strFailedList = row.DialedString;
                                }
                                else
                                {
                                    strFailedList = strFailedList + ", " + row.DialedString;
                                }
                            }
                            failedCounter++;

                            // Unlike the FRL steps, this step writes its report rows itself,
                            // holding dialed string, call type and route pattern.
                            CMTables.ReportFollowupData.AARDigtConveresionLimitAreaCallingStep.AddAARDigtConveresionLimitAreaCallingStepRow(row.DialedString, row.CallType, row.RoutePattern);
                        }
                        // tempSuccess is only ever OK or Failed here, so the first uncovered row
                        // sets the status to Failed and it stays Failed.
                        if (tempSuccess != SATSuccess.OK && (success != SATSuccess.Failed))
                        {
                            success = tempSuccess;
                        }
                    }

                }
            }

            // Reset so the current pass starts clean; the follow-up results live on only in the
            // follow-up report table.
            strFailedList = String.Empty;
            failedCounter = 0;
            success = SATSuccess.OK;
            if (CMTables.CMTableDataAdapter.CMAarAnalysis == null ||
                    CMTables.CMTableDataAdapter.CMAarAnalysis.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if Digit Conversion is administered for AAR Analysis", "Aar Analysis is empty.");

                return SATSuccess.NoData;
            }

            // An empty conversion table means no row could be covered, and the step reports NoData
            // rather than failing every row.
            if (CMTables.CMTableDataAdapter.CMAARDigitConversion == null ||
                    CMTables.CMTableDataAdapter.CMAARDigitConversion.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if Digit Conversion is administered for AAR Analysis", "Aar Digit Conversion is empty");

                return SATSuccess.NoData;
            }

            CMTables.ReportData.AARDigtConveresionLimitAreaCallingStep.Clear();
            // Current-data pass, identical in logic to the follow-up pass above.
            foreach (SATDataset.CMAarAnalysisRow row in CMTables.CMTableDataAdapter.CMAarAnalysis)
            {
                SATSuccess tempSuccess = SATSuccess.Failed;

                if (String.IsNullOrEmpty(row.DialedString)) { continue; }

                if (CheckForCallRestrictions(row.RoutePattern, row.CallType) == false)
                {
                    foreach (SATDataset.CMAARDigitConversionRow DigiRow in CMTables.CMTableDataAdapter.CMAARDigitConversion)
                    {
                        if (row.DialedString.StartsWith(DigiRow.MatchingPattern) && DigiRow.Min == row.Min && DigiRow.Max == row.Max)
                        {
                            tempSuccess = SATSuccess.OK;
                            break;
                        }
                    }

                    if (tempSuccess == SATSuccess.Failed)
                    {
                        if (failedCounter < FRL_RISK_LIMIT_VAL)
                        {
                            if (String.IsNullOrEmpty(strFailedList))
                            {
                                strFailedList = row.DialedString;
                            }
                            else
                            {
                                strFailedList = strFailedList + ", " + row.DialedString;
                            }
                        }
                        failedCounter++;
                        // Current report rows use the same three columns as the follow-up rows so
                        // the two tables can be compared.
                        CMTables.ReportData.AARDigtConveresionLimitAreaCallingStep.AddAARDigtConveresionLimitAreaCallingStepRow(row.DialedString, row.CallType, row.RoutePattern);
                    }
                    if (tempSuccess != SATSuccess.OK && (success != SATSuccess.Failed))
                    {
                        success = tempSuccess;
                    }
                }

            }

            // Summary is produced only when at least one row was uncovered.
            if (success == SATSuccess.Failed)
            {
                if (failedCounter >= FRL_RISK_LIMIT_VAL) { strFailedList = strFailedList + "...( " + failedCounter.ToString() + " records)"; }
                stepFailedRecords = STR_DIALED_STRING + ": " + strFailedList;
            }

            // Compares initial and current digit conversion reports when the initial one has rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.AARDigtConveresionLimitAreaCallingStep.Rows.Count > 0)
                {
                    CMTables.ReportFollowupData.AARDigtConveresionLimitAreaCallingStepChangesMade.Rows.Clear();
                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.AARDigtConveresionLimitAreaCallingStep, CMTables.ReportData.AARDigtConveresionLimitAreaCallingStep, CMTables.ReportFollowupData.AARDigtConveresionLimitAreaCallingStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Warn, "Unauthorized Outgoing Calls", "Check if Digit Conversion is administered for AAR Analysis", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.AARDigtConveresionLimitAreaCallingStep.TableName));
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// ARS counterpart of the AAR digit conversion step. It reads ARS analysis rows and ARS
        /// digit conversion entries and applies the same prefix, Min and Max rule.
        /// </summary>
        private static SATSuccess RunARSDigtConveresionLimitAreaCallingStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.OK;
            stepFailedRecords = String.Empty;
            string strFailedList = String.Empty;
            int failedCounter = 0;


            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.CMFollowupDataAdapter.CMArsAnalysis == null ||
                    CMTables.CMFollowupDataAdapter.CMArsAnalysis.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if Digit Conversion is administered for ARS Analysis", "Initial Config: Ars Analysis is empty.");

                    return SATSuccess.NoData;
                }

                // The ARS digit conversion table must be present and non-empty in the initial
                // configuration too.
                if (CMTables.CMFollowupDataAdapter.CMARSDigitConversion == null ||
                    CMTables.CMFollowupDataAdapter.CMARSDigitConversion.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if Digit Conversion is administered for ARS Analysis", "Initial Config: Ars Digit Conversion is empty");

                    return SATSuccess.NoData;
                }

                // Rows are appended below, so the table is emptied first.
                CMTables.ReportFollowupData.ARSDigtConveresionLimitAreaCallingStep.Clear();
                foreach (SATFollowupDataset.CMArsAnalysisRow row in CMTables.CMFollowupDataAdapter.CMArsAnalysis)
                {
                    SATSuccess tempSuccess = SATSuccess.Failed;

                    if (String.IsNullOrEmpty(row.DialedString)) { continue; }

                    if (CheckForCallRestrictions(row.RoutePattern, row.CallType) == false)
                    {
                        // First covering ARS conversion entry ends the search.
                        foreach (SATFollowupDataset.CMARSDigitConversionRow DigiRow in CMTables.CMFollowupDataAdapter.CMARSDigitConversion)
                        {
                            if (row.DialedString.StartsWith(DigiRow.MatchingPattern) && DigiRow.Min == row.Min && DigiRow.Max == row.Max)
                            {
                                tempSuccess = SATSuccess.OK;
                                break;
                            }
                        }

                        if (tempSuccess == SATSuccess.Failed)
                        {
                            if (failedCounter < FRL_RISK_LIMIT_VAL)
                            {
                                if (String.IsNullOrEmpty(strFailedList))
                                {
                                    strFailedList = row.DialedString;
                                }
                                else
                                {
                                    strFailedList = strFailedList + ", " + row.DialedString;
                                }
                            }
                            failedCounter++;

                            // Uncovered follow-up rows go to the follow-up report table for the
                            // later comparison.
                            CMTables.ReportFollowupData.ARSDigtConveresionLimitAreaCallingStep.AddARSDigtConveresionLimitAreaCallingStepRow(row.DialedString, row.CallType, row.RoutePattern);
                        }
                        if (tempSuccess != SATSuccess.OK && (success != SATSuccess.Failed))
                        {
                            success = tempSuccess;
                        }
                    }

                }
            }


            // Reset before the current pass; the follow-up status is not used.
            strFailedList = String.Empty;
            failedCounter = 0;
            success = SATSuccess.OK;
            if (CMTables.CMTableDataAdapter.CMArsAnalysis == null ||
                CMTables.CMTableDataAdapter.CMArsAnalysis.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if Digit Conversion is administered for ARS Analysis", "Ars Analysis is empty.");

                return SATSuccess.NoData;
            }

            // Current ARS digit conversion table is required; otherwise the step reports NoData.
            if (CMTables.CMTableDataAdapter.CMARSDigitConversion == null ||
                    CMTables.CMTableDataAdapter.CMARSDigitConversion.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check if Digit Conversion is administered for ARS Analysis", "Ars Digit Conversion is empty");

                return SATSuccess.NoData;
            }

            CMTables.ReportData.ARSDigtConveresionLimitAreaCallingStep.Clear();
            foreach (SATDataset.CMArsAnalysisRow row in CMTables.CMTableDataAdapter.CMArsAnalysis)
            {
                SATSuccess tempSuccess = SATSuccess.Failed;

                if (String.IsNullOrEmpty(row.DialedString)) { continue; }

                if (CheckForCallRestrictions(row.RoutePattern, row.CallType) == false)
                {
                    foreach (SATDataset.CMARSDigitConversionRow DigiRow in CMTables.CMTableDataAdapter.CMARSDigitConversion)
                    {
                        // Same covering rule as the follow-up pass: prefix match plus equal Min
                        // and Max.
                        if (row.DialedString.StartsWith(DigiRow.MatchingPattern) && DigiRow.Min == row.Min && DigiRow.Max == row.Max)
                        {
                            tempSuccess = SATSuccess.OK;
                            break;
                        }
                    }

                    if (tempSuccess == SATSuccess.Failed)
                    {
                        if (failedCounter < FRL_RISK_LIMIT_VAL)
                        {
                            if (String.IsNullOrEmpty(strFailedList))
                            {
                                strFailedList = row.DialedString;
                            }
                            else
                            {
                                strFailedList = strFailedList + ", " + row.DialedString;
                            }
                        }
                        failedCounter++;
                        // Current report rows for the comparison and for the step result.
                        CMTables.ReportData.ARSDigtConveresionLimitAreaCallingStep.AddARSDigtConveresionLimitAreaCallingStepRow(row.DialedString, row.CallType, row.RoutePattern);
                    }
                    if (tempSuccess != SATSuccess.OK && (success != SATSuccess.Failed))
                    {
                        success = tempSuccess;
                    }
                }

            }

            if (success == SATSuccess.Failed)
            {
                if (failedCounter >= FRL_RISK_LIMIT_VAL) { strFailedList = strFailedList + "...( " + failedCounter.ToString() + " records)"; }
                stepFailedRecords = STR_DIALED_STRING + ": " + strFailedList;
            }

            // Comparison between initial and current ARS digit conversion reports.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.ARSDigtConveresionLimitAreaCallingStep.Rows.Count > 0)
                {
                    CMTables.ReportFollowupData.ARSDigtConveresionLimitAreaCallingStepChangesMade.Rows.Clear();
                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.ARSDigtConveresionLimitAreaCallingStep, CMTables.ReportData.ARSDigtConveresionLimitAreaCallingStep, CMTables.ReportFollowupData.ARSDigtConveresionLimitAreaCallingStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Warn, "Unauthorized Outgoing Calls", "Check if Digit Conversion is administered for ARS Analysis", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.ARSDigtConveresionLimitAreaCallingStep.TableName));
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Checks ARS analysis rows with a listed call type against the toll table; only ARS
        /// analysis rows are read. Each row needs at least one toll entry with the same dialed
        /// string, Min and Max, and a matching entry passes only with TollList set to X together
        /// with RCL or CDRFEAC set to X. Rows with no toll entry, and every failing toll entry, are
        /// reported and listed.
        /// </summary>
        private static SATSuccess RunTollAnalysisDigtConveresionLimitAreaCallingStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.OK;
            stepFailedRecords = String.Empty;
            string strFailedList = String.Empty;
            int failedCounter = 0;

            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Both the ARS analysis and toll tables of the initial configuration must be
                // present and non-empty.
                if (CMTables.CMFollowupDataAdapter.CMArsAnalysis == null ||
                    CMTables.CMFollowupDataAdapter.CMArsAnalysis.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check Toll restrictions", "Initial Config: Ars Analysis is empty.");

                    return SATSuccess.NoData;
                }

                if (CMTables.CMFollowupDataAdapter.CMToll == null ||
                    CMTables.CMFollowupDataAdapter.CMToll.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check Toll restrictions", "Initial Config: Toll is empty.");

                    return SATSuccess.NoData;
                }

                // Rows are appended below, so the table is emptied first.
                CMTables.ReportFollowupData.TollAnalysisDigtConveresionLimitAreaCallingStep.Clear();
                foreach (SATFollowupDataset.CMArsAnalysisRow row in CMTables.CMFollowupDataAdapter.CMArsAnalysis)
                {
                    SATSuccess tempSuccess = SATSuccess.Failed;

                    // Call-type filter as in the analysis steps, so Deny routes and unlisted call
                    // types are not checked against the toll table.
                    if (CheckForCallRestrictions(row.RoutePattern, row.CallType) == false)
                    {
                        string strDailledString = row.DialedString;
                        int intDailledLength = strDailledString.Length;
                        DataRow[] results = null;


                        // Builds a DataTable filter expression. Single quotes in the dialed string
                        // are doubled so the quoted literal is not cut short, and Min and Max are
                        // inserted as bare numbers. Example: dialed string 9'1 with Min 7 and Max
                        // 7 gives DialledString like '9''1' and Min = 7 and Max = 7.
                        results = CMTables.CMFollowupDataAdapter.CMToll.Select("DialledString like '" + strDailledString.Replace("'", "''") + "' and Min = " + row.Min + " and Max = " + row.Max);


                        // No toll entry at all counts as a failure. The status is set directly
                        // here, not through tempSuccess.
                        if (results == null || results.Length == 0)
                        {
                            success = SATSuccess.Failed;

                            if (failedCounter < FRL_RISK_LIMIT_VAL)
                            {
                                if (String.IsNullOrEmpty(strFailedList))
                                {
                                    strFailedList = strDailledString;
                                }
                                else
                                {
                                    strFailedList = strFailedList + ", " + strDailledString;
                                }
                            }
                            failedCounter++;

                            // The literal text "null" fills the four toll columns, so the report
                            // row still has all six values.
                            CMTables.ReportFollowupData.TollAnalysisDigtConveresionLimitAreaCallingStep.AddTollAnalysisDigtConveresionLimitAreaCallingStepRow(row.DialedString, row.CallType, "null", "null", "null", "null");

                        }
                        else
                        {
                            // Each entry sets tempSuccess, so after the loop it reflects the last
                            // entry examined. This pass's status is discarded at the reset below,
                            // so only the report rows written here carry forward.
                            foreach (SATFollowupDataset.CMTollRow tollRow in results)
                            {
                                // An entry passes only when TollList is X and at least one of RCL
                                // or CDRFEAC is X, compared ignoring case. Example: TollList x,
                                // RCL blank and CDRFEAC X passes, while TollList X with both
                                // others blank fails.
                                if (tollRow.TollList.Equals("X", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    if (tollRow.RCL.Equals("X", StringComparison.CurrentCultureIgnoreCase) ||
                                    tollRow.CDRFEAC.Equals("X", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        tempSuccess = SATSuccess.OK; continue;
                                    }
                                }

                                // Failures are counted per toll entry, not per analysis row. A
                                // dialed string with two failing entries is listed twice and
                                // counts twice toward the total.
                                if (failedCounter < FRL_RISK_LIMIT_VAL)
                                {
                                    if (String.IsNullOrEmpty(strFailedList))
                                    {
                                        strFailedList = strDailledString;
                                    }
                                    else
                                    {
                                        strFailedList = strFailedList + ", " + strDailledString;
                                    }
                                }
                                failedCounter++;

                                tempSuccess = SATSuccess.Failed;

                                // The report row keeps both the analysis values and the failing
                                // toll entry's fields.
                                CMTables.ReportFollowupData.TollAnalysisDigtConveresionLimitAreaCallingStep.AddTollAnalysisDigtConveresionLimitAreaCallingStepRow(row.DialedString, row.CallType, tollRow.DialledString
                                    , tollRow.RCL, tollRow.TollList, tollRow.CDRFEAC);
                            }

                            // Once the status is Failed it stays Failed.
                            if (tempSuccess != SATSuccess.OK && (success != SATSuccess.Failed))
                            {
                                success = tempSuccess;
                            }
                        }




                    }

                }
            }

            // Reset before the current pass.
            success = SATSuccess.OK;
            strFailedList = String.Empty;
            failedCounter = 0;
            if (CMTables.CMTableDataAdapter.CMArsAnalysis == null ||
                CMTables.CMTableDataAdapter.CMArsAnalysis.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check Toll restrictions", "Ars Analysis is empty.");

                return SATSuccess.NoData;
            }

            // An empty current toll table ends the step with NoData.
            if (CMTables.CMTableDataAdapter.CMToll == null ||
                    CMTables.CMTableDataAdapter.CMToll.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check Toll restrictions", "Toll is empty.");

                return SATSuccess.NoData;
            }

            // Cleared because both failure branches below append to it.
            CMTables.ReportData.TollAnalysisDigtConveresionLimitAreaCallingStep.Clear();
            foreach (SATDataset.CMArsAnalysisRow row in CMTables.CMTableDataAdapter.CMArsAnalysis)
            {
                SATSuccess tempSuccess = SATSuccess.Failed;

                if (CheckForCallRestrictions(row.RoutePattern, row.CallType) == false)
                {
                    string strDailledString = row.DialedString;
                    int intDailledLength = strDailledString.Length;
                    DataRow[] results = null;


                    // Same filter as the follow-up pass, applied to the current toll table.
                    results = CMTables.CMTableDataAdapter.CMToll.Select("DialledString like '" + strDailledString.Replace("'", "''") + "' and Min = " + row.Min + " and Max = " + row.Max);


                    if (results == null || results.Length == 0)
                    {
                        // A row with no matching toll entry fails the step at once.
                        success = SATSuccess.Failed;

                        if (failedCounter < FRL_RISK_LIMIT_VAL)
                        {
                            if (String.IsNullOrEmpty(strFailedList))
                            {
                                strFailedList = strDailledString;
                            }
                            else
                            {
                                strFailedList = strFailedList + ", " + strDailledString;
                            }
                        }
                        failedCounter++;

                        // Placeholder "null" values again stand in for the missing toll fields.
                        CMTables.ReportData.TollAnalysisDigtConveresionLimitAreaCallingStep.AddTollAnalysisDigtConveresionLimitAreaCallingStepRow(row.DialedString, row.CallType, "null", "null", "null", "null");

                    }
                    else
                    {
                        // Starts at OK so that a row whose matching entries all pass is not
                        // counted as failed.
                        tempSuccess = SATSuccess.OK;
                        foreach (SATDataset.CMTollRow tollRow in results)
                        {
                            if (tollRow.TollList.Equals("X", StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (tollRow.RCL.Equals("X", StringComparison.CurrentCultureIgnoreCase) ||
                                tollRow.CDRFEAC.Equals("X", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // A compliant entry adds nothing to the report and does not
                                    // undo an earlier failing entry for the same row.
                                    continue;
                                }
                            }

                            // Set before the bookkeeping here; any failing toll entry makes the
                            // row fail.
                            tempSuccess = SATSuccess.Failed;
                            if (failedCounter < FRL_RISK_LIMIT_VAL)
                            {
                                if (String.IsNullOrEmpty(strFailedList))
                                {
                                    strFailedList = strDailledString;
                                }
                                else
                                {
                                    strFailedList = strFailedList + ", " + strDailledString;
                                }
                            }
                            failedCounter++;

                            // Each failing toll entry produces its own report row.
                            CMTables.ReportData.TollAnalysisDigtConveresionLimitAreaCallingStep.AddTollAnalysisDigtConveresionLimitAreaCallingStepRow(row.DialedString, row.CallType, tollRow.DialledString
                                , tollRow.RCL, tollRow.TollList, tollRow.CDRFEAC);
                        }

                        // Carries a failed row into the step status. The no-match branch above
                        // sets Failed directly.
                        if (tempSuccess != SATSuccess.OK && (success != SATSuccess.Failed))
                        {
                            success = tempSuccess;
                        }
                    }




                }

            }
            // Summary uses the same five-entry cap and total suffix as the other steps.
            if (success == SATSuccess.Failed)
            {
                if (failedCounter >= FRL_RISK_LIMIT_VAL) { strFailedList = strFailedList + "...( " + failedCounter.ToString() + " records)"; }
                stepFailedRecords = STR_DIALED_STRING + ": " + strFailedList;
            }

            // Compares initial and current toll reports when the initial one has rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.TollAnalysisDigtConveresionLimitAreaCallingStep.Rows.Count > 0)
                {
                    CMTables.ReportFollowupData.TollAnalysisDigtConveresionLimitAreaCallingStepChangesMade.Rows.Clear();
                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.TollAnalysisDigtConveresionLimitAreaCallingStep, CMTables.ReportData.TollAnalysisDigtConveresionLimitAreaCallingStep, CMTables.ReportFollowupData.TollAnalysisDigtConveresionLimitAreaCallingStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Warn, "Unauthorized Outgoing Calls", "Check Toll restrictions", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.TollAnalysisDigtConveresionLimitAreaCallingStep.TableName));
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Checks that every route pattern reachable from an ARS analysis row not routed to Deny
        /// has an FRL below 5. Call type is not considered and the COR table is not read, but each
        /// route's trunk group must still exist in the trunk group table. Only the analysis and
        /// route pattern tables are required up front.
        /// </summary>
        private static SATSuccess RunARSFRLsLimitAreaCallingStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.OK;
            stepFailedRecords = String.Empty;
            string strFailedList = String.Empty;
            int failedCounter = 0;

            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Trunk group and COR tables are not required here; a route whose trunk group is
                // missing still fails inside the helper.
                if (CMTables.CMFollowupDataAdapter.CMArsAnalysis == null ||
                   CMTables.CMFollowupDataAdapter.CMArsAnalysis.Count < 1 ||
                   CMTables.CMFollowupDataAdapter.CMRoutePattern == null ||
                   CMTables.CMFollowupDataAdapter.CMRoutePattern.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check ARS settings for limited area calling", "Initial Config: Ars Analysis/Route Pattern is empty.");

                    return SATSuccess.NoData;
                }

                // The lower-FRL helper appends its failing routes to this table.
                CMTables.ReportFollowupData.ARSFRLsLimitAreaCallingStep.Clear();
                foreach (SATFollowupDataset.CMArsAnalysisRow row in CMTables.CMFollowupDataAdapter.CMArsAnalysis)
                {

                    // Assigned before the helper call, which reads them for the route lookup and
                    // report rows.
                    dialedString = row.DialedString; callType = row.CallType; location = row.Location; min = row.Min; max = row.Max;

                    // Passing an empty call type makes CheckForCallRestrictions skip only Deny
                    // routes, so every call type is examined.
                    if (CheckForCallRestrictions(row.RoutePattern, string.Empty) == false)
                    {

                        SATSuccess tempSuccess = SATSuccess.Failed;

                        // InitialConfigCheckForLowerFRL runs the FRL helper without the COR
                        // comparison; a route fails when its FRL is 5 or more.
                        tempSuccess = InitialConfigCheckForLowerFRL(row.RoutePattern, step: "Check ARS settings for limited area calling", true);

                        if (tempSuccess == SATSuccess.Failed)
                        {
                            if (failedCounter < FRL_RISK_LIMIT_VAL)
                            {
                                if (String.IsNullOrEmpty(strFailedList))
                                {
                                    strFailedList = dialedString;
                                }
                                else
                                {
                                    strFailedList = strFailedList + ", " + dialedString;
                                }
                            }
                            failedCounter++;
                        }
                        // Here Failed is the status that is kept once reached, rather than Error
                        // as in the analysis steps.
                        if ((tempSuccess != SATSuccess.OK) && (success != SATSuccess.Failed) && (tempSuccess != SATSuccess.NoData))
                        {
                            success = tempSuccess;
                        }
                    }


                }
            }
            // Reset before the current pass; the follow-up status is not used.
            success = SATSuccess.OK;
            strFailedList = String.Empty;
            failedCounter = 0;


            // Current analysis and route pattern tables are required.
            if (CMTables.CMTableDataAdapter.CMArsAnalysis == null ||
                CMTables.CMTableDataAdapter.CMArsAnalysis.Count < 1 ||
                CMTables.CMTableDataAdapter.CMRoutePattern == null ||
                CMTables.CMTableDataAdapter.CMRoutePattern.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check ARS settings for limited area calling", "Ars Analysis/Route Pattern is empty.");

                return SATSuccess.NoData;
            }

            // Cleared before CheckForLowerFRL appends the current failing routes.
            CMTables.ReportData.ARSFRLsLimitAreaCallingStep.Clear();
            foreach (SATDataset.CMArsAnalysisRow row in CMTables.CMTableDataAdapter.CMArsAnalysis)
            {

                // Overwrites the values left by the follow-up pass.
                dialedString = row.DialedString; callType = row.CallType; location = row.Location; min = row.Min; max = row.Max;

                if (CheckForCallRestrictions(row.RoutePattern, string.Empty) == false)
                {

                    SATSuccess tempSuccess = SATSuccess.Failed;

                    // Current-data lower-FRL check with ARS route lookup.
                    tempSuccess = CheckForLowerFRL(row.RoutePattern, step: "Check ARS settings for limited area calling", true);

                    if (tempSuccess == SATSuccess.Failed)
                    {
                        if (failedCounter < FRL_RISK_LIMIT_VAL)
                        {
                            if (String.IsNullOrEmpty(strFailedList))
                            {
                                strFailedList = dialedString;
                            }
                            else
                            {
                                strFailedList = strFailedList + ", " + dialedString;
                            }
                        }
                        failedCounter++;
                    }
                    if ((tempSuccess != SATSuccess.OK) && (success != SATSuccess.Failed) && (tempSuccess != SATSuccess.NoData))
                    {
                        success = tempSuccess;
                    }
                }


            }

            // Summary only when some route reached the threshold or lacked a trunk group.
            if (success == SATSuccess.Failed)
            {
                if (failedCounter >= FRL_RISK_LIMIT_VAL) { strFailedList = strFailedList + "...( " + failedCounter.ToString() + " records)"; }
                stepFailedRecords = STR_DIALED_STRING + ": " + strFailedList;
            }

            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Uses the typed table's Count, which returns Rows.Count as in the other steps.
                if (CMTables.ReportFollowupData.ARSFRLsLimitAreaCallingStep.Count > 0)
                {
                    CMTables.ReportFollowupData.ARSFRLsLimitAreaCallingStepChangesMade.Rows.Clear();
                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.ARSFRLsLimitAreaCallingStep, CMTables.ReportData.ARSFRLsLimitAreaCallingStep, CMTables.ReportFollowupData.ARSFRLsLimitAreaCallingStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Warn, "Unauthorized Outgoing Calls", "Check ARS settings for limited area calling", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.ARSFRLsLimitAreaCallingStep.TableName));
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// AAR counterpart of the ARS lower-FRL step, using AAR analysis rows, the AAR route lookup
        /// and the AAR FRLs report tables.
        /// </summary>
        private static SATSuccess RunAARFRLsLimitAreaCallingStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.OK;
            stepFailedRecords = String.Empty;
            string strFailedList = String.Empty;
            int failedCounter = 0;

            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Only the analysis and route pattern tables are required.
                if (CMTables.CMFollowupDataAdapter.CMAarAnalysis == null ||
                        CMTables.CMFollowupDataAdapter.CMAarAnalysis.Count < 1 ||
                        CMTables.CMFollowupDataAdapter.CMRoutePattern == null ||
                        CMTables.CMFollowupDataAdapter.CMRoutePattern.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check AAR settings for limited area calling", "Initial Config: Aar Analysis/Route Pattern is empty.");

                    return SATSuccess.NoData;
                }

                // Emptied before the helper appends follow-up failures.
                CMTables.ReportFollowupData.AARFRLsLimitAreaCallingStep.Clear();
                foreach (SATFollowupDataset.CMAarAnalysisRow row in CMTables.CMFollowupDataAdapter.CMAarAnalysis)
                {

                    // Helper input must be set before the call below.
                    dialedString = row.DialedString; callType = row.CallType; location = row.Location; min = row.Min; max = row.Max;

                    if (CheckForCallRestrictions(row.RoutePattern, string.Empty) == false)
                    {

                        SATSuccess tempSuccess = SATSuccess.Failed;

                        // false selects the AAR route lookup and the AAR FRLs report table.
                        tempSuccess = InitialConfigCheckForLowerFRL(row.RoutePattern, step: "Check AAR settings for limited area calling", false);

                        if (tempSuccess == SATSuccess.Failed)
                        {
                            if (failedCounter < FRL_RISK_LIMIT_VAL)
                            {
                                if (String.IsNullOrEmpty(strFailedList))
                                {
                                    strFailedList = dialedString;
                                }
                                else
                                {
                                    strFailedList = strFailedList + ", " + dialedString;
                                }
                            }
                            failedCounter++;
                        }
                        // Written as an early continue, but equivalent to the ARS step's rule: OK,
                        // NoData or an already Failed status leave the status alone, and any other
                        // result replaces it.
                        if ((tempSuccess == SATSuccess.OK) || (success == SATSuccess.Failed) || (tempSuccess == SATSuccess.NoData)) { continue; }
                        success = tempSuccess;
                    }


                }
            }

            // Reset before the current pass.
            failedCounter = 0;
            success = SATSuccess.OK;
            strFailedList = String.Empty;
            if (CMTables.CMTableDataAdapter.CMAarAnalysis == null ||
                    CMTables.CMTableDataAdapter.CMAarAnalysis.Count < 1 ||
                    CMTables.CMTableDataAdapter.CMRoutePattern == null ||
                    CMTables.CMTableDataAdapter.CMRoutePattern.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", "Check AAR settings for limited area calling", "Aar Analysis/Route Pattern is empty.");

                return SATSuccess.NoData;
            }

            // Cleared before CheckForLowerFRL appends current failures.
            CMTables.ReportData.AARFRLsLimitAreaCallingStep.Clear();
            foreach (SATDataset.CMAarAnalysisRow row in CMTables.CMTableDataAdapter.CMAarAnalysis)
            {

                dialedString = row.DialedString; callType = row.CallType; location = row.Location; min = row.Min; max = row.Max;

                if (CheckForCallRestrictions(row.RoutePattern, string.Empty) == false)
                {

                    SATSuccess tempSuccess = SATSuccess.Failed;

                    // Current-data lower-FRL check with AAR route lookup.
                    tempSuccess = CheckForLowerFRL(row.RoutePattern, step: "Check AAR settings for limited area calling", false);

                    if (tempSuccess == SATSuccess.Failed)
                    {
                        if (failedCounter < FRL_RISK_LIMIT_VAL)
                        {
                            if (String.IsNullOrEmpty(strFailedList))
                            {
                                strFailedList = dialedString;
                            }
                            else
                            {
                                strFailedList = strFailedList + ", " + dialedString;
                            }
                        }
                        failedCounter++;
                    }
                    if ((tempSuccess == SATSuccess.OK) || (success == SATSuccess.Failed) || (tempSuccess == SATSuccess.NoData)) { continue; }
                    success = tempSuccess;
                }


            }


            // Summary only when the step status is Failed.
            if (success == SATSuccess.Failed)
            {
                if (failedCounter >= FRL_RISK_LIMIT_VAL) { strFailedList = strFailedList + "...( " + failedCounter.ToString() + " records)"; }
                stepFailedRecords = STR_DIALED_STRING + ": " + strFailedList;
            }

            // Compares initial and current AAR FRL reports when the initial one has rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.AARFRLsLimitAreaCallingStep.Count > 0)
                {
                    CMTables.ReportFollowupData.AARFRLsLimitAreaCallingStepChangesMade.Rows.Clear();
                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.AARFRLsLimitAreaCallingStep, CMTables.ReportData.AARFRLsLimitAreaCallingStep, CMTables.ReportFollowupData.AARFRLsLimitAreaCallingStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Warn, "Unauthorized Outgoing Calls", "Check AAR settings for limited area calling", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.AARFRLsLimitAreaCallingStep.TableName));
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Lower-FRL variant over the current dataset. Without a COR lookup, the threshold stays at
        /// FRL_RISK_LIMIT_VAL and failing routes go to the FRLs report tables.
        /// </summary>
        private static SATSuccess CheckForLowerFRL(string routePattern, string step, bool isARS)
        {
            // Passing false as chkAgainstCOR switches the shared helper to lower-FRL mode.
            return CheckForFRLRestrictions(routePattern, step, isARS, false);
        }
        /// <summary>
        /// Shared FRL check over the current dataset, driven by the static row fields. It expands
        /// the analysis row's route pattern into a list of routes. For each route pattern row it
        /// looks up the trunk group and, when chkAgainstCOR is true, that trunk group's COR.
        /// Returns NoData when the lookup does, Failed if any route pattern row fails, and
        /// otherwise the status the lookup returned.
        /// </summary>
        private static SATSuccess CheckForFRLRestrictions(string routePattern, string step, bool isARS, bool chkAgainstCOR = true)
        {
            SATSuccess success = SATSuccess.OK;
            // COR starts at -1 and keeps that value when chkAgainstCOR is false; it is written
            // into report rows only on the COR branch.
            int COR = -1; int FRL;
            ArrayList routePatternList;
            // success is overwritten by the lookup's out value, which becomes the result when
            // nothing fails.
            routePatternList = RuleExecution.GetRoutePatternList(dialedString, min, max, routePattern, isARS, step, "Unauthorized Outgoing Calls", out success);
            // On NoData the route list is not iterated. The callers ignore NoData when
            // aggregating, so such rows neither pass nor fail the step.
            if (success == SATSuccess.NoData) { return success; }
            // Each entry is a route identifier used to find route pattern rows.
            foreach (string route in routePatternList)
            {
                DataRow[] results = null;
                // The route string goes into the filter without quotes, for example Route = 12.
                results = CMTables.CMTableDataAdapter.CMRoutePattern.Select("Route = " + route);

                if (results == null || results.Length == 0)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", step, "Route Pattern " + route + " is not defined.");
                    // An undefined route is logged and skipped. Routes later in the list are
                    // still examined, and failures already found are kept.
                    continue;
                }
                // A route can have several route pattern rows, each naming its own trunk group and
                // FRL; every one is checked and each failing row is reported.
                foreach (SATDataset.CMRoutePatternRow row in results)
                {

                    int TGNumber = row.TGNumber;
                    FRL = row.FRL;
                    // The trunk group is looked up by its primary key. This lookup runs in both
                    // modes, since a missing trunk group fails the route either way.
                    SATDataset.CMTrunkGroupRow TGrow = CMTables.CMTableDataAdapter.CMTrunkGroup.FindByGroupNumber(TGNumber);
                    // A missing trunk group fails the route. Only COR mode writes a report row,
                    // with "null" for the COR and its FRL; in lower-FRL mode the failure shows
                    // only in the status and summary.
                    if (TGrow == null)
                    {
                        success = SATSuccess.Failed;
                        if (chkAgainstCOR)
                        {
                            if (isARS)
                            {
                                CMTables.ReportData.ARSAnalysisLimitAreaCallingStep.AddARSAnalysisLimitAreaCallingStepRow(dialedString, callType, location, route, FRL.ToString(), "null", "null");
                            }
                            else
                            {
                                CMTables.ReportData.AARAnalysisLimitAreaCallingStep.AddAARAnalysisLimitAreaCallingStepRow(dialedString, callType, route, FRL.ToString(), "null", "null");
                            }
                        }
                        // Skips the COR lookup, which needs the trunk group.
                        continue;
                    }
                    // Default threshold for lower-FRL mode; COR mode replaces it with the COR's
                    // own FRL before use.
                    int Trunk_FRL = FRL_RISK_LIMIT_VAL;
                    if (chkAgainstCOR)
                    {
                        // The COR comes from the trunk group, not from the route pattern row.
                        COR = TGrow.COR;
                        SATDataset.CMCORRow CORRow = CMTables.CMTableDataAdapter.CMCOR.FindByCOR(COR);
                        // An undefined COR is logged and reported with the COR number but "null"
                        // for its FRL, and the route pattern row counts as failed.
                        if (CORRow == null)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", step, "Cor " + COR.ToString() + " is not defined.");
                            success = SATSuccess.Failed;

                            if (isARS) { CMTables.ReportData.ARSAnalysisLimitAreaCallingStep.AddARSAnalysisLimitAreaCallingStepRow(dialedString, callType, location, route, FRL.ToString(), COR.ToString(), "null"); }
                            else { CMTables.ReportData.AARAnalysisLimitAreaCallingStep.AddAARAnalysisLimitAreaCallingStepRow(dialedString, callType, route, FRL.ToString(), COR.ToString(), "null"); }
                            continue;
                        }
                        // The COR's FRL becomes the value the route FRL must exceed.
                        Trunk_FRL = CORRow.FRL;
                    }



                    if (chkAgainstCOR)
                    {
                        // COR mode fails when the route's FRL does not exceed the trunk's COR FRL.
                        // Example: route FRL 3 with COR FRL 5 fails (3 <= 5) and is reported as
                        // FRL 3, the COR number and 5. Route FRL 6 with COR FRL 5 passes, and
                        // equal values fail.
                        if (FRL <= Trunk_FRL)
                        {
                            success = SATSuccess.Failed;
                            if (isARS) { CMTables.ReportData.ARSAnalysisLimitAreaCallingStep.AddARSAnalysisLimitAreaCallingStepRow(dialedString, callType, location, route, FRL.ToString(), COR.ToString(), Trunk_FRL.ToString()); }
                            else { CMTables.ReportData.AARAnalysisLimitAreaCallingStep.AddAARAnalysisLimitAreaCallingStepRow(dialedString, callType, route, FRL.ToString(), COR.ToString(), Trunk_FRL.ToString()); }
                        }
                    }
                    else//limit FRL
                    {
                        // Lower-FRL mode fails at or above the fixed threshold of 5: FRL 5 or 7
                        // fails, FRL 4 passes. The report row holds only dialed string, call type,
                        // route and FRL.
                        if (FRL >= Trunk_FRL)
                        {
                            success = SATSuccess.Failed;
                            if (isARS) { CMTables.ReportData.ARSFRLsLimitAreaCallingStep.AddARSFRLsLimitAreaCallingStepRow(dialedString, callType, route, FRL.ToString()); }
                            else { CMTables.ReportData.AARFRLsLimitAreaCallingStep.AddAARFRLsLimitAreaCallingStepRow(dialedString, callType, route, FRL.ToString()); }
                        }
                    }



                }
            }
            // Any single failing route pattern row leaves Failed here, regardless of later rows
            // that pass.
            return success;
        }

        /// <summary>
        /// Lower-FRL variant over the initial-configuration dataset, mirroring CheckForLowerFRL.
        /// </summary>
        private static SATSuccess InitialConfigCheckForLowerFRL(string routePattern, string step, bool isARS)
        {
            // false disables the COR comparison, as in the current-data variant.
            return InitialConfigCheckForFRLRestrictions(routePattern, step, isARS, false);
        }
        /// <summary>
        /// Mirror of CheckForFRLRestrictions that reads CMFollowupDataAdapter tables, uses the
        /// initial-config route-list lookup and writes to ReportFollowupData, so its rows can be
        /// compared with those of the current pass. Logged messages carry an Initial Config prefix.
        /// </summary>
        private static SATSuccess InitialConfigCheckForFRLRestrictions(string routePattern, string step, bool isARS, bool chkAgainstCOR = true)
        {
            SATSuccess success = SATSuccess.OK;
            int COR = -1; int FRL;
            ArrayList routePatternList;
            // Same static row fields as the current-data helper, so the caller must assign them
            // first.
            routePatternList = RuleExecution.InitialConfigGetRoutePatternList(dialedString, min, max, routePattern, isARS, step, "Unauthorized Outgoing Calls", out success);
            if (success == SATSuccess.NoData) { return success; }
            foreach (string route in routePatternList)
            {
                DataRow[] results = null;
                // Route patterns are read from the initial-configuration dataset.
                results = CMTables.CMFollowupDataAdapter.CMRoutePattern.Select("Route = " + route);

                if (results == null || results.Length == 0)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", step, string.Format("Initial Config: Route Pattern {0} is not defined.", route));
                    // As in the current check, an undefined route is skipped and the remaining
                    // routes are still examined.
                    continue;
                }
                foreach (SATFollowupDataset.CMRoutePatternRow row in results)
                {

                    int TGNumber = row.TGNumber;
                    FRL = row.FRL;
                    // Trunk groups also come from the initial configuration; a missing one fails
                    // the route as in the current check.
                    SATFollowupDataset.CMTrunkGroupRow TGrow = CMTables.CMFollowupDataAdapter.CMTrunkGroup.FindByGroupNumber(TGNumber);
                    if (TGrow == null)
                    {
                        success = SATSuccess.Failed;
                        if (chkAgainstCOR)
                        {
                            if (isARS)
                            {
                                CMTables.ReportFollowupData.ARSAnalysisLimitAreaCallingStep.AddARSAnalysisLimitAreaCallingStepRow(dialedString, callType, location, route, FRL.ToString(), "null", "null");
                            }
                            else
                            {
                                CMTables.ReportFollowupData.AARAnalysisLimitAreaCallingStep.AddAARAnalysisLimitAreaCallingStepRow(dialedString, callType, route, FRL.ToString(), "null", "null");
                            }
                        }
                        continue;
                    }
                    int Trunk_FRL = FRL_RISK_LIMIT_VAL;
                    if (chkAgainstCOR)
                    {
                        COR = TGrow.COR;
                        // COR lookup in the initial-configuration COR table.
                        SATFollowupDataset.CMCORRow CORRow = CMTables.CMFollowupDataAdapter.CMCOR.FindByCOR(COR);
                        if (CORRow == null)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.Error, "Unauthorized Outgoing Calls", step, string.Format("Initial Config: Cor {0} is not defined.", COR));
                            success = SATSuccess.Failed;

                            if (isARS) { CMTables.ReportFollowupData.ARSAnalysisLimitAreaCallingStep.AddARSAnalysisLimitAreaCallingStepRow(dialedString, callType, location, route, FRL.ToString(), COR.ToString(), "null"); }
                            else { CMTables.ReportFollowupData.AARAnalysisLimitAreaCallingStep.AddAARAnalysisLimitAreaCallingStepRow(dialedString, callType, route, FRL.ToString(), COR.ToString(), "null"); }
                            continue;
                        }
                        Trunk_FRL = CORRow.FRL;
                    }



                    if (chkAgainstCOR)
                    {
                        if (FRL <= Trunk_FRL)
                        {
                            success = SATSuccess.Failed;
                            if (isARS) { CMTables.ReportFollowupData.ARSAnalysisLimitAreaCallingStep.AddARSAnalysisLimitAreaCallingStepRow(dialedString, callType, location, route, FRL.ToString(), COR.ToString(), Trunk_FRL.ToString()); }
                            else { CMTables.ReportFollowupData.AARAnalysisLimitAreaCallingStep.AddAARAnalysisLimitAreaCallingStepRow(dialedString, callType, route, FRL.ToString(), COR.ToString(), Trunk_FRL.ToString()); }
                        }
                    }
                    else//limit FRL
                    {
                        if (FRL >= Trunk_FRL)
                        {
                            success = SATSuccess.Failed;
                            if (isARS) { CMTables.ReportFollowupData.ARSFRLsLimitAreaCallingStep.AddARSFRLsLimitAreaCallingStepRow(dialedString, callType, route, FRL.ToString()); }
                            else { CMTables.ReportFollowupData.AARFRLsLimitAreaCallingStep.AddAARFRLsLimitAreaCallingStepRow(dialedString, callType, route, FRL.ToString()); }
                        }
                    }



                }
            }
            // Returns Failed if any route pattern row failed, otherwise the lookup's status.
            return success;
        }

        /// <summary>
        /// Returns true when the analysis row should be skipped: its route pattern is Deny,
        /// compared ignoring case, or its call type is non-empty and not in RestrictCallTypes after
        /// lowercasing. Example: call type NATL lowercases to natl, which is listed, so with a
        /// route pattern other than Deny the result is false and the row is checked.
        /// </summary>
        private static bool CheckForCallRestrictions(string routePattern, string callType)
        {
            // Deny routes are skipped whatever their call type.
            if (routePattern.Equals("Deny", StringComparison.CurrentCultureIgnoreCase))
                return true;

            // An empty call type bypasses this test, which is how the FRLs steps examine every
            // call type. ToLower uses the current culture.
            if (!callType.Equals(String.Empty) && !RestrictCallTypes.Contains(callType.ToLower()))
                return true;

            // Rows reaching here are the ones the step methods go on to examine.
            return false;
        }

    }
}
