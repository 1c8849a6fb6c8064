/*
 * Fills in a default for empty fields in the target switch. The step's first field is read from
 * every record of the target form, any empty value is set to "n", and the form is saved back. An
 * exception is logged as a warning, and OnProcess still reports success.
 */
using System;
using System.Collections;
using System.Web.UI;

using PVN;

using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    ///                     + StepParameters
    ///                       + StepParameter (FormName)
    ///                       NOT USED       + mappingName
    ///                         +StepField1ParamName
    ///                         +StepField2ParamName
    /// </summary>
    [StepAction(BaseStep.Actions.CMSSetDefaultForNewFields)]
    public class CMSSetDefaultForNewFields : MergeStep
    {
   
        /// <summary>
        /// The result of ProcessForm is not checked, so the step returns true even when the form
        /// could not be opened or saved.
        /// </summary>
        protected override bool OnProcess()
        {
            string formName = m_stepParam.FormName;

            ArrayList listStepFields = m_stepParam.StepFields;

            BuildStepFieldNames(listStepFields);

            StepField stepField = (StepField)listStepFields[0];

            ProcessForm(formName, stepField);
            return true;
        }

        /// <summary>
        /// Builds a SortedList keyed by each Pair's First; a duplicate or null First makes
        /// SortedList.Add throw.
        /// </summary>
        protected virtual SortedList RearrangeList(ArrayList list)
        {
            SortedList sortedList = new SortedList();

            for (int i = 0; i < list.Count; i++)
            {
                Pair p = (Pair)list[i];
                sortedList.Add(p.First, p.Second);
            }

            return sortedList;
        }

        /// <summary>
        /// Returns 1 when the form was processed or could not be found, and -1 after logging any
        /// exception as a warning.
        /// </summary>
        protected virtual int ProcessForm(string formName,  StepField field)
        {
            try
            {
                TableRecords tableRecords = BaseDevice.OpenForm(m_targetSwitch.GetPath(formName));

                if (tableRecords == null)
                {
                    Log.Instance().LogEvent(Severity.Warning, true, "No table/record found. Table '{0}' in {1}", formName, m_targetSwitch.DeviceName);
                }
                else
                {
                    foreach (TableRecord record in tableRecords)
                    {
                        int fid = Field.GetFid(field.Fid);
                        // Only an exactly empty string is replaced; a value of spaces or any other
                        // text is kept as it is.
                        if (record.Get(fid) == "")
                        {
                            record.Set(fid, "n");
                        }
                    }
                  
                    LogEvent(Severity.Info, true, "Password is set to default value 'n' in form '{0}' (if value is empty).",
                                formName);
                    // Saving happens once after all records are changed, so a failure before this
                    // line leaves the stored form untouched.
                    BaseDevice.SaveForm(tableRecords, m_targetSwitch.GetPath(formName));
                }
                
               return 1;
            }
            catch (Exception e)
            {
                LogEvent(Severity.Warning, true, e.ToString());
                return -1;
            }
        }

    }
}
