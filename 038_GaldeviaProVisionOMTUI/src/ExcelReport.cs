/*
 * Turns a DataTable into an Excel report sheet and saves it under a configured folder. SettingData
 * fills a string grid with a header block (customer name, time and description lines), the column
 * captions, the data rows and an end marker. ConfigureSpreadsheet formats the sheet at row
 * positions that must match that grid, and both count the description lines through m_iDescLength,
 * so SettingData must run first. SaveWorkBook then records the saved path that DisplayOnly opens.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Data;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.OMT.Data;

namespace Galdevia.ProVision.OMT.UI
{
    class ExcelReport : BaseExcelReport
    {
        /// <summary>
        /// Source of captions and cells; its row and column counts also fix the layout rows in both
        /// SettingData and ConfigureSpreadsheet.
        /// </summary>
        protected DataTable m_reportTable;
        /// <summary>
        /// Folder in which SaveWorkBook places the report file.
        /// </summary>
        protected string m_sConfig;
        /// <summary>
        /// Number of description lines, set by SettingData and read by ConfigureSpreadsheet to
        /// locate the column header row.
        /// </summary>
        int m_iDescLength = 0;

        public ExcelReport(String reportName, DataTable dt, string sConfig)
            : base(reportName)
        {
            m_reportTable = dt;
            m_sConfig = sConfig;
        }

        /// <summary>
        /// Opens the file written by SaveWorkBook and throws if no save has set m_reportFilePath.
        /// </summary>
        public void DisplayOnly()
        {
            if (!String.IsNullOrEmpty(m_reportFilePath))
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
                // Goes two directory levels up from the assembly file, to the parent of the folder
                // holding it, then into Data\OMT.
                return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location)), "Data\\OMT");
            }
        }

        protected override string EXCEL_FILE_TEMPLATE
        {
            get
            {
                return "ReportTemp.xls";
            }
        }

        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet)
        {
            int i;
            int c;
            int iRow;
            int iHeaderRow = 0;
            int j;
            string desc;
            int n;

            iColumnCnt = m_reportTable.Columns.Count;
            m_rowCount = m_reportTable.Rows.Count + 2; //2 to account for blank rows in the end.

            // At least two columns, because the header writes the time and the description lines
            // into column 1.
            if (iColumnCnt < 2)
            {
                iColumnCnt = 2;
            }

            m_iDescLength = 0;
            // Counts lines by the same '\n' split SetReportHeader uses, so both agree on the
            // header height.
            if (!String.IsNullOrEmpty(OMTConfig.Instance.Description))
            {
                foreach (string s1 in OMTConfig.Instance.Description.Split('\n'))
                {
                    m_iDescLength++;
                }
            }

            // For 10 rows and no description this gives 12 + 10 + 7 = 29 grid rows, enough for the
            // footer at row 16.
            m_rowCount += m_reportTable.Rows.Count + 7 +  m_iDescLength; //7 to account for blank rows, column header etc...
            if (iColumnCnt > MAX_EXCEL_COLUMN)
            {
                return false;
            }

            iRow = 0;
            i = 0;
            c = 0;
            iHeaderRow = 0;
            saRet = new string[m_rowCount, iColumnCnt];
            //Row 0: customer name, time produced, description
            iRow = SetReportHeader(ref saRet);
           
            // SetReportHeader returns the next free row (2 with no description), so one blank row
            // separates the header from the captions.
            iRow++;
            
            //Row 1~end: data
            //Column header
            i = 0;
            foreach (DataColumn cell in m_reportTable.Columns)
            {
                saRet[iRow, i] = cell.Caption;
                i++;
            }
            //The rest of the data
            iRow++;
            if (m_reportTable.Rows.Count > 0)
            {
                // Only the table's own columns are filled, and a padded second column stays null.
                j = m_reportTable.Columns.Count;
                foreach (DataRow drow in m_reportTable.Rows)
                {
                    for (i = 0; i < j; i++)
                    {
                        saRet[iRow, i] = drow[i].ToString();
                    }
                    iRow++;
                }
            }

            i = 0;
            desc = m_reportName;
            // For "Inventory Report" n is 10, and "End of Inventory " goes two rows below the last
            // data row; a name without "Report" goes, plus a space, in the row right after the
            // data.
            n = desc.IndexOf("Report");
            if (n < 0)
            {
                saRet[iRow, i] = desc + " ";
            }
            else
            {
                saRet[(iRow + 2), i] = "End of " + desc.Substring(0, n);
            }
            iRow += 3;
            iHeaderRow++;

            return true;
        }

        protected override bool ConfigureSpreadsheet(int iColumnCnt)
        {
            // Sheet rows are 1-based: 3, then +1, then +k gives row 4+k, the same row as grid
            // index 3+k that holds the captions.
            int iRow = 3;
            string sRange = null;
            object oRange = null;
            int iCol = 0;

            ProcessFirstRow();


            iRow++;
            iRow += m_iDescLength;
            iCol = m_reportTable.Columns.Count;

            FormatColHeader(iCol, iRow, sRange, oRange);

            //processing the last row, [Null], initial column name, reset, format the border under the data    
            iRow += m_reportTable.Rows.Count + 1; //report last data row, the content under the column header

            //processing other cells in the spread sheet, including: Merge the last data row, set the font, Blank a few rows.
            ProcessHeaderCells(iRow);

            iRow += 3;
           
            //========special treatment to get the range ===========
            sRange = "A1";
            // Spans from A1 to one column past the grid width and down to m_rowCount, for example
            // GetColumnName(4)+"29" for 3 columns and 29 rows.
            string s2 = GetColumnName(iColumnCnt + 1) + m_rowCount.ToString();
            oRange = GetRange(m_objSheet, sRange, s2);
            AutoFitColumns(oRange);
            //========           END           ============

            SaveWorkBook();

            return true;
        }

        protected void SaveWorkBook()
        {
            //save the report file to the specified folder
            DateTime dtCurrent = DateTime.Now;
            // The sortable "s" pattern contains colons, which Windows file names cannot hold, so
            // they are replaced with underscores.
            string strFileName = dtCurrent.ToString("s");
            strFileName = strFileName.Replace(':', '_');
            string sReportFile = Path.Combine(m_sConfig, string.Format("{0}_{1}.txt", m_reportName, strFileName));
            if (!Directory.Exists(Path.GetDirectoryName(sReportFile)))
            {
                BaseConfig.CreateDirectory(Path.GetDirectoryName(sReportFile));
            }
            // Throws before SaveAs if the full path is longer than 218 characters.
            if (sReportFile.Length > 218)
            {
                throw new Exception(String.Format("File path \"{0}\" exceeds the max length {1}!", 
                    sReportFile, 218));
            }
            // SaveAs is called late-bound through reflection, with the file name as its only
            // argument.
            parameters = new Object[] { sReportFile };
            m_objBook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null,
                m_objBook, parameters);
            // Set only after SaveAs returns, so DisplayOnly gets a path only after a save has
            // completed.
            m_reportFilePath = sReportFile;
        }

        /// <summary>
        /// Formats the column-A cell at the given 1-based sheet row: it bolds the text up to the
        /// first hyphen, merges A to C, wraps the text and heightens the row.
        /// </summary>
        protected void ProcessHeaderCells(int rowIndex)
        {
            string range, range1;
            object oRange = null;
            int i;
            int charLength;
            //the cell "A"+(iRow+3)
            range = "A" + rowIndex.ToString();
            oRange = GetRange(m_objSheet, range, range);
            //hard code to get the range text
            string code = (string)GetRangeText(oRange);
            i = code.IndexOf('-');
            charLength = code.Length;

            // An empty cell leaves the row unformatted.
            if (charLength == 0)
            {
                return;
            }
            // For "Name - value" only the 5 characters before the hyphen are bold; without a
            // hyphen the whole text is bold.
            if (i >= 0 && i < charLength)
            {
                SetRangeBold(oRange, 0, i, true);
            }
            else
            {
                SetRangeBold(oRange, 0, charLength, true);
            }

            range1 = "C" + rowIndex.ToString();
            oRange = GetRange(m_objSheet, range, range1);

            //above 2 lines merged all columns from a~c in the last cell, added code to use 80 bytes for long string
            MergeCells(oRange);

            WrapText(oRange);

            //adjust the row height so that long text is shown on multiple lines
            int lRow = charLength / 80 + 1;
            double rh = (double)oRange.GetType().InvokeMember("RowHeight", BindingFlags.GetProperty,
                null, oRange, null);
            parameters = new Object[] { rh * lRow };
            oRange.GetType().InvokeMember("RowHeight", BindingFlags.SetProperty,
                null, oRange, parameters);

            parameters = new Object[] { Microsoft.Office.Interop.Excel.Constants.xlCenter };
            oRange.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty,
                null, oRange, parameters);
        }

        /// <summary>
        /// Writes the customer name and the time into row 0 and the description lines into column 1
        /// from row 2, then returns the index after the last row written (2 when there is no
        /// description).
        /// </summary>
        protected int SetReportHeader(ref string[,] saRet)
        {
            saRet[0, 0] = "Customer Name - " + OMTConfig.Instance.CustomerName;
            DateTime dtCurrent = DateTime.Now;
            string strDate = dtCurrent.ToString("F");
            saRet[0, 1] = "Time Produced - " + strDate;
            int iRow = 2;
            if (!string.IsNullOrEmpty(OMTConfig.Instance.Description))
            {
                string[] descs = OMTConfig.Instance.Description.Split('\n');
                saRet[2, 0] = "Description - ";
                foreach (string d in descs)
                {
                    // Strips the carriage return that remains when CRLF text is split on '\n'.
                    saRet[iRow, 1] = d.TrimEnd('\r');
                    iRow++;
                }
            }
            return iRow;
        }
    }
}
