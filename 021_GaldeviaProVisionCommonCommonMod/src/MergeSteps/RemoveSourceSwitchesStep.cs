/*
 * Runs a merge step that casts the shared project to Project and calls its RemoveSourceSwitches,
 * passing that call's boolean result back as the step's success.
 */
using Galdevia.ProVision.Common.CommonData;
using System;


namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// Concrete Implementation for Step Action: 
    ///     RemoveSourceSwitches          
    /// </summary>
    [StepAction(BaseStep.Actions.RemoveSourceSwitches)]
    public class RemoveSourceSwitchesStep : CommonMergeStep
    {
        protected override bool OnRun()
        {
            return ((Project)this.m_project).RemoveSourceSwitches();
        }
    }
}
