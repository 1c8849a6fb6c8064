// Stand-in for the COM library MMSIMAPCOM (MmsImap, MmsImapClass): the message store (IMAP) of an MM
// messaging server, kept as a folder of the store that MMSLDAPCOM reads (see MmsStore.cs there). A mailbox
// is opened with its subscriber's password, or selected after a login with the system's trusted server
// name and password. A composed message is appended to the open mailbox as <mailbox>/Messages/<id>/
// (header.txt and its parts); greetings are kept by type. A retrieve writes, into the folder it is given,
// Messages/IncomingMessage/<id>Header.mm.txt with the message's parts (<id>Audio_<time>.wav, <id>Fax1.tif,
// <id>BODY_TEXT.BD.txt, <id>_<attachment>), and Greetings/ with each greeting under its MM name. Ports and
// SSL do not apply to a folder. Failures raise COMException, as the COM library does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using MMSLDAPCOM;

namespace MMSIMAPCOM
{
	[ComImport, Guid("B84E1F26-6C9A-4D03-8F5B-2A7E0D4C9B61"), CoClass(typeof(MmsImapClass))]
	public interface MmsImap
	{
		void SuperUserLogin(string trustedServer, string password, string host, short imapPort);
		void SuperUserSelectMailbox(string mailbox);
		void SuperUserUnselectMailbox();
		void SuperUserLogout();
		void ConnectToMailbox(string mailbox, string password, string host, short imapPort, bool useSSL);
		void DisconnectFromMailbox();
		bool IsConnectedToMailbox();
		bool IsLoggedInAsSuperUser();
		void SetMmVersion(MM_VERSION version);
		void ComposeMessage(string dateTime, bool isPrivate, bool isUrgent, bool isMultiPart, string mailType, string sender,
			string source, string recipient, string subject, string callerId, bool isLocalSubscriber, bool isNew, bool isNotified);
		void InsertVoiceMessageComponent(string path);
		void InsertBodyTextComponent(string path);
		void InsertFaxComponent(string path);
		void AddAttachment(string path);
		void AppendMessage();
		void DiscardMessage();
		void AppendGreetingToMailbox(string path, GREETING_TYPE type);
		void SendNoOperation();
		string GetMailboxProperties();
		void SetMailboxProperties(string properties);
		void SetGreetingRules(string rulesPath);
		int RetrieveMailboxMessages(string mailboxPath, MailboxFilter filter);
		int RetrieveMailboxGreetings(string mailboxPath, MailboxFilter filter);
		object RetrieveMailboxMessageSizeList(MailboxFilter filter);
		object RetrieveMailboxGreetingSizeList(MailboxFilter filter);
	}

	public class MmsImapClass : MmsImap
	{
		private MmsStore m_store;
		private bool m_superUser;
		private string m_mailbox;
		private MM_VERSION m_version = MM_VERSION.UNKNOWN;
		private Dictionary<string, string> m_header;
		private List<KeyValuePair<string, string>> m_parts;

		public void SuperUserLogin(string trustedServer, string password, string host, short imapPort)
		{
			MmsStore store = new MmsStore(host);
			if (trustedServer != store.System("TrustedServer") || password != store.System("Password"))
			{
				throw new COMException("Login failed for trusted server " + trustedServer + ".");
			}
			m_store = store;
			m_superUser = true;
		}

		public void SuperUserSelectMailbox(string mailbox)
		{
			if (!m_superUser)
			{
				throw new COMException("Not logged in.");
			}
			Select(mailbox);
		}

		public void SuperUserUnselectMailbox()
		{
			m_mailbox = null;
		}

		public void SuperUserLogout()
		{
			m_superUser = false;
			m_mailbox = null;
		}

		public void ConnectToMailbox(string mailbox, string password, string host, short imapPort, bool useSSL)
		{
			m_store = new MmsStore(host);
			if (!m_store.HasMailbox(mailbox) || password != m_store.Subscriber(mailbox, "Password"))
			{
				throw new COMException("Login failed for mailbox " + mailbox + ".");
			}
			m_mailbox = mailbox;
		}

		public void DisconnectFromMailbox()
		{
			m_mailbox = null;
		}

		public bool IsConnectedToMailbox()
		{
			return m_mailbox != null;
		}

		public bool IsLoggedInAsSuperUser()
		{
			return m_superUser;
		}

		public void SetMmVersion(MM_VERSION version)
		{
			m_version = version;
		}

		public void ComposeMessage(string dateTime, bool isPrivate, bool isUrgent, bool isMultiPart, string mailType, string sender,
			string source, string recipient, string subject, string callerId, bool isLocalSubscriber, bool isNew, bool isNotified)
		{
			m_header = new Dictionary<string, string>();
			m_header["Message-Context"] = mailType;
			m_header["Date"] = dateTime;
			m_header["Subject"] = subject;
			m_header["X-AV-Caller-ID"] = callerId;
			m_header["Sensitivity"] = isPrivate ? "private" : string.Empty;
			m_header["X-Priority"] = isUrgent ? "1" : "3";
			m_header["X-AV-From-Subscriber"] = isLocalSubscriber ? "true" : "false";
			m_header["From"] = sender;
			m_header["Return-Path"] = source;
			m_header["To"] = recipient;
			m_header["Status"] = !isNew ? "seen" : isNotified ? "notified" : "new";
			m_parts = new List<KeyValuePair<string, string>>();
		}

		public void InsertVoiceMessageComponent(string path) { AddPart("Audio", path); }
		public void InsertBodyTextComponent(string path) { AddPart("BODY_TEXT", path); }
		public void InsertFaxComponent(string path) { AddPart("Fax", path); }
		public void AddAttachment(string path) { AddPart("_", path); }

		public void AppendMessage()
		{
			if (m_header == null)
			{
				throw new COMException("No message is being composed.");
			}
			string messages = Path.Combine(MailboxFolder, "Messages");
			Directory.CreateDirectory(messages);
			int last = 0;
			foreach (string folder in Directory.GetDirectories(messages))
			{
				last = Math.Max(last, int.Parse(Path.GetFileName(folder)));
			}
			string folderPath = Path.Combine(messages, (last + 1).ToString("D8"));
			Directory.CreateDirectory(folderPath);
			for (int i = 0; i < m_parts.Count; i++)
			{
				File.Copy(m_parts[i].Value, Path.Combine(folderPath, i + "-" + m_parts[i].Key + "-" + Path.GetFileName(m_parts[i].Value)));
			}
			MmsStore.WritePairs(Path.Combine(folderPath, "header.txt"), m_header);
		}

		public void DiscardMessage()
		{
			m_header = null;
			m_parts = null;
		}

		public void AppendGreetingToMailbox(string path, GREETING_TYPE type)
		{
			string greetings = Path.Combine(MailboxFolder, "Greetings");
			Directory.CreateDirectory(greetings);
			File.Copy(path, Path.Combine(greetings, (int)type + Path.GetExtension(path)), true);
		}

		public void SendNoOperation()
		{
			if (m_store == null)
			{
				throw new COMException("Not connected.");
			}
		}

		public string GetMailboxProperties()
		{
			string file = Path.Combine(MailboxFolder, "properties.xml");
			if (!File.Exists(file))
			{
				throw new COMException("Mailbox " + m_mailbox + " has no properties.");
			}
			return File.ReadAllText(file);
		}

		public void SetMailboxProperties(string properties)
		{
			File.WriteAllText(Path.Combine(MailboxFolder, "properties.xml"), properties);
		}

		public void SetGreetingRules(string rulesPath)
		{
			File.Copy(rulesPath, Path.Combine(MailboxFolder, "greetingrules.xml"), true);
		}

		public int RetrieveMailboxMessages(string mailboxPath, MailboxFilter filter)
		{
			int count = 0;
			foreach (string folder in Messages((MailboxFilterClass)filter))
			{
				string id = Path.GetFileName(folder);
				string target = Path.Combine(Path.Combine(mailboxPath, "Messages"), "IncomingMessage");
				Directory.CreateDirectory(target);
				Dictionary<string, string> header = MmsStore.ReadPairs(Path.Combine(folder, "header.txt"));
				DateTime? date = Date(header);
				long stamp = (long)((date ?? File.GetLastWriteTimeUtc(folder)).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
				int voice = 0, fax = 0;
				foreach (string part in Parts(folder))
				{
					string[] name = Path.GetFileName(part).Split(new[] { '-' }, 3);
					string file;
					switch (name[1])
					{
						case "Audio": file = voice++ == 0 ? "Audio_" + stamp + Path.GetExtension(part) : "Audio" + voice + "_mp" + Path.GetExtension(part); break;
						case "Fax": file = "Fax" + ++fax + Path.GetExtension(part); break;
						case "BODY_TEXT": file = "BODY_TEXT.BD.txt"; break;
						default: file = "_" + name[2]; break;
					}
					File.Copy(part, Path.Combine(target, id + file), true);
				}
				Dictionary<string, string> mmHeader = new Dictionary<string, string>();
				foreach (string key in new[] { "Message-Context", "Date", "Subject", "X-AV-Caller-ID", "Sensitivity", "X-Priority", "X-AV-From-Subscriber", "From", "To", "Status" })
				{
					string value;
					header.TryGetValue(key, out value);
					mmHeader[key] = value ?? string.Empty;
				}
				mmHeader["MessageID"] = id;
				MmsStore.WritePairs(Path.Combine(target, id + "Header.mm.txt"), mmHeader);
				count++;
			}
			return count;
		}

		public int RetrieveMailboxGreetings(string mailboxPath, MailboxFilter filter)
		{
			string[] greetings = Greetings(filter);
			string target = Path.Combine(mailboxPath, "Greetings");
			foreach (string greeting in greetings)
			{
				Directory.CreateDirectory(target);
				GREETING_TYPE type = (GREETING_TYPE)int.Parse(Path.GetFileNameWithoutExtension(greeting));
				File.Copy(greeting, Path.Combine(target, GreetingName(type) + Path.GetExtension(greeting)), true);
			}
			string rules = Path.Combine(MailboxFolder, "greetingrules.xml");
			if (filter.GetRetrieveGreetings() && File.Exists(rules))
			{
				Directory.CreateDirectory(target);
				File.Copy(rules, Path.Combine(target, "umGreetingRulesXML.xml"), true);
			}
			return greetings.Length;
		}

		/// <summary>
		/// The size in KB of each message the filter takes.
		/// </summary>
		public object RetrieveMailboxMessageSizeList(MailboxFilter filter)
		{
			List<int> sizes = new List<int>();
			foreach (string folder in Messages((MailboxFilterClass)filter))
			{
				long bytes = 0;
				foreach (string part in Parts(folder))
				{
					bytes += new FileInfo(part).Length;
				}
				sizes.Add(KB(bytes));
			}
			return sizes.ToArray();
		}

		public object RetrieveMailboxGreetingSizeList(MailboxFilter filter)
		{
			List<int> sizes = new List<int>();
			foreach (string greeting in Greetings(filter))
			{
				sizes.Add(KB(new FileInfo(greeting).Length));
			}
			return sizes.ToArray();
		}

		/// <summary>
		/// The file name a greeting of that type has in an MM mailbox.
		/// </summary>
		private static string GreetingName(GREETING_TYPE type)
		{
			int value = (int)type;
			switch (type)
			{
				case GREETING_TYPE.GRT_PERSONAL: return "umPersonalGreeting1";
				case GREETING_TYPE.GRT_BUSY: return "umPleaseHoldPrompt1";
				case GREETING_TYPE.GRT_EAG: return "umExtendedAbsenceGreeting1";
				case GREETING_TYPE.GRT_PERSONAL_NO_ANS: return "PersonalNoAnswer";
				case GREETING_TYPE.GRT_PERSONAL_BUSY: return "PersonalBusy";
				case GREETING_TYPE.GRT_PERSONAL_EAG: return "ExtendedAbsence";
			}
			if (type >= GREETING_TYPE.GRT_OPT_1 && type <= GREETING_TYPE.GRT_OPT_27)
			{
				int index = value - (int)GREETING_TYPE.GRT_OPT_1;
				return string.Format("umOptionalPrompt{0}-{1}", index % 9 + 1, index / 9 + 1);
			}
			if (type >= GREETING_TYPE.GRT_AAM_OPT_9 && type <= GREETING_TYPE.GRT_AAM_OPT_1)
			{
				return "OptionalGreeting" + (value - (int)GREETING_TYPE.GRT_AAM_OPT_9 + 1);
			}
			return "Greeting" + value;
		}

		private string[] Greetings(MailboxFilter filter)
		{
			string greetings = Path.Combine(MailboxFolder, "Greetings");
			if (!filter.GetRetrieveGreetings() || !Directory.Exists(greetings))
			{
				return new string[0];
			}
			string[] files = Directory.GetFiles(greetings);
			Array.Sort(files, (a, b) => int.Parse(Path.GetFileNameWithoutExtension(a)).CompareTo(int.Parse(Path.GetFileNameWithoutExtension(b))));
			return files;
		}

		private List<string> Messages(MailboxFilterClass filter)
		{
			List<string> messages = new List<string>();
			string folder = Path.Combine(MailboxFolder, "Messages");
			if (Directory.Exists(folder))
			{
				foreach (string message in Directory.GetDirectories(folder))
				{
					Dictionary<string, string> header = MmsStore.ReadPairs(Path.Combine(message, "header.txt"));
					string context;
					header.TryGetValue("Message-Context", out context);
					if (filter.TakesMessage(context, Date(header)))
					{
						messages.Add(message);
					}
				}
			}
			messages.Sort(StringComparer.Ordinal);
			return messages;
		}

		/// <summary>
		/// A message's parts ("&lt;index&gt;-&lt;kind&gt;-&lt;name&gt;") in the order they were added.
		/// </summary>
		private static string[] Parts(string folder)
		{
			string[] parts = Directory.GetFiles(folder, "*-*-*");
			Array.Sort(parts, (a, b) => int.Parse(Path.GetFileName(a).Split('-')[0]).CompareTo(int.Parse(Path.GetFileName(b).Split('-')[0])));
			return parts;
		}

		private static DateTime? Date(Dictionary<string, string> header)
		{
			string text;
			DateTime date;
			if (header.TryGetValue("Date", out text) && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
			{
				return date;
			}
			return null;
		}

		private static int KB(long bytes)
		{
			return (int)((bytes + 1023) / 1024);
		}

		private void Select(string mailbox)
		{
			if (!m_store.HasMailbox(mailbox))
			{
				throw new COMException("Mailbox " + mailbox + " does not exist.");
			}
			m_mailbox = mailbox;
		}

		private void AddPart(string kind, string path)
		{
			if (m_parts == null)
			{
				throw new COMException("No message is being composed.");
			}
			if (!File.Exists(path))
			{
				throw new COMException("File " + path + " does not exist.");
			}
			m_parts.Add(new KeyValuePair<string, string>(kind, path));
		}

		private string MailboxFolder
		{
			get
			{
				if (m_mailbox == null)
				{
					throw new COMException("No mailbox is open.");
				}
				return m_store.MailboxFolder(m_mailbox);
			}
		}
	}
}
