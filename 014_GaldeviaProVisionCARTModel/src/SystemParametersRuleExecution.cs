/*
 * Runs the system-parameter rule steps of a CM configuration check. A dispatcher picks one of
 * three checks by the step's exact name. Each check reads forms from the shared
 * CMTables.CMTableData, logs its verdict through RuleExecution.Instance and returns a
 * Data.CARTSuccess code. Every check first confirms that the forms it needs hold rows, and logs
 * and returns STEPINCOMPLETE when one is null or empty. A passing check leaves the result at
 * NOSUCCESS; only failures and exceptions replace it. Only the first row of each system-parameter
 * form is read.
 */
using Galdevia.ProVision.Common.CommonModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdevia.ProVision.CART.Model
{
    public static class SystemParametersRuleExecution
    {
        #region Variables

        /// <summary>
        /// Equals the number of step names that the dispatcher below recognises.
        /// </summary>
        public const int STEP_COUNT = 3;

        #endregion Variables

        #region Rule Step

        /// <summary>
        /// Routes a rule step to its check by an exact, case-sensitive comparison of StepName. A
        /// name that matches none of the three cases returns NOSUCCESS without logging anything.
        /// </summary>
        public static Data.CARTSuccess RunStepForSystemParameters(RuleStepDetails ruleStep)
        {
            Data.CARTSuccess cartSuccess = Data.CARTSuccess.NOSUCCESS;

            switch (ruleStep.StepName)
            {
                case "Mitgation Strategies for CM older than 6.3 SP4":
                    cartSuccess = RunSP4MitigationStrategiesCheck(ruleStep);
                    break;
                case "SIP Stations Mitigation Strategies for CM older than 6.3 SP4":
                    cartSuccess = RunSP4SIPMitigationStrategiesCheck(ruleStep);
                    break;
                case "Only one survivable core and Force Phones and Gateways to Active Survivable Server is not set":
                    cartSuccess = RunSurvivableCoreCheck(ruleStep);
                    break;
            }

            return cartSuccess;
        }

        /// <summary>
        /// Guard shared by the two restrict-calls checks. A missing or empty
        /// System-parameters-features form logs a FAILED entry plus a summary line and returns
        /// false, and the callers then return STEPINCOMPLETE.
        /// </summary>
        private static bool DoesSysParamFeaturesExists(RuleStepDetails ruleStep)
        {
            if (CMTables.CMTableData.CMSystemParameterFeatures == null || CMTables.CMTableData.CMSystemParameterFeatures.Rows.Count == 0)
            {
                RuleExecution.Instance.DoLog(Data.CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form System-parameters-features not available in config or no data in that form.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form System-parameters-features!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes unless the features form's restrict-calls setting is stations-first and the agent
        /// login ID form is null or has no rows. Any other setting passes without looking at
        /// agents.
        /// </summary>
        private static Data.CARTSuccess RunSP4MitigationStrategiesCheck(RuleStepDetails ruleStep)
        {
            Data.CARTSuccess cartSuccess = Data.CARTSuccess.NOSUCCESS;
            bool bStepPassed = true;
            try
            {
                if (!DoesSysParamFeaturesExists(ruleStep))
                {
                    return Data.CARTSuccess.STEPINCOMPLETE;
                }
                // The guard above ensures that a first row exists. The value is lowercased, so
                // Stations-First also matches. A null RestrictCalls throws here and lands in the
                // general handler, which returns TABLENOTFOUND.
                if (CMTables.CMTableData.CMSystemParameterFeatures.FirstOrDefault().RestrictCalls.ToLower() == "stations-first")
                {
                    bStepPassed = CMTables.CMTableData.CMAgentLoginID != null && CMTables.CMTableData.CMAgentLoginID.Rows.Count > 0;
                }
                if (bStepPassed)
                {
                    RuleExecution.Instance.DoLog(Data.CARTSeverity.INFO, ruleStep.TopicName, ruleStep.StepName, "Step Passed.");
                }
                else
                {
                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, "Step Failed.");
                    cartSuccess = Data.CARTSuccess.STEPFAILED;
                }
            }
            catch (TableInUseException ex)
            {
                // In this check a TableInUseException maps to STEPFAILED, while the other two
                // checks map it to TABLENOTFOUND. Its message goes to both the step log and the
                // summary.
                RuleExecution.Instance.DoLog(Data.CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                cartSuccess = Data.CARTSuccess.STEPFAILED;
            }
            catch (Exception ex)
            {
                // Any other exception gets a generic step log entry, and its message appears only
                // in the summary.
                RuleExecution.Instance.DoLog(Data.CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                cartSuccess = Data.CARTSuccess.TABLENOTFOUND;
            }

            return cartSuccess;
        }

        /// <summary>
        /// Passes unless restrict-calls is all-trunks-first and no station has a type in
        /// SIPTypeList. With any other setting the Station form is not consulted at all.
        /// </summary>
        private static Data.CARTSuccess RunSP4SIPMitigationStrategiesCheck(RuleStepDetails ruleStep)
        {
            Data.CARTSuccess cartSuccess = Data.CARTSuccess.NOSUCCESS;
            List<string> SIPTypeList = new List<string> { "4620SIP", "4620SIPCC", "9600SIP", "9608SIP", "9610SIP", "9611SIP", "9620SIP", "9621SIP", "9630SIP", "9640SIP", "9650SIP", "9641SIP", "9608SIPCC", "9611SIPCC", "9621SIPCC", "9641SIPCC" };
            bool bStepPassed = true;
            try
            {
                if (!DoesSysParamFeaturesExists(ruleStep))
                {
                    return Data.CARTSuccess.STEPINCOMPLETE;
                }
                if (CMTables.CMTableData.CMSystemParameterFeatures.FirstOrDefault().RestrictCalls.ToLower() == "all-trunks-first")
                {
                    if (CMTables.CMTableData.CMStation != null && CMTables.CMTableData.CMStation.Rows.Count > 0)
                    {
                        // List.Contains compares exactly, so a station typed 9611SIP counts but
                        // one typed 9611sip does not. For example, stations of types 2420 and
                        // 9641SIP make the step pass, because one match is enough.
                        var sipStation = CMTables.CMTableData.CMStation.AsEnumerable().Where(rec => SIPTypeList.Contains(rec.Type));
                        // Where never yields null, so the outcome rests only on whether at least
                        // one station matched.
                        bStepPassed = sipStation != null && sipStation.Any() && sipStation.Count() > 0;
                    }
                    else
                    {
                        // Under all-trunks-first, a missing or empty Station form leaves nothing
                        // to judge, so the step is reported incomplete rather than failed.
                        RuleExecution.Instance.DoLog(Data.CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form Station not available in config or no data in that form.");
                        RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form Station!");
                        return Data.CARTSuccess.STEPINCOMPLETE;
                    }
                }
                if (bStepPassed)
                {
                    RuleExecution.Instance.DoLog(Data.CARTSeverity.INFO, ruleStep.TopicName, ruleStep.StepName, "Step Passed.");
                }
                else
                {
                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, "Step Failed.");
                    cartSuccess = Data.CARTSuccess.STEPFAILED;
                }
            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(Data.CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                cartSuccess = Data.CARTSuccess.TABLENOTFOUND;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(Data.CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                cartSuccess = Data.CARTSuccess.TABLENOTFOUND;
            }
            return cartSuccess;
        }

        /// <summary>
        /// Fails only when exactly one survivable processor has an ESS type and the IP-options
        /// force-phones-and-gateways setting is not y. Both forms must hold rows first, and each
        /// missing one gives STEPINCOMPLETE.
        /// </summary>
        private static Data.CARTSuccess RunSurvivableCoreCheck(RuleStepDetails ruleStep)
        {
            Data.CARTSuccess cartSuccess = Data.CARTSuccess.NOSUCCESS;
            bool bStepPassed = true;
            List<string> essType = new List<string> { "simplex-ess", "duplex-ess" };
            try
            {
                if (CMTables.CMTableData.CMSysParametersIPOptions == null || CMTables.CMTableData.CMSysParametersIPOptions.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(Data.CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form System-parameters-ip-Options not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form System-Parameters-ip-options!");
                    return Data.CARTSuccess.STEPINCOMPLETE;
                }
                if (CMTables.CMTableData.CMSurvivableProcessor == null || CMTables.CMTableData.CMSurvivableProcessor.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(Data.CARTSeverity.FAILED, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form survivable processor not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form survivable processor!");
                    return Data.CARTSuccess.STEPINCOMPLETE;
                }
                // Type matching against simplex-ess and duplex-ess is exact and case-sensitive.
                var essRows = CMTables.CMTableData.CMSurvivableProcessor.Where(rec => essType.Contains(rec.Type));
                // Zero ESS processors, or two or more, skip the setting and pass. For example, one
                // simplex-ess row and one duplex-ess row give a count of 2, so the step passes
                // whatever the setting holds.
                if (essRows != null && essRows.Count() == 1)
                {
                    // The setting is lowercased, so Y and y both pass, while n or any other value
                    // fails. A null value throws and ends in the general handler.
                    bStepPassed = CMTables.CMTableData.CMSysParametersIPOptions.FirstOrDefault().ForcePhAndGatewayActSurvServer.ToLower() == "y" ? true : false;
                }
                if (bStepPassed)
                {
                    RuleExecution.Instance.DoLog(Data.CARTSeverity.INFO, ruleStep.TopicName, ruleStep.StepName, "Step Passed.");
                }
                else
                {
                    // Failures are logged at the severity configured on the step, while passes in
                    // these checks log INFO.
                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, "Step Failed.");
                    cartSuccess = Data.CARTSuccess.STEPFAILED;
                }
            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(Data.CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                // Unlike the other failure paths, both exception handlers here return
                // TABLENOTFOUND rather than STEPFAILED.
                cartSuccess = Data.CARTSuccess.TABLENOTFOUND;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(Data.CARTSeverity.EXCEPTION, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                cartSuccess = Data.CARTSuccess.TABLENOTFOUND;
            }
            return cartSuccess;
        }

        #endregion Rule Step
    }
}
