using System;
using System.Collections;
using System.IO;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	using Galdevia.ProVision.Common.CommonData;
	using Galdevia.ProVision.Common.CommonData.Second_Layer;

	/// <summary>
	/// Adds the configured fields to every record of the given forms.
	/// </summary>
	[StepAction(BaseStep.Actions.AddFields)]
	public class AddFieldsStep : FormsStep
	{
		protected override bool OnRun()
		{
			ArrayList parameters = m_stepRow.StepParameters;
			// An empty parameter list counts as a step configuration error.
			if (parameters == null || parameters.Count == 0)
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "This step requires form parameters!");
				return false;	
			}

			foreach(StepParameter param in parameters)
			{
				string formName = param.FormName;
				string formPath = GetFormPath(formName);
				
				if (!File.Exists(formPath))
				{
					Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "{0} form not found!", formName);
					// A missing form stops the whole step, and forms saved earlier in the loop
					// stay changed.
					return false;
				}
				
				TableRecords records = BaseDevice.OpenForm(formPath);
				if (records == null)
					return false;
				
				try
				{
					ProcessForm(param.StepFields, records);
				}
				catch(Exception exc)
				{
					Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to process form {0}! {1}", formName, exc.Message);
					return false;
				}
				
				if (!BaseDevice.SaveForm(records, formPath))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Process the form record fid by adding the field that's specified in step config.
		/// </summary>
		/// <param name="fid">Record's fid to add the field value to.</param>
		/// <param name="field">The field that's got the replacement value.</param>
		/// <param name="record">The form's record.</param>
		protected virtual void ProcessRecordField(int fid, StepField field, PVN.TableRecord record)
		{
			// Existing fields are never overwritten; one clash aborts the form before it is saved.
			if (record.Has(fid))
				throw new ArgumentException(string.Format("Field '{0}' set to '{1}' already exists in the table!", field.Name, record.Get(fid)));				
			
			record.SetAppend(fid, field.Value);
			// Records that get a field are marked through SetGenerated with false.
			BaseDevice.SetGenerated(record, false);
	
			Log.Instance().LogEvent(m_stepRow, false, "Added field '{0}' with value '{1}'", field.Name, field.Value);
		}

		private void ProcessForm(ArrayList fieldParams, TableRecords records)
		{
			if (fieldParams == null || fieldParams.Count == 0)
				return;

			foreach(PVN.TableRecord record in records)
			{
				for(int i=0; i < fieldParams.Count; i++)
				{
					StepField field = (StepField) fieldParams[i];

					int fid = CommonData.Field.GetFid(field.Fid);
					ProcessRecordField(fid, field, record);
				}
			}
		}
	}
}
