// Stand-in for the table record of the ProVision table engine (COM library PVN: ITableRecord, TableRecord,
// TableRecordClass). A record is a list of FID/value pairs with one cursor (Begin, Next, End, fid, value).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PVN
{
	public interface ITableRecord
	{
		string Get(int fid);
		void Set(int fid, string value);
		bool Has(int fid);
		void SetAppend(int fid, string value);
		void Append(int fid, string value);
		void Remove(int fid);
		void Clear();
		int FieldCount();

		void Begin();
		void Next();
		bool End { get; }
		int fid { get; }
		string value { get; }

		string GetKey();
		string GetUnicode(int fid, out string error);
		void GetDisplayFids(ref object fids);
		string GetTitle(int fid);
		void ApplyFidConversions(string path);
		void ReverseFidConversions(string path);
		void ForceUnicode(bool force);
		void SetType(string type);
		void SetTildeCharSet(string configPath);
	}

	[ComImport, Guid("6E0B7A43-2D1C-4F8B-9A55-3B7C1D2E4F60"), CoClass(typeof(TableRecordClass))]
	public interface TableRecord : ITableRecord
	{
	}

	[Guid("BEA506D1-8C27-4B14-99A6-F6C17F04432D")]
	public class TableRecordClass : TableRecord
	{
		private List<KeyValuePair<int, string>> m_fields = new List<KeyValuePair<int, string>>();
		private int m_cursor;
		private string m_type = string.Empty;

		public string Get(int fid)
		{
			int i = IndexOf(fid);
			return i < 0 ? string.Empty : m_fields[i].Value;
		}

		public bool Has(int fid)
		{
			return IndexOf(fid) >= 0;
		}

		// Overwrites the first pair of the FID, or appends one.
		public void Set(int fid, string value)
		{
			int i = IndexOf(fid);
			if (i < 0)
				Append(fid, value);
			else
				m_fields[i] = new KeyValuePair<int, string>(fid, value ?? string.Empty);
		}

		public void SetAppend(int fid, string value)
		{
			Set(fid, value);
		}

		public void Append(int fid, string value)
		{
			m_fields.Add(new KeyValuePair<int, string>(fid, value ?? string.Empty));
		}

		public void Remove(int fid)
		{
			int i;
			while ((i = IndexOf(fid)) >= 0)
			{
				m_fields.RemoveAt(i);
				if (i < m_cursor)
					m_cursor--;
			}
		}

		public void Clear()
		{
			m_fields.Clear();
			m_cursor = 0;
		}

		public int FieldCount()
		{
			return m_fields.Count;
		}

		public void Begin()
		{
			m_cursor = 0;
		}

		public void Next()
		{
			m_cursor++;
		}

		public bool End
		{
			get { return m_cursor >= m_fields.Count; }
		}

		public int fid
		{
			get { return m_fields[m_cursor].Key; }
		}

		public string value
		{
			get { return m_fields[m_cursor].Value; }
		}

		// The key of a record is the value of its first field, but for the table types keyed on more than one
		// field: the WFO port tables key on "<switch> <port>" (their second, then first field).
		public string GetKey()
		{
			int[] fids;
			if (KeyFids.TryGetValue(m_type, out fids))
				return string.Join(" ", Array.ConvertAll(fids, Get));
			return m_fields.Count == 0 ? string.Empty : m_fields[0].Value;
		}

		private static readonly Dictionary<string, int[]> KeyFids = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "wfo bulk recording", new int[] { 0x2FF00, 0x1FF00 } },
			{ "wfo meeting", new int[] { 0x2FF00, 0x1FF00 } },
			{ "wfo on demand", new int[] { 0x2FF00, 0x1FF00 } },
		};

		public string GetUnicode(int fid, out string error)
		{
			error = string.Empty;
			return Get(fid);
		}

		// No display grid (column layout) is known here for any table type.
		public void GetDisplayFids(ref object fids)
		{
			throw new COMException("No display grid is defined for table type '" + m_type + "'.");
		}

		public string GetTitle(int fid)
		{
			return fid.ToString("x8");
		}

		// FIDs are kept as they are written, so there is nothing to convert.
		public void ApplyFidConversions(string path)
		{
		}

		public void ReverseFidConversions(string path)
		{
		}

		// Values are kept as .NET strings, so they are always Unicode.
		public void ForceUnicode(bool force)
		{
		}

		public void SetType(string type)
		{
			m_type = type;
		}

		public void SetTildeCharSet(string configPath)
		{
		}

		internal Dictionary<int, string> ToDictionary()
		{
			// A FID appended twice is written once, with its first value (the one Get returns).
			Dictionary<int, string> rec = new Dictionary<int, string>();
			foreach (KeyValuePair<int, string> field in m_fields)
			{
				if (!rec.ContainsKey(field.Key))
					rec.Add(field.Key, field.Value);
			}
			return rec;
		}

		internal void Fill(IEnumerable<KeyValuePair<int, string>> fields)
		{
			Clear();
			m_fields.AddRange(fields);
		}

		private int IndexOf(int fid)
		{
			return m_fields.FindIndex(field => field.Key == fid);
		}
	}
}
