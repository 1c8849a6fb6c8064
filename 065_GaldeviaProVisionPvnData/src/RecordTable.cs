/*
 * Stores a table of records in one file, each record mapping integer keys to ASCII strings. The
 * file starts with a four-byte header tag. Each record has a tag marking it active or removed,
 * then the absolute offset where the next record begins, so removed records stay in place and are
 * stepped over. Open leaves the shared stream at the first active record, and each Read consumes
 * one record and moves on to the next active one, so reading until Eof walks the table. Append
 * always writes at the end and patches the offset afterwards.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace Galdevia.ProVision.PvnData
{

    /// <summary>
    /// Holds the stream exclusively between Open and Close; every method that touches m_FileIO
    /// needs the table open, and only IsOpen works without it.
    /// </summary>
    public class RecordTable
    {

        //
        // Public methods
        //

        public RecordTable(string sFilename)
        {
            m_sFilename = sFilename;
        }

        /// <summary>
        /// Releases the file handle if the caller never called Close.
        /// </summary>
        ~RecordTable()
        {
            Close();
        }

        public bool Open()
        {
            if (!File.Exists(m_sFilename))
            {
                try
                {
                    m_FileIO = File.Open(m_sFilename, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                }
                catch
                {
                    return false;
                }

                // A new file gets only the header tag; for an existing file the header is skipped
                // on read but never checked.
                WriteInt((int)TableId.eTableHeaderId);
            }
            else
            {
                try
                {
                    m_FileIO = File.Open(m_sFilename, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch
                {
                    return false;
                }
            }

            // Positions past the header and any leading removed records, so the first Read finds
            // an active record.
            First();
            return true;
        }

        public void Close()
        {
            if (m_FileIO != null)
            {
                m_FileIO.Dispose();
                m_FileIO = null;
            }
        }

        public void First()
        {
            SkipHeader();
            SkipRemovedRecords();
        }

        public bool Eof()
        {
            return m_FileIO.Position >= m_FileIO.Length;
        }

        public void SkipRemovedRecords()
        {
            // While The Record Is Removed Skip To The Next
            while (!Eof())
            {
                int id = PeekInt();
                if (id == (int)TableId.eActiveRecordId)
                    break;
                    
                // Any tag other than active or removed ends the table: the file is cut at this
                // record, dropping it and everything after it.
                if (id != (int)TableId.eRemovedRecordId)
                {
                    SetEndOfFile();
                    break;
                }
                
                // Skip The Removed Record Header
                ReadInt();

                // Seek To The Next Record Start
                int nOffset = ReadInt();
                // Offsets are absolute from the start of the file, so this lands on the next
                // record's tag.
                Seek(nOffset);
            }
        }

        public bool IsOpen(bool bCheckExternal = false)
        {
            if (bCheckExternal)
            {
                if (!File.Exists(m_sFilename))
                    return false;

                // We Close The File And Try To Open It Using It Exclusively
                // If Another Process is Using The File This Will Fail
                try
                {
                    // The exclusive open fails whenever any handle locks the file, this instance's
                    // own open stream included, and any other failure, such as denied access, is
                    // also reported as in use.
                    File.Open(m_sFilename, FileMode.Open,FileAccess.Read, FileShare.None).Dispose();
                    return false;
                }
                catch
                {
                    return true;
                }
            }   
            return m_FileIO != null;
        }

        /// <summary>
        /// Marks the record at the current position, which must be the start of an active record,
        /// the one Read would return next; afterwards the position is at the following active
        /// record or at Eof.
        /// </summary>
        public void Remove()
        {
            // Mark Record As Removed
            WriteInt((int)TableId.eRemovedRecordId);
            
            // Seek To Next Record
            int nOffset = ReadInt();
            Seek(nOffset);

            // Skip Removed Records
            SkipRemovedRecords();
        }

        public void RemoveAll()
        {
            SkipHeader();
            // Truncating right after the header drops every record but keeps a valid empty table.
            SetEndOfFile();
            First();
        }

        public void Append(Dictionary<int,string> rec)
        {
            // Seek To End Of File
            Seek(m_FileIO.Length);

            // Insert Active Record Id
            long nOffsetPatch;
            WriteInt((int)TableId.eActiveRecordId);
            nOffsetPatch = GetOffset();
            // Placeholder for the next-record offset, which is patched once the record's length is
            // known.
            WriteInt(0);

            // Write The Record
            foreach (KeyValuePair<int, string> act in rec)
            {
                // Values are stored trimmed, and pairs are written in the dictionary's enumeration
                // order.
                string sValue = act.Value.Trim();
                WriteInt(act.Key);
                WriteString(sValue);
            }

            // Update The Offset To The Next Record
            int nNewOffset = (int)m_FileIO.Length;
            Seek(nOffsetPatch);
            // Example: on an empty table the record starts at 4, the offset field sits at 8, and
            // key 5 with value "ab" ends at 22, so 22 is written at 8.
            WriteInt(nNewOffset);
            Seek(m_FileIO.Length);
        }

        public void Read(Dictionary<int, string> record)
        {
            record.Clear();

            // Record Should Start With Active Record Id
            if (ReadInt() != (int)TableId.eActiveRecordId)
            {
                HandleCorruptFile();
                return;
            }

            // Read The Next Record Offset
            int nOffsetNext = ReadInt();
            // The next offset must lie between the current position and the end of the file, or
            // the record is treated as corrupt.
            if (nOffsetNext < GetOffset() || nOffsetNext > m_FileIO.Length)
            {
                HandleCorruptFile();
                return;
            }

            // Read Record Values
            while (GetOffset() < nOffsetNext)
            {
                int nKey = ReadInt();
                string value = String.Empty;
                if (!ReadString(ref value))
                {
                    HandleCorruptFile();
                    return;
                }

                // Add throws if a key repeats within one record.
                record.Add(nKey, value);
            }

            // If Next Record Reread
            SkipRemovedRecords();
        }

        public int RecordCount()
        {
            // The counting loop moves the stream, so the caller's position is restored afterwards.
            long offset = m_FileIO.Position;
            int nCount = 0;
            Dictionary<int, string> record = new Dictionary<int, string>();
            for (First(); !Eof(); )
            {
                Read(record);
                nCount++;
            }
            Seek(offset);
            return nCount;
        }

        //
        // Private methods
        //

        private void SetEndOfFile()
        {
            m_FileIO.SetLength(m_FileIO.Position);
        }

        private void SkipHeader()
        {
            Seek(0);
            ReadInt();
        }

        private long GetOffset()
        {
            return m_FileIO.Position;
        }

        private void Seek(long offset)
        {
            m_FileIO.Seek(offset, SeekOrigin.Begin);
        }

        private int PeekInt()
        {
            byte[] data = new byte[4];
            m_FileIO.Read(data, 0, 4);
            // Steps back so the tag is still there for the next ReadInt.
            Seek(m_FileIO.Position - 4);
            return BitConverter.ToInt32(data, 0);
        }

        private int ReadInt()
        {
            byte[] data = new byte[4];
            m_FileIO.Read(data, 0, 4);           
            return BitConverter.ToInt32(data, 0);
        }

        private void WriteInt(int iInt)
        {
            // Integers are stored as four bytes in the machine's byte order.
            byte[] intBytes = BitConverter.GetBytes(iInt);
            m_FileIO.Write(intBytes, 0, intBytes.Length);
        }

        private void WriteString(string sString)
        {
            // The prefix counts the bytes written by ASCII encoding; non-ASCII chars are stored
            // as '?'.
            byte[] bytes = Encoding.ASCII.GetBytes(sString);
            WriteInt(bytes.Length);
            m_FileIO.Write(bytes, 0, bytes.Length);
        }

        private bool ReadString(ref string sString)
        {
            int nStringLen = ReadInt();
            // A negative length, or one longer than the bytes left, marks the string as corrupt.
            if (nStringLen < 0 || nStringLen > m_FileIO.Length - m_FileIO.Position)
            {
                sString = String.Empty;
                Seek(m_FileIO.Length);
                return false;
            }

            byte[] data = new byte[nStringLen];
            m_FileIO.Read(data, 0, nStringLen);
            sString = Encoding.ASCII.GetString(data);
            return true;
        }

        private void HandleCorruptFile()
        {
            Seek(m_FileIO.Length);  // Make Eof() Return True
            throw (new Exception("Corrupted table " + m_sFilename));
        }

        //
        // Private members
        //

        enum TableId : int
        {
            /// <summary>
            /// The three tags mark the file header, a live record and a removed record.
            /// </summary>
            eTableHeaderId      = unchecked((int)0xFEEDACDC),
            eActiveRecordId     = unchecked((int)0xBABEFACE),
            eRemovedRecordId    = unchecked((int)0xDEADABBA)
        };

        private string m_sFilename;
        private FileStream m_FileIO;
    };

} // namespace
