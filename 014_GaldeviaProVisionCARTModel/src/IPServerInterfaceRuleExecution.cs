/*
 * Evaluates rule steps over the form tables held in CMTables.CMTableData.
 * RunStepForIPServerInterface picks a private checker by the exact step name. Each checker reads
 * the shared static tables, writes log lines through RuleExecution.Instance, appends identifiers
 * of offending records to ruleStep.FailedRecordsList and returns a CARTSuccess. Most checkers
 * first confirm that their source tables exist and have rows; otherwise they log a warning and
 * return STEP_NOTAPPLICABLE, except the network-map check, which returns STEP_FAILED. Any
 * exception inside a checker is logged and turned into STEP_TERMINATED. The tables must be loaded
 * before a step runs, because nothing here fills them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Rule steps evaluated against the ip-server-interface table and the related network forms.
    /// </summary>
    internal class IPServerInterfaceRuleExecution
    {
        /// <summary>
        /// Circuit pack codes that count as media resources in the procr/media check. A circuit
        /// pack row matches only when its Code equals one of these strings exactly, because
        /// List.Contains compares case-sensitively.
        /// </summary>
        private static List<string> MediaList = new List<string>()
        {
            "MEDPRO",
            "TN2302",
            "TN2602",
            "TN802",
            "TN2302AP",
            "TN2602AP"
        };

        public const int STEP_COUNT = 13;
        /// <summary>
        /// Matches StepName against the exact texts below, so case and spacing must agree. A name
        /// with no matching case leaves success at STEP_PASSED, so an unrecognised step reports
        /// passing without reading any table. Each checker gets the same ruleStep and writes its
        /// failures into that object's FailedRecordsList.
        /// </summary>
        public static CARTSuccess RunStepForIPServerInterface(RuleStepDetails ruleStep)
        {
            // Starting value returned when StepName matches none of the cases.
            CARTSuccess success = CARTSuccess.STEP_PASSED;
            switch (ruleStep.StepName)
            {

                case "PROCR configured in region with media resources present":
                    success = RunIPSIProcrInRegWithMedia(ruleStep);
                    break;

                case "Call Recording Region connected to Virtual network region":
                    success = RunIPSICallRecordingRegConnectedToVirtual(ruleStep);
                    break;
               
                case "More than 2 Network regions with more than 3 direct connections":
                    success = RunIPSITwoRegionsConnectToThreeDirectConnection(ruleStep);
                    break;
                case "Video Support for ACA/Adjuncts":
                    success = RunIPSIVideoSupport(ruleStep);
                    break;
                case "PE of SC (ESS) configured in region other than that of the Main":
                    success = RunIPSIPEofSCEss(ruleStep);
                    break;
                case "PE of SR (LSP) configured in region other than that of location":
                    success = RunIPSIPEofSRLsp(ruleStep);
                    break;
                case "Adjuct network regions (MM, SBC, etc) connected to MPLS Region":
                    success = RunIPSIAdjunctConnectedToMPLS(ruleStep);
                    break;
                case "Network authoritative domain is not root domain or not consistent":
                    success = RunIPSINetAuthDomNotRoot(ruleStep);
                    break;
                case "IP Network Map not populated":
                    success = RunIPSIIpNetMapNotPopulated(ruleStep);
                    break;
                case "Phones register to procr network region":
                    success = RunIPSIPhonesRegisteredToProcr(ruleStep);
                    break;
                case "IP-Interfaces/Media gateways with same locations but different network regions":
                    success = RunIPSISameLocation(ruleStep);
                    break;
                case "Remote IPSIs set for arbitration":
                    success = RunIPSIRemoteIPSI(ruleStep);
                    break;
                case "Verification that IP network regions have ESS/LSP designations if applicable (backup server list)":
                    success = RunIPSIEssLspDesignation(ruleStep);
                    break;
                case "Mix of CLANs (GK Enabled) and PE causing IP phone registration to register to CLANs depending on NR connectivity":
                    success = RunIPSIMixOfCLANs(ruleStep);
                    break;
            }
            return success;
        }


        #region private methods
        /// <summary>
        /// Shared guard for checks that start from the ip-network-region table. When that table is
        /// null or has no rows, it writes a warning and a summary line and returns false, and each
        /// caller turns false into STEP_NOTAPPLICABLE. Only this one table is tested; any other
        /// table a caller reads is used as it stands.
        /// </summary>
        private static Boolean DoesIpNetworkRegionExists(RuleStepDetails ruleStep)
        {
            if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                    "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                RuleExecution.Instance.DoSummaryLog(String.Empty,
                    "Step failed as no record was found in the form ip-network-region!");
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Looks for media resources in every network region that holds a procr interface. A media
        /// gateway fails when its NetworkRegion text equals that region. A cabinet fails when it is
        /// in that region and carries a circuit pack whose code is in MediaList. Failures go to
        /// FailedRecordsList under a 'Media Gateway:' or 'Cabinet:' heading entry, followed by the
        /// gateway numbers or cabinet names.
        /// </summary>
        private static CARTSuccess RunIPSIProcrInRegWithMedia(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                // Without ip-interface rows there are no procr regions to examine, so the step
                // returns not applicable at once.
                if (CMTables.CMTableData.CMIpInterface == null || CMTables.CMTableData.CMIpInterface.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Ip-interface is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                       "Step failed as no record was found in the form Ip-Interface");
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }
                // Unlike the ip-interface guard, this guard and the next one only set
                // STEP_NOTAPPLICABLE and carry on. For a missing table, the null-conditional reads
                // below then yield null, and that half of the check is skipped. A hit in the other
                // half still replaces the result with STEP_FAILED.
                if (CMTables.CMTableData.CMMediaGateway == null || CMTables.CMTableData.CMMediaGateway.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Media-gateway is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                         "Step failed as no record was found in the form Media-gateway");
                    ruleResult = CARTSuccess.STEP_NOTAPPLICABLE;
                }
                if (CMTables.CMTableData.CMCircuitPacks == null || CMTables.CMTableData.CMCircuitPacks.Rows.Count == 0 ||
                    CMTables.CMTableData.CMCabinet == null || CMTables.CMTableData.CMCabinet.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Cabinet/Circuit-packs is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                         "Step failed as no record was found in the form Cabinet/Circuit-packs");
                    ruleResult = CARTSuccess.STEP_NOTAPPLICABLE;
                }

                // Slot is matched with Contains after ToLower, so any slot text holding 'procr' in
                // any letter case counts. Each matching row contributes its region, so two procr
                // rows in one region make that region be examined and reported twice.
                var multiProc = CMTables.CMTableData.CMIpInterface.Where(ipi => ipi.Slot.ToLower().Contains("procr")).Select(ipi => ipi.NetworkRegion);

                if (multiProc != null && multiProc.Any())
                {
                    // Regions come out as int. The gateway table holds regions as text, so the int
                    // is converted before comparing. For example, region 5 matches a gateway whose
                    // NetworkRegion is exactly "5" but not one holding "05".
                    foreach (int nrs in multiProc)
                    {
                        // The null-conditional yields null when the gateway table is missing, and
                        // the check after it then skips the gateway half.
                        var resultMg = CMTables.CMTableData.CMMediaGateway?.Where(mg => mg.NetworkRegion == nrs.ToString().Trim());
                        if (resultMg != null && resultMg.Any())
                        {
                            ruleResult = CARTSuccess.STEP_FAILED;
                            // The heading entry is added once per failing region, so two failing
                            // regions produce two 'Media Gateway:' entries, each followed by its
                            // own gateway numbers.
                            ruleStep.FailedRecordsList.Add($"Media Gateway:");
                            foreach (var mg in resultMg)
                            {
                                RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                                    $"Step Failed for Media Gateway: {mg.Number}");
                                ruleStep.FailedRecordsList.Add(mg.Number.ToString());
                            }
                        }
                        // The cabinet's IPNetworkRegion is compared directly with the int region,
                        // with no text conversion as in the gateway match.
                        var cabinetResult = CMTables.CMTableData.CMCabinet?.Where(rec => rec.IPNetworkRegion == nrs);

                        if (cabinetResult != null && cabinetResult.Any())
                        {
                            // Every cabinet found in this region has its circuit packs
                            // examined.
                            var cp = CMTables.CMTableData.CMCircuitPacks?.Where(rec => cabinetResult.Any(cab => cab.Cabinet == rec.Cabinet) && MediaList.Contains(rec.Code));
                            // A circuit pack qualifies only when its Cabinet equals one of this
                            // region's cabinets and its Code is in MediaList. A cabinet in the
                            // procr region with no such pack is not reported.
                            if (cp != null && cp.Any())
                            {
                                ruleResult = CARTSuccess.STEP_FAILED;
                                // cabinetNoDupl lists each cabinet once within this region even
                                // when it holds several media packs. For example, cabinet "1"
                                // holding a TN2302 and a MEDPRO pack yields one "1" entry. The
                                // list is rebuilt for each region, so a cabinet can appear again
                                // under another region's heading.
                                List<string> cabinetNoDupl = new List<string>();
                                ruleStep.FailedRecordsList.Add($"Cabinet:");
                                foreach (var record in cp)
                                {
                                    if (!cabinetNoDupl.Contains(record.Cabinet))
                                    {
                                        RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                                        $"Step Failed for Cabinet: {record.Cabinet}");
                                        ruleStep.FailedRecordsList.Add(record.Cabinet.ToString());
                                        cabinetNoDupl.Add(record.Cabinet);
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (TableInUseException tex)
            {
                // A TableInUseException ends the step as STEP_TERMINATED, with its own message in
                // both logs. Entries already added to FailedRecordsList before the throw stay
                // there.
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                // Any other exception also terminates the step. The detailed log gets fixed text,
                // and only the summary line carries ex.Message.
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }
        /// <summary>
        /// Flags VPN regions that have a direct WAN connection to a region used as an intervening region.
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        private static CARTSuccess RunIPSIVPNConnectedMPLS(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                // A missing or empty ip-network-region table makes the step not applicable; the
                // guard has already written the warning.
                if (!DoesIpNetworkRegionExists(ruleStep))
                {
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }
                // A region counts as VPN when its Name contains 'vpn' in any letter case.
                var vpns = CMTables.CMTableData.CMIPNetworkRegion.Where(rec => rec.Name.ToLower().Contains("vpn"));
                // Gathers every IR1 to IR4 value from all region-parameter rows, trimmed and
                // de-duplicated, into one flat set. The set is not tied to the row each value came
                // from, so a destination counts if any row anywhere names it as an intervening
                // region.
                List<string> interveningRegions = CMTables.CMTableData.CMIPNetworkRegionParameters.SelectMany(r => new[] {
                                            r["IR1"].ToString().Trim(),
                                            r["IR2"].ToString().Trim(),
                                            r["IR3"].ToString().Trim(),
                                            r["IR4"].ToString().Trim()}).Distinct().ToList();

                foreach (var rgn in vpns)
                {
                    // For each VPN region, a parameter row fails when it starts in that region,
                    // has DirectWan 'y' in any case, and its destination, as text, is in the
                    // intervening set. For example, region 4 named 'VPN-East' with a direct-WAN
                    // row to region 2 fails when some other row lists 2 in IR3.
                    var result = CMTables.CMTableData.CMIPNetworkRegionParameters.Where(rec => rgn.Region == rec.Region && rec.DirectWan.ToLower() == "y"
                    && interveningRegions.Contains(rec.DstRegion.ToString()))
                    .Select(rec => new { region = rgn.Region, name = rgn.Name, destinationRgn = rec.DstRegion });
                    if (result != null && result.Count() > 0)
                    {
                        ruleResult = CARTSuccess.STEP_FAILED;
                        foreach (var record in result)
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                $"Step Failed for: Network Region = {record.region.ToString()}," +
                                $" Name = {record.name}, Destination Region = {record.destinationRgn}");
                            // Only the source region is recorded, once per offending destination,
                            // so a region with two such destinations is added twice.
                            ruleStep.FailedRecordsList.Add(record.region.ToString());
                        }
                    }

                }

            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }
        /// <summary>
        /// Flags call recording regions that have a direct WAN connection to a region used as an intervening region.
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        private static CARTSuccess RunIPSICallRecordingRegConnectedToVirtual(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                if (!DoesIpNetworkRegionExists(ruleStep))
                {
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }
                // A region counts as a recording region when its lower-cased Name contains any one
                // of the four substrings.
                var recordings = CMTables.CMTableData.CMIPNetworkRegion.Where(rec => rec.Name.ToLower().Contains("recording")
                 || rec.Name.ToLower().Contains("logger") || rec.Name.ToLower().Contains("verient") || rec.Name.ToLower().Contains("nice"));

                // Same flat, trimmed and de-duplicated set of IR1 to IR4 values as in the VPN
                // check, taken from every parameter row.
                List<string> interveningRegions = CMTables.CMTableData.CMIPNetworkRegionParameters.SelectMany(r => new[] {
                                            r["IR1"].ToString().Trim(),
                                            r["IR2"].ToString().Trim(),
                                            r["IR3"].ToString().Trim(),
                                            r["IR4"].ToString().Trim()}).Distinct().ToList();

                foreach (var rgn in recordings)
                {
                    // A row fails when it starts in the recording region, has DirectWan 'y', and
                    // leads to a destination listed as an intervening region anywhere. For
                    // example, region 7 named 'Call Recording' with a direct-WAN row to region 3,
                    // while another row lists 3 in IR1, is reported with destination 3.
                    var result = CMTables.CMTableData.CMIPNetworkRegionParameters.Where(rec => rgn.Region == rec.Region && rec.DirectWan.ToLower() == "y"
                    && interveningRegions.Contains(rec.DstRegion.ToString()))
                    .Select(rec => new { region = rgn.Region, name = rgn.Name, destinationRgn = rec.DstRegion });
                    if (result != null && result.Count() > 0)
                    {
                        ruleResult = CARTSuccess.STEP_FAILED;
                        foreach (var record in result)
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                $"Step Failed for: Network Region = {record.region.ToString()}," +
                                $" Name = {record.name}, Destination Region = {record.destinationRgn}");
                            // The source region is added once per failing destination row, so
                            // duplicates are possible.
                            ruleStep.FailedRecordsList.Add(record.region.ToString());
                        }
                    }

                }

            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }

        /// <summary>
        /// Counts, for each source region, the parameter rows with DirectWan 'y', and fails every
        /// region with more than two such rows, that is three or more direct connections. For
        /// example, region 1 with direct-WAN rows to 2, 3 and 4 gives count 3 and is logged as
        /// 'Network Region = 1, Number of Direct connections = 3'.
        /// </summary>
        private static CARTSuccess RunIPSITwoRegionsConnectToThreeDirectConnection(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                // The guard checks only ip-network-region, although the counting below reads the
                // region-parameter rows.
                if (!DoesIpNetworkRegionExists(ruleStep))
                {
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }

                // Rows whose DirectWan is anything other than 'y' after lower-casing are not
                // counted.
                var regionConnections = CMTables.CMTableData.CMIPNetworkRegionParameters.Where(rec => rec.DirectWan.ToLower() == "y")
                                            .GroupBy(b => b.Region)
                                            .Where(g => g.Count() > 2)
                                            .Select(g => new { reg = g.Key, count = g.Count() });

                if (regionConnections != null && regionConnections.Any())
                {
                    ruleResult = CARTSuccess.STEP_FAILED;
                    foreach (var record in regionConnections)
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                            $"Step Failed for: Network Region = {record.reg}," +
                            $" Number of Direct connections = {record.count}");
                        ruleStep.FailedRecordsList.Add(record.reg.ToString());
                    }
                }
            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }

        /// <summary>
        /// Fails region-parameter rows that use a codec set allowing direct IP multimedia and whose
        /// WAN bandwidth limits fall outside the range accepted for their unit.
        /// </summary>
        private static CARTSuccess RunIPSIVideoSupport(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                // Both the parameter rows and the main codec-set rows are needed; if either is
                // missing, the step is not applicable.
                if (CMTables.CMTableData.CMIPNetworkRegionParameters == null || CMTables.CMTableData.CMIPNetworkRegionParameters.Rows.Count == 0 ||
                    CMTables.CMTableData.CMIPCodecSetMain == null || CMTables.CMTableData.CMIPCodecSetMain.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Ip-network-region/ip-codec-set is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                        "Step failed as no record was found in the form Ip-network-region/ip-codec-set");
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }
                // Codec sets whose AllowDirectIPMultimedia is exactly 'y' mark the rows to check.
                // This comparison is case-sensitive, unlike the lower-cased unit test below. Codec
                // set numbers are compared as text on both sides.
                var multimediaCodecs = CMTables.CMTableData.CMIPCodecSetMain.Where(codec => codec.AllowDirectIPMultimedia == "y").Select(codec => codec.CodecSet);
                // Accepted ranges by unit: kbits allows Total from 1 to 9999 and Priority/Normal
                // from 0 to 9999. Mbits allows Total from 1 to 65 and Priority/Normal from 0 to
                // 65. Calls checks only Total, from 1 to 9999. Any other unit text is never
                // flagged. For example, unit 'Mbits' with Total 100 exceeds 65 and fails, while
                // 'Kbits' with Total 100 passes.
                var videoCount = CMTables.CMTableData.CMIPNetworkRegionParameters.Where(ipnr => 
                                multimediaCodecs.Select(codec => codec.ToString()).Contains(ipnr.CodecSet.ToString())
                                && ((ipnr.WanBwLimits.ToLower() == "kbits" && (ipnr.Total > 9999 || ipnr.Priority > 9999 
                                || ipnr.Normal > 9999 || ipnr.Total < 1 || ipnr.Priority < 0 || ipnr.Normal < 0))
                                    || (ipnr.WanBwLimits.ToLower() == "mbits" && (ipnr.Total > 65 || ipnr.Priority > 65
                                    || ipnr.Normal > 65 || ipnr.Total < 1 || ipnr.Priority < 0 || ipnr.Normal < 0))
                                    || (ipnr.WanBwLimits.ToLower() == "calls" && (ipnr.Total > 9999 || ipnr.Total < 1))));
                if (videoCount != null && videoCount.Any())
                {
                    ruleResult = CARTSuccess.STEP_FAILED;
                    foreach (var record in videoCount)
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                            $"Step Failed for: {ruleStep.KeyFieldValue} = {record.Region.ToString()}" +
                            $",Dst Region:{record.DstRegion}");
                        // The log gets one line per failing source/destination row, but a region
                        // enters FailedRecordsList only once, even if several of its destination
                        // rows fail.
                        if (!ruleStep.FailedRecordsList.Contains(record.Region.ToString()))
                        {
                            ruleStep.FailedRecordsList.Add(record.Region.ToString());
                        }
                    }

                }
            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }
        /// <summary>
        /// For every ip-interface whose Slot is exactly 'procr' in any case, fails each survivable
        /// processor whose Type contains 'ess' and whose EthernetNetworkRegion differs from that
        /// interface's region. The test runs separately for each procr row. With procr interfaces
        /// in regions 1 and 2, an ESS in region 1 still fails against the region-2 row.
        /// </summary>
        private static CARTSuccess RunIPSIPEofSCEss(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                // Both ip-interface and survivable-processor rows are needed; if either is
                // missing, the step is not applicable.
                if (CMTables.CMTableData.CMIpInterface == null || CMTables.CMTableData.CMIpInterface.Rows.Count == 0 ||
                    CMTables.CMTableData.CMSurvivableProcessor == null || CMTables.CMTableData.CMSurvivableProcessor.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Ip-interface/suvivable-processor is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                        "Step failed as no record was found in the form Ip-Interface/suvivable-processor");
                    return CARTSuccess.STEP_NOTAPPLICABLE;

                }
                foreach (var ipi in CMTables.CMTableData.CMIpInterface.Where(ipi => ipi.Slot.ToLower() == "procr"))
                {
                    // The region comparison is negated equality, so an ESS is accepted only when
                    // its region equals this particular procr's region.
                    var ipSurProc = CMTables.CMTableData.CMSurvivableProcessor.Where(sp => sp.Type.ToLower().Contains("ess") && !(sp.EthernetNetworkRegion == ipi.NetworkRegion));
                    if (ipSurProc != null && ipSurProc.Any())
                    {
                        ruleResult = CARTSuccess.STEP_FAILED;
                        foreach (var record in ipSurProc)
                        {
                            RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                                  $"Step Failed for Survivable Processor= {record.Type}");
                            // Processors are identified by their Type text, so a processor is
                            // added once for each procr row it differs from. Two processors with
                            // the same Type give identical entries.
                            ruleStep.FailedRecordsList.Add(record.Type);
                        }
                    }
                }
            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }
        /// <summary>
        /// Same comparison as the ESS check, but it selects processors whose lower-cased Type
        /// contains 'lsp'. Each one is checked against the region of every interface whose Slot is
        /// exactly 'procr'.
        /// </summary>
        private static CARTSuccess RunIPSIPEofSRLsp(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                if (CMTables.CMTableData.CMIpInterface == null || CMTables.CMTableData.CMIpInterface.Rows.Count == 0 ||
                   CMTables.CMTableData.CMSurvivableProcessor == null || CMTables.CMTableData.CMSurvivableProcessor.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Ip-interface/suvivable-processor is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                        "Step failed as no record was found in the form Ip-Interface/suvivable-processor");
                    return CARTSuccess.STEP_NOTAPPLICABLE;

                }
                foreach (var ipi in CMTables.CMTableData.CMIpInterface.Where(ipi => ipi.Slot.ToLower() == "procr"))
                {
                    // An LSP fails for each procr row whose NetworkRegion differs from the LSP's
                    // EthernetNetworkRegion.
                    var ipSurProc = CMTables.CMTableData.CMSurvivableProcessor.Where(sp => sp.Type.ToLower().Contains("lsp") && !(sp.EthernetNetworkRegion == ipi.NetworkRegion));
                    if (ipSurProc != null && ipSurProc.Any())
                    {
                        ruleResult = CARTSuccess.STEP_FAILED;
                        foreach (var record in ipSurProc)
                        {
                            RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                                  $"Step Failed for Survivable Processor= {record.Type}");
                            ruleStep.FailedRecordsList.Add(record.Type);
                        }
                    }
                }
            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }
        private static CARTSuccess RunIPSIAdjunctConnectedToMPLS(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                if (!DoesIpNetworkRegionExists(ruleStep))
                {
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }
                RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName, "Step Not Implemented");
                ruleResult = CARTSuccess.INFO;


            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }

        /// <summary>
        /// Treats the most common non-empty authoritative domain as the expected one and fails
        /// every region whose domain differs from it, ignoring letter case.
        /// </summary>
        private static CARTSuccess RunIPSINetAuthDomNotRoot(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                if (!DoesIpNetworkRegionExists(ruleStep))
                {
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }
                // Groups are ordered by size, largest first. OrderByDescending is stable and
                // GroupBy keeps first-seen order, so on a tie the domain that appears first in the
                // table wins. For example, five regions with 'a.com', two with 'B.com' and one
                // with an empty domain give 'a.com'. The two 'B.com' regions and the empty one
                // then fail.
                var distinctDomain = CMTables.CMTableData.CMIPNetworkRegion.GroupBy(x => x.AuthoritativeDomain)
                            .Select(g => new { Key = g.Key, Count = g.Count() }).OrderByDescending(x => x.Count);
                if (distinctDomain != null && distinctDomain.Any())
                {
                    string consistentDomain = String.Empty;
                    foreach (var domain in distinctDomain)
                    {
                        // Null or empty keys are passed over, so a group of blank domains is never
                        // taken as the expected value, even when it is the largest.
                        if (!string.IsNullOrEmpty(domain.Key))
                        {
                            consistentDomain = domain.Key;
                            break;
                        }
                    }
                    // Both sides are lower-cased, so 'A.com' and 'a.com' count as the same domain.
                    var result = CMTables.CMTableData.CMIPNetworkRegion
                        .Where(inr => inr.AuthoritativeDomain.ToLower() != consistentDomain.ToLower())
                        .Select(inr => new { region = inr.Region, name = inr.AuthoritativeDomain });

                    if (result != null && result.Any())
                    {
                        ruleResult = CARTSuccess.STEP_FAILED;
                        foreach (var record in result)
                        {
                            RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                                            $"Step Failed for {ruleStep.KeyFieldValue} = {record.region}");
                            ruleStep.FailedRecordsList.Add(record.region.ToString());
                        }
                    }
                }
            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }

        /// <summary>
        /// Fails ip-network-map rows that have no ToIp value and reports each one by its FromIp.
        /// </summary>
        private static CARTSuccess RunIPSIIpNetMapNotPopulated(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                // A missing or empty ip-network-map table returns STEP_FAILED rather than
                // STEP_NOTAPPLICABLE. An unpopulated map is the condition this step reports in the
                // dispatcher.
                if (CMTables.CMTableData.CMIpNetworkMap == null || CMTables.CMTableData.CMIpNetworkMap.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Ip-network-map is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                        "Step failed as no record was found in the form Ip-network-map");
                    ruleResult = CARTSuccess.STEP_FAILED;
                    return ruleResult;
                }
                // A row counts as unpopulated when ToIp is null or an empty string; whitespace is
                // not treated as empty.
                var result = CMTables.CMTableData.CMIpNetworkMap.Where(ipnm => String.IsNullOrEmpty(ipnm.ToIp));

                if (result != null && result.Any())
                {
                    ruleResult = CARTSuccess.STEP_FAILED;
                    foreach (var record in result)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                               $"Step Failed for FromIP= {record.FromIp}");
                        ruleStep.FailedRecordsList.Add(record.FromIp);
                    }
                }
            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }
        /// <summary>
        /// Fails every registered IP station whose network region equals the region of an
        /// ip-interface whose Type is 'procr' in any case. Regions are compared as trimmed text.
        /// For example, a procr interface in region 1 and a station registered with NwRegion ' 1'
        /// fails, reported under its extension.
        /// </summary>
        private static CARTSuccess RunIPSIPhonesRegisteredToProcr(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                if (CMTables.CMTableData.CMIpInterface == null || CMTables.CMTableData.CMIpInterface.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Ip-interface is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                        "Step failed as no record was found in the form Ip-Interface");
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }
                // When no registered-station data exists, the step ends as STEP_PASSED after an
                // INFO log, not as not applicable.
                if (CMTables.CMTableData.CMListRegisteredIpStations == null || CMTables.CMTableData.CMListRegisteredIpStations.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.INFO, ruleStep.TopicName, ruleStep.StepName,
                        "No registered ip stations available! ");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                       $"No registered-ip-stations or form 'list registered-ip-stations' is not available to check!");
                    return ruleResult;
                }
                // Unlike the checks that test Slot, this one selects procr interfaces by their
                // Type field.
                var procrNR = CMTables.CMTableData.CMIpInterface.AsEnumerable().Where(rec => rec.Type.ToLower() == "procr").Select(rec => rec.NetworkRegion.ToString().Trim());
                var stations = CMTables.CMTableData.CMListRegisteredIpStations.AsEnumerable().Where(rec => procrNR.Contains(rec.NwRegion.Trim()));
                if (stations != null && stations.Any())
                {
                    ruleResult = CARTSuccess.STEP_FAILED;
                    foreach (var station in stations)
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                            $"Step Failed for: Extension = {station.Extension}, Network Region = {station.NwRegion}");
                        // Each matching station is added by extension, one entry per station row.
                        ruleStep.FailedRecordsList.Add(station.Extension.ToString());
                    }
                }
            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }
        /// <summary>
        /// Runs two checks that share ruleResult and FailedRecordsList. First, media gateways at
        /// the same Location must all be in one network region. Second, cabinets that host
        /// ip-interfaces must be in the same IP network region as every other cabinet at their
        /// Location. A location is recorded once even when both checks fail it.
        /// </summary>
        private static CARTSuccess RunIPSISameLocation(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                // All three tables are required up front, even though the cabinet half reads only
                // ip-interface and cabinet.
                if (CMTables.CMTableData.CMIpInterface == null || CMTables.CMTableData.CMIpInterface.Rows.Count == 0 ||
                    CMTables.CMTableData.CMMediaGateway == null || CMTables.CMTableData.CMMediaGateway.Rows.Count == 0 ||
                   CMTables.CMTableData.CMCabinet == null || CMTables.CMTableData.CMCabinet.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Ip-interface/media-gateway/cabinet is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                        "Step failed as no record was found in the form Ip-Interface/media-gateway/cabinet");
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }

                var locations = CMTables.CMTableData.CMMediaGateway.AsEnumerable().Select(rec => rec.Location).Distinct();
                foreach (var loc in locations)
                {
                    // Groups the gateways at this location by region; more than one group means
                    // mixed regions. For example, gateways at location 3 in regions 1, 1 and 2
                    // form groups 1 and 2, so the log shows 'Assigned Network Regions = 1,2'.
                    var result = CMTables.CMTableData.CMMediaGateway.AsEnumerable().Where(rec => rec.Location == loc).Select(rec => new { region = rec.NetworkRegion })
                        .GroupBy(r => r.region).Select(g => new { region = g.Key, count = g.Count() });

                    if (result != null && result.Any() && result.Count() != 1)
                    {
                        ruleResult = CARTSuccess.STEP_FAILED;
                        var nwRegions = "";
                        foreach (var rb in result)
                        {
                            nwRegions = nwRegions + rb.region + ",";
                        }
                        // Removes the comma left after the last region in the joined text.
                        nwRegions = nwRegions.TrimEnd(new char[] { ',' });
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                         $"Step Failed for: Media Gateway records with Location = {loc}, Assigned Network Regions = {nwRegions}");
                        // The location is added only once, so a location seen again in the cabinet
                        // check below is not duplicated.
                        if (!ruleStep.FailedRecordsList.Contains(loc.ToString()))
                        {
                            ruleStep.FailedRecordsList.Add(loc.ToString());
                        }
                    }
                }

                // Cabinet numbers come from the first two characters of each ip-interface Slot,
                // parsed as an integer. '01A02' gives 1, stored as "1" without the leading zero,
                // while a slot such as 'procr' does not parse and is skipped. A Slot shorter than
                // two characters makes Substring throw, which ends the step as STEP_TERMINATED.
                var cabinets = new List<string>();
                foreach (var ipi in CMTables.CMTableData.CMIpInterface.AsEnumerable())
                {
                    int c = 0;
                    if (Int32.TryParse(ipi.Slot.Substring(0, 2), out c))
                    {
                        cabinets.Add(c.ToString());
                    }
                }
                // If no slot names a cabinet, the result of the gateway check is returned
                // unchanged.
                if (cabinets == null || cabinets.Count == 0)
                {
                    return ruleResult;
                }
                // Cabinet numbers are matched as text, so a cabinet row must hold "1" rather than
                // "01" to match the parsed value.
                var locs = CMTables.CMTableData.CMCabinet.AsEnumerable().Where(rec => cabinets.Contains(rec.Cabinet)).Select(rec => rec.Location).Distinct();
                foreach (var loc in locs)
                {
                    // The grouping uses every cabinet at the location, including cabinets with no
                    // ip-interface, so a single such cabinet in another region fails the location.
                    var result = CMTables.CMTableData.CMCabinet.AsEnumerable().Where(rec => rec.Location == loc).Select(rec => new { region = rec.IPNetworkRegion })
                        .GroupBy(r => r.region).Select(g => new { region = g.Key, count = g.Count() });

                    if (result != null && result.Any() && result.Count() != 1)
                    {
                        ruleResult = CARTSuccess.STEP_FAILED;
                        var nwRegions = "";
                        foreach (var rb in result)
                        {
                            nwRegions = nwRegions + rb.region.ToString() + ",";
                        }
                        nwRegions = nwRegions.TrimEnd(new char[] { ',' });
                        // One log line is written for each cabinet at the failing location, while
                        // the location itself enters FailedRecordsList only once.
                        var cabs = CMTables.CMTableData.CMCabinet.Where(rec => rec.Location == loc).Select(rec => rec.Cabinet);
                        foreach (var cab in cabs)
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                         $"Step Failed for: ip-interface records with Cabinet = {cab}, Location = {loc}, Assigned Network Regions = {nwRegions}");
                            if (!ruleStep.FailedRecordsList.Contains(loc.ToString()))
                            {
                                ruleStep.FailedRecordsList.Add(loc.ToString());
                            }
                        }
                    }
                }

            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }

        /// <summary>
        /// Fails each IPSI that has a non-empty secondary location and whose IgnConnInServArb field
        /// is exactly 'n'. The comparison is case-sensitive, so 'N' is not flagged. Failing IPSIs
        /// are reported by IPSIPN.
        /// </summary>
        private static CARTSuccess RunIPSIRemoteIPSI(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                if (CMTables.CMTableData.CMIpserverInterface == null || CMTables.CMTableData.CMIpserverInterface.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Ipserver-interface is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                        "Step failed as no record was found in the form Ipserver-Interface");
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }

                // Every row is checked on its own; one row's result does not affect another's.
                foreach (var record in CMTables.CMTableData.CMIpserverInterface)
                {
                    if (!string.IsNullOrEmpty(record.SecondaryLocation) && record.IgnConnInServArb == "n")
                    {
                        ruleResult = CARTSuccess.STEP_FAILED;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                            $"Step Failed for: IPSI = {record.IPSIPN}");
                        ruleStep.FailedRecordsList.Add(record.IPSIPN.ToString());
                    }
                }
            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }

        /// <summary>
        /// Once survivable processors exist, fails every ip-network-region that has no row with the
        /// same Region in the backup-server table.
        /// </summary>
        private static CARTSuccess RunIPSIEssLspDesignation(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0 ||
                    CMTables.CMTableData.CMSurvivableProcessor == null || CMTables.CMTableData.CMSurvivableProcessor.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Ip-network-region/suvivable-processor is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                        "Step failed as no record was found in the form Ip-network-region/suvivable-processor");
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }

                if (CMTables.CMTableData.CMSurvivableProcessor.Count > 0)
                {
                    foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                    {
                        bool result = true;
                        // A missing or empty backup-server table fails every region, because no
                        // region can then have a backup entry.
                        if (CMTables.CMTableData.CMIPNetworkRegionBackupServer == null || CMTables.CMTableData.CMIPNetworkRegionBackupServer.Rows.Count == 0)
                        {
                            result = false;
                        }
                        else
                        {
                            // A region passes when at least one backup-server row carries its
                            // Region. For example, regions 1 and 2 with backup rows only for
                            // region 1 fail region 2 alone.
                            var ipNetBackupRecords = CMTables.CMTableData.CMIPNetworkRegionBackupServer.Where(rec => rec.Region == ipNetRegionRecord.Region);
                            if (ipNetBackupRecords == null || !ipNetBackupRecords.Any())
                            {
                                result = false;
                            }
                        }
                        if (!result)
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                               $"Step Failed for: {ruleStep.KeyFieldValue} = {ipNetRegionRecord.Region.ToString()}");
                            ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                            ruleResult = CARTSuccess.STEP_FAILED;
                        }
                    }
                }
            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }

        /// <summary>
        /// Fails when H.323-enabled interfaces of both kinds exist: at least one whose Type
        /// contains 'c-lan' and one whose Type contains 'procr', each with AllowH323Endpoints 'y'
        /// in any case. Every such interface is reported by NodeName. Stations registered in the
        /// regions of either kind are then written to the log as MSG lines.
        /// </summary>
        private static CARTSuccess RunIPSIMixOfCLANs(RuleStepDetails ruleStep)
        {
            CARTSuccess ruleResult = CARTSuccess.STEP_PASSED;
            try
            {
                if (CMTables.CMTableData.CMIpInterface == null || CMTables.CMTableData.CMIpInterface.Rows.Count == 0 ||
                  CMTables.CMTableData.CMListRegisteredIpStations == null || CMTables.CMTableData.CMListRegisteredIpStations.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.WARNING, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Ip-interface/list registered-ip-stations is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(String.Empty,
                        "Step failed as no record was found in the form Ip-Interface/list registered-ip-stations");
                    return CARTSuccess.STEP_NOTAPPLICABLE;
                }
                // Type is matched with Contains after lower-casing, so any type text holding
                // 'c-lan' or 'procr' qualifies when H.323 endpoints are allowed.
                var clanFound = CMTables.CMTableData.CMIpInterface.Where(ipi => ipi.Type.ToLower().Contains("c-lan") && ipi.AllowH323Endpoints.ToLower() == "y");
                var procrFound = CMTables.CMTableData.CMIpInterface.Where(ipi => ipi.Type.ToLower().Contains("procr") && ipi.AllowH323Endpoints.ToLower() == "y");
                // Both kinds must be present; C-LANs alone or procr alone leave the step passed
                // and skip the station listing.
                if (clanFound != null && clanFound.Any() && procrFound != null && procrFound.Any())
                {
                    ruleResult = CARTSuccess.STEP_FAILED;
                    foreach (var clan in clanFound)
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                        $"Step Failed for: {ruleStep.KeyFieldValue} = {clan.NodeName.ToString()}");
                        ruleStep.FailedRecordsList.Add(clan.NodeName.ToString());
                    }
                    foreach (var procr in procrFound)
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                        $"Step Failed for: {ruleStep.KeyFieldValue} = {procr.NodeName.ToString()}");
                        ruleStep.FailedRecordsList.Add(procr.NodeName.ToString());
                    }
                }
                // Reached only when the step has already failed. The station listing below adds
                // detail to the log but changes neither the result nor FailedRecordsList.
                if (ruleResult == CARTSuccess.STEP_FAILED)
                {
                    // Region numbers are turned into text and compared with station NwRegion
                    // without trimming, unlike the phones check.
                    List<string> procrRegion = CMTables.CMTableData.CMIpInterface.Where(ipi => ipi.Type.ToLower().Contains("procr") && ipi.AllowH323Endpoints.ToLower() == "y").Select(ipi => ipi.NetworkRegion.ToString()).Distinct().ToList();
                    List<string> clanRegion = CMTables.CMTableData.CMIpInterface.Where(ipi => ipi.Type.ToLower().Contains("c-lan") && ipi.AllowH323Endpoints.ToLower() == "y").Select(ipi => ipi.NetworkRegion.ToString()).Distinct().ToList();

                    var clanStations = CMTables.CMTableData.CMListRegisteredIpStations.Where(station => clanRegion.Contains(station.NwRegion));
                    var procrStations = CMTables.CMTableData.CMListRegisteredIpStations.Where(station => procrRegion.Contains(station.NwRegion));
                    // Stations are listed only when both the C-LAN regions and the procr regions
                    // have registrations.
                    if (clanStations != null && clanStations.Any() && procrStations != null && procrStations.Any())
                    {
                        ruleResult = CARTSuccess.STEP_FAILED;
                        // stationAdded limits each extension to one log line even when it appears
                        // in both the C-LAN and procr station sets, as happens when one region
                        // holds both kinds of interface.
                        List<string> stationAdded = new List<string>();
                        foreach (var station in clanStations)
                        {
                            if (!stationAdded.Contains(station.Extension))
                            {
                                stationAdded.Add(station.Extension);
                                RuleExecution.Instance.DoLog(CARTSeverity.MSG, ruleStep.TopicName, ruleStep.StepName,
                                          $"Step Failed for: station = {station.Extension.ToString()}");
                            }
                        }
                        foreach (var station in procrStations)
                        {
                            if (!stationAdded.Contains(station.Extension))
                            {
                                stationAdded.Add(station.Extension);
                                RuleExecution.Instance.DoLog(CARTSeverity.MSG, ruleStep.TopicName, ruleStep.StepName,
                                          $"Step Failed for: station = {station.Extension.ToString()}");
                            }
                        }
                    }
                }
            }
            catch (TableInUseException tex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName, tex.Message);
                RuleExecution.Instance.DoSummaryLog(String.Empty, tex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.ERROR, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(String.Empty, "An Exception has occurred. " + ex.Message);
                ruleResult = CARTSuccess.STEP_TERMINATED;
            }
            return ruleResult;
        }
    }
}
