/*
 * Confirms that the prevailing form's file exists on the switch holding the core form. It warns
 * and passes when no switch holds the core form, and fails when the file is missing.
 */
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using System.IO;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    #region Step Classes
    [StepAction(BaseStep.Actions.CheckKeyPrevailForm)]
    public class CheckKeyPrevailFormStep : CommonMergeStep
    {
        #region Constructors
        #endregion
        #region Public Methods
        protected override bool OnProcess()
        {
            string formName = m_stepParam.FormName;
            MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(formName);
            BaseDevice coreFormSwitch = this.FindSwitchWithCoreForm(mergeRule);

            if (coreFormSwitch == null)
            {
                LogEvent(Severity.Warning, true,
                    "Form {0} has been skipped because its merge rule has been set to \"IgnoreAll\".", formName);
                return true;
            }

            // The file path comes from the core-form switch, and the check is File.Exists.
            string path = coreFormSwitch.GetPath(formName);

            if (!File.Exists(path))
            {
                LogEvent(Severity.Error, true, "{0} form not found!", path);
                return false;
            }

            this.LogEvent("Prevailing form {0} exists", formName);
            return true;
        }
        #endregion
        #region Public Properties	
        #endregion
    }

    #endregion
}
