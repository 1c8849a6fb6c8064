// Stand-in for the project archive object of the ProVision table engine (COM library PVN: COMArchive,
// COMArchiveClass): the password settings used when a project is archived, and the projects folder they apply to.
namespace PVN
{
	public interface COMArchive
	{
		void Open(string projectsPath, out bool valid);
		void SavePassword(bool save);
		void Close();
		bool SavePasswords { get; set; }
		bool WarnPasswords { get; set; }
	}

	public class COMArchiveClass : COMArchive
	{
		// Held by the component, so every archive object sees the same settings.
		private static bool s_savePasswords;
		private static bool s_warnPasswords = true;

		// The archive is the projects (*.prj folders) of the projects folder; with none there is nothing to open.
		public void Open(string projectsPath, out bool valid)
		{
			valid = System.IO.Directory.Exists(projectsPath) && System.IO.Directory.GetDirectories(projectsPath, "*.prj").Length > 0;
		}

		// The project files written here hold no passwords, so there is nothing to keep or strip.
		public void SavePassword(bool save)
		{
		}

		public void Close()
		{
		}

		public bool SavePasswords
		{
			get { return s_savePasswords; }
			set { s_savePasswords = value; }
		}

		public bool WarnPasswords
		{
			get { return s_warnPasswords; }
			set { s_warnPasswords = value; }
		}
	}
}
