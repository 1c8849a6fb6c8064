/*
 * Confirms that the step's form file exists on each source device, logging each one found. It
 * returns false at the first missing file. A null device entry ends the check early with a warning
 * and true, so later devices are not examined.
 */
using Galdevia.ProVision.Common.CommonData;
using Second_Layer = Galdevia.ProVision.Common.CommonData.Second_Layer;
using System;

using IO = System.IO;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>   
	/// CheckKeyForms
	/// </summary>   
	[StepAction(BaseStep.Actions.CMSCheckKeyForms)]
	public class CMSCheckKeyFormsStep : CommonMergeStep
	{
		protected override bool OnProcess()
		{
			String formName = m_stepParam.FormName;
			MergeRule mergeRule = Second_Layer.AbstractDataset.Instance.GetMergeRule(formName);
			foreach (BaseDevice sw in m_sourceSwitches)
			{
				if (sw == null)
				{
					LogEvent(Severity.Warning, true, "Form '{0}' has been skipped as {1} information not found.", formName, "device");
					return true;
				}

				string path;
				// Forms whose name contains "shadow" are resolved with GetFilePath instead of
				// GetPath.
				if (formName.ToLower().Contains("shadow"))
				{
					path = sw.GetFilePath(formName);
				}
				else
				{
					path = sw.GetPath(formName);
				}
				
				if (!IO.File.Exists(path))
				{
					LogEvent(Severity.Error, true, "'{0}' form not found in {1}!", path, sw.DeviceName);
					return false;
				}

			

				LogEvent("Form '{0}' exists in {1}", formName, sw.DeviceName);

			}
			return true;
		}
	}
}
