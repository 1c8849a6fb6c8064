/*
 * Shows a properties dialog for an SMT project. The constructor lays out the inherited controls,
 * points the base fields at the project's first properties row and its switches, and titles the
 * window by project type. It calls InitialiseBase only after these are set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;

namespace Galdevia.ProVision.SMT.UI
{
	public class SMTProjectPropertiesForm : SMTBasePropertiesForm
	{
        const String MERGE_TITLE = "Merge Project Properties";
        const String ESTIMATE_TITLE = "Estimate Project Properties";

		private System.ComponentModel.IContainer components;

		public SMTProjectPropertiesForm(SMTProject proj)
		{
			InitializeComponent();


            // Only the first properties row is used.
            m_properties = proj.ProjectDS.ProjectProperties[0];
            m_switches = proj.ProjectDS.Switches;

			// Enum.Parse throws if the stored ProjectType string matches no ProjectType name; any
			// type other than Merge gets the estimate title.
			if ((ProjectType)Enum.Parse(typeof(ProjectType),
				m_properties.ProjectType) == ProjectType.Merge)
			{
				this.Text = MERGE_TITLE;
			}
			else
			{
				this.Text = ESTIMATE_TITLE;
			}

            InitialiseBase();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Only adjusts controls declared in the base form. The OK button's DialogResult of None
		/// means clicking it does not close the dialog by itself. The "Project Properties" title
		/// set here is replaced by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
            m_groupBoxProjectDetails.SuspendLayout();
            m_groupBoxProVision.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxProjectDetails
            // 
            this.m_groupBoxProjectDetails.Visible = true;
            // 
            // m_comboBoxCoreSwitch
            // 
            this.m_comboBoxCoreSwitch.ItemHeight = 13;
            this.m_comboBoxCoreSwitch.Visible = true;
            // 
            // m_labelCoreSwitch
            // 
            this.m_labelCoreSwitch.Visible = true;
            // 
            // m_comboBoxTargetPlatform
            // 
            this.m_comboBoxTargetPlatform.ItemHeight = 13;
            this.m_comboBoxTargetPlatform.Visible = true;
            // 
            // m_labelTargetPlatform
            // 
            this.m_labelTargetPlatform.Visible = true;
            // 
            // m_textBoxProjectName
            // 
            this.m_textBoxProjectName.Visible = true;
            // 
            // m_labelProjectName
            // 
            this.m_labelProjectName.Visible = true;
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
            // m_labelDescription
            // 
            this.m_labelDescription.Visible = true;
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Visible = true;
            // 
            // m_groupBoxProVision
            // 
            this.m_groupBoxProVision.Visible = true;
            // 
            // m_labelSource
            // 
            this.m_labelSource.Visible = true;
            // 
            // m_labelSwitchMergeProject
            // 
            this.m_labelSwitchMergeProject.Visible = true;
            // 
            // m_treeViewSwitchMergeProject
            // 
            this.m_treeViewSwitchMergeProject.Visible = true;
            // 
            // m_treeViewSource
            // 
            this.m_treeViewSource.Visible = true;
            // 
            // m_labelProVision
            // 
            this.m_labelProVision.Text = "If the source or target configurations are moved or renamed in ProVision you can b" +
    "rowse to their new location in this property dialog. ";
            this.m_labelProVision.Visible = true;
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Visible = true;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Visible = true;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonOk.Visible = true;
            // 
            // SMTProjectPropertiesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(592, 566);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.m_buttonOk,
                this.m_buttonCancel,
                this.m_buttonHelp,
                this.m_groupBoxProVision,
                this.m_groupBoxProjectDetails});
            this.Name = "SMTProjectPropertiesForm";
            this.Text = "Project Properties";
            this.m_groupBoxProjectDetails.ResumeLayout(false);
            this.m_groupBoxProVision.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
