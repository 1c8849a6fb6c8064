/*
 * Confirms that the step's form exists on the source device, resolving paths through the source
 * device. OnProcessForm only logs that the form exists, and OnFormNotFound returns false.
 */
using Galdevia.ProVision.Common.CommonData;

using IO = System.IO;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>   
	/// VerifySourceForms
	/// </summary>   
	[StepAction(BaseStep.Actions.VerifySourceForms)]
	public class VerifySourceFormsStep : FormsStep
	{
		protected override bool OnProcessForm()
		{
			Log.Instance().LogEvent(m_stepRow, true, "{0} form exists.", m_stepParam.FormName);
			return true;
		}

		protected override string GetFormPath(string form)
		{
			return m_sourceSwitch.GetPath(form);
		}

		protected override string GetFilePath(string form)
		{
			return m_sourceSwitch.GetFilePath(form);
		}

		protected override bool OnFormNotFound()
		{
			return false;
		}
	}
}
