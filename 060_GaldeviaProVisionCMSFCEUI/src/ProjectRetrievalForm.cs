/*
 * A dialog for retrieving a source or target configuration from a tree of projects, CMSs and
 * configurations. The title given to the two-argument constructor decides which version check
 * applies. CheckCMSVersion looks up the version of the selected configuration's CMS, and when it
 * does not qualify it disables OK and shows an error. The help button opens the retrieve help
 * topic on a separate thread.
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
	public class ProjectRetrievalForm : BaseRetrieveForm
	{
		#region Member variables
		/// <summary>
		/// Only the two-argument constructor sets this; the one-argument constructor leaves it
		/// null, so neither version check applies.
		/// </summary>
		protected String sConfigType;	//This field holds the value for which dialog to use.
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		#endregion

        #region Constructor

		public ProjectRetrievalForm(CMSFCEProject project) : base()
		{
			InitializeComponent();
			m_project = project;			
		}

		public ProjectRetrievalForm(CMSFCEProject project,String formTitle) : base()
		{
			InitializeComponent();
			this.Text = formTitle;
			m_project = project;

			// Any title containing "Source" makes a source dialog; every other title, including an
			// empty one, counts as a target.
			if (formTitle.Contains("Source")) sConfigType = "Source";
			else sConfigType = "Target";							
		}
		#endregion

		#region properties

		protected override ProjectType ProjType
		{
			get{ return ProjectType.Retrieve; }
		}


		//will check the version is proper or not
		protected override void CheckCMSVersion()
		{
			CMSFCEDataset.CMSsRow cmsrow;
			cmsrow = ds.CMSs.NewCMSsRow();
						
			// The selected node must sit two levels down, a configuration under a CMS under a
			// project, as read through Parent and Parent.Parent.
			TreeNode configNode = m_treeViewProjects.SelectedNode;

            cmsrow.ConfigName = configNode.Text;
            cmsrow.CMSName = configNode.Parent.Text;
            cmsrow.ProjectName = configNode.Parent.Parent.Text;

            string version = CMSFCEWindowHelper.GetCMSVersion(configNode.Parent.Parent.Text, configNode.Parent.Text);
            string subversion = version.Substring(13,2);

            // A source passes when its version text contains "18" or "19" anywhere.
            if (sConfigType == "Source" && !version.Contains("18") && !version.Contains("19"))
            {
                // This method disables OK on failure but never enables it again.
                m_buttonOK.Enabled = false;
                WindowHelper.DisplayError("CMS merge will work properly only if \nSystem Type on System Properties window in \nProVision is set for CMS 18 series or above. ");
            }
            // A target passes only when the version text equals "Standard CMS 19.2 Series"
            // exactly.
            if (sConfigType == "Target" && (version != "Standard CMS 19.2 Series"))
            {
                m_buttonOK.Enabled = false;
                WindowHelper.DisplayError("Target CMS should be of latest version.");
            }
        }


        protected override void m_buttonHelp_Click (object sender, EventArgs e)
        {
            // Opening help on a separate thread lets the click handler return at once.
            Thread thread = new Thread(new ThreadStart(DisplayHelp));
			thread.Start();
		}

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, CMSFCEConfig.CMSFCEHelpPath, HelpNavigator.Topic, "cms_fce_tool_Retrieve_Source_for_Estimate_dialog.htm", "CMS-FCE");
        }

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on an explicit Dispose call.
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
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectRetrievalForm));
            this.label1 = new System.Windows.Forms.Label();
            this.m_groupBoxProjectDetails.SuspendLayout();
            this.m_groupBoxSelectSP.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxProjectDetails
            // 
            this.m_groupBoxProjectDetails.Controls.Add(this.label1);
            this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(512, 191);
            this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.label1, 0);
            this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelDescription, 0);
            this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_textBoxDescription, 0);
            this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelProjectName, 0);
            this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_textBoxProjectName, 0);
            this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_labelCMSMerge, 0);
            this.m_groupBoxProjectDetails.Controls.SetChildIndex(this.m_comboBoxCMSMerge, 0);
            // 
            // m_labelCMSMerge
            // 
            this.m_labelCMSMerge.Location = new System.Drawing.Point(24, 49);
            // 
            // m_comboBoxCMSMerge
            // 
            this.m_comboBoxCMSMerge.Location = new System.Drawing.Point(112, 45);
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.Location = new System.Drawing.Point(24, 117);
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Location = new System.Drawing.Point(112, 113);
            // 
            // m_groupBoxSelectSP
            // 
            this.m_groupBoxSelectSP.Location = new System.Drawing.Point(16, 213);
            this.m_groupBoxSelectSP.Size = new System.Drawing.Size(512, 256);
            // 
            // m_labelSelectSP
            // 
            this.m_labelSelectSP.Location = new System.Drawing.Point(8, 32);
            // 
            // m_labelProjects
            // 
            this.m_labelProjects.Location = new System.Drawing.Point(160, 56);
            // 
            // m_treeViewProjects
            // 
            this.m_treeViewProjects.LineColor = System.Drawing.Color.Black;
            this.m_treeViewProjects.Location = new System.Drawing.Point(138, 80);
            this.m_treeViewProjects.Size = new System.Drawing.Size(213, 152);
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Location = new System.Drawing.Point(448, 481);
            this.m_buttonHelp.Click += new System.EventHandler(m_buttonHelp_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Location = new System.Drawing.Point(368, 481);
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Location = new System.Drawing.Point(280, 481);
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.Images.SetKeyName(0, "");
            this.m_imageList.Images.SetKeyName(1, "");
            this.m_imageList.Images.SetKeyName(2, "");
            this.m_imageList.Images.SetKeyName(3, "");
            this.m_imageList.Images.SetKeyName(4, "");
            this.m_imageList.Images.SetKeyName(5, "");
            this.m_imageList.Images.SetKeyName(6, "");
            this.m_imageList.Images.SetKeyName(7, "");
            this.m_imageList.Images.SetKeyName(8, "");
            this.m_imageList.Images.SetKeyName(9, "");
            this.m_imageList.Images.SetKeyName(10, "");
            this.m_imageList.Images.SetKeyName(11, "");
            this.m_imageList.Images.SetKeyName(12, "");
            this.m_imageList.Images.SetKeyName(13, "");
            this.m_imageList.Images.SetKeyName(14, "");
            this.m_imageList.Images.SetKeyName(15, "");
            // 
            // m_labelProjectName
            // 
            this.m_labelProjectName.Location = new System.Drawing.Point(24, 84);
            // 
            // m_textBoxProjectName
            // 
            this.m_textBoxProjectName.Location = new System.Drawing.Point(112, 80);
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
            // ProjectRetrievalForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(544, 516);
            this.Name = "ProjectRetrievalForm";
            this.Text = "";
            this.m_groupBoxProjectDetails.ResumeLayout(false);
            this.m_groupBoxProjectDetails.PerformLayout();
            this.m_groupBoxSelectSP.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
