using System;
using System.Collections.Specialized;
using System.IO;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// PersistData is a base class for message persistion data container, it provides a way to 
    /// write/read data to/from disk.
    /// </summary>
    public abstract class PersistData
    {
        /// <summary>
        /// StringDictionary keys are case-insensitive and stored lower-case. So Save writes
        /// "uploadedflag", and Load matches keys whatever their case.
        /// </summary>
        protected StringDictionary m_map = new StringDictionary();
        /// <summary>
        /// The line format is "key = value". ParseKeyValue splits at the first '=' and trims both
        /// sides, so keys cannot contain '=', values lose leading and trailing spaces, and a
        /// newline in a value breaks the file.
        /// </summary>
        protected string pairTemplate = "{0} = {1}";
        protected string m_topic;

        /// <summary>
        /// This is shared by every instance. EnoughDiskSpace needs free space minus the request to
        /// be above it.
        /// </summary>
        private static ulong s_diskThreshold = 100;

        private const string ADS_SIZE_KEY = "Size";
        private const string ADS_CONFIG_NAME_KEY = "ConfigName";

        protected const string UPLOADED_FLAG  = "UploadedFlag"; 

        protected PersistData()
        {		
        }

        /// <summary>
        /// Save a data by data.key=data.value format into a file specified by filePath.
        /// </summary>
        /// <param name="filePath">File path where data to be saved.</param>
        /// <returns>A bool value indicating sucessful of file save or not.</returns>
        public virtual bool Save(string filePath)
        {
			// Deleting first makes the write start from an empty file. It also drops any alternate
			// streams on the file, so WriteSize and WriteConfigNameToADS must run after Save.
			if(File.Exists(filePath))
			{	
				File.Delete(filePath);
			}
			StreamWriter writer = new StreamWriter(new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None));
			foreach(string key in m_map.Keys)
			{
				writer.WriteLine(pairTemplate, key, m_map[key]);
			}
			writer.Flush();
			writer.Close();

			return true;
        }

        /// <summary>
        /// Read key-value pair line by line to populate the message container from a file.
        /// </summary>
        /// <param name="filePath">The filePath from which to read data.</param>
        /// <returns>A bool value indicating read successfulness.</returns>
        public bool Load(string filePath, string topic)
        {
			if(!File.Exists(filePath))
			{
				// On a missing file the current values are left unchanged.
				Log.Instance().LogEvent(Severity.Error, topic, "File {0} does not exist", filePath);
				return false;
			}
			// Values are cleared first so keys missing from the file read back as empty, not as
			// earlier values. File keys not in the map are ignored, and a repeated key takes its
			// last value.
			Clear();
			StreamReader reader = new StreamReader(filePath);
			string line = null;
			while((line = reader.ReadLine()) != null)
			{
				string key, val;
				if(ParseKeyValue(line, topic, out key, out val))
				{
					if(m_map.ContainsKey(key))
					{
						m_map[key] = val;
					}
				}
			}
			reader.Close();
            return true;
        }

        /// <summary>
        /// Write the actutal size of a message data to its alternate data stream.
        /// </summary>
        /// <param name="filePath">File where ADS data is going to be written.</param>
        /// <param name="size">Total size of message data.</param>
        public static void WriteSize(string filePath, ulong size)
        {
            // Each call appends a line such as "Size12345". ReadFromADS returns the first match,
            // so a later write does not replace an earlier value.
            WriteToADS(ADS_SIZE_KEY + size.ToString() + "\n", filePath);
        }

        /// <summary>
        /// Write the configuration name to its alternate data stream.
        /// </summary>
        /// <param name="filePath">File where ADS data is going to be written.</param>
        /// <param name="configName">Configuration name.</param>
        public static void WriteConfigNameToADS(string filePath, string configName)
        {
            WriteToADS(ADS_CONFIG_NAME_KEY + configName + "\n", filePath);
        }

		/// <summary>
		/// read the actual size of message data from its alternate data stream.
		/// </summary>
		/// <param name="filePath">File where ADS data is to be read.</param>
		/// <returns>Total size of message data.</returns>
		public static ulong ReadSize(string filePath)
		{
			// UInt64.Parse throws when no Size entry exists, because the read then returns an
			// empty string.
			return UInt64.Parse(ReadFromADS(ADS_SIZE_KEY, filePath));
		}

		/// <summary>
		/// Read configuration name from its alternate data stream.
		/// </summary>
		/// <param name="filePath">File where ADS data is to be read.</param>
		/// <returns>Configuration name.</returns>
		public static string ReadConfigNameFromADS(string filePath)
		{
			return ReadFromADS(ADS_CONFIG_NAME_KEY, filePath);
		}

        public static ulong DiskThreshold
        {
            get
            {
                return s_diskThreshold;
            }
            set
            {
                s_diskThreshold = value;
            }
        }
        /// <summary>
        /// Check if message has enough disk space available to be saved.
        /// </summary>
        /// <param name="reqSize">Size required to save the message data.</param>
        /// <param name="path">Path to follow.</param>
        /// <returns>A true or false value indicating whether the disk has enough space for the message or not.</returns>
        public static bool EnoughDiskSpace(UInt64 reqSize, string path)
        {
            // Example: with 500 free, a request of 10 and a threshold of 100, 490 > 100 gives
            // true.
            ulong freeSpace = Config.GetFreeDiskSpace(Directory.GetDirectoryRoot(path));
            if(freeSpace > reqSize && freeSpace - reqSize
                > s_diskThreshold)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Write audix config file.
        /// </summary>
        public static void WriteAudixConfig(string configPath, string content)
        {
            try
            {
                if(File.Exists(configPath))
                {	
                    File.Delete(configPath);
                }
                StreamWriter writer = new StreamWriter(new FileStream(configPath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None));
                writer.WriteLine(content);
                writer.Flush();
                writer.Close();
            }
            catch
            {
                // Callers get only this message, and the original exception is not attached.
                throw new Exception("Failed to write audix config file.");
            }
        }

        protected int GetValueFromStringDictionary(string valID)
        {
            string val = m_map[valID];
            // An empty value gives 0 without logging. A missing key gives null, which int.Parse
            // rejects, so it is logged and also gives 0.
            if(val == string.Empty)
            {
                return 0;
            }
            else
            {
                try
                {
                    return int.Parse(val);
                }
                catch(Exception e)
                {
                    Log.Instance().LogEvent(Severity.Error, m_topic, "Parse value {0} to int failed. {1}",
                        val, e.Message);
                    return 0;
                }
            }		
        }

		private static void WriteToADS(string str, string filePath)
		{
			FileStreams fileStreams = new FileStreams(filePath);
			
			// All entries share the one stream named "Property Stream", one line per key. It is
			// created on the first write.
			if(fileStreams.IndexOf("Property Stream") == -1)
			{
				fileStreams.Add("Property Stream");
			}
			FileStream fstream = fileStreams["Property Stream"].Open(FileMode.OpenOrCreate,
				                                            FileAccess.Write);
			// Seeking to the end makes each write append instead of overwriting earlier entries.
			fstream.Seek(0,SeekOrigin.End);
			StreamWriter writer = new StreamWriter(fstream);
			writer.Write(str);
			writer.Flush();
			writer.Close();
			fileStreams.Close();
		}

        private static string ReadFromADS(string key, string filePath)
        {
			FileStreams fileStreams = new FileStreams(filePath);
			StreamReader reader = new StreamReader(fileStreams["Property Stream"].Open(FileMode.Open,FileAccess.Read));
			string strLine;
			string val = string.Empty;
			while(!reader.EndOfStream)
			{
				strLine = reader.ReadLine();
				// A match must start the line. If no line matches, an empty string is returned.
				if(strLine.IndexOf(key) == 0)
				{
					int index = key.Length;
					val = strLine.Substring(index, strLine.Length - index);
					break;
				}
			}
			reader.Close();
			fileStreams.Close();
			return val;
        }

        private bool ParseKeyValue(string line, string topic, out string key, out string val)
        {
            char delimeter = '=';

            key = string.Empty;
            val = string.Empty;
			
            int index = line.IndexOf(delimeter);
            if(index  <= -1)
            {
                // Blank lines are skipped quietly. Other lines without '=' are logged and skipped.
                if(line.Length != 0)
                {
                    Log.Instance().LogEvent(Severity.Error, topic, "Line '{0}' has incorrect format", line);
                }
                return false;
            }
			
            key = line.Substring(0, index);
            key = key.Trim();
			
            // A line ending in '=' gives an empty value.
            if(index + 1 >= line.Length)
            {
                val = string.Empty;
            }
            else
            {
                val = line.Substring(index + 1, line.Length - index - 1);
                val = val.Trim();
            }
            return true;
        }

        private void Clear()
        {
            // Keys are copied out first because setting a value while enumerating Keys invalidates
            // the enumerator.
            string[] keys = new string[m_map.Count];
            m_map.Keys.CopyTo(keys, 0);
            foreach(string key in keys)
            {
                m_map[key] = string.Empty;
            }
        }
    }
}
