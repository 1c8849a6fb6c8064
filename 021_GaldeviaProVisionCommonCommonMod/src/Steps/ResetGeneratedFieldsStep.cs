using System;
using System.Collections;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	// ResetGeneratedFieldsStep step is required for translation pairs
	// that does not update all forms/records, as ordinary steps.
	// In addition the generated flag is not reset when loading customer data,
	// the generated flag must be reset to rebuild networked switches.
	// For a few forms this is a must at customer.
	[StepAction(BaseStep.Actions.ResetGeneratedFields)]
	public class ResetGeneratedFieldsStep : FormsStep
	{
		/// <summary>
		/// Clears the generated flag on every record of every .tbl form in the configuration
		/// folder, except forms named as step parameters. Errors on one form are recorded and the
		/// remaining forms are still processed.
		/// </summary>
		protected override bool OnRun()
		{
			bool success = true;
			int currentVisitedFiles = 0;

			string pathFilter = "*.tbl";
			string[] formFileNames = Directory.GetFiles(m_targetSwitch.ConfigPath, pathFilter);

			foreach(string formFileName in formFileNames)
			{
				string formName = Path.GetFileNameWithoutExtension(formFileName);
				// The counter is incremented after use, so progress runs from 0 up to below 100.
				int progress = (100 * (currentVisitedFiles++) / formFileNames.Length);
				OnProgressEvent(progress, "Processing form {0}...", formName);
				
				if (IsToIgnore(formName))
				{
					Log.Instance().LogEvent(m_stepRow, true, "{0} is ignored.", formName);
					continue;
				}
				
				TableRecords records = BaseDevice.OpenForm(formFileName);
				if(records == null)
				{
					success = false;
					continue;
				}

				if (records.Count < 1)
				{
					Log.Instance().LogEvent(m_stepRow, true, "{0} form is empty.", formName);
					continue;
				}

				try
				{
					foreach (TableRecord record in records)
					{
						BaseDevice.SetGenerated(record, false);
					}

					Log.Instance().LogEvent(
						m_stepRow,
						false,
						"{0} record(s) were updated in form {1}",
						records.Count, formName);
				}
				catch(Exception e)
				{
					success = false;
					Log.Instance().LogEvent(
						Severity.Error,
						m_stepRow,
						true,
						"Failed to update records in form {0}! {1}",
						formName,
						e.Message);
				}

				// The form is saved even if clearing the flags threw, so records updated before
				// the failure are kept.
				if(!BaseDevice.SaveForm(records, formFileName))
				{
					success = false;
					continue;
				}
			}

			return success;
		}

		private bool IsToIgnore(string form)
		{
			ArrayList parameters = m_stepRow.StepParameters;
			for (int i = 0; i < parameters.Count; i++)
			{
				if (((StepParameter) parameters[i]).FormName == form)
				{
					return true;
				}
			}

			return false;
		}
	}
}
