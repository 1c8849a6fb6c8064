/*
 * Shows the properties of an archived Retrieve or Estimate source retrieval project and restores
 * it when the user presses Restore. The constructor stores the archive file name, the properties
 * row and the CMS table, and picks the title. The OK handler saves the edited description, asks
 * CanProcessArchive whether existing project files may be replaced, and then calls
 * CMSFCEProject.Restore. The dialog result and OpenRestoredProject tell the caller whether a
 * restore happened and whether to open the project.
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
    public class ArchivedRetrieveProjectPropertiesForm : CMSFCEBaseRetrievePropertiesForm
    {
        private string m_fileName;
        private const string MERGE_TITLE = "Archived Retrieve Project Properties";
        private const string ESTIMATE_TITLE ="Archived Estimate Source Retrieval Properties";

        private System.ComponentModel.IContainer components;
        private CheckBox m_checkBoxOpen;

        public ArchivedRetrieveProjectPropertiesForm(string fileName, CMSFCEDataset.ProjectPropertiesRow propRow, CMSFCEDataset.CMSsDataTable switchTable)
        {
            InitializeComponent();

            m_fileName = fileName;
            m_properties = propRow;
            m_switches = switchTable;
            // Only a ProjectType text equal to the Retrieve member name gets the retrieve title;
            // every other value falls to the estimate retrieval title.
            if (m_properties.ProjectType == Enum.Format(typeof(ProjectType), ProjectType.Retrieve, "g"))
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
        /// True unless the user clears the box, which the designer starts checked.
        /// </summary>
        public bool OpenRestoredProject
        {
            get
            {
                return m_checkBoxOpen.Checked;
            }
        }

        protected override void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, CMSFCEConfig.CMSFCEHelpPath, System.Windows.Forms.HelpNavigator.Topic, "Restoring_Projects.htm","CMS-FCE");
        }//end DisplayHelp

        protected override void m_buttonOK_Click(object sender, System.EventArgs e)
        {
            // Copied to the row before any check, so the edited description stays in the row even
            // if the restore is declined or fails.
            m_properties.Description = m_textBoxDescription.Text;            
            
           // check for user confirmation to overwrite CPB, Initial/Merge CWS/AWS
            if (CanProcessArchive() == DialogResult.No)
            {
                // The designer gives the OK button a DialogResult of OK, which WinForms applies to
                // the form before raising Click. Setting Cancel here replaces it, so a declined
                // overwrite is reported as a cancel.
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
                // The cursor is reset inside the catch because this path returns before the reset
                // below, and Cancel overrides the OK result set by the button.
                WindowHelper.DisplayError("The restore process failed! Make sure the associated forms are not open in ProVision!\n\nAdditional information:\n" + ex.Message);
                Cursor.Current = Cursors.Default;
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            Cursor.Current = Cursors.Default;

            // quit form with OK button 
            this.DialogResult = DialogResult.OK;
                       
        }// end m_buttonOK_Click

        /// <summary>
        /// An existing .fct file in the CMS-FCE projects folder or an existing .prj file in the
        /// ProVision projects folder triggers the Yes/No prompt. With neither present, Yes is
        /// returned without asking.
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
            this.m_groupBoxSelectSourcePLatform.SuspendLayout();
            this.m_groupBoxProjectDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxSelectSourcePLatform
            // 
            this.m_groupBoxSelectSourcePLatform.Controls.Add(this.m_checkBoxOpen);
            this.m_groupBoxSelectSourcePLatform.Size = new System.Drawing.Size(496, 224);
            this.m_groupBoxSelectSourcePLatform.Controls.SetChildIndex(this.m_checkBoxOpen, 0);
            this.m_groupBoxSelectSourcePLatform.Controls.SetChildIndex(this.m_labelSelect, 0);
            this.m_groupBoxSelectSourcePLatform.Controls.SetChildIndex(this.m_treeViewProjects, 0);
            this.m_treeViewProjects.LineColor = System.Drawing.Color.Black;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Location = new System.Drawing.Point(256, 466);
            this.m_buttonOK.Text = "Restore";
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Location = new System.Drawing.Point(344, 466);
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Location = new System.Drawing.Point(432, 466);
            // 
            // m_comboBoxSwitchMerge
            // 
            this.m_comboBoxSwitchMerge.ItemHeight = 13;
            // 
            // m_checkBoxOpen
            // 
            this.m_checkBoxOpen.Checked = true;
            this.m_checkBoxOpen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxOpen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_checkBoxOpen.Location = new System.Drawing.Point(112, 192);
            this.m_checkBoxOpen.Name = "m_checkBoxOpen";
            this.m_checkBoxOpen.Size = new System.Drawing.Size(192, 24);
            this.m_checkBoxOpen.TabIndex = 6;
            this.m_checkBoxOpen.Text = "Open the restored  project";
            // 
            // ArchivedRetrieveProjectPropertiesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(528, 509);
            this.Name = "ArchivedRetrieveProjectPropertiesForm";
            this.Text = "";
            this.m_groupBoxSelectSourcePLatform.ResumeLayout(false);
            this.m_groupBoxProjectDetails.ResumeLayout(false);
            this.m_groupBoxProjectDetails.PerformLayout();
            this.ResumeLayout(false);

        }

    } //end classArchivedRetrieveProjectPropertiesForm    


}
