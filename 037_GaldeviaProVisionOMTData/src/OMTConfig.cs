/*
 * Singleton configuration for the Octel migration tool, built on the shared diagram configuration
 * base. Its overrides supply the tool name, license feature and help locations. A description is
 * kept in the registry key inherited from the base. The migration options are held in memory: two
 * name-format choices from a four-value enum and four boolean flags, all read and set through
 * properties.
 */
using Galdevia.ProVision.Common.CommonData;
using System.IO;
namespace Galdevia.ProVision.OMT.Data
{
    public class OMTConfig : Galdevia.ProVision.Common.CommonDiagramData.BaseDiagramConfig
    {
        public enum dispNameFormat
        {
            FNAME_COMMA_LNAME,   // default
            LNAME_COMMA_FNAME,
            FNAME_SPACE_LNAME,
            LNAME_SPACE_FNAME,
        };

        /// <summary>
        /// Created once when the class is initialized; every caller of Instance shares this object
        /// and so sees the same option values.
        /// </summary>
        private static readonly OMTConfig mInstance
            = new OMTConfig();

        public static OMTConfig Instance
        {
            get { return mInstance; }
        }

        // Configuration tool override
        private const string OMT_TOOL_NAME = "OMT";

        // Capabilities
        private const string OMT_FEATURE_NAME = "Octel Migration Tool";

        // Help data
        private const string OMT_HELP_FILE = "OMT.chm";
        private const string OMT_HELP_MAIN_SECTION = "";
        private const string OMT_HELP_MAIN_TOPIC = "Overview.htm";
        private const string OMT_HELP_SELECTION_TOPIC = "Migrating_Octel_user_data.htm";

        // Tool Parameter names
        private const string DESCRIPTION_FIELD = "Description";

        public override string ToolName
        {
            get { return OMT_TOOL_NAME; }
        }

        public override string LicenseFeatureName
        {
            get { return OMT_FEATURE_NAME; }
        }

        /// <summary>
        /// Combined with pvBinPath from the base on every read, so the path follows any change to
        /// that value.
        /// </summary>
        public override string HelpPath
        {
            get { return Path.Combine(pvBinPath, OMT_HELP_FILE); }
        }

        public override string HelpMainSection
        {
            get { return OMT_HELP_MAIN_SECTION; }
        }

        public override string HelpMainTopic
        {
            get { return OMT_HELP_MAIN_TOPIC; }
        }

        public override string HelpSelectionTopic
        {
            get { return OMT_HELP_SELECTION_TOPIC; }
        }

        public string Description
        {
            get
            {
                // Read from the registry on each call; yields null when the value is absent or
                // stored as a non-string, because of the null default and the as cast.
                return RegKey.GetValue(DESCRIPTION_FIELD, null) as string;
            }
            set
            {
                // Kept in RegKey rather than in a field, unlike the options below, which exist
                // only in this instance.
                RegKey.SetValue(DESCRIPTION_FIELD, value);
            }
        }

        /// <summary>
        /// Default to false, like the two fields below, and change only through their properties.
        /// </summary>
        private bool mDeleteExistingData;
        private bool mReplaceRecords;

        private bool mChangeName = false;
        private bool mSkipNoNameRecord = false;

        /// <summary>
        /// Left at the enum's zero value, FNAME_COMMA_LNAME, so both formats start out equal even
        /// though only the AAM one is set explicitly.
        /// </summary>
        dispNameFormat mOctelNameFormat;
        dispNameFormat mAAMNameFormat = dispNameFormat.FNAME_COMMA_LNAME;


        public dispNameFormat OctelNameFormat
        {
            get
            {
                // Both name formats are read and written under a lock on this instance; the
                // boolean options use no lock.
                lock (this)
                {
                    return mOctelNameFormat;
                }
            }
            set
            {
                lock (this)
                {
                    mOctelNameFormat = value;
                }
            }
        }

        public dispNameFormat AAMNameFormat
        {
            get
            {
                lock (this)
                {
                    return mAAMNameFormat;
                }
            }
            set
            {
                lock (this)
                {
                    mAAMNameFormat = value;
                }
            }
        }

        public bool DeleteExistingData
        {
            get
            {
                return mDeleteExistingData;
            }
            set
            {
                mDeleteExistingData = value;
            }
        }
        public bool ReplaceRecords
        {
            get
            {
                return mReplaceRecords;
            }
            set
            {
                mReplaceRecords = value;
            }
        }
        public bool ChangeName
        {
            get
            {
                return mChangeName;
            }
            set
            {
                mChangeName = value;
            }
        }
        public bool SkipNoNameRecord
        {
            get
            {
                return mSkipNoNameRecord;
            }
            set
            {
                mSkipNoNameRecord = value;
            }
        }

    }
}
