/*
 * Sets up the shared retrieve dialog to fetch a source project for a merge, with the project type
 * fixed to Migration. Before the base form accepts a selection, CheckSourcePlatform rebuilds the
 * chosen project, switch and configuration from the tree. It then checks that choice's software
 * version against the target versions. Help opens on its own thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;

using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// Form to retrieve the Source Projects.
	/// </summary>
	public class RetrieveSourceProjectForm : BaseRetrieveForm
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public RetrieveSourceProjectForm(SMTProject project)
		{
			InitializeComponent();

			// m_project is not declared here, so this sets a member shared with the base form.
			m_project = project;
		}

		protected override ProjectType ProjType
		{
			get
			{
				return ProjectType.Migration;
			}
		}

		protected override bool CheckSourcePlatform()
		{
			// NewSwitchesRow creates a row with the table's schema but does not add it to the
			// table. It only carries the names into the version check.
			SMTDataset.SwitchesRow sr = ds.Switches.NewSwitchesRow();
			// The selected node must be a configuration, two levels below a project. If it is a
			// higher node, Parent or Parent.Parent is null and reading its Text throws.
			TreeNode selectedConfigNode = m_treeViewProjects.SelectedNode;

			sr.ConfigName = selectedConfigNode.Text;
			sr.SwitchName = selectedConfigNode.Parent.Text;
			sr.ProjectName = selectedConfigNode.Parent.Parent.Text;

			// The tree item is labelled "project - switch", for example "P1 - S2", and the check
			// runs against ds and m_targetCMVersions.
			return SMTWindowHelper.CheckSourceSoftwareVersionCM(
										new TreeViewSwitchItem(
										sr.ProjectName+" - "+ sr.SwitchName, sr),
										ds, m_targetCMVersions);
		}


		#region Event Handlers

		/// <summary>
		/// Handler for the form Help button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void m_buttonHelp_Click(object sender, EventArgs e)
		{
			// Help is shown from a new thread, so the click handler returns at once instead of
			// waiting on the help viewer.
			Thread helpThread = new Thread(new ThreadStart(DisplayHelp));
			helpThread.Start();
		}

		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null,
										 SMTConfig.SMTHelpPath,
										 HelpNavigator.Topic,
										 "switch_merge_tool/Retrieve_Source_for_Merge_dialog.htm", "SMT");
		}

		#endregion Event Handlers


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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RetrieveSourceProjectForm));
			this.m_groupBoxProjectDetails.SuspendLayout();
			this.m_groupBoxSelectSP.SuspendLayout();
			this.SuspendLayout();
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
			this.m_comboBoxSwitchMerge.Size = new System.Drawing.Size(280, 21);
			this.m_comboBoxSwitchMerge.Visible = true;
			//
			// m_labelDescription
			//
			this.m_labelDescription.Location = new System.Drawing.Point(24, 140);
			this.m_labelDescription.Visible = true;
			//
			// m_textBoxDescription
			//
			this.m_textBoxDescription.Visible = true;
			//
			// m_groupBoxSelectSP
			//
			this.m_groupBoxSelectSP.Visible = true;
			//
			// m_labelSelectSP
			//
			this.m_labelSelectSP.Visible = true;
			//
			// m_labelProjects
			//
			this.m_labelProjects.Visible = true;
			//
			// m_treeViewProjects
			//
			this.m_treeViewProjects.Visible = true;
			//
			// m_buttonHelp
			//
			this.m_buttonHelp.Visible = true;
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			//
			// m_buttonCancel
			//
			this.m_buttonCancel.Visible = true;
			//
			// m_buttonOK
			//
			this.m_buttonOK.Visible = true;
			//
			// m_imageList
			//
			this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
			//
			// m_labelProjectName
			//
			this.m_labelProjectName.Visible = true;
			//
			// m_textBoxProjectName
			//
			this.m_textBoxProjectName.Visible = true;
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
			// RetrieveSourceProjectForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(544, 560);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_buttonOK,
																		  this.m_buttonCancel,
																		  this.m_buttonHelp,
																		  this.m_groupBoxSelectSP,
																		  this.m_groupBoxProjectDetails});
			//
			// RetrieveSourceProjectForm
			//
			this.Name = "RetrieveSourceProjectForm";
			this.Text = "Retrieve Source for Merge";
			this.m_groupBoxProjectDetails.ResumeLayout(false);
			this.m_groupBoxSelectSP.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion Windows Form code
	}
}
