/*
 * Deletes a parameter's form file from disk when it holds no records, and logs whether it was
 * removed or kept.
 */
using System;
using System.IO;

using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    // Step to delete all forms which have no records
    [StepAction(BaseStep.Actions.DeleteEmptyForms)]
    public class DeleteEmptyFormsStep : FormsStep
    {
        /// <summary>
        /// FormsStep.OnRun calls this only for a file it found. A false return marks the step
        /// failed, but OnRun still continues with the remaining forms.
        /// </summary>
        protected override bool OnProcessForm()
        {
            // Determine the form the target switch.
            string strFilePath = GetFormPath(m_stepParam.FormName);
            try
            {
                if (IsFormEmpty(strFilePath))
                {
                    File.Delete(strFilePath);
                    Log.Instance().LogEvent(m_stepRow, true, "{0} form deleted.", m_stepParam.FormName);
                }
                else
                {
                    Log.Instance().LogEvent(m_stepRow, true, "{0} is not deleted because it is not empty.", m_stepParam.FormName);
                }
            }
            catch (Exception ex)
            {
                // Reached when IsFormEmpty cannot open the table and throws TableInUseException,
                // or when File.Delete throws.
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to delete form {0}! {1}", m_stepParam.FormName, ex.Message);
                return false;
            }
            return true;
        }
    }
}
