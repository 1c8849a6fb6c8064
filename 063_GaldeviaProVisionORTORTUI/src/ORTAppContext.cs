using System;
using System.Windows.Forms;

namespace Galdevia.ProVision.ORT.ORTUI
{
	/// <summary>
	/// Summary description for ORTAppContext.
	/// </summary>
	public class ORTAppContext : ApplicationContext
	{
		private ORTUIMainForm m_mainForm;

		public ORTAppContext(string[] args, uint msgId)
		{
			// The main form starts hidden, and this context gets no main form of its own, so only
			// the Closed handler ends the message loop.
			m_mainForm = new ORTUIMainForm(args, msgId);
			m_mainForm.Visible = false;

			m_mainForm.Closed += m_mainForm_Closed;
		}

		public bool StartCreation()
		{
			return m_mainForm.StartCreateForm();
		}

		/// <summary>
		/// Ends only this context's message loop, not any other thread.
		/// </summary>
		private void m_mainForm_Closed(object sender, System.EventArgs e)
		{
			// When the main form closes, quit the app
			ExitThread();
		}
	}
}
