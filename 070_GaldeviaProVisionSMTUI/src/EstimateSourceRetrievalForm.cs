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
	/// <summary>
	/// Summary description for EstimateSourceRetrievalForm.
	/// </summary>
	public class EstimateSourceRetrievalForm : BaseRetrieveForm
	{
		private Container components = null;

		private Label label1;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="project">Project to use for retrieving the source.</param>
		public EstimateSourceRetrievalForm(SMTProject project)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_project = project;
		}

		protected override ProjectType ProjType
		{
			get
			{
				return ProjectType.Retrieve;
			}
		}
		/// <summary>
		/// Overrides the function to check the source
		/// platform before retrieving the build
		/// </summary>
		/// <returns>True if the selected source software version is supported for estimates.</returns>
		protected override bool CheckSourcePlatform()
		{
			// The row is never added to the table; it only carries the selected names to the
			// check.
			SMTDataset.SwitchesRow SwitchRows = ds.Switches.NewSwitchesRow();
			// Expects a selected config node two levels deep (project, then switch, then config).
			// Otherwise Parent is null and this throws.
			TreeNode switchnode = base.m_treeViewProjects.SelectedNode;
			SwitchRows.ConfigName = switchnode.Text;
			SwitchRows.SwitchName = switchnode.Parent.Text;
			SwitchRows.ProjectName = switchnode.Parent.Parent.Text;

			return SMTWindowHelper.CheckSourceSoftwareVersionR10(new TreeViewSwitchItem(SwitchRows.ProjectName + " - " + SwitchRows.SwitchName, SwitchRows), ds);
		}

		/// <summary>
		/// Instructs the help system to load the appropriate help content when this form is launched by pressing the
		/// HELP button
		/// </summary>
		protected override void m_buttonHelp_Click(object sender, EventArgs e)
		{
			// The help topic is opened on a separate thread so the dialog stays responsive.
			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(DisplayHelp));
			thread.Start();
		}

		/// <summary>
		/// Loads this window's help file from a thread other than the main thread
		/// </summary>
		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null, SMTConfig.SMTHelpPath,
				HelpNavigator.Topic, "switch_merge_tool/Retrieve_Source_for_Estimate_dialog.htm", "SMT");
		}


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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EstimateSourceRetrievalForm));
			this.label1 = new System.Windows.Forms.Label();
			this.m_groupBoxProjectDetails.SuspendLayout();
			this.m_groupBoxSelectSP.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBoxProjectDetails
			// 
			this.m_groupBoxProjectDetails.Controls.AddRange(new System.Windows.Forms.Control[] {
																								   this.label1});
			this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(512, 232);
			this.m_groupBoxProjectDetails.Visible = true;
			// 
			// m_labelSwitchMerge
			// 
			this.m_labelSwitchMerge.Location = new System.Drawing.Point(24, 52);
			this.m_labelSwitchMerge.Visible = true;
			// 
			// m_comboBoxSwitchMerge
			// 
			this.m_comboBoxSwitchMerge.ItemHeight = 13;
			this.m_comboBoxSwitchMerge.Location = new System.Drawing.Point(112, 48);
			this.m_comboBoxSwitchMerge.Size = new System.Drawing.Size(280, 21);
			this.m_comboBoxSwitchMerge.Visible = true;
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.Location = new System.Drawing.Point(24, 156);
			this.m_labelDescription.Visible = true;
			// 
			// m_textBoxDescription
			// 
			this.m_textBoxDescription.Location = new System.Drawing.Point(112, 152);
			this.m_textBoxDescription.Visible = true;
			// 
			// m_groupBoxSelectSP
			// 
			this.m_groupBoxSelectSP.Location = new System.Drawing.Point(16, 264);
			this.m_groupBoxSelectSP.Size = new System.Drawing.Size(512, 256);
			this.m_groupBoxSelectSP.Visible = true;
			// 
			// m_labelSelectSP
			// 
			this.m_labelSelectSP.Location = new System.Drawing.Point(8, 32);
			this.m_labelSelectSP.Visible = true;
			// 
			// m_labelProjects
			// 
			this.m_labelProjects.Location = new System.Drawing.Point(160, 56);
			this.m_labelProjects.Visible = true;
			// 
			// m_treeViewProjects
			// 
			this.m_treeViewProjects.Location = new System.Drawing.Point(160, 80);
			this.m_treeViewProjects.Visible = true;
			//
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(448, 544);
			this.m_buttonHelp.Visible = true;
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Location = new System.Drawing.Point(368, 544);
			this.m_buttonCancel.Visible = true;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Location = new System.Drawing.Point(280, 544);
			this.m_buttonOK.Visible = true;
			// 
			// m_imageList
			// 
			this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
			// 
			// m_labelProjectName
			// 
			this.m_labelProjectName.Location = new System.Drawing.Point(24, 84);
			this.m_labelProjectName.Visible = true;
			// 
			// m_textBoxProjectName
			// 
			this.m_textBoxProjectName.Location = new System.Drawing.Point(112, 80);
			this.m_textBoxProjectName.Visible = true;
			// 
			// m_comboBoxSourcePlatform
			// 
			this.m_comboBoxSourcePlatform.ItemHeight = 13;
			this.m_comboBoxSourcePlatform.Location = new System.Drawing.Point(112, 112);
			this.m_comboBoxSourcePlatform.Visible = true;
			// 
			// m_labelSourcePlatform
			// 
			this.m_labelSourcePlatform.Location = new System.Drawing.Point(24, 116);
			this.m_labelSourcePlatform.Visible = true;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label1.Location = new System.Drawing.Point(24, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(272, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Only a subset of forms are retrieved for estimates";
			// 
			// EstimateSourceRetrievalForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(544, 584);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_buttonOK,
																		  this.m_buttonCancel,
																		  this.m_buttonHelp,
																		  this.m_groupBoxSelectSP,
																		  this.m_groupBoxProjectDetails});
			this.Name = "EstimateSourceRetrievalForm";
			this.Text = "Retrieve Source for Estimate";
			this.m_groupBoxProjectDetails.ResumeLayout(false);
			this.m_groupBoxSelectSP.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
