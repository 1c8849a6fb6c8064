/*
 * Runs a modal dialog that gathers details for a new project: name, customer, description, a
 * ProVision config picked from a tree, an optional credentials file and a switch login and
 * password. OK stays disabled until the selected tree node has the config image and the project
 * name holds non-blank text; the tree's AfterSelect handler and the name box's TextChanged handler
 * each recompute this. On OK the handler checks the login and password pair and the project name,
 * copies the values into private fields and sets DialogResult to OK. Any failed check sets
 * DialogResult to None so the dialog stays open. Callers read the read-only properties after it
 * closes, checking Cancelled first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SCT.Data;
using Galdevia.ProVision.SCT.Model;

using CMModel = Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.SCT.UI 
{
    public class ProjectPropertiesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// These result fields are set only by a successful OK click; until then they stay null.
        /// </summary>
        private string configName;
        private string projName;
        private string custName;
        private string description;
        private string login;
        private string password;

        /// <summary>
        /// The order matches image-list indices 0 to 5 and the ImageIndex/SelectedImageIndex pairs
        /// given to the tree nodes, so ConfigClosed is 4, the Config node's image; reordering would
        /// break the config checks in m_tree_AfterSelect and m_textProjectName_TextChanged.
        /// </summary>
        protected enum Images
        {
            ProjectClosed,
            ProjectOpen,
            SwitchClosed,
            SwitchOpen,
            ConfigClosed,
            ConfigOpen
        };

        public string ConfigName
        {
            get { return configName; }
        }
        public string ProjectName
        {
            get { return projName; }
        }
        public string CustomerName
        {
            get { return custName; }
        }
        public string Description
        {
            get { return description; }
        }
        /// <summary>
        /// Starts true and becomes false only on a successful OK, so closing by the title bar also
        /// reports cancelled.
        /// </summary>
        public bool Cancelled
        {
            get { return cancelled; }
        }


        /// <summary>
        /// Filled only when a file is picked through Browse; text typed straight into the file box
        /// is not copied here, and the value is null if Browse never returned OK.
        /// </summary>
        public string CredentialsFilePath
        {
            get { return mediaGatewayCredentialsCSV; }
        }
        public string SwitchLogin
        {
            get { return login; }
        }

        public string SwitchPassword
        {
            get { return password; }
        }
        private bool cancelled = true;
        
        private string mediaGatewayCredentialsCSV;


        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_labelProjectName;
        private System.Windows.Forms.PictureBox m_pictureTMT;
        private System.Windows.Forms.ImageList m_imageList;
        protected System.Windows.Forms.TextBox m_textProjectName;
        protected System.Windows.Forms.TreeView m_treeSource;
        private System.Windows.Forms.PictureBox m_picturePV;
        protected System.Windows.Forms.Button m_buttonOK;
        protected System.Windows.Forms.TextBox m_textDescription;
        protected System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.Label m_labelDescription;
        private System.Windows.Forms.GroupBox ProjectDetailsBox;
        private System.Windows.Forms.GroupBox ProvisionProjectsBox;
        private Label m_LabelCustName;
        protected TextBox m_textCustomerName;
        private Label m_LabelMediaGatewayFile;
        protected TextBox m_textMediaGatewayFile;
        private Button m_buttonBrowse;
        /// <summary>
        /// browseFirstTime picks the starting folder of the next browse; savePath holds the last
        /// chosen file's full path, empty until a file is picked.
        /// </summary>
        private bool browseFirstTime = true;
        private string savePath = "";
        private GroupBox SwitchDetailsBox;
        protected TextBox m_textSwitchPassword;
        private Label m_LabelSwitchLogin;
        protected TextBox m_textSwitchLogin;
        private Label m_LabelSwitchPassword;
        private Label m_LabelSwitchConfirmPassword;
        protected TextBox m_textSwitchConfirmPassword;
        protected Button m_buttonHelp;

        /// <summary>
        /// The tree is not filled here, so it keeps only the Project, Switch and Config nodes built
        /// in InitializeComponent.
        /// </summary>
        public ProjectPropertiesForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Fills the source tree through WindowHelper, then puts the input focus in the project
        /// name box.
        /// </summary>
        public ProjectPropertiesForm(SCTProject project)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            WindowHelper.PopulateTreeView(m_treeSource);

            this.ActiveControl = m_textProjectName;
        }

        /// <summary>
        /// Static wrappers over WindowHelper, reachable from derived forms.
        /// </summary>
        protected static void PopulateTreeView(TreeView tree)
        {
            WindowHelper.PopulateTreeView(tree);
        }

        protected static void PopulateTreeView(TreeView tree, string configPath, bool validateConfigPath)
        {
            WindowHelper.PopulateTreeView(tree, configPath, validateConfigPath);
        }

        /// <summary>
        /// Extract the config name from the tree.
        /// </summary>
        /// <remarks>
        /// Assumes that the "config" node has been selected.
        /// </remarks>
        protected static string GetConfig(TreeView tree)
        {
            return WindowHelper.GetConfig(tree);
        }


        private void m_tree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }

        /// <summary>
        /// The first browse starts at the root of the drive (C:\ on Windows). Later browses start from
        /// the last chosen file. Cancelling the dialog leaves the path and text unchanged.
        /// </summary>
        private void m_buttonBrowse_Click(object sender, EventArgs e)
        {
            if (browseFirstTime)
            {
                OpenFileDialog fileDialog;
                fileDialog = new OpenFileDialog();
                fileDialog.Title = "Browse CSV File";
                fileDialog.Filter = "CSV Files|*.csv|XLS Files|*.xls";
                // Path.GetFullPath of a lone separator resolves to the root of the current drive.
                fileDialog.InitialDirectory = Path.GetFullPath(Path.DirectorySeparatorChar.ToString());
                fileDialog.RestoreDirectory = false;
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    m_textMediaGatewayFile.Text = fileDialog.FileName;
                    mediaGatewayCredentialsCSV = m_textMediaGatewayFile.Text;
                    savePath = fileDialog.FileName;
                }

                fileDialog.AddExtension = true;
                fileDialog.CheckFileExists = true;
                fileDialog.CheckPathExists = true;
                browseFirstTime = false;
            }
            else
            {
                OpenFileDialog fileDialog;
                fileDialog = new OpenFileDialog();
                fileDialog.Title = "Browse CSV File";
                fileDialog.Filter = "CSV Files|*.csv|XLS Files|*.xls";
                // An empty savePath falls back to the drive root, as on the first browse.
                fileDialog.InitialDirectory = Path.GetFullPath(String.IsNullOrEmpty(savePath) ? Path.DirectorySeparatorChar.ToString() : savePath);
                fileDialog.RestoreDirectory = false;
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    m_textMediaGatewayFile.Text = fileDialog.FileName;
                    mediaGatewayCredentialsCSV = m_textMediaGatewayFile.Text;
                    savePath = fileDialog.FileName;
                }

                fileDialog.AddExtension = true;
                fileDialog.CheckFileExists = true;
                fileDialog.CheckPathExists = true;
            }
        }

        /// <summary>
        /// ImageIndex is the node's unselected image, so only a node with image 4 (ConfigClosed)
        /// qualifies; choosing the Switch node (image 2) disables OK even if a name is typed.
        /// </summary>
        private void m_tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // If they have selected a config - let them continue
            m_buttonOK.Enabled = (e.Node.ImageIndex == (int)Images.ConfigClosed && m_textProjectName.Text.Trim().Length > 0);
        }

        /// <summary>
        /// Steps run in a fixed order: read the config from the tree, check the login/password
        /// pair, validate the project name, then capture values. Any exception, including one from
        /// GetConfig, is shown through WindowHelper.DisplayError and keeps the dialog open.
        /// </summary>
        virtual protected void m_buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                configName = GetConfig(m_treeSource);

                // The password checks run only when a login is entered; with an empty login,
                // whatever is in the password boxes passes unchecked.
                if (!String.IsNullOrEmpty(m_textSwitchLogin.Text) && String.IsNullOrEmpty(m_textSwitchPassword.Text))
                {
                    MessageBox.Show("Switch Password not entered", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Clearing DialogResult stops the form closing after this Click handler
                    // returns.
                    DialogResult = DialogResult.None;
                    return;
                }
                // The comparison is exact and untrimmed, so "abc" and "abc " do not match.
                if (!String.IsNullOrEmpty(m_textSwitchLogin.Text) && !m_textSwitchPassword.Text.Equals(m_textSwitchConfirmPassword.Text))
                {
                    MessageBox.Show("Password and Confirm Password do not match", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult = DialogResult.None;
                    return;
                }

                if (!WindowHelper.ValidateProjectName(m_textProjectName.Text))
                {
                    // If it's not the decent thing we just do not close the window
                    DialogResult = DialogResult.None;
                    return;
                }

                // Name, customer and description are trimmed; login and password are kept exactly
                // as typed.
                projName = m_textProjectName.Text.Trim();
                custName = m_textCustomerName.Text.Trim();
                description = m_textDescription.Text.Trim();
                login = m_textSwitchLogin.Text;
                password = m_textSwitchPassword.Text;

                // Purely informational; the dialog still closes with OK after the message is
                // dismissed.
                MessageBox.Show("Make sure you have updated configuration data. If needed, use Status and Connectivity Transactions to retrieve the required data." +
                    "To add these transactions to your project, Go to Tools -> Auditing Tools ->Add Status and Connectivity Transaction." +
                    " To update the config, execute SCT_Retrieval_Transaction_I and SCT_Retrieval_Transaction_II.",
                "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Setting DialogResult to OK closes the modal dialog; cancelled must be cleared
                // first so callers see success.
                cancelled = false;
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                WindowHelper.DisplayError(exc.Message);
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel, so the dialog closes with
        /// Cancel either way.
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            cancelled = true;
            Close();
        }
        /// <summary>
        /// The thread is started and not joined, so the click returns at once.
        /// </summary>
        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // Put in separate thread to allow the help window to stay open 
            // while the form also remains open.
            Thread thread = new Thread(new ThreadStart(DisplayHelp));

            thread.Start();
        }

        private void DisplayHelp()
        {
            // The topic path is the section and topic joined with "/", and the help file path
            // comes from Config.
            WindowHelper.DisplayHelpFile(null, Config.SCTNewProjectHelpPath,
                HelpNavigator.Topic, Config.SCTMainSection + "/" + Config.SCTNewProjectTopic, "SCT");
        }

        /// <summary>
        /// OK is disabled first and re-enabled only when both conditions hold; for example a name
        /// of "   " with the Config node selected leaves it disabled.
        /// </summary>
        private void m_textProjectName_TextChanged(object sender, EventArgs e)
        {
            m_buttonOK.Enabled = false;

            // If they have selected a config
            if (m_treeSource.SelectedNode != null && m_treeSource.SelectedNode.ImageIndex == (int)Images.ConfigClosed)
            {
                // and typed something - let them continue
                if (!String.IsNullOrEmpty(m_textProjectName.Text) && !String.IsNullOrWhiteSpace(m_textProjectName.Text))
                {
                    m_buttonOK.Enabled = true;
                }
            }

        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes designer components, such as the image list held in the container, before the
        /// base form.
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

        /// <summary>
        /// Builds a placeholder tree of Project, Switch and Config with image pairs (0,1), (2,3)
        /// and (4,5), matching the Images enum, and leaves OK disabled until a config and name are
        /// chosen.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Switch", 2, 3,
                new System.Windows.Forms.TreeNode[] { treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Project", 0, 1,
                new System.Windows.Forms.TreeNode[] { treeNode3});
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectPropertiesForm));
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
            this.m_textMediaGatewayFile = new System.Windows.Forms.TextBox();
            this.m_LabelMediaGatewayFile = new System.Windows.Forms.Label();
            this.m_buttonBrowse = new System.Windows.Forms.Button();
            this.ProvisionProjectsBox = new System.Windows.Forms.GroupBox();
            this.SwitchDetailsBox = new System.Windows.Forms.GroupBox();
            this.m_LabelSwitchConfirmPassword = new System.Windows.Forms.Label();
            this.m_textSwitchConfirmPassword = new System.Windows.Forms.TextBox();
            this.m_textSwitchPassword = new System.Windows.Forms.TextBox();
            this.m_LabelSwitchLogin = new System.Windows.Forms.Label();
            this.m_textSwitchLogin = new System.Windows.Forms.TextBox();
            this.m_LabelSwitchPassword = new System.Windows.Forms.Label();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picturePV)).BeginInit();
            this.ProjectDetailsBox.SuspendLayout();
            this.ProvisionProjectsBox.SuspendLayout();
            this.SwitchDetailsBox.SuspendLayout();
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
            this.m_pictureTMT.Image = global::Galdevia.ProVision.SCT.UI.Properties.Resources.tmt_icon;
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
            this.m_textProjectName.TextChanged +=
                new System.EventHandler(this.m_textProjectName_TextChanged);
            // 
            // m_treeSource
            // 
            this.m_treeSource.HideSelection = false;
            this.m_treeSource.ImageIndex = 0;
            this.m_treeSource.ImageList = this.m_imageList;
            this.m_treeSource.Location = new System.Drawing.Point(44, 19);
            this.m_treeSource.Name = "m_treeSource";
            treeNode2.ImageIndex = 4;
            treeNode2.Name = "";
            treeNode2.SelectedImageIndex = 5;
            treeNode2.Text = "Config";
            treeNode3.ImageIndex = 2;
            treeNode3.Name = "";
            treeNode3.SelectedImageIndex = 3;
            treeNode3.Text = "Switch";
            treeNode4.ImageIndex = 0;
            treeNode4.Name = "";
            treeNode4.SelectedImageIndex = 1;
            treeNode4.Text = "Project";
            this.m_treeSource.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode4});
            this.m_treeSource.SelectedImageIndex = 0;
            this.m_treeSource.Size = new System.Drawing.Size(398, 138);
            this.m_treeSource.Sorted = true;
            this.m_treeSource.TabIndex = 4;
            this.m_treeSource.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_tree_BeforeSelect);
            this.m_treeSource.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_tree_AfterSelect);
            // 
            // m_picturePV
            // 
            this.m_picturePV.Image = ((System.Drawing.Image)(resources.GetObject("m_picturePV.Image")));
            this.m_picturePV.Location = new System.Drawing.Point(6, 50);
            this.m_picturePV.Name = "m_picturePV";
            this.m_picturePV.Size = new System.Drawing.Size(32, 32);
            this.m_picturePV.TabIndex = 16;
            this.m_picturePV.TabStop = false;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Enabled = false;
            this.m_buttonOK.Location = new System.Drawing.Point(181, 466);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(80, 24);
            this.m_buttonOK.TabIndex = 5;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // m_textDescription
            // 
            this.m_textDescription.AcceptsReturn = true;
            this.m_textDescription.Location = new System.Drawing.Point(148, 73);
            this.m_textDescription.MaxLength = 5000;
            this.m_textDescription.Multiline = true;
            this.m_textDescription.Name = "m_textDescription";
            this.m_textDescription.Size = new System.Drawing.Size(288, 54);
            this.m_textDescription.TabIndex = 3;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(282, 466);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.AutoSize = true;
            this.m_labelDescription.Location = new System.Drawing.Point(57, 77);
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
            this.ProjectDetailsBox.Size = new System.Drawing.Size(449, 139);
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
            // m_textMediaGatewayFile
            // 
            this.m_textMediaGatewayFile.Location = new System.Drawing.Point(149, 19);
            this.m_textMediaGatewayFile.MaxLength = 200;
            this.m_textMediaGatewayFile.Name = "m_textMediaGatewayFile";
            this.m_textMediaGatewayFile.Size = new System.Drawing.Size(214, 20);
            this.m_textMediaGatewayFile.TabIndex = 2;
            // 
            // m_LabelMediaGatewayFile
            // 
            this.m_LabelMediaGatewayFile.AutoSize = true;
            this.m_LabelMediaGatewayFile.Location = new System.Drawing.Point(55, 19);
            this.m_LabelMediaGatewayFile.Name = "m_LabelMediaGatewayFile";
            this.m_LabelMediaGatewayFile.Size = new System.Drawing.Size(90, 26);
            this.m_LabelMediaGatewayFile.TabIndex = 14;
            this.m_LabelMediaGatewayFile.Text = "Media Gateway\nLogin Details File:";
            // 
            // m_buttonBrowse
            // 
            this.m_buttonBrowse.Location = new System.Drawing.Point(372, 17);
            this.m_buttonBrowse.Name = "m_buttonBrowse";
            this.m_buttonBrowse.Size = new System.Drawing.Size(65, 23);
            this.m_buttonBrowse.TabIndex = 2;
            this.m_buttonBrowse.Text = "Browse";
            this.m_buttonBrowse.UseVisualStyleBackColor = true;
            this.m_buttonBrowse.Click += new System.EventHandler(this.m_buttonBrowse_Click);
            // 
            // ProvisionProjectsBox
            // 
            this.ProvisionProjectsBox.Controls.Add(this.m_picturePV);
            this.ProvisionProjectsBox.Controls.Add(this.m_treeSource);
            this.ProvisionProjectsBox.Location = new System.Drawing.Point(13, 153);
            this.ProvisionProjectsBox.Name = "ProvisionProjectsBox";
            this.ProvisionProjectsBox.Size = new System.Drawing.Size(449, 174);
            this.ProvisionProjectsBox.TabIndex = 14;
            this.ProvisionProjectsBox.TabStop = false;
            this.ProvisionProjectsBox.Text = "ProVision projects";
            // 
            // SwitchDetailsBox
            // 
            this.SwitchDetailsBox.Controls.Add(this.m_LabelSwitchConfirmPassword);
            this.SwitchDetailsBox.Controls.Add(this.m_textSwitchConfirmPassword);
            this.SwitchDetailsBox.Controls.Add(this.m_textSwitchPassword);
            this.SwitchDetailsBox.Controls.Add(this.m_LabelSwitchLogin);
            this.SwitchDetailsBox.Controls.Add(this.m_textSwitchLogin);
            this.SwitchDetailsBox.Controls.Add(this.m_LabelMediaGatewayFile);
            this.SwitchDetailsBox.Controls.Add(this.m_LabelSwitchPassword);
            this.SwitchDetailsBox.Controls.Add(this.m_textMediaGatewayFile);
            this.SwitchDetailsBox.Controls.Add(this.m_buttonBrowse);
            this.SwitchDetailsBox.Location = new System.Drawing.Point(12, 334);
            this.SwitchDetailsBox.Name = "SwitchDetailsBox";
            this.SwitchDetailsBox.Size = new System.Drawing.Size(452, 126);
            this.SwitchDetailsBox.TabIndex = 15;
            this.SwitchDetailsBox.TabStop = false;
            this.SwitchDetailsBox.Text = "Switch Details";
            // 
            // m_LabelSwitchConfirmPassword
            // 
            this.m_LabelSwitchConfirmPassword.AutoSize = true;
            this.m_LabelSwitchConfirmPassword.Location = new System.Drawing.Point(56, 99);
            this.m_LabelSwitchConfirmPassword.Name = "m_LabelSwitchConfirmPassword";
            this.m_LabelSwitchConfirmPassword.Size = new System.Drawing.Size(94, 13);
            this.m_LabelSwitchConfirmPassword.TabIndex = 17;
            this.m_LabelSwitchConfirmPassword.Text = "Confirm Password:";
            // 
            // m_textSwitchConfirmPassword
            // 
            this.m_textSwitchConfirmPassword.Location = new System.Drawing.Point(149, 96);
            this.m_textSwitchConfirmPassword.MaxLength = 200;
            this.m_textSwitchConfirmPassword.Name = "m_textSwitchConfirmPassword";
            this.m_textSwitchConfirmPassword.PasswordChar = '*';
            this.m_textSwitchConfirmPassword.Size = new System.Drawing.Size(214, 20);
            this.m_textSwitchConfirmPassword.TabIndex = 17;
            // 
            // m_textSwitchPassword
            // 
            this.m_textSwitchPassword.Location = new System.Drawing.Point(149, 71);
            this.m_textSwitchPassword.MaxLength = 200;
            this.m_textSwitchPassword.Name = "m_textSwitchPassword";
            this.m_textSwitchPassword.PasswordChar = '*';
            this.m_textSwitchPassword.Size = new System.Drawing.Size(214, 20);
            this.m_textSwitchPassword.TabIndex = 16;
            // 
            // m_LabelSwitchLogin
            // 
            this.m_LabelSwitchLogin.AutoSize = true;
            this.m_LabelSwitchLogin.Location = new System.Drawing.Point(55, 53);
            this.m_LabelSwitchLogin.Name = "m_LabelSwitchLogin";
            this.m_LabelSwitchLogin.Size = new System.Drawing.Size(36, 13);
            this.m_LabelSwitchLogin.TabIndex = 14;
            this.m_LabelSwitchLogin.Text = "Login:";
            // 
            // m_textSwitchLogin
            // 
            this.m_textSwitchLogin.Location = new System.Drawing.Point(149, 46);
            this.m_textSwitchLogin.MaxLength = 200;
            this.m_textSwitchLogin.Name = "m_textSwitchLogin";
            this.m_textSwitchLogin.Size = new System.Drawing.Size(214, 20);
            this.m_textSwitchLogin.TabIndex = 15;
            // 
            // m_LabelSwitchPassword
            // 
            this.m_LabelSwitchPassword.AutoSize = true;
            this.m_LabelSwitchPassword.Location = new System.Drawing.Point(56, 76);
            this.m_LabelSwitchPassword.Name = "m_LabelSwitchPassword";
            this.m_LabelSwitchPassword.Size = new System.Drawing.Size(56, 13);
            this.m_LabelSwitchPassword.TabIndex = 11;
            this.m_LabelSwitchPassword.Text = "Password:";
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Location = new System.Drawing.Point(382, 466);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(80, 24);
            this.m_buttonHelp.TabIndex = 16;
            this.m_buttonHelp.Text = "Help";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // ProjectPropertiesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(474, 506);
            this.Controls.Add(this.m_buttonHelp);
            this.Controls.Add(this.SwitchDetailsBox);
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
            this.SwitchDetailsBox.ResumeLayout(false);
            this.SwitchDetailsBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
