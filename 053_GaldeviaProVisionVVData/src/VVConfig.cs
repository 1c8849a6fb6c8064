using System;
using System.IO;
using Microsoft.Win32;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.VV.Data
{
    /// <summary>
    /// Provides data and methods that are shared by all Vector Viewer modules.
    /// </summary>
    public class VVConfig : BaseDiagramConfig
    {
        #region Constants

        // license-related
        private const string VV_TOOL_NAME = "VV";
        private const string VV_FEATURE_NAME = "Vector Viewer";

        // help-related
        private const string VV_HELP_FILE = "VV.chm";
        private const string VV_HELP_MAIN_SECTION = "Vector_Viewer";
        private const string VV_HELP_MAIN_TOPIC = "About_Vector_Viewer.htm";
        private const string VV_HELP_SELECTION_TOPIC = "Select_Vectors_Dialog.htm";

        // temporary VSD/XML diagrams location
        private const string VV_TEMP_FOLDER = "Temporary Diagrams";
        private const string VV_TEMP_FILENAME = "VVTempDiagram";

        // registry fields
        private const string LAYOUT_FIELD = "Layout";
        private const string DRAW_ALL_VECTORS_FIELD = "Draw All Vectors";
        private const string SHOW_FAIL_FLOWS_FIELD = "Show Fail Flows";

        #endregion Constants

        #region  Fields

        /// <summary>
        /// Created eagerly in the static initializer, so every module shares one configuration and
        /// one registry key.
        /// </summary>
        private static readonly VVConfig mInstance = new VVConfig();

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the only instance of the class are allowed by the framework.
        /// </summary>
        public static VVConfig Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// Gets the tool name.
        /// </summary>
        public override string ToolName
        {
            get { return VV_TOOL_NAME; }
        }

        /// <summary>
        /// Gets the license feature name.
        /// </summary>
        public override string LicenseFeatureName
        {
            get { return VV_FEATURE_NAME; }
        }

        /// <summary>
        /// Gets the online help file path.
        /// </summary>
        public override string HelpPath
        {
            get { return Path.Combine(pvBinPath, VV_HELP_FILE); }
        }

        /// <summary>
        /// Gets the name of the help section of the main tool topic.
        /// </summary>
        public override string HelpMainSection
        {
            get { return VV_HELP_MAIN_SECTION; }
        }

        /// <summary>
        /// Gets the name of the main tool topic.
        /// </summary>
        public override string HelpMainTopic
        {
            get { return VV_HELP_MAIN_TOPIC; }
        }

        /// <summary>
        /// Gets the help topic name of the diagram selection dialog.
        /// </summary>
        public override string HelpSelectionTopic
        {
            get { return VV_HELP_SELECTION_TOPIC; }
        }

        /// <summary>
        /// Gets the temporary diagrams folder.
        /// </summary>
        public string TemporaryDiagramsPath
        {
            // Each user gets an own folder under the application data path, so temporary files of
            // different users never collide.
            get { return Path.Combine(AppdataPath, VV_TEMP_FOLDER); }
        }

        /// <summary>
        /// Gets the temporary diagram file name without the extension.
        /// </summary>
        public string TemporaryDiagram
        {
            // No extension is included; callers append a batch number and an extension, giving
            // names like VVTempDiagram1 plus the XML extension.
            get { return Path.Combine(TemporaryDiagramsPath, VV_TEMP_FILENAME); }
        }
        /// <summary>
        /// Gets or sets the layout for the Vector Viewer. Default = Layout.SinglePage.
        /// </summary>
        public Layout Layout
        {
            get
            {
                Layout lLayout = Layout.SinglePage;

                try
                {
                    // Reads the stored DWord and casts it to Layout; a missing value gives null,
                    // and the failed unbox is caught below like any bad value.
                    var lValue = (Layout) RegKey.GetValue(LAYOUT_FIELD);

                    // A number stored outside the enum would otherwise flow into the layout switch
                    // and match no case, drawing nothing.
                    if (!Enum.IsDefined(typeof (Layout), lValue))
                    {
                        throw (new ArgumentException());
                    }

                    lLayout = lValue;
                }
                catch
                {
                    // Any unreadable or undefined value is replaced in the registry by the
                    // single-page default, so the next read finds a valid value.
                    Layout = lLayout;
                }

                return lLayout;
            }
            set
            {
                // Undefined enum values are stored as the single-page value, so the getter never
                // has to repair what this setter wrote.
                RegKey.SetValue(LAYOUT_FIELD, Enum.IsDefined(typeof (Layout), value) ? (int) value : (int) Layout.SinglePage, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Gets or sets the saved value indicating whether all vectors should be drawn. Default = true.
        /// </summary>
        public bool DrawAllVectors
        {
            // The default of true applies only while the value is missing; a stored DWord of 0
            // reads back as false.
            get { return Convert.ToBoolean(RegKey.GetValue(DRAW_ALL_VECTORS_FIELD, true)); }
            set { RegKey.SetValue(DRAW_ALL_VECTORS_FIELD, value, RegistryValueKind.DWord); }
        }

        /// <summary>
        /// Gets or sets the saved value indicating whether to show fail flows. Default = true.
        /// </summary>
        public bool ShowFailFlows
        {
            // The default of true applies only while the value is missing; a stored DWord of 0
            // reads back as false.
            get { return Convert.ToBoolean(RegKey.GetValue(SHOW_FAIL_FLOWS_FIELD, true)); }
            set { RegKey.SetValue(SHOW_FAIL_FLOWS_FIELD, value, RegistryValueKind.DWord); }
        }

        #endregion Properties
    }
}
