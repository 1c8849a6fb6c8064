/*
 * Builds an Excel workbook from a copied template by driving Excel through reflection calls on COM
 * objects, then saves and opens it. DisplayReport starts the chain: InitializeExcel copies the
 * template and opens it, and InitWorkSheet walks SheetNames. For each sheet, GenerateExcelDocument
 * picks the cover, summary or data path, calling the virtual hooks a derived report overrides. The
 * open Excel objects, the `parameters` scratch array and m_rowCount are instance state that these
 * calls share in sequence. Exit and Cleanup close the book and quit Excel whether the run succeeds
 * or fails.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// Excel report with one worksheet per report table (the grids a tool shows), or per sheet the
	/// report names (SheetNames). The template (SourcePath\EXCEL_FILE_TEMPLATE) is copied to a
	/// temporary file and opened; each sheet is named and filled by SettingData, PopulateSpreadsheet
	/// and ConfigureSpreadsheet (a cover or summary sheet by their own methods); then SaveWorkBook
	/// saves the book and it is opened for the user.
	/// Excel is driven late-bound, as in BaseExcelReport.
	/// </summary>
	public class BaseExcel
	{
		#region Definitions
		protected string m_reportName;
		/// <summary>
		/// Set by SettingData for the current sheet; PopulateSpreadsheet writes exactly this many
		/// rows, and ConfigureSpreadsheet sizes its colour array from it.
		/// </summary>
		protected int m_rowCount;
		/// <summary>
		/// Filled in by the derived SaveWorkBook; InitWorkSheet opens this path once the book is
		/// saved.
		/// </summary>
		protected string m_reportFilePath;
		protected object m_exc;
		protected object m_objBooks;
		protected object m_objBook;
		protected object m_objSheets;
		protected object m_objSheet;
		/// <summary>
		/// Scratch argument array reused by every InvokeMember call, so each helper reassigns it
		/// just before its call and no two calls may interleave.
		/// </summary>
		protected object[] parameters;
		protected DataTable dtx;
		protected string m_ExcelPageToProcess;
		protected string m_ErrorMessage;

		/// <summary>
		/// The grids of the report, one sheet each (DataGrid or DataGridView, read through their
		/// DataSource).
		/// </summary>
		protected dynamic[] m_reportTable;

		/// <summary>
		/// Sheet names, one per report table: the title of the tab page holding the grid.
		/// </summary>
		protected string[] tableName;

		/// <summary>
		/// Derived SettingData overrides compare the column count with this and refuse wider
		/// tables.
		/// </summary>
		protected const int MAX_EXCEL_COLUMN = 256;
		/// <summary>
		/// PopulateSpreadsheet writes this many rows per COM call.
		/// </summary>
		protected const int ROWS_AT_ONCE = 333;
		/// <summary>
		/// Line width for wrapped text; a text of 170 characters needs 170 / 80 + 1 = 3 rows.
		/// </summary>
		protected const int CHARS_PER_ROW = 80;
		protected const string FIRST_CELL = "A1";
		protected const string SECOND_CELL = "B1";
		protected const string THIRD_CELL = "C1";
		protected const string FIRST_COLUMN = "A";

		protected const string FAIL_ON_INIT = "Fail to initialize Excel";
		protected const string FAIL_ON_DISPLAY = "Fail to display Excel Report";
		protected const string FAIL_ON_SET_DATA = "Failed to set data in Excel report";
		protected const string FAIL_ON_POPULATE = "Fail to populate Excel report";
		protected const string FAIL_ON_CONFIG_REPORT = "Fail to configure Excel report";
		#endregion

		public BaseExcel(string reportName, dynamic[] dt)
		{
			m_reportName = reportName;
			m_reportTable = dt;
			// Finds the nearest TabPage above each grid to use as the sheet name; an item that is
			// not a Control, or has no tab page above it, gets a numbered default. For example, a
			// third grid with no tab page becomes "Sheet3".
			tableName = new string[dt.Length];
			for (int i = 0; i < dt.Length; i++)
			{
				Control page = dt[i] as Control;
				while (page != null && !(page is TabPage))
				{
					page = page.Parent;
				}
				tableName[i] = page != null ? page.Text : "Sheet" + (i + 1);
			}
		}

		public event ProgressChangedEventHandler ProgressChanged;

		/// <summary>
		/// Builds, saves and opens the report; false when Excel or the template cannot be opened.
		/// </summary>
		public bool DisplayReport()
		{
			// All sheets are generated, saved and opened inside InitializeExcel, so a false result
			// covers failures anywhere in that chain that it catches.
			if (!InitializeExcel())
			{
				Exit(FAIL_ON_INIT);
				return false;
			}
			return true;
		}

		#region Virtual Methods
		protected virtual string SourcePath
		{
			get { return string.Empty; }
		}

		protected virtual string EXCEL_FILE_TEMPLATE
		{
			get { return "ReportTemp.xls"; }
		}

		protected virtual string TEMP_SUB_DIRECTORY
		{
			get { return "PVN\\PEV"; }
		}

		/// <summary>
		/// The sheets of the report, in order; by default one per report table. A sheet named
		/// COVER is the cover page (SettingCoverPage) and one named SUMMARY the executive summary
		/// (SettingSummaryPage, ConfigureSummaryPage); SettingData fills the others.
		/// </summary>
		protected virtual string[] SheetNames
		{
			get { return tableName; }
		}

		/// <summary>
		/// index is passed by ref so an override can read, and if needed change, the sheet index
		/// being generated.
		/// </summary>
		protected virtual bool SettingData(ref int iColumnCnt, ref string[,] saRet, ref int index)
		{
			throw new NotSupportedException("Must be overridden in a derived class.");
		}

		protected virtual bool SettingCoverPage(ref int iColumnCnt, ref string[,] saRet, ref int index, string[] colorCodeForEachRow)
		{
			throw new NotSupportedException("Must be overridden in a derived class.");
		}

		protected virtual bool SettingSummaryPage(ref int iColumnCnt, ref string[,] saRet, ref int index, ref string[] colorCodeForEachRow)
		{
			throw new NotSupportedException("Must be overridden in a derived class.");
		}

		protected virtual bool ConfigureSpreadsheet(int iColumnCnt)
		{
			return ConfigureSpreadsheet(iColumnCnt, new string[m_rowCount]);
		}

		protected virtual bool ConfigureSpreadsheet(int iColumnCnt, string[] colorCodeForEachRow)
		{
			return true;
		}

		protected virtual bool ConfigureSummaryPage(int iColumnCnt, string[] colorCodeForEachRow)
		{
			return true;
		}

		protected virtual void SaveWorkBook()
		{
			throw new NotSupportedException("Must be overridden in a derived class.");
		}

		/// <summary>
		/// Writes the rows, ROWS_AT_ONCE at a time, from A1 down.
		/// </summary>
		protected virtual bool PopulateSpreadsheet(int iColumnCnt, string[,] saRet, string[] colorCodeForEachRow)
		{
			for (int first = 0; first < m_rowCount; first += ROWS_AT_ONCE)
			{
				// With m_rowCount 700, the blocks are 333 rows at A1, 333 at A334 and 34 at A667.
				// saRet must have at least m_rowCount rows and iColumnCnt columns.
				int rows = Math.Min(ROWS_AT_ONCE, m_rowCount - first);
				// Copying into a block that matches the target size lets one Value2 assignment
				// fill the whole block.
				string[,] block = new string[rows, iColumnCnt];
				for (int j = 0; j < rows; j++)
				{
					for (int k = 0; k < iColumnCnt; k++)
					{
						block[j, k] = saRet[first + j, k];
					}
				}
				string cell = FIRST_COLUMN + (first + 1).ToString();
				SetRangeData(GetRange(m_objSheet, cell, cell), rows, iColumnCnt, block);
			}
			return true;
		}

		/// <summary>
		/// One sheet per report table, then the book is saved, Excel closed and the report opened.
		/// </summary>
		protected virtual void InitWorkSheet(object objBook)
		{
			// Excel's Worksheets.Item is 1-based, so sheet i of SheetNames goes into worksheet i +
			// 1. The template must already hold at least that many sheets, or the lookup throws
			// and InitializeExcel reports the error.
			m_objSheets = objBook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, objBook, null);
			for (int i = 0; i < SheetNames.Length; i++)
			{
				if (ProgressChanged != null)
				{
					// Progress is the share of sheets started so far; with four sheets it reports
					// 0, 25, 50 and 75 before each one.
					ProgressChanged(this, new ProgressChangedEventArgs(i * 100 / SheetNames.Length, SheetNames[i]));
				}
				m_objSheet = GetWorkSheet(m_objSheets, i + 1);
				SetWorkSheetName(m_objSheet, SheetNames[i]);
				GenerateExcelDocument(i);
			}
			// Saving, closing Excel and opening the file happen only after every sheet has been
			// generated.
			SaveWorkBook();
			Cleanup();
			WindowHelper.OpenFileInDefaultEditor(m_reportFilePath);
		}

		protected virtual void ExitReport(string errorMsg)
		{
		}
		#endregion

		#region Sheet generation
		private void GenerateExcelDocument(int index)
		{
			try
			{
				int iColumnCnt = 0;
				string[,] saRet = null;
				// Only SettingCoverPage fills the cover sheet; no populate or configure step is
				// called for it.
				if (SheetNames[index] == "COVER")
				{
					if (!SettingCoverPage(ref iColumnCnt, ref saRet, ref index, new string[24]))
					{
						Exit(FAIL_ON_SET_DATA);
					}
					return;
				}
				if (SheetNames[index] == "SUMMARY")
				{
					// Set so the summary overrides can tell which page is being built.
					m_ExcelPageToProcess = "Executive Summary";
					string[] summaryColors = null;
					if (!SettingSummaryPage(ref iColumnCnt, ref saRet, ref index, ref summaryColors))
					{
						Exit(FAIL_ON_SET_DATA);
					}
					else if (!ConfigureSummaryPage(iColumnCnt, summaryColors))
					{
						Exit(FAIL_ON_CONFIG_REPORT);
					}
					return;
				}
				if (!SettingData(ref iColumnCnt, ref saRet, ref index))
				{
					Exit(FAIL_ON_SET_DATA);
					return;
				}
				// The colour array has one slot per row that SettingData counted.
				string[] colorCodeForEachRow = new string[m_rowCount];
				if (!PopulateSpreadsheet(iColumnCnt, saRet, colorCodeForEachRow))
				{
					Exit(FAIL_ON_POPULATE);
					return;
				}
				if (!ConfigureSpreadsheet(iColumnCnt))
				{
					Exit(FAIL_ON_CONFIG_REPORT);
				}
			}
			catch (Exception ex)
			{
				// Any exception from the hooks or from Excel ends up here and is logged before
				// Exit closes the book and Excel.
				Log.Instance().LogEvent(Severity.Error, true, "Cannot open excel file.\n\n{0}", ex.Message);
				Exit(FAIL_ON_DISPLAY);
			}
		}

		protected object GetWorkSheet(object objSheets, int index)
		{
			parameters = new object[] { index };
			return objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, parameters);
		}

		protected void SetWorkSheetName(object objSheet, string name)
		{
			parameters = new object[] { name };
			objSheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, objSheet, parameters);
		}

		protected void Exit(string errorMsg)
		{
			if (m_objBook != null)
			{
				// Marks the book as having no unsaved changes before ExitReport and Cleanup run.
				parameters = new object[] { true };
				m_objBook.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, m_objBook, parameters);
			}
			// The derived class gets the message first, while the Excel objects are still open.
			ExitReport(errorMsg);
			Cleanup();
		}
		#endregion

		#region Range helpers
		protected object GetRange(object objSheet, object param1, object param2)
		{
			// Passing the same cell twice gives a single-cell range, for example ("A5", "A5").
			parameters = new object[] { param1, param2 };
			return objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, parameters);
		}

		protected void SetRangeData(object startRange, int rows, int columns, string[,] values)
		{
			parameters = new object[] { rows, columns };
			// Resize stretches the start cell to rows × columns, so the array shape and the range
			// shape match when Value2 is set.
			object range = startRange.GetType().InvokeMember("Resize", BindingFlags.GetProperty, null, startRange, parameters);
			parameters = new object[] { values };
			range.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, range, parameters);
		}

		protected object GetRangeText(object objRange)
		{
			// Text is the cell's displayed text, read as a string by the callers.
			return objRange.GetType().InvokeMember("Text", BindingFlags.GetProperty, null, objRange, null);
		}

		protected void WrapText(object objRange)
		{
			SetProperty(objRange, "WrapText", true);
		}

		protected void MergeCells(object objRange)
		{
			SetProperty(objRange, "MergeCells", true);
		}

		protected void AutoFitColumns(object objRange)
		{
			object columns = objRange.GetType().InvokeMember("Columns", BindingFlags.GetProperty, null, objRange, null);
			columns.GetType().InvokeMember("AutoFit", BindingFlags.InvokeMethod, null, columns, null);
		}

		protected void SetBorderOutline(object borders, XlBordersIndex ind)
		{
			parameters = new object[] { ind };
			object border = borders.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, borders, parameters);
			SetProperty(border, "LineStyle", XlLineStyle.xlContinuous);
		}

		protected void SetColumnHeaderInterior(object objRange, int colCount, int color)
		{
			parameters = new object[] { 1, colCount };
			// Widens the start cell to one row of colCount cells, so the whole header row gets the
			// same ColorIndex.
			objRange = objRange.GetType().InvokeMember("Resize", BindingFlags.GetProperty, null, objRange, parameters);
			object interior = objRange.GetType().InvokeMember("Interior", BindingFlags.GetProperty, null, objRange, null);
			SetProperty(interior, "ColorIndex", color);
		}

		protected void SetColumnHeaderFont(object objRange, int colCount)
		{
			SetProperty(GetFont(objRange, 1, colCount), "ColorIndex", 2);
		}

		protected void SetRangeBold(object objRange, object startIndex, object endIndex, object bold)
		{
			SetProperty(GetFont(objRange, startIndex, endIndex), "Bold", bold);
		}

		private object GetFont(object objRange, object start, object length)
		{
			parameters = new object[] { start, length };
			object characters = objRange.GetType().InvokeMember("Characters", BindingFlags.GetProperty, null, objRange, parameters);
			return characters.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, characters, null);
		}

		private void SetProperty(object target, string name, object value)
		{
			parameters = new object[] { value };
			target.GetType().InvokeMember(name, BindingFlags.SetProperty, null, target, parameters);
		}

		/// <summary>
		/// Column letters of a 1-based column number: 1 is "A", 27 is "AA".
		/// </summary>
		protected string GetColumnName(int iColumnId)
		{
			string name = string.Empty;
			// Works in bijective base 26: for 27, (27 − 1) % 26 gives 'A', then (27 − 1) / 26 = 1
			// gives another 'A', making "AA". For 52 it gives 'Z' then 'A', making "AZ". Zero or a
			// negative number gives an empty string.
			for (int id = iColumnId; id > 0; id = (id - 1) / 26)
			{
				name = (char)('A' + (id - 1) % 26) + name;
			}
			return name;
		}

		protected string GetExcelColumn(int colIndex)
		{
			return (colIndex >= 1 && colIndex <= 11) ? GetColumnName(colIndex) : "D";
		}

		/// <summary>
		/// Rows a text needs when wrapped at CHARS_PER_ROW characters a row.
		/// </summary>
		protected int GetExcelRowsRequiredForText(string textValue, string category)
		{
			// For example, a 250-character text needs 250 / 80 + 1 = 4 rows.
			return textValue.Length / CHARS_PER_ROW + 1;
		}
		#endregion

		#region Formatting
		/// <summary>
		/// Bolds the captions (text before '-') of A1 and B1 and merges B1:C1.
		/// </summary>
		protected void ProcessFirstRow()
		{
			foreach (string cell in new string[] { FIRST_CELL, SECOND_CELL })
			{
				BoldCaption(GetRange(m_objSheet, cell, cell));
			}
			// The second caption's text can then run across B1:C1 as one cell.
			MergeCells(GetRange(m_objSheet, SECOND_CELL, THIRD_CELL));
		}

		private void BoldCaption(object objRange)
		{
			string text = (string)GetRangeText(objRange);
			int hyphen = text.IndexOf('-');
			// An empty cell is skipped. Without a hyphen, the whole text is bolded.
			if (text.Length > 0)
			{
				SetRangeBold(objRange, 0, hyphen < 0 ? text.Length : hyphen, true);
			}
		}

		/// <summary>
		/// Column header row: shaded, with borders.
		/// </summary>
		protected void FormatColHeader(int colCount, int rowIndex, string sCell, object objRange)
		{
			// With no columns, the header is neither shaded nor bordered.
			if (colCount > 0)
			{
				// ColorIndex 19 is the shade given to the header row's cells.
				SetColumnHeaderInterior(GetRange(m_objSheet, FIRST_COLUMN + rowIndex, FIRST_COLUMN + rowIndex), colCount, 19);
			}
			FormatTableCells(rowIndex, colCount, 1);
		}

		protected void FormatTableCells(int rowIndex, int colCount, int rowCount)
		{
			for (int i = 0; i < colCount; i++)
			{
				// Each cell in rows rowIndex to rowIndex + rowCount − 1 gets all four edges; this
				// costs four COM calls per cell.
				for (int j = rowIndex; j < rowIndex + rowCount; j++)
				{
					string cell = GetColumnName(i + 1) + j;
					object range = GetRange(m_objSheet, cell, cell);
					object borders = range.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, range, null);
					SetBorderOutline(borders, XlBordersIndex.xlEdgeRight);
					SetBorderOutline(borders, XlBordersIndex.xlEdgeLeft);
					SetBorderOutline(borders, XlBordersIndex.xlEdgeBottom);
					SetBorderOutline(borders, XlBordersIndex.xlEdgeTop);
				}
			}
		}

		/// <summary>
		/// Fits the columns up to rowIndex and keeps the first three at least 30 wide.
		/// </summary>
		protected void AutoFitColWidth(int rowIndex, int iColumnCnt, object objRange)
		{
			// With iColumnCnt 4 and rowIndex 20, this fits A1:E20.
			AutoFitColumns(GetRange(m_objSheet, FIRST_CELL, GetColumnName(iColumnCnt + 1) + rowIndex));
			for (int i = 1; i <= 3; i++)
			{
				object range = GetRange(m_objSheet, GetColumnName(i) + "1", GetColumnName(i) + "1");
				// Setting ColumnWidth on a cell sets its whole column, so columns A to C end up at
				// least 30 wide after the autofit.
				if (Convert.ToDouble(range.GetType().InvokeMember("ColumnWidth", BindingFlags.GetProperty, null, range, null)) < 30)
				{
					SetProperty(range, "ColumnWidth", 30);
				}
			}
		}

		/// <summary>
		/// A cover page line: caption bold, the line merged across A:K and wrapped.
		/// </summary>
		protected void ProcessCoverPageDetails(int rowIndex)
		{
			object range = GetRange(m_objSheet, "A" + rowIndex, "A" + rowIndex);
			BoldCaption(range);
			range = GetRange(m_objSheet, "A" + rowIndex, "K" + rowIndex);
			MergeCells(range);
			WrapText(range);
		}

		/// <summary>
		/// A heading row: bold in the font size given, merged to endColIndex, high enough for its
		/// text.
		/// </summary>
		protected void ProcessHeaderCells(int rowIndex, int endColIndex, int fontSize)
		{
			// Rows below 1 are clamped to 1, because Excel rows start at 1.
			rowIndex = Math.Max(rowIndex, 1);
			string cell = FIRST_COLUMN + rowIndex;
			object range = GetRange(m_objSheet, cell, cell);
			string text = (string)GetRangeText(range);
			// An empty heading needs no bold, merge or height change.
			if (text.Length == 0)
			{
				return;
			}
			SetRangeBold(range, 0, text.Length, true);
			SetProperty(GetFont(range, 1, text.Length), "Size", fontSize);
			range = GetRange(m_objSheet, cell, GetExcelColumn(endColIndex) + rowIndex);
			MergeCells(range);
			WrapText(range);
			double height = Convert.ToDouble(range.GetType().InvokeMember("RowHeight", BindingFlags.GetProperty, null, range, null));
			// The row height is multiplied by the number of 80-character lines, so a 170-character
			// heading gets three times its height.
			SetProperty(range, "RowHeight", height * (text.Length / CHARS_PER_ROW + 1));
			SetProperty(range, "VerticalAlignment", Constants.xlCenter);
		}

		/// <summary>
		/// A description block of descLength rows, merged to endColIndex and wrapped.
		/// </summary>
		protected void ProcessDescriptionCells(int rowIndex, int endColIndex, int descLength)
		{
			// With rowIndex 5, descLength 3 and endColIndex 11, this merges A5:K7.
			object range = GetRange(m_objSheet, FIRST_COLUMN + rowIndex, GetExcelColumn(endColIndex) + (rowIndex + descLength - 1));
			MergeCells(range);
			WrapText(range);
			SetProperty(range, "VerticalAlignment", Constants.xlTop);
			SetProperty(range, "HorizontalAlignment", Constants.xlJustify);
		}
		#endregion

		#region Excel
		private bool InitializeExcel()
		{
			try
			{
				// The template is copied before Excel starts, so a missing template never leaves
				// an Excel process running.
				string tempFile = GetTempFile();
				if (tempFile == null)
				{
					return false;
				}
				m_exc = new Microsoft.Office.Interop.Excel.Application();
				m_objBooks = m_exc.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, m_exc, null);
				parameters = new object[] { tempFile };
				m_objBook = m_objBooks.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, m_objBooks, parameters);
				// InitWorkSheet runs the whole report, so its errors fall into this catch as well.
				InitWorkSheet(m_objBook);
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("The following error occurred whilst initialising excel: {0}", ex.Message));
				return false;
			}
			return true;
		}

		/// <summary>
		/// A fresh copy of the template in the temporary folder, named after the report.
		/// </summary>
		private string GetTempFile()
		{
			try
			{
				// Path.GetFileName keeps only the last part of the report name, so the temporary
				// copy always lands directly in the temporary subfolder.
				string tempFile = Path.Combine(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY), Path.GetFileName(m_reportName) + ".xls");
				Directory.CreateDirectory(Path.GetDirectoryName(tempFile));
				// Overwrites any copy left by an earlier run of the same report.
				File.Copy(Path.Combine(SourcePath, EXCEL_FILE_TEMPLATE), tempFile, true);
				// File.Copy carries over the template's attributes, so a read-only template would
				// otherwise give a read-only working copy.
				File.SetAttributes(tempFile, FileAttributes.Normal);
				return tempFile;
			}
			catch (Exception ex)
			{
				Log.Instance().LogEvent(Severity.Error, true, "Failed to copy the report template! {0}", ex.Message);
				return null;
			}
		}

		private void Cleanup()
		{
			try
			{
				if (m_objBook != null)
				{
					// Closes with SaveChanges set to false; the derived SaveWorkBook has already
					// written the report file by this point.
					parameters = new object[] { false };
					m_objBook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, m_objBook, parameters);
					m_objBook = null;
				}
				if (m_exc != null)
				{
					// Excel is quit only after the book is closed.
					m_exc.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, m_exc, null);
					m_exc = null;
				}
				// Clearing every reference makes a second Cleanup call do nothing. Errors while
				// closing are swallowed so that failure handling can always finish.
				m_objSheet = m_objSheets = m_objBooks = null;
			}
			catch
			{
			}
		}
		#endregion
	}
}
