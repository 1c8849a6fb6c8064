using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// MergeRecordsStep implement default merging strategy.
    /// All records are added into the switch instance.
    /// If duplicated record found, the second will replace the first.
    /// </summary>
    [StepAction(BaseStep.Actions.MergeRecords)]
    public class MergeRecordsStep : MergeStep
    {
        /// <summary>
        /// Plain concatenation of every source switch's form; no duplicate checks at this level.
        /// </summary>
        protected override bool ExecutePrevailingRule(string formName)
        {
            return MergeRecords(formName);
        }
    }
}
