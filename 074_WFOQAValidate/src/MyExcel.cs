using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace WFO_QA_Validate
{
	/// <summary>
	/// Reads the "User Import" sheet of a WFO QA workbook and writes the findings report, through Excel.
	/// Row 9 of the sheet names its columns (a name ending in '*' is a column every user must fill), the users
	/// are the rows from 10 on, and a user's name is the first column.
	/// </summary>
	public class MyExcel
	{
		private const int HEADER_ROW = 9;
		private const int USER_NAME_COLUMN = 1;

		private Microsoft.Office.Interop.Excel.Application m_excel;
		private Workbook m_book;
		private Worksheet m_sheet;
		private bool m_bStop;

		/// <summary>
		/// Whether Excel can be started here.
		/// </summary>
		public static bool ExcelStarts()
		{
			try
			{
				new Microsoft.Office.Interop.Excel.Application().Quit();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool CheckForWorksheet(string sFile, string sSheet)
		{
			try
			{
				OpenExcelFileToRead(sFile, sSheet);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				CloseExcelFile(sFile, sSheet);
			}
		}

		public void OpenExcelFileToRead(string sFile, string sSheet)
		{
			m_excel = new Microsoft.Office.Interop.Excel.Application();
			m_book = m_excel.Workbooks.Open(sFile);
			m_sheet = m_book.Worksheets[sSheet];
			m_bStop = false;
		}

		public int GetRowCount()
		{
			Range used = m_sheet.UsedRange;
			return used.Row + used.Rows.Count - 1;
		}

		public int GetColumnCount()
		{
			Range used = m_sheet.UsedRange;
			return used.Column + used.Columns.Count - 1;
		}

		/// <summary>
		/// The finding for a cell: "&lt;column&gt; is missing. " for an empty cell of a column every user must
		/// fill, else null. A row without a user name stops the reading after it.
		/// </summary>
		public string ReadExcelFile(int iRow, int iColumn)
		{
			string sValue = Text(iRow, iColumn);
			if (iColumn == USER_NAME_COLUMN && sValue.Length == 0)
				m_bStop = true;
			string sHeader = Text(HEADER_ROW, iColumn);
			if (sValue.Length == 0 && sHeader.EndsWith("*"))
				return sHeader.TrimEnd('*').Trim() + " is missing. ";
			return null;
		}

		public string GetUserName(int iRow)
		{
			return Text(iRow, USER_NAME_COLUMN);
		}

		/// <summary>
		/// True once a row without a user name has been read.
		/// </summary>
		public bool StopReadingFile()
		{
			return m_bStop;
		}

		public void CloseExcelFile(string sFile, string sSheet)
		{
			if (m_book != null)
				m_book.Close(false);
			if (m_excel != null)
				m_excel.Quit();
			m_book = null;
			m_excel = null;
		}

		public void OpenExcelFileToWrite(string sName)
		{
			m_excel = new Microsoft.Office.Interop.Excel.Application();
			m_book = m_excel.Workbooks.Add();
			m_sheet = m_book.Worksheets[1];
			string sSheet = Path.GetFileName(sName);
			m_sheet.Name = sSheet.Length > 31 ? sSheet.Substring(0, 31) : sSheet;
		}

		public void WriteIntoCell(int iRow, int iColumn, string sText)
		{
			m_sheet.Cells[iRow, iColumn] = sText;
		}

		/// <summary>
		/// Saves the report as &lt;name&gt;.xlsx beside the program.
		/// </summary>
		public void SaveAndCloseExcelFile(string sName)
		{
			m_book.SaveAs(Path.Combine(System.Windows.Forms.Application.StartupPath, sName + ".xlsx"));
			CloseExcelFile(null, null);
		}

		private string Text(int iRow, int iColumn)
		{
			return Convert.ToString(((Range)m_sheet.Cells[iRow, iColumn]).Value2) ?? string.Empty;
		}
	}
}
