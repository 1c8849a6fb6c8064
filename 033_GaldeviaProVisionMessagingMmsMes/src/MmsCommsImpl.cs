/*
 * Connects the application to a messaging server through two COM clients: one for the LDAP
 * directory and one for IMAP mailboxes. Connection settings live in an MmsDetails built either by
 * the full constructor or by ReadFromRegistry. Initialise must run first: it creates both COM
 * objects, which the other methods and connection properties dereference, and briefly opens the
 * directory so MmsDetails.GetMmsDetails can query the server through both clients. Mailbox work
 * runs ConnectToImapServer, SelectMailbox, the retrieve or compose calls, CloseMailbox and
 * DisconnectFromImapServer. Upload runs ComposeMessage, the Insert and AddAttachment calls, then
 * AppendMessage or DiscardMessage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using MMSIMAPCOM;
using MMSLDAPCOM;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using CRYPTOWRAPPERLib;


namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public class MmsCommsImpl : SourceSystemIf, CommsInterface
    {
        private MmsDetails          m_mmsDetails;
        private MmsLdap             m_mmsLdap;
        private MmsImap             m_mmsImap;
        /// <summary>
        /// True from a successful ComposeMessage until DiscardMessage, which AppendMessage also
        /// calls; while true a second ComposeMessage throws.
        /// </summary>
        private bool                m_bComposingMessage;
        /// <summary>
        /// Becomes true only after Initialise has finished without throwing.
        /// </summary>
        private bool                m_bInitialised;
        /// <summary>
        /// Cached result of bIsAAM; once set to true it is never reset to false.
        /// </summary>
        private bool                m_bIsAAM;
        /// <summary>
        /// These two fields are only stored and returned through the overridden Greetings and
        /// CustomGreetings properties.
        /// </summary>
        private List<string>        m_Greeting;
        private int                 m_CustomGreetings;


        /// <summary>
        /// Port defaults used by ReadFromRegistry when no port is stored; SSL selects 993 and 636,
        /// otherwise 143 and 389 apply.
        /// </summary>
        public const int            DEFAULT_IMAP_PORT       = 143;
        public const int            DEFAULT_IMAP_SSL_PORT   = 993;
        public const int            DEFAULT_LDAP_PORT       = 389;
        public const int            DEFAULT_LDAP_SSL_PORT   = 636;
        public const int            DEFAULT_TIME_DIFFERENCE = 0;

        public const string         CONN_TYPE_SSL               = "SSL";
        public const string         CONN_TYPE_TCP               = "TCP";
        /// <summary>
        /// {0} receives the local host domain and {1} the COM error message.
        /// </summary>
        private const string        CONN_ERROR_MSG              = "Could not connect to LDAP server {0}.\n\n{1}." +
                                                                    "Ensure that Messaging System connection settings are correct.";
        /// <summary>
        /// Chosen instead of CONN_ERROR_MSG when the COM message contains AAM_CERT_NAME_ERROR.
        /// </summary>
        private const string        CONN_ERROR_DFLT_CERT        = "Could not connect to LDAP server {0}.\n\n{1}." +
                                                                    "\n\nTry connecting without verifying certificate.";
        /// <summary>
        /// Registry value names used by both WriteToRegistry and ReadFromRegistry, so renaming one
        /// stops previously stored settings from being read.
        /// </summary>
        private const string        REG_SUBKEY_HOST             = "HostName";
        private const string        REG_SUBKEY_USE_SSL          = "UseSSL";
        private const string        REG_SUBKEY_VERIFY_CERT      = "verifyCert";
        private const string        REG_SUBKEY_IMAP_PORT        = "ImapPort";
        private const string        REG_SUBKEY_LDAP_PORT        = "LdapPort";
        private const string        REG_SUBKEY_DOMAIN           = "LocalHostDomain";
        private const string        REG_SUBKEY_DOMAIN_ALIAS     = "DomainAlias";
        private const string        REG_SUBKEY_TRUSTED_SERVER   = "TrustedServer";
        private const string        REG_SUBKEY_TS_PSWD          = "Pswd";
        private const string        REG_SUBKEY_TIME_DIFFERENCE  = "TimeDifference";

        /// <summary>
        /// Returned by RetrievePrevailingAudioFormat in place of a format when the server is AAM.
        /// </summary>
        private const string        AAM_AUDIO_MSG               = "The AAM audio format parameter can be\nobtained via the web-based Galdevia Aura SMI." +
                                                                    " Select the\n'Advanced(Application)>Miscellaneous' menu option.";
        private const string        AAM_CERT_NAME_ERROR         = "certificate verify failed";

        /// <summary>
        /// Builds the settings directly with an empty domain alias, without touching the registry.
        /// </summary>
        public MmsCommsImpl(string host, string domainName, Int16 imapPort, Int16 ldapPort, string trustedServerName, string trustedServerPswd, bool useSSL, bool verifyCert, int timeOffset)
        {
            m_mmsDetails = new MmsDetails(host, domainName, string.Empty, imapPort, ldapPort, 
                trustedServerName, trustedServerPswd, useSSL, verifyCert, timeOffset);
        }

        /// <summary>
        /// Leaves m_mmsDetails null, so ReadFromRegistry must succeed before Initialise or any
        /// property that reads settings.
        /// </summary>
        public MmsCommsImpl()
        {
        }

        public override void Initialise()
        {
            // Cleared first so that if GetMmsDetails throws, Initialised reports false.
            m_bComposingMessage = m_bInitialised = false;

            // Each call creates fresh COM objects, replacing any from an earlier call.
            m_mmsLdap = new MmsLdapClass();
            m_mmsImap = new MmsImapClass();

            GetMmsDetails();

            m_bInitialised = true;
        }

        /// <summary>
        /// Opens the directory, lets MmsDetails query both clients, then disconnects; connection
        /// failures surface as the wrapped exception from ConnectToDirectory.
        /// </summary>
        public void GetMmsDetails()
        {
            this.ConnectToDirectory();

            m_mmsDetails.GetMmsDetails(m_mmsLdap, m_mmsImap);

            this.DisconnectFromDirectory();
        }

        public void ConnectToDirectory()
        {
            // Does nothing when already connected, so repeated calls do not reconnect.
            if (!ConnectedToDirectory)
            {
                try
                {
                    m_mmsLdap.Connect(m_mmsDetails.HostName, m_mmsDetails.LocalHostDomain, m_mmsDetails.LdapPort, m_mmsDetails.UseSSL,
                        m_mmsDetails.TrustedServerName, m_mmsDetails.TrustedServerPswd, m_mmsDetails.VerifyCert);
                }
                catch (COMException e)
                {
                    string excMsg;
                    // A certificate-verification failure gets the message suggesting a connection
                    // without verification; any other COM error gets the settings message.
                    if (e.Message.Contains(AAM_CERT_NAME_ERROR))
                    {
                        excMsg = string.Format(CONN_ERROR_DFLT_CERT, this.LocalHostDomain, e.Message);
                    }
                    else
                    {
                        excMsg = string.Format(CONN_ERROR_MSG, this.LocalHostDomain, e.Message);
                    }
                    // The error is logged, then rethrown with the COM exception kept as inner;
                    // exceptions other than COMException pass through unlogged.
                    Log.Instance().LogEvent(Severity.Error, string.Empty, excMsg);
                    throw new Exception(excMsg, e);
                }
            }
        }
        
        public void DisconnectFromDirectory() 
        {
            // Does nothing when not connected.
            if (ConnectedToDirectory)
            {
                m_mmsLdap.Disconnect();
            }
        }

        public bool CheckSubscriberExists(string subscriber)
        {
            return m_mmsLdap.CheckSubscriberExists(subscriber);
        }

        public void RetrieveSubscriberList()
        {
            m_mmsLdap.RetrieveSubscriberList();
        }

        public void ReleaseSubscriberList()
        {
            m_mmsLdap.ReleaseSubscriberList();
        }

        public string RetrievePrevailingAudioFormat()
        {
            // For AAM the directory is not queried at all.
            if (this.bIsAAM())
            {
                return AAM_AUDIO_MSG;
            }

            string audioFmt = m_mmsLdap.GetPrevailingAudioFormat();
                // get the preferred format which is after the first white space, 

            int indexOfFirstWhiteSpace = audioFmt.IndexOf(' ');
            // If there is no space, IndexOf returns -1 and the whole string comes back; "abc def
            // ghi" yields "def ghi".
            return audioFmt.Substring(indexOfFirstWhiteSpace + 1);
        }

        public bool bIsAAM()
        {
            // A version whose numeric value exceeds 8 marks the server as AAM.
            if ((int)m_mmsDetails.MmVersion > 8)
            {
                m_bIsAAM = true;
            }
            return m_bIsAAM;
        }

        public string GetUserMailAddress(string ext)
        {
            return m_mmsLdap.GetUserMailAddress(ext);
        }

        public string GetUserFromMailAddress(string mailAddress)
        {
            return m_mmsLdap.GetUserFromMailAddress(mailAddress);
        }

        public void SetRecordedName(string mmext, string path)
        {
            m_mmsLdap.SetRecordedName(mmext, path);
        }

        public long GetMailboxMaxAttachmentSize(string mmext)
        {
            return m_mmsLdap.GetMailboxMaxAttachmentSize(mmext);
        }

        public void SetSubscriberVariable(string ext, string varname, string varvalue)
        {
            m_mmsLdap.SetSubscriberVariable(ext, varname, varvalue);
        }

        public string IsEagEnabled(string mailboxNumber)
        {
            m_mmsLdap.GetMmVersion();
            return m_mmsLdap.GetExtAbsenceGrtEnabled(mailboxNumber);
        }

        public bool GetRecordedName(string mailboxNumber, string mailboxPath)
        {
            // Creates the Greetings subfolder under the mailbox path if missing; the recorded name
            // goes to RecordedName.wav there, and the result comes from the COM call.
            string tmpGreetingsPath = Path.Combine(mailboxPath, "Greetings");
            if (!Directory.Exists(tmpGreetingsPath))
            {
                Directory.CreateDirectory(tmpGreetingsPath);
            }

            string savePath = Path.Combine(tmpGreetingsPath, "RecordedName.wav");
            return m_mmsLdap.GetRecordedName(mailboxNumber, savePath);
        }

        public string[] GetSubscriberList()
        {
            // The COM result is cast to string[], so a value of another type throws
            // InvalidCastException.
            return (string[])m_mmsLdap.GetSubscriberList();
        }

        public string GetUserPassword(string ext)
        {
            return m_mmsLdap.GetUserPassword(ext);
        }

        public long GetMailboxActiveTUI(string ext)
        {
            return m_mmsLdap.GetMailboxActiveTUI(ext);
        }

        public int GetOptionalGreetingRule(string ext, string optionalGreetingNumber)
        {
            return m_mmsLdap.GetOptGreetingRule(ext, optionalGreetingNumber);
        }

        public void ConnectToImapServer()
        {
            // Logs in only when the server allows super-user access and no super-user session
            // exists; otherwise nothing happens, and SelectMailbox logs into each mailbox instead.
            if (m_mmsDetails.IsIMAPSuperUserCapable() && !this.LoggedInAsSuperUser)
            {
                try
                {
                    m_mmsImap.SuperUserLogin(m_mmsDetails.TrustedServerName, m_mmsDetails.TrustedServerPswd, m_mmsDetails.HostName, m_mmsDetails.ImapPort);
                }
                catch (COMException e)
                {
                    // Only the COM message text is carried over; the original is not kept as inner
                    // exception.
                    throw new Exception(string.Format("Could not connect to imap server: {0}", e.Message));
                }
            }
        }

        public void SelectMailbox(MailboxDetails mailboxDetails)
        {
            // Super-user mode selects the mailbox by extension on the existing session. Otherwise
            // it logs in with the mailbox's own extension and password, using the configured host,
            // port and SSL setting.
            if (m_mmsDetails.IsIMAPSuperUserCapable())
            {
                try
                {
                    m_mmsImap.SuperUserSelectMailbox(mailboxDetails.MMExtension);
                }
                catch (COMException e)
                {
                    throw new Exception(string.Format("Could not select mailbox {0}: {1}",
                        mailboxDetails.MMExtension, e.Message));
                }
            }
            else
            {
                try
                {
                    m_mmsImap.ConnectToMailbox(mailboxDetails.MMExtension, mailboxDetails.MMPassword, m_mmsDetails.HostName, m_mmsDetails.ImapPort, m_mmsDetails.UseSSL);
                }
                catch (COMException e)
                {
                    throw new Exception(string.Format("Could not connect to mailbox {0}: {1}",
                        mailboxDetails.MMExtension, e.Message));
                }
            }
        }

        public void CloseMailbox()
        {
            // Takes the same branch as SelectMailbox, decided again by the same capability check,
            // so the two calls must pair up.
            if (m_mmsDetails.IsIMAPSuperUserCapable())
            {
                m_mmsImap.SuperUserUnselectMailbox();
            }
            else
            {
                m_mmsImap.DisconnectFromMailbox();
            }
        }

        public void DisconnectFromImapServer()
        {
            // Only a super-user session is logged out here; per-mailbox connections end in
            // CloseMailbox.
            if (m_mmsDetails.IsIMAPSuperUserCapable() && this.LoggedInAsSuperUser)
            {
                //	Logout from the IMAP server
                m_mmsImap.SuperUserLogout();
            }
        }

        public void ComposeMessage(string dateTime, bool bIsPrivate, bool bIsUrgent, bool bIsMultiPart,
                string mailType, string sender, string source, string recipient, string subject,
                string callerID, bool isLocalSub, bool isNew, bool isNotified)
        {
            // The flag is set only after the COM call returns, so if ComposeMessage throws,
            // composing stays off.
            if (!m_bComposingMessage)
            {
                // AAM uses the 'notified' value, 'new' is ignored, MM uses the 'new' value, 'notified' is ignored
                bool aamNotified = this.bIsAAM() ? isNotified : isNew;
                m_mmsImap.ComposeMessage(dateTime, bIsPrivate, bIsUrgent, bIsMultiPart,
                       mailType, sender, source, recipient, subject, callerID, isLocalSub, isNew, aamNotified);
                m_bComposingMessage = true;
            }
            else
            {
                throw new Exception("Cannot compose a new mail message.");
            }
        }

        public void InsertVoiceMessageComponent(string filePath)
        {
            m_mmsImap.InsertVoiceMessageComponent(filePath);
        }

        public void InsertBodyTextComponent(string filePath)
        {
            m_mmsImap.InsertBodyTextComponent(filePath);
        }

        public void InsertFaxComponent(string filePath)
        {
            m_mmsImap.InsertFaxComponent(filePath);
        }

        public void AddAttachment(string filePath)
        {
            m_mmsImap.AddAttachment(filePath);
        }

        public void AppendMessage()
        {
            // The discard after appending clears the composed message and the flag. If
            // AppendMessage throws, the flag stays set, and the caller must call DiscardMessage
            // before composing again.
            m_mmsImap.AppendMessage();
            DiscardMessage();
        }

        public void AppendGreetingToMailbox(string filepath, GREETING_TYPE gt)
        {
            m_mmsImap.AppendGreetingToMailbox(filepath, gt);
        }

        public void DiscardMessage()
        {
            m_mmsImap.DiscardMessage();
            m_bComposingMessage = false;
        }

        public void SendNoOperation()
        {
            //	Send No Operation, keeps connection alive
            m_mmsImap.SendNoOperation();
        }

        public string GetMailboxProperties()
        {
            return m_mmsImap.GetMailboxProperties();
        }

        public void SetMailboxProperties(string mailboxProperties)
        {
            m_mmsImap.SetMailboxProperties(mailboxProperties);
        }

        public string GetGreetingRules()
        {
            // Returns null without contacting the server, so callers must handle null.
            return null;
        }

        public void SetGreetingRules(string greetingRules)
        {
            m_mmsImap.SetGreetingRules(greetingRules);
        }

        public int RetrieveMailboxMessages(string mailboxDirPath, MailboxFilter mfilter)
        {
            return m_mmsImap.RetrieveMailboxMessages(mailboxDirPath, mfilter);
        }

        public int RetrieveMailboxGreetings(string mailboxDirPath, MailboxFilter mfilter)
        {
            return m_mmsImap.RetrieveMailboxGreetings(mailboxDirPath, mfilter);
        }

        public int[] RetrieveMailboxMessageSizeList(MailboxFilter mfilter)
        {
            // The COM result is cast to int[]; a value of another type throws
            // InvalidCastException.
            return (int[])m_mmsImap.RetrieveMailboxMessageSizeList(mfilter);
        }

        public int[] RetrieveMailboxGreetingSizeList(MailboxFilter mfilter)
        {
            return (int[])m_mmsImap.RetrieveMailboxGreetingSizeList(mfilter);
        }


        public bool ConnectedToDirectory
        {
            get
            {
                // These connection properties call the COM objects directly, so before Initialise
                // they throw NullReferenceException.
                return m_mmsLdap.IsConnected();
            }
        }

        public bool ConnectedToMailbox
        {
            get
            {
                return m_mmsImap.IsConnectedToMailbox();
            }
        }

        public override string ConnectionType
        {
            get
            {
                return m_mmsDetails.UseSSL ? CONN_TYPE_SSL : CONN_TYPE_TCP;
            }
        }

        public override string HostName
        {
            get
            {
                return m_mmsDetails.HostName;
            }
        }

        public bool Initialised
        {
            get
            {
                return m_bInitialised;
            }
        }

        public override string LocalHostDomain
        {
            get
            {
                return m_mmsDetails.LocalHostDomain;
            }
        }

        public override string DomainAlias
        {
            get
            {
                return m_mmsDetails.DomainAlias;
            }
        }


        public bool LoggedInAsSuperUser
        {
            get
            {
                return m_mmsImap.IsLoggedInAsSuperUser();
            }
        }

        public MmsDetails MMDetails
        {
            get
            {
                return m_mmsDetails;
            }
        }

        public MM_VERSION MmVersion
        {
            get
            {
                return m_mmsDetails.MmVersion;
            }
        }

        public string MmVersionString
        {
            get
            {
                // Enum.GetName returns null when the version value is not a defined MM_VERSION
                // member.
                return Enum.GetName(typeof(MM_VERSION), m_mmsDetails.MmVersion);
            }
        }

        public string PostmasterMailbox
        {
            get
            {
                return m_mmsDetails.PostmasterMailbox;
            }
        }

        public int TimeOffsetLocalMM
        {
            get
            {
                return m_mmsDetails.TimeOffset;
            }
        }

        public override List<string> Greetings
        {
            get { return m_Greeting; }
            set { m_Greeting = value; }
        }
        public override int CustomGreetings
        {
            get { return m_CustomGreetings; }
            set { m_CustomGreetings = value; }
        }

        public override void WriteToRegistry(RegistryKey regKey)
        {
            // All settings except the trusted-server password are stored as they are.
            regKey.SetValue(REG_SUBKEY_HOST, m_mmsDetails.HostName, RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_USE_SSL, m_mmsDetails.UseSSL, RegistryValueKind.DWord);
            regKey.SetValue(REG_SUBKEY_VERIFY_CERT, m_mmsDetails.VerifyCert, RegistryValueKind.DWord);
            regKey.SetValue(REG_SUBKEY_IMAP_PORT, m_mmsDetails.ImapPort, RegistryValueKind.DWord);
            regKey.SetValue(REG_SUBKEY_LDAP_PORT, m_mmsDetails.LdapPort, RegistryValueKind.DWord);
            regKey.SetValue(REG_SUBKEY_DOMAIN, m_mmsDetails.LocalHostDomain, RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_DOMAIN_ALIAS, m_mmsDetails.DomainAlias, RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_TRUSTED_SERVER, m_mmsDetails.TrustedServerName, RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_TIME_DIFFERENCE, m_mmsDetails.TimeOffset, RegistryValueKind.DWord);
            // The password is encrypted before storing, and ReadFromRegistry decrypts it with the
            // same Crypto class.
            Crypto cr = new Crypto(); 
            string encryptedString;
            cr.Encrypt(m_mmsDetails.TrustedServerPswd, out encryptedString);
            regKey.SetValue(REG_SUBKEY_TS_PSWD,encryptedString, RegistryValueKind.String);

            base.WriteToRegistry(regKey);
        }

        public override bool ReadFromRegistry(RegistryKey regKey)
        {
            string host = (string)regKey.GetValue(REG_SUBKEY_HOST, string.Empty);
            // A missing or empty host returns false and leaves m_mmsDetails unchanged.
            if (host != string.Empty)
            {
                string domain = (string)regKey.GetValue(REG_SUBKEY_DOMAIN);
                string domainAlias = (string)regKey.GetValue(REG_SUBKEY_DOMAIN_ALIAS, string.Empty);
                string trustedServerName = (string)regKey.GetValue(REG_SUBKEY_TRUSTED_SERVER);
                string trustedServerPswd = null;
                Crypto cr = new Crypto();
                string regPassword = (string)regKey.GetValue(REG_SUBKEY_TS_PSWD);
                // A missing password stays null, and a failed decryption gives an empty string
                // instead of an exception.
                if (regPassword != null)
                {
                    string decryptedString;
                    try
                    {
                        cr.Decrypt(regPassword, out decryptedString);
                    }
                    catch (Exception)
                    {
                        decryptedString = string.Empty;
                    }
                    trustedServerPswd = decryptedString;
                }

                // Values are expected as DWORDs; the (int) cast throws InvalidCastException if one
                // was stored as another kind.
                bool useSSL = (int)regKey.GetValue(REG_SUBKEY_USE_SSL, 0) != 0;
                bool verifyCert = (int)regKey.GetValue(REG_SUBKEY_VERIFY_CERT, 0) != 0;
                // The Int16 cast is unchecked by default, so a stored port of 40000 would become
                // -25536.
                Int16 imapPort = (Int16)(int)regKey.GetValue(REG_SUBKEY_IMAP_PORT, useSSL? DEFAULT_IMAP_SSL_PORT : DEFAULT_IMAP_PORT);
                Int16 ldapPort = (Int16)(int)regKey.GetValue(REG_SUBKEY_LDAP_PORT, useSSL? DEFAULT_LDAP_SSL_PORT : DEFAULT_LDAP_PORT);
                int timeOffset = (int)regKey.GetValue(REG_SUBKEY_TIME_DIFFERENCE, DEFAULT_TIME_DIFFERENCE);
                // Replaces the previous settings entirely; Initialise must run afterwards to
                // connect with them.
                m_mmsDetails = new MmsDetails(host, domain, domainAlias, imapPort, ldapPort,
                    trustedServerName, trustedServerPswd, useSSL, verifyCert, timeOffset);

                base.ReadFromRegistry(regKey);

                return true;
            }

            return false;
        }
    }
}
