/*
 * Helpers for the SMT screens and wizards that report problems through WindowHelper's
 * DisplayConfirmation and DisplayError. They filter a project-type combo box, check that an
 * SMTDataset holds the needed mapping tables, validation rules and source platforms, and check a
 * switch's software version. The three version checks read the "Type" field of the switch's
 * .swi.hid file through GetSwtichCMVersion and GetFileField. When the field is missing or the
 * version is rejected, they show an error and return false.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// Summary description for SMTWindowHelper.
	/// This class provides generic utilities for SMT
	/// user interface and wizards
	/// </summary>
	public class SMTWindowHelper : WindowHelper
	{
		/// <summary>
		/// For a full or partial translation project, items whose text lacks the FullTranslation
		/// name are removed; for other types, items containing it are removed. projectType2 only
		/// acts as a flag through its equality test, and every item must be a string.
		/// </summary>
		public static void FilterComboBox(ComboBox combo, ProjectType thisProjectType)
		{
			string projectType;
			string projectType2;
			int total;
			int removed=0;

			// project type filters
			projectType = Enum.Format(typeof(ProjectType), ProjectType.FullTranslation, "g");
			projectType2 = 
				thisProjectType==ProjectType.FullTranslation
				||
				thisProjectType==ProjectType.PartialTranslation  	// this project is translation 
				? 
				Enum.Format(typeof(ProjectType), ProjectType.FullTranslation, "g"):	// filter out the non-translation projects
				Enum.Format(typeof(ProjectType), ProjectType.FraudAuthorizationCodes, "g");// filter out the translation projects

			total = combo.Items.Count;
			for (int i=0; i<total; i++)
				if ( projectType == projectType2)
				{	// filter out the non-translation projects
					// Indexing by i-removed stays on the current item after deletions: with A, B,
					// C and A removed at i=0, i=1 reads index 0, now B.
					if ( ((string)combo.Items[i-removed]).IndexOf(projectType) == -1 )
					{
						combo.Items.RemoveAt(i-removed);
						removed++;
					}
				}
				else if 
					( ((string)combo.Items[i-removed]).IndexOf( projectType) != -1)	// filter out the translation projects
				{
					combo.Items.RemoveAt(i-removed);
					removed++;
				}
		}

		/// <summary>
		/// Returns Yes when no file exists; otherwise returns the user's answer to the replace
		/// prompt.
		/// </summary>
		public static DialogResult CanProcessProject(string projectPath) 
		{

			if ( File.Exists(projectPath)) 
			{
				return DisplayConfirmation( "The project {0} already exists!\nDo you want to replace the existing project?", Path.GetFileNameWithoutExtension(projectPath));
			}
			return DialogResult.Yes;
		}

		public static string GetSwitchPath(TreeNode node)
		{
			string[] sep = new string [] {" - "};
			// Node text is expected as "project - switch"; text without a " - " makes items[1]
			// throw.
			string[] items = node.Text.Split(sep, StringSplitOptions.None);
			// For example, "P1 - S1" gives SMTConfig.GetSwitchPath("P1", "S1") under
			// PVProjectsPath.
			return BaseConfig.PVProjectsPath
				+"\\"
				+ SMTConfig.GetSwitchPath(items[0].Trim(), items[1].Trim());
		}

		public static bool ValidDataExists(string tableName, SMTDataset ds)
		{
			/* for each switch,
				check if the mapping table exists
			 */
			int rowCount = ds.Switches.Rows.Count;
			// This table is looked up once by its own name rather than once per switch.
			if( tableName == "circuit-packs mapping" ){
				foreach( System.Data.DataTable t in ds.Tables)
					if( t.TableName == tableName){
						return true;
					}
				return false;
			}

			// Checking starts at row 1, so with one or no switch rows the result is true. The
			// first missing "project - switch" table returns false.
			for (int i=1;i<rowCount;i++)
			{
				SMTDataset.SwitchesRow srow = (SMTDataset.SwitchesRow)ds.Switches.Rows[i];
				string switchLabel =   srow.ProjectName + " - " + srow.SwitchName;
				string ovr = MappingTable.GetMappingTableName( tableName, switchLabel);
				bool find = false;
				foreach( System.Data.DataTable t in ds.Tables)
					if( t.TableName == ovr){
						find = true;
						break;
					}
				if( !find){
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Returns the first exact match; with none, an error is shown and null comes back.
		/// </summary>
		public static string GetValidationRule(string mappingName, SMTDataset ds)
		{
			foreach (SMTDataset.MappingValidationsRow mvr in ds.MappingValidations)
			{
				if (mappingName == mvr.MappingName )
				{
					return mvr.ValidationType;
				}
			}
			DisplayError(string.Format("Cannot find mapping table '{0}'", mappingName));
			return null;
		}

		/// <summary>
		/// Returns the text after the first line starting with field, skipping one separator
		/// character: "Type" and "Type:ABC" give "ABC". A missing file throws, and no match returns
		/// null.
		/// </summary>
		public static string GetFileField( string field, string filepath)
		{	// assuming the seperator is colon

			if (!File.Exists(filepath)) throw new Exception("file doesn't exist: "+filepath);
			StreamReader file = new StreamReader( filepath);
			
			int len = field.Length;
			
			string line;
			string result=null;
			while ( (line = file.ReadLine()) != null)
				if ( line.Length>len && line.Substring(0,len) == field){
					result = line.Substring(len+1,line.Length-len-1);
			    	break;
				}
			file.Close();

			return result;
		}

		/// <summary>
		/// If the platform is not listed, this throws with the allowed platforms;
		/// CheckSourcePlatform shows the message.
		/// </summary>
		private static void VerifySourcePlatformValidity( string platform, string switchName, SMTDataset ds)
		{

			foreach (SMTDataset.SourcePlatformsRow spr in ds.SourcePlatforms)
			{
				if (platform == spr.Platform) return;
			}
			
			string validPlatforms="";
			foreach (SMTDataset.SourcePlatformsRow spr in ds.SourcePlatforms)
			{
				validPlatforms +=  spr.Platform + ", "; 
			}
			// Drops the trailing ", ".
			validPlatforms = validPlatforms.Substring(0, validPlatforms.Length-2);

			throw new Exception( string.Format( "The switch \"{0}\" has an invalid platform for this operation.\nUse TMT to upgrade it to one of {1}.", switchName, validPlatforms));

		}
		
		/// <summary>
		/// Any exception, including an invalid platform, is shown to the user and yields false.
		/// </summary>
		public static bool CheckSourcePlatform( TreeViewSwitchItem item, SMTDataset ds)
		{
			try{
				SMTDataset.SwitchesRow srow = item.SwitchesRow;
				PlatformType pt =  BaseDevice.GetPlatform( Path.Combine( BaseConfig.PVProjectsPath, SMTConfig.GetConfigPath(srow.ProjectName, 
					srow.SwitchName, srow.ConfigName)));
				string platform =  Enum.Format(typeof(PlatformType), pt, "g");
				VerifySourcePlatformValidity( platform, item.SwitchName, ds);
			}
			catch( Exception e)
			{
				DisplayError( e.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The comparison is an exact string match; a null version was already reported by
		/// GetSwtichCMVersion.
		/// </summary>
		public static bool CheckSourceSoftwareVersionCM( TreeViewSwitchItem item, SMTDataset ds, string selectedVersion)
		{
			SMTDataset.SwitchesRow srow = item.SwitchesRow;

			string actualVersion = GetSwtichCMVersion( srow.ProjectName, srow.SwitchName);
			if(actualVersion == null)
			{
				return false;
			}
			if(actualVersion != selectedVersion) 
			{
				DisplayError(string.Format("The switch \'{0}\' has software version {1}, which does not match the selected software version {2}!",
					srow.SwitchName,actualVersion, selectedVersion));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Passes only when the version equals an entry of cmVersions. A null list or an unmatched
		/// version shows an error, and an empty list counts as unmatched.
		/// </summary>
		public static bool CheckSourceSoftwareVersionCM( TreeViewSwitchItem item, SMTDataset ds, ArrayList cmVersions)
		{
			SMTDataset.SwitchesRow srow = item.SwitchesRow;

			string actualVersion = GetSwtichCMVersion( srow.ProjectName, srow.SwitchName);
			if(actualVersion == null)
			{
				return false; 
			}
			bool cmVersionMatched = false;
			if(cmVersions != null)
			{
				foreach(string cmVersion in cmVersions)
				{
					if(actualVersion == cmVersion)
					{
						cmVersionMatched = true;
						break;
					}
					
				}
			}
			else
			{
				DisplayError("Communication Manager versions are not defined!");
				return false;
			}

			if(!cmVersionMatched)
			{
				DisplayError(string.Format("The switch \'{0}\' has software version {1}, which is not supported by the selected switch merge!",
							srow.SwitchName,actualVersion));
			}

			return cmVersionMatched;
		}

        /// <summary>
        /// Rejects versions starting with "DEFINITY G3", and versions starting with "DEFINITY ECS-"
        /// whose character at index 14 (the second after that 13-character prefix) is not '1'.
        /// </summary>
        public static bool CheckSourceSoftwareVersionR10( TreeViewSwitchItem item, SMTDataset ds)
		{
			SMTDataset.SwitchesRow srow = item.SwitchesRow;

			string actualVersion = GetSwtichCMVersion( srow.ProjectName, srow.SwitchName);
			if(actualVersion == null)
			{
				return false;
			}
			if(	actualVersion.IndexOf("DEFINITY G3") == 0 ||
				(	//start with ECS. but less than 1.x
				actualVersion.IndexOf("DEFINITY ECS-") == 0 &&
				actualVersion[14] != '1'
				)
			)
			{
				DisplayError("The Software load of the source switch is\n\""
					+actualVersion
					+"\". This needs to be upgraded\nto at least R10 to be used in this project");
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// A missing field shows an error and returns null; a missing file throws from
		/// GetFileField.
		/// </summary>
		public static string GetSwtichCMVersion(string projectName, string switchName)
		{
			string switchPath = Path.Combine(BaseConfig.PVProjectsPath, SMTConfig.GetSwitchPath(projectName, switchName))
				+"\\"+switchName +".swi.hid";
			string actualVersion = GetFileField( "Type", switchPath);
			if(actualVersion == null)
			{
				DisplayError(string.Format("Can not find software version in file {0}", switchPath));
			}
			return actualVersion;

		}
	}

	// utilities
	public class TreeViewSwitchItem // associate name with switch
	{
		/// <summary>
		/// Pairs a changeable display name with the switch row that is fixed at construction.
		/// </summary>
		string m_switchName;
		SMTDataset.SwitchesRow m_switchesRow;
		public TreeViewSwitchItem(string switchName, SMTDataset.SwitchesRow srow)
		{
			m_switchName = switchName;
			m_switchesRow = srow;
		}
		public string SwitchName
		{
			get
			{
				return m_switchName;
			}
			set
			{
				m_switchName = value;
			}
		}
		public SMTDataset.SwitchesRow SwitchesRow
		{
			get
			{
				return m_switchesRow;
			}
		}

		/// <summary>
		/// Compares against the row's names rather than SwitchName, so a renamed item still
		/// matches.
		/// </summary>
		public bool IsSameSwitch(string projectName, string switchName)
		{
			return (projectName == m_switchesRow.ProjectName && switchName == m_switchesRow.SwitchName);
		}
	}
}
