using System.IO;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.PvnWebServiceParser
{
    /// <summary>
    /// The CCPConfig class is responsible for providing all name, file, and registry 
    /// constants that are necessary to be shared and used across all the source modules
    /// of the Cloud Config Parser (CCP) Tool.
    /// </summary>
    public class CCPConfig : BaseConfig
    {

        
        #region CCP Tool constants

        /// <summary>
        /// The constant name that identifies this tool, CCP_TOOL_NAME. 
        /// </summary>
        public const string CCP_TOOL_NAME = "Cloud Config Parser Tool";

        /// <summary>
        /// Empty on purpose: the help file has no overview section, so HelpMainSection returns an
        /// empty string.
        /// </summary>
        private const string CCP_TOOL_HELP_OVERVIEW_SECTION = "";
        private const string CCP_TOOL_HELP_OVERVIEW_TOPIC = "Overview_of_Cloud_Config_Parser_Tool.htm";
        private const string CCP_TOOL_HELP_FILE = "CCP_Tool.chm";

        /// <summary>
        /// The fully qualified path to the location where the HTML Help System file 
        /// for this tool is stored at: "\PVN\bin\CCP_Tool.chm".
        /// </summary>
        public string HelpPath
        {
            get
            {                
                // Resolves under the shared bin path from BaseConfig, so the help file must be
                // installed beside the binaries.
                return Path.Combine(pvBinPath, CCP_TOOL_HELP_FILE);
            }
        }

        /// <summary>
        /// The name of this tool, CCP_TOOL_NAME, for the sake of clients
        /// </summary>
        public string ToolName
        {
            get
            {
                return CCP_TOOL_NAME;
            }
        }

        /// <summary>
        /// Name of a section in the tool's help file which provides 
        /// a general overview of the tool (empty, i.e. no section.)
        /// </summary>
        public string HelpMainSection
        {
            get
            {
                return CCP_TOOL_HELP_OVERVIEW_SECTION;
            }
        }
        /// <summary>
        /// Name of a topic (HTML page) in the tool's help file which provides 
        /// a general overview of the tool.
        /// </summary>
        public string HelpMainTopic
        {
            get
            {
                return CCP_TOOL_HELP_OVERVIEW_TOPIC;
            }
        }

        private const string DESCRIPTION_FIELD = "Description";

        /// <summary>
        /// A description of the CCP Tool
        /// </summary>
        public string Description
        {
            get
            {
                // Returns null when the registry value is missing or is not a string.
                return PVRegKey.GetValue(DESCRIPTION_FIELD, null) as string;
            }
            set
            {
                // Writes straight to the registry key on every set, with no caching.
                PVRegKey.SetValue(DESCRIPTION_FIELD, value);
            }
        }

        #endregion
    }
}
