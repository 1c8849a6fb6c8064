using System;
using System.IO;
using System.Collections;

using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{

	/// <summary>
	/// This class copies the source field data to the target form
	/// </summary>
	[StepAction(BaseStep.Actions.CopyRecords)]
	public class CopyRecordsStep : SelectRecordsStep
	{
		
		/// <summary>
		/// Indicates whether to save the source form.
		/// </summary>
		public virtual bool SaveSourceForm
		{
			// The copy leaves the source untouched, so there is no reason to save it.
			// CutPasteFieldsStep overrides this because it removes fields.
			get { return false; }
		}


		#region abstract BaseStep method

		/// <summary>
		/// Executes copy fields action step.
		/// </summary>
		/// <returns>True if the step is executed successfully.</returns>
		protected override bool OnRun()
		{
			ArrayList parameters = m_stepRow.StepParameters;
			if (parameters == null || parameters.Count != 2)
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "This step requires 2 form parameters!");
				return false;
			}
			StepParameter srcParam = (StepParameter)parameters[0];
			StepParameter targetParam = (StepParameter)parameters[1];
			ArrayList srcFields = srcParam.StepFields;
			ArrayList targetFields = targetParam.StepFields;

			bool valid = false;
			if (srcFields != null && targetFields != null)
			{
				if (srcFields.Count == targetFields.Count)
				{
					valid = true;	 
				}
			}
			else if (srcFields == null && targetFields == null)
			{
				valid = true;
			}

			if (!valid)
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Mismatching field parameter numbers!");
				return false;
			}

			// An unset array size counts as 1, so a sized parameter paired with an unsized one
			// fails unless the size is 1.
			int srcSize = !srcParam.IsFieldArraySizeNull() ? srcParam.FieldArraySize : 1;
			int targetSize = !targetParam.IsFieldArraySizeNull() ? targetParam.FieldArraySize : 1; 
			if (srcSize != targetSize)
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Mismatching array size in two parameters!");
				return false;
			}

			string srcFormName = srcParam.FormName;
			string srcFormPath = GetFormPath(srcFormName);
			if (!File.Exists(srcFormPath))
			{
				Log.Instance().LogEvent(Severity.Warning, true, "{0} form not found!", srcFormName);
				return true;
			}
			string targetFormName = targetParam.FormName;
			string targetFormPath = GetFormPath(targetFormName);
			if (!File.Exists(targetFormPath))
			{
				Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "{0} form not found!", targetFormName);
				return true;
			}

			TableRecords srcRecords = BaseDevice.OpenForm(srcFormPath);
			if (srcRecords == null)
			{
				return false;
			}
			TableRecords targetRecords = BaseDevice.OpenForm(targetFormPath);
			if (targetRecords == null)
			{
				return false;
			}

			try
			{
				CopyRecords(parameters, srcRecords, targetRecords);
			}
			catch (Exception ex)
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to copy fields from {0} to {1}! {2}", srcFormName, targetFormName, ex.Message);
				return false;
			}

			if (SaveSourceForm)
			{
				BaseDevice.SaveForm(srcRecords, srcFormPath);
			}
			return BaseDevice.SaveForm(targetRecords, targetFormPath);
		}

		#endregion


		#region method


		/// <summary>
		/// Copies the source records to the target records.
		/// </summary>
		/// <param name="parameters">copying field parameters</param>
		/// <param name="srcRecords">source records</param>
		/// <param name="targetRecords">target records</param>
		protected virtual void CopyRecords(ArrayList parameters, TableRecords srcRecords, TableRecords targetRecords)
		{
			StepParameter srcParam = (StepParameter)parameters[0];
			StepParameter targetParam = (StepParameter)parameters[1];
			ArrayList srcFields = srcParam.StepFields;
			ArrayList targetFields = targetParam.StepFields;
			int srcSize = !srcParam.IsFieldArraySizeNull() ? srcParam.FieldArraySize : 1;

			foreach (PVN.TableRecord srcRecord in srcRecords)
			{
				if (OnFilterRecord(parameters[0] as StepParameter, srcRecord))
				{
					continue;
				}

				PVN.TableRecord targetRecord = new PVN.TableRecord();
				bool copied = false;
				for (int i = 0; i < srcFields.Count; i ++)
				{
					// m_index is a member that GetFid reads for array fields. It is reset after
					// each record that adds something, though the loop itself also starts it at 0.
					for (m_index = 0; m_index < srcSize; m_index ++)
					{
						if (!((StepField)srcFields[i]).IsFilterNull())
						{
							break;
						}
						
						int srcFid = GetFid(((StepField)srcFields[i]).Fid);
						if (srcRecord.Has(srcFid))
						{
							string srcValue = srcRecord.Get(srcFid);

							int targetFid = GetFid(((StepField)targetFields[i]).Fid);
							targetRecord.SetAppend(targetFid, srcValue);
							Log.Instance().LogEvent(m_stepRow, false, "Copy field {0}", ((StepField)targetFields[i]).Name);
							copied = true;
						}
						else
						{
							Log.Instance().LogEvent(Severity.Warning, m_stepRow, false, "The field {0} does not exist!", ((StepField)srcFields[i]).Name);
						}	
					}
				}

				// A record where none of the source fields exist adds nothing to the target.
				if (copied)
				{
					targetRecords.Add(targetRecord);
					BaseDevice.SetGenerated(targetRecord, false);
					m_index = 0;
				}
			}
		}


		/// <summary>
		/// Processes a record to see if this record is copied to a new target record..
		/// </summary>
		/// <param name="param"> step parameter </param>
		/// <param name="record"> source record to check</param>
		/// <returns> true if this record is not copied. </returns>
		protected override bool OnFilterRecord(StepParameter param, PVN.TableRecord record)
		{
			ArrayList fieldParams = param.StepFields;
			if (fieldParams == null || fieldParams.Count < 1)
			{
				return true;
			}
			for (int i = 0; i < fieldParams.Count; i ++)
			{
				StepField fieldParam = (StepField)fieldParams[i];
				if (!IsMatching(record, fieldParam))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Determines if the field data exists in the specific record.
		/// </summary>
		/// <param name="record">Record to be checked</param>
		/// <param name="fieldParam">Record parameter</param>
		/// <returns>True if the data exists</returns>
		protected override bool IsMatching(PVN.TableRecord record, StepField fieldParam)
		{
			if (fieldParam.IsFilterNull())
			{
				return true;
			}

			return base.IsMatching (record, fieldParam);
		}

		#endregion

	} // CopyRecordsStep
}
