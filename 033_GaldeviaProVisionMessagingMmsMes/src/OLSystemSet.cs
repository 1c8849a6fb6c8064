/*
 * Holds the configured messaging systems: target web systems and source systems, each kept in a
 * dictionary keyed by host domain. The set is stored under one registry subkey as numbered Target
 * and Source subkeys, and it can be shown in two DataGridViews. ConnectToWebServers opens
 * connections to all initialised systems in one go and sets a flag. While that flag is false, the
 * lookup helpers open and close a connection on each call instead. GetMappedMailAddress turns a
 * source mail address into a target mail address in four steps: find the source system, get the
 * mailbox, find the target system, then build the target address, caching the result.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
	public class OLSystemSet
	{
		private bool m_bConnected = false;    // once this is true, subsequent operations only need to connect to
												// target or source systems - all systems have been connected.
		private const string OFFICELINX_SYSTEM_SUBKEY = "OfficelinxSystem";         // Registry subkey for OL configuration entries.
		private const string REG_SOURCE_QUALIFIER = "Source";
		private const string REG_TARGET_QUALIFIER = "Target";
		private const string MACHINE_ALREADY_ADDED = "Cannot add machine {0} - machine already added.";


		/// <summary>
		/// Keyed by LocalHostDomain. Dictionary.Add throws on a duplicate key, so a registry
		/// holding two targets with the same domain makes LoadFromRegistry throw partway through.
		/// </summary>
		private Dictionary<string, WebInterface> m_targetSystems = new Dictionary<string, WebInterface>();
		private Dictionary<string, SourceSystemIf> m_sourceSystems = new Dictionary<string, SourceSystemIf>();
		/// <summary>
		/// Maps an original mail address to its mapped address. Entries are added only by
		/// GetMappedMailAddress and no method here removes them, so later changes to the systems do
		/// not alter cached answers.
		/// </summary>
		private Dictionary<string, string> m_mappingCache = new Dictionary<string, string>();
		
		public OLSystemSet()
		{
		}
               
		/// <summary>
		/// Reads Target0, Target1, and so on until one is missing, then does the same for Source0
		/// onward. The numbering must have no gaps: with Target0, Target1 and Target3, only two
		/// targets load. Loaded entries are added to the existing dictionaries, not swapped in.
		/// </summary>
		public void LoadFromRegistry(RegistryKey regKey)	   
		{
			regKey = regKey.OpenSubKey(OFFICELINX_SYSTEM_SUBKEY);

			// A missing subkey means nothing is configured, and the current collections are left
			// as they are.
			if (regKey == null)
			{
				return;
			}

			int cnt = 0;
			
			OLWebImpl webInt = (OLWebImpl)LoadFromRegistry(regKey, REG_TARGET_QUALIFIER + cnt.ToString());
			while (webInt != null)
			{
				m_targetSystems.Add(webInt.LocalHostDomain, webInt);
				cnt++;
				webInt = (OLWebImpl)LoadFromRegistry(regKey, REG_TARGET_QUALIFIER + cnt.ToString());
			}
			
			cnt = 0;
			SourceSystemIf ssi = LoadFromRegistry(regKey, REG_SOURCE_QUALIFIER + cnt.ToString());
			while (ssi != null)
			{
				m_sourceSystems.Add(ssi.LocalHostDomain, ssi);
				cnt++;
				ssi = LoadFromRegistry(regKey, REG_SOURCE_QUALIFIER + cnt.ToString());
			}
		}

		/// <summary>
		/// Deleting the whole subkey first removes stale numbered entries. Without this, saving two
		/// targets after three were stored would leave Target2 to be loaded back. Numbering
		/// restarts at 0 for each kind, which matches the gap-free scan in LoadFromRegistry.
		/// </summary>
		public void WriteToRegistry(RegistryKey regKey)
		{
			string[] subKeys = regKey.GetSubKeyNames();
			
			// DeleteSubKeyTree throws when the subkey does not exist, so the name is checked
			// first.
			if (ContainsKey(OFFICELINX_SYSTEM_SUBKEY, subKeys))
			{
				regKey.DeleteSubKeyTree(OFFICELINX_SYSTEM_SUBKEY);
			}

			regKey = regKey.CreateSubKey(OFFICELINX_SYSTEM_SUBKEY);

			int cnt = 0;
			foreach (KeyValuePair<string, WebInterface> kvp in m_targetSystems)
			{
				// Targets are written as SourceSystemIf, which relies on target implementations
				// also implementing that interface; LoadFromRegistry reads them back through the
				// same path.
				WriteToRegistry(regKey, (SourceSystemIf)kvp.Value, REG_TARGET_QUALIFIER + cnt.ToString());
				cnt++;
			}
			
			cnt = 0;
			foreach (KeyValuePair<string, SourceSystemIf> kvp in m_sourceSystems)
			{
				WriteToRegistry(regKey, kvp.Value, REG_SOURCE_QUALIFIER + cnt.ToString());
				cnt++;
			}
		}

		public bool ConnectedToWebServers
		{
			get
			{
				return m_bConnected;
			}

		}

		/// <summary>
		/// Duplicates are checked only against LocalHostDomain keys, not against DomainAlias
		/// values.
		/// </summary>
		public void AddSourceSystem (SourceSystemIf sourceInt)
		{
			if (m_sourceSystems.ContainsKey(sourceInt.LocalHostDomain))
			{
				throw new Exception(String.Format(MACHINE_ALREADY_ADDED, sourceInt.LocalHostDomain));
			}
			
			m_sourceSystems.Add(sourceInt.LocalHostDomain, sourceInt);
		}

		public void AddSourceSystem (DataGridView dgv, SourceSystemIf sourceInt)
		{
			// The grid row is added only after the system is accepted, so a duplicate throws
			// before the grid changes.
			AddSourceSystem (sourceInt);
			
			LoadItemIntoDataGridView (dgv, sourceInt, true);
		}
		
		public void AddTargetSystem (DataGridView dgv, WebInterface webInt)
		{
			AddTargetSystem (webInt);
			
			LoadItemIntoDataGridView (dgv, (SourceSystemIf)webInt, true);
		}
		
		public void AddTargetSystem (WebInterface webInt)
		{
			if (m_targetSystems.ContainsKey(webInt.LocalHostDomain))
			{
				throw new Exception(String.Format(MACHINE_ALREADY_ADDED, webInt.LocalHostDomain));
			}
			
			m_targetSystems.Add(webInt.LocalHostDomain, webInt);
		}
		

		/// <summary>
		/// Target failures are logged and skipped. A failure in a comms source propagates instead,
		/// leaving the flag false while earlier targets stay connected. Only initialised systems
		/// are contacted, and sources that are not CommsInterface are not connected at all.
		/// </summary>
		public void ConnectToWebServers()
		{
			foreach (WebInterface ifItem in m_targetSystems.Values)
			{
				if (ifItem.Initialised)
				{
					try 
					{
						ifItem.ConnectToOL();
						ifItem.RetrieveSubscriberList();
					}
					catch (Exception e)
					{
						string message = "Failed to connect or retrieve  subscribers for - " + ifItem.HostName;
						Log.Instance().LogEvent(Severity.Warning, string.Empty, message);
						Log.Instance().LogEvent(Severity.Warning, string.Empty, e.Message);
					}
				}
			}
			foreach (SourceSystemIf ifItem in m_sourceSystems.Values)
			{
				if (ifItem is CommsInterface)
				{
					CommsInterface comms = (CommsInterface)ifItem;
					if (comms.Initialised)
					{
						comms.ConnectToDirectory();
						comms.RetrieveSubscriberList();	
					}
				}
				
			}

			// The flag is set even when some targets failed to connect, so per-call helpers will
			// not try to connect those targets again.
			m_bConnected = true;
		}


		/// <summary>
		/// Only systems that report being connected are released. Clearing the flag makes the
		/// per-call helpers connect for themselves again.
		/// </summary>
		public void DisconnectFromWebServers()
		{
			foreach (WebInterface ifItem in m_targetSystems.Values)
			{
				if (ifItem.ConnectedToOfficelinx)
				{
					ifItem.ReleaseSubscriberList();
					ifItem.DisconnectFromOL();
				}
			}
			foreach (SourceSystemIf ifItem in m_sourceSystems.Values)
			{
				if (ifItem is CommsInterface)
				{
					CommsInterface comms = (CommsInterface)ifItem;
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
		/// Worked path: for an address whose domain part matches a source key or alias, the mailbox
		/// comes from the switch, the Officelinx table, or the user part of the address.
		/// GetTargetMailAddress on the source then gives the extension, company and target machine,
		/// from which the target address is built. A null result is not cached, so a failed lookup
		/// repeats all this work on the next call.
		/// </summary>
		public string GetMappedMailAddress(string mailAddress)
		{
			string toMailAddress;

			if (m_mappingCache.TryGetValue(mailAddress, out toMailAddress))
			{
				return toMailAddress;
			}
			
			// get the source machine part of the mail address.
			string sourceMachine = AddressUtility.GetDomainComponentOfMailAddress(mailAddress);

			// if the source machine is unknown - this mail address doesnt map onto a known
			// source machine domain, so return null
			if (sourceMachine == null || !IsSourceMachine(sourceMachine))
			{
				return null;
			}
		 
			SourceSystemIf ssi;

		 	if(! GetSourceSystem(sourceMachine, out ssi))
			{
				return null;
			}
			CommsInterface comIf;

			string sourceMailBox = null;
			// if it's a switch source type, we need to try to connect to the switch and 
			// get the extension from the IPINT keyword that matches the mailaddress.
			if (ssi is CommsInterface)
			{
				 comIf = (CommsInterface)ssi;
				
				// An empty string means the switch could not be reached; it is logged by the
				// helper and treated as unmapped.
				sourceMailBox = ConnectAndGetMailbox(comIf, mailAddress);
				if (sourceMailBox == String.Empty)
				{
					return null;
				}
			}
			else if (ssi.ConnectionType == OLLocalImpl.AVM_CONN_TYPE)
			{
				// The Officelinx table source (OLLocalImpl) maps the address to its mailbox.
				sourceMailBox = ((OLLocalImpl)ssi).GetMailbox(mailAddress);
				if (sourceMailBox == String.Empty)
				{
					return null;
				}
			}
			else
			// use the first bit of the mail address as the source mailbox.
			{
				// For any other source type, the user component of the address is passed on
				// directly as the mailbox.
				sourceMailBox = AddressUtility.GetUserComponentOfMailAddress(mailAddress);
			}
			string targetExtn;
			string targetCompany;
			string targetMachine;
			if (!ssi.GetTargetMailAddress(sourceMailBox, out targetExtn, out targetCompany, out targetMachine))
			{
				return null;
			}

			WebInterface webInt;
			if (!GetTargetSystem(targetMachine, out webInt))
			{
				return null;
			}

			// connect to target system and get mapped mail address.
			toMailAddress = ConnectAndGetMailAddress(webInt, targetExtn, targetCompany);
			// The key cannot already be present, because the TryGetValue at the start of the
			// method failed for this address.
			m_mappingCache.Add(mailAddress, toMailAddress);

			return toMailAddress;
		}


		/// <summary>
		/// An exact key match wins. Otherwise the first system whose DomainAlias matches is
		/// returned, in dictionary enumeration order.
		/// </summary>
		public bool GetSourceSystem(string domainName, out SourceSystemIf ssi)
		{
			if (m_sourceSystems.TryGetValue(domainName, out ssi))
			{
				return true;
			}

			foreach(SourceSystemIf temp in m_sourceSystems.Values)
			{
				if (temp.DomainAlias ==  domainName)
				{
					ssi = temp;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The indexer throws KeyNotFoundException unless HostName is a LocalHostDomain key. The
		/// list is replaced rather than appended to, and the method returns true whenever it does
		/// not throw.
		/// </summary>
		public bool SetGreetingValues(string HostName, List<string> GreetValues)
		{
			m_sourceSystems[HostName].Greetings = new List<String>();
			m_sourceSystems[HostName].Greetings.AddRange(GreetValues);
			return true;
		}
		
		public bool SetCustomGreetingValue(string HostName, int GreetValue)
		{
			m_sourceSystems[HostName].CustomGreetings = GreetValue;
			return true;
		}

		/// <summary>
		/// An uninitialised target is not contacted, and a synthesized address of the form
		/// mailbox@targetMachine is returned. Null means the machine is unknown or the subscriber
		/// is missing on the target.
		/// </summary>
		public string GetTargetMailAddress(string targetMailbox, string targetCompany, string targetMachine)
		{
			WebInterface webInt;
			if (!GetTargetSystem(targetMachine, out webInt))
			{
				return null;
			}

			if (!webInt.Initialised)
			{
				return targetMailbox + "@" + targetMachine;
			}

			if (!m_bConnected)
			{
				webInt.ConnectToOL();
			}
						
			// check subscriber exists on target first.
			if (!webInt.CheckSubscriberExists(targetMailbox, targetCompany))
			{
				Log.Instance().LogEvent(Severity.Warning, "Migrate", "No subscriber exists on the system {0} for company {1} at extension {2} - no data will be uploaded for this mailbox.", targetMachine, targetCompany, targetMailbox);
				return null;
			}

			return webInt.GetUserMailAddress(targetMailbox, targetCompany);
		}
		
		/// <summary>
		/// The target is chosen by the source system's GetOLTargetMachine for this mailbox. If that
		/// returns null, the other overload returns false.
		/// </summary>
		public bool GetTargetSystem(string sourceMailbox, string sourceMachine, out WebInterface webInt)
		{
			webInt = null;
			SourceSystemIf ssi;
			if (!GetSourceSystem (sourceMachine, out ssi))
			{
				return false;
			}
			string targetMachineDomain = ssi.GetOLTargetMachine(sourceMailbox);
		
			if (!GetTargetSystem(targetMachineDomain, out webInt))
			{
				return false;
			}

			return true;		
		}
		
		public bool GetTargetSystem(String domainName, out WebInterface webInt)
		{
			// Dictionary.TryGetValue throws on a null key, hence this guard. Matching here is by
			// key only, unlike IsTargetMachine, which also checks aliases.
			if (domainName == null)
			{
				webInt = null;
				return false;
			}
			return m_targetSystems.TryGetValue(domainName, out webInt);		
		}

		/// <summary>
		/// This is a live view of the keys, so later adds and removes show through it; changing
		/// targets while enumerating it throws.
		/// </summary>
		public Dictionary<string, WebInterface>.KeyCollection GetTargetList()
		{
			return m_targetSystems.Keys;

		}

		/// <summary>
		/// Every error message is collected, separated by newlines, so one failing system does not
		/// stop the rest. A single exception is thrown at the end, after targets have also been
		/// tried.
		/// </summary>
		public void Initialise()
		{
			string message = String.Empty;
			
			foreach (SourceSystemIf ssi in m_sourceSystems.Values)
			{
				try
				{
					ssi.Initialise();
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
			if (message != String.Empty)
			{
				throw new Exception(message);
			}
		}

		/// <summary>
		/// Only OLWebImpl targets are initialised; other WebInterface types are left untouched.
		/// </summary>
		public void InitialiseTarget()
		{
			string message = String.Empty;
			
			foreach (WebInterface webInt in m_targetSystems.Values)
			{
				if (webInt is OLWebImpl)
				{
					try
					{
						((OLWebImpl)webInt).Initialise();
					}
					catch (Exception e)
					{
						message += e.Message + "\n";
					}
				}
			}
			if (message != String.Empty)
			{
				throw new Exception(message);
			}
		}

		/// <summary>
		/// Uses the same matching rules as GetSourceSystem: key first, then DomainAlias.
		/// </summary>
		public bool IsSourceMachine(string machine)
		{
			if (m_sourceSystems.ContainsKey(machine))
			{
				return true;
			}
			foreach (SourceSystemIf ssi in m_sourceSystems.Values)
			{
				if (ssi.DomainAlias == machine)
				{
					return true;
				}
			}
			return false;
		}
		
			
		public bool IsTargetMachine(string machine)
		{
			if (m_targetSystems.ContainsKey(machine))
			{
				return true;
			}
			foreach (WebInterface webInt in m_targetSystems.Values)
			{
				if (webInt.DomainAlias == machine)
				{
					return true;
				}
			}
			return false;
		}
		
		
		
		/// <summary>
		/// Rows are appended without clearing the grids and without selecting anything, so calling
		/// this twice duplicates every row.
		/// </summary>
		public void LoadIntoDataGridView(DataGridView sourceDGV, DataGridView targetDGV)
		{
			foreach (KeyValuePair<string, WebInterface> kvp in m_targetSystems)
			{				
				LoadItemIntoDataGridView(targetDGV, (SourceSystemIf)kvp.Value, false);
			}
			
			foreach (KeyValuePair<string, SourceSystemIf> kvp in m_sourceSystems)
			{
				LoadItemIntoDataGridView(sourceDGV, kvp.Value, false);
			}
		}

		/// <summary>
		/// Removal is by key only; passing an alias returns false.
		/// </summary>
		public bool RemoveSourceSystem(string domainName)
		{
			if (m_sourceSystems.ContainsKey (domainName))
			{
				m_sourceSystems.Remove (domainName);
				return true;
			}
			
			return false;
		}
		
		public bool RemoveTargetSystem(string domainName)
		{
			if (m_targetSystems.ContainsKey (domainName))
			{
				m_targetSystems.Remove (domainName);
				return true;
			}
			
			return false;
		}

		

		/// <summary>
		/// Each row holds three values in this order: host name, local host domain, connection
		/// type. When bSelect is true, the new row is selected and scrolled into view.
		/// </summary>
		private void LoadItemIntoDataGridView(DataGridView dgv, SourceSystemIf item, bool bSelect)
		{
			if (item == null)
			{
				return;
			}
			
			string[] values = {item.HostName, item.LocalHostDomain, item.ConnectionType};
			int rIndex = dgv.Rows.Add(values);

			if (bSelect)
			{
				dgv.Rows[rIndex].Selected = true;
				dgv.FirstDisplayedCell = dgv.Rows[rIndex].Cells[0];
			}
		}

		

		/// <summary>
		/// Each system writes its own values inside its numbered subkey.
		/// </summary>
		private void WriteToRegistry(RegistryKey regKey, SourceSystemIf sourceInt, string sysSubKey)
		{
			regKey = regKey.CreateSubKey(sysSubKey);	
			sourceInt.WriteToRegistry(regKey);
			
		}

		/// <summary>
		/// The probe order matters because the first reader that returns true wins. For example, a
		/// subkey that OLWebImpl accepts is never tried as a comms source. Fresh instances are
		/// created for each subkey, and null means no type recognised it.
		/// </summary>
		private SourceSystemIf LoadFromRegistry(RegistryKey regKey, string sysSubKey)
		{
			regKey = regKey.OpenSubKey(sysSubKey);
			
			// sub key doesnt exist - so doesnt exist full stop.
			if (regKey == null)
			{
				return null;    
			}

			MmsCommsImpl comms = new MmsCommsImpl();
			OLWebImpl webInt = new OLWebImpl();
			MmsLocalImpl mmsStore = new MmsLocalImpl();
			AudixCommsImpl audix = new AudixCommsImpl();
			AS5300CommsImpl as5300 = new AS5300CommsImpl();
		    OLLocalImpl olStore = new OLLocalImpl();
			
			
			// try to load into a web target.
			if (webInt.ReadFromRegistry(regKey))
			{
				return webInt;
			}
			
			// source into a comms source.
			if (comms.ReadFromRegistry(regKey))
			{
				return comms;
			}
			
			// source into an audix source.
			if (audix.ReadFromRegistry(regKey))
			{
				return audix;
			}
			
			// source into an OL source.
			if (olStore.ReadFromRegistry(regKey))
			{
				return olStore;
			}
			            
			// source into an MMSLocal source.
			if (mmsStore.ReadFromRegistry(regKey))
			{
				return mmsStore;
			}

			// source into an AS5300 source.
			if (as5300.ReadFromRegistry(regKey))
			{
				return as5300;
			}


			return null;
		}


		/// <summary>
		/// A linear scan over the names returned by GetSubKeyNames.
		/// </summary>
		private bool ContainsKey(string key, string[] keys)
		{
			foreach(string str in keys)
			{
				// Key names compare without case, as the registry does (Mono lists them in lower case).
				if (string.Equals(str, key, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			
			return false;
		}

		private string ConnectAndGetMailAddress(WebInterface webInt, string mailbox, string company)
		{			
			// The host part prefers a non-empty DomainAlias over LocalHostDomain. For example,
			// mailbox 200 with alias "" and domain olB gives 200@olB.
			string toMachine = webInt.DomainAlias == string.Empty ? webInt.LocalHostDomain : webInt.DomainAlias;

			string toMailAddress = mailbox + "@" + toMachine;
			
			// The synthesized address is kept when the target is uninitialised, the subscriber is
			// missing, or the lookup returns empty.
			if (webInt.Initialised)
			{
				bool bConnectedHere = false;
				if (!m_bConnected)
				{
					webInt.ConnectToOL();
					bConnectedHere = true;
				}
				
				if (webInt.CheckSubscriberExists(mailbox, company))
				{
					string tempMailAddress = webInt.GetUserMailAddress(mailbox, company);
					// keep the synthesized one if we didnt map this one.
					if (!string.IsNullOrEmpty(tempMailAddress))
					{
						toMailAddress = tempMailAddress;
					}
				}
				
				// Only a connection opened here is closed, so a bulk connection from
				// ConnectToWebServers stays open.
				if (bConnectedHere)
				{
					webInt.DisconnectFromOL();
				}
			}

			return toMailAddress;
		}
		
		
		/// <summary>
		/// Same connect-if-needed pattern as the comms overload, but through the target's
		/// Officelinx connection. Empty means the target is uninitialised.
		/// </summary>
		private string ConnectAndGetMailbox(WebInterface webInt, string mailAddress)
		{
			if (webInt.Initialised)
			{
				bool bConnectedHere = false;
				if (!m_bConnected)
				{
					webInt.ConnectToOL();
					bConnectedHere = true;
				}
				String mailbox = webInt.GetUserFromMailAddress(mailAddress);
				if (bConnectedHere)
				{
					webInt.DisconnectFromOL();
				}
				return mailbox;
			}
			else
			{
				Log.Instance().LogEvent(Severity.Warning, "Upload", "Cannot get extension for mail address {0} as connectivity\nto the Galdevia Messaging {1} does not exist.", mailAddress, webInt.LocalHostDomain);
			}

			return string.Empty;		
		}
		

		/// <summary>
		/// Connects to the switch directory only when not already bulk-connected. An empty return
		/// tells GetMappedMailAddress the address is unmapped.
		/// </summary>
		private string ConnectAndGetMailbox(CommsInterface commsInt, string mailAddress)
		{
			if (commsInt.Initialised)
			{
				bool bConnectedHere = false;
				if (!m_bConnected)
				{
					commsInt.ConnectToDirectory();
					bConnectedHere = true;
				}
				string mailbox = commsInt.GetUserFromMailAddress(mailAddress);
				if (bConnectedHere)
				{
					commsInt.DisconnectFromDirectory();
				}
				return mailbox;
			}
			else
			{
				Log.Instance().LogEvent(Severity.Warning, "Upload", "Cannot get extension for mail address {0} as connectivity\nto the switch {1} does not exist.", mailAddress, commsInt.LocalHostDomain);
			}

			return string.Empty;
		}
	}
}
