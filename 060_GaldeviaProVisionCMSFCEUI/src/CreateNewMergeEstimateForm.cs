/*
 * Sets up the estimate variant of the merge-project dialog built on BaseMergeForm. The constructor
 * lays out the form, which adds a header note and moves the inherited controls, and then stores
 * the project the dialog works on. The overrides report the Estimate project type as both an enum
 * value and its name. The Help button opens the estimate help topic.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Threading;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.CMSFCE.Model;

namespace Galdevia.ProVision.CMSFCE.UI
{
	public class CreateNewMergeEstimateForm : BaseMergeForm
	{	
		#region Member variables
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label m_labelHeader;
		#endregion

		#region Constructor

		public CreateNewMergeEstimateForm(CMSFCEProject project)
			: base()
		{
			InitializeComponent();
			// The project is kept in the base form's m_project field, which the inherited dialog
			// logic reads.
			m_project = project;			
		}

		#endregion

		#region properties

		protected override string ThisProjectType
		{
			// The "g" format writes the enum by its name, so this returns "Estimate".
			get{ return Enum.Format(typeof(ProjectType), ProjType, "g"); }			
		}

		protected override ProjectType ProjType
		{
			get{ return ProjectType.Estimate; }
		}

		protected override void m_buttonHelp_Click (object sender, EventArgs e)
		{
			// The help viewer runs on its own thread, so the click handler returns at once and the
			// dialog stays responsive.
			Thread thread = new Thread(new ThreadStart(DisplayHelp));
			thread.Start();
		}

		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null, CMSFCEConfig.CMSFCEHelpPath, HelpNavigator.Topic, "Estimate_Project.htm", "CMS-FCE");
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, where disposing is true,
			// and not when the finalizer runs.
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
			this.m_labelHeader = new System.Windows.Forms.Label();
			this.m_groupBoxProjectDetails.SuspendLayout();
			this.m_groupBoxProVisionProjects.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBoxProjectDetails
			// 
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelHeader);
			this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(544, 240);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_buttonBrowse, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelTargetVersion, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelMappingXLSFile, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_textboxMappingXLSFile, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_comboBoxTargetVer, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_textBoxProjectName, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelHeader, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelCMSMerge, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_comboBoxCMSMerge, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelProjectName, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelDescription, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_textBoxDescription, 0);
			// 
			// m_labelCMSMerge
			// 
			this.m_labelCMSMerge.Location = new System.Drawing.Point(32, 50);
			// 
			// m_comboBoxCMSMerge
			// 
			this.m_comboBoxCMSMerge.ItemHeight = 13;
			this.m_comboBoxCMSMerge.Location = new System.Drawing.Point(123, 47);
			// 
			// m_labelProjectName
			// 
			this.m_labelProjectName.Location = new System.Drawing.Point(32, 82);
			// 
			// m_labelMappingXLSFile
			// 
			this.m_labelMappingXLSFile.Location = new System.Drawing.Point(32, 111);
			// 
			// m_comboBoxTargetVer
			// 
			this.m_comboBoxTargetVer.Location = new System.Drawing.Point(123, 143);
			// 
			// m_labelTargetVersion
			// 
			this.m_labelTargetVersion.Location = new System.Drawing.Point(32, 143);
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.Location = new System.Drawing.Point(32, 176);
			// 
			// m_textBoxDescription
			// 
			this.m_textBoxDescription.Location = new System.Drawing.Point(123, 176);
			// 
			// m_groupBoxProVisionProjects
			// 
			this.m_groupBoxProVisionProjects.Location = new System.Drawing.Point(16, 272);
			// 
			// m_labelSelect
			// 
			this.m_labelSelect.Text = "Select one source and one target configurations to be added to the CMS-FCE projec" +
				"t. ";
			// 
			// m_treeViewProjects
			// 
			this.m_treeViewProjects.LineColor = Color.Black;
			// 
			// m_treeViewCMSFCEProject
			// 
			this.m_treeViewCMSFCEProject.LineColor = Color.Black;
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(480, 568);
			this.m_buttonHelp.Click += new EventHandler(m_buttonHelp_Click);
			// 
			// m_buttonNext
			// 
			this.m_buttonNext.Location = new System.Drawing.Point(296, 568);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Location = new System.Drawing.Point(392, 568);
			// 
			// m_textBoxProjectName
			// 
			this.m_textBoxProjectName.Location = new System.Drawing.Point(123, 79);
			// 
			// m_buttonBrowse
			// 
			this.m_buttonBrowse.Location = new System.Drawing.Point(417, 108);
			// 
			// m_textboxMappingXLSFile
			// 
			this.m_textboxMappingXLSFile.Location = new System.Drawing.Point(123, 110);
			// 
			// m_labelHeader
			// 
			this.m_labelHeader.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelHeader.Location = new System.Drawing.Point(32, 26);
			this.m_labelHeader.Name = "m_labelHeader";
			this.m_labelHeader.Size = new System.Drawing.Size(256, 16);
			this.m_labelHeader.TabIndex = 8;
			this.m_labelHeader.Text = "Only a subset of forms are retrieved for estimates.";
			// 
			// CreateNewMergeEstimateForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 606);
			this.Name = "CreateNewMergeEstimateForm";
			this.Text = "Create New Estimate Project";
			this.m_groupBoxProjectDetails.ResumeLayout(false);
			this.m_groupBoxProjectDetails.PerformLayout();
			this.m_groupBoxProVisionProjects.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
