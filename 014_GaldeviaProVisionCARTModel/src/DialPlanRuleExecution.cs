/*
 * Validates a loaded call-server configuration against six dial-plan rules, each chosen by the
 * step name carried in a RuleStepDetails. RunStepForDialPlan matches that name against the
 * constants and hands the step to one private check. Each check reads tables from CMTableData,
 * writes per-record pass and fail lines through RuleExecution.Instance, and appends record keys to
 * the step's PassedRecordsList and FailedRecordsList. A check returns NotExecuted when a table it
 * needs is null or empty, ExecutionPartSuccess once any record fails, ExecutionError when an
 * exception is caught, and Success otherwise. The SIP OPTIM check runs three passes: it classifies
 * AAR and ARS dialed strings reached by SIP stations, cross-checks them against all other analysis
 * routing, then checks stations that name a trunk or route pattern directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Galdevia.ProVision.CART.Data;
using static Galdevia.ProVision.CART.Model.CMTables;
using Galdevia.ProVision.Common.CommonModel;
using System.Globalization;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Keeps no state of its own; everything it reads lives in CMTableData, and everything it
    /// reports goes to RuleExecution.Instance and to the RuleStepDetails passed in.
    /// </summary>
    public static class DialPlanRuleExecution
    {
        #region Constants

        /// <summary>
        /// These step names are also the dispatch keys: RunStepForDialPlan compares
        /// ruleStep.StepName with these exact strings, so editing the text changes which incoming
        /// steps reach a check.
        /// </summary>
        public const string RUN_ARS_DIAL_PATTERN_CHECK = "ARS table should have an entry for each dial pattern with 'call type' ars";
        public const string RUN_AAR_DIAL_PATTERN_CHECK = "AAR table should have an entry for each dial pattern with 'call type' aar";
        public const string RUN_FAC_DIAL_PATTERN_CHECK = "Feature-Access-Codes table should have entry for each dial pattern with 'fac' call type";
        public const string RUN_TRANS_SURVIVAL_MODE_SETTING_CHECK = "'Dial Plan Transparency in survival mode' should be set to 'y' for Link Failures";
        public const string RUN_PARAMETERS_UDP_EXTN_SEARCH_ORDER = "Dial Plan parameters defined to use UDP Table First where the extension digits are routed to a table (ars/aar) other than extension";
        public const string RUN_OPTIM_STATIONS_CHECK = "SIP OPTIM Stations not on dedicated optim trunk group";
        /// <summary>
        /// Equals the six step-name constants above and the six cases handled in the switch below.
        /// </summary>
        public const int STEP_COUNT = 6;

        #endregion

        #region Static Methods

        /// <summary>
        /// The string switch compares ordinally and is case-sensitive. A step name that matches no
        /// constant falls through and returns Success without running any check or logging
        /// anything.
        /// </summary>
        public static CARTSuccess RunStepForDialPlan(RuleStepDetails ruleStep)
        {
            // Stays Success only if the chosen check returns Success; each check's own result
            // replaces it.
            var stepResult = CARTSuccess.Success;

            switch (ruleStep.StepName)
            {
                case RUN_ARS_DIAL_PATTERN_CHECK:
                    stepResult = RunARSDialPatternCheck(ruleStep);
                    break;
                case RUN_AAR_DIAL_PATTERN_CHECK:
                    stepResult = RunAARDialPatternCheck(ruleStep);
                    break;
                case RUN_FAC_DIAL_PATTERN_CHECK:
                    stepResult = RunFACDialPatternCheck(ruleStep);
                    break;
                case RUN_TRANS_SURVIVAL_MODE_SETTING_CHECK:
                    stepResult = RunTransSurvivalModeSettingCheck(ruleStep);
                    break;
                case RUN_PARAMETERS_UDP_EXTN_SEARCH_ORDER:
                    stepResult = RunParametersUDPExtnSearchOrder(ruleStep);
                    break;
                case RUN_OPTIM_STATIONS_CHECK:
                    stepResult = RunOPTIMStationsCheck(ruleStep);
                    break;
            }
            return stepResult;
        }

        /// <summary>
        /// Shared precondition for the UDP, FAC, AAR and ARS checks. On a null or empty dialplan
        /// analysis table it writes both the detail error and the summary line, and callers turn
        /// the false result into NotExecuted without logging again.
        /// </summary>
        private static bool DoesDialPlanAnalysisExists(RuleStepDetails ruleStep)
        {
            if (CMTableData.CMDialplanAnalysis == null || CMTableData.CMDialplanAnalysis.Rows.Count == 0)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form dialplan analysis not available in config or no data in that form.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form dialplan analysis!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stations of a SIP type whose SIP Trunk field is "aar" or "ars", in any case, reach
        /// trunks through the matching analysis table. A dialed string is added to
        /// OptimDialedStringList when none of its route pattern's trunk groups is missing or
        /// non-SIP. The second pass flags those dialed strings when their route pattern or a trunk
        /// group is also used by dialed strings that did not qualify. The third pass checks every
        /// other SIP station.
        /// </summary>
        private static CARTSuccess RunOPTIMStationsCheck(RuleStepDetails ruleStep)
        {
            var stepResult = CARTSuccess.Success;
            // OptimDialedStringList is shared by the AAR and ARS passes and feeds the exclusion
            // filter of the cross-check queries further down. The two tuple lists keep (dialed
            // string, route pattern, trunk group) for every trunk visited.
            var OptimDialedStringList = new List<string>();
            var CallTypeList = new List<string>() { "AAR", "ARS" };
            var TrunkGroupList = new List<string>();
            var RoutePatternList = new List<string>();
            var CallTypeRoutePatternList = new List<string>();
            var AARRoutePatternTrunkgroupTuples = new List<Tuple<string, string, string>>();
            var ARSRoutePatternTrunkgroupTuples = new List<Tuple<string, string, string>>();
            try
            {
                // Only these three tables are mandatory. The AAR and ARS analysis tables are
                // required further down only if some SIP station actually routes through them.
                if (CMTableData.CMStation == null || CMTableData.CMStation.Rows.Count == 0 || CMTableData.CMRoutePattern == null || CMTableData.CMRoutePattern.Rows.Count == 0 || CMTableData.CMTrunkGroup == null || CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form Station/Route Pattern/Trunk Group not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form Station/Route Pattern/Trunk Group!");
                    return CARTSuccess.NotExecuted;
                }

                // This query is deferred, so Count() and the foreach each re-run it. The type test
                // is a case-sensitive substring match, so any type containing "SIP" qualifies,
                // while the SIP Trunk comparison ignores case.
                var AARSipStationList = CMTableData.CMStation.AsEnumerable().Where(station =>
                    station.Type.Contains("SIP") && station.SIPTrunk.ToUpper() == "AAR");

                if (AARSipStationList != null && AARSipStationList.Count() > 0)
                {
                    // Reached only when at least one AAR SIP station exists, so the foreach below
                    // can read CMAarAnalysis after this guard.
                    if (CMTableData.CMAarAnalysis == null || CMTableData.CMAarAnalysis.Rows.Count == 0)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form aar analysis not available in config or no data in that form.");
                        RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form aar analysis!");
                        return CARTSuccess.NotExecuted;
                    }
                }
                // With no AAR SIP stations this loop has nothing to visit and CMAarAnalysis is
                // never read.
                foreach (var sipStation in AARSipStationList)
                {
                    // An AAR row serves a station when the extension begins with the row's dialed
                    // string and the extension length lies within Min..Max inclusive. For example,
                    // extension "71234" (length 5) matches dialed string "71" with Min 5 and Max
                    // 5, but not with Max 4. Distinct compares anonymous-type values, so duplicate
                    // (dialed string, route pattern) rows collapse to one.
                    var aarList = CMTableData.CMAarAnalysis.AsEnumerable().Where(
                        a => sipStation.Extension.StartsWith(a.DialedString)
                            && sipStation.Extension.Length >= a.Min
                            && sipStation.Extension.Length <= a.Max
                            ).Select(a => new { DialedString = a.DialedString, RoutePattern = a.RoutePattern })
                            .Distinct();

                    foreach (var rec in aarList)
                    {
                        
                        // Collects the distinct trunk group numbers on every row of that route
                        // pattern. A route pattern with no rows yields nothing, so the flag below
                        // stays true and the dialed string is treated as OPTIM.
                        var routePatternTrunkGroupList = CMTableData.CMRoutePattern.AsEnumerable().Where(rp => rp.Route == rec.RoutePattern).Select(rp => new { rp.TGNumber })
                               .Distinct();
                        // Starts true and is cleared by any undefined or non-SIP trunk group, so a
                        // single bad trunk marks the whole dialed string as non-OPTIM.
                        var isAAROptimEnabled = true;
                        foreach (var rpTrunk in routePatternTrunkGroupList)
                        {
                            // Recorded before the trunk group is looked up, so tuples exist for
                            // missing and non-SIP trunks too. The cross-check after both passes
                            // walks all of them.
                            AARRoutePatternTrunkgroupTuples.Add(Tuple.Create(rec.DialedString, rec.RoutePattern, rpTrunk.TGNumber));
                            // FirstOrDefault takes the first row with that group number. The SIP
                            // test on its GroupType ignores case.
                            var trunkGroupRecord = CMTableData.CMTrunkGroup.AsEnumerable().Where(tg => tg.GroupNumber == rpTrunk.TGNumber).FirstOrDefault();
                            if (trunkGroupRecord == null)
                            {
                                isAAROptimEnabled = false;
                                // This message is not guarded by FailedRecordsList. A dialed
                                // string with several missing trunks, or reached from several
                                // stations, logs it once per occurrence.
                                RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step Failed for aar Dialed String : {0} as Trunk group {1} is not defined.", rec.DialedString, rpTrunk.TGNumber));
                                stepResult = CARTSuccess.ExecutionPartSuccess;
                            }
                            else if (trunkGroupRecord.GroupType.ToUpper() == "SIP")
                            {
                                if (!TrunkGroupList.Contains(trunkGroupRecord.GroupNumber))
                                {
                                    TrunkGroupList.Add(trunkGroupRecord.GroupNumber);
                                }
                            }
                            else
                            {
                                isAAROptimEnabled = false;
                            }
                        }
                        // Qualifying dialed strings and their route patterns are kept once each.
                        // OptimDialedStringList later removes them from the non-OPTIM routing
                        // sets.
                        if (isAAROptimEnabled)
                        {
                            if (!RoutePatternList.Contains(rec.RoutePattern))
                            {
                                RoutePatternList.Add(rec.RoutePattern);
                            }
                            if (!OptimDialedStringList.Contains(rec.DialedString))
                            {
                                OptimDialedStringList.Add(rec.DialedString);
                            }
                        }
                        else
                        {
                            // FailedRecordsList keeps one entry per dialed string. The mix message
                            // therefore appears at most once per dialed string across all stations
                            // and both passes, and the cross-check later skips that string.
                            if (!ruleStep.FailedRecordsList.Contains(rec.DialedString))
                            {
                                ruleStep.FailedRecordsList.Add(rec.DialedString);
                                RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step Failed for aar Dialed String : {0} as RoutePattern {1} contains mix of SIP and non - SIP trunk groups.", rec.DialedString, rec.RoutePattern));
                                stepResult = CARTSuccess.ExecutionPartSuccess;
                            }
                            if (!CallTypeRoutePatternList.Contains(rec.RoutePattern))
                            {
                                CallTypeRoutePatternList.Add(rec.RoutePattern);
                            }
                        }
                    }
                }

                // The ARS pass mirrors the AAR pass and shares its lists and FailedRecordsList. A
                // dialed string already failed in the AAR pass is not logged again here.
                var ARSSipStationList = CMTableData.CMStation.AsEnumerable().Where(station =>
                    station.Type.Contains("SIP") && station.SIPTrunk.ToUpper() == "ARS");

                if (ARSSipStationList != null && ARSSipStationList.Count() > 0)
                {
                    if (CMTableData.CMArsAnalysis == null || CMTableData.CMArsAnalysis.Rows.Count == 0)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form ars analysis not available in config or no data in that form.");
                        RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form ars analysis!");
                        // Returning here leaves any AAR findings already logged in place, but the
                        // step result becomes NotExecuted rather than the part-success reached so
                        // far.
                        return CARTSuccess.NotExecuted;
                    }
                }
                foreach (var sipStation in ARSSipStationList)
                {
                    // Uses the same prefix and inclusive length rule as the AAR lookup, applied to
                    // the ARS analysis table.
                    var arsList = CMTableData.CMArsAnalysis.AsEnumerable().Where(
                        a => sipStation.Extension.StartsWith(a.DialedString)
                            && sipStation.Extension.Length >= a.Min
                            && sipStation.Extension.Length <= a.Max
                            ).Select(a => new { DialedString = a.DialedString, RoutePattern = a.RoutePattern })
                            .Distinct();

                    foreach (var rec in arsList)
                    {
                        var routePatternTrunkGroupList = CMTableData.CMRoutePattern.AsEnumerable().Where(rp => rp.Route == rec.RoutePattern).Select(rp => new { rp.TGNumber })
                               .Distinct();
                        var isAAROptimEnabled = true;
                        foreach (var rpTrunk in routePatternTrunkGroupList)
                        {
                            ARSRoutePatternTrunkgroupTuples.Add(Tuple.Create(rec.DialedString, rec.RoutePattern, rpTrunk.TGNumber));
                            var aarTrunkGroupRecord = CMTableData.CMTrunkGroup.AsEnumerable().Where(tg => tg.GroupNumber == rpTrunk.TGNumber).FirstOrDefault();
                            if (aarTrunkGroupRecord == null)
                            {
                                isAAROptimEnabled = false;
                                RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step Failed for ars Dialed String : {0} as Trunk group {1} is not defined.", rec.DialedString, rpTrunk.TGNumber));
                                stepResult = CARTSuccess.ExecutionPartSuccess;
                            }
                            else if (aarTrunkGroupRecord.GroupType.ToUpper() == "SIP")
                            {
                                if (!TrunkGroupList.Contains(aarTrunkGroupRecord.GroupNumber))
                                {
                                    TrunkGroupList.Add(aarTrunkGroupRecord.GroupNumber);
                                }
                            }
                            else
                            {
                                isAAROptimEnabled = false;
                            }
                        }
                        if (isAAROptimEnabled)
                        {
                            if (!RoutePatternList.Contains(rec.RoutePattern))
                            {
                                RoutePatternList.Add(rec.RoutePattern);
                            }
                            if (!OptimDialedStringList.Contains(rec.DialedString))
                            {
                                OptimDialedStringList.Add(rec.DialedString);
                            }
                        }
                        else
                        {
                            if (!ruleStep.FailedRecordsList.Contains(rec.DialedString))
                            {
                                ruleStep.FailedRecordsList.Add(rec.DialedString);
                                RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step Failed for ars Dialed String : {0} as RoutePattern {1} contains mix of SIP and non - SIP trunk groups.", rec.DialedString, rec.RoutePattern));
                                stepResult = CARTSuccess.ExecutionPartSuccess;
                            }
                            if (!CallTypeRoutePatternList.Contains(rec.RoutePattern))
                            {
                                CallTypeRoutePatternList.Add(rec.RoutePattern);
                            }
                        }
                    }
                }
                // Builds the route patterns, and on the next line the trunk groups, used by AAR
                // rows whose dialed strings did not become OPTIM. The cross join keeps only pairs
                // where the row's route pattern equals the route pattern row's Route. The
                // exclusion uses the shared OptimDialedStringList, so a string that qualified in
                // the ARS pass is excluded here as well. With no AAR table loaded, both sets are
                // empty and the AAR cross-check flags nothing.
                var allAarRoutePatternList = CMTableData.CMAarAnalysis == null ? Enumerable.Empty<string>() : CMTableData.CMAarAnalysis.AsEnumerable().SelectMany(aar => CMTableData.CMRoutePattern.AsEnumerable(), (aar, rp) => new { aar = aar, rp = rp }).Where(a => a.aar.RoutePattern == a.rp.Route && !OptimDialedStringList.Contains(a.aar.DialedString)).Select(a => a.rp.Route).Distinct();
                var allAarTrunkgroupList =  CMTableData.CMAarAnalysis == null ? Enumerable.Empty<string>() : CMTableData.CMAarAnalysis.AsEnumerable().SelectMany(aar => CMTableData.CMRoutePattern.AsEnumerable(),   (aar, rp) => new { aar = aar, rp = rp }).Where(a => a.aar.RoutePattern == a.rp.Route && !OptimDialedStringList.Contains(a.aar.DialedString)).Select(a => a.rp.TGNumber).Distinct();

                // Same construction as the AAR sets, over the ARS analysis table.
                var allArsRoutePatternList = CMTableData.CMArsAnalysis == null ? Enumerable.Empty<string>() : CMTableData.CMArsAnalysis.AsEnumerable().SelectMany(ars => CMTableData.CMRoutePattern.AsEnumerable(), (ars, rp) => new { ars = ars, rp = rp }).Where(a => a.ars.RoutePattern == a.rp.Route && !OptimDialedStringList.Contains(a.ars.DialedString)).Select(a => a.rp.Route).Distinct();
                var allArsTrunkgroupList = CMTableData.CMArsAnalysis == null ? Enumerable.Empty<string>() : CMTableData.CMArsAnalysis.AsEnumerable().SelectMany(ars => CMTableData.CMRoutePattern.AsEnumerable(), (ars, rp) => new { ars = ars, rp = rp }).Where(a => a.ars.RoutePattern == a.rp.Route && !OptimDialedStringList.Contains(a.ars.DialedString)).Select(a => a.rp.TGNumber).Distinct();

                // Every distinct route pattern number in the configuration, used to validate
                // stations that name an "rp" route directly.
                var allRoutePatternList = CMTableData.CMRoutePattern.AsEnumerable().Select(rp => rp.Route).Distinct();

                // A tuple fails when its route pattern or its trunk group also carries traffic for
                // a dialed string that did not qualify. For example, "71" qualifies via route
                // pattern 5 on trunk group 10, while "8", reached by no SIP station, routes via
                // pattern 6, also on trunk group 10. Trunk group 10 is then in
                // allAarTrunkgroupList, so "71" is logged. The deferred queries above re-run on
                // each Contains call.
                foreach (Tuple<string, string, string> tuple in AARRoutePatternTrunkgroupTuples)
                {
                    if (allAarRoutePatternList.Contains(tuple.Item2) || allAarTrunkgroupList.Contains(tuple.Item3))
                    {
                        // Dialed strings already failed in the first pass are skipped, including
                        // those whose own route pattern sits in these sets, so each dialed string
                        // gets at most one failure entry.
                        if (!ruleStep.FailedRecordsList.Contains(tuple.Item1))
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step failed as AAR Analysis DialedString configured to use mix of SIP OPTIM and SIP non-OPTIM traffic.For DialedString: {0} with RoutePattern: {1}", tuple.Item1,tuple.Item2));
                            ruleStep.FailedRecordsList.Add(tuple.Item1);
                            stepResult = CARTSuccess.ExecutionPartSuccess;
                        }
                    }
                }
                // The ARS tuples are tested only against the ARS-derived sets, not the AAR ones.
                foreach (Tuple<string, string, string> tuple in ARSRoutePatternTrunkgroupTuples)
                {
                    if (allArsRoutePatternList.Contains(tuple.Item2) || allArsTrunkgroupList.Contains(tuple.Item3))
                    {
                        if (!ruleStep.FailedRecordsList.Contains(tuple.Item1))
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step failed as ARS Analysis DialedString configured to use mix of SIP OPTIM and SIP non-OPTIM traffic.For DialedString: {0} with RoutePattern: {1}", tuple.Item1,tuple.Item2));
                            ruleStep.FailedRecordsList.Add(tuple.Item1);
                            stepResult = CARTSuccess.ExecutionPartSuccess;
                        }
                    }
                }

                // Distinct numbers of trunk groups whose type is SIP, in any case.
                var allSipTrunkgroupList = CMTableData.CMTrunkGroup.AsEnumerable().Where(tg=>tg.GroupType.ToUpper()=="SIP").Select(tg=>tg.GroupNumber).Distinct();

                // The remaining SIP stations are those whose SIP Trunk field is neither "aar" nor
                // "ars". They name a route pattern with an "rp" prefix, a trunk group with a "tg"
                // prefix, or a bare trunk group number.
                foreach (var stationRecord in CMTableData.CMStation.AsEnumerable().Where(station =>   station.Type.Contains("SIP") && !CallTypeList.Contains(station.SIPTrunk.ToUpper())))
                {
                    var stSIPTrunk = stationRecord.SIPTrunk;
                    // The prefix test ignores case, so "RP12" and "rp12" both resolve to route
                    // pattern "12". A route pattern that exists fails when any ARS row routes to
                    // it, otherwise when any AAR row does. Because of the else-if order, only the
                    // ARS message is logged when both do.
                    if (!String.IsNullOrEmpty(stationRecord.SIPTrunk) && stSIPTrunk.StartsWith("rp", true, CultureInfo.CurrentCulture))
                    {
                        stSIPTrunk = stSIPTrunk.Substring("rp".Length);
                        if (!allRoutePatternList.Contains(stSIPTrunk))
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step failed as no Route Pattern found.Station Extn: {0} and Route Pattern: {1}", stationRecord.Extension, stationRecord.SIPTrunk));
                            stepResult = CARTSuccess.ExecutionPartSuccess;
                        }
                        else if (CMTableData.CMArsAnalysis != null && CMTableData.CMArsAnalysis.Rows.Count>0 && CMTableData.CMArsAnalysis.AsEnumerable().Where(a => a.RoutePattern == stSIPTrunk) .Select(a => a.RoutePattern).Distinct().Count() > 0)
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step failed as ARS Analysis configured to use mix of SIP OPTIM and SIP non-OPTIM traffic.For Station Extn: {0} using RoutePattern: {1}", stationRecord.Extension, stSIPTrunk));
                            stepResult = CARTSuccess.ExecutionPartSuccess;
                        }
                        else if ((CMTableData.CMAarAnalysis != null && CMTableData.CMAarAnalysis.Rows.Count >0 ) && (CMTableData.CMAarAnalysis.AsEnumerable().Where(a => a.RoutePattern == stSIPTrunk).Select(a => a.RoutePattern).Distinct().Count()) > 0)
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step failed as AAR Analysis configured to use mix of SIP OPTIM and SIP non-OPTIM traffic.For Station Extn: {0} using RoutePattern: {1}", stationRecord.Extension, stSIPTrunk));
                            stepResult = CARTSuccess.ExecutionPartSuccess;
                        }
                    }
                    else
                    {
                        // "tg7" becomes "7"; a value without the prefix is looked up as given.
                        if (!String.IsNullOrEmpty(stationRecord.SIPTrunk) && stSIPTrunk.StartsWith("tg", true, CultureInfo.CurrentCulture))
                        {
                            stSIPTrunk = stSIPTrunk.Substring("tg".Length);
                        }

                        // Tested on the original field, so an empty SIP Trunk is reported as blank
                        // rather than as an unknown group. A non-blank value must name a SIP trunk
                        // group; a number that is missing or of another type gets the same
                        // message.
                        if (String.IsNullOrEmpty(stationRecord.SIPTrunk))
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step failed as 'SIP Trunk' field is blank for Station Extn: {0}.", stationRecord.Extension));
                            stepResult = CARTSuccess.ExecutionPartSuccess;
                        }
                        else if (!allSipTrunkgroupList.Contains(stSIPTrunk))
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, String.Format("Step failed as non sip type trunk group used.Station Extn: {0} and TrunkGroup: {1}", stationRecord.Extension, stationRecord.SIPTrunk));
                            stepResult = CARTSuccess.ExecutionPartSuccess;
                        }
                    }
                }
            }
            catch (TableInUseException te)
            {
                // A TableInUseException's own message goes to both the detail and summary logs.
                // Any other exception gets a generic detail line, with its message only in the
                // summary. Either way the result is ExecutionError, replacing any part-success,
                // while records handled before the throw stay in the lists and logs.
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, te.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, te.Message);
                stepResult = CARTSuccess.ExecutionError;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                stepResult = CARTSuccess.ExecutionError;
            }
            return stepResult;
        }

        /// <summary>
        /// Applies only when dialplan parameters set the extension search order to the UDP table
        /// first. In that case no ext pattern from dialplan analysis may be matched by a
        /// uniform-dialplan entry that sends the same digits to a non-extension net.
        /// </summary>
        private static CARTSuccess RunParametersUDPExtnSearchOrder(RuleStepDetails ruleStep)
        {
            var stepResult = CARTSuccess.Success;
            var validCallTypeList = new List<string>();
            validCallTypeList.Add("ARS");
            validCallTypeList.Add("AAR");
            try
            {
                // The three tables are checked in order, and the first missing one ends the step
                // with NotExecuted, so a later table's absence is not reported in the same run.
                if (!DoesDialPlanAnalysisExists(ruleStep))
                {
                    return CARTSuccess.NotExecuted;
                }

                if (CMTableData.CMDialplanParameters == null || CMTableData.CMDialplanParameters.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form dialplan parameters not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form dialplan parameters!");
                    return CARTSuccess.NotExecuted;
                }

                if (CMTableData.CMUniformDialplan == null || CMTableData.CMUniformDialplan.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form uniform-dialplan not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form uniform-dialplan!");
                    return CARTSuccess.NotExecuted;
                }

                // Only the first parameters row is consulted, and the comparison ignores case.
                if (CMTableData.CMDialplanParameters.FirstOrDefault().UDPExtnSearchOrder.ToLower() == "udp-table-first")
                {
                    // Checks distinct (DialedString, TotalLength) pairs with call type ext in any
                    // case, so one pattern defined with two lengths is checked twice.
                    var extDialplanRecords = CMTableData.CMDialplanAnalysis.AsEnumerable().Where(rec => rec.CallType.ToUpper() == "EXT")
                                .Select(rec => new { DialedString = rec.DialedString, TotalLength = rec.TotalLength }).Distinct();

                    foreach (var dialplanRecord in extDialplanRecords)
                    {
                        // A UDP entry conflicts when its Net is not "ext" in any case, its
                        // matching pattern begins with the analysis dialed string, and its length
                        // equals the total length. For example, ext pattern "4" with total length
                        // 5 is flagged by UDP "45" with length 5 and net "aar", but not by "45"
                        // with length 4.
                        var failedUDPRecords = CMTableData.CMUniformDialplan.Where(uniformDialplan => uniformDialplan.Net.ToUpper() != "EXT"
                            && uniformDialplan.MatchingPattern.StartsWith(dialplanRecord.DialedString)
                            && uniformDialplan.Length == dialplanRecord.TotalLength)
                            .Select(uniformDialplan => new { MatchingPattern = uniformDialplan.MatchingPattern, Length = uniformDialplan.Length, Net = uniformDialplan.Net });
                        if (failedUDPRecords.Any())
                        {
                            foreach (var udpRecord in failedUDPRecords)
                            {
                                RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for uniform-dialplan: Matching Pattern = {0} and Length = {1}", udpRecord.MatchingPattern, udpRecord.Length));
                                // There is no duplicate guard here, so a UDP entry matching
                                // several ext patterns is logged and added once per pattern.
                                ruleStep.FailedRecordsList.Add(udpRecord.MatchingPattern);
                                stepResult = CARTSuccess.ExecutionPartSuccess;
                            }
                            // Skips pass logging, so an ext pattern counts as passed only when no
                            // conflicting UDP entry exists.
                            continue;
                        }

                        // The passed entry combines the dialed string and its length, while failed
                        // entries hold only the UDP matching pattern.
                        RuleExecution.Instance.DoLog(CARTSeverity.Success, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, dialplanRecord.DialedString));
                        ruleStep.PassedRecordsList.Add(string.Format("(DialedString={0} and Length ={1})", dialplanRecord.DialedString, dialplanRecord.TotalLength));
                    }
                }
                else
                {
                    // For any other search order nothing is compared. The step passes with a
                    // single log line and adds nothing to the passed list.
                    RuleExecution.Instance.DoLog(CARTSeverity.Success, ruleStep.TopicName, ruleStep.StepName, "Step passed as : The 'Dial-plan Parameters' is not administered to use 'UDP Table First'.");
                    stepResult = CARTSuccess.Success;
                }
            }
            catch (TableInUseException te)
            {
                // A TableInUseException here ends the check with ExecutionError even after some
                // patterns were already logged as passed or failed.
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, te.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, te.Message);
                stepResult = CARTSuccess.ExecutionError;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                stepResult = CARTSuccess.ExecutionError;
            }
            return stepResult;
        }

        /// <summary>
        /// Each survivable processor is paired with every ip-network-region row whose Region equals
        /// the processor's EthernetNetworkRegion, and each paired region's DialplanTransparency
        /// must be "y".
        /// </summary>
        private static CARTSuccess RunTransSurvivalModeSettingCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess stepResult = CARTSuccess.Success;

            try
            {
                if (CMTableData.CMSurvivableProcessor == null || CMTableData.CMSurvivableProcessor.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form survivable-processor not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form survivable-processor!");
                    return CARTSuccess.NotExecuted;
                }

                if (CMTableData.CMIPNetworkRegion == null || CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.NotExecuted;
                }

                // A processor whose region has no ip-network-region row produces no pair and is
                // neither passed nor failed. A region shared by two processors is checked and
                // logged twice, once per pair.
                var successKeyFieldValues = CMTableData.CMSurvivableProcessor.AsEnumerable().SelectMany(s => CMTableData.CMIPNetworkRegion, (s, r) => new { s = s, r = r })
                .Where(a => a.r.Region == a.s.EthernetNetworkRegion).Select(a => new { region = a.r.Region, DPTransparancy = a.r.DialplanTransparency });

                foreach (var successKeyValue in successKeyFieldValues)
                {
                    // The comparison is ordinal and case-sensitive, so "Y" or "y " fails.
                    if (successKeyValue.DPTransparancy == "y")
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Success, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, successKeyValue.region.ToString()));
                        ruleStep.PassedRecordsList.Add(successKeyValue.region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, successKeyValue.region.ToString()));
                        ruleStep.FailedRecordsList.Add(successKeyValue.region.ToString());
                        stepResult = CARTSuccess.ExecutionPartSuccess;
                    }
                }
            }
            catch (TableInUseException te)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, te.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, te.Message);
                stepResult = CARTSuccess.ExecutionError;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                stepResult = CARTSuccess.ExecutionError;
            }
            return stepResult;
        }

        /// <summary>
        /// Each distinct (location, dialed string) with call type fac passes when the
        /// feature-access-codes table has a row with exactly the same dialed string. The location
        /// is reported but plays no part in the match.
        /// </summary>
        private static CARTSuccess RunFACDialPatternCheck(RuleStepDetails ruleStep)
        {
            var stepResult = CARTSuccess.Success;
            try
            {
                if (!DoesDialPlanAnalysisExists(ruleStep))
                {
                    return CARTSuccess.NotExecuted;
                }

                if (CMTableData.CMFeatureAccessCode == null || CMTableData.CMFeatureAccessCode.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form feature-access-codes not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form feature-access-codes!");
                    return CARTSuccess.NotExecuted;
                }

                // The call type is compared case-insensitively, and Distinct collapses analysis
                // rows repeating the same location and dialed string.
                var recordsList = CMTableData.CMDialplanAnalysis.AsEnumerable().Where(rec => rec.CallType.ToUpper() == "FAC")
               .Select(rec => new { LocNumber = rec.LocationNumber, DialedString = rec.DialedString }).Distinct();

                foreach (var rec in recordsList)
                {
                    if (CMTableData.CMFeatureAccessCode.Where(r => r.DialedString == rec.DialedString).Any())
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Success, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: Location = {0} and DialedString = {1}", rec.LocNumber, rec.DialedString));
                        ruleStep.PassedRecordsList.Add(rec.DialedString);
                        continue;
                    }
                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: Location = {0} and DialedString = {1}", rec.LocNumber, rec.DialedString));
                    // Failed entries carry both location and dialed string, whereas passed entries
                    // hold only the dialed string. The same string passing at two locations
                    // therefore appears twice in the passed list.
                    ruleStep.FailedRecordsList.Add(string.Format("(Location={0}, Dialed String={1})", rec.LocNumber, rec.DialedString));
                    stepResult = CARTSuccess.ExecutionPartSuccess;
                }

            }
            catch (TableInUseException te)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, te.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, te.Message);
                stepResult = CARTSuccess.ExecutionError;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                stepResult = CARTSuccess.ExecutionError;
            }

            return stepResult;
        }

        /// <summary>
        /// Each distinct (location, dialed string, total length) with call type aar needs an AAR
        /// row with an identical dialed string whose Min..Max range, inclusive, contains the total
        /// length. For example, "6" with total length 7 passes against a row "6" with Min 4 and Max
        /// 7, but fails if Max is 6. Unlike the station lookup in the OPTIM check, this is an exact
        /// match, not a prefix match.
        /// </summary>
        private static CARTSuccess RunAARDialPatternCheck(RuleStepDetails ruleStep)
        {
            var stepResult = CARTSuccess.Success;
            try
            {
                if (!DoesDialPlanAnalysisExists(ruleStep))
                {
                    return CARTSuccess.NotExecuted;
                }

                if (CMTableData.CMAarAnalysis == null || CMTableData.CMAarAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form aar analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form aar analysis!");
                    return CARTSuccess.NotExecuted;
                }

                var recordsList = CMTableData.CMDialplanAnalysis.AsEnumerable().Where(rec => rec.CallType.ToUpper() == "AAR")
               .Select(rec => new { LocNumber = rec.LocationNumber, DialedString = rec.DialedString, TotalLength = rec.TotalLength }).Distinct();

                foreach (var rec in recordsList)
                {
                    if (CMTableData.CMAarAnalysis.Where(r => r.DialedString == rec.DialedString && rec.TotalLength >= r.Min && rec.TotalLength <=  r.Max ).Any())
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Success, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: Location = {0} and DialedString = {1}", rec.LocNumber, rec.DialedString));
                        ruleStep.PassedRecordsList.Add(rec.DialedString);
                        continue;
                    }
                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: Location = {0} and DialedString = {1}", rec.LocNumber, rec.DialedString));
                    ruleStep.FailedRecordsList.Add(string.Format("(Location={0}, Dialed String={1})", rec.LocNumber, rec.DialedString));
                    stepResult = CARTSuccess.ExecutionPartSuccess;
                }

            }
            catch (TableInUseException te)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, te.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, te.Message);
                stepResult = CARTSuccess.ExecutionError;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                stepResult = CARTSuccess.ExecutionError;
            }

            return stepResult;
        }

        /// <summary>
        /// Same rule as the AAR check, against the ARS table. For example, "9" with total length 11
        /// passes against a row "9" with Min 7 and Max 11, and fails when Max is 10 or when the
        /// row's dialed string is "91".
        /// </summary>
        private static CARTSuccess RunARSDialPatternCheck(RuleStepDetails ruleStep)
        {
            var stepResult = CARTSuccess.Success;
            try
            {
                if (!DoesDialPlanAnalysisExists(ruleStep))
                {
                    return CARTSuccess.NotExecuted;
                }

                if (CMTableData.CMArsAnalysis == null || CMTableData.CMArsAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form ars analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty, "Step failed as no record was found in the form ars analysis!");
                    return CARTSuccess.NotExecuted;
                }

                var recordsList = CMTableData.CMDialplanAnalysis.AsEnumerable().Where(rec => rec.CallType.ToUpper() == "ARS")
               .Select(rec => new { LocNumber = rec.LocationNumber, DialedString = rec.DialedString, TotalLength=rec.TotalLength }).Distinct();

                foreach (var rec in recordsList)
                {
                    // Any one qualifying row suffices; other ARS rows with the same dialed string
                    // but non-matching ranges are ignored.
                    if (CMTableData.CMArsAnalysis.Where(r => r.DialedString == rec.DialedString && rec.TotalLength >= r.Min && rec.TotalLength <= r.Max).Any())
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.Success, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Passed for: Location = {0} and DialedString = {1}", rec.LocNumber, rec.DialedString));
                        ruleStep.PassedRecordsList.Add(rec.DialedString);
                        continue;
                    }
                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step Failed for: Location = {0} and DialedString = {1}", rec.LocNumber, rec.DialedString));
                    ruleStep.FailedRecordsList.Add(string.Format("(Location={0}, Dialed String={1})", rec.LocNumber, rec.DialedString));
                    stepResult = CARTSuccess.ExecutionPartSuccess;
                }

            }
            catch (TableInUseException te)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, te.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, te.Message);
                stepResult = CARTSuccess.ExecutionError;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.FatalError, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                stepResult = CARTSuccess.ExecutionError;
            }

            return stepResult;

        }

        #endregion
    }
}
