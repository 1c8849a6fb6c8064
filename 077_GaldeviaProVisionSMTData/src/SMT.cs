using System;
using System.IO;
using Galdevia.ProVision.Common.CommonData;

/*
 * SMTConfig keeps track of the SMT registry key and of the paths of its projects, switch merges
 * (merge templates), help file and switch configs.
 */
namespace Galdevia.ProVision.SMT.Data
{
	public class SMTConfig : BaseConfig
	{
		public const string SMT_PROJECT_EXT = ".smt";
		public const string SMT_MERGE_EXT = ".smd";
		public const string SMT_SOURCETEMPLATES_PATH = "Source";
		public const string SMT_TARGETTEMPLATES_PATH = "Target";

		/// <summary>
		/// Protected so the class serves only as a holder of static members and a base for
		/// subclasses.
		/// </summary>
		protected SMTConfig() {}

		public static Microsoft.Win32.RegistryKey SMTRegKey { get { return PVRegKey.CreateSubKey("SMT"); } }

		/// <summary>
		/// Projects live under the per-user app data path while switch merges live under the
		/// install path.
		/// </summary>
		public static string SMTProjectsPath { get { return CreateFolder(Path.Combine(pvAppDataPath, "Data", "SMT")); } }
		public static string SMTMergePath { get { return CreateFolder(Path.Combine(pvInstallPath, "Data", "SMT")); } }
		public static string SMTHelpPath { get { return Path.Combine(pvBinPath, "SMT.chm"); } }
		public static string SMTMainSection { get { return "SMT"; } }
		public static string SMTMainTopic { get { return "switch_merge_tool/overview_of_smt.htm"; } }

		/// <summary>
		/// The forms and fields of the switch merges: one file beside them, which every switch
		/// merge of the folder reads.
		/// </summary>
		public static string FormPropertiesFile(string mergeTemplate)
		{
			return "FormProperties.xml";
		}

		/// <summary>
		/// The template configs of a switch merge: "&lt;merge&gt;\Source" (copied beside each
		/// source switch) or "&lt;merge&gt;\Target" (copied into the target switch of an estimate).
		/// </summary>
		public static string GetTemplatesPath(string switchMerge, bool source)
		{
			string templateRoot = Path.Combine(SMTMergePath, switchMerge);
			// The template set is valid only when its ".smd" file sits beside the folder of the
			// same name.
			if (!File.Exists(templateRoot + SMT_MERGE_EXT))
			{
				throw new ArgumentException(string.Format("Switch merge {0} does not exist!", switchMerge), "switchMerge");
			}
			return Path.Combine(templateRoot, source ? SMT_SOURCETEMPLATES_PATH : SMT_TARGETTEMPLATES_PATH);
		}

		/// <summary>
		/// A path relative to the ProVision projects folder: ("P","S","C") gives "P.prj\S.swi\C.cfg".
		/// </summary>
		public static string GetConfigPath(string projectName, string switchName, string configName)
		{
			return string.Format("{0}\\{1}.cfg", GetSwitchPath(projectName, switchName), configName);
		}

		public static string GetSwitchPath(string projectName, string switchName)
		{
			return string.Format("{0}.prj\\{1}.swi", projectName, switchName);
		}
	}

	/// <summary>
	/// How a switch is upgraded; a retrieved switch keeps its place, so the project starts at step 0.
	/// </summary>
	public enum UpgradePaths
	{
		UpgradePaths_IN_PLACE = 0
	}
}
