using System;
using System.Collections;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// MsgFilter contains all filter critieria for retrieval and estimation of message download job.
    /// </summary>
	public class MsgFilter
	{
        /// <summary>
        /// Both lists hold what is kept: a message is filtered when its type or formats are not in
        /// them. The caller's lists are stored by reference, so later changes to them change this
        /// filter.
        /// </summary>
        private ArrayList m_msgTypes;
        private ArrayList m_msgFomats;
        /// <summary>
        /// Used only when m_HasDateFilter is true, which only the three-argument constructor sets.
        /// </summary>
        private DateTime m_date;
        private bool m_HasDateFilter;
        private bool m_skipAutoAttendant;
        private bool m_skipBulletinBoard;
        private bool m_EducatorState;
        private bool m_ForcedTutorial;
        private string m_AudioFileExtension = ".wav";
        private int m_GrtLanguage = 1;

        /// <summary>
        /// MsgTypes is an array list of message types.
        /// MsgFormats is an array list of message formats.
        /// date represents the date after which messages should be retrieved.
        /// </summary>
		public MsgFilter(ArrayList msgTypes, ArrayList msgFormats, DateTime date)
		{
            m_msgTypes = msgTypes;
            m_msgFomats = msgFormats;
            m_date = date;
            m_HasDateFilter = true;
		}

        /// <summary>
        /// MsgTypes is an array list of message types.
        /// MsgFormats is an array list of message formats.
        /// </summary>
        public MsgFilter(ArrayList msgTypes, ArrayList msgFormats)
        {
            m_msgTypes = msgTypes;
            m_msgFomats = msgFormats;
            m_HasDateFilter = false;
        }

        /// <summary>
        /// m_skipAutoAttendant is accessor to the Boolean value indicating if AA greetings are filtered.
        /// m_skipBulletinBoard is accessor to the Boolean value indicating if BB are filtered.
        /// </summary>
        public bool SkipAutoAttendant
        {
            get
            {
                return m_skipAutoAttendant;
            }
            set
            {
                m_skipAutoAttendant = value;
            }
        }
        public bool SkipBulletinBoard
        {
            get
            {
                return m_skipBulletinBoard;
            }
            set
            {
                m_skipBulletinBoard = value;
            }
        }
        /// <summary>
        /// Set to true if this cmd is for educator app messages.
        /// </summary>
        public bool SetEducatorState
        {
            get
            {
                return m_EducatorState;
            }
            set
            {
                m_EducatorState = value;
            }
        }
        /// <summary>
        /// Set to true if this cmd is for Forced Tutorial app messages.
        /// </summary>
        public bool SetForcedTutorial
        {
            get
            {
                return m_ForcedTutorial;
            }
            set
            {
                m_ForcedTutorial = value;
            }
        }
        public string AudioFileExtension
        {
            get
            {
                return m_AudioFileExtension;
            }
            set
            {
                m_AudioFileExtension = value;
            }
        }
        public int GrtLanguage
        {
            get
            {
                return m_GrtLanguage;
            }
            set
            {
                m_GrtLanguage = value;
            }
        }

        /// <summary>
        /// NumOfTypesNotFiltered is accessor for the number of message types that will not be get filtered later up. 
        /// </summary>
        public int NumOfTypesNotFiltered
        {
            // This counts the types in the list, which are the types that pass the filter.
            get
            {
                return m_msgTypes.Count;
            }		
        }

        /// <summary>
        /// AllMessageTypesFiltered is a function that returns with true if message types have all been filtered.
        /// </summary>
        public bool AllMessageTypesFiltered()
        {
            // An empty type list means every message type is filtered.
            return m_msgTypes.Count == 0;
        }

        /// <summary>
        /// AllMessageFormatsFiltered is a funciton that returns with true if message formats have all been filtered.
        /// </summary>
        public bool AllMessageFormatsFiltered()
        {
            return m_msgFomats.Count == 0;
        }

        /// <summary>
        /// Function takes a message header, goes through all the filter criteria using the header's message time, and returns with a bool value.
        /// </summary>
        /// <param name="msgHeader"></param>
        /// <returns></returns>
		public bool IsMsgFiltered(MsgHeader msgHeader)
		{
            // DateTime.Parse uses the current culture and throws on an empty or unreadable
            // MsgTime. It runs before any check, so the overload that takes a date avoids this.
            DateTime date = DateTime.Parse(msgHeader.MsgTime);
            // The checks short-circuit in order: type, then format, then time. The format check
            // reads all four size fields and can throw on an empty one.
            return IsMsgTypeFiltered(msgHeader) || IsMsgFormatFiltered(msgHeader) || IsMsgTimeFiltered(date);
		}

        /// <summary>
        /// Function takes a message header and a message time, goes through all the filter criteria, and returns with a bool value.
        /// </summary>
        /// <param name="msgHeader"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool IsMsgFiltered(MsgHeader msgHeader, DateTime date)
        {
            return IsMsgTypeFiltered(msgHeader) || IsMsgFormatFiltered(msgHeader) || IsMsgTimeFiltered(date);
        }

        /// <summary>
        /// Function takes a speified message type in format of MSG_TYPE, message formats in form of ArrayList and message time of DateTime.
        /// Function goes through all the filter criteria, and returns a bool value.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="msgFormats"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool IsMsgFiltered(MSG_TYPE type, ArrayList msgFormats, DateTime date)
        {
            return IsMsgTypeFiltered(type) || IsMsgFormatFiltered(msgFormats) || IsMsgTimeFiltered(date);
        }

        /// <summary>
        /// Function takes a message header, goes through the message format criteria to check if the message format is filtered.
        /// </summary>
        /// <param name="msgHeader"></param>
        /// <returns></returns>
		public bool IsMsgFormatFiltered(MsgHeader msgHeader)
		{
            // A message can carry several formats. Each size getter logs and throws when its field
            // is empty or not a number, so all four must be set, and 0 is allowed.
            ArrayList msgFormats = new ArrayList();
            if(msgHeader.AudioLength > 0)
            {
                msgFormats.Add(MSG_FORMAT.Audio);
            }
            if(msgHeader.FaxPages > 0)
            {
                msgFormats.Add(MSG_FORMAT.Fax);
            }
            if(msgHeader.TextSize > 0)
            {
                msgFormats.Add(MSG_FORMAT.Text);
            }
            if(msgHeader.BinarySize > 0)
            {
                msgFormats.Add(MSG_FORMAT.Binary);
            }

            return IsMsgFormatFiltered(msgFormats);
        }

        /// <summary>
        /// Function takes an array list of message formats, goes through the message format filters to see if the message format is filtered out.
        /// </summary>
        /// <param name="msgFormats"></param>
        /// <returns></returns>
        public bool IsMsgFormatFiltered(ArrayList msgFormats)
        {
            // An empty filter list filters everything. This is checked before a message with no
            // formats, which is otherwise kept. Example: with filter {Audio}, {Fax, Audio} is
            // kept, {Fax} is filtered and {} is kept.
            if(m_msgFomats.Count == 0)
            {
                return true;
            }
            if(msgFormats.Count == 0)
            {
                return false;
            }

            // Each item is cast to MSG_FORMAT, so a list holding any other type throws
            // InvalidCastException.
            foreach(MSG_FORMAT format in msgFormats)
            {
                if(m_msgFomats.Contains(format))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Function takes a message format in type of MSG_FORMAT, goes through the message format filter criteria to see if the message format is filtered out.
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public bool IsMsgFormatFiltered(MSG_FORMAT format)
        {
            return !m_msgFomats.Contains(format);
        }

        /// <summary>
        /// Function takes a message header, goes through message type filter to see if the message type is filtered.
        /// </summary>
        /// <param name="msgHeader"></param>
        /// <returns></returns>
        public bool IsMsgTypeFiltered(MsgHeader msgHeader)
        {
            return IsMsgTypeFiltered(msgHeader.MessageType);
        }

        /// <summary>
        /// Function takes a message type in format of MSG_TYPE, goes through the filter criteria to see if the message type is filtered.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool IsMsgTypeFiltered(MSG_TYPE type)
        {
            // ArrayList.Contains compares the boxed enum values by value, so any MSG_TYPE equal to
            // one in the list matches.
            return !m_msgTypes.Contains(type);
        }

        /// <summary>
        /// Function takes a DateTime value, goes through the message time filter criteria, to see if the message time is filtered.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool IsMsgTimeFiltered(DateTime date)
        {
            //if there is no date filter, return false as time is not filtered.
            if(!m_HasDateFilter) return false;

            // messages received earlier than specified date are filtered out.

            return date < m_date;
        }

	}
}
