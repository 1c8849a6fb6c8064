using System;
using System.Collections;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Summary description for UpdateSourceFieldsStep.
	/// </summary>
	public class UpdateSourceFieldsStep : CommonMergeStep
	{
		protected override bool OnProcess()
		{
			ArrayList srcSwitches = ((Project)m_project).SourceDevices;

			// while there are more forms, go and process them
			foreach (BaseDevice aSwitch in srcSwitches)
			{
				// Every source device of the project is processed here, not the step's
				// m_sourceSwitches.
				string formFileName = aSwitch.GetPath(m_stepParam.FormName);
				TableRecords records = BaseDevice.OpenForm(formFileName);
				// A form that cannot be opened is skipped silently. An empty form is logged and
				// skipped.
				if (records == null)
				{
					continue;
				}
				if (records.Count < 1)
				{
					Log.Instance().LogEvent(Severity.Info, this.m_stepRow, true, "{0} form is empty!", m_stepParam.FormName);
					continue;
				}

				// process one record or multiple records based on the number of parameters
				// specifed in the step
				try
				{
					Log.Instance().LogEvent(this.m_stepRow, true, "Processing {0} form...", this.m_stepParam.FormName);
					ProcessRecords(records);
				}
				catch (Exception e)
				{
					Log.Instance().LogEvent(Severity.Error, this.m_stepRow, true, 
						"Failed while processing records in form '{0}'! {1}", 
						this.m_stepParam.FormName, e.Message);
					return false;
				}
				// save changes to the file
				if (!BaseDevice.SaveForm(records, formFileName))
				{
					return false;
				}
			} // foreach

			return true;
		}

		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="records"></param>
		protected virtual void ProcessRecords(TableRecords records)
		{
			int numStepFields = this.m_stepParam.StepFields.Count;
			
			StepField targetStepField = null;
			
			// Iterates all fields
			// NOTE: the returned may not be all the fields you are looking for
			// Some fields may not be there, but the array size is at least 1
			ArrayList fields = new ArrayList();
			// With one step field, every value of it is processed. With two, the second field is
			// the target.
			switch (numStepFields)
			{
				case 0:
					return;
				case 1:
					targetStepField = (StepField)m_stepParam.StepFields[0];
					break;
				case 2:
					targetStepField = (StepField)m_stepParam.StepFields[1];
					break;
			} // switch

			// For a count above 2, targetStepField stays null and this line throws.
			fields.Add(targetStepField.Name);
			fields = BaseDevice.GetFormFields(m_stepParam.FormName, fields);
			ProcessRecords(records, targetStepField, fields, numStepFields);
		}
		
		/// <summary>
		/// Processes a field value and changes it for tartet use
		/// </summary>
		/// <param name="val">The field value</param>
		/// <returns>False if failed</returns>
		protected virtual bool OnProcessField(ref string val, StepField stepField)
		{
			throw new NotImplementedException("Function OnProcessField in class UpdateSourceFieldsStep not implemented.");			
		}

    /// <summary>
    /// Returns if the given record matches the filters.
    /// It can be overridden to do some customization
    /// </summary>
    /// <param name="record"></param>
    /// <param name="fid"></param>
    /// <param name="targetStepField"></param>
    /// <returns></returns>
    protected virtual bool IsFiltered(PVN.TableRecord record, int fid, StepField field)
    {        
      // A missing field counts as filtered.
      return !record.Has(fid) || BaseDevice.FilterValue(record.Get(fid), field);
    }

		/// <summary>
		/// Iterate records and filter the ones that match the given field values
		/// </summary> 
		/// <param name="records">The form records</param>
		/// <param name="targetField">The field to change</param>
		/// <param name="targetFormFields">The form field names to match</param>
		/// <param name="numStepFields">Number of Step Fields</param>
		private void ProcessRecords(TableRecords records,
				StepField targetStepField, ArrayList targetFormFields, int numStepFields)
		{
			StepField filterAgainstStepField = null;
			ArrayList filterAgainstFormFields = new ArrayList();

			if (numStepFields == 2)
			{
				// The first step field is the filter; the second is the target that gets
				// updated.
				filterAgainstStepField = (StepField)m_stepParam.StepFields[0];
				filterAgainstFormFields.Add(filterAgainstStepField.Name);
				filterAgainstFormFields = BaseDevice.GetFormFields(m_stepParam.FormName, filterAgainstFormFields);
			}
      
			// open form definition
			AbstractDataset.Instance.GetForm(m_stepParam.FormName); 

			// Iterate all the records provided
			foreach (PVN.TableRecord record in records)
			{				
        bool bRecordProcessed = false;

				int fieldIndex = 0;
				// Iterate all form fields that match the current step field
				foreach (Field targetFormField in targetFormFields)
				{
					int targetFid;
					int targetFidUp;
					// A field with a null array size is treated as a single value at offset 0.
					if (targetFormField.IsFieldArraySizeNull())
					{
						targetFid = 0;
						targetFidUp = 1; // single valued
					}
					else
					{
						targetFid = targetFormField.FieldArrayIndexBase;
						targetFidUp = targetFormField.FieldArraySize;
					}
					int recFid = Field.GetFid(targetFormField.Fid) + targetFid;
					// recFidUp is an exclusive end. Example: fid 100, base 1, size 4 gives the
					// range 101 to 104.
					int recFidUp = targetFidUp + recFid;
          if (numStepFields == 1)
					{
							// iterate all the possible values in the form field and change them
						for (;recFid < recFidUp;recFid++)
						{								
							if (record.Has(recFid))
							{
								string val = record.Get(recFid);
								// Process the value
								if (OnProcessField(ref val, targetStepField))
								{
									record.Set(recFid, val);
                  if (!bRecordProcessed)
                  {
                    bRecordProcessed = true;
                    BaseDevice.SetGenerated(record, false);
                  }
									Log.Instance().LogEvent(this.m_stepRow, false, "Updated field {0}", 
										targetStepField.Name);
								}
							}
							
						} // for recFid
					}
					else
					{
						// fieldIndex pairs the n-th target form field with the n-th filter form
						// field, so both lists must be the same length.
						Field filterAgainstFormField = (Field)filterAgainstFormFields[fieldIndex++];
						int filterFid = Field.GetFid(filterAgainstFormField.Fid)
							+ filterAgainstFormField.FieldArrayIndexBase;

						for (;recFid < recFidUp;recFid++)
						{
							// A slot is updated only when its paired filter slot exists and passes
							// the filter, and only when the target slot exists.
							if (record.Has(filterFid) && record.Has(recFid) && !IsFiltered(record, filterFid, filterAgainstStepField))
							{
								string val = record.Get(recFid);
								if (OnProcessField(ref val, targetStepField))
								{
									record.Set(recFid, val);
                  if (!bRecordProcessed)
                  {
                    bRecordProcessed = true;
                    BaseDevice.SetGenerated(record, false);
                  }
									Log.Instance().LogEvent(this.m_stepRow, false, "Updated field {0}", 
										targetStepField.Name);
								}																
							}
							// The filter fid moves forward in step with recFid so that array
							// elements stay aligned.
							filterFid++;
						}

					}					
				}
			} // foreach record
		}
	}
}
