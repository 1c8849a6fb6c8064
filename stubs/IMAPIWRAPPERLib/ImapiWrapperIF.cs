// Stand-in for the COM library IMAPIWRAPPERLib (ImapiWrapperIF, ImapiWrapperIFClass): the IMAPI interface of an
// Audix messaging system, kept as a folder of the store that MMSLDAPCOM reads (the registry value MessagingStore
// of HKCU\Software\Galdevia\ProVision, else <ApplicationData>/ProVision/MessagingStore). An Audix system is the
// folder <store>/<system id>/:
//   system.txt                     Service and Password, which Open checks
//   <ext>/subscriber.txt           Type (the permission letter: a auto attendant, p bulletin board), SwitchLocation,
//                                  CallType (ALL_CALLS, BUSY, BUSY_ANDFILESPACE, INTERNAL, INTERNAL_ANDFILESPACE) and
//                                  the greeting numbers AllCall, Busy, NoAnswer, AfterHour, Internal, External
//   <ext>/Greeting<n>.wav          greeting n; <ext>/RecordedName.wav the recorded name
//   <ext>/received|sending|saved/<id>/
//                                  a message: header.txt (DeliveryTime, ScheduledTime, DaylightSaving, Priority,
//                                  Privacy, Category, SubscriberName, SubscriberHandle, Annotation, FaxPages, FileName)
//                                  and its parts voice.wav, text.txt, fax.tif, binary
// The .txt files hold one "name = value" line each. Sizes are read from the parts: audio in seconds, text and
// binary in KB. A failed call returns false and GetLastError tells why; every call clears the error first.
using System;
using System.Collections.Generic;
using System.IO;
using MMSLDAPCOM;

namespace IMAPIWRAPPERLib
{
	public interface ImapiWrapperIF
	{
		bool Open(string systemId, string trustedServer, string service, string passwd, string externalPasswd);
		void Close();
		string GetLastError();
		bool GetMsgHeaders(string extension, IMAPI_MAILBOX_TYPE mailboxType, bool firstMsg, EnumMsgHeader enumHeader);
		bool GetMsgComponent(string extension, IMAPI_MESSAGE_TYPE msgType, MsgHeaderData headerData);
		bool GetGreetingMap(string extension, GreetingMapData gMapData);
		bool GetGreetingMsg(string extension, int greetingNum, string filePath);
		bool GetRecordName(string extension, string filePath);
		bool GetSubscriberInfo(string extension, ref short subPerm, ref short switchLoc);
		bool IsGreetingPresent(string extension, int greetingNum);
	}

	public class ImapiWrapperIFClass : ImapiWrapperIF
	{
		// Headers come in batches of this many; the call after the last batch fails with NO_MORE_ENTRIES.
		private const int BATCH = 8;
		private const string NO_MORE_ENTRIES = "No more entries to be retrieved";

		private string m_system;
		private string m_lastError = string.Empty;
		private int m_next;

		public bool Open(string systemId, string trustedServer, string service, string passwd, string externalPasswd)
		{
			m_lastError = string.Empty;
			string folder = Path.Combine(MmsStore.Root, systemId ?? string.Empty);
			if (string.IsNullOrEmpty(systemId) || !Directory.Exists(folder))
			{
				return Fail("Audix system " + systemId + " cannot be reached.");
			}
			Dictionary<string, string> system = MmsStore.ReadPairs(Path.Combine(folder, "system.txt"));
			if (Value(system, "Service") != service)
			{
				return Fail("Service " + service + " is not offered by Audix system " + systemId + ".");
			}
			if (Value(system, "Password") != passwd)
			{
				return Fail("Login to service " + service + " failed: invalid password.");
			}
			m_system = folder;
			return true;
		}

		public void Close()
		{
			m_system = null;
		}

		public string GetLastError()
		{
			return m_lastError;
		}

		public bool GetMsgHeaders(string extension, IMAPI_MAILBOX_TYPE mailboxType, bool firstMsg, EnumMsgHeader enumHeader)
		{
			if (!Mailbox(extension))
			{
				return false;
			}
			string folder = Path.Combine(Path.Combine(m_system, extension), mailboxType.ToString().Substring(19).ToLowerInvariant());
			List<string> messages = new List<string>(Directory.Exists(folder) ? Directory.GetDirectories(folder) : new string[0]);
			messages.Sort(StringComparer.Ordinal);
			m_next = firstMsg ? 0 : m_next;
			if (m_next >= messages.Count)
			{
				return Fail(NO_MORE_ENTRIES);
			}
			((EnumMsgHeaderClass)enumHeader).Folders = messages.GetRange(m_next, Math.Min(BATCH, messages.Count - m_next));
			m_next += BATCH;
			return true;
		}

		public bool GetMsgComponent(string extension, IMAPI_MESSAGE_TYPE msgType, MsgHeaderData headerData)
		{
			if (!Mailbox(extension))
			{
				return false;
			}
			MsgHeaderDataClass header = (MsgHeaderDataClass)headerData;
			string part = header.Part(msgType);
			if (!File.Exists(part))
			{
				return Fail("Message " + header.MsgId + " of mailbox " + extension + " has no " + msgType + " component.");
			}
			File.Copy(part, header.Storage, true);
			return true;
		}

		public bool GetGreetingMap(string extension, GreetingMapData gMapData)
		{
			if (!Mailbox(extension))
			{
				return false;
			}
			Dictionary<string, string> subscriber = Subscriber(extension);
			GreetingMapDataClass map = (GreetingMapDataClass)gMapData;
			string callType = Value(subscriber, "CallType");
			map.CallType = (IMAPI_CALL_TYPE)Enum.Parse(typeof(IMAPI_CALL_TYPE), "IMAPI_CALL_TYPE_" + (callType.Length == 0 ? "ALL_CALLS" : callType), true);
			map.AllCallGreetingId = Number(subscriber, "AllCall");
			map.BusyGreetingId = Number(subscriber, "Busy");
			map.NoAnswerGreetingId = Number(subscriber, "NoAnswer");
			map.AfterHourGreetingId = Number(subscriber, "AfterHour");
			map.InternalGreetingId = Number(subscriber, "Internal");
			map.ExternalGreetingId = Number(subscriber, "External");
			map.GreetingSize = 0;
			foreach (string greeting in Directory.GetFiles(Path.Combine(m_system, extension), "Greeting*.wav"))
			{
				map.GreetingSize += MsgHeaderDataClass.Seconds(greeting);
			}
			return true;
		}

		public bool GetGreetingMsg(string extension, int greetingNum, string filePath)
		{
			if (!IsGreetingPresent(extension, greetingNum))
			{
				return m_lastError.Length == 0 ? Fail("Mailbox " + extension + " has no greeting " + greetingNum + ".") : false;
			}
			File.Copy(Path.Combine(Path.Combine(m_system, extension), "Greeting" + greetingNum + ".wav"), filePath, true);
			return true;
		}

		/// <summary>
		/// A mailbox without a recorded name succeeds with no file, and says so in GetLastError.
		/// </summary>
		public bool GetRecordName(string extension, string filePath)
		{
			if (!Mailbox(extension))
			{
				return false;
			}
			string name = Path.Combine(Path.Combine(m_system, extension), "RecordedName.wav");
			if (!File.Exists(name))
			{
				m_lastError = "Mailbox " + extension + " has no recorded name.";
				return true;
			}
			File.Copy(name, filePath, true);
			return true;
		}

		public bool GetSubscriberInfo(string extension, ref short subPerm, ref short switchLoc)
		{
			if (!Mailbox(extension))
			{
				return false;
			}
			Dictionary<string, string> subscriber = Subscriber(extension);
			string type = Value(subscriber, "Type");
			subPerm = type.Length == 0 ? (short)0 : (short)type[0];
			switchLoc = (short)Number(subscriber, "SwitchLocation");
			return true;
		}

		public bool IsGreetingPresent(string extension, int greetingNum)
		{
			return Mailbox(extension) && File.Exists(Path.Combine(Path.Combine(m_system, extension), "Greeting" + greetingNum + ".wav"));
		}

		/// <summary>
		/// Clears the last error; false (with the reason) when the system is not open or has no such mailbox.
		/// </summary>
		private bool Mailbox(string extension)
		{
			m_lastError = string.Empty;
			if (m_system == null)
			{
				return Fail("The connection to the Audix system is not open.");
			}
			if (string.IsNullOrEmpty(extension) || !File.Exists(Path.Combine(Path.Combine(m_system, extension), "subscriber.txt")))
			{
				return Fail("Subscriber " + extension + " does not exist.");
			}
			return true;
		}

		private Dictionary<string, string> Subscriber(string extension)
		{
			return MmsStore.ReadPairs(Path.Combine(Path.Combine(m_system, extension), "subscriber.txt"));
		}

		private bool Fail(string error)
		{
			m_lastError = error;
			return false;
		}

		internal static string Value(Dictionary<string, string> pairs, string name)
		{
			string value;
			return pairs.TryGetValue(name, out value) ? value : string.Empty;
		}

		internal static int Number(Dictionary<string, string> pairs, string name)
		{
			string value = Value(pairs, name);
			return value.Length == 0 ? 0 : int.Parse(value);
		}
	}
}
