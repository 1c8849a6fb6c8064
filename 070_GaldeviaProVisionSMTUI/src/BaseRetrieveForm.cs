/*
 * Dialog that creates a new project from a chosen switch merge, source platform and ProVision
 * configuration. The constructor lists the .smd merges, filters them by ProjType and preselects
 * one, which loads that merge's dataset and fills the source platform combo. OK becomes enabled
 * only after the name box is left non-empty while items exist and a configuration node is selected
 * in the tree. OK then validates, clears m_project's dataset, adds one ProjectProperties row and
 * one Switches row linked to it, and creates the project file.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.SMT.UI
{
	public partial class BaseRetrieveForm : Form
    {
        protected SMTProject m_project;
		/// <summary>
		/// Holds the Type of every TargetSoftware row in ds, rebuilt each time the switch merge
		/// selection changes.
		/// </summary>
		protected ArrayList	m_targetCMVersions = new ArrayList();

        /// <summary>
        /// True when the switch merge combo has entries; PopulateSourcePlatforms also requires at
        /// least one source platform.
        /// </summary>
        protected bool m_bItemsNonEmpty;
        protected bool m_bFieldsNonEmpty;

        /// <summary>
        /// Dataset for the currently selected merge, replaced by a new instance on every
        /// PopulateSourcePlatforms call.
        /// </summary>
        protected SMTDataset ds;

        #region Designer Fields
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.GroupBox m_groupBoxProjectDetails;
        protected System.Windows.Forms.Label m_labelSwitchMerge;
        protected System.Windows.Forms.ComboBox m_comboBoxSwitchMerge;
        protected System.Windows.Forms.Label m_labelDescription;
        protected System.Windows.Forms.TextBox m_textBoxDescription;
        protected System.Windows.Forms.GroupBox m_groupBoxSelectSP;
        protected System.Windows.Forms.Label m_labelSelectSP;
        protected System.Windows.Forms.Label m_labelProjects;
        protected System.Windows.Forms.TreeView m_treeViewProjects;
        protected System.Windows.Forms.Button m_buttonHelp;
        protected System.Windows.Forms.Button m_buttonCancel;
        protected System.Windows.Forms.Button m_buttonOK;
        protected System.Windows.Forms.ImageList m_imageList;
        protected System.Windows.Forms.Label m_labelProjectName;
        protected System.Windows.Forms.TextBox m_textBoxProjectName;
        protected System.Windows.Forms.ComboBox m_comboBoxSourcePlatform;
        protected System.Windows.Forms.Label m_labelSourcePlatform;
        #endregion

        public BaseRetrieveForm()
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Populate list of Switch Merge versions
			WindowHelper.PopulateComboBox(m_comboBoxSwitchMerge, SMTConfig.SMTMergePath, ".smd");

            // Add a filter depending on the project type
            SMTWindowHelper.FilterComboBox(m_comboBoxSwitchMerge, this.ProjType);

            // Select 7.0.1 for Switch Merges which have that version available
            if (m_comboBoxSwitchMerge.Items.Count > 0)
            {
                // The handler is attached in InitializeComponent, so this assignment already fires
                // SelectedIndexChanged and loads ds for index 0.
                m_comboBoxSwitchMerge.SelectedIndex = 0;
                // The first merge whose name contains "7.0.1" replaces index 0, which loads ds
                // again for that merge; with no match, index 0 stays.
                for (int i = 0; i < m_comboBoxSwitchMerge.Items.Count; i++)
                {
                    if (m_comboBoxSwitchMerge.Items[i].ToString().Contains("7.0.1"))
                    {
                        m_comboBoxSwitchMerge.SelectedIndex = i;
                        break;
                    }
                }
            }

			// Populate tree list with switch/SMT Setup file pairs
			WindowHelper.PopulateTreeView(m_treeViewProjects);

            // Indicate whether there are valid items
            m_bItemsNonEmpty = (m_comboBoxSwitchMerge.Items.Count > 0);
		}

        /// <summary>
        /// Derived dialogs can override this to change both the merge filter and the project type
        /// stored in ProjectProperties.
        /// </summary>
        protected virtual ProjectType ProjType
        {
            get { return ProjectType.Retrieve; }
        }

        /// <summary>
        /// F1 runs the Help handler with null arguments, and the key is still passed on to the base
        /// class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
                this.m_buttonHelp_Click(null, null);

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Source platforms are filled first because that call replaces ds, and the target versions
        /// must come from the new dataset.
        /// </summary>
        private void m_comboBoxSwitchMerge_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            PopulateSourcePlatforms(m_comboBoxSwitchMerge.SelectedItem.ToString());

            m_targetCMVersions.Clear();
            foreach (SMTDataset.TargetSoftwareRow target in ds.TargetSoftware.Rows)
            {
                m_targetCMVersions.Add(target.Type);
            }

        }

		/// <summary>
		/// The form properties file is read first, then the .smd file into the same dataset, so
		/// both sets of tables are available together.
		/// </summary>
		private void PopulateSourcePlatforms(string merge)
		{
			m_comboBoxSourcePlatform.Items.Clear();

			ds = new SMTDataset();
			ds.ReadXml(Path.Combine(SMTConfig.SMTMergePath, SMTConfig.FormPropertiesFile(merge)));
			ds.ReadXml(Path.Combine(SMTConfig.SMTMergePath, merge + ".smd"));
			foreach (SMTDataset.SourcePlatformsRow platform in ds.SourcePlatforms.Rows)
			{
				m_comboBoxSourcePlatform.Items.Add(platform.Platform);
			}
			if (m_comboBoxSourcePlatform.Items.Count > 0)
			{
				m_comboBoxSourcePlatform.SelectedIndex = 0;
			}

			// With no source platforms, the project name check in the Leave handler fails and OK
			// stays disabled.
			m_bItemsNonEmpty = (m_comboBoxSwitchMerge.Items.Count > 0) && (m_comboBoxSourcePlatform.Items.Count > 0);
        }

        /// <summary>
        /// OK state is recomputed only here and after a tree selection, so a name typed without
        /// leaving the box does not enable OK.
        /// </summary>
        private void m_textBoxProjectName_Leave(object sender, System.EventArgs e)
        {
            m_textBoxProjectName.Text = m_textBoxProjectName.Text.Trim();
            m_bFieldsNonEmpty = (m_textBoxProjectName.Text != "" && m_bItemsNonEmpty);
            m_buttonOK.Enabled = (m_bFieldsNonEmpty && m_treeViewProjects.SelectedNode != null);
        }

        private void m_treeViewProjects_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            m_buttonOK.Enabled = (m_bFieldsNonEmpty && m_treeViewProjects.SelectedNode != null);
        }

        /// <summary>
        /// Cancelling every non-configuration node means a selected node always has the icon of a
        /// configuration entry.
        /// </summary>
        private void m_treeViewProjects_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // Only allow selection of configuration files (check icon type)
            e.Cancel = (e.Node.ImageIndex != (int)TreeImage.Configuration);
        }

        /// <summary>
        /// Each early return leaves the dialog open with nothing in m_project changed.
        /// </summary>
        private void m_buttonOK_Click(object sender, System.EventArgs e)
        {
            if (!WindowHelper.ValidateProjectName(m_textBoxProjectName.Text))
                return;

            string name = m_textBoxProjectName.Text;
            string projPath;
            string switchMerge = m_comboBoxSwitchMerge.SelectedItem.ToString();

            // Check for file existence
            projPath = Path.Combine(SMTConfig.SMTProjectsPath, name + ".smt");
            // Anything other than Yes, for example when the user declines to overwrite an existing
            // .smt file, stops here.
            if (SMTWindowHelper.CanProcessProject(projPath) != DialogResult.Yes)
                return;

            // Check compatibility of source platform with type of project
            if (!CheckSourcePlatform())
                return;

            // Clearing comes only after every check has passed, so a rejected OK keeps the
            // previous contents.
            m_project.ProjectDS.Clear();

            // Associate the new project with the selected platform. Use the
            // GetConfigPath method of SMTConfig to derive the location of the
            // model file from the specified platform.
            m_project.ProjectDS.ProjectProperties.AddProjectPropertiesRow(
                                    switchMerge,
                                    m_textBoxProjectName.Text,
                                    Enum.Format(typeof(ProjectType), this.ProjType, "g"),
                                    m_textBoxDescription.Text,
                                    (int)UpgradePaths.UpgradePaths_IN_PLACE, null);
            // Expects the configuration node to sit under a switch node, which itself sits under a
            // model family node: node.Text, node.Parent.Text and node.Parent.Parent.Text feed the
            // Switches row.
            TreeNode node = m_treeViewProjects.SelectedNode;
            m_project.ProjectDS.Switches.AddSwitchesRow(
                                 node.Parent.Text,
                                 node.Text,
                                 SMTConfig.GetConfigPath(
                                    node.Parent.Parent.Text,
                                    node.Parent.Text,
                                    node.Text),
                                 m_comboBoxSourcePlatform.SelectedItem.ToString(),
                                 Enum.Format(typeof(SwitchType), SwitchType.SwitchType_SE_M_1, "g"),
                                 node.Parent.Parent.Text, // model families
                                 SMTWindowHelper.GetSwtichCMVersion(node.Parent.Parent.Text,
                                 node.Parent.Text),
                                 m_project.ProjectDS.ProjectProperties[0]);

            // Both dataset rows must be added before Create, and the Switches row refers to
            // ProjectProperties[0], which was added just above.
            m_project.Create(switchMerge, projPath);

            // Setting DialogResult closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseRetrieveForm));
            this.m_groupBoxProjectDetails = new System.Windows.Forms.GroupBox();
            this.m_comboBoxSourcePlatform = new System.Windows.Forms.ComboBox();
            this.m_labelSourcePlatform = new System.Windows.Forms.Label();
            this.m_textBoxProjectName = new System.Windows.Forms.TextBox();
            this.m_labelProjectName = new System.Windows.Forms.Label();
            this.m_textBoxDescription = new System.Windows.Forms.TextBox();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_comboBoxSwitchMerge = new System.Windows.Forms.ComboBox();
            this.m_labelSwitchMerge = new System.Windows.Forms.Label();
            this.m_groupBoxSelectSP = new System.Windows.Forms.GroupBox();
            this.m_treeViewProjects = new System.Windows.Forms.TreeView();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_labelProjects = new System.Windows.Forms.Label();
            this.m_labelSelectSP = new System.Windows.Forms.Label();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_groupBoxProjectDetails.SuspendLayout();
            this.m_groupBoxSelectSP.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxProjectDetails
            // 
            this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxSourcePlatform);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_labelSourcePlatform);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxProjectName);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_labelProjectName);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxDescription);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_labelDescription);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxSwitchMerge);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_labelSwitchMerge);
            this.m_groupBoxProjectDetails.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_groupBoxProjectDetails.Location = new System.Drawing.Point(16, 16);
            this.m_groupBoxProjectDetails.Name = "m_groupBoxProjectDetails";
            this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(512, 216);
            this.m_groupBoxProjectDetails.TabIndex = 0;
            this.m_groupBoxProjectDetails.TabStop = false;
            this.m_groupBoxProjectDetails.Text = "Project details";
            // 
            // m_comboBoxSourcePlatform
            // 
            this.m_comboBoxSourcePlatform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxSourcePlatform.Location = new System.Drawing.Point(112, 96);
            this.m_comboBoxSourcePlatform.Name = "m_comboBoxSourcePlatform";
            this.m_comboBoxSourcePlatform.Size = new System.Drawing.Size(280, 21);
            this.m_comboBoxSourcePlatform.TabIndex = 6;
            // 
            // m_labelSourcePlatform
            // 
            this.m_labelSourcePlatform.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_labelSourcePlatform.Location = new System.Drawing.Point(24, 100);
            this.m_labelSourcePlatform.Name = "m_labelSourcePlatform";
            this.m_labelSourcePlatform.Size = new System.Drawing.Size(96, 16);
            this.m_labelSourcePlatform.TabIndex = 7;
            this.m_labelSourcePlatform.Text = "Source platform:";
            // 
            // m_textBoxProjectName
            // 
            this.m_textBoxProjectName.Location = new System.Drawing.Point(112, 63);
            this.m_textBoxProjectName.MaxLength = 38;
            this.m_textBoxProjectName.Name = "m_textBoxProjectName";
            this.m_textBoxProjectName.Size = new System.Drawing.Size(280, 20);
            this.m_textBoxProjectName.TabIndex = 5;
            this.m_textBoxProjectName.Leave += new System.EventHandler(this.m_textBoxProjectName_Leave);
            // 
            // m_labelProjectName
            // 
            this.m_labelProjectName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_labelProjectName.Location = new System.Drawing.Point(24, 67);
            this.m_labelProjectName.Name = "m_labelProjectName";
            this.m_labelProjectName.Size = new System.Drawing.Size(80, 16);
            this.m_labelProjectName.TabIndex = 4;
            this.m_labelProjectName.Text = "Project name:";
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Location = new System.Drawing.Point(112, 136);
            this.m_textBoxDescription.Multiline = true;
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size(344, 64);
            this.m_textBoxDescription.TabIndex = 3;
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelDescription.Location = new System.Drawing.Point(24, 136);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(64, 16);
            this.m_labelDescription.TabIndex = 2;
            this.m_labelDescription.Text = "Description:";
            // 
            // m_comboBoxSwitchMerge
            // 
            this.m_comboBoxSwitchMerge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxSwitchMerge.Location = new System.Drawing.Point(112, 29);
            this.m_comboBoxSwitchMerge.Name = "m_comboBoxSwitchMerge";
            this.m_comboBoxSwitchMerge.Size = new System.Drawing.Size(280, 21);
            this.m_comboBoxSwitchMerge.TabIndex = 1;
            this.m_comboBoxSwitchMerge.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxSwitchMerge_SelectedIndexChanged);
            // 
            // m_labelSwitchMerge
            // 
            this.m_labelSwitchMerge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelSwitchMerge.Location = new System.Drawing.Point(24, 33);
            this.m_labelSwitchMerge.Name = "m_labelSwitchMerge";
            this.m_labelSwitchMerge.Size = new System.Drawing.Size(80, 16);
            this.m_labelSwitchMerge.TabIndex = 0;
            this.m_labelSwitchMerge.Text = "Switch merge:";
            // 
            // m_groupBoxSelectSP
            // 
            this.m_groupBoxSelectSP.Controls.Add(this.m_treeViewProjects);
            this.m_groupBoxSelectSP.Controls.Add(this.m_labelProjects);
            this.m_groupBoxSelectSP.Controls.Add(this.m_labelSelectSP);
            this.m_groupBoxSelectSP.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_groupBoxSelectSP.Location = new System.Drawing.Point(16, 248);
            this.m_groupBoxSelectSP.Name = "m_groupBoxSelectSP";
            this.m_groupBoxSelectSP.Size = new System.Drawing.Size(512, 248);
            this.m_groupBoxSelectSP.TabIndex = 1;
            this.m_groupBoxSelectSP.TabStop = false;
            this.m_groupBoxSelectSP.Text = "Select source platform";
            // 
            // m_treeViewProjects
            // 
            this.m_treeViewProjects.HideSelection = false;
            this.m_treeViewProjects.ImageIndex = 0;
            this.m_treeViewProjects.ImageList = this.m_imageList;
            this.m_treeViewProjects.Location = new System.Drawing.Point(160, 72);
            this.m_treeViewProjects.Name = "m_treeViewProjects";
            this.m_treeViewProjects.SelectedImageIndex = 0;
            this.m_treeViewProjects.Size = new System.Drawing.Size(168, 152);
            this.m_treeViewProjects.TabIndex = 2;
            this.m_treeViewProjects.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewProjects_AfterSelect);
            this.m_treeViewProjects.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_treeViewProjects_BeforeSelect);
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
            // m_labelProjects
            // 
            this.m_labelProjects.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelProjects.Location = new System.Drawing.Point(160, 48);
            this.m_labelProjects.Name = "m_labelProjects";
            this.m_labelProjects.Size = new System.Drawing.Size(100, 16);
            this.m_labelProjects.TabIndex = 1;
            this.m_labelProjects.Text = "ProVision projects:";
            // 
            // m_labelSelectSP
            // 
            this.m_labelSelectSP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelSelectSP.Location = new System.Drawing.Point(8, 24);
            this.m_labelSelectSP.Name = "m_labelSelectSP";
            this.m_labelSelectSP.Size = new System.Drawing.Size(500, 16);
            this.m_labelSelectSP.TabIndex = 0;
            this.m_labelSelectSP.Text = "Select the ProVision project whose source you want to retrieve in preparation for the Switch Merge.";
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Location = new System.Drawing.Point(448, 520);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(75, 24);
            this.m_buttonHelp.TabIndex = 2;
            this.m_buttonHelp.Text = "Help";
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(368, 520);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.m_buttonCancel.TabIndex = 3;
            this.m_buttonCancel.Text = "Cancel";
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Enabled = false;
            this.m_buttonOK.Location = new System.Drawing.Point(280, 520);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(75, 24);
            this.m_buttonOK.TabIndex = 4;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // BaseRetrieveForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(544, 560);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonHelp);
            this.Controls.Add(this.m_groupBoxSelectSP);
            this.Controls.Add(this.m_groupBoxProjectDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "BaseRetrieveForm";
            this.Text = "BaseRetrieveForm";
            this.m_groupBoxProjectDetails.ResumeLayout(false);
            this.m_groupBoxProjectDetails.PerformLayout();
            this.m_groupBoxSelectSP.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
