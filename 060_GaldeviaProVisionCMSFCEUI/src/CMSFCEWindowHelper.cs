/*
 * Static UI helpers for preparing and validating CMS/ESIT projects: narrowing a combo box to the
 * project's target types, confirming an overwrite, checking that mapping tables exist in a
 * CMSFCEDataset, and checking a source switch's platform and software version. The platform comes
 * from the switch's .sai config through BaseDevice.GetPlatform, and the version from the "Type"
 * line of its .sai.hid file, which GetCMSVersion reads through GetFileField. The checks report
 * failures with DisplayError and return false, but the version checks still throw when the
 * .sai.hid file is missing, since GetFileField throws and nothing in between catches it.
 */
using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.CMSFCE.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.CMSFCE.UI
{
	public class CMSFCEWindowHelper : WindowHelper
	{
		/// <summary>
		/// ESIT and S8700_ESIT projects keep only items whose text contains the ESIT name, and
		/// every other type removes exactly those items, so both branches test the same substring.
		/// Items must be strings or the cast throws.
		/// </summary>
		public static void FilterComboBox(ComboBox combo, ProjectType thisProjectType)
		{
			//	Get filter on the project type
			string filterString = ProjectType.ESIT.ToString("g");
			string keepString;
			if (thisProjectType == ProjectType.ESIT || thisProjectType == ProjectType.S8700_ESIT)
				keepString = ProjectType.ESIT.ToString("g");
			else
				keepString = ProjectType.CMS.ToString("g");
			//	Remove the items of unwanted target types
			int count = combo.Items.Count;
			int removeCount = 0;
			// removeCount moves the index back once per removal; e.g. "CMS A","ESIT B","CMS C" for
			// an ESIT project: i=0 removes "CMS A", i=1 reads index 0 and keeps "ESIT B", i=2
			// reads index 1 and removes "CMS C".
			for (int i = 0; i < count; i++) 
			{
				if (filterString == keepString)
				{
					if (((string)combo.Items[i - removeCount]).IndexOf(filterString) == -1)
					{
						combo.Items.RemoveAt(i - removeCount);
						removeCount++;
					}
				}
				else if (((string)combo.Items[i - removeCount]).IndexOf(filterString) != -1)
				{
					combo.Items.RemoveAt(i - removeCount);
					removeCount++;
				}
			}
		}
		/// <summary>
		/// No file at the path means Yes without asking; otherwise the user's answer is returned.
		/// </summary>
		public static DialogResult CanProcessProject(string projectPath)
		{
			if (System.IO.File.Exists(projectPath))
			{
				// The project file already exists. Ask the user whether he wants to delete this project.
				return DisplayConfirmation("The project {0} already exists!\nDo you want to replace the existing project?", Path.GetFileNameWithoutExtension(projectPath));
			}
			else
			{
				// The project file doesn't exist.
				return DialogResult.Yes;
			}
		}
		/// <summary>
		/// Text after a second " - " is dropped, and the CMS path is joined to the projects root
		/// with a backslash.
		/// </summary>
		public static string GetSwitchPath(TreeNode node)
		{
			string[] seperator = new string[] {" - "};
			string[] arrayNodeInfo = node.Text.Split(seperator, StringSplitOptions.None);
			// Node text is expected as "project - switch"; text without a " - " throws
			// IndexOutOfRangeException.
			return BaseConfig.PVProjectsPath + "\\" + CMSFCEConfig.GetCMSPath(arrayNodeInfo[0].Trim(),arrayNodeInfo[1].Trim());
		}
		public static bool ValidDataExists(string tableName, CMSFCEDataset ds)
		{
			int count = ds.CMSs.Rows.Count;
			// This name is looked up as a table of its own, not once per CMS row.
			if (tableName == "circuit-packs mapping")// for "Circuit Packs" mapping, check that it exists
			{
				foreach(System.Data.DataTable dt in ds.Tables)
				{
					if (dt.TableName == tableName)
						return true;
				}
				
				return false;
			}
			// Starts at 1: row 0 is the target CMS, which has no mapping table of its own; with
			// zero or one row the result is true.
			for(int i=1; i<count; i++)
			{
				CMSFCEDataset.CMSsRow srow =(CMSFCEDataset.CMSsRow)ds.CMSs.Rows[i];

				// The name combines tableName with the "project - switch" label, the same form
				// GetSwitchPath splits; the first row without such a table makes the result false.
				string mappingTableName = MappingTable.GetMappingTableName(tableName, srow.ProjectName+" - "+ srow.CMSName); 
				bool OK = false;
				foreach(System.Data.DataTable dt in ds.Tables)
				{
					if(dt.TableName == mappingTableName)
					{ OK = true; break;}
				}
				if(!OK)
					return false;
			}
			return true;
		}
		/// <summary>
		/// Returns the ValidationType of the first row with this exact name; with no match the
		/// error is shown and null returned, so callers must test for null.
		/// </summary>
		public static string GetValidationRule(string mappingName, CMSFCEDataset ds)
		{
			foreach(CMSFCEDataset.MappingValidationsRow mrow in ds.MappingValidations)
			{
				if (mappingName == mrow.MappingName)
				{
					return mrow.ValidationType;
				}
			}

			DisplayError(String.Format("Cannot find mapping table '{0}'", mappingName));
			return null;
		}
		/// <summary>
		/// Takes the first line longer than field that starts with it, and returns what follows
		/// field plus one separator character; e.g. field "Type" and line "Type=R10" give "R10".
		/// Null means no line matched, while a missing file throws.
		/// </summary>
		public static string GetFileField(string field, string filepath)
		{
			if (!File.Exists(filepath))
				throw new Exception("file doesn't exist: "+filepath);

			StreamReader sr = new StreamReader(filepath);
			string line, target = null;
			int NameLen = field.Length;

			while( (line = sr.ReadLine()) != null)
			{
				if (line.Length > NameLen && line.Substring(0,NameLen) == field)
				{
					target = line.Substring(NameLen+1, line.Length-NameLen-1);
					break;
				}
			}
			sr.Close();
			return target;

		}
		/// <summary>
		/// Returns quietly on a match; otherwise throws with the allowed platforms joined by ", "
		/// after the trailing separator is cut off.
		/// </summary>
		private static void VerifySourcePlatformValidity(string platform, string switchName, CMSFCEDataset ds)
		{
			foreach(CMSFCEDataset.SourcePlatformsRow platrow in ds.SourcePlatforms)
			{
				if (platform == platrow.Platform)
					return;
			}

			string platformlist = "";
			foreach(CMSFCEDataset.SourcePlatformsRow platrow in ds.SourcePlatforms)
			{
				platformlist += (platrow.Platform+", ");
			}
			platformlist = platformlist.Substring(0, platformlist.Length-2);
			throw new Exception(String.Format("The switch \"{0}\" has an invalid platform for this operation.\nUse TMT to upgrade it to one of {1}.", switchName, platformlist));
		}
		/// <summary>
		/// Every exception, including the one VerifySourcePlatformValidity throws, becomes an error
		/// message and a false result.
		/// </summary>
		public static bool CheckSourcePlatform(TreeViewCMSItem item, CMSFCEDataset ds)
		{
			try
			{
				CMSFCEDataset.CMSsRow srow = item.CMSsRow;
				PlatformType pType = BaseDevice.GetPlatform(Path.Combine(BaseConfig.PVProjectsPath, CMSFCEConfig.GetConfigPath(srow.ProjectName, srow.CMSName, ".sai", srow.ConfigName)));
				VerifySourcePlatformValidity(pType.ToString("g"), item.CMSName, ds);
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
				return false;
			}
			return true;
		}
		public static bool CheckSourceSoftwareVersionCM(TreeViewCMSItem item, CMSFCEDataset ds, string selectedVersion)
		{
			CMSFCEDataset.CMSsRow srow = item.CMSsRow;
			//	The version is read from the .sai.hid file.
			string version = GetCMSVersion(srow.ProjectName, srow.CMSName);
			// GetCMSVersion has already shown an error for null, so no second message is needed
			// here.
			if (version == null)
				return false;
			if (version != selectedVersion)
			{
				WindowHelper.DisplayError(string.Format("The switch '{0}' has software version {1}, which does not match the selected software version {2}!", 
					srow.CMSName, version, selectedVersion));
				return false;
			}
			return true;
		}
		public static bool CheckSourceSoftwareVersionCM(TreeViewCMSItem item, CMSFCEDataset ds, System.Collections.ArrayList cmVersions)
		{
			CMSFCEDataset.CMSsRow srow = item.CMSsRow;
			//	The version is read from the .sai.hid file.
			string version = GetCMSVersion(srow.ProjectName, srow.CMSName);
			if (version == null)
				return false;

			bool validVersion = false;
			// A null list gets its own error and returns false; elements must be strings or the
			// foreach cast throws.
			if (cmVersions != null)
			{
				foreach (string cmVersion in cmVersions)
				{
					if (version == cmVersion)
					{
						validVersion = true;
						break;
					}
				}

				if (!validVersion)
					WindowHelper.DisplayError(string.Format("The switch '{0}' has software version {1}, which is not supported by the selected switch merge!", srow.CMSName, version));
				return validVersion;
			}
			else
			{
				WindowHelper.DisplayError("Communication Manager versions are not defined!");
				return validVersion;
			}
		}
		public static bool CheckSourceSoftwareVersionR10(TreeViewCMSItem item, CMSFCEDataset ds)
		{
			CMSFCEDataset.CMSsRow srow = item.CMSsRow;
			string type = GetCMSVersion(srow.ProjectName, srow.CMSName);
			if (type == null)
				return false;

			// "DEFINITY ECS-" is 13 characters, so index 14 is the second character after the
			// hyphen: "DEFINITY ECS-R10" has '1' there and passes, "DEFINITY ECS-R9" has '9' and
			// fails, and any load starting "DEFINITY G3" fails.
			if (type.IndexOf("DEFINITY G3") == 0 || (type.IndexOf("DEFINITY ECS-")==0 && type[14] != '1' ))
			{
				WindowHelper.DisplayError("The Software load of the source switch is\n\"" + type + "\". This needs to be upgraded\nto at least R10 to be used in this project");
				return false;
			}
			return true;
		}
		public static string GetCMSVersion(string projectName, string cmsName)
		{
			string filepath = Path.Combine(BaseConfig.PVProjectsPath, CMSFCEConfig.GetCMSPath(projectName, cmsName))+"\\"+cmsName+".sai.hid";
			string versionType = GetFileField("Type", filepath);
			if (versionType == null)
				WindowHelper.DisplayError(string.Format("Can not find software version in file {0}", filepath));
			return versionType;
		}
	}
}
