/*
 * Deletes form files named by the step parameters. When check fields are given, a form is deleted
 * only if those fields are blank in every record. Parameters are processed in order: a missing
 * file is logged and skipped, while an open failure or a check exception returns false at once.
 * Forms deleted earlier in the loop stay deleted.
 */
using System;
using System.Collections;
using System.IO;

using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// Summary description for RemoveFormStep.
	/// Remove a form file.
	/// If Check Fields are specified, only remove if these fields are empty in all record
	/// </summary>
	[StepAction(BaseStep.Actions.RemoveForm)]
	public class RemoveFormStep : SelectRecordsStep
	{
				
		protected override bool OnRun()
		{
			ArrayList parameters = m_stepRow.StepParameters;
			// Having no parameters is only a warning, and the step succeeds.
			if ((parameters == null) || (parameters.Count == 0))
			{
				Log.Instance().LogEvent(
					Severity.Warning,
					m_stepRow,
					true,
					"No step parameters specified!");
				return true;
			}

			for (int i = 0; i < parameters.Count; i++)
			{
				StepParameter param = (StepParameter) parameters[i];
				ArrayList checkFields = param.StepFields;
				string formName = param.FormName;
				string formPath = GetFormPath(formName);
				if (System.IO.File.Exists(formPath))
				{
					TableRecords records = BaseDevice.OpenForm(formPath);
					if(records == null)
					{
						// Stops the loop with failure; later parameters are not processed.
						return false;
					}

					bool okToDelete;
					try
					{
						if ((checkFields == null) || (checkFields.Count == 0))
						{
							okToDelete = true;
						}
						else
						{
							okToDelete = CheckFields(checkFields, records);
						}
					}
					catch (Exception e)
					{
						Log.Instance().LogEvent(
						Severity.Error,
						m_stepRow,
						true,
						"Failed to check values in {0}. {1}",
						formName,
						e.Message);

						return false;
					}

					if (okToDelete)
					{
						System.IO.File.Delete(formPath);
						Log.Instance().LogEvent(
							Severity.Info,
							m_stepRow,
							true,
							"Form {0} removed.", 
							formName);
					}
					else
					{
						Log.Instance().LogEvent(
							Severity.Info,
							m_stepRow,
							false,
							"Form {0} is not empty.", 
							formName);
					}
				}
				else
				{
					Log.Instance().LogEvent(
						Severity.Info,
						m_stepRow,
						true,
						"Form {0} does not exist.", 
						formName);
				}
			}

			return true;
		}


		/// <summary>
		/// Returns false at the first record where any check field is present and not
		/// whitespace-only. Absent or whitespace-only fields count as empty, so an empty form
		/// passes.
		/// </summary>
		private bool CheckFields(ArrayList fieldParams, TableRecords records)
		{
			foreach (TableRecord record in records)
			{
				for (int i = 0; i < fieldParams.Count; i++)
				{
					m_index = 0;
					StepField fieldParam = (StepField) fieldParams[i];
					int fid = GetFid(fieldParam.Fid);
					if (record.Has(fid) && record.Get(fid).Trim() != string.Empty)
					{
						return false;
					}
				}
			}

			return true;
		}		
	}
}
