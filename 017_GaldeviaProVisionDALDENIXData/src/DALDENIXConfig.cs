using System;
using System.Collections.Generic;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.DALDENIX.Data
{
    /// <summary>
    /// This class stores product configuration data for the DALDENIX tool.
    /// For ease of use it is created as a singlton, to access this class use the Instance property.
    /// </summary>
    public class DALDENIXConfig : BaseDiagramConfig
    {
        #region Constants
        private const string DALDENIX_TOOL_NAME = "DALDENIX";
        private const string DALDENIX_FEATURE_NAME = "Communication Manager Tenant Parser";
        private const string DALDENIX_HELP_FILE = "Communication_Manager_Tenant_Parser.chm";
        private const string DALDENIX_HELP_MAIN_SECTION = "";
        private const string DALDENIX_HELP_MAIN_TOPIC = @"Migrating_Tenant_Data.htm";
        private const string DALDENIX_HELP_SELECTION_TOPIC = @"Migration_Option.htm";
        private const string DESCRIPTION_FIELD = "Description";
        private const string TENANT_NO_FIELD = "Tenant";
        #endregion Constants

        #region Data members
        /// <summary>
        /// Built once by the static initializer when the type is first used, so every caller of
        /// Instance shares this object and its state.
        /// </summary>
        private static readonly DALDENIXConfig mInstance = new DALDENIXConfig();
        /// <summary>
        /// DeleteAll applies until Replace is set, so a run that never picks an option clears
        /// existing records first.
        /// </summary>
        private REPLACE mReplace = REPLACE.DeleteAll;
        /// <summary>
        /// Stays null until TenantData is assigned once, so callers must assign it before reading
        /// or adding records.
        /// </summary>
        private Dictionary<string, NetTableRecord> mTenantData;
        private String sLicenseKeyName;
        #endregion Data members

        #region Enums
        /// <summary>
        /// The first member, DeleteAll, is also what default(REPLACE) gives.
        /// </summary>
        public enum REPLACE
        {
            DeleteAll,
            ReplaceExisiting,
            AddIfNotDefined
        }
        #endregion Enums

        #region Public Properties

        public static DALDENIXConfig Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// Returns the name of the tool.
        /// </summary>
        public override string ToolName
        {
            get
            {
                return DALDENIX_TOOL_NAME;
            }
        }

        /// <summary>
        /// Returns the name of the licensing feature name.
        /// </summary>
        public override string LicenseFeatureName
        {
            get
            {
                return DALDENIX_FEATURE_NAME;
            }
        }

        /// <summary>
        /// The path to the help file.
        /// </summary>
        public override string HelpPath
        {
            get
            {
                // The help file is looked for in the tool's bin folder, not the working directory.
                return Path.Combine(BaseConfig.pvBinPath, DALDENIX_HELP_FILE);
            }
        }

        /// <summary>
        /// The section in the help file.
        /// </summary>
        public override string HelpMainSection
        {
            get
            {
                return DALDENIX_HELP_MAIN_SECTION;
            }
        }

        /// <summary>
        /// The main topic in the help section.
        /// </summary>
        public override string HelpMainTopic
        {
            get
            {
                return DALDENIX_HELP_MAIN_TOPIC;
            }
        }

        /// <summary>
        /// The selection topic in the help section.
        /// </summary>
        public override string HelpSelectionTopic
        {
            get
            {
                return DALDENIX_HELP_SELECTION_TOPIC;
            }
        }

        /// <summary>
        /// Gets the tenant data; setting it resets it to an empty collection.
        /// </summary>
        public Dictionary<string, NetTableRecord> TenantData
        {
            get
            {
                return mTenantData;
            }
            set
            {
                // The assigned value, even null, is thrown away and a fresh empty dictionary takes
                // its place. Any reference taken from the getter earlier keeps the old records.
                mTenantData = new Dictionary<string, NetTableRecord>();
            }
        }

        public REPLACE Replace
        {
            get { return mReplace; }
            set { mReplace = value; }
        }

        /// <summary>
        /// Gets / Sets the description stored in the registry.
        /// </summary>
        public string Description
        {
            get
            {
                // The cast gives null when the value is absent or was stored as a non-string type.
                return RegKey.GetValue(DESCRIPTION_FIELD) as string;
            }

            set
            {
                // Writes straight to the registry each time, so the value outlives this process.
                RegKey.SetValue(DESCRIPTION_FIELD, value);
            }
        }

        /// <summary>
        /// Kept only in memory, and null until a caller sets it.
        /// </summary>
        public string LicenseKeyName
        {
            get { return sLicenseKeyName; }
            set { sLicenseKeyName = value; }
        }
        #endregion Public Properties
    }
}
