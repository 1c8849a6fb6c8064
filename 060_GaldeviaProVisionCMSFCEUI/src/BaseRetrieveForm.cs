/*
 * Builds a new retrieve-type project from a merge chosen among the .fcd files, a project name and
 * description, and a configuration node picked in a tree of ProVision projects. Choosing a merge
 * reloads a dataset from that merge's form properties file and .fcd, and collects the target
 * software types. OK is enabled only when the trimmed name is non-empty, merges exist and a tree
 * node is selected; the tree lets only configuration nodes be selected. On OK, the project dataset
 * is cleared and given one properties row and one CMSs row derived from the node and its two
 * ancestors, then m_project.Create is called. ProjType is virtual, so subclasses change both the
 * merge filtering and the stored project type.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.CMSFCE.UI
{
	public partial class BaseRetrieveForm : System.Windows.Forms.Form
	{
		protected CMSFCEProject m_project;
		/// <summary>
		/// Holds the TargetSoftware Type values of the most recently loaded merge; it is cleared on
		/// each reload.
		/// </summary>
		protected ArrayList m_targetCMSVersions = new ArrayList ();
		/// <summary>
		/// Set once in the constructor, after the combo box has been filled and filtered.
		/// </summary>
		protected bool m_bItemsNonEmpty;
		protected bool m_bFieldsNonEmpty;
		/// <summary>
		/// Replaced with a new dataset on every merge selection.
		/// </summary>
		protected CMSFCEDataset ds;

        private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.GroupBox m_groupBoxProjectDetails;
		protected System.Windows.Forms.Label m_labelCMSMerge;
		protected System.Windows.Forms.ComboBox m_comboBoxCMSMerge;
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

		public BaseRetrieveForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// CMSFCE.Merges path is always standard
			WindowHelper.PopulateComboBox(m_comboBoxCMSMerge, CMSFCEConfig.CMSFCEMergePath, ".fcd");
			// ProjType is a virtual call made from the base constructor, so a derived override
			// runs before the derived constructor's body.
			CMSFCEWindowHelper.FilterComboBox(m_comboBoxCMSMerge, ProjType);
			if (m_comboBoxCMSMerge.Items.Count > 0)
			{
				// Index 0 is the fallback, and the first item whose text contains "19" replaces
				// it; e.g. ["A","B19","C19"] ends at index 1. Each SelectedIndex assignment that
				// changes the index fires the handler that reloads the merge files.
				m_comboBoxCMSMerge.SelectedIndex = 0;		//Prefer the first 19 CMSFCE merge as the default
				for(int i = 0; i < m_comboBoxCMSMerge.Items.Count; i++)
				{
					if(m_comboBoxCMSMerge.Items[i].ToString().Contains("19"))
					{
						m_comboBoxCMSMerge.SelectedIndex = i;
						break;
					}
				}
			}
			WindowHelper.PopulateTreeView(m_treeViewProjects, new string[] { ".sai" });
			m_bItemsNonEmpty = (m_comboBoxCMSMerge.Items.Count > 0);
		}


		protected virtual ProjectType ProjType
		{
			get
			{
				return ProjectType.Retrieve;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == Keys.F1)
			{
				m_buttonHelp_Click(null, null);
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		

		private void m_comboBoxCMSMerge_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PopulateSourcePlatforms (m_comboBoxCMSMerge.SelectedItem.ToString());
		}

		private void PopulateSourcePlatforms(string merge)
		{
			// A fresh dataset keeps rows from the previously chosen merge from piling up.
			ds = new CMSFCEDataset();

			// Get the form properties file and the .fcd
			ds.ReadXml(Path.Combine(CMSFCEConfig.CMSFCEMergePath, CMSFCEConfig.FormPropertiesFile (merge)));
			// Both files are read into the same dataset, properties first, so TargetSoftware is
			// available afterwards.
			ds.ReadXml(Path.Combine(CMSFCEConfig.CMSFCEMergePath, merge+".fcd"));

			m_targetCMSVersions.Clear ();
			foreach (CMSFCEDataset.TargetSoftwareRow row in ds.TargetSoftware.Rows)
				m_targetCMSVersions.Add (row.Type);
		}

		private void m_textBoxProjectName_Leave(object sender, System.EventArgs e)
		{
			// Trimming first means a name made only of spaces counts as empty.
			m_textBoxProjectName.Text = m_textBoxProjectName.Text.Trim();
			m_bFieldsNonEmpty = (m_textBoxProjectName.Text != "" && m_bItemsNonEmpty);
			// The same enable rule is recomputed in AfterSelect, because either the name or the
			// tree selection can change last.
			m_buttonOK.Enabled = (m_bFieldsNonEmpty && m_treeViewProjects.SelectedNode != null);
		}

		private void m_treeViewProjects_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			m_buttonOK.Enabled = (m_bFieldsNonEmpty && m_treeViewProjects.SelectedNode != null);
			CheckCMSVersion();
		}

		private void m_treeViewProjects_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Cancels selection of any node without the configuration image, so SelectedNode is
			// either null or a configuration node.
			e.Cancel = (e.Node.ImageIndex != WindowHelper.CONFIG_IMAGE);
		}

		private void m_buttonOK_Click(object sender, System.EventArgs e)
		{
			// Returning leaves the dialog open so the user can correct the name.
			if (!WindowHelper.ValidateProjectName(m_textBoxProjectName.Text))
				return;

            string projectName = m_textBoxProjectName.Text;
			string mergeName = m_comboBoxCMSMerge.SelectedItem.ToString();
            string projectFileName;
            
			projectFileName = Path.Combine(CMSFCEConfig.CMSFCEProjectsPath,projectName + ".fct");
			// Any answer other than Yes stops here, before the existing project data is cleared.
			if (CMSFCEWindowHelper.CanProcessProject(projectFileName) != DialogResult.Yes)
				return;

			//Clear the project.
			m_project.ProjectDS.Clear();

			//Populate project properties table.
			m_project.ProjectDS.ProjectProperties.AddProjectPropertiesRow(mergeName,
				m_textBoxProjectName.Text,
				Enum.Format(typeof(ProjectType), ProjType, "g"),
				m_textBoxDescription.Text,
				0,
                null,
				null,
				null,
				null);

			//Populate the source platforms
			TreeNode node = m_treeViewProjects.SelectedNode;

			// Reads the parent and grandparent of the selected node, so the node must sit at least
			// two levels deep. ProjectProperties[0] is the row added just above, since Clear
			// emptied the table.
			m_project.ProjectDS.CMSs.AddCMSsRow(
				node.Parent.Text,
				node.Text,
				CMSFCEConfig.GetConfigPath(
				node.Parent.Parent.Text,
				node.Parent.Text,
				".sai",
				node.Text
				),
				CMSFCEWindowHelper.GetCMSVersion(node.Parent.Parent.Text, node.Parent.Text),
				Enum.Format(typeof(SwitchType), SwitchType.Other, "g"),
				node.Parent.Parent.Text,
				CMSFCEWindowHelper.GetCMSVersion(node.Parent.Parent.Text, node.Parent.Text),
				m_project.ProjectDS.ProjectProperties[0]
				);

			// Called only after both tables are filled. Setting DialogResult then closes the modal
			// dialog with OK.
			m_project.Create(mergeName, projectFileName);
			DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseRetrieveForm));
			this.m_groupBoxProjectDetails = new System.Windows.Forms.GroupBox();
			this.m_comboBoxCMSMerge = new System.Windows.Forms.ComboBox();
			this.m_labelCMSMerge = new System.Windows.Forms.Label();
			this.m_textBoxProjectName = new System.Windows.Forms.TextBox();
			this.m_labelProjectName = new System.Windows.Forms.Label();
			this.m_textBoxDescription = new System.Windows.Forms.TextBox();
			this.m_labelDescription = new System.Windows.Forms.Label();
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
			this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxCMSMerge);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelCMSMerge);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxProjectName);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelProjectName);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxDescription);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelDescription);
			this.m_groupBoxProjectDetails.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxProjectDetails.Location = new System.Drawing.Point(16, 16);
			this.m_groupBoxProjectDetails.Name = "m_groupBoxProjectDetails";
			this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(512, 183);
			this.m_groupBoxProjectDetails.TabIndex = 0;
			this.m_groupBoxProjectDetails.TabStop = false;
			this.m_groupBoxProjectDetails.Text = "Project details";
			// 
			// m_comboBoxCMSMerge
			// 
			this.m_comboBoxCMSMerge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxCMSMerge.Location = new System.Drawing.Point(112, 29);
			this.m_comboBoxCMSMerge.Name = "m_comboBoxCMSMerge";
			this.m_comboBoxCMSMerge.Size = new System.Drawing.Size(280, 21);
			this.m_comboBoxCMSMerge.TabIndex = 1;
			this.m_comboBoxCMSMerge.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxCMSMerge_SelectedIndexChanged);
			// 
			// m_labelCMSMerge
			// 
			this.m_labelCMSMerge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelCMSMerge.Location = new System.Drawing.Point(24, 33);
			this.m_labelCMSMerge.Name = "m_labelCMSMerge";
			this.m_labelCMSMerge.Size = new System.Drawing.Size(80, 16);
			this.m_labelCMSMerge.TabIndex = 0;
			this.m_labelCMSMerge.Text = "CMS merge:";
			// 
			// m_textBoxProjectName
			// 
			this.m_textBoxProjectName.Location = new System.Drawing.Point(112, 64);
			this.m_textBoxProjectName.MaxLength = 38;
			this.m_textBoxProjectName.Name = "m_textBoxProjectName";
			this.m_textBoxProjectName.Size = new System.Drawing.Size(280, 20);
			this.m_textBoxProjectName.TabIndex = 5;
			this.m_textBoxProjectName.Leave += new System.EventHandler(this.m_textBoxProjectName_Leave);
			// 
			// m_labelProjectName
			// 
			this.m_labelProjectName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_labelProjectName.Location = new System.Drawing.Point(24, 68);
			this.m_labelProjectName.Name = "m_labelProjectName";
			this.m_labelProjectName.Size = new System.Drawing.Size(80, 16);
			this.m_labelProjectName.TabIndex = 4;
			this.m_labelProjectName.Text = "Project name:";
			// 
			// m_textBoxDescription
			// 
			this.m_textBoxDescription.Location = new System.Drawing.Point(112, 102);
			this.m_textBoxDescription.Multiline = true;
			this.m_textBoxDescription.Name = "m_textBoxDescription";
			this.m_textBoxDescription.Size = new System.Drawing.Size(344, 64);
			this.m_textBoxDescription.TabIndex = 3;
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelDescription.Location = new System.Drawing.Point(24, 102);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(64, 16);
			this.m_labelDescription.TabIndex = 2;
			this.m_labelDescription.Text = "Description:";
			// 
			// m_groupBoxSelectSP
			// 
			this.m_groupBoxSelectSP.Controls.Add(this.m_treeViewProjects);
			this.m_groupBoxSelectSP.Controls.Add(this.m_labelProjects);
			this.m_groupBoxSelectSP.Controls.Add(this.m_labelSelectSP);
			this.m_groupBoxSelectSP.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxSelectSP.Location = new System.Drawing.Point(16, 205);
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
			this.m_treeViewProjects.Location = new System.Drawing.Point(129, 72);
			this.m_treeViewProjects.Name = "m_treeViewProjects";
			this.m_treeViewProjects.SelectedImageIndex = 0;
			this.m_treeViewProjects.Size = new System.Drawing.Size(220, 152);
			this.m_treeViewProjects.TabIndex = 2;
			this.m_treeViewProjects.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_treeViewProjects_BeforeSelect);
			this.m_treeViewProjects.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewProjects_AfterSelect);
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
			this.m_imageList.Images.SetKeyName(6, "");
			this.m_imageList.Images.SetKeyName(7, "");
			this.m_imageList.Images.SetKeyName(8, "");
			this.m_imageList.Images.SetKeyName(9, "");
			this.m_imageList.Images.SetKeyName(10, "");
			this.m_imageList.Images.SetKeyName(11, "");
			this.m_imageList.Images.SetKeyName(12, "");
			this.m_imageList.Images.SetKeyName(13, "");
			this.m_imageList.Images.SetKeyName(14, "");
			this.m_imageList.Images.SetKeyName(15, "");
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
			this.m_labelSelectSP.Text = "Select the ProVision project whose source you want to retrieve in preparation for the CMS-FCE.";
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(448, 469);
			this.m_buttonHelp.Name = "m_buttonHelp";
			this.m_buttonHelp.Size = new System.Drawing.Size(75, 24);
			this.m_buttonHelp.TabIndex = 2;
			this.m_buttonHelp.Text = "Help";
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(368, 469);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
			this.m_buttonCancel.TabIndex = 3;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Enabled = false;
			this.m_buttonOK.Location = new System.Drawing.Point(280, 469);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(75, 24);
			this.m_buttonOK.TabIndex = 4;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
			// 
			// BaseRetrieveForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(544, 504);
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
