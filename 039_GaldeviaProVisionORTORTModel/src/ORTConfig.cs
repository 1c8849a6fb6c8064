using System;
using System.IO;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.SMT.Data;

using Microsoft.Win32;

namespace Galdevia.ProVision.ORT.ORTModel
{
  /// <summary>
  /// This class is using to work with configuration settings.
  /// </summary>
  public class ORTConfig : SMTConfig
  {
    #region Public const
    public const string ORT_PROJECT_EXT = ".ort";
    public const string ORT_RENUMBERING_EXT = ".ord";
    public const string ORT_ARCHIVE_EXT = ".ora";
    public const string ORT_SOURCETEMPLATES_PATH = "Source";
    public const string ORT_FULL_NAME = "Renumbering Tool";
    public const string ORT_ABREV_NAME = "ORT";

    public const string SELECTED_STEP_TABLE = "SelectedStepsTable";
    public const string STEP_NO_COL = "StepNO";

    // Help file refferences
    public const string SELECT_STEP_HELP = "/Select Steps Dialog.htm";
    public const string CREATE_PROJECT_HELP = "/create_new_project_dialog.htm";
    public const string MAIN_WINDOW_HELP = "/about_the_renumbering_tool_main_window.htm";
    public const string PROJECT_PROPERTIES_HELP = "/displaying_project_properties.htm";
    public const string OLD_NEW_MAPPING_HELP = "/new_old_mapping_dialog.htm";
    #endregion

    private ORTConfig() { }

    /// <summary>
    /// Gets registry key for ORT.
    /// </summary>
    public static RegistryKey ORTRegKey
    {
      get
      {
        // CreateSubKey opens the ORT key if it already exists and creates it otherwise, so every
        // read returns a usable key under the ProVision key.
        return BaseConfig.PVRegKey.CreateSubKey(ORT_ABREV_NAME);
      }
    }

    /// <summary>
    /// Gets path to ORT projects.
    /// </summary>
    public static string ORTProjectsPath
    {
      get
      {
        // Projects live under the per-user application data folder, while renumbering templates
        // come from the install folder; both end in "Data\ORT".
        return BaseConfig.CreateFolder(Path.Combine(BaseConfig.pvAppDataPath, "Data\\ORT"));
      }
    }

    /// <summary>
    /// Gets path to ORT renumbering templates.
    /// </summary>
    public static string ORTRenumberingPath
    {
      get
      {
        return BaseConfig.CreateFolder(Path.Combine(BaseConfig.pvInstallPath, "Data\\ORT"));
      }
    }

    /// <summary>
    /// Gets path to ORT help file.
    /// </summary>
    new public static string ORTHelpPath
    {
      get
      {
        return Path.Combine(BaseConfig.pvBinPath, "Object_Renumbering_Tool.chm");
      }
    }

    new public static string ORTMainSection
    {
      get
      {
        return "";
      }
    }

    new public static string ORTMainTopic
    {
      get
      {
        // The help topic is the main window page name without its leading slash, e.g.
        // "about_the_renumbering_tool_main_window.htm".
        return MAIN_WINDOW_HELP.Substring(1); // remove forward slash
      }
    }

    /// <summary>
    /// Get path to renumbering source templates.
    /// </summary>
    /// <param name="renumberingTemplate">Renumbering template name.</param>
    /// <returns>Path to renumbering source templates.</returns>
    public static string GetTemplatesPath(string renumberingTemplate)
    {
      // A template is a pair: a file named "<template>.ord" and a folder named "<template>" that
      // holds the source files in its "Source" subfolder.
      string renumberingTemplatePath = Path.Combine(ORTRenumberingPath, renumberingTemplate);
      // Only the .ord file is checked; the returned "Source" folder is not checked here.
      if (!File.Exists(renumberingTemplatePath + ORT_RENUMBERING_EXT))
      {
        throw new ArgumentException(string.Format("Renumbering template {0} does not exist!", renumberingTemplate), "renumberingTemplate");
      }

      return Path.Combine(renumberingTemplatePath, ORT_SOURCETEMPLATES_PATH);
    }
  }
}
