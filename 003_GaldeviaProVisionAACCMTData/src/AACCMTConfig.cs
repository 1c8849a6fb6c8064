/*
 * Holds the settings of one migration-tool session in a single shared instance built on
 * BaseDiagramConfig. The help, license and tool-name overrides return fixed constants.
 * Description, ProjectConfig, SIPConfig and SIPDomain read and write named values through RegKey.
 * Task, Range, Extensions, LoadingSIP, HelpbyRadio and PVNProjectTree live only in fields.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.AACCMT.Data
{
    // CS1591 , Missing XML comments for public API-s. 
#pragma warning disable CS1591

    /// <summary>
    /// Represents the configuration settings for the AACC Migration Tool (AACCMT).
    /// </summary>
    public class AACCMTConfig : BaseDiagramConfig
    {
        /// <summary>
        /// Created once when the type is initialised; callers using Instance all see and change the
        /// same field values.
        /// </summary>
        private static readonly AACCMTConfig mInstance = new AACCMTConfig();
        public static AACCMTConfig Instance => mInstance;
        public enum RANGE { FromString,FromFile};
        public enum TASK { Create,Modify,Load,Check};

        private const string AACCMT_TOOL_NAME = "AACCMT";
        private const string AACCMT_FEATURE_NAME = "AACC Migration Tool";
        private const string AACCMT_HELP_FILE = "AACC_MT.chm";
        private const string AACCMT_HELP_MAIN_SECTION = "";
        private const string AACCMT_HELP_MAIN_TOPIC = "AACC_MT_Overview.htm";
        private const string AACCMT_HELP_SELECTION_TOPIC = "Setting_up_ProVision_configurations.htm";

        /// <summary>
        /// Value names under RegKey; changing one makes earlier stored data unreachable through
        /// these properties.
        /// </summary>
        private const string DESCRIPTION_FIELD = "Description";
        private const string CONFIG_FIELD = "FullConfig";
        private const string SIP_CONFIG_FIELD = "SIPConfig";
        private const string SIP_DOMAIN_FIELD = "SIPDomain";


        /// <summary>
        /// These fields are not written to RegKey, so their values last only for the life of the
        /// process and start at their defaults (Create, FromString, null, false).
        /// </summary>
        private TASK mTask;
        private RANGE mRange;
        private List<string> mExtensions;
        private string mProjectTree;

        private bool mLoadingSIP;

        private string mHelpbyRadio;
        
        public override string HelpSelectionTopic => AACCMT_HELP_SELECTION_TOPIC;

        public override string HelpMainTopic => AACCMT_HELP_MAIN_TOPIC;

        public override string HelpMainSection => AACCMT_HELP_MAIN_SECTION;

        /// <summary>
        /// The help file is expected to sit in the folder given by BaseConfig.pvBinPath.
        /// </summary>
        public override string HelpPath => Path.Combine(BaseConfig.pvBinPath, AACCMT_HELP_FILE);

        public override string LicenseFeatureName => AACCMT_FEATURE_NAME;

        public override string ToolName => AACCMT_TOOL_NAME;

        public string Description
        {
            // The "as string" cast yields null when the value is missing or is not a string, so
            // callers must allow for null.
            get => RegKey.GetValue(DESCRIPTION_FIELD) as string;
            set => RegKey.SetValue(DESCRIPTION_FIELD, value);
        }
        public TASK Task
        {
            get => mTask;
            set => mTask = value;
        }
        public RANGE Range
        {
            get => mRange;
            set => mRange = value;
        }
        public List<string> Extensions
        {
            get => mExtensions;
            set => mExtensions = value;
        }

        /// <summary>
        /// Stored under "FullConfig", not under the property's own name.
        /// </summary>
        public string ProjectConfig
        {
            get => RegKey.GetValue(CONFIG_FIELD) as string;
            set => RegKey.SetValue(CONFIG_FIELD, value);
        }

        public string SIPConfig
        {
            get => RegKey.GetValue(SIP_CONFIG_FIELD) as string;
            set => RegKey.SetValue(SIP_CONFIG_FIELD, value);
        }

        public string SIPDomain
        {
            get => RegKey.GetValue(SIP_DOMAIN_FIELD) as string;
            set => RegKey.SetValue(SIP_DOMAIN_FIELD, value);
        }
        public bool LoadingSIP
        {
            get => mLoadingSIP;
            set => mLoadingSIP = value;
        }

        public string HelpbyRadio
        {
            get => mHelpbyRadio;
            set => mHelpbyRadio = value;
        }
        /// <summary>
        /// Backed by mProjectTree, so the property name and field name differ.
        /// </summary>
        public string PVNProjectTree
        {
            get => mProjectTree;
            set => mProjectTree = value;
        }
    }
    
}
#pragma warning restore CS1591
