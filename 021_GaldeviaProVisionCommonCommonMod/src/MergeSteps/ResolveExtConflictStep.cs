/*
 * Maps old values to new values for one form across switches. It finds the core-form switch from
 * the form's merge rule and then calls DoMapOldNewValues with false.
 */
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.ResolveExtConflict)]
    public class ResolveExtConflictStep : OldNewMappingStep
    {
        protected override bool OnProcess()
        {
            string formName = this.m_stepParam.FormName;
            StepField sField = (StepField)this.m_stepParam.StepFields[0];
            MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(formName);
            this.m_coreFormSwitch = this.FindSwitchWithCoreForm(mergeRule);
            
            return this.DoMapOldNewValues(false);
        }

        protected override string GetMappingTableName(string mappingName, string deviceName)
        {
            // The mappingName argument is ignored. The table name comes from the step's form name
            // and the device, so each switch gets its own table.
            return MappingTable.GetMappingTableName(this.m_stepParam.FormName, deviceName);
        }
    }
}
