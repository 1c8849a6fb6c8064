/*
 * Deletes CMS-FCE projects (.fct files under CMSFCEConfig.CMSFCEProjectsPath) together with their
 * report folders, and optionally their associated ProVision data. It gives the base
 * DeleteProjectForm its path, extension and tool names. The OK handler asks for confirmation, then
 * handles each selected list item. When the whole project is to be deleted, it removes the
 * ProVision data first and deletes the project files only if that step succeeded. If the open
 * project is deleted, it is closed; the form then closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.CMSFCE.UI
{
	public class CMSFCEDeleteProjectForm : DeleteProjectForm
	{
		/// <summary>
		/// Used by the OK handler to close the open project when its name matches a deleted one.
		/// </summary>
		private CMSFCEProject m_project = null;
		private IContainer components;

		public CMSFCEDeleteProjectForm(CMSFCEProject project)
		{
			InitializeComponent();
			InitialiseBase();
			m_project = project;

		}

		protected CMSFCEDeleteProjectForm()
		{
			InitializeComponent();
			InitialiseBase();
		}

		#region DeleteProjectForm Impelmentation
		protected override string ProjectsPath
		{
			get { return CMSFCEConfig.CMSFCEProjectsPath; }
		}
		protected override string ProjectExtension
		{
			get { return ".fct"; }
		}
		protected override string AbbreviatedToolName
		{
			get { return "CMS-FCE"; }
		}
		protected override string FullToolName
		{
			get { return "CMS-Flatten Consolidate and Extend"; }
		}

		protected override void m_okButton_Click(object sender, EventArgs e)
		{
			//confirm
			string msg;
			if (m_deleteWholeProject)
				msg = "Are you sure you want to delete the selected information and associated ProVision data?";
			else
				msg = "Are you sure you want to delete the selected information?";
			DialogResult response = MessageBox.Show(msg, "Confirmation", MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);
			if (response == DialogResult.No)
				return;

			foreach (int i in m_listView.SelectedIndices)
			{

				string pvProject = null;

				string sProjectName = m_listView.Items[i].Text;

				// For the name Alpha this gives ProjectsPath\Alpha.fct, and the report folder
				// becomes ProjectsPath\Reports\Alpha.
				string sProjectFile = ProjectsPath + "\\" + sProjectName + ProjectExtension;
				string sProjectReportPath = Path.Combine(ProjectsPath, Path.Combine("Reports", sProjectName));
				//need to delete pvn

				if (m_deleteWholeProject)
				{
					// pvProject stays null unless the whole project is deleted, so the ProVision
					// step is skipped otherwise.
					pvProject = GetPVProjectPath(sProjectFile);
				}
				bool success = true;
				if (pvProject != null && pvProject.Length > 0)
				{
					// Support pvn ReadOnly mode delete part
					if (!BaseProject.IsPVNOpened())
					{
						if (!BaseConfig.DeleteFile(pvProject))
						{
							MessageBox.Show("Cannot delete the associated ProVision data.\nPerhaps it does not exist or is being accessed by ProVision or another application.",
								"Warning",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
							success = false;
						}
					}
					else
					{
						MessageBox.Show("To delete the assocated ProVision project\nyou should close ProVision first.",
							"Warning",
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);

						success = false;
					}
				}
				// success is false only when ProVision deletion failed or was blocked; the project
				// and its reports then remain.
				if (success)
				{
					// delete it
					BaseConfig.DeleteFile(sProjectFile);
					// Results of these deletions are not checked.
					BaseConfig.DeleteFile(sProjectReportPath);

					// Close project if deleted
					if (m_project.ProjectName == sProjectName)
						m_project.Close();

					// done
					m_deleted = true;
				}
			}
			// Closes after the loop whatever happened to each item, including when nothing was
			// deleted.
			Close();
		}

		protected override string GetPVProjectPath(string projectPath)
		{
			return CMSFCEProject.FindPVProjectName(projectPath);
		}
		#endregion DeleteProjectForm Impelmentation

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
		}
	}
}
