/*
 * Represents one stored voicemail message, identified by the header's MessageID, whose files sit
 * in a folder built from the config path plus the relative path, and moves it to one of three
 * destinations: an audio-format conversion into another folder, an upload through a CommsInterface
 * connection, or a migration through a WebInterface connection. Each operation first asks the
 * header whether the message is filtered. The two transfer paths also treat a message dated later
 * than the target's local time as filtered, and filtered messages count as success. Files are
 * found with a MessageID glob narrowed by a regex, then sorted into audio, fax, body text, header
 * and other attachments by name helpers. A successful transfer sets and saves the header's
 * UploadedFlag so later runs skip the message, and ClearUploadFlag resets it.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Text.RegularExpressions;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Threading;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.MMT.MMTData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using AUDIOCONVERTER;
using Galdevia.ProVision.MMT;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// A mailbox item backed by an MmMsgHeader; the fields m_configPath, m_configRelativePath,
    /// m_configRemotePath, m_mailboxDetails and m_compareNoCase used below are not declared in this
    /// class.
    /// </summary>
    public class Message : MailboxItem
    {
        #region properties

        /// <summary>
        /// Header of this message; it supplies MessageID, subject, type and flags, and is saved
        /// back after an upload or migration to persist UploadedFlag.
        /// </summary>
        protected MmMsgHeader m_msgHeader;

        public const char HANDLE_SEPARATOR = '<';
        /// <summary>
        /// Handle template: {0} becomes a quoted caption and {1} the domain after non-mail-user@.
        /// </summary>
        public const string MMS_NON_MAIL_USER_HANDLE_FORMAT = "\"{0}\" <non-mail-user@{1}>";
        /// <summary>
        /// Used for the upload's date string; under the invariant culture it gives English day and
        /// month abbreviations, 24-hour time and an offset such as +0100, where zz is the signed
        /// two-digit hour offset and the trailing 00 is literal.
        /// </summary>
        public const string IMAP_DATE_FORMAT = "ddd, dd MMM yyyy HH:mm:ss zz00";
        /// <summary>
        /// Compact timestamp used for migration: 14 digits from year down to second, with no
        /// separators.
        /// </summary>
        public const string OL_DATE_FORMAT = "yyyyMMddHHmmss";

        /// <summary>
        /// Matches a parenthesised duration such as (45 seconds) or (2 minute 05 seconds);
        /// AamHeaderUpdate replaces that text with the caller ID.
        /// </summary>
        private const string REGEX_SUBJECT = @"\(\s*(\d\s(minute)\s)*\d{1,2}\s(seconds)\s*\)";
        private const string REGEX_SPACE = @"\s*";
        private const string REGEX_QUOTE = "\"";
        /// <summary>
        /// A from handle matching this pattern (a run of four or more digits, optionally after plus
        /// signs, or a fixed system-name phrase) keeps its caption out of the subject.
        /// </summary>
        private const string REGEX_ORIG = @"(\+*\d{4,})|(Galdevia Aura Messaging)";
        private const string REGEX_MAIL = @"(Voice Mail Message)";
        /// <summary>
        /// Matches a space followed by +1; AamHeaderUpdate replaces the space, plus sign and digit
        /// with a single space.
        /// </summary>
        private const string REGEX_PLUS_1 = @"\s\+(1)";
        private const string HEADER_SUBJECT_FROM = "Voice Message from";
        /// <summary>
        /// Separator placed between the rewritten subject and the sender caption.
        /// </summary>
        private const string HEADER_SUBJECT_SLASH = " / ";
        #endregion

        #region constructors

        /// <summary>
        /// Wraps an existing header; configPath and confRel are handed to the base class and later
        /// combined to locate the message folder.
        /// </summary>
        public Message(string configPath, string confRel, MmMsgHeader msgHeader, MailboxDetails mDetails)
            : base(configPath, confRel, mDetails)
        {
            m_msgHeader = msgHeader;
        }
        /// <summary>
        /// Also takes a remote path, which MigrateToOls combines with the relative path to name the
        /// message file on the remote side.
        /// </summary>
        public Message(string configPath, string confRel, string configRemotePath, MmMsgHeader msgHeader, MailboxDetails mDetails)
            : base(configPath, confRel, configRemotePath, mDetails)
        {
            m_msgHeader = msgHeader;
        }

        #endregion

        #region public

        /// <summary>
        /// Convert audio data to the given format in the subscriber mbx
        /// </summary>
        /// <returns></returns>
        public override bool ConvertAudioDataToFormat(AudioFormatConverter audioConverter, MsgFilter msgFilter, string audioFormat, string extension, string targetConfigPath)
        {
            // Delegates with bRemoveHeader set to false, a choice passed on to ConvertToFormat.
            return ConvertAudioDataToFormat(audioConverter, msgFilter, audioFormat, extension, targetConfigPath, false);
        }

        /// <summary>
        /// Copies the message into targetConfigPath under the same relative path. Each audio file
        /// except .vox goes through ConvertToFormat, other files are copied, and the header is
        /// written last. A filtered message is skipped and still reports true. Any exception is
        /// logged against extension and returns false; files already written to the target stay
        /// there.
        /// </summary>
        public override bool ConvertAudioDataToFormat(AudioFormatConverter audioConverter, MsgFilter msgFilter, string audioFormat, string extension, string targetConfigPath, bool bRemoveHeader)
        {
            DateTime messageDate;
            if (!IsMessageFiltered(msgFilter, out messageDate))
            {
                try
                {
                    // Source and target share m_configRelativePath, so the target tree mirrors the
                    // source layout.
                    string msgFolder = Path.Combine(m_configPath, m_configRelativePath);
                    string targetFolderPath = Path.Combine(targetConfigPath, m_configRelativePath);
                    if (!Directory.Exists(targetFolderPath))
                    {
                        Directory.CreateDirectory(targetFolderPath);
                    }

                    //copy/remove files to new msg folder
                    foreach (string filePath in Directory.GetFiles(msgFolder, "" + m_msgHeader.MessageID + "*"))
                    {
                        string fileName = Path.GetFileName(filePath);
                        // The glob also catches IDs that merely start with this one, and requiring
                        // a non-digit right after the ID drops them; e.g. for ID 12, a file
                        // 12_Audio.wav passes but 123_Audio.wav does not.
                        if (!Regex.IsMatch(fileName, string.Format(@"^{0}\D", m_msgHeader.MessageID)))
                        {
                            continue;
                        }

                        // .vox files and all non-audio files are copied unchanged; only the other
                        // audio files are run through the converter.
                        if (IsAudioMessage(fileName) && Path.GetExtension(filePath) != ".vox")
                        {
                            ConvertToFormat(audioConverter, audioFormat, filePath, targetFolderPath, bRemoveHeader);
                        }
                        else
                        {
                            CopyFileToTarget(filePath, targetFolderPath);
                        }
                    }

                    // Writes the header into the target folder after all files are handled, so an
                    // exception in the loop skips it.
                    m_msgHeader.SaveToFile(targetFolderPath);

                    Log.Instance().LogEvent("Conversion", "Message {0} converted.", new object[] { m_msgHeader.MessageID });
                }
                catch (COMException ex)
                {
                    DisplayConversionError(ex.Message, extension);
                    return false;
                }
                catch (Exception ex)
                {
                    DisplayConversionError(ex.Message, extension);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds one message on the connection in three steps: compose the header, insert a
        /// component for each file, then AppendMessage. A filtered or already uploaded message
        /// returns true without using the connection. On any exception the composed message is
        /// discarded and false is returned, with UploadedFlag left unset so a later run retries.
        /// </summary>
        public override bool UploadToMms(CommsInterface mmsConnection, MsgFilter msgFilter, UploadSubscriberData sData, bool bSkipUndeliv)
        {
            DateTime messageDate;
            //First, skip if filtered
            bool bFiltered = IsMessageFiltered(msgFilter, bSkipUndeliv, mmsConnection, out messageDate);
            if (bFiltered || m_msgHeader.UploadedFlag)
            {
                Log.Instance().LogEvent("Upload", "Message {0} not uploaded: {1}.",
                     new object[] { m_msgHeader.MessageID, (bFiltered ? "message filtered" : "message upload flag set") });
                return true;
            }
            try
            {
                string configFilePath = Path.Combine(m_configPath, m_configRelativePath);

                // Server local time is this machine's clock plus TimeOffsetLocalMM minutes; e.g.
                // an offset of -60 at 10:00 gives 09:00.
                DateTime localMMTime = DateTime.Now.AddMinutes(mmsConnection.TimeOffsetLocalMM);
                bool bUndelivMsg = false;

                string subject = m_msgHeader.Subject;
                // A message dated in the server's future is still uploaded, but its subject is
                // replaced with an undelivered stamp and its date string uses the server's current
                // time instead.
                if (messageDate > localMMTime)
                {
                    // A future date on a header of type NoMessage is treated as invalid, and the
                    // upload ends in the catch below.
                    if (m_msgHeader.GetMsgType() == MSG_TYPE.NoMessage)
                    {
                        throw new Exception("Invalid date in message header.");
                    }

                    // the undelivered message stamp set in the Subject header for undelivered messages (MUST NOT be translated)
                    subject = string.Format("Undelivered message - scheduled for delivery on {0}", messageDate.ToString());
                    bUndelivMsg = true;
                }

                string callerIdAAM = "";
                bool bCallerIdCalcSuccess = false;
                string strCallerId;
                CultureInfo currCult = Thread.CurrentThread.CurrentCulture;
                // The invariant culture makes the date string use English names and fixed
                // separators whatever the thread's regional setting; the previous culture is
                // restored right after.
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                if (bUndelivMsg)
                {
                    strCallerId = localMMTime.ToString(Message.IMAP_DATE_FORMAT);
                }
                else
                {
                    strCallerId = messageDate.ToString(Message.IMAP_DATE_FORMAT);
                }
                Thread.CurrentThread.CurrentCulture = currCult;

                // Glob by ID. After filtering, the file count also feeds ComposeMessage as a flag
                // that is true when more than two files remain.
                string[] files = Directory.GetFiles(configFilePath, "" + m_msgHeader.MessageID + "*");
                // Same prefix filter as in conversion: it keeps only files whose ID is followed by
                // a non-digit.
                files = Array.FindAll(files, f => Regex.IsMatch(Path.GetFileName(f), string.Format(@"^{0}\D", m_msgHeader.MessageID)));

                // Resolves the sender handle, caption and caller ID from the header; the returned
                // success flag goes to ComposeMessage unchanged.
                bCallerIdCalcSuccess = m_msgHeader.GetMessageSource(sData, mmsConnection, out string fromHandle, out string fromCaption, out callerIdAAM);

                // if the MM is running AAM, check if subject header is formatted correctly
                if (mmsConnection.MMDetails.MmVersion >= MMSIMAPCOM.MM_VERSION.VERSION_6_1)
                {
                    // The subject is rewritten only on servers at version 6.1 or later, and only
                    // when a caller ID was found.
                    if (callerIdAAM.Length > 0)
                    {
                        subject = AamHeaderUpdate(fromHandle, callerIdAAM, subject);
                    }
                }

                //compose message header
                mmsConnection.ComposeMessage(strCallerId,
                    m_msgHeader.IsPrivate(), m_msgHeader.IsUrgent(),
                    (files.Length > 2), m_msgHeader.MailType,
                    fromHandle, fromCaption, m_msgHeader.GetMessageRecipient(sData, mmsConnection),
                    subject, callerIdAAM, bCallerIdCalcSuccess, m_msgHeader.IsNew(), m_msgHeader.IsNotified()); 

                //add attachments to MMS
                foreach (string file in files)
                {
                    // Each file goes to one slot, checked in this order: main audio, fax, body
                    // text, then any other non-header file as a plain attachment. Audio pieces
                    // that IsMultiPartWAV marks as parts fall through to the later branches, and
                    // header files are never sent.
                    string fileName = Path.GetFileName(file);

                    //for multipart wav files, don't insert from the VOICEATT file
                    if (IsAudioMessage(fileName) && !IsMultiPartWAV(fileName, files))
                    {
                        CheckFileIsWithinSizeLimit(file);
                        mmsConnection.InsertVoiceMessageComponent(file);
                    }
                    else if (IsFaxMessage(fileName))
                    {
                        // AAM does not support faxes in its messages
                        if (mmsConnection.bIsAAM())
                        {
                            // When the connection reports AAM, fax files are logged and left out,
                            // while the rest of the message still uploads.
                            DisplayAAMfaxMsg("AAM");
                            continue;
                        }

                        CheckFileIsWithinSizeLimit(file);
                        mmsConnection.InsertFaxComponent(file);
                    }
                    else if (IsBodyText(fileName))
                    {
                        // Body text is the only component inserted without
                        // CheckFileIsWithinSizeLimit.
                        mmsConnection.InsertBodyTextComponent(file);
                    }
                    else if (!IsMessageHeader(fileName))
                    {
                        CheckFileIsWithinSizeLimit(file);
                        mmsConnection.AddAttachment(file);
                    }
                }
                //send message to MMS
                mmsConnection.AppendMessage();

                Log.Instance().LogEvent("Upload", "Message {0} sent to mailbox {1} of machine {2}.", new object[] { m_msgHeader.MessageID.ToString(), m_mailboxDetails.MMExtension, mmsConnection.LocalHostDomain });
                // The flag is set and saved only after AppendMessage returns, so a failure at any
                // earlier step leaves the message eligible for the next run.
                m_msgHeader.UploadedFlag = true;
                m_msgHeader.Save();

                // Need to send a no-op command to MM in-order to reset the timer
                mmsConnection.SendNoOperation();

                return true;
            }
            catch (COMException ex)
            {
                // Discards whatever was composed on the connection before the failure.
                mmsConnection.DiscardMessage();
                DisplayUploadError(ex.Message, mmsConnection.LocalHostDomain);
                return false;
            }
            catch (Exception ex)
            {
                mmsConnection.DiscardMessage();
                DisplayUploadError(ex.Message, mmsConnection.LocalHostDomain);
                return false;
            }
        }

        /// <summary>
        /// Sends the message to the OL side by choosing one main audio file plus optional audio
        /// part attachments and passing them to MigrateMessage, along with the remote path of the
        /// main file; fax and body text files are only logged. Returns true when the message is
        /// filtered, already uploaded, or has no audio file, the last case without setting
        /// UploadedFlag. Returns false when MigrateMessage reports failure or any exception occurs.
        /// </summary>
        public override bool MigrateToOls(WebInterface olsConnection, MsgFilter msgFilter, UploadSubscriberData sData, bool bSkipUndeliv, bool IsDefaultGreetingMap, string audioFormat, List<string> GreetingSource)
        {
            _ = m_mailboxDetails.Company;
            _ = m_mailboxDetails.MMExtension;
            //First, skip if filtered
            DateTime messageDate;
            bool bFiltered = IsMessageFiltered(msgFilter, bSkipUndeliv, olsConnection, out messageDate);
            if (bFiltered || m_msgHeader.UploadedFlag)
            {
                Log.Instance().LogEvent("Migrate", "Message {0} not migrated: {1}.",
                     new object[] { m_msgHeader.MessageID, (bFiltered ? "message filtered" : "message upload flag set") });
                return true;
            }

            try
            {
                string configFilePath = Path.Combine(m_configPath, m_configRelativePath);

                DateTime localOLsTime = DateTime.Now.AddMinutes(olsConnection.TimeOffsetLocalOL);
                string subject = m_msgHeader.Subject;
                // Double quotes are stripped from the subject before it is sent.
                subject = subject.Replace("\"", "");

                // The future-date test uses the date as read from the header, while the
                // undelivered stamp shows that date shifted by TimeOffsetLocalOL minutes.
                if (messageDate > localOLsTime)
                {
                    if (m_msgHeader.GetMsgType() == MSG_TYPE.NoMessage)
                    {
                        throw new Exception("Invalid date in message header.");
                    }

                    // the undelivered message stamp set in the Subject header for undelivered messages (MUST NOT be translated)
                    subject = string.Format("Undelivered message - scheduled for delivery on {0}", messageDate.AddMinutes(olsConnection.TimeOffsetLocalOL).ToString());
                }

                // OL messages need local times, not GMT
                messageDate = messageDate.AddMinutes(olsConnection.TimeOffsetLocalOL);

                string callerIdOL = "";
                bool bCallerIdCalcSuccess = false;
                CultureInfo currCult = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                // messageDate has just been shifted by TimeOffsetLocalOL, so e.g. 10:00:00 with an
                // offset of 120 is written as 12:00:00 in the 14-digit OL_DATE_FORMAT.
                string strCallerId = messageDate.ToString(Message.OL_DATE_FORMAT);
                Thread.CurrentThread.CurrentCulture = currCult;

                // Unlike the upload path, this list is not pre-filtered; the regex built below
                // checks each file instead.
                string[] files = Directory.GetFiles(configFilePath, "" + m_msgHeader.MessageID + "*");

                // This overload also takes the mailbox company.
                bCallerIdCalcSuccess = m_msgHeader.GetMessageSource(sData, m_mailboxDetails.Company, olsConnection, out string fromHandle, out string fromCaption, out callerIdOL);

                // add attachments to the OL and VVM server
                // multi-part and WAV message use a different migration method
                List<string> files_attachment = new List<string>();
                string file_ms = "";

                // regex filter to check .wav files only, prevent checking other file types
                string regexFileMessage = string.Format(@"^{0}\D\w+", m_msgHeader.MessageID);
                // The pattern needs the ID, a non-digit, then at least one word character; e.g.
                // for ID 12 it accepts 12_Audio.wav but rejects 123_Audio.wav and a file named
                // just 12.
                foreach (string file in files)
                {
                    string fileName = Path.GetFileName(file);
                    // The creation time is passed to IsMultiPartWAV, which then ranks audio files
                    // by creation time rather than by a stamp in the name.
                    DateTime fileCreationTime = File.GetCreationTime(file);
                    Regex regex = new Regex(regexFileMessage);
                    var matches = regex.IsMatch(fileName);

                    // check regex dialect for file name
                    if (matches)
                    {
                        // A main-message candidate; the first one wins, and any further candidate
                        // is only logged, not migrated.
                        if (IsAudioMessage(fileName) && !IsMultiPartWAV(fileName, files, fileCreationTime))
                        {
                            if (string.IsNullOrEmpty(file_ms))
                            {
                                file_ms = file;
                            }
                            else
                            {
                                Log.Instance().LogEvent("Migrate", "Possibly missed an attachment message for message {0} on mailbox {1} of machine {2}.",
                                new object[] { m_msgHeader.MessageID.ToString(), m_mailboxDetails.MMExtension, olsConnection.LocalHostDomain });
                            }
                        }
                        else if (IsFaxMessage(fileName))
                        {
                            // Fax and body text files are never migrated on this path; each one is
                            // logged and skipped.
                            DisplayAAMfaxMsg("Officelinx");
                            continue;
                        }
                        else if (IsBodyText(fileName))
                        {
                            DisplayAAMTextMsg("Officelinx");
                            continue;
                        }
                        else if (!IsMessageHeader(fileName) && IsAudioMessage(fileName))
                        {
                            // Reaching here means the file is audio that was judged a multipart
                            // piece. Files that are neither audio, fax nor body text are dropped
                            // without a log entry.
                            files_attachment.Add(file);

                            Log.Instance().LogEvent("Migrate", "Attachment {3} added to message {0} on mailbox {1} of machine {2}.",
                                new object[] { m_msgHeader.MessageID.ToString(), m_mailboxDetails.MMExtension, olsConnection.LocalHostDomain, fileName });
                        }
                    }
                }

                // multipart and WAV files are migrated differently in OL
                if (files_attachment.Count == 1 && file_ms == "")
                {
                    // When no file qualified as main but exactly one part exists, that part is
                    // promoted to the main message and the attachment list is emptied; e.g. a lone
                    // voiceatt_ .wav file.
                    file_ms = files_attachment[0].ToString();
                    files_attachment.Clear();

                    Log.Instance().LogEvent("Migrate", "Attachment {3} change to actual message for message {0} on mailbox {1} of machine {2}.",
                        new object[] { m_msgHeader.MessageID.ToString(), m_mailboxDetails.MMExtension, olsConnection.LocalHostDomain, file_ms });
                }

                // migrate multipart and WAV files from remote OL path
                if (file_ms != "")
                {
                    // Remote location of the main file: the remote config path plus the same
                    // relative path and file name. The local path is passed as well.
                    string messagePath = Path.Combine(Path.Combine(m_configRemotePath, m_configRelativePath), Path.GetFileName(file_ms));

                    if (!olsConnection.MigrateMessage(m_mailboxDetails.AudixExtension, m_mailboxDetails.MMExtension, m_mailboxDetails.Company,
                        messagePath, file_ms, files_attachment,
                        strCallerId, m_msgHeader.IsPrivate(), m_msgHeader.IsUrgent(), m_msgHeader.GetMsgType(),
                        fromHandle, fromCaption, m_msgHeader.GetMessageRecipient(sData, olsConnection),
                        subject, callerIdOL, bCallerIdCalcSuccess, m_msgHeader.IsNew(), m_msgHeader.IsNotified(), audioFormat))
                    {
                        // A false result from MigrateMessage is logged as fatal and leaves
                        // UploadedFlag unset.
                        Log.Instance().LogEvent(Severity.Fatal, "Migrate", "Message {0} failed to migrate to mailbox {1} of machine {2}.", new object[] { m_msgHeader.MessageID.ToString(), m_mailboxDetails.MMExtension, olsConnection.LocalHostDomain });
                        return false;
                    }
                    else
                    {
                        Log.Instance().LogEvent("Migrate", "Message {0} migrated to mailbox {1} of machine {2}.", new object[] { m_msgHeader.MessageID.ToString(), m_mailboxDetails.MMExtension, olsConnection.LocalHostDomain });
                        m_msgHeader.UploadedFlag = true;
                        m_msgHeader.Save();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from file access or GetMessageSource, is logged and
                // reported as false.
                DisplayMigrateError(ex.Message, olsConnection.LocalHostDomain);
                return false;
            }
        }

        /// <summary>
        ///Clears the header flag so that subsequent migrations will upload this message.
        /// </summary>
        public void ClearUploadFlag()
        {
            m_msgHeader.UploadedFlag = false;
            m_msgHeader.Save();
        }

        #endregion

        #region helpers

        /// <summary>
        /// The filter check is delegated to the header, which also returns the message date that
        /// every caller reuses.
        /// </summary>
        protected bool IsMessageFiltered(MsgFilter filter, out DateTime messageDate)
        {
            return m_msgHeader.IsMessageFiltered(filter, out messageDate);
        }

        /// <summary>
        /// Adds the late-delivery rule: with bSkipUndeliv, a date after now plus TimeOffsetLocalMM
        /// minutes filters the message. messageDate is set either way.
        /// </summary>
        protected bool IsMessageFiltered(MsgFilter filter, bool bSkipUndeliv, CommsInterface mmsConn, out DateTime messageDate)
        {
            bool bFiltered = IsMessageFiltered(filter, out messageDate);

            bool bLateDelivery = false;

            if (bSkipUndeliv)
            {
                bLateDelivery = (messageDate > DateTime.Now.AddMinutes(mmsConn.TimeOffsetLocalMM));
            }

            return (bFiltered || bLateDelivery);
        }

        /// <summary>
        /// Same rule as the CommsInterface overload, but using the OL connection's
        /// TimeOffsetLocalOL.
        /// </summary>
        protected bool IsMessageFiltered(MsgFilter filter, bool bSkipUndeliv, WebInterface olsConn, out DateTime messageDate)
        {
            bool bFiltered = IsMessageFiltered(filter, out messageDate);

            bool bLateDelivery = false;

            if (bSkipUndeliv)
            {
                bLateDelivery = (messageDate > DateTime.Now.AddMinutes(olsConn.TimeOffsetLocalOL));
            }

            return (bFiltered || bLateDelivery);
        }

        /// <summary>
        /// A file counts as audio when its name contains the Audio enum name, or when its extension
        /// is .wav or .vox as compared through m_compareNoCase.
        /// </summary>
        private bool IsAudioMessage(string fileName)
        {
            return fileName.Contains(MSG_FORMAT.Audio.ToString())
                    || m_compareNoCase.Compare(Path.GetExtension(fileName), ".wav") == 0
                    || m_compareNoCase.Compare(Path.GetExtension(fileName), ".vox") == 0;
        }

        /// <summary>
        /// A file counts as fax when its name contains the Fax enum name or its extension is .tif.
        /// </summary>
        private bool IsFaxMessage(string fileName)
        {
            return fileName.Contains(MSG_FORMAT.Fax.ToString())
                    || m_compareNoCase.Compare(Path.GetExtension(fileName), ".tif") == 0;
        }

        /// <summary>
        /// Matched by substring, so any prefix such as the message ID is allowed.
        /// </summary>
        private bool IsBodyText(string fileName)
        {
            return fileName.Contains("BODY_TEXT.BD.txt");
        }

        private bool IsMessageHeader(string fileName)
        {
            // Covers both header file name forms by substring.
            return fileName.Contains("Header.mm.txt") || fileName.Contains("Header.txt");
        }

        /// <summary>
        /// file names for split files always end with _mp. The file containing the actual audio also contains the timestamp
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool IsMultiPartWAV(string fileName, string[] files, DateTime checkDate = new DateTime())
        {
            // Names containing VOICEATT in any case are decided at once: those containing
            // voiceatt_ are parts and the others are main files. E.g. 12_VOICEATT_1.wav is a part
            // and 12_VOICEATT.wav is not.
            if (fileName.ToUpper().Contains("VOICEATT"))
            {
                if (fileName.IndexOf("voiceatt_", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }

                return false;
            }

            // use the file time stamp or use the date parameter passed as a function argument
            if (checkDate.Year > 1)
            {
                // A default checkDate has Year 1, so only a caller-supplied date reaches here. The
                // file is a part when any audio file in the list was created later, so the
                // latest-created audio file is treated as main.
                foreach (string file in files)
                {
                    string fileName2 = Path.GetFileName(file);

                    if (IsAudioMessage(fileName2))
                    {
                        DateTime fileCreationTime2 = File.GetCreationTime(file);

                        // compare to determine actual message file
                        if (checkDate.CompareTo(fileCreationTime2) < 0)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                // Without a date, the epoch stamp in the file name is used, and a name without a
                // readable stamp counts as a part.
                if (!Config.GetEpochTimeStamp(fileName, out long voiceFileStamp))
                {
                    return true;
                }

                foreach (string file in files)
                {
                    string fileName2 = Path.GetFileName(file);

                    if (IsAudioMessage(fileName2))
                    {
                        if (Config.GetEpochTimeStamp(fileName2, out long splitFileStamp))
                        {
                            // Any audio file with a larger stamp makes this one a part; e.g.
                            // stamps 100 and 200 make the 100 file a part and leave 200 as main.
                            // Files whose stamps cannot be read are ignored here.
                            if (voiceFileStamp < splitFileStamp)
                            {
                                return true;
                            }

                            continue;
                        }
                    }
                }
            }

            // No later audio file was found, so this file is the main message.
            return false;
        }

        /// <summary>
        /// subject header for AAM 6.3.x, 7.x 
        /// </summary>
        /// <param name="callerID"></param>
        /// <param name="subject"></param>
        /// <returns></returns>
        private string AamHeaderUpdate(string from, string callerID, string subject)
        {
            // Starts from the unchanged subject, which is returned as is when no duration text is
            // found.
            string newSubject = subject;
            // Swaps the duration for the caller ID. regExReplace returns empty when the result
            // lacks the caller ID, which ends the rewrite.
            string subject_msg = regExReplace(subject, REGEX_SUBJECT, callerID);

            if (subject_msg.Length > 0)
            {
                string number = String.Empty;
                string newHeader = String.Empty;

                // Only senders that match neither a number of four or more digits nor the system
                // phrase get their caption appended.
                if (!Regex.IsMatch(from, REGEX_ORIG))
                {
                    // Splitting on double quotes gives three parts for a handle with one quoted
                    // caption (empty text, the caption, then the address part), and index 1 is the
                    // caption.
                    int index_caption = 1;  // the <caption> from FROM:"<caption>" <number@host.domain>
                    int length_caption = 3; // length=3 for "" <number@host.domain>

                    // split string to isolate caption
                    number = regExSplit(from, REGEX_QUOTE, index_caption, length_caption);
                }

                if (number.Length > 0)
                {
                    // Appends " / " and the caption; e.g. "Voice Mail Message 5551234" becomes
                    // "Voice Mail Message 5551234 / Front Desk".
                    newHeader = subject_msg.Insert(subject_msg.Length, HEADER_SUBJECT_SLASH + number);
                }
                else
                {
                    newHeader = subject_msg;  // no change
                }

                // regex replace +1 with " "
                if (Regex.IsMatch(newHeader, REGEX_PLUS_1))
                {
                    // Removes the plus and country digit after a space; e.g. " +15551234" becomes
                    // " 5551234".
                    newHeader = regExReplace(newHeader, REGEX_PLUS_1, " ");
                }

                // regex replace subject
                newSubject = regExReplace(newHeader, REGEX_MAIL, HEADER_SUBJECT_FROM);

                // The label was just renamed to HEADER_SUBJECT_FROM. When the header has neither
                // the old nor the new label, regExReplace gives empty and the header is kept. A
                // full run can turn "Voice Mail Message (25 seconds)" into "Voice Message from
                // 5551234 / Front Desk".
                if (newSubject.Length == 0)
                {
                    newSubject = newHeader;  // no change
                }
            }

            return newSubject;
        }

        /// <summary>
        /// Returns the requested part only when the split yields exactly splitLength parts, and
        /// empty otherwise, so handles with no quoted section or several give no caption.
        /// </summary>
        private string regExSplit(String splitInput, String splitPattern, int splitReturn, int splitLength)
        {
            // process string to get first instance after split
            string[] array = Regex.Split(splitInput, splitPattern);

            // check for array length
            if (array.Length == splitLength)
            {
                return array[splitReturn];
            }

            return String.Empty;
        }

        /// <summary>
        /// Success is judged by whether the output contains replaceWith. Input that already
        /// contained it therefore counts as replaced even without a match, and an empty replaceWith
        /// always succeeds.
        /// </summary>
        private string regExReplace(string replaceInput, string replacePattern, string replaceWith)
        {
            string newReplaceInput = Regex.Replace(replaceInput, replacePattern, replaceWith);

            // check to see replacement ok
            if (newReplaceInput.Contains(replaceWith))
            {
                return newReplaceInput;
            }

            return String.Empty;
        }
        #endregion

        #region logging

        /// <summary>
        /// The extension argument fills the mailbox slot of the log text.
        /// </summary>
        private void DisplayConversionError(string message, string extension)
        {
            Log.Instance().LogEvent(Severity.Fatal, "Conversion", "An error occurred converting message {0} of mailbox {1}: {2}.",
                                    new object[] { m_msgHeader.MessageID, extension, message });
        }

        private void DisplayUploadError(string message, string machine)
        {
            Log.Instance().LogEvent(Severity.Fatal, "Upload", "Failed to upload {0} with ID {1} to mailbox {2} of {3} : {4}",
                new object[] { m_msgHeader.GetMsgType().ToString(), m_msgHeader.MessageID, m_mailboxDetails.MMExtension, machine, message });

        }

        private void DisplayMigrateError(string message, string machine)
        {
            // Logged under the Upload category, the same as upload failures.
            Log.Instance().LogEvent(Severity.Fatal, "Upload", "Failed to migrate {0} with ID {1} to mailbox {2} of {3} : {4}",
                new object[] { m_msgHeader.GetMsgType().ToString(), m_msgHeader.MessageID, m_mailboxDetails.MMExtension, machine, message });

        }
        /// <summary>
        /// Logged at Info level because the rest of the message still transfers; the caller passes
        /// in the system name shown in the text.
        /// </summary>
        private void DisplayAAMfaxMsg(string SystemType)
        {
            Log.Instance().LogEvent(Severity.Info, "Upload", "Fax attachment for message {0} not uploaded to mailbox {1}.\n{2} systems do not support fax attachments.",
                                    new object[] { m_msgHeader.MessageID, m_mailboxDetails.MMExtension, SystemType });

        }
        /// <summary>
        /// Same as the fax notice, for body text files skipped during migration.
        /// </summary>
        private void DisplayAAMTextMsg(string SystemType)
        {
            Log.Instance().LogEvent(Severity.Info, "Upload", "Text attachment for message {0} not uploaded to mailbox {1}.\n{2} systems do not support text attachments.",
                                    new object[] { m_msgHeader.MessageID, m_mailboxDetails.MMExtension, SystemType });

        }
        #endregion

        /// <summary>
        /// Overwrites any existing target file, then resets its attributes to Normal so a read-only
        /// source does not yield a read-only copy.
        /// </summary>
        private void CopyFileToTarget(string sourceFilePath, string targetFolderPath)
        {
            string fileName = Path.GetFileName(sourceFilePath);
            string targetFilePath = Path.Combine(targetFolderPath, fileName);

            File.Copy(sourceFilePath, targetFilePath, true);
            File.SetAttributes(targetFilePath, FileAttributes.Normal);
        }
    }
}
