/*
 * Sets up the merge variant of the dialog it shares with the estimate form. Its layout makes the
 * add and remove buttons, the project-details box, the CMS merge selector and the Help, Next and
 * Cancel buttons visible. The constructor then stores the project. The overrides report the Merge
 * project type and open the merge help topic on a background thread.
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
	public class CreateNewMergeProjectForm : BaseMergeForm
	{
		#region Member variables
		private System.ComponentModel.IContainer components;
		#endregion

        #region Constructor

		public CreateNewMergeProjectForm(CMSFCEProject project)
			: base()
		{
			InitializeComponent();
			m_project = project;
		}

		#endregion
 
		#region properties

		protected override string ThisProjectType
		{
			// The "g" format writes the enum by its name, which gives "Merge" here.
			get{ return Enum.Format(typeof(ProjectType), ProjType, "g"); }			
		}

		protected override ProjectType ProjType
		{
			get{ return ProjectType.Merge; }
		}

		protected override void m_buttonHelp_Click (object sender, EventArgs e)
		{
			// Opening help on a separate thread lets the click handler return before the viewer
			// appears.
			Thread thread = new Thread(new ThreadStart(DisplayHelp));
			thread.Start();
		}

		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null, CMSFCEConfig.CMSFCEHelpPath, HelpNavigator.Topic, "Merge_Project.htm", "CMS-FCE");
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on an explicit Dispose call, not from the
			// finalizer.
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
			// m_labelCMSMerge
			// 
			this.m_labelCMSMerge.Visible = true;
			// 
			// m_comboBoxCMSMerge
			// 
			this.m_comboBoxCMSMerge.ItemHeight = 13;
			this.m_comboBoxCMSMerge.Visible = true;
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Visible = true;
			this.m_buttonHelp.Click += new EventHandler(m_buttonHelp_Click);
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
		#endregion
	}
}
