namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    using System;
    using System.Collections;
    using Galdevia.ProVision.Common.CommonData;
    using Galdevia.ProVision.Common.CommonData.Second_Layer;

    /// <summary>
    /// This step class dealing with forms whose qualificiation key field is integer.
    /// </summary>
    [StepAction(BaseStep.Actions.MergeIntKeyForm)]
    public class MergeIntKeyFormStep : ResolveKeyConflictStep
    {
        protected override bool OnRun()
        {
            ArrayList parameters = m_stepRow.StepParameters;
            // Each form parameter is handled with a fresh m_usedList. Conflicts are therefore
            // resolved per form, not across forms.
            if ( (parameters == null) || (parameters.Count < 1) )
            {
                LogEvent(Severity.Error, true, "This step requires at least 1 form parameter!");
                return false;
            }

            // check to make sure switch files permissions,
            // if not granted, ask user if needs to be auto granted.
            CheckFormsInUse(parameters);
            AddMergeReport();

            // Process Forms
            bool retVal = true;
            int count=0;
            for (int i = 0; i < parameters.Count; i++)
            {
                m_usedList.Clear();
                m_stepParam = (StepParameter)parameters[i];
                
                if( !Preprocess(parameters))
                    return false;
                
                // The percentage is computed before the form is processed, so it reports 0 for the
                // first form and never reaches 100.
                int percentage = 100 * (count++)/parameters.Count;
                OnProgressEvent(percentage, "Processing form {0}...", 
                    m_stepParam.FormName);
                
                if (!OnProcess())
                    retVal = false;

            }
            return retVal;
        }

        protected override bool OnProcess()
        { 
            // execute merge rules given by prevailing rules.
            bool retVal = true;

            string formName = m_stepParam.FormName;
            MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(formName);

            // through the research of above code, the core form is under
            // the user's control
            if (m_coreFormSwitch == null)
                    m_coreFormSwitch = FindSwitchWithCoreForm(mergeRule);
                    
            // Any rule name other than the four listed here falls through to ExecuteWinRule.
            if( mergeRule.SelectedRule == "IgnoreAll" || mergeRule.SelectedRule == "ReportConflictOnly")
            {
                retVal = ExecuteIgnoreRule(formName);
            }
            else if( mergeRule.SelectedRule == "CorePrevailing" 
                    || mergeRule.SelectedRule == "CandidatePrevailing")
            {
                retVal = ExecutePrevailingRule(formName);
            } 
            else
            {
                retVal = ExecuteWinRule(formName);
            }

            return retVal;
        }

        protected override bool ProcessMapping(string formName, 
                SortedList oldNewList, BaseDevice aSwitch)
        {
            return aSwitch.ReplaceOldValues(formName, m_stepParam.StepFields, 
                    null, oldNewList, false, m_report);
        }

        protected override bool Preprocess(ArrayList parameters)
        {
            string formName = m_stepParam.FormName;
            MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(formName);

            // through the research of above code, the core form is under
            // the user's control
            m_coreFormSwitch = FindSwitchWithCoreForm(mergeRule);
            // The result of BuildMergeRules is ignored. Preprocess continues even when the rules
            // could not be built.
            BuildMergeRules(this.m_stepParam);
 
            if ( !ProcessCoreForm(formName))
                return false;

            return true;
        }

        protected override bool MergeRecordsNow
        {
            get
            {
                return true;
            }
        }
    }
}
