namespace Galdevia.ProVision.CART.Data
{
  using System;
  using System.Data.Common;
  using System.IO;
  using System.Resources;

  using Microsoft.Win32;

  using Galdevia.ProVision.Common.CommonData;
  
  public class Config : BaseConfig
  {
    public const string CART_FULL_NAME = "Configuration Auditing and Reporting Tool";

    public const string CART_ABREV_NAME = "CART";

    private const string DATA_FILES_FOLDER = "Data";
    private const string RULES_XML_FILE = "CART.xml";

    public Config()
    {
    }

    public static RegistryKey CARTRegKey
    {
      get
      {
        // CreateSubKey opens the key if it already exists and creates it if it does not. Each read
        // returns a new RegistryKey that the caller owns and should dispose.
        return PVRegKey.CreateSubKey(CART_ABREV_NAME);
      }
    }

    /// <summary>
    /// Folder where projects are stored.
    /// The property will create the folder if it does not exist.
    /// </summary>
    public static string CARTProjectsPath
    {
      get
      {
        return CreateFolder(Path.Combine(pvAppDataPath, @"Data\" + CART_ABREV_NAME));
      }
    }

    /// <summary>
    /// Folder where projects are stored.
    /// The property will create the folder if it does not exist.
    /// </summary>
    public static string CARTPVNProjectsPath
    {
      get
      {
        // Passes a folder name that looks like a file name, so CreateFolder makes a folder named
        // "default.px".
        return CreateFolder(Path.Combine(pvAppDataPath, @"default.px"));
      }
    }

    protected string ConfigPath
    {
      get
      {
        return Path.Combine(pvInstallPath, Path.Combine(DATA_FILES_FOLDER, CART_ABREV_NAME));
      }
    }

    /// <summary>
    /// Path to the data files. No check or creation in the method.
    /// </summary>
    public static string ConfigDataPath
    {
      get
      {
        return Path.Combine(pvInstallPath, DATA_FILES_FOLDER);
      }
    }

    /// <summary>
    /// Name of the user defined rules file in ConfigDataPath (Import Rule writes it).
    /// </summary>
    public static string CARTUserDefinedRuleFile
    {
      get
      {
        return "userDefinedRules.xml";
      }
    }

    /// <summary>
    /// Config (full path) whose CM tables the audit reads now.
    /// </summary>
    public static string CARTSelectedProjectPath { get; set; }

    /// <summary>
    /// Audit types of the project: the CART checks (isSLC "no") and the solution level checks.
    /// </summary>
    public static bool IsRunCARTChecked { get; set; }

    public static bool IsRunSLCChecked { get; set; }

    public static string CARTRulesXMLPath
    {
      get
      {
        return Path.Combine(pvInstallPath, Path.Combine(DATA_FILES_FOLDER, CART_ABREV_NAME));
      }
    }

    public static string CARTHelpPath
    {
      get
      {
        return Path.Combine(pvBinPath + "\\Help\\CART\\", "index.html");
      }
    }

    public static string CARTMainSection
    {
      get
      {
        return "configuration_auditing_and_reporting_tool";
      }
    }
    public static string CARTMainTopic
    {
      get
      {
        return "overview_of_configuration_auditing_and_reporting_tool.htm";
      }
    }

    public static string GetSwitchPath(string projectName, string switchName)
    {
      // The project name "Lab" with the switch "Sw1" gives "Lab.prj\Sw1.swi". The path is relative
      // and has no base folder.
      return string.Format("{0}{1}\\{2}{3}", projectName, ".prj", switchName, ".swi");
    }

    public static string GetFileField(string field, string filepath)
    {
      if (!File.Exists(filepath))
      {
        // Fails early with a plain Exception, so callers cannot catch a more specific type for a
        // missing file.
        throw new Exception("file doesn't exist: " + filepath);
      }

      StreamReader sw = new StreamReader(filepath);

      string line;
      int fLen = field.Length;
      // Stays null when no line carries the field. Only the first matching line is used.
      string result = null;
      while ((line = sw.ReadLine()) != null)
      {
        // Matches the field as a plain prefix of the line, so "Name" also matches "NameX=..." and
        // returns its tail. The line must be longer than the field, so a bare field name with no
        // value is skipped.
        if (line.Length > fLen && line.Substring(0, fLen) == field)
        {
          // Skips the one character right after the field name, so the value starts one past the
          // prefix. For example, field "Name" on the line "Name=Core1" gives "Core1".
          result = line.Substring(fLen + 1, line.Length - fLen - 1);
          break;
        }
      }

      sw.Close();
      return result;
    }
  } // end class

  /// <summary>
  /// Outcome of a rule step. The engine (RuleExecution), each topic executor and the UI name the
  /// outcomes in their own words; each of those names has the value of the outcome it means.
  /// </summary>
  public enum CARTSuccess
  {
    Success,
    AllFailed,
    SomeFailed,
    NoRecords,
    InvalidRule,
    AlreadyRunOrNotSelected,
    Exception,
    Canceled,
    Skipped,

    OK = Success,
    Successful = Success,
    ok = Success,
    pass = Success,
    PASS = Success,
    PASSED = Success,
    STEP_PASSED = Success,
    CART_SUCCESS = Success,
    INITIAL = Success,
    None = Success,
    NOSUCCESS = Success,

    FailedAll = AllFailed,
    FailedForAllRecords = AllFailed,
    failAllRecords = AllFailed,

    FailedSome = SomeFailed,
    FailedForSomeRecords = SomeFailed,
    failFewRecords = SomeFailed,
    Failure = SomeFailed,
    Failed = SomeFailed,
    FAILED = SomeFailed,
    FAIL = SomeFailed,
    STEP_FAILED = SomeFailed,
    STEPFAILED = SomeFailed,
    PartialSuccess = SomeFailed,
    ExecutionPartSuccess = SomeFailed,
    CART_STEP_FAILED = SomeFailed,

    NoMatch = NoRecords,
    TableNotValidated = NoRecords,
    empty = NoRecords,
    NODATA = NoRecords,
    UNKNOWN = NoRecords,
    DEPENDEDCHKFAIL = NoRecords,
    DataConfigNotFound = NoRecords,
    NoActionRequired = NoRecords,
    NotExecuted = NoRecords,
    RuleNotApplicable = NoRecords,
    STEP_NOTAPPLICABLE = NoRecords,
    STEPINCOMPLETE = NoRecords,
    SkipCondition = NoRecords,
    CART_STEP_FAILED_TO_EXECUTE = NoRecords,

    CART_STEP_INVALID_CHECK_TYPE = InvalidRule,

    StepNotSelected = AlreadyRunOrNotSelected,

    Error = Exception,
    ERROR = Exception,
    exception = Exception,
    ExecutionError = Exception,
    InternalError = Exception,
    Fatal = Exception,
    STEP_TERMINATED = Exception,
    TABLENOTFOUND = Exception,
    CART_STEP_EXCEPTION_OCCURED = Exception,

    ExecutionCancelled = Canceled,

    INFO = Skipped,
  } // end enum

  public enum CARTSeverity
  {
    Info,
    Warning,
    Highlight,
    Recommended,
    Error,
    Recommendation,
    // The log writes a severity's own name; the executors name theirs in their own words.
    Information,
    Critical,
    Unknown,
    Success,
    Pass,
    Log,
    MSG,
    CompleteSuccess,
    DataConfigNotFound,
    Fatal,
    FatalError,
    Exception,
    INFO,
    INFORMATION,
    WARNING,
    ERROR,
    FAILED,
    EXCEPTION,
    MINOR,
    CRITICAL,
    info,
    warning,
    error,
    remediation,
  } // end enum

  public enum CARTReportType
  {
    EXCEL,
  } // end enum
} // end namespace
