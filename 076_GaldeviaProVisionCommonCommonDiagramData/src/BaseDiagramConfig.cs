using System;
using System.IO;
using Microsoft.Win32;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonDiagramData
{
    /// <summary>
    /// Settings shared by the diagram tools. Each tool keeps its settings under its own registry
    /// key (ProVision key plus ToolName) and its data files (template, stencil, capacity data)
    /// in install\Data\ToolName.
    /// </summary>
    public abstract class BaseDiagramConfig : BaseConfig
    {
        private const string CUSTOMER_NAME_FIELD = "Customer Name";
        private const string REPORT_FILE = "{0} Report.xml";
        private const string HELP_CONFIG_VALIDATION_TOPIC = "Configuration_Validation_Results.htm";

        #region Tool Properties

        public abstract string ToolName { get; }

        public abstract string LicenseFeatureName { get; }

        public abstract string HelpPath { get; }

        public abstract string HelpMainSection { get; }

        public virtual string HelpMainTopic
        {
            get { return string.Empty; }
        }

        public virtual string HelpSelectionTopic
        {
            get { return string.Empty; }
        }

        public virtual string HelpConfigValidationTopic
        {
            get { return HELP_CONFIG_VALIDATION_TOPIC; }
        }

        #endregion

        #region Settings

        public override RegistryKey RegKey
        {
            get { return Registry.CurrentUser.CreateSubKey(PV_REG_KEY + "\\" + ToolName); }
        }

        public string CustomerName
        {
            get { return RegKey.GetValue(CUSTOMER_NAME_FIELD, string.Empty) as string; }
            set { RegKey.SetValue(CUSTOMER_NAME_FIELD, value ?? string.Empty); }
        }

        #endregion

        #region Paths

        /// <summary>
        /// The tool's data folder, install\Data\ToolName.
        /// </summary>
        public string ConfigPath
        {
            get { return Path.Combine(Path.Combine(pvInstallPath, "Data"), ToolName); }
        }

        /// <summary>
        /// The tool's folder in the user's data folder, created if missing.
        /// </summary>
        public string AppdataPath
        {
            get { return CreateFolder(Path.Combine(pvAppDataPath, ToolName)); }
        }

        /// <summary>
        /// The validation report of the last loaded config; BaseDiagramDataset.Save writes it.
        /// </summary>
        public string Report
        {
            get { return Path.Combine(AppdataPath, string.Format(REPORT_FILE, ToolName)); }
        }

        public string DefaultVisioTemplate
        {
            get { return Path.Combine(ConfigPath, ToolName + ".vst"); }
        }

        public string DefaultVisioStencil
        {
            get { return Path.Combine(ConfigPath, ToolName + ".vss"); }
        }

        /// <summary>
        /// The program registered for http links, else the desktop's opener.
        /// </summary>
        public static string DefaultBrowser
        {
            get
            {
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command"))
                {
                    string command = (key == null) ? null : key.GetValue(null) as string;
                    if (string.IsNullOrEmpty(command))
                    {
                        return "xdg-open";
                    }
                    // The command is the program path, quoted or not, followed by its arguments.
                    return command.StartsWith("\"") ? command.Substring(1, command.IndexOf('"', 1) - 1) : command.Split(' ')[0];
                }
            }
        }

        #endregion
    }
}
