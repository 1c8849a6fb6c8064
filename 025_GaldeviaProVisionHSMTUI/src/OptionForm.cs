using System;
using System.Windows.Forms;
using Galdevia.ProVision.HSMT.Data;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.HSMT.UI
{
	/// <summary>
	/// Summary description for OptionForm.
	/// </summary>
	public partial class OptionForm : Form
	{
		private readonly HSMTConfig mConfig;

		/// <summary>
		/// Initializes a new instance of the <see cref="OptionForm"/> class.  
		/// </summary>
		public OptionForm()
		{
			InitializeComponent();
			mConfig = HSMTConfig.Instance;

			// This must follow InitializeComponent, which sets the icon from resources and would
			// otherwise overwrite this one.
			Icon = System.Drawing.Icon.ExtractAssociatedIcon( Application.ExecutablePath );
		}

		/// <summary>
		/// display external help
		/// </summary>
		private void DisplayHelp() 
		{
			WindowHelper.DisplayHelpFile( null, mConfig.HelpPath, HelpNavigator.Topic, 
				mConfig.HelpMainSection + "/Creating_station_tables.htm", mConfig.ToolName );
		}

		#region Windows_Form_Event_Handler

		/// <summary>
		/// Occurs when the control is loaded
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OptionForm_Load(object sender, System.EventArgs e)
		{
			// These defaults give "add new stations" with the replace box unticked and enabled.
			m_radioStation.Checked = true;
			m_radioDeleteSome.Checked = true;
			m_checkReplace.Checked = false;
			m_checkReplace.Enabled = true;
		}

		/// <summary>
		/// Occurs when the value of the RadioDelAll is changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_radioDeleteAll_CheckedChanged(object sender, System.EventArgs e)
		{
			m_checkReplace.Enabled = false;
		}

		/// <summary>
		/// Triggers when value of radioDelSome is changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_radioDeleteSome_CheckedChanged(object sender, System.EventArgs e)
		{
			m_checkReplace.Enabled = true;
		}

		#region Windows_Form_Button_Handler

		/// <summary>
		/// OK button clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mOKButton_Click(object sender, System.EventArgs e)
		{
			// Any state other than station-detail, including neither radio checked, stores
			// STATION.
			if (m_radioStationDetail.Checked)
				HSMTConfig.Instance.Target=HSMTConfig.TARGET.StationDetail;
			else
				HSMTConfig.Instance.Target=HSMTConfig.TARGET.Station;

			// Delete-all is tested first, so a replace box left ticked from before is ignored when
			// delete-all is chosen.
			if (m_radioDeleteAll.Checked)
				HSMTConfig.Instance.Replace=HSMTConfig.REPLACE.DeleteAll;
			else if (m_checkReplace.Checked)
				HSMTConfig.Instance.Replace=HSMTConfig.REPLACE.ReplaceExisiting;
			else
				HSMTConfig.Instance.Replace=HSMTConfig.REPLACE.AddIfNotDefined;
		}

		/// <summary>
		/// help clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_buttonHelp_Click(object sender, System.EventArgs e)
		{
			// The thread is a foreground thread, so the process does not exit while DisplayHelp is
			// still running.
			System.Threading.Thread thread = new System.Threading.Thread( new System.Threading.ThreadStart( DisplayHelp ) );
			thread.Start();
		}

		#endregion Windows_Form_Button_Handler

		#endregion Windows_Form_Event_Hanlder
	}
}
