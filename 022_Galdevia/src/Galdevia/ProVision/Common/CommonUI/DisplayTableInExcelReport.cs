using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// Summary description for DisplayTableInExcelReport.
	/// </summary>
	public class DisplayTableInExcelReport : BaseExcelReport
	{
		#region Constructors
		/// <summary>
		/// Picks the first table in the set whose name matches exactly; if none matches,
		/// m_dataTable stays null and SettingData will throw.
		/// </summary>
		public DisplayTableInExcelReport(string tableName, DataSet ds)
			: base(tableName)
		{
			foreach (DataTable dt in ds.Tables)
			{
				if (dt.TableName == tableName)
				{
					m_dataTable = dt;
					break;
				}
			}
		}
		#endregion Constructors
		#region Definitions
		protected DataTable m_dataTable;
		#endregion Definitions
		#region Methods
		protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet)
		{
			iColumnCnt = m_dataTable.Columns.Count;
			// For example, 5 data rows give 7 rows: row 0 blank, row 1 captions, rows 2 to 6 data.
			m_rowCount = m_dataTable.Rows.Count + 2; // 1st row left blank, 2nd row reserved for column names
			saRet = new string[m_rowCount, iColumnCnt];
			int rowCnt = 1, colCnt = 0;
			foreach (DataColumn dc in m_dataTable.Columns)
			{
				saRet[rowCnt, colCnt] = dc.Caption;
				colCnt++;
			}
			rowCnt++; // move to 1st row

			for (; rowCnt < m_rowCount; rowCnt++)
			{
				colCnt = 0;
				while (colCnt < iColumnCnt)
				{
					// Sheet row rowCnt holds data row rowCnt - 2, because of the two leading rows.
					saRet[rowCnt, colCnt] = m_dataTable.Rows[rowCnt - 2][colCnt].ToString();
					colCnt++;
				}
			}// end of for rowCnt
			return true;
		}
		/// <summary>
		/// Header row 2 gets fill and borders, then columns are auto-fitted and the workbook saved;
		/// subclass formatting runs before the save so it is kept.
		/// </summary>
		protected override bool ConfigureSpreadsheet(int iColumnCnt)
		{
			int rowNo = 2;
			object rngNO = null;
			string cellID, cellID2;
			cellID = "A" + rowNo.ToString();
			rngNO = GetRange(m_objSheet, cellID, cellID);

			SetColumnHeaderInterior(rngNO, iColumnCnt);

			// Draw borders around each column header cell
			for (int i = 0; i < iColumnCnt; i++)
			{
				// GetColumnName takes a 1-based column number, so 1 + i maps column i to its
				// letter.
				cellID = GetColumnName(1 + i) + rowNo;
				rngNO = GetRange(m_objSheet, cellID, cellID);
				object objBorder = rngNO.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, rngNO, null);
				SetBorderOutline(objBorder, XlBordersIndex.xlEdgeRight);
				SetBorderOutline(objBorder, XlBordersIndex.xlEdgeBottom);
				SetBorderOutline(objBorder, XlBordersIndex.xlEdgeTop);
			}

			ApplyTableSpecificFormatting();
			// The end column is one past the last, as a 1-based column number turned into its
			// letters by GetColumnName.
			cellID = FIRST_CELL;
			// m_rowCount is the last sheet row, as the array's rows map to sheet rows 1 to
			// m_rowCount.
			cellID2 = GetColumnName(iColumnCnt + 1) + m_rowCount.ToString();
			rngNO = GetRange(m_objSheet, cellID, cellID2);
			AutoFitColumns(rngNO);
			m_objBook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, m_objBook, null);
			return true;
		}

		protected virtual void ApplyTableSpecificFormatting(){}
		#endregion Methods
	}
}
