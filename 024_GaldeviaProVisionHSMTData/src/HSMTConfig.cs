/*
 * Provides one shared settings object for the HSMT tool, built on BaseDiagramConfig. It supplies
 * the tool name, license feature name and help file and topic names, and builds the help and data
 * paths from BaseConfig.pvBinPath. It also keeps migration options in memory for the session:
 * replace mode, target, login name format, file paths, the extension list and the target CM
 * config. Description and UseExcel are instead read from and written to RegKey on every access.
 * All callers get the same object through Instance, so a value set in one place is seen
 * everywhere.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonData;
using System.IO;


namespace Galdevia.ProVision.HSMT.Data
{
    public class HSMTConfig : BaseDiagramConfig
    {
        #region Constants

        /// <summary>
        /// Built once when the type is initialized; Instance always returns this same object, so
        /// its fields act as shared state.
        /// </summary>
        private static readonly HSMTConfig mInstance = new HSMTConfig();
        private const String HSMT_TOOL_NAME = "HSMT";
        private const String HSMT_FEATURE_NAME = "H.323 to SIP Migration Tool";
        private const String HSMT_HELP_FILE = "H323ToSIP_migration_tool.chm";
        private const String HSMT_HELP_MAIN_SECTION = "";
        private const String HSMT_HELP_MAIN_TOPIC = "Migrating_H323_To_SIP_station.htm";
        private const String HSMT_HELP_SELECTION_TOPIC = "Mapping_SIP_Station.htm";
        private const String DESCRIPTION_FIELD = "Description";
        private const String USE_EXCEL_FIELD = "UseExcel";

        #endregion

        #region Definition

        public enum REPLACE
        {
            DeleteAll,
            ReplaceExisiting,
            AddIfNotDefined
        };

        public enum TARGET
        {
            Station,
            StationDetail
        };

        public enum LOGINNAMEFORMAT
        {
            ExtFormat,
            FirstLastNameFormat,
            FirstDotLastNameFormat,
            FirstInitialLastNameFormat
        };

        /// <summary>
        /// How the station security codes of the target CM are handled.
        /// </summary>
        public enum STATION_SEC_CODE
        {
            LoadSecCode
        };

        #endregion

        #region Instance

        public static HSMTConfig Instance
        {
            get { return mInstance; }
        }

        #endregion

        #region HSMT Configuration

        public override String ToolName { get { return HSMT_TOOL_NAME; } }
        public override String LicenseFeatureName { get { return HSMT_FEATURE_NAME; } }

        public override String HelpPath
        {
            get
            {
                // The help file is looked for beside the binaries; for example, a pvBinPath of
                // C:\PV\bin gives C:\PV\bin\H323ToSIP_migration_tool.chm.
                return System.IO.Path.Combine(BaseConfig.pvBinPath, HSMT_HELP_FILE);
            }
        }

        public String HSMTprogFilesPath
        {
            get
            {
                // The "..\Data" part is joined without being resolved, so C:\PV\bin gives
                // C:\PV\bin\..\Data, which the file system treats as the Data folder next to bin.
                return System.IO.Path.Combine(BaseConfig.pvBinPath, @"..\Data");
            }
        }

        public override String HelpMainSection { get { return HSMT_HELP_MAIN_SECTION; } }
        public override String HelpMainTopic { get { return HSMT_HELP_MAIN_TOPIC; } }
        public override String HelpSelectionTopic { get { return HSMT_HELP_SELECTION_TOPIC; } }

        /// <summary>
        /// Backed by mPhoneBackupPath, which is null until a path is assigned.
        /// </summary>
        public String HSMTPhoneBckupFilePath
        {
            get { return mPhoneBackupPath; }
            set { mPhoneBackupPath = value; }
        }
        public String HSMTCvsFilePath
        {
            get { return mCsvFilePath; }
            set { mCsvFilePath = value; }
        }

        public Boolean HSMTUseStationPassword
        {
            get { return mUseSationPassword; }
            set { mUseSationPassword = value; }
        }

        /// <summary>
        /// Never initialized, so it reads as DeleteAll, the enum's zero value, until a caller sets
        /// it.
        /// </summary>
        private REPLACE mReplace;
        public REPLACE Replace
        {
            get { return mReplace; }
            set { mReplace = value; }
        }

        /// <summary>
        /// Starts as Station, the zero value, until set.
        /// </summary>
        private TARGET mTarget;
        public TARGET Target
        {
            get { return mTarget; }
            set { mTarget = value; }
        }

        /// <summary>
        /// Starts as ExtFormat, the zero value, until set.
        /// </summary>
        private LOGINNAMEFORMAT mLoginNameFormat;
        public LOGINNAMEFORMAT LoginNameFormat
        {
            get { return mLoginNameFormat; }
            set { mLoginNameFormat = value; }
        }

        /// <summary>
        /// Starts false, so callers must set it to true for the migrate-all behavior.
        /// </summary>
        private Boolean m_bMigrataAll;
        public Boolean MigrataAll
        {
            get { return m_bMigrataAll; }
            set { m_bMigrataAll = value; }
        }

        public String Description
        {
            // Read from RegKey on each get and not cached; a missing value gives the null default,
            // and "as String" also gives null if the stored value is not a string.
            get { return RegKey.GetValue(DESCRIPTION_FIELD, null) as String; }
            set { RegKey.SetValue(DESCRIPTION_FIELD, value); }
        }

        /// <summary>
        /// Null until a list is assigned, so readers must handle null; the setter stores the
        /// caller's list reference, so later changes the caller makes to that list show through
        /// here.
        /// </summary>
        private List<String> mExtensions = null;
        public List<String> Extensions
        {
            get { return mExtensions; }
            set { mExtensions = value; }
        }

        private String mPhoneBackupPath = null;
        private String mCsvFilePath = null;
        private Boolean mUseSationPassword;

        /// <summary>
        /// Null until LicenseKeyName is assigned.
        /// </summary>
        private String sLicenseKeyName;

        /// <summary>
        /// Folder of the tool's own output files: the tool's folder in the user's data folder.
        /// </summary>
        public String OutputPath
        {
            get { return AppdataPath; }
        }

        /// <summary>
        /// The CM config whose station security codes are upgraded; empty until one is named.
        /// </summary>
        private String mTargetCMConfig = String.Empty;
        public String TargetCMConfig
        {
            get { return mTargetCMConfig; }
            set { mTargetCMConfig = value; }
        }

        /// <summary>
        /// LoadSecCode is the only member and the zero value, so this field always holds
        /// LoadSecCode.
        /// </summary>
        private STATION_SEC_CODE mStationSecurityCodeUpgrade;
        public STATION_SEC_CODE StationSecurityCodeUpgrade
        {
            get { return mStationSecurityCodeUpgrade; }
            set { mStationSecurityCodeUpgrade = value; }
        }

        public String LicenseKeyName
        {
            get { return sLicenseKeyName; }
            set { sLicenseKeyName = value; }
        }

        public Boolean UseExcel
        {
            get 
            { 
                // A missing value makes the getter return true, so Excel is used by default until
                // false is stored.
                Object value = RegKey.GetValue(USE_EXCEL_FIELD);
                if (value == null) return true;
                // Convert.ToBoolean accepts a stored bool, a number (zero gives false) or the
                // strings "True" or "False"; any other string throws FormatException.
                return Convert.ToBoolean(value); 
            }
            set { RegKey.SetValue(USE_EXCEL_FIELD, value); }
        }

        #endregion
    }  // of class HSMTConfig
} //end of namespace Galdevia.ProVision.HSMT.Data
