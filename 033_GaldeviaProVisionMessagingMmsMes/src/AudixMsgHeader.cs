/*
 * Adapts a header loaded from a voice-mail message file to the MmMsgHeader interface used by the
 * messaging code. Each property and method reads or writes the wrapped MsgHeader, so Load must run
 * first, and Save writes back to the path that Load recorded. Sender and recipient are chosen by
 * message direction. For incoming messages the other party comes from the header's subscriber
 * address, and for any other type it is the mailbox owner. Two parallel sets of overloads serve
 * CommsInterface and WebInterface callers.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;

using Galdevia.ProVision.Messaging.Common.MessagingData;


namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public class AudixMsgHeader : MmMsgHeader
    {
        /// <summary>
        /// Holds the parsed header. Both constructors create it from the topic, and every member
        /// delegates to it.
        /// </summary>
        MsgHeader       m_msgHeader           = null;

        #region Constructor(s)
        public AudixMsgHeader(MailboxDetails mDetails, string topic) : base(mDetails)
        {
            m_msgHeader = new MsgHeader(topic);
        }

        public AudixMsgHeader(string topic) : base()
        {
            m_msgHeader = new MsgHeader(topic);
        }
        #endregion  //  Constructor(s)

        #region VirtualMethods
        

    	/// <summary>
    	/// Audio maps to the voice context and Fax to the fax context; any other primary media
    	/// gives null.
    	/// </summary>
    	public override string MailType        { get { return (m_msgHeader.PrimaryMedia == MSG_FORMAT.Audio) ? MSG_CONTEXT_VOICE : (m_msgHeader.PrimaryMedia == MSG_FORMAT.Fax) ? MSG_CONTEXT_FAX : null;  } }
    	public override string MessageDate      {
    	    get
    	    {
                DateTime dt = MsgHeader.ConvertStrToTime(m_msgHeader.MsgTime, "");
                if (m_msgHeader.AudixDaylightSaving != "0")
    	            dt = dt.AddHours(-1);   // Don't know why this is necessary !
    	        // The invariant culture is set only for formatting, so the day and month names
    	        // come out in English whatever the thread's culture is; the previous culture is
    	        // then put back.
    	        System.Globalization.CultureInfo prevCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
    	        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
    	        string strMessageTime = dt.ToString("ddd, dd MMM yyyy HH:mm:ss ");
    	        System.Threading.Thread.CurrentThread.CurrentCulture = prevCulture;
    	        // The header's zone has its colon removed and is appended after the trailing space
    	        // of the formatted time, e.g. "+05:30" becomes "+0530".
    	        string strTimeZone = m_msgHeader.AudixTimeZone;
                strTimeZone = strTimeZone.Replace(":", "");
                return (strMessageTime + strTimeZone);
    	    }
    	}
    	public override string Subject          { get { return m_msgHeader.Annotation; } }
        public override string MessageID        { get { return m_msgHeader.MessageId.ToString(); } }
    	/// <summary>
    	/// Any non-empty stored flag reads as true; setting it writes "true" or an empty string.
    	/// </summary>
    	public override bool   UploadedFlag     { get { return m_msgHeader.UploadedFlag != string.Empty; } set { m_msgHeader.UploadedFlag = value == true ? "true" : string.Empty; } }
        public override bool IsMessageFiltered(MsgFilter filter, out DateTime messageDate) 
        { 
            // The out date comes from parsing MessageDate back, so it carries that property's hour
            // and zone handling. It is set before the filter is consulted.
            messageDate = DateTime.Parse(MessageDate, System.Globalization.CultureInfo.InvariantCulture);
            return filter.IsMsgFiltered(m_msgHeader); 
        }

    	public override bool Load(string filePath, string topic) { m_filePath = filePath; return m_msgHeader.Load(filePath, topic); }
    	/// <summary>
    	/// Returns true only when the sender's mail domain matches the local host domain, with
    	/// strCallerID set to that local user. A synthesized non-mail-user sender instead yields
    	/// its name as caller ID, the postmaster mailbox as envelope sender, and false. Any other
    	/// sender gives false with an empty caller ID.
    	/// </summary>
    	public override bool GetMessageSource(UploadSubscriberData sData, CommsInterface systemDetails, out string strFrom, out string strMailFrom, out string strCallerID)
    	{
    	    strCallerID = string.Empty;
    	    strFrom = GetMessageSender(sData, systemDetails);

    	    strMailFrom = AddressUtility.TrimCN(strFrom);

            if (strFrom.Contains("non-mail-user"))
            {
                strCallerID = AddressUtility.GetCN(strFrom);
                strMailFrom = systemDetails.PostmasterMailbox;
    	        return false;
            }
    	    if (AddressUtility.GetDomainComponentOfMailAddress(AddressUtility.TrimCN(strFrom)) == systemDetails.LocalHostDomain)
    	    {
    	        strCallerID = systemDetails.GetUserFromMailAddress(strMailFrom);
        	    return true;
    	    }

    	    return false;
    	}

        /// <summary>
        /// Makes the same decision as the CommsInterface overload, but resolves the sender through
        /// the WebInterface lookups.
        /// </summary>
        public override bool GetMessageSource(UploadSubscriberData sData, string company, WebInterface systemDetails, out string strFrom, out string strMailFrom, out string strCallerID)
        {
            strCallerID = string.Empty;
            strFrom = GetMessageSender(sData, systemDetails);

            strMailFrom = AddressUtility.TrimCN(strFrom);

            if (strFrom.Contains("non-mail-user"))
            {
                strCallerID = AddressUtility.GetCN(strFrom);
                strMailFrom = systemDetails.PostmasterMailbox;
                return false;
            }
            if (AddressUtility.GetDomainComponentOfMailAddress(AddressUtility.TrimCN(strFrom)) == systemDetails.LocalHostDomain)
            {
                strCallerID = systemDetails.GetUserFromMailAddress(strMailFrom);
                return true;
            }

            return false;
        }

        /// <summary>
        /// For incoming messages the mailbox owner is the recipient. Otherwise the other party is
        /// resolved from the subscriber address, and a synthesized non-mail-user address is reduced
        /// to its name.
        /// </summary>
        public override string GetMessageRecipient(UploadSubscriberData sData, CommsInterface systemDetails) 
        {
            if (m_msgHeader.MessageType == MSG_TYPE.IncomingMessage)
                return m_mailboxDetails.MailAddress;

            string strTo = FindOtherPartyAddress(m_msgHeader.SubscribeAdd, sData, systemDetails);

            if (strTo.Contains("non-mail-user"))
                strTo = AddressUtility.GetCN(strTo);

            return strTo;
        }

        public override string GetMessageRecipient(UploadSubscriberData sData, WebInterface systemDetails)
        {
            if (m_msgHeader.MessageType == MSG_TYPE.IncomingMessage)
                return m_mailboxDetails.MailAddress;

            string strTo = FindOtherPartyAddress(m_msgHeader.SubscribeAdd, sData, systemDetails);

            if (strTo.Contains("non-mail-user"))
                strTo = AddressUtility.GetCN(strTo);

            return strTo;
        }

    	public override bool IsNew() 
        {
    	    // Enum.Parse throws if the stored status text is not a MSG_STATUS name. Both New and
    	    // Old statuses give true.
    	    MSG_STATUS msgStatus = (MSG_STATUS)Enum.Parse(typeof(MSG_STATUS), m_msgHeader.MessageStatus);
            return (msgStatus == MSG_STATUS.New || msgStatus == MSG_STATUS.Old); 
    	}

        public override bool IsNotified()
        {
            MSG_STATUS msgStatus = (MSG_STATUS)Enum.Parse(typeof(MSG_STATUS), m_msgHeader.MessageStatus);
            // Every status except FYI_READ counts as notified.
            return (msgStatus != MSG_STATUS.FYI_READ);
        }

    	public override bool IsPrivate() { return m_msgHeader.Privacy == PRIVACY_STATUS.Private; }
    	public override bool IsUrgent()  { return m_msgHeader.Priority == PRIORITY_STATUS.Urgent; }
    	public override MSG_TYPE GetMsgType() { return m_msgHeader.MessageType; }
    	public override bool Save()      { return m_msgHeader.Save(m_filePath); }

    	#endregion VirtualMethods

        #region private_functions

        //  Possible library adistrator, that marked as system access, with no mail address
        private string GetMessageSender(UploadSubscriberData sData, CommsInterface systemDetails)
        {
            // Incoming messages came from the other party; for any other type the mailbox owner is
            // the sender.
            if (m_msgHeader.MessageType == MSG_TYPE.IncomingMessage)
                return FindOtherPartyAddress(m_msgHeader.SubscribeAdd, sData, systemDetails);
            else
                return m_mailboxDetails.MailAddress;
        }

        //  Possible library adistrator, that marked as system access, with no mail address
        private string GetMessageSender(UploadSubscriberData sData, WebInterface systemDetails)
        {
            if (m_msgHeader.MessageType == MSG_TYPE.IncomingMessage)
                return FindOtherPartyAddress(m_msgHeader.SubscribeAdd, sData, systemDetails);
            else
                return m_mailboxDetails.MailAddress;
        }

        /// <summary>
        /// Resolution runs in order. A known mailbox gives its address. A value with "@" after its
        /// first character gives its mapped address, or itself if unmapped. Any other non-empty
        /// value becomes a quoted-name address at non-mail-user in the local domain, which callers
        /// detect by that text. An empty value gives "unknown caller".
        /// </summary>
        private string FindOtherPartyAddress(string subAddress, UploadSubscriberData sData, CommsInterface systemDetails)
        {
            MailboxDetails mD;
            if (sData.GetMailboxDetails(subAddress, out mD))
                return mD.MailAddress;
            else if (subAddress.IndexOf("@") > 0)
            {
                string strMappedAddress;
                if (sData.GetMappedMailAddress(subAddress, out strMappedAddress))
                    return strMappedAddress;
                else
                    return subAddress;
            }
            else if (subAddress != string.Empty)
            {
                return string.Format("\"{0}\" <non-mail-user@{1}>", subAddress, systemDetails.LocalHostDomain);
                // do the trimming at the time we create the header
            }
            else
                return "unknown caller";                     
        }

        private string FindOtherPartyAddress(string subAddress, UploadSubscriberData sData, WebInterface systemDetails)
        {
            MailboxDetails mD;
            // Unlike the CommsInterface overload, the mailbox lookup is limited to this mailbox's
            // company and mapping uses GetMappedMailAddressOL. A value without an address is
            // returned bare rather than wrapped as a non-mail-user address.
            if (sData.GetMailboxDetails(subAddress, m_mailboxDetails.Company, out mD))
                return mD.MailAddress;
            else if (subAddress.IndexOf("@") > 0)
            {
                string strMappedAddress;
                if (sData.GetMappedMailAddressOL(subAddress, out strMappedAddress))
                    return strMappedAddress;
                else
                    return subAddress;
            }
            else if (subAddress != string.Empty)
            {
                return subAddress;
            }
            else
                return "unknown caller";
        }
	    #endregion private_functions

        public override void SaveToFile(string folderPath)
        {
            // Writes a copy named after the message ID plus "Header.txt" into the folder; the path
            // that Save uses is not changed.
            m_msgHeader.Save(Path.Combine(folderPath, MessageID + "Header.txt"));
        }
    }	
}
