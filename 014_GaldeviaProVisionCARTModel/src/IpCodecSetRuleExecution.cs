/*
 * Runs three configuration checks over the IP codec set table held in
 * CMTables.CMTableData.CMIPCodecSet, each selected by the text of the rule step's name.
 * RunStepForIPCodecSet is the only public entry point and hands the step to one private checker.
 * Each checker first guards against a missing or empty table, then gathers the distinct CodecSet
 * values and tests the rows of each set on its own. Every set ends up in either the step's
 * FailedRecordsList or its PassedRecordsList, with a log line for each. Exceptions are turned into
 * an Error result rather than thrown to the caller.
 */
using Galdevia.ProVision.CART.Data;
using System;
using System.Linq;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.CART.Model
{
    public static class IpCodecSetRuleExecution
    {
        #region Main function
        /// <summary>
        /// Matches the step name against fixed strings with an ordinal, case-sensitive comparison;
        /// a name that matches none of the cases runs no check and still returns Success.
        /// </summary>
        public static CARTSuccess RunStepForIPCodecSet(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.Success;

            switch (ruleStep.StepName)
            {
                case "Various packetization times specified within a codec set":
                    success = RunIPCodecSetPacketSizeCheck(ruleStep);
                    break;
                case "Low bandwidth codec (ex: G.729) enabled":
                    success = RunIPCodecSetLowBandwidthEnabled(ruleStep);
                    break;
                case "Both G.729b and non-b variants within a codec set":
                    success = RunIPCodecSetG729Check(ruleStep);
                    break;
            }
            return success;
        }
        #endregion
        #region Step Functions
        /// <summary>
        /// Fails a codec set when its rows use more than one PacketSize value; the overall result
        /// is Failed if any set fails.
        /// </summary>
        static CARTSuccess RunIPCodecSetPacketSizeCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.Success;
            try
            {
                // Returns NotExecuted straight away, so neither record list is touched when there
                // is no data.
                if (CMTables.CMTableData.CMIPCodecSet == null || CMTables.CMTableData.CMIPCodecSet.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Info, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form IP-Codec_Set not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form IP-Codec-Set!");
                    return CARTSuccess.NotExecuted;
                }
                // Each distinct set is re-filtered from the full table below, so the rows are
                // scanned once per set.
                var codecSetValues = CMTables.CMTableData.CMIPCodecSet.Select(codec => codec.CodecSet).Distinct().ToList();
                foreach (var codec in codecSetValues)
                {
                    var codecsetrecords = CMTables.CMTableData.CMIPCodecSet.Where(codecset => codecset.CodecSet == codec);
                    if (codecsetrecords.Any())
                    {
                        // Example: a set with packet sizes 20, 20, 30 makes two groups and fails,
                        // while 20, 20 makes one group and passes.
                        var groups = codecsetrecords.GroupBy(a => a.PacketSize);
                        int count = groups.Count();
                        if (count > 1)
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, $"Step Failed for: {ruleStep.KeyFieldValue} = {codec}");
                            ruleStep.FailedRecordsList.Add(codec.ToString());
                            success = CARTSuccess.Failed;
                            // Skips the pass logging, so a set is added to only one of the two
                            // lists.
                            continue;
                        }
                    }
                    RuleExecution.Instance.DoLog(CARTSeverity.Pass, ruleStep.TopicName, ruleStep.StepName, $"Step Passed for: {ruleStep.KeyFieldValue} = {codec}");
                    ruleStep.PassedRecordsList.Add(codec.ToString());
                }
            }
            catch (TableInUseException tableEx)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, tableEx.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, tableEx.Message);
                success = CARTSuccess.Error;
            }
            catch (Exception ex)
            {
                // The log says every record failed, but entries added earlier are not removed.
                RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Error;
            }
            return success;
        }

        /// <summary>
        /// Fails a codec set when any row's AudioCodec equals "G.729" after upper-casing. Variants
        /// such as "G.729B" do not match. A null AudioCodec throws NullReferenceException, which
        /// the general handler turns into Error.
        /// </summary>
        static CARTSuccess RunIPCodecSetLowBandwidthEnabled(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.Success;
            try
            {
                if (CMTables.CMTableData.CMIPCodecSet == null || CMTables.CMTableData.CMIPCodecSet.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Info, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form IP-Codec_Set not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form IP-Codec-Set!");
                    return CARTSuccess.NotExecuted;
                }
                var codecSetValues = CMTables.CMTableData.CMIPCodecSet.Select(codec => codec.CodecSet).Distinct().ToList();
                foreach (var codec in codecSetValues)
                {
                    var codecsetrecords = CMTables.CMTableData.CMIPCodecSet.Where(codecset => codecset.CodecSet == codec);
                    if (codecsetrecords.Any())
                    {
                        // Example: rows "g.729" and "G.711" fail because "g.729" upper-cases to
                        // "G.729"; rows "G.729A" and "G.711" pass.
                        if (codecsetrecords.Any(a => a.AudioCodec.ToUpper() == "G.729"))
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, $"Step Failed for: {ruleStep.KeyFieldValue} = {codec}");
                            ruleStep.FailedRecordsList.Add(codec.ToString());
                            success = CARTSuccess.Failed;
                            continue;
                        }
                    }
                    RuleExecution.Instance.DoLog(CARTSeverity.Pass, ruleStep.TopicName, ruleStep.StepName, $"Step Passed for: {ruleStep.KeyFieldValue} = {codec}");
                    ruleStep.PassedRecordsList.Add(codec.ToString());
                }
            }
            catch (TableInUseException tableEx)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, tableEx.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, tableEx.Message);
                success = CARTSuccess.Error;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Error;
            }
            return success;
        }

        /// <summary>
        /// Fails a codec set that holds at least one "G.729B" row together with at least one row
        /// whose codec is anything else after upper-casing. Sets with no G.729B row always pass.
        /// </summary>
        static CARTSuccess RunIPCodecSetG729Check(RuleStepDetails ruleStep)
        {
            CARTSuccess success = CARTSuccess.Success;
            try
            {
                if (CMTables.CMTableData.CMIPCodecSet == null || CMTables.CMTableData.CMIPCodecSet.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Info, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form IP-Codec_Set not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form IP-Codec-Set!");
                    return CARTSuccess.NotExecuted;
                }
                var codecSetValues = CMTables.CMTableData.CMIPCodecSet.Select(codec => codec.CodecSet).Distinct().ToList();
                foreach (var codec in codecSetValues)
                {
                    var codecsetrecords = CMTables.CMTableData.CMIPCodecSet.Where(codecset => codecset.CodecSet == codec);
                    if (codecsetrecords.Any())
                    {
                        // Upper-casing makes "g.729b" count as well; it throws on a null
                        // AudioCodec, which leads to Error.
                        if (codecsetrecords.Any(a => a.AudioCodec.ToUpper() == "G.729B"))
                        {
                            // Example: rows "G.729B" and "G.711" fail, because "G.711" differs
                            // from "G.729B"; rows "G.729b" and "G.729B" pass, because both
                            // upper-case to "G.729B".
                            if (codecsetrecords.Any(b => b.AudioCodec.ToUpper() != "G.729B"))
                            {
                                RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, $"Step Failed for: {ruleStep.KeyFieldValue} = {codec}");
                                ruleStep.FailedRecordsList.Add(codec.ToString());
                                success = CARTSuccess.Failed;
                                continue;
                            }
                        }
                    }
                    // Reached when the set is not empty and the mixed-variant condition does not
                    // hold, including sets with no G.729B row.
                    RuleExecution.Instance.DoLog(CARTSeverity.Pass, ruleStep.TopicName, ruleStep.StepName, $"Step Passed for: {ruleStep.KeyFieldValue} = {codec}");
                    ruleStep.PassedRecordsList.Add(codec.ToString());
                }
            }
            catch (TableInUseException tableEx)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, tableEx.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, tableEx.Message);
                success = CARTSuccess.Error;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                success = CARTSuccess.Error;
            }
            // Success means every set passed, Failed means at least one set failed, and Error
            // means an exception cut the scan short.
            return success;
        }
        #endregion
    }
}
