/*
 * Lists and creates the named streams of one file. The constructor collects the names of the
 * file's existing streams. The indexer turns a listed name into a StreamInfo carrying that
 * stream's current length, and Add creates an empty stream and records its name.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// The named streams of a file. A stream is the file "&lt;file&gt;:&lt;name&gt;:$DATA" (see
    /// StreamInfo.ToString), opened through Kernel32Wrapper.
    /// </summary>
    public class FileStreams
    {
        private readonly string m_fileName;
        private readonly List<string> m_names = new List<string>();

        public FileStreams(string fileName)
        {
            m_fileName = Path.GetFullPath(fileName);
            string prefix = Path.GetFileName(m_fileName) + ":";
            foreach (string stream in Directory.GetFiles(Path.GetDirectoryName(m_fileName), prefix + "*:$DATA"))
            {
                string name = Path.GetFileName(stream);
                // Cuts off the file's prefix and the ":$DATA" suffix: for a.wav,
                // "a.wav:info:$DATA" gives Substring(6, 16 - 6 - 6), which is "info".
                m_names.Add(name.Substring(prefix.Length, name.Length - prefix.Length - ":$DATA".Length));
            }
        }

        public string FileName
        {
            get { return m_fileName; }
        }

        public StreamInfo this[string name]
        {
            get
            {
                if (IndexOf(name) == -1)
                {
                    throw new FileNotFoundException("No stream " + name + " in " + m_fileName);
                }
                // This zero-length StreamInfo is made only for its path, whose size becomes the
                // length of the one returned.
                StreamInfo stream = new StreamInfo(this, name, 0);
                return new StreamInfo(this, name, new FileInfo(stream.ToString()).Length);
            }
        }

        public int IndexOf(string name)
        {
            return m_names.IndexOf(name);
        }

        /// <summary>
        /// Creates an empty stream of that name and returns its index.
        /// </summary>
        public int Add(string name)
        {
            // OpenOrCreate leaves an existing stream as it is, but its name is listed again, and
            // IndexOf then finds the first entry.
            new StreamInfo(this, name, 0).Open(FileMode.OpenOrCreate, FileAccess.Write).Close();
            m_names.Add(name);
            return m_names.Count - 1;
        }

        public void Close()
        {
            // Only forgets the names; the streams stay on disk.
            m_names.Clear();
        }
    }
}
