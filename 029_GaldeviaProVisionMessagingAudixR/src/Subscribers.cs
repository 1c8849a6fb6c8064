/*
 * Holds a list of subscriber extension strings, filled either from a numeric range or from a file
 * with one extension per line. Both builders clear the list before filling it, and GetSubscribers
 * returns the live list, not a copy.
 */
using System.Collections;
using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
    public class Subscribers
    {
        protected ArrayList m_subs = new ArrayList();
        public ArrayList GetSubscribers()
        {
            return m_subs;
        }

        /// <summary>
        /// Each value is left-padded with zeros to the length of start. For example, "0098" to
        /// "0101" gives "0098", "0099", "0100", "0101". An end below start yields an empty list,
        /// and non-numeric bounds make long.Parse throw.
        /// </summary>
        public void BuildSubscribers(string start, string end)
        {
            m_subs.Clear();

            int valueLen = start.Length;
            long startNum = long.Parse(start);
            long interval = long.Parse(end) - startNum;

            string value = string.Empty;
            for (int i = 0; i <= interval; i++)
            {
                value = (startNum + i).ToString();
                for (int j = value.Length; j < valueLen; j++)
                {
                    value = "0" + value;
                }
                m_subs.Add(value);
            }
        }

        /// <summary>
        /// A missing file leaves the current list untouched. Once reading starts, a bad line stops
        /// the load with false, keeping the lines added before it.
        /// </summary>
        public bool LoadSubscribers(string filePath)
        {
            if (!System.IO.File.Exists(filePath))
            {
                Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "File '{0}' does not exist", filePath);
                return false;
            }

            m_subs.Clear();

            System.IO.StreamReader sr = new System.IO.StreamReader(filePath);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                if (!this.ProcessLine(line))
                {
                    sr.Close();
                    return false;
                }
            }

            sr.Close();
            return true;
        }

        private bool ProcessLine(string line)
        {
            // Lines are trimmed, so " 1234 " adds "1234". A line with any non-digit, such as
            // "12a4", fails the load, while blank lines are skipped.
            string value = line.Trim();
            for (int i = 0; i < value.Length; i++)
            {
                if (!char.IsDigit(value[i]))
                {
                    Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "Extension '{0}' in subscriber file has incorrect format.", line);
                    return false;
                }

            }

            if (value.Length > 0)
            {
                m_subs.Add(value);
            }

            return true;
        }
    }
}
