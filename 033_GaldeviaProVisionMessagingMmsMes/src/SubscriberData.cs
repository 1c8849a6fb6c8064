/*
 * Base for subscriber stores. It holds the source machine name and extension-keyed maps of
 * MailboxDetails that subclasses fill and query through the two GetMailboxDetails overloads, plus
 * a helper that splits a text line into two fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public abstract class SubscriberData
    {
        protected const string SUB_READ_INVALID = "The format of the subscriber file line '{0}' is invalid.";
        protected const string SUB_READ_DUP = "The subscriber entry '{0}' appears more than once." + "\n" +
            "Please resolve this before continuing.";
		protected const string SUB_READ_SERVER_ERROR = "Could not retrieve subscriber details from server for subscriber {0}: {1}";
        protected string m_machine = null;
        protected Dictionary<string, MailboxDetails> m_mailboxMap = new Dictionary<string, MailboxDetails>();
        /// <summary>
        /// Keyed first by company, then by extension; MailBoxListOL indexes it directly and so
        /// throws KeyNotFoundException for an unknown company.
        /// </summary>
        protected Dictionary<string, Dictionary<string, MailboxDetails>> m_mailboxMapOL = new Dictionary<string, Dictionary<string, MailboxDetails>>();
        protected char[] DELIMITERS = { ' ', '\t' };
        public abstract bool GetMailboxDetails(string ext, out MailboxDetails details);
        public abstract bool GetMailboxDetails(string ext, string company, out MailboxDetails details);
        public SubscriberData(string sourceMachine)
        {
            m_machine = sourceMachine;
        }

        public string Machine
        {
            get
            {
                return m_machine;
            }
        }

        public Dictionary<string, MailboxDetails>.KeyCollection MailboxList
        {
            get
            {
                return m_mailboxMap.Keys;
            }
        }

        public Dictionary<string, Dictionary<string, MailboxDetails>>.KeyCollection MailBoxListCompanies
        {
            get
            {
                return m_mailboxMapOL.Keys;
            }
        }

        public Dictionary<string, MailboxDetails>.KeyCollection MailBoxListOL(string company)
        {
            return m_mailboxMapOL[company].Keys;
        }

        #region Protected Methods

        /// <summary>
        /// Takes the first two non-empty tokens between spaces and tabs, so runs of delimiters are
        /// skipped and further tokens ignored: "123  \t 456 789" gives "123" and "456", while "123"
        /// alone leaves the second value null.
        /// </summary>
        protected void ParseSubscriberLine(string line, out string[] values)
		{
			string[] temp = line.Split(DELIMITERS);
			values = new string[2];
			int tempLength = temp.Length;

			// Extracts the subscribers
			for (int i = 0, j = 0; i < values.Length && j < tempLength; j++)
			{
				if (temp[j] != string.Empty)
				{
					// Trim also removes whitespace other than the delimiters, such as a trailing
					// carriage return.
					values[i] = temp[j].Trim();
					i++;
				}

			}
		}

		#endregion
    
    }
}
