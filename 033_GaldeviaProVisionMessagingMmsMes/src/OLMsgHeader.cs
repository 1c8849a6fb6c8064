using System;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.IO.Ports;

using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
	/// <summary>
	/// Implementation of the message header interface for messages retrieved from
	/// Galdevia Officelinx systems.
	/// </summary>
    public class OLMsgHeader : MmMsgHeader
    {

		const string CREATED_DATE_FIELD		= "DateTimeCreated";
		const string DELIVERY_DATE_FIELD	= "DeliveryDate";
		const string PRIVATE_FIELD			= "Private";
		const string URGENT_FIELD			= "Urgent";
		const string STATUS_FIELD			= "Status";
		const string READ_FIELD				= "Read";
		const string NOTIFIED_VALUE			= "notified";
		const string VOICE_FORMAT_FIELD		= "VoiceFormat";
		const string FILE_TYPE				= "FileType";
		const string RECENT_FIELD			= "Recent";
		const string TRUE_VALUE				= "true";
		const string FILE_TYPE_VOICE		= "4";
		const string FILE_TYPE_FAX			= "2";
		const string FILE_TYPE_ALL			= "0";

        public OLMsgHeader(MailboxDetails mDetails, string topic)
            :base(mDetails)
		{
			m_topic = topic;
			AddKeysToMap();
		}

        public OLMsgHeader()
            :base()
        {
            m_mailboxDetails = null;
            AddKeysToMap();
        }

		public override string MessageDate
		{
			get
			{
				// The indexer throws for a missing key. The keys read here are added in the
				// constructor, except STATUS_FIELD, which is never added by this class.
				return( m_map[DELIVERY_DATE_FIELD] );
			}
		}

		public string Status
		{
			get
			{
				return( m_map[STATUS_FIELD] );
			}
		}

		public override bool IsNew()
		{
			// Anything other than exactly "true" counts as new. This includes an empty value, so a
			// header with no Read value reads as unread.
			return (m_map[READ_FIELD] != TRUE_VALUE);
		}

		public override string MailType
		{
			get
			{
				// Only FileType "4" maps to voice. Every other value, including the fax value "2",
				// gives null.
				if ( m_map[FILE_TYPE] == FILE_TYPE_VOICE )
				{
					return MSG_CONTEXT_VOICE;
				}
				else
				{
					return null;
				}
			}
		}

		public override MSG_TYPE GetMsgType()
		{
			return MSG_TYPE.IncomingMessage;
		}

		public override bool IsPrivate()
		{
			return m_map[PRIVATE_FIELD] == TRUE_VALUE;
		}

		public override bool IsUrgent()
		{
			return m_map[URGENT_FIELD] == TRUE_VALUE;
		}

		/// <summary>
		/// Save the message header to a file.
		/// </summary>
		/// <param name="folderPath">Path where the header will be saved. It is possible also to include the destination file name.</param>
		public override void SaveToFile(string folderPath) 
		{
            // The file name is the MessageID followed by Header.am.txt, inside the given folder.
            Save(Path.Combine(folderPath, MessageID + "Header.am.txt"));
		}

		/// <summary>
		/// Save a message header to a give file path.
		/// </summary>
		/// <param name="filePath">File to be saved.</param>
		/// <returns>True if success, otherwise false.</returns>
		public override bool Save(string filePath)
		{
			// The file is deleted first because OpenOrCreate would not truncate it. A shorter
			// header written over a longer one would otherwise keep stale trailing lines.
			if (System.IO.File.Exists(filePath))
			{
				System.IO.File.Delete(filePath);
			}
			// Opened with FileShare.None. If WriteLine throws, the writer is not closed and the
			// file stays locked.
			System.IO.StreamWriter sw = new System.IO.StreamWriter(new System.IO.FileStream(filePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.None));

			m_map.GetEnumerator();
			foreach (string key in m_map.Keys)
			{
				sw.WriteLine(pairTemplate, key, m_map[key]);
			}
			sw.Flush();
			sw.Close();
			return true;
		}

		/// <summary>
		/// This method contains magic to support multiple DateTime formats.
		/// </summary>
		/// <param name="mDate" type="DateTime"></param>
		protected DateTime getParsedDateTime(string mDate)
		{
			DateTime dParsed;
			// need to try different combinations
			//
			// ddd MMM  d HH:mm:ss yyyy
			// ddd MMM dd HH:mm:ss yyyy
			string[] sFormats = new string[] {"ddd MMM  d HH:mm:ss yyyy", "ddd MMM dd HH:mm:ss yyyy"};
			
			// The culture-aware parse is tried first. The fixed formats, with a double space
			// before a single-digit day, are used only as a fallback.
			if (!DateTime.TryParse(mDate, out dParsed))
			{
				// The result is ignored. When both parses fail, dParsed is DateTime.MinValue and
				// is returned with no error.
				DateTime.TryParseExact(mDate, sFormats, null, System.Globalization.DateTimeStyles.None, out dParsed);
			}

            return dParsed;
        }

		/// <summary>
		/// Add specific OL fields to the key map
		/// </summary>
		private void AddKeysToMap()
		{
			// Dictionary-style Add throws if the base class already added any of these keys.
			m_map.Add( CREATED_DATE_FIELD		, string.Empty );
			m_map.Add( PRIVATE_FIELD			, string.Empty );
			m_map.Add( VOICE_FORMAT_FIELD		, string.Empty );
			m_map.Add( FILE_TYPE				, string.Empty );
			m_map.Add( DELIVERY_DATE_FIELD		, string.Empty );
			m_map.Add( READ_FIELD				, string.Empty );
			m_map.Add( URGENT_FIELD				, string.Empty );
			m_map.Add( RECENT_FIELD				, string.Empty );
		}
	}
}
