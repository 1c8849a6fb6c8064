/*
 * Holds the Announcement Migration Tool's settings on top of the shared diagram configuration
 * base, reached through one static instance. Help and data locations are built from the base
 * class's binary path. The replace mode, zip path, migrate-all flag and license key name live only
 * in memory. Directory, Description and UseExcel are read from and written to the registry key on
 * each access, so they persist between runs.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonData;
using System.Configuration;

namespace Galdevia.ProVision.AMT.Data {
    /// <summary>
    /// The Configuration class reads or writes the tool's settings.
    /// </summary>
    public class AMTConfig : BaseDiagramConfig {
        //
        //Enum for holding Target.
        //
        public enum TARGET {
            Station,
            StationDetail
        }

        public enum REPLACE {
            DeleteAll,
            ReplaceExisiting,
            AddIfNotDefined
        }

        #region Members
        private const string AMT_TOOL_NAME = "AMT";
        private const string AMT_FEATURE_NAME = "Announcement Migration Tool";
        private const string AMT_HELP_FILE = "Announcement_migration_tool.chm";
        private const string AMT_HELP_MAIN_SECTION = @"\";
        private const string AMT_HELP_MAIN_TOPIC = "Migrating_Announcement.htm";
        private const string AMT_HELP_SELECTION_TOPIC = "Mapping_Announcement.htm";
        private const string DESCRIPTION_FIELD = "Description";
        private const string USE_EXCEL_FIELD = "UseExcel";
        private const string DIRECTORY_FIELD = "Directory";
        /// <summary>
        /// Built once when the type is initialized; the Instance property hands back this same
        /// object, so in-memory settings set through it are seen by every caller that uses
        /// Instance.
        /// </summary>
        private static readonly AMTConfig mInstance = new AMTConfig();
        static public String[] ANN_TYPE = { "analog", "analog-fd", "analog-m", "aux-trk-m", "aux-trunk", "ds1-fd", "ds1-ops", "ds1-sa", "integ-mus", "integ-rep", "integrated" };
        /// <summary>
        /// Until it is set, this is DeleteAll, because that is the enum's first member and has the
        /// value 0.
        /// </summary>
        private REPLACE mReplace;
        private bool m_bMigrataAll=false;
        private String mAnnZipPath;
        private string sLicenseKeyName;
        #endregion

        #region Overridables
        public override string ToolName {
            get { return AMTConfig.AMT_TOOL_NAME; }
        }

        public override string LicenseFeatureName {
            get { return AMT_FEATURE_NAME; }
        }

        public override string HelpPath {
            // For example, a pvBinPath of C:\pv\bin gives
            // C:\pv\bin\Announcement_migration_tool.chm.
            get { return Path.Combine(pvBinPath, AMT_HELP_FILE); }
        }

        public string AMTprogFilesPath {
            get {
                // The ".." is kept as text and not resolved here, so C:\pv\bin gives
                // C:\pv\bin\..\Data, which is the Data folder beside bin.
                return Path.Combine(pvBinPath, @"..\Data");
            }
        }

        override public string HelpMainSection {
            get { return AMT_HELP_MAIN_SECTION; }
        }

        override public string HelpMainTopic {
            get { return AMT_HELP_MAIN_TOPIC; }
        }

        override public string HelpSelectionTopic {
            get { return AMT_HELP_SELECTION_TOPIC; }
        }
        #endregion
            
        public String AnnZipPath {
            get { return mAnnZipPath; }
            set { this.mAnnZipPath = value; }
        }

        public REPLACE Replace {
            get { return mReplace; }
            set { this.mReplace = value; }
        }

        public String Directory {
            // This returns null when the value is missing or is stored as something other than a
            // string.
            get { return RegKey.GetValue(DIRECTORY_FIELD, null) as String; }
            set { this.RegKey.SetValue(DIRECTORY_FIELD, value); }
        }

        public bool MigrataAll {
            get { return this.m_bMigrataAll; }
            set { this.m_bMigrataAll = value; }
        }

        public String Description {
            get { return RegKey.GetValue(DESCRIPTION_FIELD, null) as String; }
            set { this.RegKey.SetValue(DESCRIPTION_FIELD, value); }
        }

        public static AMTConfig Instance {
            get { return mInstance; }
        }

        public string LicenseKeyName {
            get { return this.sLicenseKeyName; }
            set { this.sLicenseKeyName = value; }
        }

        public bool UseExcel {
            get { Object o = RegKey.GetValue(USE_EXCEL_FIELD);
                // A missing value counts as true. A stored "False" or 0 gives false, and a string
                // such as "1" makes Convert.ToBoolean throw a FormatException.
                return ((o == null || Convert.ToBoolean(o))); }
            set { RegKey.SetValue(USE_EXCEL_FIELD, value); }
        }
    }
}
