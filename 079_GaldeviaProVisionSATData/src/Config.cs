namespace Galdevia.ProVision.SAT.Data
{
  using System.IO;

  using Microsoft.Win32;

  using Galdevia.ProVision.Common.CommonData;

  public class Config : BaseConfig
  {
    public const string SAT_FULL_NAME = "Security Audit Tool";

    public const string SAT_ABREV_NAME = "SAT";

    private const string DATA_FILES_FOLDER = "Data";

    public Config()
    {
    }

    public static RegistryKey SATRegKey
    {
      get
      {
        return PVRegKey.CreateSubKey(SAT_ABREV_NAME);
      }
    }

    /// <summary>
    /// Folder where projects are stored.
    /// The property will create the folder if it does not exist.
    /// </summary>
    public static string SATProjectsPath
    {
      get
      {
        return CreateFolder(Path.Combine(pvAppDataPath, @"Data\" + SAT_ABREV_NAME));
      }
    }

    /// <summary>
    /// Folder of the ProVision projects whose configs are audited (default.px), the folder the
    /// project tree shows.
    /// </summary>
    public static string SATPVNProjectsPath
    {
      get
      {
        return PVProjectsPath;
      }
    }

    /// <summary>
    /// Folder of SAT.xml and the report templates.
    /// </summary>
    public static string SATRulesXMLPath
    {
      get
      {
        return Path.Combine(pvInstallPath, Path.Combine(DATA_FILES_FOLDER, SAT_ABREV_NAME));
      }
    }

    public static string SATHelpPath
    {
      get
      {
        return Path.Combine(pvBinPath + "\\Help\\SAT\\", "index.html");
      }
    }

    public static string SATMainSection
    {
      get
      {
        return "security_audit_tool";
      }
    }

    public static string SATMainTopic
    {
      get
      {
        return "overview_of_security_audit_tool.htm";
      }
    }
  } // end class
} // end namespace
