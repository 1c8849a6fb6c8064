using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using Microsoft.Office.Interop.Excel;

namespace Galdevia.ProVision.PVNExcelViewer
{
	/// <summary>
	/// Shows one ProVision table in an Excel sheet, a record a row (from row 2, under a title row) and a
	/// field a column, and writes the edited rows back to the table when the workbook is saved or,
	/// after "Do you want to save?", closed. The table is read on a worker thread; Excel's events are
	/// handled on the thread that raises them.
	/// </summary>
	public class Controller : ControllerEvents
	{
		private const int GENERATED_FID = 1;        // FID_GENERATED
		private const string MARK_TO_SEND = "n";

		private static Controller s_instance = new Controller();

		private IDisplay m_display;
		private string m_sTableFile;
		private string m_sTable;
		private bool m_bHasKey;
		private bool m_bHasGrid;
		private bool m_bHasGenerated;
		private volatile bool m_bCancel;
		private bool m_bModified;
		private SynchronizationContext m_context;
		private Thread m_thread;

		// The table's records by key (by row number where the table has no key), and the FID of each column.
		private RecordDictionary m_records = new RecordDictionary();
		private List<int> m_fids = new List<int>();

		private Application m_excel;
		private Workbook m_book;
		private Worksheet m_sheet;
		private IConnectionPoint m_connectionPoint;
		private int m_iCookie;

		public static Controller Instance
		{
			get { return s_instance; }
		}

		public IDisplay Display
		{
			set { m_display = value; }
		}

		public bool Cancel
		{
			set { m_bCancel = value; }
		}

		public void SetTable(string sTableFile, bool bHasKey, bool bHasGrid, bool bHasGenerated)
		{
			m_sTableFile = sTableFile;
			m_sTable = Path.GetFileNameWithoutExtension(sTableFile);
			m_bHasKey = bHasKey;
			m_bHasGrid = bHasGrid;
			m_bHasGenerated = bHasGenerated;
			m_bCancel = false;
			m_bModified = false;
			m_records.Clear();
			m_fids.Clear();
		}

		/// <summary>
		/// Starts reading the table into Excel. Called on the UI thread, whose context later ends the
		/// program.
		/// </summary>
		public void Load()
		{
			m_context = SynchronizationContext.Current;
			m_thread = new Thread(new ThreadStart(LoadTable));
			m_thread.Start();
		}

		/// <summary>
		/// Waits for the worker, then lets Excel go.
		/// </summary>
		public void WaitForCleanup()
		{
			if (m_thread != null)
				m_thread.Join();
			if (m_connectionPoint != null)
			{
				m_connectionPoint.Unadvise(m_iCookie);
				m_connectionPoint = null;
			}
			if (m_excel != null)
			{
				m_excel.DisplayAlerts = false;
				m_excel.Quit();
				m_excel = null;
			}
		}

		//----------------------------------------------------------------------
		// Excel's events (ControllerEvents, through AppEvents_SinkHelper)
		//----------------------------------------------------------------------
		public void SheetChange(object o, object r)
		{
			m_bModified = true;
		}

		/// <summary>
		/// Save As keeps a copy of the sheet as a workbook; Save writes the rows to the table instead.
		/// </summary>
		public void BeforeBookSave(bool SaveAsUI, ref bool Cancel)
		{
			if (SaveAsUI)
				return;

			Cancel = true;
			m_display.ShowForm();
			if (SaveTable())
				m_bModified = false;
			m_display.HideForm();
		}

		public void BeforeBookClose(object Wb, ref bool Cancel)
		{
			if (m_bModified)
			{
				m_display.ShowForm();
				if (m_display.OnClose() == System.Windows.Forms.DialogResult.Yes)
					SaveTable();
			}
			Exit();
		}

		//----------------------------------------------------------------------
		// Loading
		//----------------------------------------------------------------------
		private void LoadTable()
		{
			try
			{
				if (ShowInExcel(ReadTable()))
					return;
			}
			catch (Exception e)
			{
				m_display.Error(String.Format("Cannot show \"{0}\" table in Excel.\n\n{1}", m_sTable, e.Message));
			}
			Exit();
		}

		// Reads the records and the columns; gives each record's values by column.
		private List<string[]> ReadTable()
		{
			List<PVN.TableRecord> records = new List<PVN.TableRecord>();
			PVN.Table table = OpenTable();
			try
			{
				table.First();
				while (!table.Eof)
				{
					PVN.TableRecord record = new PVN.TableRecordClass();
					table.Read(record);
					records.Add(record);
				}
			}
			finally
			{
				table.Close();
			}

			if (m_bHasGrid)
			{
				PVN.TableRecord grid = new PVN.TableRecordClass();
				grid.SetType(m_sTable);
				object fids = null;
				grid.GetDisplayFids(ref fids);
				foreach (object fid in (Array)fids)
					AddColumn(Convert.ToInt32(fid));
			}
			else
			{
				foreach (PVN.TableRecord record in records)
				{
					for (record.Begin(); !record.End; record.Next())
						AddColumn(record.fid);
				}
			}

			List<string[]> rows = new List<string[]>();
			foreach (PVN.TableRecord record in records)
			{
				string[] values = new string[m_fids.Count];
				for (int i = 0; i < m_fids.Count; i++)
					values[i] = record.Get(m_fids[i]);
				rows.Add(values);

				string sKey = KeyOf(values, rows.Count);
				if (!m_records.Contains(sKey))
					m_records.Add(sKey, record);
			}
			return rows;
		}

		private void AddColumn(int iFid)
		{
			// The generated flag is kept out of the sheet and set on save.
			if (!m_fids.Contains(iFid) && !(m_bHasGenerated && iFid == GENERATED_FID))
				m_fids.Add(iFid);
		}

		// False when cancelled before Excel is shown.
		private bool ShowInExcel(List<string[]> rows)
		{
			m_display.InitDisplay(Math.Max(rows.Count, 1), String.Format("Loading \"{0}\" table into Excel ...", m_sTable));
			m_excel = new Application();
			m_book = m_excel.Workbooks.Add();
			m_sheet = (Worksheet)m_book.Worksheets[1];
			m_sheet.Name = m_sTable;

			if (m_fids.Count > 0)
			{
				PVN.TableRecord titles = new PVN.TableRecordClass();
				titles.SetType(m_sTable);
				string[] header = new string[m_fids.Count];
				for (int i = 0; i < m_fids.Count; i++)
					header[i] = titles.GetTitle(m_fids[i]);
				// Values stay text, so keys such as "007" keep their zeros.
				m_sheet.Cells.NumberFormat = "@";
				WriteRow(1, header);
				for (int iRow = 0; iRow < rows.Count; iRow++)
				{
					if (m_bCancel)
						return false;
					WriteRow(iRow + 2, rows[iRow]);
					m_display.Step();
				}
			}

			// Edits count only once the sheet is filled.
			IConnectionPointContainer container = (IConnectionPointContainer)m_excel;
			Guid guid = typeof(AppEvents).GUID;
			container.FindConnectionPoint(ref guid, out m_connectionPoint);
			m_connectionPoint.Advise(new AppEvents_SinkHelper(this), out m_iCookie);

			m_excel.Visible = true;
			m_excel.UserControl = true;
			m_display.HideForm();
			return true;
		}

		private void WriteRow(int iRow, string[] values)
		{
			object[,] cells = new object[1, values.Length];
			for (int i = 0; i < values.Length; i++)
				cells[0, i] = values[i];
			Range range = m_sheet.Range[m_sheet.Cells[iRow, 1], m_sheet.Cells[iRow, values.Length]];
			range.Value2 = cells;
		}

		//----------------------------------------------------------------------
		// Saving
		//----------------------------------------------------------------------

		/// <summary>
		/// Writes the sheet's rows to the table: a row whose key the table holds keeps that record's
		/// other fields. A row with an empty or repeated key is left out as ContinueSaveDialog answers
		/// (this row, every such row, or no save). False when the table is not written.
		/// </summary>
		private bool SaveTable()
		{
			try
			{
				m_display.OnSaveExcel();
				Range used = m_sheet.UsedRange;
				int iLastRow = used.Row + used.Rows.Count - 1;
				m_display.InitDisplay(Math.Max(iLastRow - 1, 1), "Reading Excel ...");

				RecordDictionary saved = new RecordDictionary();
				List<PVN.TableRecord> records = new List<PVN.TableRecord>();
				ArrayList skipped = new ArrayList();
				for (int iRow = 2; iRow <= iLastRow; iRow++)
				{
					if (m_bCancel)
						return false;
					m_display.Step();

					string[] values = ReadRow(iRow);
					if (String.Join("", values).Length == 0)
						continue;

					string sKey = KeyOf(values, iRow - 1);
					string sProblem = null;
					if (sKey.Length == 0)
						sProblem = "Empty";
					else if (saved.Contains(sKey))
						sProblem = "Duplicate";
					if (sProblem != null)
					{
						if (skipped.Contains(sProblem))
							continue;
						System.Windows.Forms.DialogResult answer = m_display.ContinueSaveDialog(sProblem, sKey);
						if (answer == System.Windows.Forms.DialogResult.Cancel)
							return false;
						if (answer == System.Windows.Forms.DialogResult.No)
							skipped.Add(sProblem);
						continue;
					}

					PVN.TableRecord record = new PVN.TableRecordClass();
					bool bChanged = !m_records.Contains(sKey);
					if (!bChanged)
					{
						PVN.TableRecord old = m_records[sKey];
						for (old.Begin(); !old.End; old.Next())
							record.Append(old.fid, old.value);
					}
					for (int i = 0; i < m_fids.Count; i++)
					{
						if (record.Get(m_fids[i]) != values[i])
						{
							record.Set(m_fids[i], values[i]);
							bChanged = true;
						}
					}
					if (m_bHasGenerated && bChanged)
						record.Set(GENERATED_FID, MARK_TO_SEND);
					saved.Add(sKey, record);
					records.Add(record);
				}

				m_display.OnSaveData();
				m_display.InitDisplay(Math.Max(records.Count, 1), String.Format("Saving \"{0}\" table ...", m_sTable));
				PVN.Table table = OpenTable();
				try
				{
					table.RemoveAll();
					foreach (PVN.TableRecord record in records)
					{
						table.Append(record);
						m_display.Step();
					}
				}
				finally
				{
					table.Close();
				}
				m_records = saved;
				return true;
			}
			catch (Exception e)
			{
				m_display.Error(String.Format("Cannot save \"{0}\" table.\n\n{1}", m_sTable, e.Message));
				return false;
			}
		}

		private string[] ReadRow(int iRow)
		{
			string[] values = new string[m_fids.Count];
			for (int i = 0; i < m_fids.Count; i++)
				values[i] = Convert.ToString(((Range)m_sheet.Cells[iRow, i + 1]).Value2, CultureInfo.InvariantCulture);
			return values;
		}

		//----------------------------------------------------------------------
		// Helpers
		//----------------------------------------------------------------------

		// The key PVN gives a record of these column values; without a key, the row's number.
		private string KeyOf(string[] values, int iRow)
		{
			if (!m_bHasKey)
				return iRow.ToString();

			PVN.TableRecord record = new PVN.TableRecordClass();
			for (int i = 0; i < m_fids.Count; i++)
				record.Append(m_fids[i], values[i]);
			return record.GetKey();
		}

		private PVN.Table OpenTable()
		{
			PVN.Table table = new PVN.TableClass();
			if (!table.Open(m_sTable, m_sTableFile))
				throw new Exception(String.Format("Cannot open \"{0}\" table.\nCheck that the table is not opened by ProVision.", m_sTable));
			return table;
		}

		// Ends the program once the UI thread is free (its form's Dispose waits for the cleanup).
		private void Exit()
		{
			m_context.Post(delegate { System.Windows.Forms.Application.Exit(); }, null);
		}
	}
}
