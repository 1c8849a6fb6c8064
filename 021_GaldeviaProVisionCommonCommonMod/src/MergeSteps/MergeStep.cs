/*
 * Runs a merge step for one form. It looks up the form's merge rule, may start a merge report, and
 * finds the switch that holds the core form. For form names containing "cms", it also splits the
 * source and target ACD selections and stores the mapping spreadsheet in static fields. The rule
 * then picks one strategy: ignore rules succeed only when no switch holds the core form,
 * prevailing rules are left to derived steps, and any other rule copies the core switch's form
 * file over the target's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using System.IO;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using System.Web.UI;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	[StepAction(BaseStep.Actions.Merge)]
	public class MergeStep : CommonMergeStep
	{
        protected static Dictionary<string, Dictionary<string, string>> MappingExcelData = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Merged records are written with the generated flag cleared.
        /// </summary>
        protected const bool clearGenFlag = false;
        /// <summary>
        /// Set by OnProcess before any rule runs. Null means no switch holds the core form, which
        /// the ignore rule treats as success and the win rule as a warning.
        /// </summary>
        protected BaseDevice m_coreFormSwitch;
        protected ArrayList m_updateForms = new ArrayList();
        /// <summary>
        /// These ACD values are static, so every instance shares them and they keep the values from
        /// the last cms form processed.
        /// </summary>
        protected static String m_sourceACDToMerge;
        protected static String m_targetACDToMerge;
        protected static String m_targetACDNumber;
        protected static String m_targetACDName;
        protected static String m_sourceACDNumber;
        protected static String m_sourceACDName;
        protected static String m_CMSMappingExcelFile;
        protected static Dictionary<string, string> agentGrp = new Dictionary<string, string>(); 

        // return true to indicate that the step is executed successfully
        // Principle: the AP user should be allowed to run merge at any time after 
        // selecting files, entering ACDs and processing step does not need to 
        // perform any explicit action
        protected override bool OnProcess()
        {
            bool success = true;
			string formName = m_stepParam.FormName;
		    MergeRule rule = AbstractDataset.Instance.GetMergeRule(formName);
			if (rule == null)
			{
				LogEvent(Severity.Error, true, "Merge rule is not defined for form '{0}'", formName);
				return false;
			}
			// create merge report for scenarios other than pre-processing that are using this merge step (i.e. post-processing).
			if (!m_stepRow.Topic.Equals("Pre-Merge Processing - Data comparison"))
			{
                // Only the exact pre-merge data comparison topic skips this, so that scenario gets
                // no new report from here.
                AddMergeReport();
			}
            m_coreFormSwitch = FindSwitchWithCoreForm(rule);
            // The CMS Mapping Excel File and the distinctly corresponding ACDs to be merged are looked up from the CMS_Mapping_Step
            if (formName.Contains("cms"))
            {
                m_sourceACDToMerge = FindSourceACDToMerge();
                // Selections are read as "number - name"; e.g. "12 - Sales" gives number "12" and
                // name "Sales", which starts three characters after the separator.
                int index = m_sourceACDToMerge.IndexOf(" - ");
                m_sourceACDNumber = m_sourceACDToMerge.Substring(0, index);
                m_sourceACDName = m_sourceACDToMerge.Substring(index + 3);

                m_targetACDToMerge = FindTargetACDToMerge();
                int index1 = m_targetACDToMerge.IndexOf(" - ");
                m_targetACDNumber = m_targetACDToMerge.Substring(0, index1);
                m_targetACDName = m_targetACDToMerge.Substring(index1 + 3);

                m_CMSMappingExcelFile = FindMappingExcelFile();
                
            }

			// Rule names are compared exactly and case-sensitively; any other name, including an
			// unknown one, falls through to the win rule.
			if (rule.SelectedRule == "IgnoreAll" || rule.SelectedRule == "ReportConflictOnly")
			{
                success = ExecuteIgnoreRule(formName);
			}
            else if (rule.SelectedRule == "CorePrevailing" || rule.SelectedRule == "CandidatePrevailing")
            {
				success = ExecutePrevailingRule(formName);
            }
			else
				success = ExecuteWinRule(formName);
            
			return success;
        }

        /// <summary>
        /// A missing core switch or a missing file only logs a warning and still counts as success;
        /// only a failed copy returns false.
        /// </summary>
        protected virtual bool ExecuteWinRule(string formName)
		{
			bool success = true;
            if (m_coreFormSwitch == null)
            {
                LogEvent(Severity.Warning, true, "Form '{0}' does not exist", formName);
                return success;
            }
            string fromPath = m_coreFormSwitch.GetPath(formName);
			if (!File.Exists(fromPath))
			{
				LogEvent(Severity.Warning, true, "Form '{0}' does not exist", m_coreFormSwitch.GetRelativePath(formName));
			}
			else
			{
                string toPath = m_targetSwitch.GetPath(formName);
				try
				{
                    File.Copy(fromPath, toPath, true);
					LogEvent(Severity.Info, true, "{0} is copied to target switch.", formName);
				}
				catch(Exception ex)
				{
					success = false;
					LogEvent(Severity.Error, true, "Failed to copy form '{0}'! {1}", formName, ex.Message);
					return false;
				}
			}
			return success;
		}

		/// <summary>
		/// An ignore rule is accepted only when no switch holds the core form; then a report row
		/// notes the ignored form and the step succeeds, otherwise it fails.
		/// </summary>
		protected virtual bool ExecuteIgnoreRule(string formName)
		{
			if (m_coreFormSwitch == null)
			{
				LogEvent(Severity.Warning, true, "Form {0} is ignored", formName);
				m_report.AddMergeReportRow("", formName, "", "This form is ignored according to merge rule");
				return true;
			}
			LogEvent(Severity.Error, true, "Form {0} has incorrect merge rule.", formName);
			return false;
		}

		/// <summary>
		/// The base version always fails; steps that support the prevailing rules override it.
		/// </summary>
		protected virtual bool ExecutePrevailingRule(string formName)
		{
			Log.Instance().LogEvent(Severity.Error, true, "ProcessPrevailingRule for form {0} is not implemented", formName);
			return false;
		}

		/// <summary>
		/// Expects at least one parameter, and the first also becomes m_stepParam. Each parameter
		/// adds a (form name, copy of its step fields) pair, and m_updateForms grows across calls
		/// rather than being cleared.
		/// </summary>
		protected virtual void BuildUpdateForms(ArrayList parameters)
		{
			m_stepParam = (StepParameter)parameters[0];
			for(int i = 0; i < parameters.Count; i++)
			{
				StepParameter stepPara = (StepParameter)parameters[i];
				ArrayList fields = new ArrayList();
				for(int j = 0; j < stepPara.StepFields.Count; j++)
				{
					fields.Add(stepPara.StepFields[j]);
				}		
				m_updateForms.Add(new Pair(stepPara.FormName, fields));
			}
		}

		// The protected method is intended for derived class to call
		// to reduce the code duplication
		protected virtual bool MergeRecords(string formName)
		{
			// Records are concatenated in source-switch order with no duplicate check, each with
			// the generated flag cleared. Missing or empty forms add nothing, though the merge
			// message is still logged for them.
			TableRecords mergedRecords = new TableRecords();
			for(int i = 0; i < m_sourceSwitches.Count; i++)
			{
				BaseDevice switchObj = (BaseDevice)m_sourceSwitches[i];
				// issue no. 38454
				LogEvent("The form {0} in switch {1} is merged.", formName, switchObj.DeviceName);
				TableRecords formRecs = BaseDevice.OpenForm(switchObj.GetPath(formName));
				if (formRecs == null || formRecs.Count == 0)
					continue;
				foreach(TableRecord record in formRecs)
				{
					BaseDevice.SetGenerated(record, clearGenFlag);
					mergedRecords.Add(record);
				}
			}

			BaseDevice.SaveForm(mergedRecords, m_targetSwitch.GetPath(formName));
			return true;
		}
    }
}
