namespace Galdevia.ProVision.SMT.UI
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using Galdevia.ProVision.SMT.Data;
    using Galdevia.ProVision.SMT.Model;

    #endregion


    /// <summary>
    /// This class provides methods for creating MS Excel Reports spread over several worksheets.
    /// </summary>
    public class MultiPagesExcelReport : ExcelReport
    {

        // page count
        private int m_pageCount;
        // current page
        private int m_currPage;
        // row number for each page
        private int[,] m_pageRows;
        // worksheets
        private Object[] m_bookSheets;

        /// <summary>
        /// A constructor that takes the name of the report table to be formated in Excel.
        /// </summary>
        /// <param name="reportName">The name of the report table to be formated in Excel.</param>
        /// <param name="saveReport">Whether the workbook is saved as a new file.</param>
        /// <param name="proj">The project holding the report table.</param>
        public MultiPagesExcelReport(string reportName, bool saveReport, SMTProject proj) 
            : base(reportName, saveReport, proj)
        {
            InitialiseTable(reportName);          
        }

        /// <summary>
        /// Initialise the report merge table
        /// </summary>
        /// <param name="reportName"></param>
        /// <exception cref="Exception"></exception>
        private void InitialiseTable(string reportName)
        {
            if (m_project.ProjectDS.Tables.Contains(reportName))
            {
                m_reportTables[0] = m_project.ProjectDS.Tables[reportName];
            }
            else
            {
                throw new Exception("Merge Report table does not exist!");
            }

            // Rows of report data per worksheet. Each sheet also gets five extra rows (title,
            // note, headings and spacing), added in SettingData.
            int rowPerPage = 65486;
            int totalRow = m_reportTables[0].Rows.Count;
            if (totalRow > 0)
            {
                // Integer division plus one always rounds up. For example, 70,000 rows gives 70000
                // / 65486 = 1, plus one is 2 pages. An exact multiple such as 130,972 gives 3
                // pages, and the last of them holds no rows.
                m_pageCount = (totalRow / rowPerPage) + 1;
                m_pageRows = new int[m_pageCount, 2];
                // Past eight worksheets the report is refused. The array has already been
                // allocated, so only the count check stops the build.
                if (m_pageCount > 8)
                {
                    throw new Exception(string.Format("Required worksheets number {0} excceds the max {1}", m_pageCount, 8)); 
                }
                else
                {
                    if (m_pageCount > 1)
                    {
                        int i = 0;
                        for (; i < m_pageCount - 1; i++)
                        {
                            m_pageRows[i, 0] = i * rowPerPage;
                            m_pageRows[i, 1] = (i + 1) * rowPerPage;
                        }
                        // After the loop, i equals m_pageCount - 1, so the last page starts where
                        // the previous one ended. It runs to totalRow, so it may be shorter than
                        // rowPerPage.
                        m_pageRows[m_pageCount - 1, 0] = i * rowPerPage;
                        m_pageRows[m_pageCount - 1, 1] = totalRow;
                    }
                    else
                    {
                        m_pageRows[0, 0] = 0;
                        m_pageRows[0, 1] = totalRow;
                    }
                }
            }
            else
            {
                // An empty table still produces one worksheet with headings and an empty range [0,
                // 0).
                m_pageCount = 1;
                m_pageRows = new int[1, 2];
                m_pageRows[0, 0] = 0;
                m_pageRows[0, 1] = 0;
            }         
        }

        /// <summary>
        /// Method to populate and format the Excel doc.
        /// Fills and formats one worksheet per page of the report table.
        /// </summary>
        protected override void DoGenerateExcelDocument()
        {
            for (int pageNo = 0; pageNo < m_pageCount; pageNo++)
            {
                m_currPage = pageNo;

                //Number of columns to show in this page.
                int iColumnCnt = 0;

                //The array returned by SettingData.
                string[,] saRet = null;
                // m_bookSheets is filled by InitWorkSheet, which must run before this loop. It
                // needs m_pageCount from the constructor to size it.
                m_objSheet = m_bookSheets[pageNo];
                // This is the data row count for this page only. SettingData then adds the header
                // rows to it.
                m_rowCount =  m_pageRows[pageNo, 1] - m_pageRows[pageNo, 0];
                if (!SettingData(ref iColumnCnt, ref saRet))
                {
                    // A failure on any page stops the whole report. Worksheets already filled stay
                    // in the workbook, and nothing is saved.
                    Exit("Failed to set data in Excel report");
                    return;
                }

                //2. Populate the Report Data to the worksheet.

                //Call to the method to populate the Excel spread sheet.
                if (!PopulateSpreadsheet(iColumnCnt, saRet))
                {
                    Exit("Fail to populate Excel report");
                    return;
                }

                //3. Configure the worksheet.

                //Call the method to configure the Excel spread sheet.
                if (!ConfigureSpreadsheet(iColumnCnt))
                {
                    Exit("Fail to configure Excel report");
                    return;
                }
            }

            if (m_saveReport)
            {
                SaveWorkBook();
            }
            else
            {
                // When the report is not saved as a new file, the open workbook is saved in place.
                m_objBook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, m_objBook, null);
            }
        }

        /// <summary>
        /// Takes the report object and extracts the relevant report information. 
        /// </summary>
        /// <param name="iColumnCnt">Number of columns.</param>
        /// <param name="saRet">The array to store all the information.</param>
        /// <returns>True -  Succeeded</returns>
        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet)
        {
            //Define the array to hold the report information to be returned.
            m_rowCount += 5;

            iColumnCnt = 2;

            // This overwrites the value of 2 set above. The sheet column limit of 256 makes the
            // page fail rather than truncate.
            iColumnCnt = m_reportTables[0].Columns.Count;
            if (iColumnCnt > MAX_EXCEL_COLUMN)
            {
                return false;
            }

            // Layout: row 0 onward holds the report header, row 2 holds the name and note, row 3
            // holds the column captions, and data starts at row 4. That is why 5 rows are added to
            // m_rowCount.
            saRet = new string[m_rowCount, iColumnCnt];

            //The array stores the report header.
            SetReportHeader(ref saRet);

            int iRowIdx = 2;

            //Get the report object.
            SMTReport rpt = (SMTReport) m_componentReports[0];

            if (!rpt.IsHeaderNull())
            {
                saRet[iRowIdx, 0] = rpt.ReportName + " - " + rpt.HeaderNote;
            }

            ++iRowIdx;

            //Store column heads in the second report row.
            int iColIdx = 0;

            
            foreach (DataColumn dc in m_reportTables[0].Columns)
            {
                saRet[iRowIdx, iColIdx] = dc.Caption;
                ++iColIdx;
            }
            iRowIdx++;
            int iLoopTo = 0;
            // An empty page range is skipped, leaving only the header rows.
            if (m_pageRows[m_currPage, 1] > 0)
            {
                iLoopTo = m_reportTables[0].Columns.Count;
                // The table row index runs over this page's half-open range [start, end), while
                // iRowIdx counts sheet rows from 4.
                for (int iLoopRow = m_pageRows[m_currPage, 0]; iLoopRow < m_pageRows[m_currPage, 1]; ++iLoopRow)
                {
                    DataRow dr = m_reportTables[0].Rows[iLoopRow];
                    iColIdx = 0;
                    while (iColIdx < iLoopTo)
                    {
                        saRet[iRowIdx, iColIdx] = dr[iColIdx].ToString();
                        ++iColIdx;
                    }
                    iRowIdx++;
                }
            }
            return true;
        }

        /// <summary>
        /// Formats the header cells and column widths of the current worksheet.
        /// </summary>
        /// <param name="iColumnCnt"> The number of columns in the worksheet.</param>
        /// <returns>True -  Succeeded</returns>
        protected override bool ConfigureSpreadsheet(int iColumnCnt)
        {
            // Sheet row 3 is the 1-based title row, which is array row 2 in SettingData.
            int iHeaderRow = 3;

            string sWorksheetName = null;

            object objStartCol = null;

            //Process the header row.
            ProcessFirstRow();

            ProcessHeaderCells(iHeaderRow);

            iHeaderRow = iHeaderRow + 1;

            int iColumnsCount = m_reportTables[0].Columns.Count;
            FormatColHeader(iColumnsCount, iHeaderRow, sWorksheetName, objStartCol);
           
            // This uses the page's row count, so on every page the offset follows the data.
            iHeaderRow = iHeaderRow + (m_pageRows[m_currPage, 1] - m_pageRows[m_currPage, 0]) + 1;

            ProcessHeaderCells(iHeaderRow);

            iHeaderRow = iHeaderRow + 3;

            //Set all columns widths to AutoFit
            AutoFitColWidth(iHeaderRow, iColumnCnt, objStartCol);

            return true;
        }

        /// <summary>
        /// Method to initialize    worksheets.
        /// </summary>
        /// <param name="objBook">An Excel object which points to the Excel report. </param>
        protected override void InitWorkSheet(Object objBook)
        {
            m_objSheets = objBook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, objBook, null);

            // change the sheet name
            m_bookSheets = new object[m_pageCount];
            for (int i = 0; i < m_pageCount; ++i)
            {
                // Worksheet items are 1-based. The workbook must already contain at least
                // m_pageCount sheets.
                parameters = new Object[] { i + 1 };
                object objSheet = m_objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, m_objSheets, parameters);
                // Sheets are named with the base name plus a 1-based page number, for example a
                // base name followed by 1, then 2, and so on.
                parameters = new Object[] { GetSheetName() + (i + 1) };
                objSheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, objSheet, parameters);
                m_bookSheets[i] = objSheet;
            }

            // set tite meta
            parameters = new Object[] { GetSheetName() };
            m_objBook.GetType().InvokeMember("Title", BindingFlags.SetProperty, null, m_objBook, parameters);
        }

        protected override void ExitReport(string errorMsg)
        {
            // Failures are recorded on the project rather than thrown.
            m_project.ReportErrorMsg = errorMsg;
        }
    }
}
