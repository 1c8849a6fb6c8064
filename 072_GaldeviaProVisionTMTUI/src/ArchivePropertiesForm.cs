/*
 * Shows the stored properties of a migration project archive and restores it when the user
 * confirms. The constructor reads the project path and properties row from the archive and fills
 * the inherited read-only fields and trees. The OK handler checks for existing files, asks the
 * user whether to overwrite them, and then restores the archive. After the dialog closes, callers
 * read RestoredProject and OpenRestoredProject, which only return a value when the result is OK.
 */
using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.TMT.Data;
using Galdevia.ProVision.TMT.Model;

namespace Galdevia.ProVision.TMT.UI
{
	/// <summary>
	/// Summary description for ArchivePropertiesForm.
	/// </summary>
    public class ArchivePropertiesForm : ProjectPropertiesForm
    {
        #region Construction & Destruction

        public ArchivePropertiesForm(string fileName)
        {
            m_fileName = fileName;
            // m_project and m_properties are readonly, so they can only be filled here, through
            // the out parameters.
            TMTProject.GetArchiveInfo(m_fileName, out m_project, out m_properties);

            InitializeComponent();

            m_textProjectName.Text = System.IO.Path.GetFileNameWithoutExtension(m_project);
            m_textPlatformMigration.Text = m_properties.PlatformMigration;
            m_textSourcePlatform.Text = m_properties.SourcePlatform;
            m_textTargetPlatform.Text = m_properties.TargetPlatform;
            m_textDescription.Text = m_properties.Description;

            // CanProcessRestore reads SelectedNode.Parent of both trees, so each tree needs a
            // selected node that has a parent by the time OK is clicked.
            PopulateTreeView( m_treeSource, m_properties.SourceConfig, false );
            PopulateTreeView( m_treeTarget, m_properties.TargetConfig, false );
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Data Members

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox m_checkBoxOpen;
        private readonly string m_fileName;
        private readonly string m_project;
        private readonly TMTDataset.ProjectPropertiesRow m_properties;

        #endregion

        #region Properties

        public bool OpenRestoredProject
        {
            get 
            { 
                // The checkbox starts checked, so this is true after a successful restore unless
                // the user unticks it.
                return m_checkBoxOpen.Checked && RestoredProject != null;
            }
        }

        public string RestoredProject
        {
            get
            {
                // Cancel, and the None left by a declined or failed restore, both give null.
                if( DialogResult != DialogResult.OK )
                {
                    return null;
                }

                return m_project;
            }
        }

        #endregion

        #region Methods

        protected override void m_buttonOK_Click(object sender, EventArgs e)
        {
            // None keeps the form open so the user can reconsider, while Cancel closes it.
            DialogResult result = CanProcessRestore();
            if( result != DialogResult.OK )
            {
                DialogResult = result;
                return;
            }

            // Repaints the form before the restore call blocks the UI thread.
            Refresh();

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                TMTProject.Restore(m_fileName);
                DialogResult = DialogResult.OK;
            }
            catch( Exception ex )
            {
                WindowHelper.DisplayError("The restore process failed. Make sure the associated forms are not open in ProVision." +
                    "\n\nAdditional information:\n" + ex.Message);
                
                // None keeps the dialog open, so the user can close the affected forms and click
                // Restore again.
                this.DialogResult = DialogResult.None;
            }

            // Runs after both a successful and a failed restore, because the exception is caught
            // above.
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private DialogResult CanProcessRestore()
        {
            // The switch folder is the directory part of the config path under the projects root;
            // for example, a SourceConfig of "Sw1\a.cfg" gives PVProjectsPath\Sw1.
            string sourceFolder = System.IO.Path.Combine(Galdevia.ProVision.Common.CommonData.BaseConfig.PVProjectsPath, System.IO.Path.GetDirectoryName(m_properties.SourceConfig));
            string targetFolder = System.IO.Path.Combine(Galdevia.ProVision.Common.CommonData.BaseConfig.PVProjectsPath, System.IO.Path.GetDirectoryName(m_properties.TargetConfig));

            if( System.IO.File.Exists(m_project) 
                || System.IO.Directory.Exists(sourceFolder) || System.IO.Directory.Exists(targetFolder) )
            {
                DialogResult result = WindowHelper.DisplayConfirmation("The archived TMT project and/or its Source and Target Switches already exist!" + 
                    "\n\n\tProject:\t{0}\n\tSource:\t{1}\n\tTarget:\t{2}" +
                    "\n\nDo you want to proceed and replace the existing files?",
                    System.IO.Path.GetFileNameWithoutExtension(m_project), m_treeSource.SelectedNode.Parent.FullPath, m_treeTarget.SelectedNode.Parent.FullPath);
                    
                // Any answer other than Yes or No, such as closing the box, cancels the whole
                // dialog.
                if( result == DialogResult.No )
                {
                    return DialogResult.None;
                }
                else if( result != DialogResult.Yes )
                {
                    return DialogResult.Cancel;
                }
            }
            return DialogResult.OK;
        }

        #endregion

        #region Windows Forms Designer

        /// <summary>
        /// Mostly adjusts controls inherited from the base form, and adds only the open-project
        /// checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_checkBoxOpen = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_textPlatformMigration
            // 
            this.m_textPlatformMigration.Visible = true;
            // 
            // m_textProjectName
            // 
            this.m_textProjectName.Visible = true;
            // 
            // m_textSourcePlatform
            // 
            this.m_textSourcePlatform.Visible = true;
            // 
            // m_textTargetPlatform
            // 
            this.m_textTargetPlatform.Visible = true;
            // 
            // m_treeSource
            // 
            this.m_treeSource.TabIndex = 10;
            this.m_treeSource.Visible = true;
            // 
            // m_comment
            // 
            this.m_comment.Text = "WARNING: Existing Switch and Configuration files that are contained by the archive file will be replaced!";
            this.m_comment.Visible = true;
            // 
            // m_treeTarget
            // 
            this.m_treeTarget.TabIndex = 11;
            this.m_treeTarget.Visible = true;
            // 
            // m_lineBottom
            // 
            this.m_lineBottom.Location = new System.Drawing.Point(8, 448);
            this.m_lineBottom.Visible = true;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Location = new System.Drawing.Point(288, 464);
            this.m_buttonOK.Text = "Restore";
            this.m_buttonOK.Visible = true;
            // 
            // m_textDescription
            // 
            this.m_textDescription.ReadOnly = true;
            this.m_textDescription.TabIndex = 9;
            this.m_textDescription.Visible = true;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Location = new System.Drawing.Point(376, 464);
            this.m_buttonCancel.Visible = true;
            // 
            // m_checkBoxOpen
            // 
            this.m_checkBoxOpen.Checked = true;
            this.m_checkBoxOpen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxOpen.Location = new System.Drawing.Point(64, 430);
            this.m_checkBoxOpen.Name = "m_checkBoxOpen";
            this.m_checkBoxOpen.Size = new System.Drawing.Size(208, 24);
            this.m_checkBoxOpen.TabIndex = 1;
            this.m_checkBoxOpen.Text = "Open the restored migration project";
            // 
            // ArchivePropertiesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(476, 504);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.m_lineBottom,
                                                                          this.m_textTargetPlatform,
                                                                          this.m_buttonCancel,
                                                                          this.m_comment,
                                                                          this.m_textDescription,
                                                                          this.m_treeSource,
                                                                          this.m_buttonOK,
                                                                          this.m_treeTarget,
                                                                          this.m_textPlatformMigration,
                                                                          this.m_textProjectName,
                                                                          this.m_textSourcePlatform,
                                                                          this.m_checkBoxOpen});
            this.Name = "ArchivePropertiesForm";
            this.Text = "Archived Migration Project Properties";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
