// Part of the stand-in for the COM library MMSIMAPCOM (see MmsImap.cs): which items of a mailbox a retrieve
// or an estimate takes. Once locked, the filter cannot be changed.
using System.Runtime.InteropServices;

namespace MMSIMAPCOM
{
	[ComImport, Guid("9E2C5A71-4D3B-4B18-A6F9-0C7D2E8B3A54"), CoClass(typeof(MailboxFilterClass))]
	public interface MailboxFilter
	{
		void SetDateTimeCutOff(int seconds);
		void SetRetrieveEmailMessages(bool retrieve);
		void SetRetrieveFaxMessages(bool retrieve);
		void SetRetrieveVoiceMessages(bool retrieve);
		void SetRetrieveIncomingMessages(bool retrieve);
		void SetRetrieveGreetings(bool retrieve);
		void SetRetrieveRecordedName(bool retrieve);
		void LockMailboxFilter();
		bool AllTypesFiltered();
		bool AllFormatsFiltered();
		bool GetRetrieveGreetings();
		bool GetRetrieveRecordedName();
	}

	public class MailboxFilterClass : MailboxFilter
	{
		private bool m_locked;
		private int m_cutOff = -1;
		private bool m_email, m_fax, m_voice, m_incoming, m_greetings, m_recordedName;

		public void SetDateTimeCutOff(int seconds) { Set(ref m_cutOff, seconds); }
		public void SetRetrieveEmailMessages(bool retrieve) { Set(ref m_email, retrieve); }
		public void SetRetrieveFaxMessages(bool retrieve) { Set(ref m_fax, retrieve); }
		public void SetRetrieveVoiceMessages(bool retrieve) { Set(ref m_voice, retrieve); }
		public void SetRetrieveIncomingMessages(bool retrieve) { Set(ref m_incoming, retrieve); }
		public void SetRetrieveGreetings(bool retrieve) { Set(ref m_greetings, retrieve); }
		public void SetRetrieveRecordedName(bool retrieve) { Set(ref m_recordedName, retrieve); }

		public void LockMailboxFilter()
		{
			m_locked = true;
		}

		public bool AllTypesFiltered()
		{
			return !m_incoming && !m_greetings && !m_recordedName;
		}

		public bool AllFormatsFiltered()
		{
			return !m_voice && !m_fax && !m_email;
		}

		public bool GetRetrieveGreetings()
		{
			return m_greetings;
		}

		public bool GetRetrieveRecordedName()
		{
			return m_recordedName;
		}

		/// <summary>
		/// Whether a message of this context (voice-message, fax-message or other, which is mail)
		/// and date is taken.
		/// </summary>
		internal bool TakesMessage(string context, System.DateTime? date)
		{
			bool format = context == "voice-message" ? m_voice : context == "fax-message" ? m_fax : m_email;
			return m_incoming && format && (m_cutOff == -1 || date == null || date >= System.DateTime.Now.AddSeconds(-m_cutOff));
		}

		private void Set<T>(ref T field, T value)
		{
			if (m_locked)
			{
				throw new COMException("The mailbox filter is locked.");
			}
			field = value;
		}
	}
}
