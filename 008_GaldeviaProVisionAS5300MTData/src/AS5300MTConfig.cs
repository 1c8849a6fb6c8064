/*
 * Holds the AS5300 Migration Tool's settings in one shared instance, built when the type is first
 * initialized. The help file, registry key and Data folder are derived from the base class's
 * binaries path and registry key. Replace, Target and LicenseKeyName live only in memory for the
 * current run. Description and UseExcel are read from and written to the tool's registry key on
 * every access.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.AS5300MT.Data
{
    /// <summary>
    /// The settings of the AS5300 Migration Tool; one shared instance, through Instance.
    /// </summary>
    public class AS5300MTConfig : BaseDiagramConfig
    {
        /// <summary>
        /// How existing definitions are treated when migrated data is written.
        /// </summary>
        public enum REPLACE
        {
            DeleteAll,
            ReplaceExisiting,
            AddIfNotDefined
        }

        public enum TARGET
        {
            Station,
            StationDetail
        }

        #region Members
        private const string AS5300MT_TOOL_NAME = "AS5300MT";
        private const string AS5300MT_FEATURE_NAME = "AS5300 Migration Tool";
        private const string AS5300MT_HELP_FILE = "AS5300_migration_tool.chm";
        private const string AS5300MT_HELP_MAIN_SECTION = "";
        private const string AS5300MT_HELP_MAIN_TOPIC = "Migrating_AS5300_Users.htm";
        private const string AS5300MT_HELP_SELECTION_TOPIC = "Mapping_AS5300_Users.htm";
        private const string DESCRIPTION_FIELD = "Description";
        private const string USE_EXCEL_FIELD = "UseExcel";

        private static readonly AS5300MTConfig mInstance = new AS5300MTConfig();
        /// <summary>
        /// Starts at DeleteAll, the enum's first value, until a caller sets Replace.
        /// </summary>
        private REPLACE mReplace;
        /// <summary>
        /// Starts at Station, the enum's first value, until a caller sets Target.
        /// </summary>
        private TARGET mTarget;
        private string sLicenseKeyName;
        #endregion

        public static AS5300MTConfig Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// The tool's registry key, which also keeps the AS5300 server settings; the caller closes it.
        /// </summary>
        public static RegistryKey AS5300RegKey
        {
            // CreateSubKey opens the subkey if it exists and creates it otherwise, so each get
            // returns a new handle.
            get { return PVRegKey.CreateSubKey(AS5300MT_TOOL_NAME); }
        }

        #region Overridables
        public override string ToolName
        {
            get { return AS5300MT_TOOL_NAME; }
        }

        public override string LicenseFeatureName
        {
            get { return AS5300MT_FEATURE_NAME; }
        }

        public override string HelpPath
        {
            // The help file is expected in the binaries folder itself.
            get { return Path.Combine(pvBinPath, AS5300MT_HELP_FILE); }
        }

        public override string HelpMainSection
        {
            get { return AS5300MT_HELP_MAIN_SECTION; }
        }

        public override string HelpMainTopic
        {
            get { return AS5300MT_HELP_MAIN_TOPIC; }
        }

        public override string HelpSelectionTopic
        {
            get { return AS5300MT_HELP_SELECTION_TOPIC; }
        }
        #endregion

        /// <summary>
        /// The Data folder beside the binaries folder, where CMModelKeyFids.xml is.
        /// </summary>
        public string AS5300MTprogFilesPath
        {
            // The "..\Data" part is not normalized here; StationButtons appends
            // "\CMModelKeyFids.xml" to this string as it stands.
            get { return Path.Combine(pvBinPath, @"..\Data"); }
        }

        public REPLACE Replace
        {
            get { return mReplace; }
            set { mReplace = value; }
        }

        public TARGET Target
        {
            get { return mTarget; }
            set { mTarget = value; }
        }

        public string Description
        {
            // A missing value, or one stored as a non-string type, comes back as null because of
            // the "as" cast.
            get { return RegKey.GetValue(DESCRIPTION_FIELD, null) as string; }
            // RegistryKey.SetValue throws ArgumentNullException when value is null.
            set { RegKey.SetValue(DESCRIPTION_FIELD, value); }
        }

        public string LicenseKeyName
        {
            get { return sLicenseKeyName; }
            set { sLicenseKeyName = value; }
        }

        public bool UseExcel
        {
            get
            {
                // A missing value counts as true, so Excel is used until it is turned off.
                object value = RegKey.GetValue(USE_EXCEL_FIELD);
                // SetValue stores a bool as the string "True" or "False", and Convert.ToBoolean
                // parses that text back, so false gives "False" and then false.
                return value == null || Convert.ToBoolean(value);
            }
            set { RegKey.SetValue(USE_EXCEL_FIELD, value); }
        }
    }
}
