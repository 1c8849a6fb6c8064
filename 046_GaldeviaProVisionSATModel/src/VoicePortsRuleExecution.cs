/*
 * Runs seven audit steps over voice recognition ports (analog-type stations) and voice messaging
 * ports (sip-adjunct hunt groups with a voice mail number). The checks cover the distinctive
 * audible alert, COS fields, COR calling permissions and FRL. RunStepForVoicePorts picks a step by
 * its exact name. Each step method reads the shared CMTables data, fills a report table and
 * returns a SATSuccess plus a short list of offending records. When
 * RuleExecution.Instance.ExecuteFollowupAudit is set, a step first audits the initial config from
 * CMFollowupDataAdapter into ReportFollowupData. It then audits the current config from
 * CMTableDataAdapter into ReportData and compares the two report tables. The helpers map alias
 * station types to supported types and decide which types count as analog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdevia.ProVision.SAT.Data;

namespace Galdevia.ProVision.SAT.Model
{
    /// <summary>
    /// Holds no state of its own. Every step reads and writes the static CMTables data and logs
    /// through RuleExecution.Instance. Rows a step writes stay in those report tables until the
    /// same step runs again and clears them.
    /// </summary>
    public static class VoicePortsRuleExecution
    {
        /// <summary>
        /// Matches the seven step names that the dispatcher's switch accepts.
        /// </summary>
        public const int STEP_COUNT = 7;
        /// <summary>
        /// CORS_BEGIN starts the overflow suffix added when more than five items were found. Steps
        /// pair it with CORS_END for permission lists and with a literal " records)" for record
        /// lists. For example, seven permitted CORs give five COR numbers followed by ...( 7 CORs).
        /// </summary>
        public const string CORS_BEGIN = "...( ";
        public const string CORS_END = " CORs)";
        /// <summary>
        /// Prefixes for stepFailedRecords, each followed by a colon and a space. Station-based
        /// steps use STR_STATION, hunt-group steps use STR_HUNT_GROUP, and the two COS steps use
        /// STR_COS.
        /// </summary>
        private const string STR_STATION = "Stations";
        private const string STR_HUNT_GROUP = "Hunt Groups";
        private const string STR_COS = "Cos/Cos-groups";
        /// <summary>
        /// Passed as the second argument of every DoLog call in this class, so all log entries from
        /// these steps share one heading.
        /// </summary>
        private const string STR_VOICE_PORTS_DESC = "Voice Recognition Ports and Messaging Ports";

        /// <summary>
        /// Matches step against seven exact names and runs the matching check; a C# string switch
        /// compares ordinally and is case-sensitive. A name that matches no case leaves res at
        /// Success and stepFailedRecords null. Every matched step sets its out value to an empty
        /// string at its start, so null means an unknown step and empty means the step ran without
        /// a listed finding.
        /// </summary>
        public static SATSuccess RunStepForVoicePorts(string step, out string stepFailedRecords)
        {
            var res = SATSuccess.Success;
            string stepFail = null;

            switch (step)
            {
                case "Check Distinctive Audible Alert on voice recognition ports":
                    res = RunAudibleAlertVRPStep(out stepFail);
                    break;
                case "Check Class of Service (COS) of the voice recognition ports":
                    res = RunCOSVRPStep(out stepFail);
                    break;
                case "Check Class of Restriction (COR) of the voice recognition ports":
                    res = RunCORVRPStep(out stepFail);
                    break;
                case "Check Facility Restriction Level (FRL) of the voice recognition ports":
                    res = RunFRLVRPStep(out stepFail);
                    break;
                case "Check Class of Service (COS) of the voice messaging ports":
                    res = RunCOSVMPStep(out stepFail);
                    break;
                case "Check Class of Restriction (COR) of the voice messaging ports":
                    res = RunCORVMPStep(out stepFail);
                    break;
                case "Check Facility Restriction Level (FRL) of the voice messaging ports":
                    res = RunFRLVMPStep(out stepFail);
                    break;
            }
            // The out value is copied only after the switch, so an unmatched step still passes
            // back the null it started with.
            stepFailedRecords = stepFail;
            return res;
        }

        /// <summary>
        /// Lists analog-type stations whose DistinctiveAudibleAlert is on. Each match adds a report
        /// row, the first five extensions go into the summary, and any match makes the result
        /// FailedCorrectible. Missing station data in either pass returns Failure at once, so the
        /// later pass and the comparison do not run.
        /// </summary>
        private static SATSuccess RunAudibleAlertVRPStep(out string stepFailedRecords)
        {
            var res = SATSuccess.Success;
            string sStations = null;
            stepFailedRecords = string.Empty;
            // One map serves both passes. It is cleared before the current-config fill because
            // Dictionary.Add throws ArgumentException for an alias key already present from the
            // initial fill.
            var mapAliasStation = new Dictionary<string, string>();
            bool bRecLessCheck;
            int iCount;

            // Audit for Initial Config only in Dry Run
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Builds alias-to-supported-type pairs from the initial config so that aliased
                // station types are tested by IsAnalog under their supported type.
                GetAliasStationsForInitialConfig(mapAliasStation, "Check Distinctive Audible Alert on voice recognition ports");

                // Verify Station is there
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                        "Check Class of Service (COS) of the voice messaging ports", "Initial Config: Station is empty.");
                    return SATSuccess.Failure;
                }

                // The report tables live in shared static data and keep rows from an earlier run
                // of this step, so they are emptied before refilling.
                CMTables.ReportFollowupData.AudibleAlertVRPStep.Clear();
                foreach (SATFollowupDataset.CMStationRow stationRow in CMTables.CMFollowupDataAdapter.CMStation)
                {
                    string sType = GetSupportedType(stationRow.Type, mapAliasStation);

                    // Initial-pass rows only feed the later comparison. No summary or count is
                    // built here, and the step's result is decided by the current pass.
                    if (IsAnalog(sType) && RuleExecution.IsOn(stationRow.DistinctiveAudibleAlert))
                        CMTables.ReportFollowupData.AudibleAlertVRPStep.AddAudibleAlertVRPStepRow(stationRow.Extension, sType, stationRow.DistinctiveAudibleAlert);
                }
            }


            // Both were declared unassigned and track only the current pass. bRecLessCheck stays
            // true until a station matches, and iCount counts every match, not only the five that
            // are named.
            bRecLessCheck = true;
            iCount = 0;
            // Emptied so the current-config aliases can be added without colliding with keys from
            // the initial fill.
            mapAliasStation.Clear();

            GetAliasStationsForCurrentConfig(mapAliasStation, "Check Distinctive Audible Alert on voice recognition ports");

            // Verify Station is there
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                    "Check Class of Service (COS) of the voice messaging ports", "Station is empty.");
                return SATSuccess.Failure;
            }

            // Emptied so only stations from this run of the current config appear in the report
            // and the comparison.
            CMTables.ReportData.AudibleAlertVRPStep.Clear();
            foreach (SATDataset.CMStationRow stationRow in CMTables.CMTableDataAdapter.CMStation)
            {
                string sType = GetSupportedType(stationRow.Type, mapAliasStation);

                // Check Analog: VRU,VRUFD,VRUSA,500,2500,K2500,CALLrID,DS1FD
                if (IsAnalog(sType) && RuleExecution.IsOn(stationRow.DistinctiveAudibleAlert))
                {
                    bRecLessCheck = false;

                    // Only the first five matches are named. With matches 101 to 106, the summary
                    // holds 101 to 105, and the sixth appears only through the count.
                    if (iCount < 5)
                    {
                        // prevent first ", "
                        if (sStations == null)
                            sStations = stationRow.Extension;
                        else
                            sStations = sStations + ", " + stationRow.Extension;
                    }

                    // Every match gets a report row, so the report table holds all iCount rows
                    // even when the summary is cut short.
                    CMTables.ReportData.AudibleAlertVRPStep.AddAudibleAlertVRPStepRow(stationRow.Extension, sType, stationRow.DistinctiveAudibleAlert);
                    iCount++;
                }
            }

            // Record Found
            if (!bRecLessCheck)
            {
                // The suffix appears only above five, so exactly five matches show five names and
                // no count. Seven matches give the five names followed by ...( 7 records).
                if (iCount > 5)
                    sStations = sStations + CORS_BEGIN + iCount + " records)";

                // The final text reads Stations: followed by the list, for example Stations: 101,
                // 102.
                stepFailedRecords = STR_STATION + ": " + sStations;
                // Any match makes the result FailedCorrectible. This step never returns
                // Incomplete, because it has no lookup that can fail per station.
                res = SATSuccess.FailedCorrectible;
            }

            // The comparison needs both tables filled in this same call, so it comes last. It is
            // skipped when the initial pass did not run or found nothing, and then the ChangesMade
            // table keeps whatever it held before.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.AudibleAlertVRPStep.Count > 0)
            {
                // Emptied so the comparison writes into a table holding no rows from an earlier
                // run.
                CMTables.ReportFollowupData.AudibleAlertVRPStepChangesMade.Clear();

                // A false return is only logged as SEVERE; it does not change the step's result.
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.AudibleAlertVRPStep, CMTables.ReportData.AudibleAlertVRPStep,
                                      CMTables.ReportFollowupData.AudibleAlertVRPStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC, "Check Class of Service (COS) of the voice messaging ports",
                                        $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.AudibleAlertVRPStep.TableName}");
                }
            }
            return res;
        }

        /// <summary>
        /// For analog-type stations, reads four forwarding-related fields from the station's COS,
        /// or from its COS-group row when tenant partitioning is on. A COS or COS group is reported
        /// once when any of these fields is on. Lookup failures mark the step Incomplete and skip
        /// the station. A COS group that cannot be found is recorded once, with literal null text
        /// in all four value columns.
        /// </summary>
        private static SATSuccess RunCOSVRPStep(out string stepFailedRecords)
        {
            var res = SATSuccess.Success;
            string sRecords = null;
            stepFailedRecords = string.Empty;
            bool bTenantOption;
            var mapAliasStation = new Dictionary<string, string>();

            // Audit for Initial Config only in Dry Run
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                GetAliasStationsForInitialConfig(mapAliasStation, "Check Class of Service (COS) of the voice recognition ports");

                // Reports whether the COS-related tables hold data and, through bTenantOption,
                // whether lookups go through tenant COS groups. Only a Failure result stops the
                // step; any other value stays in res.
                res = RuleExecution.VerifyCOSTablesNotEmptyForInitialConfig(out bTenantOption);
                if (res == SATSuccess.Failure)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                        "Check Class of Service (COS) of the voice messaging ports", "Initial Config: COS/Cos-group/Tenant/System-parameter Customer-options is empty.");
                    return res;
                }

                // Verify Station is there
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                        "Check Class of Service (COS) of the voice messaging ports", "Initial Config: Station is empty.");
                    return SATSuccess.Failure;
                }

                // Emptied before the loop so the comparison sees only this run's initial-config
                // rows.
                CMTables.ReportFollowupData.COSVRPStep.Clear();
                foreach (SATFollowupDataset.CMStationRow stationRow in CMTables.CMFollowupDataAdapter.CMStation)
                {
                    string sType = GetSupportedType(stationRow.Type, mapAliasStation);

                    // Check Analog: VRU,VRUFD,VRUSA,500,2500,K2500,CALLrID,DS1FD
                    if (IsAnalog(sType))
                    {
                        // The true defaults are replaced by IsOn results before they are read, so
                        // they never decide a finding.
                        string sCOS = stationRow.COS;
                        string sCosGroup = string.Empty;
                        bool bExtendedForwardingAll = true;
                        bool bExtendedForwardingBDA = true;
                        bool bCallForwardingEnhanced = true;
                        string sRestrictCallFwdOffNet = null;
                        string sExtendedForwardingAll = null;
                        string sExtendedForwardingBDA = null;
                        string sCallForwardingEnhanced = null;

                        // Check Station in respective Tenant & CosGroup
                        if (bTenantOption && RuleExecution.GetTenantCosGroupForInitialConfig(stationRow.TN, out sCosGroup) == SATSuccess.Failure)
                        {
                            // In tenant mode the station's TN selects a COS group. When that
                            // lookup fails, the station is skipped and gets no report row.
                            res = SATSuccess.Incomplete;
                            stepFailedRecords = string.Empty;
                            continue;
                        }

                        if (bTenantOption)
                        {
                            // Get CosGroup Values
                            var cosGroupRow = (SATFollowupDataset.CMCOSGroupRow)CMTables.CMFollowupDataAdapter.CMCOSGroup.Rows.Find(new object[] { sCosGroup, sCOS });
                            // Find with an object array matches a multi-column primary key in
                            // key-column order: here the COS-group value, then the station's COS.
                            if (cosGroupRow == null)
                            {
                                res = SATSuccess.Incomplete;
                                // Check Failed CosGroup is already audited - skip it
                                if (CMTables.ReportFollowupData.COSVRPStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { found = true }).FirstOrDefault() != null) continue;

                                // The word null is stored as text, so the comparison treats it
                                // like any other value.
                                CMTables.ReportFollowupData.COSVRPStep.AddCOSVRPStepRow(sCosGroup, "null", "null", "null", "null");
                                continue;
                            }

                            sRestrictCallFwdOffNet = cosGroupRow.RestrictCallFwdOffNet;
                            sExtendedForwardingAll = cosGroupRow.ExtendedForwardingAll;
                            sExtendedForwardingBDA = cosGroupRow.ExtendedForwardingBDA;
                            sCallForwardingEnhanced = cosGroupRow.CallForwardingEnhanced;
                        }
                        else
                        {
                            // Get CosGroup Values
                            var cosRow = (SATFollowupDataset.CMCOSRow)CMTables.CMFollowupDataAdapter.CMCOS.Rows.Find(sCOS);
                            if (cosRow == null)
                            {
                                res = SATSuccess.Incomplete;
                                continue;
                            }
                            sRestrictCallFwdOffNet = cosRow.RestrictCallFwdOffNet;
                            sExtendedForwardingAll = cosRow.ExtendedForwardingAll;
                            sExtendedForwardingBDA = cosRow.ExtendedForwardingBDA;
                            sCallForwardingEnhanced = cosRow.CallForwardingEnhanced;
                        }

                        // A field counts when IsOn returns true for it. One field on is enough to
                        // record the COS or COS group.
                        bool bRestrictCallFwdOffNetR = RuleExecution.IsOn(sRestrictCallFwdOffNet);
                        bExtendedForwardingAll = RuleExecution.IsOn(sExtendedForwardingAll);
                        bExtendedForwardingBDA = RuleExecution.IsOn(sExtendedForwardingBDA);
                        bCallForwardingEnhanced = RuleExecution.IsOn(sCallForwardingEnhanced);

                        var bAlertFound = bRestrictCallFwdOffNetR || bExtendedForwardingAll || bExtendedForwardingBDA || bCallForwardingEnhanced;
                        if (bAlertFound)
                        {
                            // Prevent duplicate CosGroup recording
                            if (bTenantOption)
                            {
                                // Tenant mode keys rows by COS-group name alone. When two stations
                                // share a group but carry different COS values, only the first
                                // station's field values are kept.
                                if (CMTables.ReportFollowupData.COSVRPStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { found = true }).FirstOrDefault() == null)
                                    CMTables.ReportFollowupData.COSVRPStep.AddCOSVRPStepRow(sCosGroup, sRestrictCallFwdOffNet, sExtendedForwardingAll, sExtendedForwardingBDA, sCallForwardingEnhanced);
                            }
                            else if (CMTables.ReportFollowupData.COSVRPStep.AsEnumerable().Where(records => records.COS == sCOS).Select(records => new { found = true }).FirstOrDefault() == null)
                                CMTables.ReportFollowupData.COSVRPStep.AddCOSVRPStepRow(sCOS, sRestrictCallFwdOffNet, sExtendedForwardingAll, sExtendedForwardingBDA, sCallForwardingEnhanced);
                        }
                    }
                }
            }

            // The current-config fill adds every alias again, and Dictionary.Add throws on a key
            // that is already present, so the map must be empty first.
            mapAliasStation.Clear();
            GetAliasStationsForCurrentConfig(mapAliasStation, "Check Class of Service (COS) of the voice recognition ports");

            // res is overwritten here, so an Incomplete set during the initial-config pass does
            // not reach the returned result. Only the current pass decides the result.
            res = RuleExecution.VerifyCOSTablesNotEmptyForCurrentConfig(out bTenantOption);
            if (res == SATSuccess.Failure)
            {
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                    "Check Class of Service (COS) of the voice messaging ports", "COS/Cos-group/Tenant/System-parameter Customer-options is empty.");
                return res;
            }

            // Verify Station is there
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                    "Check Class of Service (COS) of the voice messaging ports", "Station is empty.");
                return SATSuccess.Failure;
            }

            // Record LESS MATCH CHECKS
            bool bRecLessCheck = true;

            // Counts recorded COS or COS-group rows in the current pass, including rows for
            // missing groups; stations with no finding are not counted.
            int iCount = 0;
            CMTables.ReportData.COSVRPStep.Clear();
            foreach (SATDataset.CMStationRow stationRow in CMTables.CMTableDataAdapter.CMStation)
            {
                string sType = GetSupportedType(stationRow.Type, mapAliasStation);

                // Check Analog: VRU,VRUFD,VRUSA,500,2500,K2500,CALLrID,DS1FD
                if (IsAnalog(sType))
                {
                    string sCOS = stationRow.COS;
                    string sCosGroup = string.Empty;
                    bool bExtendedForwardingAll = true;
                    bool bExtendedForwardingBDA = true;
                    bool bCallForwardingEnhanced = true;

                    // Check Station in respective Tenant & CosGroup
                    string sRestrictCallFwdOffNet = null;
                    string sExtendedForwardingAll = null;
                    string sExtendedForwardingBDA = null;
                    string sCallForwardingEnhanced = null;

                    if (bTenantOption && RuleExecution.GetTenantCosGroupForCurrentConfig(stationRow.TN, out sCosGroup) == SATSuccess.Failure)
                    {
                        // A failed tenant lookup sets Incomplete and skips the station without a
                        // row. Clearing stepFailedRecords here has no lasting effect when a
                        // finding exists, because the summary is rebuilt after the loop.
                        res = SATSuccess.Incomplete;
                        stepFailedRecords = string.Empty;
                        continue;
                    }

                    if (bTenantOption)
                    {
                        // Get CosGroup Values
                        var cosGroupRow = (SATDataset.CMCOSGroupRow)CMTables.CMTableDataAdapter.CMCOSGroup.Rows.Find(new object[] { sCosGroup, sCOS });
                        if (cosGroupRow == null)
                        {
                            res = SATSuccess.Incomplete;
                            // Check Failed CosGroup is already audited - skip it
                            if (CMTables.ReportData.COSVRPStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { found = true }).FirstOrDefault() != null) continue;

                            // This test lets iCount run from 0 to 5, so up to six names are
                            // listed. With seven recorded groups the summary holds six names
                            // followed by ...( 7 records).
                            if (iCount <= 5)
                            {
                                if (sRecords == null)
                                    sRecords = sCosGroup;
                                else
                                    sRecords = sRecords + @", " + sCosGroup;
                            }

                            // A missing group is counted and named but does not clear
                            // bRecLessCheck. A run whose only problems are missing groups
                            // therefore returns Incomplete with an empty stepFailedRecords.
                            CMTables.ReportData.COSVRPStep.AddCOSVRPStepRow(sCosGroup, "null", "null", "null", "null");
                            iCount++;
                            continue;
                        }

                        sRestrictCallFwdOffNet = cosGroupRow.RestrictCallFwdOffNet;
                        sExtendedForwardingAll = cosGroupRow.ExtendedForwardingAll;
                        sExtendedForwardingBDA = cosGroupRow.ExtendedForwardingBDA;
                        sCallForwardingEnhanced = cosGroupRow.CallForwardingEnhanced;
                    }
                    else
                    {
                        // Get CosGroup Values
                        var cosRow = (SATDataset.CMCOSRow)CMTables.CMTableDataAdapter.CMCOS.Rows.Find(sCOS);
                        if (cosRow == null)
                        {
                            // Without tenant mode, a missing COS row gives Incomplete, with no
                            // report row and no name in the summary.
                            res = SATSuccess.Incomplete;
                            continue;
                        }
                        sRestrictCallFwdOffNet = cosRow.RestrictCallFwdOffNet;
                        sExtendedForwardingAll = cosRow.ExtendedForwardingAll;
                        sExtendedForwardingBDA = cosRow.ExtendedForwardingBDA;
                        sCallForwardingEnhanced = cosRow.CallForwardingEnhanced;
                    }

                    // Compare Station Alert Values with in Tenant & CosGroup
                    bool bRestrictCallFwdOffNetR = RuleExecution.IsOn(sRestrictCallFwdOffNet);
                    bExtendedForwardingAll = RuleExecution.IsOn(sExtendedForwardingAll);
                    bExtendedForwardingBDA = RuleExecution.IsOn(sExtendedForwardingBDA);
                    bCallForwardingEnhanced = RuleExecution.IsOn(sCallForwardingEnhanced);

                    // Alert Found
                    if (bRestrictCallFwdOffNetR || bExtendedForwardingAll || bExtendedForwardingBDA || bCallForwardingEnhanced)
                    {
                        // Marks that at least one finding exists. This later turns the result into
                        // FailedCorrectible even if an earlier station set Incomplete.
                        bRecLessCheck = false;

                        // Prevent duplicate CosGroup recording
                        if (bTenantOption)
                        {
                            // Each duplicate check scans the whole report table, so the work grows
                            // with the number of rows already recorded.
                            if (CMTables.ReportData.COSVRPStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { found = true }).FirstOrDefault() == null)
                            {
                                if (iCount <= 5)
                                {
                                    if (sRecords == null)
                                        sRecords = sCosGroup;
                                    else
                                        sRecords = sRecords + @", " + sCosGroup;
                                }
                                CMTables.ReportData.COSVRPStep.AddCOSVRPStepRow(sCosGroup, sRestrictCallFwdOffNet, sExtendedForwardingAll, sExtendedForwardingBDA, sCallForwardingEnhanced);
                                iCount++;
                            }
                        }
                        else if (CMTables.ReportData.COSVRPStep.AsEnumerable().Where(records => records.COS == sCOS).Select(records => new { found = true }).FirstOrDefault() == null)
                        {
                            // Without tenant mode rows are keyed by the station's COS value, so
                            // all stations sharing one COS add a single row and a single name.
                            if (iCount <= 5)
                            {
                                if (sRecords == null)
                                    sRecords = sCOS;
                                else
                                    sRecords = sRecords + @", " + sCOS;
                            }
                            CMTables.ReportData.COSVRPStep.AddCOSVRPStepRow(sCOS, sRestrictCallFwdOffNet, sExtendedForwardingAll, sExtendedForwardingBDA, sCallForwardingEnhanced);
                            iCount++;
                        }
                    }
                }
            }

            // Record Found
            if (!bRecLessCheck)
            {
                // More than five recorded rows adds the count suffix; for example, eight rows end
                // with ...( 8 records).
                if (iCount > 5)
                    sRecords = sRecords + CORS_BEGIN + iCount + " records)";

                // The summary reads Cos/Cos-groups: followed by the names. The FailedCorrectible
                // set next replaces any Incomplete from skipped stations.
                stepFailedRecords = STR_COS + @": " + sRecords;
                // The initial-versus-current comparison below still runs after a COS finding.
                res = SATSuccess.FailedCorrectible;
            }

            // Runs only when the initial pass recorded at least one row. Otherwise the ChangesMade
            // table is left as it was.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.COSVRPStep.Count > 0)
            {
                CMTables.ReportFollowupData.COSVRPStepChangesMade.Clear();
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.COSVRPStep, CMTables.ReportData.COSVRPStep, CMTables.ReportFollowupData.COSVRPStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC, "Check Class of Service (COS) of the voice messaging ports",
                                        $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.COSVRPStep.TableName}");
                }
            }

            return res;
        }

        /// <summary>
        /// For analog-type stations, counts the calling permissions that the station's COR grants
        /// to other CORs. A station whose COR text cannot be parsed gets a placeholder row and
        /// makes the step Incomplete. A station with at least one granted permission is reported
        /// with up to five permitted COR numbers and the last permission value seen.
        /// </summary>
        private static SATSuccess RunCORVRPStep(out string stepFailedRecords)
        {
            var res = SATSuccess.Success;
            stepFailedRecords = string.Empty;
            string sRecords = null;

            // Audit for Initial Config only in Dry Run
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                bool bRecordLessCheck = true;
                // This alias map serves only the initial pass. The current pass builds its own
                // map, so no clearing is needed between them.
                var mapAliasStation = new Dictionary<string, string>();

                // Verify CORs table is there
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1 ||
                    CMTables.CMFollowupDataAdapter.CMCORCallingPermissions == null || CMTables.CMFollowupDataAdapter.CMCORCallingPermissions.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                        "Check Class of Restriction (COR) of the voice recognition ports", "Initial Config: Station/COR is empty.");
                    return SATSuccess.Failure;
                }

                // Emptied so rows from an earlier run of this step do not mix into the comparison.
                CMTables.ReportFollowupData.CORVRPStep.Clear();
                GetAliasStationsForInitialConfig(mapAliasStation, "Check Class of Service (COS) of the voice recognition ports");
                foreach (SATFollowupDataset.CMStationRow stationRow in CMTables.CMFollowupDataAdapter.CMStation)
                {
                    string sType = GetSupportedType(stationRow.Type, mapAliasStation);

                    // Check Analog: VRU,VRUFD,VRUSA,500,2500,K2500,CALLrID,DS1FD
                    if (IsAnalog(sType))
                    {
                        int iCORNo;
                        try
                        {
                            // int.Parse throws for a null, non-numeric or out-of-range COR text,
                            // and the catch treats all of these as an undefined COR.
                            iCORNo = int.Parse(stationRow.COR);
                        }
                        catch (Exception)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC, "Check Class of Restriction (COR) of the voice recognition ports",
                                                "Initial Config: COR is not defined for station " + stationRow.Extension + ".");
                            // The placeholder row carries the station and its raw type, with
                            // literal null text for COR, permitted CORs and restriction, so the
                            // comparison still sees the station.
                            CMTables.ReportFollowupData.CORVRPStep.AddCORVRPStepRow(stationRow.Extension, stationRow.Type, "null", "null", "null");
                            res = SATSuccess.Incomplete;
                            continue;
                        }

                        string sImmediateCORS = null;
                        string sStepRestriction = null;
                        int iOnCount = 0;
                        //CORS having None or outward restricted CORs
                        foreach (SATFollowupDataset.CMCORCallingPermissionsRow cmRow in CMTables.CMFollowupDataAdapter.CMCORCallingPermissions)
                        {
                            // A permission row counts when it belongs to the station's COR,
                            // targets a different COR, and its value is on. For COR 3 with rows
                            // (3,3,on), (3,5,on), (3,7,off) and (4,5,on), only (3,5) counts:
                            // iOnCount is 1 and the list is 5.
                            if (cmRow.CORNumber == iCORNo && cmRow.PermissionCOR != iCORNo && RuleExecution.IsOn(cmRow.PermissionValue))
                            {
                                bRecordLessCheck = false;
                                // Overwritten on each hit, so it keeps the value of the last
                                // matching permission row.
                                sStepRestriction = cmRow.PermissionValue;
                                // Lists at most five target CORs, while iOnCount keeps counting
                                // every hit.
                                if (iOnCount < 5)
                                {
                                    //prevent first ", "
                                    if (sImmediateCORS == null)
                                        sImmediateCORS = cmRow.PermissionCOR.ToString();
                                    else
                                        sImmediateCORS += @", " + cmRow.PermissionCOR;
                                }
                                iOnCount++;
                            }
                        }

                        // Only a station with at least one permission hit gets a row here.
                        if (iOnCount > 0)
                        {
                            if (iOnCount > 5)
                            {
                                // With seven hits the list shows five COR numbers followed by ...(
                                // 7 CORs).
                                sImmediateCORS = sImmediateCORS + CORS_BEGIN + iOnCount + CORS_END;
                            }

                            // The row stores the raw station type, not the alias-resolved one used
                            // for the analog test.
                            CMTables.ReportFollowupData.CORVRPStep.AddCORVRPStepRow(stationRow.Extension, stationRow.Type, stationRow.COR, sImmediateCORS, sStepRestriction);
                        }
                    }
                }
            }

            // Verify COR table is there
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1 ||
                CMTables.CMTableDataAdapter.CMCORCallingPermissions == null || CMTables.CMTableDataAdapter.CMCORCallingPermissions.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                    "Check Class of Restriction (COR) of the voice recognition ports", "Station/COR is empty.");
                return SATSuccess.Failure;
            }

            bool bRecLessCheck = true;
            int iCount = 0;
            // Reset so that an Incomplete from the initial pass is dropped; only the current pass
            // shapes the returned result.
            res = SATSuccess.Success;

            var mapAliasStation2 = new Dictionary<string, string>();

            CMTables.ReportData.CORVRPStep.Clear();
            // Builds the current-config alias map into a fresh dictionary, so the initial-pass
            // entries cannot collide with it.
            GetAliasStationsForCurrentConfig(mapAliasStation2, "Check Class of Service (COS) of the voice recognition ports");

            foreach (SATDataset.CMStationRow stationRow in CMTables.CMTableDataAdapter.CMStation)
            {
                string sType = GetSupportedType(stationRow.Type, mapAliasStation2);

                // Check Analog: VRU,VRUFD,VRUSA,500,2500,K2500,CALLrID,DS1FD
                if (IsAnalog(sType))
                {
                    int iCORNo;
                    try
                    {
                        // Same parsing rule as the initial pass: any exception from int.Parse
                        // marks the COR as undefined for this station.
                        iCORNo = int.Parse(stationRow.COR);
                    }
                    catch (Exception)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC, "Check Class of Restriction (COR) of the voice recognition ports",
                                            "COR is not defined for station " + stationRow.Extension + ".");
                        // This placeholder row is not counted in iCount and not named in the
                        // summary; it only marks the step Incomplete.
                        CMTables.ReportData.CORVRPStep.AddCORVRPStepRow(stationRow.Extension, stationRow.Type, "null", "null", "null");
                        res = SATSuccess.Incomplete;
                        continue;
                    }

                    string sImmediateCORS = null;
                    string sStepRestriction = null;
                    int iOnCount = 0;
                    // COR having None or Restricted CORs
                    foreach (SATDataset.CMCORCallingPermissionsRow cmRow in CMTables.CMTableDataAdapter.CMCORCallingPermissions)
                    {
                        if (cmRow.CORNumber == iCORNo && cmRow.PermissionCOR != iCORNo && RuleExecution.IsOn(cmRow.PermissionValue))
                        {
                            // Any single hit marks a finding, so the step ends FailedCorrectible
                            // even if other stations were Incomplete.
                            bRecLessCheck = false;
                            sStepRestriction = cmRow.PermissionValue;
                            if (iOnCount < 5)
                            {
                                //prevent first ", "
                                if (sImmediateCORS == null)
                                    sImmediateCORS = cmRow.PermissionCOR.ToString();
                                else
                                    sImmediateCORS += @", " + cmRow.PermissionCOR;
                            }
                            iOnCount++;
                        }
                    }

                    // Only a station with at least one permission hit is listed and counted.
                    if (iOnCount > 0)
                    {
                        // Two separate caps apply: up to five stations in the step summary, and up
                        // to five permitted CORs inside each station's row.
                        if (iCount < 5)
                        {
                            // prevent first ", "
                            if (sRecords == null)
                                sRecords = stationRow.Extension;
                            else
                                sRecords = sRecords + @", " + stationRow.Extension;
                        }
                        if (iOnCount > 5)
                        {
                            sImmediateCORS = sImmediateCORS + CORS_BEGIN + iOnCount + CORS_END;
                        }

                        // One row per reported station, however many permissions it has; iCount
                        // therefore counts stations, not permissions.
                        CMTables.ReportData.CORVRPStep.AddCORVRPStepRow(stationRow.Extension, stationRow.Type, stationRow.COR, sImmediateCORS, sStepRestriction);
                        iCount++;
                    }
                }
            }

            // Record Found
            if (!bRecLessCheck)
            {
                if (iCount > 5)
                    sRecords = sRecords + CORS_BEGIN + iCount + " records)";

                // With six reported stations the text is Stations: followed by five extensions and
                // ...( 6 records).
                stepFailedRecords = STR_STATION + ": " + sRecords;
                res = SATSuccess.FailedCorrectible;
            }

            // The comparison also runs when the current pass found nothing, as long as the initial
            // pass recorded rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.CORVRPStep.Count > 0)
            {
                CMTables.ReportFollowupData.CORVRPStepChangesMade.Clear();
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.CORVRPStep, CMTables.ReportData.CORVRPStep, CMTables.ReportFollowupData.CORVRPStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                        "Check Class of Restriction (COR) of the voice recognition ports", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.CORVRPStep.TableName}");
                }
            }

            return res;
        }

        /// <summary>
        /// Reports analog-type stations whose COR has an FRL above 1. Each station needs a numeric
        /// COR that exists in the COR table. Otherwise the code writes a log entry and a
        /// placeholder row, and the step becomes Incomplete unless a finding makes it
        /// FailedCorrectible.
        /// </summary>
        private static SATSuccess RunFRLVRPStep(out string stepFailedRecords)
        {
            var res = SATSuccess.Success;
            stepFailedRecords = string.Empty;
            string sRecords = null;
            var mapAliasStation = new Dictionary<string, string>();
            bool bRecLessCheck;
            int iCount;

            // Audit for Initial Config only in Dry Run
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Verify COR table is there
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1 || CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                        "Check Facility Restriction Level (FRL) of the voice recognition ports", "Initial Config: Station/COR is empty.");
                    return SATSuccess.Failure;
                }

                // Emptied so the comparison sees only this run's initial-config rows.
                CMTables.ReportFollowupData.FRLVRPStep.Clear();
                GetAliasStationsForInitialConfig(mapAliasStation, "Check Class of Service (COS) of the voice recognition ports");
                foreach (SATFollowupDataset.CMStationRow stationRow in CMTables.CMFollowupDataAdapter.CMStation)
                {
                    string sType = GetSupportedType(stationRow.Type, mapAliasStation);

                    // Check Analog: VRU,VRUFD,VRUSA,500,2500,K2500,CALLrID,DS1FD
                    if (IsAnalog(sType))
                    {
                        int iCORNo;
                        try
                        {
                            // Any parse failure, including a null COR text, is treated as an
                            // undefined COR.
                            iCORNo = int.Parse(stationRow.COR);
                        }
                        catch (Exception)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                                "Check Facility Restriction Level (FRL) of the voice recognition ports", $"Initial Config: COR is not defined for station {stationRow.Extension}. ");
                            // Both value columns hold the literal text null because no COR number
                            // could be read.
                            CMTables.ReportFollowupData.FRLVRPStep.AddFRLVRPStepRow(stationRow.Extension, stationRow.Type, "null", "null");
                            res = SATSuccess.Incomplete;
                            continue;
                        }

                        // Get COR row
                        var corRow = (SATFollowupDataset.CMCORRow)CMTables.CMFollowupDataAdapter.CMCOR.Rows.Find(iCORNo);
                        // No row under the parsed number means the COR is not defined. This is
                        // logged as SEVERE and recorded with the station's COR text and an FRL of
                        // null.
                        if (corRow == null)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                "Check Facility Restriction Level (FRL) of the voice recognition ports", $"COR {iCORNo} is not defined in config.");
                            CMTables.ReportFollowupData.FRLVRPStep.AddFRLVRPStepRow(stationRow.Extension, stationRow.Type, stationRow.COR, "null");
                            res = SATSuccess.Incomplete;
                            // Only stations whose COR row exists reach the FRL test; stations
                            // skipped here leave the step at Incomplete for this pass.
                            continue;
                        }

                        // Check COR FRL
                        if (corRow.FRL > 1)
                            CMTables.ReportFollowupData.FRLVRPStep.AddFRLVRPStepRow(stationRow.Extension, stationRow.Type, stationRow.COR, corRow.FRL.ToString());
                    }
                }
            }

            // FOLLOWUP - BEGIN
            bRecLessCheck = true;
            // The counters and res start fresh for the current pass, so an Incomplete from the
            // initial pass is not returned.
            iCount = 0;
            res = SATSuccess.Success;
            // FOLLOWUP - END

            // Verify COR table is there
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1 || CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                    "Check Facility Restriction Level (FRL) of the voice recognition ports", "Station/COR is empty.");
                return SATSuccess.Failure;
            }

            // Emptied because the current-config fill adds each alias again and Dictionary.Add
            // throws on a duplicate key.
            mapAliasStation.Clear();
            // Emptied so the report and the comparison see only this run's current-config rows.
            CMTables.ReportData.FRLVRPStep.Clear();
            GetAliasStationsForCurrentConfig(mapAliasStation, "Check Class of Service (COS) of the voice recognition ports");
            foreach (SATDataset.CMStationRow stationRow in CMTables.CMTableDataAdapter.CMStation)
            {
                string sType = GetSupportedType(stationRow.Type, mapAliasStation);

                // Check Analog: VRU,VRUFD,VRUSA,500,2500,K2500,CALLrID,DS1FD
                if (IsAnalog(sType))
                {
                    int iCORNo;
                    try
                    {
                        // As in the initial pass, any exception from int.Parse sends the station
                        // to the placeholder branch.
                        iCORNo = int.Parse(stationRow.COR);
                    }
                    catch (Exception)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                            "Check Facility Restriction Level (FRL) of the voice recognition ports", $"COR is not defined for station {stationRow.Extension}. ");
                        CMTables.ReportData.FRLVRPStep.AddFRLVRPStepRow(stationRow.Extension, stationRow.Type, "null", "null");
                        res = SATSuccess.Incomplete;
                        continue;
                    }

                    // Get COR row
                    var corRow = (SATDataset.CMCORRow)CMTables.CMTableDataAdapter.CMCOR.Rows.Find(iCORNo);
                    if (corRow == null)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                            "Check Facility Restriction Level (FRL) of the voice recognition ports", $"COR {iCORNo} is not defined in config.");
                        // Rows for undefined or unparsable CORs are neither counted nor named in
                        // the summary.
                        CMTables.ReportData.FRLVRPStep.AddFRLVRPStepRow(stationRow.Extension, stationRow.Type, stationRow.COR, "null");
                        res = SATSuccess.Incomplete;
                        continue;
                    }

                    // Check COR FRL
                    if (corRow.FRL > 1)
                    {
                        // FRL 0 and 1 pass; 2 or higher is a finding. A COR with FRL 3 adds a row
                        // whose FRL column reads 3.
                        bRecLessCheck = false;
                        if (iCount < 5)
                        {
                            // prevent first ", "
                            if (sRecords == null)
                                sRecords = stationRow.Extension;
                            else
                                sRecords = sRecords + @", " + stationRow.Extension;
                        }
                        // Every finding gets a row, even beyond the five names kept for the
                        // summary.
                        CMTables.ReportData.FRLVRPStep.AddFRLVRPStepRow(stationRow.Extension, stationRow.Type, stationRow.COR, corRow.FRL.ToString());
                        iCount++;
                    }
                }
            }

            // Record Found
            if (!bRecLessCheck)
            {
                if (iCount > 5)
                    sRecords = sRecords + CORS_BEGIN + iCount + " records)";

                // The text reads Stations: followed by up to five extensions, plus the count
                // suffix when more than five were found.
                stepFailedRecords = STR_STATION + ": " + sRecords;
                res = SATSuccess.FailedCorrectible;
            }

            // Runs only when the initial pass recorded rows, and compares them with this call's
            // current rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.FRLVRPStep.Count > 0)
            {
                CMTables.ReportFollowupData.FRLVRPStepChangesMade.Clear();
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.FRLVRPStep, CMTables.ReportData.FRLVRPStep, CMTables.ReportFollowupData.FRLVRPStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                        "Check Facility Restriction Level (FRL) of the voice recognition ports", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.FRLVRPStep.TableName}");
                }
            }

            return res;
        }

        /// <summary>
        /// Messaging-port COS check. For sip-adjunct hunt groups that have a voice mail number, it
        /// looks up the tenant's COS and tests four COS fields, recording each COS or COS group
        /// once.
        /// </summary>
        private static SATSuccess RunCOSVMPStep(out string stepFailedRecords)
        {
            var res = SATSuccess.Success;
            string sRecords = null;
            stepFailedRecords = string.Empty;

            // Audit for Initial Config only in Dry Run
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                bool bTenantOption;
                // Reports whether the COS tables hold data and sets bTenantOption for this pass
                // only; the current pass asks again into its own variable.
                res = RuleExecution.VerifyCOSTablesNotEmptyForInitialConfig(out bTenantOption);
                // Cleared before the Failure check, so a failed verification still leaves the
                // initial report table empty.
                CMTables.ReportFollowupData.COSVMPStep.Clear();

                if (res == SATSuccess.Failure)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                        "Check Class of Service (COS) of the voice messaging ports", "Initial Config: COS/Cos-group/Tenant/System-parameter Customer-options is empty.");
                    return res;
                }

                // Verify Hunt-group & tenant is there
                if (CMTables.CMFollowupDataAdapter.CMHuntGroup == null || CMTables.CMFollowupDataAdapter.CMHuntGroup.Count < 1 ||
                    CMTables.CMFollowupDataAdapter.CMTenant == null || CMTables.CMFollowupDataAdapter.CMTenant.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                        "Check Class of Service (COS) of the voice messaging ports", "Initial Config: HuntGroup/Tenant is empty.");
                    return SATSuccess.Failure;
                }

                // Iterate over all Hunt-Groups
                foreach (SATFollowupDataset.CMHuntGroupRow huntGroupRow in CMTables.CMFollowupDataAdapter.CMHuntGroup)
                {
                    // Message Centre or VMAN
                    string sMessageCentre = huntGroupRow.MessageCentre;
                    string sVoiceMailNumber = huntGroupRow.VoiceMailNumber;

                    // Check HG have SIP-Adjunct & VoiceMailNo
                    if (string.Equals(sMessageCentre, "sip-adjunct", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(sVoiceMailNumber))
                    {
                        // Only groups whose message centre equals sip-adjunct in any casing, and
                        // that have a non-empty voice mail number, are checked. All other hunt
                        // groups are skipped silently.
                        string sTenantNo = huntGroupRow.TN;
                        // The tenant is found through the tenant table's primary key using the
                        // hunt group's TN text.
                        var fRow = (SATFollowupDataset.CMTenantRow)CMTables.CMFollowupDataAdapter.CMTenant.Rows.Find(sTenantNo);

                        if (fRow == null)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                "Check Class of Service (COS) of the voice messaging ports", $"Initial Config: Tenants {sTenantNo} is not defined in config.");
                            // An undefined tenant skips the group without a report row and marks
                            // the pass Incomplete.
                            res = SATSuccess.Incomplete;
                            continue;
                        }

                        // The tenant's COSGroup value serves as the COS key in both modes: as the
                        // second part of the COS-group key, or alone for the COS table.
                        var sCos = fRow.COSGroup;
                        var sCosGroup = string.Empty;
                        var bConsolePermissions = true;
                        var bCallForwardAllCalls = true;
                        var bTrkToTrkTransferOverride = true;

                        string sDataPrivacy = null;
                        string sConsolePermissions = null;
                        string sCallForwardAllCalls = null;
                        string sTrkToTrkTransferOverride = null;

                        // Check Station in respective Tenant & CosGroup
                        if (bTenantOption)
                        {
                            // Get TenantCosGroup For InitialConfig
                            if (RuleExecution.GetTenantCosGroupForInitialConfig(sTenantNo, out sCosGroup) == SATSuccess.Failure)
                            {
                                // Here the hunt group's tenant number selects the COS group. A
                                // failed lookup skips the group without a row.
                                res = SATSuccess.Incomplete;
                                continue;
                            }

                            // Get CosGroup Values
                            var cosGroupRow = (SATFollowupDataset.CMCOSGroupRow)CMTables.CMFollowupDataAdapter.CMCOSGroup.Rows.Find(new object[] { sCosGroup, sCos });
                            // The composite key is the COS-group value first, then the tenant's
                            // COS value, in the table's key-column order.
                            if (cosGroupRow == null)
                            {
                                RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                    "Check Class of Service (COS) of the voice recognition ports", $"Initial Config: COS Group {sCosGroup} is not defined in config.");
                                res = SATSuccess.Incomplete;
                                // A missing group is logged each time but added only once, with
                                // literal null text in its four value columns.
                                if (CMTables.ReportFollowupData.COSVMPStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { found = true }).FirstOrDefault() != null) continue;

                                CMTables.ReportFollowupData.COSVMPStep.AddCOSVMPStepRow(sCosGroup, "null", "null", "null", "null");
                                continue;
                            }

                            sDataPrivacy = cosGroupRow.DataPrivacy;
                            sConsolePermissions = cosGroupRow.ConsolePermissions;
                            sCallForwardAllCalls = cosGroupRow.CallForwardAllCalls;
                            sTrkToTrkTransferOverride = cosGroupRow.TrkToTrkTransferOverride;
                        }
                        else
                        {
                            // Get CosGroup Values
                            var cosRow = (SATFollowupDataset.CMCOSRow)CMTables.CMFollowupDataAdapter.CMCOS.Rows.Find(sCos);
                            if (cosRow == null)
                            {
                                res = SATSuccess.Incomplete;
                                continue;
                            }
                            sDataPrivacy = cosRow.DataPrivacy;
                            sConsolePermissions = cosRow.ConsolePermissions;
                            sCallForwardAllCalls = cosRow.CallForwardAllCalls;
                            sTrkToTrkTransferOverride = cosRow.TrkToTrkTransferOverride;
                        }
                        // DataPrivacy, ConsolePermissions, CallForwardAllCalls and
                        // TrkToTrkTransferOverride are the four tested fields; any one that IsOn
                        // accepts is a finding.
                        var bDataPrivacy = RuleExecution.IsOn(sDataPrivacy);
                        bConsolePermissions = RuleExecution.IsOn(sConsolePermissions);
                        bCallForwardAllCalls = RuleExecution.IsOn(sCallForwardAllCalls);
                        bTrkToTrkTransferOverride = RuleExecution.IsOn(sTrkToTrkTransferOverride);

                        // Alert Found
                        if (bDataPrivacy || bConsolePermissions || bCallForwardAllCalls || bTrkToTrkTransferOverride)
                        {
                            // Prevent duplicate CosGroup recording
                            if (bTenantOption)
                            {
                                // In tenant mode rows are keyed by COS-group name; otherwise they
                                // are keyed by the tenant's COS value. Either way, each key
                                // appears once.
                                if (CMTables.ReportFollowupData.COSVMPStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { found = true }).FirstOrDefault() == null)
                                    CMTables.ReportFollowupData.COSVMPStep.AddCOSVMPStepRow(sCosGroup, sDataPrivacy, sConsolePermissions, sCallForwardAllCalls, sTrkToTrkTransferOverride);
                            }
                            else if (CMTables.ReportFollowupData.COSVMPStep.AsEnumerable().Where(records => records.COS == sCos).Select(records => new { found = true }).FirstOrDefault() == null)
                                CMTables.ReportFollowupData.COSVMPStep.AddCOSVMPStepRow(sCos, sDataPrivacy, sConsolePermissions, sCallForwardAllCalls, sTrkToTrkTransferOverride);
                        }
                    }
                }
            }

            // The Success written here is replaced at once by the verification result, so an
            // initial-pass Incomplete is not kept.
            res = SATSuccess.Success;

            res = RuleExecution.VerifyCOSTablesNotEmptyForCurrentConfig(out var bTenantOption1);
            // Cleared before the Failure check, so a failed verification returns with an empty
            // current report table.
            CMTables.ReportData.COSVMPStep.Clear();
            if (res == SATSuccess.Failure)
            {
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                    "Check Class of Service (COS) of the voice messaging ports", "COS/Cos-group/Tenant/System-parameter Customer-options is empty.");
                return res;
            }


            // Verify Hunt-group & tenant is there
            if (CMTables.CMTableDataAdapter.CMHuntGroup == null || CMTables.CMTableDataAdapter.CMHuntGroup.Count < 1 ||
                CMTables.CMTableDataAdapter.CMTenant == null || CMTables.CMTableDataAdapter.CMTenant.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                    "Check Class of Service (COS) of the voice messaging ports", "HuntGroup/Tenant is empty.");
                return SATSuccess.Failure;
            }

            // Record LESS MATCH CHECKS
            bool bRecLessCheck = true;
            // Counts every row added in the current pass, including rows for missing COS groups,
            // which are not named in the summary.
            int iCount = 0;
            // Iterate over all Hunt-Groups
            foreach (SATDataset.CMHuntGroupRow huntGroupRow in CMTables.CMTableDataAdapter.CMHuntGroup)
            {
                // Message Centre or VMAN
                string sMessageCentre = huntGroupRow.MessageCentre;
                string sVoiceMailNumber = huntGroupRow.VoiceMailNumber;

                // Check HG have SIP-Adjunct & VoiceMailNo

                string sCos;
                // Declared for each loop iteration and assigned only inside the sip-adjunct
                // branch; groups outside that branch never read them.
                string sCosGroup;
                bool bConsolePermissions;
                bool bCallForwardAllCalls;
                bool bTrkToTrkTransferOverride;
                string sDataPrivacy = null;
                string sConsolePermissions = null;
                string sCallForwardAllCalls = null;
                string sTrkToTrkTransferOverride = null;
                string sTenantNo;
                SATDataset.CMTenantRow tenantRow;
                if (string.Equals(sMessageCentre, "sip-adjunct", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(sVoiceMailNumber))
                {
                    // The hunt group's TN chooses the tenant, whose COSGroup then chooses the COS.
                    sTenantNo = huntGroupRow.TN;
                    // Check Station in respective Tenant & CosGroup
                    tenantRow = (SATDataset.CMTenantRow)CMTables.CMTableDataAdapter.CMTenant.Rows.Find(sTenantNo);

                    if (tenantRow == null)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                            "Check Class of Service (COS) of the voice messaging ports", $"Tenants {sTenantNo} is not defined in config.");
                        res = SATSuccess.Incomplete;
                        // An undefined tenant is logged as SEVERE and skipped; the group gets no
                        // row and is not counted.
                        continue;
                    }

                    sCos = tenantRow.COSGroup;
                    sCosGroup = string.Empty;
                    bConsolePermissions = true;
                    bCallForwardAllCalls = true;
                    bTrkToTrkTransferOverride = true;

                    // Check Station in respective Tenant & CosGroup
                    if (bTenantOption1)
                    {
                        // Get TenantCosGroup For CurrentConfig
                        if (RuleExecution.GetTenantCosGroupForCurrentConfig(sTenantNo, out sCosGroup) == SATSuccess.Failure)
                        {
                            // A failed tenant COS-group lookup skips the group with no row; the
                            // step stays Incomplete unless a finding raises it.
                            res = SATSuccess.Incomplete;
                            continue;
                        }

                        // Get CosGroup Values
                        var cosGroupRow = (SATDataset.CMCOSGroupRow)CMTables.CMTableDataAdapter.CMCOSGroup.Rows.Find(new object[] { sCosGroup, sCos });
                        if (cosGroupRow == null)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                "Check Class of Service (COS) of the voice recognition ports", $"COS Group {sCosGroup} is not defined in config.");
                            res = SATSuccess.Incomplete;
                            if (CMTables.ReportData.COSVMPStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { found = true }).FirstOrDefault() != null) continue;

                            CMTables.ReportData.COSVMPStep.AddCOSVMPStepRow(sCosGroup, "null", "null", "null", "null");
                            // A missing group raises iCount without being named or clearing
                            // bRecLessCheck. With two missing groups followed by five findings,
                            // iCount ends at 7, only three names are listed, and the suffix reads
                            // ...( 7 records).
                            iCount++;
                            continue;
                        }

                        sDataPrivacy = cosGroupRow.DataPrivacy;
                        sConsolePermissions = cosGroupRow.ConsolePermissions;
                        sCallForwardAllCalls = cosGroupRow.CallForwardAllCalls;
                        sTrkToTrkTransferOverride = cosGroupRow.TrkToTrkTransferOverride;
                    }
                    else
                    {
                        // Get CosGroup Values
                        var cosRow = (SATDataset.CMCOSRow)CMTables.CMTableDataAdapter.CMCOS.Rows.Find(sCos);
                        if (cosRow == null)
                        {
                            // Without tenant mode a missing COS row gives Incomplete, with no row
                            // and no count.
                            res = SATSuccess.Incomplete;
                            continue;
                        }
                        sDataPrivacy = cosRow.DataPrivacy;
                        sConsolePermissions = cosRow.ConsolePermissions;
                        sCallForwardAllCalls = cosRow.CallForwardAllCalls;
                        sTrkToTrkTransferOverride = cosRow.TrkToTrkTransferOverride;
                    }

                    // Compare Station Alert Values with in Tenant & CosGroup
                    bool bDataPrivacy = RuleExecution.IsOn(sDataPrivacy);
                    bConsolePermissions = RuleExecution.IsOn(sConsolePermissions);
                    bCallForwardAllCalls = RuleExecution.IsOn(sCallForwardAllCalls);
                    bTrkToTrkTransferOverride = RuleExecution.IsOn(sTrkToTrkTransferOverride);

                    // Alert Found
                    if (bDataPrivacy || bConsolePermissions || bCallForwardAllCalls || bTrkToTrkTransferOverride)
                    {
                        // Set flags
                        bRecLessCheck = false;

                        // Prevent duplicate CosGroup recording
                        if (bTenantOption1)
                        {
                            if (CMTables.ReportData.COSVMPStep.AsEnumerable().Where(records => records.COS == sCosGroup).Select(records => new { found = true }).FirstOrDefault() == null)
                            {
                                // Names are added only while iCount is below five, and
                                // missing-group rows also advance iCount.
                                if (iCount < 5)
                                {
                                    // prevent first ", "
                                    if (sRecords == null)
                                        sRecords = sCosGroup;
                                    else
                                        sRecords = sRecords + @", " + sCosGroup;
                                }
                                // The stored values are the raw field texts, not the IsOn results,
                                // so the report shows what the config holds.
                                CMTables.ReportData.COSVMPStep.AddCOSVMPStepRow(sCosGroup, sDataPrivacy, sConsolePermissions, sCallForwardAllCalls, sTrkToTrkTransferOverride);
                                iCount++;
                            }
                        }
                        else if (CMTables.ReportData.COSVMPStep.AsEnumerable().Where(records => records.COS == sCos).Select(records => new { found = true }).FirstOrDefault() == null)
                        {
                            // Without tenant mode the tenant's COS value is both the row key and
                            // the listed name.
                            if (iCount < 5)
                            {
                                // prevent first ", "
                                if (sRecords == null)
                                    sRecords = sCos;
                                else
                                    sRecords = sRecords + @", " + sCos;
                            }
                            CMTables.ReportData.COSVMPStep.AddCOSVMPStepRow(sCos, sDataPrivacy, sConsolePermissions, sCallForwardAllCalls, sTrkToTrkTransferOverride);
                            iCount++;
                        }
                    }
                }
            }

            // Record Found
            if (!bRecLessCheck)
            {
                if (iCount > 5)
                    sRecords = sRecords + CORS_BEGIN + iCount + " records)";

                // The text reads Cos/Cos-groups: followed by the names; it is built only when at
                // least one field was found on.
                stepFailedRecords = STR_COS + @": " + sRecords;
                res = SATSuccess.FailedCorrectible;
            }

            // Runs only when the initial pass recorded rows; its result is only logged on failure.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.COSVMPStep.Count > 0)
            {
                CMTables.ReportFollowupData.COSVMPStepChangesMade.Clear();
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.COSVMPStep, CMTables.ReportData.COSVMPStep, CMTables.ReportFollowupData.COSVMPStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                        "Check Class of Service (COS) of the voice messaging ports", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.COSVMPStep.TableName}");
                }
            }

            return res;
        }

        /// <summary>
        /// For sip-adjunct hunt groups with a voice mail number, checks the group's COR in two
        /// ways: its calling-party restriction must be outward, and it must grant no permission to
        /// other CORs. A group failing either test is reported. Unparsable or undefined CORs add
        /// placeholder rows and mark the step Incomplete.
        /// </summary>
        private static SATSuccess RunCORVMPStep(out string stepFailedRecords)
        {
            var res = SATSuccess.Success;
            string sRecords = null;
            stepFailedRecords = string.Empty;

            // Audit for Initial Config only in Dry Run
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                bool bRecordLessCheck = true;

                // Verify COR table is there
                if (CMTables.CMFollowupDataAdapter.CMHuntGroup == null || CMTables.CMFollowupDataAdapter.CMHuntGroup.Count < 1 || CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                        "Check Class of Service (COS) of the voice messaging ports", "Initial Config: Hunt-group/Tenant is empty.");
                    return SATSuccess.Failure;
                }

                // Emptied after the table check, so an early Failure return leaves the previous
                // initial-pass rows in place.
                CMTables.ReportFollowupData.CORVMPStep.Clear();
                foreach (SATFollowupDataset.CMHuntGroupRow huntGroupRow in CMTables.CMFollowupDataAdapter.CMHuntGroup)
                {
                    // Message Centre or VMAN
                    string sMessageCentre = huntGroupRow.MessageCentre;
                    string sVoiceMailNumber = huntGroupRow.VoiceMailNumber;

                    // Check HG have SIP-Adjunct & VoiceMailNo
                    if (string.Equals(sMessageCentre, "sip-adjunct", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(sVoiceMailNumber))
                    {
                        int iCORNo;
                        try
                        {
                            // Any exception from int.Parse, including one for a null COR text, is
                            // treated as an undefined COR for this hunt group.
                            iCORNo = int.Parse(huntGroupRow.COR);
                        }
                        catch (Exception)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC, "Check Class of Restriction (COR) of the voice messaging ports",
                                                $"Initial Config: COR is not defined for hunt-group {huntGroupRow.GroupNumber}.");
                            // Rows are keyed by message centre and voice mail number; the three
                            // remaining columns hold literal null text.
                            CMTables.ReportFollowupData.CORVMPStep.AddCORVMPStepRow(sMessageCentre, sVoiceMailNumber, "null", "null", "null");
                            res = SATSuccess.Incomplete;
                            continue;
                        }

                        // Get COR row
                        var corRow = (SATFollowupDataset.CMCORRow)CMTables.CMFollowupDataAdapter.CMCOR.Rows.Find(iCORNo);
                        // Looks up the parsed number through the COR table's primary key; no row
                        // means the COR is undefined.
                        if (corRow == null)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                "Check Class of Restriction (COR) of the voice messaging ports", $"Initial Config: COR {iCORNo} is not defined in config.");
                            CMTables.ReportFollowupData.CORVMPStep.AddCORVMPStepRow(sMessageCentre, sVoiceMailNumber, iCORNo.ToString(), "null", "null");
                            res = SATSuccess.Incomplete;
                            continue;
                        }

                        // Calling party must be outward restricted
                        bool bOutwardMissing = !string.Equals(corRow.CallingPartyRestrictions, "outward", StringComparison.CurrentCultureIgnoreCase);
                        // Any value other than outward in some casing counts as missing, including
                        // an empty or null restriction.
                        if (bOutwardMissing)
                            bRecordLessCheck = false;

                        string sImmediateCORS = null;
                        string sStepRestriction = null;
                        var iOnCount = 0;
                        // CORS having None or outward restricted CORs
                        foreach (SATFollowupDataset.CMCORCallingPermissionsRow cmRow in CMTables.CMFollowupDataAdapter.CMCORCallingPermissions)
                        {
                            // Same permission rule as the station COR step: the row must belong to
                            // this COR, target another COR and be on.
                            if (cmRow.CORNumber == iCORNo && cmRow.PermissionCOR != iCORNo && RuleExecution.IsOn(cmRow.PermissionValue))
                            {
                                bRecordLessCheck = false;
                                // Keeps the value of the last matching permission row.
                                sStepRestriction = cmRow.PermissionValue;
                                if (iOnCount < 5)
                                {
                                    //prevent first ", "
                                    if (sImmediateCORS == null)
                                        sImmediateCORS = cmRow.PermissionCOR.ToString();
                                    else
                                        sImmediateCORS += @", " + cmRow.PermissionCOR;
                                }
                                iOnCount++;
                            }
                        }

                        // Only a group with an unrestricted COR or a permission hit is recorded.
                        if (bOutwardMissing || iOnCount > 0)
                        {
                            if (iOnCount > 5)
                            {
                                // With six hits the list shows five COR numbers followed by ...( 6
                                // CORs).
                                sImmediateCORS = sImmediateCORS + CORS_BEGIN + iOnCount + CORS_END;
                            }

                            // A group recorded only because outward is missing gets null in its
                            // permitted-COR and restriction columns, since no permission row
                            // matched.
                            CMTables.ReportFollowupData.CORVMPStep.AddCORVMPStepRow(sMessageCentre, sVoiceMailNumber, iCORNo.ToString(), sImmediateCORS, sStepRestriction);
                        }
                    }
                }
            }

            // Reset so that only the current pass decides the result.
            res = SATSuccess.Success;

            // Verify COR table is there
            if (CMTables.CMTableDataAdapter.CMHuntGroup == null || CMTables.CMTableDataAdapter.CMHuntGroup.Count < 1 || CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                    "Check Class of Service (COS) of the voice messaging ports", "Hunt-group/Tenant is empty.");
                return SATSuccess.Failure;
            }

            bool bRecLessCheck = true;
            int iCount = 0;

            // Emptied before the loop so only this run's current-config rows are reported and
            // compared.
            CMTables.ReportData.CORVMPStep.Clear();

            // Iterate over all Hunt-Groups
            foreach (SATDataset.CMHuntGroupRow huntGroupRow in CMTables.CMTableDataAdapter.CMHuntGroup)
            {
                // Message Centre or VMAN
                string sMessageCentre = huntGroupRow.MessageCentre;
                string sVoiceMailNumber = huntGroupRow.VoiceMailNumber;

                // Check HG have SIP-Adjunct & VoiceMailNo
                if (string.Equals(sMessageCentre, "sip-adjunct", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(sVoiceMailNumber))
                {
                    int iCORNo;
                    try
                    {
                        // Parsing works as in the initial pass; the placeholder row that follows
                        // is neither counted nor named.
                        iCORNo = int.Parse(huntGroupRow.COR);
                    }
                    catch (Exception)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC, "Check Class of Restriction (COR) of the voice messaging ports",
                                            $"COR is not defined for hunt-group {huntGroupRow.GroupNumber}.");
                        CMTables.ReportData.CORVMPStep.AddCORVMPStepRow(sMessageCentre, sVoiceMailNumber, "null", "null", "null");
                        res = SATSuccess.Incomplete;
                        continue;
                    }


                    // Get COR row
                    var corRow = (SATDataset.CMCORRow)CMTables.CMTableDataAdapter.CMCOR.Rows.Find(iCORNo);
                    if (corRow == null)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                            "Check Class of Restriction (COR) of the voice messaging ports", $"COR {iCORNo} is not defined in config.");
                        CMTables.ReportData.CORVMPStep.AddCORVMPStepRow(sMessageCentre, sVoiceMailNumber, iCORNo.ToString(), "null", "null");
                        res = SATSuccess.Incomplete;
                        continue;
                    }

                    // Calling party must be outward restricted
                    bool bOutwardMissing = !string.Equals(corRow.CallingPartyRestrictions, "outward", StringComparison.CurrentCultureIgnoreCase);
                    // A missing outward restriction is a finding by itself, even when the COR
                    // grants no permissions.
                    if (bOutwardMissing)
                        bRecLessCheck = false;

                    string sImmediateCORS = null;
                    string sStepRestriction = null;
                    int iOnCount = 0;
                    // COR having None or Restricted CORs
                    foreach (SATDataset.CMCORCallingPermissionsRow cmRow in CMTables.CMTableDataAdapter.CMCORCallingPermissions)
                    {
                        // Each hit also sets bRecLessCheck to false, so permissions alone can make
                        // the step FailedCorrectible.
                        if (cmRow.CORNumber == iCORNo && cmRow.PermissionCOR != iCORNo && RuleExecution.IsOn(cmRow.PermissionValue))
                        {
                            bRecLessCheck = false;
                            sStepRestriction = cmRow.PermissionValue;
                            if (iOnCount < 5)
                            {
                                //prevent first ", "
                                if (sImmediateCORS == null)
                                    sImmediateCORS = cmRow.PermissionCOR.ToString();
                                else
                                    sImmediateCORS += @", " + cmRow.PermissionCOR;
                            }
                            iOnCount++;
                        }
                    }

                    if (bOutwardMissing || iOnCount > 0)
                    {
                        // Each listed name is the group's message-centre value, which the filter
                        // has already limited to sip-adjunct in some casing.
                        if (iCount < 5)
                        {
                            // prevent first ", "
                            if (sRecords == null)
                                sRecords = sMessageCentre;
                            else
                                sRecords = sRecords + @", " + sMessageCentre;
                        }
                        if (iOnCount > 5)
                        {
                            sImmediateCORS = sImmediateCORS + CORS_BEGIN + iOnCount + CORS_END;
                        }

                        // One row per reported group; iCount counts groups, while iOnCount counts
                        // permissions within one group.
                        CMTables.ReportData.CORVMPStep.AddCORVMPStepRow(sMessageCentre, sVoiceMailNumber, iCORNo.ToString(), sImmediateCORS, sStepRestriction);
                        iCount++;
                    }
                }
            }

            // Record Found
            if (!bRecLessCheck)
            {
                if (iCount > 5)
                    sRecords = sRecords + CORS_BEGIN + iCount + " records)";

                // The text reads Hunt Groups: followed by up to five names, plus the count suffix
                // when more than five groups were reported.
                stepFailedRecords = STR_HUNT_GROUP + ": " + sRecords;
                res = SATSuccess.FailedCorrectible;
            }

            // Runs only when the initial pass recorded rows, after both tables are filled in this
            // call.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.CORVMPStep.Count > 0)
            {
                CMTables.ReportFollowupData.CORVMPStepChangesMade.Clear();
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.CORVMPStep, CMTables.ReportData.CORVMPStep, CMTables.ReportFollowupData.CORVMPStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                        "Check Class of Service (COS) of the voice messaging ports", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.CORVMPStep.TableName}");
                }
            }

            return res;
        }

        /// <summary>
        /// Reports sip-adjunct hunt groups with a voice mail number whose COR has an FRL above 1.
        /// Unparsable or undefined CORs add placeholder rows, are logged, and mark the step
        /// Incomplete unless a finding makes it FailedCorrectible.
        /// </summary>
        private static SATSuccess RunFRLVMPStep(out string stepFailedRecords)
        {
            var res = SATSuccess.Success;
            string sRecords = null;
            stepFailedRecords = string.Empty;

            // Audit for Initial Config only in Dry Run
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Verify COR table is there
                if (CMTables.CMFollowupDataAdapter.CMHuntGroup == null || CMTables.CMFollowupDataAdapter.CMHuntGroup.Count < 1 || CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                        "Check Facility Restriction Level (FRL) of the voice messaging ports", "Initial Config: Hunt-Group/COR is empty.");
                    return SATSuccess.Failure;
                }

                // Emptied after the table check, so an early Failure return leaves earlier rows
                // untouched.
                CMTables.ReportFollowupData.FRLVMPStep.Clear();
                foreach (SATFollowupDataset.CMHuntGroupRow huntGroupRow in CMTables.CMFollowupDataAdapter.CMHuntGroup)
                {
                    // Message Centre or VMAN
                    string sMessageCentre = huntGroupRow.MessageCentre;
                    string sVoiceMailNumber = huntGroupRow.VoiceMailNumber;

                    // Check HG have SIP-Adjunct & VoiceMailNo
                    if (string.Equals(sMessageCentre, "sip-adjunct", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(sVoiceMailNumber))
                    {
                        int iCORNo;
                        try
                        {
                            // A null, non-numeric or out-of-range COR text throws inside int.Parse
                            // and is handled as an undefined COR.
                            iCORNo = int.Parse(huntGroupRow.COR);
                        }
                        catch (Exception)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                                "Check Facility Restriction Level (FRL) of the voice messaging ports", $"Initial Config: COR is not defined for hunt-group {huntGroupRow.GroupNumber}");
                            // The placeholder row keeps the message centre and voice mail number
                            // so the comparison can match the group.
                            CMTables.ReportFollowupData.FRLVMPStep.AddFRLVMPStepRow(sMessageCentre, sVoiceMailNumber, "null", "null");
                            res = SATSuccess.Incomplete;
                            continue;
                        }

                        // Get COR row
                        var corRow = (SATFollowupDataset.CMCORRow)CMTables.CMFollowupDataAdapter.CMCOR.Rows.Find(iCORNo);
                        if (corRow == null)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                "Check Facility Restriction Level (FRL) of the voice messaging ports", $"COR {iCORNo} is not defined in config.");
                            // The parsed COR number is recorded with an FRL of null when no COR
                            // row exists for it.
                            CMTables.ReportFollowupData.FRLVMPStep.AddFRLVMPStepRow(sMessageCentre, sVoiceMailNumber, iCORNo.ToString(), "null");
                            res = SATSuccess.Incomplete;
                            continue;
                        }

                        // Check COR FRL
                        if (corRow.FRL > 1)
                            CMTables.ReportFollowupData.FRLVMPStep.AddFRLVMPStepRow(sMessageCentre, sVoiceMailNumber, iCORNo.ToString(), corRow.FRL.ToString());
                    }
                }
            }

            // Reset so that an initial-pass Incomplete does not reach the returned result.
            res = SATSuccess.Success;

            // Verify COR table is there
            if (CMTables.CMTableDataAdapter.CMHuntGroup == null || CMTables.CMTableDataAdapter.CMHuntGroup.Count < 1 || CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                    "Check Class of Service (COS) of the voice messaging ports", "Hunt-Group/COR is empty.");
                return SATSuccess.Failure;
            }

            bool bRecLessCheck = true;
            int iCount = 0;
            // Emptied so the report and the comparison see only this run's current-config rows.
            CMTables.ReportData.FRLVMPStep.Clear();

            // Iterate over all Hunt-Groups
            foreach (SATDataset.CMHuntGroupRow huntGroupRow in CMTables.CMTableDataAdapter.CMHuntGroup)
            {
                // Message Centre or VMAN
                string sMessageCentre = huntGroupRow.MessageCentre;
                string sVoiceMailNumber = huntGroupRow.VoiceMailNumber;

                // Check HG have SIP-Adjunct & VoiceMailNo
                if (string.Equals(sMessageCentre, "sip-adjunct", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(sVoiceMailNumber))
                {
                    int iCORNo;
                    try
                    {
                        // The same parsing rule applies in the current pass; failures add an
                        // uncounted placeholder row.
                        iCORNo = int.Parse(huntGroupRow.COR);
                    }
                    catch (Exception)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC,
                            "Check Facility Restriction Level (FRL) of the voice messaging ports", $"COR is not defined for hunt-group {huntGroupRow.GroupNumber}");
                        CMTables.ReportData.FRLVMPStep.AddFRLVMPStepRow(sMessageCentre, sVoiceMailNumber, "null", "null");
                        res = SATSuccess.Incomplete;
                        continue;
                    }

                    // Get COR row
                    var corRow = (SATDataset.CMCORRow)CMTables.CMTableDataAdapter.CMCOR.Rows.Find(iCORNo);
                    if (corRow == null)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                            "Check Facility Restriction Level (FRL) of the voice messaging ports", $"COR {iCORNo} is not defined in config.");
                        // Undefined CORs are logged as SEVERE, recorded with an FRL of null, and
                        // not counted.
                        CMTables.ReportData.FRLVMPStep.AddFRLVMPStepRow(sMessageCentre, sVoiceMailNumber, iCORNo.ToString(), "null");
                        res = SATSuccess.Incomplete;
                        continue;
                    }

                    // Check COR FRL
                    if (corRow.FRL > 1)
                    {
                        // FRL 0 and 1 pass; for example, a COR with FRL 2 is recorded with FRL
                        // text 2.
                        bRecLessCheck = false;
                        // Only the first five findings are named, each by its message-centre
                        // value.
                        if (iCount < 5)
                        {
                            // prevent first ", "
                            if (sRecords == null)
                                sRecords = sMessageCentre;
                            else
                                sRecords = sRecords + @", " + sMessageCentre;
                        }
                        // Every finding gets a row, so the report holds all iCount rows.
                        CMTables.ReportData.FRLVMPStep.AddFRLVMPStepRow(sMessageCentre, sVoiceMailNumber, iCORNo.ToString(), corRow.FRL.ToString());
                        iCount++;
                    }
                }
            }

            // Record Found
            if (!bRecLessCheck)
            {
                if (iCount > 5)
                    sRecords = sRecords + CORS_BEGIN + iCount + " records)";

                // The text reads Hunt Groups: followed by the names, plus ...( n records) when
                // more than five were found.
                stepFailedRecords = STR_HUNT_GROUP + ": " + sRecords;
                res = SATSuccess.FailedCorrectible;
            }

            // Runs only when the initial pass recorded rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.FRLVMPStep.Count > 0)
            {
                CMTables.ReportFollowupData.FRLVMPStepChangesMade.Clear();
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.FRLVMPStep, CMTables.ReportData.FRLVMPStep, CMTables.ReportFollowupData.FRLVMPStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.SEVERE, STR_VOICE_PORTS_DESC,
                                        "Check Facility Restriction Level (FRL) of the voice messaging ports", $"Error while comparing initial & current config table data. TableName: {CMTables.ReportData.FRLVMPStep.TableName}");
                }
            }

            return res;
        }

        #region ============================= Helper Methods ==============================

        /// <summary>
        /// Returns the supported type mapped to an alias, or the type itself when it is not an
        /// alias. A station typed with an alias mapped to 2500 is therefore tested as 2500. The
        /// lookup is case-sensitive, following the dictionary's default comparer.
        /// </summary>
        private static string GetSupportedType(string sType, Dictionary<string, string> mapAliasStation)
        {
            return mapAliasStation.ContainsKey(sType) ? mapAliasStation[sType] : sType;
        }

        /// <summary>
        /// Fills the caller's map from the current-config alias table. The map must start empty,
        /// because Dictionary.Add throws ArgumentException on an alias already in it.
        /// </summary>
        private static void GetAliasStationsForCurrentConfig(Dictionary<string, string> mapAliasStation, string step)
        {
            //Get Current Alias Station Rate
            if (CMTables.CMTableDataAdapter.CMAliasStation == null || CMTables.CMTableDataAdapter.CMAliasStation.Count < 1)
            {
                // An empty table only produces a log entry; the loop then adds nothing, and
                // stations keep their own types.
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC, step, "Alias Station is empty.");
            }

            foreach (SATDataset.CMAliasStationRow CMAlias in CMTables.CMTableDataAdapter.CMAliasStation)
            {
                if (!string.IsNullOrEmpty(CMAlias.Alias) && !string.IsNullOrEmpty(CMAlias.Supported))
                {
                    // Rows missing either the alias or the supported type are skipped, so every
                    // entry maps a non-empty alias to a non-empty type.
                    mapAliasStation.Add(CMAlias.Alias, CMAlias.Supported);
                }
            }
        }

        /// <summary>
        /// Fills the caller's map from the initial-config alias table under the same rules as the
        /// current-config version; the map must start empty.
        /// </summary>
        private static void GetAliasStationsForInitialConfig(Dictionary<string, string> mapAliasStation, string step)
        {
            if (CMTables.CMFollowupDataAdapter.CMAliasStation == null || CMTables.CMFollowupDataAdapter.CMAliasStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.INFO, STR_VOICE_PORTS_DESC, step, "Initial Config: Alias Station is empty.");
            }

            foreach (SATFollowupDataset.CMAliasStationRow InitAlias in CMTables.CMFollowupDataAdapter.CMAliasStation)
            {
                if (!string.IsNullOrEmpty(InitAlias.Alias) && !string.IsNullOrEmpty(InitAlias.Supported))
                {
                    // A repeated alias in the table throws ArgumentException here, as
                    // Dictionary.Add rejects duplicate keys.
                    mapAliasStation.Add(InitAlias.Alias, InitAlias.Supported);
                }
            }
        }


        /// <summary>
        /// Accepts eight type names, compared case-insensitively under the current culture, so
        /// callrid matches CALLrID. A null type matches none of them and returns false.
        /// </summary>
        private static bool IsAnalog(string sType)
        {
            return string.Equals(sType, "VRU", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sType, "VRUFD", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sType, "VRUSA", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sType, "500", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sType, "2500", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sType, "K2500", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sType, "CALLrID", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sType, "DS1FD", StringComparison.CurrentCultureIgnoreCase);
        }
        #endregion
    }
}
