using System;
using System.Windows.Forms;
using System.ComponentModel;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;

using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// A window that allows a user to build a new switch merge project
	/// </summary>
	public class CreateNewMergeEstimateForm : BaseMergeForm
	{
		private System.Windows.Forms.Label m_labelHeader;
		private Container components = null;

		/// <summary>
		/// Create the new Create New Merge Project Window
		/// </summary>
		/// <param name="project">Project to put this new 
		/// project into</param>
		public CreateNewMergeEstimateForm(SMTProject project)
		{
			InitializeComponent();
			m_project = project;
		}

		/// <summary>
		/// Overridden so this project type is used to create the project. Please note - please don't overuse this
		/// area because creating a new project actually creates a new instance of the SMTProject class which
		/// means overriding is not the ideal way to do this
		/// </summary>
		protected override string ThisProjectType
		{
			get
			{
				return Enum.Format(typeof(ProjectType), ProjType, "g");
			}
		}
		protected override ProjectType ProjType
		{
			get
			{
				return ProjectType.Estimate;
			}
		}
		/// <summary>
		/// Determine if the source platforms that have been selected all support the estimate feature
		/// </summary>
		/// <returns>True if all the source platforms support the estimate feature.</returns>
		protected override bool CheckSourcePlatforms(string selectedVersion)
		{
			bool retVal = true;
			int iCnt = m_selectedProjects.Count;
			// Item 0 is skipped. Unlike the merge form, every remaining source is checked even
			// after a failure, and the result is false if any one fails.
			for (int i = 0; i < iCnt; i++)
			{
				if (i == 0)
					continue;
				TreeViewSwitchItem switchItem = (TreeViewSwitchItem)m_selectedProjects[i];
				retVal &= SMTWindowHelper.CheckSourceSoftwareVersionR10(switchItem, ds);

			}
			return retVal;
		}

		/// <summary>
		/// Instructs the help system to load the appropriate help content when this form is launched by pressing the
		/// HELP button
		/// </summary>
		protected override void m_buttonHelp_Click(object sender, EventArgs e)
		{
			// The help file is shown on a separate thread so the dialog stays responsive.
			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(DisplayHelp));
			thread.Start();
		}

		/// <summary>
		/// Loads this window's help file from a thread other than the main thread
		/// </summary>
		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null, SMTConfig.SMTHelpPath,
				HelpNavigator.KeywordIndex, "Estimate Project", "SMT");
		}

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
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelTargetVersion, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelTargetPlatform, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_comboBoxTargetVer, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_comboBoxTargetPlatform, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_textBoxProjectName, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelHeader, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelSwitchMerge, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_comboBoxSwitchMerge, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelProjectName, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelDescription, 0);
			this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_textBoxDescription, 0);
			// 
			// m_labelSwitchMerge
			// 
			this.m_labelSwitchMerge.Location = new System.Drawing.Point(32, 50);
			// 
			// m_comboBoxSwitchMerge
			// 
			this.m_comboBoxSwitchMerge.ItemHeight = 13;
			this.m_comboBoxSwitchMerge.Location = new System.Drawing.Point(123, 47);
			// 
			// m_labelProjectName
			// 
			this.m_labelProjectName.Location = new System.Drawing.Point(32, 82);
			// 
			// m_labelTargetPlatform
			// 
			this.m_labelTargetPlatform.Location = new System.Drawing.Point(32, 111);
			// 
			// m_comboBoxTargetPlatform
			// 
			this.m_comboBoxTargetPlatform.ItemHeight = 13;
			this.m_comboBoxTargetPlatform.Location = new System.Drawing.Point(123, 110);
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
			// m_treeViewProjects
			// 
			this.m_treeViewProjects.LineColor = System.Drawing.Color.Black;
			// 
			// m_treeViewSMProject
			// 
			this.m_treeViewSMProject.LineColor = System.Drawing.Color.Black;
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(480, 568);
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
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
	}
}
