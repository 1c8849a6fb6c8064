/*
 * Counts the records of a form on the target switch that are marked as not sent, after adding a
 * merge report. ProcessForm opens the target form, counts the records whose field 1 holds "n",
 * logs that count and saves the form back unchanged.
 */
using System;
using Galdevia.ProVision.Common.CommonData;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.CMSListSendResult)]
    public class CMSListSendResult : MergeStep
    {
        #region Methods
        protected override bool OnProcess()
        {

            string formName = m_stepParam.FormName;
            AddMergeReport();
            if (ProcessForm(formName))
            {
                return true;
            }
            return false;
        }
        protected virtual bool ProcessForm(string formName)
        {
            try
            {
                // Open form from target switch
                TableRecords targetRecords = BaseDevice.OpenForm(m_targetSwitch.GetPath(formName));
                // A missing form is only a warning, and ProcessForm still returns true.
                if (targetRecords == null)
                {
                    Log.Instance().LogEvent(Severity.Warning, true, "No table/record found. Table '{0}' in {1}", formName, m_targetSwitch.DeviceName);
                }
                else
                {
                    int itemnotsent = 0;
                    foreach (TableRecord targetRecord in targetRecords)
                    {
                        string s = targetRecord.Get(1);
                        // The match is exact, so only a lowercase "n" is counted; empty or other
                        // values are not.
                        if(s == "n")
                        {
                            itemnotsent++;
                        }
                    }
                    LogEvent(Severity.Info, true, itemnotsent + " record/s not sent from table '{0}', please check ProVision Event Log for more details", formName);
                    BaseDevice.SaveForm(targetRecords, m_targetSwitch.GetPath(formName));
                }               
                return true;
            }
            catch (Exception e)
            {
                // Any exception while opening, reading or saving is logged as a warning and
                // becomes false, which OnProcess returns as the step result.
                LogEvent(Severity.Warning, true, e.ToString());
                return false;
            }
        }
        #endregion
    }
}
