using System;
using System.IO;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.TMT.Data
{
	/// <summary>
	/// TMT's registry key, folders and help. Projects (.tmt) live under the user's data folder;
	/// platform migrations (&lt;name&gt;.tmd, with the template folders &lt;name&gt;\Source and
	/// &lt;name&gt;\Target) under the install folder.
	/// </summary>
	public class Config : BaseConfig
	{
		public const string TMT_MIGRATION_EXT = ".tmd";
		public const string SOURCE_TEMPLATES_PATH = "Source";
		public const string TARGET_TEMPLATES_PATH = "Target";

		protected Config() { }

		public static Microsoft.Win32.RegistryKey TMTRegKey { get { return PVRegKey.CreateSubKey("TMT"); } }

		public static string TMTProjectsPath { get { return CreateFolder(Path.Combine(pvAppDataPath, "Data", "TMT")); } }
		public static string TMTMigrationsPath { get { return CreateFolder(Path.Combine(pvInstallPath, "Data", "TMT")); } }
		public static string TMTHelpPath { get { return Path.Combine(pvBinPath, "TMT.chm"); } }
		public static string TMTMainSection { get { return "TMT"; } }
		public static string TMTMainTopic { get { return "overview_of_tmt.htm"; } }

		/// <summary>
		/// The folder of the migration's source or target templates; the migration must exist.
		/// </summary>
		public static string GetTemplatesPath(string migration, bool source)
		{
			string templateRoot = Path.Combine(TMTMigrationsPath, migration);
			if (!File.Exists(templateRoot + TMT_MIGRATION_EXT))
			{
				throw new ArgumentException(string.Format("Platform migration {0} does not exist!", migration), "migration");
			}
			return Path.Combine(templateRoot, source ? SOURCE_TEMPLATES_PATH : TARGET_TEMPLATES_PATH);
		}
	}
}
