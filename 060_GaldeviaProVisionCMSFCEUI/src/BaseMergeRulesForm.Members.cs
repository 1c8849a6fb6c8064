using System;

namespace Galdevia.ProVision.CMSFCE.UI
{
	/// <summary>
	/// What each merge rules dialog gives: the forms a choice lists, and its help.
	/// </summary>
	public partial class BaseMergeRulesForm
	{
		/// <summary>
		/// virtual method must be implementated in the inheriting class
		/// </summary>
		protected virtual void PopulateFormsListBox()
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
