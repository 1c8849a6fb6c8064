/*
 * Provides the base main window where the user picks a project, switch and config from a tree,
 * enters a customer name, and then starts diagram generation or opens a report. Each public
 * constructor first runs the designer setup through this(). It then copies the customer name from
 * the shared config, fills the tree through WindowHelper, and applies command-line options that
 * can preselect a node and change the label and sizing. OK, or double-clicking a config node,
 * writes the customer name back into the config, builds the config path and shows the dialog from
 * NewDrawingProgressForm. View Report uses NewConfigResultsForm, and both factory methods throw
 * unless a derived form overrides them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using Galdevia.ProVision.Common.CommonData;
using Form = System.Windows.Forms.Form;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonUI;


namespace Galdevia.ProVision.Common.CommonDiagramUI {
	/// <summary>
	/// Base class for the Generate Visio Diagram main window.
	/// </summary>
	public class BaseMainForm : Form {
		/// <summary>
		/// Window message id that DefWndProc intercepts to bring this window to the front instead
		/// of doing default processing.
		/// </summary>
		private readonly uint mMsgId;
		private readonly BaseDiagramConfig mConfig;
		/// <summary>
		/// Value of the -e command-line option, or null when it is absent; it is read through IfEV
		/// and chooses the label text and AutoSizeMode.
		/// </summary>
		string ifEV;
		private IContainer components;
		private ImageList mImageList;
		private TreeView mProjectTree;
		private Button mOKButton;
		private Button mCancelButton;
		private Panel mBasePanel;
		private Panel mButtonPanel;
		private Panel mTreePanel;
		private Label mMainLabel;
		private Button mHelpButton;
		private Button mViewReportButton;
		private Panel mPanelSeparator;
		private TextBox mCustomerNameText;
		private Label mCustomerNameLabel;
		protected GroupBox mGroupOptions;
		#region Public Methods
		/// <summary>
		/// Constructor for the first run of this form, and initializer.
		/// </summary>
		/// <param name="args">The commandline arguements</param>
		/// <param name="msgId">The message id for the app. window</param>
		/// <param name="config">The config class (is updated)</param>
		public BaseMainForm(String[] args, uint msgId, BaseDiagramConfig config)
			: this() { //calls 'this()' to call the below constructor before anything else in this one gets executed.
			this.mConfig = config;
			this.mMsgId = msgId;
			this.ifEV = null;

			this.mCustomerNameText.Text = mConfig.CustomerName;
			WindowHelper.PopulateTreeView(this.mProjectTree);
			// Parsed last because the node selection at its end needs the tree that was just
			// populated.
			ParseCommandlineParameters(args);
		}

		/// <summary>
		/// Constructor for the first run of this form for device extensions, and initializer.
		/// </summary>
		/// <param name="args">The commandline arguements</param>
		/// <param name="msgId">The message id for the app. window</param>
		/// <param name="config">The config class (is updated)</param>
		/// <param name="deviceExtensions">Extensions indicating device types to populate switch list</param>
		public BaseMainForm(String[] args, uint msgId, 
			BaseDiagramConfig config, params String[] deviceExtensions)
			: this() { //calls 'this()' to call the below constructor before anything else in this one gets executed.
			this.mConfig = config;
			this.mMsgId = msgId;
			this.ifEV = null;

			this.mCustomerNameText.Text = mConfig.CustomerName;
			// deviceExtensions is handed to WindowHelper, which decides which device entries fill
			// the tree.
			WindowHelper.PopulateTreeView(this.mProjectTree, deviceExtensions);
			ParseCommandlineParameters(args);
		}

		#endregion

		#region Public Properties

		public string IfEV { get { return ifEV; } }
		#endregion

		#region Protected Methods
		/// <summary>
		/// Default constructor for initialization.
		/// </summary>
		protected BaseMainForm() {
			InitializeComponent();
			ifEV = null;
		}


		/// <summary>
		/// Overridden event to process window commands
		/// </summary>
		/// <param name="msg">The message received</param>
		protected override void DefWndProc(ref Message msg) {
			// Only the custom id is intercepted; every other message keeps default handling.
			if (msg.Msg == mMsgId)
				WindowHelper.ActivateWind(this);
			else
				base.DefWndProc(ref msg);
		}

		/// <summary>
		/// Creates a new drawing progress form.
		/// </summary>
		/// <param name="configPath">The file path of the config</param>
		/// <returns>A drawing progress form</returns>
		protected virtual BaseDrawingProgressForm NewDrawingProgressForm(String configPath) {
			// Reaching this base implementation throws; mOKButton_Click catches the exception and
			// shows its message in an error box.
			throw new NotSupportedException("A derived form must provide the drawing progress form.");
		}

		/// <summary>
		/// Creates a new config results form.
		/// </summary>
		/// <returns>A config results form</returns>
		protected virtual BaseConfigResultsForm NewConfigResultsForm() {
			throw new NotSupportedException("A derived form must provide the config results form.");
		}

		/// <summary>
		/// The save button logic.
		/// </summary>
		protected virtual void OnSaveConfig() {
			// Only the customer name is copied back here, and mOKButton_Click calls this before it
			// resolves the config path.
			mConfig.CustomerName = mCustomerNameText.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed</param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Parses the commandline arguments.
		/// </summary>
		/// <param name="args">The command line parameters</param>
		private void ParseCommandlineParameters(String[] args) {
			String project = null, switch1 = null, config = null;

			if (args != null) {
				// Stops one short of the end so that args[x + 1] always exists, which means a flag
				// in the last position is ignored. Example: {"-p","A","-s"} sets project to A and
				// leaves switch1 null. A repeated flag overwrites the earlier value.
				for (int x = 0; x < args.Length - 1; ++x) {
					if (args[x] == "-p")
						project = args[x + 1];
					else if (args[x] == "-s")
						switch1 = args[x + 1];
					else if (args[x] == "-c")
						config = args[x + 1];
					else if (args[x] == "-e")
						ifEV = args[x + 1];
				}
				if (ifEV != null)
				{
					// Only the exact lowercase "y" switches to the data-entry label and
					// GrowAndShrink sizing; any other -e value gives GrowOnly.
					if (ifEV.Equals("y"))
					{
						mMainLabel.Text = "Enter data then press OK to create a Visio© diagram";
						AutoSizeMode = AutoSizeMode.GrowAndShrink;
					}
					else {
						AutoSizeMode = AutoSizeMode.GrowOnly;
					}

				}
			}
			// Runs even when args is null, passing null for every value that was not given.
			WindowHelper.SelectTreeNode(mProjectTree, project, switch1, config);
			
		}

		/// <summary>
		/// Displays the main window's help
		/// </summary>
		private void DisplayHelp() {
			// Runs on the worker thread started by mHelpButton_Click; the topic is built as
			// section and topic joined with '/'.
			WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic,
				mConfig.HelpMainSection + '/' + mConfig.HelpMainTopic, mConfig.ToolName);
		}

		/// <summary>
		/// Enables/Disables buttons based on if items are selected from the tree.
		/// </summary>
		protected virtual void EnableButtons() {
			// OK is enabled only for nodes whose ImageIndex equals WindowHelper.CONFIG_IMAGE, so
			// project and switch nodes cannot start a diagram.
			mOKButton.Enabled = mProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE;
		}

		/// <summary>
		/// Enables the view report button.
		/// </summary>
		protected virtual void EnableViewReportButton() {
			mViewReportButton.Enabled = mProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE;
		}

		/// <summary>
		/// Disables the view report button.
		/// </summary>
		protected virtual void DisableViewReportButton() {
			mViewReportButton.Enabled = false;
		}

		/// <summary>
		/// Called before a report is created.
		/// </summary>
		protected virtual void PreViewReportButtonClick() {

		}

		/// <summary>
		/// Gets the config currently selected in the tree.
		/// </summary>
		/// <returns>The path to the config.</returns>
		protected String GetConfig() {
			// The tree yields a config path that is combined with the projects root folder.
			return Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfig(mProjectTree));
		}

		/// <summary>
		/// Creates and lays out the form's controls.
		/// </summary>
		private void InitializeComponent() {
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(BaseMainForm));
			TreeNode configNode = new TreeNode("Config", 4, 5);
			TreeNode switchNode = new TreeNode("Switch", 2, 3, new TreeNode[] { configNode });
			TreeNode projectNode = new TreeNode("Project", 0, 1, new TreeNode[] { switchNode });
			this.mImageList = new ImageList(this.components);
			this.mProjectTree = new TreeView();
			this.mOKButton = new Button();
			this.mCancelButton = new Button();
			this.mBasePanel = new Panel();
			this.mButtonPanel = new Panel();
			this.mHelpButton = new Button();
			this.mViewReportButton = new Button();
			this.mTreePanel = new Panel();
			this.mMainLabel = new Label();
			this.mGroupOptions = new GroupBox();
			this.mCustomerNameText = new TextBox();
			this.mCustomerNameLabel = new Label();
			this.mPanelSeparator = new Panel();
			this.mBasePanel.SuspendLayout();
			this.mButtonPanel.SuspendLayout();
			this.mTreePanel.SuspendLayout();
			this.mGroupOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// mImageList
			// 
			this.mImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
			this.mImageList.TransparentColor = Color.Transparent;
			this.mImageList.Images.SetKeyName(0, "");
			this.mImageList.Images.SetKeyName(1, "");
			this.mImageList.Images.SetKeyName(2, "");
			this.mImageList.Images.SetKeyName(3, "");
			this.mImageList.Images.SetKeyName(4, "");
			this.mImageList.Images.SetKeyName(5, "");
			// 
			// mProjectTree
			// 
			this.mProjectTree.Dock = DockStyle.Fill;
			this.mProjectTree.HideSelection = false;
			this.mProjectTree.ImageIndex = 0;
			this.mProjectTree.ImageList = this.mImageList;
			this.mProjectTree.Location = new Point(5, 38);
			this.mProjectTree.Name = "mProjectTree";
			configNode.ImageIndex = 4;
			configNode.Name = "";
			configNode.SelectedImageIndex = 5;
			configNode.Text = "Config";
			switchNode.ImageIndex = 2;
			switchNode.Name = "";
			switchNode.SelectedImageIndex = 3;
			switchNode.Text = "Switch";
			projectNode.ImageIndex = 0;
			projectNode.Name = "";
			projectNode.SelectedImageIndex = 1;
			projectNode.Text = "Project";
			this.mProjectTree.Nodes.AddRange(new TreeNode[] { projectNode });
			this.mProjectTree.SelectedImageIndex = 0;
			this.mProjectTree.Size = new Size(395, 199);
			this.mProjectTree.Sorted = true;
			this.mProjectTree.TabIndex = 1;
			this.mProjectTree.DoubleClick += new EventHandler(this.mProjectTree_DoubleClick);
			this.mProjectTree.AfterSelect += new TreeViewEventHandler(this.mProjectTree_AfterSelect);
			// 
			// mOKButton
			// 
			this.mOKButton.Enabled = false;
			this.mOKButton.Location = new Point(14, 15);
			this.mOKButton.Name = "mOKButton";
			this.mOKButton.Size = new Size(75, 23);
			this.mOKButton.TabIndex = 0;
			this.mOKButton.Text = "&OK";
			this.mOKButton.UseVisualStyleBackColor = true;
			this.mOKButton.Click += new EventHandler(this.mOKButton_Click);
			// 
			// mCancelButton
			// 
			this.mCancelButton.DialogResult = DialogResult.OK;
			this.mCancelButton.Location = new Point(95, 15);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new Size(75, 23);
			this.mCancelButton.TabIndex = 1;
			this.mCancelButton.Text = "&Cancel";
			this.mCancelButton.UseVisualStyleBackColor = true;
			this.mCancelButton.Click += new EventHandler(this.mCancelButton_Click);
			// 
			// mBasePanel
			// 
			this.mBasePanel.Controls.Add(this.mButtonPanel);
			this.mBasePanel.Controls.Add(this.mViewReportButton);
			this.mBasePanel.Dock = DockStyle.Bottom;
			this.mBasePanel.Location = new Point(0, 320);
			this.mBasePanel.Name = "mBasePanel";
			this.mBasePanel.Size = new Size(405, 50);
			this.mBasePanel.TabIndex = 3;
			// 
			// mButtonPanel
			// 
			this.mButtonPanel.Controls.Add(this.mOKButton);
			this.mButtonPanel.Controls.Add(this.mHelpButton);
			this.mButtonPanel.Controls.Add(this.mCancelButton);
			this.mButtonPanel.Dock = DockStyle.Right;
			this.mButtonPanel.Location = new Point(143, 0);
			this.mButtonPanel.Name = "mButtonPanel";
			this.mButtonPanel.Size = new Size(262, 50);
			this.mButtonPanel.TabIndex = 0;
			// 
			// mHelpButton
			// 
			this.mHelpButton.Location = new Point(176, 15);
			this.mHelpButton.Name = "mHelpButton";
			this.mHelpButton.Size = new Size(75, 23);
			this.mHelpButton.TabIndex = 2;
			this.mHelpButton.Text = "&Help";
			this.mHelpButton.UseVisualStyleBackColor = true;
			this.mHelpButton.Click += new EventHandler(this.mHelpButton_Click);
			// 
			// mViewReportButton
			// 
			this.mViewReportButton.Location = new Point(12, 15);
			this.mViewReportButton.Name = "mViewReportButton";
			this.mViewReportButton.Size = new Size(75, 23);
			this.mViewReportButton.TabIndex = 1;
			this.mViewReportButton.Text = "&View Report";
			this.mViewReportButton.UseVisualStyleBackColor = true;
			this.mViewReportButton.Click += new EventHandler(this.mViewReportButton_Click);
			// 
			// mTreePanel
			// 
			this.mTreePanel.Controls.Add(this.mProjectTree);
			this.mTreePanel.Controls.Add(this.mPanelSeparator);
			this.mTreePanel.Controls.Add(this.mGroupOptions);
			this.mTreePanel.Controls.Add(this.mMainLabel);
			this.mTreePanel.Dock = DockStyle.Fill;
			this.mTreePanel.Location = new Point(0, 0);
			this.mTreePanel.Name = "mTreePanel";
			this.mTreePanel.Padding = new Padding(5);
			this.mTreePanel.Size = new Size(405, 320);
			this.mTreePanel.TabIndex = 0;
			// 
			// mMainLabel
			// 
			this.mMainLabel.Dock = DockStyle.Top;
			this.mMainLabel.Location = new Point(5, 5);
			this.mMainLabel.Name = "mMainLabel";
			this.mMainLabel.Size = new Size(395, 33);
			this.mMainLabel.TabIndex = 0;
			this.mMainLabel.Text = "Select a configuration then press OK to create a Visio© diagram";
			this.mMainLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// mGroupOptions
			// 
			this.mGroupOptions.Controls.Add(this.mCustomerNameText);
			this.mGroupOptions.Controls.Add(this.mCustomerNameLabel);
			this.mGroupOptions.Dock = DockStyle.Bottom;
			this.mGroupOptions.Location = new Point(5, 247);
			this.mGroupOptions.Name = "mGroupOptions";
			this.mGroupOptions.Padding = new Padding(5, 8, 5, 5);
			this.mGroupOptions.Size = new Size(395, 68);
			this.mGroupOptions.TabIndex = 2;
			this.mGroupOptions.TabStop = false;
			this.mGroupOptions.Text = "Options";
			// 
			// mCustomerNameText
			// 
			this.mCustomerNameText.Dock = DockStyle.Top;
			this.mCustomerNameText.Location = new Point(5, 40);
			this.mCustomerNameText.MaxLength = 100;
			this.mCustomerNameText.Name = "mCustomerNameText";
			this.mCustomerNameText.Size = new Size(385, 20);
			this.mCustomerNameText.TabIndex = 3;
			// 
			// mCustomerNameLabel
			// 
			this.mCustomerNameLabel.Dock = DockStyle.Top;
			this.mCustomerNameLabel.Location = new Point(5, 21);
			this.mCustomerNameLabel.Name = "mCustomerNameLabel";
			this.mCustomerNameLabel.Size = new Size(385, 19);
			this.mCustomerNameLabel.TabIndex = 2;
			this.mCustomerNameLabel.Text = "Customer Name:";
			// 
			// mPanelSeparator
			// 
			this.mPanelSeparator.Dock = DockStyle.Bottom;
			this.mPanelSeparator.Location = new Point(5, 237);
			this.mPanelSeparator.Name = "mPanelSeparator";
			this.mPanelSeparator.Size = new Size(395, 10);
			this.mPanelSeparator.TabIndex = 3;
			// 
			// BaseMainForm
			// 
			this.AcceptButton = this.mOKButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new Size(405, 370);
			this.Controls.Add(this.mTreePanel);
			this.Controls.Add(this.mBasePanel);
			this.MinimumSize = new Size(360, 255);
			this.Name = "BaseMainForm";
			this.Text = "<enter tool name here and add an icon>";
			this.mBasePanel.ResumeLayout(false);
			this.mButtonPanel.ResumeLayout(false);
			this.mTreePanel.ResumeLayout(false);
			this.mGroupOptions.ResumeLayout(false);
			this.mGroupOptions.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Control Event Handler (Private)

		private void mProjectTree_AfterSelect(object sender, TreeViewEventArgs e) {
			EnableButtons();
		}

		private void mProjectTree_DoubleClick(object sender, EventArgs e) {
			// Double-click acts like OK only on config nodes; the null check covers a double-click
			// with nothing selected.
			if (mProjectTree.SelectedNode != null && mProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE)
				mOKButton_Click(null, null);
		}

		private void mOKButton_Click(object sender, EventArgs e) {
			try {
				// The customer name is saved into the config before the progress form is created
				// from the config path.
				OnSaveConfig();
				string configPath = GetConfig();
				// ShowDialog blocks until the progress window closes; an exception from saving,
				// path lookup or form creation lands in the catch below.
				NewDrawingProgressForm(configPath).ShowDialog();
			}
			catch (Exception ex) {
				MessageBox.Show("Failed to create a Visio diagram.\n" + ex.Message,
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void mCancelButton_Click(object sender, EventArgs e) {
			Close();
		}

		private void mHelpButton_Click(object sender, EventArgs e) {
			// Help opens on a new thread, so this handler returns at once.
			new Thread(DisplayHelp).Start();
		}

		private void mViewReportButton_Click(object sender, EventArgs e) {
			// The hook runs before the try, so an exception thrown by an override is not caught
			// here.
			PreViewReportButtonClick();
			try {
				Cursor = Cursors.WaitCursor;
				NewConfigResultsForm().DisplayReport();
				Cursor = Cursors.Default;
			} catch (Exception ex) {
				// The cursor is reset on both paths so that a failure does not leave the wait
				// cursor showing.
				Cursor = Cursors.Default;
				MessageBox.Show("Failed to open the report.\n " + ex.Message,
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
		}
		#endregion
	}
}
