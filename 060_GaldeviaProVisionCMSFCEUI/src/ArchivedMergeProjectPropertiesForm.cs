/*
 * Shows the properties of an archived Merge or Estimate project and restores it when the user
 * presses Restore. The constructor stores the archive file name, the properties row and the CMS
 * table, and picks the title. The OK handler asks CanProcessArchive whether existing project files
 * may be replaced, then runs CMSFCEProject.Restore. The dialog result tells the caller whether the
 * restore ran, and OpenRestoredProject tells it whether to open the restored project.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.CMSFCE.Data;

namespace Galdevia.ProVision.CMSFCE.UI
{
    public class ArchivedMergeProjectPropertiesForm : CMSFCEBasePropertiesForm
    {
        private string m_fileName;
        private const string MERGE_TITLE = "Archived Merge Project Properties";
        private const string ESTIMATE_TITLE ="Archived Estimate Project Properties";

        private System.ComponentModel.IContainer components;
        private CheckBox m_checkBoxOpen;

        public ArchivedMergeProjectPropertiesForm(string fileName, CMSFCEDataset.ProjectPropertiesRow propRow, CMSFCEDataset.CMSsDataTable switchTable)  
        {
            InitializeComponent();

            m_fileName = fileName;
            m_properties = propRow;
            m_switches = switchTable;
            // Enum.Format with "g" gives the member name, so only a ProjectType text equal to the
            // Merge name gets the merge title. Any other value, an Estimate project included, gets
            // the estimate title.
            if (m_properties.ProjectType == Enum.Format(typeof(ProjectType), ProjectType.Merge, "g"))
            {
                Text = MERGE_TITLE;
            }
            else
            {
                Text = ESTIMATE_TITLE;
            }

            InitialiseBase();
            
        }//end constructor


        #region Implementation
        /// <summary>
        /// Reads the check box, which the designer starts checked, so this is true unless the user
        /// clears it.
        /// </summary>
        public bool OpenRestoredProject
        {
            get
            {
                return m_checkBoxOpen.Checked;
            }
        }

        protected override void m_buttonOk_Click(object sender, System.EventArgs e)
        {
            // The description is written to the row before the confirmation, so it stays changed
            // even when the user declines and the dialog returns Cancel.
            m_properties.Description = m_textBoxDescription.Text;           
            
            // check for user confirmation to overwrite CPB, Initial/Merge CWS/AWS
            if (CanProcessArchive() == DialogResult.No)
            {
                // Setting DialogResult on a modal form closes it, so declining the overwrite ends
                // the dialog as a cancel instead of leaving it open.
                this.DialogResult = DialogResult.Cancel;
                return;
            }
          
            // do restore process, pass the filename

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                CMSFCEProject.Restore(m_fileName, m_properties.ProjectName);
            }
            catch (Exception ex)
            {
                // The cursor is reset here because this path returns before the reset after the
                // try block.
                WindowHelper.DisplayError("The restore process failed! Make sure the associated forms are not open in ProVision!\n\nAdditional information:\n" + ex.Message);
                Cursor.Current = Cursors.Default;
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            Cursor.Current = Cursors.Default;
            
            // quit form with OK button             
            this.DialogResult = DialogResult.OK;
         
        }// end m_buttonOk_Click

        /// <summary>
        /// Builds ProjectName + ".fct" under the CMS-FCE projects path and ProjectName + ".prj"
        /// under the ProVision projects path; for a project named Alpha these are Alpha.fct and
        /// Alpha.prj. If either file exists, the user's Yes/No answer is returned; otherwise Yes is
        /// returned, so only an explicit No stops the restore.
        /// </summary>
        private DialogResult CanProcessArchive()
        {
            string fctPath = Path.Combine(CMSFCEConfig.CMSFCEProjectsPath , m_properties.ProjectName + ".fct");
            string prjPath = Path.Combine(BaseConfig.PVProjectsPath,m_properties.ProjectName + ".prj");

            if (File.Exists(fctPath) || File.Exists(prjPath))
            {
                return MessageBox.Show("The archived CMS-FCE project and/or its Source and Target Switches already exist!" +
                    "\n\nDo you want to proceed and replace the existing files?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            return DialogResult.Yes;            
        }
             

        protected override void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, CMSFCEConfig.CMSFCEHelpPath, System.Windows.Forms.HelpNavigator.Topic, "Restoring_Projects.htm","CMS-FCE");
        }//end DisplayHelp

        #endregion // Implementation



        #region Windows Form Designer generated code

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
        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_checkBoxOpen = new System.Windows.Forms.CheckBox();
            this.m_groupBoxProjectDetails.SuspendLayout();
            this.m_groupBoxProVision.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_comboBoxCoreSwitch
            // 
            this.m_comboBoxCoreSwitch.ItemHeight = 13;
            // 
            // m_labelCoreSwitch
            // 
            this.m_labelCoreSwitch.Size = new System.Drawing.Size(97, 19);
            this.m_labelCoreSwitch.Text = "Core/Target CMS :";
            // 
            // m_textBoxProjectName
            // 
            this.m_textBoxProjectName.Location = new System.Drawing.Point(120, 53);
            this.m_labelProjectName.Location = new System.Drawing.Point(24, 55);
            // 
            // m_comboBoxSwitchMerge
            // 
            this.m_comboBoxSwitchMerge.ItemHeight = 13;
            this.m_comboBoxSwitchMerge.Location = new System.Drawing.Point(120, 18);
            this.m_labelSwitchMerge.Location = new System.Drawing.Point(24, 21);
            // 
            // m_groupBoxProVision
            // 
            this.m_groupBoxProVision.Controls.Add(this.m_checkBoxOpen);
            this.m_groupBoxProVision.Size = new System.Drawing.Size(560, 264);
            this.m_groupBoxProVision.Controls.SetChildIndex(this.m_checkBoxOpen, 0);
            this.m_groupBoxProVision.Controls.SetChildIndex(this.m_labelSource, 0);
            this.m_groupBoxProVision.Controls.SetChildIndex(this.m_labelSwitchMergeProject, 0);
            this.m_groupBoxProVision.Controls.SetChildIndex(this.m_treeViewSwitchMergeProject, 0);
            this.m_groupBoxProVision.Controls.SetChildIndex(this.m_treeViewSource, 0);
            this.m_groupBoxProVision.Controls.SetChildIndex(this.m_labelProVision, 0);
            this.m_treeViewSwitchMergeProject.LineColor = System.Drawing.Color.Black;
            this.m_treeViewSource.LineColor = System.Drawing.Color.Black;
            // 
            // m_labelProVision
            // 
            this.m_labelProVision.Text = "WARNING! Existing CMS and configuration files that are contained by the archived" +
    " file will be replaced.";
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Location = new System.Drawing.Point(496, 544);
            this.m_buttonHelp.TabIndex = 7;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Location = new System.Drawing.Point(408, 544);
            this.m_buttonCancel.TabIndex = 6;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.Location = new System.Drawing.Point(320, 544);
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "Restore";
            // 
            // m_lableTargetVer
            // 
            this.m_lableTargetVer.Location = new System.Drawing.Point(24, 133);
            // 
            // m_checkBoxOpen
            // 
            this.m_checkBoxOpen.Checked = true;
            this.m_checkBoxOpen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxOpen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_checkBoxOpen.Location = new System.Drawing.Point(96, 235);
            this.m_checkBoxOpen.Name = "m_checkBoxOpen";
            this.m_checkBoxOpen.Size = new System.Drawing.Size(192, 24);
            this.m_checkBoxOpen.TabIndex = 4;
            this.m_checkBoxOpen.Text = "Open the restored project";
            // 
            // ArchivedMergeProjectPropertiesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(594, 584);
            this.Name = "ArchivedMergeProjectPropertiesForm";
            this.m_groupBoxProjectDetails.ResumeLayout(false);
            this.m_groupBoxProjectDetails.PerformLayout();
            this.m_groupBoxProVision.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    } //end classArchivedMergeProjectPropertiesForm    

}
