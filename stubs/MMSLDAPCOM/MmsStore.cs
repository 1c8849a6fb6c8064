// Part of the stand-in for the MM messaging server (see MmsLdap.cs): the server's data, kept as a folder.
// The store's root is the registry value MessagingStore of HKCU\Software\Galdevia\ProVision, else
// <ApplicationData>/ProVision/MessagingStore. Each MM system is the folder <root>/<host name>, where the
// host name is the one its settings give (this machine):
//   system.txt                 Domain, Version (e.g. 5.2), PostMaster, AudioFormat, TrustedServer, Password
//   <mailbox>/subscriber.txt   Password, MailAddress, MaxAttachmentSize, ActiveTUI and the subscriber's
//                              variables by name
//   <mailbox>/RecordedName.wav the recorded name
//   <mailbox>/Messages/<id>/   a message: header.txt and its parts (MMSIMAPCOM)
//   <mailbox>/Greetings/       greetings by type; properties.xml, greetingrules.xml beside (MMSIMAPCOM)
// The .txt files hold one "name = value" line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace MMSLDAPCOM
{
	public class MmsStore
	{
		private readonly string m_folder;

		/// <summary>
		/// The MM system of that host; a host with no folder in the store cannot be reached.
		/// </summary>
		public MmsStore(string host)
		{
			m_folder = Path.Combine(Root, host ?? string.Empty);
			if (string.IsNullOrEmpty(host) || !Directory.Exists(m_folder))
			{
				throw new COMException("Could not connect to the messaging server " + host + ".");
			}
		}

		public static string Root
		{
			get
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Galdevia\ProVision");
				string root = key == null ? null : key.GetValue("MessagingStore") as string;
				return string.IsNullOrEmpty(root)
					? Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ProVision"), "MessagingStore")
					: root;
			}
		}

		public string System(string name)
		{
			string value;
			ReadPairs(Path.Combine(m_folder, "system.txt")).TryGetValue(name, out value);
			return value ?? string.Empty;
		}

		public bool HasMailbox(string mailbox)
		{
			return !string.IsNullOrEmpty(mailbox) && File.Exists(Path.Combine(MailboxFolder(mailbox), "subscriber.txt"));
		}

		public string MailboxFolder(string mailbox)
		{
			return Path.Combine(m_folder, mailbox);
		}

		public IEnumerable<string> Mailboxes()
		{
			List<string> mailboxes = new List<string>();
			foreach (string folder in Directory.GetDirectories(m_folder))
			{
				if (HasMailbox(Path.GetFileName(folder)))
				{
					mailboxes.Add(Path.GetFileName(folder));
				}
			}
			mailboxes.Sort();
			return mailboxes;
		}

		/// <summary>
		/// A subscriber's values; an unknown mailbox raises a COMException.
		/// </summary>
		public Dictionary<string, string> Subscriber(string mailbox)
		{
			if (!HasMailbox(mailbox))
			{
				throw new COMException("No subscriber exists at " + mailbox + ".");
			}
			return ReadPairs(Path.Combine(MailboxFolder(mailbox), "subscriber.txt"));
		}

		public string Subscriber(string mailbox, string name)
		{
			string value;
			Subscriber(mailbox).TryGetValue(name, out value);
			return value ?? string.Empty;
		}

		public void SetSubscriber(string mailbox, string name, string value)
		{
			Dictionary<string, string> values = Subscriber(mailbox);
			values[name] = value;
			WritePairs(Path.Combine(MailboxFolder(mailbox), "subscriber.txt"), values);
		}

		public static Dictionary<string, string> ReadPairs(string path)
		{
			Dictionary<string, string> pairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					int index = line.IndexOf('=');
					if (index > 0)
					{
						pairs[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
					}
				}
			}
			return pairs;
		}

		public static void WritePairs(string path, Dictionary<string, string> pairs)
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in pairs)
			{
				lines.Add(pair.Key + " = " + pair.Value);
			}
			File.WriteAllLines(path, lines.ToArray());
		}
	}
}
