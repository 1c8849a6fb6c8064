/*
 * Shows the properties of the project's retrieved source in the shared properties dialog. The
 * constructor gives the base form the project's first properties row and its switch table, then
 * titles the window by project type. On OK, only the description is copied back. The project is
 * marked unsaved only when that text actually changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;

using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;



namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// Summary description for RetrieveSourcePropertiesForm.
	/// </summary>
	public class RetrieveSourcePropertiesForm : SMT.UI.SMTBaseRetrievePropertiesForm
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// This private field holds the project whose dataset supplies the properties row and the
		/// switches.
		/// </summary>
		private SMTProject m_project=null;//The project obj

		private const string RET_TITLE="Retrieve Source for Merge Properties";
		private const string RET_EST_TITLE="Retrieve Source for Estimate Properties";


		#region Constructors/Destructors/Initialization


		public RetrieveSourcePropertiesForm(SMTProject proj)
		{
			InitializeComponent();
			m_project=proj;
			// This assumes the project's dataset has at least one ProjectProperties row, and only
			// row 0 is shown or edited.
			m_properties=proj.ProjectDS.ProjectProperties[0];
			m_switches=proj.ProjectDS.Switches;
			// Any project type other than Migration gets the estimate title.
			if (m_project.CurrentProjectType == ProjectType.Migration)
			{
				this.Text=RET_TITLE;
			}
			else
			{
				this.Text=RET_EST_TITLE;
			}
			// InitialiseBase is called only after m_properties and m_switches have been set.
			InitialiseBase();
		}


		#endregion Constructors/Destructors/Initialization


		#region Events

		/// <summary>
		/// Handles the Click on OK button of the form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void m_buttonOK_Click(object sender, System.EventArgs e)
		{
			// The comparison is an exact string match, so even a whitespace-only edit counts as a
			// change.
			if (m_project.ProjectDS.ProjectProperties[0].Description!=m_textBoxDescription.Text)
			{
				m_project.ProjectDS.ProjectProperties[0].Description=m_textBoxDescription.Text;
				// Clearing Saved marks the project as having unsaved edits. An unchanged
				// description leaves its save state alone.
				m_project.Saved=false;
			}

			// The result is set before Close, so the caller sees OK once the dialog returns.
			DialogResult=DialogResult.OK;
			Close();
		}

		#endregion Events

		#region Constructors/Destructors/Initialization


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


		#endregion Constructors/Destructors/Initialization

		#region Windows Form code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_groupBoxSelectSourcePLatform.SuspendLayout();
			this.m_groupBoxProjectDetails.SuspendLayout();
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
			// m_comboBoxSourcePlatform
			//
			this.m_comboBoxSourcePlatform.ItemHeight = 13;
			this.m_comboBoxSourcePlatform.Visible = true;
			//
			// m_labelSourcePlatform
			//
			this.m_labelSourcePlatform.Visible = true;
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
			//
			// RetrieveSourcePropertiesForm
			//
			this.Name = "RetrieveSourcePropertiesForm";
			this.Text = "Retrieve Source Properties";
			this.m_groupBoxSelectSourcePLatform.ResumeLayout(false);
			this.m_groupBoxProjectDetails.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Windows Form code
	}
}
