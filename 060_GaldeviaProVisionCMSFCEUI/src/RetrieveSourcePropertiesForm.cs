/*
 * Shows the properties of a project that retrieves source data. The constructor hands the
 * project's properties row and CMS table to the base form before InitialiseBase runs. It titles
 * the form for merge or estimate projects. OK saves only the description and marks the project
 * unsaved when the description changed.
 */
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galdevia.ProVision.CMSFCE.UI
{
	public class RetrieveSourcePropertiesForm : CMSFCEBaseRetrievePropertiesForm
    {

        private const string RET_TITLE = "Retrieve Source for Merge Properties";
        
        private const string RET_EST_TITLE = "Retrieve Source for Estimate Properties";

        private CMSFCEProject m_project;

		private System.ComponentModel.Container components = null;
		public RetrieveSourcePropertiesForm(CMSFCEProject proj)
		{
			// This runs first, so the constructor replaces the title set in the designer code.
			InitializeComponent();			

            m_project = proj;

            // provide access to the various table props
            m_properties = m_project.ProjectDS.ProjectProperties[0];

            // Base fields are set before InitialiseBase is called.
            m_switches = m_project.ProjectDS.CMSs;

            // Any project type other than Merge gets the estimate title.
            if (m_project.CurrentProjectType == ProjectType.Merge)
            {
                Text = RET_TITLE;
            }
                else
            {
                Text = RET_EST_TITLE;
            }

            InitialiseBase();

		}

        protected override void m_buttonOK_Click(object sender, System.EventArgs e)
        {

            // Unchanged text leaves the project's Saved flag as it was.
            if (m_project.ProjectDS.ProjectProperties[0].Description != m_textBoxDescription.Text)
            {

                m_project.ProjectDS.ProjectProperties[0].Description = m_textBoxDescription.Text;
                m_project.Saved = false;

            }

            DialogResult = DialogResult.OK;
            Close();
        }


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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            m_groupBoxSelectSourcePLatform.SuspendLayout();
            m_groupBoxProjectDetails.SuspendLayout();
            this.SuspendLayout();
            //
            // m_groupBoxSelectSourcePLatform
            //
            this.m_groupBoxSelectSourcePLatform.Visible = true;
            //
            // m_treeViewProjects
            //
            this.m_treeViewProjects.Visible = true;
            //
            // m_labelSelect
            //
            this.m_labelSelect.Visible = true;
            //
            // m_buttonOK
            //
            this.m_buttonOK.Visible = true;
            //
            // m_buttonCancel
            //
            this.m_buttonCancel.Visible = true;
            //
            // m_buttonHelp
            //
            this.m_buttonHelp.Visible = true;
            //
            // m_groupBoxProjectDetails
            //
            this.m_groupBoxProjectDetails.Visible = true;
            //
            // m_labelProjectName
            //
            this.m_labelProjectName.Visible = true;
            //
            // m_textBoxProjectName
            //
            this.m_textBoxProjectName.Visible = true;
            //
            // m_textBoxDescription
            //
            this.m_textBoxDescription.Enabled = true;
            this.m_textBoxDescription.Visible = true;
            //
            // m_labelDescription
            //
            this.m_labelDescription.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_labelDescription.Visible = true;
            //
            // m_comboBoxSwitchMerge
            //
            this.m_comboBoxSwitchMerge.ItemHeight = 13;
            this.m_comboBoxSwitchMerge.Visible = true;
            //
            // m_labelSwitchMerge
            //
            this.m_labelSwitchMerge.Visible = true;
            //
            // m_labelEstimates
            //
            this.m_labelEstimates.Visible = true;
            //
            // RetrieveSourcePropertiesForm
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(530, 528);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                    this.m_groupBoxSelectSourcePLatform,
                                    this.m_buttonOK,
                                    this.m_buttonCancel,
                                    this.m_buttonHelp,
                                    this.m_groupBoxProjectDetails});
            this.MaximizeBox = false;
            this.Name = "RetrieveSourcePropertiesForm";
            this.Text = "Retrieve Source Properties";
            this.m_groupBoxSelectSourcePLatform.ResumeLayout(false);
            this.m_groupBoxProjectDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

	}
}
