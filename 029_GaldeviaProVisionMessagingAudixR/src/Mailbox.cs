using System;
using System.Collections;
using System.IO;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using IMAPIWRAPPERLib;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
    /// <summary>
    /// This class represents a Audix messaging box.
    /// </summary>
    public class Mailbox
    {
        private const char AUTO_ATTENDANT = 'a';
        private const char BULLETIN_BOARD = 'p';

        private const string NO_MORE_ENTRY = "No more entries to be retrieved";

        // Each fax page takes 40 seconds
        private const int SECS_PER_FAX_PAGE = 40;

        // Data storage at an avg speed of 2KB/sec
        private const int KB_PER_SEC = 2;

        // Store the extension number
        private string m_ext;

        private MsgFilter m_msgFilter;
        private string m_configPath;
        private bool m_cancelled = false;

        private ImapiHandle m_imapi;      // Reference to the imapi handle passed in
        private char m_subPerm;
        private short m_switchLoc = 0;

        private string m_audixTimeZone = "0";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ext">Audix mailbox extension</param>
        /// <param name="msgFilter">Specifies the messages that should be skipped</param>
        /// <param name="audixTimeZone">Time zone of the Audix system</param>
        /// <param name="configPath">Configuration file path. Used for AV Messaging re-synchronization</param>
        /// <param name="machineName">Audix system name</param>
        /// <param name="imapi">Audix interface</param>
        public Mailbox(string ext, MsgFilter msgFilter, string audixTimeZone, string configPath,
                       string machineName, ImapiHandle imapi)
        {
            m_ext = ext;
            m_msgFilter = msgFilter;
            m_audixTimeZone = audixTimeZone;
            // Each mailbox gets its own folder, named "ext@machineName", under the configuration
            // path. Message files are saved into its "Messages" subfolder.
            m_configPath = Path.Combine(configPath, ext + "@" + machineName);
            m_imapi = imapi;
        }

        /// <summary>
        /// The current operation should be aborted (due to user cancel, critical error, etc.) if this method is called.
        /// </summary>
        public void CancelOperation()
        {
            // The flag is read between headers and between batches, so a message that is already
            // being saved finishes before the work stops. The flag is never cleared.
            m_cancelled = true;
        }

        /// <summary>
        /// Get the subscriber attributes from Audix
        /// </summary>
        /// <returns>Whether success of not</returns>
        public bool GetSubscriberInfo()
        {
            short subPerm;
            // m_switchLoc is filled by this call. m_subPerm is the permission code of the
            // subscriber, which SkipRetrieval compares with AUTO_ATTENDANT and BULLETIN_BOARD.
            bool success = m_imapi.GetSubscriberInfor(m_ext, out subPerm, out m_switchLoc);
            m_subPerm = (char)subPerm;

            if(!success)
            {
                string lastError = m_imapi.GetLastError();

                Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message",
                                        "Failed to get information from subscriber {0}.\n{1}.", m_ext, lastError);
            }
            return success;
        }

        /// <summary>
        /// Determine whether retrieving of auto-attendant and bulletion board should be skipped
        /// </summary>
        /// <returns>Whether should skip or not</returns>
        public bool SkipRetrieval()
        {
            // This depends on GetSubscriberInfo having been called first; until then m_subPerm
            // holds '\0' and matches neither type.
            if (m_msgFilter.SkipAutoAttendant == true && m_subPerm == AUTO_ATTENDANT)
            {
                Log.Instance().LogEvent(Severity.Info, "Retrieve Audix Message",
                                        "Skip the retrieval of auto-attendant mailbox {0}", m_ext);
                return true;
            }
            else if (m_msgFilter.SkipBulletinBoard == true && m_subPerm == BULLETIN_BOARD)
            {
                Log.Instance().LogEvent(Severity.Info, "Retrieve Audix Message",
                                        "Skip the retrieval of bulletin-board mailbox {0}", m_ext);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Retrieves a mailbox from the audix switch and save it locally.
        /// </summary>
        /// <returns>Whether success of not</returns>
        public bool Retrieve()
        {
            Log.Instance().LogEvent("Retrieve Audix Message", "Start to retrieve messages from mailbox {0}", m_ext);

            // Create the local directory first
            if (CreateMailboxPath() == false)
                return false;

            // Every message type is tried even when an earlier one failed, and their results are
            // combined with &=. This is unlike Estimate, which stops at the first failure.
            bool success = true;

            // Get VMs
            if (m_msgFilter.IsMsgTypeFiltered(MSG_TYPE.IncomingMessage) == false)
            {
                success &= RetrieveMessages(MSG_TYPE.IncomingMessage, OPERATION.Retrieve, null);
            }

            // Get Text messages
            if (m_msgFilter.IsMsgTypeFiltered(MSG_TYPE.OutgoingMessage) == false)
            {
                success &= RetrieveMessages(MSG_TYPE.OutgoingMessage, OPERATION.Retrieve, null);
            }

            // Get faxes
            if (m_msgFilter.IsMsgTypeFiltered(MSG_TYPE.ArchivedMessage) == false)
            {
                success &= RetrieveMessages(MSG_TYPE.ArchivedMessage, OPERATION.Retrieve, null);
            }

            // A single Greeting object is shared between greetings and the recorded name, so that
            // Audix is accessed only once when both are retrieved.
            Greeting greeting = null;

            // Get Greetings
            if (m_msgFilter.IsMsgTypeFiltered(MSG_TYPE.Greeting) == false)
            {
                success &= RetrieveGreetings(MSG_TYPE.Greeting, OPERATION.Retrieve, ref greeting, null);
            }

            // Recorded names are retrieved but never included in Estimate.
            if (m_msgFilter.IsMsgTypeFiltered(MSG_TYPE.RecordedName) == false)
            {
                success &= RetrieveRecordedName(MSG_TYPE.RecordedName, ref greeting);
            }

            if (success == false)
            {
                Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "Errors occurred retrieving mailbox {0}.", m_ext);
            }
            else
            {
                Log.Instance().LogEvent("Retrieve Audix Message", "Completed retrieving messages from mailbox {0}", m_ext);
            }

            return success;
        }

        /// <summary>
        /// Estimates the size of messages prior to actual message retrieval.  This method emulates the Retrieve
        /// method, replacing RetrieveMessage with EstimateDataSize.  This method addresses an issue with
        /// PST scratch space, allowing users to specify a scratch PST that is large enough, so the retrieve
        /// won't fail due to the PST being full.
        /// </summary>
        /// <param name="report">Reference to the EstimateReport object</param>
        /// <returns>The status of the estimation</returns>
        public bool Estimate(EstimateReport report)
        {
            Log.Instance().LogEvent("Retrieve Audix Message", "Start to estimate the size of messages in mailbox {0}",
                                    m_ext);

            // Record this index, so we can know whether need to add 0 byte to make
            // this mailbox appear in the xml indicating we successfully retrieved 
            // 0 bytes from this mailbox.
            int index = report.Count;
            bool result = true;

            if (m_msgFilter.IsMsgTypeFiltered(MSG_TYPE.IncomingMessage) == false)
            {
                result = RetrieveMessages(MSG_TYPE.IncomingMessage, OPERATION.Estimate, report);
            }

            if (result == true && m_msgFilter.IsMsgTypeFiltered(MSG_TYPE.OutgoingMessage) == false)
            {
                result = RetrieveMessages(MSG_TYPE.OutgoingMessage, OPERATION.Estimate, report);
            }

            if (result == true && m_msgFilter.IsMsgTypeFiltered(MSG_TYPE.ArchivedMessage) == false)
            {
                result = RetrieveMessages(MSG_TYPE.ArchivedMessage, OPERATION.Estimate, report);
            }

            if (result == true && m_msgFilter.IsMsgTypeFiltered(MSG_TYPE.Greeting) == false)
            {
                Greeting greeting = null;
                result = RetrieveGreetings(MSG_TYPE.Greeting, OPERATION.Estimate, ref greeting, report);
            }

            if (result == false)
            {
                Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message",
                                        "Estimate operation on mailbox {0} is aborted due to error: \"{1}\"",
                                        m_ext, m_imapi.GetLastError());
            }
            else
            {
                Log.Instance().LogEvent("Retrieve Audix Message",
                                        "Completed size estimation of messages in mailbox {0}", m_ext);

                // 0 length mailbox: add a row to the report with count = 0.  This will show in
                // the final xml file as a 0 length encapsulated data object.
                if (report.Count == index)
                {
                    string[] row = new string[3];
                    row[0] = m_ext;
                    row[1] = MSG_TYPE.NoMessage.ToString();
                    row[2] = "0";
                    report.AddRow(row);
                }
            }
            return result;
        }

        /// <summary>
        /// Retrieve voice mails, fax mails and text mails
        /// </summary>
        /// <param name="msgType">Type of message, defined by MSG_TYPE enum</param>
        /// <param name="operation">Indiate retrieving or estimating size</param>
        /// <param name="report">Report object, null when retrieving</param>
        /// <returns>Whether success or not</returns>
        private bool RetrieveMessages(MSG_TYPE msgType, OPERATION operation, EstimateReport report)
        {
            Log.Instance().LogEvent("Retrieve Audix Message", "Retrieve {0}.", msgType.ToString());
            bool firstMsg = true;
            bool success = true;
            // The running number is shared across all batches of one message type, so the report
            // ids keep counting up (VoiceMail1, VoiceMail2, ...) from one batch to the next.
            int index = 1;

            while (success)
            {
                if (m_cancelled == true)
                    break;

                EnumMsgHeader enumHeader = new EnumMsgHeaderClass();
                // The first call passes firstMsg = true and later calls pass false, so the switch
                // returns the next batch instead of starting over. A new header enumeration is
                // created for every batch.
                success = RetrieveMsgHeaders(m_ext, msgType, firstMsg, ref enumHeader);

                // No more headers to be retrieved
                if (enumHeader == null)
                    break;

                if (success)
                {
                    success = ProcessMsgHeaders(msgType, enumHeader, operation, report, ref index);
                }

                firstMsg = false;
            }

            // Errors are logged only when retrieving, since report is null only then. For an
            // estimate, Estimate logs the last error itself.
            if (!success && report == null)
            {
                LogComponentError(msgType);
            }

            return success;
        }

        /// <summary>
        /// Retrieve or estimate the messages of a batch of message headers
        /// </summary>
        /// <param name="msgType">Type of message</param>
        /// <param name="enumHeader">Enumeration of message headers</param>
        /// <param name="operation">Indicate retreiving or estimating message size</param>
        /// <param name="report">Report object, null when retrieving</param>
        /// <param name="index">Running number of the estimated messages</param>
        /// <returns>Whether success or not</returns>
        private bool ProcessMsgHeaders(MSG_TYPE msgType, EnumMsgHeader enumHeader, OPERATION operation,
                                       EstimateReport report, ref int index)
        {
            // ProcessMsgHeaders treats a null enumeration as a failure, whereas RetrieveMessages
            // treats a null from RetrieveMsgHeaders as the normal end of the headers and breaks
            // before calling here.
            if (enumHeader == null)
            {
                return false;
            }

            MsgHeaderData headerData = new MsgHeaderDataClass();
            enumHeader.Begin();

            while (enumHeader.Next(headerData))
            {
                if (m_cancelled == true)
                    break;

                // A header that has binary data but no internal file name is logged and skipped,
                // and the run carries on. A header with no file name and no binary data is
                // processed as usual.
                if (headerData.FileName.Length == 0 && headerData.BinarySize != 0)
                {
                    Log.Instance().LogEvent("Retrieve Audix Message",
                                            "{0} with id = {1} skipped.  Invalid message with no internal file name.",
                                            msgType.ToString(), headerData.MsgId);
                }
                else if (IsMessageFiltered(headerData, msgType) == true)
                {
                    Log.Instance().LogEvent("Retrieve Audix Message", "{0} with id = {1} is filtered.",
                                            msgType.ToString(), headerData.MsgId);
                }
                else if (operation == OPERATION.Retrieve)
                {
                    // The first message that fails to retrieve stops the rest of its batch, and
                    // then the whole message type, because success turns false in
                    // RetrieveMessages.
                    if (DoRetrieveMesssages(headerData, msgType) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    // Only the size is computed here; the message is never downloaded.
                    GetMsgSize(msgType, headerData, ref index, report);
                }
            }

            return true;
        }

        /// <summary>
        /// Retrieve one message, depending on message type
        /// </summary>
        /// <param name="headerData">MsgHeaderData object</param>
        /// <param name="msgType">Type of message</param>
        /// <returns>Whether success or not</returns>
        private bool DoRetrieveMesssages(MsgHeaderData headerData, MSG_TYPE msgType)
        {
            // Bug #331145
            // We have a requirement to skip empty text messages
            if (msgType == MSG_TYPE.OutgoingMessage &&
                HasEmptyBody(headerData) == true)
            {
                return true;
            }

            // received fax: save files with the message id as prefix, to correlate file that
            // logged event is referring to.
            if (headerData.FileName != string.Empty)
            {
                headerData.FileName = headerData.MsgId + headerData.FileName.Trim();
            }

            // This throws instead of returning false, so running out of disk space aborts the
            // whole retrieval rather than only this mailbox.
            CheckDiskSpace();

            Message msg = new Message(msgType, m_ext, headerData, Path.Combine(m_configPath, "Messages"), m_imapi);

            if (msg.SaveHeader(m_audixTimeZone) == false)
            {
                return false;
            }

            if (msg.Retrieve() == false)
            {
                return false;
            }

            return true;
        }

        private bool HasEmptyBody(MsgHeaderData headerData)
        {
            return
                headerData.AudioLength == 0 &&
                headerData.BinarySize == 0 &&
                headerData.FaxPages == 0 &&
                headerData.TextSize == 0;
        }

        /// <summary>
        /// Estimates the size of a message and adds it to the report
        /// </summary>
        /// <param name="msgType">Message type</param>
        /// <param name="headerData">MsgHeaderData object</param>
        /// <param name="index">Running number of the estimated messages</param>
        /// <param name="report">EstimateReport object</param>
        private void GetMsgSize(MSG_TYPE msgType, MsgHeaderData headerData,
                                ref int index, EstimateReport report)
        {
            // The estimate is counted in seconds, as if everything were audio. Each fax page
            // counts as 40 s, and text plus binary size is divided by 2 KB/s and rounded up. For
            // example, 3 pages, 5 KB of text and 0 binary with 10 s of audio gives 120 +
            // ceil(5/2)=3 + 10 = 133.
            int faxPageLength = headerData.FaxPages * SECS_PER_FAX_PAGE;
            // The cast to decimal keeps the division from truncating, so Math.Ceiling can round a
            // remainder up to a whole unit.
            int textAndBinaryLength = (int)Math.Ceiling((decimal)(headerData.TextSize + headerData.BinarySize) / KB_PER_SEC);
            int msgSize = headerData.AudioLength + faxPageLength + textAndBinaryLength;

            // A message with zero size adds no row and does not move the running number forward.
            if (msgSize != 0)
            {
                string msgId = msgType.ToString() + index.ToString();
                string[] row = new string[3];
                row[0] = m_ext;
                row[1] = msgId;
                row[2] = msgSize.ToString();

                report.AddRow(row);
                index = index + 1;
            }
        }

        /// <summary>
        /// Retrieve or estimate greetings
        /// </summary>
        /// <param name="msgType">Should always be Greeting</param>
        /// <param name="operation">Retrieve or estimate</param>
        /// <param name="greeting">Used to pass a greeting object to avoid accessing Audix multiple times</param>
        /// <param name="report">Report object</param>
        /// <returns>Whether success or not</returns>
        private bool RetrieveGreetings(MSG_TYPE msgType, OPERATION operation, ref Greeting greeting, EstimateReport report)
        {
            // A cancel before greetings or recorded names are fetched counts as success, not
            // failure. The same holds in RetrieveRecordedName.
            if (m_cancelled == true)
            {
                return true;
            }

            if (greeting == null)
            {
                greeting = new Greeting(m_ext, msgType, m_configPath, m_imapi);
            }

            if (operation == OPERATION.Retrieve)
            {
                CheckDiskSpace();

                if (greeting.RetrieveGreeting() == false)
                {
                    LogComponentError(msgType);
                    return false;
                }

                return true;
            }
            else
            {
                // Estimating never checks disk space, because it writes no message files.
                return greeting.GetGreetingSize(report);
            }
        }

        /// <summary>
        /// Retrieving recorded name of GSA, AME, VPM, CA
        /// </summary>
        /// <param name="msgType">Should always be RecordedName</param>
        /// <param name="greeting">Greeting object, created if null</param>
        /// <returns>Whether success or not</returns>
        private bool RetrieveRecordedName(MSG_TYPE msgType, ref Greeting greeting)
        {
            if (m_cancelled == true)
            {
                return true;
            }

            CheckDiskSpace();

            if (greeting == null)
            {
                greeting = new Greeting(m_ext, msgType, m_configPath, m_imapi);
            }

            if (greeting.RetrieveRecordedName() == false)
            {
                LogComponentError(msgType);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Retrieve the next batch of message headers from Audix
        /// </summary>
        /// <param name="ext">Mailbox extension</param>
        /// <param name="msgType">Message type</param>
        /// <param name="firstMsg">Whether this is the first batch</param>
        /// <param name="enumHeader">Receives the headers; set to null when there are no more entries</param>
        /// <returns>Whether success or not</returns>
        private bool RetrieveMsgHeaders(string ext, MSG_TYPE msgType, bool firstMsg, ref EnumMsgHeader enumHeader)
        {
            if (m_imapi.GetMsgHeaders(ext, Message.ConvertToImapiMsgType(msgType), firstMsg, enumHeader))
            {
                return true;
            }

            // Running out of headers is reported as an error whose text holds NO_MORE_ENTRY. It is
            // turned into success with enumHeader set to null, which is what ends the loop in
            // RetrieveMessages. Any other error text counts as a real failure.
            if (m_imapi.GetLastError().Contains(NO_MORE_ENTRY))
            {
                enumHeader = null;
                return true;
            }

            Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message",
                                    "Failed to retrieve message headers from mailbox {0}.", m_ext);
            return false;
        }

        /// <summary>
        /// Check whether this message should be filtered or not.
        /// </summary>
        /// <param name="headerData">MsgHeaderData object</param>
        /// <param name="msgType">Message type</param>
        /// <returns>Whether the message is filtered</returns>
        private bool IsMessageFiltered(MsgHeaderData headerData, MSG_TYPE msgType)
        {
            DateTime messageDate = Message.GetMessageDate(msgType, headerData);
            ArrayList attachmentTypes = new ArrayList();

            // The following determines the types of embedded data
            if (headerData.AudioLength > 0)
            {
                attachmentTypes.Add(MSG_FORMAT.Audio);
            }

            if (headerData.FaxPages > 0)
            {
                attachmentTypes.Add(MSG_FORMAT.Fax);
            }

            if (headerData.TextSize > 0)
            {
                attachmentTypes.Add(MSG_FORMAT.Text);
            }

            if (headerData.BinarySize > 0)
            {
                attachmentTypes.Add(MSG_FORMAT.Binary);
            }

            return m_msgFilter.IsMsgFiltered(msgType, attachmentTypes, messageDate);
        }

        /// <summary>
        /// Check whether the disk space on destination computer is full
        /// </summary>
        private void CheckDiskSpace()
        {
            // If there is not enough disk space then stop retrieving messages from the switch.
            if (PersistData.EnoughDiskSpace(0, m_configPath) == false)
            {
                string errorMessage = string.Format("There is not enough disk space available to complete the retrieval.\n\nYou specified that at least {0} MB of free disk space should\nremain at the completion of the operation, this threshold has been\nreached before the operation could be completed.", PersistData.DiskThreshold);
                Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", errorMessage);
                
                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Creates the directory structure where the message will be located after they are retrieved.
        /// </summary>
        /// <returns>True if the directory structure was created or already exists. False if an error occurred.</returns>
        private bool CreateMailboxPath()
        {
            // Make sure the local directory exists
            if (Directory.Exists(m_configPath) == false)
            {
                try
                {
                    Directory.CreateDirectory(m_configPath);
                }
                catch (Exception e)
                {
                    Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "Failed to create the direcoty {0}\n{1}", m_configPath, e.Message);
                    return false;
                }
            }

            return true;
        }

        private void LogComponentError(MSG_TYPE msgType)
        {
            Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "Retrieval of {0} from mailbox {1} failed due to the following error: {2}.", msgType, m_ext, m_imapi.GetLastError());
        }
    }
}
