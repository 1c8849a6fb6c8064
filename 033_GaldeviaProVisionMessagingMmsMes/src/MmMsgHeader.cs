/*
 * Wraps a persisted key/value header of a stored mailbox message and turns its raw fields into the
 * values an upload needs. Both constructors register every known field in the inherited map. Load
 * fills the map from a file and records the path that Save() later writes back to, and the getters
 * read the map directly. Sender and recipient resolution go through UploadSubscriberData lookups
 * and compare the resolved domain with the local host domain. IsMessageFiltered combines three
 * checks into one filter decision: the parsed date, the format derived from Message-Context, and
 * the message type.
 */
using System;
using System.Linq;
using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public class MmMsgHeader: PersistData
    {
        /// <summary>
        /// Mailbox this header belongs to. It stays null when the parameterless constructor is
        /// used, yet GetMessageRecipient dereferences it, so that path needs the MailboxDetails
        /// constructor.
        /// </summary>
        protected MailboxDetails    m_mailboxDetails;

        /// <summary>
        /// Set by Load and reused by Save(); it stays null until Load has run.
        /// </summary>
        protected string            m_filePath;

        /// <summary>
        /// Key names as they appear in the map; the value constants below are compared exactly and
        /// case-sensitively against map values.
        /// </summary>
        private const string        MESSAGE_CONTEXT_FIELD = "Message-Context";
        private const string        DATE_FIELD = "Date";
        private const string        SUBJECT_FIELD = "Subject";
        private const string        MESSAGE_ID_FIELD = "MessageID";
        private const string        CALLER_ID_FIELD = "X-AV-Caller-ID";
        private const string        SENSITIVITY_FIELD = "Sensitivity";
        private const string        PRIVATE_VALUE = "private";
        private const string        PRIORITY_FIELD = "X-Priority";
        private const string        URGENT_VALUE = "1";
        private const string        CALLER_IS_LOCAL_FIELD = "X-AV-From-Subscriber";
        private const string        FROM_FIELD = "From"; 
        private const string        TO_FIELD = "To";
		private const string        STATUS_FIELD = "Status";
        protected const string      MSG_CONTEXT_VOICE = "voice-message";
        protected const string      MSG_CONTEXT_FAX = "fax-message";
        private const string        SEEN_VALUE = "seen";
        private const string        NOTIFIED_VALUE = "notified";

        public MmMsgHeader(MailboxDetails mDetails)
        {
            m_mailboxDetails = mDetails;

            // Registers every header field with an empty value before any Load, so each getter
            // starts from an empty string.
            AddKeysToMap();
        }

		public MmMsgHeader()
		{
			m_mailboxDetails = null;

            AddKeysToMap();
        }

        public virtual string MailType
        {
            get
            {
                return m_map[MESSAGE_CONTEXT_FIELD];
            }
        }

        public virtual string MessageDate
        {
            get
            {
                // drop anything from the first '(' onwards
                string messagedate = m_map[DATE_FIELD];
                if (messagedate != null)
                {
                    // For example "Mon Jan  5 10:00:00 2015 (GMT)" becomes "Mon Jan  5 10:00:00
                    // 2015 " with its trailing space kept, which the whitespace-tolerant exact
                    // parse in getParsedDateTime still accepts.
                    int indexOfEndOfDate = messagedate.IndexOf('(');
                    if (indexOfEndOfDate != -1)
                    {
                        messagedate = messagedate.Substring(0, indexOfEndOfDate);
                    }
                }
 
                return messagedate;
            }
        }

        public virtual string Subject
        {
            get
            {
                return m_map[SUBJECT_FIELD];
            }
        }

        public virtual string MessageID
        {
            get
            {
                return m_map[MESSAGE_ID_FIELD];
            }
        }

        public virtual bool UploadedFlag
        {
            get
            {
                // Any non-empty stored value counts as uploaded; the setter itself only ever
                // writes "true" or an empty string.
                return (m_map["UploadedFlag"] != string.Empty);
            }

            set
            {
                m_map["UploadedFlag"] = value ? "true" : string.Empty;
            }
        }

        public virtual bool IsMessageFiltered(MsgFilter filter, out DateTime messageDate)
        {
            // The parsed date is handed back through the out parameter even when the message ends
            // up filtered; an unparseable date arrives here as DateTime.MinValue.
            messageDate = getParsedDateTime(MessageDate);
            bool bIsTimeFiltered = filter.IsMsgTimeFiltered(messageDate);

             bool bIsFormatFiltered = filter.IsMsgFormatFiltered(GetMsgFormat());
             bool bIsTypeFiltered = filter.IsMsgTypeFiltered(GetMsgType());

            // All three checks are evaluated, and the message counts as filtered when any one of
            // them reports true.
            return (bIsTimeFiltered || bIsFormatFiltered || bIsTypeFiltered);
        }

        public virtual bool Load(string filePath, string topic)
        {
            // The path is recorded before delegating, so Save() targets this file whether or not
            // the base load succeeds.
            m_filePath = filePath;
            return base.Load(filePath, topic);
        }

        /// <summary>
        /// Resolves the sender into a display From, an envelope address and a caller ID, returning
        /// true only when the sender maps to an address in the local host domain. Steps are tried
        /// in order: the non-mail-user marker, a mailbox lookup, an address mapping, then the raw
        /// header.
        /// </summary>
        public virtual bool GetMessageSource(UploadSubscriberData sData, CommsInterface systemDetails, out string strFrom, out string strMailFrom, out string strCallerID)
        {
            string isLocal = m_map[CALLER_IS_LOCAL_FIELD];
            strCallerID = string.Empty;
            string from = AddressUtility.TrimCN(m_map[FROM_FIELD]);
            strMailFrom = systemDetails.PostmasterMailbox;

            // In this case strMailFrom keeps the postmaster mailbox. A caller ID of 4021 gives a
            // From of "4021" in quotes followed by <non-mail-user@ and the local host domain.
            if (from.Contains("non-mail-user"))
            {
                strCallerID = m_map[CALLER_ID_FIELD];
                strFrom = string.Format("\"{0}\" <non-mail-user@{1}>", strCallerID, systemDetails.LocalHostDomain);
                return false;
            }

            MailboxDetails mailboxDetails;
            // On a mailbox match the envelope address is the mailbox address with CN trimmed. The
            // caller ID is the extension only when that address is in the local domain; otherwise
            // it stays empty.
            if (sData.GetMailboxDetails(from, out mailboxDetails))
            {
                strFrom = mailboxDetails.MailAddress;
                strMailFrom = AddressUtility.TrimCN(strFrom);
                string domain = AddressUtility.GetDomainComponentOfMailAddress(strMailFrom);
                if (domain == systemDetails.LocalHostDomain)
                {
                    strCallerID = mailboxDetails.MMExtension;
                    return true;
                }
                return false;
            }
            else if (sData.GetMappedMailAddress(from, out strFrom, ref strMailFrom))
            {
                string domain = AddressUtility.GetDomainComponentOfMailAddress(strMailFrom);
                if (domain == systemDetails.LocalHostDomain)
                {
                    strCallerID = systemDetails.GetUserFromMailAddress(strMailFrom);
                    return true;
                }
                return false;
            }

            // Fallback: the untrimmed From header becomes the display address, or "unknown caller"
            // when it is empty. The caller ID comes from the caller-ID header.
            strFrom = m_map[FROM_FIELD];
            if (strFrom == string.Empty)
            {
                strFrom = "unknown caller";
            }
            strMailFrom = AddressUtility.TrimCN(strFrom);

            strCallerID = m_map[CALLER_ID_FIELD];
            return false;
        }

        /// <summary>
        /// Same steps as the CommsInterface overload, but the mailbox lookup is scoped by company
        /// and the mapping uses the OL lookup. In the non-mail-user case strMailFrom becomes the
        /// raw From header with double quotes removed instead of the postmaster mailbox.
        /// </summary>
        public virtual bool GetMessageSource(UploadSubscriberData sData, string company, WebInterface systemDetails, out string strFrom, out string strMailFrom, out string strCallerID)
        {
            string isLocal = m_map[CALLER_IS_LOCAL_FIELD];
            strCallerID = string.Empty;
            string from = AddressUtility.TrimCN(m_map[FROM_FIELD]);
            strMailFrom = systemDetails.PostmasterMailbox;

            if (from.Contains("non-mail-user"))
            {
                strCallerID = m_map[CALLER_ID_FIELD];
                strFrom = string.Format("\"{0}\" <non-mail-user@{1}>", strCallerID, systemDetails.LocalHostDomain);
                strMailFrom = m_map[FROM_FIELD];
                strMailFrom = strMailFrom.Replace("\"", "");
                return false;
            }

            MailboxDetails mailboxDetails;
            if (sData.GetMailboxDetails(from, company, out mailboxDetails))
            {
                strFrom = mailboxDetails.MailAddress;
                strMailFrom = AddressUtility.TrimCN(strFrom);
                string domain = AddressUtility.GetDomainComponentOfMailAddress(strMailFrom);
                if (domain == systemDetails.LocalHostDomain)
                {
                    strCallerID = mailboxDetails.MMExtension;
                    return true;
                }
                return false;
            }
            else if (sData.GetMappedMailAddressOL(from, out strFrom, ref strMailFrom))
            {
                string domain = AddressUtility.GetDomainComponentOfMailAddress(strMailFrom);
                if (domain == systemDetails.LocalHostDomain)
                {
                    strCallerID = systemDetails.GetUserFromMailAddress(strMailFrom);
                    return true;
                }
                return false;
            }

            strFrom = m_map[FROM_FIELD];
            if (strFrom == string.Empty)
            {
                strFrom = "unknown caller";
            }
            strMailFrom = AddressUtility.TrimCN(strFrom);

            strCallerID = m_map[CALLER_ID_FIELD];
            return false;
        }

        /// <summary>
        /// Same steps and results as the CommsInterface overload, taking the postmaster mailbox,
        /// local domain and user lookup from a WebInterface.
        /// </summary>
        public virtual bool GetMessageSource(UploadSubscriberData sData, WebInterface systemDetails, out string strFrom, out string strMailFrom, out string strCallerID)
        {
            string isLocal = m_map[CALLER_IS_LOCAL_FIELD];
            strCallerID = string.Empty;
            string from = AddressUtility.TrimCN(m_map[FROM_FIELD]);
            strMailFrom = systemDetails.PostmasterMailbox;

            if (from.Contains("non-mail-user"))
            {
                strCallerID = m_map[CALLER_ID_FIELD];
                strFrom = string.Format("\"{0}\" <non-mail-user@{1}>", strCallerID, systemDetails.LocalHostDomain);
                return false;
            }

            MailboxDetails mailboxDetails;
            if (sData.GetMailboxDetails(from, out mailboxDetails))
            {
                strFrom = mailboxDetails.MailAddress;
                strMailFrom = AddressUtility.TrimCN(strFrom);
                string domain = AddressUtility.GetDomainComponentOfMailAddress(strMailFrom);
                if (domain == systemDetails.LocalHostDomain)
                {
                    strCallerID = mailboxDetails.MMExtension;
                    return true;
                }
                return false;
            }
            else if (sData.GetMappedMailAddress(from, out strFrom, ref strMailFrom))
            {
                string domain = AddressUtility.GetDomainComponentOfMailAddress(strMailFrom);
                if (domain == systemDetails.LocalHostDomain)
                {
                    strCallerID = systemDetails.GetUserFromMailAddress(strMailFrom);
                    return true;
                }
                return false;
            }

            strFrom = m_map[FROM_FIELD];
            if (strFrom == string.Empty)
            {
                strFrom = "unknown caller";
            }
            strMailFrom = AddressUtility.TrimCN(strFrom);

            strCallerID = m_map[CALLER_ID_FIELD];
            return false;
        }

        /// <summary>
        /// Checks in order: a To equal to the owning mailbox's Audix address yields that mailbox's
        /// mail address, then a mapped address, then the raw untrimmed To header.
        /// </summary>
        public virtual string GetMessageRecipient(UploadSubscriberData sData, CommsInterface systemDetails)
        {
            string to = AddressUtility.TrimCN(m_map[TO_FIELD]);
            if (to == m_mailboxDetails.AudixMailAddress)
            {
                return m_mailboxDetails.MailAddress;
            }

            string strTo;
            if (sData.GetMappedMailAddress(to, out strTo))
            {
                return strTo;
            }

            return m_map[TO_FIELD];
        }

        /// <summary>
        /// Unlike the CommsInterface version, an empty To also resolves to the owning mailbox, and
        /// the mapping uses the OL lookup.
        /// </summary>
        public virtual string GetMessageRecipient(UploadSubscriberData sData, WebInterface systemDetails)
        {
            string to = AddressUtility.TrimCN(m_map[TO_FIELD]);
            if (to == string.Empty || to == m_mailboxDetails.AudixMailAddress)
            {
                return m_mailboxDetails.MailAddress;
            }

            string strTo;
            if (sData.GetMappedMailAddressOL(to, out strTo))
            {
                return strTo;
            }

            return m_map[TO_FIELD];
        }

        public virtual bool IsNew()
        {
            // Any status other than exactly "seen", including an empty one, counts as new.
            return (m_map[STATUS_FIELD] != SEEN_VALUE);
        }

        public virtual bool IsNotified()
        {
            // Exact, case-sensitive match, so a status of "seen" or an empty status both give
            // false.
            return (m_map[STATUS_FIELD].Equals(NOTIFIED_VALUE));
        }

        public virtual bool IsPrivate()
        {
            return (m_map[SENSITIVITY_FIELD] == PRIVATE_VALUE);
        }

        public virtual bool IsUrgent()
        {
            // Only the exact value "1" counts as urgent; "1 (Highest)" would not.
            return (m_map[PRIORITY_FIELD] == URGENT_VALUE);
        }

        public virtual void SaveToFile(string folderPath)
        {
            // A MessageID of "A17" writes A17Header.mm.txt inside folderPath. m_filePath is not
            // changed, so Save() still targets the loaded file.
            base.Save(System.IO.Path.Combine(folderPath,MessageID + "Header.mm.txt"));
        }

        public virtual MSG_TYPE GetMsgType()
        {
            // The base header always reports an incoming message; the method is virtual so derived
            // headers can report another type.
            return MSG_TYPE.IncomingMessage;
        }

        public virtual bool Save()
        {
            // Writes back to the path recorded by Load.
            return base.Save(m_filePath);
        }

        protected DateTime getParsedDateTime(string mDate)
        {
            // The first format has two spaces before a single-digit day, as in "Tue Mar  7
            // 09:05:00 2017"; the second covers two-digit days, as in "Tue Mar 14 09:05:00 2017".
            string fmtYMD = "ddd MMM  d HH:mm:ss yyyy";
            string fmtYYMD = "ddd MMM dd HH:mm:ss yyyy";
            DateTime fmtDate;
            string [] expectedFmt = { fmtYMD, fmtYYMD };
            // A culture-sensitive general parse is tried first, and the exact invariant formats
            // only if it fails. If both fail, fmtDate is DateTime.MinValue, because the
            // TryParseExact result is not checked.
            if (!DateTime.TryParse(mDate, out fmtDate))
            {
                DateTime.TryParseExact(mDate, expectedFmt, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out fmtDate);
            }

            return fmtDate;
        }

        protected MSG_FORMAT GetMsgFormat()
        {
            // An empty or unrecognised Message-Context falls through to Text.
            switch (this.MailType)
            {
                case MSG_CONTEXT_VOICE: return MSG_FORMAT.Audio; 
                case MSG_CONTEXT_FAX: return MSG_FORMAT.Fax; 
                default: return MSG_FORMAT.Text; 
            }
        }

        /// <summary>
        /// "UploadedFlag" lives in the same map as the header fields, so Save() persists it
        /// alongside them.
        /// </summary>
        private void AddKeysToMap()
        {
            // The key/value string pairs that make up a message Header

            m_map.Add(MESSAGE_CONTEXT_FIELD, string.Empty);
            m_map.Add(DATE_FIELD, string.Empty);
            m_map.Add(SUBJECT_FIELD, string.Empty);
            m_map.Add(MESSAGE_ID_FIELD, string.Empty);
            m_map.Add(CALLER_ID_FIELD, string.Empty);
            m_map.Add(SENSITIVITY_FIELD, string.Empty);
            m_map.Add(PRIORITY_FIELD, string.Empty);
            m_map.Add(CALLER_IS_LOCAL_FIELD, string.Empty);
            m_map.Add(FROM_FIELD, string.Empty);
            m_map.Add(TO_FIELD, string.Empty);
            m_map.Add(STATUS_FIELD, string.Empty);

            // Internal use

            m_map.Add("UploadedFlag", string.Empty);
        }

    }
}
