/*
 * Runs the nine remote-access audit steps against parsed switch configuration tables and fills
 * report tables with the records that fail each check. RunStepForRemoteAccess maps a step title to
 * one private Run...Step method. When RuleExecution.Instance.ExecuteFollowupAudit is set, each
 * step first runs its check on the initial configuration (CMTables.CMFollowupDataAdapter into
 * CMTables.ReportFollowupData), then runs it on the current configuration
 * (CMTables.CMTableDataAdapter into CMTables.ReportData). Each step starts by asking whether
 * remote access is disabled and stops with that answer if it is. Finally, a non-empty follow-up
 * table is compared with the current one through RuleExecution.CompareSATFollowupReportDataTables,
 * which fills a matching ...ChangesMade table.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Galdevia.ProVision.SAT.Data;

namespace Galdevia.ProVision.SAT.Model
{
    /// <summary>
    /// Keeps no state of its own: every method reads and writes the static CMTables datasets. Each
    /// step clears its report tables before refilling them, so those tables only hold the outcome
    /// of the latest run of that step. Helpers come in pairs: an ...InitialConfig version that
    /// reads CMFollowupDataAdapter and writes ReportFollowupData, and a ...CurrentConfig version
    /// that reads CMTableDataAdapter and writes ReportData.
    /// </summary>
    public static class RemoteAccessRuleExecution
    {
        /// <summary>
        /// Equals the number of step titles that RunStepForRemoteAccess dispatches; its switch has
        /// nine case labels.
        /// </summary>
        public const int STEP_COUNT = 9;
        /// <summary>
        /// Prefix of failed-record strings in the barrier-code based steps. The codes follow it,
        /// joined by ", ", so two failing codes 1111 and 2222 give "Barrier Codes: 1111, 2222".
        /// </summary>
        private const string STR_BARRIER_CODE = "Barrier Codes";
        /// <summary>
        /// Prefix used by the current-configuration authorization-code COR check when it builds its
        /// failed-record string.
        /// </summary>
        private const string STR_AUTH_CODE = "Authorization Codes";
        private const string STR_VDN = "VDNs";
        /// <summary>
        /// Prefix for the single remote-access extension that the VDN routing step reports when no
        /// usable VDN route is found.
        /// </summary>
        private const string STR_REMOTE_EXTN = "Remote Extension";
        #region Public Methods

        /// <summary>
        /// Dispatches on the exact step title, which must match a case label character for
        /// character, including case. The result and failed-record string come from the chosen
        /// Run...Step method. A title that matches none of the nine labels runs nothing and returns
        /// SATSuccess.Success with stepFailedRecords set to null. Most steps leave the record
        /// string empty even when they fail; only the COS, COR, ageing, user-access and VDN steps
        /// fill it.
        /// </summary>
        public static SATSuccess RunStepForRemoteAccess(string step, out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.Success;
            // A local is needed because each Run...Step method assigns its own out parameter. The
            // null start value is what the caller gets for an unknown title.
            string _stepFailedRecords = null;
            switch (step)
            {
                case "Check if remote-access is enabled or disabled":
                    result = RunDisableRemoteAccessStep(out _stepFailedRecords);
                    break;

                case "Check if Barrier Codes are set to maximum length":
                    result = RunBarrierCodeMaxLengthStep(out _stepFailedRecords);
                    break;

                case "Check remote access COR settings":
                    result = RunSetCORStep(out _stepFailedRecords);
                    break;

                case "Check Barrier Code COS settings":
                    result = RunSetCOSStep(out _stepFailedRecords);
                    break;

                case "Check Barrier Code Ageing":
                    result = RunBarrierCodeAgeingStep(out _stepFailedRecords);
                    break;

                case "Check restrictions on user access":
                    result = RunRestrictedUserAccessStep(out _stepFailedRecords);
                    break;

                case "Check if Remote Access Dial Tone is suppressed":
                    result = RunRemoteDialAccessToneStep(out _stepFailedRecords);
                    break;

                case "Check if Remote Access Authorization Codes are configured":
                    result = RunAuthorizationCodesStep(out _stepFailedRecords);
                    break;

                case "Check if a VDN is configured to route calls":
                    result = RunUseVDNsStep(out _stepFailedRecords);
                    break;

                // Unknown titles fall through with the default result and null records, so a
                // renamed step title quietly reports success.
                default:
                    break;
            }
            // Copies the callee's record string out only after the switch, so every path assigns
            // the out parameter exactly once.
            stepFailedRecords = _stepFailedRecords;
            return result;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the current-configuration answer of CheckRemoteAccessDisabledForCurrentConfig
        /// unchanged. That is Success when every status row reads "disabled", Failed when any row
        /// does not, and NotAvailable when the status table is missing or empty. On Failed, one
        /// report row records the first status row's RAStauts value. stepFailedRecords is always
        /// left empty in this step.
        /// </summary>
        private static SATSuccess RunDisableRemoteAccessStep(out string stepFailedRecords)
        {
            stepFailedRecords = string.Empty;
            // For Follow-up config.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Clears the initial-configuration report table first, so a rerun never keeps rows
                // from an earlier audit.
                CMTables.ReportFollowupData.RemoteAccessDisabledStep.Clear();
                var followupData = CheckRemoteAccessDisabledForInitialConfig("Check if remote-access is enabled or disabled");
                if (followupData == SATSuccess.Failed)
                {
                    // Only the first status row is recorded, even though the check above fails as
                    // soon as any row is not "disabled". First() is safe here because the Failed
                    // result implies the table has at least one row.
                    var first = CMTables.CMFollowupDataAdapter.CMStatusRemoteAccess.First();

                    CMTables.ReportFollowupData.RemoteAccessDisabledStep.AddRemoteAccessDisabledStepRow(
                        first.RAStauts);
                }
            }
            // For Current config.
            CMTables.ReportData.RemoteAccessDisabledStep.Clear();
            // Unlike the other steps, the initial-configuration result here never causes an early
            // return, so the current configuration is always checked.
            var currentData = CheckRemoteAccessDisabledForCurrentConfig("Check if remote-access is enabled or disabled");
            if (currentData == SATSuccess.Failed)
            {
                var first = CMTables.CMTableDataAdapter.CMStatusRemoteAccess.First();

                CMTables.ReportData.RemoteAccessDisabledStep.AddRemoteAccessDisabledStepRow(
                    first.RAStauts);
            }

            // The comparison runs only when the initial configuration produced report rows. If the
            // initial configuration already had remote access disabled, the ChangesMade table is
            // neither cleared nor refilled.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.RemoteAccessDisabledStep.Count > 0)
                {
                    CMTables.ReportFollowupData.RemoteAccessDisabledStepChangesMade.Clear();

                    // A false return from the comparer is only logged at Failed severity. It does
                    // not change the step result returned below.
                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.RemoteAccessDisabledStep, CMTables.ReportData.RemoteAccessDisabledStep, CMTables.ReportFollowupData.RemoteAccessDisabledStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check if remote-access is enabled or disabled",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.RemoteAccessDisabledStep.TableName));
                    }
                }
            }
            // The step result reflects the current configuration only; the initial-configuration
            // outcome is kept solely in the report tables.
            return currentData;
        }

        /// <summary>
        /// Fails when any remote-access row has a barrier code length below 5. Each such row adds
        /// one report row carrying the parsed length. A non-numeric length parses to 0 and
        /// therefore also fails, for example "" gives 0 and "4" gives 4, while "5" and "7" pass.
        /// stepFailedRecords is always left empty in this step.
        /// </summary>
        private static SATSuccess RunBarrierCodeMaxLengthStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.Success;
            stepFailedRecords = string.Empty;
            // Follow-up Config
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Clears the initial-configuration table before the enabled/disabled check, so it
                // ends up empty whenever remote access turns out to be disabled.
                CMTables.ReportFollowupData.BarrierCodeMaxLengthStep.Clear();
                // Check if remote-access is disabled
                success = CheckRemoteAccessDisabledForInitialConfig("Check if Barrier Codes are set to maximum length");
                // Remote-Access table is empty or Remote-Access is disabled.
                if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
                {
                    // Returning here ends the whole step. When the initial configuration shows
                    // remote access disabled or its status table empty, the current configuration
                    // is not checked and its report table is not cleared.
                    return success;
                }
                // Remote-Access is enabled.
                else
                {
                    // Set default success.
                    success = SATSuccess.Success;
                    // Logger handled in Validate().
                    if (CMTables.CMFollowupDataAdapter.CMRemoteAccess == null
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.Count < 1
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                    {
                        // This guard repeats the emptiness test used by every step: a missing
                        // table, no rows, or an empty extension on the first row. Any of these
                        // makes the step NotAvailable instead of checking lengths.
                        RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                            "Check if Barrier Codes are set to maximum length", "Initial Config: Remote-Access is empty.");
                        success = SATSuccess.NotAvailable;
                        return success;
                    }

                    // Every remote-access row is checked, not just the first, and success stays
                    // Failed once any row fails.
                    foreach (SATFollowupDataset.CMRemoteAccessRow remoteAccessRow in CMTables.CMFollowupDataAdapter.CMRemoteAccess)
                    {
                        int barrierCodeLength = 0;
                        // TryParse leaves 0 on failure, and the return value is ignored, so a bad
                        // value falls into the < 5 branch below.
                        int.TryParse(remoteAccessRow.BarrierCodeLength, out barrierCodeLength);

                        // Five is the threshold this check uses; lengths 5 and above pass.
                        if (barrierCodeLength < 5)
                        {
                            success = SATSuccess.Failed;

                            CMTables.ReportFollowupData.BarrierCodeMaxLengthStep.AddBarrierCodeMaxLengthStepRow(barrierCodeLength);
                        }
                    }
                }
            }
            // Current Config
            success = SATSuccess.Success;
            // Clearing happens before the disabled check, so a disabled current configuration
            // leaves this report table empty.
            CMTables.ReportData.BarrierCodeMaxLengthStep.Clear();
            // Check if remote-access is disabled
            success = CheckRemoteAccessDisabledForCurrentConfig("Check if Barrier Codes are set to maximum length");
            // Remote-Access table is empty or Remote-Access is disabled.
            if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
            {
                // A disabled current configuration returns Success, and an empty status table
                // returns NotAvailable. Both skip the follow-up comparison at the end of the
                // method.
                return success;
            }
            // Remote-Access is enabled.
            else
            {
                // Set default success.
                success = SATSuccess.Success;
                // Logger has been taken care in Validate().
                if (CMTables.CMTableDataAdapter.CMRemoteAccess == null
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.Count < 1
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                        "Check if Barrier Codes are set to maximum length", "Remote-Access is empty.");
                    success = SATSuccess.NotAvailable;
                    return success;
                }

                // Same length test as the initial-configuration loop, applied to the current
                // configuration's rows.
                foreach (SATDataset.CMRemoteAccessRow remoteAccessRow in CMTables.CMTableDataAdapter.CMRemoteAccess)
                {
                    int barrierCodeLength = 0;
                    int.TryParse(remoteAccessRow.BarrierCodeLength, out barrierCodeLength);

                    if (barrierCodeLength < 5)
                    {
                        success = SATSuccess.Failed;

                        CMTables.ReportData.BarrierCodeMaxLengthStep.AddBarrierCodeMaxLengthStepRow(barrierCodeLength);
                    }
                }
            }
            // Comparison runs only when the initial configuration produced failing rows. A step
            // that newly fails in the current configuration only therefore produces no ChangesMade
            // rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.BarrierCodeMaxLengthStep.Count > 0)
                {
                    CMTables.ReportFollowupData.BarrierCodeMaxLengthStepChangesMade.Clear();

                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.BarrierCodeMaxLengthStep, CMTables.ReportData.BarrierCodeMaxLengthStep, CMTables.ReportFollowupData.BarrierCodeMaxLengthStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check if Barrier Codes are set to maximum length",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.BarrierCodeMaxLengthStep.TableName));
                    }
                }
            }
            // Holds the current-configuration outcome: Success, Failed, or NotAvailable from the
            // guard above.
            return success;
        }

        /// <summary>
        /// Flags barrier codes whose class of service grants console permission. The permission
        /// comes from the COS-group table when RuleExecution.VerifyCOSTablesNotEmpty... reports
        /// that path is available, otherwise from the COS table. A lookup that finds no COS-group
        /// row adds a report row with permission "null" and turns the result into
        /// SATSuccess.Status. Any code whose permission RuleExecution.IsOn accepts turns the result
        /// into Failed, which outranks Status. Example: codes 1111 and 2222 with permission on give
        /// "Barrier Codes: 1111, 2222".
        /// </summary>
        private static SATSuccess RunSetCOSStep(out string stepFailedRecords)
        {
            bool isConsPermissionAvailable;
            SATSuccess success = SATSuccess.Success;
            var autoStepFailedRecList = string.Empty;
            stepFailedRecords = string.Empty;
            // Starts true and drops to false on the first barrier code with console permission on.
            // It is set only in the current-configuration loop, so initial-configuration hits
            // never affect the returned result.
            bool consoleCoSAllow = true;

            // Follow-up config.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Set IL table.
                CMTables.ReportFollowupData.SetCosStep.Clear();

                // As in the other steps, an initial configuration with remote access disabled or
                // missing status data ends the step here, before the current configuration is
                // examined.
                success = CheckRemoteAccessDisabledForInitialConfig("Check Barrier Code COS settings");
                // Remote-Access table is empty or Remote-Access is disabled.
                if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
                {
                    return success;
                }

                // Also reports through isConsPermissionAvailable which lookup path the loop below
                // must use. The same variable is reassigned for the current configuration later.
                success = RuleExecution.VerifyCOSTablesNotEmptyForInitialConfig(out isConsPermissionAvailable);
                if (success == SATSuccess.NotAvailable)
                {
                    // Only the NotAvailable result is acted on here; any other result is discarded
                    // by the reset that follows.
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                        "Check Barrier Code COS settings", "Initial Config: Cos/Cos-group/Tenant/System-parameter Customer-options is empty.");
                    // Return success if any one of tables is empty.
                    return success;
                }
                // Set default success.
                success = SATSuccess.Success;
                if (CMTables.CMFollowupDataAdapter.CMRemoteAccess == null
                    || CMTables.CMFollowupDataAdapter.CMRemoteAccess.Count < 1
                    || CMTables.CMFollowupDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                        "Check Barrier Code COS settings", "Initial Config: Remote-Access is empty.");
                    success = SATSuccess.NotAvailable;
                    return success;
                }
                // Iterates the per-barrier-code remote-access rows (CMRemoteAccessTable), not the
                // single-row CMRemoteAccess table that the guard above inspected.
                foreach (SATFollowupDataset.CMRemoteAccessTableRow remoteAccessTableRow in CMTables.CMFollowupDataAdapter.CMRemoteAccessTable)
                {
                    // Get COS.
                    string cos = remoteAccessTableRow.COS;
                    string consolePermission = string.Empty;
                    string cosGroup = string.Empty;

                    // Get Console Permission for specified COS
                    if (isConsPermissionAvailable)
                    {
                        // Get Cos Group.
                        if (RuleExecution.GetTenantCosGroupForInitialConfig(remoteAccessTableRow.TN, out cosGroup) == SATSuccess.NotAvailable)
                        {
                            // Lookup failures are still reported, with the literal text "null" as
                            // the permission, so the report shows which barrier code could not be
                            // resolved.
                            CMTables.ReportFollowupData.SetCosStep.AddSetCosStepRow(
                                remoteAccessTableRow.Barrier_Code, remoteAccessTableRow.COS, "null");

                            // Status marks an unresolved lookup; continue skips the permission
                            // test for this row only.
                            success = SATSuccess.Status;
                            continue;
                        }
                        //Console Permission.
                        if (GetConsolePermissionForInitialConfig(cos, cosGroup, out consolePermission) == SATSuccess.NotAvailable)
                        {
                            CMTables.ReportFollowupData.SetCosStep.AddSetCosStepRow(
                                remoteAccessTableRow.Barrier_Code, remoteAccessTableRow.COS, "null");

                            success = SATSuccess.Status;
                            continue;
                        }
                    }
                    else
                    {
                        //Console Permission.
                        consolePermission = GetConsolePermissionForInitialConfig(cos);
                    }

                    // If Console permission for specified COS is ON.
                    if (RuleExecution.IsOn(consolePermission))
                    {
                        // Initial-configuration rows record the permission value but do not build
                        // a failed-record list, since only the current configuration feeds
                        // stepFailedRecords.
                        CMTables.ReportFollowupData.SetCosStep.AddSetCosStepRow(
                            remoteAccessTableRow.Barrier_Code, remoteAccessTableRow.COS, consolePermission);
                    }
                }
            }

            //Current Config
            success = SATSuccess.Success;
            // Cleared before the disabled check, so a disabled current configuration leaves no
            // stale rows.
            CMTables.ReportData.SetCosStep.Clear();

            success = CheckRemoteAccessDisabledForCurrentConfig("Check Barrier Code COS settings");
            // Remote-Access table is empty or Remote-Access is disabled.
            if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
            {
                return success;
            }

            // Re-evaluated for the current configuration; the initial-configuration value of
            // isConsPermissionAvailable is overwritten.
            success = RuleExecution.VerifyCOSTablesNotEmptyForCurrentConfig(out isConsPermissionAvailable);
            if (success == SATSuccess.NotAvailable)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                    "Check Barrier Code COS settings", "Cos/Cos-group/Tenant/System-parameter Customer-options is empty.");
                // Return success if any one of tables is empty.
                return success;
            }
            success = SATSuccess.Success;
            // The remote-access guard runs after the COS-table check, so empty COS data is
            // reported before empty remote-access data.
            if (CMTables.CMTableDataAdapter.CMRemoteAccess == null
                || CMTables.CMTableDataAdapter.CMRemoteAccess.Count < 1
                || CMTables.CMTableDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                    "Check Barrier Code COS settings", "Remote-Access is empty.");
                success = SATSuccess.NotAvailable;
                return success;
            }

            // Walks every barrier-code row of the current configuration. Each one is either
            // skipped (permission off), reported as unresolved (Status), or reported as failing.
            foreach (SATDataset.CMRemoteAccessTableRow remoteAccessTableRow in CMTables.CMTableDataAdapter.CMRemoteAccessTable)
            {
                // Get COS.
                string cos = remoteAccessTableRow.COS;
                string consolePermission = string.Empty;
                string cosGroup = string.Empty;

                // Get Console Permission for specified COS
                if (isConsPermissionAvailable)
                {
                    // Get Cos Group.
                    if (RuleExecution.GetTenantCosGroupForCurrentConfig(remoteAccessTableRow.TN, out cosGroup) == SATSuccess.NotAvailable)
                    {
                        // Same "null" marker as in the initial pass, so the later comparison sees
                        // matching rows for unresolved codes.
                        CMTables.ReportData.SetCosStep.AddSetCosStepRow(
                            remoteAccessTableRow.Barrier_Code, remoteAccessTableRow.COS, "null");

                        // Status here can still be replaced by Failed after the loop if another
                        // code has console permission on.
                        success = SATSuccess.Status;
                        continue;
                    }
                    //Console Permission.
                    if (GetConsolePermissionForCurrentConfig(cos, cosGroup, out consolePermission) == SATSuccess.NotAvailable)
                    {
                        CMTables.ReportData.SetCosStep.AddSetCosStepRow(
                            remoteAccessTableRow.Barrier_Code, remoteAccessTableRow.COS, "null");

                        success = SATSuccess.Status;
                        continue;
                    }
                }
                else
                {
                    //Console Permission.
                    consolePermission = GetConsolePermissionForCurrentConfig(cos);
                }

                // If Console permission for specified COS is ON.
                if (RuleExecution.IsOn(consolePermission))
                {
                    // Records that at least one code failed; the result is set to Failed after the
                    // loop, not here.
                    consoleCoSAllow = false;

                    // Builds a comma-separated list without a leading separator. Codes 1111 then
                    // 2222 give "1111, 2222". Unlike the COR checks, this list has no five-entry
                    // cap.
                    if (string.IsNullOrEmpty(autoStepFailedRecList))
                    {
                        autoStepFailedRecList = remoteAccessTableRow.Barrier_Code;
                    }
                    else
                    {
                        autoStepFailedRecList = autoStepFailedRecList + ", " + remoteAccessTableRow.Barrier_Code;
                    }

                    // Every failing code gets a report row with its COS and the permission text
                    // that made it fail.
                    CMTables.ReportData.SetCosStep.AddSetCosStepRow(
                        remoteAccessTableRow.Barrier_Code, remoteAccessTableRow.COS, consolePermission);
                }
            }
            // Set the failed records if Console permission for any COS is ON.
            if (!consoleCoSAllow)
            {
                // Failed takes priority over any Status set by unresolved lookups, because it is
                // assigned last.
                stepFailedRecords = STR_BARRIER_CODE + ": " + autoStepFailedRecList;
                success = SATSuccess.Failed;
            }
            // The comparison runs only when the initial configuration produced rows, whether they
            // are "null" markers or permission hits.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.SetCosStep.Count > 0)
                {
                    CMTables.ReportFollowupData.SetCosStepChangesMade.Clear();

                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.SetCosStep, CMTables.ReportData.SetCosStep, CMTables.ReportFollowupData.SetCosStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check Barrier Code COS settings",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.SetCosStep.TableName));
                    }
                }
            }
            // Returns Success, Status (unresolved lookups but no permission hits), Failed, or
            // NotAvailable from the guards.
            return success;
        }

        /// <summary>
        /// Checks that the authorization-code-required flag is present and then runs two COR
        /// checks: barrier codes and authorization codes. The step fails when either check returns
        /// Failed. A NotAvailable from a check is ignored, so missing authorization-code data alone
        /// does not fail the step. The record string joins both checks' strings with ", ", for
        /// example "Barrier Codes: 1111, Authorization Codes: 2222". Three report tables are filled
        /// and compared: the flag, authorization-code rows (AC) and barrier-code rows (RA).
        /// </summary>
        private static SATSuccess RunSetCORStep(out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.Success;
            string autoStepFailedRecList = string.Empty;
            string autoStepFailedRecList1 = string.Empty;
            stepFailedRecords = string.Empty;

            // Follow-up config.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // All three follow-up tables are cleared together, because the two COR checks
                // below add to the AC and RA tables rather than replacing them.
                CMTables.ReportFollowupData.SetCorStepAuthCode.Clear();
                CMTables.ReportFollowupData.SetCorStepAC.Clear();
                CMTables.ReportFollowupData.SetCorStepRA.Clear();

                // A disabled or unknown remote-access status in the initial configuration ends the
                // whole step here.
                result = CheckRemoteAccessDisabledForInitialConfig("Check remote access COR settings");
                // Remote-Access table is empty or Remote-Access is disabled.
                if (result == SATSuccess.Success || result == SATSuccess.NotAvailable)
                {
                    return result;
                }
                // Remote-Access is enabled.
                else
                {
                    // Logger is handled in Validate().
                    if (CMTables.CMFollowupDataAdapter.CMRemoteAccess == null
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.Count < 1
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                            "Check remote access COR settings", "Initial Config: Remote-Access is empty.");
                        result = SATSuccess.NotAvailable;
                        return result;
                    }

                    // Set default success.
                    result = SATSuccess.Success;
                    // Only the first remote-access row is used; its AuthorizationCodeRequired
                    // value is recorded in the report.
                    SATFollowupDataset.CMRemoteAccessRow remoteAccessRow = CMTables.CMFollowupDataAdapter.CMRemoteAccess.First();
                    // IsAuthorizationCodeRequiredNull is the typed-row test for a DBNull value. A
                    // null flag makes the step NotAvailable before either COR check runs.
                    if (remoteAccessRow == null
                        || remoteAccessRow.IsAuthorizationCodeRequiredNull())
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                            "Check if Barrier Codes are set to maximum length", "Initial Config: Remote-Access is empty.");
                        result = SATSuccess.NotAvailable;
                        return result;
                    }
                    // Create report table.
                    CMTables.ReportFollowupData.SetCorStepAuthCode.AddSetCorStepAuthCodeRow(remoteAccessRow.AuthorizationCodeRequired);
                    // Barrier Codes
                    SATSuccess bcStatus = CheckCorForBarrierCodesInitialConfig(out autoStepFailedRecList);
                    // Authorization Codes
                    SATSuccess acStatus = CheckCorForAuthCodesInitialConfig(out autoStepFailedRecList1);

                    // The initial-configuration result is overwritten a few lines below, so it
                    // only determines which report rows exist.
                    if (acStatus == SATSuccess.Failed || bcStatus == SATSuccess.Failed)
                    {
                        result = SATSuccess.Failed;
                    }
                }
            }

            // Current config.
            result = SATSuccess.Success;
            // These resets discard anything the initial pass produced, so the out string depends
            // on the current configuration only.
            stepFailedRecords = string.Empty;
            autoStepFailedRecList = string.Empty;
            autoStepFailedRecList1 = string.Empty;
            // Set IL table.
            CMTables.ReportData.SetCorStepAuthCode.Clear();
            // Cleared before the disabled check, so a disabled current configuration leaves all
            // three tables empty.
            CMTables.ReportData.SetCorStepAC.Clear();
            CMTables.ReportData.SetCorStepRA.Clear();

            result = CheckRemoteAccessDisabledForCurrentConfig("Check remote access COR settings");
            // Remote-Access table is empty or Remote-Access is disabled.
            if (result == SATSuccess.Success || result == SATSuccess.NotAvailable)
            {
                return result;
            }
            // Remote-Access is enabled.
            else
            {
                // Logger is handled in Validate().
                if (CMTables.CMTableDataAdapter.CMRemoteAccess == null
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.Count < 1
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                        "Check remote access COR settings", "Remote-Access is empty.");
                    result = SATSuccess.NotAvailable;
                    return result;
                }

                // Set default success.
                result = SATSuccess.Success;
                // Same first-row rule as the initial pass; this row's flag value becomes the
                // single SetCorStepAuthCode report row.
                SATDataset.CMRemoteAccessRow RemoteAccessRow = CMTables.CMTableDataAdapter.CMRemoteAccess.First();
                if (RemoteAccessRow == null
                    || RemoteAccessRow.IsAuthorizationCodeRequiredNull())
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                        "Check if Barrier Codes are set to maximum length", "Remote-Access is empty.");
                    result = SATSuccess.NotAvailable;
                    return result;
                }
                // Create report table.
                CMTables.ReportData.SetCorStepAuthCode.AddSetCorStepAuthCodeRow(RemoteAccessRow.AuthorizationCodeRequired);
                // Barrier Codes
                SATSuccess bc_status = CheckCorForBarrierCodesCurrentConfig(out autoStepFailedRecList);
                // Authorization Codes
                SATSuccess ac_status = CheckCorForAuthCodesCurrentConfig(out autoStepFailedRecList1);

                // Only Failed from either check propagates; Success and NotAvailable from both
                // leave the step at Success.
                if (ac_status == SATSuccess.Failed || bc_status == SATSuccess.Failed)
                {
                    result = SATSuccess.Failed;
                }
            }
            // Always joins both strings with ", ", whatever each check returned.
            stepFailedRecords = autoStepFailedRecList + ", " + autoStepFailedRecList1;
            // Each of the three report tables is compared separately, and only when its follow-up
            // copy has rows. An empty initial table therefore skips its own comparison without
            // affecting the others.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.SetCorStepAuthCode.Count > 0)
                {
                    CMTables.ReportFollowupData.SetCorStepAuthCodeChangesMade.Clear();

                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.SetCorStepAuthCode, CMTables.ReportData.SetCorStepAuthCode, CMTables.ReportFollowupData.SetCorStepAuthCodeChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check remote access COR settings",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.SetCorStepAuthCode.TableName));
                    }
                }
                if (CMTables.ReportFollowupData.SetCorStepAC.Count > 0)
                {
                    CMTables.ReportFollowupData.SetCorStepACChangesMade.Clear();

                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.SetCorStepAC, CMTables.ReportData.SetCorStepAC, CMTables.ReportFollowupData.SetCorStepACChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check remote access COR settings",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.SetCorStepAC.TableName));
                    }
                }
                if (CMTables.ReportFollowupData.SetCorStepRA.Count > 0)
                {
                    CMTables.ReportFollowupData.SetCorStepRAChangesMade.Clear();

                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.SetCorStepRA, CMTables.ReportData.SetCorStepRA, CMTables.ReportFollowupData.SetCorStepRAChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check remote access COR settings",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.SetCorStepRA.TableName));
                    }
                }
            }
            // Holds the current-configuration outcome of the two COR checks, or NotAvailable from
            // one of the guards.
            return result;
        }

        /// <summary>
        /// Fails barrier codes whose expiry date is missing, non-numeric, or more than 185 days
        /// after today. Day, month and year are parsed separately, and the two-digit year is offset
        /// by 2000. Example: an expiry 200 days ahead gives timeSpan.Days 200 &gt; 185 and fails.
        /// An expiry 100 days ahead, today, or in the past passes. In the current configuration
        /// each failing code is appended to the "Barrier Codes: " record string.
        /// </summary>
        private static SATSuccess RunBarrierCodeAgeingStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.Success;
            string autoStepFailedRecList = string.Empty;
            stepFailedRecords = string.Empty;

            // Follow-up Config
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                CMTables.ReportFollowupData.BarrierCodeAgeingStep.Clear();
                // Check if remote-access is disabled
                success = CheckRemoteAccessDisabledForInitialConfig("Check Barrier Code Ageing");
                // Remote-Access table is empty or Remote-Access is disabled.
                if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
                {
                    return success;
                }
                // Remote-Access is enabled.
                else
                {
                    // Set default success.
                    success = SATSuccess.Success;
                    // Logger handled in Validate().
                    if (CMTables.CMFollowupDataAdapter.CMRemoteAccess == null
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.Count < 1
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                         "Check Barrier Code Ageing", "Initial Config: Remote-Access is empty.");
                        success = SATSuccess.NotAvailable;
                        return success;
                    }

                    foreach (SATFollowupDataset.CMRemoteAccessTableRow remoteAccessTableRow in CMTables.CMFollowupDataAdapter.CMRemoteAccessTable)
                    {
                        // All three parts start at 0. The || chain below stops at the first
                        // failing test, so a part after a missing or unparsable one stays 0 in the
                        // report row.
                        int day, month, year;
                        day = month = year = 0;
                        // A null or unparsable part anywhere makes the row fail without any date
                        // arithmetic, and no DateTime is built for it.
                        if (remoteAccessTableRow.IsExpirationDateDayNull() || remoteAccessTableRow.IsExpirationDateMonthNull()
                            || remoteAccessTableRow.IsExpirationDateYearNull() || !int.TryParse(remoteAccessTableRow.ExpirationDateDay, out day)
                            || !int.TryParse(remoteAccessTableRow.ExpirationDateMonth, out month) || !int.TryParse(remoteAccessTableRow.ExpirationDateYear, out year))
                        {
                            // A failing row is reported with the raw parsed year, without the 2000
                            // offset applied in the else branch.
                            success = SATSuccess.Failed;

                            CMTables.ReportFollowupData.BarrierCodeAgeingStep.AddBarrierCodeAgeingStepRow(
                                remoteAccessTableRow.Barrier_Code, month, day, year);
                        }
                        else
                        {
                            // DateTime.Today has no time part, so the day count below is a whole
                            // number of days between midnight dates.
                            DateTime beginDate = DateTime.Today;
                            // Years are stored as two digits, so a stored "25" becomes 2025 here
                            // and in the report row.
                            year = year + 2000;
                            DateTime endDate = new DateTime(year, month, day);

                            // Past or same-day expiry dates never fail this check; only dates in
                            // the future are measured.
                            if (endDate > beginDate)
                            {
                                TimeSpan timeSpan = endDate - beginDate;
                                // TimeSpan.Days is the whole-day count. An expiry exactly 185 days
                                // ahead passes and one 186 days ahead fails.
                                if (timeSpan.Days > 185)
                                {
                                    success = SATSuccess.Failed;

                                    CMTables.ReportFollowupData.BarrierCodeAgeingStep.AddBarrierCodeAgeingStepRow(
                                        remoteAccessTableRow.Barrier_Code, month, day, year);
                                }
                            }
                        }
                    }
                }
            }
            // current config
            success = SATSuccess.Success;
            // Cleared before the disabled check, so no stale rows stay when remote access is
            // disabled in the current configuration.
            CMTables.ReportData.BarrierCodeAgeingStep.Clear();
            // Check if remote-access is disabled
            success = CheckRemoteAccessDisabledForCurrentConfig("Check Barrier Code Ageing");
            // Remote-Access table is empty or Remote-Access is disabled.
            if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
            {
                return success;
            }
            // Remote-Access is enabled.
            else
            {
                // Set default success.
                success = SATSuccess.Success;
                // Logger has been taken care in Validate().
                if (CMTables.CMTableDataAdapter.CMRemoteAccess == null
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.Count < 1
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                     "Check Barrier Code Ageing", "Remote-Access is empty.");
                    success = SATSuccess.NotAvailable;
                    return success;
                }

                foreach (SATDataset.CMRemoteAccessTableRow remoteAccessTableRow in CMTables.CMTableDataAdapter.CMRemoteAccessTable)
                {
                    int day, month, year;
                    day = month = year = 0;
                    // Same validity test as the initial pass, but here each failing code also goes
                    // into the record list.
                    if (remoteAccessTableRow.IsExpirationDateDayNull() || remoteAccessTableRow.IsExpirationDateMonthNull()
                        || remoteAccessTableRow.IsExpirationDateYearNull() || !int.TryParse(remoteAccessTableRow.ExpirationDateDay, out day)
                        || !int.TryParse(remoteAccessTableRow.ExpirationDateMonth, out month) || !int.TryParse(remoteAccessTableRow.ExpirationDateYear, out year))
                    {
                        success = SATSuccess.Failed;

                        // Comma-joined without a leading separator and without any cap on the
                        // number of codes.
                        if (string.IsNullOrEmpty(autoStepFailedRecList))
                        {
                            autoStepFailedRecList = remoteAccessTableRow.Barrier_Code;
                        }
                        else
                        {
                            autoStepFailedRecList = autoStepFailedRecList + ", " + remoteAccessTableRow.Barrier_Code;
                        }

                        CMTables.ReportData.BarrierCodeAgeingStep.AddBarrierCodeAgeingStepRow(
                            remoteAccessTableRow.Barrier_Code, month, day, year);
                    }
                    else
                    {
                        DateTime beginDate = DateTime.Today;
                        year = year + 2000;
                        // The offset year from this line is what goes into the report row if the
                        // date then fails.
                        DateTime endDate = new DateTime(year, month, day);

                        if (endDate > beginDate)
                        {
                            TimeSpan timeSpan = endDate - beginDate;
                            // The 185-day limit is applied to the current configuration in the
                            // same way as to the initial one.
                            if (timeSpan.Days > 185)
                            {
                                success = SATSuccess.Failed;

                                if (string.IsNullOrEmpty(autoStepFailedRecList))
                                {
                                    autoStepFailedRecList = remoteAccessTableRow.Barrier_Code;
                                }
                                else
                                {
                                    autoStepFailedRecList = autoStepFailedRecList + ", " + remoteAccessTableRow.Barrier_Code;
                                }

                                CMTables.ReportData.BarrierCodeAgeingStep.AddBarrierCodeAgeingStepRow(
                                    remoteAccessTableRow.Barrier_Code, month, day, year);
                            }
                        }
                    }
                }
            }
            // The record string is set only on failure. A run where every code passes leaves it
            // empty.
            if (success == SATSuccess.Failed)
            {
                stepFailedRecords = STR_BARRIER_CODE + ": " + autoStepFailedRecList;
            }
            // Compared only when the initial configuration produced failing rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.BarrierCodeAgeingStep.Count > 0)
                {
                    CMTables.ReportFollowupData.BarrierCodeAgeingStepChangesMade.Clear();

                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.BarrierCodeAgeingStep, CMTables.ReportData.BarrierCodeAgeingStep, CMTables.ReportFollowupData.BarrierCodeAgeingStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check Barrier Code Ageing",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.BarrierCodeAgeingStep.TableName));
                    }
                }
            }
            // Holds the current-configuration outcome: Success, Failed, or NotAvailable from the
            // guard above.
            return success;
        }

        /// <summary>
        /// Fails barrier codes whose call limit (NoOfCalls) is missing, empty, non-numeric, or
        /// above 100. A code with "150" fails and is reported with 150. A code with "abc" fails and
        /// is reported with 0, because TryParse leaves 0 on failure. "100" passes.
        /// Current-configuration failures are also listed after "Barrier Codes: ".
        /// </summary>
        private static SATSuccess RunRestrictedUserAccessStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.Success;
            string autoStepFailedRecList = string.Empty;
            stepFailedRecords = string.Empty;

            // Follow-up Config
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Cleared before the disabled check, so a disabled initial configuration leaves
                // this table empty.
                CMTables.ReportFollowupData.RestrictedUserAccessStep.Clear();

                // Check if remote-access is disabled
                success = CheckRemoteAccessDisabledForInitialConfig("Check restrictions on user access");
                // Remote-Access table is empty or Remote-Access is disabled.
                if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
                {
                    return success;
                }
                // Remote-Access is enabled.
                else
                {
                    // Set default success.
                    success = SATSuccess.Success;
                    // Logger handled in Validate().
                    if (CMTables.CMFollowupDataAdapter.CMRemoteAccess == null
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.Count < 1
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                            "Check restrictions on user access", "Initial Config: Remote-Access is empty.");
                        success = SATSuccess.NotAvailable;
                        return success;
                    }

                    foreach (SATFollowupDataset.CMRemoteAccessTableRow remoteAccessTableRow in CMTables.CMFollowupDataAdapter.CMRemoteAccessTable)
                    {
                        int noOfCalls = 0;
                        // The null test comes first so the empty-string comparison never reads a
                        // DBNull value. The limit is inclusive: 100 passes and 101 fails.
                        if (remoteAccessTableRow.IsNoOfCallsNull() || remoteAccessTableRow.NoOfCalls.Equals(string.Empty)
                            || !int.TryParse(remoteAccessTableRow.NoOfCalls, out noOfCalls) || noOfCalls > 100)
                        {
                            success = SATSuccess.Failed;

                            // The reported call count is whatever TryParse produced, so unparsable
                            // entries show as 0.
                            CMTables.ReportFollowupData.RestrictedUserAccessStep.AddRestrictedUserAccessStepRow(
                                remoteAccessTableRow.Barrier_Code, noOfCalls);
                        }
                    }
                }
            }
            // Current Config.
            success = SATSuccess.Success;
            // Cleared before the disabled check, as in the other steps.
            CMTables.ReportData.RestrictedUserAccessStep.Clear();

            // Check if remote-access is disabled
            success = CheckRemoteAccessDisabledForCurrentConfig("Check restrictions on user access");
            // Remote-Access table is empty or Remote-Access is disabled.
            if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
            {
                return success;
            }
            // Remote-Access is enabled.
            else
            {
                // Set default success.
                success = SATSuccess.Success;
                // Logger has been taken care in Validate().
                if (CMTables.CMTableDataAdapter.CMRemoteAccess == null
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.Count < 1
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                        "Check restrictions on user access", "Remote-Access is empty.");
                    success = SATSuccess.NotAvailable;
                    return success;
                }

                foreach (SATDataset.CMRemoteAccessTableRow remoteAccessTableRow in CMTables.CMTableDataAdapter.CMRemoteAccessTable)
                {
                    int noOfCalls = 0;
                    // Same limit test as the initial pass, applied to the current configuration.
                    if (remoteAccessTableRow.IsNoOfCallsNull() || remoteAccessTableRow.NoOfCalls.Equals(string.Empty)
                        || !int.TryParse(remoteAccessTableRow.NoOfCalls, out noOfCalls) || noOfCalls > 100)
                    {
                        success = SATSuccess.Failed;

                        // Builds the comma-separated list of failing codes with no cap on its
                        // length.
                        if (string.IsNullOrEmpty(autoStepFailedRecList))
                        {
                            autoStepFailedRecList = remoteAccessTableRow.Barrier_Code;
                        }
                        else
                        {
                            autoStepFailedRecList = autoStepFailedRecList + ", " + remoteAccessTableRow.Barrier_Code;
                        }

                        CMTables.ReportData.RestrictedUserAccessStep.AddRestrictedUserAccessStepRow(
                            remoteAccessTableRow.Barrier_Code, noOfCalls);
                    }
                }
            }
            // The record string is filled only when the step fails.
            if (success == SATSuccess.Failed)
            {
                stepFailedRecords = STR_BARRIER_CODE + ": " + autoStepFailedRecList;
            }
            // Compared only when the initial configuration had failing rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.RestrictedUserAccessStep.Count > 0)
                {
                    CMTables.ReportFollowupData.RestrictedUserAccessStepChangesMade.Clear();

                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.RestrictedUserAccessStep, CMTables.ReportData.RestrictedUserAccessStep, CMTables.ReportFollowupData.RestrictedUserAccessStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check restrictions on user access",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.RestrictedUserAccessStep.TableName));
                    }
                }
            }
            // Holds the current-configuration outcome: Success, Failed, or NotAvailable from the
            // guard above.
            return success;
        }

        /// <summary>
        /// Fails when any remote-access row has its dial-tone setting null or exactly "y". The
        /// comparison is case-sensitive, so "Y" passes, as do "n" and any other value. The failing
        /// value is reported; stepFailedRecords is always left empty in this step.
        /// </summary>
        private static SATSuccess RunRemoteDialAccessToneStep(out string stepFailedRecords)
        {
            stepFailedRecords = string.Empty;
            SATSuccess success = SATSuccess.Success;

            // Follow-up Config
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Cleared before the disabled check, so it stays empty when remote access is
                // disabled in the initial configuration.
                CMTables.ReportFollowupData.RemoteDialAccessToneStep.Clear();

                // Check if remote-access is disabled
                success = CheckRemoteAccessDisabledForInitialConfig("Check if Remote Access Dial Tone is suppressed");
                // Remote-Access table is empty or Remote-Access is disabled.
                if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
                {
                    return success;
                }
                // Remote-Access is enabled.
                else
                {
                    // Set default success.
                    success = SATSuccess.Success;
                    // Logger handled in Validate().
                    if (CMTables.CMFollowupDataAdapter.CMRemoteAccess == null
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.Count < 1
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                            "Check if Remote Access Dial Tone is suppressed", "Initial Config: Remote-Access is empty.");
                        success = SATSuccess.NotAvailable;
                        return success;
                    }

                    foreach (SATFollowupDataset.CMRemoteAccessRow remoteAccessRow in CMTables.CMFollowupDataAdapter.CMRemoteAccess)
                    {
                        // Every row of CMRemoteAccess is tested, and each failing row adds one
                        // report row.
                        if (remoteAccessRow.IsRemoteAccessDialToneNull() || remoteAccessRow.RemoteAccessDialTone == "y")
                        {
                            success = SATSuccess.Failed;

                            CMTables.ReportFollowupData.RemoteDialAccessToneStep.AddRemoteDialAccessToneStepRow(
                                remoteAccessRow.RemoteAccessDialTone);
                        }
                    }
                }
            }
            // Current Config.
            success = SATSuccess.Success;
            // Cleared before the disabled check for the current configuration.
            CMTables.ReportData.RemoteDialAccessToneStep.Clear();

            // Check if remote-access is disabled
            success = CheckRemoteAccessDisabledForCurrentConfig("Check if Remote Access Dial Tone is suppressed");
            // Remote-Access table is empty or Remote-Access is disabled.
            if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
            {
                return success;
            }
            // Remote-Access is enabled.
            else
            {
                // Set default success.
                success = SATSuccess.Success;
                // Logger has been taken care in Validate().
                if (CMTables.CMTableDataAdapter.CMRemoteAccess == null
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.Count < 1
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                        "Check if Remote Access Dial Tone is suppressed", "Remote-Access is empty.");
                    success = SATSuccess.NotAvailable;
                    return success;
                }

                foreach (SATDataset.CMRemoteAccessRow remoteAccessRow in CMTables.CMTableDataAdapter.CMRemoteAccess)
                {
                    // Same null-or-"y" test against the current configuration's rows.
                    if (remoteAccessRow.IsRemoteAccessDialToneNull() || remoteAccessRow.RemoteAccessDialTone == "y")
                    {
                        success = SATSuccess.Failed;

                        CMTables.ReportData.RemoteDialAccessToneStep.AddRemoteDialAccessToneStepRow(
                            remoteAccessRow.RemoteAccessDialTone);
                    }
                }
            }

            // Compared only when the initial configuration produced failing rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.RemoteDialAccessToneStep.Count > 0)
                {
                    CMTables.ReportFollowupData.RemoteDialAccessToneStepChangesMade.Clear();

                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.RemoteDialAccessToneStep, CMTables.ReportData.RemoteDialAccessToneStep, CMTables.ReportFollowupData.RemoteDialAccessToneStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check if Remote Access Dial Tone is suppressed",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.RemoteDialAccessToneStep.TableName));
                    }
                }
            }
            // Holds the current-configuration outcome: Success, Failed, or NotAvailable from the
            // guard above.
            return success;
        }

        /// <summary>
        /// Fails when any remote-access row has the authorization-code-required flag null or
        /// exactly "n". Any other value, including "N", passes. Each failing row records the flag
        /// value. stepFailedRecords is always left empty in this step.
        /// </summary>
        private static SATSuccess RunAuthorizationCodesStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.Success;
            stepFailedRecords = string.Empty;
            // Follow-up config

            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Cleared before the disabled check, so a disabled initial configuration leaves it
                // empty.
                CMTables.ReportFollowupData.AuthorizationCodesStep.Clear();
                // Check if remote-access is disabled
                success = CheckRemoteAccessDisabledForInitialConfig("Check if Remote Access Authorization Codes are configured");
                // Remote-Access table is empty or Remote-Access is disabled.
                if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
                {
                    return success;
                }
                // Remote-Access is enabled.
                else
                {
                    // Set default success.
                    success = SATSuccess.Success;
                    // Logger handled in Validate().
                    if (CMTables.CMFollowupDataAdapter.CMRemoteAccess == null
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.Count < 1
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                            "Check if Remote Access Authorization Codes are configured", "Initial Config: Remote-Access is empty.");
                        success = SATSuccess.NotAvailable;
                        return success;
                    }

                    foreach (SATFollowupDataset.CMRemoteAccessRow remoteAccessRow in CMTables.CMFollowupDataAdapter.CMRemoteAccess)
                    {
                        // Case-sensitive test against "n"; a null flag fails as well.
                        if (remoteAccessRow.IsAuthorizationCodeRequiredNull() || remoteAccessRow.AuthorizationCodeRequired == "n")
                        {
                            success = SATSuccess.Failed;

                            CMTables.ReportFollowupData.AuthorizationCodesStep.AddAuthorizationCodesStepRow(
                                remoteAccessRow.AuthorizationCodeRequired);
                        }
                    }
                }
            }
            // Current Config.
            success = SATSuccess.Success;
            // Cleared before the disabled check for the current configuration.
            CMTables.ReportData.AuthorizationCodesStep.Clear();

            // Check if remote-access is disabled
            success = CheckRemoteAccessDisabledForCurrentConfig("Check if Remote Access Authorization Codes are configured");
            // Remote-Access table is empty or Remote-Access is disabled.
            if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
            {
                return success;
            }
            // Remote-Access is enabled.
            else
            {
                // Set default success.
                success = SATSuccess.Success;
                // Logger has been taken care in Validate().
                if (CMTables.CMTableDataAdapter.CMRemoteAccess == null
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.Count < 1
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                        "Check if Remote Access Authorization Codes are configured", "Remote-Access is empty.");
                    success = SATSuccess.NotAvailable;
                    return success;
                }

                foreach (SATDataset.CMRemoteAccessRow remoteAccessRow in CMTables.CMTableDataAdapter.CMRemoteAccess)
                {
                    // Same null-or-"n" test applied to the current configuration's rows.
                    if (remoteAccessRow.IsAuthorizationCodeRequiredNull() || remoteAccessRow.AuthorizationCodeRequired == "n")
                    {
                        success = SATSuccess.Failed;

                        CMTables.ReportData.AuthorizationCodesStep.AddAuthorizationCodesStepRow(
                            remoteAccessRow.AuthorizationCodeRequired);
                    }
                }
            }

            // Compared only when the initial configuration produced failing rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.AuthorizationCodesStep.Count > 0)
                {
                    CMTables.ReportFollowupData.AuthorizationCodesStepChangesMade.Clear();

                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.AuthorizationCodesStep, CMTables.ReportData.AuthorizationCodesStep, CMTables.ReportFollowupData.AuthorizationCodesStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check if Remote Access Authorization Codes are configured",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.AuthorizationCodesStep.TableName));
                    }
                }
            }
            // Holds the current-configuration outcome: Success, Failed, or NotAvailable from the
            // guard above.
            return success;
        }

        /// <summary>
        /// Looks for a vector that routes calls to the remote-access extension and is reached from
        /// a "goto step" carrying a valid time-of-day condition. The vector must also be the
        /// destination of at least one VDN. The first vector that meets all of this makes the step
        /// pass. Otherwise, with at least one vector present, the step ends Failed and the
        /// extension is reported as "Remote Extension: &lt;extension&gt;". Missing remote-access,
        /// vector or VDN data gives NotAvailable.
        /// </summary>
        private static SATSuccess RunUseVDNsStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.Success;
            stepFailedRecords = string.Empty;
            string strRemoteExtn = string.Empty;
            // True means no valid time-of-day goto step was seen. It starts true so a vector
            // without any matching goto step counts as failing. It is not reset between vectors in
            // the loop below.
            bool isTODConditionFound = true;
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Cleared before the disabled check, so it stays empty when remote access is
                // disabled in the initial configuration.
                CMTables.ReportFollowupData.UseVDNsStep.Clear();
                // Check if remote-access is disabled
                success = CheckRemoteAccessDisabledForInitialConfig("Check if a VDN is configured to route calls");
                // Remote-Access table is empty or Remote-Access is disabled.
                if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
                {
                    return success;
                }
                // Remote-Access is enabled.
                else
                {
                    // Set default success.
                    success = SATSuccess.Success;
                    // Logger handled in Validate().
                    if (CMTables.CMFollowupDataAdapter.CMRemoteAccess == null
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.Count < 1
                        || CMTables.CMFollowupDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty)
                        || CMTables.CMFollowupDataAdapter.CMVector == null
                        || CMTables.CMFollowupDataAdapter.CMVector.Count < 1
                        || CMTables.CMFollowupDataAdapter.CMVdn == null
                        || CMTables.CMFollowupDataAdapter.CMVdn.Count < 1)
                    {
                        // Logs through Logger directly rather than RuleExecution.Instance.DoLog.
                        // Vector and VDN data are required here as well as the remote-access row.
                        Logger.Instance().LogEvent(SATSeverity.Error, "Remote Access",
                            "Check if a VDN is configured to route calls",
                            "Initial Config: Remote Access/Vector/Vdn is empty.");
                        return SATSuccess.NotAvailable;
                    }
                    // The extension from the first remote-access row is the value route-to steps
                    // must name exactly; the comparison below is case-sensitive.
                    strRemoteExtn = CMTables.CMFollowupDataAdapter.CMRemoteAccess.First().RemoteAccessExtension;
                    if (string.IsNullOrEmpty(strRemoteExtn))
                    {
                        Logger.Instance().LogEvent(SATSeverity.Failed, "Remote Access",
                            "Check if a VDN is configured to route calls",
                            "Initial Config: Remote Extention defined in remote-access table is invalid.");
                        // Status distinguishes an unusable extension from a routing failure; the
                        // step ends without examining vectors.
                        success = SATSuccess.Status;
                        return success;
                    }
                    // Anonymous types compare by value, so Distinct yields each vector number once
                    // even when the vector has many step rows.
                    var distinctVectors = CMTables.CMFollowupDataAdapter.CMVector.AsEnumerable().Select(vector => new { vectorNum = vector.Vector }).Distinct();

                    foreach (var vectors in distinctVectors) // for each vector number
                    {
                        int[] stepNumbers;
                        int vectorNo = vectors.vectorNum;
                        // Collects the route-to steps of this vector that send calls to a "number"
                        // equal to the extension. Step names and destination types are compared in
                        // lower case.
                        var destinationSteps = (
                            from vector in CMTables.CMFollowupDataAdapter.CMVector.AsEnumerable()
                            where vector.Vector == vectorNo
                                && vector.StepName.ToLower().Equals("route-to")
                                && vector.DestinationType.ToLower().Equals("number")
                                && vector.Destination == strRemoteExtn
                            select new { stepNo = vector.StepNumber, row = vector }
                            ).ToArray();

                        if (destinationSteps != null) // if number-remoteExtn received.
                        {
                            // Copies the matching step numbers into an array so the goto query can
                            // test membership with Contains.
                            stepNumbers = new int[destinationSteps.Count()];
                            int loop = 0;
                            foreach (var singleStep in destinationSteps)
                            {
                                stepNumbers[loop] = singleStep.stepNo;
                                ++loop;
                            }
                            // Finds goto steps in the same vector whose step destination parses to
                            // one of the route-to step numbers. Destination is parsed with
                            // Int32.Parse inside the query, which runs lazily when the foreach
                            // below enumerates it.
                            var query = from vector in CMTables.CMFollowupDataAdapter.CMVector.AsEnumerable()
                                        where vector.StepName.ToLower().Equals("goto")
                                            && vector.DestinationType.ToLower().Equals("step")
                                            && vector.Vector == vectorNo
                                            && stepNumbers.Contains(Int32.Parse(vector.Destination))
                                        select vector;
                            // Each goto step resets the flag to false and sets it back to true
                            // when its condition is not time-of-day or its time-of-day fields are
                            // out of range. After the loop the flag therefore holds the verdict
                            // for the last goto step enumerated.
                            foreach (var goto0Step in query) // for each step.
                            {
                                isTODConditionFound = false;
                                if (goto0Step.StepCondition.ToLower().Equals("time-of-day"))
                                {
                                    // A time-of-day condition needs both day names and hours
                                    // within 0–24 and minutes within 0–59. An hour of 25 or a
                                    // minute of 60 marks the condition invalid.
                                    if (string.IsNullOrEmpty(goto0Step.FromDay) || string.IsNullOrEmpty(goto0Step.ToDay) ||
                                        goto0Step.FromHr < 0 || goto0Step.FromHr > 24 || goto0Step.ToHr < 0 || goto0Step.ToHr > 24 || goto0Step.FromMin < 0 || goto0Step.FromMin > 59 || goto0Step.ToMin < 0 || goto0Step.ToMin > 59)
                                    {
                                        // Invalid 'time-of-day' condition.
                                        isTODConditionFound = true;
                                    }
                                }
                                else
                                {
                                    isTODConditionFound = true;
                                }
                            }
                            // Reached with the flag false only when the last goto step had a valid
                            // time-of-day condition.
                            if (!isTODConditionFound && query != null) // if stepWithTimeCondition not received.
                            {
                                // A VDN counts only when its destination kind is "vector number"
                                // (compared in lower case) and its number equals this vector.
                                var vdnQuery = from vdn in CMTables.CMFollowupDataAdapter.CMVdn.AsEnumerable()
                                               where vdn.Destination.ToLower().Equals("vector number") && vdn.Number == vectorNo
                                               select vdn;
                                if (vdnQuery.FirstOrDefault() != null)
                                {
                                    // The break ends the vector loop, so one routed vector is
                                    // enough for the step to pass.
                                    success = SATSuccess.Success;
                                    break;
                                }
                                else
                                {
                                    // A vector without a VDN fails for now, but a later vector can
                                    // still set Success and stop the loop.
                                    success = SATSuccess.Failed;
                                }
                            }
                            else
                            {
                                success = SATSuccess.Failed;
                            }
                        }
                    }

                    // After the loop, Failed means no vector passed. The extension then goes into
                    // the follow-up report as the single failing record.
                    if (success == SATSuccess.Failed)
                    {
                        CMTables.ReportFollowupData.UseVDNsStep.AddUseVDNsStepRow(strRemoteExtn);
                    }
                }
            }
            // Current Config.
            strRemoteExtn = string.Empty;
            // Resets both the flag and the result so nothing from the initial-configuration pass
            // leaks into the current check.
            isTODConditionFound = true;
            success = SATSuccess.Success;
            // Cleared before the disabled check, so a disabled current configuration leaves the
            // table empty.
            CMTables.ReportData.UseVDNsStep.Clear();
            // Check if remote-access is disabled
            success = CheckRemoteAccessDisabledForCurrentConfig("Check if a VDN is configured to route calls");
            // Remote-Access table is empty or Remote-Access is disabled.
            if (success == SATSuccess.Success || success == SATSuccess.NotAvailable)
            {
                return success;
            }
            // Remote-Access is enabled.
            else
            {
                // Set default success.
                success = SATSuccess.Success;
                // Logger has been taken care in Validate().
                if (CMTables.CMTableDataAdapter.CMRemoteAccess == null
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.Count < 1
                    || CMTables.CMTableDataAdapter.CMRemoteAccess.First().RemoteAccessExtension.Equals(string.Empty)
                    || CMTables.CMTableDataAdapter.CMVector == null
                    || CMTables.CMTableDataAdapter.CMVector.Count < 1
                    || CMTables.CMTableDataAdapter.CMVdn == null
                    || CMTables.CMTableDataAdapter.CMVdn.Count < 1)
                {
                    // Returns NotAvailable without touching the report table when any of the three
                    // tables is missing or empty.
                    Logger.Instance().LogEvent(SATSeverity.Error, "Remote Access",
                        "Check if a VDN is configured to route calls",
                        "Remote Access/Vector/Vdn is empty.");
                    return SATSuccess.NotAvailable;
                }
                // Same first-row extension rule as the initial pass, now read from the current
                // configuration.
                strRemoteExtn = CMTables.CMTableDataAdapter.CMRemoteAccess.First().RemoteAccessExtension;
                if (string.IsNullOrEmpty(strRemoteExtn))
                {
                    Logger.Instance().LogEvent(SATSeverity.Failed, "Remote Access",
                        "Check if a VDN is configured to route calls", "Remote Extention defined in remote-access table is invalid.");
                    success = SATSuccess.Status;
                    return success;
                }
                // One iteration per distinct vector number in the current configuration.
                var distinctVectors = CMTables.CMTableDataAdapter.CMVector.AsEnumerable().Select(vector => new { vectorNum = vector.Vector }).Distinct();

                foreach (var vectors in distinctVectors)// for each vector number
                {
                    int[] stepNumbers;
                    int vectorNo = vectors.vectorNum;
                    // Route-to steps in this vector that send calls to the remote-access extension
                    // as a number.
                    var destinationSteps = (
                        from vector in CMTables.CMTableDataAdapter.CMVector.AsEnumerable()
                        where vector.Vector == vectorNo
                            && vector.StepName.ToLower().Equals("route-to")
                            && vector.DestinationType.ToLower().Equals("number")
                            && vector.Destination == strRemoteExtn
                        select new { stepNo = vector.StepNumber, row = vector }
                        ).ToArray();

                    if (destinationSteps != null) // if number-remoteExtn received.
                    {
                        stepNumbers = new int[destinationSteps.Count()];
                        int loop = 0;
                        foreach (var singleStep in destinationSteps)
                        {
                            stepNumbers[loop] = singleStep.stepNo;
                            ++loop;
                        }
                        // Goto steps in this vector that jump to one of the route-to steps found
                        // above.
                        var query = from vector in CMTables.CMTableDataAdapter.CMVector.AsEnumerable()
                                    where vector.StepName.ToLower().Equals("goto")
                                        && vector.DestinationType.ToLower().Equals("step")
                                        && vector.Vector == vectorNo
                                        && stepNumbers.Contains(Int32.Parse(vector.Destination))
                                    select vector;
                        // As in the initial pass, the flag reflects the last goto step enumerated
                        // for this vector.
                        foreach (var goto0Step in query) // for each step.
                        {
                            isTODConditionFound = false;
                            if (goto0Step.StepCondition.ToLower().Equals("time-of-day"))
                            {
                                // The same hour (0–24) and minute (0–59) ranges and non-empty day
                                // names apply to the current configuration.
                                if (string.IsNullOrEmpty(goto0Step.FromDay) || string.IsNullOrEmpty(goto0Step.ToDay) ||
                                    goto0Step.FromHr < 0 || goto0Step.FromHr > 24 || goto0Step.ToHr < 0 || goto0Step.ToHr > 24 || goto0Step.FromMin < 0 || goto0Step.FromMin > 59 || goto0Step.ToMin < 0 || goto0Step.ToMin > 59)
                                {
                                    // Invalid 'time-of-day' condition.
                                    isTODConditionFound = true;
                                }
                            }
                            else
                            {
                                isTODConditionFound = true;
                            }
                        }
                        // A valid time-of-day goto step leads to the VDN lookup; anything else
                        // fails this vector.
                        if (!isTODConditionFound && query != null) // if stepWithTimeCondition not received.
                        {
                            // Searches the current VDN table for a VDN pointing at this vector
                            // number.
                            var vdnQuery = from vdn in CMTables.CMTableDataAdapter.CMVdn.AsEnumerable()
                                           where vdn.Destination.ToLower().Equals("vector number") && vdn.Number == vectorNo
                                           select vdn;
                            if (vdnQuery.FirstOrDefault() != null)
                            {
                                // The first vector with a valid time-of-day path and a VDN ends
                                // the search with Success.
                                success = SATSuccess.Success;
                                break;
                            }
                            else
                            {
                                success = SATSuccess.Failed;
                            }
                        }
                        else
                        {
                            success = SATSuccess.Failed;
                        }
                    }
                }

                // Only the current configuration fills stepFailedRecords; the report row and the
                // record string both carry the extension.
                if (success == SATSuccess.Failed)
                {
                    CMTables.ReportData.UseVDNsStep.AddUseVDNsStepRow(strRemoteExtn);
                    stepFailedRecords = STR_REMOTE_EXTN + ": " + strRemoteExtn;
                }
            }

            // Compared only when the initial configuration reported its extension as failing.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.ReportFollowupData.UseVDNsStep.Count > 0)
                {
                    CMTables.ReportFollowupData.UseVDNsStepChangesMade.Clear();

                    if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.UseVDNsStep, CMTables.ReportData.UseVDNsStep, CMTables.ReportFollowupData.UseVDNsStepChangesMade))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Failed, "Remote Access",
                            "Check if a VDN is configured to route calls",
                            string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.UseVDNsStep.TableName));
                    }
                }
            }
            // Holds the current-configuration outcome: Success, Failed, Status or NotAvailable.
            return success;
        }

        #region CoR Related Methods

        /// <summary>
        /// Checks the COR of every barrier code in the current configuration. A code fails when its
        /// COR text is empty or non-numeric, when the COR is missing from the COR table, or when
        /// its FRL is not 0. Results are cached per COR string, so each COR is looked up and
        /// classified once. Every failing code after that adds a report row with its FRL (or -1
        /// when the COR is unknown). At most five codes are listed, with a count suffix once five
        /// or more have failed.
        /// </summary>
        private static SATSuccess CheckCorForBarrierCodesCurrentConfig(out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.Success;
            string autoStepFailedRecList = null;
            // Counts every failing code with a known COR, including those beyond the five that are
            // listed.
            int count = 0;                    //used to limit display of records to 5 to avoid flooding the autoaudit results.
            // COR strings already seen with FRL 0; repeats of these are skipped without a report
            // row.
            ArrayList frl0CORList = new ArrayList();
            // COR strings already seen with a non-zero FRL or missing from the COR table; repeats
            // of these fail at once without a new lookup.
            ArrayList frlnonzero = new ArrayList();
            stepFailedRecords = string.Empty;

            // Logger has been taken care in Validate().
            if (CMTables.CMTableDataAdapter.CMRemoteAccessTable == null
                || CMTables.CMTableDataAdapter.CMRemoteAccessTable.Count < 1
                || CMTables.CMTableDataAdapter.CMCOR == null
                || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                    "Check remote access COR settings", "Remote-Access/COR is empty.");
                return SATSuccess.NotAvailable;
            }

            // Set default success.
            result = SATSuccess.Success;

            // For each RA table row for which barrier codes are configured
            foreach (SATDataset.CMRemoteAccessTableRow remoteAccessTableRow in CMTables.CMTableDataAdapter.CMRemoteAccessTable)
            {
                // -1 stands for "COR not found" both in the classification and in the report row.
                int fclOfCor = 0;
                int iCORNum = -1;
                // Rows without a barrier code are skipped entirely and cannot affect the result.
                if (remoteAccessTableRow.Barrier_Code != null && !remoteAccessTableRow.Barrier_Code.Equals(string.Empty))
                {
                    // Get COR number.
                    if (remoteAccessTableRow.COR == null || remoteAccessTableRow.COR.Equals(string.Empty)
                        || !Int32.TryParse(remoteAccessTableRow.COR, out iCORNum))
                    {
                        result = SATSuccess.Failed;
                        continue;
                    }

                    // Find if valid COR is present in current cor table.
                    SATDataset.CMCORRow corRow = CMTables.CMTableDataAdapter.CMCOR.FindByCOR(iCORNum);
                    // A COR missing from the table gets FRL -1, which is not 0 and so is treated
                    // as failing.
                    fclOfCor = corRow != null ? corRow.FRL : -1;

                    // If COR number is present in arraylist as valid COR.
                    if (!frl0CORList.Contains(remoteAccessTableRow.COR) && !frlnonzero.Contains(remoteAccessTableRow.COR))
                    {
                        // current cor validation.
                        if (fclOfCor == 0)
                        {
                            // A COR with FRL 0 passes, and later codes using it are not reported.
                            frl0CORList.Add(remoteAccessTableRow.COR);
                        }
                        else
                        {
                            // The first code with a failing COR is reported, and the COR is
                            // remembered so later codes with the same COR fail without another
                            // lookup.
                            frlnonzero.Add(remoteAccessTableRow.COR);
                            result = SATSuccess.Failed;

                            // Create list of barrier codes having invalid COR.
                            if (count < 5)
                            {
                                if (autoStepFailedRecList == null)
                                {
                                    autoStepFailedRecList = remoteAccessTableRow.Barrier_Code;
                                }
                                else
                                {
                                    autoStepFailedRecList = autoStepFailedRecList + ", " + remoteAccessTableRow.Barrier_Code;
                                }
                            }
                            // Incremented whether or not the code made it into the list.
                            count++;

                            // Create report table.
                            CMTables.ReportData.SetCorStepRA.AddSetCorStepRARow(remoteAccessTableRow.Barrier_Code, remoteAccessTableRow.COR, fclOfCor);
                        }
                    }
                    // If we got the corNumber again and it is invalid then increment the count and add barrier code to list.
                    else if (frlnonzero.Contains(remoteAccessTableRow.COR))
                    {
                        result = SATSuccess.Failed;

                        // Create list of barrier codes having invalid COR.
                        if (count < 5)
                        {
                            if (autoStepFailedRecList == null)
                            {
                                autoStepFailedRecList = remoteAccessTableRow.Barrier_Code;
                            }
                            else
                            {
                                autoStepFailedRecList = autoStepFailedRecList + ", " + remoteAccessTableRow.Barrier_Code;
                            }
                        }
                        count++;

                        // Create report table.
                        CMTables.ReportData.SetCorStepRA.AddSetCorStepRARow(remoteAccessTableRow.Barrier_Code, remoteAccessTableRow.COR, fclOfCor);
                    }
                }
            }

            // With only unparsable CORs failing, the list stays null and the record string is just
            // "Barrier Codes: ".
            if (result == SATSuccess.Failed)
            {
                if (count >= 5)
                {
                    // Seven failing codes give the first five followed by "...( 7 records)".
                    // Exactly five failures also get the suffix, "...( 5 records)".
                    autoStepFailedRecList = autoStepFailedRecList + "...( " + count.ToString() + " records)";
                }
                stepFailedRecords = STR_BARRIER_CODE + ": " + autoStepFailedRecList;
            }
            return result;
        }

        /// <summary>
        /// Applies the same COR/FRL classification to the initial configuration. Failing codes go
        /// into ReportFollowupData.SetCorStepRA. No record list is built and stepFailedRecords
        /// stays empty; only the returned result and the report rows matter.
        /// </summary>
        private static SATSuccess CheckCorForBarrierCodesInitialConfig(out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.Success;
            stepFailedRecords = string.Empty;
            ArrayList frl0CORList = new ArrayList();
            ArrayList frlnonzero = new ArrayList();

            // Logger has been taken care in Validate().
            if (CMTables.CMFollowupDataAdapter.CMRemoteAccessTable == null
                || CMTables.CMFollowupDataAdapter.CMRemoteAccessTable.Count < 1
                || CMTables.CMFollowupDataAdapter.CMCOR == null
                || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                    "Check remote access COR settings", "Initial Config: Remote-Access/COR is empty.");
                return SATSuccess.NotAvailable;
            }

            // Set default success.
            result = SATSuccess.Success;

            // For each RA table row for which barrier codes are configured
            foreach (SATFollowupDataset.CMRemoteAccessTableRow remoteAccessTableRow in CMTables.CMFollowupDataAdapter.CMRemoteAccessTable)
            {
                int frlOfCor = 0;
                int iCORNum = -1;
                if (remoteAccessTableRow.Barrier_Code != null && !remoteAccessTableRow.Barrier_Code.Equals(string.Empty))
                {
                    // Get COR number.
                    if (remoteAccessTableRow.COR == null || remoteAccessTableRow.COR.Equals(string.Empty)
                        || !Int32.TryParse(remoteAccessTableRow.COR, out iCORNum))
                    {
                        result = SATSuccess.Failed;
                        continue;
                    }

                    // Find if valid COR is present in original cor table.
                    SATFollowupDataset.CMCORRow corRow = CMTables.CMFollowupDataAdapter.CMCOR.FindByCOR(iCORNum);
                    // As in the current-configuration version, -1 marks a COR missing from the
                    // initial COR table and counts as a non-zero FRL.
                    frlOfCor = corRow != null ? corRow.FRL : -1;
                    // If COR number is present in arraylist as valid COR.
                    if (!frl0CORList.Contains(remoteAccessTableRow.COR) && !frlnonzero.Contains(remoteAccessTableRow.COR))
                    {
                        // Original cor validation.
                        if (frlOfCor == 0)
                        {
                            frl0CORList.Add(remoteAccessTableRow.COR);
                        }
                        else
                        {
                            frlnonzero.Add(remoteAccessTableRow.COR);
                            result = SATSuccess.Failed;

                            // Create report table.
                            CMTables.ReportFollowupData.SetCorStepRA.AddSetCorStepRARow(remoteAccessTableRow.Barrier_Code, remoteAccessTableRow.COR, frlOfCor);
                        }
                    }
                    // If we got the corNumber again and it is invalid then increment the count and add barrier code to list.
                    else if (frlnonzero.Contains(remoteAccessTableRow.COR))
                    {
                        result = SATSuccess.Failed;

                        // Create report table.
                        CMTables.ReportFollowupData.SetCorStepRA.AddSetCorStepRARow(remoteAccessTableRow.Barrier_Code, remoteAccessTableRow.COR, frlOfCor);
                    }
                }
            }
            // Failed when any code had an unparsable or failing COR, Success otherwise,
            // NotAvailable from the guard above.
            return result;
        }

        /// <summary>
        /// Checks the COR of every authorization code in the current configuration. The rules match
        /// the barrier-code check: an empty or non-numeric COR fails, and a COR that is unknown or
        /// has a non-zero FRL fails. The list of codes is capped at five with a count suffix and
        /// prefixed with "Authorization Codes: ". Report rows go to ReportData.SetCorStepAC, with
        /// FRL -1 for an unknown COR.
        /// </summary>
        private static SATSuccess CheckCorForAuthCodesCurrentConfig(out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.Success;
            string autoStepFailedRecList = null;
            ArrayList frl0CORList = new ArrayList();
            ArrayList frlnonzero = new ArrayList();
            stepFailedRecords = string.Empty;

            // Logger has been taken care in Validate().
            if (CMTables.CMTableDataAdapter.CMAuthorizationCode == null
                || CMTables.CMTableDataAdapter.CMAuthorizationCode.Count < 1
                || CMTables.CMTableDataAdapter.CMCOR == null
                || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                    "Check remote access COR settings", "Authorization-codes/COR is empty.");
                result = SATSuccess.NotAvailable;
                return result;
            }
            // Declared after the guard because the NotAvailable path never lists codes.
            int count = 0;                    //used to limit display of records to 5 to avoid flooding the autoaudit results.

            // For each Auth code.
            foreach (SATDataset.CMAuthorizationCodeRow AuthorizationCodeRow in CMTables.CMTableDataAdapter.CMAuthorizationCode)
            {
                int iCORNum = -1;
                // Rows without an authorization code are skipped and cannot affect the result.
                if (AuthorizationCodeRow.AuthCode != null && !AuthorizationCodeRow.AuthCode.Equals(string.Empty))
                {
                    // get COR number.
                    if (AuthorizationCodeRow.COR == null || AuthorizationCodeRow.COR.Equals(string.Empty)
                        || !Int32.TryParse(AuthorizationCodeRow.COR, out iCORNum))
                    {
                        // An unparsable COR fails the check without a report row or list entry.
                        result = SATSuccess.Failed;
                        continue;
                    }

                    // find if cor is present in original cor table.
                    SATDataset.CMCORRow corRow = CMTables.CMTableDataAdapter.CMCOR.FindByCOR(iCORNum);

                    // If COR number is present in arraylist as valid COR.
                    if (!frl0CORList.Contains(AuthorizationCodeRow.COR) && !frlnonzero.Contains(AuthorizationCodeRow.COR))
                    {
                        // original cor validation.
                        if (corRow != null && corRow.FRL == 0)
                        {
                            frl0CORList.Add(AuthorizationCodeRow.COR);
                        }
                        else
                        {
                            frlnonzero.Add(AuthorizationCodeRow.COR);
                        }
                    }

                    // if we got the corNumber again and it is invalid then increment the count and add authorization code to list.
                    if (frlnonzero.Contains(AuthorizationCodeRow.COR))
                    {
                        result = SATSuccess.Failed;
                        // Create list of barrier codes having invalid COR.
                        if (count < 5)
                        {
                            if (autoStepFailedRecList == null)
                            {
                                autoStepFailedRecList = AuthorizationCodeRow.AuthCode;
                            }
                            else
                            {
                                autoStepFailedRecList = autoStepFailedRecList + ", " + AuthorizationCodeRow.AuthCode;
                            }
                        }
                        count++;
                        // Create report table.
                        if (corRow == null)
                        {
                            // An unknown COR is reported with FRL -1, matching the barrier-code
                            // report rows.
                            CMTables.ReportData.SetCorStepAC.AddSetCorStepACRow(AuthorizationCodeRow.AuthCode, AuthorizationCodeRow.COR, -1);
                        }
                        else
                        {
                            CMTables.ReportData.SetCorStepAC.AddSetCorStepACRow(AuthorizationCodeRow.AuthCode, AuthorizationCodeRow.COR, corRow.FRL);
                        }
                    }
                }
            }
            // The string is built only on failure; five or more failing codes add "...( N
            // records)" after the listed ones.
            if (result == SATSuccess.Failed)
            {
                if (count >= 5)
                {
                    autoStepFailedRecList = autoStepFailedRecList + "...( " + count.ToString() + " records)";
                }
                stepFailedRecords = STR_AUTH_CODE + ": " + autoStepFailedRecList;
            }
            return result;
        }

        /// <summary>
        /// Applies the same authorization-code COR rules to the initial configuration and writes
        /// failing codes to ReportFollowupData.SetCorStepAC. No record list is built, and
        /// stepFailedRecords stays empty.
        /// </summary>
        private static SATSuccess CheckCorForAuthCodesInitialConfig(out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.Success;
            ArrayList frl0CORList = new ArrayList();
            ArrayList frlnonzero = new ArrayList();
            stepFailedRecords = string.Empty;

            // Logger has been taken care in Validate().
            if (CMTables.CMFollowupDataAdapter.CMAuthorizationCode == null
                || CMTables.CMFollowupDataAdapter.CMAuthorizationCode.Count < 1
                || CMTables.CMFollowupDataAdapter.CMCOR == null
                || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                    "Check remote access COR settings", "Initial Config: Authorization-codes/COR is empty.");
                result = SATSuccess.NotAvailable;
                return result;
            }

            // For each Auth code.
            foreach (SATFollowupDataset.CMAuthorizationCodeRow AuthorizationCodeRow in CMTables.CMFollowupDataAdapter.CMAuthorizationCode)
            {
                int iCORNum = -1;
                if (AuthorizationCodeRow.AuthCode != null && !AuthorizationCodeRow.AuthCode.Equals(string.Empty))
                {
                    // get COR number.
                    if (AuthorizationCodeRow.COR == null || AuthorizationCodeRow.COR.Equals(string.Empty)
                        || !Int32.TryParse(AuthorizationCodeRow.COR, out iCORNum))
                    {
                        result = SATSuccess.Failed;
                        continue;
                    }

                    // find if cor is present in original cor table.
                    SATFollowupDataset.CMCORRow corRow = CMTables.CMFollowupDataAdapter.CMCOR.FindByCOR(iCORNum);

                    // If COR number is present in arraylist as valid COR.
                    if (!frl0CORList.Contains(AuthorizationCodeRow.COR) && !frlnonzero.Contains(AuthorizationCodeRow.COR))
                    {
                        // original cor validation.
                        if (corRow != null && corRow.FRL == 0)
                        {
                            frl0CORList.Add(AuthorizationCodeRow.COR);
                        }
                        else
                        {
                            frlnonzero.Add(AuthorizationCodeRow.COR);
                        }
                    }

                    // if we got the corNumber again and it is invalid then increment the count and add authorization code to list.
                    if (frlnonzero.Contains(AuthorizationCodeRow.COR))
                    {
                        result = SATSuccess.Failed;

                        // Create report table.
                        if (corRow == null)
                        {
                            CMTables.ReportFollowupData.SetCorStepAC.AddSetCorStepACRow(AuthorizationCodeRow.AuthCode, AuthorizationCodeRow.COR, -1);
                        }
                        else
                        {
                            CMTables.ReportFollowupData.SetCorStepAC.AddSetCorStepACRow(AuthorizationCodeRow.AuthCode, AuthorizationCodeRow.COR, corRow.FRL);
                        }
                    }
                }
            }
            // Failed when any code had an unparsable or failing COR, Success otherwise,
            // NotAvailable from the guard above.
            return result;
        }

        #endregion

        #region COS Related Methods

        /// <summary>
        /// Looks up console permission in the initial configuration's COS-group table by the
        /// composite key (cosGroup, cos). The key order must match the order of the table's
        /// primary-key columns, as DataRowCollection.Find requires. No matching row logs an error
        /// and returns NotAvailable with an empty permission. Otherwise the row's
        /// ConsolePermissions value is returned through the out parameter.
        /// </summary>
        private static SATSuccess GetConsolePermissionForInitialConfig(string cos, string cosGroup, out string consolePermission)
        {
            consolePermission = string.Empty;
            DataRowCollection rows = CMTables.CMFollowupDataAdapter.CMCOSGroup.Rows;
            // The group comes first and the class of service second; swapping them would look up a
            // different key.
            object[] keys = { cosGroup, cos };
            SATFollowupDataset.CMCOSGroupRow cosgroupRow = (SATFollowupDataset.CMCOSGroupRow)rows.Find(keys);
            if (cosgroupRow == null)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                    "Check if Barrier Codes are set to maximum length", "Initial Config: Cos-group is empty.");
                return SATSuccess.NotAvailable;
            }
            // Success here only means a row was found; whether the permission is on is decided by
            // the caller through RuleExecution.IsOn.
            consolePermission = cosgroupRow.ConsolePermissions;
            return SATSuccess.Success;
        }

        /// <summary>
        /// Current-configuration twin of the composite-key lookup, reading
        /// CMTableDataAdapter.CMCOSGroup with the same (cosGroup, cos) key order.
        /// </summary>
        private static SATSuccess GetConsolePermissionForCurrentConfig(string cos, string cosGroup, out string consolePermission)
        {
            consolePermission = string.Empty;
            DataRowCollection rows = CMTables.CMTableDataAdapter.CMCOSGroup.Rows;
            object[] keys = { cosGroup, cos };
            SATDataset.CMCOSGroupRow cosgroupRow = (SATDataset.CMCOSGroupRow)rows.Find(keys);
            if (cosgroupRow == null)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                    "Check if Barrier Codes are set to maximum length", "Cos-group is empty.");
                return SATSuccess.NotAvailable;
            }
            // The permission text is returned as stored; the caller interprets it.
            consolePermission = cosgroupRow.ConsolePermissions;
            return SATSuccess.Success;
        }

        /// <summary>
        /// Looks up console permission in the current COS table by the COS text alone. An unknown
        /// COS returns an empty string rather than an error, and the caller passes that empty
        /// string on to RuleExecution.IsOn.
        /// </summary>
        private static string GetConsolePermissionForCurrentConfig(string cos)
        {
            string strConsolePermission = string.Empty;
            // Find with a single value requires the COS table to have a one-column primary key.
            SATDataset.CMCOSRow cosRow = (SATDataset.CMCOSRow)CMTables.CMTableDataAdapter.CMCOS.Rows.Find(cos);
            if (cosRow != null)
            {
                strConsolePermission = cosRow.ConsolePermissions;
            }
            return strConsolePermission;
        }

        /// <summary>
        /// Initial-configuration twin of the single-key COS lookup; an unknown COS also yields an
        /// empty string here.
        /// </summary>
        private static string GetConsolePermissionForInitialConfig(string cos)
        {
            string strConsolePermission = string.Empty;
            SATFollowupDataset.CMCOSRow cosRow = (SATFollowupDataset.CMCOSRow)CMTables.CMFollowupDataAdapter.CMCOS.Rows.Find(cos);
            if (cosRow != null)
            {
                strConsolePermission = cosRow.ConsolePermissions;
            }
            return strConsolePermission;
        }

        #endregion

        /// <summary>
        /// Answers "is remote access disabled?" for the current configuration. Success means every
        /// status row reads "disabled" in any letter case. Failed means at least one row does not.
        /// NotAvailable means the status table is missing or empty. Every step treats Success and
        /// NotAvailable as reasons to stop, and Failed (remote access enabled) as the signal to go
        /// on checking.
        /// </summary>
        private static SATSuccess CheckRemoteAccessDisabledForCurrentConfig(string stepName)
        {
            // Set default success.
            SATSuccess result = SATSuccess.Success;

            // Status remote-access table.

            // Logger is already handled in Validate().
            if (CMTables.CMTableDataAdapter.CMStatusRemoteAccess == null
                || CMTables.CMTableDataAdapter.CMStatusRemoteAccess.Count < 1)
            {
                // The empty-table case is logged under the caller's step title, so the message
                // shows which step hit it.
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                    stepName, "status remote-access table is empty.");
                // Set appropriate alternative success.
                return SATSuccess.NotAvailable;
            }

            // Stops at the first row that is not disabled. Status rows "disabled" then "enabled"
            // give Failed, and "Disabled" alone gives Success.
            foreach (SATDataset.CMStatusRemoteAccessRow row in CMTables.CMTableDataAdapter.CMStatusRemoteAccess)
            {
                // Lower-casing makes the comparison ignore letter case; any other text, including
                // an empty string, counts as enabled.
                if (!row.RAStauts.ToLower().Equals("disabled"))
                {
                    result = SATSuccess.Failed;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Same disabled test on the initial configuration's status table, with "Initial Config:"
        /// added to the empty-table log message.
        /// </summary>
        private static SATSuccess CheckRemoteAccessDisabledForInitialConfig(string stepName)
        {
            // Set default success.
            SATSuccess result = SATSuccess.Success;

            // Status remote-access table.

            // Logger has been taken care in Validate().
            if (CMTables.CMFollowupDataAdapter.CMStatusRemoteAccess == null
                || CMTables.CMFollowupDataAdapter.CMStatusRemoteAccess.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Remote Access",
                    stepName, "Initial Config: status remote-access table is empty.");
                // Set appropriate alternative success.
                return SATSuccess.NotAvailable;
            }

            // As in the current-configuration version, one row that is not "disabled" is enough to
            // return Failed.
            foreach (SATFollowupDataset.CMStatusRemoteAccessRow statusRemoteAccessRow in CMTables.CMFollowupDataAdapter.CMStatusRemoteAccess)
            {
                if (!statusRemoteAccessRow.RAStauts.ToLower().Equals("disabled"))
                {
                    result = SATSuccess.Failed;
                    break;
                }
            }

            return result;
        }
        #endregion
    }
}
