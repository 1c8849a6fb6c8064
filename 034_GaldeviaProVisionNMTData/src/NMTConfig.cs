/*
 * Holds the tool's settings in one shared instance, reached through Instance, on top of
 * BaseDiagramConfig. Description, CustNum, CovPath, ExtPoolRange, MigrateAll, UseNativeName and
 * UseExcel are read from and written to RegKey on every access. Replace, Target, Voicemail,
 * Renumbered, Extensions and the Map* feature flags live only in memory on the instance. Help and
 * data paths are built from BaseConfig.pvBinPath. Other code reads these values: CS1kTNReplacement
 * uses Target to choose which station table file to load. GetExtFromPool hands out entries from
 * the Extensions list one at a time.
 */
using System;
using System.Collections.Generic;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.NMT.Data
{
    public class NMTConfig : BaseDiagramConfig
    {
        /// <summary>
        /// Created once when the type is initialised; every caller of Instance shares this object
        /// and its in-memory settings.
        /// </summary>
        static readonly NMTConfig mInstance = new NMTConfig();

        private const string NMT_TOOL_NAME = "NMT";
        private const string NMT_FEATURE_NAME = "Nortel Migration Tool";

        // help related constants
        private const string NMT_HELP_FILE = "Nortel_migration_tool.chm";
        private const string NMT_HELP_MAIN_SECTION = "";
        private const string NMT_HELP_MAIN_TOPIC = @"Migrating_Nortel_system_data_to_Galdevia_CM.htm";
        private const string NMT_HELP_SELECTION_TOPIC = @"Select_Sets_Dialog.htm";

        // registry related constants
        private const string DESCRIPTION_FIELD = "Description";
        /// <summary>
        /// Value names under RegKey for the settings whose properties go to that store instead of
        /// fields.
        /// </summary>
        private const string USE_EXCEL_FIELD = "UseExcel";
        private const string MIGRATE_ALL_FIELD = "MigrateAll";
        private const string USE_NATIVE_NAME = "UseNativeName";
        private const string CUSTNUM_FIELD = "CUSTnumber";
        private const string COVPATH_FIELD = "COVpath";
        private const string EXTPOOL_FIELD = "Ext_Pool_Range";

        public enum REPLACE {DeleteAll, ReplaceExisiting, AddIfNotDefined};
        public enum TARGET { Station, StationDetail};
        public enum VOICEMAIL {Qsig, SIP};

        /// <summary>
        /// These three enum fields are never initialised here, so they start at their first member:
        /// DeleteAll, Station and Qsig.
        /// </summary>
        private REPLACE mReplace;
        private TARGET mTarget;
        /// <summary>
        /// Cached copy of the stored MigrateAll value; it changes only when that property is read
        /// with a stored value present, or when it is written.
        /// </summary>
        private bool m_bMigrateAll;
        private bool m_bUseNativeName;
        /// <summary>
        /// In-memory only; unlike MigrateAll this flag is never written to RegKey.
        /// </summary>
        private bool m_bRenumbered;

        private VOICEMAIL mVoicemail;
        private List<string> mExtensions;
        private string mDatabasePath;
        private string sLicenseKeyName;

        public static NMTConfig Instance
        {
            get { return mInstance; }
        }
        public override string ToolName
        {
            get { return NMT_TOOL_NAME; }
        }

        public override string LicenseFeatureName
        {
            get
            {
                return NMT_FEATURE_NAME;
            }
        }

        public override string HelpPath
        {
            // Resolves to the help file sitting beside the binaries in pvBinPath.
            get { return System.IO.Path.Combine(BaseConfig.pvBinPath, NMT_HELP_FILE); }
        }

        public string DataFilesPath
        {
            // Path.Combine does not collapse the ".." segment, so the result keeps the form
            // <bin>\..\Data.
            get { return System.IO.Path.Combine(BaseConfig.pvBinPath, @"..\Data"); }
        }

        public string NMTprogFilesPath
        {
            get { return System.IO.Path.Combine(BaseConfig.pvBinPath, @"..\Data\NMT"); }
        }

        public string NMTDatabaseFilePath
        {
            // Null until some caller assigns it; nothing here derives a default.
            get { return mDatabasePath; }
            set { mDatabasePath = value; }
        }

        public override string HelpMainSection
        {
            get { return NMT_HELP_MAIN_SECTION; }
        }

        public override string HelpMainTopic
        {
            get { return NMT_HELP_MAIN_TOPIC; }
        }

        public override string HelpSelectionTopic
        {
            get { return NMT_HELP_SELECTION_TOPIC; }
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

        public bool MigrateAll
        {
            get
            {
                // Reads the store on every access and returns false when the value is absent;
                // Convert.ToBoolean accepts a stored bool or a "True"/"False" string and throws
                // FormatException on other text.
                object bMigrate = RegKey.GetValue(MIGRATE_ALL_FIELD);
                if (bMigrate != null)
                {
                    m_bMigrateAll = Convert.ToBoolean(bMigrate);
                    return m_bMigrateAll;
                }
                else
                    return false;
            }
            set
            {
                // Writes the store first and then the cache, so IsGfMigration reflects the new
                // value straight away.
                RegKey.SetValue(MIGRATE_ALL_FIELD, value);
                m_bMigrateAll = value;
            }
        }

        public bool UseNativeName
        {
            get
            {
                // Same pattern as MigrateAll: absent means false, and a value that is present
                // refreshes m_bUseNativeName.
                object bMigrate = RegKey.GetValue(USE_NATIVE_NAME);
                if (bMigrate != null)
                {
                    m_bUseNativeName = Convert.ToBoolean(bMigrate);
                    return m_bUseNativeName;
                }
                else
                    return false;
            }
            set
            {
                RegKey.SetValue(USE_NATIVE_NAME, value);
                m_bUseNativeName = value;
            }
        }

        public bool Renumbered
        {
            get { return m_bRenumbered; }
            set { m_bRenumbered = value; }
        }

        public string Description
        {
            // The "as string" cast gives null both when the value is missing and when it is stored
            // as a non-string type.
            get { return RegKey.GetValue(DESCRIPTION_FIELD) as string; }
            set { RegKey.SetValue(DESCRIPTION_FIELD, value); }
        }

        public string CustNum
        {
            get { return RegKey.GetValue(CUSTNUM_FIELD) as string; }
            set { RegKey.SetValue(CUSTNUM_FIELD, value); }
        }

        public string CovPath
        {
            get { return RegKey.GetValue(COVPATH_FIELD) as string; }
            set { RegKey.SetValue(COVPATH_FIELD, value); }
        }

        public string ExtPoolRange
        {
            get { return RegKey.GetValue(EXTPOOL_FIELD) as string; }
            set { RegKey.SetValue(EXTPOOL_FIELD, value); }
        }

        public bool MapCallAppr
        {
            // Each Map* flag starts true and keeps its value only for the life of the process;
            // none of them is persisted.
            get { return mapCallAppr; }
            set { mapCallAppr = value; }
        }
        private bool mapCallAppr = true;

        public bool MapBrdgAppr
        {
            get { return mapBrdgAppr; }
            set { mapBrdgAppr = value; }
        }
        private bool mapBrdgAppr = true;

        public bool MapAutoDial
        {
            get { return mapAutoDial; }
            set { mapAutoDial = value; }
        }
        private bool mapAutoDial = true;

        public bool MapCallFwd
        {
            get { return mapCallFwd; }
            set { mapCallFwd = value; }
        }
        private bool mapCallFwd = true;

        public bool MapVoicemail
        {
            get { return mapVoicemail; }
            set { mapVoicemail = value; }
        }
        private bool mapVoicemail = true;
        /// <summary>
        /// Selects between the Qsig and SIP variants; it is independent of the MapVoicemail flag
        /// above.
        /// </summary>
        public VOICEMAIL Voicemail
        {
            get { return mVoicemail; }
            set { mVoicemail = value; }
        }


        public bool MapCallPark
        {
            get { return mapCallPark; }
            set { mapCallPark = value; }
        }
        private bool mapCallPark = true;

        public bool MapAbbrDial
        {
            get { return mapAbbrDial; }
            set { mapAbbrDial = value; }
        }
        private bool mapAbbrDial = true;

        public bool MapAutoCback
        {
            get { return mapAutoCback; }
            set { mapAutoCback = value; }
        }
        private bool mapAutoCback = true;

        public bool MapCallPkup
        {
            get { return mapCallPkup; }
            set { mapCallPkup = value; }
        }
        private bool mapCallPkup = true;

        public bool MapCallrInfo
        {
            get { return mapCallrInfo; }
            set { mapCallrInfo = value; }
        }
        private bool mapCallrInfo = true;

        public bool MapAccount
        {
            get { return mapAccount; }
            set { mapAccount = value; }
        }
        private bool mapAccount = true;

        public bool MapCovAnsGrp
        {
            get { return mapCovAnsGrp; }
            set { mapCovAnsGrp = value; }
        }
        private bool mapCovAnsGrp = true;

        public bool MapExclusion
        {
            get { return mapExclusion; }
            set { mapExclusion = value; }
        }
        private bool mapExclusion = true;

        public bool MapUncEnhFwd
        {
            get { return mapUncEnhFwd; }
            set { mapUncEnhFwd = value; }
        }
        private bool mapUncEnhFwd = true;

        public bool MapDialIcom
        {
            get { return mapDialIcom; }
            set { mapDialIcom = value; }
        }
        private bool mapDialIcom = true;

        public bool MapNoAnsEnhFwd
        {
            get { return mapNoAnsEnhFwd; }
            set { mapNoAnsEnhFwd = value; }
        }
        private bool mapNoAnsEnhFwd = true;

        public bool MapHotLine
        {
            get { return mapHotLine; }
            set { mapHotLine = value; }
        }
        private bool mapHotLine = true;

        public bool MapBusyInd
        {
            get { return mapBusyInd; }
            set { mapBusyInd = value; }
        }
        private bool mapBusyInd = true;

        public bool MapSendCalls
        {
            get { return mapSendCalls; }
            set { mapSendCalls = value; }
        }
        private bool mapSendCalls = true;

        public bool MapDirPkup
        {
            get { return mapDirPkup; }
            set { mapDirPkup = value; }
        }
        private bool mapDirPkup = true;

        public bool MapExtPkup
        {
            get { return mapExtPkup; }
            set { mapExtPkup = value; }
        }
        private bool mapExtPkup = true;

        public bool MapTransfer
        {
            get { return mapTransfer; }
            set { mapTransfer = value; }
        }
        private bool mapTransfer = true;

        public bool MapConference
        {
            get { return mapConference; }
            set { mapConference = value; }
        }
        private bool mapConference = true;

        public bool MapMctAct
        {
            get { return mapMctAct;}
            set { mapMctAct = value; }
        }
        private bool mapMctAct = true;

        public bool MapNoHldCnf
        {
            get { return mapNoHldCnf; }
            set { mapNoHldCnf = value; }
        }
        private bool mapNoHldCnf = true;

        /// <summary>
        /// The list is shared by reference, so GetExtFromPool also removes entries from the
        /// caller's list.
        /// </summary>
        public List<string> Extensions
        {
            get { return mExtensions; }
            set { mExtensions = value; }
        }

        public string LicenseKeyName
        {
            get { return sLicenseKeyName; }
            set { sLicenseKeyName = value; }
        }

        public bool IsGfMigration
        {
            get
            {
                // Returns the cached field rather than reading the store, so it stays false until
                // MigrateAll has been read with a stored value or written.
                return this.m_bMigrateAll;
            }
        }

        public bool UseExcel
        {
            get
            {
                object oUseExcel = RegKey.GetValue(USE_EXCEL_FIELD);
                // An absent value defaults to true here, whereas MigrateAll and UseNativeName
                // default to false.
                return oUseExcel == null ? true : Convert.ToBoolean(oUseExcel);
            }
            set { RegKey.SetValue(USE_EXCEL_FIELD, value); }
        }

        /// <summary>
        /// Takes extensions from the front of the pool: with ["201","202"] it returns "201" and
        /// leaves ["202"]. A null or empty pool returns "", so callers should treat "" as meaning
        /// the pool is exhausted.
        /// </summary>
        public string GetExtFromPool()
        {
            string sRetVal = "";
            if (mExtensions != null && mExtensions.Count > 0)
            {
                sRetVal = mExtensions[0];
                mExtensions.RemoveAt(0);
            }
            return sRetVal;
        }
    }
}
