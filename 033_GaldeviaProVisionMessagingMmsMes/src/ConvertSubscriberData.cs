/*
 * Collects mailbox numbers from a list of strings into MailboxList. It skips empty strings and
 * throws on entries that are not integers or that repeat one already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
	public class ConvertSubscriberData
	{
		#region Private attributes

		private const string SUB_READ_INVALID = "The format of the subscriber file line '{0}' is invalid.";
		private const string SUB_READ_DUP = "The subscriber entry '{0}' appears more than once." + "\n" +
			"Please resolve this before continuing.";
		private LinkedList<string> m_mailboxList = new LinkedList<string>();

		#endregion

		#region Constructor/Destructor

		public ConvertSubscriberData()
		{ }

		#endregion

		public void LoadSubscriberData(LinkedList<string> subsList)
		{
			foreach (string sub in subsList)
			{
				if (sub != string.Empty)
				{
					BigInteger dummy;

					// The check runs on the untrimmed string, which BigInteger accepts with
					// surrounding spaces; duplicates are compared after trimming, and entries
					// stored before a failing one stay in the list.
					if (!BigInteger.TryParse(sub, out dummy))
					{
                        throw new Exception(string.Format(SUB_READ_INVALID, sub));
					}

					if (m_mailboxList.Contains(sub.Trim()))
					{
                        throw new Exception(string.Format(SUB_READ_DUP, sub));
					}

                    m_mailboxList.AddLast(sub.Trim());
                    
				}
			}
		}

		public LinkedList<string> MailboxList
		{
			get
			{
				return m_mailboxList;
			}
		}
	}
}
