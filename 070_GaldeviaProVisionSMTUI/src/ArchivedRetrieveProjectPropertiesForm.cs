/*
 * Shows an archived retrieve or estimate project's properties, lets the user edit its description
 * and restores the archive when Restore is pressed. The constructor binds the dataset row and
 * switch table before base setup. The OK handler writes the description into the row, asks before
 * overwriting existing project files, then restores. The caller reads DialogResult and
 * OpenRestoredProject afterwards.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonModel;

using Galdevia.ProVision.SMT.Model;


namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// This class displays project details for users to examine and possibly modify.
	/// </summary>
	public class ArchivedRetrieveProjectPropertiesForm : SMTBaseRetrievePropertiesForm
	{
		/// <summary>
		/// Archive path kept from construction and passed unchanged to SMTProject.Restore.
		/// </summary>
		private string m_fileName;

		private const string MERGE_TITLE	  = "Archived Retrieve Project Properties";
		private const string ESTIMATE_TITLE = "Archived Estimate Source Retrieval Properties";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox m_checkBoxOpen;

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="fileName">The .WISE file.</param>
		/// <param name="propRow">Direct reference to the dataset row.</param>
		/// <param name="switchTable">Direct reference to the switches table.</param>
		public ArchivedRetrieveProjectPropertiesForm(string fileName, 
			SMTDataset.ProjectPropertiesRow propRow, SMTDataset.SwitchesDataTable switchTable)
		{
			// Runs first so the controls exist; the designer's empty Text is then replaced by the
			// title chosen below.
			InitializeComponent();

			m_fileName	= fileName;
			m_properties	= propRow;
			m_switches		= switchTable;

			// Only the Retrieve type name gets MERGE_TITLE; any other type string, even an
			// unrecognised one, gets the estimate title.
			if (m_properties.ProjectType == Enum.Format(typeof(ProjectType), ProjectType.Retrieve, "g"))
			{
				Text = MERGE_TITLE;
			}
			else
			{
				Text = ESTIMATE_TITLE;
			}

			// Called only after the row and switch table fields are assigned.
			InitialiseBase();
		}

		/// <summary>
		/// Indicates whether the restored project should be opened.
		/// </summary>
		public bool OpenRestoredProject
		{
			get {return m_checkBoxOpen.Checked;}
		}

		/// <summary>
		/// Displays the help topic for restoring projects.
		/// </summary>
		protected override void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null, SMTConfig.SMTHelpPath, HelpNavigator.KeywordIndex, "Restoring Projects", "SMT");
		}

		/// <summary>
		/// OK button click event handler
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">event arguments</param>
		protected override void m_buttonOK_Click(object sender, EventArgs e)
		{
			// table values
			m_properties.Description = m_textBoxDescription.Text;

			// A No answer cancels the dialog before any file is touched.
			if (CanProcessArchive() == DialogResult.No)
			{
				DialogResult = DialogResult.Cancel;
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			// Restore the project.
			try
			{
				SMTProject.Restore(m_fileName, m_properties.ProjectName);
			}
			catch (Exception ex)
			{
				// The cursor is reset and the dialog cancelled after the error is shown, so a
				// failed restore never reports OK.
				WindowHelper.DisplayError("The restore process failed! Make sure the associated forms are not open in ProVision!\n\nAdditional information:\n" + ex.Message);
				
				Cursor.Current = Cursors.Default;
				DialogResult = DialogResult.Cancel;
				return;
			}
			
			Cursor.Current = Cursors.Default;

			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Confirms whether the archived file can be processed.
		/// </summary>
		/// <returns></returns>
		private DialogResult CanProcessArchive()
		{
			// For project "Alpha" this checks Alpha.smt under the SMT projects folder and
			// Alpha.prj under the ProVision projects folder.
			string proPath = Path.Combine(SMTConfig.SMTProjectsPath, m_properties.ProjectName + ".smt");
			string pvPath  = Path.Combine(BaseConfig.PVProjectsPath, m_properties.ProjectName + ".prj");

			// If either file exists, the user's Yes or No decides; if neither exists, the result
			// is Yes without a prompt.
			if (File.Exists(proPath) || File.Exists(pvPath))
			{
				return MessageBox.Show("The archived SMT project and/or its Source and Target Switches already exist!\n\nDo you want to proceed and replace the existing files?",
													 "Confirmation",
													 MessageBoxButtons.YesNo, 
													 MessageBoxIcon.Question);
			}

			return DialogResult.Yes;
		}

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on explicit disposal, not on finalisation.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
	
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_checkBoxOpen = new System.Windows.Forms.CheckBox();

			this.m_groupBoxSelectSourcePLatform.SuspendLayout();
			this.m_groupBoxProjectDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBoxSelectSourcePLatform
			// 
			this.m_groupBoxSelectSourcePLatform.Controls.AddRange(new System.Windows.Forms.Control[] 
			{
				this.m_checkBoxOpen
			});
			this.m_groupBoxSelectSourcePLatform.Size = new System.Drawing.Size(496, 224);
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
			this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOK.Location = new System.Drawing.Point(256, 512);
			this.m_buttonOK.Text = "Restore";
			this.m_buttonOK.Visible = true;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Location = new System.Drawing.Point(344, 512);
			this.m_buttonCancel.Visible = true;
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(432, 512);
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
			this.m_textBoxDescription.Visible = true;
			// 
			// m_labelDescription
			// 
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
			// m_checkBoxOpen
			// 
			this.m_checkBoxOpen.Checked = true;
			this.m_checkBoxOpen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxOpen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_checkBoxOpen.Location = new System.Drawing.Point(112, 192);
			this.m_checkBoxOpen.Name = "m_checkBoxOpen";
			this.m_checkBoxOpen.Size = new System.Drawing.Size(192, 24);
			this.m_checkBoxOpen.TabIndex = 6;
			this.m_checkBoxOpen.Text = "Open the restored  project";
			// 
			// ArchivedRetrieveProjectPropertiesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(528, 550);
			this.Controls.AddRange(new System.Windows.Forms.Control[] 
			{
				this.m_groupBoxSelectSourcePLatform,
				this.m_buttonOK,
				this.m_buttonCancel,
				this.m_buttonHelp,
				this.m_groupBoxProjectDetails
			});
			this.Name = "ArchivedRetrieveProjectPropertiesForm";
			this.Text = "";

			this.m_groupBoxSelectSourcePLatform.ResumeLayout(false);
			this.m_groupBoxProjectDetails.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
