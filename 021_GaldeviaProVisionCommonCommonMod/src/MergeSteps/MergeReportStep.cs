using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// MergeReportStep implement merge report and store it in internal report
    /// </summary>
    [StepAction(BaseStep.Actions.MergeReport)]
    public class MergeReportStep: CommonMergeStep
    {
        /// <summary>
        /// Writes the collected merge report and publishes it; always reports success.
        /// </summary>
        protected override bool OnRun()
        {
			OnProgressEvent(0, "Processing merge report");
            AddMergeReport();
			OnReportEvent(m_report, true);
            return true;
        }
    }
}
