/*
 * Runs the twelve Limit Calling Permissions audit checks against the configuration data held in
 * the static CMTables datasets, one named step at a time. RunStepForLimitPermissions maps a step
 * title to a private Run...Step method, which returns an SATSuccess result and a short text naming
 * the first failing records. Each step clears its report table and refills it with the failing
 * rows of the current configuration (CMTableDataAdapter into CMTables.ReportData). When
 * RuleExecution.Instance.ExecuteFollowupAudit is set, a step first runs the same check on the
 * initial configuration (CMFollowupDataAdapter into ReportFollowupData). After the current pass it
 * asks RuleExecution.CompareSATFollowupReportDataTables to write the differences into a matching
 * ChangesMade table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.Common.CommonModel;


namespace Galdevia.ProVision.SAT.Model
{
    /// <summary>
    /// Static class with no mutable fields of its own. Every step reads and writes only the shared
    /// CMTables tables and the RuleExecution singleton. Because each step clears its report tables
    /// before filling them, running a step twice rebuilds its rows rather than appending a second
    /// copy. The follow-up pass must run before the current pass inside a step, since the closing
    /// comparison reads the follow-up table that pass has just built.
    /// </summary>
    public static class LimitPermissionsRuleExecution
    {
        /// <summary>
        /// Number of step titles RunStepForLimitPermissions recognises; its switch has exactly
        /// twelve cases, one per private step method below, so the two stay in step only if a new
        /// case also changes this value.
        /// </summary>
        public const int STEP_COUNT = 12;
        /// <summary>
        /// A COR passes the FRL part of RunFRLCallingPartyRestrictionsStep only when its FRL is
        /// below this value. FRL 0 or 1 passes, while FRL 2 and anything higher fails, because the
        /// test is FRL &gt;= FRL_RISK_LIMIT_VAL.
        /// </summary>
        private const Int32 FRL_RISK_LIMIT_VAL = 2;
        #region SVN Notification Fields
        /// <summary>
        /// Report labels for the four violation-notification fields. RunSetSSCStep writes one row
        /// per label, paired with that field's raw value, whenever any of the four fields is n, so
        /// a failing report always lists all four.
        /// </summary>
        private const String FIELD_NAME_LOGIN_VARIFICATION = "SVN Login Violation Notification Enabled";
        private const String FIELD_NAME_REMOTE_ACCESS_VARIFICATION = "SVN Remote Access Violation Notification Enabled";
        private const String FIELD_NAME_AUTH_CODE_VARIFICATION = "SVN Authorization Code Violation Notification Enabled";
        private const String FIELD_NAME_SSC_VARIFICATION = "SVN Station Security Code Violation Notification Enabled";
        #endregion

        #region FAC fields to print in Report.
        /// <summary>
        /// Report labels for the nine feature access codes RunFACAdministrationStep inspects. A
        /// label is written only next to a code whose value is non-empty, so the report lists just
        /// the codes that are administered.
        /// </summary>
        private const String FAC_DATA_ORIG = "DataOriginationAccessCode";
        private const String FAC_DATA_PRIVACY = "DataPrivacyAccessCode";
        private const String FAC_FACILITY_TEST = "FacilityTestCallsAccessCode";
        private const String FAC_ABBR_LIST_1 = "AbbreviatedDialingList1AccessCode";
        private const String FAC_ABBR_LIST_2 = "AbbreviatedDialingList2AccessCode";
        private const String FAC_ABBR_LIST_3 = "AbbreviatedDialingList3AccessCode";
        private const String FAC_CHANGE_COVERAGE = "ChangeCoverageAccessCode";
        private const String FAC_CALL_FWD_BDA = "CallForwardingActivationBusyDA";
        private const String FAC_CALL_FWD_BUSY_DEACTIV = "CallForwardingActivationBusyDeactivation";
        #endregion

        /// <summary>
        /// Display labels for the kinds of record the steps report on. The prefixes the steps put
        /// before their failed-record summaries, such as "CORs: " and "Cos/Cos-groups: ", carry the
        /// same text.
        /// </summary>
        private const String STR_STATION = "Stations";
        private const String STR_TRUNK_GROUP = "Trunk Groups";
        private const String STR_COR = "CORs";
        private const String STR_COS = "Cos/Cos-groups";
        private const String STR_ARS_ANALYSIS = "ARS Analysis Dialed Strings";
        private const String STR_FEATURE_NAMED_EXT = "Off-pbx Telephone Feature Named Extensions";
        private const String STR_CONFIG_SET = "Off-pbx Telephone Configuration Sets";

        /// <summary>
        /// Dispatches on the exact step title, with case and spacing included. A title that matches
        /// no case runs nothing and returns Success with stepFailedRecords set to null rather than
        /// to an empty string, because stepFailed keeps its null start value. Steps that build
        /// record lists fill their text only when the current pass fails. The single-record system
        /// checks (dial tone, SVN notifications, FAC administration and EC500 station security
        /// code) always leave it empty.
        /// </summary>
        public static SATSuccess RunStepForLimitPermissions(String step, out string stepFailedRecords)
        {
            // Stays Success only for an unmatched title; every matched case replaces it with the
            // step's own result.
            SATSuccess success = SATSuccess.Success;
            String stepFailed = null;
            
            switch (step)
            {
                
                case ("Check COS restrictions"):
                    success = LimitPermissionsRuleExecution.RunCOSRestrictionsStep(out stepFailed);
                    break;

                case ("Check FRL and calling party restrictions"):
                    success = LimitPermissionsRuleExecution.RunFRLCallingPartyRestrictionsStep(out stepFailed);
                    break;

                case ("Check Facility Access Trunk Test settings"):
                    success = LimitPermissionsRuleExecution.RunCorFacEnabledStep(out stepFailed);
                    break;

                case ("Check Restriction Override settings in COR"):
                    success = LimitPermissionsRuleExecution.RunRestrictionOverrideStep(out stepFailed);
                    break;

                case ("Check if Dial Tone after AAR/ARS is suppressed"):
                    success = LimitPermissionsRuleExecution.RunSuppressDialToneStep(out stepFailed);
                    break;

                case ("Check if international calls are blocked"):
                    success = LimitPermissionsRuleExecution.RunBlockIntlCallsStep(out stepFailed);
                    break;

                case ("Check Trunk-to-Trunk transfer settings"):
                    success = LimitPermissionsRuleExecution.RunTrunkToTrunkStep(out stepFailed);
                    break;

                case ("Check Station Security code settings"):
                    success = LimitPermissionsRuleExecution.RunSetSSCStep(out stepFailed);
                    break;

                case ("Check if FAC is administered for AAR/ARS"):
                    success = LimitPermissionsRuleExecution.RunFACAdministrationStep(out stepFailed);
                    break;

                case ("Check Calling Number Verification settings for EC500 security"):
                    success = LimitPermissionsRuleExecution.RunEC500CallingNumberVerificationStep(out stepFailed);
                    break;

                case ("Check Station Security Code setting for EC500 security"):
                    success = LimitPermissionsRuleExecution.RunEC500SSCStep(out stepFailed);
                    break;

                case ("Check idle appearance settings for EC500 security"):
                    success = LimitPermissionsRuleExecution.RunEC500FNEStep(out stepFailed);
                    break;

            }
            // Copied only after the switch, because an out parameter must be assigned on every
            // path, including the unmatched-title path.
            stepFailedRecords = stepFailed;
            return success;
        }

        /// <summary>
        /// Run this step & collect all failed records in DataTable.
        /// </summary>
        private static SATSuccess RunCOSRestrictionsStep(out string stepFailedRecords)
        {
            // For every station, checks the COS it uses, either through the COS group found from
            // the station's TN or directly in the COS table. A station fails when any of four
            // forwarding-related flags is on. Each distinct COS or COS group is reported once,
            // however many stations share it. The follow-up pass only builds its report table: the
            // current pass resets success, so the returned value comes from the current
            // configuration alone.
            SATSuccess success = SATSuccess.Success;

            // Set by the VerifyCOSTablesNotEmpty... call. While it is false, the station's TN is
            // used to look up a COS group. While it is true, every station is checked directly
            // against the CMCOS table and no group lookup happens.
            bool empty;
            String stepFailed = null;
            stepFailedRecords = String.Empty;
            // allPass records whether any COS or group failed the flag check. failedCount counts
            // the distinct failing entries in the current pass and drives the five-name cap on
            // stepFailed and the "records" suffix.
            bool allPass = true;
            int failedCount = 0;

            #region Execute for FollowupAudit.
            // Follow-up pass over the initial configuration. Any early return inside it ends the
            // whole step, so the current pass does not run and the current report table keeps its
            // earlier rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Cleared before the emptiness checks, so an early return leaves this table empty
                // rather than stale.
                CMTables.ReportFollowupData.COSRestrictionsStep.Clear();
                // Only FailIncompleteData stops the step here. Any other result stays in success
                // until a station changes it, and the whole value is reset before the current pass
                // anyway.
                success = RuleExecution.VerifyCOSTablesNotEmptyForInitialConfig(out empty);
                if (success == SATSuccess.FailIncompleteData)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check COS restrictions", "Initial Config: Cos/Cos-group/Tenant/System-parameter customer-options is empty.");
                    return success;
                }
                // Without stations there is nothing to map to a COS, so a null or empty station
                // table counts as incomplete data rather than as a pass.
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check COS restrictions", "Station is empty.");
                    return SATSuccess.FailIncompleteData;
                }

                foreach (SATFollowupDataset.CMStationRow station in CMTables.CMFollowupDataAdapter.CMStation)
                {
                    string sCOS = station.COS;
                    string sCosGroup = string.Empty;
                    bool offNet = true;
                    bool exFwdAll = true;
                    bool exFwdBda = true;
                    bool cfEnhanced = true;
                    // All four raw values stay null when neither a COS-group row nor a COS row is
                    // found, and that null is what IsOn then receives.
                    string sValOffNet = null, sValExFwdAll = null, sValExFwdBda = null, sValCfEnh = null;

                    // The group lookup runs only when the COS tables are not flagged empty and the
                    // station has a TN; && short-circuits, so no lookup is made otherwise. If the
                    // lookup reports FailIncompleteData, the station is not flag-checked. Instead
                    // a placeholder row with the text "null" in all four flag columns is added
                    // under the group name it returned.
                    if (empty == false && !string.IsNullOrEmpty(station.TN) && RuleExecution.GetTenantCosGroupForInitialConfig(station.TN, out sCosGroup) == SATSuccess.FailIncompleteData)
                    {
                        // The dedup test keeps one placeholder per group name, even when many
                        // stations on the same tenant hit the same incomplete lookup.
                        success = SATSuccess.FailIncompleteData;
                        // Make Entry in DataTable only it is not already added.
                        if (CMTables.ReportFollowupData.COSRestrictionsStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                            CMTables.ReportFollowupData.COSRestrictionsStep.AddCOSRestrictionsStepRow(sCosGroup, "null", "null", "null", "null");
                    }
                    else
                    {
                        // sCosGroup is still String.Empty here when the lookup was skipped (empty
                        // flag set or no TN) or left the name empty, so those stations fall
                        // through to the plain CMCOS lookup below.
                        if (empty == false && !string.IsNullOrEmpty(sCosGroup))
                        {
                            // Rows.Find with two values matches them against the table's primary
                            // key columns in key order, so this relies on CMCOSGroup being keyed
                            // by group then COS. For example, group "2" with COS "5" finds the row
                            // keyed ("2", "5").
                            SATFollowupDataset.CMCOSGroupRow row = (SATFollowupDataset.CMCOSGroupRow)CMTables.CMFollowupDataAdapter.CMCOSGroup.Rows.Find(new object[] { sCosGroup, sCOS });
                            if (row == null)
                            {
                                RuleExecution.Instance.DoLog(SATSeverity.Warning, "Limit Calling Permissions", "Check COS restrictions", String.Format("Initial Config: COS Group {0}, COS {1} is not defined in config.", sCosGroup, sCOS));
                                // A group that lacks the station's COS logs a warning, sets
                                // FailMissingData for this pass and adds a "null" placeholder row
                                // under the group name. It does not clear allPass.
                                success = SATSuccess.FailMissingData;
                                // Make Entry in DataTable only it is not already added.
                                if (CMTables.ReportFollowupData.COSRestrictionsStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                                    CMTables.ReportFollowupData.COSRestrictionsStep.AddCOSRestrictionsStepRow(sCosGroup, "null", "null", "null", "null");
                                // Skips the flag check for this station, because there are no
                                // values to test.
                                continue;
                            }
                            else
                            {
                                sValOffNet = row.RestrictCallFwdOffNet;
                                sValExFwdAll = row.ExtendedForwardingAll;
                                sValExFwdBda = row.ExtendedForwardingBDA;
                                sValCfEnh = row.CallForwardingEnhanced;
                            }
                        }
                        else
                        {
                            // Plain COS lookup by the station's COS value. A COS with no row here
                            // is not logged and adds no placeholder, and its four values stay
                            // null.
                            SATFollowupDataset.CMCOSRow row = (SATFollowupDataset.CMCOSRow)CMTables.CMFollowupDataAdapter.CMCOS.Rows.Find(sCOS);
                            if (row != null)
                            {
                                sValOffNet = row.RestrictCallFwdOffNet;
                                sValExFwdAll = row.ExtendedForwardingAll;
                                sValExFwdBda = row.ExtendedForwardingBDA;
                                sValCfEnh = row.CallForwardingEnhanced;
                            }
                        }

                        // IsOn turns each raw field text into a flag. Any one flag on is enough to
                        // fail the station; for example, only ExtendedForwardingBDA on still
                        // fails.
                        offNet = RuleExecution.IsOn(sValOffNet);
                        exFwdAll = RuleExecution.IsOn(sValExFwdAll);
                        exFwdBda = RuleExecution.IsOn(sValExFwdBda);
                        cfEnhanced = RuleExecution.IsOn(sValCfEnh);

                        if (offNet || exFwdAll || exFwdBda || cfEnhanced)
                        {
                            // A failing entry is keyed by group name when a group was used,
                            // otherwise by COS. If the station has neither, allPass is still
                            // cleared but no row is added.
                            allPass = false;
                            // Make Entry in DataTable only it is not already added.
                            if (empty == false && !string.IsNullOrEmpty(sCosGroup))
                            {
                                // The LINQ query only tests whether a row with this COS key
                                // already exists. The anonymous { Check = true } projection is
                                // just a non-null marker for FirstOrDefault. For example, three
                                // stations on COS 3 add one row.
                                if (CMTables.ReportFollowupData.COSRestrictionsStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                                    CMTables.ReportFollowupData.COSRestrictionsStep.AddCOSRestrictionsStepRow(sCosGroup, sValOffNet, sValExFwdAll, sValExFwdBda, sValCfEnh);
                            }
                            else if (!string.IsNullOrEmpty(sCOS))
                            {
                                if (CMTables.ReportFollowupData.COSRestrictionsStep.AsEnumerable().Where(records => records.COS == sCOS).Select(records => new { Check = true }).FirstOrDefault() == null)
                                    CMTables.ReportFollowupData.COSRestrictionsStep.AddCOSRestrictionsStepRow(sCOS, sValOffNet, sValExFwdAll, sValExFwdBda, sValCfEnh);
                            }
                        }
                    }
                }
                // Marks the follow-up pass as failed. Because success is replaced at the start of
                // the current pass, only the follow-up report table carries this outcome forward.
                if (allPass == false)
                {
                    success = SATSuccess.FailConfigError;
                }
            }
            #endregion

            #region Execute on Current config
            // Current pass. It starts over with a fresh result and counters, repeats the follow-up
            // logic against CMTableDataAdapter into ReportData, and also collects names for
            // stepFailedRecords.
            success = SATSuccess.Success;
            allPass = true;
            failedCount = 0;


            CMTables.ReportData.COSRestrictionsStep.Clear();
            // As in the follow-up pass, only FailIncompleteData from this check returns early. Any
            // other value stays as the step result unless a station or a flag failure replaces it.
            success = RuleExecution.VerifyCOSTablesNotEmptyForCurrentConfig(out empty);
            if (success == SATSuccess.FailIncompleteData)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check COS restrictions", "Cos/Cos-group/Tenant/System-parameter customer-options is empty.");
                return success;
            }
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check COS restrictions", "Station is empty.");
                return SATSuccess.FailIncompleteData;
            }

            foreach (SATDataset.CMStationRow station in CMTables.CMTableDataAdapter.CMStation)
            {
                string sCOS = station.COS;
                string sCosGroup = string.Empty;
                bool offNet = true;
                bool exFwdAll = true;
                bool exFwdBda = true;
                bool cfEnhanced = true;
                string sValOffNet = null, sValExFwdAll = null, sValExFwdBda = null, sValCfEnh = null;

                // Same tenant-group rule as the follow-up pass, using the current-configuration
                // lookup. Placeholder rows added here are not counted in failedCount and are not
                // named in stepFailed.
                if (empty == false && !string.IsNullOrEmpty(station.TN) && RuleExecution.GetTenantCosGroupForCurrentConfig(station.TN, out sCosGroup) == SATSuccess.FailIncompleteData)
                {
                    success = SATSuccess.FailIncompleteData;
                    // Make Entry in DataTable only it is not already added.
                    if (CMTables.ReportData.COSRestrictionsStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                        CMTables.ReportData.COSRestrictionsStep.AddCOSRestrictionsStepRow(sCosGroup, "null", "null", "null", "null");
                }
                else
                {
                    if (empty == false && !string.IsNullOrEmpty(sCosGroup))
                    {
                        SATDataset.CMCOSGroupRow row = (SATDataset.CMCOSGroupRow)CMTables.CMTableDataAdapter.CMCOSGroup.Rows.Find(new object[] { sCosGroup, sCOS });
                        if (row == null)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.Warning, "Limit Calling Permissions", "Check COS restrictions", String.Format("COS Group {0}, COS {1} is not defined in config.", sCosGroup, sCOS));
                            // A missing group/COS pair also goes uncounted and unnamed. Its
                            // FailMissingData survives to the return only if no station fails the
                            // flag check, because a flag failure later sets FailConfigError.
                            success = SATSuccess.FailMissingData;
                            // Make Entry in DataTable only it is not already added.
                            if (CMTables.ReportData.COSRestrictionsStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                                CMTables.ReportData.COSRestrictionsStep.AddCOSRestrictionsStepRow(sCosGroup, "null", "null", "null", "null");
                            continue;
                        }
                        else
                        {
                            sValOffNet = row.RestrictCallFwdOffNet;
                            sValExFwdAll = row.ExtendedForwardingAll;
                            sValExFwdBda = row.ExtendedForwardingBDA;
                            sValCfEnh = row.CallForwardingEnhanced;
                        }
                    }
                    else
                    {
                        SATDataset.CMCOSRow row = (SATDataset.CMCOSRow)CMTables.CMTableDataAdapter.CMCOS.Rows.Find(sCOS);
                        if (row != null)
                        {
                            sValOffNet = row.RestrictCallFwdOffNet;
                            sValExFwdAll = row.ExtendedForwardingAll;
                            sValExFwdBda = row.ExtendedForwardingBDA;
                            sValCfEnh = row.CallForwardingEnhanced;
                        }
                    }

                    offNet = RuleExecution.IsOn(sValOffNet);
                    exFwdAll = RuleExecution.IsOn(sValExFwdAll);
                    exFwdBda = RuleExecution.IsOn(sValExFwdBda);
                    cfEnhanced = RuleExecution.IsOn(sValCfEnh);

                    if (offNet || exFwdAll || exFwdBda || cfEnhanced)
                    {
                        // The current pass differs from the follow-up pass only in the counting
                        // and naming done inside the two branches below.
                        allPass = false;

                        // Make Entry in DataTable only it is not already added.
                        if (empty == false && !string.IsNullOrEmpty(sCosGroup))
                        {
                            if (CMTables.ReportData.COSRestrictionsStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                            {
                                // failedCount rises only when a new row is added, so it counts
                                // distinct failing COS groups or COSs, not stations. The first
                                // name starts stepFailed, and later ones are appended while
                                // failedCount is at most 5. With seven failures, names 1 to 5 are
                                // kept and names 6 and 7 only raise the count.
                                failedCount++;
                                if (stepFailed == null)
                                {
                                    stepFailed = sCosGroup;
                                }
                                else if (failedCount <= 5)
                                {
                                    stepFailed += ", " + sCosGroup;
                                }

                                CMTables.ReportData.COSRestrictionsStep.AddCOSRestrictionsStepRow(sCosGroup, sValOffNet, sValExFwdAll, sValExFwdBda, sValCfEnh);
                            }
                        }
                        else if (!string.IsNullOrEmpty(sCOS))
                        {
                            // Same distinct-count and five-name rule, keyed by COS when no group
                            // applies. Group names and COS names share one list and one counter.
                            if (CMTables.ReportData.COSRestrictionsStep.AsEnumerable().Where(records => records.COS == sCOS).Select(records => new { Check = true }).FirstOrDefault() == null)
                            {
                                failedCount++;
                                if (stepFailed == null)
                                {
                                    stepFailed = sCOS;
                                }
                                else if (failedCount <= 5)
                                {
                                    stepFailed += ", " + sCOS;
                                }

                                CMTables.ReportData.COSRestrictionsStep.AddCOSRestrictionsStepRow(sCOS, sValOffNet, sValExFwdAll, sValExFwdBda, sValCfEnh);
                            }
                        }
                    }

                }
            }
            // Sets FailConfigError as soon as any COS failed. The follow-up comparison below
            // still runs for this step.
            if (allPass == false)
            {
                // The suffix is added only above five failures. Five failures give five names and
                // no suffix, while seven give "a, b, c, d, e...( 7 records)". The other
                // list-building steps test failedCount >= 5 and so also add the suffix at exactly
                // five.
                if (failedCount > 5)
                {
                    stepFailed += "...( " + failedCount.ToString() + " records)";
                }
                stepFailedRecords = "Cos/Cos-groups: " + stepFailed;
                // FailConfigError replaces any FailIncompleteData or FailMissingData that
                // individual stations set, so a flag failure is what the caller sees when both
                // occur.
                success = SATSuccess.FailConfigError;
            }
            // The comparison runs only in follow-up mode and only when the initial pass recorded
            // at least one row. The ChangesMade table is cleared and refilled only inside this
            // branch.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.COSRestrictionsStep.Count > 0)
            {
                CMTables.ReportFollowupData.COSRestrictionsStepChangesMade.Clear();
                // Arguments are the initial table, the current table and the output table, in that
                // order. A false return is logged as a warning and does not change the step
                // result.
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.COSRestrictionsStep, CMTables.ReportData.COSRestrictionsStep, CMTables.ReportFollowupData.COSRestrictionsStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check COS restrictions", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.COSRestrictionsStep.TableName));
                }
            }

            #endregion
            // Returns FailConfigError if any COS or group failed. Otherwise it returns the last
            // FailIncompleteData or FailMissingData a station set, and failing that, the result of
            // the COS-table check.
            return success;
        }

        /// <summary>
        /// The COR FRL must be below the risk limit and Calling Party Restrictions must not be none.
        /// </summary>
        private static SATSuccess RunFRLCallingPartyRestrictionsStep(out string stepFailedRecords)
        {
            // Walks the list of used CORs, not every defined COR. It reports each one whose
            // calling-party restrictions are none or whose FRL is at or above FRL_RISK_LIMIT_VAL.
            // A used COR with no definition row also fails, reported with "null" in both value
            // columns. For example, FRL 1 with restrictions outward passes, FRL 3 fails, and FRL 0
            // with none fails.
            SATSuccess success = SATSuccess.Success;
            String stepFailed = null;
            stepFailedRecords = String.Empty;
            int failedCount;

            #region Execute for FollowupAudit.
            // The follow-up pass builds no name list. Rows are added without an existence check,
            // one per used-COR entry.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                CMTables.ReportFollowupData.FRLCallingPartyRestrictionsStep.Clear();
                // The used-COR list drives both passes, so an empty list means there is nothing to
                // judge, and the step returns FailIncompleteData.
                if (CMTables.CMFollowupDataAdapter.CMCORUsed == null || CMTables.CMFollowupDataAdapter.CMCORUsed.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check FRL and calling party restrictions", "Initial Config: List cor used is empty.");
                    return SATSuccess.FailIncompleteData;
                }
                foreach (SATFollowupDataset.CMCORUsedRow corUsed in CMTables.CMFollowupDataAdapter.CMCORUsed)
                {
                    // The COR-table emptiness check sits inside the loop, so it runs once per used
                    // COR. An empty COR table returns on the first entry, before any row is added.
                    int InitialCor = corUsed.COR;
                    //Get COR by assosiated Cor

                    if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count == 0)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check FRL and calling party restrictions", "Initial Config: COR is empty.");
                        return SATSuccess.FailIncompleteData;
                    }
                    // FindByCOR is the typed-dataset lookup on the COR key. A null result means
                    // the used COR has no definition row in this configuration.
                    SATFollowupDataset.CMCORRow corRow = CMTables.CMFollowupDataAdapter.CMCOR.FindByCOR(InitialCor);
                    if (corRow == null)
                    {
                        // A used but undefined COR counts as a configuration error, not as missing
                        // data, unlike the COS-group case in the COS restrictions step.
                        success = SATSuccess.FailConfigError;
                        CMTables.ReportFollowupData.FRLCallingPartyRestrictionsStep.AddFRLCallingPartyRestrictionsStepRow(InitialCor.ToString(), "null", "null");
                        continue;
                    }
                    // Equals with CurrentCultureIgnoreCase matches none in any letter case, such
                    // as None or NONE. The condition is an OR, so either a none restriction or a
                    // high FRL alone is enough to fail.
                    if (corRow.CallingPartyRestrictions.Equals("none", StringComparison.CurrentCultureIgnoreCase) || corRow.FRL >= FRL_RISK_LIMIT_VAL)
                    {
                        success = SATSuccess.FailConfigError;
                        CMTables.ReportFollowupData.FRLCallingPartyRestrictionsStep.AddFRLCallingPartyRestrictionsStepRow(InitialCor.ToString(), corRow.FRL.ToString(), corRow.CallingPartyRestrictions);
                    }
                }
            }
            #endregion
            #region Execute on Current config
            // Current pass. The result and counter start over, and the follow-up result is
            // discarded from the return value.
            success = SATSuccess.Success;
            failedCount = 0;


            CMTables.ReportData.FRLCallingPartyRestrictionsStep.Clear();
            if (CMTables.CMTableDataAdapter.CMCORUsed == null || CMTables.CMTableDataAdapter.CMCORUsed.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check FRL and calling party restrictions", "List cor used is empty.");
                return SATSuccess.FailIncompleteData;
            }
            foreach (SATDataset.CMCORUsedRow corUsed in CMTables.CMTableDataAdapter.CMCORUsed)
            {
                int InitialCor = corUsed.COR;
                //Get COR by assosiated Cor

                if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count == 0)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check FRL and calling party restrictions", "COR is empty.");
                    return SATSuccess.FailIncompleteData;
                }
                SATDataset.CMCORRow corRow = CMTables.CMTableDataAdapter.CMCOR.FindByCOR(InitialCor);
                if (corRow == null)
                {
                    success = SATSuccess.FailConfigError;
                    // The cap test runs before the increment, so failures 1 to 5 are named and the
                    // sixth onward only raise failedCount. For example, eight failures name five
                    // CORs.
                    if (failedCount < 5)
                    {
                        if (stepFailed == null)
                        {
                            stepFailed = InitialCor.ToString();
                        }
                        else
                        {
                            stepFailed += ", " + InitialCor.ToString();
                        }
                    }
                    failedCount++;
                    // Missing definitions share failedCount and the name list with rule failures,
                    // so both kinds appear together in the summary.
                    CMTables.ReportData.FRLCallingPartyRestrictionsStep.AddFRLCallingPartyRestrictionsStepRow(InitialCor.ToString(), "null", "null");
                    continue;
                }
                if (corRow.CallingPartyRestrictions.Equals("none", StringComparison.CurrentCultureIgnoreCase) || corRow.FRL >= FRL_RISK_LIMIT_VAL)
                {
                    success = SATSuccess.FailConfigError;
                    if (failedCount < 5)
                    {
                        if (stepFailed == null)
                        {
                            stepFailed = InitialCor.ToString();
                        }
                        else
                        {
                            stepFailed += ", " + InitialCor.ToString();
                        }
                    }
                    failedCount++;
                    CMTables.ReportData.FRLCallingPartyRestrictionsStep.AddFRLCallingPartyRestrictionsStepRow(InitialCor.ToString(), corRow.FRL.ToString(), corRow.CallingPartyRestrictions);
                }
            }
            if (success == SATSuccess.FailConfigError)
            {
                // >= 5 also adds the suffix at exactly five failures. CORs 1, 2, 3, 4 and 5
                // failing give "1, 2, 3, 4, 5...( 5 records)".
                if (failedCount >= 5)
                {
                    stepFailed += "...( " + failedCount.ToString() + " records)";
                }
                stepFailedRecords = "CORs: " + stepFailed;
            }
            // The comparison is skipped when the initial configuration had no failing CORs, even
            // if the current one has some.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.FRLCallingPartyRestrictionsStep.Count > 0)
            {
                CMTables.ReportFollowupData.FRLCallingPartyRestrictionsStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.FRLCallingPartyRestrictionsStep, CMTables.ReportData.FRLCallingPartyRestrictionsStep, CMTables.ReportFollowupData.FRLCallingPartyRestrictionsStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check FRL and calling party restrictions", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.FRLCallingPartyRestrictionsStep.TableName));
                }
            }
            #endregion
            return success;
        }

        /// <summary>
        /// Facility Access Trunk Test field should be n.
        /// </summary>
        private static SATSuccess RunCorFacEnabledStep(out string stepFailedRecords)
        {
            // Checks every defined COR, used or not, and fails each whose FacilityAccessTrunkTest
            // is exactly the lowercase string y. Because == compares ordinally, any other text
            // passes, including an uppercase Y or an empty value.
            SATSuccess success = SATSuccess.Success;
            String stepFailed = null;
            stepFailedRecords = String.Empty;
            int failedCount = 0;

            #region Execute for FollowupAudit.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Here the emptiness check comes before the report table is cleared, so the clear
                // below runs only when COR data exists.
                if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count == 0)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Facility Access Trunk Test settings", "Initial Config: COR is empty.");
                    return SATSuccess.FailIncompleteData;
                }
                CMTables.ReportFollowupData.CorFacEnabledStep.Clear();

                foreach (SATFollowupDataset.CMCORRow row in CMTables.CMFollowupDataAdapter.CMCOR)
                {
                    // Each matching COR adds one row holding its number and the y value. No dedup
                    // is needed because each COR appears once in the COR table.
                    if (row.FacilityAccessTrunkTest == "y")
                    {
                        success = SATSuccess.FailConfigError;
                        CMTables.ReportFollowupData.CorFacEnabledStep.AddCorFacEnabledStepRow(row.COR.ToString(), row.FacilityAccessTrunkTest);
                    }
                }
            }
            #endregion

            #region Execute on Current config
            // Current pass. An empty current COR table returns FailIncompleteData before
            // failedCount is reset or the report table is cleared.
            success = SATSuccess.Success;
            if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count == 0)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Facility Access Trunk Test settings", "COR is empty.");
                success = SATSuccess.FailIncompleteData;
                return success;
            }

            failedCount = 0;
            CMTables.ReportData.CorFacEnabledStep.Clear();

            foreach (SATDataset.CMCORRow row in CMTables.CMTableDataAdapter.CMCOR)
            {
                if (row.FacilityAccessTrunkTest == "y")
                {
                    success = SATSuccess.FailConfigError;
                    // Five-name cap, as in the FRL step: the first five failing COR numbers are
                    // named, and the rest only raise the count.
                    if (failedCount < 5)
                    {
                        if (stepFailed == null)
                        {
                            stepFailed = row.COR.ToString();
                        }
                        else
                        {
                            stepFailed += ", " + row.COR.ToString();
                        }
                    }
                    failedCount++;
                    CMTables.ReportData.CorFacEnabledStep.AddCorFacEnabledStepRow(row.COR.ToString(), row.FacilityAccessTrunkTest);
                }
            }
            if (success == SATSuccess.FailConfigError)
            {
                // At five or more failures the total count is appended after the names.
                if (failedCount >= 5)
                {
                    stepFailed += "...( " + failedCount.ToString() + " records)";
                }
                stepFailedRecords = "CORs: " + stepFailed;
            }

            // The comparison runs only when the initial configuration had at least one COR with
            // the test enabled.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.CorFacEnabledStep.Count > 0)
            {
                CMTables.ReportFollowupData.CorFacEnabledStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.CorFacEnabledStep, CMTables.ReportData.CorFacEnabledStep, CMTables.ReportFollowupData.CorFacEnabledStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check Facility Access Trunk Test settings", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.CorFacEnabledStep.TableName));
                }
            }
            #endregion
            return success;
        }

        /// <summary>
        /// Restriction Override field should not be all.
        /// </summary>
        private static SATSuccess RunRestrictionOverrideStep(out string stepFailedRecords)
        {
            // Looks only at used CORs and fails those whose RestrictionOverride equals all in any
            // letter case. Unlike the FRL step, a used COR with no definition row is skipped
            // without a report row or log entry. Both the COR table and the used-COR list must be
            // non-empty before each pass runs.
            SATSuccess success = SATSuccess.Success;
            String stepFailed = null;
            stepFailedRecords = String.Empty;
            int failedCount = 0;

            #region Execute for FollowupAudit.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // One combined check covers both tables. Either one missing or empty returns
                // FailIncompleteData with the same log text.
                if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count == 0 || CMTables.CMFollowupDataAdapter.CMCORUsed == null || CMTables.CMFollowupDataAdapter.CMCORUsed.Count == 0)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Restriction Override settings in COR", "Initial Config: COR/List cor used is empty.");
                    return SATSuccess.FailIncompleteData;
                }
                
                CMTables.ReportFollowupData.RestrictionOverrideStep.Clear();

                foreach (SATFollowupDataset.CMCORUsedRow corUsed in CMTables.CMFollowupDataAdapter.CMCORUsed)
                {
                    int InitialCor = corUsed.COR;
                    SATFollowupDataset.CMCORRow row = CMTables.CMFollowupDataAdapter.CMCOR.FindByCOR(InitialCor);
                    // The null check comes first, so && stops before RestrictionOverride is read
                    // on a missing row.
                    if (row != null && row.RestrictionOverride.Equals("all", StringComparison.CurrentCultureIgnoreCase))
                    {
                        success = SATSuccess.FailConfigError;
                        CMTables.ReportFollowupData.RestrictionOverrideStep.AddRestrictionOverrideStepRow(row.COR.ToString(), row.Description, row.RestrictionOverride);
                    }
                }
            }
            #endregion

            #region Execute on Current config
            // Current pass, with the same rule applied to CMTableDataAdapter and names collected
            // for stepFailedRecords.
            success = SATSuccess.Success;
            if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count == 0 || CMTables.CMTableDataAdapter.CMCORUsed == null || CMTables.CMTableDataAdapter.CMCORUsed.Count == 0)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Restriction Override settings in COR", "COR/List cor used is empty.");
                success = SATSuccess.FailIncompleteData;
                return success;
            }
            failedCount = 0;
            CMTables.ReportData.RestrictionOverrideStep.Clear();

            foreach (SATDataset.CMCORUsedRow corUsed in CMTables.CMTableDataAdapter.CMCORUsed)
            {
                int InitialCor = corUsed.COR;
                //Get COR by assosiated Cor
                SATDataset.CMCORRow row = CMTables.CMTableDataAdapter.CMCOR.FindByCOR(InitialCor);
                // Same rule as the follow-up pass. For example, a used COR with override All
                // fails, while one with none or a specific COR number passes.
                if (row != null && row.RestrictionOverride.Equals("all", StringComparison.CurrentCultureIgnoreCase) )
                {
                    success = SATSuccess.FailConfigError;
                    if (failedCount < 5)
                    {
                        if (stepFailed == null)
                        {
                            stepFailed = row.COR.ToString();
                        }
                        else
                        {
                            stepFailed += ", " + row.COR.ToString();
                        }
                    }
                    failedCount++;
                    // Each row records the COR number, its Description and the offending override
                    // value.
                    CMTables.ReportData.RestrictionOverrideStep.AddRestrictionOverrideStepRow(row.COR.ToString(), row.Description, row.RestrictionOverride);
                }
            }
            if (success == SATSuccess.FailConfigError)
            {
                // Five failures already trigger the "...( 5 records)" suffix, because the test is
                // >= 5.
                if (failedCount >= 5)
                {
                    stepFailed += "...( " + failedCount.ToString() + " records)";
                }
                stepFailedRecords = "CORs: " + stepFailed;
            }
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.RestrictionOverrideStep.Count > 0)
            {
                CMTables.ReportFollowupData.RestrictionOverrideStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.RestrictionOverrideStep, CMTables.ReportData.RestrictionOverrideStep, CMTables.ReportFollowupData.RestrictionOverrideStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check Restriction Override settings in COR", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.RestrictionOverrideStep.TableName));
                }
            }
            #endregion
            return success;
        }

        /// <summary>
        /// The Dial Tone Required field must be n, so that there is no distinction from a dial tone standpoint between a local and a remote destination.
        /// </summary>
        private static SATSuccess RunSuppressDialToneStep(out string stepFailedRecords)
        {
            // Reads only the first row of the system-parameter features table as the system-wide
            // record. The step fails when AARARSDialToneRequired is exactly y; any other text,
            // including Y, passes. No record names are collected, so stepFailedRecords stays empty
            // even on failure.
            SATSuccess success = SATSuccess.Success;
            stepFailedRecords = String.Empty;

            #region Execute for FollowupAudit.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // An empty features table ends the step with FailIncompleteData before First() is
                // reached.
                if (CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures == null || CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check if Dial Tone after AAR/ARS is suppressed", "Initial Config: System-parameter Features is empty.");
                    return SATSuccess.FailIncompleteData;
                }
                CMTables.ReportFollowupData.SuppressDialToneStep.Clear();
                // First() throws on an empty sequence; the Count check above ensures at least one
                // row.
                SATFollowupDataset.CMSystemParametersFeaturesRow row = CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures.First();
                // At most one row is added, holding the raw y value.
                if (row.AARARSDialToneRequired == "y")
                {
                    success = SATSuccess.FailConfigError;
                    CMTables.ReportFollowupData.SuppressDialToneStep.AddSuppressDialToneStepRow(row.AARARSDialToneRequired);
                }
            }
            #endregion

            #region Execute on Current config
            // Current pass over the same single record in the current configuration.
            success = SATSuccess.Success;
            if (CMTables.CMTableDataAdapter.CMSystemParametersFeatures == null || CMTables.CMTableDataAdapter.CMSystemParametersFeatures.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check if Dial Tone after AAR/ARS is suppressed", "System-parameter Features is empty.");
                return SATSuccess.FailIncompleteData;
            }
            CMTables.ReportData.SuppressDialToneStep.Clear();
            SATDataset.CMSystemParametersFeaturesRow currentConfigRow = CMTables.CMTableDataAdapter.CMSystemParametersFeatures.First();
            if (currentConfigRow.AARARSDialToneRequired == "y")
            {
                success = SATSuccess.FailConfigError;
                CMTables.ReportData.SuppressDialToneStep.AddSuppressDialToneStepRow(currentConfigRow.AARARSDialToneRequired);
            }
            // The comparison runs only when the initial configuration also required dial tone,
            // because only then does the follow-up table hold a row.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.SuppressDialToneStep.Count > 0)
            {
                CMTables.ReportFollowupData.SuppressDialToneStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.SuppressDialToneStep, CMTables.ReportData.SuppressDialToneStep, CMTables.ReportFollowupData.SuppressDialToneStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check if Dial Tone after AAR/ARS is suppressed", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.SuppressDialToneStep.TableName));
                }
            }
            #endregion
            return success;
        }

        /// <summary>
        /// International calls must be denied in ARS Analysis.
        /// </summary>
        private static SATSuccess RunBlockIntlCallsStep(out string stepFailedRecords)
        {
            // Scans every ARS analysis row. A row fails when its CallType is exactly intl and its
            // RoutePattern is anything other than Deny, compared without regard to case. Rows of
            // other call types are ignored whatever their route. For example, intl with route 1
            // fails, intl with DENY passes, and INTL with route 1 passes because the CallType test
            // is case-sensitive.
            SATSuccess success = SATSuccess.Success;
            String stepFailed = null;
            stepFailedRecords = String.Empty;
            int failedCount = 0;

            #region Execute for FollowupAudit.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Without ARS rows there is nothing to check, so an empty or missing table is
                // incomplete data.
                if ((CMTables.CMFollowupDataAdapter.CMArsAnalysis == null || CMTables.CMFollowupDataAdapter.CMArsAnalysis.Count < 1))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check if international calls are blocked", "Initial Config: Ars Analysis is empty.");
                    return SATSuccess.FailIncompleteData;
                }
                CMTables.ReportFollowupData.BlockIntlCallsStep.Clear();

                foreach (SATFollowupDataset.CMArsAnalysisRow row in CMTables.CMFollowupDataAdapter.CMArsAnalysis)
                {
                    // RoutePattern is compared with CurrentCultureIgnoreCase, while CallType uses
                    // ordinal ==, so only the route part tolerates case differences.
                    if (row.CallType == "intl" && !row.RoutePattern.Equals("Deny", StringComparison.CurrentCultureIgnoreCase))
                    {
                        success = SATSuccess.FailConfigError;
                        CMTables.ReportFollowupData.BlockIntlCallsStep.AddBlockIntlCallsStepRow(row.DialedString, row.CallType, row.RoutePattern);
                    }
                }
            }
            #endregion

            #region Execute on Current config
            // Current pass. It names failing rows by their dialed string for the summary.
            success = SATSuccess.Success;
            if ((CMTables.CMTableDataAdapter.CMArsAnalysis == null || CMTables.CMTableDataAdapter.CMArsAnalysis.Count < 1))
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check if international calls are blocked", "Ars Analysis is empty.");
                return SATSuccess.FailIncompleteData;
            }

            failedCount = 0;
            CMTables.ReportData.BlockIntlCallsStep.Clear();

            foreach (SATDataset.CMArsAnalysisRow row in CMTables.CMTableDataAdapter.CMArsAnalysis)
            {
                if (row.CallType == "intl" && !row.RoutePattern.Equals("Deny", StringComparison.CurrentCultureIgnoreCase))
                {
                    success = SATSuccess.FailConfigError;
                    // The first five failing dialed strings are named; the sixth onward only raise
                    // failedCount.
                    if (failedCount < 5)
                    {
                        if (stepFailed == null)
                        {
                            stepFailed = row.DialedString;
                        }
                        else
                        {
                            stepFailed += ", " + row.DialedString;
                        }
                    }
                    failedCount++;
                    CMTables.ReportData.BlockIntlCallsStep.AddBlockIntlCallsStepRow(row.DialedString, row.CallType, row.RoutePattern);
                }
            }
            if (success == SATSuccess.FailConfigError)
            {
                if (failedCount >= 5)
                {
                    stepFailed += "...( " + failedCount.ToString() + " records)";
                }
                // The summary prefix matches the STR_ARS_ANALYSIS label.
                stepFailedRecords = "ARS Analysis Dialed Strings: " + stepFailed;
            }
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.BlockIntlCallsStep.Count > 0)
            {
                CMTables.ReportFollowupData.BlockIntlCallsStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.BlockIntlCallsStep, CMTables.ReportData.BlockIntlCallsStep, CMTables.ReportFollowupData.BlockIntlCallsStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check if international calls are blocked", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.BlockIntlCallsStep.TableName));
                }
            }
            #endregion
            return success;
        }

        /// <summary>
        /// Trunk-to-trunk transfers should be disabled system wide and by COS.
        /// </summary>
        private static SATSuccess RunTrunkToTrunkStep(out string stepFailedRecords)
        {
            // Combines a system-wide check (TrunkToTrunkTransfer equal to all, in any case) with
            // the per-station COS check from the COS restrictions step, applied to
            // TrkToTrkTransferOverride. failCosRestrict keeps the COS-table check result separate
            // from success, so the system-wide failure recorded in success is not overwritten by
            // that check.
            SATSuccess success = SATSuccess.Success, failCosRestrict = SATSuccess.Success;
            String stepFailed = null;
            stepFailedRecords = String.Empty;
            // Same meaning as in the COS restrictions step: false enables the tenant COS-group
            // lookup, and true sends every station straight to the CMCOS table.
            bool empty;
            bool allPass = true;
            int failedCount = 0;

            #region Execute for FollowupAudit.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // The system-features check runs before the COS tables are examined, so a missing
                // features table ends the step even when COS data is present.
                if ((CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures == null || CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures.Count < 1))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Trunk-to-Trunk transfer settings", "Initial Config: System-parameter features is empty.");
                    return SATSuccess.FailIncompleteData;
                }
                CMTables.ReportFollowupData.TrunkToTrunkStep.Clear();
                CMTables.ReportFollowupData.TrunkToTrunkStepCOS.Clear();
                SATFollowupDataset.CMSystemParametersFeaturesRow systemFeaturesRow = CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures.First();
                // A system-wide all fails the step and adds one row to TrunkToTrunkStep. COS
                // failures go to the separate TrunkToTrunkStepCOS table.
                if (systemFeaturesRow.TrunkToTrunkTransfer.Equals("all", StringComparison.CurrentCultureIgnoreCase))
                {
                    success = SATSuccess.FailConfigError;
                    CMTables.ReportFollowupData.TrunkToTrunkStep.AddTrunkToTrunkStepRow(systemFeaturesRow.TrunkToTrunkTransfer);
                }
                
                // An incomplete COS-table result returns at once, even after a system-wide failure
                // has been recorded, so FailIncompleteData takes priority.
                failCosRestrict = RuleExecution.VerifyCOSTablesNotEmptyForInitialConfig(out empty);
                if (failCosRestrict == SATSuccess.FailIncompleteData)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Trunk-to-Trunk transfer settings", "Initial Config: Cos/Cos-group/Tenant/System-parameter customer-options is empty.");
                    return failCosRestrict;
                }
                // Stations map onto COS entries, so an empty station table is reported as
                // incomplete data.
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Trunk-to-Trunk transfer settings", "Initial Config: Station is empty.");
                    return SATSuccess.FailIncompleteData;
                }

                foreach (SATFollowupDataset.CMStationRow station in CMTables.CMFollowupDataAdapter.CMStation)
                {
                    string sCOS = station.COS;
                    string sCosGroup = string.Empty;
                    // Stays null when no group or COS row is found, and that null is what IsOn
                    // receives.
                    string sValPass = null;

                    // The existence checks in this step read the COS column by name and cast it to
                    // string. A group lookup that reports FailIncompleteData adds a single "null"
                    // placeholder per group name and skips the override check.
                    if (empty == false && !string.IsNullOrEmpty(station.TN) && RuleExecution.GetTenantCosGroupForInitialConfig(station.TN, out sCosGroup) == SATSuccess.FailIncompleteData)
                    {
                        success = SATSuccess.FailIncompleteData;
                        // Make Entry in DataTable only it is not already added.
                        if (CMTables.ReportFollowupData.TrunkToTrunkStepCOS.AsEnumerable().Where(records => (string)records["COS"] == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                            CMTables.ReportFollowupData.TrunkToTrunkStepCOS.AddTrunkToTrunkStepCOSRow(sCosGroup, "null");
                    }
                    else
                    {
                        // A missing group/COS pair logs a warning, sets FailMissingData, adds a
                        // placeholder and skips the station, as in the COS restrictions step.
                        if (empty == false && !string.IsNullOrEmpty(sCosGroup))
                        {
                            SATFollowupDataset.CMCOSGroupRow row = (SATFollowupDataset.CMCOSGroupRow)CMTables.CMFollowupDataAdapter.CMCOSGroup.Rows.Find(new object[] { sCosGroup, sCOS });
                            if (row == null)
                            {
                                RuleExecution.Instance.DoLog(SATSeverity.Warning, "Limit Calling Permissions", "Check Trunk-to-Trunk transfer settings", String.Format("Initial Config: COS Group {0}, COS {1} is not defined in config.", sCosGroup, sCOS));
                                success = SATSuccess.FailMissingData;
                                // Make Entry in DataTable only it is not already added.
                                if (CMTables.ReportFollowupData.TrunkToTrunkStepCOS.AsEnumerable().Where(records => (string)records["COS"] == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                                    CMTables.ReportFollowupData.TrunkToTrunkStepCOS.AddTrunkToTrunkStepCOSRow(sCosGroup, "null");
                                continue;
                            }
                            else
                            {
                                sValPass = row.TrkToTrkTransferOverride;
                            }
                        }
                        else
                        {
                            SATFollowupDataset.CMCOSRow row = (SATFollowupDataset.CMCOSRow)CMTables.CMFollowupDataAdapter.CMCOS.Rows.Find(sCOS);
                            if (row != null)
                            {
                                sValPass = row.TrkToTrkTransferOverride;
                            }
                        }
                        // Only the override flag is checked. A station fails when IsOn reports it
                        // on, and the row is keyed by group name or, failing that, by COS.
                        if (RuleExecution.IsOn(sValPass))
                        {
                            allPass = false;
                            // Make Entry in DataTable only it is not already added.
                            if (empty == false && !string.IsNullOrEmpty(sCosGroup))
                            {
                                // The existence check keeps one row per COS or group, however many
                                // stations share it.
                                if (CMTables.ReportFollowupData.TrunkToTrunkStepCOS.AsEnumerable().Where(records => (string)records["COS"] == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                                    CMTables.ReportFollowupData.TrunkToTrunkStepCOS.AddTrunkToTrunkStepCOSRow(sCosGroup, sValPass);
                            }
                            else if (!string.IsNullOrEmpty(sCOS))
                            {
                                if (CMTables.ReportFollowupData.TrunkToTrunkStepCOS.AsEnumerable().Where(records => (string)records["COS"] == sCOS).Select(records => new { Check = true }).FirstOrDefault() == null)
                                    CMTables.ReportFollowupData.TrunkToTrunkStepCOS.AddTrunkToTrunkStepCOSRow(sCOS, sValPass);
                            }
                        }
                    }
                }
                // Follow-up result only; success is reset at the start of the current pass below.
                if (allPass == false)
                {
                    success = SATSuccess.FailConfigError;
                }
            }
            #endregion

            #region Execute on Current config
            // Current pass. allPass is reset, but failedCount is still 0 here because the
            // follow-up pass never increments it.
            success = SATSuccess.Success;
            allPass = true;
            if ((CMTables.CMTableDataAdapter.CMSystemParametersFeatures == null || CMTables.CMTableDataAdapter.CMSystemParametersFeatures.Count < 1))
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Trunk-to-Trunk transfer settings", "System-parameter features is empty.");
                return SATSuccess.FailIncompleteData;
            }

            CMTables.ReportData.TrunkToTrunkStep.Clear();
            CMTables.ReportData.TrunkToTrunkStepCOS.Clear();
            SATDataset.CMSystemParametersFeaturesRow currentConfigRow = CMTables.CMTableDataAdapter.CMSystemParametersFeatures.First();
            // Same case-insensitive system-wide test on the current configuration.
            if (currentConfigRow.TrunkToTrunkTransfer.Equals("all", StringComparison.CurrentCultureIgnoreCase))
            {
                // A system-wide all sets FailConfigError but adds nothing to stepFailed. When
                // every COS passes, the summary stays empty. A later FailIncompleteData or
                // FailMissingData from a station replaces this value.
                success = SATSuccess.FailConfigError;
                CMTables.ReportData.TrunkToTrunkStep.AddTrunkToTrunkStepRow(currentConfigRow.TrunkToTrunkTransfer);
            }
            // Checked after the system-wide test, so an incomplete COS table returns
            // FailIncompleteData even when the system-wide setting already failed.
            failCosRestrict = RuleExecution.VerifyCOSTablesNotEmptyForCurrentConfig(out empty);
            stepFailedRecords = string.Empty;
            if (failCosRestrict == SATSuccess.FailIncompleteData)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Trunk-to-Trunk transfer settings", "Cos/Cos-group/Tenant/System-parameter customer-options is empty.");
                return failCosRestrict;
            }
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Trunk-to-Trunk transfer settings", "Station is empty.");
                return SATSuccess.FailIncompleteData;
            }
            foreach (SATDataset.CMStationRow station in CMTables.CMTableDataAdapter.CMStation)
            {
                string sCOS = station.COS;
                string sCosGroup = string.Empty;
                string sValPass = null;

                // Same tenant-group placeholder rule as the follow-up pass. These rows are not
                // counted or named.
                if (empty == false && !string.IsNullOrEmpty(station.TN) && RuleExecution.GetTenantCosGroupForCurrentConfig(station.TN, out sCosGroup) == SATSuccess.FailIncompleteData)
                {
                    success = SATSuccess.FailIncompleteData;
                    // Make Entry in DataTable only it is not already added.
                    if (CMTables.ReportData.TrunkToTrunkStepCOS.AsEnumerable().Where(records => (string)records["COS"] == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                        CMTables.ReportData.TrunkToTrunkStepCOS.AddTrunkToTrunkStepCOSRow(sCosGroup, "null");
                }
                else
                {
                    if (empty == false && !string.IsNullOrEmpty(sCosGroup))
                    {
                        SATDataset.CMCOSGroupRow row = (SATDataset.CMCOSGroupRow)CMTables.CMTableDataAdapter.CMCOSGroup.Rows.Find(new object[] { sCosGroup, sCOS });
                        if (row == null)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.Warning, "Limit Calling Permissions", "Check Trunk-to-Trunk transfer settings", String.Format("COS Group {0}, COS {1} is not defined in config.", sCosGroup, sCOS));
                            // Uncounted FailMissingData case. It holds only if no station fails
                            // the override check and no later station sets another status.
                            success = SATSuccess.FailMissingData;
                            // Make Entry in DataTable only it is not already added.
                            if (CMTables.ReportData.TrunkToTrunkStepCOS.AsEnumerable().Where(records => (string)records["COS"] == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                                CMTables.ReportData.TrunkToTrunkStepCOS.AddTrunkToTrunkStepCOSRow(sCosGroup, "null");
                            continue;
                        }
                        else
                        {
                            sValPass = row.TrkToTrkTransferOverride;
                        }
                    }
                    else
                    {
                        SATDataset.CMCOSRow row = (SATDataset.CMCOSRow)CMTables.CMTableDataAdapter.CMCOS.Rows.Find(sCOS);
                        if (row != null)
                        {
                            sValPass = row.TrkToTrkTransferOverride;
                        }
                    }

                    if (RuleExecution.IsOn(sValPass))
                    {
                        // allPass is cleared even when the station has no group or COS, in which
                        // case no row is added.
                        allPass = false;
                        // Make Entry in DataTable only it is not already added.
                        if (empty == false && !string.IsNullOrEmpty(sCosGroup))
                        {
                            if (CMTables.ReportData.TrunkToTrunkStepCOS.AsEnumerable().Where(records => (string)records["COS"] == sCosGroup).Select(records => new { Check = true }).FirstOrDefault() == null)
                            {
                                // Counting mirrors the COS restrictions step. failedCount rises
                                // once per new distinct row, names are appended while it is at
                                // most 5, and the suffix below appears only above five.
                                failedCount++;
                                if (stepFailed == null)
                                {
                                    stepFailed = sCosGroup;
                                }
                                else if (failedCount <= 5)
                                {
                                    stepFailed += ", " + sCosGroup;
                                }
                                CMTables.ReportData.TrunkToTrunkStepCOS.AddTrunkToTrunkStepCOSRow(sCosGroup, sValPass);
                            }
                        }
                        else if (!string.IsNullOrEmpty(sCOS))
                        {
                            if (CMTables.ReportData.TrunkToTrunkStepCOS.AsEnumerable().Where(records => (string)records["COS"] == sCOS).Select(records => new { Check = true }).FirstOrDefault() == null)
                            {
                                failedCount++;
                                if (stepFailed == null)
                                {
                                    stepFailed = sCOS;
                                }
                                else if (failedCount <= 5)
                                {
                                    stepFailed += ", " + sCOS;
                                }
                                CMTables.ReportData.TrunkToTrunkStepCOS.AddTrunkToTrunkStepCOSRow(sCOS, sValPass);
                            }
                        }
                    }
                }
            }
            if (allPass == false)
            {
                // The suffix is added only with more than five failing COS entries. Six give five
                // names and "...( 6 records)".
                if (failedCount > 5)
                {
                    stepFailed += "...( " + failedCount.ToString() + " records)";
                }
                stepFailedRecords = "Cos/Cos-groups: " + stepFailed;
                // A COS failure sets FailConfigError regardless of what stations or the
                // system-wide test set before.
                success = SATSuccess.FailConfigError;
            }
            // Compares only the system-wide TrunkToTrunkStep tables, and only when the initial
            // pass recorded a system-wide row.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.TrunkToTrunkStep.Count > 0)
            {
                CMTables.ReportFollowupData.TrunkToTrunkStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.TrunkToTrunkStep, CMTables.ReportData.TrunkToTrunkStep, CMTables.ReportFollowupData.TrunkToTrunkStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check Trunk-to-Trunk transfer settings", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.TrunkToTrunkStep.TableName));
                }
            }
            #endregion
            // Returns FailConfigError for any COS failure. Otherwise it returns the last status
            // set by the system-wide test or by a station, else Success.
            return success;
        }

        /// <summary>
        /// System wide security violation notifications must be enabled.
        /// </summary>
        private static SATSuccess RunSetSSCStep(out string stepFailedRecords)
        {
            // Reads the first system-parameter security row and fails when any of the four SVN
            // notification fields is exactly n. On failure all four fields are written as rows,
            // passing ones included, so a failing report shows the full set. For example, login y
            // and remote access n with the others y gives four rows, one of them n.
            SATSuccess success = SATSuccess.Success;
            stepFailedRecords = String.Empty;
            #region Execute for FollowupAudit.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // An empty security table ends the step with FailIncompleteData before First() is
                // called.
                if (CMTables.CMFollowupDataAdapter.CMSystemParametersSecurity == null || CMTables.CMFollowupDataAdapter.CMSystemParametersSecurity.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Station Security code settings", "Initial Config: System-parameter security is empty.");
                    return SATSuccess.FailIncompleteData;
                }
                CMTables.ReportFollowupData.SetSSCStep.Clear();
                // Only the first row is read; further rows, if any, are not checked.
                SATFollowupDataset.CMSystemParametersSecurityRow row = CMTables.CMFollowupDataAdapter.CMSystemParametersSecurity.First();
                // A field holding anything but a lowercase n, including an empty value or N,
                // counts as enabled here.
                if (row.SVNLoginViolationNotificationEnabled == "n" || row.SVNRemoteAccessViolationNotificationEnabled == "n" || row.SVNAuthorizationCodeViolationNotificationEnabled == "n" || row.SVNStationSecurityCodeViolationNotificationEnabled == "n")
                {
                    success = SATSuccess.FailConfigError;
                    // The label constants keep the row order fixed: login, remote access,
                    // authorization code, station security code.
                    CMTables.ReportFollowupData.SetSSCStep.AddSetSSCStepRow(FIELD_NAME_LOGIN_VARIFICATION, row.SVNLoginViolationNotificationEnabled);
                    CMTables.ReportFollowupData.SetSSCStep.AddSetSSCStepRow(FIELD_NAME_REMOTE_ACCESS_VARIFICATION, row.SVNRemoteAccessViolationNotificationEnabled);
                    CMTables.ReportFollowupData.SetSSCStep.AddSetSSCStepRow(FIELD_NAME_AUTH_CODE_VARIFICATION, row.SVNAuthorizationCodeViolationNotificationEnabled);
                    CMTables.ReportFollowupData.SetSSCStep.AddSetSSCStepRow(FIELD_NAME_SSC_VARIFICATION, row.SVNStationSecurityCodeViolationNotificationEnabled);
                }
            }
            #endregion
            #region Execute on Current config
            // Current pass over the same first-row rule in the current configuration. No record
            // names are gathered, so stepFailedRecords stays empty.
            success = SATSuccess.Success;
            if (CMTables.CMTableDataAdapter.CMSystemParametersSecurity == null || CMTables.CMTableDataAdapter.CMSystemParametersSecurity.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Station Security code settings", "System-parameter security is empty.");
                return SATSuccess.FailIncompleteData;
            }
            CMTables.ReportData.SetSSCStep.Clear();
            SATDataset.CMSystemParametersSecurityRow currentConfigRow = CMTables.CMTableDataAdapter.CMSystemParametersSecurity.First();
            if (currentConfigRow.SVNLoginViolationNotificationEnabled == "n" || currentConfigRow.SVNRemoteAccessViolationNotificationEnabled == "n" || currentConfigRow.SVNAuthorizationCodeViolationNotificationEnabled == "n" || currentConfigRow.SVNStationSecurityCodeViolationNotificationEnabled == "n")
            {
                success = SATSuccess.FailConfigError;
                CMTables.ReportData.SetSSCStep.AddSetSSCStepRow(FIELD_NAME_LOGIN_VARIFICATION, currentConfigRow.SVNLoginViolationNotificationEnabled);
                CMTables.ReportData.SetSSCStep.AddSetSSCStepRow(FIELD_NAME_REMOTE_ACCESS_VARIFICATION, currentConfigRow.SVNRemoteAccessViolationNotificationEnabled);
                CMTables.ReportData.SetSSCStep.AddSetSSCStepRow(FIELD_NAME_AUTH_CODE_VARIFICATION, currentConfigRow.SVNAuthorizationCodeViolationNotificationEnabled);
                CMTables.ReportData.SetSSCStep.AddSetSSCStepRow(FIELD_NAME_SSC_VARIFICATION, currentConfigRow.SVNStationSecurityCodeViolationNotificationEnabled);
            }
            // The comparison runs only when the initial configuration had at least one
            // notification disabled.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.SetSSCStep.Count > 0)
            {
                CMTables.ReportFollowupData.SetSSCStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.SetSSCStep, CMTables.ReportData.SetSSCStep, CMTables.ReportFollowupData.SetSSCStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check Station Security code settings", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.SetSSCStep.TableName));
                }
            }
            #endregion
            return success;
        }

        /// <summary>
        /// The listed Feature Access Codes should not be administered.
        /// </summary>
        private static SATSuccess RunFACAdministrationStep(out string stepFailedRecords)
        {
            // Fails when any of nine feature access codes in the first feature-access-codes row is
            // non-empty, then writes one labelled row for each non-empty code. For example, with
            // only the data privacy and change coverage codes set, the step returns
            // FailConfigError and adds two rows. No record list is built, so stepFailedRecords
            // stays empty.
            SATSuccess success = SATSuccess.Success;
            stepFailedRecords = String.Empty;
            #region Execute for FollowupAudit.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Without a feature-access-codes row there is nothing to inspect, so the step
                // reports incomplete data.
                if (CMTables.CMFollowupDataAdapter.CMFeatureAccessCodes == null || CMTables.CMFollowupDataAdapter.CMFeatureAccessCodes.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check if FAC is administered for AAR/ARS", "Initial Config: Feature Access Codes table is empty.");
                    return SATSuccess.FailIncompleteData;
                }
                CMTables.ReportFollowupData.FACAdministrationStep.Clear();
                SATFollowupDataset.CMFeatureAccessCodesRow row = CMTables.CMFollowupDataAdapter.CMFeatureAccessCodes.First();
                // This gate alone decides pass or fail. The per-code checks below only choose
                // which codes get report rows.
                if (!row.DataOriginationAccessCode.Equals(string.Empty) || !row.DataPrivacyAccessCode.Equals(string.Empty) || !row.FacilityTestCallsAccessCode.Equals(string.Empty) ||
                    !row.AbbreviatedDialingList1AccessCode.Equals(string.Empty) || !row.AbbreviatedDialingList2AccessCode.Equals(string.Empty) || !row.AbbreviatedDialingList3AccessCode.Equals(string.Empty) ||
                    !row.ChangeCoverageAccessCode.Equals(string.Empty) || !row.CallForwardingActivationBusyDA.Equals(string.Empty) || !row.CallForwardingActivationBusyDeactivation.Equals(string.Empty))
                {
                    success = SATSuccess.FailConfigError;
                    // Codes are checked in a fixed order, so report rows always appear in the
                    // order of the FAC_ label constants.
                    if (!string.IsNullOrEmpty(row.DataOriginationAccessCode))
                    {
                        CMTables.ReportFollowupData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_DATA_ORIG, row.DataOriginationAccessCode);
                    }
                    if (!string.IsNullOrEmpty(row.DataPrivacyAccessCode))
                    {
                        CMTables.ReportFollowupData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_DATA_PRIVACY, row.DataPrivacyAccessCode);
                    }
                    if (!string.IsNullOrEmpty(row.FacilityTestCallsAccessCode))
                    {
                        CMTables.ReportFollowupData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_FACILITY_TEST, row.FacilityTestCallsAccessCode);
                    }
                    if (!string.IsNullOrEmpty(row.AbbreviatedDialingList1AccessCode))
                    {
                        CMTables.ReportFollowupData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_ABBR_LIST_1, row.AbbreviatedDialingList1AccessCode);
                    }
                    if (!string.IsNullOrEmpty(row.AbbreviatedDialingList2AccessCode))
                    {
                        CMTables.ReportFollowupData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_ABBR_LIST_2, row.AbbreviatedDialingList2AccessCode);
                    }
                    if (!string.IsNullOrEmpty(row.AbbreviatedDialingList3AccessCode))
                    {
                        CMTables.ReportFollowupData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_ABBR_LIST_3, row.AbbreviatedDialingList3AccessCode);
                    }
                    if (!string.IsNullOrEmpty(row.ChangeCoverageAccessCode))
                    {
                        CMTables.ReportFollowupData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_CHANGE_COVERAGE, row.ChangeCoverageAccessCode);
                    }
                    if (!string.IsNullOrEmpty(row.CallForwardingActivationBusyDA))
                    {
                        CMTables.ReportFollowupData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_CALL_FWD_BDA, row.CallForwardingActivationBusyDA);
                    }
                    if (!string.IsNullOrEmpty(row.CallForwardingActivationBusyDeactivation))
                    {
                        CMTables.ReportFollowupData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_CALL_FWD_BUSY_DEACTIV, row.CallForwardingActivationBusyDeactivation);
                    }
                }
            }

            #endregion
            #region Execute on Current config
            // Current pass. The same nine codes are read from the current configuration's first
            // row.
            success = SATSuccess.Success;

            if (CMTables.CMTableDataAdapter.CMFeatureAccessCodes == null || CMTables.CMTableDataAdapter.CMFeatureAccessCodes.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check if FAC is administered for AAR/ARS", "Feature Access Codes table is empty.");
                return SATSuccess.FailIncompleteData;
            }
            CMTables.ReportData.FACAdministrationStep.Clear();
            SATDataset.CMFeatureAccessCodesRow currentConfigRow = CMTables.CMTableDataAdapter.CMFeatureAccessCodes.First();
            // Same nine-code gate as the follow-up pass. A single non-empty code is enough to
            // fail.
            if (!currentConfigRow.DataOriginationAccessCode.Equals(string.Empty) || !currentConfigRow.DataPrivacyAccessCode.Equals(string.Empty) || !currentConfigRow.FacilityTestCallsAccessCode.Equals(string.Empty) ||
                    !currentConfigRow.AbbreviatedDialingList1AccessCode.Equals(string.Empty) || !currentConfigRow.AbbreviatedDialingList2AccessCode.Equals(string.Empty) || !currentConfigRow.AbbreviatedDialingList3AccessCode.Equals(string.Empty) ||
                    !currentConfigRow.ChangeCoverageAccessCode.Equals(string.Empty) || !currentConfigRow.CallForwardingActivationBusyDA.Equals(string.Empty) || !currentConfigRow.CallForwardingActivationBusyDeactivation.Equals(string.Empty))
            {
                success = SATSuccess.FailConfigError;
                if (!string.IsNullOrEmpty(currentConfigRow.DataOriginationAccessCode))
                {
                    CMTables.ReportData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_DATA_ORIG, currentConfigRow.DataOriginationAccessCode);
                }
                if (!string.IsNullOrEmpty(currentConfigRow.DataPrivacyAccessCode))
                {
                    CMTables.ReportData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_DATA_PRIVACY, currentConfigRow.DataPrivacyAccessCode);
                }
                if (!string.IsNullOrEmpty(currentConfigRow.FacilityTestCallsAccessCode))
                {
                    CMTables.ReportData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_FACILITY_TEST, currentConfigRow.FacilityTestCallsAccessCode);
                }
                if (!string.IsNullOrEmpty(currentConfigRow.AbbreviatedDialingList1AccessCode))
                {
                    CMTables.ReportData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_ABBR_LIST_1, currentConfigRow.AbbreviatedDialingList1AccessCode);
                }
                if (!string.IsNullOrEmpty(currentConfigRow.AbbreviatedDialingList2AccessCode))
                {
                    CMTables.ReportData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_ABBR_LIST_2, currentConfigRow.AbbreviatedDialingList2AccessCode);
                }
                if (!string.IsNullOrEmpty(currentConfigRow.AbbreviatedDialingList3AccessCode))
                {
                    CMTables.ReportData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_ABBR_LIST_3, currentConfigRow.AbbreviatedDialingList3AccessCode);
                }
                if (!string.IsNullOrEmpty(currentConfigRow.ChangeCoverageAccessCode))
                {
                    CMTables.ReportData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_CHANGE_COVERAGE, currentConfigRow.ChangeCoverageAccessCode);
                }
                if (!string.IsNullOrEmpty(currentConfigRow.CallForwardingActivationBusyDA))
                {
                    CMTables.ReportData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_CALL_FWD_BDA, currentConfigRow.CallForwardingActivationBusyDA);
                }
                if (!string.IsNullOrEmpty(currentConfigRow.CallForwardingActivationBusyDeactivation))
                {
                    CMTables.ReportData.FACAdministrationStep.AddFACAdministrationStepRow(FAC_CALL_FWD_BUSY_DEACTIV, currentConfigRow.CallForwardingActivationBusyDeactivation);
                }
            }
            // The comparison runs only when the initial configuration had at least one of the nine
            // codes administered.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.FACAdministrationStep.Count > 0)
            {
                CMTables.ReportFollowupData.FACAdministrationStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.FACAdministrationStep, CMTables.ReportData.FACAdministrationStep, CMTables.ReportFollowupData.FACAdministrationStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check if FAC is administered for AAR/ARS", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.FACAdministrationStep.TableName));
                }
            }
            #endregion
            return success;
        }

        /// <summary>
        /// Calling Number Verification must be enabled for described configuration sets.
        /// </summary>
        private static SATSuccess RunEC500CallingNumberVerificationStep(out string stepFailedRecords)
        {
            // Fails each off-pbx configuration set that has a non-empty Description and a
            // CallingNumberVerification of exactly n. Sets with an empty description are not
            // checked at all. Failing sets are named by their ConfigurationSet value, five at
            // most, with the count suffix added from five failures up.
            SATSuccess success = SATSuccess.Success;
            String stepFailed = null;
            stepFailedRecords = String.Empty;
            int failedCount = 0;

            #region Execute for FollowupAudit.

            // Follow-up pass over the initial configuration's configuration sets, building only
            // the report table.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.CMFollowupDataAdapter.CMOffPbxTelephoneConfigurationSet == null || CMTables.CMFollowupDataAdapter.CMOffPbxTelephoneConfigurationSet.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Calling Number Verification settings for EC500 security", "Initial Config: Off-pbx-telephone configuration-set is empty.");
                    return SATSuccess.FailIncompleteData;
                }

                CMTables.ReportFollowupData.EC500CallingNumberVerificationStep.Clear();
                foreach (SATFollowupDataset.CMOffPbxTelephoneConfigurationSetRow row in CMTables.CMFollowupDataAdapter.CMOffPbxTelephoneConfigurationSet)
                {
                    // Both conditions must hold. For example, a described set with verification n
                    // fails, a described set with y passes, and an undescribed set with n passes.
                    if (!row.Description.Equals(string.Empty) && row.CallingNumberVerification == "n")
                    {
                        success = SATSuccess.FailConfigError;
                        // Each row keeps the set identifier, its description and the n value.
                        CMTables.ReportFollowupData.EC500CallingNumberVerificationStep.AddEC500CallingNumberVerificationStepRow(row.ConfigurationSet, row.Description, row.CallingNumberVerification);
                   }
                }
            }

            #endregion
            #region Execute on Current config

            // Current pass. An empty configuration-set table returns FailIncompleteData before the
            // report table is cleared.
            success = SATSuccess.Success;
            if (CMTables.CMTableDataAdapter.CMOffPbxTelephoneConfigurationSet == null || CMTables.CMTableDataAdapter.CMOffPbxTelephoneConfigurationSet.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Calling Number Verification settings for EC500 security", "Off-pbx-telephone configuration-set is empty.");
                return SATSuccess.FailIncompleteData;
            }

            failedCount = 0;
            CMTables.ReportData.EC500CallingNumberVerificationStep.Clear();
            foreach (SATDataset.CMOffPbxTelephoneConfigurationSetRow row in CMTables.CMTableDataAdapter.CMOffPbxTelephoneConfigurationSet)
            {
                if (!row.Description.Equals(string.Empty) && row.CallingNumberVerification == "n")
                {

                    success = SATSuccess.FailConfigError;
                    // The first five failing set identifiers are named; later failures only raise
                    // failedCount.
                    if (failedCount < 5)
                    {
                        if (stepFailed == null)
                        {
                            stepFailed = row.ConfigurationSet;
                        }
                        else
                        {
                            stepFailed += ", " + row.ConfigurationSet;
                        }
                    }

                    failedCount++;
                    CMTables.ReportData.EC500CallingNumberVerificationStep.AddEC500CallingNumberVerificationStepRow(row.ConfigurationSet, row.Description, row.CallingNumberVerification);
                }
            }
            if (success == SATSuccess.FailConfigError)
            {
                // Five or more failures append the total, for example "1, 2, 3, 4, 5...( 5
                // records)".
                if (failedCount >= 5)
                {
                    stepFailed += "...( " + failedCount.ToString() + " records)";
                }
                // The summary prefix matches the STR_CONFIG_SET label.
                stepFailedRecords = "Off-pbx Telephone Configuration Sets: " + stepFailed;
            }
            // The comparison runs only when the initial configuration had at least one failing
            // set.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.EC500CallingNumberVerificationStep.Count > 0)
            {
                CMTables.ReportFollowupData.EC500CallingNumberVerificationStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.EC500CallingNumberVerificationStep, CMTables.ReportData.EC500CallingNumberVerificationStep, CMTables.ReportFollowupData.EC500CallingNumberVerificationStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check Calling Number Verification settings for EC500 security", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.EC500CallingNumberVerificationStep.TableName));
                }
            }
            #endregion
            return success;
        }

        /// <summary>
        /// The Station Security Code change access code must be defined.
        /// </summary>
        private static SATSuccess RunEC500SSCStep(out string stepFailedRecords)
        {
            // Passes when the first feature-access-codes row has a
            // StationSecurityCodeChangeAccessCode. A null or empty code fails and is reported as a
            // single "Not Set" row instead of a value. The step builds no record list, so
            // stepFailedRecords stays empty.
            SATSuccess success = SATSuccess.Success;
            stepFailedRecords = String.Empty;

            #region Execute for FollowupAudit.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.CMFollowupDataAdapter.CMFeatureAccessCodes == null || CMTables.CMFollowupDataAdapter.CMFeatureAccessCodes.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Station Security Code setting for EC500 security", "Initial Config: Feature access codes is empty.");
                    return SATSuccess.FailIncompleteData;
                }
                CMTables.ReportFollowupData.EC500SSCStep.Clear();
                // IsNullOrEmpty treats a null and an empty code alike, so both fail.
                if (string.IsNullOrEmpty(CMTables.CMFollowupDataAdapter.CMFeatureAccessCodes.First().StationSecurityCodeChangeAccessCode))
                {
                    success = SATSuccess.FailConfigError;
                    CMTables.ReportFollowupData.EC500SSCStep.AddEC500SSCStepRow("Not Set");
                }
            }
            #endregion
           
            #region Execute on Current config
            // Current pass. It reads the first row of the current feature-access-codes table under
            // the same rule.
            success = SATSuccess.Success;
            if (CMTables.CMTableDataAdapter.CMFeatureAccessCodes == null || CMTables.CMTableDataAdapter.CMFeatureAccessCodes.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check Station Security Code setting for EC500 security", "Feature access codes is empty.");
                return SATSuccess.FailIncompleteData;
            }
            CMTables.ReportData.EC500SSCStep.Clear();
            if (string.IsNullOrEmpty(CMTables.CMTableDataAdapter.CMFeatureAccessCodes.First().StationSecurityCodeChangeAccessCode))
            {
                success = SATSuccess.FailConfigError;
                CMTables.ReportData.EC500SSCStep.AddEC500SSCStepRow("Not Set");
            }
            // The comparison runs only when the initial configuration also lacked the code.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.EC500SSCStep.Count > 0)
            {
                CMTables.ReportFollowupData.EC500SSCStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.EC500SSCStep, CMTables.ReportData.EC500SSCStep, CMTables.ReportFollowupData.EC500SSCStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check Station Security Code setting for EC500 security", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.EC500SSCStep.TableName));
                }
            }
            #endregion
            return success;
        }

        /// <summary>
        /// Idle Appearance Select should not be set in off-pbx telephone feature-named extension.
        /// </summary>
        private static SATSuccess RunEC500FNEStep(out string stepFailedRecords)
        {
            // Fails each off-pbx feature-named-extension row whose IdleAppearanceSelect is
            // non-empty, naming up to five of them by their Set value. A null or empty value
            // passes.
            SATSuccess success = SATSuccess.Success;
            stepFailedRecords = String.Empty;
            String stepFailed = null;
            int failedCount = 0;

            #region Execute for FollowupAudit.
            // Follow-up pass over the initial configuration's feature-named extensions.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Verify table is not empty.
                if (CMTables.CMFollowupDataAdapter.CMOffPbxTelephoneFeatureNamedExtension == null || CMTables.CMFollowupDataAdapter.CMOffPbxTelephoneFeatureNamedExtension.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check idle appearance settings for EC500 security", "Initial Config: Off-pbx-telephone feature-named-extention is empty.");
                    return SATSuccess.FailIncompleteData;
                }

                CMTables.ReportFollowupData.EC500FNEStep.Clear();
                foreach (SATFollowupDataset.CMOffPbxTelephoneFeatureNamedExtensionRow row in CMTables.CMFollowupDataAdapter.CMOffPbxTelephoneFeatureNamedExtension)
                {
                    
                    // Any text at all in IdleAppearanceSelect counts as set and fails the row.
                    if (!string.IsNullOrEmpty(row.IdleAppearanceSelect))
                    {
                        success = SATSuccess.FailConfigError;
                        CMTables.ReportFollowupData.EC500FNEStep.AddEC500FNEStepRow(row.Set, row.IdleAppearanceSelect);
                    }
                }
            }

            #endregion
            #region Execute on Current config
            // Current pass. An empty extension table returns FailIncompleteData before the report
            // table is cleared.
            success = SATSuccess.Success;

            if (CMTables.CMTableDataAdapter.CMOffPbxTelephoneFeatureNamedExtension == null || CMTables.CMTableDataAdapter.CMOffPbxTelephoneFeatureNamedExtension.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Calling Permissions", "Check idle appearance settings for EC500 security", "Off-pbx-telephone feature-named-extention is empty.");
                return SATSuccess.FailIncompleteData;
            }

            failedCount = 0;
            CMTables.ReportData.EC500FNEStep.Clear();
            foreach (SATDataset.CMOffPbxTelephoneFeatureNamedExtensionRow row in CMTables.CMTableDataAdapter.CMOffPbxTelephoneFeatureNamedExtension)
            {
                
                if (!string.IsNullOrEmpty(row.IdleAppearanceSelect))
                {
                    success = SATSuccess.FailConfigError;
                    // The first five failing Set values are named; later failures only raise
                    // failedCount.
                    if (failedCount < 5)
                    {
                        if (stepFailed == null)
                        {
                            stepFailed = row.Set;
                        }
                        else
                        {
                            stepFailed += ", " + row.Set;
                        }
                    }
                    failedCount++;
                    CMTables.ReportData.EC500FNEStep.AddEC500FNEStepRow(row.Set, row.IdleAppearanceSelect);
                }
            }
            // The summary is built only when at least one extension failed.
            if (success == SATSuccess.FailConfigError)
            {
                if (failedCount >= 5)
                {
                    stepFailed += "...( " + failedCount.ToString() + " records)";
                }
                // The summary prefix matches the STR_FEATURE_NAMED_EXT label.
                stepFailedRecords = "Off-pbx Telephone Feature Named Extensions: " + stepFailed;

            }
            // The comparison runs only when the initial configuration had at least one extension
            // with idle appearance select set.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.EC500FNEStep.Count > 0)
            {
                CMTables.ReportFollowupData.EC500FNEStepChangesMade.Clear();
                bool retVal = RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.EC500FNEStep, CMTables.ReportData.EC500FNEStep, CMTables.ReportFollowupData.EC500FNEStepChangesMade);
                if (retVal == false)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Warning, "Remote Access", "Check idle appearance settings for EC500 security", String.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.EC500FNEStep.TableName));
                }
            }
            #endregion
            // Returns FailConfigError if any current extension failed, otherwise Success; the
            // follow-up pass never affects this value.
            return success;
        }

    }


}
