using System;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// GreetingMap holds persistence data on greeting, it provides methods to persist data as well as accessors to member variables.
    /// </summary>
    public class GreetingMap : PersistData
    {
        /// <summary>
        /// GreetingType is an enumerated greeting type:
        /// All call, Busy/No answer, Busy/No answer and After-Hour, Int/Ext, and Int/Ext and After-Hour reprsesents 5 combinations of all possible greetings.
        /// </summary>
        public enum GREETING_TYPE
        {
            /// <summary>
            /// Values are saved by name through ToString and Enum.Parse, so renaming a member
            /// breaks files saved earlier.
            /// </summary>
            AllCall,
            BusyNoAnswer,
            BusyNoAnswerAfterHour,
            IntExt,
            IntExtAfterHour
        }

        /// <summary>
        /// These key strings are written verbatim as keys in the saved file, so renaming one stops
        /// existing files from loading that value.
        /// </summary>
        private const string GREETING_TYPE_TEXT = "greeting type";
        private const string AFTER_HOUR_GREETING_ID = "after hour greeting id";
        private const string NO_ANSWER_GREETING_ID = "no answer greeting id";
        private const string BUSY_GREETING_ID = "busy greeting id";
        private const string ALL_CALL_GREETING_ID = "all call greeting id";
        private const string GREETINGS_SIZE = "total greetings size";
        private const string INTERNAL_GREETING_ID = "internal greeting id";
        private const string EXTERNAL_GREETING_ID = "external greeting id";

        /// <summary>
        /// Constructor creates a GreetingMap object, adding 8 properties:
        ///		greeting type, after-hour greeting id, no-answer greeting id, busy greeting id, 
        ///		all-call greeting id, greetings size, internal greeting id, and external greeting id
        /// and initializes all to empty strings.
        /// </summary>
        public GreetingMap(string topic)
        {
            m_topic = topic;
                            
            // Load only fills keys already in the map, so a value whose key is not added here is
            // never read back from a file.
            m_map.Add(GREETING_TYPE_TEXT, string.Empty);
            m_map.Add(AFTER_HOUR_GREETING_ID, string.Empty);
            m_map.Add(NO_ANSWER_GREETING_ID, string.Empty);
            m_map.Add(BUSY_GREETING_ID, string.Empty);
            m_map.Add(ALL_CALL_GREETING_ID, string.Empty);
            m_map.Add(INTERNAL_GREETING_ID, string.Empty);
            m_map.Add(EXTERNAL_GREETING_ID, string.Empty);
            m_map.Add(GREETINGS_SIZE, string.Empty);
        }

        /// <summary>
        /// Properties of greeting type.
        /// </summary>
        public GREETING_TYPE GreetingType
        {
            get
            {
                // Enum.Parse throws on the empty initial value, so reading GreetingType before it
                // is set or loaded raises an exception.
                return (GREETING_TYPE) Enum.Parse(typeof(GREETING_TYPE), m_map[GREETING_TYPE_TEXT]);
            }
            set
            {
                m_map[GREETING_TYPE_TEXT] = value.ToString();
            }
        }

        public int AfterHourGreetingId
        {
            get
            {
                // An empty value reads as 0. An unparsable value is logged and also reads as 0, so
                // these getters do not throw.
                return GetValueFromStringDictionary(AFTER_HOUR_GREETING_ID);
            }
            set
            {
                m_map[AFTER_HOUR_GREETING_ID] = value.ToString();
            }
        }

        public int NoAnswerGreetingId
        {
            get
            {
                return GetValueFromStringDictionary(NO_ANSWER_GREETING_ID);
            }
            set
            {
                m_map[NO_ANSWER_GREETING_ID] = value.ToString();
            }
        }

        public int BusyGreetingId
        {
            get
            {
                return GetValueFromStringDictionary(BUSY_GREETING_ID);
            }
            set	
            {
                m_map[BUSY_GREETING_ID] = value.ToString();
            }
        }

        public int AllCallGreetingId
        {
            get
            {
                return GetValueFromStringDictionary(ALL_CALL_GREETING_ID);
            }	
            set
            {
                m_map[ALL_CALL_GREETING_ID] = value.ToString();
            }
        }

        public int InternalGreetingId
        {
            get
            {
                return GetValueFromStringDictionary(INTERNAL_GREETING_ID);
            }	
            set
            {
                m_map[INTERNAL_GREETING_ID] = value.ToString();
            }
        }

        public int ExternalGreetingId
        {
            get
            {
                return GetValueFromStringDictionary(EXTERNAL_GREETING_ID);
            }	
            set
            {
                m_map[EXTERNAL_GREETING_ID] = value.ToString();
            }
        }

        public long SizeOfGreetings
        {
            get
            {
                // This goes through the same int helper as the ids: an empty value, or text that
                // int.Parse rejects, comes back as 0.
                return GetValueFromStringDictionary(GREETINGS_SIZE);
            }
            set
            {
                m_map[GREETINGS_SIZE] = value.ToString();
            }
        }

    }
}
