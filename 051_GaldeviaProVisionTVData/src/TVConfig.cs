/*
 * Supplies Trunk Viewer settings on top of BaseDiagramConfig: file extensions, the bracketed
 * switch names that connection rows carry instead of a real switch, and paths for help, data,
 * Excel files and transactions. A single instance is created when the type loads and is reached
 * through Instance.
 */
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.TV.Data
{
    public class TVConfig : BaseDiagramConfig
    {
        public const string TV_ARCHIVE_EXT = "tva";
        public const string TV_PROJECT_EXT = "atv"; // The TV project extension
        /// <summary>
        /// ProjectAnalysisDriver compares a connection's TGB_SwitchName with these values: it skips
        /// adjunct and ignore rows, checks PSTN rows for a provider and warns on unmatched ones.
        /// </summary>
        public const string TV_ADJUNCT_MAPPING = "<adjunct>";
        public const string TV_PSTN_MAPPING = "<pstn>";
        public const string TV_UNMATCHED_MAPPING = "<unmatched>";
        public const string TV_IGNORE_MAPPING = "<ignore>";
        private const string TV_FEATURE_NAME = "TV"; // TV licence feature name
        private const string TV_TOOL_NAME = "Trunk Viewer";

        public static TVConfig Instance
        {
            get
            {
                return m_instance;
            }
        }

        public override string ToolName
        {
            get
            {
                return TV_TOOL_NAME;
            }
        }

        public override string LicenseFeatureName
        {
            get
            {
                return TV_TOOL_NAME;
            }
        }

        public override string HelpPath
        {
            get
            {
                return Path.Combine(BaseConfig.pvBinPath, "TrunkViewer.chm");
            }
        }

        public override string HelpMainSection
        {
            get
            {
                return "Trunk_Viewer";
            }
        }

        /// <summary>
        /// Combines pvAppDataPath, "Data" and ToolName (the tool name constant) into one path, and
        /// returns the result of passing it through BaseConfig.CreateFolder.
        /// </summary>
        public string TVDataPath
        {
            get
            {
                return BaseConfig.CreateFolder(Path.Combine(BaseConfig.pvAppDataPath, Path.Combine("Data", ToolName)));
            }
        }

        /// <summary>
        /// Both this and the transactions path hang off ConfigPath, which comes from the base class
        /// rather than from the data path above.
        /// </summary>
        public string TVExcelPath
        {
            get
            {
                return Path.Combine(ConfigPath, "Excel");
            }
        }

        public string TVTransactionsPath
        {
            get
            {
                return Path.Combine(ConfigPath, "Transactions.trf");
            }
        }

        private static readonly TVConfig m_instance = new TVConfig();
    }
}
