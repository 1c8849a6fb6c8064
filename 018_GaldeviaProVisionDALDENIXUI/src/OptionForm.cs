/*
 * Shows a dialog where the user chooses how records already in the target configuration are
 * handled, and stores that choice in the shared DALDENIXConfig instance when Next is clicked. The
 * form opens with "add new" selected and the replace box cleared and enabled. The radio handlers
 * enable that box only while "add new" is chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Galdevia.ProVision.Common.CommonUI;
using DALDENIXData = Galdevia.ProVision.DALDENIX.Data;


namespace Galdevia.ProVision.DALDENIX.UI
{
	public partial class OptionForm : System.Windows.Forms.Form
	{
		private readonly DALDENIXData.DALDENIXConfig mConfig;

		public OptionForm()
		{
			InitializeComponent();
			this.mConfig = DALDENIXData.DALDENIXConfig.Instance;
			// Replaces the icon loaded from the designer resources with the icon of the running
			// executable.
			this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
		}

		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile( null,
										  mConfig.HelpPath,
										  HelpNavigator.Topic,
										  mConfig.HelpMainSection + "/" + mConfig.HelpSelectionTopic,
										  mConfig.ToolName);
		}

		private void OptionForm_Load(object sender, System.EventArgs e)
		{
			m_radioDeleteSome.Checked=true;
			m_checkReplace.Checked=false;
			m_checkReplace.Enabled=true;
		}

		private void m_radioDeleteAll_CheckedChanged(object sender, System.EventArgs e)
		{
			m_checkReplace.Enabled=false;
		}

		private void m_radioDeleteSome_CheckedChanged(object sender, System.EventArgs e)
		{
			m_checkReplace.Enabled=true;
		}

		private void mOKButton_Click(object sender, System.EventArgs e)
		{
			// Delete-all is tested first, so the checkbox is ignored whenever it is selected.
			// Otherwise a checked box maps to ReplaceExisiting, and an unchecked one maps to
			// AddIfNotDefined.
			if (m_radioDeleteAll.Checked)
			{
				DALDENIXData.DALDENIXConfig.Instance.Replace = Galdevia.ProVision.DALDENIX.Data.DALDENIXConfig.REPLACE.DeleteAll;
			}
            else if(m_checkReplace.Checked)
            {
                DALDENIXData.DALDENIXConfig.Instance.Replace = Galdevia.ProVision.DALDENIX.Data.DALDENIXConfig.REPLACE.ReplaceExisiting;
            }else{
                DALDENIXData.DALDENIXConfig.Instance.Replace = Galdevia.ProVision.DALDENIX.Data.DALDENIXConfig.REPLACE.AddIfNotDefined;
            }
		}

		private void m_buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Help opens on a new thread, so this handler returns without waiting for DisplayHelp.
			Thread helpThread = new Thread(DisplayHelp);
			helpThread.Start();
		}
	}
}
