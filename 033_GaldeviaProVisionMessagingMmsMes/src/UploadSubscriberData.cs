using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// MM target subscriber data implementation. Specialised to support upload operations.
    /// </summary>
    /// <remarks>MmsMessaging/UploadSubscriberData.cs</remarks>
    public class UploadSubscriberData : SubscriberData
    {

        //
        // Instance fields
        //  
        /// <summary>
        /// MmsMessaging system set.
        /// </summary>
        private MessagingSystemSet m_messagingSystemSet;

        /// <summary>
        /// Offlinx system set.
        /// </summary>
        private OLSystemSet m_offlinxSystemSet;

        /// <summary>
        /// Instantiates a new instance of the <see cref="UploadSubscriberData"/> class.
        /// </summary>
        /// <param name="sourceMachine">Source machine identifier.</param>
        public UploadSubscriberData(string sourceMachine)
            : base(sourceMachine)
        { }

        /// <summary>
        /// Loads subscriber data for the specified subscribers.
        /// </summary>
        /// <param name="subsList">List of the subscribers.</param>
        /// <param name="mSS">UI connection state.</param>
        /// <param name="topic">Topic for logging purposes.</param>
        public void LoadSubscriberData(LinkedList<string> subsList, MessagingSystemSet mSS, string topic)
        {
            // The system set is kept so the lookup and mapping helpers can use it after the load.
            m_messagingSystemSet = mSS;
            // Ensure connected to target directories
            if (!m_messagingSystemSet.ConnectedToDirectories)
                m_messagingSystemSet.ConnectToLdapDirectories();

            SourceSystemIf source;
            if (!mSS.GetSourceSystem(m_machine, out source))
                throw new Exception("Cannot proceed with the operation.\nThe source system for the config has not been entered.");

            // Need connection when using a CMS source
            CommsInterface cms = null;
            // A source that is also a CommsInterface must already be initialised, since source
            // mail addresses are read from it later in the loop.
            if (typeof(CommsInterface).IsInstanceOfType(source))
            {
                cms = (CommsInterface)source;
                if (!cms.Initialised)
                    throw new Exception("Cannot proceed with the operation.\nSource system connectivity is a requirement of upload operations.");
            }

            Log.Instance().LogEvent("Upload", "Beginning retrieval of subscriber directory data.");

            foreach (string line in subsList)
            {
                // Blank lines in the subscriber list are ignored.
                if (line == string.Empty)
                    continue;

                MailboxDetails mbd = ParseSubscriberLine(line);
                if (mbd == null)
                {
                    // Any unparseable line aborts the load and clears the map, so callers never
                    // see a partially loaded map after this exception.
                    m_mailboxMap = null;
                    throw new Exception(string.Format(SUB_READ_INVALID, line));
                }

                // Parse the user component from the mail address
                string host, extension, user = AddressUtility.GetUserComponentOfMailAddress(mbd.AudixExtension);

                // Mailboxes with no mapping on the source side are logged verbosely and skipped.
                if (!source.GetTargetMailAddress(user, out extension, out host))
                {
                    Log.Instance().LogEvent(Severity.Info, "Upload", "No mapping exists for source mailbox {0}.", mbd.AudixExtension);
                    continue;
                }
                mbd.MMExtension = extension;

                // A repeated source mailbox aborts the whole load and discards the map built so
                // far; the check comes after the mapping lookup, so an unmapped duplicate is
                // skipped rather than reported.
                if (m_mailboxMap.ContainsKey(mbd.AudixExtension))
                {
                    m_mailboxMap = null;
                    throw new Exception(string.Format(SUB_READ_DUP, line));
                }

                // Retrieve the source mail address - again for CMS replacement
                if (cms != null)
                    mbd.AudixMailAddress = cms.GetUserMailAddress(user);
                else
                    mbd.AudixMailAddress = mbd.AudixExtension;

                string mmmail = m_messagingSystemSet.GetTargetMailAddress(mbd.MMExtension, host);
                // No target address means the mailbox is silently left out of the map.
                if (mmmail == null)
                    continue;

                mbd.MailAddress = mmmail;

                // Try retrieving target-side info
                CommsInterface target;
                m_messagingSystemSet.GetTargetSystem(host, out target);

                // Mailboxes whose target host is not connected are logged and skipped rather than
                // failing the whole load.
                if (!target.Initialised)
                {
                    Log.Instance().LogEvent(Severity.Warning, "Upload", "Mailbox {0} cannot be uploaded as connectivity does not exist to target machine {1}.",
                        mbd.AudixExtension, host);
                    continue;
                }

                // Retry getting mmdetails if initially non existant
                try
                {
                    // Failure to read target-side details is logged and does not stop the mailbox
                    // from being added.
                    mbd.GetMaxAttachSize(target);
                    mbd.GetUserPassword(target);
                }
                catch (Exception ex)
                {
                    Log.Instance().LogEvent(Severity.Info, topic, SUB_READ_SERVER_ERROR, mbd.MMExtension, ex.Message);
                }

                // Add to hashtable
                m_mailboxMap.Add(mbd.AudixExtension, mbd);
                Log.Instance().LogEvent("Upload", "Retrieved directory data for msg user {0}.", mbd.MMExtension);
            }

            Log.Instance().LogEvent("Upload", "Finished retrieval of subscriber directory data.");
        }

        /// <summary>
        /// Loads subscriber data for the specified subscribers.
        /// </summary>
        /// <param name="subsList">List of the subscribers.</param>
        /// <param name="oSS">UI connection state.</param>
        /// <param name="topic">Topic for logging purposes.</param>
        public void LoadSubscriberData(LinkedList<string> subsList, OLSystemSet oSS, string topic)
        {
            // The system set is kept so the company-based lookup and mapping helpers can use it
            // after the load.
            m_offlinxSystemSet = oSS;
            // Ensure connected to target directories
            if (!m_offlinxSystemSet.ConnectedToWebServers)
                m_offlinxSystemSet.ConnectToWebServers();

            SourceSystemIf source;
            if (!oSS.GetSourceSystem(m_machine, out source))
                throw new Exception("Cannot proceed with the operation.\nThe source system for the config has not been entered.");

            // Need connection when using a CMS source
            CommsInterface cms = null;
            // A source that is also a CommsInterface must already be initialised, since source
            // mail addresses are read from it later in the loop.
            if (typeof(CommsInterface).IsInstanceOfType(source))
            {
                cms = (CommsInterface)source;
                if (!cms.Initialised)
                    throw new Exception("Cannot proceed with the operation.\nSource system connectivity is a requirement of migration operations.");
            }

            Log.Instance().LogEvent("Migrate", "Beginning retrieval of subscriber data.");

            foreach (string line in subsList)
            {
                if (line == string.Empty)
                    continue;

                MailboxDetails mbd = ParseSubscriberLine(line);
                if (mbd == null)
                {
                    m_mailboxMap = null;
                    throw new Exception(string.Format(SUB_READ_INVALID, line));
                }

                // Parse the user component from the mail address
                string host, extension, company, user = AddressUtility.GetUserComponentOfMailAddress(mbd.AudixExtension);

                // The source mapping supplies the company as well as the extension and host;
                // unmapped mailboxes are skipped.
                if (!source.GetTargetMailAddress(user, out extension, out company, out host))
                {
                    Log.Instance().LogEvent(Severity.Info, "Migrate", "No mapping exists for source mailbox {0}.", mbd.AudixExtension);
                    continue;
                }

                mbd.MMExtension = extension;
                mbd.Company = company;

                Dictionary<string, MailboxDetails> subMap = new Dictionary<string, MailboxDetails>();
                // Duplicates are detected per company only; the same source mailbox may appear
                // once under each company.
                if (m_mailboxMapOL.ContainsKey(mbd.Company))
                {
                    subMap = m_mailboxMapOL[company];
                    if (m_mailboxMapOL[company].ContainsKey(mbd.AudixExtension))
                    {
                        // Only the local reference is cleared here; entries already stored in the
                        // company map are left as they were.
                        subMap = null;
                        throw new Exception(string.Format(SUB_READ_DUP, line));
                    }
                }
                // Retrieve the source mail address - again for CMS replacement
                if (cms != null)
                    mbd.AudixMailAddress = cms.GetUserMailAddress(user);
                else
                    mbd.AudixMailAddress = mbd.AudixExtension;

                string olMailAddress = m_offlinxSystemSet.GetTargetMailAddress(mbd.MMExtension, mbd.Company, host);
                // No target address means the mailbox is silently left out of the company map.
                if (olMailAddress == null)
                    continue;

                mbd.MailAddress = olMailAddress;

                // Try retrieving target-side info
                WebInterface target;
                m_offlinxSystemSet.GetTargetSystem(host, out target);

                // Mailboxes whose target web server is not connected are logged and skipped rather
                // than failing the whole load.
                if (!target.Initialised)
                {
                    Log.Instance().LogEvent(Severity.Warning, "Migrate", "Mailbox {0} cannot be migrated as connectivity does not exist to target machine {1}.",
                        mbd.AudixExtension, host);
                    continue;
                }

                // Add to hashtable
                subMap.Add(mbd.AudixExtension, mbd);
                // The company entry is written back after every added mailbox; when subMap was
                // taken from the map this replaces the entry with the same instance.
                if (m_mailboxMapOL.ContainsKey(company) == false)
                {
                    m_mailboxMapOL.Add(company, subMap);
                }
                else
                {
                    m_mailboxMapOL.Remove(company);
                    m_mailboxMapOL.Add(company, subMap);
                }

                Log.Instance().LogEvent("Migrate", "Retrieved data for msg user {0}.", mbd.MMExtension);
            }

            Log.Instance().LogEvent("Migrate", "Finished retrieval of subscriber directory data.");
        }

        /// <summary>
        /// Attempts to get the <see cref="T:MailboxDetails"/> stored for the specified extension.
        /// </summary>
        /// <param name="ext">The mailbox extension.</param>
        /// <param name="details">The inidcated <see cref="T:MailboxDetails"/>.</param>
        /// <returns>True if mailbox details exist for the specified mailbox.</returns>
        public override bool GetMailboxDetails(string ext, out MailboxDetails details)
        {
            if (!m_mailboxMap.TryGetValue(ext, out details))
            {
                if (m_messagingSystemSet == null)
                    return false;

                // A bare extension is retried as "ext@machine", matching the keys built by
                // ParseSubscriberLine; for example "4001" on machine "vm1" is looked up as
                // "4001@vm1". The retry is skipped after a load through the other system set.
                return (ext.IndexOf("@") == -1 && m_mailboxMap.TryGetValue(string.Format("{0}@{1}", ext, m_machine), out details));
            }
            return true;
        }
        /// <summary>
        /// Attempts to get the <see cref="MailboxDetails"/> stored for the specified extension.
        /// </summary>
        /// <param name="ext">The mailbox extension.</param>
        /// <param name="company">The company.</param>
        /// <param name="details">The inidcated <see cref="T:MailboxDetails"/>.</param>
        /// <returns>True if mailbox details exist for the specified mailbox.</returns>
        public override bool GetMailboxDetails(string ext, string company, out MailboxDetails details)
        {
            try
            {
                // An unknown company makes the indexer throw; the catch below turns that into a
                // false result with null details.
                if (!m_mailboxMapOL[company].TryGetValue(ext, out details))
                {
                    if (m_offlinxSystemSet == null)
                        return false;

                    // Only a bare extension gets the "ext@machine" retry; a full address that
                    // missed is not found.
                    if (ext.IndexOf("@") == -1)
                    {
                        if (m_mailboxMapOL.ContainsKey(company))
                        {
                            return m_mailboxMapOL[company].TryGetValue(string.Format("{0}@{1}", ext, m_machine), out details);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }

            }
            catch (Exception)
            {
                details = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the mapped mail address information for the specified address.
        /// </summary>
        /// <param name="str">Mail address whose mapping is to be performed.</param>
        /// <param name="strMapped">Output mapped mail address</param>
        /// <returns>Boolean indicating the upload result.</returns>
        /// <remarks>
        /// The string will be of the form "mailbox@domain/company" for
        /// target-machine definition and "mailbox@domain" for source-machine
        /// definition.
        /// </remarks>
        public bool GetMappedMailAddress(string str, out string strMapped)
        {
            // Ensure its a host name and not a prefixed address
            string mb = AddressUtility.TrimCN(str);
            // Null from the system set means no mapping exists and is reported as false.
            strMapped = m_messagingSystemSet.GetMappedMailAddress(mb);

            return (strMapped != null);
        }

        /// <summary>
        /// Counterpart of GetMappedMailAddress that uses the system set stored by the company-based
        /// load; it needs that load to have run first.
        /// </summary>
        public bool GetMappedMailAddressOL(string str, out string strMapped)
        {
            // Ensure its a host name and not a prefixed address
            string mb = AddressUtility.TrimCN(str);
            strMapped = m_offlinxSystemSet.GetMappedMailAddress(mb);

            return (strMapped != null);
        }

        /// <summary>
        /// Gets the mapped mail address information for the specified address.
        /// </summary>
        /// <param name="from">Mail address whose mapping is to be performed.</param>
        /// <param name="strFromMapped">Output mapped mail address</param>
        /// <param name="strMailFrom">Output mailbox in the mail address.</param>
        /// <returns>Boolean indicating the upload result.</returns>
        /// <remarks>
        /// The string will be of the form "mailbox@domain/company" for
        /// target-machine definition and "mailbox@domain" for source-machine
        /// definition.
        /// </remarks>
        public bool GetMappedMailAddress(string from, out string strFromMapped, ref string strMailFrom)
        {
            // Ensure its a host name and not a prefixed address
            if (GetMappedMailAddress(from, out strFromMapped))
            {
                // Strip it down again for per-user replacement
                strMailFrom = AddressUtility.TrimCN(strFromMapped);
                return true;
            }
            return false;

        }
        /// <summary>
        /// Counterpart of the three-argument GetMappedMailAddress using the company-based system
        /// set; strMailFrom is left unchanged when no mapping exists.
        /// </summary>
        public bool GetMappedMailAddressOL(string from, out string strFromMapped, ref string strMailFrom)
        {
            // Ensure its a host name and not a prefixed address
            if (GetMappedMailAddressOL(from, out strFromMapped))
            {
                // Strip it down again for per-user replacement
                strMailFrom = AddressUtility.TrimCN(strFromMapped);
                return true;
            }
            return false;

        }

        /// <summary>
        /// Parses the subscriber line adn returns a new <see cref="T:MailboxDetails"/>.
        /// </summary>
        /// <param name="line">Subscriber details line.</param>
        /// <returns>A newly allocated, partial <see cref="T:MailboxDetails"/>.</returns>
        protected MailboxDetails ParseSubscriberLine(string line)
        {
            string[] items;
            ParseSubscriberLine(line, out items);

            MailboxDetails mbd = null;
            // Keys are always qualified with the source machine, so every map key has the form
            // "item@machine".
            if (items[0] != null)
                mbd = new MailboxDetails(string.Format("{0}@{1}", items[0], m_machine), null, null);

            return mbd;
        }
    }
}
