/*
 * Holds one mailbox's identity across two systems: the Audix extension it comes from, the MM
 * extension it maps to, and its password, company, mail addresses and attachment limit. Several
 * values start empty and are filled by calls to a CommsInterface, so their getters return null or
 * zero until the matching retrieval method has run.
 */
namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public class MailboxDetails
    {
        string m_audixExt;
        string m_mmExt;
        string m_mmPswd;
        string m_mailAddress;
        string m_audixMailAddress;
        long m_maxAttachSize;
        string m_company;

        public MailboxDetails(string audixExt,
                              string mmExt,
                              string mmPswd)
        {
            m_audixExt = audixExt;
            m_mmExt = mmExt;
            m_mmPswd = mmPswd;
        }

        public MailboxDetails(string audixExt,
                              string mmExt,
                              string mmPswd,
                              string company)
        {
            m_audixExt = audixExt;
            m_mmExt = mmExt;
            m_mmPswd = mmPswd;
            m_company = company;
        }

        /// <summary>
        /// Must run before MailAddress is read, unless the setter has been used instead.
        /// </summary>
        public void RetrieveMailAddress(CommsInterface mmsConnection)
        {
            m_mailAddress = mmsConnection.GetUserMailAddress(m_mmExt);
        }

        /// <summary>
        /// Stores the server's limit rather than returning it. Until this runs MaxAttachSize is 0,
        /// so CheckFileIsWithinSizeLimit rejects any non-empty file.
        /// </summary>
        public void GetMaxAttachSize(CommsInterface mmsComms)
        {
            m_maxAttachSize = mmsComms.GetMailboxMaxAttachmentSize(m_mmExt);
        }

        /// <summary>
        /// Fetches a password only when none was supplied and the server is not IMAP super-user
        /// capable; otherwise MMPassword keeps its value, which may be null.
        /// </summary>
        public void GetUserPassword(CommsInterface mmsComms)
        {
            //Retrieving user password in case of IMAP, is not generally allowed by administration.
            if (!mmsComms.MMDetails.IsIMAPSuperUserCapable() && m_mmPswd == null)
            {
                m_mmPswd = mmsComms.GetUserPassword(m_mmExt);
            }
        }

        public string AudixExtension
        {
            get
            {
                return m_audixExt;
            }
            set
            {
                m_audixExt = value;
            }
        }
        public string AudixMailAddress
        {
            get
            {
                return m_audixMailAddress;
            }
            set
            {
                m_audixMailAddress = value;
            }
        }

        public string MMExtension
        {
            get
            {
                return m_mmExt;
            }
            set
            {
                m_mmExt = value;
            }
        }

        public string Company
        {
            get
            {
                return m_company;
            }
            set
            {
                m_company = value;
            }
        }

        /// <summary>
        /// Read-only; the value changes only through the constructors or GetUserPassword.
        /// </summary>
        public string MMPassword
        {
            get
            {
                return m_mmPswd;
            }
        }

        public string MailAddress
        {
            get
            {
                return m_mailAddress;
            }
            set { m_mailAddress = value; }
        }

        public long MaxAttachSize
        {
            get
            {
                return m_maxAttachSize;
            }
        }
    }
}
