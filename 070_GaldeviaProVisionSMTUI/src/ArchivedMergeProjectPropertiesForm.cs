using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonModel;

using Galdevia.ProVision.SMT.Model;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// This class displays project details for users to examine and possibly modify.
	/// </summary>
	public class ArchivedMergeProjectPropertiesForm : SMTBasePropertiesForm
	{
		private string m_fileName;

		private const string MERGE_TITLE = "Archived Merge Project Properties";
		private const string ESTIMATE_TITLE = "Archived Estimate Project Properties";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox m_checkBoxOpen;

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="fileName">The .WISE file.</param>
		/// <param name="propRow">Direct reference to the dataset row.</param>
		/// <param name="switchTable">Direct reference to the switches table.</param>
		public ArchivedMergeProjectPropertiesForm(string fileName, 
			SMTDataset.ProjectPropertiesRow propRow, SMTDataset.SwitchesDataTable switchTable)
		{
			InitializeComponent();

			m_fileName	= fileName;
			m_properties	= propRow;
			m_switches		= switchTable;

			// Only a project type equal to the Merge enum name gets the merge title; any other
			// type string, including an unknown one, is shown as an estimate.
			if (m_properties.ProjectType == Enum.Format(typeof(ProjectType), ProjectType.Merge, "g"))
			{
				Text = MERGE_TITLE;
			}
			else
			{
				Text = ESTIMATE_TITLE;
			}

			// The base initialisation runs after the fields are assigned, so it can read the
			// project row and switches table set just above.
			InitialiseBase();
		}

		/// <summary>
		/// Indicates whether the restored project should be opened.
		/// </summary>
		public bool OpenRestoredProject
		{
			// Defaults to true from the designer, so the restored project opens unless the user
			// clears the box.
			get {return m_checkBoxOpen.Checked;}
		}

		/// <summary>
		/// OK button click event handler
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">event arguments</param>
		protected override void m_buttonOk_Click(object sender, EventArgs e)
		{
			// table values
			m_properties.Description = m_textBoxDescription.Text;

			// Only an explicit No stops the restore; Yes, whether chosen by the user or returned
			// when no file exists, lets it proceed.
			if (CanProcessArchive() == DialogResult.No)
			{
				DialogResult = DialogResult.Cancel;
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			// Restore the project.
			try
			{
				// Restore replaces any existing project and switch files with the same project
				// name as the archive.
				SMTProject.Restore(m_fileName, m_properties.ProjectName);
			}
			catch (Exception ex)
			{
				// The cursor is reset before the error box so the wait cursor is not left on while
				// the message is shown.
				Cursor.Current = Cursors.Default;
				WindowHelper.DisplayError("The restore process failed! Make sure the associated forms are not open in ProVision!\n\nAdditional information:\n" + ex.Message, new object[0]);

				// A failed restore closes with Cancel, so callers must not treat
				// OpenRestoredProject as meaningful unless the result is OK.
				DialogResult = DialogResult.Cancel;
				return;
			}
			
			Cursor.Current = Cursors.Default;

			DialogResult = DialogResult.OK;
		}

        /// <summary>
        /// Confirms whether the archived file can be processed.
        /// </summary>
        /// <returns></returns>
        private DialogResult CanProcessArchive()
        {
            // Existing files are detected only by project name, so an archive whose name matches
            // an unrelated project still triggers the overwrite prompt.
            string proPath = Path.Combine(SMTConfig.SMTProjectsPath, m_properties.ProjectName + ".smt");
            string pvPath = Path.Combine(BaseConfig.PVProjectsPath, m_properties.ProjectName + ".prj");

            // Either file alone is enough to ask, since the restore writes both the SMT project
            // and its ProVision switch project.
            if (File.Exists(proPath) || File.Exists(pvPath))
            {
                return MessageBox.Show("The archived SMT project and/or its Source and Target Switches already exist!\n\nDo you want to proceed and replace the existing files?",
                                       "Confirmation",
                                       MessageBoxButtons.YesNo,
                                       MessageBoxIcon.Question);
            }

            return DialogResult.Yes;
        }

		/// <summary>
		/// Displays the help topic for restoring projects.
		/// </summary>
		protected override void DisplayHelp()
		{
            WindowHelper.DisplayHelpFile(null, SMTConfig.SMTHelpPath, HelpNavigator.KeywordIndex, "Restoring Projects", "SMT");
		}


        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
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
            // m_comboBoxTargetPlatform
            // 
            this.m_comboBoxTargetPlatform.ItemHeight = 13;
            // 
            // m_comboBoxSwitchMerge
            // 
            this.m_comboBoxSwitchMerge.ItemHeight = 13;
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
            this.m_labelProVision.Text = "WARNING! Existing switch and configuration files that are contained by the archived file will be replaced.";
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
        #endregion
    }
}
