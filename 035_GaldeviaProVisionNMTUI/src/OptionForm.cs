/*
 * Shows a dialog that loads the table target, the station replace mode and a set of feature
 * mapping flags from NMTConfig.Instance, lets the user change them, and writes them back only when
 * the Next button is clicked. OptionForm_Load seeds every control from the config. The radio and
 * checkbox handlers then keep dependent controls checked or enabled in step, through
 * CheckAllButtons and EnableKeys. Cancel writes nothing back. Help opens the help file on a
 * separate thread.
 */
using System.Windows.Forms;
using Galdevia.ProVision.NMT.Data;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.NMT.UI
{
    public class OptionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds NMTConfig.Instance as read at construction. Only DisplayHelp reads it; the other
        /// methods read NMTConfig.Instance each time.
        /// </summary>
        readonly NMTConfig mConfig;
        #region Windows Form Designer Variables

        private System.ComponentModel.IContainer components;
		private GroupBox m_groupBoxTable;
		private RadioButton m_radioStation;
		private RadioButton m_radioStationDetail;
		private GroupBox m_groupBoxStation;
		private RadioButton m_radioDeleteSome;
		private RadioButton m_radioDeleteAll;
        private CheckBox m_checkReplace;
		private Panel mButtonPanel;
		private Button mOKButton;
		private Button mHelpButton;
		private Button mCancelButton;
		private Panel mBasePanel;
		private GroupBox groupBoxBtnMap;
		private CheckBox m_chkbAutoDial;
		private CheckBox m_chkbBrdgAppr;
		private CheckBox m_chkbCallAppr;
		private Button m_bDeselectAll;
		private Button m_bSelectAll;
		private CheckBox m_chkbCallfwd;
        private RadioButton m_rbSIP;
        private RadioButton m_rbQsig;
		private CheckBox m_chkbVoicemail;
		private CheckBox m_chkbCallpark;
		private CheckBox m_chkbAbbrDial;
		private CheckBox m_chkbAutoCback;
		private CheckBox m_chkbCallPkup;
		private CheckBox m_chkbCallrInfo;
		private CheckBox m_chkbAcnt;
		private CheckBox m_chkbCovAns;
		private CheckBox m_chkbExclusion;
		private CheckBox m_chkbDialIcom;
		private GroupBox groupBox2;
		private GroupBox groupBox1;
		private CheckBox m_chkbUncEnhFwd;
		private CheckBox m_chkbCndEnhFwd;
		private CheckBox m_chkbHotLine;
        private CheckBox m_chkbSendCalls;
		private CheckBox m_chkbDirPkup;
		private CheckBox m_chkbBusyInd;
        private CheckBox m_chkbConference;
		private CheckBox m_chkbTransfer;
		private CheckBox m_chkbMctAct;
		private CheckBox m_chkbExtPkup;
        private CheckBox m_chkbNoHldConf;
        #endregion
		
		/// <summary>
		/// InitializeComponent must run first because it creates every control. Config values are
		/// applied later, in OptionForm_Load.
		/// </summary>
		public OptionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            mConfig = NMTConfig.Instance;
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
		}

        /// <summary>
        /// Runs on the thread started by m_buttonHelp_Click, with no owner window. The topic path
        /// appends the page name to HelpMainSection, so a section "Main" yields
        /// "Main/Creating_station_tables.htm".
        /// </summary>
        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, this.mConfig.HelpPath, HelpNavigator.Topic, this.mConfig.HelpMainSection + "/Creating_station_tables.htm", this.mConfig.ToolName);
        } // end DisplayHelp()

        private void OptionForm_Load(object sender, System.EventArgs e)
        {
            // Checking every feature box also checks the voicemail box. Its CheckedChanged handler
            // re-enables both voicemail radio buttons when that box goes from unchecked to
            // checked.
            CheckAllButtons(true);
            // If the stored Voicemail value is neither Qsig nor SIP, both radio buttons stay
            // unchecked, as the designer left them.
            if (Data.NMTConfig.Instance.Voicemail == Data.NMTConfig.VOICEMAIL.Qsig)
            {
                m_rbQsig.Checked = true;
            }
            if (Data.NMTConfig.Instance.Voicemail == Data.NMTConfig.VOICEMAIL.SIP)
            {
                m_rbSIP.Checked = true;
            }


            // EnableKeys(false) unchecks every feature box, so a StationDetail target opens with
            // no features selected, and a Station target opens with all of them selected.
            // EnableKeys is called directly because a radio's CheckedChanged only fires when
            // Checked actually changes.
            if (Data.NMTConfig.Instance.Target ==
                Data.NMTConfig.TARGET.StationDetail)
            {
                this.m_radioStationDetail.Checked = true;
                EnableKeys(false);
            }
            else
            {
                this.m_radioStation.Checked = true;
                EnableKeys(true);
            }

            // Each case sets m_checkReplace.Enabled itself instead of relying on the radio
            // handlers, which run only on a change. An unknown value leaves both delete radios
            // unchecked and the checkbox untouched.
            switch (Data.NMTConfig.Instance.Replace)
            {
                case Data.NMTConfig.REPLACE.DeleteAll:
                    m_radioDeleteAll.Checked = true;
                    m_checkReplace.Checked = false;
                    m_checkReplace.Enabled = false;
                    break;
                case Data.NMTConfig.REPLACE.ReplaceExisiting:
                    m_radioDeleteSome.Checked = true;
                    m_checkReplace.Checked = true;
                    m_checkReplace.Enabled = true;
                    break;
                case Data.NMTConfig.REPLACE.AddIfNotDefined:
                    m_radioDeleteSome.Checked = true;
                    m_checkReplace.Checked = false;
                    m_checkReplace.Enabled = true;
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// CheckedChanged fires on both check and uncheck, and this handler does not test Checked,
		/// so it also runs when this radio is cleared.
		/// </summary>
		private void m_radioDeleteAll_CheckedChanged(object sender, System.EventArgs e)
		{
			m_checkReplace.Enabled = false;
		}

		private void m_radioDeleteSome_CheckedChanged(object sender, System.EventArgs e)
		{
			m_checkReplace.Enabled = true;
		}

		/// <summary>
		/// Runs before the form closes with DialogResult.OK. For StationDetail only Target is
		/// written, and the Map flags and Voicemail keep their earlier values. Replace is written
		/// for both targets.
		/// </summary>
		private void mOKButton_Click(object sender, System.EventArgs e)
		{
			if (m_radioStationDetail.Checked)
			{
				NMTConfig.Instance.Target = 
					NMTConfig.TARGET.StationDetail;
			}
			else
			{
				NMTConfig.Instance.Target = 
					NMTConfig.TARGET.Station;
                NMTConfig.Instance.MapAutoDial = m_chkbAutoDial.Checked;
                NMTConfig.Instance.MapBrdgAppr = m_chkbBrdgAppr.Checked;
                NMTConfig.Instance.MapCallAppr = m_chkbCallAppr.Checked;
                NMTConfig.Instance.MapCallFwd = m_chkbCallfwd.Checked;
                NMTConfig.Instance.MapCallPark = m_chkbCallpark.Checked;
                NMTConfig.Instance.MapVoicemail = m_chkbVoicemail.Checked;
                NMTConfig.Instance.MapAbbrDial = m_chkbAbbrDial.Checked;
                NMTConfig.Instance.MapAutoCback = m_chkbAutoCback.Checked;
                NMTConfig.Instance.MapCallPkup = m_chkbCallPkup.Checked;
                NMTConfig.Instance.MapCallrInfo = m_chkbCallrInfo.Checked;
                NMTConfig.Instance.MapAccount = m_chkbAcnt.Checked;
                NMTConfig.Instance.MapCovAnsGrp = m_chkbCovAns.Checked;
                NMTConfig.Instance.MapExclusion = m_chkbExclusion.Checked;
                NMTConfig.Instance.MapUncEnhFwd = m_chkbUncEnhFwd.Checked;
                NMTConfig.Instance.MapDialIcom = m_chkbDialIcom.Checked;
                NMTConfig.Instance.MapNoAnsEnhFwd = m_chkbCndEnhFwd.Checked;
                NMTConfig.Instance.MapHotLine = m_chkbHotLine.Checked;
                NMTConfig.Instance.MapSendCalls = m_chkbSendCalls.Checked;
                NMTConfig.Instance.MapDirPkup = m_chkbDirPkup.Checked;
                NMTConfig.Instance.MapExtPkup = m_chkbExtPkup.Checked;
                NMTConfig.Instance.MapTransfer = m_chkbTransfer.Checked;
                NMTConfig.Instance.MapConference = m_chkbConference.Checked;
                NMTConfig.Instance.MapMctAct = m_chkbMctAct.Checked;
                NMTConfig.Instance.MapBusyInd = m_chkbBusyInd.Checked;
                NMTConfig.Instance.MapNoHldCnf = m_chkbNoHldConf.Checked;
                // With neither radio checked, for example when the stored value was something else
                // and the user picked neither, SIP is stored.
                if (m_rbQsig.Checked)
                {
                    NMTConfig.Instance.Voicemail = Data.NMTConfig.VOICEMAIL.Qsig;
                }
                else
                {
                    NMTConfig.Instance.Voicemail = Data.NMTConfig.VOICEMAIL.SIP;
                }
            }

			// DeleteAll takes precedence whatever m_checkReplace shows. Otherwise the checkbox
			// selects ReplaceExisiting or AddIfNotDefined, and this also applies when neither
			// delete radio is checked.
			if (m_radioDeleteAll.Checked)
			{
				NMTConfig.Instance.Replace = 
					NMTConfig.REPLACE.DeleteAll;
			}
			else if (m_checkReplace.Checked)
			{
				NMTConfig.Instance.Replace = 
					NMTConfig.REPLACE.ReplaceExisiting;
			}
			else
			{
				NMTConfig.Instance.Replace = 
					NMTConfig.REPLACE.AddIfNotDefined;
			}
		}

		/// <summary>
		/// DisplayHelp starts on a new thread that is never joined, so the click handler returns at
		/// once.
		/// </summary>
		private void m_buttonHelp_Click(object sender, System.EventArgs e)
		{
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(DisplayHelp));
            thread.Start();
		}

		private void m_bSelectAll_Click(object sender, System.EventArgs e)
		{
			CheckAllButtons(true);
		}

		private void m_bDeselectAll_Click(object sender, System.EventArgs e)
		{
			CheckAllButtons(false);
		}

		/// <summary>
		/// Keeps the QSIG/SIP choice enabled only while voicemail mapping is checked. A disabled
		/// choice is still read by mOKButton_Click.
		/// </summary>
		private void m_chkbVoicemail_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_chkbVoicemail.Checked)
			{
				m_rbQsig.Enabled = true;
                m_rbSIP.Enabled = true;
			}
			else
			{
				m_rbQsig.Enabled = false;
                m_rbSIP.Enabled = false;
			}
		}

		/// <summary>
		/// Sets all 25 feature boxes, including voicemail, whose own handler then enables or
		/// disables the voicemail radio buttons. The Enabled state of the other boxes is not
		/// changed here.
		/// </summary>
		private void CheckAllButtons(bool bState)
		{
			m_chkbAutoDial.Checked = bState;			
			m_chkbBrdgAppr.Checked = bState;			
			m_chkbCallAppr.Checked = bState;			
			m_chkbCallfwd.Checked = bState;			
			m_chkbCallpark.Checked = bState;			
			m_chkbVoicemail.Checked = bState;			
			m_chkbAbbrDial.Checked = bState;			
			m_chkbAutoCback.Checked = bState;			
			m_chkbCallPkup.Checked = bState;			
			m_chkbCallrInfo.Checked = bState;			
			m_chkbAcnt.Checked = bState;			
			m_chkbCovAns.Checked = bState;			
			m_chkbExclusion.Checked = bState;			
			m_chkbUncEnhFwd.Checked = bState;			
			m_chkbDialIcom.Checked = bState;			
			m_chkbCndEnhFwd.Checked = bState;			
			m_chkbHotLine.Checked = bState;			
			m_chkbSendCalls.Checked = bState;			
			m_chkbDirPkup.Checked = bState;			
			m_chkbExtPkup.Checked = bState;			
			m_chkbTransfer.Checked = bState;			
			m_chkbConference.Checked = bState;			
			m_chkbMctAct.Checked = bState;			
			m_chkbBusyInd.Checked = bState;			
			m_chkbNoHldConf.Checked = bState;			
		}

		/// <summary>
		/// Passing false unchecks every feature box and disables voicemail and both select buttons,
		/// while the other feature boxes stay enabled but unchecked. Passing true re-checks every
		/// box, so switching back to the station table discards any earlier deselections.
		/// </summary>
		private void EnableKeys(bool bState)
		{
			CheckAllButtons(bState);

			m_chkbVoicemail.Enabled = bState;
            m_rbQsig.Enabled = bState;
            m_rbSIP.Enabled = bState;
            m_bDeselectAll.Enabled = bState;
            m_bSelectAll.Enabled = bState;
		}

		/// <summary>
		/// This handler does not test Checked, so it also runs when this radio is cleared.
		/// </summary>
		private void m_radioStationDetail_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableKeys(false);
		}

		private void m_radioStation_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableKeys(true);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit dispose, while the base
			// form is disposed on both paths.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates and lays out every control and wires all the event handlers, including Load. No
		/// control is set checked here, so the initial state comes only from OptionForm_Load.
		/// mOKButton and mCancelButton carry DialogResult values, so clicking either one closes a
		/// modal form with that result.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_groupBoxTable = new System.Windows.Forms.GroupBox();
            this.m_radioStation = new System.Windows.Forms.RadioButton();
            this.m_radioStationDetail = new System.Windows.Forms.RadioButton();
            this.m_groupBoxStation = new System.Windows.Forms.GroupBox();
            this.m_checkReplace = new System.Windows.Forms.CheckBox();
            this.m_radioDeleteSome = new System.Windows.Forms.RadioButton();
            this.m_radioDeleteAll = new System.Windows.Forms.RadioButton();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.mOKButton = new System.Windows.Forms.Button();
            this.mHelpButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mBasePanel = new System.Windows.Forms.Panel();
            this.groupBoxBtnMap = new System.Windows.Forms.GroupBox();
            this.m_chkbSendCalls = new System.Windows.Forms.CheckBox();
            this.m_chkbDirPkup = new System.Windows.Forms.CheckBox();
            this.m_chkbBusyInd = new System.Windows.Forms.CheckBox();
            this.m_chkbConference = new System.Windows.Forms.CheckBox();
            this.m_chkbTransfer = new System.Windows.Forms.CheckBox();
            this.m_chkbMctAct = new System.Windows.Forms.CheckBox();
            this.m_chkbExtPkup = new System.Windows.Forms.CheckBox();
            this.m_chkbHotLine = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_rbSIP = new System.Windows.Forms.RadioButton();
            this.m_chkbVoicemail = new System.Windows.Forms.CheckBox();
            this.m_rbQsig = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_chkbUncEnhFwd = new System.Windows.Forms.CheckBox();
            this.m_chkbCndEnhFwd = new System.Windows.Forms.CheckBox();
            this.m_chkbDialIcom = new System.Windows.Forms.CheckBox();
            this.m_chkbExclusion = new System.Windows.Forms.CheckBox();
            this.m_chkbCovAns = new System.Windows.Forms.CheckBox();
            this.m_chkbAcnt = new System.Windows.Forms.CheckBox();
            this.m_chkbCallrInfo = new System.Windows.Forms.CheckBox();
            this.m_chkbCallPkup = new System.Windows.Forms.CheckBox();
            this.m_chkbAutoCback = new System.Windows.Forms.CheckBox();
            this.m_chkbAbbrDial = new System.Windows.Forms.CheckBox();
            this.m_chkbCallpark = new System.Windows.Forms.CheckBox();
            this.m_chkbCallfwd = new System.Windows.Forms.CheckBox();
            this.m_bDeselectAll = new System.Windows.Forms.Button();
            this.m_bSelectAll = new System.Windows.Forms.Button();
            this.m_chkbAutoDial = new System.Windows.Forms.CheckBox();
            this.m_chkbBrdgAppr = new System.Windows.Forms.CheckBox();
            this.m_chkbCallAppr = new System.Windows.Forms.CheckBox();
            this.m_chkbNoHldConf = new System.Windows.Forms.CheckBox();
            this.m_groupBoxTable.SuspendLayout();
            this.m_groupBoxStation.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.mBasePanel.SuspendLayout();
            this.groupBoxBtnMap.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxTable
            // 
            this.m_groupBoxTable.Controls.Add(this.m_radioStation);
            this.m_groupBoxTable.Controls.Add(this.m_radioStationDetail);
            this.m_groupBoxTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxTable.Location = new System.Drawing.Point(5, 5);
            this.m_groupBoxTable.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxTable.Name = "m_groupBoxTable";
            this.m_groupBoxTable.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxTable.Size = new System.Drawing.Size(729, 100);
            this.m_groupBoxTable.TabIndex = 0;
            this.m_groupBoxTable.TabStop = false;
            this.m_groupBoxTable.Text = "Table";
            // 
            // m_radioStation
            // 
            this.m_radioStation.AutoSize = true;
            this.m_radioStation.Location = new System.Drawing.Point(17, 21);
            this.m_radioStation.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_radioStation.Name = "m_radioStation";
            this.m_radioStation.Size = new System.Drawing.Size(152, 21);
            this.m_radioStation.TabIndex = 1;
            this.m_radioStation.TabStop = true;
            this.m_radioStation.Text = "Create &station table";
            this.m_radioStation.UseVisualStyleBackColor = true;
            this.m_radioStation.CheckedChanged += new System.EventHandler(this.m_radioStation_CheckedChanged);
            // 
            // m_radioStationDetail
            // 
            this.m_radioStationDetail.AutoSize = true;
            this.m_radioStationDetail.Location = new System.Drawing.Point(17, 47);
            this.m_radioStationDetail.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_radioStationDetail.Name = "m_radioStationDetail";
            this.m_radioStationDetail.Size = new System.Drawing.Size(191, 21);
            this.m_radioStationDetail.TabIndex = 0;
            this.m_radioStationDetail.TabStop = true;
            this.m_radioStationDetail.Text = "Create station-&detail table";
            this.m_radioStationDetail.UseVisualStyleBackColor = true;
            this.m_radioStationDetail.CheckedChanged += new System.EventHandler(this.m_radioStationDetail_CheckedChanged);
            // 
            // m_groupBoxStation
            // 
            this.m_groupBoxStation.Controls.Add(this.m_checkReplace);
            this.m_groupBoxStation.Controls.Add(this.m_radioDeleteSome);
            this.m_groupBoxStation.Controls.Add(this.m_radioDeleteAll);
            this.m_groupBoxStation.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxStation.Location = new System.Drawing.Point(5, 105);
            this.m_groupBoxStation.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxStation.Name = "m_groupBoxStation";
            this.m_groupBoxStation.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxStation.Size = new System.Drawing.Size(729, 132);
            this.m_groupBoxStation.TabIndex = 1;
            this.m_groupBoxStation.TabStop = false;
            this.m_groupBoxStation.Text = "Stations";
            // 
            // m_checkReplace
            // 
            this.m_checkReplace.AutoSize = true;
            this.m_checkReplace.Location = new System.Drawing.Point(43, 92);
            this.m_checkReplace.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_checkReplace.Name = "m_checkReplace";
            this.m_checkReplace.Size = new System.Drawing.Size(186, 21);
            this.m_checkReplace.TabIndex = 2;
            this.m_checkReplace.Text = "&Replace existing stations";
            this.m_checkReplace.UseVisualStyleBackColor = true;
            // 
            // m_radioDeleteSome
            // 
            this.m_radioDeleteSome.AutoSize = true;
            this.m_radioDeleteSome.Location = new System.Drawing.Point(17, 62);
            this.m_radioDeleteSome.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_radioDeleteSome.Name = "m_radioDeleteSome";
            this.m_radioDeleteSome.Size = new System.Drawing.Size(237, 21);
            this.m_radioDeleteSome.TabIndex = 1;
            this.m_radioDeleteSome.TabStop = true;
            this.m_radioDeleteSome.Text = "Add &New stations to existing data";
            this.m_radioDeleteSome.UseVisualStyleBackColor = true;
            this.m_radioDeleteSome.CheckedChanged += new System.EventHandler(this.m_radioDeleteSome_CheckedChanged);
            // 
            // m_radioDeleteAll
            // 
            this.m_radioDeleteAll.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.m_radioDeleteAll.AutoSize = true;
            this.m_radioDeleteAll.Location = new System.Drawing.Point(17, 32);
            this.m_radioDeleteAll.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_radioDeleteAll.Name = "m_radioDeleteAll";
            this.m_radioDeleteAll.Size = new System.Drawing.Size(192, 21);
            this.m_radioDeleteAll.TabIndex = 0;
            this.m_radioDeleteAll.TabStop = true;
            this.m_radioDeleteAll.Text = "Delete &all existing stations";
            this.m_radioDeleteAll.UseVisualStyleBackColor = true;
            this.m_radioDeleteAll.CheckedChanged += new System.EventHandler(this.m_radioDeleteAll_CheckedChanged);
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.mOKButton);
            this.mButtonPanel.Controls.Add(this.mHelpButton);
            this.mButtonPanel.Controls.Add(this.mCancelButton);
            this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mButtonPanel.Location = new System.Drawing.Point(465, 2);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size(261, 46);
            this.mButtonPanel.TabIndex = 0;
            // 
            // mOKButton
            // 
            this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOKButton.Location = new System.Drawing.Point(23, 12);
            this.mOKButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(75, 26);
            this.mOKButton.TabIndex = 0;
            this.mOKButton.Text = "Ne&xt";
            this.mOKButton.UseVisualStyleBackColor = true;
            this.mOKButton.Click += new System.EventHandler(this.mOKButton_Click);
            // 
            // mHelpButton
            // 
            this.mHelpButton.Location = new System.Drawing.Point(184, 12);
            this.mHelpButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.Size = new System.Drawing.Size(75, 26);
            this.mHelpButton.TabIndex = 2;
            this.mHelpButton.Text = "&Help";
            this.mHelpButton.UseVisualStyleBackColor = true;
            this.mHelpButton.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(104, 12);
            this.mCancelButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(75, 26);
            this.mCancelButton.TabIndex = 1;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            // 
            // mBasePanel
            // 
            this.mBasePanel.Controls.Add(this.mButtonPanel);
            this.mBasePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mBasePanel.Location = new System.Drawing.Point(5, 422);
            this.mBasePanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mBasePanel.Name = "mBasePanel";
            this.mBasePanel.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mBasePanel.Size = new System.Drawing.Size(729, 50);
            this.mBasePanel.TabIndex = 3;
            // 
            // groupBoxBtnMap
            // 
            this.groupBoxBtnMap.Controls.Add(this.m_chkbNoHldConf);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbSendCalls);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbDirPkup);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbBusyInd);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbConference);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbTransfer);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbMctAct);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbExtPkup);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbHotLine);
            this.groupBoxBtnMap.Controls.Add(this.groupBox2);
            this.groupBoxBtnMap.Controls.Add(this.groupBox1);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbDialIcom);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbExclusion);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbCovAns);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbAcnt);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbCallrInfo);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbCallPkup);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbAutoCback);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbAbbrDial);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbCallpark);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbCallfwd);
            this.groupBoxBtnMap.Controls.Add(this.m_bDeselectAll);
            this.groupBoxBtnMap.Controls.Add(this.m_bSelectAll);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbAutoDial);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbBrdgAppr);
            this.groupBoxBtnMap.Controls.Add(this.m_chkbCallAppr);
            this.groupBoxBtnMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBtnMap.Location = new System.Drawing.Point(5, 237);
            this.groupBoxBtnMap.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxBtnMap.Name = "groupBoxBtnMap";
            this.groupBoxBtnMap.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxBtnMap.Size = new System.Drawing.Size(729, 185);
            this.groupBoxBtnMap.TabIndex = 2;
            this.groupBoxBtnMap.TabStop = false;
            this.groupBoxBtnMap.Text = "Features";
            // 
            // m_chkbSendCalls
            // 
            this.m_chkbSendCalls.AutoSize = true;
            this.m_chkbSendCalls.Location = new System.Drawing.Point(505, 18);
            this.m_chkbSendCalls.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbSendCalls.Name = "m_chkbSendCalls";
            this.m_chkbSendCalls.Size = new System.Drawing.Size(94, 21);
            this.m_chkbSendCalls.TabIndex = 19;
            this.m_chkbSendCalls.Text = "send-calls";
            this.m_chkbSendCalls.UseVisualStyleBackColor = true;
            // 
            // m_chkbDirPkup
            // 
            this.m_chkbDirPkup.AutoSize = true;
            this.m_chkbDirPkup.Location = new System.Drawing.Point(312, 61);
            this.m_chkbDirPkup.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbDirPkup.Name = "m_chkbDirPkup";
            this.m_chkbDirPkup.Size = new System.Drawing.Size(82, 21);
            this.m_chkbDirPkup.TabIndex = 14;
            this.m_chkbDirPkup.Text = "dir-pkup";
            this.m_chkbDirPkup.UseVisualStyleBackColor = true;
            // 
            // m_chkbBusyInd
            // 
            this.m_chkbBusyInd.AutoSize = true;
            this.m_chkbBusyInd.Location = new System.Drawing.Point(112, 41);
            this.m_chkbBusyInd.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbBusyInd.Name = "m_chkbBusyInd";
            this.m_chkbBusyInd.Size = new System.Drawing.Size(84, 21);
            this.m_chkbBusyInd.TabIndex = 5;
            this.m_chkbBusyInd.Text = "busy-ind";
            this.m_chkbBusyInd.UseVisualStyleBackColor = true;
            // 
            // m_chkbConference
            // 
            this.m_chkbConference.AutoSize = true;
            this.m_chkbConference.Location = new System.Drawing.Point(205, 83);
            this.m_chkbConference.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbConference.Name = "m_chkbConference";
            this.m_chkbConference.Size = new System.Drawing.Size(101, 21);
            this.m_chkbConference.TabIndex = 11;
            this.m_chkbConference.Text = "conference";
            this.m_chkbConference.UseVisualStyleBackColor = true;
            // 
            // m_chkbTransfer
            // 
            this.m_chkbTransfer.AutoSize = true;
            this.m_chkbTransfer.Location = new System.Drawing.Point(505, 40);
            this.m_chkbTransfer.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbTransfer.Name = "m_chkbTransfer";
            this.m_chkbTransfer.Size = new System.Drawing.Size(79, 21);
            this.m_chkbTransfer.TabIndex = 20;
            this.m_chkbTransfer.Text = "transfer";
            this.m_chkbTransfer.UseVisualStyleBackColor = true;
            // 
            // m_chkbMctAct
            // 
            this.m_chkbMctAct.AutoSize = true;
            this.m_chkbMctAct.Location = new System.Drawing.Point(413, 62);
            this.m_chkbMctAct.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbMctAct.Name = "m_chkbMctAct";
            this.m_chkbMctAct.Size = new System.Drawing.Size(76, 21);
            this.m_chkbMctAct.TabIndex = 18;
            this.m_chkbMctAct.Text = "mct-act";
            this.m_chkbMctAct.UseVisualStyleBackColor = true;
            // 
            // m_chkbExtPkup
            // 
            this.m_chkbExtPkup.AutoSize = true;
            this.m_chkbExtPkup.Location = new System.Drawing.Point(413, 18);
            this.m_chkbExtPkup.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbExtPkup.Name = "m_chkbExtPkup";
            this.m_chkbExtPkup.Size = new System.Drawing.Size(84, 21);
            this.m_chkbExtPkup.TabIndex = 16;
            this.m_chkbExtPkup.Text = "ext-pkup";
            this.m_chkbExtPkup.UseVisualStyleBackColor = true;
            // 
            // m_chkbHotLine
            // 
            this.m_chkbHotLine.AutoSize = true;
            this.m_chkbHotLine.Location = new System.Drawing.Point(413, 40);
            this.m_chkbHotLine.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbHotLine.Name = "m_chkbHotLine";
            this.m_chkbHotLine.Size = new System.Drawing.Size(76, 21);
            this.m_chkbHotLine.TabIndex = 17;
            this.m_chkbHotLine.Text = "hot line";
            this.m_chkbHotLine.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_rbSIP);
            this.groupBox2.Controls.Add(this.m_chkbVoicemail);
            this.groupBox2.Controls.Add(this.m_rbQsig);
            this.groupBox2.Location = new System.Drawing.Point(296, 118);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(267, 43);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Voice mail";
            // 
            // m_rbSIP
            // 
            this.m_rbSIP.AutoSize = true;
            this.m_rbSIP.Location = new System.Drawing.Point(184, 21);
            this.m_rbSIP.Margin = new System.Windows.Forms.Padding(4);
            this.m_rbSIP.Name = "m_rbSIP";
            this.m_rbSIP.Size = new System.Drawing.Size(50, 21);
            this.m_rbSIP.TabIndex = 8;
            this.m_rbSIP.TabStop = true;
            this.m_rbSIP.Text = "SIP";
            this.m_rbSIP.UseVisualStyleBackColor = true;
            // 
            // m_chkbVoicemail
            // 
            this.m_chkbVoicemail.AutoSize = true;
            this.m_chkbVoicemail.Location = new System.Drawing.Point(12, 21);
            this.m_chkbVoicemail.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbVoicemail.Name = "m_chkbVoicemail";
            this.m_chkbVoicemail.Size = new System.Drawing.Size(88, 21);
            this.m_chkbVoicemail.TabIndex = 0;
            this.m_chkbVoicemail.Text = "voicemail";
            this.m_chkbVoicemail.UseVisualStyleBackColor = true;
            this.m_chkbVoicemail.CheckedChanged += new System.EventHandler(this.m_chkbVoicemail_CheckedChanged);
            // 
            // m_rbQsig
            // 
            this.m_rbQsig.AutoSize = true;
            this.m_rbQsig.Location = new System.Drawing.Point(108, 21);
            this.m_rbQsig.Margin = new System.Windows.Forms.Padding(4);
            this.m_rbQsig.Name = "m_rbQsig";
            this.m_rbQsig.Size = new System.Drawing.Size(63, 21);
            this.m_rbQsig.TabIndex = 7;
            this.m_rbQsig.TabStop = true;
            this.m_rbQsig.Text = "QSIG";
            this.m_rbQsig.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_chkbUncEnhFwd);
            this.groupBox1.Controls.Add(this.m_chkbCndEnhFwd);
            this.groupBox1.Location = new System.Drawing.Point(8, 118);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(267, 43);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Enhanced Call Forwarding";
            // 
            // m_chkbUncEnhFwd
            // 
            this.m_chkbUncEnhFwd.AutoSize = true;
            this.m_chkbUncEnhFwd.Location = new System.Drawing.Point(12, 21);
            this.m_chkbUncEnhFwd.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbUncEnhFwd.Name = "m_chkbUncEnhFwd";
            this.m_chkbUncEnhFwd.Size = new System.Drawing.Size(116, 21);
            this.m_chkbUncEnhFwd.TabIndex = 14;
            this.m_chkbUncEnhFwd.Text = "Unconditional";
            this.m_chkbUncEnhFwd.UseVisualStyleBackColor = true;
            // 
            // m_chkbCndEnhFwd
            // 
            this.m_chkbCndEnhFwd.AutoSize = true;
            this.m_chkbCndEnhFwd.Location = new System.Drawing.Point(141, 21);
            this.m_chkbCndEnhFwd.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbCndEnhFwd.Name = "m_chkbCndEnhFwd";
            this.m_chkbCndEnhFwd.Size = new System.Drawing.Size(98, 21);
            this.m_chkbCndEnhFwd.TabIndex = 10;
            this.m_chkbCndEnhFwd.Text = "No Answer";
            this.m_chkbCndEnhFwd.UseVisualStyleBackColor = true;
            // 
            // m_chkbDialIcom
            // 
            this.m_chkbDialIcom.AutoSize = true;
            this.m_chkbDialIcom.Location = new System.Drawing.Point(312, 41);
            this.m_chkbDialIcom.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbDialIcom.Name = "m_chkbDialIcom";
            this.m_chkbDialIcom.Size = new System.Drawing.Size(86, 21);
            this.m_chkbDialIcom.TabIndex = 13;
            this.m_chkbDialIcom.Text = "dial-icom";
            this.m_chkbDialIcom.UseVisualStyleBackColor = true;
            // 
            // m_chkbExclusion
            // 
            this.m_chkbExclusion.AutoSize = true;
            this.m_chkbExclusion.Location = new System.Drawing.Point(312, 82);
            this.m_chkbExclusion.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbExclusion.Name = "m_chkbExclusion";
            this.m_chkbExclusion.Size = new System.Drawing.Size(88, 21);
            this.m_chkbExclusion.TabIndex = 15;
            this.m_chkbExclusion.Text = "exclusion";
            this.m_chkbExclusion.UseVisualStyleBackColor = true;
            // 
            // m_chkbCovAns
            // 
            this.m_chkbCovAns.AutoSize = true;
            this.m_chkbCovAns.Location = new System.Drawing.Point(312, 20);
            this.m_chkbCovAns.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbCovAns.Name = "m_chkbCovAns";
            this.m_chkbCovAns.Size = new System.Drawing.Size(79, 21);
            this.m_chkbCovAns.TabIndex = 12;
            this.m_chkbCovAns.Text = "cov ans";
            this.m_chkbCovAns.UseVisualStyleBackColor = true;
            // 
            // m_chkbAcnt
            // 
            this.m_chkbAcnt.AutoSize = true;
            this.m_chkbAcnt.Location = new System.Drawing.Point(4, 41);
            this.m_chkbAcnt.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbAcnt.Name = "m_chkbAcnt";
            this.m_chkbAcnt.Size = new System.Drawing.Size(80, 21);
            this.m_chkbAcnt.TabIndex = 1;
            this.m_chkbAcnt.Text = "account";
            this.m_chkbAcnt.UseVisualStyleBackColor = true;
            // 
            // m_chkbCallrInfo
            // 
            this.m_chkbCallrInfo.AutoSize = true;
            this.m_chkbCallrInfo.Location = new System.Drawing.Point(205, 20);
            this.m_chkbCallrInfo.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbCallrInfo.Name = "m_chkbCallrInfo";
            this.m_chkbCallrInfo.Size = new System.Drawing.Size(84, 21);
            this.m_chkbCallrInfo.TabIndex = 8;
            this.m_chkbCallrInfo.Text = "callr-info";
            this.m_chkbCallrInfo.UseVisualStyleBackColor = true;
            // 
            // m_chkbCallPkup
            // 
            this.m_chkbCallPkup.AutoSize = true;
            this.m_chkbCallPkup.Location = new System.Drawing.Point(205, 62);
            this.m_chkbCallPkup.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbCallPkup.Name = "m_chkbCallPkup";
            this.m_chkbCallPkup.Size = new System.Drawing.Size(87, 21);
            this.m_chkbCallPkup.TabIndex = 10;
            this.m_chkbCallPkup.Text = "call-pkup";
            this.m_chkbCallPkup.UseVisualStyleBackColor = true;
            // 
            // m_chkbAutoCback
            // 
            this.m_chkbAutoCback.AutoSize = true;
            this.m_chkbAutoCback.Location = new System.Drawing.Point(4, 62);
            this.m_chkbAutoCback.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbAutoCback.Name = "m_chkbAutoCback";
            this.m_chkbAutoCback.Size = new System.Drawing.Size(100, 21);
            this.m_chkbAutoCback.TabIndex = 2;
            this.m_chkbAutoCback.Text = "auto-cback";
            this.m_chkbAutoCback.UseVisualStyleBackColor = true;
            // 
            // m_chkbAbbrDial
            // 
            this.m_chkbAbbrDial.AutoSize = true;
            this.m_chkbAbbrDial.Location = new System.Drawing.Point(4, 20);
            this.m_chkbAbbrDial.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbAbbrDial.Name = "m_chkbAbbrDial";
            this.m_chkbAbbrDial.Size = new System.Drawing.Size(85, 21);
            this.m_chkbAbbrDial.TabIndex = 0;
            this.m_chkbAbbrDial.Text = "abbr dial";
            this.m_chkbAbbrDial.UseVisualStyleBackColor = true;
            // 
            // m_chkbCallpark
            // 
            this.m_chkbCallpark.AutoSize = true;
            this.m_chkbCallpark.Location = new System.Drawing.Point(205, 41);
            this.m_chkbCallpark.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbCallpark.Name = "m_chkbCallpark";
            this.m_chkbCallpark.Size = new System.Drawing.Size(84, 21);
            this.m_chkbCallpark.TabIndex = 9;
            this.m_chkbCallpark.Text = "call-park";
            this.m_chkbCallpark.UseVisualStyleBackColor = true;
            // 
            // m_chkbCallfwd
            // 
            this.m_chkbCallfwd.AutoSize = true;
            this.m_chkbCallfwd.Location = new System.Drawing.Point(112, 82);
            this.m_chkbCallfwd.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbCallfwd.Name = "m_chkbCallfwd";
            this.m_chkbCallfwd.Size = new System.Drawing.Size(77, 21);
            this.m_chkbCallfwd.TabIndex = 7;
            this.m_chkbCallfwd.Text = "call-fwd";
            this.m_chkbCallfwd.UseVisualStyleBackColor = true;
            // 
            // m_bDeselectAll
            // 
            this.m_bDeselectAll.Location = new System.Drawing.Point(603, 77);
            this.m_bDeselectAll.Margin = new System.Windows.Forms.Padding(4);
            this.m_bDeselectAll.Name = "m_bDeselectAll";
            this.m_bDeselectAll.Size = new System.Drawing.Size(100, 28);
            this.m_bDeselectAll.TabIndex = 17;
            this.m_bDeselectAll.Text = "De-select All";
            this.m_bDeselectAll.UseVisualStyleBackColor = true;
            this.m_bDeselectAll.Click += new System.EventHandler(this.m_bDeselectAll_Click);
            // 
            // m_bSelectAll
            // 
            this.m_bSelectAll.Location = new System.Drawing.Point(603, 41);
            this.m_bSelectAll.Margin = new System.Windows.Forms.Padding(4);
            this.m_bSelectAll.Name = "m_bSelectAll";
            this.m_bSelectAll.Size = new System.Drawing.Size(100, 28);
            this.m_bSelectAll.TabIndex = 16;
            this.m_bSelectAll.Text = "Select All";
            this.m_bSelectAll.UseVisualStyleBackColor = true;
            this.m_bSelectAll.Click += new System.EventHandler(this.m_bSelectAll_Click);
            // 
            // m_chkbAutoDial
            // 
            this.m_chkbAutoDial.AutoSize = true;
            this.m_chkbAutoDial.Location = new System.Drawing.Point(4, 82);
            this.m_chkbAutoDial.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbAutoDial.Name = "m_chkbAutoDial";
            this.m_chkbAutoDial.Size = new System.Drawing.Size(80, 21);
            this.m_chkbAutoDial.TabIndex = 3;
            this.m_chkbAutoDial.Text = "autodial";
            this.m_chkbAutoDial.UseVisualStyleBackColor = true;
            // 
            // m_chkbBrdgAppr
            // 
            this.m_chkbBrdgAppr.AutoSize = true;
            this.m_chkbBrdgAppr.Location = new System.Drawing.Point(112, 20);
            this.m_chkbBrdgAppr.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbBrdgAppr.Name = "m_chkbBrdgAppr";
            this.m_chkbBrdgAppr.Size = new System.Drawing.Size(93, 21);
            this.m_chkbBrdgAppr.TabIndex = 4;
            this.m_chkbBrdgAppr.Text = "brdg-appr";
            this.m_chkbBrdgAppr.UseVisualStyleBackColor = true;
            // 
            // m_chkbCallAppr
            // 
            this.m_chkbCallAppr.AutoSize = true;
            this.m_chkbCallAppr.Location = new System.Drawing.Point(112, 62);
            this.m_chkbCallAppr.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbCallAppr.Name = "m_chkbCallAppr";
            this.m_chkbCallAppr.Size = new System.Drawing.Size(85, 21);
            this.m_chkbCallAppr.TabIndex = 6;
            this.m_chkbCallAppr.Text = "call-appr";
            this.m_chkbCallAppr.UseVisualStyleBackColor = true;
            // 
            // m_chkbNoHldConf
            // 
            this.m_chkbNoHldConf.AutoSize = true;
            this.m_chkbNoHldConf.Location = new System.Drawing.Point(413, 82);
            this.m_chkbNoHldConf.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkbNoHldConf.Name = "m_chkbNoHldConf";
            this.m_chkbNoHldConf.Size = new System.Drawing.Size(100, 21);
            this.m_chkbNoHldConf.TabIndex = 21;
            this.m_chkbNoHldConf.Text = "no hld conf";
            this.m_chkbNoHldConf.UseVisualStyleBackColor = true;
            // 
            // OptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 477);
            this.Controls.Add(this.groupBoxBtnMap);
            this.Controls.Add(this.m_groupBoxStation);
            this.Controls.Add(this.mBasePanel);
            this.Controls.Add(this.m_groupBoxTable);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "Nortel Migration Tool";
            this.Load += new System.EventHandler(this.OptionForm_Load);
            this.m_groupBoxTable.ResumeLayout(false);
            this.m_groupBoxTable.PerformLayout();
            this.m_groupBoxStation.ResumeLayout(false);
            this.m_groupBoxStation.PerformLayout();
            this.mButtonPanel.ResumeLayout(false);
            this.mBasePanel.ResumeLayout(false);
            this.groupBoxBtnMap.ResumeLayout(false);
            this.groupBoxBtnMap.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
