/*
 * Runs the six checks of one compliance rule over telephone-switch configuration tables held in
 * the shared static CMTables object, and RunStepForMonitoringCalls picks each check by its step
 * name. When RuleExecution.Instance.ExecuteFollowupAudit is set, each check first builds its
 * findings from the initial-config tables in CMFollowupDataAdapter into ReportFollowupData. It
 * then builds the same findings from the current tables in CMTableDataAdapter into ReportData. Any
 * current finding makes the check return WARN and list up to five extensions in the out string,
 * while an empty source table makes it log and return ERROR. When both sides ran and the initial
 * side found rows, the two report tables go to RuleExecution.CompareSATFollowupReportDataTables
 * together with a matching ChangesMade table.
 */
using System;
using System.Linq;
using System.Data;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SAT.Model
{
    /// <summary>
    /// Class containing rule steps execution methods for 2.3.6.1 Monitoring and Eavesdropping on the Telephone Conversation 
    /// </summary>
    public static class MonitoringCallsRuleExecution
    {
        /// <summary>
        /// Equals the number of step names handled by the switch in RunStepForMonitoringCalls, so a
        /// case added or removed there changes what this count should be.
        /// </summary>
        public const int STEP_COUNT = 6;
        /// <summary>
        /// Prefix of the out failed-records text for the five checks whose findings are station
        /// extensions.
        /// </summary>
        private const string STR_STATION = "Stations";
        /// <summary>
        /// Prefix used only by the intercom check, whose findings come straight from intercom-group
        /// rows rather than from station joins.
        /// </summary>
        private const string STR_EXTENSIONS = "Extensions";

        /// <summary>
        /// Method to execute Monitoring or Eavesdropping on the Telepone Conversation Rule (2.3.6.1)
        /// </summary>
        /// <param name="step"> string: step name</param>
        /// <param name="stepFailedRecords"> string: records that failed</param>
        /// <returns>Instacne of SATSuccess</returns>
        public static SATSuccess RunStepForMonitoringCalls(string step, out string stepFailedRecords)
        {
            // NONE is what comes back when step matches no case, because the switch has no default
            // branch.
            SATSuccess stepStatus = SATSuccess.NONE;
            // Starts as null rather than empty, so an unknown step returns a null failed-records
            // string, while every handled step sets it to at least an empty string.
            string failedRecords = null;

            // A C# string switch compares ordinally and case-sensitively, so the step text must
            // match a case label exactly, including the spaces around the slash in the
            // busy-verification name.
            switch (step)
            {
                // do not change the case names, they should match with the ComplianceTestCatelog
                case "Check Server Observing settings":
                    stepStatus = RunServerObservingStep(out failedRecords);
                    break;
                case "Check for Busy Verification / indicator":
                    stepStatus = RunBusyVerificationStep(out failedRecords);
                    break;
                case "Check for Audix recording":
                    stepStatus = RunAudixRecordingStep(out failedRecords);
                    break;
                case "Check for Bridge call appearance":
                    stepStatus = RunBridgeCallAppearanceStep(out failedRecords);
                    break;
                case "Check for Automatic Exclusion":
                    stepStatus = RunAutomaticExclusionStep(out failedRecords);
                    break;
                case "Check Intercom settings":
                    stepStatus = RunIntercomSettingStep(out failedRecords);
                    break;
            }

            // The out value is assigned once here, after the switch, so every path, including an
            // unmatched step name, leaves the caller's variable set.
            stepFailedRecords = failedRecords;
            return stepStatus;
        }

        /// <summary>
        /// Method to execut 2.3.6.1 - Step 1: Check Server Observing settings
        /// </summary>
        /// <returns>Instance of SATSuccess</returns>
        private static SATSuccess RunServerObservingStep(out string stepFailedRecords)
        {
            // Stays NONE when the current-config join finds nothing, so NONE from this step means
            // no station is service-observed, not that the check was skipped.
            SATSuccess stepStatus = SATSuccess.NONE;
            string failedRecords = string.Empty;

            // Set before any early return so that the ERROR paths hand back an empty string.
            stepFailedRecords = string.Empty;

            // execute followup audit if required 
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // The initial-config side needs both COR and station rows for its join, so either
                // table being null or empty stops the step with ERROR before any report table is
                // touched.
                if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                {
                    // add to log
                    RuleExecution.Instance.DoLog(
                        SATSeverity.MINOR,
                        "Monitoring or Eavesdropping on the Telephone Conversation",
                        "Check Server Observing settings",
                        "Initial Config: cor is empty.");
                    return SATSuccess.ERROR;
                }

                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1)
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.MINOR,
                        "Monitoring or Eavesdropping on the Telephone Conversation",
                        "Check Server Observing settings",
                        "Initial Config: station is empty.");
                    return SATSuccess.ERROR;
                }

                // Cleared before refilling so rows from an earlier run of this step do not mix
                // with this run's initial-config findings.
                CMTables.ReportFollowupData.ServerObservingStep.Clear();

                // Pairs each COR row with every station whose COR text equals that COR value
                // converted to a string, and keeps only CORs whose SeviceObserved flag is y in
                // either case; e.g. COR 3 flagged Y matches stations whose COR is "3".
                var query = from cor in CMTables.CMFollowupDataAdapter.CMCOR.AsEnumerable()
                            join station in CMTables.CMFollowupDataAdapter.CMStation.AsEnumerable()
                            on cor.COR.ToString() equals station.COR
                            where cor.SeviceObserved.ToLower() == "y"
                            select new
                            {
                                cor = cor.COR,
                                station = station.Extension
                            };

                // Count() runs the deferred join once and the foreach runs it again; an empty
                // result leaves the initial report table empty, which later skips the comparison.
                if (query != null && query.Count() > 0)
                {
                        foreach (var item in query)
                        {
                            // The flag column is filled with the literal y, not the source text,
                            // so a Y in one data set and a y in the other produce identical column
                            // values.
                            CMTables.ReportFollowupData.ServerObservingStep.AddServerObservingStepRow(item.station, item.cor.ToString(),"y");
                        }
                }
            }
            // check if the cor adapters are not null
            if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                // add to log
                RuleExecution.Instance.DoLog(
                    SATSeverity.MINOR, 
                    "Monitoring or Eavesdropping on the Telephone Conversation", 
                    "Check Server Observing settings", 
                    "cor is empty.");
                // Returning here also skips the comparison at the end, even on follow-up runs
                // where the initial report table was already refilled above.
                return SATSuccess.ERROR;
            }

            // The station table is checked separately so the log names which of the two current
            // tables was empty.
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(
                    SATSeverity.MINOR,
                    "Monitoring or Eavesdropping on the Telephone Conversation", 
                    "Check Server Observing settings", 
                    "station is empty.");
                return SATSuccess.ERROR;
            }

            // Cleared before refilling, as on the initial side, so ReportData holds only this
            // run's findings when the comparison reads it.
            CMTables.ReportData.ServerObservingStep.Clear();

            // Same join and filter as the initial side, so both report tables receive rows of the
            // same columns built the same way.
            var cmresult = from cor in CMTables.CMTableDataAdapter.CMCOR.AsEnumerable()
                                join station in CMTables.CMTableDataAdapter.CMStation.AsEnumerable()
                                on cor.COR.ToString() equals station.COR
                                where cor.SeviceObserved.ToLower() == "y"
                                select new
                                {
                                    cor = cor.COR,
                                    station = station.Extension
                                };

            if (cmresult != null && cmresult.Count() > 0)
            {
                // Counts every matched pair, not only the listed ones, so it ends equal to the
                // number of report rows added in this loop.
                int failCount = 0;
                foreach (var item in cmresult)
                {
                    // Only the first five stations go into the text; every later match is still
                    // written to the report table below.
                    if (failCount < 5)
                    {
                        if (string.IsNullOrEmpty(failedRecords))
                            failedRecords = item.station;
                        else
                            failedRecords = failedRecords + ", " + item.station;
                    }

                    CMTables.ReportData.ServerObservingStep.AddServerObservingStepRow(item.station, item.cor.ToString(), "y");

                    failCount++;
                }

                // Any service-observed station in the current configuration turns the step into a
                // warning; the full list is in ReportData.
                stepStatus = SATSuccess.WARN;

                // Worked example: seven matches give "2001, 2002, 2003, 2004, 2005...( 7
                // records)"; exactly five matches also get the suffix, as "...( 5 records)".
                if (failCount >= 5)
                    failedRecords = failedRecords + "...( " + failCount.ToString() + " records)";

                // No Distinct is applied in this step, so a station matched by more than one COR
                // row with the same value is named and reported once per match.
                stepFailedRecords = STR_STATION + ": " + failedRecords;
            }
            // if the case is followup audit then compare the recordsets
            if (RuleExecution.Instance.ExecuteFollowupAudit
                && CMTables.ReportFollowupData.ServerObservingStep.Count > 0)
            {
                // Reached only on follow-up runs where the initial side found rows; otherwise this
                // ChangesMade table is neither cleared nor refilled and keeps its earlier
                // contents. Clearing it here lets the comparison write a fresh set of differences.
                CMTables.ReportFollowupData.ServerObservingStepChangesMade.Rows.Clear();

                // Arguments are the initial findings, the current findings, then the table that
                // receives differences; a false result is logged at ERROR severity but leaves the
                // returned WARN or NONE unchanged.
                if (!RuleExecution.CompareSATFollowupReportDataTables(
                    CMTables.ReportFollowupData.ServerObservingStep,
                    CMTables.ReportData.ServerObservingStep,
                    CMTables.ReportFollowupData.ServerObservingStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.ERROR,
                        "Monitoring or Eavesdropping on the Telephone Conversation", "Check Server Observing settings",
                        string.Format("Error while comparing initial & current config table data. " +
                        "TableName: {0}",
                        CMTables.ReportData.ServerObservingStep.TableName));
                }
            }

            // The status reflects only the current configuration; differences from the initial
            // configuration are reported through ReportFollowupData, not through this value.
            return stepStatus;
        }

        /// <summary>
        /// Method to execute 2.3.6.1 - Step 2: Check for Busy Verification / indicator
        /// </summary>
        /// <returns>Instance of SATSuccess</returns>
        private static SATSuccess RunBusyVerificationStep(out string stepFailedRecords)
        {
            // Follows the same two-sided pattern as the server-observing check, but only the
            // station table is tested for emptiness; the station-button table is joined without a
            // count check.
            SATSuccess stepStatus = SATSuccess.NONE;
            string failedRecords = string.Empty;

            stepFailedRecords = string.Empty;

            // execute followup audit if required 
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1)
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.MINOR,
                        "Monitoring or Eavesdropping on the Telephone Conversation",
                        "Check for Busy Verification / indicator",
                        "Initial Config: station is empty.");
                    return SATSuccess.ERROR;
                }

                CMTables.ReportFollowupData.BusyVerificationStep.Clear();

                // Joins stations to their button rows by extension and keeps busy-ind buttons in
                // any letter case, carrying each button's TAC along; a station with two busy-ind
                // buttons produces two rows.
                var query = from st in CMTables.CMFollowupDataAdapter.CMStation.AsEnumerable()
                            join sba in CMTables.CMFollowupDataAdapter.CMStationButtons.AsEnumerable()
                            on st.Extension equals sba.Extension
                            where sba.ButtonAssignment.ToLower() == "busy-ind"
                            select new
                            {
                                extension = st.Extension,
                                buttonAssignment = sba.ButtonAssignment,
                                tac = sba.TAC
                            };

                if (query != null && query.Count() > 0)
                {
                    foreach (var item in query)
                    {
                        // One initial report row is written per joined button row, with extension,
                        // button text and TAC in that order.
                        CMTables.ReportFollowupData.BusyVerificationStep.AddBusyVerificationStepRow(
                            item.extension, item.buttonAssignment, item.tac);
                    }
                }
            }
            // check if the station adapters are not null
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(
                    SATSeverity.MINOR,
                    "Monitoring or Eavesdropping on the Telephone Conversation",
                    "Check for Busy Verification / indicator",
                    "station is empty.");
                // On follow-up runs the initial busy-verification table has already been refilled
                // when this return is taken, and the comparison below is skipped.
                return SATSuccess.ERROR;
            }

            CMTables.ReportData.BusyVerificationStep.Clear();

            // Mirrors the initial-side query on the current tables, so both report tables hold
            // rows of the same three columns.
            var cmresult = from st in CMTables.CMTableDataAdapter.CMStation.AsEnumerable()
                               join sba in CMTables.CMTableDataAdapter.CMStationButtons.AsEnumerable()
                               on st.Extension equals sba.Extension
                               where sba.ButtonAssignment.ToLower() == "busy-ind"
                               select new
                               {
                                   extension = st.Extension,
                                   buttonAssignment = sba.ButtonAssignment,
                                   tac = sba.TAC
                               };

            if (cmresult != null && cmresult.Count() > 0)
            {
                int failCount = 0;
                foreach (var item in cmresult)
                {
                    // As in every check here, only the first five extensions are named, and each
                    // match still gets a report row below.
                    if (failCount < 5)
                    {
                        if (string.IsNullOrEmpty(failedRecords))
                            failedRecords = item.extension;
                        else
                            failedRecords = failedRecords + ", " + item.extension;
                    }

                    CMTables.ReportData.BusyVerificationStep.AddBusyVerificationStepRow(
                        item.extension, item.buttonAssignment, item.tac);

                    failCount++;
                }

                // Any busy-ind button in the current configuration makes this step a warning.
                stepStatus = SATSuccess.WARN;

                if (failCount >= 5)
                    failedRecords = failedRecords + "...( " + failCount.ToString() + " records)";

                // Because there is no Distinct, a station with two busy-ind buttons is named twice
                // in this text.
                stepFailedRecords = STR_STATION + ": " + failedRecords;
            }
            // if the case is followup audit then compare the recordsets
            if (RuleExecution.Instance.ExecuteFollowupAudit
                && CMTables.ReportFollowupData.BusyVerificationStep.Count > 0)
            {
                // Runs only when the initial side found busy-ind buttons; otherwise the
                // ChangesMade table keeps its earlier rows.
                CMTables.ReportFollowupData.BusyVerificationStepChangesMade.Rows.Clear();

                if (!RuleExecution.CompareSATFollowupReportDataTables(
                    CMTables.ReportFollowupData.BusyVerificationStep,
                    CMTables.ReportData.BusyVerificationStep,
                    CMTables.ReportFollowupData.BusyVerificationStepChangesMade))
                {
                    // A failed comparison is only logged, with the current table's name, and does
                    // not change the returned status.
                    RuleExecution.Instance.DoLog(
                        SATSeverity.ERROR,
                        "Monitoring or Eavesdropping on the Telephone Conversation", 
                        "Check for Busy Verification / indicator",
                        string.Format("Error while comparing initial & current config table data. " +
                        "TableName: {0}",
                        CMTables.ReportData.BusyVerificationStep.TableName));
                }
            }

            return stepStatus;
        }

        /// <summary>
        /// Method to execute 2.3.6.1 - Step 3: Check for Audix recording
        /// </summary>
        /// <returns>Instance of SATSuccess</returns>
        private static SATSuccess RunAudixRecordingStep(out string stepFailedRecords)
        {
            // Same structure as the busy-verification check, but it looks for audix-rec buttons
            // and records only extension and button text, with no TAC column.
            SATSuccess stepStatus = SATSuccess.NONE;
            string failedRecords = string.Empty;

            stepFailedRecords = string.Empty;

            // execute followup audit if required 
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1)
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.MINOR,
                        "Monitoring or Eavesdropping on the Telephone Conversation",
                        "Check for Audix recording",
                        "Initial Config: station is empty.");
                    return SATSuccess.ERROR;
                }

                CMTables.ReportFollowupData.AudixRecordingStep.Clear();

                // A station with more than one audix-rec button row yields one row per button,
                // since no Distinct is applied.
                var query = from st in CMTables.CMFollowupDataAdapter.CMStation.AsEnumerable()
                            join sba in CMTables.CMFollowupDataAdapter.CMStationButtons.AsEnumerable()
                            on st.Extension equals sba.Extension
                            where sba.ButtonAssignment.ToLower() == "audix-rec"
                            select new
                            {
                                extension = st.Extension,
                                buttonAssignment = sba.ButtonAssignment
                            };

                if (query != null && query.Count() > 0)
                {
                    foreach (var item in query)
                    {
                        CMTables.ReportFollowupData.AudixRecordingStep.AddAudixRecordingStepRow(item.extension, item.buttonAssignment);
                    }
                }
            }

            // check if the station adapters are not null
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(
                    SATSeverity.MINOR,
                    "Monitoring or Eavesdropping on the Telephone Conversation",
                    "Check for Audix recording",
                    "station is empty.");
                // On follow-up runs this return leaves the initial report already refilled but
                // skips the comparison.
                return SATSuccess.ERROR;
            }

            CMTables.ReportData.AudixRecordingStep.Clear();

            // Uses the current station and button tables with the same audix-rec filter as the
            // initial side.
            var cmresult = from st in CMTables.CMTableDataAdapter.CMStation.AsEnumerable()
                           join sba in CMTables.CMTableDataAdapter.CMStationButtons.AsEnumerable()
                           on st.Extension equals sba.Extension
                           where sba.ButtonAssignment.ToLower() == "audix-rec"
                           select new
                           {
                               extension = st.Extension,
                               buttonAssignment = sba.ButtonAssignment
                           };

            if (cmresult != null && cmresult.Count() > 0)
            {
                int failCount = 0;
                foreach (var item in cmresult)
                {
                    if (failCount < 5)
                    {
                        if (string.IsNullOrEmpty(failedRecords))
                            failedRecords = item.extension;
                        else
                            failedRecords = failedRecords + ", " + item.extension;
                    }

                    CMTables.ReportData.AudixRecordingStep.AddAudixRecordingStepRow(item.extension, item.buttonAssignment);

                    failCount++;
                }

                stepStatus = SATSuccess.WARN;

                // E.g. six audix-rec matches give the first five extensions followed by "...( 6
                // records)", while four give just the four names.
                if (failCount >= 5)
                    failedRecords = failedRecords + "...( " + failCount.ToString() + " records)";

                stepFailedRecords = STR_STATION + ": " + failedRecords;
            }

            if (RuleExecution.Instance.ExecuteFollowupAudit
                && CMTables.ReportFollowupData.AudixRecordingStep.Count > 0)
            {
                // DataTable.Clear is used here instead of Rows.Clear as in the first two checks;
                // both remove every row before the comparison writes its differences.
                CMTables.ReportFollowupData.AudixRecordingStepChangesMade.Clear();

                if (!RuleExecution.CompareSATFollowupReportDataTables(
                    CMTables.ReportFollowupData.AudixRecordingStep,
                    CMTables.ReportData.AudixRecordingStep,
                    CMTables.ReportFollowupData.AudixRecordingStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.ERROR,
                        "Monitoring or Eavesdropping on the Telephone Conversation", 
                        "Check for Audix recording",
                        string.Format("Error while comparing initial & current config table data. " +
                        "TableName: {0}",
                        CMTables.ReportData.AudixRecordingStep.TableName));
                }
            }

            // WARN when any current audix-rec button exists, NONE when none does, ERROR only for
            // an empty station table.
            return stepStatus;
        }

        /// <summary>
        /// Method to execute 2.3.6.1 - Step 4: Check for Bridge call appearance
        /// </summary>
        /// <returns>Instance of SATSuccess</returns>
        private static SATSuccess RunBridgeCallAppearanceStep(out string stepFailedRecords)
        {
            // Same two-sided pattern, looking for brdg-appr buttons and also keeping the button's
            // ButtonAssignmentExtn value.
            SATSuccess stepStatus = SATSuccess.NONE;
            string failedRecords = string.Empty;

            stepFailedRecords = string.Empty;

            // execute followup audit if required 
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1)
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.MINOR,
                        "Monitoring or Eavesdropping on the Telephone Conversation",
                        "Check for Bridge call appearance",
                        "Initial Config: station is empty.");
                    return SATSuccess.ERROR;
                }

                CMTables.ReportFollowupData.BridgeCallAppearanceStep.Clear();

                // Distinct compares the anonymous objects by all three values, so exact duplicate
                // button rows collapse, but a station bridged to two different extensions still
                // yields two rows; e.g. 3001 bridging 3100 and 3200 gives two rows.
                var query = (from st in CMTables.CMFollowupDataAdapter.CMStation.AsEnumerable()
                            join sba in CMTables.CMFollowupDataAdapter.CMStationButtons.AsEnumerable()
                            on st.Extension equals sba.Extension
                            where sba.ButtonAssignment.ToLower() == "brdg-appr"
                            select new
                            {
                                extension = st.Extension,
                                buttonAssignment = sba.ButtonAssignment,
                                buttonAssignmentExtn = sba.ButtonAssignmentExtn
                            }).Distinct();

                if (query != null && query.Count() > 0)
                {
                    foreach (var item in query)
                    {
                        CMTables.ReportFollowupData.BridgeCallAppearanceStep.AddBridgeCallAppearanceStepRow(item.extension, item.buttonAssignment, item.buttonAssignmentExtn);
                    }
                }
            }
            // check if the station adapters are not null
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(
                    SATSeverity.MINOR,
                    "Monitoring or Eavesdropping on the Telephone Conversation",
                    "Check for Bridge call appearance",
                    "station is empty.");
                // Like the other checks, an empty current station table ends the step here without
                // reaching the comparison.
                return SATSuccess.ERROR;
            }

            CMTables.ReportData.BridgeCallAppearanceStep.Clear();

            // Same projection and Distinct as the initial side, so both report tables hold
            // distinct extension, button and bridged-extension triples.
            var cmresult = (from st in CMTables.CMTableDataAdapter.CMStation.AsEnumerable()
                           join sba in CMTables.CMTableDataAdapter.CMStationButtons.AsEnumerable()
                           on st.Extension equals sba.Extension
                           where sba.ButtonAssignment.ToLower() == "brdg-appr"
                           select new
                           {
                               extension = st.Extension,
                               buttonAssignment = sba.ButtonAssignment,
                               buttonAssignmentExtn = sba.ButtonAssignmentExtn
                           }).Distinct();

            if (cmresult != null && cmresult.Count() > 0)
            {
                int failCount = 0;
                foreach (var item in cmresult)
                {
                    if (failCount < 5)
                    {
                        if (string.IsNullOrEmpty(failedRecords))
                            failedRecords = item.extension;
                        else
                            failedRecords = failedRecords + ", " + item.extension;
                    }

                    // Each distinct triple becomes one report row, so the row count can exceed the
                    // number of distinct stations.
                    CMTables.ReportData.BridgeCallAppearanceStep.AddBridgeCallAppearanceStepRow(item.extension, item.buttonAssignment, item.buttonAssignmentExtn);

                    failCount++;
                }

                stepStatus = SATSuccess.WARN;

                if (failCount >= 5)
                    failedRecords = failedRecords + "...( " + failCount.ToString() + " records)";

                // In the 3001 example above, the text would read "Stations: 3001, 3001" because
                // each triple adds its extension.
                stepFailedRecords = STR_STATION + ": " + failedRecords;
            }

            if (RuleExecution.Instance.ExecuteFollowupAudit
                && CMTables.ReportFollowupData.BridgeCallAppearanceStep.Count > 0)
            {
                CMTables.ReportFollowupData.BridgeCallAppearanceStepChangesMade.Clear();

                if (!RuleExecution.CompareSATFollowupReportDataTables(
                    CMTables.ReportFollowupData.BridgeCallAppearanceStep,
                    CMTables.ReportData.BridgeCallAppearanceStep,
                    CMTables.ReportFollowupData.BridgeCallAppearanceStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.ERROR,
                        "Monitoring or Eavesdropping on the Telephone Conversation", 
                        "Check for Bridge call appearance",
                        string.Format("Error while comparing initial & current config table data. " +
                        "TableName: {0}",
                        CMTables.ReportData.BridgeCallAppearanceStep.TableName));
                }
            }

            return stepStatus;
        }

        /// <summary>
        /// Method to execute 2.3.6.1 - Step 5: Check for Automatic Exclusion
        /// </summary>
        /// <returns>Instance of SATSuccess</returns>
        private static SATSuccess RunAutomaticExclusionStep(out string stepFailedRecords)
        {
            // Flags stations that carry a bridged appearance but lack an exclusion button, using
            // the same two-sided pattern as the other checks.
            SATSuccess stepStatus = SATSuccess.NONE;
            string failedRecords = string.Empty;

            stepFailedRecords = string.Empty;

            // execute followup audit if required 
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1)
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.MINOR,
                        "Monitoring or Eavesdropping on the Telephone Conversation",
                        "Check for Automatic Exclusion",
                        "Initial Config: station is empty.");
                    return SATSuccess.ERROR;
                }

                CMTables.ReportFollowupData.AutomaticExclusionStep.Clear();

                // Keeps stations having a brdg-appr button and no exclusion button on the same
                // extension; for every joined row the Any call scans the whole button table again.
                // Example: 4001 with two brdg-appr buttons and no exclusion gives one row after
                // Distinct, while 4002 with brdg-appr and exclusion gives none.
                var query = (from st in CMTables.CMFollowupDataAdapter.CMStation.AsEnumerable()
                            join sba in CMTables.CMFollowupDataAdapter.CMStationButtons.AsEnumerable()
                            on st.Extension equals sba.Extension
                            where sba.ButtonAssignment.ToLower() == "brdg-appr" &&
                            !CMTables.CMFollowupDataAdapter.CMStationButtons.AsEnumerable().Any(ex => ex.Extension == st.Extension && ex.ButtonAssignment.ToLower() == "exclusion")
                            select new
                            {
                                // Only the extension is projected, so Distinct reduces each
                                // qualifying station to a single row, unlike the bridge check.
                                extension = st.Extension
                            }).Distinct();

                if (query != null && query.Count() > 0)
                {
                    foreach (var item in query)
                    {
                        CMTables.ReportFollowupData.AutomaticExclusionStep.AddAutomaticExclusionStepRow(item.extension);
                    }
                }
            }
            // check if the station adapters are not null
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(
                    SATSeverity.MINOR,
                    "Monitoring or Eavesdropping on the Telephone Conversation",
                    "Check for Automatic Exclusion",
                    "station is empty.");
                return SATSuccess.ERROR;
            }

            CMTables.ReportData.AutomaticExclusionStep.Clear();

            // The Any test must read the current button table, matching the join source, or the
            // check would mix current bridges with initial exclusions.
            var cmresult =   (from st in CMTables.CMTableDataAdapter.CMStation.AsEnumerable()
                                join sba in CMTables.CMTableDataAdapter.CMStationButtons.AsEnumerable()
                                on st.Extension equals sba.Extension
                                where sba.ButtonAssignment.ToLower() == "brdg-appr" && 
                                !CMTables.CMTableDataAdapter.CMStationButtons.AsEnumerable().Any(ex => ex.Extension == st.Extension && ex.ButtonAssignment.ToLower() == "exclusion")
                                select new
                                {
                                    extension = st.Extension
                                }).Distinct();

            if (cmresult != null && cmresult.Count() > 0)
            {
                int failCount = 0;
                foreach (var item in cmresult)
                {
                    if (failCount < 5)
                    {
                        if (string.IsNullOrEmpty(failedRecords))
                            failedRecords = item.extension;
                        else
                            failedRecords = failedRecords + ", " + item.extension;
                    }

                    // One report row per qualifying station, holding only its extension.
                    CMTables.ReportData.AutomaticExclusionStep.AddAutomaticExclusionStepRow(item.extension);

                    failCount++;
                }

                stepStatus = SATSuccess.WARN;

                if (failCount >= 5)
                    failedRecords = failedRecords + "...( " + failCount.ToString() + " records)";

                // Since each station appears once here, the listed names and the record count in
                // the suffix never repeat an extension.
                stepFailedRecords = STR_STATION + ": " + failedRecords;
            }
            // if the case is followup audit then compare the recordsets
            if (RuleExecution.Instance.ExecuteFollowupAudit
                && CMTables.ReportFollowupData.AutomaticExclusionStep.Count > 0)
            {
                // Cleared only when the initial side found stations; otherwise previous
                // differences stay in this table.
                CMTables.ReportFollowupData.AutomaticExclusionStepChangesMade.Clear();

                if (!RuleExecution.CompareSATFollowupReportDataTables(
                    CMTables.ReportFollowupData.AutomaticExclusionStep,
                    CMTables.ReportData.AutomaticExclusionStep,
                    CMTables.ReportFollowupData.AutomaticExclusionStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.ERROR,
                        "Monitoring or Eavesdropping on the Telephone Conversation",
                        "Check for Automatic Exclusion",
                        string.Format("Error while comparing initial & current config table data. " +
                        "TableName: {0}",
                        CMTables.ReportData.AutomaticExclusionStep.TableName));
                }
            }

            return stepStatus;
        }

        /// <summary>
        /// Method to execute 2.3.6.1 - Step 6: Check Intercom settings
        /// </summary>
        /// <returns>Instance of SATSuccess</returns>
        private static SATSuccess RunIntercomSettingStep(out string stepFailedRecords)
        {
            // Treats every intercom-group membership as a finding: there is no join or filter,
            // only a copy of group number and extension.
            SATSuccess stepStatus = SATSuccess.NONE;
            string failedRecords = string.Empty;

            stepFailedRecords = string.Empty;

            // Declared at method scope because the current-config loop counts rows directly,
            // without a result query to check first.
            int failCount = 0;

            // execute followup audit if required 
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Only the intercom-group table is needed on the initial side, so a null or empty
                // table is the sole ERROR condition there.
                if (CMTables.CMFollowupDataAdapter.CMIntercomGroup == null || CMTables.CMFollowupDataAdapter.CMIntercomGroup.Count < 1)
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.MINOR,
                        "Monitoring or Eavesdropping on the Telephone Conversation",
                        "Check Intercom settings",
                        "Initial Config: Intercom-group is empty.");
                    return SATSuccess.ERROR;
                }

                CMTables.ReportFollowupData.IntercomSettingStep.Clear();

                // Rows are typed from SATFollowupDataset here and from SATDataset on the current
                // side, so the two loops use different row classes.
                foreach (Galdevia.ProVision.SAT.Data.SATFollowupDataset.CMIntercomGroupRow row in CMTables.CMFollowupDataAdapter.CMIntercomGroup)
                {
                    CMTables.ReportFollowupData.IntercomSettingStep.AddIntercomSettingStepRow(row.GroupNumber, row.Extension);
                }
            }

            // check if the intercom adapters are not null
            if (CMTables.CMTableDataAdapter.CMIntercomGroup == null || CMTables.CMTableDataAdapter.CMIntercomGroup.Count < 1)
            {
                RuleExecution.Instance.DoLog(
                    SATSeverity.MINOR,
                    "Monitoring or Eavesdropping on the Telephone Conversation",
                    "Check Intercom settings",
                    "Intercom-group is empty.");
                // Returns before the current report table is cleared, so on this path ReportData
                // keeps whatever an earlier run left in it.
                return SATSuccess.ERROR;
            }

            CMTables.ReportData.IntercomSettingStep.Clear();

            // Each intercom row is both listed and reported; e.g. three rows give "Extensions:
            // 5001, 5002, 5003" with no suffix.
            foreach (Galdevia.ProVision.SAT.Data.SATDataset.CMIntercomGroupRow row in CMTables.CMTableDataAdapter.CMIntercomGroup)
            {
                if (failCount < 5)
                {
                    if (string.IsNullOrEmpty(failedRecords))
                        failedRecords = row.Extension;
                    else
                        failedRecords = failedRecords + ", " + row.Extension;
                }

                failCount++;

                CMTables.ReportData.IntercomSettingStep.AddIntercomSettingStepRow(row.GroupNumber, row.Extension);

                // Set inside the loop, so it becomes WARN on the first row; since an empty table
                // returned ERROR above, any run that reaches this loop ends as WARN.
                stepStatus = SATSuccess.WARN;
            }

            // The text is built only after at least one row was seen, and it uses the Extensions
            // label rather than Stations.
            if (stepStatus == SATSuccess.WARN)
            {
                if (failCount >= 5)
                    failedRecords = failedRecords + "...( " + failCount.ToString() + " records)";

                stepFailedRecords = STR_EXTENSIONS + ": " + failedRecords;
            }

            // if the case is followup audit then compare the recordsets
            if (RuleExecution.Instance.ExecuteFollowupAudit
                && CMTables.ReportFollowupData.IntercomSettingStep.Count > 0)
            {
                // Runs only when the initial side copied at least one intercom row; the comparison
                // then sees both full membership lists.
                CMTables.ReportFollowupData.IntercomSettingStepChangesMade.Clear();

                if (!RuleExecution.CompareSATFollowupReportDataTables(
                    CMTables.ReportFollowupData.IntercomSettingStep,
                    CMTables.ReportData.IntercomSettingStep,
                    CMTables.ReportFollowupData.IntercomSettingStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(
                        SATSeverity.ERROR,
                        "Monitoring or Eavesdropping on the Telephone Conversation",
                        "Check Intercom settings",
                        string.Format("Error while comparing initial & current config table data. " +
                        "TableName: {0}",
                        CMTables.ReportData.IntercomSettingStep.TableName));
                }
            }

            // This step returns WARN or ERROR; given the empty-table check before the loop, it
            // never returns NONE.
            return stepStatus;
        }
    }
}
