/*
 * Base class for steps that work form by form on device form files. SetProject picks the source
 * and target devices before a run. OnRun first checks that each existing parameter form can be
 * opened, then visits the parameters in order. For each one it sets m_stepParam and calls
 * OnFormNotFound or OnProcessForm. The result is true only if every form succeeds.
 */
using Galdevia.ProVision.Common.CommonData;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows;


namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    public abstract class FormsStep : Step
    {
        /// <summary>
        /// The parameter currently being handled; OnRun reassigns it before each OnProcessForm or
        /// OnFormNotFound call, so overrides read it instead of receiving an argument.
        /// </summary>
        protected StepParameter m_stepParam;
        /// <summary>
        /// SetProject leaves this unassigned for FidConversion and InnovationUpgrade projects, and
        /// the default GetFormPath and GetFilePath both read it.
        /// </summary>
        protected BaseDevice m_targetSwitch;
        /// <summary>
        /// Null for UdsCreateDelta and DbVersionUpgrade projects; otherwise the first source device
        /// of the project.
        /// </summary>
        protected BaseDevice m_sourceSwitch;

        public override System.Data.DataRelation ParameterType
        {
            get { return m_project.ParameterType; }
        }

        protected override void SetProject(BaseProject project)
        {
            m_project = project;
            if (m_project.CurrentProjectType == ProjectType.UdsCreateDelta || m_project.CurrentProjectType == ProjectType.DbVersionUpgrade)
            {
                // In this case, m_sourceSwitch is not used
                m_sourceSwitch = null;
            }
            else
            {
                // Every other project type requires a first source device and stops here without
                // one.
                if (((Project)m_project).SourceDevices[0] == null)
                    throw new Exception("Source switch is not defined!");
                m_sourceSwitch = (BaseDevice)(((Project)m_project).SourceDevices[0]); // source switch must be MAPD
            }
            if (m_project.CurrentProjectType != ProjectType.FidConversion && m_project.CurrentProjectType != ProjectType.InnovationUpgrade) //Ft 273495 Applicable only for Legacy Flex Conersion
                m_targetSwitch = (BaseDevice)(((Project)m_project).TargetDevices[0]); // target switch can be MAPD, MAP110 or ACT6
        }

        protected override bool OnRun()
        {
            bool bRes = true;

            int nBase = 0;
            ArrayList parameters = m_stepRow.StepParameters;
            // No parameters is treated as success with a warning.
            if (parameters == null || parameters.Count == 0)
            {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "No step parameter defined ");
                return true;
            }

            // Determine the form the target switch.
            for (int i = 0; i < parameters.Count; i++)
            {
                StepParameter param = (StepParameter)parameters[i];
                String strFilePath = GetFormPath(param.FormName);
                // Opening and closing each existing form up front makes a form that cannot be
                // opened abort the step with TableInUseException before any form is processed.
                // This pre-check always uses GetFormPath, even for shadow names.
                if (File.Exists(strFilePath))
                {
                    PVN.TableClass table = new PVN.TableClass();
                    if (!table.Open(param.FormName, strFilePath))
                    {
                        throw new TableInUseException(param.FormName);
                    }
                    table.Close();
                }
            }

            for (int iParam = 0; iParam < parameters.Count; iParam++)
            {
                m_stepParam = (StepParameter)parameters[iParam];
                // Determine the form the target switch.
                int nPercentDone = 100 * (nBase++) / parameters.Count;
                // Percent is taken before the form is processed: with four parameters it reports
                // 0, 25, 50 and 75.
                OnProgressEvent(nPercentDone, "Processing form {0}...", m_stepParam.FormName);
                String strFilePath ;
                // A form name containing "shadow" in any letter case is located through
                // GetFilePath instead of GetFormPath.
                if (m_stepParam.FormName.ToLower().Contains("shadow"))
                {
                    strFilePath = GetFilePath(m_stepParam.FormName);
                }
                else
                {
                    strFilePath = GetFormPath(m_stepParam.FormName);
                }
            if (!File.Exists(strFilePath))
                {
                    bool bIgnore = OnFormNotFound();
                    // With the default OnFormNotFound a missing form is only a warning; an
                    // override returning false logs an error and fails the step, while later forms
                    // are still processed.
                    bRes &= bIgnore;
                    Log.Instance().LogEvent(bIgnore ? Severity.Warning : Severity.Error, m_stepRow, true,
                        "{0} form not found!", m_stepParam.FormName);
                }                
                else if (!OnProcessForm())
                    bRes = false;
            }
            return bRes;
        }

        // Derived step classes can override this virtual fucntion for special processing
        // if no form is found.  Return value indicates if errors is true.
        // Default behavior is to report a warming event and continue.
        protected virtual bool OnFormNotFound()
        {
            return true;
        }

        // Derived class must override this function to do actual processing.
        protected virtual bool OnProcessForm()
        {
            // A derived step that does not override this throws as soon as it meets an existing
            // form.
            throw new NotImplementedException("Step is not fully implemented!");
        }

        protected virtual String GetFormPath(string form)
        {
            return  m_targetSwitch.GetPath(form);
        }
        protected virtual String GetFilePath(string form)
        {
            return m_targetSwitch.GetFilePath(form);
        }

        // Returns true if the form has no records
        protected bool IsFormEmpty(string fileName)
        {
            // The table is opened under the file name without directory or extension.
            string formName = Path.GetFileNameWithoutExtension(fileName);
            PVN.TableClass table = new PVN.TableClass();
            if (!table.Open(formName, fileName))
            {
                throw new TableInUseException(formName);
            }
            // Eof read straight after Open is taken to mean the table has no records.
            bool bEmpty = table.Eof;
            table.Close();
            return bEmpty;
        }
       
    }
}
