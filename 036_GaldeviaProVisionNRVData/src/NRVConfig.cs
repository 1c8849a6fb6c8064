using System;
using System.IO;
using Microsoft.Win32;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.NRV.Data
{
    /// <summary>
    /// The Network Region Viewer's settings, kept under its registry key: which regions and
    /// connections are drawn, which connection kinds are greyed out, whether the CAC values are
    /// shown, and the layout.
    /// </summary>
    public class NRVConfig : BaseDiagramConfig
    {
        private const string NRV_TOOL_NAME = "NRV";
        private const string NRV_FEATURE_NAME = "Network Region Viewer";
        private const string NRV_HELP_FILE = "NRV.chm";
        private const string NRV_HELP_MAIN_SECTION = "Network_Region_Viewer";
        private const string NRV_HELP_MAIN_TOPIC = "About_Network_Region_Viewer.htm";
        private const string NRV_HELP_SELECTION_TOPIC = "Select_Network_Regions_Dialog.htm";

        private const string DRAW_CATEGORY_FIELD = "Draw Category";
        private const string HIDE_UNSELECTED_NRS_FIELD = "Hide Unselected NRs";
        private const string DRAW_IP_FIELD = "Draw IP Connections";
        private const string DRAW_IP_WITH_IGAR_OVERFLOW_FIELD = "Draw IP With IGAR Overflow";
        private const string DRAW_IGAR_FIELD = "Draw IGAR Connections";
        private const string SHOW_CAC_FIELD = "Show CAC";
        private const string LAYOUT_FIELD = "Layout";

        private static readonly NRVConfig mInstance = new NRVConfig();

        public static NRVConfig Instance
        {
            get { return mInstance; }
        }

        public override string ToolName
        {
            get { return NRV_TOOL_NAME; }
        }

        public override string LicenseFeatureName
        {
            get { return NRV_FEATURE_NAME; }
        }

        public override string HelpPath
        {
            get { return Path.Combine(pvBinPath, NRV_HELP_FILE); }
        }

        public override string HelpMainSection
        {
            get { return NRV_HELP_MAIN_SECTION; }
        }

        public override string HelpMainTopic
        {
            get { return NRV_HELP_MAIN_TOPIC; }
        }

        public override string HelpSelectionTopic
        {
            get { return NRV_HELP_SELECTION_TOPIC; }
        }

        /// <summary>
        /// Which regions' connections are drawn. Default: all regions.
        /// </summary>
        public DrawCategory DrawCategory
        {
            get { return (DrawCategory)Convert.ToInt32(RegKey.GetValue(DRAW_CATEGORY_FIELD, (int)DrawCategory.DrawAllNRConnections)); }
            set { RegKey.SetValue(DRAW_CATEGORY_FIELD, (int)value, RegistryValueKind.DWord); }
        }

        /// <summary>
        /// Whether regions left unselected are left out with their connections. Default: false.
        /// </summary>
        public bool HideUnselectedNRs
        {
            get { return Convert.ToBoolean(RegKey.GetValue(HIDE_UNSELECTED_NRS_FIELD, false)); }
            set { RegKey.SetValue(HIDE_UNSELECTED_NRS_FIELD, value, RegistryValueKind.DWord); }
        }

        /// <summary>
        /// Whether IP connections are drawn in full; otherwise greyed out. Default: true.
        /// </summary>
        public bool DrawIPConnections
        {
            get { return Convert.ToBoolean(RegKey.GetValue(DRAW_IP_FIELD, true)); }
            set { RegKey.SetValue(DRAW_IP_FIELD, value, RegistryValueKind.DWord); }
        }

        /// <summary>
        /// Whether IP connections with IGAR overflow are drawn in full. Default: true.
        /// </summary>
        public bool DrawIPWithIGAROverflow
        {
            get { return Convert.ToBoolean(RegKey.GetValue(DRAW_IP_WITH_IGAR_OVERFLOW_FIELD, true)); }
            set { RegKey.SetValue(DRAW_IP_WITH_IGAR_OVERFLOW_FIELD, value, RegistryValueKind.DWord); }
        }

        /// <summary>
        /// Whether forced IGAR connections are drawn in full. Default: true.
        /// </summary>
        public bool DrawIGARConnections
        {
            get { return Convert.ToBoolean(RegKey.GetValue(DRAW_IGAR_FIELD, true)); }
            set { RegKey.SetValue(DRAW_IGAR_FIELD, value, RegistryValueKind.DWord); }
        }

        /// <summary>
        /// Whether a connection shows its CAC values. Default: true.
        /// </summary>
        public bool ShowCAC
        {
            get { return Convert.ToBoolean(RegKey.GetValue(SHOW_CAC_FIELD, true)); }
            set { RegKey.SetValue(SHOW_CAC_FIELD, value, RegistryValueKind.DWord); }
        }

        /// <summary>
        /// Concentric circles, or stacked and clustered. Default: concentric circles.
        /// </summary>
        public Layout Layout
        {
            get { return (Layout)Convert.ToInt32(RegKey.GetValue(LAYOUT_FIELD, (int)Layout.ConcentricCircles)); }
            set { RegKey.SetValue(LAYOUT_FIELD, (int)value, RegistryValueKind.DWord); }
        }
    }
}
