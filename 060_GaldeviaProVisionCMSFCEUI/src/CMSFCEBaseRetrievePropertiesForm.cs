/*
 * Base dialog that shows a CMS-FCE project's properties and a single-branch tree of its source
 * platform. A derived form sets m_switches and m_properties, then calls InitialiseBase, which
 * fills the name, merge and description controls and builds the tree from them. OK copies the
 * description text back into the properties row and closes with DialogResult.OK, while Cancel
 * closes through the DialogResult set in the designer. Help, from the button or F1, opens a help
 * topic on a separate thread.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.CMSFCE.UI
{
	#region CMSFCEBaseRetrievePropertiesForm

	/// <summary>
	/// Summary description for CMSFCEBaseRetrievePropertiesForm.
	/// </summary>
	public class CMSFCEBaseRetrievePropertiesForm : Form
	{
		#region Instance Variables
		/// <summary>
		/// Only the first row is read, to build the tree, so it must hold at least one row before
		/// InitialiseBase runs.
		/// </summary>
		protected CMSFCEDataset.CMSsDataTable m_switches;
		/// <summary>
		/// Must be set before InitialiseBase; it feeds the controls and receives the description on
		/// OK.
		/// </summary>
		protected CMSFCEDataset.ProjectPropertiesRow m_properties;
		protected System.Windows.Forms.GroupBox m_groupBoxSelectSourcePLatform;
		protected System.Windows.Forms.TreeView m_treeViewProjects;
		protected System.Windows.Forms.Label m_labelSelect;
		protected System.Windows.Forms.Button m_buttonOK;
		protected System.Windows.Forms.Button m_buttonCancel;
		protected System.Windows.Forms.Button m_buttonHelp;
		protected System.Windows.Forms.GroupBox m_groupBoxProjectDetails;
		protected System.Windows.Forms.Label m_labelProjectName;
		protected System.Windows.Forms.TextBox m_textBoxProjectName;
		protected System.Windows.Forms.TextBox m_textBoxDescription;
		protected System.Windows.Forms.Label m_labelDescription;
		protected System.Windows.Forms.ComboBox m_comboBoxSwitchMerge;
		protected System.Windows.Forms.Label m_labelSwitchMerge;
		protected System.Windows.Forms.Label m_labelEstimates;
		private System.Windows.Forms.ImageList m_imageList;
		private System.ComponentModel.IContainer components;		
		#endregion

		#region Constructors and Destructors
		public CMSFCEBaseRetrievePropertiesForm()
		{
			InitializeComponent();			
		}
		#endregion

		#region Event Handlers
		protected virtual void m_buttonHelp_Click(object sender, System.EventArgs e)
		{
			// The help call runs on its own thread, so this handler returns without waiting for
			// it.
			Thread thread = new Thread (new ThreadStart (DisplayHelp));
			thread.Start();
		}

		protected virtual void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile (null, CMSFCEConfig.CMSFCEHelpPath, HelpNavigator.Topic, "cms_fce_tool_displaying_project_properties.htm", "CMS-FCE");
		}

		protected virtual void m_buttonOK_Click(object sender, System.EventArgs e)
		{	
			//Set the project description
			m_properties.Description = m_textBoxDescription.Text;

			DialogResult = DialogResult.OK;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
			{
				// Passing null sender and args is enough because the handler ignores them; the key
				// is still passed on to the base below.
				m_buttonHelp_Click (null, null);
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}
		#endregion

		#region Private Methods
		private void InitialiseTreeView()
		{
			// Takes the name of the folder two levels above the config file, e.g.
			// "C:\Projects\Alpha\Cfg\a.cfg" gives "C:\Projects\Alpha" and then "Alpha"; image
			// indices 0, 2 and 4 pick icons from m_imageList.
			TreeNode projectNode = new TreeNode(Path.GetFileNameWithoutExtension(Path.GetDirectoryName(Path.GetDirectoryName(m_switches[0].ConfigPath))), 0, 0);
			this.m_treeViewProjects.Nodes.Add(projectNode);

			TreeNode cmssNode = new TreeNode(m_switches[0].CMSName, 2, 2);
			projectNode.Nodes.Add(cmssNode);

			TreeNode configNode = new TreeNode(m_switches[0].ConfigName, 4, 4);
			cmssNode.Nodes.Add(configNode);

			this.m_treeViewProjects.ExpandAll();
		}

		protected void InitialiseBase()
		{
			m_textBoxProjectName.Text = m_properties.ProjectName;
			m_comboBoxSwitchMerge.Items.Add(m_properties.CMSMerge);
			// Exactly one item was just added, so index 0 selects it.
			m_comboBoxSwitchMerge.SelectedIndex = 0;
			m_textBoxDescription.Text = m_properties.Description;
			// Items and nodes are appended, so calling InitialiseBase twice would duplicate them.
			InitialiseTreeView();
		}
		#endregion
		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMSFCEBaseRetrievePropertiesForm));
			this.m_groupBoxSelectSourcePLatform = new System.Windows.Forms.GroupBox();
			this.m_treeViewProjects = new System.Windows.Forms.TreeView();
			this.m_imageList = new System.Windows.Forms.ImageList(this.components);
			this.m_labelSelect = new System.Windows.Forms.Label();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_buttonHelp = new System.Windows.Forms.Button();
			this.m_groupBoxProjectDetails = new System.Windows.Forms.GroupBox();
			this.m_labelProjectName = new System.Windows.Forms.Label();
			this.m_textBoxProjectName = new System.Windows.Forms.TextBox();
			this.m_textBoxDescription = new System.Windows.Forms.TextBox();
			this.m_labelDescription = new System.Windows.Forms.Label();
			this.m_comboBoxSwitchMerge = new System.Windows.Forms.ComboBox();
			this.m_labelSwitchMerge = new System.Windows.Forms.Label();
			this.m_labelEstimates = new System.Windows.Forms.Label();
			this.m_groupBoxSelectSourcePLatform.SuspendLayout();
			this.m_groupBoxProjectDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBoxSelectSourcePLatform
			// 
			this.m_groupBoxSelectSourcePLatform.Controls.Add(this.m_treeViewProjects);
			this.m_groupBoxSelectSourcePLatform.Controls.Add(this.m_labelSelect);
			this.m_groupBoxSelectSourcePLatform.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxSelectSourcePLatform.Location = new System.Drawing.Point(16, 226);
			this.m_groupBoxSelectSourcePLatform.Name = "m_groupBoxSelectSourcePLatform";
			this.m_groupBoxSelectSourcePLatform.Size = new System.Drawing.Size(496, 200);
			this.m_groupBoxSelectSourcePLatform.TabIndex = 5;
			this.m_groupBoxSelectSourcePLatform.TabStop = false;
			this.m_groupBoxSelectSourcePLatform.Text = "Select source platform";
			// 
			// m_treeViewProjects
			// 
			this.m_treeViewProjects.ImageIndex = 0;
			this.m_treeViewProjects.ImageList = this.m_imageList;
			this.m_treeViewProjects.Location = new System.Drawing.Point(112, 56);
			this.m_treeViewProjects.Name = "m_treeViewProjects";
			this.m_treeViewProjects.SelectedImageIndex = 0;
			this.m_treeViewProjects.Size = new System.Drawing.Size(176, 128);
			this.m_treeViewProjects.TabIndex = 1;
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
			// m_labelSelect
			// 
			this.m_labelSelect.ForeColor = System.Drawing.SystemColors.GrayText;
			this.m_labelSelect.Location = new System.Drawing.Point(16, 24);
			this.m_labelSelect.Name = "m_labelSelect";
			this.m_labelSelect.Size = new System.Drawing.Size(464, 40);
			this.m_labelSelect.TabIndex = 0;
			this.m_labelSelect.Text = "Select the ProVision project whose source you want to retrieve in preparation for" +
				" the CMS-FCE Merge.";
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Location = new System.Drawing.Point(256, 438);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(75, 24);
			this.m_buttonOK.TabIndex = 9;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(344, 438);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
			this.m_buttonCancel.TabIndex = 8;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(432, 438);
			this.m_buttonHelp.Name = "m_buttonHelp";
			this.m_buttonHelp.Size = new System.Drawing.Size(75, 24);
			this.m_buttonHelp.TabIndex = 7;
			this.m_buttonHelp.Text = "Help";
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			// 
			// m_groupBoxProjectDetails
			// 
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelProjectName);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxProjectName);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxDescription);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelDescription);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxSwitchMerge);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelSwitchMerge);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelEstimates);
			this.m_groupBoxProjectDetails.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxProjectDetails.Location = new System.Drawing.Point(16, 16);
			this.m_groupBoxProjectDetails.Name = "m_groupBoxProjectDetails";
			this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(496, 204);
			this.m_groupBoxProjectDetails.TabIndex = 6;
			this.m_groupBoxProjectDetails.TabStop = false;
			this.m_groupBoxProjectDetails.Text = "Project details";
			// 
			// m_labelProjectName
			// 
			this.m_labelProjectName.ForeColor = System.Drawing.SystemColors.GrayText;
			this.m_labelProjectName.Location = new System.Drawing.Point(16, 85);
			this.m_labelProjectName.Name = "m_labelProjectName";
			this.m_labelProjectName.Size = new System.Drawing.Size(80, 19);
			this.m_labelProjectName.TabIndex = 7;
			this.m_labelProjectName.Text = "Project Name:";
			// 
			// m_textBoxProjectName
			// 
			this.m_textBoxProjectName.Enabled = false;
			this.m_textBoxProjectName.Location = new System.Drawing.Point(104, 82);
			this.m_textBoxProjectName.Name = "m_textBoxProjectName";
			this.m_textBoxProjectName.Size = new System.Drawing.Size(288, 20);
			this.m_textBoxProjectName.TabIndex = 5;
			// 
			// m_textBoxDescription
			// 
			this.m_textBoxDescription.Enabled = false;
			this.m_textBoxDescription.Location = new System.Drawing.Point(104, 120);
			this.m_textBoxDescription.Multiline = true;
			this.m_textBoxDescription.Name = "m_textBoxDescription";
			this.m_textBoxDescription.Size = new System.Drawing.Size(344, 64);
			this.m_textBoxDescription.TabIndex = 4;
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.ForeColor = System.Drawing.SystemColors.GrayText;
			this.m_labelDescription.Location = new System.Drawing.Point(16, 126);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(64, 20);
			this.m_labelDescription.TabIndex = 3;
			this.m_labelDescription.Text = "Description:";
			// 
			// m_comboBoxSwitchMerge
			// 
			this.m_comboBoxSwitchMerge.Enabled = false;
			this.m_comboBoxSwitchMerge.Location = new System.Drawing.Point(104, 48);
			this.m_comboBoxSwitchMerge.Name = "m_comboBoxSwitchMerge";
			this.m_comboBoxSwitchMerge.Size = new System.Drawing.Size(288, 21);
			this.m_comboBoxSwitchMerge.TabIndex = 2;
			// 
			// m_labelSwitchMerge
			// 
			this.m_labelSwitchMerge.ForeColor = System.Drawing.SystemColors.GrayText;
			this.m_labelSwitchMerge.Location = new System.Drawing.Point(16, 52);
			this.m_labelSwitchMerge.Name = "m_labelSwitchMerge";
			this.m_labelSwitchMerge.Size = new System.Drawing.Size(80, 20);
			this.m_labelSwitchMerge.TabIndex = 1;
			this.m_labelSwitchMerge.Text = "CMS merge:";
			// 
			// m_labelEstimates
			// 
			this.m_labelEstimates.Enabled = false;
			this.m_labelEstimates.ForeColor = System.Drawing.SystemColors.GrayText;
			this.m_labelEstimates.Location = new System.Drawing.Point(16, 24);
			this.m_labelEstimates.Name = "m_labelEstimates";
			this.m_labelEstimates.Size = new System.Drawing.Size(424, 23);
			this.m_labelEstimates.TabIndex = 0;
			this.m_labelEstimates.Text = "Only a subset of forms are retrieved for estimates";
			// 
			// CMSFCEBaseRetrievePropertiesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(528, 475);
			this.Controls.Add(this.m_groupBoxSelectSourcePLatform);
			this.Controls.Add(this.m_buttonOK);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_buttonHelp);
			this.Controls.Add(this.m_groupBoxProjectDetails);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CMSFCEBaseRetrievePropertiesForm";
			this.Text = "CMSFCEBaseRetrievePropertiesForm";
			this.m_groupBoxSelectSourcePLatform.ResumeLayout(false);
			this.m_groupBoxProjectDetails.ResumeLayout(false);
			this.m_groupBoxProjectDetails.PerformLayout();
			this.ResumeLayout(false);
		}
	}

	#endregion
}
