/*
 * Supplies Hardware Viewer settings to the shared diagram configuration base: tool and license
 * names, help file and topics, a capacity file path, a registry-backed drawing flag and a stored
 * server type. One shared instance is reached through Instance.
 */
using Microsoft.Win32;
using System;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.HV.Data
{
    public class HVConfig : BaseDiagramConfig
    {
        /// <summary>
        /// Created when the type initializes, so every caller shares this object.
        /// </summary>
        private static readonly HVConfig m_instance = new HVConfig();

        private const string HV_HELP_FILE = "HardwareViewer.chm";
        private const string HV_HELP_MAIN_SECTION = "";

        private const string HV_HELP_MAIN_TOPIC = "Creating_a_new_hardware_diagram.htm";

        private const string HV_HELP_SELECTION_TOPIC = "Overview_of_Hardware_Viewer.htm";

        // Registry
        private const string DRAW_ALL_LOCATIONS_FIELD = "Draw All Locations";

        /// <summary>
        /// Public field that the VAASserverType property also reads and writes.
        /// </summary>
        public string _VAASserverType;
        public static HVConfig Instance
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
                return "Hardware Viewer";
            }
        }

        public override string HelpMainSection
        {
            get
            {
                return HV_HELP_MAIN_SECTION;
            }
        }

        public override string HelpMainTopic
        {
            get
            {
                return HV_HELP_MAIN_TOPIC;
            }
        }

        public override string HelpSelectionTopic
        {
            get
            {
                return HV_HELP_SELECTION_TOPIC;
            }
        }

        public string CapacityConfig
        {
            get
            {
                // ConfigPath comes from the base class.
                return Path.Combine(ConfigPath, "capacity.txt");
            }
        }

        public override string LicenseFeatureName
        {
            get
            {
                return "Hardware Viewer";
            }
        }

        public override string HelpPath
        {
            get
            {
                // The help file is expected beside the binaries in pvBinPath.
                string p = Path.Combine(pvBinPath, HV_HELP_FILE);
                return p;
            }
        }

        public bool DrawAllLocations
        {
            get
            {
                // Defaults to true when the value is absent. It is stored as a DWord 1 or 0, which
                // Convert.ToBoolean reads back as nonzero meaning true.
                return Convert.ToBoolean(this.RegKey.GetValue(DRAW_ALL_LOCATIONS_FIELD, true));
            }
            set
            {
                this.RegKey.SetValue(DRAW_ALL_LOCATIONS_FIELD, value, RegistryValueKind.DWord);
            }
        }
        public string VAASserverType
        {
            get { return _VAASserverType; }
            set { _VAASserverType = value; }
        }
    }
}
