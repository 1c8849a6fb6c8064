using System;
using System.IO;
using Microsoft.Win32;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.ASM_RPV.Data
{
    /// <summary>
    /// The ASM Routing Policy Viewer's settings (registry key ProVision\ASM-RPV) and paths; its
    /// template, stencil and report template are in install\Data\ASM-RPV.
    /// </summary>
    public class RPVConfig : BaseDiagramConfig
    {
        private static readonly RPVConfig m_instance = new RPVConfig();

        private const string RPV_HELP_FILE = "ASMRPV.chm";

        // Registry
        private const string DRAW_SELECTED_SIP_ENTITIES_FIELD = "Draw Selected Sip Entities";

        public static RPVConfig Instance
        {
            get { return m_instance; }
        }

        public override string ToolName
        {
            get { return "ASM-RPV"; }
        }

        public override string LicenseFeatureName
        {
            get { return "ASMRPV"; }
        }

        public override string HelpPath
        {
            get { return Path.Combine(pvBinPath, RPV_HELP_FILE); }
        }

        public override string HelpMainSection
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Whether the locations to draw are chosen and additional data entered before drawing
        /// ("Draw All with additional data"); otherwise every SIP entity is drawn with the data
        /// saved before. Without a saved value, true, as the main form's designer sets it.
        /// </summary>
        public bool DrawSelectedSipEntities
        {
            get { return Convert.ToBoolean(RegKey.GetValue(DRAW_SELECTED_SIP_ENTITIES_FIELD, true)); }
            set { RegKey.SetValue(DRAW_SELECTED_SIP_ENTITIES_FIELD, value, RegistryValueKind.DWord); }
        }
    }
}
