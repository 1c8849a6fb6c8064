using System;

namespace Galdevia.ProVision.CMSFCE.UI
{
	/// <summary>
	/// What each retrieve dialog gives: its check of the chosen CMS's version and its help.
	/// </summary>
	public partial class BaseRetrieveForm
	{
		/// <summary>
		/// virtual method must be implementated in the inheriting class
		/// </summary>
		protected virtual void CheckCMSVersion()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Event handler for Help button
		/// </summary>
		protected virtual void m_buttonHelp_Click(object sender, EventArgs e)
		{
			throw new NotSupportedException();
		}
	}
}
