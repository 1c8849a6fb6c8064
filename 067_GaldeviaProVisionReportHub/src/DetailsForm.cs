/*
 * Dialog that shows a report's cover-page, name, customer and note settings. The controls are
 * filled from a DetailsData when the form loads, and the results are read back through read-only
 * properties that return the controls' current state. The DetailsData capability flags decide
 * which control groups are visible. The cover-page check box decides whether the controls that
 * depend on it are enabled. Help opens on a separate thread, from either the Help button or the F1
 * key, using paths taken from Config.
 */
using Galdevia.ProVision.ReportHub.Model;
using Galdevia.ProVision.Common.CommonUI;
using System.Threading;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galdevia.ProVision.ReportHub
{
	/// <summary>
	/// Summary description for DetailsForm.
	/// </summary>
	public class DetailsForm : Form
	{
		/// <summary>
		/// Each property reads its control directly, so callers see the user's edits rather than
		/// the values in m_data, which this form only reads.
		/// </summary>
		public bool CoverPage
		{
			get
			{
				return m_checkBoxCoverPage.Checked;
			}
		}
		public bool CoverPageLast
		{
			get
			{
				return m_radioButtonLastPage.Checked;
			}
		}
		public string ReportName
		{
			get
			{
				return m_textBoxName.Text;
			}
		}
		public string CustomerName
		{
			get
			{
				return m_textBoxCustomer.Text;
			}
		}
		public string Note
		{
			get
			{
				return m_textBoxNote.Text;
			}
		}

		private System.ComponentModel.IContainer components;
		private CheckBox m_checkBoxCoverPage;
		private RadioButton m_radioButtonFirstPage;
		private RadioButton m_radioButtonLastPage;
		private Label m_labelName;
		private TextBox m_textBoxName;
		private Label m_labelCustomer;
		private TextBox m_textBoxCustomer;
		private Label m_labelNote;
		private TextBox m_textBoxNote;
		private Panel panel1;
		private Button m_buttonHelp;
		private Button m_buttonCancel;
		private Button m_buttonOk;
		private DetailsData m_data;
		/// <summary>
		/// Supplies the help file path, section, topic and tool name used by DisplayHelp.
		/// </summary>
		private Config mConfig;
		private Label note_location;
		private Label label_location;

		public DetailsForm(DetailsData data, Config config)
		{
			m_data = data;
            mConfig = config;

			InitializeComponent();
		}
		private void DetailsForm_Load(object sender, EventArgs e)
		{
			// Assigning Checked here can raise CheckedChanged before the explicit EnableControls
			// call below, which then sets the final enabled state.
			m_checkBoxCoverPage.Checked = m_data.CoverPage;
			if (m_data.CoverPageLast)
			{
				m_radioButtonLastPage.Checked = true;
			}
			else
			{
				m_radioButtonFirstPage.Checked = true;
			}
			m_textBoxCustomer.Text = m_data.CustomerName;
			m_textBoxName.Text = m_data.ReportName;
			m_textBoxNote.Text = m_data.Note;

			note_location.Hide();
			label_location.Hide();
			// This is an exact, case-sensitive string match, so every other report type keeps the
			// location note hidden.
			if (m_data.ReportType == "IPO Config Report for ACO" || m_data.ReportType == "IPO Config Report for Galdevia OneCloud Private Label")
            {
				note_location.Show();
				label_location.Show();
			}

			// When no cover page is offered, the dependent controls stay enabled. Otherwise they
			// follow the check box: for example, CanCoverPage true with the box unchecked disables
			// the page choices and the customer and note fields.
			EnableControls(!m_data.CanCoverPage || m_checkBoxCoverPage.Checked);
			DisplayCoverPageControls(m_data.CanCoverPage);
			DisplayCustomerControls(m_data.CanCustomerName);
			DisplayNoteControls(m_data.CanNote);
		}

		#region Event handlers
		/// <summary>
		/// The user can toggle this only while the check box is visible, which
		/// DisplayCoverPageControls ties to CanCoverPage.
		/// </summary>
		private void m_checkBoxCoverPage_CheckedChanged(object sender, EventArgs e)
		{
			EnableControls(m_checkBoxCoverPage.Checked);
		}
		private void m_buttonHelp_Click(object sender, EventArgs e)
		{
			// Help runs on its own thread so the dialog stays responsive while the help window
			// opens.
			new Thread(DisplayHelp).Start();
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Display help window on key F1.
			if (keyData == Keys.F1)
			{
				new Thread(DisplayHelp).Start();
				// Returning true marks F1 as handled, so it is not passed on to the focused
				// control.
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

		#region Private helpers
		/// <summary>
		/// Covers the page-position choices and the customer and note fields with their labels. The
		/// name box and its label are never disabled here.
		/// </summary>
		private void EnableControls(bool bEnable)
		{
			m_radioButtonLastPage.Enabled = bEnable;
			m_radioButtonFirstPage.Enabled = bEnable;
			m_textBoxCustomer.Enabled = bEnable;
			m_textBoxNote.Enabled = bEnable;
			m_labelNote.Enabled = bEnable;
			m_labelCustomer.Enabled = bEnable;
		}
		private void DisplayCoverPageControls(bool bVisable)
		{
			m_radioButtonLastPage.Visible = bVisable;
			m_radioButtonFirstPage.Visible = bVisable;
			m_checkBoxCoverPage.Visible = bVisable;
		}
		private void DisplayCustomerControls(bool bVisable)
		{
			m_textBoxCustomer.Visible = bVisable;
			m_labelCustomer.Visible = bVisable;
		}
		private void DisplayNoteControls(bool bVisable)
		{
			m_textBoxNote.Visible = bVisable;
			m_labelNote.Visible = bVisable;
		}
		private void DisplayHelp()
		{			
			// The topic is built as section, a slash, then topic. For example, "Main" and
			// "Details" give "Main/Details".
			WindowHelper.DisplayHelpFile(
				null,			
				mConfig.HelpPath,		
				HelpNavigator.Topic,	
				System.String.Concat(mConfig.HelpMainSection, "/", mConfig.HelpDetailsTopic),
				mConfig.ToolName);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailsForm));
            this.m_checkBoxCoverPage = new System.Windows.Forms.CheckBox();
            this.m_radioButtonFirstPage = new System.Windows.Forms.RadioButton();
            this.m_radioButtonLastPage = new System.Windows.Forms.RadioButton();
            this.m_labelName = new System.Windows.Forms.Label();
            this.m_textBoxName = new System.Windows.Forms.TextBox();
            this.m_labelCustomer = new System.Windows.Forms.Label();
            this.m_textBoxCustomer = new System.Windows.Forms.TextBox();
            this.m_labelNote = new System.Windows.Forms.Label();
            this.m_textBoxNote = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonOk = new System.Windows.Forms.Button();
            this.note_location = new System.Windows.Forms.Label();
            this.label_location = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_checkBoxCoverPage
            // 
            this.m_checkBoxCoverPage.AutoSize = true;
            this.m_checkBoxCoverPage.Location = new System.Drawing.Point(18, 18);
            this.m_checkBoxCoverPage.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_checkBoxCoverPage.Name = "m_checkBoxCoverPage";
            this.m_checkBoxCoverPage.Size = new System.Drawing.Size(117, 24);
            this.m_checkBoxCoverPage.TabIndex = 0;
            this.m_checkBoxCoverPage.Text = "&Cover Page";
            this.m_checkBoxCoverPage.UseVisualStyleBackColor = true;
            this.m_checkBoxCoverPage.CheckedChanged += new System.EventHandler(this.m_checkBoxCoverPage_CheckedChanged);
            // 
            // m_radioButtonFirstPage
            // 
            this.m_radioButtonFirstPage.AutoSize = true;
            this.m_radioButtonFirstPage.Location = new System.Drawing.Point(51, 55);
            this.m_radioButtonFirstPage.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_radioButtonFirstPage.Name = "m_radioButtonFirstPage";
            this.m_radioButtonFirstPage.Size = new System.Drawing.Size(106, 24);
            this.m_radioButtonFirstPage.TabIndex = 1;
            this.m_radioButtonFirstPage.TabStop = true;
            this.m_radioButtonFirstPage.Text = "&First Page";
            this.m_radioButtonFirstPage.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonLastPage
            // 
            this.m_radioButtonLastPage.AutoSize = true;
            this.m_radioButtonLastPage.Location = new System.Drawing.Point(51, 92);
            this.m_radioButtonLastPage.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_radioButtonLastPage.Name = "m_radioButtonLastPage";
            this.m_radioButtonLastPage.Size = new System.Drawing.Size(106, 24);
            this.m_radioButtonLastPage.TabIndex = 2;
            this.m_radioButtonLastPage.TabStop = true;
            this.m_radioButtonLastPage.Text = "&Last Page";
            this.m_radioButtonLastPage.UseVisualStyleBackColor = true;
            // 
            // m_labelName
            // 
            this.m_labelName.AutoSize = true;
            this.m_labelName.Location = new System.Drawing.Point(51, 135);
            this.m_labelName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelName.Name = "m_labelName";
            this.m_labelName.Size = new System.Drawing.Size(55, 20);
            this.m_labelName.TabIndex = 3;
            this.m_labelName.Text = "&Name:";
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxName.Location = new System.Drawing.Point(171, 131);
            this.m_textBoxName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_textBoxName.MaxLength = 100;
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.Size = new System.Drawing.Size(476, 26);
            this.m_textBoxName.TabIndex = 4;
            // 
            // m_labelCustomer
            // 
            this.m_labelCustomer.AutoSize = true;
            this.m_labelCustomer.Location = new System.Drawing.Point(51, 177);
            this.m_labelCustomer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelCustomer.Name = "m_labelCustomer";
            this.m_labelCustomer.Size = new System.Drawing.Size(78, 20);
            this.m_labelCustomer.TabIndex = 5;
            this.m_labelCustomer.Text = "C&ustomer";
            // 
            // m_textBoxCustomer
            // 
            this.m_textBoxCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxCustomer.Location = new System.Drawing.Point(171, 172);
            this.m_textBoxCustomer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_textBoxCustomer.Name = "m_textBoxCustomer";
            this.m_textBoxCustomer.Size = new System.Drawing.Size(476, 26);
            this.m_textBoxCustomer.TabIndex = 6;
            // 
            // m_labelNote
            // 
            this.m_labelNote.AutoSize = true;
            this.m_labelNote.Location = new System.Drawing.Point(47, 230);
            this.m_labelNote.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelNote.Name = "m_labelNote";
            this.m_labelNote.Size = new System.Drawing.Size(47, 20);
            this.m_labelNote.TabIndex = 7;
            this.m_labelNote.Text = "N&ote:";
            // 
            // m_textBoxNote
            // 
            this.m_textBoxNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxNote.Location = new System.Drawing.Point(51, 255);
            this.m_textBoxNote.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_textBoxNote.Multiline = true;
            this.m_textBoxNote.Name = "m_textBoxNote";
            this.m_textBoxNote.Size = new System.Drawing.Size(596, 278);
            this.m_textBoxNote.TabIndex = 8;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.m_buttonHelp);
            this.panel1.Controls.Add(this.m_buttonCancel);
            this.panel1.Controls.Add(this.m_buttonOk);
            this.panel1.Location = new System.Drawing.Point(56, 543);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(594, 65);
            this.panel1.TabIndex = 9;
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_buttonHelp.Location = new System.Drawing.Point(321, 25);
            this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(112, 35);
            this.m_buttonHelp.TabIndex = 2;
            this.m_buttonHelp.Text = "Help";
            this.m_buttonHelp.UseVisualStyleBackColor = true;
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(200, 25);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(112, 35);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.Location = new System.Drawing.Point(78, 25);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Size = new System.Drawing.Size(112, 35);
            this.m_buttonOk.TabIndex = 0;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.UseVisualStyleBackColor = true;
            // 
            // note_location
            // 
            this.note_location.AutoSize = true;
            this.note_location.Location = new System.Drawing.Point(93, 210);
            this.note_location.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.note_location.Name = "note_location";
            this.note_location.Size = new System.Drawing.Size(528, 20);
            this.note_location.TabIndex = 10;
            this.note_location.Text = "The report will be saved under the same directory as of IPO Config csv file.";
            // 
            // label_location
            // 
            this.label_location.AutoSize = true;
            this.label_location.Location = new System.Drawing.Point(51, 210);
            this.label_location.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_location.Name = "label_location";
            this.label_location.Size = new System.Drawing.Size(47, 20);
            this.label_location.TabIndex = 11;
            this.label_location.Text = "N&ote:";
            // 
            // DetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(668, 626);
            this.Controls.Add(this.label_location);
            this.Controls.Add(this.note_location);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_textBoxNote);
            this.Controls.Add(this.m_labelNote);
            this.Controls.Add(this.m_textBoxCustomer);
            this.Controls.Add(this.m_labelCustomer);
            this.Controls.Add(this.m_textBoxName);
            this.Controls.Add(this.m_labelName);
            this.Controls.Add(this.m_radioButtonLastPage);
            this.Controls.Add(this.m_radioButtonFirstPage);
            this.Controls.Add(this.m_checkBoxCoverPage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(680, 581);
            this.Name = "DetailsForm";
            this.Text = "Report Details";
            this.Load += new System.EventHandler(this.DetailsForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
