using System;
using System.Collections.Generic;

using Galdevia.ProVision.PvnData;

namespace Galdevia.ProVision.Importer
{
    /// <summary>
    /// Wraps one COM table record, which has a single cursor moved by Begin, Next and End. fid and
    /// value read the pair under that cursor.
    /// </summary>
    public class PvnRecord
    {
        const int MAX_EXCEL_COLUMN = 16384;

        PVN.TableRecord m_record;
        public bool End { get { return m_record.End; } }
        public int fid { get { return m_record.fid; } }
        public string value { get { return m_record.value; } }

        public PvnRecord()
        {
            m_record = new PVN.TableRecordClass();
        }

        public void Read(PVN.Table table)
        {
            table.Read(m_record);
        }

        public void ApplyFidConversions(string sPath)
        {
            m_record.ApplyFidConversions(sPath);
        }

        public void ReverseFidConversions(string sPath)
        {
            m_record.ReverseFidConversions(sPath);
        }
        public void ForceUnicode(bool bForceUnicode)
        {
            m_record.ForceUnicode(bForceUnicode);
        }

        public void SetType(string sType)
        {
            m_record.SetType(sType);
        }

        public void SetTildeCharSet(string sPath)
        {
            m_record.SetTildeCharSet(sPath);
        }

        public void Begin()
        {
            m_record.Begin();
        }

        public void Next()
        {
            m_record.Next();
        }

        public string GetKey()
        {
            return m_record.GetKey();
        }

        // get a single fid's value without Begin/Next/End iteration
        // will return only the first instance of fid in the record
        public string Get(int iFid)
        {
            // This restarts the cursor, so calling Get inside a Begin/Next loop loses the caller's
            // position.
            Begin();
            while (!End)
            {
                if (iFid == fid)
                {
                    return value;
                }
                Next();
            }
            // A missing fid and a fid with an empty value both give "".
            return "";
        }

        // add a single name-value pair to a record
        // NOTE: you need to call Begin before you use this function or enumeration errors will result
        public void Append(int iFid, string sValue)
        {
            m_record.Append(iFid, sValue);
        }

        // set a single name-value pair to a record, overwriting the previous value if any
        // it the name-value pair does not exist, the function behaves like the Append function
        // NOTE: you need to call Begin before you use this function or enumeration errors will result
        public void Set(int iFid, string sValue)
        {
            m_record.Set(iFid, sValue);
        }

        // copy each field-value pair from one record to another
        public void Replace(PvnRecord rec)
        {
            // This walks the source's own cursor and leaves it at End. Fields of this record that
            // are absent from rec are kept, because Set only overwrites or adds.
            rec.Begin();
            this.Begin();
            while (!rec.End)
            {
                int iFid = rec.fid;
                string sValue = rec.value;
                this.Set(iFid, sValue);
                rec.Next();
            }
        }

        public void AddToTable(PVN.Table table)
        {
            table.Append(m_record);
        }

         /// <summary>
        /// Initialize a mapping from excel titles to their Fids.
        /// For each column on the grid this gets the corresponding excel title.
        /// </summary>
        /// <remarks>Before you call this function, one must use ApplyFidConversions
        /// on the record</remarks>
        public Dictionary<string, int> GridMap()
        {
            Dictionary<string, int> map = new Dictionary<string, int>();
            // The buffer holds one slot per possible Excel column (16384). It is passed by ref, so
            // the COM call may hand back a different array; the loop casts each element to int.
            object fids = new System.Array[MAX_EXCEL_COLUMN];
            m_record.GetDisplayFids(ref fids);
            foreach (int iFid in (Array)fids)
            {
                string sTitle = m_record.GetTitle(iFid);
                // Add throws ArgumentException when two display fids share a title, so titles must
                // be unique.
                map.Add(sTitle, iFid);
            }

            return map;
        }
 
       
    }


    /// <summary>
    /// An in-memory variant keyed by fid, so it holds at most one value per fid and has no cursor.
    /// </summary>
    public class PvnRecordRaw
    {
        // field-value container
        Dictionary<int, string> m_record;
        public Dictionary<int, string> Record { get { return m_record; } }

        public PvnRecordRaw()
        {
            m_record = new Dictionary<int, string>();
        }

        public void Read(RecordTable table)
        {
            table.Read(m_record);
        }

        // get a single fid's value without Begin/Next/End iteration
        // will return only the first instance of fid in the record
        public string Get(int iFid)
        {
            if (m_record.ContainsKey(iFid))
            {
                return m_record[iFid];
            }
            return "";
        }

        // add a single name-value pair to a record
        public void Append(int iFid, string sValue)
        {
            // Dictionary.Add throws ArgumentException if iFid is already present; use Set to
            // overwrite.
            m_record.Add(iFid, sValue);
        }

        // set a single name-value pair to a record, overwriting the previous value if any
        // it the name-value pair does not exist, the function behaves like the Append function
        public void Set(int iFid, string sValue)
        {
            if (m_record.ContainsKey(iFid))
            {
                m_record[iFid] = sValue;
                return;
            }
            else
            {
                Append(iFid, sValue);
                return;
            }
        }

        // copy each field-value pair from one record to another
        public void Replace(PvnRecordRaw rec)
        {
            // Unlike PvnRecord.Replace, this clears the record first, so only rec's fields remain
            // afterwards.
            m_record.Clear();
            foreach (KeyValuePair<int, string> kvp in rec.Record)
            {
                int iFid = kvp.Key;
                string sValue = kvp.Value;
                this.Set(iFid, sValue);
            }
        }

        // get multiple values
        public void Get(Dictionary<int, string> keys)
        {
            // The results are gathered in a second dictionary first, because assigning to keys
            // while enumerating it throws InvalidOperationException.
            Dictionary<int, string> newVales = new Dictionary<int, string>();
            foreach (KeyValuePair<int, string> kvp in keys)
            {
                newVales.Add(kvp.Key, Get(kvp.Key));
            }
            foreach (KeyValuePair<int, string> kvp in newVales)
            {
                keys[kvp.Key] = kvp.Value;
            }
        }
        
        public void AddToTable(RecordTable table)
        {
            table.Append(m_record);
        }

    }
}
