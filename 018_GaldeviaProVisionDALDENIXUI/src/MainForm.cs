/*
 * Drives a Windows Forms dialog that picks a source configuration with a tenant and a different
 * target configuration, then runs a chain of modal dialogs over them. Picking a source node loads
 * its tenant list into the combo box. Each tree selection re-checks whether Next may be enabled.
 * Next first copies the customer name and description into the shared DALDENIXConfig. It then
 * turns the selected tenant entry into a bare tenant value and loops through ProcessingDialog,
 * OptionForm and CreateTable while they keep returning OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;

using Galdevia.ProVision.DALDENIX.Data;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using PVNValidation;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.DALDENIX.UI
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public class MainForm : Form
    {
        #region Private Member Variables

        /// <summary>
        /// Caption used for every error box this form shows.
        /// </summary>
        private const string MESSAGE_BOX_ERROR_HEADING = @"Error";

        /// <summary>
        /// Window message id given to the constructor; DefWndProc answers a message with this id by
        /// activating the form.
        /// </summary>
        private readonly uint mMsgId;
        /// <summary>
        /// Shared singleton configuration; the constructor reads it into the text boxes and
        /// OnSaveConfig writes them back.
        /// </summary>
        private readonly DALDENIXConfig mConfig;
        /// <summary>
        /// Tenant entries for the currently selected source configuration, filled by
        /// LoadSourceTenant and bound to the combo box.
        /// </summary>
        private List<string> lTenant;
        #endregion
        #region Windows form designer generated variables
        /// <summary>
        /// Designer container that owns components such as the image list; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ImageList mImageList;
        private System.Windows.Forms.TreeView mSourceCMProjectTree;
        private System.Windows.Forms.Button mOKButton;
        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.Panel mBasePanel;
        private System.Windows.Forms.Panel mButtonPanel;
        private System.Windows.Forms.Panel mTreePanel;
        private System.Windows.Forms.Button mHelpButton;
        private System.Windows.Forms.Panel mPanelSeparator;
        private System.Windows.Forms.TextBox mCustomerNameText;
        private System.Windows.Forms.Label mCustomerNameLabel;
        protected System.Windows.Forms.GroupBox mGroupOptions;
        private System.Windows.Forms.Panel mPanelSeparator1;
        private System.Windows.Forms.GroupBox mGroupCMConfig;
        private System.Windows.Forms.Label mDescriptionLabel;
        private System.Windows.Forms.TextBox mDescriptionText;
        private System.Windows.Forms.GroupBox mSourceCMConfigGroup;
        private System.Windows.Forms.Panel mPanelSeparator3;
        private System.Windows.Forms.TreeView mCMProjectTree;
        private Label mTenantNoLabel;
        private ComboBox comboBox_TenantNo;
        #endregion

        public MainForm(string[] args, uint msgId)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            PVNValidation.LicenseClass l = new LicenseClass();
            mConfig = DALDENIXConfig.Instance;
            mMsgId = msgId;
            // The tenant combo stays disabled until a source configuration with tenant data is
            // selected.
            comboBox_TenantNo.Enabled = false;
            mCustomerNameText.Text = mConfig.CustomerName;
            mDescriptionText.Text = mConfig.Description;
            WindowHelper.PopulateTreeView(mCMProjectTree);
            WindowHelper.PopulateTreeView(mSourceCMProjectTree);
            
            // The loop stops one short of the last argument, so args[i + 1] always exists when a
            // flag matches; a trailing flag with no value is ignored.
            ParseCommandlineParameters(args);
        }

        protected MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        protected override void DefWndProc(ref Message msg)
        {
            // A message carrying the id given to the constructor is consumed here and only brings
            // this window to the front; every other message takes the default path.
            if (msg.Msg == mMsgId)
            {
                WindowHelper.ActivateWind(this);
                return;
            }
            base.DefWndProc(ref msg);
        }

        protected void OnSaveConfig()
        {
            // Called first in mOKButton_Click, so edits to the text boxes reach the shared config
            // before any processing dialog runs.
            mConfig.CustomerName = mCustomerNameText.Text;
            mConfig.Description = mDescriptionText.Text;
        }

        private void ParseCommandlineParameters(string[] args)
        {
            if (args == null) return;
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "-p")
                {
                    string lPid = args[i + 1];
                }
                else if (args[i] == "-s")
                {
                    string lSwitchComp = args[i + 1];
                }
                else if (args[i] == "-c")
                {
                    string lCMComp = args[i + 1];
                }
            }
        }

        private void DisplayHelp()
        {
            BaseDiagramConfig lConfig = mConfig;
            WindowHelper.DisplayHelpFile(null,
                lConfig.HelpPath, HelpNavigator.Topic,
                lConfig.HelpMainSection + @"/" + lConfig.HelpMainTopic,
                lConfig.ToolName);
        }

        /// <summary>
        /// Next is enabled only when both trees have a Config-image node selected and at least one
        /// tenant is loaded. The source and target must also resolve to different paths. Because
        /// &amp;&amp; short-circuits, checkIfSameCMConfig, and the error box it can raise, runs
        /// only after every earlier condition holds.
        /// </summary>
        private bool EnableOkButton()
        {
            return ((mSourceCMProjectTree.SelectedNode != null &&
                    mSourceCMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE) &&
                (mCMProjectTree.SelectedNode != null && mCMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE) &&
                comboBox_TenantNo.Items.Count > 0 &&
                checkIfSameCMConfig());
        }


        private bool checkIfSameCMConfig()
        {
            // Target uses GetConfig and source uses GetConfigAny, and both are rooted at
            // PVProjectsPath before comparison. The check is a plain string equality of the
            // combined paths.
            string path1 = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfig(mCMProjectTree));
            string path2 = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mSourceCMProjectTree));

            if(path1 == path2)
            {
                DisplayErrorMessageBox("Source and target CM configuration cannot be same.");
                return false;
            }

            return true;
        }

        private void DisplayErrorMessageBox(string message)
        {
            MessageBox.Show(message, MESSAGE_BOX_ERROR_HEADING,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void mCmProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            mOKButton.Enabled = EnableOkButton();
        }

        private void mSourceCMProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // This runs with the previous tenant list still bound. It is recomputed after the new
            // list loads.
            mOKButton.Enabled = EnableOkButton();
            if (mSourceCMProjectTree.SelectedNode != null &&
                    mSourceCMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE)
            {
                lTenant = new List<string>();
                // Unbinding first clears the old tenants, so a failed or empty load leaves an
                // empty, disabled combo.
                comboBox_TenantNo.DataSource = null;
                DALDENIXDataSet DBSet = new DALDENIXDataSet();
                if (DBSet.LoadSourceTenant(Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mSourceCMProjectTree)), out lTenant))
                {
                    // A successful load that yields no tenants is treated like a failure: Next and
                    // the combo are disabled and the user is told to pick another configuration.
                    if (lTenant == null || lTenant.Count == 0)
                    {
                        mOKButton.Enabled = false;
                        comboBox_TenantNo.Enabled = false;
                        DisplayErrorMessageBox("The selected configuration does not have tenant" + "\n" + "information, please select another configuration");
                        return;
                    }

                    comboBox_TenantNo.Enabled = true;
                    comboBox_TenantNo.DataSource = lTenant;
                    mOKButton.Enabled = EnableOkButton();
                }
                else
                {
                    mOKButton.Enabled = false;
                    comboBox_TenantNo.Enabled = false;
                    DisplayErrorMessageBox("In the selected configuration, 'tenant' table is either " + "\n" +
                    "opened or does not have tenant information, please check." + "\n" + "If no tenant data, select another configuration.");
                }
            }
        }

        private void mProjectTree_DoubleClick(object sender, EventArgs e)
        {
            // With nothing selected, the root node is selected, which raises AfterSelect. If all
            // Next conditions then hold, the double-click acts like Next; otherwise the node is
            // expanded.
            if (mCMProjectTree.SelectedNode == null) mCMProjectTree.SelectedNode = mCMProjectTree.Nodes[0];
            if (EnableOkButton()) mOKButton_Click(null, null);
            else mCMProjectTree.SelectedNode.Expand();
        }

        private void mOKButton_Click(object sender, EventArgs e)
            {
                try
                {
                    OnSaveConfig();
                    string targetCMReportPath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfig(mCMProjectTree));

                    string sourceCMPath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mSourceCMProjectTree));
                    string sourceTenant = "";

                    // A combo entry such as "123 - Main" contains " - ": IndexOf('-') gives 4 and
                    // Substring(0, 3) yields "123". An entry without " - " is used whole.
                    string strSourceTenant = comboBox_TenantNo.SelectedItem.ToString();

                    if (strSourceTenant.Contains(" - "))
                    {
                        int pos = strSourceTenant.IndexOf('-');
                        sourceTenant = strSourceTenant.Substring(0, pos - 1);
                    }
                    else
                    {
                        sourceTenant = strSourceTenant;
                    }
                    // One data set instance is passed to ProcessingDialog and to every CreateTable
                    // in the loop below.
                    DALDENIXDataSet DBSet = new DALDENIXDataSet();
                    DialogResult ret = new ProcessingDialog(
                   targetCMReportPath, sourceCMPath, sourceTenant, DBSet)
                    {
                        SReportName = "Site Estimate Report"
                    }.ShowDialog();
                    // The loop runs only if ProcessingDialog returned OK. Each pass shows
                    // OptionForm, then CreateTable if that was accepted. Another OK from
                    // CreateTable repeats the options step. Any non-OK result ends the loop, and a
                    // Cancel also relabels the form's Cancel button as Close.
                    while(ret == DialogResult.OK)
                    {
                        if (ret == DialogResult.OK)
                        {
                            var optionForm = new OptionForm();
                            ret = optionForm.ShowDialog();                            
                        }
                        if (ret == DialogResult.OK)
                        {
                            ret = new CreateTable(
                                targetCMReportPath, sourceCMPath, sourceTenant, DBSet)
                            {
                                SReportName = "Final Report"
                            }.ShowDialog();
                        }

                        if (ret == DialogResult.Cancel)
                        {
                            mCancelButton.Text = @"&Close";
                        }
                    }                  
            }
                catch (Exception ex)
                {
                    // Any exception from saving, path building, tenant parsing or the dialogs ends
                    // up here as one error box; the form stays open.
                    MessageBox.Show("Failed to migrate data.\n" + ex.Message, MESSAGE_BOX_ERROR_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
        }

        private void mCancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mHelpButton_Click(object sender, EventArgs e)
        {
            // DisplayHelp runs on its own thread, so the click handler returns at once instead of
            // waiting on the help viewer.
            new System.Threading.Thread(new
                  System.Threading.ThreadStart(DisplayHelp)).Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the designer container is released here. The base class disposes the form's
                // child controls.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Cs1k", 18, 19, new System.Windows.Forms.TreeNode[] {
            treeNode21});
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode22});
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Switch", 2, 3, new System.Windows.Forms.TreeNode[] {
            treeNode24});
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode25});
            this.mPanelSeparator1 = new System.Windows.Forms.Panel();
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.mSourceCMProjectTree = new System.Windows.Forms.TreeView();
            this.mOKButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mBasePanel = new System.Windows.Forms.Panel();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.mHelpButton = new System.Windows.Forms.Button();
            this.mTreePanel = new System.Windows.Forms.Panel();
            this.mGroupCMConfig = new System.Windows.Forms.GroupBox();
            this.mCMProjectTree = new System.Windows.Forms.TreeView();
            this.mPanelSeparator3 = new System.Windows.Forms.Panel();
            this.mSourceCMConfigGroup = new System.Windows.Forms.GroupBox();
            this.comboBox_TenantNo = new System.Windows.Forms.ComboBox();
            this.mTenantNoLabel = new System.Windows.Forms.Label();
            this.mPanelSeparator = new System.Windows.Forms.Panel();
            this.mGroupOptions = new System.Windows.Forms.GroupBox();
            this.mDescriptionText = new System.Windows.Forms.TextBox();
            this.mDescriptionLabel = new System.Windows.Forms.Label();
            this.mCustomerNameText = new System.Windows.Forms.TextBox();
            this.mCustomerNameLabel = new System.Windows.Forms.Label();
            this.mBasePanel.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.mTreePanel.SuspendLayout();
            this.mGroupCMConfig.SuspendLayout();
            this.mSourceCMConfigGroup.SuspendLayout();
            this.mGroupOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPanelSeparator1
            // 
            this.mPanelSeparator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelSeparator1.Location = new System.Drawing.Point(7, 58);
            this.mPanelSeparator1.Name = "mPanelSeparator1";
            this.mPanelSeparator1.Size = new System.Drawing.Size(402, 12);
            this.mPanelSeparator1.TabIndex = 1;
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mImageList.Images.SetKeyName(0, "");
            this.mImageList.Images.SetKeyName(1, "");
            this.mImageList.Images.SetKeyName(2, "");
            this.mImageList.Images.SetKeyName(3, "");
            this.mImageList.Images.SetKeyName(4, "");
            this.mImageList.Images.SetKeyName(5, "");
            this.mImageList.Images.SetKeyName(6, "");
            this.mImageList.Images.SetKeyName(7, "");
            this.mImageList.Images.SetKeyName(8, "");
            this.mImageList.Images.SetKeyName(9, "");
            this.mImageList.Images.SetKeyName(10, "");
            this.mImageList.Images.SetKeyName(11, "");
            this.mImageList.Images.SetKeyName(12, "");
            this.mImageList.Images.SetKeyName(13, "");
            this.mImageList.Images.SetKeyName(14, "");
            this.mImageList.Images.SetKeyName(15, "");
            this.mImageList.Images.SetKeyName(16, "");
            this.mImageList.Images.SetKeyName(17, "");
            this.mImageList.Images.SetKeyName(18, "");
            this.mImageList.Images.SetKeyName(19, "");
            // 
            // mSourceCMProjectTree
            // 
            this.mSourceCMProjectTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mSourceCMProjectTree.HideSelection = false;
            this.mSourceCMProjectTree.ImageIndex = 0;
            this.mSourceCMProjectTree.ImageList = this.mImageList;
            this.mSourceCMProjectTree.Location = new System.Drawing.Point(7, 23);
            this.mSourceCMProjectTree.Margin = new System.Windows.Forms.Padding(2);
            this.mSourceCMProjectTree.Name = "mSourceCMProjectTree";
            treeNode21.ImageIndex = 4;
            treeNode21.Name = "";
            treeNode21.SelectedImageIndex = 5;
            treeNode21.Text = "Config";
            treeNode22.ImageIndex = 18;
            treeNode22.Name = "";
            treeNode22.SelectedImageIndex = 19;
            treeNode22.Text = "Cs1k";
            treeNode23.ImageIndex = 0;
            treeNode23.Name = "";
            treeNode23.SelectedImageIndex = 1;
            treeNode23.Text = "Project";
            this.mSourceCMProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode23});
            this.mSourceCMProjectTree.SelectedImageIndex = 0;
            this.mSourceCMProjectTree.Size = new System.Drawing.Size(402, 128);
            this.mSourceCMProjectTree.Sorted = true;
            this.mSourceCMProjectTree.TabIndex = 2;
            this.mSourceCMProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mSourceCMProjectTree_AfterSelect);
            // 
            // mOKButton
            // 
            this.mOKButton.Enabled = false;
            this.mOKButton.Location = new System.Drawing.Point(0, 11);
            this.mOKButton.Margin = new System.Windows.Forms.Padding(2);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(64, 21);
            this.mOKButton.TabIndex = 0;
            this.mOKButton.Text = "Ne&xt";
            this.mOKButton.UseVisualStyleBackColor = true;
            this.mOKButton.Click += new System.EventHandler(this.mOKButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mCancelButton.Location = new System.Drawing.Point(68, 11);
            this.mCancelButton.Margin = new System.Windows.Forms.Padding(2);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(64, 21);
            this.mCancelButton.TabIndex = 1;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
            // 
            // mBasePanel
            // 
            this.mBasePanel.Controls.Add(this.mButtonPanel);
            this.mBasePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mBasePanel.Location = new System.Drawing.Point(0, 500);
            this.mBasePanel.Margin = new System.Windows.Forms.Padding(2);
            this.mBasePanel.Name = "mBasePanel";
            this.mBasePanel.Size = new System.Drawing.Size(424, 47);
            this.mBasePanel.TabIndex = 0;
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.mOKButton);
            this.mButtonPanel.Controls.Add(this.mHelpButton);
            this.mButtonPanel.Controls.Add(this.mCancelButton);
            this.mButtonPanel.Location = new System.Drawing.Point(207, 6);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size(211, 36);
            this.mButtonPanel.TabIndex = 0;
            // 
            // mHelpButton
            // 
            this.mHelpButton.Location = new System.Drawing.Point(136, 11);
            this.mHelpButton.Margin = new System.Windows.Forms.Padding(2);
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.Size = new System.Drawing.Size(64, 21);
            this.mHelpButton.TabIndex = 2;
            this.mHelpButton.Text = "&Help";
            this.mHelpButton.UseVisualStyleBackColor = true;
            this.mHelpButton.Click += new System.EventHandler(this.mHelpButton_Click);
            // 
            // mTreePanel
            // 
            this.mTreePanel.Controls.Add(this.mGroupCMConfig);
            this.mTreePanel.Controls.Add(this.mPanelSeparator3);
            this.mTreePanel.Controls.Add(this.mSourceCMConfigGroup);
            this.mTreePanel.Controls.Add(this.mPanelSeparator);
            this.mTreePanel.Controls.Add(this.mGroupOptions);
            this.mTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTreePanel.Location = new System.Drawing.Point(0, 0);
            this.mTreePanel.Margin = new System.Windows.Forms.Padding(2);
            this.mTreePanel.Name = "mTreePanel";
            this.mTreePanel.Padding = new System.Windows.Forms.Padding(4);
            this.mTreePanel.Size = new System.Drawing.Size(424, 500);
            this.mTreePanel.TabIndex = 0;
            // 
            // mGroupCMConfig
            // 
            this.mGroupCMConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mGroupCMConfig.Controls.Add(this.mCMProjectTree);
            this.mGroupCMConfig.Location = new System.Drawing.Point(4, 337);
            this.mGroupCMConfig.Margin = new System.Windows.Forms.Padding(2);
            this.mGroupCMConfig.Name = "mGroupCMConfig";
            this.mGroupCMConfig.Padding = new System.Windows.Forms.Padding(7, 10, 7, 6);
            this.mGroupCMConfig.Size = new System.Drawing.Size(414, 161);
            this.mGroupCMConfig.TabIndex = 4;
            this.mGroupCMConfig.TabStop = false;
            this.mGroupCMConfig.Text = "Target &CM Configuration";
            // 
            // mCMProjectTree
            // 
            this.mCMProjectTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mCMProjectTree.HideSelection = false;
            this.mCMProjectTree.ImageIndex = 0;
            this.mCMProjectTree.ImageList = this.mImageList;
            this.mCMProjectTree.Location = new System.Drawing.Point(7, 23);
            this.mCMProjectTree.Margin = new System.Windows.Forms.Padding(2);
            this.mCMProjectTree.Name = "mCMProjectTree";
            treeNode24.ImageIndex = 4;
            treeNode24.Name = "";
            treeNode24.SelectedImageIndex = 5;
            treeNode24.Text = "Config";
            treeNode25.ImageIndex = 2;
            treeNode25.Name = "";
            treeNode25.SelectedImageIndex = 3;
            treeNode25.Text = "Switch";
            treeNode26.ImageIndex = 0;
            treeNode26.Name = "";
            treeNode26.SelectedImageIndex = 1;
            treeNode26.Text = "Project";
            this.mCMProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode26});
            this.mCMProjectTree.SelectedImageIndex = 0;
            this.mCMProjectTree.Size = new System.Drawing.Size(400, 132);
            this.mCMProjectTree.Sorted = true;
            this.mCMProjectTree.TabIndex = 5;
            this.mCMProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mCmProjectTree_AfterSelect);
            this.mCMProjectTree.DoubleClick += new System.EventHandler(this.mProjectTree_DoubleClick);
            // 
            // mPanelSeparator3
            // 
            this.mPanelSeparator3.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelSeparator3.Location = new System.Drawing.Point(4, 336);
            this.mPanelSeparator3.Margin = new System.Windows.Forms.Padding(2);
            this.mPanelSeparator3.Name = "mPanelSeparator3";
            this.mPanelSeparator3.Size = new System.Drawing.Size(416, 10);
            this.mPanelSeparator3.TabIndex = 3;
            // 
            // mSourceCMConfigGroup
            // 
            this.mSourceCMConfigGroup.Controls.Add(this.comboBox_TenantNo);
            this.mSourceCMConfigGroup.Controls.Add(this.mTenantNoLabel);
            this.mSourceCMConfigGroup.Controls.Add(this.mSourceCMProjectTree);
            this.mSourceCMConfigGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSourceCMConfigGroup.Location = new System.Drawing.Point(4, 147);
            this.mSourceCMConfigGroup.Margin = new System.Windows.Forms.Padding(2);
            this.mSourceCMConfigGroup.Name = "mSourceCMConfigGroup";
            this.mSourceCMConfigGroup.Padding = new System.Windows.Forms.Padding(7, 10, 7, 6);
            this.mSourceCMConfigGroup.Size = new System.Drawing.Size(416, 189);
            this.mSourceCMConfigGroup.TabIndex = 2;
            this.mSourceCMConfigGroup.TabStop = false;
            this.mSourceCMConfigGroup.Text = "S&ource CM Configuration";
            // 
            // comboBox_TenantNo
            // 
            this.comboBox_TenantNo.FormattingEnabled = true;
            this.comboBox_TenantNo.Location = new System.Drawing.Point(129, 160);
            this.comboBox_TenantNo.Name = "comboBox_TenantNo";
            this.comboBox_TenantNo.Size = new System.Drawing.Size(263, 21);
            this.comboBox_TenantNo.TabIndex = 3;
            // 
            // mTenantNoLabel
            // 
            this.mTenantNoLabel.AutoSize = true;
            this.mTenantNoLabel.Location = new System.Drawing.Point(10, 163);
            this.mTenantNoLabel.Name = "mTenantNoLabel";
            this.mTenantNoLabel.Size = new System.Drawing.Size(117, 13);
            this.mTenantNoLabel.TabIndex = 1;
            this.mTenantNoLabel.Text = "Select Tenant Number:";
            // 
            // mPanelSeparator
            // 
            this.mPanelSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelSeparator.Location = new System.Drawing.Point(4, 139);
            this.mPanelSeparator.Margin = new System.Windows.Forms.Padding(2);
            this.mPanelSeparator.Name = "mPanelSeparator";
            this.mPanelSeparator.Size = new System.Drawing.Size(416, 8);
            this.mPanelSeparator.TabIndex = 1;
            // 
            // mGroupOptions
            // 
            this.mGroupOptions.Controls.Add(this.mDescriptionText);
            this.mGroupOptions.Controls.Add(this.mDescriptionLabel);
            this.mGroupOptions.Controls.Add(this.mPanelSeparator1);
            this.mGroupOptions.Controls.Add(this.mCustomerNameText);
            this.mGroupOptions.Controls.Add(this.mCustomerNameLabel);
            this.mGroupOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mGroupOptions.Location = new System.Drawing.Point(4, 4);
            this.mGroupOptions.Margin = new System.Windows.Forms.Padding(4);
            this.mGroupOptions.Name = "mGroupOptions";
            this.mGroupOptions.Padding = new System.Windows.Forms.Padding(7, 10, 7, 6);
            this.mGroupOptions.Size = new System.Drawing.Size(416, 135);
            this.mGroupOptions.TabIndex = 0;
            this.mGroupOptions.TabStop = false;
            this.mGroupOptions.Text = "Project Details";
            // 
            // mDescriptionText
            // 
            this.mDescriptionText.Dock = System.Windows.Forms.DockStyle.Top;
            this.mDescriptionText.Location = new System.Drawing.Point(7, 85);
            this.mDescriptionText.Margin = new System.Windows.Forms.Padding(2);
            this.mDescriptionText.MaxLength = 1000;
            this.mDescriptionText.Multiline = true;
            this.mDescriptionText.Name = "mDescriptionText";
            this.mDescriptionText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.mDescriptionText.Size = new System.Drawing.Size(402, 43);
            this.mDescriptionText.TabIndex = 1;
            // 
            // mDescriptionLabel
            // 
            this.mDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mDescriptionLabel.Location = new System.Drawing.Point(7, 70);
            this.mDescriptionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.mDescriptionLabel.Name = "mDescriptionLabel";
            this.mDescriptionLabel.Size = new System.Drawing.Size(402, 15);
            this.mDescriptionLabel.TabIndex = 2;
            this.mDescriptionLabel.Text = "&Description:";
            // 
            // mCustomerNameText
            // 
            this.mCustomerNameText.Dock = System.Windows.Forms.DockStyle.Top;
            this.mCustomerNameText.Location = new System.Drawing.Point(7, 38);
            this.mCustomerNameText.Margin = new System.Windows.Forms.Padding(2);
            this.mCustomerNameText.MaxLength = 100;
            this.mCustomerNameText.Name = "mCustomerNameText";
            this.mCustomerNameText.Size = new System.Drawing.Size(402, 20);
            this.mCustomerNameText.TabIndex = 0;
            // 
            // mCustomerNameLabel
            // 
            this.mCustomerNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mCustomerNameLabel.Location = new System.Drawing.Point(7, 23);
            this.mCustomerNameLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.mCustomerNameLabel.Name = "mCustomerNameLabel";
            this.mCustomerNameLabel.Size = new System.Drawing.Size(402, 15);
            this.mCustomerNameLabel.TabIndex = 0;
            this.mCustomerNameLabel.Text = "Customer &Name:";
            // 
            // MainForm
            // 
            this.AcceptButton = this.mOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new System.Drawing.Size(424, 547);
            this.Controls.Add(this.mTreePanel);
            this.Controls.Add(this.mBasePanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(440, 550);
            this.Name = "MainForm";
            this.Text = "Communication Manager Tenant Parser";
            this.mBasePanel.ResumeLayout(false);
            this.mButtonPanel.ResumeLayout(false);
            this.mTreePanel.ResumeLayout(false);
            this.mGroupCMConfig.ResumeLayout(false);
            this.mSourceCMConfigGroup.ResumeLayout(false);
            this.mSourceCMConfigGroup.PerformLayout();
            this.mGroupOptions.ResumeLayout(false);
            this.mGroupOptions.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
