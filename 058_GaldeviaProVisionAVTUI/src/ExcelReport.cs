/*
 * Fills each worksheet from a grid's data. SettingData turns the sheet's DataTable into a string
 * array with a title row, the column captions, the data rows and a footnote taken from the report
 * name, and ConfigureSpreadsheet then formats those same rows. SaveWorkBook stores the finished
 * book as a timestamped .xls in the configured folder. The two overrides share dtx, the table of
 * the sheet being built, so ConfigureSpreadsheet must follow SettingData for the same sheet.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.AVT.Data;

namespace Galdevia.ProVision.AVT.UI
{
    public class ExcelReport : BaseExcel
    {
        protected DataTable dtx;
        /// <summary>
        /// Folder the finished workbook is saved in.
        /// </summary>
        protected string m_sConfig;
        /// <summary>
        /// Added to the row total and to the caption row offset; nothing in this class sets it, so
        /// it stays 0.
        /// </summary>
        private int m_iDescLength;

        public ExcelReport(string reportName, object[] dt, string sConfig):
            base(reportName, dt)
        {
            m_reportTable = dt;
            m_sConfig = sConfig;
        }

        /// <summary>
        /// Reopens the file saved by SaveWorkBook; before a successful save m_reportFilePath is
        /// empty and this throws.
        /// </summary>
        public void DisplayOnly()
        {
            if (!string.IsNullOrEmpty(m_reportFilePath))
            {
                WindowHelper.OpenFileInDefaultEditor(m_reportFilePath);
            }
            else
            {
                throw new Exception("Report does not exist!");
            }
        }
                

        protected override string SourcePath
        {
            get
            {
                // Goes two levels up from the assembly file, so an assembly in ...\App\bin gives
                // ...\App\Data\AVT.
                return Path.Combine(Path.GetDirectoryName(
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)), "Data\\AVT");
            }
        }


        protected override string EXCEL_FILE_TEMPLATE
        {
            get { return "ReportTemp.xls"; }
        }

        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet, ref int index)
        {
            // Retrieve parameters and populate an array of strings representing
            // the data in the table
            m_rowCount = 0;
            // At least two columns, since the title row fills cells [0,0] and [0,1].
            iColumnCnt = 2;

            // retrieve parameters and rows...
            {
                // The Event Log sheet reads a DataGrid bound to a DataTable; every other sheet
                // reads a DataGridView bound to a DataSet whose table index is one less than the
                // sheet index (sheet 1, All Nodes, reads Tables[0]).
                if (tableName[index].Contains("Event Log"))


                {
                    dtx = (DataTable)((DataGrid)m_reportTable[index]).DataSource;
                }
               else 
                {
                    DataSet dtXGrid = new DataSet();
                    dtXGrid = (DataSet)((DataGridView)m_reportTable[index]).DataSource;
                    dtx = dtXGrid.Tables[index - 1];
                }
               
                // adjust column count to maximum
                if (dtx.Columns.Count > iColumnCnt)
                    iColumnCnt = dtx.Columns.Count;

                // Data rows plus five (title row, two blank rows, caption row, footnote); 10 data
                // rows give 15, with captions at index 3, data at 4 to 13 and the footnote at 14.
                m_rowCount += dtx.Rows.Count + 5 + m_iDescLength;
            }

            // More than 256 columns makes DoGenerateExcelDocument exit with FAIL_ON_SET_DATA.
            if (iColumnCnt > MAX_EXCEL_COLUMN)
            {
                return false;
            }

            int iRowCnt = 0, iColumnIndex = 0;

            int iColumns = 0;

            saRet = new string[m_rowCount, iColumnCnt];

            // set report header
            iRowCnt = SetReportHeader(ref saRet);

            // set column headers
            iRowCnt++;
            iColumnIndex = 0;
            foreach (DataColumn dataCol in dtx.Columns)
            {
                saRet[iRowCnt, iColumnIndex] = dataCol.Caption;
                iColumnIndex++;
            }

            // set table data
            iRowCnt++;
            if (dtx.Rows.Count > 0)
            {
                iColumns = dtx.Columns.Count;

                foreach (DataRow dataRow in dtx.Rows)
                {
                    iColumnIndex = 0;
                    while (iColumnIndex < iColumns)
                    {
                        // When iColumnCnt was raised to 2 for a one-column table, the second
                        // column stays null.
                        saRet[iRowCnt, iColumnIndex] = dataRow[iColumnIndex].ToString();
                        iColumnIndex++;
                    }
                    iRowCnt++;
                }
            }

            
            // Put footnote 
            iColumnIndex = 0;
            string strTemp = m_reportName;
            // The footnote is the name cut just before "Report" ("Network Report" gives "Network
            // "), or the whole name plus a space when the word is absent.
            int idxLoc = strTemp.IndexOf("Report");
            if (idxLoc < 0)
            {
                // No "Report" in the name
                saRet[iRowCnt, iColumnIndex] = strTemp + " ";
            }
            else
            {
                // The report name contains the word "Report"
                saRet[iRowCnt, iColumnIndex] = strTemp.Substring(0, idxLoc);
            }

            iRowCnt = iRowCnt + 3;
            index++;

            return true;
        }

        /// <summary>
        /// Rows here are 1-based Excel rows matching SettingData's 0-based layout: captions at row
        /// 4, so with 10 data rows the footnote is row 15 and autofit covers rows 1 to 18.
        /// </summary>
        protected override bool ConfigureSpreadsheet(int iColumnCnt)
        {
            int iRowIndex = 3;
            string sCell = null;
            object objRange = null;

            ProcessFirstRow();

            int iCurRowIndex = 0;

            // move iRowIndex to the column header row
            iRowIndex = iRowIndex + 1;
            iRowIndex = iRowIndex + m_iDescLength;
            iCurRowIndex = dtx.Columns.Count;
            FormatColHeader(iCurRowIndex, iRowIndex, sCell, objRange);
            iRowIndex = iRowIndex + dtx.Rows.Count + 1;

            // Footnote
            ProcessHeaderCells(iRowIndex);
            iRowIndex = iRowIndex + 3;
            AutoFitColWidth(iRowIndex, iColumnCnt, objRange);
            return true;
        }

        /// <summary>
        /// Names the file &lt;report&gt;_&lt;time&gt;.xls using the sortable "s" time format, with
        /// its colons, which Windows file names cannot contain, replaced by underscores.
        /// </summary>
        protected override void SaveWorkBook()
        {
            DateTime dt = System.DateTime.Now;
            string dateTime = dt.ToString("s");
            dateTime = dateTime.Replace(':', '_');

            string strFilePath = Path.Combine(m_sConfig,
                    string.Format("{0}_{1}.xls", m_reportName, dateTime));

            // make sure the destination folder is present
            if (!Directory.Exists(Path.GetDirectoryName(strFilePath)))
            {
                BaseConfig.CreateDirectory(Path.GetDirectoryName(strFilePath));
            }

            // This exception is not caught in InitWorkSheet, so it reaches InitializeExcel's catch
            // and the report ends through Exit.
            if (strFilePath.Length > 218)
            {
                throw new Exception(string.Format("File path \"{0}\" exceeds the max length {1}!",
                    strFilePath, 218));
            }

            parameters = new object[1] { strFilePath };
            m_objBook.GetType().InvokeMember("SaveAs",
                BindingFlags.InvokeMethod, null, m_objBook, parameters);
            // Set only after SaveAs returns, so DisplayOnly and the final open only ever see a
            // saved file's path.
            m_reportFilePath = strFilePath;
        }

        /// <summary>
        /// Formats the footnote row: bolds the text before any hyphen, merges A:C, wraps it and
        /// scales the row height by the estimated line count; an empty cell is left unformatted.
        /// </summary>
        protected void ProcessHeaderCells(int rowIndex)
        {
            string cell;
            object objRange = null;

            cell = FIRST_COLUMN + rowIndex.ToString();
            objRange = GetRange(m_objSheet, cell, cell);

            string str = (string)GetRangeText(objRange);
            int indexOfHyphen = str.IndexOf('-');
            int endIndex = str.Length;
            if (endIndex == 0) { return; }
            if (indexOfHyphen >= 0 && indexOfHyphen < endIndex)
            {
                SetRangeBold(objRange, 0, indexOfHyphen, true);
            }
            else
            {
                SetRangeBold(objRange, 0, endIndex, true);
            }

            string cellEnd = THIRD_COLUMN + rowIndex.ToString();
            objRange = GetRange(m_objSheet, cell, cellEnd);

            MergeCells(objRange);

            WrapText(objRange);

            int iLinesCounted;
            // Integer line estimate, e.g. 170 characters gives 170 / 80 = 2, plus 1 is 3, so the
            // row becomes three times its current height.
            iLinesCounted = (int)((double)endIndex / CHARS_PER_ROW) + 1;

            // Calculate the new row height
            double rowHeight;
            rowHeight = (double)objRange.GetType().InvokeMember("RowHeight",
                                       BindingFlags.GetProperty,
                                       null,
                                       objRange,
                                       null);
            parameters = new object[1] { rowHeight * iLinesCounted };
            objRange.GetType().InvokeMember("RowHeight",
                                  BindingFlags.SetProperty,
                                  null,
                                  objRange,
                                  parameters);

            parameters = new object[1] { Microsoft.Office.Interop.Excel.Constants.xlCenter };
            objRange.GetType().InvokeMember("VerticalAlignment",
                                 BindingFlags.SetProperty,
                                 null,
                                 objRange,
                                 parameters);
        }

        /// <summary>
        /// Writes the title row; both labels end in " - " so ProcessFirstRow bolds only the label.
        /// Returns 2, and the caller's increment puts the captions at index 3.
        /// </summary>
        protected int SetReportHeader(ref string[,] saRet)
        {
            saRet[0, 0] = "Project Name - " + AVTConfig.Instance.CustomerName;

            DateTime dt = System.DateTime.Now;
            string dateTime = dt.ToString("F");

            saRet[0, 1] = "Time Produced - " + dateTime;

            int rowIndex = 2;
            
                       

            return rowIndex;
        }
    }
}
