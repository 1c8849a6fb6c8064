/*
 * Runs the rule checks for the IP network region topic against configuration tables already loaded
 * into the static CMTables.CMTableData dataset. RunStepForIPNetworkRegion matches the step's
 * display text to one private checker; an unmatched text returns None and nothing is logged. Most
 * checkers first return DataConfigNotFound when their main table is null or empty. They then go
 * through the records, logging each pass or fail through the RuleExecution.Instance singleton and
 * adding the region number as text to the step's PassedRecordsList or FailedRecordsList. A checker
 * returns None when nothing failed, PartialSuccess once any record failed, and Fatal when an
 * exception is caught.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Keeps no mutable state of its own. Every checker reads shared tables from
    /// CMTables.CMTableData and writes only to the RuleStepDetails it is given and to the
    /// RuleExecution logs, so the order in which steps are run does not change their results.
    /// </summary>
    public static class IPNetworkRegionRuleExecution
    {

        #region Constants
        public const int STEP_COUNT = 14;
        #endregion

        #region Public Methods
        /// <summary>
        /// Entry point for the topic. It picks a checker by exact step text and passes back
        /// whatever that checker returns: None, PartialSuccess, DataConfigNotFound or Fatal. The
        /// caller reads per-record outcomes from the lists the checker filled on ruleStep, not from
        /// the return value.
        /// </summary>
        public static CARTSuccess RunStepForIPNetworkRegion(RuleStepDetails ruleStep)
        {
            // Stays None when no case matches, so a step whose text differs by even one character
            // (quotes, case, spacing) returns None without logging and without filling any record
            // list.
            CARTSuccess successValue = CARTSuccess.None;

            // The switch compares strings by exact ordinal match. The step text held in the rule
            // configuration must therefore be kept identical to these literals, including the
            // single quotes that appear inside several of them.
            switch (ruleStep.StepName)
            {
                case "ARS should have Incoming LDN Extension entry after combination of Delete and Insert digits if IGAR is turned ON":
                    successValue = RunIpNetARSinLDNExtEntry(ruleStep);
                    break;
                case "Backup servers list should be administered for network region":
                    successValue = RunIPNetBackupServerAdministration(ruleStep);
                    break;
                case "'Codec set' should match for Direct IP connection between Network Regions":
                    successValue = RunIPNetCodecSetMatchDirectIP(ruleStep);
                    break;
                case "'Codec set' for IP Network Region should not be 'pstn'":
                    successValue = RunIpNetCodecSetPSTNCheck(ruleStep);
                    break;
                case "'Enable Inter-Gateway Alternate Routing' should be set to Y when IGAR is turned ON":
                    successValue = RunIPNetEnableIntGatewayAltRouting(ruleStep);
                    break;
                case "'H.323 Link Bounce Recovery' should be set to 'y' for LAN outages":
                    successValue = RunH323LinkBounceRecoveryCheck(ruleStep);
                    break;
                case "'IGAR' for network-region should not be set to 'f'":
                    successValue = RunIGARSettingCheck(ruleStep);
                    break;
                case "'Intra-region IP-IP Direct Audio' should be set to 'y' for better efficiency":
                    successValue = RunIPNetIntraRegionIPDirectAudioCheck(ruleStep);
                    break;
                case "'Maximum Number of Trunks to Use for IGAR' should be set":
                    successValue = RunIPNetMaxTrunksUseIGARCheck(ruleStep);
                    break;
                case "Media resources (CLAN, MedPro) should be administered for network-regions":
                    successValue = RunIPNetMediaResourceAdministration(ruleStep);
                    break;
                case "Medpro/VoIP resources should be administered for network-regions with 'Inter-region IP-IP Direct Audio' set to 'n'":
                    successValue = RunIPNetMedproVoipResourceAdmin(ruleStep);
                    break;
                case "IP-Network-Region 'Name' field should not be blank":
                    successValue = RunIPNetworkRegionNameCheck(ruleStep);
                    break;
                case "'RTCP Reporting Enabled' should be set to 'y' for VoIP Monitoring":
                    successValue = RunRTCPReportingEnabledCheck(ruleStep);
                    break;
                case "'WAN-BW-limits' should be set for network-region with IGAR turned on":
                    successValue = RunIPNetWanBwLimitsCheck(ruleStep);
                    break;
                // The comparison uses the whole of this long literal, so the configured step name
                // must carry every listed resource type in the same order and wording.
                case "Stub Regions should not be assigned to VoIP resources, media gateways, media processors, CLANs, cabinets, ip-interfaces, remote-offices or survivable-processors":
                    successValue = RunIPNetStubRegionsAssignment(ruleStep);
                    break;
            }

            // The dispatcher adds no logging of its own. All pass, fail and summary messages come
            // from inside the selected checker.
            return successValue;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Checks each IP network region. A region numbered 250 or below passes outright. A region
        /// above 250 passes only when no ip-interface, cabinet, media gateway, survivable processor
        /// or remote office row refers to it. A region is marked as failed as soon as the first of
        /// these tables shows a reference.
        /// </summary>
        private static CARTSuccess RunIPNetStubRegionsAssignment(RuleStepDetails ruleStep)
        {
            // Keeps None while every region passes. It is moved to PartialSuccess on the first
            // failure and is never moved back.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                // Guard shared by most checkers. With no region rows there is nothing to judge, so
                // a detail log and a summary log are written and DataConfigNotFound is returned
                // before either record list is touched. The lookup tables used below are not
                // guarded here, so if one of them is missing, the exception raised when it is
                // queried ends in the general handler as Fatal.
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                // Each region row yields exactly one entry in either PassedRecordsList or
                // FailedRecordsList, keyed by its Region number written as a decimal string.
                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {

                    // Starts true, so only regions that enter the numeric test below can fail. For
                    // example, region 12 skips every lookup and passes, while region 251 is looked
                    // up in each table.
                    bool isStubRegion = true;

                    // Only region numbers strictly greater than 250 are tested, so 250 itself
                    // passes without any lookup.
                    if (ipNetRegionRecord.Region > 250)
                    {
                        // The lookups are nested in else branches. A later table is queried only
                        // when every earlier one had no match, and the first table with a match
                        // settles the region as failed.
                        var resultInterfaceResult = from rec in CMTables.CMTableData.CMIpInterface
                                        where rec.NetworkRegion == ipNetRegionRecord.Region
                                        select rec;
                        // Any() runs the deferred query and stops at the first matching row, so a
                        // large table is scanned only up to the first reference.
                        if (resultInterfaceResult != null && resultInterfaceResult.Any())
                        {
                            isStubRegion = false;
                        }
                        else
                        {
                            // Cabinet rows link to a region through their IPNetworkRegion column
                            // instead of a NetworkRegion column.
                            var cabinetResult = from rec in CMTables.CMTableData.CMCabinet
                                                where rec.IPNetworkRegion == ipNetRegionRecord.Region
                                                select rec;
                            if (cabinetResult != null && cabinetResult.Any())
                            {
                                isStubRegion = false;
                            }
                            else
                            {
                                // NetworkRegion in the media gateway table is compared as text.
                                // The region number is turned into a string and trimmed, so region
                                // 251 must match a gateway value of exactly "251". Only the region
                                // side is trimmed, so the gateway value must carry no surrounding
                                // spaces to match.
                                var mediaGatewayResult = from rec in CMTables.CMTableData.CMMediaGateway
                                                  where rec.NetworkRegion == ipNetRegionRecord.Region.ToString().Trim()
                                                  select rec;
                                if (mediaGatewayResult != null && mediaGatewayResult.Any())
                                {
                                    isStubRegion = false;
                                }
                                else
                                {
                                    // Survivable processor rows are linked through
                                    // EthernetNetworkRegion.
                                    var spResult = from rec in CMTables.CMTableData.CMSurvivableProcessor
                                                      where rec.EthernetNetworkRegion == ipNetRegionRecord.Region
                                                      select rec;
                                    if (spResult != null && spResult.Any())
                                    {
                                        isStubRegion = false;
                                    }
                                    else
                                    {
                                        // Remote offices are the last table consulted. Reaching
                                        // this query means none of the four earlier tables
                                        // referred to the region.
                                        var roResult = from rec in CMTables.CMTableData.CMRemoteOffice
                                                       where rec.NetworkRegion == ipNetRegionRecord.Region
                                                       select rec;
                                        if (roResult != null && roResult.Any())
                                        {
                                            isStubRegion = false;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // True here means either the region is 250 or below, or no table referred to
                    // it.
                    if (isStubRegion)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        // The passed list uses the same text form of the region number as the log
                        // message, so callers can match the two.
                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // One failed region is enough to turn the whole step into PartialSuccess,
                        // whatever happens with the later regions.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                // Raised when a table is in use. Its own message is written both as the Fatal
                // detail and as the summary line. Regions already judged before the exception stay
                // in the pass and fail lists, so those lists can be partial when Fatal is
                // returned.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                // Any other exception is reported with fixed detail text, and its message appears
                // only in the summary log. This handler must stay after the TableInUseException
                // one, because C# rejects a specific catch placed after a general one.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            // None if every region passed, PartialSuccess if at least one failed, Fatal if a
            // handler ran. A later handler overwrites an earlier PartialSuccess.
            return success;
        }

        /// <summary>
        /// Step to check for media resources are administered for network 
        /// regions with 'Inter-region IP-IP Direct Audio' set to 'NO'
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        private static CARTSuccess RunIPNetMedproVoipResourceAdmin(RuleStepDetails ruleStep)
        {
            // Regions whose InterRegionIPDirectAudio is not "no" pass. For a "no" region, the code
            // finds its cabinet and requires a circuit pack in that cabinet whose Code is one of
            // the media codes below.
            CARTSuccess success = CARTSuccess.None;
            // List.Contains uses exact, case-sensitive equality. "TN2602" matches, but "tn2602" or
            // a longer code that merely begins with "TN2602" does not.
            List<string> mediaList = new List<string>(){ "MEDPRO", "TN2302", "TN2602" };
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                // The row is declared with its typed dataset class. The other checkers use var for
                // the same row type.
                foreach (CARTDataset.CMIPNetworkRegionRow ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // Starts false, so a "no" region fails unless both the cabinet lookup and the
                    // circuit-pack lookup succeed.
                    bool isStepPassed = false;
                    // Lower-casing makes "No" and "NO" take this branch. Any other value,
                    // including "yes" or an empty string, goes to the else branch and passes.
                    if (ipNetRegionRecord.InterRegionIPDirectAudio.ToLower() == "no")
                    {
                        // A region with no cabinet row fails at once, because isStepPassed stays
                        // false.
                        var cabinetResult = from rec in CMTables.CMTableData.CMCabinet
                                            where rec.IPNetworkRegion == ipNetRegionRecord.Region
                                            select rec;
                        if (cabinetResult != null && cabinetResult.Any())
                        {
                            // Only the first cabinet returned for the region is searched. For
                            // example, if region 3 has cabinets 1 and 2 and the TN2602 pack sits
                            // only in cabinet 2, the query finds nothing and region 3 fails.
                            var circuitPackResult = from rec in CMTables.CMTableData.CMCircuitPacks
                                                    where rec.Cabinet == (cabinetResult.FirstOrDefault()).Cabinet
                                                    && mediaList.Contains(rec.Code)
                                                    select rec;
                            if (circuitPackResult != null && circuitPackResult.Any())
                            {
                                isStepPassed = true;
                            }
                        }
                    }
                    else
                    {
                        // The media requirement applies only to regions set to "no", so every
                        // other region passes without any lookup.
                        isStepPassed = true;
                    }

                    if (isStepPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // Any failed region turns the overall result into PartialSuccess.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                // Same Fatal path as the other checkers. The TableInUseException message goes to
                // both logs, and entries already added to the lists remain.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        /// <summary>
        /// Step to check that ARS has an entry for the Incoming LDN Extension after
        /// applying Delete and Insert digits, for regions with IGAR turned on
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        private static CARTSuccess RunIpNetARSinLDNExtEntry(RuleStepDetails ruleStep)
        {
            // For each region that has at least one parameters row with IGAR "y", builds a digit
            // string from the region's Incoming LDN Extension by applying its Delete value and
            // then its Insert value. The region passes if that string begins with the dialed
            // string of any ARS analysis row. Regions with no such parameters row pass.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // Starts false, so an IGAR region fails unless some ARS row matches.
                    bool isStepPassed = false;
                    // Holds the extension after deleting and inserting digits. It is rebuilt
                    // inside the loop below.
                    String convertedString = String.Empty;
                    // The IGAR test is case-insensitive, so "Y" and "y" both count. A region whose
                    // parameters rows are all other values, or which has no rows, takes the else
                    // branch and passes.
                    var resultList = from rec in CMTables.CMTableData.CMIPNetworkRegionParameters
                                     where rec.Region == ipNetRegionRecord.Region
                                         && rec.IGAR.ToLower() == "y"
                                     select rec;
                    if (resultList != null && resultList.Any())
                    {
                        foreach (var item in resultList)
                        {
                            // Deletion runs first and its output feeds the insertion, so swapping
                            // the two calls would change the digits that are compared. All three
                            // inputs come from the region row, not from item, so every matching
                            // parameters row produces the same string.
                            convertedString = RuleExecuteHelper.DeleteString(ipNetRegionRecord.InLDNExtension, ipNetRegionRecord.Delete);
                            convertedString = RuleExecuteHelper.InsertString(convertedString, ipNetRegionRecord.Insert);

                            // Every ARS row is a candidate. A missing ARS table would throw here
                            // and end in the general handler as Fatal.
                            foreach (var result in CMTables.CMTableData.CMArsAnalysis)
                            {
                                // A prefix test: a converted value of "5551234" matches a
                                // DialedString of "555". An empty DialedString matches any value,
                                // because StartsWith with an empty argument returns true.
                                if (convertedString.StartsWith(result.DialedString))
                                {
                                    isStepPassed = true;
                                    // The break leaves only the ARS scan. The outer loop over
                                    // parameters rows continues, but nothing sets isStepPassed
                                    // back to false.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The ARS requirement applies only to regions with IGAR turned on, so
                        // every other region passes.
                        isStepPassed = true;
                    }

                    if (isStepPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // Marks the step PartialSuccess as soon as one IGAR region has no ARS
                        // match.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        /// <summary>
        /// Fails a region when any of its ip-network-region parameters rows has codec set "pstn",
        /// compared without regard to case. A region with no parameters rows passes, because the
        /// flag starts true.
        /// </summary>
        private static CARTSuccess RunIpNetCodecSetPSTNCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // Starts true, so a region passes unless a "pstn" row is found.
                    bool isStepPassed = true;
                    var resultList = from rec in CMTables.CMTableData.CMIPNetworkRegionParameters
                                     where rec.Region == ipNetRegionRecord.Region
                                     select rec;
                    if (resultList != null && resultList.Any())
                    {
                        foreach (var speedResult in resultList)
                        {
                            // ToLower makes "PSTN" and "Pstn" fail too. The break stops at the
                            // first such row, since one is enough to fail the region.
                            if (speedResult.CodecSet.ToLower() == "pstn")
                            {
                                isStepPassed = false;
                                break;
                            }
                        }
                    }

                    if (isStepPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // The first failing region sets PartialSuccess for the whole step.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                // A table being in use aborts the whole check as Fatal. Entries already added to
                // the lists remain.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        /// <summary>
        /// Step to check whether network-regions with IGAR turned on have the WAN-BW-limits defined or not.
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        private static CARTSuccess RunIPNetWanBwLimitsCheck(RuleStepDetails ruleStep)
        {
            // Walks every parameters row of each region. A region fails when one row has IGAR
            // turned on together with a WAN bandwidth value of "NoLimit".
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // Starts true, so regions without parameters rows, or without IGAR turned on,
                    // pass.
                    bool isStepPassed = true;
                    var resultList = from rec in CMTables.CMTableData.CMIPNetworkRegionParameters
                                     where rec.Region == ipNetRegionRecord.Region
                                     select rec;
                    if (resultList != null && resultList.Any())
                    {
                        // The break below leaves only this loop, after the first offending row.
                        foreach (var wanResult in resultList)
                        {
                            // Check if IGAR is turned on and WAN-BW-limits is 'NoLimit'
                            if (wanResult.IGAR.ToLower() == "y" && wanResult.WanBwLimits == "NoLimit")
                            {
                                // The IGAR side is lower-cased but WanBwLimits is compared
                                // exactly. "NoLimit" fails the region, while "nolimit" or
                                // "NOLIMIT" does not.
                                isStepPassed = false;
                                break;
                            }
                        }
                    }

                    if (isStepPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // Once any region fails, the method returns PartialSuccess unless an
                        // exception later turns it into Fatal.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        private static CARTSuccess RunIGARSettingCheck(RuleStepDetails ruleStep)
        {
            // Fails a region when any of its parameters rows has IGAR "f", compared without regard
            // to case. Every other IGAR value passes, and so does a region with no parameters
            // rows.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // Starts true, so only an explicit "f" or "F" can fail the region.
                    bool isStepPassed = true;
                    var resultList = from rec in CMTables.CMTableData.CMIPNetworkRegionParameters
                                     where rec.Region == ipNetRegionRecord.Region
                                     select rec;
                    if (resultList != null && resultList.Any())
                    {
                        foreach (var speedResult in resultList)
                        {
                            // One "f" row is enough to fail the region. The break skips the rest
                            // of its rows.
                            if (speedResult.IGAR.ToLower() == "f")
                            {
                                isStepPassed = false;
                                break;
                            }
                        }
                    }

                    if (isStepPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // The overall result becomes PartialSuccess on the first region with IGAR
                        // "f".
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        private static CARTSuccess RunIPNetEnableIntGatewayAltRouting(RuleStepDetails ruleStep)
        {
            // For each region that has a parameters row with IGAR "y", the region passes only if
            // the first row of the system-parameters features table has
            // InterGatewayAlternateRouting set to "y". Regions without such a row pass.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // Starts true, which is also the outcome when the features table is null or
                    // empty: the inner condition never holds and the flag is left unchanged.
                    bool isStepPassed = true;
                    var resultList = from rec in CMTables.CMTableData.CMIPNetworkRegionParameters
                                     where rec.Region == ipNetRegionRecord.Region
                                     select rec;
                    if (resultList != null && resultList.Any())
                    {
                        foreach (var igarTrunkResult in resultList)
                        {
                            // The IGAR value of the region is lower-cased, so "Y" also triggers
                            // the system-wide check.
                            if (igarTrunkResult.IGAR.ToLower() == "y")
                            {
                                if (CMTables.CMTableData.CMSystemParameterFeatures != null &&
                                    CMTables.CMTableData.CMSystemParameterFeatures.Rows.Count > 0)
                                {
                                    // Only the first features row is read, so every IGAR region is
                                    // judged against the same single value. If that value is "n",
                                    // each IGAR region fails and the others pass.
                                    var igarResult = (CMTables.CMTableData.CMSystemParameterFeatures.FirstOrDefault()).InterGatewayAlternateRouting;
                                    // This comparison is exact and not lower-cased. Only a
                                    // lowercase "y" passes, so "Y" in the features table fails the
                                    // IGAR regions.
                                    isStepPassed = igarResult == "y" ? true : false;
                                    // Placed inside the features guard, so the loop ends after the
                                    // first IGAR row once the features table has data. Without
                                    // that data it keeps checking the remaining rows, with no
                                    // effect.
                                    break;
                                }
                            }
                        }
                    }

                    if (isStepPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // Any failed region makes the step PartialSuccess.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        private static CARTSuccess RunIPNetBackupServerAdministration(RuleStepDetails ruleStep)
        {
            // Requires a backup-server row for each region whose BackupServer1 is filled. A region
            // fails when the backup table is missing or empty, when no row has its region number,
            // or when any of its rows has an empty BackupServer1.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    bool isStepPassed = true;
                    // Unlike the region guard above, a missing backup table does not return
                    // DataConfigNotFound. Instead, every region is logged and listed as failed.
                    if (CMTables.CMTableData.CMIPNetworkRegionBackupServer == null || CMTables.CMTableData.CMIPNetworkRegionBackupServer.Rows.Count == 0)
                    {
                        isStepPassed = false;
                    }
                    else
                    {
                        // Several backup rows may share a region. Each one is checked below, and
                        // one empty row fails the region.
                        var resultList = from rec in CMTables.CMTableData.CMIPNetworkRegionBackupServer
                                         where rec.Region == ipNetRegionRecord.Region
                                         select rec;
                        if (resultList != null && resultList.Any())
                        {
                            foreach (var backupSrvr1Result in resultList)
                            {
                                // string.IsNullOrEmpty treats a value made only of spaces as
                                // filled, so such a row passes.
                                if (string.IsNullOrEmpty(backupSrvr1Result.BackupServer1))
                                {
                                    isStepPassed = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // A region with no backup-server row at all counts as not administered
                            // and fails.
                            isStepPassed = false;
                        }
                    }

                    if (isStepPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // The result becomes PartialSuccess as soon as one region lacks a backup
                        // server.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        private static CARTSuccess RunIPNetCodecSetMatchDirectIP(RuleStepDetails ruleStep)
        {
            // Regions whose InterRegionIPDirectAudio is anything other than "yes" pass. A "yes"
            // region passes only if one of its parameters rows has a CodecSet equal to the
            // region's SourceCodecSet.
            CARTSuccess success = CARTSuccess.None;
            // Declared outside the loop but reset at the start of each region, so one region's
            // result cannot carry over to the next.
            bool isStepPassed = false;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }
                // A second guard, on the parameters table, because every "yes" region depends on
                // it. With that table empty, the method returns DataConfigNotFound before judging
                // any region, even regions that are not "yes".
                if (CMTables.CMTableData.CMIPNetworkRegionParameters == null || CMTables.CMTableData.CMIPNetworkRegionParameters.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    isStepPassed = false;
                    // Lower-cased, so "Yes" and "YES" are tested for a codec match. Values such as
                    // "no" or "y" pass at once.
                    if (ipNetRegionRecord.InterRegionIPDirectAudio.ToLower() != "yes")
                    {
                        isStepPassed = true;
                    }
                    else
                    {
                        // The CodecSet comparison uses string ==, which is exact and
                        // case-sensitive. For region 4 with SourceCodecSet "1", a parameters row
                        // for region 4 with CodecSet "1" passes it, while a row with "2", or a row
                        // for region 5, does not.
                        var resultList = from rec in CMTables.CMTableData.CMIPNetworkRegionParameters.AsEnumerable()
                                         where rec.Region == ipNetRegionRecord.Region
                                             && rec.CodecSet == ipNetRegionRecord.SourceCodecSet
                                         select rec;
                        // A region passes when at least one matching row exists. Several matching
                        // rows give the same result.
                        isStepPassed = (resultList != null && resultList.Any()) ? true : false;
                    }
                    if (isStepPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // Any failed region makes the step PartialSuccess.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        private static CARTSuccess RunIPNetMediaResourceAdministration(RuleStepDetails ruleStep)
        {
            // Goes through ip-interface rows instead of region rows, and fails each interface
            // region that no media gateway row names. It never adds to PassedRecordsList, so a
            // fully matched configuration leaves that list unchanged and returns None.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                // Both guards run before any row is judged, and they check the ip-interface and
                // media-gateway tables instead of the region table. An empty region table does not
                // stop this check.
                if (CMTables.CMTableData.CMIpInterface == null || CMTables.CMTableData.CMIpInterface.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-interface not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-interface!");
                    return CARTSuccess.DataConfigNotFound;
                }
                if (CMTables.CMTableData.CMMediaGateway == null || CMTables.CMTableData.CMMediaGateway.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form Media-gateway not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form Media-gateway!");
                    return CARTSuccess.DataConfigNotFound;
                }

                // This list is replaced on the next statement. Its starting value does not affect
                // the result.
                List<string> mediaGateways = new List<string>();

                // Collects each distinct gateway NetworkRegion text once. For example, gateways in
                // regions "1", "1" and "2" give ["1", "2"].
                mediaGateways = (from rec in CMTables.CMTableData.CMMediaGateway
                                select rec.NetworkRegion).Distinct().ToList( );

                // Several interfaces can share a region, so one region may be looked at more than
                // once.
                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIpInterface)
                {
                    // The interface region number is turned into a string and compared by exact
                    // text. With gateways ["1", "2"], interfaces in regions 1, 3 and 3 fail region
                    // 3 only.
                    if (!mediaGateways.Contains(ipNetRegionRecord.NetworkRegion.ToString()))
                    {
                        // Checks the step's failed list, so a region is logged and listed only
                        // once. This also skips a region already present in that list when the
                        // method starts.
                        if (!ruleStep.FailedRecordsList.Contains(ipNetRegionRecord.NetworkRegion.ToString()))
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                                ruleStep.StepName, string.Format("Step failed for: {0} = {1}",
                                ruleStep.KeyFieldValue, ipNetRegionRecord.NetworkRegion.ToString()));
                            ruleStep.FailedRecordsList.Add(ipNetRegionRecord.NetworkRegion.ToString());
                        }
                        // Set for every unmatched interface, including repeats that were not
                        // logged again. The result is PartialSuccess if at least one interface
                        // region is missing from the gateway list.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                // On TableInUseException the whole step is Fatal, and any regions already listed
                // as failed stay in the list.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        private static CARTSuccess RunIPNetMaxTrunksUseIGARCheck(RuleStepDetails ruleStep)
        {
            // For each region, looks at parameters rows whose IGAR is not the empty string. When
            // any of them is "y", the region must have a non-empty MaxNoTrunksIGAR value to pass.
            // Regions with no such rows pass.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }
                // Guards the parameters table as well. Without it every region would fall into the
                // no-rows branch and pass, so an empty table returns DataConfigNotFound instead.
                if (CMTables.CMTableData.CMIPNetworkRegionParameters == null || CMTables.CMTableData.CMIPNetworkRegionParameters.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var regionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // Records whether any of the region's non-empty IGAR values is "y", compared
                    // without regard to case.
                    bool isIGARYes = false;
                    bool isStepPassed = false;
                    // The projection keeps only Region and IGAR, which is all the test below
                    // needs.
                    var igarList = from rec in CMTables.CMTableData.CMIPNetworkRegionParameters
                                       where rec.Region == regionRecord.Region && rec.IGAR != string.Empty
                                       select new { Region = rec.Region, IGAR = rec.IGAR };
                    // With no parameters row carrying an IGAR value, there is nothing that
                    // requires a trunk limit, so the region passes.
                    if (!igarList.Any())
                    {
                        isStepPassed = true;
                    }
                    else
                    {
                        foreach (var igarTrnkResult in igarList)
                        {
                            if (igarTrnkResult.IGAR.ToLower() == "y")
                            {
                                isIGARYes = true;
                                break;
                            }
                        }

                        // If IGAR is not "y" the region passes. If it is "y", it passes only when
                        // MaxNoTrunksIGAR is neither null nor empty. For example, IGAR "y" with
                        // MaxNoTrunksIGAR "" fails, IGAR "y" with "4" passes, and IGAR "n" passes
                        // whatever the trunk value.
                        isStepPassed = !isIGARYes ? true : string.IsNullOrEmpty(regionRecord.MaxNoTrunksIGAR) ? false : true;
                    }

                    if (isStepPassed)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, regionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(regionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, regionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(regionRecord.Region.ToString());
                        // The step result becomes PartialSuccess after the first region with IGAR
                        // on and no trunk limit.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                // Handled the same way as in the other checkers: the step is reported as Fatal,
                // and rows already judged keep their entries.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        private static CARTSuccess RunIPNetIntraRegionIPDirectAudioCheck(RuleStepDetails ruleStep)
        {
            // Passes a region only when IntraRegionIPDirectAudio, lower-cased, equals "yes".
            // Unlike the RTCP and H.323 checks, which look for "y", a value of "y" in this field
            // fails.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // "Yes" and "YES" pass. Any other text, including an empty string, fails.
                    if (ipNetRegionRecord.IntraRegionIPDirectAudio.ToLower() == "yes")
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // The step becomes PartialSuccess when any region lacks intra-region
                        // direct audio.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                // The TableInUseException message is written as both the detail and the summary
                // text before the step returns Fatal.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        /// <summary>
        /// step to check IP-Network-Region 'Name' field should not be blank
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        private static CARTSuccess RunIPNetworkRegionNameCheck(RuleStepDetails ruleStep)
        {
            // Apart from the guard, no other table is read. Each region is judged only by its own
            // Name value.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // string.IsNullOrEmpty counts a name made only of spaces as filled, so such a
                    // region passes. Only null or "" fails.
                    if (!string.IsNullOrEmpty(ipNetRegionRecord.Name))
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // Once one region has a blank name, the step result is PartialSuccess.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                // Fatal is reported and the loop stops, so regions after the failing row are not
                // judged.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        private static CARTSuccess RunRTCPReportingEnabledCheck(RuleStepDetails ruleStep)
        {
            // Judges each region by its own RTCPReporting value and uses no other table.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // Lower-casing accepts "y" and "Y". Any other value, including "yes" or an
                    // empty string, fails the region.
                    if (ipNetRegionRecord.RTCPReporting.ToLower() == "y")
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // Any region without RTCP reporting makes the step PartialSuccess.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                // On TableInUseException, the step stops and returns Fatal, keeping the entries
                // already recorded.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            return success;
        }

        /// <summary>
        /// step to check H.323 Link bounce recovery should be set to ‘y’ for LAN outages.
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        private static CARTSuccess RunH323LinkBounceRecoveryCheck(RuleStepDetails ruleStep)
        {
            // Uses only the region table, judging each row's HLinkBounceRecovery field on its own.
            CARTSuccess success = CARTSuccess.None;
            try
            {
                if (CMTables.CMTableData.CMIPNetworkRegion == null || CMTables.CMTableData.CMIPNetworkRegion.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.DataConfigNotFound, ruleStep.TopicName,
                            ruleStep.StepName, "No records found to execute step! Either form ip-network-region not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form ip-network-region!");
                    return CARTSuccess.DataConfigNotFound;
                }

                foreach (var ipNetRegionRecord in CMTables.CMTableData.CMIPNetworkRegion)
                {
                    // Only "y" or "Y" passes. A value such as "yes" or "n" fails.
                    if (ipNetRegionRecord.HLinkBounceRecovery.ToLower() == "y")
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.CompleteSuccess, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Passed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.PassedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                    }
                    else
                    {
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName,
                            ruleStep.StepName, string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, ipNetRegionRecord.Region.ToString()));

                        ruleStep.FailedRecordsList.Add(ipNetRegionRecord.Region.ToString());
                        // The first region without link bounce recovery makes the step
                        // PartialSuccess.
                        success = CARTSuccess.PartialSuccess;
                    }
                }

            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                success = CARTSuccess.Fatal;
            }
            catch (Exception ex)
            {
                // For any exception other than TableInUseException, the detail log carries fixed
                // text, and the exception message appears only in the summary log.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Fatal;
            }

            // None when every region had recovery turned on, PartialSuccess when at least one did
            // not, and Fatal after an exception.
            return success;
        }
        #endregion
    }
}
