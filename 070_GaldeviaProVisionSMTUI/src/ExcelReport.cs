using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.IO;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;

using Galdevia.ProVision.SMT.Model;
using Galdevia.ProVision.SMT.Data;


namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// Writes a project's report and its component reports into one worksheet built from the
	/// SMTTemp.xls template, optionally saving it under a per-type project folder.
	/// </summary>
	public class ExcelReport : BaseExcelReport
	{
		//project director names to store project files
		public const string MERGE_DIRECTORY = "Merge";
		public const string EST_DIRECTORY = "Estimate";
		public const string RENUMBERING_DIRECTORY = "Renumbering";

		//project
		protected SMTProject m_project;
		//summary component reports or current report - an arraylist of SMTReports
		protected ArrayList m_componentReports;
		protected DataTable[] m_reportTables;
		protected int m_numSummaryHeaders;
		protected string m_reportType;
		protected bool m_saveReport;

		/// <summary>
		/// Builds m_componentReports (the main report first, then each "Other Report" for
		/// estimates) and m_reportTables, dropping empty rows from each matched table. Throws if
		/// the named report is missing.
		/// </summary>
		private void InitialiseTables()
		{
			int numTables = 0;
			SMTReport report = null;

			report = (SMTReport)m_project.ProjectDS.GetReport(m_reportName);
			if (report == null)
				throw new Exception("Table not found: " + m_reportName);

			m_reportType = report.ReportType;

			//if estimate report, count other non empty rows
			if (m_reportType == "Estimate Report")
				numTables = CountReportRowsTypeOther();

			// One table for the main report plus one per "Other Report" counted above.
			numTables = numTables + 1;
			m_componentReports = new ArrayList();
			m_componentReports.Add(report);

			int i = 1;
			//go through summary reports first, then go through
			//subreports in report and convert them
			int row = 0;

			// With more than one table, the main report stays first in m_componentReports but gets
			// no slot in m_reportTables; row starts at 1 so only the other reports get tables.
			if (numTables > 1)
			{
				foreach (SMTDataset.ReportsRow rownow in m_project.ProjectDS.Reports)
				{
					//get other reports

					if (rownow.Type == "Other Report" && (m_project.ProjectDS.Tables.Contains(rownow.ReportName)))
					{//table may have 0 entries
						// An "Other Report" whose table exists can still fail to load; it is
						// logged and skipped, so fewer tables than slots may be filled.
						if (m_project.ProjectDS.GetReport(rownow.ReportName) != null)
						{
							m_componentReports.Add(m_project.ProjectDS.GetReport(rownow.ReportName));
							i++;
						}
						else
						{
							Log.Instance().LogEvent(Severity.InternalWarning, true, "Cannot find report {0}", rownow.ReportName);
						}
					}
				}

				//i had to make this counter not grow beyond numTables
				numTables = numTables - 1;
				row++;
			}

			m_reportTables = new DataTable[numTables];
			i = 0;

			for (; row < m_componentReports.Count; row++)
			{
				SMTReport r = (SMTReport)m_componentReports[row];
				//find if table has same name
				string reportname = r.ReportName;

				// Merge reports are looked up by the fixed table name "Merge Report", not by their
				// own report name.
				if (r.ReportType == "Merge Report")
					reportname = "Merge Report";

				foreach (DataTable tb in m_project.ProjectDS.Tables)
				{
					if ((reportname == tb.TableName))
					{
						foreach (DataRow row1 in tb.Select())
						{
							// The loop runs over a copy of the rows, so a row added but never
							// accepted, which Delete removes at once, does not break it; the rows
							// Delete only marks are removed by AcceptChanges below.
							if (IsRowEmpty(row1))
							{
								row1.Delete();
							}
						}
						tb.AcceptChanges();
						// A report with no matching table leaves its slot null, which
						// ConfigureSpreadsheet would then dereference.
						m_reportTables[i] = tb;
						i = i + 1;
						break;
					}
				}
			}
		}

		// this is called to construct report
		public ExcelReport(string reportName, bool saveReport, SMTProject proj)
			: base(reportName)
		{
			m_project = proj;
			m_saveReport = saveReport;
			InitialiseTables();
		}

		protected override string EXCEL_FILE_TEMPLATE
		{
			get { return "SMTTemp.xls"; }
		}

		protected override string SourcePath
		{
			get { return SMTConfig.SMTMergePath; }
		}

		/// <summary>
		/// Lays the report out as ConfigureSpreadsheet formats it: the project header and a blank
		/// row; for an estimate, its name and header note, each component report passed or failed
		/// and two blank rows; then each table with its name and header note, its column captions,
		/// its rows, its result and two blank rows; an estimate ends with its overall result.
		/// </summary>
		protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet)
		{
			bool summary = m_componentReports.Count > 1;
			// With a summary the main report has no table, so table i is component report i + 1.
			int first = summary ? 1 : 0;
			m_numSummaryHeaders = m_componentReports.Count - 1;
			m_rowCount = summary ? 2 + m_numSummaryHeaders + 4 : 2;
			iColumnCnt = 3;
			foreach (DataTable table in m_reportTables)
			{
				m_rowCount += table.Rows.Count + 5;
				iColumnCnt = Math.Max(iColumnCnt, table.Columns.Count);
			}
			if (iColumnCnt > MAX_EXCEL_COLUMN)
			{
				return false;
			}

			saRet = new string[m_rowCount, iColumnCnt];
			SetReportHeader(ref saRet);
			int iRow = 2;
			bool pass = true;
			if (summary)
			{
				saRet[iRow++, 0] = ReportTitle((SMTReport)m_componentReports[0]);
				for (int i = 1; i < m_componentReports.Count; i++)
				{
					SMTReport component = (SMTReport)m_componentReports[i];
					saRet[iRow++, 0] = component.ReportName + " - " + (component.Pass ? STR_PASSED : STR_FAILED);
					pass &= component.Pass;
				}
				iRow += 2;
			}
			for (int i = 0; i < m_reportTables.Length; i++)
			{
				SMTReport report = (SMTReport)m_componentReports[i + first];
				DataTable table = m_reportTables[i];
				saRet[iRow++, 0] = ReportTitle(report);
				for (int col = 0; col < table.Columns.Count; col++)
				{
					saRet[iRow, col] = table.Columns[col].Caption;
				}
				iRow++;
				foreach (DataRow row in table.Rows)
				{
					for (int col = 0; col < table.Columns.Count; col++)
					{
						saRet[iRow, col] = row[col].ToString();
					}
					iRow++;
				}
				saRet[iRow, 0] = "Result - " + (report.Pass ? STR_PASSED : STR_FAILED);
				iRow += 3;
			}
			if (summary)
			{
				saRet[iRow, 0] = m_reportName + " Result - " + (pass ? STR_PASSED : STR_FAILED);
			}
			return true;
		}

		private static string ReportTitle(SMTReport report)
		{
			return report.IsHeaderNull() ? report.ReportName : report.ReportName + " - " + report.HeaderNote;
		}

		//create report from dataset
		//fill excel report in xls
		protected override bool ConfigureSpreadsheet(int iColumnCnt)
		{
			int iNumTables = m_componentReports.Count;

			// Row layout: the first row, then for summaries m_numSummaryHeaders + 1 header rows
			// and two blank rows, then per table a title, column headers, the data rows and a
			// footer, with gaps. These offsets must match how the base class wrote the data.
			int iRow = 3;
			string sFontName = null;
			object sFontSize = null;

			ProcessFirstRow();

			if (iNumTables > 1)
			{
				for (int i = 0; i < m_numSummaryHeaders + 1; i++)
				{
					ProcessHeaderCells(iRow);
					iRow = iRow + 1;
				}

				iRow = iRow + 2;
			}

			int numTables = m_reportTables.Length;
			int numCols = 0;

			//go through reports
			for (int reportNo = 0; reportNo < numTables; reportNo++)
			{
				ProcessHeaderCells(iRow);
				iRow = iRow + 1;
				numCols = m_reportTables[reportNo].Columns.Count;

				FormatColHeader(numCols, iRow, sFontName, sFontSize);

				// Skips the data rows plus the column header row. For example, at row 10 with 5
				// rows the footer is at row 16.
				iRow = iRow + m_reportTables[reportNo].Rows.Count + 1;

				ProcessHeaderCells(iRow);
				iRow = iRow + 3;
			}

			if (iNumTables > 1)
			{
				ProcessHeaderCells(iRow);
			}

			this.AutoFitColWidth(iRow, iColumnCnt, sFontSize);

			// Without saving as a new file, the workbook is saved in place over the file it was
			// opened from.
			if (m_saveReport)
			{
				//save excel report
				SaveWorkBook();
			}
			else
				m_objBook.GetType().InvokeMember(
					"Save",
					BindingFlags.InvokeMethod,
					null, m_objBook, null);
			return true;
		}

		//this saves work book and stores the file path
		protected void SaveWorkBook()
		{
			//save excel report as excel file in directory merge
			//a reference to this file should be stored in the report in addition to the
			//report data  

			DateTime currentTime = DateTime.Now;
			// The sortable "s" format, e.g. 2024-01-31T14:05:09, has ':' replaced because colons
			// cannot appear in Windows file names.
			string sDateTime = currentTime.ToString("s");

			//replace colon with hyphen
			sDateTime = sDateTime.Replace(':', '_');

			string projFolder = "";
			if (m_reportType == "Renumbering Report")
				projFolder = RENUMBERING_DIRECTORY;
			else if (m_reportType == "Estimate Report")
				projFolder = EST_DIRECTORY;
			else
				projFolder = MERGE_DIRECTORY;
			//Project Path
			string filenameToSave = m_project.GetReportFilePath(m_reportName, projFolder, sDateTime);
			//set save file
			if (!Directory.Exists(Path.GetDirectoryName(filenameToSave)))
			{
				BaseConfig.CreateDirectory(Path.GetDirectoryName(filenameToSave));
			}

			// Excel rejects workbook paths longer than 218 characters, so longer ones fail here
			// with a clear message.
			int maxFileLength = 218;
			if (filenameToSave.Length > maxFileLength)
				throw new Exception(string.Format("File path \"{0}\" exceeds the max length {1}!", filenameToSave, maxFileLength));
			
			parameters = new object[] { filenameToSave };
			m_objBook.GetType().InvokeMember(
				"SaveAs",
				BindingFlags.InvokeMethod,
				null,
				m_objBook,
				parameters
				);
			Log.Instance().LogEvent(true, "The report has been saved in file {0}.", filenameToSave);
			m_reportFilePath = filenameToSave;
		}

		/// <summary>
		/// Bolds column A up to the first '-' (the label before the value), merges A:C and grows
		/// the row height to fit the wrapped text. Empty cells are left alone.
		/// </summary>
		protected void ProcessHeaderCells(int rowIndex)
		{
			string sCellRef, sCellToRef;
			Object oRange = null;

			/////////////////////////////////////////
			//set text bold for 
			//heading upto '-'
			sCellRef = "A" + rowIndex.ToString();
			oRange = GetRange(m_objSheet, sCellRef, sCellRef);

			string str = (string)GetRangeText(oRange);
			int index = str.IndexOf('-');
			int length = str.Length;
			if (length == 0)
				return;
			if (index >= 0 && index < length)
				SetRangeBold(oRange, 0, index, true);
			else
				SetRangeBold(oRange, 0, length, true);

			////////////////////////////////////////
			sCellToRef = "C" + rowIndex.ToString();
			oRange = GetRange(m_objSheet, sCellRef, sCellToRef);
			MergeCells(oRange);

			WrapText(oRange);
			//calc Row Height
			int numLines = length / 80 + 1;
			double rowHeight = (double)oRange.GetType().InvokeMember("RowHeight", BindingFlags.GetProperty, null, oRange, null);

			parameters = new object[] { rowHeight * numLines };

			oRange.GetType().InvokeMember("RowHeight", BindingFlags.SetProperty, null, oRange, parameters);

			parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlCenter };
			oRange.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty, null, oRange, parameters);
		}

		/// <summary>
		/// Row 0 of saRet gets the project name and the local production time in the long "F"
		/// format.
		/// </summary>
		protected void SetReportHeader(ref string[,] saRet)
		{
			saRet[0, 0] = "Project Name - ";

			saRet[0, 0] += m_project.ProjectName;

			DateTime currentTime = DateTime.Now;
			string sDateTime = currentTime.ToString("F");
			saRet[0, 1] = "Time Produced - " + sDateTime;
		}

		protected override void ExitReport(string errorMsg)
		{
			m_project.ReportErrorMsg = errorMsg;
		}

		#region helper functions
		//for counting the number of reports to be produced for
		//a summary configuration resolution report
		private int CountReportRowsTypeOther()
		{
			int count = 0;

			foreach (SMTDataset.ReportsRow rownow in m_project.ProjectDS.Reports)
			{
				//get other reports
				if (rownow.Type == "Other Report" && (m_project.ProjectDS.Tables.Contains(rownow.ReportName)))
				{//table may have 0 entries
					count = count + 1;
				}
			}
			return count;
		}

		/// <summary>
		/// Null rows and rows whose values are all null or whitespace count as empty. DBNull prints
		/// as "", so it counts as empty too.
		/// </summary>
		public bool IsRowEmpty(DataRow dr)
		{
			if (dr == null)
				return true;
			foreach (object o in dr.ItemArray)
			{
				if (o != null && o.ToString().Trim() != "")
					return false;
			}
			return true;
		}
		#endregion
	}
}
