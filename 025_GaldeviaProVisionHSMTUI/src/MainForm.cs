/*
 * A WinForms dialog that gathers project details, one source CM configuration, target CM and SMGR
 * configurations, and optional zip and csv file paths, then runs a chain of modal dialogs over
 * them. Each of the three trees recomputes the Next button's state on selection through
 * EnableOkButton. When Next is clicked, mOKButton_Click writes the text fields back into the
 * shared HSMTConfig singleton. It then builds full paths under BaseConfig.PVProjectsPath and hands
 * them, together with one HSMTDataSet, to ProcessingDialog, MapDialog and CreateTable in turn. A
 * window message id given to the constructor brings this form to the front instead of getting
 * default handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.HSMT.Data;

using PVNValidation;
namespace Galdevia.ProVision.HSMT.UI
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region Private members
		/// <summary>
		/// Message id compared in DefWndProc; only the public constructor sets it, so the designer
		/// constructor leaves it at 0.
		/// </summary>
		private readonly uint mMsgId;
		/// <summary>
		/// Shared settings object: the constructor reads customer name and description from it, and
		/// OnSaveConfig writes the UI values back before any processing starts.
		/// </summary>
		private readonly HSMTConfig mConfig;

		private const string MESSAGE_BOX_ERROR_HEADING = "Error";
		private string CMVersion;
		private List<string> ExtList;

		#region UI control declarations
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
		private System.Windows.Forms.GroupBox mGroupASMConfig;
		private System.Windows.Forms.TreeView mASMProjectTree;
		private System.Windows.Forms.TreeView mCMProjectTree;
		private System.Windows.Forms.Button mBrowseButton;
		private System.Windows.Forms.TextBox mFileText;
		private System.Windows.Forms.Label mPhoneBackupLabel;
		private Label mCommunicationProfileLabel;
		private Button mBrowseCvsButton;
		private TextBox mFileCsv;
		private CheckBox mUseStationPasswordAsCommunicationPassword;
		#endregion


		#endregion

		#region Constructor
		public MainForm(string[] args, uint msgId)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            PVNValidation.LicenseClass PVNObj = new LicenseClass();
			mConfig = HSMTConfig.Instance;

			mMsgId = msgId;					// Window message ID

			mCustomerNameText.Text = mConfig.CustomerName;
			mDescriptionText.Text = mConfig.Description;

			WindowHelper.PopulateTreeView(mCMProjectTree);
			// The SMGR tree is the only one populated with an extension list, ".smi".
			WindowHelper.PopulateTreeView(mASMProjectTree, new string[]{".smi"});
			WindowHelper.PopulateTreeView(mSourceCMProjectTree);
			
			ParseCommandlineParameters(args);

		}

		/// <summary>
		/// Builds the controls only; mConfig stays null and mMsgId stays 0, so the handlers that
		/// read mConfig need the public constructor.
		/// </summary>
		protected MainForm()
		{
			// 
			// Required for Windows Form Designer support
			// 
			InitializeComponent();
		}
		#endregion

		#region Override Window Message Handler
		/// <summary>
		/// A message matching mMsgId activates this window and is not passed on; every other
		/// message goes to the base handler.
		/// </summary>
		protected override void DefWndProc (ref System.Windows.Forms.Message msg)
		{
			if (msg.Msg == mMsgId)
			{
				WindowHelper.ActivateWind(this);
			}
			else
			{
				base.DefWndProc(ref msg);
			}
		}

		#endregion

		#region ConfigBetweenXml
		/// <summary>
		/// Copies the UI into mConfig; null or empty file boxes are stored as "", so later code
		/// sees an empty string rather than null.
		/// </summary>
		protected void OnSaveConfig()
		{
			mConfig.CustomerName = mCustomerNameText.Text;
			mConfig.Description = mDescriptionText.Text;
			mConfig.HSMTPhoneBckupFilePath = !string.IsNullOrEmpty(mFileText.Text) ? mFileText.Text : "";
			mConfig.HSMTCvsFilePath = !string.IsNullOrEmpty(mFileCsv.Text) ? mFileCsv.Text : "";
			mConfig.HSMTUseStationPassword = mUseStationPasswordAsCommunicationPassword.Checked;

		}

		#endregion

		private void ParseCommandlineParameters(string[] args)
		{
			if (args != null)
			{
				for(int i=0; i<args.Length-1; i++)
				{
					if (args[i] == "-p")
					{
					}
					else if (args[i] == "-s")
					{
					}
					else if (args[i] == "-c")
					{
					}
				}
			}
		}

		#region Event Handlers
		/// <summary>
		/// Runs on the thread started by mHelpButton_Click; the topic is section + "/" + topic, so
		/// "Main" and "Intro" give "Main/Intro".
		/// </summary>
		private void DisplayHelp()
		{
            BaseDiagramConfig baseConfig = mConfig;
            WindowHelper.DisplayHelpFile(null, baseConfig.HelpPath, HelpNavigator.Topic, baseConfig.HelpMainSection + "/" + baseConfig.HelpMainTopic, baseConfig.ToolName);
		}

		/// <summary>
		/// Next is allowed only when all three trees have a selected node showing CONFIG_IMAGE. The
		/// source/target comparison runs last because it can show a message box, which should
		/// appear only once all three selections are complete.
		/// </summary>
		private bool EnableOkButton()
		{
			if (mSourceCMProjectTree.SelectedNode == null || mSourceCMProjectTree.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE)
				return false;

			if (mCMProjectTree.SelectedNode == null || mCMProjectTree.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE)
				return false;

			if (mASMProjectTree.SelectedNode == null || mASMProjectTree.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE)
				return false;

			// Check if source and target configurations are not same.
			if (checkIfSameCMConfig() == false)
				return false;

			return true;
		}

		/// <summary>
		/// Both paths are rooted at PVProjectsPath and compared as exact strings; equal paths show
		/// an error and return false.
		/// </summary>
		private bool checkIfSameCMConfig()
		{
			
			// Check whether source and target configurations are same.
			string targetCMFilePath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfig(mCMProjectTree));
			string sourceCMFilePath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mSourceCMProjectTree));

			if (targetCMFilePath == sourceCMFilePath)
			{
				DisplayErrorMessageBox("Source and target CM configuration cannot be same.");
				return false;
			}
		
			return true;
		}

		private void DisplayErrorMessageBox(string message)
		{
			MessageBox.Show (message, MESSAGE_BOX_ERROR_HEADING, 
				System.Windows.Forms.MessageBoxButtons.OK,	System.Windows.Forms.MessageBoxIcon.Hand);
		}

		#endregion

		#region Control Event Handlers

		/// <summary>
		/// All three AfterSelect handlers recompute the same rule, so changing any one tree can
		/// enable or disable Next.
		/// </summary>
		private void mCmProjectTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			mOKButton.Enabled = EnableOkButton();
		}

		private void mSourceCMProjectTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			mOKButton.Enabled = EnableOkButton();
		}

		private void mAsmProjectTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			mOKButton.Enabled = EnableOkButton();
		}

		/// <summary>
		/// Double-click on the target CM tree: with nothing selected the root is chosen first. A
		/// complete, valid selection then runs the Next handler directly; otherwise the node is
		/// expanded so the user can drill down to a config.
		/// </summary>
		private void mProjectTree_DoubleClick(object sender, System.EventArgs e)
		{
			if (mCMProjectTree.SelectedNode == null)
				mCMProjectTree.SelectedNode = mCMProjectTree.Nodes[0];

			if (EnableOkButton())
				mOKButton_Click(null, null);
			else
				mCMProjectTree.SelectedNode.Expand();
		}


		/// <summary>
		/// Saves settings first so mConfig holds the current text before the dialogs run; all
		/// dialogs share one dataset instance.
		/// </summary>
		private void mOKButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				//1. save the properties
				OnSaveConfig();

				//2. Start opertion
				string targetCMFilePath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfig(mCMProjectTree));
				string sourceCMFilePath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mSourceCMProjectTree));
				string asmFilePath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mASMProjectTree));

				mConfig.Extensions = ExtList;
                //Start the process monitor i.e the processing form.
                HSMTDataSet dataset = new HSMTDataSet();
                dataset.CM_Version = CMVersion;

                /*Configure the map Call Type*/
                MapDialog mapdlg;
                // The processing step runs once; its result decides whether the mapping loop
                // starts at all.
                ProcessingDialog p = new ProcessingDialog(targetCMFilePath, sourceCMFilePath, asmFilePath, dataset);
                p.SReportName = "Site Estimate Report";
                DialogResult dlgResult = p.ShowDialog();
                // While each step returns OK the mapping and table dialogs repeat; the loop ends
                // as soon as either returns anything else.
                while (dlgResult == DialogResult.OK)
                {
                    if (dlgResult == DialogResult.OK)
                    {
                        mapdlg = new MapDialog(dataset);
                        dlgResult = mapdlg.ShowDialog();
                    }

                    // Set on every pass so each table creation runs in replace-existing mode.
                    mConfig.Replace = HSMTConfig.REPLACE.ReplaceExisiting;
                    if (dlgResult == DialogResult.OK)
                    {
                        CreateTable c = new CreateTable(targetCMFilePath, sourceCMFilePath, asmFilePath, dataset);
                        c.SReportName = "Final Report";
                        dlgResult = c.ShowDialog();
                    }
                    // A Cancel from any step relabels this form's Cancel button to Close before
                    // the loop exits.
                    if (dlgResult == DialogResult.Cancel)
                        mCancelButton.Text = "&Close";
                }
			}
			catch (Exception ex)
			{
				// Any exception from saving, path building or the dialogs ends the whole run and
				// is reported here in one box.
				MessageBox.Show("Failed to migrate data.\n" + ex.Message, MESSAGE_BOX_ERROR_HEADING, 
					MessageBoxButtons.OK,	MessageBoxIcon.Hand);
			}
		}

		private void mCancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The new thread is a foreground thread by default, so the process stays alive until
		/// DisplayHelp returns.
		/// </summary>
		private void mHelpButton_Click(object sender, System.EventArgs e)
		{
			// We don't want help to stop the UI.
			Thread oThread = new Thread(new ThreadStart(this.DisplayHelp));

			// Start the thread
			oThread.Start();
		}

		#endregion

		#region IDisposable override
		/// <summary>
		/// Disposes the designer container, which holds the image list, then lets the base form
		/// dispose its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
            }
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// The dialog starts at the current text; cancelling leaves the text unchanged, and
		/// RestoreDirectory puts the working directory back after it closes.
		/// </summary>
		private void mBrowseButton_Click(object sender, EventArgs e)
		{			
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.Filter = "zip files (*.zip)|*.zip|All files (*.*)|*.*";
			dlg.FilterIndex = 1 ;

			dlg.RestoreDirectory = true ;
			dlg.FileName = mFileText.Text;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				mFileText.Text = dlg.FileName;
			}
			
		}

		/// <summary>
		/// Same pattern as the zip browser, filtered to .csv; the chosen path is read later by
		/// OnSaveConfig.
		/// </summary>
		private void mBrowseCvsButton_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*";
			dlg.FilterIndex = 1;

			dlg.RestoreDirectory = true;
			dlg.FileName = mFileCsv.Text;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				mFileCsv.Text = dlg.FileName;
			}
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
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Config", 4, 5);
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Cs1k", 18, 19, new System.Windows.Forms.TreeNode[] {
            treeNode1});
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode2});
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Config", 4, 5);
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Session Manager", 2, 3, new System.Windows.Forms.TreeNode[] {
            treeNode4});
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode5});
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Config", 4, 5);
			System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Switch", 2, 3, new System.Windows.Forms.TreeNode[] {
            treeNode7});
			System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode8});
			this.mPanelSeparator1 = new System.Windows.Forms.Panel();
			this.mImageList = new System.Windows.Forms.ImageList(this.components);
			this.mSourceCMProjectTree = new System.Windows.Forms.TreeView();
			this.mOKButton = new System.Windows.Forms.Button();
			this.mCancelButton = new System.Windows.Forms.Button();
			this.mBasePanel = new System.Windows.Forms.Panel();
			this.mButtonPanel = new System.Windows.Forms.Panel();
			this.mHelpButton = new System.Windows.Forms.Button();
			this.mTreePanel = new System.Windows.Forms.Panel();
			this.mGroupASMConfig = new System.Windows.Forms.GroupBox();
			this.mASMProjectTree = new System.Windows.Forms.TreeView();
			this.mGroupCMConfig = new System.Windows.Forms.GroupBox();
			this.mCMProjectTree = new System.Windows.Forms.TreeView();
			this.mPanelSeparator3 = new System.Windows.Forms.Panel();
			this.mSourceCMConfigGroup = new System.Windows.Forms.GroupBox();
			this.mUseStationPasswordAsCommunicationPassword = new System.Windows.Forms.CheckBox();
			this.mBrowseCvsButton = new System.Windows.Forms.Button();
			this.mFileCsv = new System.Windows.Forms.TextBox();
			this.mCommunicationProfileLabel = new System.Windows.Forms.Label();
			this.mBrowseButton = new System.Windows.Forms.Button();
			this.mFileText = new System.Windows.Forms.TextBox();
			this.mPhoneBackupLabel = new System.Windows.Forms.Label();
			this.mPanelSeparator = new System.Windows.Forms.Panel();
			this.mGroupOptions = new System.Windows.Forms.GroupBox();
			this.mDescriptionText = new System.Windows.Forms.TextBox();
			this.mDescriptionLabel = new System.Windows.Forms.Label();
			this.mCustomerNameText = new System.Windows.Forms.TextBox();
			this.mCustomerNameLabel = new System.Windows.Forms.Label();
			this.mBasePanel.SuspendLayout();
			this.mButtonPanel.SuspendLayout();
			this.mTreePanel.SuspendLayout();
			this.mGroupASMConfig.SuspendLayout();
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
			this.mPanelSeparator1.Size = new System.Drawing.Size(547, 12);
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
			treeNode1.ImageIndex = 4;
			treeNode1.Name = "";
			treeNode1.SelectedImageIndex = 5;
			treeNode1.Text = "Config";
			treeNode2.ImageIndex = 18;
			treeNode2.Name = "";
			treeNode2.SelectedImageIndex = 19;
			treeNode2.Text = "Cs1k";
			treeNode3.ImageIndex = 0;
			treeNode3.Name = "";
			treeNode3.SelectedImageIndex = 1;
			treeNode3.Text = "Project";
			this.mSourceCMProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode3});
			this.mSourceCMProjectTree.SelectedImageIndex = 0;
			this.mSourceCMProjectTree.Size = new System.Drawing.Size(547, 145);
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
			this.mBasePanel.Location = new System.Drawing.Point(0, 648);
			this.mBasePanel.Margin = new System.Windows.Forms.Padding(2);
			this.mBasePanel.Name = "mBasePanel";
			this.mBasePanel.Size = new System.Drawing.Size(569, 39);
			this.mBasePanel.TabIndex = 0;
			// 
			// mButtonPanel
			// 
			this.mButtonPanel.Controls.Add(this.mOKButton);
			this.mButtonPanel.Controls.Add(this.mHelpButton);
			this.mButtonPanel.Controls.Add(this.mCancelButton);
			this.mButtonPanel.Location = new System.Drawing.Point(350, 5);
			this.mButtonPanel.Margin = new System.Windows.Forms.Padding(2);
			this.mButtonPanel.Name = "mButtonPanel";
			this.mButtonPanel.Size = new System.Drawing.Size(213, 36);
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
			this.mTreePanel.Controls.Add(this.mGroupASMConfig);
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
			this.mTreePanel.Size = new System.Drawing.Size(569, 648);
			this.mTreePanel.TabIndex = 0;
			// 
			// mGroupASMConfig
			// 
			this.mGroupASMConfig.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.mGroupASMConfig.Controls.Add(this.mASMProjectTree);
			this.mGroupASMConfig.Location = new System.Drawing.Point(295, 427);
			this.mGroupASMConfig.Margin = new System.Windows.Forms.Padding(2);
			this.mGroupASMConfig.Name = "mGroupASMConfig";
			this.mGroupASMConfig.Padding = new System.Windows.Forms.Padding(7, 10, 7, 6);
			this.mGroupASMConfig.Size = new System.Drawing.Size(268, 217);
			this.mGroupASMConfig.TabIndex = 5;
			this.mGroupASMConfig.TabStop = false;
			this.mGroupASMConfig.Text = "Target &SMGR Configuration";
			// 
			// mASMProjectTree
			// 
			this.mASMProjectTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.mASMProjectTree.HideSelection = false;
			this.mASMProjectTree.ImageIndex = 0;
			this.mASMProjectTree.ImageList = this.mImageList;
			this.mASMProjectTree.Location = new System.Drawing.Point(9, 22);
			this.mASMProjectTree.Margin = new System.Windows.Forms.Padding(2);
			this.mASMProjectTree.Name = "mASMProjectTree";
			treeNode4.ImageIndex = 4;
			treeNode4.Name = "";
			treeNode4.SelectedImageIndex = 5;
			treeNode4.Text = "Config";
			treeNode5.ImageIndex = 2;
			treeNode5.Name = "";
			treeNode5.SelectedImageIndex = 3;
			treeNode5.Text = "Session Manager";
			treeNode6.ImageIndex = 0;
			treeNode6.Name = "";
			treeNode6.SelectedImageIndex = 1;
			treeNode6.Text = "Project";
			this.mASMProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6});
			this.mASMProjectTree.SelectedImageIndex = 0;
			this.mASMProjectTree.Size = new System.Drawing.Size(254, 189);
			this.mASMProjectTree.Sorted = true;
			this.mASMProjectTree.TabIndex = 6;
			this.mASMProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mAsmProjectTree_AfterSelect);
			// 
			// mGroupCMConfig
			// 
			this.mGroupCMConfig.Controls.Add(this.mCMProjectTree);
			this.mGroupCMConfig.Dock = System.Windows.Forms.DockStyle.Left;
			this.mGroupCMConfig.Location = new System.Drawing.Point(4, 423);
			this.mGroupCMConfig.Margin = new System.Windows.Forms.Padding(2);
			this.mGroupCMConfig.Name = "mGroupCMConfig";
			this.mGroupCMConfig.Padding = new System.Windows.Forms.Padding(7, 10, 7, 6);
			this.mGroupCMConfig.Size = new System.Drawing.Size(287, 221);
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
			treeNode7.ImageIndex = 4;
			treeNode7.Name = "";
			treeNode7.SelectedImageIndex = 5;
			treeNode7.Text = "Config";
			treeNode8.ImageIndex = 2;
			treeNode8.Name = "";
			treeNode8.SelectedImageIndex = 3;
			treeNode8.Text = "Switch";
			treeNode9.ImageIndex = 0;
			treeNode9.Name = "";
			treeNode9.SelectedImageIndex = 1;
			treeNode9.Text = "Project";
			this.mCMProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode9});
			this.mCMProjectTree.SelectedImageIndex = 0;
			this.mCMProjectTree.Size = new System.Drawing.Size(273, 192);
			this.mCMProjectTree.Sorted = true;
			this.mCMProjectTree.TabIndex = 5;
			this.mCMProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mCmProjectTree_AfterSelect);
			this.mCMProjectTree.DoubleClick += new System.EventHandler(this.mProjectTree_DoubleClick);
			// 
			// mPanelSeparator3
			// 
			this.mPanelSeparator3.Dock = System.Windows.Forms.DockStyle.Top;
			this.mPanelSeparator3.Location = new System.Drawing.Point(4, 413);
			this.mPanelSeparator3.Margin = new System.Windows.Forms.Padding(2);
			this.mPanelSeparator3.Name = "mPanelSeparator3";
			this.mPanelSeparator3.Size = new System.Drawing.Size(561, 10);
			this.mPanelSeparator3.TabIndex = 3;
			// 
			// mSourceCMConfigGroup
			// 
			this.mSourceCMConfigGroup.Controls.Add(this.mUseStationPasswordAsCommunicationPassword);
			this.mSourceCMConfigGroup.Controls.Add(this.mBrowseCvsButton);
			this.mSourceCMConfigGroup.Controls.Add(this.mFileCsv);
			this.mSourceCMConfigGroup.Controls.Add(this.mCommunicationProfileLabel);
			this.mSourceCMConfigGroup.Controls.Add(this.mBrowseButton);
			this.mSourceCMConfigGroup.Controls.Add(this.mFileText);
			this.mSourceCMConfigGroup.Controls.Add(this.mPhoneBackupLabel);
			this.mSourceCMConfigGroup.Controls.Add(this.mSourceCMProjectTree);
			this.mSourceCMConfigGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.mSourceCMConfigGroup.Location = new System.Drawing.Point(4, 147);
			this.mSourceCMConfigGroup.Margin = new System.Windows.Forms.Padding(2);
			this.mSourceCMConfigGroup.Name = "mSourceCMConfigGroup";
			this.mSourceCMConfigGroup.Padding = new System.Windows.Forms.Padding(7, 10, 7, 6);
			this.mSourceCMConfigGroup.Size = new System.Drawing.Size(561, 266);
			this.mSourceCMConfigGroup.TabIndex = 2;
			this.mSourceCMConfigGroup.TabStop = false;
			this.mSourceCMConfigGroup.Text = "S&ource CM Configuration";
			// 
			// mUseStationPasswordAsCommunicationPassword
			// 
			this.mUseStationPasswordAsCommunicationPassword.AutoSize = true;
			this.mUseStationPasswordAsCommunicationPassword.Location = new System.Drawing.Point(7, 178);
			this.mUseStationPasswordAsCommunicationPassword.Name = "mUseStationPasswordAsCommunicationPassword";
			this.mUseStationPasswordAsCommunicationPassword.Size = new System.Drawing.Size(410, 17);
			this.mUseStationPasswordAsCommunicationPassword.TabIndex = 9;
			this.mUseStationPasswordAsCommunicationPassword.Text = "Use H.323 station password (security code) as sip user \'communication password\'";
			this.mUseStationPasswordAsCommunicationPassword.UseVisualStyleBackColor = true;
			// 
			// mBrowseCvsButton
			// 
			this.mBrowseCvsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mBrowseCvsButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mBrowseCvsButton.Location = new System.Drawing.Point(484, 202);
			this.mBrowseCvsButton.Name = "mBrowseCvsButton";
			this.mBrowseCvsButton.Size = new System.Drawing.Size(75, 23);
			this.mBrowseCvsButton.TabIndex = 7;
			this.mBrowseCvsButton.Text = "&Browse...";
			this.mBrowseCvsButton.UseVisualStyleBackColor = true;
			this.mBrowseCvsButton.Click += new System.EventHandler(this.mBrowseCvsButton_Click);
			// 
			// mFileCsv
			// 
			this.mFileCsv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mFileCsv.Location = new System.Drawing.Point(231, 204);
			this.mFileCsv.Name = "mFileCsv";
			this.mFileCsv.Size = new System.Drawing.Size(245, 20);
			this.mFileCsv.TabIndex = 6;
			// 
			// mCommunicationProfileLabel
			// 
			this.mCommunicationProfileLabel.AutoSize = true;
			this.mCommunicationProfileLabel.Location = new System.Drawing.Point(4, 207);
			this.mCommunicationProfileLabel.Name = "mCommunicationProfileLabel";
			this.mCommunicationProfileLabel.Size = new System.Drawing.Size(221, 13);
			this.mCommunicationProfileLabel.TabIndex = 5;
			this.mCommunicationProfileLabel.Text = "Sip user communication profile settings (.csv):";
			// 
			// mBrowseButton
			// 
			this.mBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mBrowseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mBrowseButton.Location = new System.Drawing.Point(484, 231);
			this.mBrowseButton.Name = "mBrowseButton";
			this.mBrowseButton.Size = new System.Drawing.Size(75, 23);
			this.mBrowseButton.TabIndex = 4;
			this.mBrowseButton.Text = "&Browse...";
			this.mBrowseButton.UseVisualStyleBackColor = true;
			this.mBrowseButton.Click += new System.EventHandler(this.mBrowseButton_Click);
			// 
			// mFileText
			// 
			this.mFileText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mFileText.Location = new System.Drawing.Point(231, 233);
			this.mFileText.Name = "mFileText";
			this.mFileText.Size = new System.Drawing.Size(245, 20);
			this.mFileText.TabIndex = 3;
			// 
			// mPhoneBackupLabel
			// 
			this.mPhoneBackupLabel.AutoSize = true;
			this.mPhoneBackupLabel.Location = new System.Drawing.Point(4, 236);
			this.mPhoneBackupLabel.Name = "mPhoneBackupLabel";
			this.mPhoneBackupLabel.Size = new System.Drawing.Size(169, 13);
			this.mPhoneBackupLabel.TabIndex = 1;
			this.mPhoneBackupLabel.Text = "Phone Backup File Location (.zip):";
			// 
			// mPanelSeparator
			// 
			this.mPanelSeparator.Dock = System.Windows.Forms.DockStyle.Top;
			this.mPanelSeparator.Location = new System.Drawing.Point(4, 139);
			this.mPanelSeparator.Margin = new System.Windows.Forms.Padding(2);
			this.mPanelSeparator.Name = "mPanelSeparator";
			this.mPanelSeparator.Size = new System.Drawing.Size(561, 8);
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
			this.mGroupOptions.Size = new System.Drawing.Size(561, 135);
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
			this.mDescriptionText.Size = new System.Drawing.Size(547, 43);
			this.mDescriptionText.TabIndex = 1;
			// 
			// mDescriptionLabel
			// 
			this.mDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mDescriptionLabel.Location = new System.Drawing.Point(7, 70);
			this.mDescriptionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.mDescriptionLabel.Name = "mDescriptionLabel";
			this.mDescriptionLabel.Size = new System.Drawing.Size(547, 15);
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
			this.mCustomerNameText.Size = new System.Drawing.Size(547, 20);
			this.mCustomerNameText.TabIndex = 0;
			// 
			// mCustomerNameLabel
			// 
			this.mCustomerNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mCustomerNameLabel.Location = new System.Drawing.Point(7, 23);
			this.mCustomerNameLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.mCustomerNameLabel.Name = "mCustomerNameLabel";
			this.mCustomerNameLabel.Size = new System.Drawing.Size(547, 15);
			this.mCustomerNameLabel.TabIndex = 0;
			this.mCustomerNameLabel.Text = "Customer &Name:";
			// 
			// MainForm
			// 
			this.AcceptButton = this.mOKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new System.Drawing.Size(569, 687);
			this.Controls.Add(this.mTreePanel);
			this.Controls.Add(this.mBasePanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MinimumSize = new System.Drawing.Size(440, 431);
			this.Name = "MainForm";
			this.Text = "H.323 To SIP Migration Tool";
			this.mBasePanel.ResumeLayout(false);
			this.mButtonPanel.ResumeLayout(false);
			this.mTreePanel.ResumeLayout(false);
			this.mGroupASMConfig.ResumeLayout(false);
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
