/*
 * Describes a messaging system reached locally through subscriber table files. It keeps the domain
 * name and alias, plus the project, system and config names that locate the table, and saves them
 * with the greeting settings in a registry key. Initialise reads the table and builds a map from
 * email address to mailbox name. GetMailbox answers lookups from that map and retries under the
 * other domain when an address uses the domain name or alias. The names must come from the
 * constructor or a successful ReadFromRegistry before Initialise runs. Initialise must run before
 * GetMailbox; until then the map is empty and every lookup returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Win32;

using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public class MmsLocalImpl : SourceSystemIf
    {
        public MmsLocalImpl(string domainName, string domainAlias, string project, string mmSystem, string config)
        {
            m_domainName = domainName;
            m_domainAlias = domainAlias;
            m_project = project;
            m_mmSystem = mmSystem;
            m_config = config;
        }

        /// <summary>
        /// Leaves every name field null; they must be filled, for example by ReadFromRegistry,
        /// before Initialise or HostName use them.
        /// </summary>
        public MmsLocalImpl()
        {
        }

        /// <summary>
        /// Rebuilds the address-to-mailbox map from the subscriber table. The "mms subscriber"
        /// table is preferred; if its file is missing, the "msg user" table is used instead and is
        /// the one named in the empty-table message. If neither file exists, the path stays empty
        /// and Load is called with it.
        /// </summary>
        public override void Initialise()
        {
            string subscriberTablePath = "";
            string subscriberTableDesc = "mms subscriber";
            // Get the subscriber table
            string mmSubscriberTablePath = ConfigUtility.GetSubscriberTablePath(new string[]{m_project, m_mmSystem, m_config, "mms subscriber"});
            string msgUserTablePath = ConfigUtility.GetSubscriberTablePath(new string[]{m_project, m_mmSystem, m_config, "msg user"});
            if (System.IO.File.Exists(mmSubscriberTablePath))
            {
                subscriberTablePath = mmSubscriberTablePath;
            }
            else if (System.IO.File.Exists(msgUserTablePath))
            {
                subscriberTablePath = msgUserTablePath;
                subscriberTableDesc = "msg user";
            }

            TableRecords      records    = new TableRecords();
			// Only the load error's message is kept, with the system details appended so that the
			// message names the configuration that failed.
			try
			{
				records.Load(subscriberTablePath);
			}
			catch( Exception e )
			{
				throw new Exception( e.Message + GetSystemDetails() );
			}

            // An empty table is treated as an error rather than producing an empty map.
            if (records.Count == 0)
            {
                throw new Exception(string.Format("{0} table is empty. {1}", subscriberTableDesc, GetSystemDetails()));
            }

            // Cleared so that calling Initialise again replaces the earlier entries instead of
            // adding to them; without this, a repeat call would hit the duplicate check on every
            // address.
            m_addressMailboxMap.Clear();

            // Loop through the records
            foreach (PVN.TableRecord record in records)
            {
                // The record's email field is the key. When it is empty, the mailbox name field is
                // used instead, so a subscriber with no email address is keyed by its mailbox
                // name.
                string mailmessageAddress = record.Get(Field.GetFid("55ff01"));
                if (string.IsNullOrEmpty(mailmessageAddress))
                {
                    mailmessageAddress = record.Get(Field.GetFid("02ff01"));
                }

                // Keys must be unique. A second record with the same address, or with no address
                // and the same mailbox name, aborts the whole load and leaves the map holding only
                // the records added so far.
                if (m_addressMailboxMap.ContainsKey(mailmessageAddress))
                {
                    string mailbox = record.Get(Field.GetFid("02ff01"));
                    throw new Exception("Multiple subscribers have the same email address:\n" + 
                                         mailmessageAddress + 
                                         "\nEmail addresses must be unique." +
                                         GetSystemDetails());
                }
                string name = record.Get(Field.GetFid("02ff01"));
                m_addressMailboxMap.Add(mailmessageAddress, name);
            }
        }

        /// <summary>
        /// Greeting values are written only when the list is set, by index 0 to 15 in the same
        /// order that ReadFromRegistry reads them, so the list needs at least 16 entries. The
        /// custom greeting value is stored as decimal text, and the base class writes its own
        /// values last.
        /// </summary>
        public override void WriteToRegistry(RegistryKey regKey)
        {
            regKey.SetValue(REG_DOMAIN_NAME, m_domainName, RegistryValueKind.String);
            regKey.SetValue(REG_DOMAIN_ALIAS, m_domainAlias, RegistryValueKind.String);
            regKey.SetValue(REG_PROJECT, m_project, RegistryValueKind.String);
            regKey.SetValue(REG_MMSYSTEM, m_mmSystem, RegistryValueKind.String);
            regKey.SetValue(REG_CONFIG, m_config, RegistryValueKind.String);
            if (m_Greeting != null)
            {
                regKey.SetValue(REG_INTERNAL_PERSONAL, m_Greeting[0], RegistryValueKind.String);
                regKey.SetValue(REG_EXTERNAL_PERSONAL, m_Greeting[1], RegistryValueKind.String);
                regKey.SetValue(REG_INTERNAL_BUSY, m_Greeting[2], RegistryValueKind.String);
                regKey.SetValue(REG_EXTERNAL_BUSY, m_Greeting[3], RegistryValueKind.String);
                regKey.SetValue(REG_INTERNAL_UNAVAILABLE, m_Greeting[4], RegistryValueKind.String);
                regKey.SetValue(REG_EXTERNAL_UNAVAILABLE, m_Greeting[5], RegistryValueKind.String);
                regKey.SetValue(REG_IN_OFFICE, m_Greeting[6], RegistryValueKind.String);
                regKey.SetValue(REG_AT_LUNCH, m_Greeting[7], RegistryValueKind.String);
                regKey.SetValue(REG_AT_HOME, m_Greeting[8], RegistryValueKind.String);
                regKey.SetValue(REG_MEETING, m_Greeting[9], RegistryValueKind.String);
                regKey.SetValue(REG_AWAY_ON_BUSINESS, m_Greeting[10], RegistryValueKind.String);
                regKey.SetValue(REG_VACATION, m_Greeting[11], RegistryValueKind.String);
                regKey.SetValue(REG_EXTENDED_ABSENSE, m_Greeting[12], RegistryValueKind.String);
                regKey.SetValue(REG_TEMP_LOCATION, m_Greeting[13], RegistryValueKind.String);
                regKey.SetValue(REG_MOBILE, m_Greeting[14], RegistryValueKind.String);
                regKey.SetValue(REG_REMOTE_OFFICE, m_Greeting[15], RegistryValueKind.String);
                regKey.SetValue(REG_CUSTOM_GREETING_MAP, m_CustomGreetings.ToString(), RegistryValueKind.String);
            }
            base.WriteToRegistry(regKey);
        }

        /// <summary>
        /// When no domain name is stored, returns false and changes nothing but the domain name;
        /// that value alone marks a saved local configuration. Otherwise every missing value reads
        /// as an empty string, and the base class reads its own values only on this path.
        /// </summary>
        public override bool ReadFromRegistry(RegistryKey regKey)
        {
            m_domainName = (string)regKey.GetValue(REG_DOMAIN_NAME, string.Empty);

            if (m_domainName != string.Empty)
            {
                m_domainAlias = (string)regKey.GetValue(REG_DOMAIN_ALIAS, string.Empty);
                m_project = (string)regKey.GetValue(REG_PROJECT, string.Empty);
                m_mmSystem = (string)regKey.GetValue(REG_MMSYSTEM, string.Empty);
                m_config = (string)regKey.GetValue(REG_CONFIG, string.Empty);
                m_Greeting = new List<string>();
                m_Greeting.Add((string)regKey.GetValue(REG_INTERNAL_PERSONAL, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_EXTERNAL_PERSONAL, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_INTERNAL_BUSY, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_EXTERNAL_BUSY, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_INTERNAL_UNAVAILABLE, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_EXTERNAL_UNAVAILABLE, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_IN_OFFICE, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_AT_LUNCH, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_AT_HOME, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_MEETING, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_AWAY_ON_BUSINESS, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_VACATION, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_EXTENDED_ABSENSE, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_TEMP_LOCATION, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_MOBILE, string.Empty));
                m_Greeting.Add((string)regKey.GetValue(REG_REMOTE_OFFICE, string.Empty));
                // Convert.ToInt32 parses the decimal text written by WriteToRegistry, so "5" gives
                // 5, and it turns a missing value (null) into 0.
                m_CustomGreetings = Convert.ToInt32(regKey.GetValue(REG_CUSTOM_GREETING_MAP));
                base.ReadFromRegistry(regKey);

                return true;
            }
            return false;
        }

        public string GetMailbox(string mailAddress)
        {
            if (m_addressMailboxMap.ContainsKey(mailAddress))
            {
                return m_addressMailboxMap[mailAddress];
            }
            else
            {
                string domain = AddressUtility.GetDomainComponentOfMailAddress(mailAddress);
                if (domain != m_domainName &&
                        domain != m_domainAlias)
                {
                    return string.Empty;
                }
                // If we're here, we've got a valid domain - try to look for an alternate address and resolve that
                string checkDomain = (domain == m_domainName) ? m_domainAlias : m_domainName;

                string user = AddressUtility.GetUserComponentOfMailAddress(mailAddress);

                string checkAddress = string.Format("{0}@{1}", user, checkDomain);

                if (m_addressMailboxMap.ContainsKey(checkAddress))
                {
                    return m_addressMailboxMap[checkAddress];
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Appended to Initialise error messages so that each one names the domain, project, system
        /// and config involved; it starts with two line breaks to set it apart from the message.
        /// </summary>
        protected string GetSystemDetails()
        {
            return string.Format("\n\nMessaging System Details:\nDomain Name: {0}\nProject: {1}\nMessaging System: {2}\nConfig: {3}\n",
                    m_domainName,
                    m_project,
                    m_mmSystem,
                    m_config
                    );
        }

        // Private members
        private string m_domainName;
        private string m_domainAlias;
        private string m_project;
        private string m_mmSystem;
        private string m_config;

        /// <summary>
        /// Filled only by Initialise. Keys are email addresses, or mailbox names for records
        /// without an address, and values are mailbox names.
        /// </summary>
        private Dictionary<string, string> m_addressMailboxMap =
                                new Dictionary<string, string>();

        /// <summary>
        /// Sixteen greeting strings in the fixed order used by ReadFromRegistry and
        /// WriteToRegistry; while this is null, no greeting values are written.
        /// </summary>
        private List<string> m_Greeting;
        /// <summary>
        /// Saved and restored as a plain integer; this class does not interpret its value.
        /// </summary>
        private int m_CustomGreetings;

        // Registry stuff
        public const string CONN_TYPE = "LOCAL";
        /// <summary>
        /// Registry value names under the key passed to WriteToRegistry and ReadFromRegistry.
        /// Renaming one means values saved under the old name read back as empty.
        /// </summary>
        private const string REG_DOMAIN_NAME = "DomainName";
        private const string REG_DOMAIN_ALIAS = "DomainAlias";
        private const string REG_PROJECT = "Project";
        private const string REG_MMSYSTEM = "MMSystem";
        private const string REG_CONFIG = "Config";
        private const string REG_EXTERNAL_PERSONAL = "ExternalPersonal";
        private const string REG_INTERNAL_PERSONAL = "InternalPersonal";
        private const string REG_EXTERNAL_BUSY = "ExternalBusy";
        private const string REG_INTERNAL_BUSY = "InternalBusy";
        private const string REG_EXTERNAL_UNAVAILABLE = "ExternalUnavailable";
        private const string REG_INTERNAL_UNAVAILABLE = "InternalUnavailable";
        private const string REG_IN_OFFICE = "InOfc";
        private const string REG_AT_LUNCH = "AtLunch";
        private const string REG_AT_HOME = "AtHome";
        private const string REG_MEETING = "Meeting";
        private const string REG_AWAY_ON_BUSINESS = "AwayOnBusiness";
        private const string REG_VACATION = "Vacation";
        private const string REG_EXTENDED_ABSENSE = "ExtendedAbsence";
        private const string REG_TEMP_LOCATION = "TempLoc";
        private const string REG_MOBILE = "Mobile";
        private const string REG_REMOTE_OFFICE = "RemoteOfc";
        private const string REG_CUSTOM_GREETING_MAP = "CustomGreetingMap";
        private const string REG_NONE = "None";


        // Accessor functions
        public override string HostName
        {
            get
            {
                // The host name is the domain name up to its first dot: "alpha.local" gives
                // "alpha", and a name without a dot is returned whole.
                int firstDot = m_domainName.IndexOf('.');
                if (firstDot == -1)
                {
                    return m_domainName;
                }
                else
                {
                    return m_domainName.Substring(0, firstDot);
                }
            }
        }

        public override string ConnectionType 
        {
            get
            {
                return CONN_TYPE;
            }
        }

        public override string LocalHostDomain
        {
            get { return m_domainName; }
        }

        public override string DomainAlias
        {
            get { return m_domainAlias; }
        }

        public override List<string> Greetings
        {
            get { return m_Greeting; }
            // The setter replaces the list without copying or checking it, so the caller must
            // supply all sixteen entries before WriteToRegistry indexes them.
            set { m_Greeting = value; }
        }

        public string PVNProject
        {
            get { return m_project; }
        }

        public string PVNMMSystem
        {
            get { return m_mmSystem; }
        }

        public string PVNConfig
        {
            get { return m_config; }
        }

        public override int CustomGreetings
        {
            get { return m_CustomGreetings; }
            set { m_CustomGreetings = value; }
        }
    }
}
