/*
 * Asks, before a project is archived, whether stored passwords should go into the archive, and
 * records the user's standing choices in the shared password settings on CommonMainForm. The
 * constructor picks one of two message and check-box text pairs from bSavePasswords. Assigning the
 * message fires the label's TextChanged handler, which derives RemovePasswords from the message
 * shown. When the dialog closes, whichever way it closes, both check boxes are written back
 * through SavePasswords and WarnPasswords. Help opens on a separate thread that reads the dialog's
 * help properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// Summary description for ArchiveWarning.
	/// </summary>
	public class ArchiveWarning : System.Windows.Forms.Form
	{
		#region Framework attributes

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Picture control containing the warning icon
		/// </summary>
		protected System.Windows.Forms.PictureBox m_pictureWarning;
		#endregion

		#region Controls intiailized by msgbox parameters
		/// <summary>
		/// String to help parent
		/// </summary>
		public const string LABEL_ARCHIVE_WARNING_SAVE = "You have selected to save passwords with the archived project.\n" + 
			"Passwords imbedded in the archive are not secure and will be available \n" + 
			"to a peer you share the archive with. \n\n" + 
			"Do you want to save passwords with the archived project?\n\n" +
			"Selecting No will remove passwords before archiving the project.";

		/// <summary>
		/// String to help parent
		/// </summary>
		public const string LABEL_ARCHIVE_WARNING_DROP = "You have selected not to save passwords with the archived project.\n" + 
			"Passwords imbedded in the archive are not secure and if saved will \n" +
			"be available to a peer you share the archive with. \n\n" + 
			"Do you want to remove passwords before archiving the project?\n\n" + 
			"Selecting No will save passwords with the archived project.";

		/// <summary>
		/// String to help parent
		/// </summary>
		public const string CHKBOX_SAVE_PASSWORD_ON = "Always &remove passwords when archiving the project.";

		/// <summary>
		/// String to help parent
		/// </summary>
		public const string CHKBOX_SAVE_PASSWORD_OFF = "Always &save passwords when archiving the project.";
		/// <summary>
		/// DisplayHelp uses this topic when the dialog asks about saving passwords and the next one
		/// when it asks about removing them.
		/// </summary>
		private const string SAVE_PASSWORDS_HELP_TOPIC = "Archive_Warning_Dialog_Default_Option_Set_to_Save_Passwords.htm";
		private const string REMOVE_PASSWORDS_HELP_TOPIC = "Archive_Warning_Dialog_Default_Option_Set_to_Remove_Passwords.htm";
		/// <summary>
		/// Help location, section and tool name are set only by the parameterized constructor; the
		/// protected default constructor leaves them null.
		/// </summary>
		private string m_helpPath;
		private string m_helpMainSection;
		private string m_abbrevToolName;
		/// <summary>
		/// True only while the warning label shows LABEL_ARCHIVE_WARNING_DROP; the label's
		/// TextChanged handler keeps it in step.
		/// </summary>
		private bool m_removePswds;
		/// <summary>
		/// Yes is the accept button and No the cancel button, so in a modal display Enter returns
		/// DialogResult.Yes and Escape returns DialogResult.No.
		/// </summary>
		private System.Windows.Forms.Button m_btnYes;
		private System.Windows.Forms.Button m_btnNo;
		
		/// <summary>
		/// Check box indicating remove passwords form archive
		/// </summary>
		public System.Windows.Forms.CheckBox m_chkBoxPassword;
		/// <summary>
		/// User warning message
		/// </summary>
		public System.Windows.Forms.Label m_labelArchiveWarning;
		/// <summary>
		/// Check box indicating display this message again
		/// </summary>
		public System.Windows.Forms.CheckBox m_chkBoxWarning;
		/// <summary>
		/// Available to display text of where to change options
		/// </summary>
		public System.Windows.Forms.Label m_labelMoreInfo;
		private System.Windows.Forms.Button m_buttonHelp;
		#endregion

		#region Constructors

		/// <summary>
		/// Paramterized constructor
		/// </summary>
		public ArchiveWarning(string helpPath, string helpMainSection, 
			string abbrevToolName, bool bSavePasswords)
		{
			// Must come first because the assignments below need its controls; the label's
			// TextChanged handler is attached after its placeholder text is set, so it first fires
			// on the assignment below.
			InitializeComponent();

			//Set label text and check box text based on the password flag 
			if (bSavePasswords)
			{
				// Save case: the check box offers "Always remove", and this message leaves
				// RemovePasswords false.
				m_labelArchiveWarning.Text = LABEL_ARCHIVE_WARNING_SAVE;
				m_chkBoxPassword.Text = CHKBOX_SAVE_PASSWORD_ON;
			}
			else
			{
				// Drop case: through the TextChanged handler this assignment makes RemovePasswords
				// true.
				m_labelArchiveWarning.Text = LABEL_ARCHIVE_WARNING_DROP;
				m_chkBoxPassword.Text = CHKBOX_SAVE_PASSWORD_OFF;
			}

			m_helpPath = helpPath;
			m_helpMainSection = helpMainSection;
			m_abbrevToolName = abbrevToolName;
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		protected ArchiveWarning()
		{
			// Leaves the message at its "{0}" placeholder, RemovePasswords false and the help
			// fields null.
			InitializeComponent();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Abbreviated Tool Name
		/// </summary>
		public string AbbrevToolName
		{
			get

			{
				return m_abbrevToolName;
			}
		}

		/// <summary>
		/// Help main section property
		/// </summary>
		public string HelpMainSection
		{

			get

			{
				return m_helpMainSection;
			}

		}
		/// <summary>
		/// Directory where help files are installed
		/// </summary>
		public string HelpPath
		{
			get

			{
				return m_helpPath;
			}

		}

		/// <summary>
		/// Is Remove Passwords
		/// </summary>
		public bool RemovePasswords
		{
			get
			{
				return m_removePswds;
			}
		}
		/// <summary>
		/// Accessor for SavePasswords in Common Window
		/// </summary>
		protected virtual bool SavePasswords
		{
			get
			{
				// Reads a shared setting, so every dialog instance sees the value the last one
				// wrote; derived classes can override this to store it elsewhere.
				return CommonMainForm.SavePasswords;
			}
			set
			{
				CommonMainForm.SavePasswords = value;
			}
		}

		/// <summary>
		/// Accessor for WarnPasswords in Common Window
		/// </summary>
		protected virtual bool WarnPasswords
		{
			get
			{
				return CommonMainForm.WarnPasswords;
			}
			set
			{
				CommonMainForm.WarnPasswords = value;
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Event handler for clolsing the dialog box
		/// </summary>
		private void ArchiveWarning_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The check box always offers the opposite of the current default, so checking it
			// flips the shared flag; with SavePasswords true the box reads "Always remove", and
			// checking it sets SavePasswords to false.
			if(m_chkBoxPassword.Checked)
				SavePasswords = !SavePasswords;

			// The warning box starts checked, so the shared flag stays true unless the user
			// unchecks it.
			WarnPasswords = m_chkBoxWarning.Checked;
		}

		/// <summary>
		/// Invoke help file
		/// </summary>
		private static void DisplayHelp(object archDlg)
		{
			// Runs on the thread started by the Help button and only reads values the dialog
			// stored.
			ArchiveWarning dlg = (ArchiveWarning)archDlg;

			// The topic follows the message shown: the remove topic when RemovePasswords is true.
			string helpTopic = dlg.RemovePasswords ? REMOVE_PASSWORDS_HELP_TOPIC : SAVE_PASSWORDS_HELP_TOPIC;

			// Exact, case-sensitive match. Only "CMS_FCE" joins section and topic with an
			// underscore; every other section uses a slash, so "TMT" with removal gives
			// "TMT/Archive_Warning_Dialog_Default_Option_Set_to_Remove_Passwords.htm".
			if (dlg.HelpMainSection.Equals("CMS_FCE"))
			{
				WindowHelper.DisplayHelpFile(
					null, 
					dlg.HelpPath,
					HelpNavigator.Topic, 
					// The HelpMainSection is used in conjunction with the help topic ID generated
					// by the WebWorks Help system (e.g. TMT/TMT_780 or CMS_FCE_1.0_Patch1/CMS_FCE_550)
					dlg.HelpMainSection + "_" + helpTopic, 
					dlg.AbbrevToolName);
			}
			else
			{
				WindowHelper.DisplayHelpFile(
					null,
					dlg.HelpPath,
					HelpNavigator.Topic, 
					// The HelpMainSection is used in conjunction with the help topic ID generated
					// by the WebWorks Help system (e.g. TMT/TMT_780 or CMS_FCE_1.0_Patch1/CMS_FCE_550)
					dlg.HelpMainSection + "/" + helpTopic, 
					dlg.AbbrevToolName);
			}
		}

		/// <summary>
		/// Event handler when help button is clicked
		/// </summary>
		private void m_buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Shows help on its own thread with this dialog as the argument, so the click handler
			// returns without waiting for the help display.
			Thread helpThread = new Thread(new ParameterizedThreadStart(ArchiveWarning.DisplayHelp));

			// start the thread
			helpThread.Start(this);
		}

		private void m_labelArchiveWarning_TextChanged(object sender, System.EventArgs e)
		{
			// Compares the whole text with the drop message, so any other text, including the
			// "{0}" placeholder, means passwords are kept.
			m_removePswds = m_labelArchiveWarning.Text == LABEL_ARCHIVE_WARNING_DROP;
		}
		#endregion //Event Handlers
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components here, so it stays null and this
				// check keeps Dispose from throwing.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_pictureWarning = new System.Windows.Forms.PictureBox();
            this.m_chkBoxPassword = new System.Windows.Forms.CheckBox();
            this.m_chkBoxWarning = new System.Windows.Forms.CheckBox();
            this.m_btnYes = new System.Windows.Forms.Button();
            this.m_btnNo = new System.Windows.Forms.Button();
            this.m_labelArchiveWarning = new System.Windows.Forms.Label();
            this.m_labelMoreInfo = new System.Windows.Forms.Label();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pictureWarning
            // 
            this.m_pictureWarning.Image = global::Galdevia.ProVision.Common.CommonUI.Properties.Resources.warning;
            this.m_pictureWarning.Location = new System.Drawing.Point(11, 24);
            this.m_pictureWarning.Name = "m_pictureWarning";
            this.m_pictureWarning.Size = new System.Drawing.Size(34, 35);
            this.m_pictureWarning.TabIndex = 0;
            this.m_pictureWarning.TabStop = false;
            // 
            // m_chkBoxPassword
            // 
            this.m_chkBoxPassword.AutoSize = true;
            this.m_chkBoxPassword.Location = new System.Drawing.Point(36, 142);
            this.m_chkBoxPassword.Name = "m_chkBoxPassword";
            this.m_chkBoxPassword.Size = new System.Drawing.Size(40, 17);
            this.m_chkBoxPassword.TabIndex = 1;
            this.m_chkBoxPassword.Text = "{0}";
            this.m_chkBoxPassword.UseVisualStyleBackColor = true;
            // 
            // m_chkBoxWarning
            // 
            this.m_chkBoxWarning.AutoSize = true;
            this.m_chkBoxWarning.Checked = true;
            this.m_chkBoxWarning.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkBoxWarning.Location = new System.Drawing.Point(36, 165);
            this.m_chkBoxWarning.Name = "m_chkBoxWarning";
            this.m_chkBoxWarning.Size = new System.Drawing.Size(161, 17);
            this.m_chkBoxWarning.TabIndex = 2;
            this.m_chkBoxWarning.Text = "Show me this &warning again.";
            this.m_chkBoxWarning.UseVisualStyleBackColor = true;
            // 
            // m_btnYes
            // 
            this.m_btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_btnYes.Location = new System.Drawing.Point(207, 247);
            this.m_btnYes.Name = "m_btnYes";
            this.m_btnYes.Size = new System.Drawing.Size(80, 25);
            this.m_btnYes.TabIndex = 4;
            this.m_btnYes.Text = "&Yes";
            this.m_btnYes.UseVisualStyleBackColor = true;
            // 
            // m_btnNo
            // 
            this.m_btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_btnNo.Location = new System.Drawing.Point(293, 247);
            this.m_btnNo.Name = "m_btnNo";
            this.m_btnNo.Size = new System.Drawing.Size(80, 25);
            this.m_btnNo.TabIndex = 5;
            this.m_btnNo.Text = "&No";
            this.m_btnNo.UseVisualStyleBackColor = true;
            // 
            // m_labelArchiveWarning
            // 
            this.m_labelArchiveWarning.AutoSize = true;
            this.m_labelArchiveWarning.Location = new System.Drawing.Point(55, 24);
            this.m_labelArchiveWarning.Name = "m_labelArchiveWarning";
            this.m_labelArchiveWarning.Size = new System.Drawing.Size(21, 13);
            this.m_labelArchiveWarning.TabIndex = 0;
            this.m_labelArchiveWarning.Text = "{0}";
            this.m_labelArchiveWarning.TextChanged += new System.EventHandler(this.m_labelArchiveWarning_TextChanged);
            // 
            // m_labelMoreInfo
            // 
            this.m_labelMoreInfo.AutoSize = true;
            this.m_labelMoreInfo.Location = new System.Drawing.Point(33, 206);
            this.m_labelMoreInfo.Name = "m_labelMoreInfo";
            this.m_labelMoreInfo.Size = new System.Drawing.Size(426, 13);
            this.m_labelMoreInfo.TabIndex = 3;
            this.m_labelMoreInfo.Text = "(You can change these at any time by selecting Tools -> Options -> Archive in Pro" +
                "Vision.)";
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Location = new System.Drawing.Point(379, 247);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(80, 25);
            this.m_buttonHelp.TabIndex = 6;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.UseVisualStyleBackColor = true;
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // ArchiveWarning
            // 
            this.AcceptButton = this.m_btnYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnNo;
            this.ClientSize = new System.Drawing.Size(484, 288);
            this.Controls.Add(this.m_buttonHelp);
            this.Controls.Add(this.m_labelMoreInfo);
            this.Controls.Add(this.m_labelArchiveWarning);
            this.Controls.Add(this.m_btnNo);
            this.Controls.Add(this.m_btnYes);
            this.Controls.Add(this.m_chkBoxWarning);
            this.Controls.Add(this.m_chkBoxPassword);
            this.Controls.Add(this.m_pictureWarning);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArchiveWarning";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Archive Warning";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ArchiveWarning_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
