namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// What each tool's delete dialog gives: its names, project folder and extension, and the
	/// ProVision project linked to one of its projects.
	/// </summary>
	public partial class DeleteProjectForm
	{
		protected virtual string AbbreviatedToolName { get { return null; } }
		protected virtual string FullToolName { get { return null; } }
		protected virtual string ProjectsPath { get { return null; } }
		protected virtual string ProjectExtension { get { return null; } }

		protected virtual string GetPVProjectPath(string projectPath)
		{
			return null;
		}
	}
}
