/*
 * Shows a fixed-size dialog with a project's properties: disabled merge, core switch, name and
 * target-version fields, an editable description, and two trees built from a switch table. A
 * derived form must set m_properties and m_switches before calling InitialiseBase, which fills the
 * controls and both trees. Row 0 of the switch table describes this project, and every later row
 * is a source project. OK copies only the description back to the properties row, while Cancel
 * relies on its button's DialogResult. Help, from the button or F1, runs on a new thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.CMSFCE.Data ;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.CMSFCE.UI
{
    public class CMSFCEBasePropertiesForm: System.Windows.Forms.Form
    {
        /// <summary>
        /// This is the only row the form writes to, and only its Description.
        /// </summary>
        protected CMSFCEDataset.ProjectPropertiesRow m_properties;
        /// <summary>
        /// This table must hold at least one row, because InitialiseBase and initialiseTreeViews
        /// both read index 0 without a check.
        /// </summary>
        protected CMSFCEDataset.CMSsDataTable m_switches ;

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.GroupBox m_groupBoxProjectDetails;
        protected System.Windows.Forms.ComboBox m_comboBoxCoreSwitch;
        protected System.Windows.Forms.Label m_labelCoreSwitch;
        protected System.Windows.Forms.TextBox m_textBoxProjectName;
        protected System.Windows.Forms.Label m_labelProjectName;
        protected System.Windows.Forms.ComboBox m_comboBoxSwitchMerge;
        protected System.Windows.Forms.Label m_labelSwitchMerge;
        protected System.Windows.Forms.Label m_labelDescription;
        protected System.Windows.Forms.TextBox m_textBoxDescription;
        protected System.Windows.Forms.GroupBox m_groupBoxProVision;
        protected System.Windows.Forms.Label m_labelSource;
        protected System.Windows.Forms.Label m_labelSwitchMergeProject;
        protected System.Windows.Forms.TreeView m_treeViewSwitchMergeProject;
        protected System.Windows.Forms.TreeView m_treeViewSource;
        protected System.Windows.Forms.Label m_labelProVision;
        protected System.Windows.Forms.Button m_buttonHelp;
        protected System.Windows.Forms.Button m_buttonCancel;
        protected System.Windows.Forms.Button m_buttonOk;
        private System.Windows.Forms.ImageList m_imageList;
        protected System.Windows.Forms.ComboBox m_comboBoxTargetVer;
        protected System.Windows.Forms.Label m_lableTargetVer;

        public CMSFCEBasePropertiesForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Call this only after both fields are set. Each disabled combo gets one item, which is
        /// then selected so the stored value shows. Calling it again adds a second item and
        /// duplicate tree nodes.
        /// </summary>
        protected void InitialiseBase()
        {
            m_textBoxProjectName.Text = m_properties.ProjectName;
            m_comboBoxSwitchMerge.Items.Add(m_properties.CMSMerge);
            m_comboBoxSwitchMerge.SelectedIndex = 0;
            m_comboBoxCoreSwitch.Items.Add(m_properties.CoreCMS);
            m_comboBoxCoreSwitch.SelectedIndex = 0;
            m_textBoxDescription.Text = m_properties.Description;
            m_comboBoxTargetVer.Items.Add(m_switches[0].CMSVersion);
            m_comboBoxTargetVer.SelectedIndex = 0;

            initialiseTreeViews();
        }

        /// <summary>
        /// Each row becomes a chain of project, switch and config nodes using images 0, 2 and 4 for
        /// both states. For example, with three rows, row 0 fills the right-hand tree and rows 1
        /// and 2 become two roots in the source tree. With one row, the source tree stays empty.
        /// </summary>
        void initialiseTreeViews()
        {
            TreeNode aNode = new TreeNode(m_properties.ProjectName, 0, 0);
            m_treeViewSwitchMergeProject.Nodes.Add(aNode);

            TreeNode switchNode = new TreeNode(m_switches[0].CMSName, 2, 2);
            aNode.Nodes.Add(switchNode);

            TreeNode configNode = new TreeNode(m_switches[0].ConfigName, 4, 4);
            switchNode.Nodes.Add(configNode);

            m_treeViewSwitchMergeProject.ExpandAll();

            int count = m_switches.Rows.Count;
            for (int loop = 1; loop < count; loop++)
            {
                aNode = new TreeNode(m_switches[loop].ProjectName, 0, 0);
                m_treeViewSource.Nodes.Add(aNode);

                switchNode = new TreeNode(m_switches[loop].CMSName, 2, 2);
                aNode.Nodes.Add(switchNode);

                configNode = new TreeNode(m_switches[loop].ConfigName, 4, 4);
                switchNode.Nodes.Add(configNode);
            }

            m_treeViewSource.ExpandAll();
        }

        /// <summary>
        /// Thread.Start returns at once, so this handler does not wait for DisplayHelp to finish.
        /// </summary>
        protected virtual void m_buttonHelp_Click(object sender, System.EventArgs e)
        {
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(this.DisplayHelp));
            thread.Start();
        }

        /// <summary>
        /// The other fields are disabled, so only the description can have changed.
        /// </summary>
        protected virtual void m_buttonOk_Click(object sender, System.EventArgs e)
        {
            m_properties.Description = m_textBoxDescription.Text ;
            this.DialogResult = DialogResult.OK;
        }

        protected virtual void DisplayHelp()
        {
            // Display the Help file.
            WindowHelper.DisplayHelpFile(null, CMSFCEConfig.CMSFCEHelpPath, HelpNavigator.Topic, @"cms_fce_tool_displaying_project_properties.htm", @"CMS-FCE");
        }

        /// <summary>
        /// F1 opens help and is still passed to the base class, so normal key handling continues.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                m_buttonHelp_Click(null, null);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The components container owns m_imageList, so disposing it releases the image list.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMSFCEBasePropertiesForm));
			this.m_groupBoxProjectDetails = new System.Windows.Forms.GroupBox();
			this.m_comboBoxTargetVer = new System.Windows.Forms.ComboBox();
			this.m_lableTargetVer = new System.Windows.Forms.Label();
			this.m_textBoxDescription = new System.Windows.Forms.TextBox();
			this.m_labelDescription = new System.Windows.Forms.Label();
			this.m_comboBoxCoreSwitch = new System.Windows.Forms.ComboBox();
			this.m_labelCoreSwitch = new System.Windows.Forms.Label();
			this.m_textBoxProjectName = new System.Windows.Forms.TextBox();
			this.m_labelProjectName = new System.Windows.Forms.Label();
			this.m_comboBoxSwitchMerge = new System.Windows.Forms.ComboBox();
			this.m_labelSwitchMerge = new System.Windows.Forms.Label();
			this.m_groupBoxProVision = new System.Windows.Forms.GroupBox();
			this.m_labelProVision = new System.Windows.Forms.Label();
			this.m_treeViewSource = new System.Windows.Forms.TreeView();
			this.m_imageList = new System.Windows.Forms.ImageList(this.components);
			this.m_treeViewSwitchMergeProject = new System.Windows.Forms.TreeView();
			this.m_labelSwitchMergeProject = new System.Windows.Forms.Label();
			this.m_labelSource = new System.Windows.Forms.Label();
			this.m_buttonHelp = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_buttonOk = new System.Windows.Forms.Button();
			this.m_groupBoxProjectDetails.SuspendLayout();
			this.m_groupBoxProVision.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBoxProjectDetails
			// 
			this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxTargetVer);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_lableTargetVer);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxDescription);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelDescription);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxCoreSwitch);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelCoreSwitch);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxProjectName);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelProjectName);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxSwitchMerge);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelSwitchMerge);
			this.m_groupBoxProjectDetails.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxProjectDetails.Location = new System.Drawing.Point(16, 16);
			this.m_groupBoxProjectDetails.Name = "m_groupBoxProjectDetails";
			this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(560, 234);
			this.m_groupBoxProjectDetails.TabIndex = 2;
			this.m_groupBoxProjectDetails.TabStop = false;
			this.m_groupBoxProjectDetails.Text = "Project details";
			// 
			// m_comboBoxTargetVer
			// 
			this.m_comboBoxTargetVer.Enabled = false;
			this.m_comboBoxTargetVer.Location = new System.Drawing.Point(120, 130);
			this.m_comboBoxTargetVer.Name = "m_comboBoxTargetVer";
			this.m_comboBoxTargetVer.Size = new System.Drawing.Size(296, 21);
			this.m_comboBoxTargetVer.TabIndex = 13;
			// 
			// m_lableTargetVer
			// 
			this.m_lableTargetVer.AllowDrop = true;
			this.m_lableTargetVer.ForeColor = System.Drawing.SystemColors.GrayText;
			this.m_lableTargetVer.Location = new System.Drawing.Point(24, 135);
			this.m_lableTargetVer.Name = "m_lableTargetVer";
			this.m_lableTargetVer.Size = new System.Drawing.Size(90, 16);
			this.m_lableTargetVer.TabIndex = 12;
			this.m_lableTargetVer.Text = "Target version:";
			// 
			// m_textBoxDescription
			// 
			this.m_textBoxDescription.Location = new System.Drawing.Point(120, 165);
			this.m_textBoxDescription.Multiline = true;
			this.m_textBoxDescription.Name = "m_textBoxDescription";
			this.m_textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_textBoxDescription.Size = new System.Drawing.Size(392, 51);
			this.m_textBoxDescription.TabIndex = 1;
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelDescription.Location = new System.Drawing.Point(24, 165);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(64, 24);
			this.m_labelDescription.TabIndex = 10;
			this.m_labelDescription.Text = "Description:";
			// 
			// m_comboBoxCoreSwitch
			// 
			this.m_comboBoxCoreSwitch.Enabled = false;
			this.m_comboBoxCoreSwitch.Location = new System.Drawing.Point(120, 92);
			this.m_comboBoxCoreSwitch.Name = "m_comboBoxCoreSwitch";
			this.m_comboBoxCoreSwitch.Size = new System.Drawing.Size(296, 21);
			this.m_comboBoxCoreSwitch.TabIndex = 7;
			// 
			// m_labelCoreSwitch
			// 
			this.m_labelCoreSwitch.ForeColor = System.Drawing.SystemColors.GrayText;
			this.m_labelCoreSwitch.Location = new System.Drawing.Point(24, 95);
			this.m_labelCoreSwitch.Name = "m_labelCoreSwitch";
			this.m_labelCoreSwitch.Size = new System.Drawing.Size(72, 16);
			this.m_labelCoreSwitch.TabIndex = 6;
			this.m_labelCoreSwitch.Text = "Core switch:";
			// 
			// m_textBoxProjectName
			// 
			this.m_textBoxProjectName.Enabled = false;
			this.m_textBoxProjectName.Location = new System.Drawing.Point(120, 51);
			this.m_textBoxProjectName.Multiline = true;
			this.m_textBoxProjectName.Name = "m_textBoxProjectName";
			this.m_textBoxProjectName.Size = new System.Drawing.Size(296, 21);
			this.m_textBoxProjectName.TabIndex = 3;
			// 
			// m_labelProjectName
			// 
			this.m_labelProjectName.ForeColor = System.Drawing.SystemColors.GrayText;
			this.m_labelProjectName.Location = new System.Drawing.Point(24, 53);
			this.m_labelProjectName.Name = "m_labelProjectName";
			this.m_labelProjectName.Size = new System.Drawing.Size(88, 23);
			this.m_labelProjectName.TabIndex = 2;
			this.m_labelProjectName.Text = "Project name:";
			// 
			// m_comboBoxSwitchMerge
			// 
			this.m_comboBoxSwitchMerge.Enabled = false;
			this.m_comboBoxSwitchMerge.Location = new System.Drawing.Point(120, 16);
			this.m_comboBoxSwitchMerge.Name = "m_comboBoxSwitchMerge";
			this.m_comboBoxSwitchMerge.Size = new System.Drawing.Size(296, 21);
			this.m_comboBoxSwitchMerge.TabIndex = 1;
			// 
			// m_labelSwitchMerge
			// 
			this.m_labelSwitchMerge.ForeColor = System.Drawing.SystemColors.GrayText;
			this.m_labelSwitchMerge.Location = new System.Drawing.Point(24, 19);
			this.m_labelSwitchMerge.Name = "m_labelSwitchMerge";
			this.m_labelSwitchMerge.Size = new System.Drawing.Size(80, 23);
			this.m_labelSwitchMerge.TabIndex = 0;
			this.m_labelSwitchMerge.Text = "CMS merge:";
			// 
			// m_groupBoxProVision
			// 
			this.m_groupBoxProVision.Controls.Add(this.m_labelProVision);
			this.m_groupBoxProVision.Controls.Add(this.m_treeViewSource);
			this.m_groupBoxProVision.Controls.Add(this.m_treeViewSwitchMergeProject);
			this.m_groupBoxProVision.Controls.Add(this.m_labelSwitchMergeProject);
			this.m_groupBoxProVision.Controls.Add(this.m_labelSource);
			this.m_groupBoxProVision.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxProVision.Location = new System.Drawing.Point(16, 256);
			this.m_groupBoxProVision.Name = "m_groupBoxProVision";
			this.m_groupBoxProVision.Size = new System.Drawing.Size(560, 248);
			this.m_groupBoxProVision.TabIndex = 3;
			this.m_groupBoxProVision.TabStop = false;
			this.m_groupBoxProVision.Text = "ProVision";
			// 
			// m_labelProVision
			// 
			this.m_labelProVision.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_labelProVision.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelProVision.Location = new System.Drawing.Point(96, 200);
			this.m_labelProVision.Name = "m_labelProVision";
			this.m_labelProVision.Size = new System.Drawing.Size(440, 32);
			this.m_labelProVision.TabIndex = 4;
			// 
			// m_treeViewSource
			// 
			this.m_treeViewSource.ImageIndex = 0;
			this.m_treeViewSource.ImageList = this.m_imageList;
			this.m_treeViewSource.Location = new System.Drawing.Point(96, 48);
			this.m_treeViewSource.Name = "m_treeViewSource";
			this.m_treeViewSource.SelectedImageIndex = 0;
			this.m_treeViewSource.Size = new System.Drawing.Size(216, 136);
			this.m_treeViewSource.TabIndex = 2;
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
			// m_treeViewSwitchMergeProject
			// 
			this.m_treeViewSwitchMergeProject.ImageIndex = 0;
			this.m_treeViewSwitchMergeProject.ImageList = this.m_imageList;
			this.m_treeViewSwitchMergeProject.Location = new System.Drawing.Point(320, 48);
			this.m_treeViewSwitchMergeProject.Name = "m_treeViewSwitchMergeProject";
			this.m_treeViewSwitchMergeProject.SelectedImageIndex = 0;
			this.m_treeViewSwitchMergeProject.Size = new System.Drawing.Size(216, 136);
			this.m_treeViewSwitchMergeProject.TabIndex = 3;
			// 
			// m_labelSwitchMergeProject
			// 
			this.m_labelSwitchMergeProject.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelSwitchMergeProject.Location = new System.Drawing.Point(320, 24);
			this.m_labelSwitchMergeProject.Name = "m_labelSwitchMergeProject";
			this.m_labelSwitchMergeProject.Size = new System.Drawing.Size(136, 23);
			this.m_labelSwitchMergeProject.TabIndex = 1;
			this.m_labelSwitchMergeProject.Text = "CMS-FCE Project:";
			// 
			// m_labelSource
			// 
			this.m_labelSource.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelSource.Location = new System.Drawing.Point(96, 24);
			this.m_labelSource.Name = "m_labelSource";
			this.m_labelSource.Size = new System.Drawing.Size(56, 23);
			this.m_labelSource.TabIndex = 0;
			this.m_labelSource.Text = "Source:";
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(496, 528);
			this.m_buttonHelp.Name = "m_buttonHelp";
			this.m_buttonHelp.Size = new System.Drawing.Size(75, 24);
			this.m_buttonHelp.TabIndex = 6;
			this.m_buttonHelp.Text = "Help";
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(408, 528);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
			this.m_buttonCancel.TabIndex = 5;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// m_buttonOk
			// 
			this.m_buttonOk.Location = new System.Drawing.Point(320, 528);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.Size = new System.Drawing.Size(75, 24);
			this.m_buttonOk.TabIndex = 4;
			this.m_buttonOk.Text = "OK";
			this.m_buttonOk.Click += new System.EventHandler(this.m_buttonOk_Click);
			// 
			// CMSFCEBasePropertiesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 566);
			this.Controls.Add(this.m_buttonOk);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_buttonHelp);
			this.Controls.Add(this.m_groupBoxProVision);
			this.Controls.Add(this.m_groupBoxProjectDetails);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CMSFCEBasePropertiesForm";
			this.m_groupBoxProjectDetails.ResumeLayout(false);
			this.m_groupBoxProjectDetails.PerformLayout();
			this.m_groupBoxProVision.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
