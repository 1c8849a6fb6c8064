/*
 * Edits the drawing's settings held in the shared AVTConfig instance. The constructor copies them
 * into the controls, and OK copies them back before opening a ProcessingDialog on the chosen file.
 * Cancel closes the form without writing the controls back, so edits since the last OK are
 * dropped. Help opens on a separate thread, and a window message carrying the id given to the
 * constructor brings the form forward.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.AVT.Data;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.AVT.UI
{
    /// <summary>
    /// AVT's main window: the ASCI inventory XML to draw and the settings of the drawing. OK
    /// saves them to AVTConfig and draws the inventory.
    /// </summary>
    public class AVTMainForm : Form
    {
        /// <summary>
        /// Window message id compared in DefWndProc; Program passes it in through NewMainForm.
        /// </summary>
        private readonly uint mMsgId;
        private readonly AVTConfig mConfig = AVTConfig.Instance;
        private Label mFileLabel;
        private TextBox mFileText;
        private Button mBrowseButton;
        private Label mDescriptionLabel;
        private TextBox mDescriptionText;
        private Label mCustomerNameLabel;
        private TextBox mCustomerNameText;
        private CheckBox mShowKnownNodesOnlyCheck;
        private Button mOKButton;
        private Button mCancelButton;
        private Button mHelpButton;

        public AVTMainForm(uint msgId)
        {
            // The controls must exist before the constructor fills them from the config.
            InitializeComponent();
            mMsgId = msgId;
            mFileText.Text = mConfig.FileName;
            mDescriptionText.Text = mConfig.Description;
            mCustomerNameText.Text = mConfig.CustomerName;
            mShowKnownNodesOnlyCheck.Checked = mConfig.ShowKnownNodesOnly;
        }

        /// <summary>
        /// The application's own message (a second start) brings this window to the front.
        /// </summary>
        protected override void DefWndProc(ref Message msg)
        {
            if (msg.Msg == mMsgId)
                WindowHelper.ActivateWind(this);
            else
                base.DefWndProc(ref msg);
        }

        private void OnSaveConfig()
        {
            mConfig.FileName = mFileText.Text;
            mConfig.Description = mDescriptionText.Text;
            mConfig.CustomerName = mCustomerNameText.Text;
            mConfig.ShowKnownNodesOnly = mShowKnownNodesOnlyCheck.Checked;
        }

        private void DisplayHelp()
        {
            // The topic joins section and topic with '/', so a section "Main" and a topic
            // "Start.htm" give "Main/Start.htm".
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic,
                mConfig.HelpMainSection + '/' + mConfig.HelpMainTopic, mConfig.ToolName);
        }

        private void mOKButton_Click(object sender, EventArgs e)
        {
            try
            {
                OnSaveConfig();
                // The config is written first so the dialog and any later reader of AVTConfig see
                // this form's values. An exception from either step lands in the message box, and
                // the form stays open.
                new ProcessingDialog(mConfig.FileName).ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to create a Visio diagram.\n" + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void mBrowseButton_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current text, and the text changes only when the user
            // confirms with OK.
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "ASCI inventory (*.xml)|*.xml|All files (*.*)|*.*", FileName = mFileText.Text })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    mFileText.Text = dialog.FileName;
            }
        }

        private void mCancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mHelpButton_Click(object sender, EventArgs e)
        {
            // DisplayHelp runs on a new thread rather than on the form's own thread.
            new Thread(DisplayHelp).Start();
        }

        private void InitializeComponent()
        {
            this.mFileLabel = new Label();
            this.mFileText = new TextBox();
            this.mBrowseButton = new Button();
            this.mDescriptionLabel = new Label();
            this.mDescriptionText = new TextBox();
            this.mCustomerNameLabel = new Label();
            this.mCustomerNameText = new TextBox();
            this.mShowKnownNodesOnlyCheck = new CheckBox();
            this.mOKButton = new Button();
            this.mCancelButton = new Button();
            this.mHelpButton = new Button();
            this.SuspendLayout();
            // 
            // mFileLabel
            // 
            this.mFileLabel.Location = new Point(12, 12);
            this.mFileLabel.Name = "mFileLabel";
            this.mFileLabel.Size = new Size(380, 18);
            this.mFileLabel.Text = "ASCI inventory XML file:";
            // 
            // mFileText
            // 
            this.mFileText.Location = new Point(12, 32);
            this.mFileText.Name = "mFileText";
            this.mFileText.Size = new Size(300, 20);
            this.mFileText.TabIndex = 0;
            // 
            // mBrowseButton
            // 
            this.mBrowseButton.Location = new Point(318, 30);
            this.mBrowseButton.Name = "mBrowseButton";
            this.mBrowseButton.Size = new Size(75, 23);
            this.mBrowseButton.TabIndex = 1;
            this.mBrowseButton.Text = "&Browse...";
            this.mBrowseButton.Click += new EventHandler(this.mBrowseButton_Click);
            // 
            // mDescriptionLabel
            // 
            this.mDescriptionLabel.Location = new Point(12, 62);
            this.mDescriptionLabel.Name = "mDescriptionLabel";
            this.mDescriptionLabel.Size = new Size(380, 18);
            this.mDescriptionLabel.Text = "Description:";
            // 
            // mDescriptionText
            // 
            this.mDescriptionText.Location = new Point(12, 82);
            this.mDescriptionText.Name = "mDescriptionText";
            this.mDescriptionText.Size = new Size(381, 20);
            this.mDescriptionText.TabIndex = 2;
            // 
            // mCustomerNameLabel
            // 
            this.mCustomerNameLabel.Location = new Point(12, 112);
            this.mCustomerNameLabel.Name = "mCustomerNameLabel";
            this.mCustomerNameLabel.Size = new Size(380, 18);
            this.mCustomerNameLabel.Text = "Customer Name:";
            // 
            // mCustomerNameText
            // 
            this.mCustomerNameText.Location = new Point(12, 132);
            this.mCustomerNameText.MaxLength = 100;
            this.mCustomerNameText.Name = "mCustomerNameText";
            this.mCustomerNameText.Size = new Size(381, 20);
            this.mCustomerNameText.TabIndex = 3;
            // 
            // mShowKnownNodesOnlyCheck
            // 
            this.mShowKnownNodesOnlyCheck.Location = new Point(12, 162);
            this.mShowKnownNodesOnlyCheck.Name = "mShowKnownNodesOnlyCheck";
            this.mShowKnownNodesOnlyCheck.Size = new Size(381, 20);
            this.mShowKnownNodesOnlyCheck.TabIndex = 4;
            this.mShowKnownNodesOnlyCheck.Text = "Show ASCI inventoried nodes only";
            // 
            // mOKButton
            // 
            this.mOKButton.Location = new Point(156, 200);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new Size(75, 23);
            this.mOKButton.TabIndex = 5;
            this.mOKButton.Text = "&OK";
            this.mOKButton.Click += new EventHandler(this.mOKButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.Location = new Point(237, 200);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new Size(75, 23);
            this.mCancelButton.TabIndex = 6;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.Click += new EventHandler(this.mCancelButton_Click);
            // 
            // mHelpButton
            // 
            this.mHelpButton.Location = new Point(318, 200);
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.Size = new Size(75, 23);
            this.mHelpButton.TabIndex = 7;
            this.mHelpButton.Text = "&Help";
            this.mHelpButton.Click += new EventHandler(this.mHelpButton_Click);
            // 
            // AVTMainForm
            // 
            this.AcceptButton = this.mOKButton;
            this.CancelButton = this.mCancelButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(405, 235);
            this.Controls.AddRange(new Control[] { this.mFileLabel, this.mFileText, this.mBrowseButton,
                this.mDescriptionLabel, this.mDescriptionText, this.mCustomerNameLabel, this.mCustomerNameText,
                this.mShowKnownNodesOnlyCheck, this.mOKButton, this.mCancelButton, this.mHelpButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "AVTMainForm";
            this.Text = "ASCI Visualization Tool";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
