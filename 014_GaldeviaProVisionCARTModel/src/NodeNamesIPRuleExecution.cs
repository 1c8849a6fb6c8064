/*
 * Checks rows of the Node-names IP table. RunStepForNodeNamesIP chooses between two named steps by
 * step name, and any other name returns PASS without running a check. The hostname check fails
 * each node name that contains an underscore. Like the location steps, it returns UNKNOWN when the
 * form is empty and ERROR when an exception is caught.
 */
using System;
using System.Linq;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.CART.Model
{
    public static partial class NodeNamesIPRuleExecution
    {
        #region declarations

        /// <summary>
        /// Equals the number of named cases in the switch below.
        /// </summary>
        public const int STEP_COUNT = 2;
        #endregion

        public static CARTSuccess RunStepForNodeNamesIP(RuleStepDetails ruleStep)
        {
            CARTSuccess isStepPassed = CARTSuccess.PASS;

            switch (ruleStep.StepName)
            {
                case RuleSteps.NodeNamesIPHostnameCheck:
                    isStepPassed = RunNodeNamesIPHostnameCheck(ruleStep);
                    break;
                case RuleSteps.NodeNamesIPProcrSOHCheck:
                    isStepPassed = RunNodeNamesIPProcrSOHCheck(ruleStep);
                    break;
                // Unrecognized step names fall through here and return the initial PASS.
                default:
                    break;
            }
            return isStepPassed;
        }


        /// <summary>
        /// Node names without an underscore are neither logged nor added to PassedRecordsList. The
        /// step passes only when no name contains one.
        /// </summary>
        private static CARTSuccess RunNodeNamesIPHostnameCheck(RuleStepDetails ruleStep)
        {
            var isStepPassed = CARTSuccess.PASS;
            try
            {
                if (CMTables.CMTableData.CMNodeNamesIP == null || CMTables.CMTableData.CMNodeNamesIP.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Node-names IP is not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form Node-names IP");
                    return CARTSuccess.UNKNOWN;
                }

                // For example, "core_1" fails and "core-1" passes. Each failing row adds its
                // NodeName to FailedRecordsList, and the log line pairs it with
                // ruleStep.KeyFieldValue.
                foreach (var variable in CMTables.CMTableData.CMNodeNamesIP.Where(node => node.NodeName.Contains('_')))
                {
                    isStepPassed = CARTSuccess.FAIL;
                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                        string.Format("Step Failed for: {0} = {1}",
                            ruleStep.KeyFieldValue, variable.NodeName));
                    ruleStep.FailedRecordsList.Add(variable.NodeName);
                }
            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.CRITICAL, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                isStepPassed = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.CRITICAL, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                isStepPassed = CARTSuccess.ERROR;
            }
            return isStepPassed;
        }
    }
}
