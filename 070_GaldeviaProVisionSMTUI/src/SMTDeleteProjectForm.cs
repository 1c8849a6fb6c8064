/*
 * Confirms and deletes the SMT projects selected in the list, optionally together with each one's
 * linked ProVision project. For every selection it builds the project file path and reports folder
 * under the SMT projects path. When whole-project deletion is chosen, the linked ProVision file is
 * deleted first, and the SMT project is kept if that fails or ProVision is open. A deleted project
 * whose name matches the loaded project is closed, and the form closes after the loop.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;
using System.IO;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SMT.UI
{
	public class SMTDeleteProjectForm : DeleteProjectForm
	{
		/// <summary>
		/// Assigned only by the public constructor; it is compared by name with each deleted entry.
		/// </summary>
		private SMTProject m_project;
		private System.ComponentModel.IContainer components;
		public SMTDeleteProjectForm(SMTProject project)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			base.InitialiseBase();
			m_project = project;
		}

		protected SMTDeleteProjectForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			base.InitialiseBase();
		}

		protected override string ProjectsPath
		{
			get { return Galdevia.ProVision.SMT.Data.SMTConfig.SMTProjectsPath; }
		}

		protected override string ProjectExtension
		{
			get { return ".smt"; }
		}

		protected override string AbbreviatedToolName
		{
			get { return "SMT"; }
		}

		protected override string FullToolName
		{
			get { return "Switch Merge Tool"; }
		}

		#region Form event handling
		protected override void m_okButton_Click(object sender, System.EventArgs e)
		{
			// Answering No cancels the deletion for all selections; the question mentions
			// ProVision data only when m_deleteWholeProject is set.
			if (MessageBox.Show(this.m_deleteWholeProject ? "Are you sure you want to delete the selected information and associated ProVision data?" :
				"Are you sure you want to delete the selected information?",
				"Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			foreach (int itemIndex in this.m_listView.SelectedIndices)
			{
				string PVProjectPath = null;
				string baseName = this.m_listView.Items[itemIndex].Text;
				// For a base name A, this gives ProjectsPath\A.smt and ProjectsPath\Reports\A.
				string path = ProjectsPath + @"\" + baseName + ProjectExtension;
				string reportDir = Path.Combine(ProjectsPath, Path.Combine("Reports", baseName));

				if (m_deleteWholeProject)
				{
					PVProjectPath = GetPVProjectPath(path);
				}
				bool success = true; // kep track of the deletion of the associated ProVision project
				// A null or empty path means there is no linked ProVision project, so success
				// stays true and the SMT files are removed.
				if (PVProjectPath != null && PVProjectPath.Length > 0)
				{ // delete the asscoiated ProVision project
					if (!BaseProject.IsPVNOpened())
					{
						if (!BaseConfig.DeleteFile(PVProjectPath))
						{
							MessageBox.Show("Cannot delete the associated ProVision data.\nPerhaps it does not exist or is being accessed by ProVision or another application.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							success = false;
						}
					}
					else
					{
						MessageBox.Show("To delete the assocated ProVision project\nyou should close ProVision first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						success = false;
					}
				}
				// The SMT file and its report folder are deleted without checking the results, and
				// m_deleted is set whatever those calls return.
				if (success)
				{
					//-----------------------------------------
					// Then delete the SMT project
					//-----------------------------------------
					BaseConfig.DeleteFile(path);
					BaseConfig.DeleteFile(reportDir);
					if (m_project.ProjectName == baseName)
					{
						m_project.Close();
					}
					m_deleted = true;
				}
			}
			// The form closes after the loop, whether or not any deletion succeeded.
			this.Close();
		}

		#endregion

		protected override string GetPVProjectPath(string projectPath)
		{
			return SMTProject.FindPVProjectName(projectPath);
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
			// 
			// SMTDeleteProjectForm
			// 
			this.components = new System.ComponentModel.Container();
		}
	}

}
