/*
 * Gathers the customer name, description and two file paths, then drives the migration as a chain
 * of modal dialogs. The shared ACOMTConfig singleton carries state between them. Its name and
 * description fill the text boxes at start and are written back before any dialog runs, because
 * the reports read them from the config. Each later dialog opens only if the one before it
 * returned OK. Any exception from the chain ends in one error box.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.ACOMT.Data;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.ACOMT.UI
{
    /// <summary>
    /// The first step: the project details, the site workbook and the PCM export file. Next loads the
    /// workbook (ProcessingDialog), lets the user tick the extensions (DataDialog) and exports them
    /// (ExportDialog), all on one ACOMTDataSet.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// A window message id, fixed at construction; DefWndProc answers it instead of passing it
        /// on.
        /// </summary>
        private readonly uint mMsgId;
        private readonly ACOMTConfig mConfig;

        public MainForm(string[] args, uint msgId)
        {
            InitializeComponent();
            mConfig = ACOMTConfig.Instance;
            mMsgId = msgId;
            mCustomerNameText.Text = mConfig.CustomerName;
            mDescriptionText.Text = mConfig.Description;
        }

        protected override void DefWndProc(ref Message msg)
        {
            // A message with the id given at construction brings this window to the front.
            if (msg.Msg == mMsgId)
            {
                WindowHelper.ActivateWind(this);
                return;
            }
            base.DefWndProc(ref msg);
        }

        /// <summary>
        /// Must run before the dialogs are created. Report headers read CustomerName and
        /// Description from ACOMTConfig.Instance, not from these text boxes.
        /// </summary>
        private void OnSaveConfig()
        {
            mConfig.CustomerName = mCustomerNameText.Text;
            mConfig.Description = mDescriptionText.Text;
        }

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic,
                mConfig.HelpMainSection + "/" + mConfig.HelpMainTopic, mConfig.ToolName);
        }

        private void EnableOkButton(object sender, EventArgs e)
        {
            // Only checks that both paths are non-empty, not that the files exist. A missing
            // workbook shows up later as an exception caught in mOKButton_Click.
            mOKButton.Enabled = mWorkbookText.Text.Length > 0 && mExportText.Text.Length > 0;
        }

        private void mWorkbookBrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Excel files (*.xlsx;*.xls)|*.xlsx;*.xls|All files (*.*)|*.*";
            // Starting from the current text lets the dialog open at the file already chosen.
            dialog.FileName = mWorkbookText.Text;
            if (dialog.ShowDialog() == DialogResult.OK)
                mWorkbookText.Text = dialog.FileName;
        }

        private void mExportBrowseButton_Click(object sender, EventArgs e)
        {
            // A save dialog, since the export file is written rather than read, and it need not
            // exist yet.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            dialog.FileName = mExportText.Text;
            if (dialog.ShowDialog() == DialogResult.OK)
                mExportText.Text = dialog.FileName;
        }

        private void mOKButton_Click(object sender, EventArgs e)
        {
            try
            {
                OnSaveConfig();
                ACOMTDataSet data = new ACOMTDataSet();
                // The && short-circuits, so DataDialog is skipped when ProcessingDialog is
                // cancelled. ExportDialog's own result is ignored.
                if (new ProcessingDialog(mExportText.Text, mWorkbookText.Text, data) { SReportName = "Site Estimate Report" }.ShowDialog() == DialogResult.OK
                    && new DataDialog(data).ShowDialog() == DialogResult.OK)
                {
                    new ExportDialog(mExportText.Text, mWorkbookText.Text, data) { SReportName = "Export Report" }.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // The config was already updated by OnSaveConfig, so the typed name and
                // description are kept even when the migration fails.
                MessageBox.Show("Failed to migrate data.\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void mCancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mHelpButton_Click(object sender, EventArgs e)
        {
            // Help opens on its own thread, so the click handler returns at once.
            new Thread(DisplayHelp).Start();
        }

        #region Windows Form Designer generated code
        private Label mCustomerNameLabel;
        private TextBox mCustomerNameText;
        private Label mDescriptionLabel;
        private TextBox mDescriptionText;
        private Label mWorkbookLabel;
        private TextBox mWorkbookText;
        private Button mWorkbookBrowseButton;
        private Label mExportLabel;
        private TextBox mExportText;
        private Button mExportBrowseButton;
        private Button mOKButton;
        private Button mCancelButton;
        private Button mHelpButton;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            mCustomerNameLabel = new Label { Text = "Customer &Name:", Location = new System.Drawing.Point(12, 12), AutoSize = true };
            mCustomerNameText = new TextBox { Location = new System.Drawing.Point(12, 30), Size = new System.Drawing.Size(486, 20), MaxLength = 100 };
            mDescriptionLabel = new Label { Text = "&Description:", Location = new System.Drawing.Point(12, 58), AutoSize = true };
            mDescriptionText = new TextBox { Location = new System.Drawing.Point(12, 76), Size = new System.Drawing.Size(486, 43), Multiline = true, MaxLength = 1000 };
            mWorkbookLabel = new Label { Text = "&Site Workbook:", Location = new System.Drawing.Point(12, 130), AutoSize = true };
            mWorkbookText = new TextBox { Location = new System.Drawing.Point(12, 148), Size = new System.Drawing.Size(412, 20) };
            mWorkbookBrowseButton = new Button { Text = "&Browse...", Location = new System.Drawing.Point(432, 146), Size = new System.Drawing.Size(66, 23) };
            mExportLabel = new Label { Text = "&PCM Export File:", Location = new System.Drawing.Point(12, 178), AutoSize = true };
            mExportText = new TextBox { Location = new System.Drawing.Point(12, 196), Size = new System.Drawing.Size(412, 20) };
            mExportBrowseButton = new Button { Text = "B&rowse...", Location = new System.Drawing.Point(432, 194), Size = new System.Drawing.Size(66, 23) };
            mOKButton = new Button { Text = "&Next", Location = new System.Drawing.Point(278, 236), Size = new System.Drawing.Size(68, 23), Enabled = false };
            mCancelButton = new Button { Text = "&Cancel", Location = new System.Drawing.Point(354, 236), Size = new System.Drawing.Size(68, 23) };
            mHelpButton = new Button { Text = "&Help", Location = new System.Drawing.Point(430, 236), Size = new System.Drawing.Size(68, 23) };
            SuspendLayout();
            mWorkbookText.TextChanged += EnableOkButton;
            mExportText.TextChanged += EnableOkButton;
            mWorkbookBrowseButton.Click += mWorkbookBrowseButton_Click;
            mExportBrowseButton.Click += mExportBrowseButton_Click;
            mOKButton.Click += mOKButton_Click;
            mCancelButton.Click += mCancelButton_Click;
            mHelpButton.Click += mHelpButton_Click;
            AcceptButton = mOKButton;
            CancelButton = mCancelButton;
            ClientSize = new System.Drawing.Size(510, 271);
            Controls.AddRange(new Control[] { mCustomerNameLabel, mCustomerNameText, mDescriptionLabel, mDescriptionText,
                mWorkbookLabel, mWorkbookText, mWorkbookBrowseButton, mExportLabel, mExportText, mExportBrowseButton,
                mOKButton, mCancelButton, mHelpButton });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "MainForm";
            Text = "Galdevia Cloud Office Migration Tool";
            ResumeLayout(false);
        }
        #endregion
    }
}
