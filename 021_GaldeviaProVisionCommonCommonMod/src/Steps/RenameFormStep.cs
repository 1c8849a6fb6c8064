/*
 * Renames a form file by moving it to the path of the second parameter's form name. A missing
 * source file is logged and fails the step, and any exception from the move is logged and returns
 * false.
 */
using System;
using Galdevia.ProVision.Common.CommonData;
using System.Collections;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// Summary description for RenameFormStep.
	/// </summary>
	[StepAction(BaseStep.Actions.RenameForm)]
	public class RenameFormStep : FormsStep
	{
		public RenameFormStep()
		{
		}

		protected override bool OnRun()
		{
			ArrayList parameters = m_stepRow.StepParameters;
			// Parameter 0 names the existing form and parameter 1 names the new one.
			if ((parameters == null) || (parameters.Count != 2))
			{
				Log.Instance().LogEvent(
					Severity.Error,
					m_stepRow,
					true,
					"This step requires 2 form parameters!");

				return false;
			}

			string formName = ((BaseStepParam) parameters[0]).FormName;
			string newFormName = ((BaseStepParam) parameters[1]).FormName;
			string oldFormPath = GetFormPath(formName);
			string newFormPath = GetFormPath(newFormName);
			try
			{
				if (!System.IO.File.Exists(oldFormPath))
				{
					Log.Instance().LogEvent(
						Severity.Warning,
						m_stepRow,
						true,
						"{0} form not found!", 
						formName);

					return false;
				}

				// File.Move throws if the destination file already exists; the catch below turns
				// that into a logged failure.
				System.IO.File.Move(oldFormPath, newFormPath);
				Log.Instance().LogEvent(
					m_stepRow,
					true,
					"Renamed {0} form to {1}", 
					formName,
					newFormName);
			}
			catch(Exception e)
			{
				Log.Instance().LogEvent(
					Severity.Error,
					m_stepRow,
					true,
					"Failed to rename {0} to {1}! {2}", 
					formName,
					newFormName,
					e.Message);

				return false;
			}
			
			return true;
		}
	}
}
