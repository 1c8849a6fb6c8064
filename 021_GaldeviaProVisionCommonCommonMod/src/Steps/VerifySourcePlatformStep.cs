/*
 * Checks the source platform selected in the project against the platform read from the source
 * device's configuration. An exact match passes. A CMG device also accepts a CMGd selection, and a
 * CMZ device accepts any selection named in BaseSwitch's simplex or duplex platform lists. Any
 * other combination is logged and returns false.
 */
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>   
	/// VerifySourcePlatfrom
	/// </summary>   
	[StepAction(BaseStep.Actions.VerifySourcePlatform)]
	public class VerifySourcePlatformStep : FormsStep
	{
		protected override bool OnProcessForm()
		{
			bool valid = true;
			PlatformType selectedPlatform = ((Project) m_project).SourceConfigPlatform;
			PlatformType switchPlatform = BaseDevice.GetPlatform(m_sourceSwitch.ConfigPath);
			if (switchPlatform == selectedPlatform)
			{
				Log.Instance().LogEvent(m_stepRow, true, "Selected source platform matches the switch platform");
			}
			else if (switchPlatform == PlatformType.CMG)
			{
				// A CMG switch accepts a CMG or CMGd selection.
				if ((selectedPlatform == PlatformType.CMG || selectedPlatform == PlatformType.CMGd))
					Log.Instance().LogEvent(m_stepRow, true, "Selected source platform matches the switch platform");
				else
				{
					Log.Instance().LogEvent(m_stepRow, true, "Selected source platform {0} mismatches switch platform.", selectedPlatform);
					valid = false;
				}
			}
			else if (switchPlatform == PlatformType.CMZ)
			{
				// The lists are matched against the platform's name string, so the names in the
				// lists must match PlatformType's names exactly.
				if ((BaseSwitch.Simplex_PLATFORMS.Contains(selectedPlatform.ToString())) ||
					(BaseSwitch.Duplex_PLATFORMS.Contains(selectedPlatform.ToString())))
					Log.Instance().LogEvent(m_stepRow, true, "Selected source platform matches the switch platform");
				else
				{
					Log.Instance().LogEvent(m_stepRow, true, "Selected source platform {0} mismatches switch platform.", selectedPlatform);
					valid = false;
				}
			}
			else
			{
				Log.Instance().LogEvent(m_stepRow, true, "Selected source platform {0} mismatches switch platform {1} ", selectedPlatform, switchPlatform);
				valid = false;
			}
			return valid;
		}

		protected override string GetFormPath(string form)
		{
			return m_sourceSwitch.GetPath(form);
		}

		protected override bool OnFormNotFound()
		{
			return false;
		}
	}
}
