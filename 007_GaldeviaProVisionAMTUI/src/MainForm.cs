/*
 * Main window in which the user chooses a source CM configuration tree node, a target CM
 * configuration tree node and an announcements zip file, and enters a customer name and
 * description kept in the shared AMTConfig instance. Each tree selection change or edit of the zip
 * path re-checks whether Next can be enabled. Next saves the text fields, builds one AMTDataSet
 * and passes it through a ProcessingDialog, then alternating MapDialog and CreateTable dialogs for
 * as long as each returns OK. A message id given at construction brings this window to the front
 * when it is received.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Security.Permissions;

using PVNValidation;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramUI;


using Galdevia.ProVision.AMT.Data;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.AMT.UI
{
	#region MainForm
	/// <summary>
	/// MainForm displays the main window of the announcement migration tool.
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Caption shared by both error message boxes in this form.
		/// </summary>
		private const string MESSAGE_BOX_ERROR_HEADING = "Error";
						
		// Win32 message id used for signaling an event
		readonly private uint mMsgId;
		/// <summary>
		/// Singleton settings object, written by OnSaveConfig and mFileText_TextChanged and read by
		/// EnableOkButton and DisplayHelp.
		/// </summary>
		readonly private AMTConfig mConfig;
										
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList mImageList;

		private TreeView mSourceCMProjectTree;
		private Button mOKButton;
		private Button mCancelButton;
		private Panel mBasePanel;
		private Panel mButtonPanel;
		private Panel mTreePanel;
		private Button mHelpButton;
        private Panel mPanelSeparator;
        private TextBox mCustomerNameText;
        private Label mCustomerNameLabel;
        protected GroupBox mGroupOptions;
        private Panel mPanelSeparator1;
        private GroupBox mGroupCMConfig;
		private Label mDescriptionLabel;
		private TextBox mDescriptionText;
		private GroupBox mSourceCMConfigGroup;
		private Panel mPanelSeparator3;
		private TreeView mCMProjectTree;
		private Button mBrowseButton;
		private TextBox mFileText;
		private Label mPhoneBackupLabel;

		public MainForm(string[] args, uint msgId)
		{
			// Must run first, because every control field used below is created inside
			// InitializeComponent.
			InitializeComponent();

			PVNValidation.LicenseClass pvnValidation = new PVNValidation.LicenseClass();
			
			mConfig = AMTConfig.Instance;
			mMsgId = msgId;
			
			mCustomerNameText.Text = mConfig.CustomerName;
			mDescriptionText.Text = mConfig.Description;			
			
			WindowHelper.PopulateTreeView( mCMProjectTree );
			WindowHelper.PopulateTreeView( mSourceCMProjectTree );
			
			ParseCommandlineParameters(args);
		}
		
		protected MainForm()
		{
			InitializeComponent();
		}
			
		/// <summary>
		/// Messages whose id equals mMsgId are consumed here and never reach the base handler; all
		/// other messages follow default processing.
		/// </summary>
		protected override void DefWndProc(ref Message msg)
		{	
			// did we receive our signaling event message ?
			if ( msg.Msg == mMsgId )
			{
				// yes, then activate this window
				WindowHelper.ActivateWind(this);
			}
			else
				base.DefWndProc(ref msg);
		}

		protected void OnSaveConfig()
		{
			mConfig.CustomerName = mCustomerNameText.Text;		
			mConfig.Description = mDescriptionText.Text;
		}

		private void ParseCommandlineParameters( string[] args )
		{
			if (args != null)
			{
				// The upper bound Length - 1 keeps args[i+1] in range, e.g. {"-p", "X"} runs only
				// i = 0, and a trailing lone switch is ignored.
				for ( int i = 0; i < args.Length - 1; i++ )
				{
					if ( args[i] == "-p" )
					{
						string projectName = args[i+1].ToString();
						continue;
					}
					else if ( args[i] == "-s" )
					{
						string switchName = args[i+1].ToString();
						continue;
					}
					else if ( args[i] == "-c" )
					{
						string configName = args[i+1].ToString();
						continue;
					}
				}				
			}			
		}

		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic,
				mConfig.HelpMainSection + "/" + mConfig.HelpMainTopic, mConfig.ToolName);
		}
				
		/// <summary>
		/// The &amp;&amp; chain short-circuits, so checkIfSameCMConfig, which can show an error
		/// box, runs only when both trees have a config-image node selected. The zip path is
		/// checked last.
		/// </summary>
		private bool EnableOkButton()
		{
			return (mSourceCMProjectTree.SelectedNode != null &&
					mSourceCMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE &&
					mCMProjectTree.SelectedNode != null &&
					mCMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE &&
					checkIfSameCMConfig() &&
					!string.IsNullOrEmpty(mConfig.AnnZipPath));
		}
		/// <summary>
		/// Builds a full path under BaseConfig.PVProjectsPath for each tree and compares the
		/// strings exactly; equal paths show an error and return false. This can happen on every
		/// selection change or zip path edit while both selections match.
		/// </summary>
		private bool checkIfSameCMConfig()
		{
			string sourceCM = Path.Combine( BaseConfig.PVProjectsPath, WindowHelper.GetConfig(mCMProjectTree));
			string targetCM = Path.Combine( BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mSourceCMProjectTree));
			if (sourceCM == targetCM)
			{
				DisplayErrorMessageBox("Source and target CM configuration cannot be same.");
				return false;
			}
			return true;
		}

		private void DisplayErrorMessageBox(string message)
		{
			MessageBox.Show(message, MESSAGE_BOX_ERROR_HEADING, 
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		private void mCmProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			mOKButton.Enabled = EnableOkButton();
		}

		private void mSourceCMProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			mOKButton.Enabled = EnableOkButton();
		}

		private void mProjectTree_DoubleClick(object sender, EventArgs e)
		{
			// With no selection the first root node is selected; this needs the tree to hold at
			// least one node.
			if ( mCMProjectTree.SelectedNode == null )
			{
				mCMProjectTree.SelectedNode = mCMProjectTree.Nodes[0];
			}			
			
			// A complete, valid selection acts like pressing Next; otherwise the double-click only
			// expands the selected node.
			if ( EnableOkButton() )
				mOKButton_Click(null, null);
			else
				mCMProjectTree.SelectedNode.Expand();
		}
		
		private void mOKButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				OnSaveConfig();

				string targetCM = Path.Combine( BaseConfig.PVProjectsPath, WindowHelper.GetConfig(mCMProjectTree));
				string sourceCM = Path.Combine( BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mSourceCMProjectTree));

				AMTDataSet dataSet = new AMTDataSet();

				ProcessingDialog processingDialog = new ProcessingDialog(targetCM, sourceCM, dataSet)
				{
					SReportName = "Site Estimate Report"
				};
				DialogResult result = processingDialog.ShowDialog();
				// The loop repeats while the result stays OK, so after an OK from CreateTable the
				// MapDialog is shown again with the same dataSet. Cancel at any step ends it and
				// relabels the cancel button, and any other result ends it silently.
				while (result == DialogResult.OK)
				{
					if (result == DialogResult.OK)
					{
						MapDialog mapDialog = new MapDialog(dataSet);
						result = mapDialog.ShowDialog();
					}
					// Set after the map dialog whatever its result, so it also runs in the pass
					// that ends on Cancel.
					mConfig.Replace = AMTConfig.REPLACE.ReplaceExisiting;
					if (result == DialogResult.OK)
						result = new CreateTable(targetCM, sourceCM, dataSet){ SReportName = "Final Report"}.ShowDialog();

					if (result == DialogResult.Cancel)
						mCancelButton.Text = "&Close";
				}
			}

			catch (Exception ex)
			{
				// Any exception from building the paths or from the dialogs ends the whole
				// sequence here.
				MessageBox.Show("Failed to migrate data.\n" + ex.Message, MESSAGE_BOX_ERROR_HEADING, 
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void mCancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		
		private void mHelpButton_Click(object sender, System.EventArgs e)
		{
			// DisplayHelp runs on a new thread, so this handler returns without waiting for the
			// help viewer.
			new Thread(new ThreadStart(DisplayHelp)).Start();
		}

		private void mBrowseButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.Filter = "zip files (*.zip)|*.zip|All files (*.*)|*.*" ;
			fileDialog.FilterIndex = 1;

			fileDialog.RestoreDirectory = true;
			// Opens on the current text; on OK the new path is written back, which fires
			// mFileText_TextChanged.
			fileDialog.FileName = mFileText.Text;
			if (fileDialog.ShowDialog() == DialogResult.OK)
			{
				mFileText.Text = fileDialog.FileName;
			}			
		}

		private void mFileText_TextChanged(object sender, EventArgs e)
		{
			// Runs on every edit, typed or from Browse, so the config path and the Next button
			// stay in step with the text box.
			mConfig.AnnZipPath = mFileText.Text;
			mOKButton.Enabled = EnableOkButton();
		}

		protected override void Dispose(Boolean disposing)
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
		
		/// <summary>
		/// Builds the layout; both trees start with fixed Project nodes until the constructor fills
		/// them. Next starts disabled and acts as AcceptButton, while the cancel button acts as
		/// CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			TreeNode treeNode1 = new TreeNode("Config", 4, 5);
			TreeNode treeNode2 = new TreeNode("Cs1k", 18, 19, new TreeNode[] {
            treeNode1});
			TreeNode treeNode3 = new TreeNode("Project", 0, 1, new TreeNode[] {
            treeNode2});
			TreeNode treeNode4 = new TreeNode("Config", 4, 5);
			TreeNode treeNode5 = new TreeNode("Switch", 2, 3, new TreeNode[] {
            treeNode4});
			TreeNode treeNode6 = new TreeNode("Project", 0, 1, new TreeNode[] {
            treeNode5});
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
			this.mPanelSeparator1.Size = new System.Drawing.Size(475, 12);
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
			this.mSourceCMProjectTree.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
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
			this.mSourceCMProjectTree.Size = new System.Drawing.Size(475, 145);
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
			this.mBasePanel.Location = new System.Drawing.Point(0, 583);
			this.mBasePanel.Margin = new System.Windows.Forms.Padding(2);
			this.mBasePanel.Name = "mBasePanel";
			this.mBasePanel.Size = new System.Drawing.Size(497, 47);
			this.mBasePanel.TabIndex = 0;
			// 
			// mButtonPanel
			// 
			this.mButtonPanel.Controls.Add(this.mOKButton);
			this.mButtonPanel.Controls.Add(this.mHelpButton);
			this.mButtonPanel.Controls.Add(this.mCancelButton);
			this.mButtonPanel.Location = new System.Drawing.Point(257, 4);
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
			this.mTreePanel.Size = new System.Drawing.Size(497, 583);
			this.mTreePanel.TabIndex = 0;
			// 
			// mGroupCMConfig
			// 
			this.mGroupCMConfig.Controls.Add(this.mCMProjectTree);
			this.mGroupCMConfig.Dock = System.Windows.Forms.DockStyle.Left;
			this.mGroupCMConfig.Location = new System.Drawing.Point(4, 360);
			this.mGroupCMConfig.Margin = new System.Windows.Forms.Padding(2);
			this.mGroupCMConfig.Name = "mGroupCMConfig";
			this.mGroupCMConfig.Padding = new System.Windows.Forms.Padding(7, 10, 7, 6);
			this.mGroupCMConfig.Size = new System.Drawing.Size(489, 219);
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
			treeNode4.ImageIndex = 4;
			treeNode4.Name = "";
			treeNode4.SelectedImageIndex = 5;
			treeNode4.Text = "Config";
			treeNode5.ImageIndex = 2;
			treeNode5.Name = "";
			treeNode5.SelectedImageIndex = 3;
			treeNode5.Text = "Switch";
			treeNode6.ImageIndex = 0;
			treeNode6.Name = "";
			treeNode6.SelectedImageIndex = 1;
			treeNode6.Text = "Project";
			this.mCMProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6});
			this.mCMProjectTree.SelectedImageIndex = 0;
			this.mCMProjectTree.Size = new System.Drawing.Size(475, 190);
			this.mCMProjectTree.Sorted = true;
			this.mCMProjectTree.TabIndex = 5;
			this.mCMProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mCmProjectTree_AfterSelect);
			this.mCMProjectTree.DoubleClick += new System.EventHandler(this.mProjectTree_DoubleClick);
			// 
			// mPanelSeparator3
			// 
			this.mPanelSeparator3.Dock = System.Windows.Forms.DockStyle.Top;
			this.mPanelSeparator3.Location = new System.Drawing.Point(4, 350);
			this.mPanelSeparator3.Margin = new System.Windows.Forms.Padding(2);
			this.mPanelSeparator3.Name = "mPanelSeparator3";
			this.mPanelSeparator3.Size = new System.Drawing.Size(489, 10);
			this.mPanelSeparator3.TabIndex = 3;
			// 
			// mSourceCMConfigGroup
			// 
			this.mSourceCMConfigGroup.Controls.Add(this.mBrowseButton);
			this.mSourceCMConfigGroup.Controls.Add(this.mFileText);
			this.mSourceCMConfigGroup.Controls.Add(this.mPhoneBackupLabel);
			this.mSourceCMConfigGroup.Controls.Add(this.mSourceCMProjectTree);
			this.mSourceCMConfigGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.mSourceCMConfigGroup.Location = new System.Drawing.Point(4, 147);
			this.mSourceCMConfigGroup.Margin = new System.Windows.Forms.Padding(2);
			this.mSourceCMConfigGroup.Name = "mSourceCMConfigGroup";
			this.mSourceCMConfigGroup.Padding = new System.Windows.Forms.Padding(7, 10, 7, 6);
			this.mSourceCMConfigGroup.Size = new System.Drawing.Size(489, 203);
			this.mSourceCMConfigGroup.TabIndex = 2;
			this.mSourceCMConfigGroup.TabStop = false;
			this.mSourceCMConfigGroup.Text = "S&ource CM Configuration";
			// 
			// mBrowseButton
			// 
			this.mBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mBrowseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mBrowseButton.Location = new System.Drawing.Point(410, 175);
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
			this.mFileText.Location = new System.Drawing.Point(185, 177);
			this.mFileText.Name = "mFileText";
			this.mFileText.Size = new System.Drawing.Size(218, 20);
			this.mFileText.TabIndex = 3;
			this.mFileText.TextChanged += new System.EventHandler(this.mFileText_TextChanged);
			// 
			// mPhoneBackupLabel
			// 
			this.mPhoneBackupLabel.AutoSize = true;
			this.mPhoneBackupLabel.Location = new System.Drawing.Point(10, 181);
			this.mPhoneBackupLabel.Name = "mPhoneBackupLabel";
			this.mPhoneBackupLabel.Size = new System.Drawing.Size(175, 13);
			this.mPhoneBackupLabel.TabIndex = 1;
			this.mPhoneBackupLabel.Text = "Announcements File Location (.zip):";
			// 
			// mPanelSeparator
			// 
			this.mPanelSeparator.Dock = System.Windows.Forms.DockStyle.Top;
			this.mPanelSeparator.Location = new System.Drawing.Point(4, 139);
			this.mPanelSeparator.Margin = new System.Windows.Forms.Padding(2);
			this.mPanelSeparator.Name = "mPanelSeparator";
			this.mPanelSeparator.Size = new System.Drawing.Size(489, 8);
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
			this.mGroupOptions.Size = new System.Drawing.Size(489, 135);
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
			this.mDescriptionText.Size = new System.Drawing.Size(475, 43);
			this.mDescriptionText.TabIndex = 1;
			// 
			// mDescriptionLabel
			// 
			this.mDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mDescriptionLabel.Location = new System.Drawing.Point(7, 70);
			this.mDescriptionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.mDescriptionLabel.Name = "mDescriptionLabel";
			this.mDescriptionLabel.Size = new System.Drawing.Size(475, 15);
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
			this.mCustomerNameText.Size = new System.Drawing.Size(475, 20);
			this.mCustomerNameText.TabIndex = 0;
			// 
			// mCustomerNameLabel
			// 
			this.mCustomerNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mCustomerNameLabel.Location = new System.Drawing.Point(7, 23);
			this.mCustomerNameLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.mCustomerNameLabel.Name = "mCustomerNameLabel";
			this.mCustomerNameLabel.Size = new System.Drawing.Size(475, 15);
			this.mCustomerNameLabel.TabIndex = 0;
			this.mCustomerNameLabel.Text = "Customer &Name:";
			// 
			// MainForm
			// 
			this.AcceptButton = this.mOKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new System.Drawing.Size(497, 630);
			this.Controls.Add(this.mTreePanel);
			this.Controls.Add(this.mBasePanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MinimumSize = new System.Drawing.Size(440, 431);
			this.Name = "MainForm";
			this.Text = "Announcement Migration Tool";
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

	}
	#endregion
}
