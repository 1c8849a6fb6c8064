/*
 * Runs the two rule steps of the Platform Checks topic, choosing a check by the step's exact name.
 * Each check writes one Success-severity log line with a fixed text and returns Successful.
 * Neither check reads any table or adds anything to the passed or failed lists. The catch blocks
 * follow the same pattern as the Measurements and Remote Access classes: they log the exception
 * and turn the result into InternalError.
 */
using System;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonModel;
using static Galdevia.ProVision.CART.Data.CARTDataset;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Contains methods for running steps for the platform checks
    /// </summary>
    public static class PlatformChecksRuleExecution
    {

        /// <summary>
        /// The STEP_COUNT property stores how many rule steps there are
        /// in a class, for use with some test and validation userinterface code.
        /// </summary>
        public const int STEP_COUNT = 2;


        /// <summary>
        /// A step name that matches neither case returns Successful without logging anything.
        /// </summary>
        public static CARTSuccess RunStepForPlatformChecks(RuleStepDetails ruleStep)
        {

            CARTSuccess cartSuccess = CARTSuccess.Successful;

            // Separate methods are called for each rule step in this topic.
            switch (ruleStep.StepName)
            {
                // Case labels are compared character for character, including the question marks
                // and the slash, so any change to the wording must match exactly.
                case "Are ethernet interfaces (ETH0 and NIC Bonding) for CM 6.x duplex template are configured to Auto/1Gig Full at both ends?":
                    cartSuccess = RunCheckFullyConfiguredEthernet(ruleStep);
                    break;
                case "Are duplication ethernet interfaces is configured as Auto/1 Gig Full Duplex at both ends?":
                    cartSuccess = RunCheckForDuplicateEhernet(ruleStep);
                    break;
                
            }


            return cartSuccess;
        }

        /// <summary>
        /// Writes one Success log and returns Successful. The try block holds only the log call and
        /// its formatted text, so the two handlers are reached only if that code throws.
        /// </summary>
        private static CARTSuccess RunCheckFullyConfiguredEthernet(RuleStepDetails ruleStep)
        {
            CARTSuccess cartSuccess = CARTSuccess.Successful;
            try
            {

                // string.Format with no placeholders returns the text unchanged.
                RuleExecution.Instance.DoLog(CARTSeverity.Success,
                                                      ruleStep.TopicName,
                                                      ruleStep.StepName,
                                                      string.Format("Not yet implemented."));

               

            }
            catch (TableInUseException ex)
            {
                // This handler comes before the general one so that the exception's own message
                // goes to both the log and the summary.
                RuleExecution.Instance.DoLog(CARTSeverity.Error,
                                             ruleStep.TopicName,
                                             ruleStep.StepName,
                                             ex.Message);

                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                cartSuccess = CARTSuccess.InternalError;
            }
            catch (Exception ex)
            {
                // The log line gets generic text, while the summary gets the exception message.
                RuleExecution.Instance.DoLog(CARTSeverity.Error,
                                             ruleStep.TopicName,
                                             ruleStep.StepName,
                                             "An Exception has occurred. Step failed for all records.");

                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                cartSuccess = CARTSuccess.InternalError;

            }

            return cartSuccess;

        }

        /// <summary>
        /// Works the same way as RunCheckFullyConfiguredEthernet: one Success log, and the result
        /// is Successful unless the log call throws.
        /// </summary>
        private static CARTSuccess RunCheckForDuplicateEhernet(RuleStepDetails ruleStep)
        {
            CARTSuccess cartSuccess = CARTSuccess.Successful;
            try
            {

                RuleExecution.Instance.DoLog(CARTSeverity.Success,
                                                      ruleStep.TopicName,
                                                      ruleStep.StepName,
                                                      string.Format("Not yet implemented."));



            }
            catch (TableInUseException ex)
            {
                // TableInUseException is handled first, with its message passed to both outputs
                // unchanged.
                RuleExecution.Instance.DoLog(CARTSeverity.Error,
                                             ruleStep.TopicName,
                                             ruleStep.StepName,
                                             ex.Message);

                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                cartSuccess = CARTSuccess.InternalError;
            }
            catch (Exception ex)
            {
                // Any other exception gives a generic log line, a summary with the exception
                // message, and an InternalError result.
                RuleExecution.Instance.DoLog(CARTSeverity.Error,
                                             ruleStep.TopicName,
                                             ruleStep.StepName,
                                             "An Exception has occurred. Step failed for all records.");

                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                cartSuccess = CARTSuccess.InternalError;

            }

            return cartSuccess;

        }
    }
}
