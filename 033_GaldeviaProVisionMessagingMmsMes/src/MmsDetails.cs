/*
 * Holds the connection settings for a messaging system and the details later read back from it
 * over LDAP. The constructor stores the host, ports, trusted-server name and password, SSL flags
 * and time offset exactly as given. GetMmsDetails then fills in the postmaster address and the
 * system version, passes the version to the IMAP object and may replace the domain alias. The
 * properties only read these fields, so PostmasterMailbox and MmVersion keep their defaults until
 * GetMmsDetails has been called.
 */
using System;

using Galdevia.ProVision.Common.CommonData;
using MMSIMAPCOM;
using System.Runtime.Remoting;
using System.Windows.Forms;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public class MmsDetails
    {
        public MmsDetails(string host, string domainName, string domainAlias, short imapPort, short ldapPort,
                          string trustedServerName, string trustedServerPswd, bool useSSL, bool verifyCert,
                          int timeOffset)
        {
            m_imapPort = imapPort;
            m_ldapPort = ldapPort;
            m_strHost = host;
            m_localHostDomain = domainName;
            m_domainAlias = domainAlias;
            m_strTSPassword = trustedServerPswd;
            m_bUseSSL = useSSL;
            m_bVerifyCert = verifyCert;
            m_strTrustedServer = trustedServerName;
            m_timeOffset = timeOffset;
            
        }

        /// <summary>
        /// True only when SSL is on and the parsed version is at least 4.0; before GetMmsDetails
        /// sets the version, this check uses the enum's default value.
        /// </summary>
        public bool IsIMAPSuperUserCapable()
        {
            return m_bUseSSL && (m_mmVersion >= MM_VERSION.VERSION_4_0);
        }

        public void GetMmsDetails(MMSLDAPCOM.MmsLdap ldap, MmsImap imap)
        {
            // Get the email address of the postmaster
            m_mmsPostMasterMailbox = ldap.GetPostMasterMailAddress();

            // Get the Messaging System version.
            string mmVersion = ldap.GetMmVersion();
            // The version is stored and passed to the IMAP object before any check below, so both
            // keep it even when a later check throws.
            m_mmVersion = GetMmVersionFromString(mmVersion);
            imap.SetMmVersion(m_mmVersion);

            // Get the local host domainName
            string domainName = ldap.GetHostDomain();

            // If the domain retrieved from the MMSLDAPCOM.dll user server is different
            // to that stored in the registry, then the Domain Alias in MM is different
            // to the local host domain name.
            if (domainName != m_localHostDomain)
            {
                // The configured local domain keeps its value; only the alias takes the LDAP
                // domain, so LocalHostDomain and DomainAlias then differ.
                m_domainAlias = domainName;
            }

            // This runs before the empty-field test, so a pre-3.0 system reports the version error
            // even when the LDAP fields are also empty.
            if (m_mmVersion < MM_VERSION.VERSION_3_0)
            {
                throw new Exception("The MM system you are using is a pre R3.0 system." +
                    "\nThe Messaging Sender tool only supports MM R3.0 and subsequent releases.");
            }

            // The configured local domain is tested here, not the domain that LDAP returned.
            if (m_mmsPostMasterMailbox == string.Empty ||
                     m_localHostDomain == string.Empty)
            {
                throw new ServerException("Could not retrieve required fields from the LDAP server.\n" +
                                    "This may indicate that the setup of the Msg system is incomplete\nor incorrect.");
            }
        }

        /// <summary>
        /// Maps the version string to MM_VERSION by its position in MM_VERSION_MAP, so the table's
        /// order has to line up with the enum's numbering. An exact match wins first: "6.3.1"
        /// returns index 12 even though it does not parse as a float. A string that is not listed
        /// but parses as a number, such as "8.0", falls back to MM_DEFAULT_VERSION. Anything else,
        /// such as "abc", gives UNKNOWN.
        /// </summary>
        private  MM_VERSION GetMmVersionFromString(string strVersion)
        {
            float dummyFloat;
            System.Globalization.CultureInfo currCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The thread culture is set to invariant for the parse so that "." counts as the
            // decimal separator whatever the user's locale, and it is restored right after.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            bool bIsVersionNumber = float.TryParse(strVersion, out dummyFloat);
            System.Threading.Thread.CurrentThread.CurrentCulture = currCulture;

            for (int i = 0; i < MM_VERSION_MAP.Length; i++)
            {
                if (strVersion == MM_VERSION_MAP[i])
                {
                    return (MM_VERSION)i;
                }
            }

            if (!bIsVersionNumber)
            {
                return MM_VERSION.UNKNOWN;
            }
            return MM_DEFAULT_VERSION;
        }

        // Private members
        private static string[] MM_VERSION_MAP = new string[]
                        {
                         "1.0", "1.1",
                         "2.0",
                         "3.0", "3.1",
                         "4.0",
                         "5.0", "5.1", "5.2",
                         "6.1", "6.2", "6.3", "6.3.1",
                         "6.3.2", "6.3.3",
                         "7.0", "7.1", "7.2"
                        };

        /// <summary>
        /// Used for numeric version strings that are not in the table, so unlisted releases are
        /// treated as 3.0.
        /// </summary>
        const MM_VERSION MM_DEFAULT_VERSION = MM_VERSION.VERSION_3_0;


        short m_imapPort;
        short m_ldapPort;
        int   m_timeOffset;

        string m_strHost;
        string m_domainAlias = string.Empty;
        string m_strTSPassword;
        bool m_bUseSSL;
        bool m_bVerifyCert;
        string m_strTrustedServer;
        string m_mmsPostMasterMailbox;
        string m_localHostDomain;

        /// <summary>
        /// Set only by GetMmsDetails.
        /// </summary>
        MM_VERSION m_mmVersion;


        public string HostName
        {
            get { return m_strHost; }
        }
        public short ImapPort
        {
            get { return m_imapPort; }
        }
        public short LdapPort
        {
            get { return m_ldapPort; }
        }
        public int TimeOffset
        {
            get { return m_timeOffset; }
        }
        public string TrustedServerName
        {
            get { return m_strTrustedServer; }
        }
        public string TrustedServerPswd
        {
            get { return m_strTSPassword; }
        }
        public bool UseSSL
        {
            get { return m_bUseSSL; }
        }
        public bool VerifyCert
        {
            get { return m_bVerifyCert; }
        }
        public string PostmasterMailbox
        {
            get { return m_mmsPostMasterMailbox; }
        }
        public string LocalHostDomain
        {
            get{ return m_localHostDomain; }
        }
        public string DomainAlias
        {
            get { return m_domainAlias; }
        }
        public MMSIMAPCOM.MM_VERSION MmVersion
        {
            get { return m_mmVersion; }
        }
    }

}
