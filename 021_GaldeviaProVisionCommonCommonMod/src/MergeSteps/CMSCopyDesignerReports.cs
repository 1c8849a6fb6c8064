/*
 * Copies a form's CMS designer reports file onto the target switch as one merge step. OnProcess
 * looks up the form's merge rule, records the core-form switch and branches on the rule name. Only
 * the prevailing branch is overridden here. It walks the source switches, skips the core one, and
 * replaces the target's file with each remaining source's copy in turn. A missing source file, a
 * failed delete or a failed copy stops the step with false, and later switches are not processed.
 */
using System;
using System.IO;
using System.Web.UI;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.CMSCopyDesignerReports)]
    public class CMSCopyDesignerReports : MergeStep
    {
        #region Methods

        protected override bool OnProcess()
        {
            bool ret = true;
            string formName = m_stepParam.FormName;
            // A missing rule is logged as an error and fails the step before any merge report is
            // added or any rule branch runs.
            MergeRule rule = AbstractDataset.Instance.GetMergeRule(formName);
            if (rule == null)
            {
                LogEvent(Severity.Error, true, "Merge rule is not defined for form '{0}'", formName);
                return false;
            }
            AddMergeReport();
            // This must run before the branch, because the prevailing branch compares every source
            // switch's name with this switch in order to skip it.
            m_coreFormSwitch = FindSwitchWithCoreForm(rule);
            // Rule names are compared exactly. Any name other than these four falls through to the
            // win rule.
            if ((rule.SelectedRule == "IgnoreAll") || (rule.SelectedRule == "ReportConflictOnly"))
            {
                // do merge ignore rule
                ret = ExecuteIgnoreRule(formName);
            }
            else if ((rule.SelectedRule == "CorePrevailing") || (rule.SelectedRule == "CandidatePrevailing"))
            {
                // Do merge prevailing rule
                ret = ExecutePrevailingRule(formName);
            }
            else
            {
                // do merge win rule
                ret = ExecuteWinRule(formName);
            }
            return ret;
        }


        protected override bool ExecutePrevailingRule(string formName)
        {
            bool ret = true;
            StepField field = (StepField)m_stepParam.StepFields[0];

            // copy designer report files to target switch from source switch
            for (int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice source = (BaseDevice)m_sourceSwitches[i];
                // Every non-core source writes to the same destination path. With several such
                // sources, the file from the last one in m_sourceSwitches is the one that remains.
                if (source.DeviceName != m_coreFormSwitch.DeviceName)
                {
                    string sourceFilePath = source.GetDesignerReportsFilePath(formName);
                    string destinationFilePath = m_targetSwitch.GetDesignerReportsFilePath(formName);
                    // A non-core source without the file aborts the whole step rather than being
                    // skipped.
                    if (!File.Exists(sourceFilePath))
                    {
                        LogEvent("'{0}' file does not present in {1}.", formName, source.DeviceName);
                        return false;
                    }
                    else if (File.Exists(destinationFilePath))
                    {
                        try
                        {
                            // The old file is deleted before the copy. If the copy then fails, the
                            // target is left without the file rather than with its previous
                            // version.
                            File.Delete(destinationFilePath);
                        }
                        catch (Exception ex)
                        {
                            LogEvent("Could not delete file '{0}' from configuration {1}. " + ex.Message, formName, m_targetSwitch.DeviceName);
                            return false;
                        }
                            
                        LogEvent("'{0}' file deleted from configuration {1}.", formName, m_targetSwitch.DeviceName);
                    }

                    // Copy the source file to the target location
                    try
                    {
                        BaseConfig.CopyFile(sourceFilePath, m_targetSwitch.GetDesignerReportsFilePath(formName), true);
                    }
                    catch (Exception ex)
                    {
                        LogEvent("Could not copy file '{0}' to configuration {1}. " + ex.Message, formName, m_targetSwitch.DeviceName);
                        return false;
                    }

                    LogEvent("CMS Designer Reports '{0}.bz2.base64' copied to configuration {1}.", formName, m_targetSwitch.DeviceName); 
                }
            }
            
            return ret;
        }

        #endregion

    }
}
