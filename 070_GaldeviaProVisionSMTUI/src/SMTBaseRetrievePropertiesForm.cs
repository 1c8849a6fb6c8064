/*
 * Shows a fixed-size dialog with read-only project details and a three-level tree for one project,
 * switch and configuration. A derived form must assign m_properties and m_switches and then call
 * InitialiseBase, which fills the controls and builds the tree. On OK, only the description is
 * copied back into the properties row. Help runs on a worker thread and opens from either the Help
 * button or F1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.SMT.UI
{
    public class SMTBaseRetrievePropertiesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Must be assigned before InitialiseBase runs, because every field is read from this row.
        /// </summary>
        protected SMTDataset.ProjectPropertiesRow m_properties;
        /// <summary>
        /// Only row 0 is ever read, so an empty table makes InitialiseBase throw.
        /// </summary>
        protected SMTDataset.SwitchesDataTable m_switches;
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.GroupBox m_groupBoxSelectSourcePLatform;
        protected System.Windows.Forms.TreeView m_treeViewProjects;
        protected System.Windows.Forms.Label m_labelSelect;
        protected System.Windows.Forms.Button m_buttonOK;
        protected System.Windows.Forms.Button m_buttonCancel;
        protected System.Windows.Forms.Button m_buttonHelp;
        protected System.Windows.Forms.GroupBox m_groupBoxProjectDetails;
        protected System.Windows.Forms.ComboBox m_comboBoxSourcePlatform;
        protected System.Windows.Forms.Label m_labelSourcePlatform;
        protected System.Windows.Forms.Label m_labelProjectName;
        protected System.Windows.Forms.TextBox m_textBoxProjectName;
        protected System.Windows.Forms.TextBox m_textBoxDescription;
        protected System.Windows.Forms.Label m_labelDescription;
        protected System.Windows.Forms.ComboBox m_comboBoxSwitchMerge;
        protected System.Windows.Forms.Label m_labelSwitchMerge;
        protected System.Windows.Forms.Label m_labelEstimates;
        private System.Windows.Forms.ImageList m_imageList;

        public SMTBaseRetrievePropertiesForm()
        {
            InitializeComponent();   
        }

        /// <summary>
        /// Each combo box gets exactly one item, and index 0 selects it. This sets the value shown
        /// even though the designer disables the control.
        /// </summary>
        protected void InitialiseBase()
        {
            m_textBoxProjectName.Text = m_properties.ProjectName;
            m_comboBoxSwitchMerge.Items.Add(m_properties.SwitchMerge);
            m_comboBoxSwitchMerge.SelectedIndex = 0;
            m_comboBoxSourcePlatform.Items.Add(m_switches[0].Platform);
            m_comboBoxSourcePlatform.SelectedIndex = 0;
            m_textBoxDescription.Text = m_properties.Description;
            InitialiseTreeView();
        }

        protected virtual void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // Help opens on a new thread, so the click handler returns at once.
            ThreadStart threadStart = new ThreadStart(DisplayHelp);
            Thread threadLaunchHelp = new Thread(threadStart);
            threadLaunchHelp.Start();
        }

        protected virtual void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, SMTConfig.SMTHelpPath, HelpNavigator.Topic, @"switch_merge_tool/displaying_project_properties.htm", "SMT");
        }

        /// <summary>
        /// Setting DialogResult closes a modal dialog. The description is the only value written
        /// back to m_properties.
        /// </summary>
        protected virtual void m_buttonOK_Click(object sender, EventArgs e)
        {
            m_properties.Description = m_textBoxDescription.Text;

            DialogResult = DialogResult.OK;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 raises the help click, and the key is still passed to the base class for normal
            // handling.
            if (keyData == (Keys.F1))
            {
                m_buttonHelp_Click(null, null);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void InitialiseTreeView()
        {
            // The root node is named after the folder two levels above ConfigPath. For example,
            // C:\P\Alpha\Cfg\s.cfg becomes C:\P\Alpha\Cfg, then C:\P\Alpha, giving Alpha. Image
            // indices 0, 2 and 4 refer to the six-image list.
            TreeNode tree = new TreeNode(Path.GetFileNameWithoutExtension(Path.GetDirectoryName(Path.GetDirectoryName(m_switches[0].ConfigPath))), 0, 0);
            m_treeViewProjects.Nodes.Add(tree);
            TreeNode subTree = new TreeNode(m_switches[0].SwitchName, 2, 2);	
            tree.Nodes.Add(subTree);
            TreeNode secondSubTree = new TreeNode(m_switches[0].ConfigName, 4, 4);
            subTree.Nodes.Add(secondSubTree);
            m_treeViewProjects.ExpandAll();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the image list, so disposing it frees that list.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMTBaseRetrievePropertiesForm));
            this.m_groupBoxSelectSourcePLatform = new System.Windows.Forms.GroupBox();
            this.m_treeViewProjects = new System.Windows.Forms.TreeView();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_labelSelect = new System.Windows.Forms.Label();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_groupBoxProjectDetails = new System.Windows.Forms.GroupBox();
            this.m_comboBoxSourcePlatform = new System.Windows.Forms.ComboBox();
            this.m_labelSourcePlatform = new System.Windows.Forms.Label();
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
            this.m_groupBoxSelectSourcePLatform.Location = new System.Drawing.Point(16, 264);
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
                " the Switch Merge.";
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Location = new System.Drawing.Point(256, 488);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(75, 24);
            this.m_buttonOK.TabIndex = 9;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(344, 488);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.m_buttonCancel.TabIndex = 8;
            this.m_buttonCancel.Text = "Cancel";
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Location = new System.Drawing.Point(432, 488);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(75, 24);
            this.m_buttonHelp.TabIndex = 7;
            this.m_buttonHelp.Text = "Help";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // m_groupBoxProjectDetails
            // 
            this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxSourcePlatform);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_labelSourcePlatform);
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
            this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(496, 232);
            this.m_groupBoxProjectDetails.TabIndex = 6;
            this.m_groupBoxProjectDetails.TabStop = false;
            this.m_groupBoxProjectDetails.Text = "Project details";
            // 
            // m_comboBoxSourcePlatform
            // 
            this.m_comboBoxSourcePlatform.Enabled = false;
            this.m_comboBoxSourcePlatform.Location = new System.Drawing.Point(104, 116);
            this.m_comboBoxSourcePlatform.Name = "m_comboBoxSourcePlatform";
            this.m_comboBoxSourcePlatform.Size = new System.Drawing.Size(288, 21);
            this.m_comboBoxSourcePlatform.TabIndex = 6;
            // 
            // m_labelSourcePlatform
            // 
            this.m_labelSourcePlatform.ForeColor = System.Drawing.SystemColors.GrayText;
            this.m_labelSourcePlatform.Location = new System.Drawing.Point(16, 120);
            this.m_labelSourcePlatform.Name = "m_labelSourcePlatform";
            this.m_labelSourcePlatform.Size = new System.Drawing.Size(88, 16);
            this.m_labelSourcePlatform.TabIndex = 8;
            this.m_labelSourcePlatform.Text = "Source Platform:";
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
            this.m_textBoxDescription.Location = new System.Drawing.Point(104, 150);
            this.m_textBoxDescription.Multiline = true;
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size(344, 64);
            this.m_textBoxDescription.TabIndex = 4;
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.ForeColor = System.Drawing.SystemColors.GrayText;
            this.m_labelDescription.Location = new System.Drawing.Point(16, 156);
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
            this.m_labelSwitchMerge.Text = "Switch merge:";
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
            // SMTBaseRetrievePropertiesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(528, 526);
            this.Controls.Add(this.m_groupBoxSelectSourcePLatform);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonHelp);
            this.Controls.Add(this.m_groupBoxProjectDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SMTBaseRetrievePropertiesForm";
            this.Text = "SMTBaseRetrievePropertiesForm";
            this.m_groupBoxSelectSourcePLatform.ResumeLayout(false);
            this.m_groupBoxProjectDetails.ResumeLayout(false);
            this.m_groupBoxProjectDetails.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
