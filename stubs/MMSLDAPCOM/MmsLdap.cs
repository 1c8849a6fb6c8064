// Stand-in for the COM library MMSLDAPCOM (MmsLdap, MmsLdapClass): the directory (LDAP) of an MM messaging
// server, which holds the system's settings and its subscribers. The server is a folder of the store (see
// MmsStore.cs); Connect needs the system's trusted server name and password, and every other call needs a
// connection. Ports, SSL and certificate checks do not apply to a folder. Failures raise COMException, as
// the COM library does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace MMSLDAPCOM
{
	[ComImport, Guid("4F1B7D32-9A6C-4E85-B2D0-3C8E6F1A5D97"), CoClass(typeof(MmsLdapClass))]
	public interface MmsLdap
	{
		void Connect(string host, string domain, short ldapPort, bool useSSL, string trustedServer, string password, bool verifyCert);
		void Disconnect();
		bool IsConnected();
		bool CheckSubscriberExists(string mailbox);
		void RetrieveSubscriberList();
		void ReleaseSubscriberList();
		object GetSubscriberList();
		string GetPrevailingAudioFormat();
		string GetUserMailAddress(string mailbox);
		string GetUserFromMailAddress(string mailAddress);
		string GetUserPassword(string mailbox);
		void SetRecordedName(string mailbox, string path);
		bool GetRecordedName(string mailbox, string savePath);
		long GetMailboxMaxAttachmentSize(string mailbox);
		long GetMailboxActiveTUI(string mailbox);
		int GetOptGreetingRule(string mailbox, string greetingNumber);
		void SetSubscriberVariable(string mailbox, string name, string value);
		string GetExtAbsenceGrtEnabled(string mailbox);
		string GetMmVersion();
		string GetPostMasterMailAddress();
		string GetHostDomain();
	}

	public class MmsLdapClass : MmsLdap
	{
		private MmsStore m_store;
		private string[] m_subscribers;

		public void Connect(string host, string domain, short ldapPort, bool useSSL, string trustedServer, string password, bool verifyCert)
		{
			MmsStore store = new MmsStore(host);
			if (trustedServer != store.System("TrustedServer") || password != store.System("Password"))
			{
				throw new COMException("Invalid credentials for trusted server " + trustedServer + ".");
			}
			m_store = store;
		}

		public void Disconnect()
		{
			m_store = null;
			m_subscribers = null;
		}

		public bool IsConnected()
		{
			return m_store != null;
		}

		public bool CheckSubscriberExists(string mailbox)
		{
			return Store.HasMailbox(mailbox);
		}

		public void RetrieveSubscriberList()
		{
			m_subscribers = new List<string>(Store.Mailboxes()).ToArray();
		}

		public void ReleaseSubscriberList()
		{
			m_subscribers = null;
		}

		public object GetSubscriberList()
		{
			return m_subscribers ?? new List<string>(Store.Mailboxes()).ToArray();
		}

		public string GetPrevailingAudioFormat()
		{
			return Store.System("AudioFormat");
		}

		public string GetUserMailAddress(string mailbox)
		{
			return Store.Subscriber(mailbox, "MailAddress");
		}

		/// <summary>
		/// The mailbox whose mail address this is, or empty when none.
		/// </summary>
		public string GetUserFromMailAddress(string mailAddress)
		{
			foreach (string mailbox in Store.Mailboxes())
			{
				if (string.Equals(Store.Subscriber(mailbox, "MailAddress"), mailAddress, StringComparison.OrdinalIgnoreCase))
				{
					return mailbox;
				}
			}
			return string.Empty;
		}

		public string GetUserPassword(string mailbox)
		{
			return Store.Subscriber(mailbox, "Password");
		}

		public void SetRecordedName(string mailbox, string path)
		{
			Store.Subscriber(mailbox);
			File.Copy(path, Path.Combine(Store.MailboxFolder(mailbox), "RecordedName.wav"), true);
		}

		public bool GetRecordedName(string mailbox, string savePath)
		{
			string file = Path.Combine(Store.MailboxFolder(mailbox), "RecordedName.wav");
			if (!Store.HasMailbox(mailbox) || !File.Exists(file))
			{
				return false;
			}
			File.Copy(file, savePath, true);
			return true;
		}

		public long GetMailboxMaxAttachmentSize(string mailbox)
		{
			return long.Parse(Store.Subscriber(mailbox, "MaxAttachmentSize"));
		}

		public long GetMailboxActiveTUI(string mailbox)
		{
			string tui = Store.Subscriber(mailbox, "ActiveTUI");
			return tui.Length == 0 ? 0 : long.Parse(tui);
		}

		/// <summary>
		/// The rule of an optional greeting: the variable msgOptionalGreeting{n}Rule, 0 when unset.
		/// </summary>
		public int GetOptGreetingRule(string mailbox, string greetingNumber)
		{
			string rule = Store.Subscriber(mailbox, "msgOptionalGreeting" + greetingNumber + "Rule");
			return rule.Length == 0 ? 0 : int.Parse(rule);
		}

		public void SetSubscriberVariable(string mailbox, string name, string value)
		{
			Store.SetSubscriber(mailbox, name, value);
		}

		/// <summary>
		/// An AAM system (a version above 5.2) answers with the active greeting (msgActiveGreeting),
		/// an MM system with whether the extended absence greeting is on
		/// (umEnableExtendedAbsenceGreeting).
		/// </summary>
		public string GetExtAbsenceGrtEnabled(string mailbox)
		{
			bool aam = new Version(Store.System("Version")) > new Version(5, 2);
			return Store.Subscriber(mailbox, aam ? "msgActiveGreeting" : "umEnableExtendedAbsenceGreeting");
		}

		public string GetMmVersion()
		{
			return Store.System("Version");
		}

		public string GetPostMasterMailAddress()
		{
			return Store.System("PostMaster");
		}

		public string GetHostDomain()
		{
			return Store.System("Domain");
		}

		private MmsStore Store
		{
			get
			{
				if (m_store == null)
				{
					throw new COMException("Not connected to the directory.");
				}
				return m_store;
			}
		}
	}
}
