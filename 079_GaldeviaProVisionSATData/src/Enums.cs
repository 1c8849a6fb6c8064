namespace Galdevia.ProVision.SAT.Data
{
  /// <summary>
  /// The outcome of a step, a topic or a whole run. Each rule file of the model and each report
  /// names the outcomes in its own words; the names that mean one outcome share one value, so a
  /// result compares equal, and gives the same ToString(), whichever name a file uses.
  /// </summary>
  public enum SATSuccess
  {
    // The step found no security risk.
    Succeeded,
    Success = Succeeded,
    Successful = Succeeded,
    SuccessWithReallySecure = Succeeded,
    NoSecurityRisk = Succeeded,
    OK = Succeeded,
    Pass = Succeeded,
    PASS = Succeeded,
    NONE = Succeeded,
    No_Result = Succeeded,

    // The step found records that are a security risk.
    RiskIdentified,
    Risk = RiskIdentified,
    SecurityRiskVerified = RiskIdentified,
    Failed = RiskIdentified,
    Fail = RiskIdentified,
    FAIL = RiskIdentified,
    FailConfigError = RiskIdentified,
    FailedCorrectible = RiskIdentified,
    RecordsMightRequireAlarms = RiskIdentified,
    Refer = RiskIdentified,
    Need_Action = RiskIdentified,
    WARN = RiskIdentified,

    // A table the step reads is empty in the config.
    NoRecords,
    NoRecord = NoRecords,
    NoData = NoRecords,
    No_Data = NoRecords,
    NA = NoRecords,
    NotAvailable = NoRecords,
    TABLE_NOT_FOUND = NoRecords,
    Failure = NoRecords,
    FailIncompleteData = NoRecords,
    ERROR = NoRecords,

    // Records the step checks lack data it needs.
    Incomplete,
    FailMissingData = Incomplete,
    Status = Incomplete,

    Skipped,
    RuleSkipped = Skipped,
    Cancelled,
    Cancel = Cancelled,
    PartiallyFailed,
    Error,
    Unknown,
    StepNotSelected,
    ConfigFileNotFound,
  } // end enum

  public enum SATSeverity
  {
    Info,
    INFO,
    Information,
    Informational,
    pass,
    message,
    DEFAULT,
    Warning,
    WARNING,
    Warn,
    warning,
    MINOR,
    Error,
    ERROR,
    error,
    Failed,
    Failure,
    SEVERE,
    Critical,
  } // end enum

  public enum SATReportType
  {
    Word,
    PDF,
    Excel,
  } // end enum
} // end namespace
