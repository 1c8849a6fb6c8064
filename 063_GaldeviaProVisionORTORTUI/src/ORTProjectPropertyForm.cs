/*
 * Shows the project properties dialog for a renumbering project, reusing the shared SMT
 * retrieve-properties form. The designer code moves and relabels inherited controls and hides the
 * Cancel button. The constructor binds the project's first properties row and its switch table,
 * then runs the base initialisation. Help opens a topic in the ORT help file.
 */
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.ORT.ORTModel;
using Galdevia.ProVision.SMT.UI;
using Galdevia.ProVision.SMT;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;
using DataRow = System.Data.DataRow;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.ORT.ORTUI
{
    public class ORTProjectPropertyForm : SMTBaseRetrievePropertiesForm
    {

        #region Instance variables

        
        private System.ComponentModel.IContainer components;

        #endregion
        
        #region Constructors
        
        public ORTProjectPropertyForm(ORTProject proj)
        {
			InitializeComponent();
			
			// Only the first properties row is read, so the project needs at least one. This row
			// and the switch table are assigned before InitialiseBase runs.
			m_properties = proj.ProjectDS.ProjectProperties[0];
            m_switches = proj.ProjectDS.Switches;

			// Replaces the title that InitializeComponent sets.
			this.Text = "Renumbering Project Properties";

			InitialiseBase();
        }

        #endregion

        protected override void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, ORTConfig.ORTHelpPath, HelpNavigator.Topic, "/displaying_project_properties.htm", "ORT");
        }

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion


		#region Windows Form Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ORTProjectPropertyForm));
			this.m_groupBoxSelectSourcePLatform.SuspendLayout();
			this.m_groupBoxProjectDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBoxSelectSourcePLatform
			// 
			this.m_groupBoxSelectSourcePLatform.Text = "Select ProVision configuration";
			// 
			// m_treeViewProjects
			// 
			this.m_treeViewProjects.LineColor = System.Drawing.Color.Black;
			this.m_treeViewProjects.Location = new System.Drawing.Point(137, 57);
			this.m_treeViewProjects.Size = new System.Drawing.Size(288, 126);
			// 
			// m_labelSelect
			// 
			this.m_labelSelect.Size = new System.Drawing.Size(464, 17);
			this.m_labelSelect.Text = "Select the ProVision configuration that you want to process.\r\n";
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Location = new System.Drawing.Point(351, 488);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Location = new System.Drawing.Point(270, 488);
						this.m_buttonCancel.Visible=false;

			// 
			// m_groupBoxProjectDetails
			// 
			this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(496, 223);
			// 
			// m_comboBoxSourcePlatform
			// 
			this.m_comboBoxSourcePlatform.Location = new System.Drawing.Point(137, 100);
			// 
			// m_labelSourcePlatform
			// 
			this.m_labelSourcePlatform.Location = new System.Drawing.Point(13, 105);
			this.m_labelSourcePlatform.Text = "Platform:";
			// 
			// m_labelProjectName
			// 
			this.m_labelProjectName.Location = new System.Drawing.Point(13, 70);
			this.m_labelProjectName.Text = "Project name:";
			// 
			// m_textBoxProjectName	
			//
			this.m_textBoxProjectName.Location = new System.Drawing.Point(137, 67);
			this.m_textBoxDescription.Enabled=true;
			this.m_textBoxDescription.Location = new System.Drawing.Point(137, 135);
			this.m_textBoxDescription.Size=new System.Drawing.Size(288, 64);
			this.m_labelDescription.Location = new System.Drawing.Point(13, 141);

			//
			//m_comboBoxSwitchMerge
			//
			this.m_comboBoxSwitchMerge.Location= new System.Drawing.Point(137,34);
			this.m_labelSwitchMerge.Location = new System.Drawing.Point(13, 37);
			this.m_labelSwitchMerge.Size = new System.Drawing.Size(118, 20);
			this.m_labelSwitchMerge.Text = "Renumbering definition:";
			//
			// m_labelEstimates
			//
			this.m_labelEstimates.Location= new Point(465,16);
			this.m_labelEstimates.Size=new System.Drawing.Size(15,18);
			this.m_labelEstimates.Text= "";
			this.m_labelEstimates.Visible=false;
			// 
			// ORTProjectPropertyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(528, 526);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ORTProjectPropertyForm";
			this.Text = "ORTProjectPropertyForm";
			this.m_groupBoxSelectSourcePLatform.ResumeLayout(false);
			this.m_groupBoxProjectDetails.ResumeLayout(false);
			this.m_groupBoxProjectDetails.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

    }
}
