/*
 * Converts between PVN table records, whose fields are addressed by integer field ids, and WFO
 * port objects for the bulk recording, meeting, on-demand and user tables. WebToPvn merges
 * incoming port data into a PvnTable and counts added, changed and unchanged records. PvnToWeb
 * builds port data from the table's active records, and ConfigToWeb builds it from key strings.
 * Each table group has three overloads: record to port data, key to port data, and port data to a
 * new record. The counters are instance state that WebToPvn resets when it starts, so they
 * describe only the latest merge.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Galdevia.ProVision.WFO_Helper.Data
{
  public class Converter
  {
    /// <summary>
    /// Counts from the latest WebToPvn run; MergeRecord raises added or changed, and the public
    /// Record and Decrease methods let callers adjust them further.
    /// </summary>
    private int m_iNotChangedCnt = 0;
		private int m_iAddedCnt;
		private int m_iChangedCnt;
    public int NotChangedCnt { get { return m_iNotChangedCnt; } }
    public int AddedCnt { get { return m_iAddedCnt; } }
    public int ChangedCnt { get { return m_iChangedCnt; } }


		public void RecordAdded()
		{
			m_iAddedCnt++;
		}

		public void RecordChanged()
		{
			m_iChangedCnt++;
		}

		public void DecreaseAdd()
		{
			m_iAddedCnt--;
		}

		public void DecreaseChange()
		{
			m_iChangedCnt--;
		}

    /// <summary>
    /// NotChangedCnt starts at the table's record count and later loses only the changed count,
    /// since added records were not in the table at the start. Example: a table of 10 records and 4
    /// incoming ports, 1 with a new key and 3 matching existing keys, gives AddedCnt 1, ChangedCnt
    /// 3 and NotChangedCnt 10 - 3 = 7.
    /// </summary>
    public void WebToPvn(List<WfoPortData> webData, PvnTable table)
    {
      m_iNotChangedCnt = table.Count;
      m_iAddedCnt = 0;
      m_iChangedCnt = 0;

      foreach (WfoPortData data in webData)
      {
        // WfoData.Instance.Convert gets this converter and the table and returns a new record,
        // which MergeRecord then matches by key against the table.
        PvnRecord newRec = WfoData.Instance.Convert(this, data, table);

        MergeRecord(newRec, table);
      }
      m_iNotChangedCnt = m_iNotChangedCnt - m_iChangedCnt;
    }

    public void PvnToWeb(PvnTable table, List<WfoPortData> webData)
    {
      // Cleared first, so the list holds only what this call converts.
      webData.Clear();

      // Only active records are sent: PvnTable.ReadData leaves out records whose field 1 is "y" on
      // a non-GET run, and RemoveRecord and RemoveRecordsForCm drop more.
      foreach (PvnRecord pvnRec in table.ActiveRecords)
      {
        WfoPortData data = WfoData.Instance.Convert(this, pvnRec);
        webData.Add(data);
      }
    }

    public void ConfigToWeb(List<string> keys, List<WfoPortData> webData)
    {
      // One port object per configured key; an empty key list leaves webData empty.
      webData.Clear();

      foreach (string sKey in keys)
      {
        WfoPortData data = WfoData.Instance.Convert(this, sKey);
        webData.Add(data);
      }
    }


    #region common to all

    /// <summary>
    /// In the bulk recording, meeting and on-demand layouts, field 196352 holds the switch (CM)
    /// name and 130816 the port name; PvnTable matches on these two to drop records.
    /// </summary>
    public string GetSwitchName(PvnRecord rec)
    {
      return rec.Get(196352);  
    }

    public string GetPortName(PvnRecord rec)
    {
      return rec.Get(130816);
    }

    #endregion

    #region bulk recording

    /// <summary>
    /// Each property comes from one field id, and the overload taking a PvnTable writes the same
    /// ids back, so a record survives a round trip field for field.
    /// </summary>
    public WfoPortData ConvertBulkRecording(PvnRecord rec)
    {
      WfoBulkRecordingData data = new WfoBulkRecordingData();

      data.CM = rec.Get(196352);  //fidConnectionSwitchName
      data.Port = rec.Get(130816);  //fidConnectionPortName

      // All ML files
      data.Comment = rec.Get(261888); //FidComment
      data.DesignatedRecorderPool = rec.Get(327424); // FidBulkRecordingDesignatedRecorderPool
      data.ScreenToRecord = rec.Get(392960); // FidBulkRecordingScreenToRecord
      data.RecordingOwner = rec.Get(458496); // FidBulkRecordingRecordingOwner
      data.ApplyBeepTone = rec.Get(524032); // FidBulkRecordingApplyBeepTone
      data.RecordInternalCalls = rec.Get(589568); // FidBulkRecordingRecordInternalCalls
      data.PercentageCallsToRecord = rec.Get(655104); // FidBulkRecordingPercentageCallsToRecord
      data.PercentageScreensToRecord = rec.Get(720640); // FidBulkRecordingPercentageScreensToRecord
      data.TriggerOnAlerting = rec.Get(786176); // FidBulkRecordingTriggerOnAlerting
      data.StartRecordingAutomatically = rec.Get(851712); // FidBulkRecordingStartRecordingAutomatically
      data.FollowCall = rec.Get(917248); // FidBulkRecordingFollowCall
      data.AllowUserStart = rec.Get(982784); // FidBulkRecordingAllowUserStart
      data.AllowUserStop = rec.Get(1048320); // FidBulkRecordingAllowUserStop
      data.AllowUserDelete = rec.Get(1113856); // FidBulkRecordingAllowUserDelete
      data.RetainIfRequested = rec.Get(1179392); // FidBulkRecordingRetainIfRequested
      data.RuleType = rec.Get(1244928); // FidBulkRecordingRuleType
      data.Rule = rec.Get(1310464); // FidBulkRecordingRule
      data.RuleList = rec.Get(1376000); // FidBulkRecordingRuleList
      data.Apply = rec.Get(1441536); // FidBulkRecordingApply
      data.RecordBlank = rec.Get(1507072); // FidBulkRecordingRecordBlank
      data.ApplyAlerting = rec.Get(1572608); // FidBulkRecordingApplyAlerting

      return data;
    }

    /// <summary>
    /// Only CM and Port are filled from the key; every other property stays null.
    /// </summary>
    public WfoPortData ConvertBulkRecording(string sKey)
    {
      WfoBulkRecordingData data = new WfoBulkRecordingData();
      ConvertKeyToData(sKey, data);

      return data;
    }

    /// <summary>
    /// Builds an empty record typed for this table and appends each property under its field id.
    /// The cast throws InvalidCastException if portBase is another port type.
    /// </summary>
    public PvnRecord ConvertBulkRecording(WfoPortData portBase, PvnTable table)
    {
      PvnRecord rec = PvnTable.NewRecord(table.Config, table.Name);
      WfoBulkRecordingData portData = (WfoBulkRecordingData)portBase;

      rec.Append(196352, portData.CM);
      rec.Append(130816, portData.Port);

      // All ML files
      rec.Append(261888, portData.Comment); //FidComment
      rec.Append(327424, portData.DesignatedRecorderPool); // FidBulkRecordingDesignatedRecorderPool
      rec.Append(392960, portData.ScreenToRecord); // FidBulkRecordingScreenToRecord
      rec.Append(458496, portData.RecordingOwner); // FidBulkRecordingRecordingOwner
      rec.Append(524032, portData.ApplyBeepTone); // FidBulkRecordingApplyBeepTone
      rec.Append(589568, portData.RecordInternalCalls); // FidBulkRecordingRecordInternalCalls
      rec.Append(655104, portData.PercentageCallsToRecord); // FidBulkRecordingPercentageCallsToRecord
      rec.Append(720640, portData.PercentageScreensToRecord); // FidBulkRecordingPercentageScreensToRecord
      rec.Append(786176, portData.TriggerOnAlerting); // FidBulkRecordingTriggerOnAlerting
      rec.Append(851712, portData.StartRecordingAutomatically); // FidBulkRecordingStartRecordingAutomatically
      rec.Append(917248, portData.FollowCall); // FidBulkRecordingFollowCall
      rec.Append(982784, portData.AllowUserStart); // FidBulkRecordingAllowUserStart
      rec.Append(1048320, portData.AllowUserStop); // FidBulkRecordingAllowUserStop
      rec.Append(1113856, portData.AllowUserDelete); // FidBulkRecordingAllowUserDelete
      rec.Append(1179392, portData.RetainIfRequested); // FidBulkRecordingRetainIfRequested
      rec.Append(1244928, portData.RuleType); // FidBulkRecordingRuleType
      rec.Append(1310464, portData.Rule); // FidBulkRecordingRule
      rec.Append(1376000, portData.RuleList); // FidBulkRecordingRuleList
      rec.Append(1441536, portData.Apply); // FidBulkRecordingApply
      rec.Append(1507072, portData.RecordBlank); // FidBulkRecordingRecordBlank
      rec.Append(1572608, portData.ApplyAlerting); // FidBulkRecordingApplyAlerting
      // Field 1 set to "y" marks the record as generated: on a later non-GET run PvnTable.ReadData
      // keeps it out of ActiveRecords, so it is not sent again.
      rec.Append(1, "y"); // GENERATED

      return rec;
    }
    #endregion

    #region meeting

    /// <summary>
    /// Meeting reads owner, warning threshold and prompts from ids 458496, 524032 and 589568; the
    /// overload taking a PvnTable writes the same three ids.
    /// </summary>
    public WfoPortData ConvertMeeting(PvnRecord rec)
    {
      WfoMeetingData data = new WfoMeetingData();

      data.CM = rec.Get(196352);
      data.Port = rec.Get(130816);

      // All ML files
      data.Comment = rec.Get(261888); //FidComment
      data.RecordingOwner = rec.Get(458496); // FidBulkRecordingRecordingOwner
      data.PortWarningThreshold = rec.Get(524032); // FidBulkRecordingApplyBeepTone
      data.PromptsIn = rec.Get(589568); // FidBulkRecordingRecordInternalCalls

      return data;
    }

    public WfoPortData ConvertMeeting(string sKey)
    {
      WfoMeetingData data = new WfoMeetingData();

      ConvertKeyToData(sKey, data);

      return data;
    }

    public PvnRecord ConvertMeeting(WfoPortData portBase, PvnTable table)
    {
      PvnRecord rec = PvnTable.NewRecord(table.Config, table.Name);
      WfoMeetingData portData = (WfoMeetingData)portBase;

      rec.Append(196352, portData.CM);
      rec.Append(130816, portData.Port);

      // All ML files
      rec.Append(261888, portData.Comment); //FidComment
      rec.Append(458496, portData.RecordingOwner);
      rec.Append(524032, portData.PortWarningThreshold); // FidBulkRecordingApplyBeepTone
      rec.Append(589568, portData.PromptsIn); // FidBulkRecordingRecordInternalCalls
      // Same generated flag as for bulk recording.
      rec.Append(1, "y"); // GENERATED

      return rec;
    }
    #endregion

    #region on demand

    /// <summary>
    /// Same layout as meeting without the prompts field.
    /// </summary>
    public WfoPortData ConvertOnDemand(PvnRecord rec)
    {
      WfoOnDemandData data = new WfoOnDemandData();

      data.CM = rec.Get(196352);
      data.Port = rec.Get(130816);

      // All ML files
      data.Comment = rec.Get(261888); //FidComment
      data.RecordingOwner = rec.Get(458496); // FidBulkRecordingRecordingOwner
      data.PortWarningThreshold = rec.Get(524032); // FidBulkRecordingApplyBeepTone

      return data;
    }

    public WfoPortData ConvertOnDemand(string sKey)
    {
      WfoOnDemandData data = new WfoOnDemandData();
      ConvertKeyToData(sKey, data);
      return data;
    }

    public PvnRecord ConvertOnDemand(WfoPortData portBase, PvnTable table)
    {
      PvnRecord rec = PvnTable.NewRecord(table.Config, table.Name);
      WfoOnDemandData portData = (WfoOnDemandData)portBase;

      rec.Append(196352, portData.CM);
      rec.Append(130816, portData.Port);

      // All ML files
      rec.Append(261888, portData.Comment); //FidComment
      rec.Append(458496, portData.RecordingOwner);
      rec.Append(524032, portData.PortWarningThreshold); // FidBulkRecordingApplyBeepTone
      rec.Append(1, "y"); // GENERATED

      return rec;
    }
    #endregion

    #region user

    /// <summary>
    /// User records have no switch, so CM is a single space, and PvnTable.RemoveRecord skips the
    /// switch match for the "wfo user" table. Field 196352, the switch name in the other layouts,
    /// is read here as the password.
    /// </summary>
    public WfoPortData ConvertUser(PvnRecord rec)
    {
      WfoUserData data = new WfoUserData();

      data.CM = " ";
      data.Port = rec.Get(130816);
      data.Password = rec.Get(196352);
      data.Comment = rec.Get(261888); //FidComment
      data.EmailAddress = rec.Get(327424);
      data.AgentId = rec.Get(392960); 
      data.SystemAdmin = rec.Get(1113856);
      data.RestrictedAdmin = rec.Get(1179392);
      data.MayExportRecordingsAsFiles = rec.Get(1244928);
      data.MayUseExternalApis = rec.Get(1310464);
      data.MayLockRecordings = rec.Get(1376000);
      data.MayUnlockRecordings = rec.Get(1441536);  
      data.LoginMustBeAuthorized = rec.Get(1703680);
      data.MayAuthorizeLogins = rec.Get(1507072);
      data.MayAuthorizeReply = rec.Get(1572608);
      data.MayMonitor = rec.Get(1638144);
      data.GaldeviaSegment = rec.Get(2162432); 
      data.GaldeviaSession = rec.Get(2227968); 
      data.CalaSegment = rec.Get(2293504);
      data.TestSegment = rec.Get(2359040);

      data.Addresses = "";
      // Gathers up to 1000 address fields from id 3207169 on, joining non-empty ones with ", ".
      // Example: 3207169 = "A", 3207170 empty, 3207171 = "B" gives "A, B".
      for (int i = 0; i < 1000; i++)
      {
        int fid = 3207169 + i;
        string sAddress = rec.Get(fid);
        if (!string.IsNullOrEmpty(sAddress))
        {
          if (!string.IsNullOrEmpty(data.Addresses))
            data.Addresses += ", ";
          data.Addresses += sAddress;
        }
      }

      return data;
    }

    public WfoPortData ConvertUser(string sKey)
    {
      // Unlike ConvertKeyToData, the whole key becomes the port, so a user key containing spaces
      // stays in one piece.
      WfoUserData data = new WfoUserData();
      data.CM = " ";
      data.Port = sKey;
      return data;
    }

    public PvnRecord ConvertUser(WfoPortData portBase, PvnTable table)
    {
      PvnRecord rec = PvnTable.NewRecord(table.Config, table.Name);
      WfoUserData portData = (WfoUserData)portBase;

      rec.Append(130816, portData.Port);
      rec.Append(261888, portData.Comment); //FidComment
      rec.Append(327424, portData.EmailAddress);
      rec.Append(392960, portData.AgentId); 
      rec.Append(1113856, portData.SystemAdmin);
      rec.Append(1179392, portData.RestrictedAdmin);
      rec.Append(1244928, portData.MayExportRecordingsAsFiles);
      rec.Append(1310464, portData.MayUseExternalApis);
      rec.Append(1376000, portData.MayLockRecordings);
      rec.Append(1441536, portData.MayUnlockRecordings);
      rec.Append(1703680, portData.LoginMustBeAuthorized);  
      rec.Append(1507072, portData.MayAuthorizeLogins);
      rec.Append(1572608, portData.MayAuthorizeReply);
      rec.Append(1638144, portData.MayMonitor);
      rec.Append(2162432, portData.GaldeviaSegment); 
      rec.Append(2227968, portData.GaldeviaSession); 
      rec.Append(2293504, portData.CalaSegment);
      rec.Append(2359040, portData.TestSegment);

      // remove spaces
      string str = "";
      foreach (char c in portData.Addresses)
      {
        if (c != ' ' && c != '\t' && c != '\n' && c != '\r')
          str += c;
      }
      string[] sAddresses = str.Split(',');
      // Writes all 1000 address fields, padding with "" so no slot is left unwritten. Example: "A,
      // B" becomes "A,B", split into ["A", "B"], giving 3207169 = "A", 3207170 = "B" and the rest
      // empty; gaps read by ConvertUser close up, and entries past the 1000th are dropped. An
      // empty string splits into [""], so every slot is empty.
      for (int i = 0; i < 1000; i++)
      {
        int fid = 3207169 + i;
        string sA = "";
        if (i < sAddresses.Length)
          sA = sAddresses[i];
        rec.Append(fid, sA);
      }

      // Generated flag, as for the other tables.
      rec.Append(1, "y"); // GENERATED

      return rec;
    }

    #endregion
    

    /// <summary>
    /// PvnTable.MergeRecord returns true when no record with the same key existed and the new one
    /// was appended. Otherwise the old record's fields were overwritten, which counts as changed
    /// even when no value differed.
    /// </summary>
    private void MergeRecord(PvnRecord newRec, PvnTable table)
    {
      if (table.MergeRecord(newRec))
        m_iAddedCnt++;
      else
        m_iChangedCnt++;
    }

    /// <summary>
    /// Splits at the last space, so the CM part may itself contain spaces. Example: "Switch A 1001"
    /// gives CM "Switch A" and Port "1001". A key with no space makes LastIndexOf return -1 and
    /// Substring(0, -1) throw ArgumentOutOfRangeException.
    /// </summary>
    private void ConvertKeyToData(string sKey, WfoPortData data)
    {
      int iSpacePosition = sKey.LastIndexOf(' ');

      data.CM = sKey.Substring(0, iSpacePosition);
      data.Port = sKey.Substring(iSpacePosition + 1);
    }
  }
}
