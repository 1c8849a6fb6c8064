/*
 * Builds the file names, folder paths and registry key that the CMS-FCE tool uses, on top of the
 * install, application-data and bin locations held by BaseConfig. Relative project paths are put
 * together as "project.prj\switch.swi\config.cfg" strings, while merge template folders are
 * resolved under the merge path and checked against a sibling ".fcd" file. Every path property
 * recomputes its value on each read, so nothing is cached between calls. CMSFCEConstants holds
 * display labels and names shared with the merge code.
 */
using System;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using System.Data;

/*
 * CMSFCEConfiq is the class that kept track of the Registery, path for ProVision install, path for projects,
 * path for merge, and file extension.
 */
namespace Galdevia.ProVision.CMSFCE.Data
{
	public class CMSFCEConfig : BaseConfig
	{
		public const string CMSFCE_PROJECT_EXT = ".fct";
		public const string CMSFCE_MERGE_EXT  = ".fcd";
		public const string CMSFCE_ARCHIVE_EXT = ".fca";
		public const string CMSFCE_NOTES_EXT = ".fcn";
		public const string CMSFCE_SOURCETEMPLATES_PATH = "Source";
		public const string CMSFCE_TARGETTEMPLATES_PATH = "Target";
		public const string REPORTS_SUB_DIRECTORY = "Reports";
		// Field values
		public const string CABINET_FIELD_NAME = "Cabinet";
		public const string BOARD_FIELD_NAME = "Board";
		public const string GATEWAY_NUMBER_FIELD_NAME = "Number"; 
		public const string CURRENT_VERSION_ID = "19";
		/// <summary>
		/// Constant concatenation gives "19.2", so LATEST_VERSION reads "Standard CMS 19.2 Series".
		/// </summary>
		public const string CURRENT_VERSION = CURRENT_VERSION_ID + ".2";
		public const string LATEST_VERSION = "Standard CMS " + CURRENT_VERSION + " Series";

		/// <summary>
		/// Protected, so only derived classes can construct it; the members are static.
		/// </summary>
		protected CMSFCEConfig() {}

		/// <summary>
		/// CreateSubKey opens or creates the key on every access and returns a new RegistryKey
		/// object, which the caller should close.
		/// </summary>
		public static Microsoft.Win32.RegistryKey CMSFCERegKey { get { return PVRegKey.CreateSubKey("CMS-FCE"); } }

		public static string CMSFCEProjectsPath { get { return CreateFolder(Path.Combine(pvAppDataPath, "Data", "CMS-FCE")); } }
		public static string CMSFCEMergePath { get { return CreateFolder(Path.Combine(pvInstallPath,@"Data\CMS-FCE")); } }
		public static string CMSFCEHelpPath  { get { return Path.Combine(pvBinPath, "CMS-FCE.chm"); } }
		public static string CMSFCEMainSection { get { return "CMS_FCE"; } }
		public static string CMSFCEMainTopic { get { return "overview_of_cms_fce.htm"; } }

		public static string FormPropertiesFile(string mergeTemplate) 
		{
			// The match is case-sensitive, so "cms18" or any name without "CMS18" falls through to
			// the CMS19 file; a null argument throws.
			if (mergeTemplate.IndexOf("CMS18") >= 0)
			{
				return "FormProperties CMS18.xml";
			}
			return "FormProperties CMS19.xml";
		}

		public static string GetTemplatesPath(string switchMerge, bool source)
		{
			string templateRoot = Path.Combine(CMSFCEMergePath, switchMerge);
			// The template must exist as a ".fcd" file beside its folder: for "X", MergePath\X.fcd
			// is checked and MergePath\X\Source or MergePath\X\Target is returned.
			if (!File.Exists(templateRoot + CMSFCEConfig.CMSFCE_MERGE_EXT)) 
			{
				throw new ArgumentException(string.Format("CMS-FCE {0} does not exist!", switchMerge), "switchMerge");
			}
			return Path.Combine(templateRoot, source ? CMSFCEConfig.CMSFCE_SOURCETEMPLATES_PATH : CMSFCEConfig.CMSFCE_TARGETTEMPLATES_PATH);
		}

		public static string GetConfigPath(string projectName, string switchName, string configName)
		{
			// For ("P", "S", "C") this gives the relative path "P.prj\S.swi\C.cfg".
			return string.Format("{0}{1}\\{2}{3}\\{4}{5}", projectName, ".prj", switchName, ".swi", configName, ".cfg");
		}

		public static string GetConfigPath(string projectName, string switchName, string switchExt, string configName)
		{
			// switchExt is inserted as given, so it must include its leading dot.
			return string.Format("{0}{1}\\{2}{3}\\{4}{5}", projectName, ".prj", switchName, switchExt, configName, ".cfg");
		}

		public static string GetCMSPath(string projectName, string cmsName)
		{
			// For ("P", "N") this gives "P.prj\N.sai".
			return string.Format("{0}{1}\\{2}{3}", projectName, ".prj", cmsName, ".sai");
		}		
	}
	public class CMSFCEConstants
	{                
		/* Old merge code constans */
		public const string FORM_SEPARATOR = " - ";
		public const char SPACE_CHAR = ' ';		
		public const string CIRCUIT_PACKS_MAPPING_NAME = "circuit-packs mapping";
		public const string MEDIA_GATEWAY_MAPPING_NAME = "media-gateway mapping";

		/* New merge code constans */
		public const string SHOW_All = "All – Alphabetical";
		public const string SHOW_DMR = "Default Merge Rule";
		public const string SHOW_CW = "Core Wins";
		public const string SHOW_MACP = "Merge All With Core Prevailing";
		public const string SHOW_RCO = "Report Conflict Only";
		public const string SHOW_IA = "Ignore All";
		public const string SHOW_CXW = "Candidate_X_Wins";
		public const string SHOW_MACXW = "MergeAllWithCandidate_X_Prevailing";

		public const string CMSFCE_FULL_NAME = "CMS-Flatten Consolidate and Extend";
		public const string CMSFCE_ABREV_NAME = "CMS-FCE";
		public const string CMSFCE_TOOL_NAME = "CMS FCE Tool";
	}
}
