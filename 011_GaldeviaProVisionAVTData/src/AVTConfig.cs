/*
 * Supplies the tool-specific settings that the shared diagram configuration base asks for through
 * overrides: a fixed tool name, a license feature name and help file details, plus a few per-user
 * values kept under the base's RegKey. Callers reach one shared instance through Instance, which
 * hides the base class's Instance so that code typed against this class gets this tool's
 * configuration. The help values are constants, so only the registry-backed properties can differ
 * between runs.
 */
using System;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using System.IO;
using Microsoft.Win32;

namespace Galdevia.ProVision.AVT.Data
{
    public class AVTConfig : BaseDiagramConfig
    {
        #region Singleton    
        /// <summary>
        /// Created when the type is first initialized, so Instance never returns null.
        /// </summary>
        private static readonly AVTConfig mInstance = new AVTConfig();
        public new static AVTConfig Instance { get { return mInstance; } }
        public AVTConfig() { }
        #endregion

        #region Get Method From BaseDiagramConfig --------------------------

        private const string AVT_TOOL_NAME = "AVT";  // كتور الم ذي الاداة اذا كنت تريد إن تضيف معلومة عن الأداة أنتوي هنا
        public override string ToolName
        {
            get { return AVT_TOOL_NAME; }
        }

        private const string AVT_FEATURE_NAME = "ASCI Visualization Tool"; // الصلاحيات
        public override string LicenseFeatureName
        {
            get { return AVT_FEATURE_NAME; }
        }

        private const string AVT_HELP_FILE = "AVT.chm";
        public override string HelpPath
        {
            // Resolves the help file in the binaries folder; a bin folder X gives X\AVT.chm.
            get { return Path.Combine(BaseConfig.pvBinPath, AVT_HELP_FILE); }
        }

        private const string AVT_HELP_MAIN_SECTION = "";
        public override string HelpMainSection
        {
            get { return AVT_HELP_MAIN_SECTION; }
        }

        private const string AVT_HELP_MAIN_TOPIC = "Creating_a_new_ASCI_diagram.htm";
        public override string HelpMainTopic
        {
            get { return AVT_HELP_MAIN_TOPIC; }
        }

        private const string AVT_HELP_SELECTION_TOPIC = "";
        public override string HelpSelectionTopic
        {
            get { return AVT_HELP_SELECTION_TOPIC; }
        }

        private const string AVT_HELP_REPORT_TOPIC = "About_reports_in_ASCI_Visualization_Tool.htm";
        public string HelpReportTopic
        {
            get { return AVT_HELP_REPORT_TOPIC; }
        }

        #endregion

        #region Set Method

        private const string DESCRIPTION_FIELD = "Description";
        public string Description
        {
            // The as cast yields null instead of throwing when the stored value is not a string.
            get { return RegKey.GetValue(DESCRIPTION_FIELD) as string; }
            set { RegKey.SetValue(DESCRIPTION_FIELD, value); }
        }

        private const string FILE_NAME = "File Name";
        public string FileName
        {
            get { return RegKey.GetValue(FILE_NAME) as string; }
            set { RegKey.SetValue(FILE_NAME, value); }
        }

        private const string AVT_DRAW_CATEGORY_FIELD = "AVT Draw Category";
        public DrawCategory DrawCategory
        {
            // Always the same category; nothing is read from the registry here, so no stored
            // setting can change it.
            get { return DrawCategory.DrawAllSMGRConnections; }
        }

        private const string SHOW_KNOWN_NODES_ONLY_FIELD = "AVT Show ASCI inventoried nodes only"; //الخيار الي ينعطيك إياها الأداة فيها إمكانيتين عرض الجميع أو  ذي اللي اخترتها فقط و ذي القيمة الي بتنبين
        public bool ShowKnownNodesOnly
        {
            // Falls back to true when no value is stored; a stored number converts as nonzero true
            // and zero false.
            get { return Convert.ToBoolean(RegKey.GetValue(SHOW_KNOWN_NODES_ONLY_FIELD, true)); }
            // Stored as a DWord so that the getter's Convert.ToBoolean reads it back as a number.
            set { RegKey.SetValue(SHOW_KNOWN_NODES_ONLY_FIELD, value, RegistryValueKind.DWord); }
        }
        #endregion
    }
}
