using System;
using System.IO;
using System.Collections;

using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// This class create new form and copies in the data
	/// from another form to this form.
	/// </summary>
	[StepAction(BaseStep.Actions.CreateForm)]
	public class CreateFormStep : SelectRecordsStep
	{
		#region protected method


		/// <summary>
		/// Executes create form action step.
		/// </summary>
		/// <returns>True if the step is executed successfully.</returns>
		protected override bool OnRun()
		{
			ArrayList parameters = m_stepRow.StepParameters;
			if (parameters == null || parameters.Count < 1)
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "This step requires at least 1 form parameter!");
				return false;
			}
			string newFormName = ((StepParameter)parameters[0]).FormName;
			string newFormPath = GetFormPath(newFormName);
			if (File.Exists(newFormPath))
			{
				// This passes the full path, while CreateForm below and DeleteForm in
				// CopyFormsStep pass the form name.
				m_targetSwitch.DeleteForm(newFormPath);
				Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "TMT deletes the existing {0} form and creates a new one", newFormName);
			}

			try
			{
				m_targetSwitch.CreateForm(newFormName);
				Log.Instance().LogEvent(m_stepRow, true, "Created {0} form", newFormName);
				if (parameters != null && parameters.Count == 2)
				{
					return CopyData(parameters);
				}
				return true;
			}
			catch(Exception ex)
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to create {0}! {1}", newFormName, ex.Message);
			}
			return false;
		}


		/// <summary>
		/// Copies data from one form to another new form.
		/// </summary>
		/// <param name="parameters">form name to be created</param>
		/// <returns>true if the step is executed successfully.</returns>
		protected virtual bool CopyData(ArrayList parameters)
		{
			StepParameter srcParam = (StepParameter)parameters[1];
			string srcFormName = srcParam.FormName;
			string srcFormPath = GetFormPath(srcFormName);
			if (!File.Exists(srcFormPath))
			{
				Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "{0} form not found!", srcFormPath);
				return false;
			}

			StepParameter targetParam = (StepParameter)parameters[0];
			string targetFormName = targetParam.FormName;
			string targetFormPath = GetFormPath(targetFormName);

			try
			{
				// Overwrites the freshly created form with a full copy of the source. The filter
				// pass below then clears the records it selects.
				File.Copy(srcFormPath, targetFormPath, true);
			}
			catch (Exception ex)
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to copy form '{0}'! {1}", ((StepParameter)parameters[1]).FormName, ex.Message);
				return false;
			}

			TableRecords records = BaseDevice.OpenForm(targetFormPath);
			if (records == null)
			{
				return false;
			}
			foreach(PVN.TableRecord record in records)
			{
				OnFilterRecord(parameters[0] as StepParameter, record);
			}

			BaseDevice.SaveForm(records, targetFormPath);
			return true;
		}

		#endregion

		#region SelectRecordStep abstract methods

		/// <summary>
		/// Processes the record.
		/// </summary>
		/// <param name="param">step parameter</param>
		/// <param name="record">a record</param>
		/// <returns>true to continue for next record.</returns>
		protected override bool OnProcessRecord(StepParameter param, PVN.TableRecord record)
		{
			// Empties the selected record completely. The base class decides which records are
			// selected.
			record.Clear();
			return true;
		}

		#endregion

	} // CreateFormStep
}
