using PVN;
using Galdevia.ProVision.Common.CommonData;
using System.Collections;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// Summary description for RenumberFieldsStep.
	/// </summary>
	[StepAction(BaseStep.Actions.RenumberFields)]
	public class RenumberFieldsStep : UpdateRecordsStep
	{
		/// <summary>
		/// Expects exactly the sort field and the field to renumber; an empty field list throws
		/// before the null check.
		/// </summary>
		protected override bool OnProcessForm()
		{
			StepField sortField = (StepField) m_stepParam.StepFields[0];
			StepField renumberField = (StepField)m_stepParam.StepFields[1];
			if (sortField == null || renumberField == null)
			{
				Log.Instance().LogEvent(
					Severity.Error,
					m_stepRow,
					true,
					"The step parameter must have two fields");

				return false;
			}

			string formPath = GetFormPath(m_stepParam.FormName);
            TableRecords records = BaseDevice.OpenForm(formPath);
			if(records == null)
			{
				// This may happen as some pbx devices does not support some features/forms
				Log.Instance().LogEvent(
					Severity.Warning,
					m_stepRow,
					true,
					"The form {0} does not exist!", 
					formPath);

				// Return true as a false will stop the step
				return true;
			}

			AddMergeReport();

			RenumberFields(records, sortField, renumberField);
			if (!BaseDevice.SaveForm(records, formPath)) 
            {
                return false;
            }
            return true;
		}

		/// <summary>
		/// Assigns 1, 2, 3... to the renumber field in the order of the sort field's values,
		/// compared as strings, so "10" sorts before "9". Records with equal sort values keep
		/// their form order.
		/// </summary>
		private void RenumberFields(TableRecords records, StepField sortField, StepField renumberField)
		{
			// Create a sorted recordlist
			SortedList keyValues = new SortedList();
			int sortFid = GetFid(sortField.Fid);
			
			foreach(TableRecord record in records)
			{		
				string value = record.Get(sortFid);
				ArrayList group = (ArrayList) keyValues[value];
				if (group == null)
				{
					group = new ArrayList();
					keyValues.Add(value, group);
				}
				group.Add(record);
			}

			// Renumber
			int number = 1;
			int renumberFid = GetFid(renumberField.Fid);
			foreach (ArrayList group in keyValues.Values)
			foreach (TableRecord record in group)
			{
				string oldValue = record.Get(renumberFid);
				record.Set(renumberFid, number.ToString());
				BaseDevice.SetGenerated(record, false);

				string report = string.Format("Replace value {0} with {1} in field '{2}'", oldValue, number, renumberField.Name);
				Log.Instance().LogEvent(
					m_stepRow,
					false,
					report);

				if (m_report != null)
				{
					m_report.AddMergeReportRow(m_targetSwitch.DeviceName, m_stepParam.FormName, renumberField.Name, report);
				}
				
				number++;
			}
		}
	}
}
