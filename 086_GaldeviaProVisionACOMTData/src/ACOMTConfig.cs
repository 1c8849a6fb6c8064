/*
 * Reads and writes the migration tool's settings through the base class's RegKey, and supplies the
 * tool name, license feature and help file the shared diagram code asks for. One instance, created
 * when the type initializes, is reached through Instance. Each setting goes to the registry on
 * every get and set, with nothing cached.
 */
using System;
using System.IO;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.ACOMT.Data
{
    /// <summary>
    /// The settings of the Cloud Office Migration Tool, kept under its registry key. Use Instance.
    /// </summary>
    public class ACOMTConfig : BaseDiagramConfig
    {
        private const string ACOMT_TOOL_NAME = "ACOMT";
        private const string ACOMT_FEATURE_NAME = "Galdevia Cloud Office Migration Tool";
        private const string ACOMT_HELP_FILE = "ACOMT.chm";
        private const string ACOMT_HELP_MAIN_SECTION = "";
        private const string ACOMT_HELP_MAIN_TOPIC = "Overview.htm";
        private const string DESCRIPTION_FIELD = "Description";
        private const string DIRECTORY_FIELD = "Directory";
        private const string USE_EXCEL_FIELD = "UseExcel";

        /// <summary>
        /// Created once at type initialization, so every caller of Instance shares this object.
        /// </summary>
        private static readonly ACOMTConfig mInstance = new ACOMTConfig();

        public static ACOMTConfig Instance
        {
            get { return mInstance; }
        }

        public override string ToolName
        {
            get { return ACOMT_TOOL_NAME; }
        }

        public override string LicenseFeatureName
        {
            get { return ACOMT_FEATURE_NAME; }
        }

        public override string HelpPath
        {
            // Combines the base class's pvBinPath with the help file's name.
            get { return Path.Combine(pvBinPath, ACOMT_HELP_FILE); }
        }

        public override string HelpMainSection
        {
            get { return ACOMT_HELP_MAIN_SECTION; }
        }

        public override string HelpMainTopic
        {
            get { return ACOMT_HELP_MAIN_TOPIC; }
        }

        public string Description
        {
            // GetValue returns the null default when the value is missing, and the as string cast
            // also yields null for a value stored as another type.
            get { return RegKey.GetValue(DESCRIPTION_FIELD, null) as string; }
            set { RegKey.SetValue(DESCRIPTION_FIELD, value); }
        }

        /// <summary>
        /// The folder a bare CSV file name is taken from; null until set.
        /// </summary>
        public string Directory
        {
            get { return RegKey.GetValue(DIRECTORY_FIELD, null) as string; }
            set { RegKey.SetValue(DIRECTORY_FIELD, value); }
        }

        /// <summary>
        /// Reports as workbooks (true, the default) or CSV files.
        /// </summary>
        public bool UseExcel
        {
            get
            {
                // Read without a default, so a missing value comes back as null.
                object o = RegKey.GetValue(USE_EXCEL_FIELD);
                // A missing value counts as true. A stored value goes through Convert.ToBoolean,
                // which accepts a number (0 is false) or the text True or False.
                return o == null || Convert.ToBoolean(o);
            }
            set { RegKey.SetValue(USE_EXCEL_FIELD, value); }
        }
    }
}
