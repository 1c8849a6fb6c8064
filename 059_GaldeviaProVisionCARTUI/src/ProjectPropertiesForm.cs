/*
 * A modal dialog that collects a new project's name, description and a source selection from a
 * tree of projects, switches and configs, then hands the choices back through read-only
 * properties. The tree is filled by a shared window helper, and only .smi and .swi files are
 * requested when the SLC license is present. The OK button is re-evaluated through EnableOkButton
 * whenever the tree selection, the name text or either audit checkbox changes. On OK, a
 * project-level selection gathers all configs and the first non-empty version across its switches.
 * A config-level selection instead reads its version from its parent switch and grandparent
 * project.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Galdevia.ProVision.CART.Model;
using Galdevia.ProVision.CART.Data;

namespace Galdevia.ProVision.CART.UI
{
	/// <summary>
	/// This form is responsible for creation of a new CART project and setting its properties
	/// </summary>
	public class ProjectPropertiesForm : System.Windows.Forms.Form
	{
		#region Enums

		/// <summary>
		/// The order matches image list indices 0 to 5, so a node's ImageIndex tells its kind:
		/// project 0/1, switch 2/3, config 4/5, closed first and open second.
		/// </summary>
		protected enum Images { ProjectClosed, ProjectOpen, SwitchClosed, SwitchOpen, ConfigClosed, ConfigOpen };

		#endregion Enums


		#region Members

		/// <summary>
		/// These hold values copied out of the controls during OK and are read back through the
		/// getters below.
		/// </summary>
		private string configName;
		private string projName;
		private string description;		
		private string softwareVersion;
		private bool isRunSLCChecked = false;
		private bool isRunCARTChecked = false;
		private bool isAuditTypeBoxVisible = false;


		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label m_labelProjectName;
		private System.Windows.Forms.PictureBox m_pictureTMT;

		private System.Windows.Forms.ImageList m_imageList;

		/// <summary>
		/// Both lists start empty and are replaced only when OK is pressed on a project-level node.
		/// </summary>
		private System.Collections.ArrayList smgrConfigList = new ArrayList();
		private System.Collections.ArrayList configList = new ArrayList();

		/// <summary>
		/// Starts true so any close other than a successful OK reports cancellation.
		/// </summary>
		private bool cancelled = true;
		#endregion Members

		#region Protected Controls

		protected System.Windows.Forms.TextBox m_textProjectName;
		protected System.Windows.Forms.TreeView m_treeSource;
		private System.Windows.Forms.PictureBox m_picturePV;
		protected System.Windows.Forms.Button m_buttonOK;
		protected System.Windows.Forms.TextBox m_textDescription;
		protected System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Label m_labelDescription;
		private System.Windows.Forms.GroupBox ProjectDetailsBox;
		private System.Windows.Forms.GroupBox ProvisionProjectsBox;
		private System.Windows.Forms.GroupBox AuditTypeBox;
		private System.Windows.Forms.CheckBox checkBoxRunSLC;
		private System.Windows.Forms.CheckBox checkBoxRunCART;

		#endregion Protected Controls

		#region Constructor

		public ProjectPropertiesForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();    
		}

		/// <summary>
		/// Fills the tree, focuses the name box and shows the audit type box only when licensed,
		/// recording that visibility for callers.
		/// </summary>
		public ProjectPropertiesForm(CARTProject project)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			#region Populate trees

			PopulateTreeView(m_treeSource);
			#endregion Populate trees

			#region Activate controls
		
			ActiveControl = m_textProjectName;

			#endregion Activate controls
			if (!LicenseHelper.IsCARTSLCLicensed)
			{
				AuditTypeBox.Visible = false;
				isAuditTypeBoxVisible = false;
			}
			else
			{
				AuditTypeBox.Visible = true;
				isAuditTypeBoxVisible = true;
			}
		}

		#endregion Constructor

		#region Protected Methods

		/// <summary>
		/// Without the SLC license the helper's default filtering is used; with it, both .smi and
		/// .swi files are shown.
		/// </summary>
		protected static void PopulateTreeView(TreeView tree)
		{
			if (!LicenseHelper.IsCARTSLCLicensed)
			{
				Common.CommonUI.WindowHelper.PopulateTreeView(tree);
			}
			else
			{
				string[] supportedExtensions = new string[] { ".smi", ".swi" };
				Common.CommonUI.WindowHelper.PopulateTreeView(tree, supportedExtensions);
			}
		}

		protected static void PopulateTreeView(TreeView tree, string configPath, bool validateConfigPath)
		{
			Common.CommonUI.WindowHelper.PopulateTreeView(tree, configPath, validateConfigPath);
		}

		protected static string GetConfig(TreeView tree)
		{
			return Common.CommonUI.WindowHelper.GetConfig(tree);
		}

		protected static ArrayList GetAllConfigs(TreeView tree, out ArrayList smgrConfigList)
		{
			return Common.CommonUI.WindowHelper.GetAllConfigs(tree, out smgrConfigList);
		}
       
		/// <summary>
		/// Builds the path to the switch's .swi.hid file and reads its "Type" field; for switch
		/// "SW1" the file is "...\SW1.swi.hid". When the field is missing an error is shown, but
		/// null is still returned.
		/// </summary>
		protected static string GetSwitchCMVersion(string projectName, string switchName)
		{
			string swiFilePath = System.IO.Path.Combine(Common.CommonData.BaseConfig.PVProjectsPath, Config.GetSwitchPath(projectName, switchName));
            swiFilePath = swiFilePath + @"\" + switchName + ".swi.hid";
            string version = Config.GetFileField("Type", swiFilePath);
            if (version == null)
                Common.CommonUI.WindowHelper.DisplayError(string.Format("Can not find software version in file {0}", swiFilePath));
            return version;
		}
		#endregion Protected Methods

		#region Tree Event Handlers

		private void m_tree_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
		}

		private void m_tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			m_buttonOK.Enabled = EnableOkButton(e.Node);
		}

		private bool EnableOkButton(TreeNode node)
		{
			// && binds tighter than ||, so this passes for a config node that is not SMGR, or for
			// a project node when licensed and at least one CM config exists. A non-blank name is
			// then required, and licensed users must also tick at least one audit checkbox.
			if ((node.ImageIndex == (int)Images.ConfigClosed) && (!IsSMGRConfig(node)) ||
				(node.ImageIndex == (int)Images.ProjectClosed) && LicenseHelper.IsCARTSLCLicensed && IsProjectContainsCMConfig())
			{
				if (m_textProjectName.Text.Trim().Length > 0)
				{					
					if (!LicenseHelper.IsCARTSLCLicensed)
						return true;

					if (checkBoxRunSLC.Checked || checkBoxRunCART.Checked)
						return true;					
				}
			}
			return false;
		}

		private bool IsSMGRConfig(TreeNode node)
		{
			// node.Tag must be set; a config counts as SMGR when its tag text contains ".smi".
			return node.Tag.ToString().Contains(".smi");
		}

		private bool IsProjectContainsCMConfig()
		{
			ArrayList smgrConfigList;
			// Only the count of the non-SMGR list matters; the SMGR list is discarded.
			ArrayList cmConfigList = GetAllConfigs(m_treeSource, out smgrConfigList);
			return (cmConfigList.Count > 0);
		}
		

		#endregion Tree Event Handlers

		#region Button Event Handlers
		protected virtual void m_buttonOK_Click(object sender, System.EventArgs e)
		{            
			try
			{
				// A null selection, or a config node without two ancestors, throws into the catch
				// below, which shows the error and keeps the dialog open.
				TreeNode node = m_treeSource.SelectedNode;
				if (node.ImageIndex == (int)Images.ProjectClosed)
				{
					configList = GetAllConfigs(m_treeSource, out smgrConfigList);										

					// Each switch under the project is tried in turn, and failures for one switch
					// are swallowed. The loop stops at the first non-empty version.
					foreach (TreeNode treeNode in node.Nodes)
					{
						try
						{
							softwareVersion = GetSwitchCMVersion(node.Text, treeNode.Text);
							if (!String.IsNullOrEmpty(softwareVersion))
								break;
						}
						catch { }
					}
				}
				else
				{					
					// A config node sits two levels down: project, then switch, then config.
					softwareVersion = GetSwitchCMVersion(node.Parent.Parent.Text, node.Parent.Text);
					configName = GetConfig(m_treeSource);
				}

				// Unlicensed, both flags keep their false defaults.
				if (LicenseHelper.IsCARTSLCLicensed)
				{
					isRunCARTChecked = checkBoxRunCART.Checked;
					isRunSLCChecked = checkBoxRunSLC.Checked;
				}

				if (!Common.CommonUI.WindowHelper.ValidateProjectName(m_textProjectName.Text))
				{
					// DialogResult None keeps the modal dialog open for correction; the version
					// and config values read above stay in the fields.
					this.DialogResult = DialogResult.None;
					return;
				}

				projName = m_textProjectName.Text.Trim();
				description = m_textDescription.Text.Trim();

                if (LicenseHelper.IsCARTSLCLicensed)
                {
                    MessageBox.Show("Make sure you have updated configuration data. If needed, \nuse Audit Transactions 'CART_Retrieval_Transaction.tbc' \nand  CART_SMGR_Retrieval_Transaction.tbc to retrieve\nrequired data. To add these transactions to your \nproject, Go to Tools -> Auditing Tools -> Add \nConfiguration Auditing and Reporting transaction.", "Information",
                       MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Make sure you have updated configuration data. If needed, \nuse Audit Transaction 'CART_Retrieval_Transaction.tbc' to \nretrieve required data. To add this transaction to your \nproject, Go to Tools -> Auditing Tools -> Add \nConfiguration Auditing and Reporting transaction.", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information); 
                }
				// Set before DialogResult OK, which closes the modal dialog, so callers see
				// Cancelled false only after this full path.
				cancelled = false;
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Common.CommonUI.WindowHelper.DisplayError(ex.Message);
				this.DialogResult = DialogResult.None;
			}

		}

		/// <summary>
		/// The designer also gives this button DialogResult Cancel, so the dialog closes either
		/// way.
		/// </summary>
		private void m_buttonCancel_Click(object sender, System.EventArgs e)
		{
			cancelled = true;
			Close();
		}

		/// <summary>
		/// OK is disabled first and re-enabled only through EnableOkButton, when a project or
		/// config node is selected and the name is not blank.
		/// </summary>
		private void m_textProjectName_TextChanged(object sender, System.EventArgs e)
		{
			m_buttonOK.Enabled = false;
			if (m_treeSource.SelectedNode != null)
			{
				if (m_treeSource.SelectedNode.ImageIndex == (int)Images.ConfigClosed ||
					(m_treeSource.SelectedNode.ImageIndex == (int)Images.ProjectClosed))
				{
					if (!string.IsNullOrEmpty(m_textProjectName.Text) && !string.IsNullOrWhiteSpace(m_textProjectName.Text))
						m_buttonOK.Enabled = EnableOkButton(m_treeSource.SelectedNode);
				}
			}    
		}
		#endregion Button Event Handlers

		#region Getters
		/// <summary>
		/// These are meaningful only after OK; otherwise they keep their defaults or values left by
		/// a failed attempt.
		/// </summary>
		public System.Collections.ArrayList ConfigList { get { return configList; } }
		public System.Collections.ArrayList SmgrConfigList { get { return smgrConfigList; } }
		public string ConfigName { get { return configName; } }
		public string ProjectName { get { return projName; } }
		public string Description { get { return description; } }
		public bool Cancelled { get { return cancelled; } }
		public string SoftwareVersion { get { return softwareVersion; } }
		public bool IsRunSLCChecked { get { return isRunSLCChecked; } }
		public bool IsRunCARTChecked { get { return isRunCARTChecked; } }
		public bool IsAuditTypeBoxVisible { get { return isAuditTypeBoxVisible; } }
		#endregion Getters

		#region Dispose

		/// <summary>
		/// Releases the designer container, which owns the image list, before base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		

		#region Windows Form Designer generated code
		/// <summary>
		/// OK starts disabled, and the name box, tree and both checkboxes are wired here to the
		/// handlers that re-check it.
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
            this.ProvisionProjectsBox = new System.Windows.Forms.GroupBox();
            this.AuditTypeBox = new System.Windows.Forms.GroupBox();
            this.checkBoxRunSLC = new System.Windows.Forms.CheckBox();
            this.checkBoxRunCART = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picturePV)).BeginInit();
            this.ProjectDetailsBox.SuspendLayout();
            this.ProvisionProjectsBox.SuspendLayout();
            this.AuditTypeBox.SuspendLayout();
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
            this.m_imageList.Images.SetKeyName(6, "FormAudixFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(7, "FormAudixFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(8, "MmsFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(9, "MmsFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(10, "ASM_CLOSED.ico");
            this.m_imageList.Images.SetKeyName(11, "ASM_OPEN.ico");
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
            this.m_pictureTMT.Image = global::Galdevia.ProVision.CART.UI.Properties.Resources.tmt_icon;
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
            this.m_treeSource.Location = new System.Drawing.Point(44, 19);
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
            this.m_buttonOK.Location = new System.Drawing.Point(285, 393);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(80, 24);
            this.m_buttonOK.TabIndex = 5;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // m_textDescription
            // 
            this.m_textDescription.AcceptsReturn = true;
            this.m_textDescription.Location = new System.Drawing.Point(148, 54);
            this.m_textDescription.MaxLength = 5000;
            this.m_textDescription.Multiline = true;
            this.m_textDescription.Name = "m_textDescription";
            this.m_textDescription.Size = new System.Drawing.Size(288, 74);
            this.m_textDescription.TabIndex = 3;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(381, 393);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.AutoSize = true;
            this.m_labelDescription.Location = new System.Drawing.Point(57, 58);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(63, 13);
            this.m_labelDescription.TabIndex = 11;
            this.m_labelDescription.Text = "Description:";
            // 
            // ProjectDetailsBox
            // 
            this.ProjectDetailsBox.Controls.Add(this.m_pictureTMT);
            this.ProjectDetailsBox.Controls.Add(this.m_labelProjectName);
            this.ProjectDetailsBox.Controls.Add(this.m_textDescription);
            this.ProjectDetailsBox.Controls.Add(this.m_textProjectName);
            this.ProjectDetailsBox.Controls.Add(this.m_labelDescription);
            this.ProjectDetailsBox.Location = new System.Drawing.Point(13, 12);
            this.ProjectDetailsBox.Name = "ProjectDetailsBox";
            this.ProjectDetailsBox.Size = new System.Drawing.Size(449, 146);
            this.ProjectDetailsBox.TabIndex = 12;
            this.ProjectDetailsBox.TabStop = false;
            this.ProjectDetailsBox.Text = "Project details";
            // 
            // ProvisionProjectsBox
            // 
            this.ProvisionProjectsBox.Controls.Add(this.m_picturePV);
            this.ProvisionProjectsBox.Controls.Add(this.m_treeSource);
            this.ProvisionProjectsBox.Location = new System.Drawing.Point(13, 164);
            this.ProvisionProjectsBox.Name = "ProvisionProjectsBox";
            this.ProvisionProjectsBox.Size = new System.Drawing.Size(449, 171);
            this.ProvisionProjectsBox.TabIndex = 14;
            this.ProvisionProjectsBox.TabStop = false;
            this.ProvisionProjectsBox.Text = "ProVision projects";
            // 
            // AuditTypeBox
            // 
            this.AuditTypeBox.Controls.Add(this.checkBoxRunSLC);
            this.AuditTypeBox.Controls.Add(this.checkBoxRunCART);
            this.AuditTypeBox.Location = new System.Drawing.Point(12, 341);
            this.AuditTypeBox.Name = "AuditTypeBox";
            this.AuditTypeBox.Size = new System.Drawing.Size(449, 46);
            this.AuditTypeBox.TabIndex = 15;
            this.AuditTypeBox.TabStop = false;
            this.AuditTypeBox.Text = "Audit Type";
            // 
            // checkBoxRunSLC
            // 
            this.checkBoxRunSLC.AutoSize = true;
            this.checkBoxRunSLC.Location = new System.Drawing.Point(186, 19);
            this.checkBoxRunSLC.Name = "checkBoxRunSLC";
            this.checkBoxRunSLC.Size = new System.Drawing.Size(108, 17);
            this.checkBoxRunSLC.TabIndex = 18;
            this.checkBoxRunSLC.Text = "Run SLC Checks";
            this.checkBoxRunSLC.UseVisualStyleBackColor = true;
            this.checkBoxRunSLC.CheckedChanged += new System.EventHandler(this.checkBoxRunSLC_CheckedChanged);
            // 
            // checkBoxRunCART
            // 
            this.checkBoxRunCART.AutoSize = true;
            this.checkBoxRunCART.Location = new System.Drawing.Point(45, 19);
            this.checkBoxRunCART.Name = "checkBoxRunCART";
            this.checkBoxRunCART.Size = new System.Drawing.Size(117, 17);
            this.checkBoxRunCART.TabIndex = 17;
            this.checkBoxRunCART.Text = "Run CART Checks";
            this.checkBoxRunCART.UseVisualStyleBackColor = true;
            this.checkBoxRunCART.CheckedChanged += new System.EventHandler(this.checkBoxRunCART_CheckedChanged);
            // 
            // ProjectPropertiesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(474, 437);
            this.Controls.Add(this.AuditTypeBox);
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
            this.AuditTypeBox.ResumeLayout(false);
            this.AuditTypeBox.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Same rule as the name handler, so ticking or clearing either audit box re-checks whether
		/// OK may be enabled.
		/// </summary>
		private void checkBoxRunCART_CheckedChanged(object sender, EventArgs e)
		{
			m_buttonOK.Enabled = false;
			if (m_treeSource.SelectedNode != null)
			{
				if (m_treeSource.SelectedNode.ImageIndex == (int)Images.ConfigClosed ||
					(m_treeSource.SelectedNode.ImageIndex == (int)Images.ProjectClosed))
				{
					if (!string.IsNullOrEmpty(m_textProjectName.Text) && !string.IsNullOrWhiteSpace(m_textProjectName.Text))
						m_buttonOK.Enabled = EnableOkButton(m_treeSource.SelectedNode);
				}
			}    
		}

		/// <summary>
		/// Mirrors the CART checkbox handler, since EnableOkButton requires at least one of the two
		/// boxes when licensed.
		/// </summary>
		private void checkBoxRunSLC_CheckedChanged(object sender, EventArgs e)
		{
			m_buttonOK.Enabled = false;
			if (m_treeSource.SelectedNode != null)
			{
				if (m_treeSource.SelectedNode.ImageIndex == (int)Images.ConfigClosed ||
					(m_treeSource.SelectedNode.ImageIndex == (int)Images.ProjectClosed))
				{
					if (!string.IsNullOrEmpty(m_textProjectName.Text) && !string.IsNullOrWhiteSpace(m_textProjectName.Text))
						m_buttonOK.Enabled = EnableOkButton(m_treeSource.SelectedNode);
				}
			}  
		}

	}
}
