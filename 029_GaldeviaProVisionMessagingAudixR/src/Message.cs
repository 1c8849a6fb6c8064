/*
 * Fetches one mailbox message's parts and header into a folder for its message type under the
 * config path. The constructor fixes that folder and creates it. Retrieve then asks the IMAPI
 * handle for each component the header says is present, and GetMsgComponent picks each file name,
 * routes over-long paths through the temp folder and moves the result into place. SaveHeader
 * writes the header data as a MsgHeader text file beside the parts. The static helpers map between
 * the reader's message types and formats and the IMAPI enums, and derive a message's time.
 */
using System;
using IMAPIWRAPPERLib;
using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
    public class Message
    {
        private string m_ext;
        private MSG_TYPE m_msgType;
        /// <summary>
        /// Folder for this message type; every component file and the header file are written here.
        /// </summary>
        private string m_confPath;
        /// <summary>
        /// Shared with the IMAPI handle: GetMsgComponent rewrites its LocalStoragePath before each
        /// call.
        /// </summary>
        private MsgHeaderData m_headerData;
        private ImapiHandle m_imapi;
        public Message(MSG_TYPE msgType, string ext, MsgHeaderData headerData, string configPath, ImapiHandle imapi)
        {
            m_ext = ext;
            m_msgType = msgType;
            // For example, configPath C:\out with IncomingMessage gives C:\out\IncomingMessage.
            m_confPath = System.IO.Path.Combine(configPath, msgType.ToString());
            m_headerData = headerData;
            m_imapi = imapi;

            // Created up front so later component writes and the header save find the folder.
            // Directory.CreateDirectory also builds any missing parent folders.
            if (!System.IO.Directory.Exists(m_confPath))
            {
                System.IO.Directory.CreateDirectory(m_confPath);
            }
        }

        /// <summary>
        /// Fetches voice, text, fax and binary parts in that order, skipping any whose size, length
        /// or page count is zero, and stops at the first failure. A message with all four at zero
        /// returns true without any handle call.
        /// </summary>
        public bool Retrieve()
        {
            bool resu = true;

            if (m_headerData.AudioLength != 0)
            {
                resu = GetMsgComponent(IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_VOICE);
            }

            if (resu && m_headerData.TextSize != 0)
            {
                resu = GetMsgComponent(IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_TEXT);
            }

            if (resu && m_headerData.FaxPages != 0)
            {
                resu = GetMsgComponent(IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_FAX);
            }

            if (resu && m_headerData.BinarySize != 0)
            {
                resu = GetMsgComponent(IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_BINARY);
            }

            return resu;
        }

        private bool GetMsgComponent(IMAPI_MESSAGE_TYPE msgFormat)
        {
            long msgId = m_headerData.MsgId;

            string systemPath;
            // Binary parts keep the header's file name, with any directory part stripped by
            // GetFileName.
            if (msgFormat == IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_BINARY)
            {
                string fileName = System.IO.Path.GetFileName(m_headerData.FileName);
                // A name that is empty or made only of dots and spaces can't serve as a file name,
                // so it is replaced.
                if (string.IsNullOrEmpty(fileName) || fileName.Trim('.', ' ').Length == 0)
                {
                    // The enum's member name is appended, e.g. msgId 12 gives
                    // 12IMAPI_MESSAGE_TYPE_BINARY.
                    fileName = msgId + msgFormat.ToString();
                }
                systemPath = System.IO.Path.Combine(m_confPath, fileName);
            }
            else if (msgFormat == IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_TEXT)
            {
                // For example, msgId 12 gives 12BODY_TEXT.BD.txt.
                systemPath = System.IO.Path.Combine(m_confPath, msgId + "BODY_TEXT.BD.txt");
            }
            else if (msgFormat == IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_VOICE)
            {
                // Named as the senders (033) take a message's audio: "Audio_", the message time in
                // seconds since 1970, ".wav" (e.g. 12Audio_1706715900.wav); an audio file without
                // the time is taken for a split part.
                long stamp = (long)(GetMessageDate(m_msgType, m_headerData) - new DateTime(1970, 1, 1)).TotalSeconds;
                systemPath = System.IO.Path.Combine(m_confPath, msgId + MSG_FORMAT.Audio.ToString() + "_" + stamp + ".wav");
            }
            else
            {
                // Of the four kinds Retrieve asks for, only fax reaches this branch, giving e.g.
                // 12IMAPI_MESSAGE_TYPE_FAX.tif.
                systemPath = System.IO.Path.Combine(m_confPath, msgId + msgFormat.ToString() + GetFileExtension(msgFormat));
            }

            string audixPath = systemPath;

            //IMAPI doesn't support long file path and Audix nomalyly doesn't accept long file name
            if (audixPath.Length > 32)
            {
                // The temp name drops the extension and time stamp, e.g.
                // 12IMAPI_MESSAGE_TYPE_VOICE; the full name is restored by the move after the
                // fetch.
                audixPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("{0}{1}", msgId, msgFormat.ToString()));
            }

            // Set before the call because the header data object is what the handle receives; this
            // is how the target path reaches it.
            m_headerData.LocalStoragePath = audixPath;

            // On failure the handle's error text is logged and false is returned, which ends
            // Retrieve's chain of components.
            if (!m_imapi.GetMsgComponent(m_ext, msgFormat, m_headerData))
            {
                string desc = m_imapi.GetLastError();
                Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "Failed to retrieve {0} component of {1}\n {2}",
                    msgFormat.ToString(), m_msgType.ToString(), desc);
                return false;
            }

            //Move file only when audix temp path is used
            if (systemPath.Length > 32)
            {
                // Uses the same 32-character test as the temp redirect above, so the two must
                // change together. The move runs only if the temp file exists.
                try
                {
                    if (System.IO.File.Exists(audixPath))
                    {
                        Config.MoveFile(audixPath, systemPath);
                    }
                }
                catch (Exception ex)
                {
                    // A failed move counts as a failed component, and the data stays at the temp
                    // path.
                    Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "Failed to move file {0} to {1}\n{2}", audixPath, systemPath, ex.Message);
                    return false;
                }
            }

            // The success entry is logged at the default severity.
            Log.Instance().LogEvent("Retrieve Audix Message", "Retrieved {0} component of {1} with message id = {2}",
                msgFormat.ToString(), m_msgType.ToString(), msgId);
            return true;
        }

        /// <summary>
        /// Writes &lt;msgId&gt;Header.txt in the type folder, stamped with the given time zone. It
        /// returns true whenever Save returns without throwing.
        /// </summary>
        public bool SaveHeader(string audixTimeZone)
        {
            MsgHeader header = new MsgHeader("Retrieve Audix Message");

            header.MessageId = m_headerData.MsgId;
            header.MessageType = m_msgType;
            string timeStr = null;
            int IsDaylightTime = 0;
            // Messages received or left messages will have a delivery time
            // composed messages will have scheduled delivery time
            if (m_msgType == MSG_TYPE.IncomingMessage)
            {
                m_headerData.IncomingMsgDeliveryTime(ref timeStr, ref IsDaylightTime);
            }
            else if (m_msgType == MSG_TYPE.OutgoingMessage)
            {
                m_headerData.OutgoingScheduledTime(ref timeStr, ref IsDaylightTime);
            }
            else   //if saved message is selected, we will get both
            {
                // Any type other than incoming or outgoing lands here, whereas GetMessageDate
                // throws for such types. The scheduled time is tried only when no delivery time
                // came back.
                m_headerData.IncomingMsgDeliveryTime(ref timeStr, ref IsDaylightTime);
                if (timeStr == string.Empty)
                {
                    m_headerData.OutgoingScheduledTime(ref timeStr, ref IsDaylightTime);
                }
            }

            header.MsgTime = timeStr;
            // The daylight flag is stored as its number in text, e.g. 1 becomes "1".
            header.AudixDaylightSaving = IsDaylightTime.ToString();
            header.PrimaryMedia = GetMessageFormat(m_headerData.PrimaryMedia);
            // Any priority other than URGENT is recorded as NotUrgent.
            if (m_headerData.Priority == IMAPI_PRIORITY.IMAPI_PRIORITY_URGENT)
                header.Priority = PRIORITY_STATUS.Urgent;
            else
                header.Priority = PRIORITY_STATUS.NotUrgent;
            // Any privacy value other than PRIVATE is recorded as Public.
            if (m_headerData.Privacy == IMAPI_PRIVACY.IMAPI_PRIVACY_PRIVATE)
                header.Privacy = PRIVACY_STATUS.Private;
            else
                header.Privacy = PRIVACY_STATUS.Public;
            SetMessageCategory(header);
            header.SubscriberName = m_headerData.SubscriberName;
            header.SubscribeAdd = m_headerData.SubscriberHandle;
            header.AudioLength = m_headerData.AudioLength;
            header.FaxPages = m_headerData.FaxPages;
            header.BinarySize = m_headerData.BinarySize;
            header.TextSize = m_headerData.TextSize;
            header.Annotation = m_headerData.Annotation;
            header.FileName = m_headerData.FileName;

            // For example, msgId 12 gives 12Header.txt.
            string headerPath = System.IO.Path.Combine(m_confPath, m_headerData.MsgId.ToString() + "Header.txt");
            header.AudixTimeZone = audixTimeZone;
            header.Save(headerPath);

            return true;
        }

        /// <summary>
        /// Binary and any unlisted IMAPI type both map to MSG_FORMAT.Binary.
        /// </summary>
        public static MSG_FORMAT GetMessageFormat(IMAPI_MESSAGE_TYPE msgFormat)
        {
            switch (msgFormat)
            {
                case IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_VOICE:
                    return MSG_FORMAT.Audio;
                case IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_TEXT:
                    return MSG_FORMAT.Text;
                case IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_FAX:
                    return MSG_FORMAT.Fax;
                default:
                    return MSG_FORMAT.Binary;
            }
        }

        /// <summary>
        /// Picks the time string the same way SaveHeader does and parses it with
        /// MsgHeader.ConvertStrToTime. Unlike SaveHeader, any type outside the three known ones
        /// throws.
        /// </summary>
        public static DateTime GetMessageDate(MSG_TYPE msgType, MsgHeaderData hData)
        {
            string timeStr = null;
            int IsDaylightTime = 0;
            // Messages received or left messages will have a delivery time
            // composed messages will have scheduled delivery time
            if (msgType == MSG_TYPE.IncomingMessage)
            {
                hData.IncomingMsgDeliveryTime(ref timeStr, ref IsDaylightTime);
            }
            else if (msgType == MSG_TYPE.OutgoingMessage)
            {
                hData.OutgoingScheduledTime(ref timeStr, ref IsDaylightTime);
            }
            else if (msgType == MSG_TYPE.ArchivedMessage)   //if saved message is selected, we will get both
            {
                hData.IncomingMsgDeliveryTime(ref timeStr, ref IsDaylightTime);
                if (timeStr == string.Empty)
                {
                    hData.OutgoingScheduledTime(ref timeStr, ref IsDaylightTime);
                }
            }
            else
            {
                throw new Exception(string.Format("Incorrect message type {0}", msgType.ToString()));
            }

            return MsgHeader.ConvertStrToTime(timeStr, "Retrieve Audix Message");
        }

        /// <summary>
        /// An unknown type is logged and falls back to the received mailbox rather than failing.
        /// </summary>
        public static IMAPI_MAILBOX_TYPE ConvertToImapiMsgType(MSG_TYPE msgType)
        {
            switch (msgType)
            {
                case MSG_TYPE.IncomingMessage:
                    return IMAPI_MAILBOX_TYPE.IMAPI_MESSAGE_TYPE_RECEIVED;
                case MSG_TYPE.OutgoingMessage:
                    return IMAPI_MAILBOX_TYPE.IMAPI_MESSAGE_TYPE_SENDING;
                case MSG_TYPE.ArchivedMessage:
                    return IMAPI_MAILBOX_TYPE.IMAPI_MESSAGE_TYPE_SAVED;
                default:
                    Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "Incorrect message type {0}", msgType.ToString());
                    return IMAPI_MAILBOX_TYPE.IMAPI_MESSAGE_TYPE_RECEIVED;
            }
        }

        /// <summary>
        /// Binary parts get no extension; voice parts are named in GetMsgComponent.
        /// </summary>
        private string GetFileExtension(IMAPI_MESSAGE_TYPE msgFormat)
        {
            if (msgFormat == IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_FAX)
                return ".tif";
            else if (msgFormat == IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_TEXT)
                return ".txt";
            else
            {
                return string.Empty;
            }
        }

        private void SetMessageCategory(MsgHeader msgHeader)
        {
            // Stores the MSG_STATUS member name as text, e.g. IMAPI_CATEGORY_PERSONAL gives
            // "PERSONAL"; unlisted categories give "UNKNOWN".
            switch (m_headerData.Category)
            {
                case IMAPI_CATEGORY.IMAPI_CATEGORY_URGENT:
                    msgHeader.MessageStatus = MSG_STATUS.URGENT.ToString();
                    break;
                case IMAPI_CATEGORY.IMAPI_CATEGORY_PERSONAL:
                    msgHeader.MessageStatus = MSG_STATUS.PERSONAL.ToString();
                    break;
                case IMAPI_CATEGORY.IMAPI_CATEGORY_NORMAL:
                    msgHeader.MessageStatus = MSG_STATUS.NORMAL.ToString();
                    break;
                case IMAPI_CATEGORY.IMAPI_CATEGORY_PRIVATE:
                    msgHeader.MessageStatus = MSG_STATUS.PRIVATE.ToString();
                    break;
                case IMAPI_CATEGORY.IMAPI_CATEGORY_INFORMATION:
                    msgHeader.MessageStatus = MSG_STATUS.INFORMATION.ToString();
                    break;
                case IMAPI_CATEGORY.IMAPI_CATEGORY_RECEIPT:
                    msgHeader.MessageStatus = MSG_STATUS.RECEIPT.ToString();
                    break;
                case IMAPI_CATEGORY.IMAPI_CATEGORY_NON_DELIVERY:
                    msgHeader.MessageStatus = MSG_STATUS.NON_DELIVERY.ToString();
                    break;
                default:
                    msgHeader.MessageStatus = MSG_STATUS.UNKNOWN.ToString();
                    break;
            }
        }

    }
}
