namespace Galdevia.ProVision.PVNExcelImporter.Model
{
    /// <summary>
    /// Static help and naming settings for the importer; every value is fixed at compile time and
    /// read through the properties below.
    /// </summary>
    public class Config : Common.CommonData.BaseConfig
    {
        #region ====== Constants ======

            public static string APP_NAME = "ProVision Excel Importer";
            private static string APP_HELP_FILE = "PVNExcelImporter.chm";
            /// <summary>
            /// Left empty so that no main section is shown in the help tool bar.
            /// </summary>
            private static string APP_HELP_MAIN_SECTION = "";
            private static string APP_HELP_MAIN_TOPIC = "Main_Dialog.htm";
            private static string APP_HELP_PROCESS_TOPIC = "Processing_Dialog.htm";

        #endregion

        #region ====== Properties ======

            /// <summary>
            /// Full path of help file
            /// </summary>
            public static string HelpPath
            {
                // The help file is looked up next to the binaries in pvBinPath, not in the working
                // directory.
                get { return System.IO.Path.Combine(pvBinPath, APP_HELP_FILE); }
            }

            /// <summary>
            /// Name displayed by help
            /// </summary>
            public static string ToolName
            {
                get { return APP_NAME; }
            }

            /// <summary>
            /// Help main section: empty - do not use, otherwise name displayed
            /// in help tool bar section string
            /// </summary>
            public static string HelpMainSection
            {
                get { return APP_HELP_MAIN_SECTION; }
            }

            /// <summary>
            /// Help main topic: default help opens
            /// </summary>
            public static string HelpMainTopic
            {
                get { return APP_HELP_MAIN_TOPIC; }
            }

            /// <summary>
            /// Help main topic for when admin is processing:
            /// </summary>
            public static string HelpProcessTopic
            {
                get { return APP_HELP_PROCESS_TOPIC; }
            }

       #endregion
    }
}
