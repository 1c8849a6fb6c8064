// Part of the stand-in for the COM library IMAPIWRAPPERLib (see ImapiWrapperIF.cs): a batch of message headers,
// one message header, and a mailbox's greeting map.
using System;
using System.Collections.Generic;
using System.IO;
using MMSLDAPCOM;

namespace IMAPIWRAPPERLib
{
	public interface EnumMsgHeader
	{
		void Begin();
		bool Next(MsgHeaderData headerData);
	}

	/// <summary>
	/// The message folders of one batch; Next reads the next one into the header it is given.
	/// </summary>
	public class EnumMsgHeaderClass : EnumMsgHeader
	{
		internal List<string> Folders = new List<string>();
		private int m_index;

		public void Begin()
		{
			m_index = 0;
		}

		public bool Next(MsgHeaderData headerData)
		{
			if (m_index >= Folders.Count)
			{
				return false;
			}
			((MsgHeaderDataClass)headerData).Read(Folders[m_index++]);
			return true;
		}
	}

	public interface MsgHeaderData
	{
		long MsgId { get; }
		string FileName { get; set; }
		string LocalStoragePath { set; }
		int AudioLength { get; }
		int FaxPages { get; }
		int TextSize { get; }
		int BinarySize { get; }
		IMAPI_MESSAGE_TYPE PrimaryMedia { get; }
		IMAPI_PRIORITY Priority { get; }
		IMAPI_PRIVACY Privacy { get; }
		IMAPI_CATEGORY Category { get; }
		string SubscriberName { get; }
		string SubscriberHandle { get; }
		string Annotation { get; }
		void IncomingMsgDeliveryTime(ref string time, ref int isDaylightTime);
		void OutgoingScheduledTime(ref string time, ref int isDaylightTime);
	}

	public class MsgHeaderDataClass : MsgHeaderData
	{
		private static readonly string[] PARTS = { "voice.wav", "text.txt", "fax.tif", "binary" };
		private Dictionary<string, string> m_header = new Dictionary<string, string>();
		private string m_folder;

		public long MsgId { get; private set; }
		public string FileName { get; set; }
		public string LocalStoragePath { set { Storage = value; } }
		internal string Storage { get; private set; }
		public int AudioLength { get; private set; }
		public int FaxPages { get { return ImapiWrapperIFClass.Number(m_header, "FaxPages"); } }
		public int TextSize { get; private set; }
		public int BinarySize { get; private set; }
		public IMAPI_PRIORITY Priority { get { return Parse(IMAPI_PRIORITY.IMAPI_PRIORITY_NORMAL, "Priority"); } }
		public IMAPI_PRIVACY Privacy { get { return Parse(IMAPI_PRIVACY.IMAPI_PRIVACY_NOT_PRIVATE, "Privacy"); } }
		public IMAPI_CATEGORY Category { get { return Parse(IMAPI_CATEGORY.IMAPI_CATEGORY_NORMAL, "Category"); } }
		public string SubscriberName { get { return ImapiWrapperIFClass.Value(m_header, "SubscriberName"); } }
		public string SubscriberHandle { get { return ImapiWrapperIFClass.Value(m_header, "SubscriberHandle"); } }
		public string Annotation { get { return ImapiWrapperIFClass.Value(m_header, "Annotation"); } }

		/// <summary>
		/// The first part the message has, in the order voice, text, fax, binary.
		/// </summary>
		public IMAPI_MESSAGE_TYPE PrimaryMedia
		{
			get
			{
				IMAPI_MESSAGE_TYPE type = IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_VOICE;
				while (type < IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_BINARY && !File.Exists(Part(type)))
				{
					type++;
				}
				return type;
			}
		}

		public void IncomingMsgDeliveryTime(ref string time, ref int isDaylightTime)
		{
			time = ImapiWrapperIFClass.Value(m_header, "DeliveryTime");
			isDaylightTime = ImapiWrapperIFClass.Number(m_header, "DaylightSaving");
		}

		public void OutgoingScheduledTime(ref string time, ref int isDaylightTime)
		{
			time = ImapiWrapperIFClass.Value(m_header, "ScheduledTime");
			isDaylightTime = ImapiWrapperIFClass.Number(m_header, "DaylightSaving");
		}

		internal void Read(string folder)
		{
			m_folder = folder;
			m_header = MmsStore.ReadPairs(Path.Combine(folder, "header.txt"));
			MsgId = long.Parse(Path.GetFileName(folder));
			FileName = ImapiWrapperIFClass.Value(m_header, "FileName");
			AudioLength = Seconds(Part(IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_VOICE));
			TextSize = Kilobytes(Part(IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_TEXT));
			BinarySize = Kilobytes(Part(IMAPI_MESSAGE_TYPE.IMAPI_MESSAGE_TYPE_BINARY));
		}

		internal string Part(IMAPI_MESSAGE_TYPE type)
		{
			return Path.Combine(m_folder, PARTS[(int)type]);
		}

		/// <summary>
		/// Length of a wav file in whole seconds, rounded up (its byte rate is at offset 28 of the header).
		/// </summary>
		internal static int Seconds(string wav)
		{
			if (!File.Exists(wav))
			{
				return 0;
			}
			byte[] header = new byte[44];
			using (FileStream stream = File.OpenRead(wav))
			{
				stream.Read(header, 0, header.Length);
				return (int)Math.Ceiling((stream.Length - header.Length) / (double)BitConverter.ToInt32(header, 28));
			}
		}

		private static int Kilobytes(string file)
		{
			return File.Exists(file) ? (int)((new FileInfo(file).Length + 1023) / 1024) : 0;
		}

		private T Parse<T>(T missing, string name)
		{
			string value = ImapiWrapperIFClass.Value(m_header, name);
			return value.Length == 0 ? missing : (T)Enum.Parse(typeof(T), typeof(T).Name + "_" + value, true);
		}
	}

	public interface GreetingMapData
	{
		int GreetingSize { get; }
		IMAPI_CALL_TYPE CallType { get; }
		int AllCallGreetingId { get; }
		int BusyGreetingId { get; }
		int NoAnswerGreetingId { get; }
		int AfterHourGreetingId { get; }
		int InternalGreetingId { get; }
		int ExternalGreetingId { get; }
	}

	/// <summary>
	/// GreetingSize is the length of all the mailbox's greetings in seconds.
	/// </summary>
	public class GreetingMapDataClass : GreetingMapData
	{
		public int GreetingSize { get; internal set; }
		public IMAPI_CALL_TYPE CallType { get; internal set; }
		public int AllCallGreetingId { get; internal set; }
		public int BusyGreetingId { get; internal set; }
		public int NoAnswerGreetingId { get; internal set; }
		public int AfterHourGreetingId { get; internal set; }
		public int InternalGreetingId { get; internal set; }
		public int ExternalGreetingId { get; internal set; }
	}
}
