namespace Galdevia.ProVision.SCT.Data
{
  /// <summary>
  /// The outcome of a step, a topic or a whole run. The reports name the outcomes of a step in
  /// their own words; the names that mean one outcome share one value, so a result compares
  /// equal, and gives the same ToString(), whichever name a file uses.
  /// </summary>
  public enum SCTSuccess
  {
    // A step slot that was not to be run (or not reached).
    Ok,

    // The step's form holds records.
    Success,
    Yes = Success,
    TestPassed = Success,

    // The step's form is not in the config or is empty.
    NoRecord,
    NoRecords = NoRecord,
    NoRow = NoRecord,

    // The step could not be run.
    Failed,
    NotExecuted = Failed,

    SecurityWarning,
    Cancelled,

    // Outcomes of a run of several steps.
    PartialSuccess,
    Fail,
  } // end enum

  public enum SCTSeverity
  {
    None,
    Info,
    Warning,
    Error,
    ERROR,
    Critical,
    CRITICAL,
    PROCESS_EXCEPTION,
  } // end enum

  public enum SCTReportType
  {
    WordReport,
    PdfReport,
    ExcelReport,
  } // end enum
} // end namespace
