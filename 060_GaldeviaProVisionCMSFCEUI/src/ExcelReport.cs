/*
 * Builds a spreadsheet report for a CMS-FCE project from report tables kept in the project
 * dataset. The constructor calls InitialiseTables, which takes the named report and, for an
 * estimate, each "Other Report" that has a table, then collects their tables with blank rows
 * removed. SettingData fills a string grid with the project header, an optional summary block and
 * one block per table. ConfigureSpreadsheet then walks the same row layout to bold and merge
 * titles, format column headers and fit column widths. Finally the workbook is either saved to a
 * dated path under a folder chosen by report type, or saved in place.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml.XPath;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.CMSFCE.UI
{
	public class ExcelReport : BaseExcelReport
	{
        #region Member variables
        /// <summary>
        /// Folder names passed to GetReportFilePath; SaveWorkBook picks one according to the report
        /// type.
        /// </summary>
        public const string MERGE_DIRECTORY = "Merge";
        public const string EST_DIRECTORY = "Estimate";
        public const string RENUMBERING_DIRECTORY = "Renumbering";          
		
		protected CMSFCEProject m_project;
		/// <summary>
		/// The named report is at index 0, followed by any component reports in dataset order.
		/// </summary>
		protected ArrayList m_componentReports;
		/// <summary>
		/// Tables are stored in report order; with a summary, table i belongs to component report i
		/// + 1.
		/// </summary>
		protected DataTable[] m_reportTables;
        /// <summary>
        /// Set in SettingData and read by ConfigureSpreadsheet, so the two stay in agreement on how
        /// many summary lines there are.
        /// </summary>
        protected int m_numSummaryHeaders = 0;
        protected string m_reportType;
        /// <summary>
        /// True writes a new dated file; false saves the open workbook where it is.
        /// </summary>
        protected bool m_saveReport;

		private void InitialiseTables()
		{
            int count = 0;
            
            // The count will start from 1 as there has to be atleast one report type which will add a count
			CMSFCEReport report = null;

			report = (CMSFCEReport)m_project.ProjectDS.GetReport(m_reportName);
			if (report == null)
			{
				// An unknown report name stops construction with an exception.
				throw (new Exception("Table not found: " + m_reportName));
			}

            m_reportType = report.ReportType;
            // Only estimate reports collect other reports; every other type keeps count at 1 and
            // shows only its own table.
            if (m_reportType == "Estimate Report")
            {
                count = CountReportRowsTypeOther();
            }

            count += 1;
            m_componentReports = new ArrayList();
			m_componentReports.Add(report);
            int j = 1; 
            
            int startIndex = 0;
            // With components present, count falls back to their number and startIndex skips the
            // main report, which gets no table of its own: two components give count 3, then 2
            // tables read from index 1.
            if (count > 1)
            {
                foreach (CMSFCEDataset.ReportsRow row in m_project.ProjectDS.Reports)
                {
                    
                    if (row.Type == "Other Report" && m_project.ProjectDS.Tables.Contains(row.ReportName))
                    {
                        if (m_project.ProjectDS.GetReport(row.ReportName) != null)
                       {
                           m_componentReports.Add(m_project.ProjectDS.GetReport(row.ReportName));
                            j++;
                        }
                        else
                        {                            
                            // Reports missing from the dataset are logged as warnings and left out
                            // of the report.
                            Log.Instance().LogEvent(Severity.Warning, true, "Cannot find report {0}", new object[] { row.ReportName });
                        }
                    }
                }
                
                count--;
                startIndex++;
            }
            // If an "Other Report" table exists but GetReport returns null, fewer tables are
            // filled and the array is trimmed to the tables found.
            m_reportTables = new DataTable[count];
						
			j = 0;
            
			for (; startIndex < m_componentReports.Count; startIndex++ )
			{				
				report = (CMSFCEReport)m_componentReports[startIndex];
                string reportName = report.ReportName;
                if (report.ReportType == "Merge Report")
                {
                    // A merge report's table is named "Merge Report" rather than after the report
                    // itself.
                    reportName = "Merge Report";
                }
                foreach (DataTable table in m_project.ProjectDS.Tables)
				{
					if (reportName == table.TableName)
					{
						foreach(DataRow row in table.Rows)
						{
							if(this.IsRowEmpty(row))
							{
								row.Delete();
							}
						}
						// AcceptChanges drops the rows marked as deleted, so Rows.Count in the
						// later layout counts only non-empty rows.
						table.AcceptChanges();
						// A report whose table is not in the dataset takes no slot, because j only
						// advances when a match is found.
						m_reportTables[j] = table;
						j++;
						break;						
					}
				}
			}			
			if (j < m_reportTables.Length)
			{
				Array.Resize<DataTable>(ref m_reportTables, j);
			}
		}
		#endregion

		public ExcelReport(string reportName, bool saveReport, CMSFCEProject proj) : base(reportName)
		{						
			
            m_project = proj;
            m_saveReport = saveReport;
			// Tables are collected during construction, so a missing report fails here rather than
			// when the output is written.
			InitialiseTables();            
		}

		protected override string SourcePath
		{
			get{return CMSFCEConfig.CMSFCEMergePath;}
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
			// The grid holds two header rows; with a summary it also holds the title, the
			// components, two blank rows and the final result. Each table adds a title row, a
			// caption row, its rows, a result row and two blanks: two components with tables of 4
			// and 6 rows give 8 + 9 + 11 = 28 rows.
			m_rowCount = summary ? 2 + m_numSummaryHeaders + 4 : 2;
			// At least 3 columns are kept, because ProcessHeaderCells merges columns A to C.
			iColumnCnt = 3;
			foreach (DataTable table in m_reportTables)
			{
				m_rowCount += table.Rows.Count + 5;
				iColumnCnt = Math.Max(iColumnCnt, table.Columns.Count);
			}
			if (iColumnCnt > MAX_EXCEL_COLUMN)
			{
				// A table that is too wide makes this return false before any grid is allocated.
				return false;
			}

			saRet = new string[m_rowCount, iColumnCnt];
			SetReportHeader(ref saRet);
			// Grid row 2 becomes sheet row 3, which is where ConfigureSpreadsheet starts
			// formatting.
			int iRow = 2;
			bool pass = true;
			if (summary)
			{
				saRet[iRow++, 0] = ReportTitle((CMSFCEReport)m_componentReports[0]);
				for (int i = 1; i < m_componentReports.Count; i++)
				{
					CMSFCEReport component = (CMSFCEReport)m_componentReports[i];
					saRet[iRow++, 0] = component.ReportName + " - " + (component.Pass ? STR_PASSED : STR_FAILED);
					// The overall result passes only if every component passed.
					pass &= component.Pass;
				}
				iRow += 2;
			}
			for (int i = 0; i < m_reportTables.Length; i++)
			{
				CMSFCEReport report = (CMSFCEReport)m_componentReports[i + first];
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
				// The result row plus two blank rows.
				iRow += 3;
			}
			if (summary)
			{
				saRet[iRow, 0] = m_reportName + " Result - " + (pass ? STR_PASSED : STR_FAILED);
			}
			return true;
		}

		private static string ReportTitle(CMSFCEReport report)
		{
			// The title is the name alone when there is no header note, otherwise "name - note";
			// ProcessHeaderCells bolds up to the first hyphen.
			return report.IsHeaderNull() ? report.ReportName : report.ReportName + " - " + report.HeaderNote;
		}
		
		// Function will add content into the previously generated files
		protected override bool ConfigureSpreadsheet(int iColumnCnt)
		{
		    int reportCnt = m_componentReports.Count;	// revert to component report counter
			// Sheet rows start at 1, and rows 1 and 2 hold the project header and a blank row, so
			// grid row 2 is sheet row 3.
			int rowIx = 3;
			string style = null;	
            object param = null;
            
			// here we add the content of the Report
			this.ProcessFirstRow(); 
            
			if (reportCnt > 1)
			{
				// One title row for the main report and one for each component, then two blank
				// rows, matching SettingData.
				for (int j = 0; j < m_numSummaryHeaders + 1; j++)
				{
					ProcessHeaderCells(rowIx);
					rowIx++;
				}
				rowIx += 2;
			}

            int count = m_reportTables.Length;
		    int colCnt = 0;
		    
			for (int i = 0; i < count; i++)
			{
				ProcessHeaderCells(rowIx);
				rowIx++;
															
				colCnt = m_reportTables[i].Columns.Count;
				this.FormatColHeader(colCnt, rowIx, style, param);
				// Skips the caption row and the data rows so that rowIx lands on the result row.
				rowIx += m_reportTables[i].Rows.Count + 1;				
				ProcessHeaderCells(rowIx);
				rowIx += 3;								
            }
            
            if (reportCnt > 1)
            {
                // Formats the overall estimate result line.
                ProcessHeaderCells(rowIx);
            }
						
			// set column width
			this.AutoFitColWidth(rowIx, iColumnCnt, param);

            if(m_saveReport)
            {
                this.SaveWorkBook();
            }
            else
            {
                // Without m_saveReport the workbook is saved where it was opened, and
                // m_reportFilePath is not set here.
                m_objBook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, m_objBook, null);
            }
			return (true);
		}

		protected void SaveWorkBook()
		{
            DateTime stamp = DateTime.Now;
            string dateString = stamp.ToString("s");
            // The sortable "s" pattern contains colons, which Windows file names cannot hold, so
            // they are replaced with underscores.
            dateString = dateString.Replace(':', '_');
            
            string directory = "";
            
            // Renumbering and estimate reports get their own folders; every other type goes to the
            // merge folder.
            if (m_reportType == "Renumbering Report")
            {
                directory = RENUMBERING_DIRECTORY;
            }
            else if (m_reportType == "Estimate Report")
            {
                directory = EST_DIRECTORY;
            }
            else
            {
                directory = MERGE_DIRECTORY;
            }

            string outputPath = m_project.GetReportFilePath(m_reportName, directory, dateString);
    
            if (!Directory.Exists(Path.GetDirectoryName(outputPath)))
			{
				BaseConfig.CreateDirectory(Path.GetDirectoryName(outputPath));
			}
			
			// Longer paths throw before SaveAs runs, although the directory may already have been
			// created.
			if (outputPath.Length > 218)
			{
				throw new Exception(String.Format("File path \"{0}\" exceeds the max length {1}!",outputPath,218));
			}

            // parameters is a shared field that is reused for each late-bound call.
            parameters = new object[] { outputPath };
            m_objBook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, m_objBook, parameters);
            // The path is recorded only after SaveAs returns.
            m_reportFilePath = outputPath;
        }


		protected void ProcessHeaderCells(int rowIndex)
		{
		    string start, end;
            object range = null;
        
            //First column information
            start = "A" + rowIndex.ToString();
            range = GetRange(m_objSheet, start, start);
            string cellString = (string)GetRangeText(range);

            // Bold stops at the first hyphen, so in "Result - Passed" only "Result " is bold; with
            // no hyphen the whole text is bold.
            int index = cellString.IndexOf('-');
            int length = cellString.Length;

            // An empty cell returns before merging, so blank rows stay unmerged.
            if (length == 0) return;

            if (index >= 0 && index < length)
            {
                SetRangeBold(range, 0, index, true);
            }
            else
            {
                SetRangeBold(range, 0, length, true);
            }
			
            end = "C" + rowIndex.ToString();
            range = GetRange(m_objSheet, start, end);
            MergeCells(range);
			WrapText(range);		
	
            // One line is allowed per 80 characters: 170 characters give 3 lines, so the current
            // row height is tripled.
            int lines = (length / 80) + 1;
            double height = (double)range.GetType().InvokeMember("RowHeight",
				BindingFlags.GetProperty,
				null,
				range,
				null);
            
            parameters = new object[] { height * lines };
            range.GetType().InvokeMember("RowHeight",
				BindingFlags.SetProperty,
				null,
				range,
				parameters);

            parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlCenter };
            range.GetType().InvokeMember("VerticalAlignment",
				BindingFlags.SetProperty,
				null,
				range,
				parameters);
		}

		protected void SetReportHeader(ref string[,] saRet)
		{
			// Fills the first two cells of grid row 0; row 1 stays blank.
			saRet[0, 0] = "Project Name - " + m_project.ProjectName;
			DateTime currentTime = System.DateTime.Now;
			// "F" is the culture's full date and long time pattern.
			string message = currentTime.ToString("F");
			saRet[0, 1] = "Time Produced - " + message;
		}

        protected override void ExitReport(string errorMsg)
        {
            // The error is handed to the project instead of being shown here.
            m_project.ReportErrorMsg = errorMsg;
        }

        protected override string EXCEL_FILE_TEMPLATE
        {
            get { return "CMSFCETemp.xls"; }
        }
        
        private int CountReportRowsTypeOther()
        {
            // Counts "Other Report" entries that also have a table of the same name;
            // InitialiseTables uses it to size the table array.
            int count = 0;

            foreach (CMSFCEDataset.ReportsRow row in m_project.ProjectDS.Reports)
            {
                if (row.Type == "Other Report" && m_project.ProjectDS.Tables.Contains(row.ReportName))
                {
                    count++;
                }
            }
            return count;
        }

        public bool IsRowEmpty(DataRow dr)
        {
                if (dr == null)
                {
                    return true;
                }

                foreach (object value in dr.ItemArray)
                {
                    // DBNull converts to an empty string, so a row made up of DBNull values counts
                    // as empty.
                    if ((value != null) && (value.ToString().Trim() != ""))
                    {
                        return false;
                    }
                }             

            return true;
        }
    }
}
