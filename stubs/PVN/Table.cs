// Stand-in for the table (form file) of the ProVision table engine (COM library PVN: ITable, Table, TableClass).
// A form file is the record table that Galdevia.ProVision.PvnData.RecordTable reads and writes; this hands on to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Galdevia.ProVision.PvnData;

namespace PVN
{
	public interface ITable
	{
		bool Open(string name, string path);
		void Close();
		void First();
		bool Eof { get; }
		void Read(TableRecord record);
		void ReadFids(ref object fids, TableRecord record);
		void ReadInArray(out Array fids, out Array data);
		void Append(TableRecord record);
		void AppendAsArray(ref Array fids, ref Array values);
		void RemoveAll();

		string GetUnicode(string value);
		bool IsExcel(string tableName, int deviceType, string family);
		string Transcribe(string name, ref bool warning);
		void GetNativeName(string name, ref object fids, ref object values);
	}

	[ComImport, Guid("2F4C8E19-7B3A-4D6E-8C21-5A9D0B3E7F14"), CoClass(typeof(TableClass))]
	public interface Table : ITable
	{
	}

	[Guid("C7FF2895-5FA9-43F5-AE6E-2E9A416EE7BE")]
	public class TableClass : Table
	{
		private RecordTable m_table;

		// Opening fails (false) while another opener holds the file; a missing file is created empty.
		public bool Open(string name, string path)
		{
			Close();
			m_table = new RecordTable(path);
			if (m_table.Open())
				return true;
			m_table = null;
			return false;
		}

		public void Close()
		{
			if (m_table != null)
				m_table.Close();
			m_table = null;
		}

		public void First()
		{
			m_table.First();
		}

		public bool Eof
		{
			get { return m_table.Eof(); }
		}

		public void Read(TableRecord record)
		{
			((TableRecordClass)record).Fill(ReadNext());
		}

		// Reads the next record, keeping only the given FIDs.
		public void ReadFids(ref object fids, TableRecord record)
		{
			List<int> wanted = new List<int>();
			foreach (object fid in (Array)fids)
				wanted.Add(Convert.ToInt32(fid));

			List<KeyValuePair<int, string>> fields = new List<KeyValuePair<int, string>>();
			foreach (KeyValuePair<int, string> field in ReadNext())
			{
				if (wanted.Contains(field.Key))
					fields.Add(field);
			}
			((TableRecordClass)record).Fill(fields);
		}

		public void ReadInArray(out Array fids, out Array data)
		{
			Dictionary<int, string> rec = ReadNext();
			int[] fidArray = new int[rec.Count];
			string[] dataArray = new string[rec.Count];
			rec.Keys.CopyTo(fidArray, 0);
			rec.Values.CopyTo(dataArray, 0);
			fids = fidArray;
			data = dataArray;
		}

		public void Append(TableRecord record)
		{
			m_table.Append(((TableRecordClass)record).ToDictionary());
		}

		public void AppendAsArray(ref Array fids, ref Array values)
		{
			Dictionary<int, string> rec = new Dictionary<int, string>();
			for (int i = 0; i < fids.Length; i++)
				rec[Convert.ToInt32(fids.GetValue(i))] = (string)values.GetValue(i) ?? string.Empty;
			m_table.Append(rec);
		}

		public void RemoveAll()
		{
			m_table.RemoveAll();
		}

		// Values are .NET strings already.
		public string GetUnicode(string value)
		{
			return value;
		}

		// Every table of a config can be shown in a grid.
		public bool IsExcel(string tableName, int deviceType, string family)
		{
			return true;
		}

		// Latin letters lose their accents; any other non-ASCII character becomes '?' and sets the warning.
		public string Transcribe(string name, ref bool warning)
		{
			StringBuilder latin = new StringBuilder();
			foreach (char c in name.Normalize(NormalizationForm.FormD))
			{
				if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark)
					continue;
				if (c > 127)
				{
					warning = true;
					latin.Append('?');
				}
				else
					latin.Append(c);
			}
			return latin.ToString();
		}

		// No native-name fields are known here, so no FID/value pairs are given.
		public void GetNativeName(string name, ref object fids, ref object values)
		{
			fids = new int[0];
			values = new string[0];
		}

		private Dictionary<int, string> ReadNext()
		{
			Dictionary<int, string> rec = new Dictionary<int, string>();
			m_table.Read(rec);
			return rec;
		}
	}
}
