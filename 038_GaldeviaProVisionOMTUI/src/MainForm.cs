/*
 * Runs a dialog that collects migration options and a source file, lets the user pick a ProVision
 * configuration from a project tree, and then starts the transfer. The constructor fills the text
 * boxes from the shared OMTConfig, binds the name-format combo boxes, fills the tree, and selects
 * a node named on the command line. Tree selection and file text changes re-check the chosen
 * configuration through IsValidConfig, which opens the device and needs its type to contain "AAM"
 * before Next is enabled. Next writes every option into OMTConfig and shows a ProcessingDialog
 * modally with the file path and the full configuration path.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.OMT.Data;
using Galdevia.ProVision.Common.CommonDiagramUI;
using PVN;
using Galdevia.ProVision.Common.CommonDiagramData;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.OMT.UI
{
	public class MainForm : Form
	{
		private System.ComponentModel.IContainer components;
		private TreeView mProjectTree;
		private Button mOKButton;
		private Button mCancelButton;
		private Panel mBasePanel;
		private Panel mButtonPanel;
		/// <summary>
		/// Window message number given by the caller; DefWndProc handles it in place of default
		/// processing.
		/// </summary>
		private readonly uint mMsgId;
        private Panel mTreePanel;
        private Button mHelpButton;
        private Panel mPanelSeparator;
        private TextBox mCustomerNameText;
        private Label mCustomerNameLabel;
        protected GroupBox mGroupOptions;
        private Panel mPanelSeparator1;
        private GroupBox mGroupPvnConfig;
        private Label mDescriptionLabel;
        private TextBox mDescriptionText;
        private GroupBox mOctelConfigGroup;
        private Panel mPanelSeparator3;
        private Panel mPanelSeparator4;
        private Label mFileLabel;
        private Panel panel2;
        /// <summary>
        /// Shared OMTConfig.Instance: the constructor reads customer name and description from it,
        /// and the Next handler writes all options back into this one object before the transfer
        /// starts.
        /// </summary>
        private readonly OMTConfig mConfig;
        private Panel mBrowsePanel;
        private Button mBrowseButton;
        private TextBox mFileText;
        private GroupBox mGroupUserHandling;
        private RadioButton mrbDeleteAllUsers;
        private CheckBox mchkbReplaceUsers;
        private RadioButton mrbAddUsers;
    private ImageList mImageList;
        private GroupBox mGroupNames;
        private ComboBox mAAMNameOptions;
        private ComboBox mOctelNameOptions;
        private Label mAAMName;
        private Label mOctelName;
        private CheckBox mchkbChangeUserName;
    private CheckBox mchkbSkipFNameLName;
    /// <summary>
    /// Order matters: GetDispFormat maps entries 0 to 3 to the four dispNameFormat values by
    /// position, and it compares both combo boxes against this array, so OCTEL_NAME_OPTIONS must
    /// keep the same text in the same order.
    /// </summary>
    private static string[] AAM_NAME_OPTIONS = new string[] { "'First Name' 'Last Name'", "'Last Name' 'First Name'", "'First Name', 'Last Name'", "'Last Name', 'First Name'" };
    private static string[] OCTEL_NAME_OPTIONS = new string[] { "'First Name' 'Last Name'", "'Last Name' 'First Name'", "'First Name', 'Last Name'", "'Last Name', 'First Name'" };

		/// <summary>
		/// Order is required: InitializeComponent creates the controls used below, and
		/// ParseCommandlineParameters must run after the tree is filled because it selects a node
		/// in it.
		/// </summary>
		public MainForm(string[] args, uint msgId)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            mConfig = OMTConfig.Instance;
            mMsgId = msgId;

            mAAMNameOptions.DataSource = AAM_NAME_OPTIONS;
            mOctelNameOptions.DataSource = OCTEL_NAME_OPTIONS;

            mDescriptionText.Text = mConfig.Description;
            mCustomerNameText.Text = mConfig.CustomerName;

            WindowHelper.PopulateTreeView(mProjectTree, new string[] { ".vai" });

            ParseCommandlineParameters(args);
        }

        /// <summary>
        /// Builds only the controls: mConfig stays null and the combo boxes stay unbound, so
        /// members that read mConfig must not run on an instance made this way.
        /// </summary>
        protected MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

		protected override void DefWndProc(ref Message msg)
		{
 			// When the message number equals mMsgId, the form is handed to
 			// WindowHelper.ActivateWind and the base handler is skipped; all other messages go on
 			// to the base.
 			if (msg.Msg == mMsgId)
			{
				WindowHelper.ActivateWind(this);
				return;
			}
			
			base.DefWndProc (ref msg);
		}

        /// <summary>
        /// Copies the two text boxes back into the shared config; the Next handler calls this
        /// first.
        /// </summary>
        protected void OnSaveConfig()
        {
            mConfig.CustomerName = mCustomerNameText.Text;
            mConfig.Description = mDescriptionText.Text;
        }
		
		/// <summary>
		/// Parses the command line parameters.
		/// </summary>
		/// <param name="args">Arguments.</param>
		private void ParseCommandlineParameters(String[] args)
		{
			String configPath = null;
			String configTag = null;
			String configTagValue = null; 
			if (args != null)
			{
				// Stops one short of the end so every flag has a following value; a flag given as
				// the last argument is ignored, and a repeated flag keeps its last value. For
				// example, {"-p","A","-s","B"} gives configPath "A", configTag "B" and
				// configTagValue null.
				for(int index = 0; index < args.Length - 1; index++)
				{
					if (args[index] == "-p")
					{
						configPath = args[index + 1];
					}
                    else if (args[index] == "-s")
					{
                        configTag = args[index + 1];
					}
                    else if (args[index] == "-c")
                    {
                        configTagValue = args[index + 1];
                    }
				}
			}

            // Flags that were not given stay null and are passed on as null.
            WindowHelper.SelectTreeNode(mProjectTree, configPath, configTag, configTagValue);
		}

		/// <summary>
		/// Displays help.
		/// </summary>
		private void DisplayHelp()
		{
            // Runs on the thread started by mHelpButton_Click; the topic is built as section + "/"
            // + topic.
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic,
                (mConfig.HelpMainSection + "/" + mConfig.HelpMainTopic), mConfig.ToolName);
		}
        /// <summary>
        /// Cuts the path at its last backslash, opens the device in that folder and reads its type.
        /// For "X\Proj\Sw.vai\Cfg" the device opened is "X\Proj\Sw.vai". A path with no backslash
        /// makes LastIndexOf return -1, and Substring then throws.
        /// </summary>
        public bool CheckDeviceType(string configPath)
        {
            PVN.Device device = new PVN.Device();

            int indexer = configPath.LastIndexOf('\\');
            string sname = configPath.Substring(0, indexer);
            device.OpenDevice(sname);
            //switch type
            string type = device.type;
            device.CloseDevice();

            //Device types supported by OMT (only AAM)
            if (!type.Contains("AAM"))
            {
                String message = "Selected Device" + " - " + type + "\nOMT only supports AAM.";
                String caption = "Device Mismatch"; 

                // Shown on every failed check, and the check reruns on each tree selection and on
                // each file-text change while a config node is selected.
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private string GetDeviceExtension(string configPath)
        {
            // Splits on backslash and the platform separator and takes the last four characters of
            // the second segment. For tag "Proj\Sw.vai\Cfg" that is ".vai". A tag with fewer than
            // two segments, or with a second segment shorter than four characters, throws.
            string[] list = configPath.Split('\\', System.IO.Path.DirectorySeparatorChar);
            string extension = list[1].Substring(list[1].Length - 4, 4);

            return extension;
        }

        private string GetConfigPath(string configPath)
        {
            // If configPath is already rooted, Path.Combine returns it unchanged; a null tag
            // throws.
            String configFullPath = Path.Combine(BaseConfig.PVProjectsPath, configPath);
            return configFullPath;
        }
		#region Event Handlers

        private void mProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes that are not configurations disable Next at once, without opening a device.
            if (mProjectTree.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE)
            {
                mOKButton.Enabled = false;
                return;
            }

            // When IsValidConfig fails, it has already disabled Next itself; when it succeeds,
            // Next also needs a non-empty file name.
            if (IsValidConfig())
            {
                mOKButton.Enabled = (mProjectTree.SelectedNode != null) &&
                    (mProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE) &&
                    (!string.IsNullOrEmpty(mFileText.Text));
            }
        }

		/// <summary>
		/// Handles the DoubleClick event of the mProjectTree control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void mProjectTree_DoubleClick(object sender, EventArgs e)
		{
			// With nothing selected, the first root node is used; an empty tree would throw here.
			if ( mProjectTree.SelectedNode == null )
			{
				mProjectTree.SelectedNode = mProjectTree.Nodes[0];
			}
            
            // Because && short-circuits, the device is opened only after the cheaper checks pass.
            if ((mProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE) &&
                (!string.IsNullOrEmpty(mFileText.Text)) &&
                (IsValidConfig()) )
			{
				// Reuses the Next handler directly; that handler ignores both arguments.
				mOKButton_Click(null, null);
			}
			else
			{
				// Expand the node instead.
				mProjectTree.SelectedNode.Expand();
			}
		}

		/// <summary>
		/// Handles the Click event of the mOKButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void mOKButton_Click(object sender, EventArgs e)
		{
			// Any failure, including a missing combo selection or a null tag, is reported as a
			// failed migration and leaves the form open.
			try
			{
                //start transfer
                OnSaveConfig();
                //user handlings
                if (mrbDeleteAllUsers.Checked == true)
                {
                    mConfig.DeleteExistingData = true;
                }
                if (mrbAddUsers.Checked == true)
                {
                    mConfig.DeleteExistingData = false;
                }
                if (mchkbReplaceUsers.Checked == true)
                {
                    mConfig.ReplaceRecords = true;
                }
                else
                {
                    mConfig.ReplaceRecords = false;
                }
                if (mchkbSkipFNameLName.Checked == true)
                {
                    mConfig.SkipNoNameRecord = true;
                }
                else
                {
                    mConfig.SkipNoNameRecord = false;
                }
                //AAM user Name
                mConfig.OctelNameFormat = GetDispFormat(mOctelNameOptions.SelectedItem.ToString());
                if (mchkbChangeUserName.Checked == true)
                {
                    mConfig.ChangeName = true;
                    mConfig.AAMNameFormat = GetDispFormat(mAAMNameOptions.SelectedItem.ToString());
                }
                else
                {
                    //no need to create AAM user name
                    mConfig.ChangeName = false;
                }
                //preexisting conversion settings
                String configTag = mProjectTree.SelectedNode.Tag as string;
                String configFullPath = GetConfigPath(configTag); 

                // A new, empty data set is handed to the transfer dialog together with the source
                // file and the configuration path.
                OMTDataSet epim = new OMTDataSet();

                ProcessingDialog transfer = new ProcessingDialog(mFileText.Text, configFullPath, epim);
                // Blocks until the processing dialog closes.
                transfer.ShowDialog();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Failed to migrate data.\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
			}

		/// <summary>
		/// Handles the Click event of the mCancelButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void mCancelButton_Click(object sender, EventArgs e)
		{
			// The form's CancelButton is this button, so Escape also lands here.
			this.Close();
		}

		/// <summary>
		/// Handles the Click event of the mHelpButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void mHelpButton_Click(object sender, EventArgs e)
		{
			// Starts a new thread on each click so the help display does not block the form's
			// message loop.
			new Thread(new ThreadStart(DisplayHelp)).Start();
		}
        /// <summary>
        /// Handles the Click event of the mBrowseButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mBrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            // Index 1 selects the first filter pair, the xml files.
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;

            openFileDialog1.FileName = mFileText.Text;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Setting Text raises TextChanged, which re-validates the configuration and
                // updates Next.
                this.mFileText.Text = openFileDialog1.FileName;
            }
        }

        //check if valid type of configuration.
        private bool IsValidConfig()
        {
            {
                // The precondition is that SelectedNode is not null. A null tag returns false
                // without touching Next; a tag whose second segment ends in ".vai" is relative and
                // is expanded under the projects folder before the device check.
                string configTag = mProjectTree.SelectedNode.Tag as string;

                if (configTag != null)
                {
                    if (GetDeviceExtension(configTag) == ".vai")
                    {
                        configTag = GetConfigPath(configTag);
                    }

                    if (!CheckDeviceType(configTag))
                    {
                        mOKButton.Enabled = false;
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private void mFileText_TextChanged(object sender, EventArgs e)
        {
            // Recomputed on every keystroke; IsValidConfig runs only when the earlier conditions
            // hold.
            mOKButton.Enabled = (mProjectTree.SelectedNode != null) &&
                    (mProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE) &&
                    (!string.IsNullOrEmpty(mFileText.Text)) && IsValidConfig();

        }

        private void mchkbChangeUserName_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the AAM label and combo usable only while the change box is checked, matching
            // the Next handler, which reads the AAM format only in that case.
            if (mchkbChangeUserName.Checked == true)
            {
                mAAMName.Enabled = true;
                mAAMNameOptions.Enabled = true;
            }
            if (mchkbChangeUserName.Checked == false)
            {
                mAAMName.Enabled = false;
                mAAMNameOptions.Enabled = false;
            }
        }

        private void mrbDeleteAllUsers_CheckedChanged(object sender, EventArgs e)
        {
            if (mrbDeleteAllUsers.Checked == true)
            {
                // Only the Enabled state changes: a Checked value set earlier is still saved as
                // ReplaceRecords by the Next handler.
                mchkbReplaceUsers.Enabled = false;
            }
            if (mrbDeleteAllUsers.Checked == false)
            {
                mchkbReplaceUsers.Enabled = true;
            }
        }

        private OMTConfig.dispNameFormat GetDispFormat(String formatText)
        {
            // Text that matches no entry leaves the enum's zero value. For example, "'Last Name',
            // 'First Name'" matches entry 3 and gives LNAME_COMMA_FNAME.
            OMTConfig.dispNameFormat format = 0;

            if (formatText.Equals(AAM_NAME_OPTIONS[0]))
            {
                format = OMTConfig.dispNameFormat.FNAME_SPACE_LNAME;
            }
            if (formatText.Equals(AAM_NAME_OPTIONS[1]))
            {
                format = OMTConfig.dispNameFormat.LNAME_SPACE_FNAME;
            }
            if (formatText.Equals(AAM_NAME_OPTIONS[2]))
            {
                format = OMTConfig.dispNameFormat.FNAME_COMMA_LNAME;
            }
            if (formatText.Equals(AAM_NAME_OPTIONS[3]))
            {
                format = OMTConfig.dispNameFormat.LNAME_COMMA_FNAME;
            }

            return format;
        }
        
		#endregion Event Handlers
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not during
			// finalization.
			if ( disposing )
			{
				if ( components != null )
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
            this.components = new System.ComponentModel.Container ();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode ("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode ("Mms", 8, 9,
            new System.Windows.Forms.TreeNode[] {
                        treeNode1});
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode ("Project", 0, 1,
            new System.Windows.Forms.TreeNode[] {
                        treeNode2});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (MainForm));
            this.mPanelSeparator1 = new System.Windows.Forms.Panel ();
            this.mProjectTree = new System.Windows.Forms.TreeView ();
            this.mImageList = new System.Windows.Forms.ImageList (this.components);
            this.mOKButton = new System.Windows.Forms.Button ();
            this.mCancelButton = new System.Windows.Forms.Button ();
            this.mBasePanel = new System.Windows.Forms.Panel ();
            this.mButtonPanel = new System.Windows.Forms.Panel ();
            this.mHelpButton = new System.Windows.Forms.Button ();
            this.mTreePanel = new System.Windows.Forms.Panel ();
            this.mGroupPvnConfig = new System.Windows.Forms.GroupBox ();
            this.mPanelSeparator4 = new System.Windows.Forms.Panel ();
            this.mGroupNames = new System.Windows.Forms.GroupBox ();
            this.mchkbSkipFNameLName = new System.Windows.Forms.CheckBox ();
            this.mAAMNameOptions = new System.Windows.Forms.ComboBox ();
            this.mOctelNameOptions = new System.Windows.Forms.ComboBox ();
            this.mAAMName = new System.Windows.Forms.Label ();
            this.mOctelName = new System.Windows.Forms.Label ();
            this.mchkbChangeUserName = new System.Windows.Forms.CheckBox ();
            this.mGroupUserHandling = new System.Windows.Forms.GroupBox ();
            this.mchkbReplaceUsers = new System.Windows.Forms.CheckBox ();
            this.mrbAddUsers = new System.Windows.Forms.RadioButton ();
            this.mrbDeleteAllUsers = new System.Windows.Forms.RadioButton ();
            this.mPanelSeparator3 = new System.Windows.Forms.Panel ();
            this.mOctelConfigGroup = new System.Windows.Forms.GroupBox ();
            this.mFileText = new System.Windows.Forms.TextBox ();
            this.panel2 = new System.Windows.Forms.Panel ();
            this.mFileLabel = new System.Windows.Forms.Label ();
            this.mBrowsePanel = new System.Windows.Forms.Panel ();
            this.mBrowseButton = new System.Windows.Forms.Button ();
            this.mPanelSeparator = new System.Windows.Forms.Panel ();
            this.mGroupOptions = new System.Windows.Forms.GroupBox ();
            this.mDescriptionText = new System.Windows.Forms.TextBox ();
            this.mDescriptionLabel = new System.Windows.Forms.Label ();
            this.mCustomerNameText = new System.Windows.Forms.TextBox ();
            this.mCustomerNameLabel = new System.Windows.Forms.Label ();
            this.mBasePanel.SuspendLayout ();
            this.mButtonPanel.SuspendLayout ();
            this.mTreePanel.SuspendLayout ();
            this.mGroupPvnConfig.SuspendLayout ();
            this.mPanelSeparator4.SuspendLayout ();
            this.mGroupNames.SuspendLayout ();
            this.mGroupUserHandling.SuspendLayout ();
            this.mOctelConfigGroup.SuspendLayout ();
            this.panel2.SuspendLayout ();
            this.mBrowsePanel.SuspendLayout ();
            this.mGroupOptions.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // mPanelSeparator1
            // 
            this.mPanelSeparator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelSeparator1.Location = new System.Drawing.Point (7, 58);
            this.mPanelSeparator1.Name = "mPanelSeparator1";
            this.mPanelSeparator1.Size = new System.Drawing.Size (488, 12);
            this.mPanelSeparator1.TabIndex = 1;
            // 
            // mProjectTree
            // 
            this.mProjectTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mProjectTree.HideSelection = false;
            this.mProjectTree.ImageIndex = 0;
            this.mProjectTree.ImageList = this.mImageList;
            this.mProjectTree.Location = new System.Drawing.Point (7, 23);
            this.mProjectTree.Margin = new System.Windows.Forms.Padding (2);
            this.mProjectTree.Name = "mProjectTree";
            treeNode1.ImageIndex = 4;
            treeNode1.Name = "";
            treeNode1.SelectedImageIndex = 5;
            treeNode1.Text = "Config";
            treeNode2.ImageIndex = 8;
            treeNode2.Name = "";
            treeNode2.SelectedImageIndex = 9;
            treeNode2.Text = "Mms";
            treeNode3.ImageIndex = 0;
            treeNode3.Name = "";
            treeNode3.SelectedImageIndex = 1;
            treeNode3.Text = "Project";
            this.mProjectTree.Nodes.AddRange (new System.Windows.Forms.TreeNode[] {
                        treeNode3});
            this.mProjectTree.SelectedImageIndex = 0;
            this.mProjectTree.Size = new System.Drawing.Size (488, 180);
            this.mProjectTree.Sorted = true;
            this.mProjectTree.TabIndex = 1;
            this.mProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler (this.mProjectTree_AfterSelect);
            this.mProjectTree.DoubleClick += new System.EventHandler (this.mProjectTree_DoubleClick);
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject ("mImageList.ImageStream")));
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mImageList.Images.SetKeyName (0, "ProjectFolderClosed.ico");
            this.mImageList.Images.SetKeyName (1, "ProjectFolderOpen.ico");
            this.mImageList.Images.SetKeyName (2, "SwitchFolderClosed.ico");
            this.mImageList.Images.SetKeyName (3, "SwitchFolderOpen.ico");
            this.mImageList.Images.SetKeyName (4, "ConfigFolderClosed.ico");
            this.mImageList.Images.SetKeyName (5, "ConfigFolderOpen.ico");
            this.mImageList.Images.SetKeyName (6, "ASM_CLOSED.ico");
            this.mImageList.Images.SetKeyName (7, "ASM_OPEN.ico");
            this.mImageList.Images.SetKeyName (8, "MmsFolderClosed.ico");
            this.mImageList.Images.SetKeyName (9, "MmsFolderOpen.ico");
            // 
            // mOKButton
            // 
            this.mOKButton.Enabled = false;
            this.mOKButton.Location = new System.Drawing.Point (0, 11);
            this.mOKButton.Margin = new System.Windows.Forms.Padding (2);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size (64, 21);
            this.mOKButton.TabIndex = 0;
            this.mOKButton.Text = "Ne&xt";
            this.mOKButton.UseVisualStyleBackColor = true;
            this.mOKButton.Click += new System.EventHandler (this.mOKButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mCancelButton.Location = new System.Drawing.Point (68, 11);
            this.mCancelButton.Margin = new System.Windows.Forms.Padding (2);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size (64, 21);
            this.mCancelButton.TabIndex = 1;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Click += new System.EventHandler (this.mCancelButton_Click);
            // 
            // mBasePanel
            // 
            this.mBasePanel.Controls.Add (this.mButtonPanel);
            this.mBasePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mBasePanel.Location = new System.Drawing.Point (0, 556);
            this.mBasePanel.Margin = new System.Windows.Forms.Padding (2);
            this.mBasePanel.Name = "mBasePanel";
            this.mBasePanel.Size = new System.Drawing.Size (510, 47);
            this.mBasePanel.TabIndex = 0;
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add (this.mOKButton);
            this.mButtonPanel.Controls.Add (this.mHelpButton);
            this.mButtonPanel.Controls.Add (this.mCancelButton);
            this.mButtonPanel.Location = new System.Drawing.Point (257, 4);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding (2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size (213, 36);
            this.mButtonPanel.TabIndex = 0;
            // 
            // mHelpButton
            // 
            this.mHelpButton.Location = new System.Drawing.Point (136, 11);
            this.mHelpButton.Margin = new System.Windows.Forms.Padding (2);
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.Size = new System.Drawing.Size (64, 21);
            this.mHelpButton.TabIndex = 2;
            this.mHelpButton.Text = "&Help";
            this.mHelpButton.UseVisualStyleBackColor = true;
            this.mHelpButton.Click += new System.EventHandler (this.mHelpButton_Click);
            // 
            // mTreePanel
            // 
            this.mTreePanel.Controls.Add (this.mGroupPvnConfig);
            this.mTreePanel.Controls.Add (this.mPanelSeparator4);
            this.mTreePanel.Controls.Add (this.mPanelSeparator3);
            this.mTreePanel.Controls.Add (this.mOctelConfigGroup);
            this.mTreePanel.Controls.Add (this.mPanelSeparator);
            this.mTreePanel.Controls.Add (this.mGroupOptions);
            this.mTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTreePanel.Location = new System.Drawing.Point (0, 0);
            this.mTreePanel.Margin = new System.Windows.Forms.Padding (2);
            this.mTreePanel.Name = "mTreePanel";
            this.mTreePanel.Padding = new System.Windows.Forms.Padding (4);
            this.mTreePanel.Size = new System.Drawing.Size (510, 556);
            this.mTreePanel.TabIndex = 0;
            // 
            // mGroupPvnConfig
            // 
            this.mGroupPvnConfig.Controls.Add (this.mProjectTree);
            this.mGroupPvnConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGroupPvnConfig.Location = new System.Drawing.Point (4, 343);
            this.mGroupPvnConfig.Margin = new System.Windows.Forms.Padding (2);
            this.mGroupPvnConfig.Name = "mGroupPvnConfig";
            this.mGroupPvnConfig.Padding = new System.Windows.Forms.Padding (7, 10, 7, 6);
            this.mGroupPvnConfig.Size = new System.Drawing.Size (502, 209);
            this.mGroupPvnConfig.TabIndex = 4;
            this.mGroupPvnConfig.TabStop = false;
            this.mGroupPvnConfig.Text = "&ProVision Configuration";
            // 
            // mPanelSeparator4
            // 
            this.mPanelSeparator4.Controls.Add (this.mGroupNames);
            this.mPanelSeparator4.Controls.Add (this.mGroupUserHandling);
            this.mPanelSeparator4.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelSeparator4.Location = new System.Drawing.Point (4, 236);
            this.mPanelSeparator4.Margin = new System.Windows.Forms.Padding (2);
            this.mPanelSeparator4.Name = "mPanelSeparator4";
            this.mPanelSeparator4.Size = new System.Drawing.Size (502, 107);
            this.mPanelSeparator4.TabIndex = 3;
            // 
            // mGroupNames
            // 
            this.mGroupNames.Controls.Add (this.mchkbSkipFNameLName);
            this.mGroupNames.Controls.Add (this.mAAMNameOptions);
            this.mGroupNames.Controls.Add (this.mOctelNameOptions);
            this.mGroupNames.Controls.Add (this.mAAMName);
            this.mGroupNames.Controls.Add (this.mOctelName);
            this.mGroupNames.Controls.Add (this.mchkbChangeUserName);
            this.mGroupNames.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGroupNames.Location = new System.Drawing.Point (227, 0);
            this.mGroupNames.Name = "mGroupNames";
            this.mGroupNames.Size = new System.Drawing.Size (275, 107);
            this.mGroupNames.TabIndex = 1;
            this.mGroupNames.TabStop = false;
            this.mGroupNames.Text = "Name Format";
            // 
            // mchkbSkipFNameLName
            // 
            this.mchkbSkipFNameLName.AutoSize = true;
            this.mchkbSkipFNameLName.Location = new System.Drawing.Point (35, 85);
            this.mchkbSkipFNameLName.Name = "mchkbSkipFNameLName";
            this.mchkbSkipFNameLName.Size = new System.Drawing.Size (156, 17);
            this.mchkbSkipFNameLName.TabIndex = 5;
            this.mchkbSkipFNameLName.Text = "Skip if no First or Last name";
            this.mchkbSkipFNameLName.UseVisualStyleBackColor = true;
            // 
            // mAAMNameOptions
            // 
            this.mAAMNameOptions.Enabled = false;
            this.mAAMNameOptions.FormattingEnabled = true;
            this.mAAMNameOptions.IntegralHeight = false;
            this.mAAMNameOptions.Location = new System.Drawing.Point (110, 59);
            this.mAAMNameOptions.Name = "mAAMNameOptions";
            this.mAAMNameOptions.Size = new System.Drawing.Size (163, 21);
            this.mAAMNameOptions.TabIndex = 4;
            // 
            // mOctelNameOptions
            // 
            this.mOctelNameOptions.FormattingEnabled = true;
            this.mOctelNameOptions.Location = new System.Drawing.Point (110, 35);
            this.mOctelNameOptions.Name = "mOctelNameOptions";
            this.mOctelNameOptions.Size = new System.Drawing.Size (163, 21);
            this.mOctelNameOptions.TabIndex = 3;
            // 
            // mAAMName
            // 
            this.mAAMName.AutoSize = true;
            this.mAAMName.Enabled = false;
            this.mAAMName.Location = new System.Drawing.Point (32, 62);
            this.mAAMName.Name = "mAAMName";
            this.mAAMName.Size = new System.Drawing.Size (61, 13);
            this.mAAMName.TabIndex = 2;
            this.mAAMName.Text = "AAM Name";
            // 
            // mOctelName
            // 
            this.mOctelName.AutoSize = true;
            this.mOctelName.Location = new System.Drawing.Point (32, 38);
            this.mOctelName.Name = "mOctelName";
            this.mOctelName.Size = new System.Drawing.Size (61, 13);
            this.mOctelName.TabIndex = 1;
            this.mOctelName.Text = "Octel Name";
            // 
            // mchkbChangeUserName
            // 
            this.mchkbChangeUserName.AutoSize = true;
            this.mchkbChangeUserName.Location = new System.Drawing.Point (10, 15);
            this.mchkbChangeUserName.Name = "mchkbChangeUserName";
            this.mchkbChangeUserName.Size = new System.Drawing.Size (147, 17);
            this.mchkbChangeUserName.TabIndex = 0;
            this.mchkbChangeUserName.Text = "Change user name format";
            this.mchkbChangeUserName.UseVisualStyleBackColor = true;
            this.mchkbChangeUserName.CheckedChanged += new System.EventHandler (this.mchkbChangeUserName_CheckedChanged);
            // 
            // mGroupUserHandling
            // 
            this.mGroupUserHandling.Controls.Add (this.mchkbReplaceUsers);
            this.mGroupUserHandling.Controls.Add (this.mrbAddUsers);
            this.mGroupUserHandling.Controls.Add (this.mrbDeleteAllUsers);
            this.mGroupUserHandling.Dock = System.Windows.Forms.DockStyle.Left;
            this.mGroupUserHandling.Location = new System.Drawing.Point (0, 0);
            this.mGroupUserHandling.Name = "mGroupUserHandling";
            this.mGroupUserHandling.Size = new System.Drawing.Size (227, 107);
            this.mGroupUserHandling.TabIndex = 0;
            this.mGroupUserHandling.TabStop = false;
            this.mGroupUserHandling.Text = "User Handling";
            // 
            // mchkbReplaceUsers
            // 
            this.mchkbReplaceUsers.AutoSize = true;
            this.mchkbReplaceUsers.Location = new System.Drawing.Point (34, 69);
            this.mchkbReplaceUsers.Name = "mchkbReplaceUsers";
            this.mchkbReplaceUsers.Size = new System.Drawing.Size (132, 17);
            this.mchkbReplaceUsers.TabIndex = 2;
            this.mchkbReplaceUsers.Text = "&Replace existing users";
            this.mchkbReplaceUsers.UseVisualStyleBackColor = true;
            // 
            // mrbAddUsers
            // 
            this.mrbAddUsers.AutoSize = true;
            this.mrbAddUsers.Checked = true;
            this.mrbAddUsers.Location = new System.Drawing.Point (10, 46);
            this.mrbAddUsers.Name = "mrbAddUsers";
            this.mrbAddUsers.Size = new System.Drawing.Size (189, 17);
            this.mrbAddUsers.TabIndex = 1;
            this.mrbAddUsers.TabStop = true;
            this.mrbAddUsers.Text = "&Add imported users to existing data";
            this.mrbAddUsers.UseVisualStyleBackColor = true;
            // 
            // mrbDeleteAllUsers
            // 
            this.mrbDeleteAllUsers.AutoSize = true;
            this.mrbDeleteAllUsers.Location = new System.Drawing.Point (10, 23);
            this.mrbDeleteAllUsers.Name = "mrbDeleteAllUsers";
            this.mrbDeleteAllUsers.Size = new System.Drawing.Size (130, 17);
            this.mrbDeleteAllUsers.TabIndex = 0;
            this.mrbDeleteAllUsers.TabStop = true;
            this.mrbDeleteAllUsers.Text = "&Delete all existing users";
            this.mrbDeleteAllUsers.UseVisualStyleBackColor = true;
            this.mrbDeleteAllUsers.CheckedChanged += new System.EventHandler (this.mrbDeleteAllUsers_CheckedChanged);
            // 
            // mPanelSeparator3
            // 
            this.mPanelSeparator3.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelSeparator3.Location = new System.Drawing.Point (4, 226);
            this.mPanelSeparator3.Margin = new System.Windows.Forms.Padding (2);
            this.mPanelSeparator3.Name = "mPanelSeparator3";
            this.mPanelSeparator3.Size = new System.Drawing.Size (502, 10);
            this.mPanelSeparator3.TabIndex = 3;
            // 
            // mOctelConfigGroup
            // 
            this.mOctelConfigGroup.Controls.Add (this.mFileText);
            this.mOctelConfigGroup.Controls.Add (this.panel2);
            this.mOctelConfigGroup.Controls.Add (this.mBrowsePanel);
            this.mOctelConfigGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOctelConfigGroup.Location = new System.Drawing.Point (4, 147);
            this.mOctelConfigGroup.Margin = new System.Windows.Forms.Padding (2);
            this.mOctelConfigGroup.Name = "mOctelConfigGroup";
            this.mOctelConfigGroup.Padding = new System.Windows.Forms.Padding (7, 10, 7, 6);
            this.mOctelConfigGroup.Size = new System.Drawing.Size (502, 79);
            this.mOctelConfigGroup.TabIndex = 2;
            this.mOctelConfigGroup.TabStop = false;
            this.mOctelConfigGroup.Text = "Octel Configuration";
            // 
            // mFileText
            // 
            this.mFileText.Dock = System.Windows.Forms.DockStyle.Top;
            this.mFileText.Location = new System.Drawing.Point (7, 42);
            this.mFileText.Margin = new System.Windows.Forms.Padding (2);
            this.mFileText.Name = "mFileText";
            this.mFileText.Size = new System.Drawing.Size (412, 20);
            this.mFileText.TabIndex = 0;
            this.mFileText.TextChanged += new System.EventHandler (this.mFileText_TextChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add (this.mFileLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point (7, 23);
            this.panel2.Margin = new System.Windows.Forms.Padding (2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size (412, 19);
            this.panel2.TabIndex = 3;
            // 
            // mFileLabel
            // 
            this.mFileLabel.Location = new System.Drawing.Point (0, 0);
            this.mFileLabel.Margin = new System.Windows.Forms.Padding (2, 0, 2, 0);
            this.mFileLabel.Name = "mFileLabel";
            this.mFileLabel.Size = new System.Drawing.Size (75, 19);
            this.mFileLabel.TabIndex = 0;
            this.mFileLabel.Text = "&File Name:";
            // 
            // mBrowsePanel
            // 
            this.mBrowsePanel.Controls.Add (this.mBrowseButton);
            this.mBrowsePanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.mBrowsePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mBrowsePanel.Location = new System.Drawing.Point (419, 23);
            this.mBrowsePanel.Margin = new System.Windows.Forms.Padding (2);
            this.mBrowsePanel.Name = "mBrowsePanel";
            this.mBrowsePanel.Size = new System.Drawing.Size (76, 50);
            this.mBrowsePanel.TabIndex = 1;
            // 
            // mBrowseButton
            // 
            this.mBrowseButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.mBrowseButton.Location = new System.Drawing.Point (4, 16);
            this.mBrowseButton.Margin = new System.Windows.Forms.Padding (2);
            this.mBrowseButton.Name = "mBrowseButton";
            this.mBrowseButton.Size = new System.Drawing.Size (64, 21);
            this.mBrowseButton.TabIndex = 0;
            this.mBrowseButton.Text = "&Browse...";
            this.mBrowseButton.UseVisualStyleBackColor = true;
            this.mBrowseButton.Click += new System.EventHandler (this.mBrowseButton_Click);
            // 
            // mPanelSeparator
            // 
            this.mPanelSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelSeparator.Location = new System.Drawing.Point (4, 139);
            this.mPanelSeparator.Margin = new System.Windows.Forms.Padding (2);
            this.mPanelSeparator.Name = "mPanelSeparator";
            this.mPanelSeparator.Size = new System.Drawing.Size (502, 8);
            this.mPanelSeparator.TabIndex = 1;
            // 
            // mGroupOptions
            // 
            this.mGroupOptions.Controls.Add (this.mDescriptionText);
            this.mGroupOptions.Controls.Add (this.mDescriptionLabel);
            this.mGroupOptions.Controls.Add (this.mPanelSeparator1);
            this.mGroupOptions.Controls.Add (this.mCustomerNameText);
            this.mGroupOptions.Controls.Add (this.mCustomerNameLabel);
            this.mGroupOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mGroupOptions.Location = new System.Drawing.Point (4, 4);
            this.mGroupOptions.Margin = new System.Windows.Forms.Padding (4);
            this.mGroupOptions.Name = "mGroupOptions";
            this.mGroupOptions.Padding = new System.Windows.Forms.Padding (7, 10, 7, 6);
            this.mGroupOptions.Size = new System.Drawing.Size (502, 135);
            this.mGroupOptions.TabIndex = 0;
            this.mGroupOptions.TabStop = false;
            this.mGroupOptions.Text = "Project Details";
            // 
            // mDescriptionText
            // 
            this.mDescriptionText.Dock = System.Windows.Forms.DockStyle.Top;
            this.mDescriptionText.Location = new System.Drawing.Point (7, 85);
            this.mDescriptionText.Margin = new System.Windows.Forms.Padding (2);
            this.mDescriptionText.MaxLength = 1000;
            this.mDescriptionText.Multiline = true;
            this.mDescriptionText.Name = "mDescriptionText";
            this.mDescriptionText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.mDescriptionText.Size = new System.Drawing.Size (488, 43);
            this.mDescriptionText.TabIndex = 4;
            // 
            // mDescriptionLabel
            // 
            this.mDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mDescriptionLabel.Location = new System.Drawing.Point (7, 70);
            this.mDescriptionLabel.Margin = new System.Windows.Forms.Padding (2, 0, 2, 0);
            this.mDescriptionLabel.Name = "mDescriptionLabel";
            this.mDescriptionLabel.Size = new System.Drawing.Size (488, 15);
            this.mDescriptionLabel.TabIndex = 2;
            this.mDescriptionLabel.Text = "&Description:";
            // 
            // mCustomerNameText
            // 
            this.mCustomerNameText.Dock = System.Windows.Forms.DockStyle.Top;
            this.mCustomerNameText.Location = new System.Drawing.Point (7, 38);
            this.mCustomerNameText.Margin = new System.Windows.Forms.Padding (2);
            this.mCustomerNameText.MaxLength = 100;
            this.mCustomerNameText.Name = "mCustomerNameText";
            this.mCustomerNameText.Size = new System.Drawing.Size (488, 20);
            this.mCustomerNameText.TabIndex = 0;
            // 
            // mCustomerNameLabel
            // 
            this.mCustomerNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mCustomerNameLabel.Location = new System.Drawing.Point (7, 23);
            this.mCustomerNameLabel.Margin = new System.Windows.Forms.Padding (2, 0, 2, 0);
            this.mCustomerNameLabel.Name = "mCustomerNameLabel";
            this.mCustomerNameLabel.Size = new System.Drawing.Size (488, 15);
            this.mCustomerNameLabel.TabIndex = 0;
            this.mCustomerNameLabel.Text = "Customer &Name:";
            // 
            // MainForm
            // 
            this.AcceptButton = this.mOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new System.Drawing.Size (510, 603);
            this.Controls.Add (this.mTreePanel);
            this.Controls.Add (this.mBasePanel);
            this.Margin = new System.Windows.Forms.Padding (4);
            this.MinimumSize = new System.Drawing.Size (518, 637);
            this.Name = "MainForm";
            this.Text = "Octel Migration Tool";
            this.mBasePanel.ResumeLayout (false);
            this.mButtonPanel.ResumeLayout (false);
            this.mTreePanel.ResumeLayout (false);
            this.mGroupPvnConfig.ResumeLayout (false);
            this.mPanelSeparator4.ResumeLayout (false);
            this.mGroupNames.ResumeLayout (false);
            this.mGroupNames.PerformLayout ();
            this.mGroupUserHandling.ResumeLayout (false);
            this.mGroupUserHandling.PerformLayout ();
            this.mOctelConfigGroup.ResumeLayout (false);
            this.mOctelConfigGroup.PerformLayout ();
            this.panel2.ResumeLayout (false);
            this.mBrowsePanel.ResumeLayout (false);
            this.mGroupOptions.ResumeLayout (false);
            this.mGroupOptions.PerformLayout ();
            this.ResumeLayout (false);

		}
		#endregion
	}
}
