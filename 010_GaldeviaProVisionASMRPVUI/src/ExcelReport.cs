/*
 * Supplies the RPV-specific parts of an Excel report for BaseExcel: template location, section
 * text, formatting and save location. SettingData turns one grid's table into a string array and
 * advances index to the next grid. The array holds a header line, column captions, data rows and a
 * closing name line. ConfigureSpreadsheet formats using dtx, the table SettingData last chose, so
 * it depends on SettingData having run for the same section. SaveWorkBook saves a time-stamped
 * .xls under the config path and records that path, which DisplayOnly later opens.
 */
using System.Windows.Forms;
using System;
using Microsoft.Office.Interop.Excel;
using System.Data;
using System.Reflection;
using System.IO;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.ASM_RPV.Data;

namespace Galdevia.ProVision.ASM_RPV.UI
{
    public class ExcelReport : Galdevia.ProVision.Common.CommonUI.BaseExcel
    {
        /// <summary>
        /// Shared between SettingData, which sets it, and ConfigureSpreadsheet, which reads its row
        /// and column counts.
        /// </summary>
        protected System.Data.DataTable dtx;
        protected string m_sConfig;
        /// <summary>
        /// Private and never reassigned, so it stays 0. It is added both to the array's row count
        /// and to the formatting row offset, which keeps the two aligned.
        /// </summary>
        int m_iDescLength = 0;
        public ExcelReport(string reportName, DataGrid[] dt, string sConfig)
            : base(reportName, dt)
        {
            m_reportTable = dt;
            m_sConfig = sConfig;
        }

        /// <summary>
        /// Opens the file recorded by SaveWorkBook and throws if no save has completed.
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

        #region - Construct Excel -
        protected override string SourcePath
        {
            get
            {
                // Goes two directory levels up from the assembly file. An assembly in X\bin gives
                // X\Data\ASM-RPV.
                return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)),
                    "Data\\ASM-RPV");
            }
        }


        protected override string EXCEL_FILE_TEMPLATE
        {
            get
            {
                return "ReportTemp.xls";
            }
        }

        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet,ref int index)
        {
            m_rowCount = 0;
            // At least two columns, because SetReportHeader writes cells [0,0] and [0,1] even for
            // a one-column table.
            iColumnCnt = 2;

            //Calculate size for data
            if (tableName[index].Contains("Event Log"))
            {
                dtx = (System.Data.DataTable)m_reportTable[index].DataSource;
            }
            else
            {
                DataSet ds = new DataSet();
                ds = (DataSet)m_reportTable[index].DataSource;
                // The table is picked from the DataSet by the same index as the grid, not by the
                // grid's DataMember.
                dtx = ds.Tables[index];
            }

            if (dtx.Columns.Count > iColumnCnt)
                iColumnCnt = dtx.Columns.Count;
            // Five extra rows cover the header line, two blank rows, the caption row and the name
            // line. Three data rows give 8 rows: header 0, captions 3, data 4–6, name 7.
            m_rowCount += dtx.Rows.Count + 5 + m_iDescLength;

            // Too-wide tables return false before any array is allocated.
            if (iColumnCnt > MAX_EXCEL_COLUMN)
                return false;

            int m = 0;
            int n = 0;
            int iKnowndataRow = 0;
            saRet = new string[m_rowCount, iColumnCnt];
            //Set report desc
            m = SetReportHeader(ref saRet);

            m++;

            //Table header row
            n = 0;
            foreach (DataColumn dc in dtx.Columns)
            {
                saRet[m, n] = dc.Caption;
                n++;
            }
            m++;
            //If there is data,paste that.
            if (dtx.Rows.Count > 0)
            {
                iKnowndataRow = dtx.Columns.Count;

                //Set report data
                foreach (DataRow myRow in dtx.Rows)
                {
                    n = 0;
                    for (int k = 0; k < iKnowndataRow; k++, n++)
                    {
                        saRet[m, n] = myRow[k].ToString();
                    }
                    m++;
                }
            }

            n = 0;
            // Writes the report name up to "Report". The name "Report" from ConfigResultsForm
            // gives an empty cell; a name without "Report" gets a trailing space.
            string sName = m_reportName;
            int x = sName.IndexOf("Report");
            if(x < 0)
            {
                saRet[m, n] = sName + ' ';
            }
            else
            {
                saRet[m, n] = sName.Substring(0, x);
            }

            m += 3;
            // index is passed by ref and advanced here to the next grid.
            ++index;
            return true;
        }


        protected override bool ConfigureSpreadsheet(int iColumnCnt)
        {
            // Rows here are 1-based Excel rows. The caption row is array row 3, so it is Excel row
            // 4 after the increment below.
            int m = 3;
            string iColIndex = null;
            object range = null;


            //First Row
            ProcessFirstRow();

            //Section Header Row
            int n = 0;
            m ++;

            //description section
            m += m_iDescLength;

            n = dtx.Columns.Count;
            FormatColHeader(n, m, iColIndex, range);
            // For three data rows: 4 + 3 + 1 = 8, the Excel row holding the name line written by
            // SettingData.
            m += dtx.Rows.Count + 1;

            ProcessHeaderCells(m);

            //new lines
            m += 3;

            //Autofit Column Widths
            AutoFitColWidth(m, iColumnCnt, range);

            return true;
        }


        protected override void SaveWorkBook()
        {
            //Save book
            DateTime dateTime = System.DateTime.Now;

            String str = dateTime.ToString("s");
            // The "s" format contains colons, which Windows file names cannot hold.
            str = str.Replace(':', '_');
            string savedPath = Path.Combine(m_sConfig, string.Format("{0}_{1}.xls", m_reportName, str));

            if (!Directory.Exists(Path.GetDirectoryName(savedPath)))
                BaseConfig.CreateDirectory(Path.GetDirectoryName(savedPath));

            // Paths over 218 characters are rejected before SaveAs is attempted.
            if (savedPath.Length > 218)
            {
                throw new Exception(string.Format("File path \"{0}\" exceeds the max length {1}!", savedPath, 218));
            }

            parameters = new Object[1];
            parameters[0] = savedPath;

            m_objBook.GetType().InvokeMember(
                "SaveAs", BindingFlags.InvokeMethod, null, m_objBook, parameters);

            // Recorded only after SaveAs returns, so a failed save leaves DisplayOnly without a
            // path.
            m_reportFilePath = savedPath;
        }

        /// <summary>
        /// Bolds the text before the first '-' in column A of the given row, merges A to C, wraps
        /// the text and raises the row height.
        /// </summary>
        protected void ProcessHeaderCells(int rowIndex)
        {
            string cellIndex0, cellIndex;
            object range = null;
            cellIndex0 = "A" + rowIndex.ToString();

            range = GetRange(m_objSheet, cellIndex0, cellIndex0);


            string content = (string)GetRangeText(range);
            int nIndexOfComment = content.IndexOf('-');//to the comment part
            int nEndIndex = content.Length;
            // An empty cell, as produced for the report name "Report", returns before any
            // formatting.
            if (nEndIndex == 0)
                return;
            //get the first part highlighted
            if (nIndexOfComment < nEndIndex)
            {
                SetRangeBold(range, 0, nIndexOfComment, true);
            }
            else
            {
                SetRangeBold(range, 0, nEndIndex, true);
            }

            cellIndex = "C" + rowIndex.ToString();
            range = GetRange(m_objSheet, cellIndex0, cellIndex);
            MergeCells(range);
            WrapText(range);
            // Allows about 80 characters per line: 170 characters give 170 / 80 + 1 = 3, so the
            // row height is tripled.
            int iRowNumber = nEndIndex / 80 + 1;

            double dbRowHeight = (double)range.GetType().InvokeMember(
                    "RowHeight", BindingFlags.GetProperty, null, range, null);

            parameters = new Object[1];
            parameters[0] = dbRowHeight * iRowNumber;

            range.GetType().InvokeMember("RowHeight", BindingFlags.SetProperty,
                null, range, parameters);

            parameters = new Object[1];
            parameters[0] = Constants.xlCenter;
            range.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty,
                null, range, parameters);
        }

        /// <summary>
        /// Fills row 0 with the customer name and the current time in the culture's full date/time
        /// pattern. It returns 2, and the caller's increment puts captions at row 3, leaving rows 1
        /// and 2 blank.
        /// </summary>
        protected int SetReportHeader(ref string[,] saRet)
        {
            //Project name
            saRet[0, 0] = "Project Name - " + RPVConfig.Instance.CustomerName;
            //Date & time
            DateTime dateTime = System.DateTime.Now;
            String sTime = dateTime.ToString("F");
            saRet[0, 1] = "Time Produced - " + sTime;

            return 2;
        }
        #endregion - Construct Excel -
    }
}
