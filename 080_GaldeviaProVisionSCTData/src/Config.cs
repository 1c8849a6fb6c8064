/*
 * Supplies the SCT tool's names and, from the install and bin paths, the folders and help pages it
 * reads data and help from.
 */
namespace Galdevia.ProVision.SCT.Data
{
  using System.IO;

  using Galdevia.ProVision.Common.CommonData;

  public class Config : BaseConfig
  {
    public const string SCT_FULL_NAME = "Status and Connectivity Tool";

    public const string SCT_ABREV_NAME = "SCT";

    private const string DATA_FILES_FOLDER = "Data";

    /// <summary>
    /// Folder of SCT.xml and the report templates.
    /// </summary>
    public static string SCTRulesXMLPath
    {
      get
      {
        // The nested Combine yields pvInstallPath\Data\SCT.
        return Path.Combine(pvInstallPath, Path.Combine(DATA_FILES_FOLDER, SCT_ABREV_NAME));
      }
    }

    public static string SCTNewProjectHelpPath
    {
      get
      {
        // The backslashes are written into the string, so the result is pvBinPath followed by
        // \Help\SCT\index.html.
        return Path.Combine(pvBinPath + "\\Help\\SCT\\", "index.html");
      }
    }

    public static string SCTMainSection
    {
      get
      {
        return "status_and_connectivity_tool";
      }
    }

    public static string SCTNewProjectTopic
    {
      get
      {
        return "creating_a_new_project.htm";
      }
    }
  } // end class
} // end namespace
