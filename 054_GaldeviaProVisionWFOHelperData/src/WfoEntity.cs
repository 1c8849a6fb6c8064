/*
 * Plain data holders for the WFO side of the conversion. WfoBulkRecordingData adds the bulk
 * recording settings to the CM, Port and Comment values it inherits from WfoPortData; Converter
 * fills each property from one PVN field id and writes it back under the same id.
 * WfoConnectionData stands alone and keeps an operation, port and CM as strings.
 */
namespace Galdevia.ProVision.WFO_Helper.Data
{
  public class WfoBulkRecordingData : WfoPortData
  {
    /// <summary>
    /// Values stay the raw strings taken from the PVN record, with no parsing or checks; an object
    /// built from a key alone leaves them all null.
    /// </summary>
    string m_sDesignatedRecorderPool;
    string m_sScreenToRecord;
    string m_sRecordingOwner;
    string m_sApplyBeepTone;
    string m_sRecordInternalCalls;
    string m_sPercentageCallsToRecord;
    string m_sPercentageScreensToRecord;
    string m_sTriggerOnAlerting;
    string m_sStartRecordingAutomatically;
    string m_sFollowCall;
    string m_sAllowUserStart;
    string m_sAllowUserStop;
    string m_sAllowUserDelete;
    string m_sRetainIfRequested;
    string m_sRuleType;
    string m_sRule;
    string m_sRuleList;
    string m_sApply;
    string m_sRecordBlank;
    string m_sApplyAlerting;


    /// <summary>
    /// Each property reads and writes only its own backing field, so setting one value never
    /// changes another.
    /// </summary>
    public string DesignatedRecorderPool { get { return m_sDesignatedRecorderPool; } set { m_sDesignatedRecorderPool = value; } }
    public string ScreenToRecord { get { return m_sScreenToRecord; } set { m_sScreenToRecord = value; } }
    public string RecordingOwner { get { return m_sRecordingOwner; } set { m_sRecordingOwner = value; } }
    public string ApplyBeepTone { get { return m_sApplyBeepTone; } set { m_sApplyBeepTone = value; } }
    public string RecordInternalCalls { get { return m_sRecordInternalCalls; } set { m_sRecordInternalCalls = value; } }
    public string PercentageCallsToRecord { get { return m_sPercentageCallsToRecord; } set { m_sPercentageCallsToRecord = value; } }
    public string PercentageScreensToRecord { get { return m_sPercentageScreensToRecord; } set { m_sPercentageScreensToRecord = value; } }
    public string TriggerOnAlerting { get { return m_sTriggerOnAlerting; } set { m_sTriggerOnAlerting = value; } }
    public string StartRecordingAutomatically { get { return m_sStartRecordingAutomatically; } set { m_sStartRecordingAutomatically = value; } }
    public string FollowCall { get { return m_sFollowCall; } set { m_sFollowCall = value; } }
    public string AllowUserStart { get { return m_sAllowUserStart; } set { m_sAllowUserStart = value; } }
    public string AllowUserStop { get { return m_sAllowUserStop; } set { m_sAllowUserStop = value; } }
    public string AllowUserDelete { get { return m_sAllowUserDelete; } set { m_sAllowUserDelete = value; } }
    public string RetainIfRequested { get { return m_sRetainIfRequested; } set { m_sRetainIfRequested = value; } }
    public string RuleType { get { return m_sRuleType; } set { m_sRuleType = value; } }
    public string Rule { get { return m_sRule; } set { m_sRule = value; } }
    public string RuleList { get { return m_sRuleList; } set { m_sRuleList = value; } }
    public string Apply { get { return m_sApply; } set { m_sApply = value; } }
    public string RecordBlank { get { return m_sRecordBlank; } set { m_sRecordBlank = value; } }
    public string ApplyAlerting { get { return m_sApplyAlerting; } set { m_sApplyAlerting = value; } }
  }

  /// <summary>
  /// Not derived from WfoPortData, so it cannot be passed where Converter expects port data.
  /// </summary>
  public class WfoConnectionData
  {
    private string m_sOperaton;
    private string m_sPort;
    private string m_sCM;

    /// <summary>
    /// Each setter stores the value as given; nothing checks the operation name or the port.
    /// </summary>
    public string Operaton { get { return m_sOperaton; } set { m_sOperaton = value; } }
    public string Port { get { return m_sPort; } set { m_sPort = value; } }
    public string CM { get { return m_sCM; } set { m_sCM = value; } }
  }
}
