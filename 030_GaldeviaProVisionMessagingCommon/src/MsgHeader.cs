using System;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// MsgHeader is a message data container, it provides accessor methods to each message data member as well as methods to persist data.
    /// </summary>
	public class MsgHeader : PersistData
    {
        /// <summary>
        /// These strings are the keys in saved header files, so renaming one stops existing files
        /// from loading that field.
        /// </summary>
        private const string MSG_ID           = "message id";
		private const string MESSAGE_TYPE     = "message type";
		private const string FILE_NAME        = "file name";
        private const string PRIMARY_MEDIA    = "primary media";
		private const string PRIVACY          = "privacy";
         private const string MSG_TIME         = "message time";
        private const string AUDIX_TIME_ZONE  = "audix time zone";
        private const string AUDIX_DAYLIGHT_SAVING = "audix daylight saving";
        private const string SUBSCIRBER_ADDRESS = "subscriber address";
		private const string SUBSCRIBER_NAME   = "subscriber name";
		 private const string AUDIO_LEN_SEC    = "audio length in sec";
        private const string FAX_PAGES        = "fax pages";
        private const string TEXT_SIZE        = "text size in kb";
		private const string BINARY_SIZE       = "binary size in kb";
		private const string PRIORITY         = "priority";
        private const string ANNOTATION       = "annotation";
        private const string STATUS           = "status";

        /// <summary>
        /// Constructor of MsgHeader, it takes topic.
        /// Message headers consist of 18 possible members: message id, message type, file name, primary media, privacy, message time, 
        /// audix time zone, audix daylight saving, subscriber address, subscriber name, audio length in sec, fax pages, text size in kb, binary size in kb, priority, annotation,
        /// status and uploaded flag.
        /// </summary>
        public MsgHeader(string topic)
		{
            m_topic = topic;
            // Every key, including the inherited UPLOADED_FLAG, must be added here because Load
            // ignores keys not in the map. Save writes keys in the dictionary's enumeration order,
            // not this order.
            m_map.Add(MSG_ID, string.Empty);
            m_map.Add(MESSAGE_TYPE, string.Empty);
            m_map.Add(FILE_NAME, string.Empty);
            m_map.Add(PRIMARY_MEDIA, string.Empty);
            m_map.Add(PRIVACY, string.Empty);
            m_map.Add(PRIORITY, string.Empty);
            m_map.Add(MSG_TIME, string.Empty);
            m_map.Add(AUDIX_TIME_ZONE, string.Empty);			
            m_map.Add(AUDIX_DAYLIGHT_SAVING, string.Empty);			
            m_map.Add(SUBSCIRBER_ADDRESS, string.Empty);			
            m_map.Add(SUBSCRIBER_NAME, string.Empty);
            m_map.Add(AUDIO_LEN_SEC, string.Empty);
            m_map.Add(FAX_PAGES, string.Empty);
            m_map.Add(TEXT_SIZE, string.Empty);
            m_map.Add(BINARY_SIZE, string.Empty);
            m_map.Add(ANNOTATION, string.Empty);
            m_map.Add(STATUS, string.Empty);
            m_map.Add(UPLOADED_FLAG, string.Empty); 
        }

		/// <summary>
		/// ConvertStrToTime takes a message time and returns with as DateTime format ased on formatting requirement.
		/// </summary>
		/// <param name="strDate"></param>
		/// <param name="topic"></param>
		/// <returns></returns>
		public static DateTime ConvertStrToTime(string strDate, string topic)
		{
			try
			{
				return DateTime.Parse(strDate);
			}
			catch(Exception e)
			{
				Log.Instance().LogEvent(Severity.Error, topic, "Failed on parse date string {0}", strDate);
				// The failure is logged, then the same exception goes on to the caller.
				throw e;
			}
		}

        /// <summary>
        /// GetAudixTimeZone is accessor function for AudixTimeZone in float type.
        /// </summary>
        /// <returns></returns>
        public float GetAudixTimeZone()
        {
            float timeZone = 0;
            char[] delemiters = new char[] {'+', '-', ':'};
            // The expected text is a sign followed by HH:MM. The leading sign leaves an empty
            // first piece, so the hours are at index 1 and the minutes at index 2. Example:
            // "-05:30" gives 5 + 30/60 = 5.5, then -5.5. Text of any other shape gives 0, and an
            // empty string throws at the sign check.
            string[] substrings = AudixTimeZone.Split(delemiters);
            if(substrings.Length == 3)
			{
                timeZone += Int32.Parse(substrings[1]);
                timeZone += float.Parse(substrings[2])/60;
            }
            if(AudixTimeZone[0] == '-') // west hemishpere
            {
                timeZone *= -1;
            }

            return timeZone;
        }

        /// <summary>
        /// GetAudixTimeZoneShort is accessor function for AudixTimeZone in short type.
        /// </summary>
        /// <returns></returns>
        public short GetAudixTimeZoneShort()
        {
            short timeZone = 0;
            char[] delemiters = new char[] {'+', '-', ':'};
            string[] substrings = AudixTimeZone.Split(delemiters);
            if(substrings.Length == 3)
			{
                // Hours and minutes are packed as HHMM. Example: "-05:30" gives 5*100 + 30 = 530,
                // then -530, and "+09:00" gives 900.
                timeZone += (short)(Int16.Parse(substrings[1]) * 100);
                timeZone += Int16.Parse(substrings[2]);
            }
            if(AudixTimeZone[0] == '-') // west hemishpere
            {
                timeZone *= -1;
            }

            return timeZone;
        }

        /// <summary>
        /// Accessor function to get message ID.
        /// </summary>
		public long MessageId
		{
			get
			{
                string val = m_map[MSG_ID];				
				try
				{
                    // Unlike the greeting ids, numeric header fields throw when empty or invalid,
                    // after logging the value.
                    return Int64.Parse(val);
				}
				catch(Exception e)
				{
                    Log.Instance().LogEvent(Severity.Error, m_topic, "Failed on parsing value {0} to long type.", val);
					throw e;
				}
			}
			set
			{
                m_map[MSG_ID] = String.Format("{0}", value);
			}
		}

        /// <summary>
        /// Accessor function to get message type.
        /// </summary>
        public MSG_TYPE MessageType
		{
			get
			{
            	// Enum.Parse throws on an empty field. It also accepts a numeric string such as
            	// "3".
            	return (MSG_TYPE) Enum.Parse(typeof(MSG_TYPE), m_map[MESSAGE_TYPE]);
			}
			set
			{
                m_map[MESSAGE_TYPE] = value.ToString();
			}
		}

        /// <summary>
        /// Accessor function to access file name.
        /// </summary>
		public string FileName
		{
			get
			{
				return m_map[FILE_NAME];
			}
			set
			{
				m_map[FILE_NAME] = value;
			}
		}

        /// <summary>
        /// Accessor function to message format.
        /// </summary>
		public MSG_FORMAT PrimaryMedia
		{
			get
			{
				return (MSG_FORMAT) Enum.Parse(typeof(MSG_FORMAT), m_map[PRIMARY_MEDIA]);
			}
			set
			{
				m_map[PRIMARY_MEDIA] = value.ToString();
			}
		}

        /// <summary>
        /// Accessor function to privacy status.
        /// </summary>
		public PRIVACY_STATUS Privacy
		{
			get
			{
				return (PRIVACY_STATUS) Enum.Parse(typeof(PRIVACY_STATUS), m_map[PRIVACY]);
			}
			set
			{
				m_map[PRIVACY] = value.ToString();
			}
		}

        /// <summary>
        /// Accessor function to priority status.
        /// </summary>
		public PRIORITY_STATUS Priority
		{
			get
			{
				return (PRIORITY_STATUS) Enum.Parse(typeof(PRIORITY_STATUS), m_map[PRIORITY]);
			}
			set
			{
				m_map[PRIORITY] = value.ToString();
			}
		}

        /// <summary>
        /// Accessor function to message time.
        /// </summary>
		public string MsgTime	
		{
			get
			{
				return m_map[MSG_TIME];
			}
			set
			{
				m_map[MSG_TIME] = value;
			}
		}

        /// <summary>
        /// Accessor function to Audix time zone.
        /// </summary>
        public string AudixTimeZone
        {
            get
            {
                return m_map[AUDIX_TIME_ZONE];
            }
            set
            {
                m_map[AUDIX_TIME_ZONE] = value;
            }
        }

        /// <summary>
        /// Accessor function to Audix daylight saving.
        /// </summary>
        public string AudixDaylightSaving
        {
            get
            {
                return m_map[AUDIX_DAYLIGHT_SAVING];
            }
            set
            {
                m_map[AUDIX_DAYLIGHT_SAVING] = value;
            }
        }

        /// <summary>
        /// Accessor function to subscriber address.
        /// </summary>
        public string SubscribeAdd
        {
            get
            {
                return m_map[SUBSCIRBER_ADDRESS];
            }
            set
            {
                m_map[SUBSCIRBER_ADDRESS] = value;
            }
        }

        /// <summary>
        /// Accessor function to subscriber name.
        /// </summary>
		public string SubscriberName
		{
			get
			{
				return m_map[SUBSCRIBER_NAME];
			}
			set
			{
				m_map[SUBSCRIBER_NAME] = value;
			}
		}
		
		/// <summary>
		/// Accessot function to message length.
		/// </summary>
		public int AudioLength
		{
			get
			{
				string val = m_map[AUDIO_LEN_SEC];				
				try
				{
					// Read by MsgFilter.IsMsgFormatFiltered, so an empty value here makes format
					// filtering throw.
					return Int32.Parse(val);
				}
				catch(Exception e)
				{
					Log.Instance().LogEvent(Severity.Error, m_topic, "Failed on parsing value {0} to int type.", val);
					throw e;
				}
			}
			set
			{
				m_map[AUDIO_LEN_SEC] = String.Format("{0}", value);
			}
		}

        /// <summary>
        /// Accessor function to fax pages.
        /// </summary>
		public int FaxPages
		{
			get
			{
				string val = m_map[FAX_PAGES];
				try
				{
					return Int32.Parse(val);
				}
				catch(Exception e)
				{
					Log.Instance().LogEvent(Severity.Error, m_topic, "Failed on parsing value {0} to int type.", val);
					throw e;
				}
			}
			set
			{
                m_map[FAX_PAGES] = String.Format("{0}", value);
			}
		}

        /// <summary>
        /// Accessor function to text size in kb.
        /// </summary>
        public int TextSize
		{
			get
			{
				string val = m_map[TEXT_SIZE];
				try
				{
					return Int32.Parse(val);
				}
				catch(Exception e)
				{
					Log.Instance().LogEvent(Severity.Error, m_topic, "Failed on parsing value {0} to int type.", val);
					throw e;
				}
			}
			set
			{
                m_map[TEXT_SIZE] = String.Format("{0}", value);
			}
		}

        /// <summary>
        /// Accessor function to binary size in kb.
        /// </summary>
		public int BinarySize
		{
			get
			{
				string val = m_map[BINARY_SIZE];
				try
				{
					return Int32.Parse(val);
				}
				catch(Exception e)
				{
					Log.Instance().LogEvent(Severity.Error, m_topic, "Failed on parsing value {0} to int type.", val);
					throw e;
				}
			}
			set
			{
				m_map[BINARY_SIZE] = String.Format("{0}", value);
			}
		}

        /// <summary>
        /// Accessor function to annotation.
        /// </summary>
		public string Annotation
		{
			get
			{
				return m_map[ANNOTATION];
			}
			set
			{
				m_map[ANNOTATION] = value;
			}
		}

        /// <summary>
        /// Accessor function to message status.
        /// </summary>
        public string MessageStatus
        {
            get
            {
                return m_map[STATUS];
            }
            set
            {
                m_map[STATUS] = value;
            }
        }

        /// <summary>
        /// Accessor function to upload flag.
        /// </summary>
        public string UploadedFlag
        {
            get
            {
                // The key comes from PersistData and is added in the constructor like the others.
                return m_map[UPLOADED_FLAG];
            }
            set
            {
                m_map[UPLOADED_FLAG] = value;
            }
        }
    }
}
