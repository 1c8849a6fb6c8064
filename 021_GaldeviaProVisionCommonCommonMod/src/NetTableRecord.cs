/*
 * Keeps the fields of one table record as a map from field id (fid) to string value, and gathers
 * PVN table records from form files into a typed list that it can write back. Every TableRecords
 * load clears the list, opens the file through OpenTable without create (so the file must exist),
 * reads records from First until the table reports Eof and closes the table in finally. The
 * filtering loads keep only rows where given fids hold a value. Save opens with create allowed,
 * empties the table and appends the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel
{
	#region NetTableRecord
	/// <summary>
	/// Table record implementation used by TableRecords.
	/// </summary>
	public class NetTableRecord
	{
		/// <summary>
		/// Each fid maps to one value, so a fid can appear only once per record.
		/// </summary>
		private Dictionary<int, string> m_mapValues = new Dictionary<int, string>();

		/// <summary>
		/// Pairs fids and values by position; for fids {1,2} and values {"a","b"} the map becomes
		/// 1→"a", 2→"b". Unequal lengths throw, a repeated fid makes Dictionary.Add throw, and
		/// elements that are not int and string fail the casts.
		/// </summary>
		public NetTableRecord(Array arrFids, Array arrValues)
		{
			int nFidCount = arrFids.Length;
			if (nFidCount != arrValues.Length)
				throw new Exception("Number of FIDs does not match number of values.");

			for (int i = 0; i < nFidCount; i++)
			{
				m_mapValues.Add((int)arrFids.GetValue(i), ((string)arrValues.GetValue(i)));
			}
		}

		public NetTableRecord()
		{}

		/// <summary>
		/// Replaces both caller arrays with new ones sized to the field count, filled in the
		/// dictionary's enumeration order so index i of both arrays is one fid/value pair.
		/// </summary>
		public void GetData(ref Array arrFids, ref Array arrValues)
		{
			arrFids = Array.CreateInstance(typeof(int), m_mapValues.Count);
			arrValues = Array.CreateInstance(typeof(string), m_mapValues.Count);
			int i = 0;
			foreach(KeyValuePair<int, string> entry in m_mapValues) 
			{
				arrFids.SetValue(entry.Key, i);
				arrValues.SetValue(entry.Value, i);
				i++;
			}
		}

		/// <summary>
		/// A missing fid gives string.Empty, the same as a field stored as empty; use Has to tell
		/// them apart.
		/// </summary>
		public string Get(int iFid)
		{
			if (!m_mapValues.ContainsKey(iFid))
				return string.Empty;
			
			return m_mapValues[iFid];
		}

		public bool Has(int iFid)
		{
			return m_mapValues.ContainsKey(iFid);
		}

		/// <summary>
		/// Inserts a new fid or overwrites the value of an existing one.
		/// </summary>
		public void Set(int iFid, string sValue)
		{
			if (m_mapValues.ContainsKey(iFid))
				m_mapValues[iFid] = sValue;
			else
				m_mapValues.Add(iFid, sValue);
		}

		public int FieldCnt()
		{
			return m_mapValues.Count;
		}

		public void Clear()
		{
			m_mapValues.Clear();
		}

		/// <summary>
		/// Returns the dictionary's live key view, so later Set or Clear calls show through it.
		/// </summary>
		public Dictionary<int, string>.KeyCollection Keys()
		{
			return m_mapValues.Keys;
		}
	}
	#endregion

    #region TableRecords
    /// <summary>
    /// TableRecords is used to manage table records.
    /// </summary>
    public class TableRecords : System.Collections.CollectionBase
    {
        /// <summary>
        /// Clear runs first; if reading fails, records read before the failure stay in the list and
        /// the exception is rethrown.
        /// </summary>
        public void Load(string tableFile)
        {
            Clear();
            PVN.Table tbl = null;
            try
            {
                tbl = OpenTable(tableFile, false);
                tbl.First();
                while (!tbl.Eof)
                {
                    PVN.TableRecord record = new PVN.TableRecordClass();
                    tbl.Read(record);
                    Add(record);
                }
            }
            catch (System.Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (tbl != null)
                    tbl.Close();
            }
        }

        // Used to read in a form containing RECORD_STATUS field.
        public void LoadFids(string tableFile, object saRetFids)
        {
            Clear();
            PVN.Table tbl = null;
            try
            {
                tbl = OpenTable(tableFile, false);
                tbl.First();
                while (!tbl.Eof)
                {
                    PVN.TableRecord record = new PVN.TableRecordClass();
                    // The same saRetFids object is passed by ref to every ReadFids call in the
                    // loop.
                    tbl.ReadFids(ref saRetFids, record);
                    Add(record);
                }
            }
            catch (System.Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (tbl != null)
                    tbl.Close();
            }
        }

        public void LoadValidCorRows(string tableFile)
        {
            Clear();
            PVN.Table tbl = null;
            // Only records whose value for this fid is not the empty string are added; the others
            // are read and dropped.
            int iCorColNameFid = -2147221760;
            try
            {
                tbl = OpenTable(tableFile, false);
                tbl.First();
                while (!tbl.Eof)
                {
                    PVN.TableRecord record = new PVN.TableRecordClass();
                    tbl.Read(record);
                    if (record.Get(iCorColNameFid) != "")
                    {
                        Add(record);
                    }
                }
            }
            catch (System.Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (tbl != null)
                    tbl.Close();
            }
        }

        public void LoadValidIpNetworkRegionRows(string tableFile)
        {
            Clear();
            PVN.Table tbl = null;
            // A record is kept when at least one of these three fids holds a non-empty value.
            int nwDstNodeReg = 1745092352;
            int nwDataRange = -331022592;
            int nwManagementRange = 1879637760;
            try
            {
                tbl = OpenTable(tableFile, false);
                tbl.First();
                while (!tbl.Eof)
                {
                    PVN.TableRecord record = new PVN.TableRecordClass();
                    tbl.Read(record);
                    if (record.Get(nwDstNodeReg) != "" || record.Get(nwDataRange) != "" || record.Get(nwManagementRange) != "")
                    {
                        Add(record);
                    }
                }
            }
            catch (System.Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (tbl != null)
                    tbl.Close();
            }
        }

        /// <summary>
        /// OpenTable runs before the try, so a failed open throws without a Close; once open, the
        /// table is emptied and refilled only from this list.
        /// </summary>
        public void Save(string tableFile)
        {
            PVN.Table tbl = OpenTable(tableFile, true);
            try
            {
                tbl.RemoveAll();
                foreach (PVN.TableRecord record in this)
                {
                    record.Begin();
                    // A record that is already at End right after Begin has no fields and is not
                    // appended.
                    if (!record.End)
                        tbl.Append(record);
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                tbl.Close();
            }
        }

        public int Add(PVN.TableRecord tableRecord)
        {
            return List.Add(tableRecord);
        }

        public PVN.TableRecord this[int index]
        {
            // Returns null for a non-TableRecord item, but OnValidate keeps such items out of the
            // list.
            get { return List[index] as PVN.TableRecord; }
        }

        // Copies field by field, so records whose number of fields differs within one form are supported.
        public static void CopyRecord(PVN.TableRecord record, PVN.TableRecord newRecord)
        {
            // Walks the source record's fid/value pairs from Begin until End and sets each on
            // newRecord; fields newRecord already holds that the source lacks are not removed
            // here.
            record.Begin();
            while (!record.End)
            {
                int fid = record.fid;
                string value = record.value;

                newRecord.Set(fid, value);

                record.Next();
            }
        }

        protected override void OnValidate(Object value)
        {
            // CollectionBase calls this before items are stored, so only PVN.TableRecord objects
            // can enter the list.
            if (!(value is PVN.TableRecord))
                throw new NotSupportedException("This collection only supports TableRecord type objects!");
        }
       
        /// <summary>
        /// The table name is the file name without extension, e.g. trunk.tbl gives trunk. Without
        /// create a missing file throws FileNotFoundException; an Open that returns false becomes
        /// TableInUseException.
        /// </summary>
        private Table OpenTable(string tableFile, bool create)
        {
            string tableName = Path.GetFileNameWithoutExtension(tableFile);
            if (!File.Exists(tableFile) && !create)
                throw new FileNotFoundException(String.Format("Table {0} not found!", tableName));

            PVN.TableClass table = new PVN.TableClass();
            if (!table.Open(tableName, tableFile))
                throw new TableInUseException(tableName);

            return table;
        }
    }
    #endregion
}
