/*
 * Runs a modal dialog that collects a new project's name, customer name and description, plus a
 * configuration picked from a tree of installed projects and, optionally, an earlier configuration
 * for a follow-up audit. The main constructor fills the source tree through WindowHelper.
 * Selecting a node, typing a name and toggling the follow-up box each recompute whether OK is
 * enabled, based on whether the selected node carries the config image. Checking the follow-up box
 * scans the selected project's folders on disk to build the initial-config tree. The OK handler
 * copies the entries into private fields that the read-only properties expose, and only a
 * successful OK sets Cancelled to false and DialogResult to OK.
 */
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.SAT.Model;
using Galdevia.ProVision.SAT.UI.Properties;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Galdevia.ProVision.SAT.UI
{
    /// <summary>
    /// Provides the ability to create a new project.
    /// </summary>
    public class ProjectPropertiesForm : System.Windows.Forms.Form
    {
        #region "Private instance variables"

        /// <summary>
        /// Owns the image list, so Dispose releases it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label m_labelProjectName;
        private System.Windows.Forms.PictureBox m_pictureTMT;

        private ImageList m_imageList;
        /// <summary>
        /// Each value is an index into m_imageList. The handlers recognise a config node by its
        /// ImageIndex equalling ConfigClosed (4), so these values must match the order of images in
        /// the list and the indices used when nodes are built.
        /// </summary>
        protected enum Images
        {
            ProjectClosed = 0,
            ProjectOpen = 1,
            SwitchClosed = 2,
            SwitchOpen = 3,
            ConfigClosed = 4,
            ConfigOpen = 5
        }

        protected System.Windows.Forms.TextBox m_textProjectName;
        protected System.Windows.Forms.TreeView m_treeSource;
        private System.Windows.Forms.PictureBox m_picturePV;
        protected System.Windows.Forms.Button m_buttonOK;
        /// <summary>
        /// Config path returned by GetConfig for the source tree at OK time.
        /// </summary>
        private string currentConfigName;
        /// <summary>
        /// Config path of the follow-up baseline, and empty when the follow-up box is unchecked at
        /// OK. PopulateTreeViewForProject briefly writes the source config here, and the OK handler
        /// overwrites it.
        /// </summary>
        private string initialConfigName;
        private string projName;
        private string custName;
        private string description;
        /// <summary>
        /// Starts true, so a dialog closed any way other than a successful OK reports as cancelled.
        /// </summary>
        private bool cancelled = true;
        protected System.Windows.Forms.TextBox m_textDescription;
        protected System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.Label m_labelDescription;
        #endregion
        private System.Windows.Forms.GroupBox ProjectDetailsBox;
        private System.Windows.Forms.GroupBox ProvisionProjectsBox;
        private System.Windows.Forms.Label m_LabelCustName;
        protected System.Windows.Forms.TextBox m_textCustomerName;
        private Label m_lblInitialConfig;
        private Label lblCurrentConfig;
        protected System.Windows.Forms.TreeView m_treeInitial;
        private CheckBox m_chkFollowUpAudit;
        #region "Public properties"
        /// <summary>
        /// Name of the current config
        /// </summary>
        public string CurrentConfigName
        {
            get
            {
                return currentConfigName;
            }
        }

        /// <summary>
        /// Name of the initial config
        /// </summary>
        public string InitialConfigName
        {
            get
            {
                return initialConfigName;
            }
        }

        /// <summary>
        /// Name of the new project.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return projName;
            }
        }

        /// <summary>
        /// Name of the Customer. 
        /// </summary>
        public string CustomerName
        {
            get
            {
                return custName;
            }
        }

        /// <summary>
        /// Description for the project.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
        }

        /// <summary>
        /// Indicates whether Project Creation was cancelled by the User.
        /// </summary>
        public bool Cancelled
        {
            get
            {
                return cancelled;
            }
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Initializes the ProjectPropertiesForm class.
        /// Used by the Windows Form Designer only. Do not use.
        /// </summary>
        public ProjectPropertiesForm()
        {
            // Builds the controls only, so the source tree keeps its designer placeholder nodes
            // because nothing populates it here.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the ProjectPropertiesForm class.
        /// </summary>
        /// <param name="project">SATProject for which config has to be selected</param>
        public ProjectPropertiesForm(SATProject project)
        {
            InitializeComponent();

            // initialize the source tree
            WindowHelper.PopulateTreeView(m_treeSource);            

            // set initial control focus
            this.ActiveControl = m_textProjectName;
        }

        #endregion

        #region "Protected methods"

        /// <summary>
        /// Populates the specified tree with the installed hardware information.
        /// </summary>
        /// <param name="tree">Tree to populate.</param>
        protected static void PopulateTreeView(TreeView tree)
        {
            // Thin protected wrappers so derived forms reach the WindowHelper tree routines
            // through this class.
            WindowHelper.PopulateTreeView(tree);
        }

        /// <summary>
        /// Populates the specified tree with the configuration information
        /// from the specified .PC file.
        /// </summary>
        /// <param name="tree">Tree to populate.</param>
        /// <param name="configPath">Full path to the configuration file.</param>
        /// <param name="validateConfigPath">Indicates whether the config path should be validated.</param>
        protected static void PopulateTreeView(TreeView tree, string configPath, bool validateConfigPath)
        {
            WindowHelper.PopulateTreeView(tree, configPath, validateConfigPath);
        }

        /// <summary>
        /// Gets the configuration file path from the specified tree.
        /// </summary>
        /// <param name="tree">Tree to use.</param>
        /// <returns>Configuration file path.</returns>
        protected static string GetConfig(TreeView tree)
        {
            return WindowHelper.GetConfig(tree);
        }

        #endregion

        #region "Private methods"

        private void m_tree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {            
        }

        /// <summary>
        /// Changes the ok button's state when a tree node is selected.
        /// </summary>
        private void m_tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // OK needs both a config-level node (ConfigClosed image) and a non-blank project name.
            // For example, selecting a switch node, whose image is SwitchClosed (2), disables it.
            m_buttonOK.Enabled = ((e.Node.ImageIndex == (int)(Images.ConfigClosed)) && (m_textProjectName.Text.Trim().Length > 0));
            // Any new selection discards the follow-up choice. Unchecking raises CheckedChanged if
            // the box was checked, and the initial tree is emptied and hidden so a baseline from
            // an earlier selection cannot carry over.
            m_chkFollowUpAudit.Checked = false;
            m_treeInitial.Nodes.Clear();
            m_lblInitialConfig.Visible = false;
            m_treeInitial.Visible = false;
            // The follow-up box is offered under the same condition as OK.
            m_chkFollowUpAudit.Enabled = ((e.Node.ImageIndex == (int)(Images.ConfigClosed)) && (m_textProjectName.Text.Trim().Length > 0));
        }

        /// <summary>
        /// Gets the data entered and closes the form.
        /// </summary>
        protected virtual void m_buttonOK_Click(object sender, System.EventArgs e)
        {
            // Any exception from the helpers or dialogs is shown to the user, and the form stays
            // open.
            try
            {                
                // Read first, because a follow-up baseline only makes sense alongside a current
                // config.
                currentConfigName = GetConfig(m_treeSource);                
                if (m_chkFollowUpAudit.Checked)
                {                    
                    initialConfigName = GetConfig(m_treeInitial);
                    if (String.IsNullOrEmpty(initialConfigName))
                    {
                        MessageBox.Show("For follow-up audit, please select initial config.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The OK button has no DialogResult of its own, so setting None here keeps
                        // the modal dialog open and lets the user choose a baseline.
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
                else
                    initialConfigName = string.Empty;
                // The untrimmed text is passed for validation, while the name stored below is
                // trimmed.
                if (!WindowHelper.ValidateProjectName(m_textProjectName.Text))
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
                projName = m_textProjectName.Text.Trim();     
                custName = m_textCustomerName.Text.Trim();                             
                description = m_textDescription.Text.Trim();
                // Shown on every successful OK, before the dialog closes.
                MessageBox.Show("Make sure you have updated configuration data. If needed, use\nSecurity Audit Transactions to retrieve the required data.To add\nthese transactions to your project, Go to Tools -> Auditing Tools\n->Add Security Audit Transaction. To update the config, execute \nSAT_Retrieval_Transaction_I and SAT_Retrieval_Transaction_II.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Cleared only here, after every check has passed.
                this.cancelled = false;                
                // Assigning a DialogResult other than None to a modal form closes it.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        private void m_buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Re-asserts the cancelled flag, so callers reading Cancelled see true and none of the
            // OK fields are refreshed.
            this.cancelled = true;
            this.Close();
        }

        private void m_textProjectName_TextChanged(object sender, EventArgs e)
        {
            m_buttonOK.Enabled = false;
            // Recomputed on every keystroke. OK turns on only when a config node is selected in
            // the source tree and the name has at least one non-white-space character, so clearing
            // the name disables it again.
            if (m_treeSource.SelectedNode != null && m_treeSource.SelectedNode.ImageIndex == (int)(Images.ConfigClosed) && !string.IsNullOrEmpty(m_textProjectName.Text) && !String.IsNullOrWhiteSpace(m_textProjectName.Text))
            {                
                m_buttonOK.Enabled = true;
            }                
        }

        private void chkFollowUpAudit_CheckedChanged(object sender, EventArgs e)
        {            
            // Acts only while a config node is selected in the source tree.
            if (m_treeSource.SelectedNode != null && m_treeSource.SelectedNode.ImageIndex == (int)(Images.ConfigClosed))
            {
                if (m_chkFollowUpAudit.Checked)
                {                    
                    // Rebuilds the baseline tree from disk each time the box is checked.
                    PopulateTreeViewForProject();
                    if (m_treeInitial.Nodes.Count > 0)
                    {
                        m_lblInitialConfig.Visible = true;
                        m_treeInitial.Visible = true;
                        // OK stays off until a config is picked in the baseline tree, which
                        // m_treeInitial_AfterSelect decides.
                        m_buttonOK.Enabled = false;
                    }
                    else
                    {
                        // An empty tree means the project has no other config folder. Unchecking
                        // here raises CheckedChanged again, which takes the else branch, hiding
                        // the tree and re-enabling OK.
                        MessageBox.Show("There is only one config available in selected project.\nFor follow-up audit, selected project should have at least two configs.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        m_chkFollowUpAudit.Checked = false;
                    }
                }
                else
                {
                    m_lblInitialConfig.Visible = false;
                    m_treeInitial.Visible = false;
                    // Turning follow-up off hides the baseline tree and re-enables OK.
                    m_buttonOK.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Builds a single project node whose children mirror the folder layout on disk: switch
        /// folders ending in .swi under the project folder, and config folders ending in .cfg under
        /// each switch. The selected source config is excluded, and empty switches and an empty
        /// project are left out, so the caller can test Nodes.Count.
        /// </summary>
        private void PopulateTreeViewForProject()
        {
            // Also drops the designer placeholder nodes.
            m_treeInitial.Nodes.Clear();
            //get config name
            initialConfigName = GetConfig(m_treeSource);
            
            //get config file name
            string configNameFile = Path.GetFileNameWithoutExtension(initialConfigName);
            //get switch name
            string switchName = Path.GetDirectoryName(Path.GetDirectoryName(initialConfigName));
            //get project name
            string projectPath = Path.Combine(BaseConfig.PVProjectsPath, switchName);
            //create root node
            TreeNode rootNode = new TreeNode(Path.GetFileNameWithoutExtension(projectPath),
                (int)(Images.ProjectClosed), (int)(Images.ProjectOpen));
            //get all the switchs           
            ArrayList switches = new ArrayList();
            // Worked example of the derivation above: if GetConfig returned P\S.swi\C.cfg,
            // configNameFile is C, the two GetDirectoryName calls leave P, and projectPath is P
            // joined to BaseConfig.PVProjectsPath. The switch folders are listed from there.
            switches.AddRange(Directory.GetDirectories(projectPath, "*.swi"));

            foreach (string switchFilePath in switches)
            {
                //create switch node                                
                string switchIP = Path.GetFileNameWithoutExtension(switchFilePath);
                Images ic = Images.SwitchClosed; Images io = Images.SwitchOpen;
                TreeNode switchNode = new TreeNode(switchIP, (int)(ic), (int)(io));

                //populate with all the configs
                string[] configs = Directory.GetDirectories(switchFilePath, "*.cfg");
                foreach (string configFile in configs)
                {
                    string fileName = Path.GetFileNameWithoutExtension(configFile);
                    // Exclusion is by folder name without extension, so a config called C is
                    // skipped in every switch, not only in the one holding the selected config.
                    if (fileName != configNameFile)
                    {
                        TreeNode configNode = new TreeNode(fileName,
                            (int)(Images.ConfigClosed), (int)(Images.ConfigOpen));
                        switchNode.Nodes.Add(configNode);
                        // The tag rebuilds a project\switch\config form from folder names with
                        // extensions kept, for example P\S.swi\D.cfg. The OK handler takes the
                        // baseline through GetConfig(m_treeInitial).
                        configNode.Tag = string.Format("{0}\\{1}\\{2}", Path.GetFileName(projectPath), Path.GetFileName(switchFilePath), Path.GetFileName(configFile));
                    }
                }
                // add switch node?
                if (switchNode.GetNodeCount(false) > 0)
                    rootNode.Nodes.Add(switchNode);
            }
            //add project node?
            if (rootNode.GetNodeCount(false) > 0)
                m_treeInitial.Nodes.Add(rootNode);           
            // Expanding everything shows every candidate config without further clicks.
            m_treeInitial.ExpandAll();
        }

        private void m_treeInitial_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only a config node enables OK here, and a switch or project node disables it.
            m_buttonOK.Enabled = (e.Node.ImageIndex == (int)(Images.ConfigClosed));
        }
        #endregion

        #region "Windows Form Designer generated code"
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also releases the image list that InitializeComponent created
            // with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectPropertiesForm));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Switch", 2, 3, new System.Windows.Forms.TreeNode[] {
            treeNode1});
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Switch", 2, 3, new System.Windows.Forms.TreeNode[] {
            treeNode4});
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode5});
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_labelProjectName = new System.Windows.Forms.Label();
            this.m_pictureTMT = new System.Windows.Forms.PictureBox();
            this.m_textProjectName = new System.Windows.Forms.TextBox();
            this.m_treeSource = new System.Windows.Forms.TreeView();
            this.m_picturePV = new System.Windows.Forms.PictureBox();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_textDescription = new System.Windows.Forms.TextBox();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.ProjectDetailsBox = new System.Windows.Forms.GroupBox();
            this.m_LabelCustName = new System.Windows.Forms.Label();
            this.m_textCustomerName = new System.Windows.Forms.TextBox();
            this.ProvisionProjectsBox = new System.Windows.Forms.GroupBox();
            this.m_chkFollowUpAudit = new System.Windows.Forms.CheckBox();
            this.m_treeInitial = new System.Windows.Forms.TreeView();
            this.m_lblInitialConfig = new System.Windows.Forms.Label();
            this.lblCurrentConfig = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picturePV)).BeginInit();
            this.ProjectDetailsBox.SuspendLayout();
            this.ProvisionProjectsBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "");
            this.m_imageList.Images.SetKeyName(1, "");
            this.m_imageList.Images.SetKeyName(2, "");
            this.m_imageList.Images.SetKeyName(3, "");
            this.m_imageList.Images.SetKeyName(4, "");
            this.m_imageList.Images.SetKeyName(5, "");
            // 
            // m_labelProjectName
            // 
            this.m_labelProjectName.AutoSize = true;
            this.m_labelProjectName.Location = new System.Drawing.Point(57, 20);
            this.m_labelProjectName.Name = "m_labelProjectName";
            this.m_labelProjectName.Size = new System.Drawing.Size(74, 13);
            this.m_labelProjectName.TabIndex = 12;
            this.m_labelProjectName.Text = "Project Name:";
            // 
            // m_pictureTMT
            // 
            this.m_pictureTMT.Image = global::Galdevia.ProVision.SAT.UI.Properties.Resources.tmt_icon;
            this.m_pictureTMT.Location = new System.Drawing.Point(17, 27);
            this.m_pictureTMT.Name = "m_pictureTMT";
            this.m_pictureTMT.Size = new System.Drawing.Size(32, 32);
            this.m_pictureTMT.TabIndex = 12;
            this.m_pictureTMT.TabStop = false;
            // 
            // m_textProjectName
            // 
            this.m_textProjectName.Location = new System.Drawing.Point(148, 16);
            this.m_textProjectName.Name = "m_textProjectName";
            this.m_textProjectName.Size = new System.Drawing.Size(288, 20);
            this.m_textProjectName.TabIndex = 1;
            this.m_textProjectName.TextChanged += new System.EventHandler(this.m_textProjectName_TextChanged);
            // 
            // m_treeSource
            // 
            this.m_treeSource.HideSelection = false;
            this.m_treeSource.ImageIndex = 0;
            this.m_treeSource.ImageList = this.m_imageList;
            this.m_treeSource.Location = new System.Drawing.Point(31, 39);
            this.m_treeSource.Name = "m_treeSource";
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
            this.m_treeSource.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode3});
            this.m_treeSource.SelectedImageIndex = 0;
            this.m_treeSource.Size = new System.Drawing.Size(194, 149);
            this.m_treeSource.Sorted = true;
            this.m_treeSource.TabIndex = 4;
            this.m_treeSource.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_tree_BeforeSelect);
            this.m_treeSource.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_tree_AfterSelect);
            // 
            // m_picturePV
            // 
            this.m_picturePV.Image = ((System.Drawing.Image)(resources.GetObject("m_picturePV.Image")));
            this.m_picturePV.Location = new System.Drawing.Point(45, 52);
            this.m_picturePV.Name = "m_picturePV";
            this.m_picturePV.Size = new System.Drawing.Size(32, 32);
            this.m_picturePV.TabIndex = 16;
            this.m_picturePV.TabStop = false;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Enabled = false;
            this.m_buttonOK.Location = new System.Drawing.Point(282, 411);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(80, 24);
            this.m_buttonOK.TabIndex = 5;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // m_textDescription
            // 
            this.m_textDescription.AcceptsReturn = true;
            this.m_textDescription.Location = new System.Drawing.Point(148, 80);
            this.m_textDescription.MaxLength = 5000;
            this.m_textDescription.Multiline = true;
            this.m_textDescription.Name = "m_textDescription";
            this.m_textDescription.Size = new System.Drawing.Size(288, 74);
            this.m_textDescription.TabIndex = 3;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(376, 411);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.AutoSize = true;
            this.m_labelDescription.Location = new System.Drawing.Point(57, 84);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(63, 13);
            this.m_labelDescription.TabIndex = 11;
            this.m_labelDescription.Text = "Description:";
            // 
            // ProjectDetailsBox
            // 
            this.ProjectDetailsBox.Controls.Add(this.m_LabelCustName);
            this.ProjectDetailsBox.Controls.Add(this.m_textCustomerName);
            this.ProjectDetailsBox.Controls.Add(this.m_pictureTMT);
            this.ProjectDetailsBox.Controls.Add(this.m_labelProjectName);
            this.ProjectDetailsBox.Controls.Add(this.m_textDescription);
            this.ProjectDetailsBox.Controls.Add(this.m_textProjectName);
            this.ProjectDetailsBox.Controls.Add(this.m_labelDescription);
            this.ProjectDetailsBox.Location = new System.Drawing.Point(13, 12);
            this.ProjectDetailsBox.Name = "ProjectDetailsBox";
            this.ProjectDetailsBox.Size = new System.Drawing.Size(461, 166);
            this.ProjectDetailsBox.TabIndex = 12;
            this.ProjectDetailsBox.TabStop = false;
            this.ProjectDetailsBox.Text = "Project details";
            // 
            // m_LabelCustName
            // 
            this.m_LabelCustName.AutoSize = true;
            this.m_LabelCustName.Location = new System.Drawing.Point(57, 46);
            this.m_LabelCustName.Name = "m_LabelCustName";
            this.m_LabelCustName.Size = new System.Drawing.Size(85, 13);
            this.m_LabelCustName.TabIndex = 14;
            this.m_LabelCustName.Text = "Customer Name:";
            // 
            // m_textCustomerName
            // 
            this.m_textCustomerName.Location = new System.Drawing.Point(148, 42);
            this.m_textCustomerName.MaxLength = 200;
            this.m_textCustomerName.Name = "m_textCustomerName";
            this.m_textCustomerName.Size = new System.Drawing.Size(288, 20);
            this.m_textCustomerName.TabIndex = 2;
            // 
            // ProvisionProjectsBox
            // 
            this.ProvisionProjectsBox.Controls.Add(this.m_treeSource);
            this.ProvisionProjectsBox.Controls.Add(this.m_chkFollowUpAudit);
            this.ProvisionProjectsBox.Controls.Add(this.m_treeInitial);
            this.ProvisionProjectsBox.Controls.Add(this.m_lblInitialConfig);
            this.ProvisionProjectsBox.Controls.Add(this.lblCurrentConfig);
            this.ProvisionProjectsBox.Controls.Add(this.m_picturePV);
            this.ProvisionProjectsBox.Location = new System.Drawing.Point(13, 184);
            this.ProvisionProjectsBox.Name = "ProvisionProjectsBox";
            this.ProvisionProjectsBox.Size = new System.Drawing.Size(461, 221);
            this.ProvisionProjectsBox.TabIndex = 14;
            this.ProvisionProjectsBox.TabStop = false;
            this.ProvisionProjectsBox.Text = "ProVision projects";
            // 
            // m_chkFollowUpAudit
            // 
            this.m_chkFollowUpAudit.AutoSize = true;
            this.m_chkFollowUpAudit.Enabled = false;
            this.m_chkFollowUpAudit.Location = new System.Drawing.Point(31, 198);
            this.m_chkFollowUpAudit.Name = "m_chkFollowUpAudit";
            this.m_chkFollowUpAudit.Size = new System.Drawing.Size(98, 17);
            this.m_chkFollowUpAudit.TabIndex = 20;
            this.m_chkFollowUpAudit.Text = "Follow-up Audit";
            this.m_chkFollowUpAudit.UseVisualStyleBackColor = true;
            this.m_chkFollowUpAudit.CheckedChanged += new System.EventHandler(this.chkFollowUpAudit_CheckedChanged);
            // 
            // m_treeInitial
            // 
            this.m_treeInitial.HideSelection = false;
            this.m_treeInitial.ImageIndex = 0;
            this.m_treeInitial.ImageList = this.m_imageList;
            this.m_treeInitial.Location = new System.Drawing.Point(240, 39);
            this.m_treeInitial.Name = "m_treeInitial";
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
            this.m_treeInitial.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6});
            this.m_treeInitial.SelectedImageIndex = 0;
            this.m_treeInitial.Size = new System.Drawing.Size(194, 149);
            this.m_treeInitial.TabIndex = 19;
            this.m_treeInitial.Visible = false;
            this.m_treeInitial.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeInitial_AfterSelect);
            // 
            // m_lblInitialConfig
            // 
            this.m_lblInitialConfig.AutoSize = true;
            this.m_lblInitialConfig.Location = new System.Drawing.Point(237, 20);
            this.m_lblInitialConfig.Name = "m_lblInitialConfig";
            this.m_lblInitialConfig.Size = new System.Drawing.Size(67, 13);
            this.m_lblInitialConfig.TabIndex = 18;
            this.m_lblInitialConfig.Text = "Initial Config:";
            this.m_lblInitialConfig.Visible = false;
            // 
            // lblCurrentConfig
            // 
            this.lblCurrentConfig.AutoSize = true;
            this.lblCurrentConfig.Location = new System.Drawing.Point(31, 20);
            this.lblCurrentConfig.Name = "lblCurrentConfig";
            this.lblCurrentConfig.Size = new System.Drawing.Size(77, 13);
            this.lblCurrentConfig.TabIndex = 17;
            this.lblCurrentConfig.Text = "Current Config:";
            // 
            // ProjectPropertiesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(486, 447);
            this.Controls.Add(this.ProvisionProjectsBox);
            this.Controls.Add(this.ProjectDetailsBox);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectPropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create New Project";
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picturePV)).EndInit();
            this.ProjectDetailsBox.ResumeLayout(false);
            this.ProjectDetailsBox.PerformLayout();
            this.ProvisionProjectsBox.ResumeLayout(false);
            this.ProvisionProjectsBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
