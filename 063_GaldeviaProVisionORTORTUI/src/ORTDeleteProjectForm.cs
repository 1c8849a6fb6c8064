using Galdevia.ProVision.ORT.ORTModel;
using Galdevia.ProVision.SMT.UI;
using Galdevia.ProVision.Common.CommonModel;
using System.ComponentModel;

namespace Galdevia.ProVision.ORT.ORTUI
{
	/// <summary>
	/// Form to delete selected ORT projects.
	/// </summary>
	public class ORTDeleteProjectForm : SMTDeleteProjectForm
	{
		private IContainer components = null;

		/// <summary>
		/// Constructor. Initialise the form.
		/// </summary>
		/// <param name="project">Current project.</param>
		public ORTDeleteProjectForm(ORTProject project)
			: base(project)
		{
			// InitialiseBase runs after InitializeComponent so the base sees this tool's path,
			// extension and names through the overrides.
			InitializeComponent();
			InitialiseBase();
		}

		/// <summary>
		/// Get the projects path for this tool.
		/// </summary>
		protected override string ProjectsPath
		{
			get { return ORTConfig.ORTProjectsPath; }
		}

		/// <summary>
		/// Get the project file extension for this tool.
		/// </summary>
		protected override string ProjectExtension
		{
			// Only files with this extension under ProjectsPath are handled as projects of this
			// tool.
			get { return ".ort"; }
		}

		/// <summary>
		/// Get the abbreviated tool name for this tool.
		/// </summary>
		protected override string AbbreviatedToolName
		{
			// The abbreviated and full names are used by the base form for this tool's user-facing
			// text.
			get { return "ORT"; }
		}

		/// <summary>
		/// Get the full tool name for this tool.
		/// </summary>
		protected override string FullToolName
		{
			get { return "Renumbering Tool"; }
		}

		/// <summary>
		/// Bit of a kludge but we have to return the name of the PV project associated with the given ORT project.
		/// </summary>
		/// <param name="projectPath">Name and path of the ORT project file.</param>
		/// <returns>Name and path of associated PV project file.</returns>
		protected override string GetPVProjectPath(string projectPath)
		{
			// Maps an ORT project file to its linked PV project file, so the base form can delete
			// the linked project along with it.
			return ORTProject.GetPVProjectName(projectPath);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is created in InitializeComponent, so it is null only if that call never
			// ran.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
		}
		#endregion
	}
}
