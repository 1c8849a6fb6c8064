using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// Set of source and target messaging systems with mailbox and mail address mapping.
    /// </summary>
    public class MessagingSystemSet
    {
        // members
        bool m_bConnected = false;
        const string MESSAGING_SYSTEM_SUBKEY = "MessagingSystem";
        const string REG_SOURCE_QUALIFIER = @"Source";
        const string REG_TARGET_QUALIFIER = @"Target";
        private Dictionary<string, CommsInterface> m_targetSystems = new Dictionary<string, CommsInterface>();
        private Dictionary<string, SourceSystemIf> m_sourceSystems = new Dictionary<string, SourceSystemIf>();
        private Dictionary<string, string> m_mappingCache = new Dictionary<string, string>();
        private const string MACHINE_ALREADY_ADDED = "Cannot add machine {0} - machine already added.";


        // constructor

        public MessagingSystemSet()
        {
        }

        #region Methods

        public void LoadFromRegistry(RegistryKey regKey)
        {
            // regKey now holds the MessagingSystem subkey. Nothing is loaded when that subkey is
            // absent.
            regKey = regKey.OpenSubKey(MESSAGING_SYSTEM_SUBKEY);
            if (regKey == null)
                return;

            int index = 0;
            // Target entries are read as Target0, Target1, ... and reading stops at the first
            // missing index, so any entry after a gap in the numbering is never loaded. The cast
            // throws InvalidCastException if a target subkey loads as a kind other than
            // MmsCommsImpl.
            MmsCommsImpl comms = (MmsCommsImpl)LoadFromRegistry(regKey, REG_TARGET_QUALIFIER + index.ToString());
            while (comms != null)
            {
                // Dictionary.Add throws ArgumentException when two stored systems share a
                // LocalHostDomain, which stops the load part way through.
                m_targetSystems.Add(comms.LocalHostDomain, comms);
                ++index;
                comms = (MmsCommsImpl)LoadFromRegistry(regKey, REG_TARGET_QUALIFIER + index.ToString());
            }

            index = 0;
            // Source entries follow the same contiguous Source0, Source1, ... numbering, and they
            // may be of any kind that LoadFromRegistry can build.
            SourceSystemIf source = LoadFromRegistry(regKey, REG_SOURCE_QUALIFIER + index.ToString());
            while (source != null)
            {
                m_sourceSystems.Add(source.LocalHostDomain, source);
                ++index;
                source = LoadFromRegistry(regKey, REG_SOURCE_QUALIFIER + index.ToString());
            }
        }

        public void WriteToRegistry(RegistryKey regKey)
        {
            // The whole MessagingSystem subtree is deleted and written again, so entries that were
            // removed in memory do not remain in the registry. The indexes start again from 0 with
            // no gaps, which is the form LoadFromRegistry needs.
            String[] keys = regKey.GetSubKeyNames();
            if (ContainsKey(MESSAGING_SYSTEM_SUBKEY, keys))
                regKey.DeleteSubKeyTree(MESSAGING_SYSTEM_SUBKEY);

            regKey = regKey.CreateSubKey(MESSAGING_SYSTEM_SUBKEY);

            int index = 0;
            foreach (KeyValuePair<string, CommsInterface> pair in m_targetSystems)
            {
                WriteToRegistry(regKey, (SourceSystemIf)pair.Value, REG_TARGET_QUALIFIER + index.ToString());
                ++index;
            }

            index = 0;
            foreach (KeyValuePair<string, SourceSystemIf> pairSource in m_sourceSystems)
            {
                WriteToRegistry(regKey, pairSource.Value, REG_SOURCE_QUALIFIER + index.ToString());
                ++index;
            }
        }

        /// <summary>Read-only property to determine whether the comms interfaces are
        /// currently conected to their directories. Useful for nested read/writes where
        /// we do not wish the LDAP connections to be torn down and rebuilt multiple times.</summary>
        public bool ConnectedToDirectories { get { return m_bConnected; } }

        public void AddSourceSystem(SourceSystemIf sourceInt)
        {
            // A duplicate LocalHostDomain is refused with a readable message rather than the
            // dictionary's ArgumentException. Aliases are not checked for duplicates.
            if (m_sourceSystems.ContainsKey(sourceInt.LocalHostDomain))
                throw new Exception(string.Format(MACHINE_ALREADY_ADDED, sourceInt.LocalHostDomain));
            m_sourceSystems.Add(sourceInt.LocalHostDomain, sourceInt);
        }

        public void AddSourceSystem(DataGridView dgv, SourceSystemIf sourceInt)
        {
            // The system is added to the set before the row is shown, so a duplicate throws and no
            // grid row is added.
            AddSourceSystem(sourceInt);
            LoadItemIntoDataGridView(dgv, sourceInt, true);
        }

        public void AddTargetSystem(DataGridView dgv, CommsInterface commsInt)
        {
            AddTargetSystem(commsInt);
            LoadItemIntoDataGridView(dgv, (SourceSystemIf)commsInt, true);
        }

        public void AddTargetSystem(CommsInterface commsInt)
        {
            if (m_targetSystems.ContainsKey(commsInt.LocalHostDomain))
                throw new Exception(string.Format(MACHINE_ALREADY_ADDED, commsInt.LocalHostDomain));
            m_targetSystems.Add(commsInt.LocalHostDomain, commsInt);
        }

        /// <summary>
        /// Only initialised systems are connected. Sources that are not CommsInterface are skipped.
        /// m_bConnected is set even if no system connects, and it is left unset if any call throws
        /// part way through.
        /// </summary>
        public void ConnectToLdapDirectories()
        {
            foreach (CommsInterface comms in m_targetSystems.Values)
            {
                if (comms.Initialised)
                {
                    comms.ConnectToDirectory();
                    comms.RetrieveSubscriberList();
                }
            }
            foreach (SourceSystemIf source in m_sourceSystems.Values)
            {
                if (typeof(CommsInterface).IsInstanceOfType(source))
                {
                    CommsInterface comms = (CommsInterface)source;
                    if (comms.Initialised)
                    {
                        comms.ConnectToDirectory();
                        comms.RetrieveSubscriberList();
                    }
                }
            }
            m_bConnected = true;
        }

        /// <summary>
        /// Only systems that report ConnectedToDirectory are released. Releasing the subscriber
        /// list before disconnecting mirrors the order used when connecting.
        /// </summary>
        public void DisconnectFromLdapDirectories()
        {
            foreach (CommsInterface comms in m_targetSystems.Values)
            {
                if (comms.ConnectedToDirectory)
                {
                    comms.ReleaseSubscriberList();
                    comms.DisconnectFromDirectory();
                }
            }
            foreach (SourceSystemIf source in m_sourceSystems.Values)
            {
                if (typeof(CommsInterface).IsInstanceOfType(source))
                {
                    CommsInterface comms = (CommsInterface)source;
                    if (comms.ConnectedToDirectory)
                    {
                        comms.ReleaseSubscriberList();
                        comms.DisconnectFromDirectory();
                    }
                }
            }
            m_bConnected = false;
        }

        /// <summary>
        /// Maps a mail address on a source system to the mail address of the matching target
        /// mailbox. It returns null when the domain is not a source system, the mailbox is unknown,
        /// or there is no target mapping. Only successful mappings are cached, so a failed lookup
        /// queries the directories again on every call.
        /// </summary>
        public string GetMappedMailAddress(string mailAddress)
        {
            string domain, mapping;

            // check in the cache first
            if (m_mappingCache.TryGetValue(mailAddress, out mapping))
                return mapping;

            // extract the domain, fail if not host local
            domain = AddressUtility.GetDomainComponentOfMailAddress(mailAddress);
            // IsSourceMachine and GetSourceSystem both accept either the LocalHostDomain key or a
            // DomainAlias.
            if (domain == null || IsSourceMachine(domain) == false)
                return null;

            // check if a subscriber and source machine are recognised
            SourceSystemIf source;
            if (!GetSourceSystem(domain, out source))
                return null;
            CommsInterface srcComms;
            string mailbox = null;

            if (typeof(CommsInterface).IsInstanceOfType(source))
            {
                srcComms = (CommsInterface)source;
                mailbox = ConnectAndGetMailbox(srcComms, mailAddress);
                // ConnectAndGetMailbox returns an empty string when the source directory is not
                // initialised. The directory lookup itself may return null, and a null does not
                // stop here: it is passed on to GetTargetMailAddress.
                if (mailbox == string.Empty)
                    return null;		// mailbox number not known on server
            }
            else if (source.ConnectionType == "LOCAL")
            {
                mailbox = ((MmsLocalImpl)(source)).GetMailbox(mailAddress);
                if (mailbox == string.Empty)
                    return null;		// mailbox number not known on server

            }
            else
            {
                mailbox = AddressUtility.GetUserComponentOfMailAddress(mailAddress);
            }

            // get the target mailbox and machine
            string targetMailbox, targetMachine;
            if (!source.GetTargetMailAddress(mailbox, out targetMailbox, out targetMachine))
                return null;      // could not find a mapping (not a bridge message)

            // check if a target machine is recognised
            CommsInterface targetComms;
            if (!GetTargetSystem(targetMachine, out targetComms))
                return null;

            // find the actual mail address if the domain is local
            mapping = ConnectAndGetMailAddress(targetComms, targetMailbox);
            // Add, not an indexer assignment. The cache check at the top makes sure that
            // mailAddress is not already a key at this point.
            m_mappingCache.Add(mailAddress, mapping);
            return mapping;
        }

        /// <summary>
        /// The key lookup is tried first. When several systems share an alias, the first one met in
        /// dictionary order is returned.
        /// </summary>
        public bool GetSourceSystem(string domainName, out SourceSystemIf ssi)
        {
            // check java string name first (legacy domain no)
            if (m_sourceSystems.TryGetValue(domainName, out ssi))
                return true;

            // check if system is known by alias name
            foreach (SourceSystemIf source in m_sourceSystems.Values)
            {
                if (source.DomainAlias == domainName)
                {
                    ssi = source;
                    return true;
                }
            }
            return false;
        }

        public string GetSourceMailbox(string targetMailbox, string sourceMachine, string targetMachine)
        {
            SourceSystemIf srcSys;
            if (!GetSourceSystem(sourceMachine, out srcSys))
                return null;
            return srcSys.GetSourceMailbox(targetMailbox, targetMachine);
        }


        /// <summary>Returns the target mail address for the result of the mapping
        /// requested.</summary>
        /// <param name="targetMailbox">Mailbox on the target system</param>
        /// <param name="targetMachine">Target directory domain</param>
        /// <returns>the mail address, or null if the target system or subscriber is unknown</returns>
        public string GetTargetMailAddress(string targetMailbox, string targetMachine)
        {
            // Unlike GetSourceSystem, target lookups use the exact key only. A target DomainAlias
            // is not resolved here.
            CommsInterface commsInt;
            if (!GetTargetSystem(targetMachine, out commsInt))
                return null;

            // return a default if not initialised
            if (commsInt.Initialised == false)
                return targetMailbox + "@" + targetMachine;

            // connect if necessary
            bool bTempConnect = false;
            // When ConnectToLdapDirectories is already in effect, the shared connection is reused
            // and left open. Otherwise a connection is opened only for this call and closed on
            // every return path.
            if (m_bConnected == false)
            {
                commsInt.ConnectToDirectory();
                bTempConnect = true;
            }
            // check the mailbox is known
            if (commsInt.CheckSubscriberExists(targetMailbox) == false)
            {
                Log.Instance().LogEvent(Severity.Warning, "Upload", "No subscriber exists on the system {0} at extension {1} - no data will be uploaded for this mailbox.",
                    targetMachine, targetMailbox);
                // If CheckSubscriberExists or GetUserMailAddress throws, this temporary connection
                // is not closed.
                if (bTempConnect)
                    commsInt.DisconnectFromDirectory();
                return null;
            }
            // get the mail address
            string mailAddress = commsInt.GetUserMailAddress(targetMailbox);
            if (bTempConnect)
                commsInt.DisconnectFromDirectory();
            return mailAddress;
        }

        /// <summary>Returns the target directory and mapping for the result of the mapping
        /// requested.</summary>
        /// <param name="sourceMailbox">Mailbox on the source system</param>
        /// <param name="sourceMachine">Source directory domain</param>
        /// <param name="commsInt">Returned target directory</param>
        /// <returns>true if mapping was found, false otherwise</returns>
        public bool GetTargetSystem(string sourceMailbox, string sourceMachine, out CommsInterface commsInt)
        {
            // commsInt is set first so that the out parameter is null on every false return.
            commsInt = null;

            // get the source system
            SourceSystemIf source;
            if (!GetSourceSystem(sourceMachine, out source))
                return false;

            // get the target machine
            string targetMachine = source.GetTargetMachine(sourceMailbox);

            // check if a target machine is recognised
            if (!GetTargetSystem(targetMachine, out commsInt))
                return false;
            return true;
        }

        public bool GetTargetSystem(string domainName, out CommsInterface commsInt)
        {
            // A null key would make TryGetValue throw ArgumentNullException. GetSourceSystem can
            // return a null targetMachine, and this check turns that into a false result.
            if (domainName == null)
            {
                commsInt = null;
                return false;
            }
            return m_targetSystems.TryGetValue(domainName, out commsInt);
        }

        /// <summary>
        /// This is a live view of the keys, so it changes as targets are added or removed.
        /// </summary>
        public Dictionary<string, CommsInterface>.KeyCollection GetTargetList()
        {
            return m_targetSystems.Keys;
        }

        /// <summary>
        /// Every source and the target group are tried even after a failure. The messages from all
        /// failures are joined, one per line, into a single exception that is thrown at the end.
        /// </summary>
        public void Initialise()
        {
            string message = string.Empty;

            // loop round source & target machines
            foreach (SourceSystemIf source in m_sourceSystems.Values)
            {
                try
                {
                    source.Initialise();
                }
                catch (Exception e)
                {
                    message += e.Message + "\n";
                }
            }
            try
            {
                InitialiseTarget();
            }
            catch (Exception e)
            {
                message += e.Message + "\n";
            }

            // summarise errors
            if (message != string.Empty)
                throw new Exception(message);
        }

        public void InitialiseTarget()
        {
            string message = string.Empty;
            foreach (CommsInterface comms in m_targetSystems.Values)
            {
                // Only MmsCommsImpl targets are initialised here. Targets of other kinds are left
                // as they are.
                if (typeof(MmsCommsImpl).IsInstanceOfType(comms))
                {
                    try
                    {
                        ((MmsCommsImpl)comms).Initialise();
                    }
                    catch (Exception e)
                    {
                        message += e.Message + "\n";
                    }

                }
            }

            // summarise errors
            if (message != string.Empty)
                throw new Exception(message);
        }

        public bool IsSourceMachine(string machine)
        {
            // check java string name first (legacy domain no)
            if (m_sourceSystems.ContainsKey(machine))
                return true;

            // then check machine aliases
            foreach (SourceSystemIf source in m_sourceSystems.Values)
            {
                if (source.DomainAlias == machine)
                    return true;
            }
            return false;
        }

        public bool IsTargetMachine(string machine)
        {
            // check java string name first
            if (m_targetSystems.ContainsKey(machine))
                return true;

            // then check machine aliases
            foreach (CommsInterface comms in m_targetSystems.Values)
            {
                if (comms.DomainAlias == machine)
                    return true;
            }
            return false;
        }

        public void LoadIntoDataGridView(DataGridView sourceDGV, DataGridView targetDGV)
        {
            foreach (KeyValuePair<string, CommsInterface> pair in m_targetSystems)
                LoadItemIntoDataGridView(targetDGV, (SourceSystemIf)pair.Value, false);
            foreach (KeyValuePair<string, SourceSystemIf> pair in m_sourceSystems)
                LoadItemIntoDataGridView(sourceDGV, pair.Value, false);
        }

        /// <summary>
        /// Removing a system does not clear m_mappingCache, so addresses that were mapped through
        /// that system keep being returned from the cache.
        /// </summary>
        public bool RemoveSourceSystem(string domainName)
        {
            if (m_sourceSystems.ContainsKey(domainName))
            {
                m_sourceSystems.Remove(domainName);
                return true;
            }
            return false;
        }

        public bool RemoveTargetSystem(string domainName)
        {
            if (m_targetSystems.ContainsKey(domainName))
            {
                m_targetSystems.Remove(domainName);
                return true;
            }
            return false;
        }

        #endregion Methods

        #region Utility

        /// <summary>
        /// Row columns are host name, domain, then connection type. A new row is selected and
        /// scrolled into view only when bSelect is true. A null item is ignored.
        /// </summary>
        private void LoadItemIntoDataGridView(DataGridView dgv, SourceSystemIf item, bool bSelect)
        {
            if (item != null)
            {
                string[] row = { item.HostName, item.LocalHostDomain, item.ConnectionType };
                int index = dgv.Rows.Add(row);
                if (bSelect)
                {
                    dgv.Rows[index].Selected = true;
                    dgv.FirstDisplayedCell = dgv.Rows[index].Cells[0];

                }
            }
        }

        /// <summary>
        /// Write a messaging system to its own subkey in the registry.
        /// </summary>
        /// <param name="regKey">Regkey for MessagingSystem</param>
        /// <param name="sourceInt">Messaging system to write</param>
        /// <param name="sysSubKey">Qualifier for this server.</param>
        private void WriteToRegistry(RegistryKey regKey, SourceSystemIf sourceInt, string sysSubKey)
        {
            regKey = regKey.CreateSubKey(sysSubKey);
            sourceInt.WriteToRegistry(regKey);
        }

        /// <summary>
        /// Builds one messaging system from the subkey sysSubKey, or returns null when that subkey
        /// is missing or no known kind can read it. The kinds are tried in a fixed order
        /// (MmsCommsImpl, then AudixCommsImpl, MmsLocalImpl and AS5300CommsImpl), and the first whose
        /// ReadFromRegistry returns true wins, so the order decides the type when a subkey suits
        /// more than one kind.
        /// </summary>
        private SourceSystemIf LoadFromRegistry(RegistryKey regKey, string sysSubKey)
        {
            regKey = regKey.OpenSubKey(sysSubKey);
            if (regKey == null)
                return null;

            MmsCommsImpl mmsSys = new MmsCommsImpl();
            AudixCommsImpl audixSys = new AudixCommsImpl();
            MmsLocalImpl mmsLocalSys = new MmsLocalImpl();
            AS5300CommsImpl as5300Sys = new AS5300CommsImpl();
            if (mmsSys.ReadFromRegistry(regKey))
                return mmsSys;
            if (audixSys.ReadFromRegistry(regKey))
                return audixSys;
            if (mmsLocalSys.ReadFromRegistry(regKey))
                return mmsLocalSys;
            if (as5300Sys.ReadFromRegistry(regKey))
                return as5300Sys;
            return null;
        }

        private bool ContainsKey(string key, string[] keys)
        {
            foreach (string item in keys)
            {
                // Key names compare without case, as the registry does (Mono lists them in lower case).
                if (string.Equals(item, key, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>Get the mail address of a mailbox on a directory. Falls back to
        /// mailbox@domain when the directory is not initialised or the subscriber is unknown.</summary>
        /// <param name="commsInt">Interface to directory</param>
        /// <param name="mailbox">Mailbox on the interface</param>
        /// <returns>Mail address of the mailbox</returns>
        private string ConnectAndGetMailAddress(CommsInterface commsInt, string mailbox)
        {
            // check if the machine is a valid LDAP directory
            string systemAlias = (commsInt.DomainAlias == string.Empty) ? commsInt.LocalHostDomain : commsInt.DomainAlias;
            string mailAddress = mailbox + "@" + systemAlias;
            if (commsInt.Initialised)
            {
                // connect if necessary
                bool bTempConnect = false;
                if (m_bConnected == false)
                {
                    commsInt.ConnectToDirectory();
                    bTempConnect = true;
                }
                // get the mail address
                if (commsInt.CheckSubscriberExists(mailbox))
                    mailAddress = commsInt.GetUserMailAddress(mailbox);

                if (bTempConnect)
                    commsInt.DisconnectFromDirectory();
            }
            return mailAddress;
        }

        /// <summary>Get the mailbox that belongs to a mail address on a directory.</summary>
        /// <param name="commsInt">Interface to directory</param>
        /// <param name="mailAddress">Mail address on the interface</param>
        /// <returns>Mailbox, or an empty string if the directory is not initialised</returns>
        private string ConnectAndGetMailbox(CommsInterface commsInt, string mailAddress)
        {
            // check if the machine is a valid LDAP directory
            if (commsInt.Initialised)
            {
                // connect if necessary
                bool bTempConnect = false;
                if (m_bConnected == false)
                {
                    commsInt.ConnectToDirectory();
                    bTempConnect = true;
                }
                // get the mailbox
                string mailbox = commsInt.GetUserFromMailAddress(mailAddress);

                if (bTempConnect)
                    commsInt.DisconnectFromDirectory();
                return mailbox;
            }
            Log.Instance().LogEvent(Severity.Warning, "Upload", "Cannot get extension for mail address {0} as connectivity\nto the switch {1} does not exist.",
                mailAddress, commsInt.LocalHostDomain);
            return string.Empty;
        }
        #endregion Utility
    }
}
