using System.IO;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.ReportHub.Model
{
    /// <summary>
    /// This class supports configurable and static definition of variables
    /// used in the application.  For generality, if you want to embed a runtime
    /// configuration file (xx.exe.config), then use the system "AppplicationSettings"
    /// mechanism.  This class is imply a capsule for runtime constants employed by
    /// the broader application.
    /// </summary>
    public class Config : BaseConfig
    {
        /// <summary>
        /// Name shown for the tool.
        /// </summary>
        public const string REPORT_HUB_NAME = "Report Hub";
        public const string REPORT_HUB_DIR = "ReportHub";

        // Help topics (file and sections)

        private const string REPORT_HUB_HELP_FILE = "ReportHub.chm";
        /// <summary>
        /// Left empty, so the main help topic is addressed with no section.
        /// </summary>
        private const string REPORT_HUB_HELP_MAIN_SECTION = "";
        private const string REPORT_HUB_HELP_MAIN_TOPIC = "Main_Dialog.htm";
        private const string REPORT_HUB_HELP_DETAILS_TOPIC = "Details_Dialog.htm";
        private const string REPORT_HUB_HELP_SELECT_TOPIC = "Multi_Grid_Select_Dialog.htm";
        private const string REPORT_HUB_HELP_PROCESS_TOPIC = "Processing_Dialog.htm";

        private const string DATA_FILES_FOLDER = "Data";

        /// <summary>
        /// Constructor
        /// </summary>
        public Config()
            : base()
        {
        }

        /// <summary>
        /// The help file is looked up next to the binaries, while data files sit under the install
        /// path.
        /// </summary>
        public string HelpPath
        {
            get { return Path.Combine(pvBinPath, REPORT_HUB_HELP_FILE); }
        }

        public string ToolName
        {
            get { return REPORT_HUB_NAME; }
        }

        public string HelpMainSection
        {
            get { return REPORT_HUB_HELP_MAIN_SECTION; }
        }

        public string HelpMainTopic
        {
            get { return REPORT_HUB_HELP_MAIN_TOPIC; }
        }

        public string HelpDetailsTopic
        {
            get { return REPORT_HUB_HELP_DETAILS_TOPIC; }
        }

        public string HelpSelectTopic
        {
            get { return REPORT_HUB_HELP_SELECT_TOPIC; }
        }

        public string HelpProcessTopic
        {
            get { return REPORT_HUB_HELP_PROCESS_TOPIC; }
        }

        /// <summary>
        /// Static, so it can be read without a Config instance.
        /// </summary>
        public static string DataPath
        {
            get { return Path.Combine(pvInstallPath, DATA_FILES_FOLDER); }
        }
    }
}
