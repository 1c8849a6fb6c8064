using System;
using System.IO;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// Represents a single stream within a file.
    /// </summary>
    public class StreamInfo
    {
        private FileStreams m_parent;
        private string m_name;
        private long m_size;

        /// <summary>
        /// Initializes a new StreamInfo instance.
        /// </summary>
        /// <param name="Parent">The parent of this StreamInfo instance.</param>
        /// <param name="Name">The name of the StreamInfo instance.</param>
        /// <param name="Size">The size of the StreamInfo instance.</param>
        public StreamInfo(FileStreams Parent, string Name, long Size)
        {
            m_parent = Parent;
            m_name = Name;
            m_size = Size;
        }


        /// <summary>
        /// Returns the Name of the StreamInfo.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Returns the Size of the StreamInfo.
        /// </summary>
        public long Size
        {
            get { return m_size; }
        }

        /// <summary>
        /// Returns the path of the StreamInfo.
        /// </summary>
        /// <returns>The path of the stream info the object represents.</returns>
        public override string ToString()
        {
            // This builds "file:name:$DATA", the path of a named NTFS data stream. For example,
            // "a.txt" with "Property Stream" gives "a.txt:Property Stream:$DATA".
            return String.Format("{1}{0}{2}{0}$DATA",
                ':',
                m_parent.FileName,
                m_name);
        }

        /// <summary>
        /// Reveals if the specified StreamInfo object is equal to this one.
        /// </summary>
        /// <param name="o">The object to compare to this one.</param>
        /// <returns>True if the object has the same name and parent, otherwise
        /// false.</returns>
        public override bool Equals(object o)
        {
            if (o is StreamInfo)
            {
                StreamInfo si = (StreamInfo) o;
                // Two StreamInfo objects are equal by name and parent. A string is equal when it
                // matches the full stream path.
                return (si.m_name.Equals(m_name) && si.m_parent.Equals(m_parent));
            }
            else if (o is string)
            {
                return ((string) o).Equals(ToString());
            }
            else
                return base.Equals(o);
        }

        /// <summary>
        /// Returns the hash code of the string representation of the StreamInfo
        /// class.
        /// </summary>
        public override int  GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Opens the stream based upon the specified streaming mode.
        /// </summary>
        /// <param name="Mode">The Mode to open the stream in.</param>
        /// <param name="Access">The Access level to open the stream with.</param>
        /// <param name="Share">The sharing mode to open the stream with.</param>
        /// <returns>The resulting System.IO.FileStream.</returns>
        public FileStream Open(FileMode Mode, FileAccess Access, FileShare Share)
        {
            try
            {
                // The stream path goes through Kernel32Wrapper.CreateFile, and the returned handle
                // is wrapped in a FileStream with the same access.
                FileStream FS = new FileStream(
                Kernel32Wrapper.CreateFile
                    (this.ToString(),
                    Kernel32Wrapper.Access2API(Access),
                    Share, 0,
                    Mode,
                    0, 0), Access);

                return FS;
            }
            catch (System.Exception e)
            {
                throw e; 
            }
        }

        public FileStream Open(FileMode Mode, FileAccess Access)
        {
            // Opens with no sharing, so other opens of the stream fail until it is closed.
            return Open(Mode, Access, FileShare.None);
        }

        /// <summary>
        /// Deletes the stream from its parent file.
        /// </summary>
        public bool Delete()
        {
            // Deleting by the stream path removes only this stream, not the parent file.
            return Kernel32Wrapper.DeleteFile(ToString());
        }
    }
}
