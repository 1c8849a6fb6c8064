/*
 * Connects to a Galdevia Messaging system through its local user tables and maps subscriber email
 * addresses to mailbox numbers. Settings (domain name, alias, project, system, config, company)
 * come either from the full constructor or from ReadFromRegistry. WriteToRegistry stores them
 * under the same value names, along with sixteen greeting strings and the custom greeting value.
 * Initialise must run after the settings are in place: it reads the company table to find the
 * company id, then reads the user table to fill the address-to-mailbox map. GetMailbox answers
 * lookups from that map, and also tries the same user part under the other of the domain name and
 * alias.
 */
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using PVN;
namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// Local connection implementation which uses Galdevia Messaging user table information.
    /// </summary>
    public class OLLocalImpl : SourceSystemIf
    {
        #region Fields
        /// <summary>
        /// AvaMsg domain name
        /// </summary>
        private string m_domainName;
        /// <summary>
        /// AvaMsg domain alias name
        /// </summary>
        private string m_domainAlias;
        /// <summary>
        /// Project
        /// </summary>
        private string m_project;
        /// <summary>
        /// Galdevia Messaging system
        /// </summary>
        private string m_avmSystem;
        /// <summary>
        /// Config
        /// </summary>
        private string m_config;
        /// <summary>
        /// Company
        /// </summary>
        private string m_company;
        /// <summary>
        /// Mapping between AvM mail addresses and subscriber mailboxes
        /// </summary>
        private Dictionary<string, string> m_addressMailboxMap = new Dictionary<string, string>();
        /// <summary>
        /// Subscriber greetings
        /// </summary>
        private System.Collections.Generic.List<String> m_Greeting;
        /// <summary>
        /// Whether Subscriber has custom greeting or Not
        /// </summary>
        private int m_CustomGreetings;
        /// <summary>
        /// Registry value names shared by WriteToRegistry and ReadFromRegistry; both methods must
        /// use the same name for each setting, so changing a name here changes which stored value
        /// is found on the next read.
        /// </summary>
        private const string REG_AVM_DOMAIN_NAME = "DomainName";
        private const string REG_AVM_DOMAIN_ALIAS = "DomainAlias";
        private const string REG_AVM_PROJECT = "Project";
        private const string REG_AVMSYSTEM = "AVMSystem";
        private const string REG_AVM_CONFIG = "Config";
        private const string REG_AVM_COMPANY = "Compnay";
        /// <summary>
        /// The sixteen greeting names pair with m_Greeting positions 0 to 15 in the order used by
        /// WriteToRegistry and ReadFromRegistry, not in the order declared here; for example, index
        /// 0 is internal personal and index 1 is external personal.
        /// </summary>
        private const string REG_AVM_EXTERNAL_PERSONAL = "ExternalPersonal";
        private const string REG_AVM_INTERNAL_PERSONAL = "InternalPersonal";
        private const string REG_AVM_EXTERNAL_BUSY = "ExternalBusy";
        private const string REG_AVM_INTERNAL_BUSY = "InternalBusy";
        private const string REG_AVM_EXTERNAL_UNAVAILABLE = "ExternalUnavailable";
        private const string REG_AVM_INTERNAL_UNAVAILABLE = "InternalUnavailable";
        private const string REG_AVM_IN_OFFICE = "InOfc";
        private const string REG_AVM_AT_LUNCH = "AtLunch";
        private const string REG_AVM_AT_HOME = "AtHome";
        private const string REG_AVM_MEETING = "Meeting";
        private const string REG_AVM_AWAY_ON_BUSINESS = "AwayOnBusiness";
        private const string REG_AVM_VACATION = "Vacation";
        private const string REG_AVM_EXTENDED_ABSENSE = "ExtendedAbsence";
        private const string REG_AVM_TEMP_LOCATION = "TempLoc";
        private const string REG_AVM_MOBILE = "Mobile";
        private const string REG_AVM_REMOTE_OFFICE = "RemoteOfc";
        /// <summary>
        /// Holds m_CustomGreetings as its decimal string form, so an int round-trips through a
        /// string registry value.
        /// </summary>
        private const string REG_AVM_CUSTOM_GREETING_MAP = "CustomGreetingMap";
        private const string REG_AVM_NONE = "None";
        #endregion Fields
        #region Constructor
        /// <summary>
        /// Stores the settings only; no table is read until Initialise is called.
        /// </summary>
        public OLLocalImpl(string domainName, string domainAlias, string project, string avmSystem, string config, string company)
        {
            this.m_domainName = domainName;
            this.m_domainAlias = domainAlias;
            this.m_project = project;
            this.m_avmSystem = avmSystem;
            this.m_config = config;
            this.m_company = company;


        }
        /// <summary>
        /// Leaves all string settings and the greeting list null, so ReadFromRegistry should
        /// succeed before the settings are used; HostName, for one, calls IndexOf on the domain
        /// name and would throw on null.
        /// </summary>
        public OLLocalImpl()
        {

        }
        /// <summary>
        /// Returned by ConnectionType as the identifier of this source system kind.
        /// </summary>
        public const string AVM_CONN_TYPE = "AVMLOCAL";
        #endregion Constructor
        #region Methods - Overrides
        /// <summary>
        /// Initalise the Source System
        /// </summary>
        public override void Initialise()
        {
            string tablePath = "";
            string tableName = "avm company";
            // The path is built from project, system and config plus the table name, and is used
            // only if the file exists.
            string temp = ConfigUtility.GetAvMUserTablePath(new string[] { this.m_project, this.m_avmSystem, this.m_config, "avm company" });
            if (File.Exists(temp))
            {
                tablePath = temp;
            }
            TableRecords tableRecords = new TableRecords();
            try
            {
                // A load failure is rethrown with the original message followed by the system
                // details, so the error text shows which project, system and config were in use.
                tableRecords.Load(tablePath);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + GetSystemDetails());
            }
            // An empty table is treated as an error, because no company could be matched in it.
            if (tableRecords.Count == 0)
            {
                throw new Exception(string.Format("{0} table is empty. {1}", tableName, GetSystemDetails()));
            }

            //Find company
            string companyId = "";
            // Linear scan where the first record whose field equals m_company (an ordinal,
            // case-sensitive string.Equals) supplies the id; later matches are ignored.
            foreach (TableRecord tableRecord in tableRecords)
            {
                string tempCompany = tableRecord.Get(Field.GetFid("40ff02"));
                if (!string.IsNullOrEmpty(tempCompany) && tempCompany.Equals(this.m_company))
                {
                    companyId = tableRecord.Get(Field.GetFid("40ff00"));
                    break;
                }
            }
            // Ends here both when no record matched and when the matching record's id field is
            // empty.
            if (string.IsNullOrEmpty(companyId))
            {
                throw new Exception(String.Format("Company '{0}' not found in {1} table.", this.m_company, tableName));
            }

            //Read email addresses in the company for mapping
            tableName = "avm user";
            string temp1 = ConfigUtility.GetAvMUserTablePath(new string[] { this.m_project, this.m_avmSystem, this.m_config, "avm user" });
            if (File.Exists(temp1))
            {
                tablePath = temp1;
            }
            tableRecords = new TableRecords();
            try
            {
                tableRecords.Load(tablePath);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + GetSystemDetails());
            }
            if (tableRecords.Count == 0)
            {
                throw new Exception(string.Format("{0} table is empty. {1}", tableName, GetSystemDetails()));
            }
            // Cleared first so that a repeated Initialise rebuilds the map; otherwise every
            // address already present would trip the duplicate check below.
            this.m_addressMailboxMap.Clear();
            foreach (TableRecord tableRecord in tableRecords)
            {
                // Only users whose company id field equals the id found above are mapped, and
                // records with an empty email are skipped.
                string tempCompanyId = tableRecord.Get(Field.GetFid("10ff00"));
                if (!string.IsNullOrEmpty(tempCompanyId) && tempCompanyId.Equals(companyId))
                {
				    string tempEmail = tableRecord.Get(Field.GetFid("10ff09"));
				    if (!string.IsNullOrEmpty(tempEmail))
				    {
					    // Keys use the dictionary's default comparer, which is ordinal and
					    // case-sensitive, so two addresses that differ only in letter case are
					    // both accepted; an exact repeat aborts Initialise.
					    if (this.m_addressMailboxMap.ContainsKey(tempEmail))
					    {
                            throw new Exception("Multiple subscribers have the same email address:\n" + tempEmail + "\nEmail addresses must be unique." + GetSystemDetails());
					    }
				        // The mailbox value is stored as read, and GetMailbox returns it
				        // unchanged.
				        string tempMailbox = tableRecord.Get(Field.GetFid("10ff01"));
					    this.m_addressMailboxMap.Add(tempEmail, tempMailbox);
				    }
                }
            }
        }
        /// <summary>
        /// Write to  the windows registry.
        /// </summary>
        /// <param name="regKey">Registry key</param>
        public override void WriteToRegistry(RegistryKey regKey)
        {
            // Every setting is written as a string; RegistryKey.SetValue rejects a null value, so
            // each field must be set first, which the default constructor does not do.
            regKey.SetValue(OLLocalImpl.REG_AVM_DOMAIN_NAME, this.m_domainName, RegistryValueKind.String);
            regKey.SetValue(OLLocalImpl.REG_AVM_DOMAIN_ALIAS, this.m_domainAlias, RegistryValueKind.String);
            regKey.SetValue(OLLocalImpl.REG_AVM_PROJECT, this.m_project, RegistryValueKind.String);
            regKey.SetValue(OLLocalImpl.REG_AVMSYSTEM, this.m_avmSystem, RegistryValueKind.String);
            regKey.SetValue(OLLocalImpl.REG_AVM_CONFIG, this.m_config, RegistryValueKind.String);
            regKey.SetValue(OLLocalImpl.REG_AVM_COMPANY, this.m_company, RegistryValueKind.String);
            // Greetings are written only when a list exists. The list must then hold at least 16
            // entries, because indices 0 to 15 are read and List indexing throws
            // ArgumentOutOfRangeException past the end.
            if (this.m_Greeting != null)
            {
                regKey.SetValue(OLLocalImpl.REG_AVM_INTERNAL_PERSONAL, this.m_Greeting[0], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_EXTERNAL_PERSONAL, this.m_Greeting[1], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_INTERNAL_BUSY, this.m_Greeting[2], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_EXTERNAL_BUSY, this.m_Greeting[3], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_INTERNAL_UNAVAILABLE, this.m_Greeting[4], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_EXTERNAL_UNAVAILABLE, this.m_Greeting[5], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_IN_OFFICE, this.m_Greeting[6], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_AT_LUNCH, this.m_Greeting[7], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_AT_HOME, this.m_Greeting[8], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_MEETING, this.m_Greeting[9], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_AWAY_ON_BUSINESS, this.m_Greeting[10], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_VACATION, this.m_Greeting[11], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_EXTENDED_ABSENSE, this.m_Greeting[12], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_TEMP_LOCATION, this.m_Greeting[13], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_MOBILE, this.m_Greeting[14], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_REMOTE_OFFICE, this.m_Greeting[15], RegistryValueKind.String);
                regKey.SetValue(OLLocalImpl.REG_AVM_CUSTOM_GREETING_MAP, this.m_CustomGreetings.ToString(), RegistryValueKind.String);
            }
            // The base class writes its own values into the same key after this class's values.
            base.WriteToRegistry(regKey);
        }
        /// <summary>
        /// Read from the windows registry.
        /// </summary>
        /// <param name="regKey">Registry key</param>
        /// <returns>TRUE if successful else FALSE</returns>
        public override bool ReadFromRegistry(RegistryKey regKey)
        {
            // A non-empty domain name and company decide whether the key holds this connection's
            // settings. If either is missing, false is returned and nothing else is read, although
            // m_domainName and m_company have already been overwritten.
            this.m_domainName = (string)regKey.GetValue(OLLocalImpl.REG_AVM_DOMAIN_NAME, string.Empty);
            this.m_company = (string)regKey.GetValue(OLLocalImpl.REG_AVM_COMPANY, string.Empty);
            if (this.m_domainName != string.Empty && this.m_company != string.Empty)
            {
                this.m_domainAlias = (string)regKey.GetValue(OLLocalImpl.REG_AVM_DOMAIN_ALIAS, string.Empty);
                this.m_project = (string)regKey.GetValue(OLLocalImpl.REG_AVM_PROJECT, string.Empty);
                this.m_avmSystem = (string)regKey.GetValue(OLLocalImpl.REG_AVMSYSTEM, string.Empty);
                this.m_config = (string)regKey.GetValue(OLLocalImpl.REG_AVM_CONFIG, string.Empty);
                // A new list is built in the order WriteToRegistry uses, from index 0 (internal
                // personal) to index 15 (remote office); a missing value becomes an empty string.
                this.m_Greeting = new List<string>();
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_INTERNAL_PERSONAL, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_EXTERNAL_PERSONAL, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_INTERNAL_BUSY, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_EXTERNAL_BUSY, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_INTERNAL_UNAVAILABLE, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_EXTERNAL_UNAVAILABLE, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_IN_OFFICE, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_AT_LUNCH, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_AT_HOME, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_MEETING, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_AWAY_ON_BUSINESS, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_VACATION, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_EXTENDED_ABSENSE, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_TEMP_LOCATION, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_MOBILE, string.Empty));
                this.m_Greeting.Add((string)regKey.GetValue(OLLocalImpl.REG_AVM_REMOTE_OFFICE, string.Empty));
                // Convert.ToInt32 turns an absent value (null) into 0 and parses the stored
                // decimal string otherwise.
                this.m_CustomGreetings = Convert.ToInt32(regKey.GetValue(OLLocalImpl.REG_AVM_CUSTOM_GREETING_MAP));
                // The base class reads its own values only on the success path.
                base.ReadFromRegistry(regKey);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Get Subscriber Mailbox mail address mapping.
        /// </summary>		
        public string GetMailbox(string mailAddress)
        {
            // An exact key match is tried first.
            if (this.m_addressMailboxMap.ContainsKey(mailAddress))
            {
                return this.m_addressMailboxMap[mailAddress];
            }
            else
            {
                //Address domain if not matching with target system domain or domain alias no need to compare further
                string domainComponent = AddressUtility.GetDomainComponentOfMailAddress(mailAddress);
                if (domainComponent != this.m_domainName && domainComponent != this.m_domainAlias)
                {
                    return string.Empty;
                }
                // With domain name D and alias A, a missed lookup of name@A retries name@D, and a
                // missed name@D retries name@A. If D and A are equal, the retry repeats the same
                // key.
                string otherDomainName = domainComponent == this.m_domainName ? this.m_domainAlias : this.m_domainName;
                string userComponent = AddressUtility.GetUserComponentOfMailAddress(mailAddress);
                string otherDomainAddress = string.Format("{0}@{1}", userComponent, otherDomainName);
                if (this.m_addressMailboxMap.ContainsKey(otherDomainAddress))
                {
                    return this.m_addressMailboxMap[otherDomainAddress];
                }
            }
            // An empty string, not null, is returned when neither form of the address is in the
            // map.
            return string.Empty;
        }
        /// <summary>
        /// Appended to exception messages from Initialise; it lists the domain name, project,
        /// system and config, but not the alias or company.
        /// </summary>
        protected string GetSystemDetails()
        {
            return string.Format("\n\nGaldevia Messaging System Details:\nDomain Name: {0}\nProject: {1}\nGaldevia Messaging System: {2}\nConfig: {3}\n",
                                    this.m_domainName, this.m_project, this.m_avmSystem, this.m_config);
        }
        #endregion Methods - Overrides
        #region Properties - Overrides
        /// <summary>
        /// Host Name
        /// </summary>
        public override string HostName
        {
            get
            {
                // Returns the text before the first dot, so a.b.c gives a, and a name without a
                // dot is returned whole.
                int index = this.m_domainName.IndexOf('.');
                if (index == -1)
                {
                    return this.m_domainName;
                }
                return this.m_domainName.Substring(0, index);
            }
        }
        /// <summary>
        /// Connection Type
        /// </summary>
        public override string ConnectionType
        {
            get
            {
                return OLLocalImpl.AVM_CONN_TYPE;
            }
        }
        /// <summary>
        /// Localhost Domain
        /// </summary>
        public override string LocalHostDomain
        {
            get
            {
                return this.m_domainName;
            }
        }
        /// <summary>
        /// Localhost Domain Alias
        /// </summary>
        public override string DomainAlias
        {
            get
            {
                return this.m_domainAlias;
            }
        }
        /// <summary>
        /// Company
        /// </summary>
        public string Company
        {
            get
            {
                return this.m_company;
            }
        }
        /// <summary>
        /// Subscriber greetings
        /// </summary>
        public override System.Collections.Generic.List<String> Greetings
        {
            // Returns the stored list itself rather than a copy, so a caller's edits change what
            // WriteToRegistry writes; the setter likewise keeps the caller's list.
            get
            {
                return this.m_Greeting;
            }
            set
            {
                this.m_Greeting = value;
            }
        }
        #endregion Properties - Overrides
        #region Properties
        /// <summary>
        /// PVN Project
        /// </summary>
        public string PVNProject
        {
            get
            {
                return this.m_project;
            }
        }
        /// <summary>
        /// PVN Galdevia Messaging System
        /// </summary>
        public string PVNAVMSystem
        {
            get
            {
                return this.m_avmSystem;
            }
        }
        /// <summary>
        /// PVN Config
        /// </summary>
        public string PVNConfig
        {
            get
            {
                return this.m_config;
            }
        }     
        /// <summary>
        /// If Subscriber has Custom Greeting.
        /// </summary>
        public override int CustomGreetings
        {
            // Stored as an int and written to the registry as its decimal string.
            get
            {
                return this.m_CustomGreetings;
            }
            set
            {
                this.m_CustomGreetings = value;
            }
        }
        #endregion Properties
    }
}
