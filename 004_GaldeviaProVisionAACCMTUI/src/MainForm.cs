/*
 * A start-up window that collects a customer name and description, lets the user pick a
 * configuration in a project, switch and configuration tree, and then runs a chain of modal
 * migration dialogs. The constructor copies both text values from the shared AACCMTConfig instance
 * into the text boxes, fills the tree, and preselects a node from the -p, -s and -c arguments.
 * Next, or a double-click on a configuration node, writes the text back to that config and stores
 * the chosen path. It then shows the options, processing, map and create-table dialogs in that
 * order, all sharing one AACCDataSet. A window message whose id equals the one given to the
 * constructor activates this window.
 */
namespace Galdevia.ProVision.AACCMT.UI
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Threading;
	using System.Windows.Forms;
	using Galdevia.ProVision.AACCMT.Data;
	using Galdevia.ProVision.Common.CommonData;
	using Galdevia.ProVision.Common.CommonDiagramData;
	using Galdevia.ProVision.Common.CommonUI;

	/// <summary>
	/// Main window of the migration tool.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Image index of a configuration node in the project tree
		/// </summary>
		private const int ConfigImageIndex = 4;

		/// <summary>
		/// Message id that DefWndProc compares each incoming message against; a match activates the
		/// window and skips default processing for that message.
		/// </summary>
		private readonly uint mMsgId;
		/// <summary>
		/// Project details group
		/// </summary>
		protected System.Windows.Forms.GroupBox mGroupOptions;

		/// <summary>
		/// Shared configuration singleton: its customer name and description fill the text boxes at
		/// construction, and OnSaveConfig writes the edited text back.
		/// </summary>
		private readonly AACCMTConfig mConfig;

		/// <summary>
		/// Set by selectHelpTopic just before DisplayHelp reads it; it is appended to
		/// HelpMainSection to form the topic shown.
		/// </summary>
		private string m_helpTopic;
		private System.Windows.Forms.TextBox mDescriptionText;
		private System.Windows.Forms.Label mDescriptionLabel;
		private System.Windows.Forms.Panel mPanelSeparator1;
		private System.Windows.Forms.TextBox mCustomerNameText;
		private System.Windows.Forms.Label mCustomerNameLabel;
		private System.Windows.Forms.GroupBox mGroupPvnConfig;
		private System.Windows.Forms.Panel mButtonPanel;
		private System.Windows.Forms.Button mOKButton;
		private System.Windows.Forms.Button mHelpButton;
		private System.Windows.Forms.Button mCancelButton;
		private System.Windows.Forms.TreeView mProjectTree;
		/// <summary>
		/// Image list for project/vpnm tree
		/// </summary>
		private System.Windows.Forms.ImageList mImageList;
		/// <summary>
		/// Designer variable
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Initialization Processing

		/// <summary>
		/// Creates the main window from the command line arguments and the activation message id.
		/// </summary>
		public MainForm( string[] args, uint msgId )
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			
			//
			// Get configuration object instance, which contain the general command line options
			//
			this.mConfig = AACCMTConfig.Instance;
			this.mMsgId = msgId;

			//
			// Display general options from command line options
			//
			//
			this.mCustomerNameText.Text = this.mConfig.CustomerName;
			this.mDescriptionText.Text = this.mConfig.Description;

			//
			// Populate tree view for selecting the project or vpNm file
			//
			WindowHelper.PopulateTreeView( this.mProjectTree );
			
			//
			// Parse any project selection options
			//
			ParseCommandlineParameters( args );
		}

		/// <summary>
		/// Can only be invoked in designer mode to view designers.
		/// </summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region User interface processing

		#region Windows Message Processing
		/// <summary>
		/// Called from .Net on receipt of a message.  We look for a message raised from a second instance of our application
		/// to determine we are the first instance and therefore will display and activate, thus making our presence known 
		/// to the user.
		/// </summary>
		/// <param name="msg"></param>
		protected override void DefWndProc( ref Message msg )
		{
			if ( msg.Msg == this.mMsgId )
			{
				WindowHelper.ActivateWind( this );
			}
			else
			{
				base.DefWndProc( ref msg );
			}
		}
		#endregion Windows Message Processing

		#region Parameter Processing

		/// <summary>
		/// Parse command line parameters into selection and display configuration.
		/// </summary>
		/// <param name="args"></param>
		private void ParseCommandlineParameters( string[] args )
		{
			string pvxmProjectName = null;
			string switchName = null;
			string configName = null;
			
			if ( args != null )
			{
				// The loop stops one short of the end so every switch has a following value; a
				// switch given as the last argument is ignored. A repeated switch keeps its last
				// value. For example, {"-p","A","-c","C"} gives project A, no switch and
				// configuration C.
				for ( int index = 0 ; index < args.Length - 1 ; index++ )
				{
					switch ( args[index] )
					{
						case "-p":
							pvxmProjectName = args[index+1];
							break;
						case "-s":
							switchName = args[index+1];
							break;
						case "-c":
							configName = args[index+1];
							break;
					}
				}
			}
		
			// select node in tree view
			WindowHelper.SelectTreeNode( this.mProjectTree, pvxmProjectName, switchName, configName );
		}

		#endregion Parameter Processing
		#endregion User interface processing

		/// <summary>
		/// save tool specific options
		/// </summary>
		protected void OnSaveConfig()
		{
			// Runs first in the Next handler, so the later dialogs read the text the user typed,
			// not the command line values.
			this.mConfig.CustomerName = this.mCustomerNameText.Text;
			this.mConfig.Description = this.mDescriptionText.Text;
		}

		/// <summary>
		/// Display help content using .Net support for chm files.
		/// </summary>
		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile( null, this.mConfig.HelpPath, HelpNavigator.Topic,
				this.mConfig.HelpMainSection + this.m_helpTopic, this.mConfig.ToolName );
		}

		/// <summary>
		/// Selects the appropriate document from the help chm file based on the current settings.
		/// </summary>
		private void selectHelpTopic()
		{
			// The selection topic is used only when both fields hold text; if either is empty the
			// main topic is used.
			if ( ( this.mCustomerNameText.TextLength > 0 )
				 && ( this.mDescriptionText.TextLength > 0 ) )
			{
				
				this.m_helpTopic = this.mConfig.HelpSelectionTopic;
			}
			else
			{
				this.m_helpTopic = this.mConfig.HelpMainTopic;
			}
		}
		private void mNextButton_Click( object sender, EventArgs e )
		{
			try
			{
				OnSaveConfig();
				// The string from the tree selection is combined with the projects root; the
				// combined path goes to the dialogs, and the relative string is kept as
				// PVNProjectTree.
				string dir = WindowHelper.GetConfig( this.mProjectTree );
				string projectPath = Path.Combine( BaseConfig.PVProjectsPath, dir );

                mConfig.ProjectConfig = projectPath;
                mConfig.PVNProjectTree = dir;

				// One data set is filled by the processing dialog, then read by the map and
				// create-table dialogs.
				AACCDataSet dataSet = new AACCDataSet();

				OptionsForm optionsForm = new OptionsForm();
				DialogResult result = optionsForm.ShowDialog();

				// Each later dialog opens only if the previous one returned OK; any other result
				// skips all later steps. For example, cancelling the options dialog opens no other
				// dialog.
				if ( result == DialogResult.OK )
				{
					ProcessingDialog processDialog = new ProcessingDialog( projectPath , dataSet );
					result = processDialog.ShowDialog();
				}

				if ( result == DialogResult.OK )
				{
					MapDialog mapDialog = new MapDialog( dataSet );
					result = mapDialog.ShowDialog();
				}

				if (result == DialogResult.OK)
				{
					CreateTable createDialog = new CreateTable(projectPath, dataSet);
					result = createDialog.ShowDialog();
				}
			}
			catch (Exception ex) {
				// Any exception from saving, building the path or the dialogs lands here, and the
				// main window stays open for another attempt.
				MessageBox.Show("Failed to migrate data.\n" + ex.Message, "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void mProjectTree_AfterSelect( object sender, TreeViewEventArgs e )
		{
			// Image index 4 marks the configuration level; the designer tree gives the Config node
			// that index.
			if( this.mProjectTree.SelectedNode.ImageIndex == ConfigImageIndex )
			{
				string vpnmPath = Path.Combine( BaseConfig.PVProjectsPath, WindowHelper.GetConfig( this.mProjectTree ) );
			}
			
			//
			// Enable OK button only when a configuration node is selected
			//
			this.mOKButton.Enabled = ( this.mProjectTree.SelectedNode != null && this.mProjectTree.SelectedNode.ImageIndex == ConfigImageIndex );

		}

		private void mProjectTree_DoubleClick( object sender, EventArgs e )
		{
			// With nothing selected, the first root node is used instead, so the tree must hold at
			// least one root node.
			if ( this.mProjectTree.SelectedNode == null )
			{
				this.mProjectTree.SelectedNode = this.mProjectTree.Nodes[0];
			}

			if ( this.mProjectTree.SelectedNode.ImageIndex == ConfigImageIndex )
			{
                // A configuration node starts the same migration chain as the Next button; the
                // handler ignores its sender and event arguments, so nulls are passed.
                this.mNextButton_Click ( null, null );
			}
			else
			{
				// Project and switch nodes are expanded instead, so the user can reach the
				// configurations below them.
				this.mProjectTree.SelectedNode.Expand();
			}
		}

		/// <summary>
		/// Closes the main window.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mCancelButton_Click( object sender, EventArgs e )
		{
			Close();
		}

		/// <summary>
		/// Launches the help content on the selected item.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mHelpButton_Click( object sender, EventArgs e )
		{
			this.selectHelpTopic();
			// The topic is chosen here on the UI thread, because it reads the text boxes. The help
			// then opens on a new thread, so this handler returns without waiting for it.
			new Thread( new ThreadStart( this.DisplayHelp ) ).Start();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; base.Dispose handles the form's child
			// controls.
			if ( ( disposing ) && ( this.components != null ) )
			{
				this.components.Dispose();
			}
			
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode( "Config", 4, 5 );
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode( "Switch", 2, 3, new System.Windows.Forms.TreeNode[] {
																																				   treeNode1} );
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode( "Project", 0, 1, new System.Windows.Forms.TreeNode[] {
																																				  treeNode2} );
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MainForm ) );
			this.mGroupOptions = new System.Windows.Forms.GroupBox();
			this.mDescriptionText = new System.Windows.Forms.TextBox();
			this.mDescriptionLabel = new System.Windows.Forms.Label();
			this.mPanelSeparator1 = new System.Windows.Forms.Panel();
			this.mCustomerNameText = new System.Windows.Forms.TextBox();
			this.mCustomerNameLabel = new System.Windows.Forms.Label();
			this.mGroupPvnConfig = new System.Windows.Forms.GroupBox();
			this.mButtonPanel = new System.Windows.Forms.Panel();
			this.mOKButton = new System.Windows.Forms.Button();
			this.mHelpButton = new System.Windows.Forms.Button();
			this.mCancelButton = new System.Windows.Forms.Button();
			this.mProjectTree = new System.Windows.Forms.TreeView();
			this.mImageList = new System.Windows.Forms.ImageList( this.components );
			this.mGroupOptions.SuspendLayout();
			this.mGroupPvnConfig.SuspendLayout();
			this.mButtonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mGroupOptions
			// 
			this.mGroupOptions.Controls.Add( this.mDescriptionText );
			this.mGroupOptions.Controls.Add( this.mDescriptionLabel );
			this.mGroupOptions.Controls.Add( this.mPanelSeparator1 );
			this.mGroupOptions.Controls.Add( this.mCustomerNameText );
			this.mGroupOptions.Controls.Add( this.mCustomerNameLabel );
			this.mGroupOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.mGroupOptions.Location = new System.Drawing.Point( 0, 0 );
			this.mGroupOptions.Margin = new System.Windows.Forms.Padding( 4 );
			this.mGroupOptions.Name = "mGroupOptions";
			this.mGroupOptions.Padding = new System.Windows.Forms.Padding( 7, 10, 7, 6 );
			this.mGroupOptions.Size = new System.Drawing.Size( 474, 135 );
			this.mGroupOptions.TabIndex = 1;
			this.mGroupOptions.TabStop = false;
			this.mGroupOptions.Text = "Project Details";
			// 
			// mDescriptionText
			// 
			this.mDescriptionText.Dock = System.Windows.Forms.DockStyle.Top;
			this.mDescriptionText.Location = new System.Drawing.Point( 7, 85 );
			this.mDescriptionText.Margin = new System.Windows.Forms.Padding( 2 );
			this.mDescriptionText.MaxLength = 1000;
			this.mDescriptionText.Multiline = true;
			this.mDescriptionText.Name = "mDescriptionText";
			this.mDescriptionText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.mDescriptionText.Size = new System.Drawing.Size( 460, 43 );
			this.mDescriptionText.TabIndex = 4;
			// 
			// mDescriptionLabel
			// 
			this.mDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mDescriptionLabel.Location = new System.Drawing.Point( 7, 70 );
			this.mDescriptionLabel.Margin = new System.Windows.Forms.Padding( 2, 0, 2, 0 );
			this.mDescriptionLabel.Name = "mDescriptionLabel";
			this.mDescriptionLabel.Size = new System.Drawing.Size( 460, 15 );
			this.mDescriptionLabel.TabIndex = 2;
			this.mDescriptionLabel.Text = "&Description:";
			// 
			// mPanelSeparator1
			// 
			this.mPanelSeparator1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mPanelSeparator1.Location = new System.Drawing.Point( 7, 58 );
			this.mPanelSeparator1.Name = "mPanelSeparator1";
			this.mPanelSeparator1.Size = new System.Drawing.Size( 460, 12 );
			this.mPanelSeparator1.TabIndex = 1;
			// 
			// mCustomerNameText
			// 
			this.mCustomerNameText.Dock = System.Windows.Forms.DockStyle.Top;
			this.mCustomerNameText.Location = new System.Drawing.Point( 7, 38 );
			this.mCustomerNameText.Margin = new System.Windows.Forms.Padding( 2 );
			this.mCustomerNameText.MaxLength = 100;
			this.mCustomerNameText.Name = "mCustomerNameText";
			this.mCustomerNameText.Size = new System.Drawing.Size( 460, 20 );
			this.mCustomerNameText.TabIndex = 0;
			// 
			// mCustomerNameLabel
			// 
			this.mCustomerNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mCustomerNameLabel.Location = new System.Drawing.Point( 7, 23 );
			this.mCustomerNameLabel.Margin = new System.Windows.Forms.Padding( 2, 0, 2, 0 );
			this.mCustomerNameLabel.Name = "mCustomerNameLabel";
			this.mCustomerNameLabel.Size = new System.Drawing.Size( 460, 15 );
			this.mCustomerNameLabel.TabIndex = 0;
			this.mCustomerNameLabel.Text = "Customer &Name:";
			// 
			// mGroupPvnConfig
			// 
			this.mGroupPvnConfig.Controls.Add( this.mButtonPanel );
			this.mGroupPvnConfig.Controls.Add( this.mProjectTree );
			this.mGroupPvnConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mGroupPvnConfig.Location = new System.Drawing.Point( 0, 135 );
			this.mGroupPvnConfig.Margin = new System.Windows.Forms.Padding( 2 );
			this.mGroupPvnConfig.Name = "mGroupPvnConfig";
			this.mGroupPvnConfig.Padding = new System.Windows.Forms.Padding( 7, 10, 7, 6 );
			this.mGroupPvnConfig.Size = new System.Drawing.Size( 474, 468 );
			this.mGroupPvnConfig.TabIndex = 5;
			this.mGroupPvnConfig.TabStop = false;
			this.mGroupPvnConfig.Text = "&ProVision Configuration";
			// 
			// mButtonPanel
			// 
			this.mButtonPanel.Controls.Add( this.mOKButton );
			this.mButtonPanel.Controls.Add( this.mHelpButton );
			this.mButtonPanel.Controls.Add( this.mCancelButton );
			this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.mButtonPanel.Location = new System.Drawing.Point( 254, 416 );
			this.mButtonPanel.Margin = new System.Windows.Forms.Padding( 2 );
			this.mButtonPanel.Name = "mButtonPanel";
			this.mButtonPanel.Size = new System.Drawing.Size( 213, 46 );
			this.mButtonPanel.TabIndex = 1;
			// 
			// mOKButton
			// 
			this.mOKButton.Enabled = false;
			this.mOKButton.Location = new System.Drawing.Point( 0, 11 );
			this.mOKButton.Margin = new System.Windows.Forms.Padding( 2 );
			this.mOKButton.Name = "mOKButton";
			this.mOKButton.Size = new System.Drawing.Size( 64, 21 );
			this.mOKButton.TabIndex = 0;
			this.mOKButton.Text = "Ne&xt";
			this.mOKButton.UseVisualStyleBackColor = true;
			this.mOKButton.Click += new System.EventHandler( this.mNextButton_Click );
			// 
			// mHelpButton
			// 
			this.mHelpButton.Location = new System.Drawing.Point( 136, 11 );
			this.mHelpButton.Margin = new System.Windows.Forms.Padding( 2 );
			this.mHelpButton.Name = "mHelpButton";
			this.mHelpButton.Size = new System.Drawing.Size( 64, 21 );
			this.mHelpButton.TabIndex = 2;
			this.mHelpButton.Text = "&Help";
			this.mHelpButton.UseVisualStyleBackColor = true;
			this.mHelpButton.Click += new System.EventHandler( this.mHelpButton_Click );
			// 
			// mCancelButton
			// 
			this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mCancelButton.Location = new System.Drawing.Point( 68, 11 );
			this.mCancelButton.Margin = new System.Windows.Forms.Padding( 2 );
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new System.Drawing.Size( 64, 21 );
			this.mCancelButton.TabIndex = 1;
			this.mCancelButton.Text = "&Cancel";
			this.mCancelButton.UseVisualStyleBackColor = true;
			this.mCancelButton.Click += new System.EventHandler( this.mCancelButton_Click );
			// 
			// mProjectTree
			// 
			this.mProjectTree.Dock = System.Windows.Forms.DockStyle.Top;
			this.mProjectTree.HideSelection = false;
			this.mProjectTree.ImageIndex = 0;
			this.mProjectTree.ImageList = this.mImageList;
			this.mProjectTree.Location = new System.Drawing.Point( 7, 23 );
			this.mProjectTree.Margin = new System.Windows.Forms.Padding( 2 );
			this.mProjectTree.Name = "mProjectTree";
			treeNode1.ImageIndex = 4;
			treeNode1.Name = "";
			treeNode1.SelectedImageIndex = 5;
			treeNode1.Text = "Config";
			treeNode2.ImageIndex = 2;
			treeNode2.Name = "";
			treeNode2.SelectedImageIndex = 3;
			treeNode2.Text = "Switch";
			treeNode3.ImageIndex = 0;
			treeNode3.Name = "";
			treeNode3.SelectedImageIndex = 1;
			treeNode3.Text = "Project";
			this.mProjectTree.Nodes.AddRange( new System.Windows.Forms.TreeNode[] {
																					   treeNode3} );
			this.mProjectTree.SelectedImageIndex = 0;
			this.mProjectTree.Size = new System.Drawing.Size( 460, 393 );
			this.mProjectTree.Sorted = true;
			this.mProjectTree.TabIndex = 0;
			this.mProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.mProjectTree_AfterSelect );
			this.mProjectTree.DoubleClick += new System.EventHandler( this.mProjectTree_DoubleClick );
			// 
			// mImageList
			// 
			this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)( resources.GetObject( "mImageList.ImageStream" ) ));
			this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.mImageList.Images.SetKeyName( 0, "" );
			this.mImageList.Images.SetKeyName( 1, "" );
			this.mImageList.Images.SetKeyName( 2, "" );
			this.mImageList.Images.SetKeyName( 3, "" );
			this.mImageList.Images.SetKeyName( 4, "" );
			this.mImageList.Images.SetKeyName( 5, "" );
			// 
			// MainForm
			// 
			this.AcceptButton = this.mOKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 474, 603 );
			this.Controls.Add( this.mGroupPvnConfig );
			this.Controls.Add( this.mGroupOptions );
			this.Name = "MainForm";
			this.Text = "AACC Migration Tool";
			this.mGroupOptions.ResumeLayout( false );
			this.mGroupOptions.PerformLayout();
			this.mGroupPvnConfig.ResumeLayout( false );
			this.mButtonPanel.ResumeLayout( false );
			this.ResumeLayout( false );

		}
		#endregion
	}
}
