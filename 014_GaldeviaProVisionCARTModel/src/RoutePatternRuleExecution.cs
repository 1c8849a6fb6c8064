using Galdevia.ProVision.CART.Data;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// The checks of the topics "Route-Pattern" and "Signaling Group" are nowhere in the tree, so
    /// CART.xml lists no step for them; a step run here has no check and is skipped.
    /// </summary>
    public static class RoutePatternRuleExecution
    {
        public static CARTSuccess RunStepForRoutePattern(RuleStepDetails ruleStep)
        {
            RuleExecution.Instance.DoLog(CARTSeverity.Warning, ruleStep.TopicName, ruleStep.StepName, "No check is known for this step.");
            return CARTSuccess.Skipped;
        }
    }

    public static class SignalingGroupRuleExecution
    {
        public static CARTSuccess RunStepForSignalingGroup(RuleStepDetails ruleStep)
        {
            RuleExecution.Instance.DoLog(CARTSeverity.Warning, ruleStep.TopicName, ruleStep.StepName, "No check is known for this step.");
            return CARTSuccess.Skipped;
        }
    }

    public static partial class NodeNamesIPRuleExecution
    {
        /// <summary>
        /// The PROCR state of health check is nowhere in the tree either (CART.xml lists no step
        /// for it).
        /// </summary>
        private static CARTSuccess RunNodeNamesIPProcrSOHCheck(RuleStepDetails ruleStep)
        {
            RuleExecution.Instance.DoLog(CARTSeverity.Warning, ruleStep.TopicName, ruleStep.StepName, "No check is known for this step.");
            return CARTSuccess.Skipped;
        }
    }
}
