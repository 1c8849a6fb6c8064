/*
 * Builds one Excel workbook per project configuration from grids of log results, with a cover
 * page, a summary page and one data sheet per grid. Each page is first laid out as a 2‑D string
 * array (row by column), which the base class writes to the sheet and then formats. Only log rows
 * whose config cell points at this report's configuration, or at a folder above it, are copied.
 * SaveWorkBook stores the workbook in the configuration's folder under a timestamped name and
 * records the path. DisplayOnly later reopens the recorded files.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.CART.Model;
using Excel = Microsoft.Office.Interop.Excel;
using WinForm = System.Windows.Forms;

namespace Galdevia.ProVision.CART.UI.Reports
{
    public class ExcelReport : BaseExcel
    {
        /// <summary>
        /// Full path of the configuration this report covers; used to filter rows, name the saved
        /// file and fill the cover page.
        /// </summary>
        private string m_sConfig;
        private string m_sDescription;
        /// <summary>
        /// Extra rows reserved on every data and summary page, added to the row count beside the
        /// fixed header rows.
        /// </summary>
        private int m_iDescLength;

        /// <summary>
        /// Each grid's DataSource must be a DataTable, because the page builders cast it directly.
        /// </summary>
        public ExcelReport(string reportName, WinForm.DataGridView[] dt, string sConfig, string sDescription) :
        base(reportName, dt)
        {
            m_reportTable = dt;
            m_sConfig = sConfig;
            m_sDescription = sDescription;
        }

        //The purpose of this interface might seem strange. Since in the future other report display engines may be used,
        //we want to hide the underlying engine from the higher level. The call then is really more of a high-level call.
        public void DisplayOnly()
        {
            // Opens every file that SaveWorkBook recorded for this report; an empty entry throws
            // and stops the rest from opening.
            foreach (string filePath in m_reportFilePathList)
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    WindowHelper.OpenFileInDefaultEditor(filePath);
                }
                else
                {
                    throw new Exception("Report does not exist!");
                }
            }
        }

        /// <summary>
        /// A log row belongs to this file when its config cell, taken relative to the projects
        /// folder, names this configuration or a folder holding it, such as its project for the
        /// solution level checks; an empty cell names the projects folder itself.
        /// </summary>
        private bool IsOfThisConfig(object configCell)
        {
            string sPath = Path.Combine(Config.CARTPVNProjectsPath, configCell.ToString()).TrimEnd(Path.DirectorySeparatorChar);
            // A separator is added to both sides so that a cell naming "ProjA" matches
            // "…\ProjA\cfg1.cfg" but not "…\ProjAB\cfg1.cfg"; the match is ordinal, so case must
            // agree.
            return (m_sConfig + Path.DirectorySeparatorChar).StartsWith(sPath + Path.DirectorySeparatorChar, StringComparison.Ordinal);
        }

        #region overridden_methods

        /// <summary>
        /// Path of the Cart Spread Sheet Data
        /// </summary>
        protected override string SourcePath
        {
            // Taking the directory twice climbs from the assembly's own folder to its parent, so
            // an assembly in X\bin gives X\Data\CART.
            get { return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)), @"Data\CART"); }
        }

        /// <summary>
        /// Lays out one log grid as a data sheet: project name in row 0, time in row 1, a blank row
        /// 2, column captions in row 3, and matching rows from row 4 onward. The array has five
        /// fixed rows plus the reserved description rows plus the matching rows; for example, 3
        /// matching rows with no reserved rows give an 8‑row array with data in rows 4 to 6. The
        /// caller gets false when the grid has more columns than Excel allows.
        /// </summary>
        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet, ref int index)
        {
            m_rowCount = 0;
            // At least two columns are kept so the two title lines still have a place when the
            // table is narrower.
            iColumnCnt = 2;
            dtx = ((DataTable)m_reportTable[index].DataSource);
            if (dtx.Columns.Count > iColumnCnt) { iColumnCnt = dtx.Columns.Count; }

            int TotalRow = 0;
            // Column 2 holds the config of the row, relative to the projects folder.
            foreach (DataRow row in dtx.Rows) { if (IsOfThisConfig(row[2])) { TotalRow++; } }
            m_rowCount += TotalRow + 5 + m_iDescLength; 
            // The check comes after counting and before the array is built, so a grid that is too
            // wide leaves saRet unchanged.
            if (iColumnCnt > MAX_EXCEL_COLUMN) { return false; }

            int i = 0, j = 0, iColLen = 0;
            saRet = new string[m_rowCount, iColumnCnt];

            saRet[i, j] = "Project Name - " + m_reportName; 
            i++;
            DateTime dt = DateTime.Now;
            string DateTimestring = dt.ToString("F"); 
            saRet[i, j] = "Time Produced - " + DateTimestring;
            i += 2;

            foreach (DataColumn col in dtx.Columns) { saRet[i, j] = col.Caption; j++; }
            i++;

            if (dtx.Rows.Count > 0)
            {
                iColLen = dtx.Columns.Count;
                foreach (DataRow row in dtx.Rows)
                {
                    // The same filter as the count above is used, so the number of rows written
                    // never exceeds the rows that were allocated.
                    if (IsOfThisConfig(row[2]))
                    {
                        for(j = 0; j < iColLen; j++)
                        {
                            saRet[i,j] = row[j].ToString();
                        }
                        i++;
                    }
                }
            }

            i = i + 3;
            // Moves the caller on to the next grid in m_reportTable for the next page.
            index++;
            return true;
        }

        /// <summary>
        /// Builds the cover as a fixed 25 by 11 array and writes four title lines into rows 18 to
        /// 21. It then fills the sheet and hands those rows to ProcessCoverPageDetails as 19 to 22,
        /// which are the 1‑based sheet numbers of the same rows. A failed fill goes to Exit with
        /// FAIL_ON_POPULATE.
        /// </summary>
        protected override bool SettingCoverPage(ref int iColumnCnt, ref string[,] saRet, ref int index, string[] colorCodeForEachRow)
        {
            m_rowCount = 18;
            iColumnCnt = 2;
            string strDescription = String.Empty;
            saRet = new string[25, 11];

            saRet[m_rowCount, 0] = "Project Name - " + m_reportName;
            m_rowCount++;
            DateTime dt = DateTime.Now;
            string DateTimestring = dt.ToString("F");
            saRet[m_rowCount, 0] = "Time Produced - " + DateTimestring;
            m_rowCount++;
            // An empty or null description is shown as "<Not Defined>" so the line is never left
            // bare.
            strDescription = string.IsNullOrEmpty(m_sDescription) ? "<Not Defined>" : m_sDescription;
            saRet[m_rowCount, 0] = "Description - " + strDescription;
            m_rowCount++;
            // Reduces the full config path to the part after its "default.px" folder and drops the
            // extension; see GetSelectedConfig.
            string mConfig = GenerateReport.Instance.GetSelectedConfig(m_sConfig);
            saRet[m_rowCount, 0] = "Selected Config - " + mConfig;
            m_rowCount += 3;

            index++;
            if (!PopulateSpreadsheet(iColumnCnt, saRet, colorCodeForEachRow))
            {
                Exit(FAIL_ON_POPULATE);
            }
            ProcessCoverPageDetails(19);
            ProcessCoverPageDetails(20);
            ProcessCoverPageDetails(21);
            ProcessCoverPageDetails(22);
            return true;
        }

        /// <summary>
        /// Lays out the summary grid, where column 0 holds the config used for filtering, not
        /// column 2 as on data sheets. Titles go in column B (rows 0 and 1), and matching rows
        /// start at row 4 with column 0 left empty. Row colours are then applied per sheet row from
        /// colorCodeForEachRow, whose length equals the row count.
        /// </summary>
        protected override bool SettingSummaryPage(ref int iColumnCnt, ref string[,] saRet, ref int index, ref string[] colorCodeForEachRow)
        {
            string strDescription = string.Empty;
            dtx = null;

            m_rowCount = 0;
            iColumnCnt = 2;
            dtx = ((DataTable)m_reportTable[index].DataSource);
            if (dtx.Columns.Count > iColumnCnt) { iColumnCnt = dtx.Columns.Count; }

            int TotalRow = 0;
            // Rows are counted with the same filter used below, so the array size matches what is
            // written.
            foreach (DataRow row in dtx.Rows) { if (IsOfThisConfig(row[0])) { TotalRow++; } }
            m_rowCount += TotalRow + 5 + m_iDescLength;
            
            if (iColumnCnt > MAX_EXCEL_COLUMN) { return false; }

            int i = 0, j = 0, iColLen = 0;
            saRet = new string[m_rowCount, iColumnCnt];
            colorCodeForEachRow = new string[m_rowCount];

            i = 3;
            saRet[0, 1] = "Project Name - " + m_reportName;
            DateTime dt = DateTime.Now;
            string DateTimestring = dt.ToString("F");
            saRet[1, 1] = "Time Produced - " + DateTimestring;
            i++;
            if (dtx.Rows.Count > 0)
            {
                iColLen = dtx.Columns.Count;
                foreach (DataRow row in dtx.Rows)
                {
                    if (IsOfThisConfig(row[0]))
                    {
                        // Copying starts at column 1, so the config value in column 0 never
                        // reaches the sheet.
                        for (j = 1; j < iColLen; j++)
                        {
                            saRet[i, 0] = string.Empty;
                            saRet[i, j] = row[j].ToString();
                        }
                        i++;
                    }
                }
            }

            i = i + 3;
            index++;
            if (!PopulateSpreadsheet(iColumnCnt, saRet, colorCodeForEachRow))
            {
                Exit(FAIL_ON_POPULATE);
            }
            ProcessFirstRow("B");
            ProcessSecondRow(2, "B");
            // Runs x from 1 to TotalRow + 3 and passes the colour at x - 1, so the code array is
            // read from index 0 to TotalRow + 2.
            for (int x = 1; x < TotalRow + 4; x++)
            {
                ProcessAllRows(x, colorCodeForEachRow[x - 1]);
            }
            return true;
        }

        /// <summary>
        /// Formats the data sheet after it is filled: titles in column A, column headers, and then,
        /// for each array row rw from 4 to TotalRow + 3, the colour code decides the row's fill.
        /// Sheet rows are 1‑based, so array row rw is sheet row rw + 1. Yellow, Red and DarkBlue or
        /// Blue each pass their own colour index to SetColumnHeaderInterior; any other code leaves
        /// the fill alone. Every branch draws right, bottom and top borders on every cell of the
        /// row.
        /// </summary>
        protected override bool ConfigureSpreadsheet(int iColumnCnt, string[] colorCodeForEachRow)
        {
            int index = 3;
            string excelRangeName = null;
            object range = null;

            ProcessFirstRow("A");
            int iColLen = 0;
            index++;
            index += m_iDescLength;
            iColLen = dtx.Columns.Count;
            ProcessSecondRow(2, "A");

            FormatColHeader(iColLen, index, excelRangeName, range);

            index += dtx.Rows.Count + 1;
            index += 3;
            int TotalRow = 0;
            foreach (DataRow row in dtx.Rows) { if (IsOfThisConfig(row[2])) { TotalRow++; } }
            m_rowCount += TotalRow + 5 + m_iDescLength;

            if(TotalRow > 0)
                    {
                for (int rw = 4; rw < TotalRow + 4; rw++)
                {
                    if (colorCodeForEachRow[rw] == "Yellow")
                    {
                        excelRangeName = "A" + (rw + 1);
                        range = GetRange(m_objSheet, excelRangeName, excelRangeName);
                        SetColumnHeaderInterior(range, iColLen, 36);
                        for (int colindex = 0; colindex < iColLen; colindex++)
                        {

                            excelRangeName = GetColumnName(colindex + 1) + (rw + 1);
                            range = GetRange(m_objSheet, excelRangeName, excelRangeName);
                            // Borders are read through late‑bound reflection on the COM range
                            // object, in the same way as the other Excel calls here.
                            object borders = range.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, range, null);

                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeRight);
                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeBottom);
                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeTop);
                        }
                    }
                    else if (colorCodeForEachRow[rw] == "Red")
                    {
                        excelRangeName = "A" + (rw + 1);
                        range = GetRange(m_objSheet, excelRangeName, excelRangeName);
                        SetColumnHeaderInterior(range, iColLen, 3);
                        for (int colindex = 0; colindex < iColLen; colindex++)
                        {
                            excelRangeName = GetColumnName(colindex + 1) + (rw + 1);
                            range = GetRange(m_objSheet, excelRangeName, excelRangeName);
                            object borders = range.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, range, null);

                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeRight);
                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeBottom);
                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeTop);
                        }
                    }
                    else if (colorCodeForEachRow[rw] == "DarkBlue" || colorCodeForEachRow[rw] == "Blue")
                    {
                        excelRangeName = "A" + (rw + 1);
                        range = GetRange(m_objSheet, excelRangeName, excelRangeName);
                        SetColumnHeaderInterior(range, iColLen, 34);
                        for (int colindex = 0; colindex < iColLen; colindex++)
                        {

                            excelRangeName = GetColumnName(colindex + 1) + (rw + 1);
                            range = GetRange(m_objSheet, excelRangeName, excelRangeName);
                            object borders = range.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, range, null);

                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeRight);
                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeBottom);
                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeTop);
                        }
                    }
                    else
                    {
                        for (int colindex = 0; colindex < iColLen; colindex++)
                        {
                            excelRangeName = GetColumnName(colindex + 1) + (rw + 1);
                            range = GetRange(m_objSheet, excelRangeName, excelRangeName);
                            object borders = range.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, range, null);

                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeRight);
                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeBottom);
                            SetBorderOutline(borders, Excel.XlBordersIndex.xlEdgeTop);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Saves the workbook inside the configuration's own folder as
        /// &lt;report&gt;_&lt;config&gt;_&lt;timestamp&gt;.xls. The config part is the path
        /// relative to the projects folder, with separators turned into underscores and the .prj,
        /// .swi and .cfg extensions removed; for example, …\ProjA\cfg1.cfg gives ProjA_cfg1.
        /// </summary>
        protected override void SaveWorkBook()
        {
            DateTime dt = DateTime.Now;
            // The sortable "s" format has colons between the hour, minute and second fields; they
            // become underscores because a colon is not allowed in a Windows file name.
            string strWriteDateTime = dt.ToString("s");
            strWriteDateTime = strWriteDateTime.Replace(':', '_');
            string[] s = {
                m_sConfig.Replace(String.Concat(Config.CARTPVNProjectsPath, Path.DirectorySeparatorChar), String.Empty).Replace(Path.DirectorySeparatorChar, '_').Replace(".prj", String.Empty).Replace(".swi", String.Empty).Replace(".cfg", String.Empty),
                m_sConfig };
            m_reportFilePath = Path.Combine(m_sConfig, string.Format("{0}_{1}_{2}.xls", m_reportName, s[0], strWriteDateTime));
            
            // When the full path is over 218 characters, a short CART_<timestamp>.xls name in the
            // same folder is tried instead; if that is still too long, the save is abandoned with
            // an exception.
            if (m_reportFilePath.Length > 218)
            {
                int shortName = s[0].LastIndexOf('_');
                s[0] = s[0].Substring(shortName + 1);
                m_reportFilePath = Path.Combine(s[1], string.Format("CART_{0}.xls", strWriteDateTime));

                if (m_reportFilePath.Length > 218)
                {
                    m_ErrorMessage = string.Format(@"File path ""{0}"" exceeds the max length {1}!", m_reportFilePath, 218);
                    throw new Exception(m_ErrorMessage);
                }
            }

            // The target folder is created first, because SaveAs needs the directory to exist.
            if (!Directory.Exists(Path.GetDirectoryName(m_reportFilePath)))
            {
                BaseConfig.CreateDirectory(Path.GetDirectoryName(m_reportFilePath));
            }
            parameters = new object[]{m_reportFilePath};
            try
            {
                // Any failure from Excel's SaveAs is rethrown with the Excel message in
                // m_ErrorMessage, and the path is then not recorded.
                m_objBook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, m_objBook, parameters);
            }
            catch (Exception ex)
            {
                m_ErrorMessage = string.Format("Error while saving Excel report. Err Message: {0}", ex.Message);
                throw new Exception(m_ErrorMessage);
            }            
            // Only recorded paths are later opened by DisplayOnly.
            m_reportFilePathList.Add(m_reportFilePath);
        }

        /// <summary>
        /// Puts the topic in upper case in the top‑left cell and returns 1, the number of header
        /// rows used.
        /// </summary>
        protected int SetReportHeader(ref string[,] saRet, string topic)
        {
            saRet[0, 0] = topic.ToUpper();
            return 1;
        }

        /// <summary>
        /// Initialise the worksheet object then invoke the base method
        /// </summary>
        /// <param name="objBook"></param>
        protected override void InitWorkSheet(object objBook)
        {
            // Topics are read before the base class prepares the worksheet.
            XmlHelper.ReadAllTopics();

            // Invoke base class method
            base.InitWorkSheet(objBook);
        }
        #endregion overridden_methods

    }
}
