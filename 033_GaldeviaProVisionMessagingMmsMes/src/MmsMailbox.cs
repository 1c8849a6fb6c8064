/*
 * Moves one voice mailbox's content between messaging systems. The static methods work against a
 * live source connection: they report message and greeting sizes, or copy the items into a
 * "<mailbox>@<domain>" folder under a target config path. An instance then works on a mailbox
 * folder that was already retrieved. LoadMailboxItems must run first, because it builds
 * m_mailboxItems from the header, greeting-map and audio files found there and sets m_subData.
 * Only then can ConvertAudioDataToFormat, ClearUploadFlags, UploadMailboxItems or
 * MigrateMailboxItems walk that list. A failed conversion sets m_bDelete, which callers read
 * through MarkedForDeletion.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MMSIMAPCOM;
using AUDIOCONVERTER;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
  public class MmsMailbox
  {
    /// <summary>
    /// Topic strings passed to Log.Instance().LogEvent so each entry names the stage it came from.
    /// </summary>
    const string TOPIC_RETRIEVE = "Retrieve";
    const string TOPIC_CONVERT = "Conversion";
    const string TOPIC_UPLOAD = "Upload";
    const string TOPIC_CLEAR_FLAGS = "Clear Upload Flags";

    /// <summary>
    /// Patterns given to Directory.GetFiles to find message header files, one pattern for each
    /// source format that can sit on disk.
    /// </summary>
    public const string AUDIX_MESSAGE_HEADER_SEARCH_KEY = "*Header.txt";
    public const string MM_MESSAGE_HEADER_SEARCH_KEY = "*Header.mm.txt";
    public const string AM_MESSAGE_HEADER_SEARCH_KEY = "*Header.am.txt";

    /// <summary>
    /// Passed as the required amount to PersistData.EnoughDiskSpace before either retrieve overload
    /// creates a mailbox folder.
    /// </summary>
    public const Int32 MAX_MAILBOX_SIZE = 64;

    /// <summary>
    /// Set by LoadMailboxItems. UploadMailboxItems and MigrateMailboxItems read it to look up
    /// MailboxDetails, so they need a prior load with non-null data.
    /// </summary>
    UploadSubscriberData m_subData;
    /// <summary>
    /// Holds messages first, in the order MM, Audix, AM, and then at most one greeting. It is null
    /// until LoadMailboxItems runs.
    /// </summary>
    LinkedList<MailboxItem> m_mailboxItems;
    string m_extension;
    string m_company;
    /// <summary>
    /// Root of the retrieved data. The mailbox folder is m_configPath/m_extension, and item paths
    /// are stored relative to this root.
    /// </summary>
    string m_configPath;
    /// <summary>
    /// An empty string or null selects the Message and Greeting constructors that take no remote
    /// path; the AM loaders always pass it.
    /// </summary>
    string m_configRemotePath;
    /// <summary>
    /// Set only by ConvertAudioDataToFormat when it throws.
    /// </summary>
    Boolean m_bDelete;

    /// <summary>
    /// Leaves the company empty, so LoadMailboxItems looks up mailbox details by extension alone.
    /// </summary>
    public MmsMailbox (string configPath, string extension)
    {
      m_extension = extension;
      m_configPath = configPath;
      m_configRemotePath = "";
      m_company = "";
      m_bDelete = false;
    }

    /// <summary>
    /// A non-empty company makes LoadMailboxItems use the extension-plus-company lookup. A
    /// non-empty remote path is handed to every loaded item.
    /// </summary>
    public MmsMailbox(string configPath, string configRemotePath, string extension, string company)
    {
      m_extension = extension;
      m_configPath = configPath;
      m_configRemotePath = configRemotePath;
      m_company = company;
      m_bDelete = false;
    }

    public Boolean MarkedForDeletion
    {
      get { return m_bDelete; }
    }

    public string MailboxExtension
    {
      get { return m_extension; }
    }

    public string Company
    {
      get { return m_company; }
    }

    /// <summary>
    /// Adds one report row per message and per greeting size. If neither array adds a row, it adds
    /// a single NoMessage row of size "0" so every mailbox appears in the report. On success it
    /// closes the mailbox but keeps the IMAP server connection. On failure it also disconnects and
    /// then rethrows.
    /// </summary>
    public static void EstimateMailboxContent(CommsInterface mmsConnection, EstimateReport report, MailboxDetails details, MailboxFilter mFilter, string mailboxNumber)
    {
      mmsConnection.ConnectToImapServer();
      mmsConnection.SelectMailbox(details);
      try
      {
        // The row count taken before the inserts is how an empty mailbox is detected; null size
        // arrays add no rows.
        int ic = report.Count;
        Int32[] messageSizeArray = mmsConnection.RetrieveMailboxMessageSizeList(mFilter);
        Int32[] greetingSizeArray = mmsConnection.RetrieveMailboxGreetingSizeList(mFilter);
        InsertSizeArrayIntoReport(report, messageSizeArray, mailboxNumber, MSG_TYPE.IncomingMessage);
        InsertSizeArrayIntoReport(report, greetingSizeArray, mailboxNumber, MSG_TYPE.Greeting);
        if (ic == report.Count)
        {
          string[] row = { mailboxNumber, MSG_TYPE.NoMessage.ToString(), "0" };
          report.AddRow(row);
        }
      }
      catch (Exception ex)
      {
        mmsConnection.CloseMailbox();
        mmsConnection.DisconnectFromImapServer();
        throw ex;
      }
      mmsConnection.CloseMailbox();
      Log.Instance().LogEvent(Severity.Info, "Estimate", "Estimate performed for mailbox {0}", mailboxNumber);
    }

    /// <summary>
    /// Same report shape as the IMAP overload, but sizes are fetched by details.MMExtension and
    /// details.Company. It disconnects from OL on both the success and the failure path.
    /// </summary>
    public static void EstimateMailboxContent(WebInterface olConnection, EstimateReport report, MailboxDetails details,
     OLMailboxFilter mFilter, Int32 languageId, string mailboxNumber)
    {
      olConnection.ConnectToOL();
      try
      {
        int ic = report.Count;
        Int32[] messageSizeArray = olConnection.RetrieveMailboxMessageSizeList(details.MMExtension, details.Company, mFilter);
        Int32[] greetingSizeArray = olConnection.RetrieveMailboxGreetingSizeList(details.MMExtension, details.Company, languageId, mFilter);
        InsertSizeArrayIntoReport(report, messageSizeArray, mailboxNumber, MSG_TYPE.IncomingMessage);
        InsertSizeArrayIntoReport(report, greetingSizeArray, mailboxNumber, MSG_TYPE.Greeting);
        if (ic == report.Count)
        {
          string[] row = { mailboxNumber, MSG_TYPE.NoMessage.ToString(), "0" };
          report.AddRow(row);
        }
      }
      catch (Exception ex)
      {
        olConnection.DisconnectFromOL();
        throw ex;
      }
      olConnection.DisconnectFromOL();
      Log.Instance().LogEvent(Severity.Info, "Estimate", "Estimate performed for mailbox {0}", mailboxNumber);
    }

    /// <summary>
    /// Returns false when the subscriber is missing or disk space is short. Otherwise it pulls
    /// messages, greetings, the recorded name and the greeting map into a per-mailbox folder and
    /// returns true. Failures close the mailbox, disconnect and rethrow.
    /// </summary>
    public static Boolean RetrieveMailboxItems(MailboxFilter mFilter, CommsInterface mmsConnection, MailboxDetails details, string targetConfigPath, string mailboxNumber)
    {
      if (!mmsConnection.CheckSubscriberExists(mailboxNumber))
      {
        Log.Instance().LogEvent(Severity.Error, TOPIC_RETRIEVE, "Subscriber {0} does not exist.", mailboxNumber);
        return false;
      }
      mmsConnection.ConnectToImapServer();
      mmsConnection.SelectMailbox(details);
      if (!PersistData.EnoughDiskSpace(MAX_MAILBOX_SIZE, targetConfigPath))
      {
        Log.Instance().LogEvent(Severity.Warning, TOPIC_RETRIEVE, "Insufficient disk space exists to complete retrieve of mailbox {0}.", mailboxNumber);
        return false;
      }
      // For mailbox 1234 on domain d, the folder is targetConfigPath/1234@d.
      string mailboxPath = Path.Combine(targetConfigPath, mailboxNumber + "@" + mmsConnection.LocalHostDomain);
      DirectoryInfo di = new DirectoryInfo(mailboxPath);
      if (!di.Exists)
        di.Create();
      try
      {
        int msgs = mmsConnection.RetrieveMailboxMessages(mailboxPath, mFilter);
        Log.Instance().LogEvent(TOPIC_RETRIEVE, "{0} message(s) retrieved from mailbox {1}", msgs, mailboxNumber);
        int grts = mmsConnection.RetrieveMailboxGreetings(mailboxPath, mFilter);
        Log.Instance().LogEvent(TOPIC_RETRIEVE, "{0} greeting(s) retrieved from mailbox {1}", grts, mailboxNumber);
        // The && short-circuits, so GetRecordedName is only called when the filter asks for the
        // recorded name.
        if (mFilter.GetRetrieveRecordedName() && mmsConnection.GetRecordedName(mailboxNumber, mailboxPath))
        {
          Log.Instance().LogEvent(TOPIC_RETRIEVE, "Recorded name retrieved from mailbox {0}", mailboxNumber);
        }
        if (mFilter.GetRetrieveGreetings())
        {
          string greetingMapPath = Path.Combine(mailboxPath, "Greetings");
          MmGreetingMap greetingMap = new MmGreetingMap();
          // MM version 6.1 and later read the greeting map from LDAP, older versions from XML.
          // Either way the map is written to mailboxPath/Greetings.
          if (mmsConnection.MMDetails.MmVersion >= MM_VERSION.VERSION_6_1)
            greetingMap.LoadFromLDAP(mmsConnection, mailboxNumber, greetingMapPath);
          else
            greetingMap.LoadFromXml(mmsConnection, mailboxNumber);
          greetingMap.SaveToFile(greetingMapPath);
        }
      }
      catch (Exception ex)
      {
        mmsConnection.CloseMailbox();
        mmsConnection.DisconnectFromImapServer();
        throw ex;
      }
      finally
      {
        // DirectoryInfo.Delete() without recursion only removes an empty folder. A retrieve that
        // wrote nothing leaves no folder behind, and the IOException raised for a non-empty folder
        // is swallowed. This runs on success and before the rethrow.
        try
        {
          di.Delete();
        }
        catch (IOException) { }
      }
      // On success only the mailbox is closed; the server connection stays open.
      mmsConnection.CloseMailbox();
      return true;
    }

    /// <summary>
    /// Connects only if not already connected and leaves the connection open on success. Items are
    /// read from the Messages and Prompts subfolders of sourceDataPath. Each part is skipped when
    /// its folder is missing or the filter excludes it.
    /// </summary>
    public static Boolean RetrieveMailboxItems(OLMailboxFilter mFilter, WebInterface olConnection, string company, Int32 languageId,
      string timezone, MailboxDetails details, string sourceDataPath, string targetConfigPath, string mailboxNumber)
    {
      if (!olConnection.ConnectedToOfficelinx)
      {
        olConnection.ConnectToOL();
      }
   
      if (!olConnection.CheckSubscriberExists(mailboxNumber, company))
      {
        Log.Instance().LogEvent(Severity.Error, TOPIC_RETRIEVE, "Subscriber {0} does not exist.", mailboxNumber);
        return false;
      }
      if (!PersistData.EnoughDiskSpace(MAX_MAILBOX_SIZE, targetConfigPath))
      {
        Log.Instance().LogEvent(Severity.Warning, TOPIC_RETRIEVE, "Insufficient disk space exists to complete retrieve of mailbox {0}.", mailboxNumber);
        return false;
      }
      string mailboxPath = Path.Combine(targetConfigPath, mailboxNumber + "@" + olConnection.LocalHostDomain);
      DirectoryInfo di = new DirectoryInfo(mailboxPath);
      if (!di.Exists)
        di.Create();
      try
      {
        string messagePath = Path.Combine(sourceDataPath, "Messages");
        DirectoryInfo someFolder = new DirectoryInfo(messagePath);
        if (someFolder.Exists && mFilter.RetrieveIncoming)
        {
          int msgs = olConnection.RetrieveMailboxMessages(messagePath, mailboxPath, company, timezone, mailboxNumber, mFilter);
          Log.Instance().LogEvent(TOPIC_RETRIEVE, "{0} message(s) retrieved from mailbox {1}", msgs, mailboxNumber);
        }

        string greetingPath = Path.Combine(sourceDataPath, "Prompts");
        someFolder = new DirectoryInfo(greetingPath);
        // Prompts holds both the recorded name and the greetings, so either filter flag triggers
        // the copy.
        if (someFolder.Exists && (mFilter.RetrieveRecordedName || mFilter.RetrieveGreetings))
        {
          int grts = olConnection.RetrieveMailboxGreetings(greetingPath, mailboxPath, languageId, company, mailboxNumber, mFilter);
          Log.Instance().LogEvent(TOPIC_RETRIEVE, "{0} greeting(s) retrieved from mailbox {1}", grts, mailboxNumber);
        }
      }
      catch (Exception ex)
      {
        olConnection.DisconnectFromOL();
        throw ex;
      }
      finally
      {
        try
        {
          // Removes the target folder only if nothing was written into it, as in the IMAP
          // overload.
          di.Delete();
        }
        catch (IOException) { }
      }
      return true;
    }

    /// <summary>
    /// Returns early when the list holds no Message, so greeting-only mailboxes log nothing. It
    /// throws if LoadMailboxItems has not run, since the list is still null.
    /// </summary>
    public void ClearUploadFlags()
    {
      if (!MessagesExist())
        return;
      Log.Instance().LogEvent(Severity.Info, TOPIC_CLEAR_FLAGS, "Clearing Upload Flag for messages in mailbox {0}.", m_extension);
      foreach (MailboxItem item in m_mailboxItems)
      {
        if (item is Message)
          ((Message)item).ClearUploadFlag();
      }
    }

    /// <summary>
    /// Each call starts a new list. A missing mailbox folder is logged and returns with an empty
    /// list rather than throwing. With null sData, mDetails stays null and is passed to every item
    /// as is.
    /// </summary>
    public void LoadMailboxItems(UploadSubscriberData sData, string topic)
    {
      m_mailboxItems = new LinkedList<MailboxItem>();
      m_subData = sData;
      string mailboxPath = Path.Combine(m_configPath, m_extension);
      if (!Directory.Exists(mailboxPath))
      {
        Log.Instance().LogEvent(Severity.Error, topic, "Mailbox {0} does not exist.", m_extension);
        return;
      }
      // add mailbox details from subscriber data to each mailbox item.
      MailboxDetails mDetails = null;
      if (m_subData != null)
      {
        if (m_company == null || m_company == "")
          m_subData.GetMailboxDetails(m_extension, out mDetails);
        else
          m_subData.GetMailboxDetails(m_extension, m_company, out mDetails);
      }
      // Messages load before greetings. The || short-circuits, so greetings are skipped once
      // messages fail. Either failure throws, leaving whatever items were already added in the
      // list.
      if (!LoadMailboxMessages(Path.Combine(mailboxPath, "Messages"), mDetails, topic) || !LoadMailboxGreetings(Path.Combine(mailboxPath, "Greetings"), mDetails, topic))
        throw new Exception(string.Format("Load failed for mailbox {0}", m_extension));
      // An empty mailbox is only logged, not treated as an error.
      if (m_mailboxItems.Count == 0)
      {
        Log.Instance().LogEvent(Severity.Info, topic, "No mailbox data present for mailbox {0}", m_extension);
        return;
      }
      Log.Instance().LogEvent(Severity.Info, topic, "Mailbox data loaded for mailbox {0}", m_extension);
    }

    /// <summary>
    /// Same as the five-argument overload with bRemoveHeader false.
    /// </summary>
    public void ConvertAudioDataToFormat(AudioFormatConverter audioConverter, MsgFilter msgFilter,
                                           string targetConfigPath, string targetFormat)
    {
      ConvertAudioDataToFormat(audioConverter, msgFilter, targetConfigPath, targetFormat, false);
    }

    public void ConvertAudioDataToFormat(AudioFormatConverter audioConverter, MsgFilter msgFilter,
                                         string targetConfigPath, string targetFormat, Boolean bRemoveHeader)
    {
      // Dereferences the list, so LoadMailboxItems must have run; an empty list skips the disk
      // check and all work.
      if (m_mailboxItems.Count == 0) return;
      // Integer division drops the remainder and the added 1 rounds up. 3,500,000 bytes gives 3 +
      // 1 = 4 MB; exactly 2 MiB gives 3.
      UInt64 filesSizeMb = 1 + Config.GetDirectorySize(Path.Combine(m_configPath, m_extension)) / 1048576u;
      // See if user has enough disk space for the files to convert.
      if (Config.GetFreeDiskSpace(Directory.GetCurrentDirectory()) < filesSizeMb + PersistData.DiskThreshold)
      {
        m_bDelete = true;
        throw new IOException("Insufficient free space exists on the hard drive for the conversion of mailbox " + m_extension);
      }
      // Logging only, for mailboxes holding at least one Message.
      if (MessagesExist())
        Log.Instance().LogEvent(Severity.Info, TOPIC_CONVERT, "Converting messages for mailbox {0}.", m_extension);
      foreach (MailboxItem item in m_mailboxItems)
      {
        // The first item that fails stops the loop. The whole converted output folder
        // targetConfigPath/m_extension is deleted recursively, so items converted earlier are
        // discarded too.
        if (!item.ConvertAudioDataToFormat(audioConverter, msgFilter, targetFormat, m_extension, targetConfigPath, bRemoveHeader))
        {
          Directory.Delete(Path.Combine(targetConfigPath, m_extension), true);
          m_bDelete = true;
          throw new Exception(string.Format("Conversion failed for mailbox {0}", m_extension));
        }
      }
      Log.Instance().LogEvent(Severity.Info, TOPIC_CONVERT, string.Format("Data retrieved from mailbox {0} converted to format {1}", m_extension, targetFormat));
    }

    /// <summary>
    /// Looks up details by extension only, ignoring m_company. It picks the target system from the
    /// parts of AudixExtension that AddressUtility extracts, then connects to the directory and to
    /// IMAP. Every item is attempted. The result is false if any item failed or the mailbox could
    /// not be selected.
    /// </summary>
    public Boolean UploadMailboxItems(MessagingSystemSet mss, MsgFilter msgFilter, Boolean bSkipUndeliv)
    {
      Boolean upStatus = true;
      MailboxDetails details;
      m_subData.GetMailboxDetails(m_extension, out details);
      CommsInterface targetMmsConnection;
      mss.GetTargetSystem(AddressUtility.GetUserComponentOfMailAddress(details.AudixExtension), AddressUtility.GetDomainComponentOfMailAddress(details.AudixExtension), out targetMmsConnection);
      targetMmsConnection.ConnectToDirectory();
      targetMmsConnection.ConnectToImapServer();
      try
      {
        targetMmsConnection.SelectMailbox(details);
      }
      catch (Exception ex)
      {
        // A select failure logs a warning and returns false without closing the connections opened
        // above.
        Log.Instance().LogEvent(Severity.Warning, TOPIC_UPLOAD, ex.Message);
        return (false);
      }
      foreach (MailboxItem item in m_mailboxItems)
      {
        if (!item.UploadToMms(targetMmsConnection, msgFilter, m_subData, bSkipUndeliv))
        {
          // A failed item does not stop the loop. If the failure dropped the mailbox connection,
          // it reconnects and reselects so later items can still upload.
          upStatus = false;
          if (!targetMmsConnection.ConnectedToMailbox)
          {
            try
            {
              targetMmsConnection.ConnectToImapServer();
              targetMmsConnection.SelectMailbox(details);
            }
            catch (Exception ex)
            {
              // If reconnecting fails, the remaining items are not attempted.
              Log.Instance().LogEvent(Severity.Warning, TOPIC_UPLOAD, ex.Message);
              return (false);
            }
          }
        }
      }
      Log.Instance().LogEvent(Severity.Info, TOPIC_UPLOAD,
        string.Format("Data retrieved from source mailbox {0} sent to mailbox {1} of machine {2}", m_extension, details.MMExtension, 
        targetMmsConnection.LocalHostDomain));
      targetMmsConnection.CloseMailbox();
      targetMmsConnection.DisconnectFromDirectory();
      targetMmsConnection.DisconnectFromImapServer();
      return upStatus;
    }

    /// <summary>
    /// Looks up details by extension and company, then attempts every item even after failures. It
    /// disconnects at the end only if the connection is still up.
    /// </summary>
    public Boolean MigrateMailboxItems(OLSystemSet oss, MsgFilter msgFilter, Boolean bSkipUndeliv, Boolean IsDefaultGreetingMap, String audioFormat, List<String> GreetingSource)
    {
      Boolean upStatus = true;
      MailboxDetails details;
      m_subData.GetMailboxDetails(m_extension, m_company, out details);
      WebInterface targetConnection;
      oss.GetTargetSystem(AddressUtility.GetUserComponentOfMailAddress(details.AudixExtension), AddressUtility.GetDomainComponentOfMailAddress(details.AudixExtension), out targetConnection);
      targetConnection.ConnectToOL();
      foreach (MailboxItem item in m_mailboxItems)
      {
        if (!item.MigrateToOls(targetConnection, msgFilter, m_subData, bSkipUndeliv, IsDefaultGreetingMap, audioFormat, GreetingSource))
        {
          upStatus = false;
        }
      }
      Log.Instance().LogEvent(Severity.Info, "Migrate",
        string.Format("Data retrieved from source mailbox {0} sent to mailbox {1} of machine {2}", m_extension, details.MMExtension,
        targetConnection.LocalHostDomain));
      if (targetConnection.ConnectedToOfficelinx) targetConnection.DisconnectFromOL();
      return upStatus;
    }

    //----------------------------------
    //
    // Private Section
    //
    //----------------------------------
    #region Private

    /// <summary>
    /// Inserts each value in the passed message or greeting size array into the passed details report, using a "Message#" or "Greeting#" prefix with type prefix.
    /// </summary>
    /// <param name="report"></param>
    /// <param name="sizeArray"></param>
    private static void InsertSizeArrayIntoReport(EstimateReport report, Int32[] sizeArray, string mailboxNumber, Galdevia.ProVision.Messaging.Common.MessagingData.MSG_TYPE msgType)
    {
        if (sizeArray == null)
            return;

        Int32 index = 1;
        string typeStr = msgType.ToString();
        foreach (int size in sizeArray)
        {
            string category = typeStr + index.ToString();
            string sizeInfo = (size == -1 || size == -2) ? "Info not available" : size.ToString();
            if (size == -2)
                category = "Recorded Name";
            string[] row = { mailboxNumber, category, sizeInfo };
            report.AddRow(row);
            index++;
        }
    }

      /// <summary>
      /// Tries Audix, then MM, then AM greeting layouts, and the first that yields a greeting wins,
      /// so at most one Greeting is added. A missing folder returns true. A later layout is tried
      /// only when the earlier one produced nothing.
      /// </summary>
      private Boolean LoadMailboxGreetings(string path, MailboxDetails mDetails, string topic)
      {
          Boolean bRetStatus = true;
          Boolean bGetAudix = true;
          Boolean bGetMM = true;
          Boolean bGetAM = true;

          if (Directory.Exists(path))
          {
              Greeting greeting = null;
              bGetAudix = TryGetAudixGreeting(path, ref greeting, mDetails, topic);
              if (greeting != null)
                  m_mailboxItems.AddLast(new LinkedListNode<MailboxItem>(greeting));
              else
              {
                  bGetMM = TryGetMmGreeting(path, ref greeting, mDetails, topic);
                  if (greeting != null)
                      m_mailboxItems.AddLast(new LinkedListNode<MailboxItem>(greeting));
                  else
                  {
                      bGetAM = TryGetAmGreeting(path, ref greeting, mDetails, topic);
                      if (greeting != null)
                          m_mailboxItems.AddLast(new LinkedListNode<MailboxItem>(greeting));
                  }
              }
          }
          // A layout that was never tried keeps its initial true, so only a map load failure in a
          // tried layout gives false.
          bRetStatus = bGetAudix && bGetMM && bGetAM;
          return bRetStatus;
      }

      private Boolean LoadMailboxMessages(string path, MailboxDetails mDetails, string topic)
      {
          Boolean bRetStatus = true;
          Boolean bGetAudix = true;
          Boolean bGetMM = true;
          Boolean bGetAM = true;
          if (Directory.Exists(path))
          {
              // All three run even if an earlier one failed, and their order sets the order of
              // messages in the list.
              bGetMM = TryGetMmMessages(path, mDetails, topic);
              bGetAudix = TryGetAudixMessages(path, mDetails, topic);
              bGetAM = TryGetAmMessages(path, mDetails, topic);
          }
          // One of the directories might not exist or might not exist but empty (when we do retrieve calls on an empty mailbox)
          // So to return TRUE we need to check the status of all the Messages collection underneath
          bRetStatus = bGetAudix && bGetMM && bGetAM;
          return bRetStatus;
      }

      /// <summary>
      /// Uses an exact type check, so subclasses of Message are not counted, unlike the `is` test
      /// in ClearUploadFlags.
      /// </summary>
      private Boolean MessagesExist()
      {
          foreach (MailboxItem item in m_mailboxItems)
          {
              if (item.GetType() == typeof(Message))
                  return true;
          }
          return false;
      }
      
      /// <summary>
      /// An Audix greeting folder is recognised by GreetingMap.txt or by a RecordedName file with
      /// no extension. With only the recorded name, the map stays null. It returns false only when
      /// the map exists but fails to load, and true whether or not grt was set.
      /// </summary>
      private Boolean TryGetAudixGreeting(string path, ref Greeting grt, MailboxDetails mDetails, string topic)
      {
          string grtMapPath = Path.Combine(path, "GreetingMap.txt");
          string recNamePath = Path.Combine(path, "RecordedName");
          string recNameWavPath = Path.Combine(path, "RecordedName.wav");
          MmGreetingMap grtMap = null;
          if (File.Exists(grtMapPath) || File.Exists(recNamePath))
          {
              if (File.Exists(grtMapPath))
              {
                  grtMap = new AudixGreetingMap();
                  if (!grtMap.Load(grtMapPath, topic))
                  {
                      Log.Instance().LogEvent(Severity.Warning, topic, "Failed to load greeting map {0}", path);
                      return false;
                  }
              }
              if (m_configRemotePath == null || m_configRemotePath == "")
                  grt = new Greeting(m_configPath, GetConfigRelativePath(m_configPath, path), grtMap, mDetails);
              else
                  grt = new Greeting(m_configPath, GetConfigRelativePath(m_configPath, path), m_configRemotePath, grtMap, mDetails);
          }
          return true;
      }

      /// <summary>
      /// An MM greeting folder is recognised by GreetingMap.mm.txt, RecordedName.wav or
      /// RecordedName.vox. Load rules match the Audix check, but with an MmGreetingMap.
      /// </summary>
      private Boolean TryGetMmGreeting(string path, ref Greeting grt, MailboxDetails mDetails, string topic)
      {

          string grtMapPath = Path.Combine(path, "GreetingMap.mm.txt");
          string recNamePath = Path.Combine(path, "RecordedName.wav");
          string recNameVoxPath = Path.Combine(path, "RecordedName.vox");
          MmGreetingMap grtMap = null;
          if (File.Exists(grtMapPath) || File.Exists(recNamePath) || File.Exists(recNameVoxPath))
          {
              if (File.Exists(grtMapPath))
              {
                  grtMap = new MmGreetingMap();
                  if (!grtMap.Load(grtMapPath, topic))
                  {
                      Log.Instance().LogEvent(Severity.Warning, topic, "Failed to load greeting map {0}", path);
                      return false;
                  }
              }
              if (m_configRemotePath == null || m_configRemotePath == "")
                  grt = new Greeting(m_configPath, GetConfigRelativePath(m_configPath, path), grtMap, mDetails);
              else
                  grt = new Greeting(m_configPath, GetConfigRelativePath(m_configPath, path), m_configRemotePath, grtMap, mDetails);
          }
          return true;
      }

      /// <summary>
      /// Any file with a .vox extension, in any letter case, yields a greeting with a null map. The
      /// remote path is passed even when empty. It always returns true.
      /// </summary>
      private Boolean TryGetAmGreeting(string path, ref Greeting grt, MailboxDetails mDetails, string topic)
      {
          MmGreetingMap grtMap = null;

          if (Directory.Exists(path))
          {
              foreach (string file in Directory.GetFiles(path))
              {
                  if (Path.GetExtension(file).ToLower().Equals(".vox"))
                  {
                      grt = new Greeting(m_configPath, GetConfigRelativePath(m_configPath, path), m_configRemotePath, grtMap, mDetails);
                      break;
                  }
              }
          }
          return true;
      }

      /// <summary>
      /// Scans every subfolder of the Messages folder, and each matching header file becomes a
      /// Message whose relative path is that subfolder. The first header that fails to load returns
      /// false, keeping messages already added.
      /// </summary>
      private Boolean TryGetAudixMessages(string path, MailboxDetails mDetails, string topic)
      {
          foreach (string dir in Directory.GetDirectories(path))
          {
              string[] list = Directory.GetFiles(dir, AUDIX_MESSAGE_HEADER_SEARCH_KEY);
              string msgPath = GetConfigRelativePath(m_configPath, dir);
              foreach (string headerPath in list)
              {
                  AudixMsgHeader msgHeader = new AudixMsgHeader(mDetails, topic);
                  if (!msgHeader.Load(headerPath, topic))
                  {
                      Log.Instance().LogEvent(Severity.Warning, topic, "Failed to load message header {0}", headerPath);
                      return false;
                  }

                MailboxItem mItem = null;

                  // The Audix header is passed to Message as an MmMsgHeader.
                  if (m_configRemotePath == null || m_configRemotePath == "")
                      mItem = new Message(m_configPath, msgPath, (MmMsgHeader)msgHeader, mDetails);
                  else
                      mItem = new Message(m_configPath, msgPath, m_configRemotePath, (MmMsgHeader)msgHeader, mDetails);

                  if (mItem != null)
                    m_mailboxItems.AddLast(new LinkedListNode<MailboxItem>(mItem));
                  else
                  {
                      Log.Instance().LogEvent(Severity.Warning, topic, "Failed to load message with ID {0} for source mailbox {1}", msgHeader.MessageID, m_extension);
                      return false;
                  }
              }
          }
          return true;
      }

      /// <summary>
      /// Only the IncomingMessage subfolder is scanned; if it is missing, the method returns true
      /// with nothing added. All messages share that folder's relative path and are told apart by
      /// their header.
      /// </summary>
      private Boolean TryGetMmMessages(string path, MailboxDetails mDetails, string topic)
      {
          string msgTypePath = Path.Combine(path, "IncomingMessage");
          if (!Directory.Exists(msgTypePath))
              return true;
          string msgPath = GetConfigRelativePath(m_configPath, msgTypePath);
          string[] list = Directory.GetFiles(msgTypePath, MM_MESSAGE_HEADER_SEARCH_KEY);
          foreach (string headerPath in list)
          {
              MmMsgHeader msgHeader = new MmMsgHeader(mDetails);
              if (!msgHeader.Load(headerPath, topic))
              {
                  Log.Instance().LogEvent(Severity.Warning, topic, "Failed to load message header {0}", headerPath);
                  return false;
              }

            MailboxItem mItem = null;

              if (m_configRemotePath == null || m_configRemotePath == "")
                  mItem = new Message(m_configPath, msgPath, msgHeader, mDetails);
              else
                  mItem = new Message(m_configPath, msgPath, m_configRemotePath, msgHeader, mDetails);

              if (mItem != null)
                m_mailboxItems.AddLast(new LinkedListNode<MailboxItem>(mItem));
              else
              {
                  Log.Instance().LogEvent(Severity.Warning, topic, "Failed to load message with ID {0} for mailbox {1}", msgHeader.MessageID, m_extension);
                  return false;
              }
          }
          return true;
      }

    /// <summary>
    /// Same scan of IncomingMessage as the MM loader, but with OL headers. It always uses the
    /// remote-path constructor.
    /// </summary>
    private Boolean TryGetAmMessages(string path, MailboxDetails mDetails, string topic)
    {
        string msgTypePath = Path.Combine(path, "IncomingMessage");
        if (!Directory.Exists(msgTypePath))
            return true;
        string msgPath = GetConfigRelativePath(m_configPath, msgTypePath);
        string[] list = Directory.GetFiles(msgTypePath, AM_MESSAGE_HEADER_SEARCH_KEY);
        foreach (string headerPath in list)
        {
            OLMsgHeader msgHeader = new OLMsgHeader(mDetails, topic);
            if (!msgHeader.Load(headerPath, topic))
            {
                Log.Instance().LogEvent(Severity.Warning, topic, "Failed to load message header {0}", headerPath);
                return false;
            }

            MailboxItem mItem = null;

            // An empty relative path leaves mItem null, which is logged and returns false.
            if (string.IsNullOrEmpty(msgPath) == false)
                mItem = new Message(m_configPath, msgPath, m_configRemotePath, msgHeader, mDetails);

            if (mItem != null)
                m_mailboxItems.AddLast(new LinkedListNode<MailboxItem>(mItem));
            else
            {
                Log.Instance().LogEvent(Severity.Warning, topic, "Failed to load message with ID {0} for mailbox {1}", msgHeader.MessageID, m_extension);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Requires path to start with configPath and be longer than it, since msgPath[0] is read. With
    /// configPath "C:\cfg" and path "C:\cfg\1234\Messages", it strips the prefix and one separator
    /// to give "1234\Messages".
    /// </summary>
    private string GetConfigRelativePath(string configPath, string path)
    {
        string msgPath = path.Substring(configPath.Length);
        if (msgPath[0] == Path.DirectorySeparatorChar)
            msgPath = msgPath.Substring(1); // remove the slash before the relative mailbox path
        return msgPath;
    }

    #endregion
  }
}
