using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.TMT.Data;

namespace Galdevia.ProVision.TMT.UI
{
	/// <summary>
	/// Deletion dialog configured for TMT projects: folder, ".tmt" extension and tool names come
	/// from these overrides.
	/// </summary>
	public class TMTDeleteProjectForm : DeleteProjectForm
	{
		private System.ComponentModel.IContainer components;

		public TMTDeleteProjectForm() : base()
		{
			InitializeComponent();
            // Runs after InitializeComponent so the base dialog sees this form's controls and
            // overridden tool settings.
            base.InitialiseBase();
		}

		protected override string ProjectsPath
		{
			get
			{
                return Galdevia.ProVision.TMT.Data.Config.TMTProjectsPath;
			}
		}

		protected override string ProjectExtension
		{
			get
			{
				// Includes the leading dot, matching the form of Path.GetExtension.
				return ".tmt";
			}
		}

		protected override string AbbreviatedToolName
		{
			get
			{
				return "TMT";
			}
		}

		protected override string FullToolName
		{
			get
			{
				return "Translation Migration Tool";
			}
		}

		/// <summary>
		/// Accessor - from the project path, will return the name of the PV project
		/// </summary>
		protected override string GetPVProjectPath(string projectPath)
		{
			// Despite the name, this returns the linked validation project's name found from the
			// TMT project file.
			return Model.TMTProject.FindPVProjectName(projectPath);
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
