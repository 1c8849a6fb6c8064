using System;

namespace Galdevia.ProVision.CMSFCE.UI
{
	/// <summary>
	/// What each create dialog gives: the project type it stores and its help.
	/// </summary>
	public partial class BaseMergeForm
	{
		protected virtual string ThisProjectType
		{
			get { throw new NotSupportedException(); }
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
