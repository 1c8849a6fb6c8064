/*
 * Holds the options for retrieving mailbox content: six flags for message types and formats, a
 * numeric cut-off and an after-date string. Callers set these through a constructor or the
 * properties. They can then ask whether every type or every format is switched off, and can turn a
 * date string into a DateTime.
 */
using System;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
	public class OLMailboxFilter
	{
		private bool m_bFilterLocked;
		private bool m_bRetrieveIncoming;
		private bool m_bRetrieveGreetings;
		private bool m_bRetrieveRecordedName;
		private bool m_bRetrieveVoice;
		private bool m_bRetrieveFax;
		private bool m_bRetrieveEmail;
		private long m_lDateTimeCutOff;
		private string m_sAfterDate;

		public OLMailboxFilter()
		{
			m_bRetrieveEmail = false;
			m_bRetrieveFax = false;
			m_bRetrieveGreetings = false;
			m_bRetrieveIncoming = false;
			m_bRetrieveRecordedName = false;
			m_bRetrieveVoice = false;
			// The cut-off starts at -1 and the after-date starts empty.
			m_lDateTimeCutOff = -1;
			m_sAfterDate = "";
		}
		/// <summary>
		/// This overload sets the six flags; when bNoDate is set, the cut-off is -1 and the
		/// after-date is "", as in the default constructor.
		/// </summary>
		public OLMailboxFilter(bool bAudio, bool bFax, bool bEmail, bool bIncoming, bool bGreetings, bool bRecName, bool bNoDate)
		{
			m_bRetrieveEmail = bEmail;
			m_bRetrieveFax = bFax;
			m_bRetrieveGreetings = bGreetings;
			m_bRetrieveIncoming = bIncoming;
			m_bRetrieveRecordedName = bRecName;
			m_bRetrieveVoice = bAudio;
			if(bNoDate)
			{
				m_lDateTimeCutOff = -1;
				m_sAfterDate = "";
			}
		}

		public bool RetrieveEmail
		{
			get
			{
				return m_bRetrieveEmail;
			}
			set
			{
				m_bRetrieveEmail = value;
			}
		}

		public bool RetrieveFax
		{
			get
			{
				return m_bRetrieveFax;
			}
			set
			{
				m_bRetrieveFax = value;
			}
		}

		public bool RetrieveGreetings
		{
			get
			{
				return m_bRetrieveGreetings;
			}
			set
			{
				m_bRetrieveGreetings = value;
			}
		}

		public bool RetrieveIncoming
		{
			get
			{
				return m_bRetrieveIncoming;
			}
			set
			{
				m_bRetrieveIncoming = value;
			}
		}

		public bool RetrieveRecordedName
		{
			get
			{
				return m_bRetrieveRecordedName;
			}
			set
			{
				m_bRetrieveRecordedName = value;
			}
		}

		public bool RetrieveVoice
		{
			get
			{
				return m_bRetrieveVoice;
			}
			set
			{
				m_bRetrieveVoice = value;
			}
		}

		public long DateTimeOff
		{
			get
			{
				return m_lDateTimeCutOff;
			}
			set
			{
				m_lDateTimeCutOff = value;
			}
		}
		public string AfterDate
		{
			get
			{
				return m_sAfterDate;
			}
			set
			{
				m_sAfterDate = value;
			}
		}
		/// <summary>
		/// True when incoming messages, greetings and recorded names are all switched off; the
		/// format flags are not considered.
		/// </summary>
		public bool AllTypesFiltered()
		{
			if(!RetrieveIncoming && !m_bRetrieveGreetings && !RetrieveRecordedName)
				return true;
			return false;
		}

		/// <summary>
		/// True when voice, fax and email are all switched off; any one set flag makes it return
		/// false.
		/// </summary>
		public bool AllFormatsFiltered()
		{
			if(!m_bRetrieveVoice && !m_bRetrieveFax && !m_bRetrieveEmail)
				return true;
			return false;
		}
		public DateTime getParsedDateTime(string mDate)
		{
			DateTime mParsedDate;
			// The first pattern matches a one-digit day padded with two spaces, such as "Mon Jan
			// 5 10:00:00 2024"; the second matches a two-digit day.
			string[] formats = { "ddd MMM  d HH:mm:ss yyyy", "ddd MMM dd HH:mm:ss yyyy" };

            // General parsing with the current culture is tried first, and the exact formats run
            // only if it fails, also with the current culture because the provider is null. If
            // both fail, DateTime.MinValue is returned, since TryParseExact sets the out value to
            // it.
            if (!DateTime.TryParse(mDate, out mParsedDate))
            {
                DateTime.TryParseExact(mDate, formats, null,
                              System.Globalization.DateTimeStyles.None,
                              out mParsedDate);
            }
            return mParsedDate;

		}
	}
}
