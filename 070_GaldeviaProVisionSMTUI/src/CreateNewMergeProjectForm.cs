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
	public class CreateNewMergeProjectForm : BaseMergeForm
	{
		private Container components = null;

		/// <summary>
		/// Create the new Create New Merge Project Window
		/// </summary>
		/// <param name="project">Project to put this new 
		/// project into</param>
		public CreateNewMergeProjectForm(SMTProject project)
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
			// Gives the enum name, e.g. "Merge", as a string.
			get
			{
				return Enum.Format(typeof(ProjectType), ProjType, "g");
			}
		}
		protected override ProjectType ProjType
		{
			get
			{
				return ProjectType.Merge;
			}
		}
		/// <summary>
		/// Determine if the source platforms that have been selected all support the merge feature
		/// </summary>
		/// <returns>True if all the source platforms support the merge feature.</returns>
		/// <param name="selectedVersion">The selected value of the Target Software Version combo box.</param>
		protected override bool CheckSourcePlatforms(string selectedVersion)
		{
			bool retVal = true;
			int iCnt = m_selectedProjects.Count;
			for (int i = 0; i < iCnt; i++)
			{
				if (i == 0)
					continue;
				TreeViewSwitchItem switchItem = (TreeViewSwitchItem)m_selectedProjects[i];
				retVal &= SMTWindowHelper.CheckSourcePlatform(switchItem, ds)
					&& SMTWindowHelper.CheckSourceSoftwareVersionCM(switchItem, ds, selectedVersion);
				if (!retVal)
					return retVal;

			}
			return retVal;
		}

		/// <summary>
		/// Instructs the help system to load the appropriate help content when this form is launched by pressing the
		/// HELP button
		/// </summary>
		protected override void m_buttonHelp_Click(object sender, EventArgs e)
		{
			// The help file is shown on a separate thread so the dialog stays responsive; that
			// thread is not tracked or joined.
			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(DisplayHelp));
			thread.Start();
		}

		/// <summary>
		/// Loads this window's help file from a thread other than the main thread
		/// </summary>
		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null, SMTConfig.SMTHelpPath,
				HelpNavigator.KeywordIndex, "Merge Project", "SMT");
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
			this.m_groupBoxProjectDetails.SuspendLayout();
			this.SuspendLayout();
			//
			// m_buttonAdd
			//
			this.m_buttonAdd.Visible = true;
			//
			// m_buttonRemove
			//
			this.m_buttonRemove.Visible = true;
			//
			// m_buttonRemoveAll
			//
			this.m_buttonRemoveAll.Visible = true;
			//
			// m_groupBoxProjectDetails
			//
			this.m_groupBoxProjectDetails.Visible = true;
			//
			// m_labelSwitchMerge
			//
			this.m_labelSwitchMerge.Visible = true;
			//
			// m_comboBoxSwitchMerge
			//
			this.m_comboBoxSwitchMerge.ItemHeight = 13;
			this.m_comboBoxSwitchMerge.Visible = true;
			//
			// m_buttonHelp
			//
			this.m_buttonHelp.Visible = true;
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			//
			// m_buttonNext
			//
			this.m_buttonNext.Visible = true;
			//
			// m_buttonCancel
			//
			this.m_buttonCancel.Visible = true;
			//
			// CreateNewMergeProjectForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 582);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_buttonHelp,
																		  this.m_buttonNext,
																		  this.m_buttonCancel,
																		  this.m_groupBoxProjectDetails});
			this.Name = "CreateNewMergeProjectForm";
			this.Text = "Create New Merge Project";
			this.m_groupBoxProjectDetails.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
