using System.Collections;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using System.Web.UI;

//Previously MergeStringKeyFormStep copied all records into switch instance, and then replaced the duplicated record.
//This caused a bug, causing loss of signalling board in ceq form, because the first IPT circuit pack was replaced
//by the second IPT circuit pack.
namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// MergeStringKeyFormStep defines PreProc step. 
	/// Its functionality is as follows:
	/// if StepFields of the step are defined, MergeStringKeyFormStep processes the prevailing form, collecting values 
	///  of the StepFields and then using these values to merge records in other forms. 
	/// </summary>
	[StepAction(BaseStep.Actions.MergeStringKeyForm)]
    public class MergeStringKeyFormStep : MergeIntKeyFormStep
    {
		/// <summary>
		/// Target form capacity; CanAdd stops accepting once m_usedList reaches it.
		/// </summary>
		private int m_maxRecords;
		private int m_keyFid;
		private TableRecords m_mergeRecords;
        protected override bool ExecutePrevailingRule(string formName)
		{
			StepField stepField = (StepField)m_stepParam.StepFields[0];
			for (int i = 0; i < m_sourceSwitches.Count; i++)
			{
				BaseDevice switchObj = (BaseDevice)m_sourceSwitches[i];
				if (switchObj.DeviceName == m_coreFormSwitch.DeviceName)
					continue;
				TableRecords formRecs = BaseDevice.OpenForm(switchObj.GetPath(formName));
				if (formRecs == null || formRecs.Count == 0)
				{
					LogEvent("No records are present in form {0} in switch {1}.", formName, switchObj.DeviceName);
					continue;
				}
				else
				{
					LogEvent("Processing form {0} of switch {1}.", formName, switchObj.DeviceName);
				}
				for (int j = 0; j < formRecs.Count; j++)
				{
					TableRecord record = formRecs[j];
					// Records with empty or duplicate keys, or beyond capacity, are skipped
					// silently here; CanAdd does the logging.
					if (CanAdd(record.Get(m_keyFid), formName, switchObj.DeviceName))
					{
						BaseDevice.SetGenerated(record, clearGenFlag);
						m_mergeRecords.Add(record);
					}
				}
			}

			BaseDevice.SaveForm(m_mergeRecords, m_targetSwitch.GetPath(formName));
			return true;
		}

		protected override bool Preprocess(ArrayList parameters)
		{
			string formName = m_stepParam.FormName;
			MergeRule rule = AbstractDataset.Instance.GetMergeRule(formName);

			m_maxRecords = m_targetSwitch.GetFormCapacity(formName);

			// Only the first step field is used as the unique key.
			m_keyFid = Field.GetFid((((StepField)m_stepParam.StepFields[0]).Fid));

			m_coreFormSwitch = FindSwitchWithCoreForm(rule);
			if (!ProcessCoreForm(formName))
			{
				return false;
			}

			return true;
		}

		protected override bool ProcessCoreForm(string formName)
		{
			if (m_coreFormSwitch != null)
			{
				// Core records are kept as-is and their keys registered, so candidates can never
				// replace them.
				m_mergeRecords = BaseDevice.OpenForm(m_coreFormSwitch.GetPath(formName));
				if (m_mergeRecords == null)
				{
					m_mergeRecords = new TableRecords();
					return true;
				}
				for (int i = 0; i < m_mergeRecords.Count; i++)
				{
					TableRecord record = m_mergeRecords[i];
					// Add throws if the core form itself already holds a duplicate key.
					m_usedList.Add(record.Get(m_keyFid), null);
				}
			}
			else
			{
				m_mergeRecords = new TableRecords();
			}
			return true;
		}

		//returns false in case records cannot be added in the list due to max capacity reached
        protected virtual bool CanAdd(string key, string formName, string switchName)
		{
			// Equality test, so capacity must not already be exceeded by the core form or the
			// check never fires.
			if (m_usedList.Count == m_maxRecords)
			{
				LogEvent(Severity.Warning, false, "Capacity exceeded in form {0}", formName);
				return false;
			}
			if (key == null || key == string.Empty)
				return false;

			// Linear scan over the keys rather than a direct lookup; behaviour is an exact string
			// match.
			foreach (string usedKey in m_usedList.Keys)
			{
				if (usedKey == key)
				{
					//Report these events in form summary only (not to form-specific merge report).
					LogEvent(Severity.Info, false, "Record not added due to a duplicate key \"{0}\" in form {1} of switch {2} being detected", key, formName, switchName);
					string strDesc = string.Format("Record not added due to a duplicate key \"{0}\" being encountered", key);
					m_report.AddMergeReportRow(switchName, formName, ((StepField)m_stepParam.StepFields[0]).Name, strDesc);
					return false;
				}
			}

			return true;
		}
	}
}
