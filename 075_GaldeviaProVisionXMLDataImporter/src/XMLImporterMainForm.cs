/*
 * Collects an import configuration and a source directory of XML files, then runs the import as a
 * chain of modal dialogs. The configuration tree is filled on load with a ".swi" filter. Only
 * configuration nodes can be selected there, and the Load button is recomputed whenever the tree
 * selection or the directory text changes. Pressing Load creates one XMLImportDataSet and hands it
 * in turn to ProcessingForm, SelectionForm and ImporterForm. Each later dialog opens only if the
 * one before it returned OK, and a warning follows whenever the data set is not marked Complete.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.XMLDataImporter.Data;
using Galdevia.ProVision.XMLDataImporter.Model;
using Galdevia.ProVision.Common.CommonData;

#endregion Using Directives

namespace Galdevia.ProVision.XMLDataImporter
{
    public class XMLImporterMainForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel mPanelReport;
        private System.Windows.Forms.GroupBox m_groupBoxReport;
        private System.Windows.Forms.Panel mPanelButtons;
        private System.Windows.Forms.Button mButtonOK;
        private System.Windows.Forms.Button mButtonCancel;
        private System.Windows.Forms.Button mButtonHelp;
        private System.Windows.Forms.Panel mPanelConfig;
        private System.Windows.Forms.Label mLabelConfig;
        private System.Windows.Forms.TreeView m_treeViewConfigs;
        private System.Windows.Forms.ImageList m_imageList;
        private System.Windows.Forms.Button m_buttonBrowse;
        private System.Windows.Forms.FolderBrowserDialog m_folderBrowserDialog;
        private System.Windows.Forms.TextBox mDirectoryText;

        public XMLImporterMainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Private Methods

        /// <summary>
        /// Returns false for an empty text box without touching the file system; otherwise the
        /// result is whether the typed text names an existing directory, so a typed but missing
        /// path keeps Load disabled.
        /// </summary>
        private bool DirectoryDefined()
        {
            if (string.IsNullOrEmpty(mDirectoryText.Text))
            {
                return false;
            }
            return Directory.Exists(mDirectoryText.Text);
        }

        ///  <summary>
        ///  Enable Ok button if directory is defined
        ///  </summary>
        private void EnableOK()
        {
            // Load is enabled only when both a configuration path and an existing directory are
            // present; for example, a valid directory with no configuration selected still gives
            // false.
            String configPath = WindowHelper.GetConfigAny(m_treeViewConfigs);
            if (!String.IsNullOrEmpty(configPath))
            {
                mButtonOK.Enabled = DirectoryDefined();
            }
            else
            {
                mButtonOK.Enabled = false;
            }
        }

        private void DisplayHelp()
        {
            // The help topic is addressed as section and topic joined by a slash, and no parent
            // window is passed.
            WindowHelper.DisplayHelpFile(null, Config.HelpPath, HelpNavigator.Topic, Config.HelpMainSection + "/" + Config.HelpMainTopic, Config.ToolName);
        }

        #endregion Private Methods

        #region Event Handlers

        private void XMLImporterMainForm_Load(object sender, System.EventArgs e)
        {
            // Populate the Configurations tree
            String[] filterList = { ".swi" };
            // Filling the tree happens on Load rather than in the constructor, so the controls
            // created by InitializeComponent already exist.
            WindowHelper.PopulateTreeView(m_treeViewConfigs, filterList);
        }

        private void m_buttonBrowse_Click(object sender, System.EventArgs e)
        {
            m_folderBrowserDialog.Description = "Select the directory with XML files.";
            // The dialog starts in the user's Personal folder when nothing has been typed,
            // otherwise at the current text.
            if (String.IsNullOrEmpty(mDirectoryText.Text))
            {
                m_folderBrowserDialog.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                m_folderBrowserDialog.SelectedPath = mDirectoryText.Text;
            }
            if (m_folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // A path of 119 or more characters is rejected with a warning and the text box
                // keeps its previous value; 118 characters is still accepted.
                if (m_folderBrowserDialog.SelectedPath.Length > 118)
                {
                    MessageBox.Show(String.Format("The specified path is too long. It should not exceed {0} characters.", 118), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    mDirectoryText.Text = m_folderBrowserDialog.SelectedPath;
                    EnableOK();
                }
            }
        }

        private void m_treeViewConfigs_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // Selection is cancelled for any node whose image is not the configuration image, so
            // folder nodes can never become the selected node that EnableOK and the Load handler
            // read.
            e.Cancel = e.Node.ImageIndex != WindowHelper.CONFIG_IMAGE;
        }

        private void m_treeViewConfigs_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            EnableOK();
        }

        private void mButtonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void mDirectoryText_TextChanged(object sender, System.EventArgs e)
        {
            EnableOK();
        }

        private void mButtonOK_Click(object sender, EventArgs e)
        {
            // The tree yields a path that is combined under the projects root to form the full
            // configuration path.
            String configPath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(m_treeViewConfigs));

            // Clear out the data before import
            XMLImportDataSet importedData = new XMLImportDataSet();

            // A fresh data set is created on each Load press, so nothing carries over from an
            // earlier run.
            var processingForm = new ProcessingForm(configPath, mDirectoryText.Text, importedData);

            DialogResult result = processingForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                var selectionFrm = new SelectionForm(importedData);
                result = selectionFrm.ShowDialog();
            }
            // This checks the result of the selection dialog when it ran, or the still-failed
            // processing result when it did not, so a cancel at any stage skips every later
            // dialog.
            if (result == DialogResult.OK)
            {
                var importFrm = new ImporterForm(configPath, importedData);
                result = importFrm.ShowDialog();
            }
            // This runs whatever stage ended the chain; for example, cancelling in SelectionForm
            // skips ImporterForm and shows the warning if Complete is still false.
            if (importedData.Complete == false)
            {
                MessageBox.Show("Import aborted.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void mButtonHelp_Click(object sender, System.EventArgs e)
        {
            // Display help in a separate thread
            var DisplayHelpThread = new Thread(DisplayHelp);
            // Running DisplayHelp on its own thread keeps this form from waiting on the help call.
            DisplayHelpThread.Start();
        }

        #endregion Event Handlers

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMLImporterMainForm));
            this.mPanelReport = new System.Windows.Forms.Panel();
            this.m_groupBoxReport = new System.Windows.Forms.GroupBox();
            this.mDirectoryText = new System.Windows.Forms.TextBox();
            this.m_buttonBrowse = new System.Windows.Forms.Button();
            this.mPanelButtons = new System.Windows.Forms.Panel();
            this.mButtonOK = new System.Windows.Forms.Button();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mButtonHelp = new System.Windows.Forms.Button();
            this.mPanelConfig = new System.Windows.Forms.Panel();
            this.mLabelConfig = new System.Windows.Forms.Label();
            this.m_treeViewConfigs = new System.Windows.Forms.TreeView();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.mPanelReport.SuspendLayout();
            this.m_groupBoxReport.SuspendLayout();
            this.mPanelButtons.SuspendLayout();
            this.mPanelConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPanelReport
            // 
            this.mPanelReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelReport.Controls.Add(this.m_groupBoxReport);
            this.mPanelReport.Location = new System.Drawing.Point(0, 1);
            this.mPanelReport.Margin = new System.Windows.Forms.Padding(4);
            this.mPanelReport.Name = "mPanelReport";
            this.mPanelReport.Size = new System.Drawing.Size(568, 90);
            this.mPanelReport.TabIndex = 0;
            // 
            // m_groupBoxReport
            // 
            this.m_groupBoxReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_groupBoxReport.Controls.Add(this.mDirectoryText);
            this.m_groupBoxReport.Controls.Add(this.m_buttonBrowse);
            this.m_groupBoxReport.Location = new System.Drawing.Point(16, 9);
            this.m_groupBoxReport.Margin = new System.Windows.Forms.Padding(4);
            this.m_groupBoxReport.Name = "m_groupBoxReport";
            this.m_groupBoxReport.Padding = new System.Windows.Forms.Padding(4);
            this.m_groupBoxReport.Size = new System.Drawing.Size(536, 71);
            this.m_groupBoxReport.TabIndex = 0;
            this.m_groupBoxReport.TabStop = false;
            this.m_groupBoxReport.Text = "&Directory";
            // 
            // mDirectoryText
            // 
            this.mDirectoryText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mDirectoryText.Location = new System.Drawing.Point(8, 23);
            this.mDirectoryText.Margin = new System.Windows.Forms.Padding(4);
            this.mDirectoryText.Name = "mDirectoryText";
            this.mDirectoryText.Size = new System.Drawing.Size(439, 22);
            this.mDirectoryText.TabIndex = 0;
            this.mDirectoryText.TextChanged += new System.EventHandler(this.mDirectoryText_TextChanged);
            // 
            // m_buttonBrowse
            // 
            this.m_buttonBrowse.Location = new System.Drawing.Point(454, 22);
            this.m_buttonBrowse.Name = "m_buttonBrowse";
            this.m_buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.m_buttonBrowse.TabIndex = 1;
            this.m_buttonBrowse.Text = "&Browse...";
            this.m_buttonBrowse.UseVisualStyleBackColor = true;
            this.m_buttonBrowse.Click += new System.EventHandler(this.m_buttonBrowse_Click);
            // 
            // mPanelButtons
            // 
            this.mPanelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelButtons.Controls.Add(this.mButtonOK);
            this.mPanelButtons.Controls.Add(this.mButtonCancel);
            this.mPanelButtons.Controls.Add(this.mButtonHelp);
            this.mPanelButtons.Location = new System.Drawing.Point(203, 509);
            this.mPanelButtons.Margin = new System.Windows.Forms.Padding(4);
            this.mPanelButtons.Name = "mPanelButtons";
            this.mPanelButtons.Size = new System.Drawing.Size(365, 67);
            this.mPanelButtons.TabIndex = 3;
            // 
            // mButtonOK
            // 
            this.mButtonOK.Enabled = false;
            this.mButtonOK.Location = new System.Drawing.Point(33, 27);
            this.mButtonOK.Margin = new System.Windows.Forms.Padding(4);
            this.mButtonOK.Name = "mButtonOK";
            this.mButtonOK.Size = new System.Drawing.Size(100, 28);
            this.mButtonOK.TabIndex = 0;
            this.mButtonOK.Text = "&Load";
            this.mButtonOK.UseVisualStyleBackColor = true;
            this.mButtonOK.Click += new System.EventHandler(this.mButtonOK_Click);
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Location = new System.Drawing.Point(141, 27);
            this.mButtonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(100, 28);
            this.mButtonCancel.TabIndex = 1;
            this.mButtonCancel.Text = "C&lose";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            this.mButtonCancel.Click += new System.EventHandler(this.mButtonCancel_Click);
            // 
            // mButtonHelp
            // 
            this.mButtonHelp.Location = new System.Drawing.Point(249, 27);
            this.mButtonHelp.Margin = new System.Windows.Forms.Padding(4);
            this.mButtonHelp.Name = "mButtonHelp";
            this.mButtonHelp.Size = new System.Drawing.Size(100, 28);
            this.mButtonHelp.TabIndex = 2;
            this.mButtonHelp.Text = "Help";
            this.mButtonHelp.UseVisualStyleBackColor = true;
            this.mButtonHelp.Click += new System.EventHandler(this.mButtonHelp_Click);
            // 
            // mPanelConfig
            // 
            this.mPanelConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelConfig.Controls.Add(this.mLabelConfig);
            this.mPanelConfig.Controls.Add(this.m_treeViewConfigs);
            this.mPanelConfig.Location = new System.Drawing.Point(0, 99);
            this.mPanelConfig.Margin = new System.Windows.Forms.Padding(4);
            this.mPanelConfig.Name = "mPanelConfig";
            this.mPanelConfig.Size = new System.Drawing.Size(568, 408);
            this.mPanelConfig.TabIndex = 0;
            // 
            // mLabelConfig
            // 
            this.mLabelConfig.AutoSize = true;
            this.mLabelConfig.Location = new System.Drawing.Point(17, 4);
            this.mLabelConfig.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mLabelConfig.Name = "mLabelConfig";
            this.mLabelConfig.Size = new System.Drawing.Size(52, 17);
            this.mLabelConfig.TabIndex = 0;
            this.mLabelConfig.Text = "&Config:";
            // 
            // m_treeViewConfigs
            // 
            this.m_treeViewConfigs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_treeViewConfigs.HideSelection = false;
            this.m_treeViewConfigs.ImageIndex = 0;
            this.m_treeViewConfigs.ImageList = this.m_imageList;
            this.m_treeViewConfigs.Location = new System.Drawing.Point(21, 23);
            this.m_treeViewConfigs.Margin = new System.Windows.Forms.Padding(4);
            this.m_treeViewConfigs.Name = "m_treeViewConfigs";
            this.m_treeViewConfigs.SelectedImageIndex = 0;
            this.m_treeViewConfigs.Size = new System.Drawing.Size(529, 376);
            this.m_treeViewConfigs.TabIndex = 0;
            this.m_treeViewConfigs.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_treeViewConfigs_BeforeSelect);
            this.m_treeViewConfigs.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewConfigs_AfterSelect);
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "ProjectFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(1, "ProjectFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(2, "SwitchFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(3, "SwitchFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(4, "ConfigFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(5, "ConfigFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(6, "FormAudixFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(7, "FormAudixFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(8, "MmsFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(9, "MmsFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(10, "ASM_CLOSED.ico");
            this.m_imageList.Images.SetKeyName(11, "ASM_OPEN.ico");
            this.m_imageList.Images.SetKeyName(12, "CCS_CLOSED.ico");
            this.m_imageList.Images.SetKeyName(13, "CCS_OPEN.ico");
            this.m_imageList.Images.SetKeyName(14, "CMS_ CLOSED.ico");
            this.m_imageList.Images.SetKeyName(15, "CMS_OPENED.ico");
            this.m_imageList.Images.SetKeyName(16, "SlsGateway_Closed.ico");
            this.m_imageList.Images.SetKeyName(17, "SlsGateway_Opened.ico");
            this.m_imageList.Images.SetKeyName(18, "Cs1kFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(19, "Cs1kFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(20, "LinuxShellFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(21, "LinuxShellFolderOpened.ico");
            this.m_imageList.Images.SetKeyName(22, "CustomerClosed.ico");
            this.m_imageList.Images.SetKeyName(23, "CustomerOpen.ico");
            this.m_imageList.Images.SetKeyName(24, "OLCLOSED.ico");
            this.m_imageList.Images.SetKeyName(25, "OLOPEN.ico");
            // 
            // XMLImporterMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(568, 576);
            this.Controls.Add(this.mPanelReport);
            this.Controls.Add(this.mPanelButtons);
            this.Controls.Add(this.mPanelConfig);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "XMLImporterMainForm";
            this.Text = "XML Data Importer";
            this.Load += new System.EventHandler(this.XMLImporterMainForm_Load);
            this.mPanelReport.ResumeLayout(false);
            this.m_groupBoxReport.ResumeLayout(false);
            this.m_groupBoxReport.PerformLayout();
            this.mPanelButtons.ResumeLayout(false);
            this.mPanelConfig.ResumeLayout(false);
            this.mPanelConfig.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
