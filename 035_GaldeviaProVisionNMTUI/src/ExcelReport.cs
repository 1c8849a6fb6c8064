/*
 * Turns a DataTable into a text grid, then formats it and saves it as an Excel workbook.
 * SettingData sizes and fills a string array with a header (customer name, time and description
 * lines), the column captions, one line per data row and a closing line. ConfigureSpreadsheet then
 * formats the sheet by row numbers it works out again from the same table. It also uses the
 * description line count that SettingData stores in m_iDescLength, so SettingData has to run
 * first. SaveWorkBook writes the workbook under a timestamped name in the configured folder and
 * records that path in m_reportFilePath.
 */
#region Using Directives

using System;
using System.Reflection;
using System.IO;
using System.Data;
using System.Runtime.InteropServices;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.NMT.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

#endregion

namespace Galdevia.ProVision.NMT.UI
{
    class ExcelReport : BaseExcelReport
    {
        #region Private Variables

        //Record the report generated data 
        protected DataTable m_reportTable;
        //NMT Unique variables
        protected string m_sConfig;
        /// <summary>
        /// Count of description lines. SettingData sets it and ConfigureSpreadsheet reads it to
        /// shift every later sheet row down.
        /// </summary>
        private int m_iDescLength;

        #endregion

        #region Public Method

        /// <summary>
        /// sConfig is the folder the saved workbook goes into; dt is kept and read only when the
        /// report is built.
        /// </summary>
        public ExcelReport(string reportName, DataTable dt, string sConfig)
            : base(reportName)
        {
            m_reportTable = dt;
            m_sConfig = sConfig;
        }

        #endregion

        #region Schedule Implementation

        protected override string SourcePath
        {
            get
            {
                // Two levels up from the assembly file: an assembly in ...\bin\ gives
                // ...\Data\NMT, a folder beside bin.
                return Path.Combine(Path.GetDirectoryName(
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)), @"Data\NMT");
            }
        }
        protected override string EXCEL_FILE_TEMPLATE
        {
            get
            {
                return "ReportTemp.txt";
            }
        }

        #endregion

        #region Implement the method to different Report

        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet)
        {
            //NMT Special Implementation for filling the different Excel File  
            m_rowCount = 0;    // the row of data
            // At least two columns, because the header row writes the customer name and the time
            // into columns 0 and 1.
            iColumnCnt = 2;    // the column of data

            // Seven fixed rows: the header, a blank row, the blank before the captions, the
            // captions, and three rows after the data ending in the closing line. Example: 5 data
            // rows and 2 description lines give 14 rows, indexes 0 to 13.
            m_rowCount += m_reportTable.Rows.Count + 7;

            if (m_reportTable.Columns.Count > iColumnCnt)
            {
                iColumnCnt = m_reportTable.Columns.Count;
            }

            //the offset of the description
            m_iDescLength = 0;
            if (!string.IsNullOrEmpty(NMTConfig.Instance.Description))
            {
                // Each '\n' starts a line, so a trailing newline counts one more, empty, line.
                // SetReportHeader splits the same text the same way, so both counts agree.
                string[] descTable = NMTConfig.Instance.Description.Split('\n');
                foreach (string token in descTable)
                {
                    m_iDescLength++;
                }
            }

            m_rowCount += m_iDescLength;
            // Checked after the row count is known but before the array is built, so false leaves
            // saRet as it was.
            if (iColumnCnt > MAX_EXCEL_COLUMN)
            {
                return false;
            }

            int iRow = 0;
            int iCol = 0;
            int iColumns = 0;
            //Row and Column Start Index with 0, end with iRow - 1 and iCol - 1    
            saRet = new string[m_rowCount, iColumnCnt];

            //Report Header
            iRow = SetReportHeader(ref saRet);
            // Steps past the blank row after the header. With no description SetReportHeader
            // returns 2, so the captions land in row 3.
            iRow++;
            iCol = 0;
            //Fill Column Name        
            foreach (DataColumn dc in m_reportTable.Columns)
            {
                saRet[iRow, iCol] = dc.Caption;
                iCol++;
            }
            iRow++;
            //Fill Content
            if (m_reportTable.Rows.Count > 0)
            {
                iColumns = m_reportTable.Columns.Count;
                foreach (DataRow dr in m_reportTable.Rows)
                {
                    for (iCol = 0; iCol < iColumns; iCol++)
                    {
                        // Cells are read by column position; a DBNull value becomes an empty
                        // string.
                        saRet[iRow, iCol] = dr[iCol].ToString();
                    }
                    iRow++;
                }
            }
            //Fill Space
            iCol = 0;
            string lSpace = m_reportName;
            // For a name like "Log Report", IndexOf gives 4 and row iRow+2 gets "End of Log ". A
            // name without "Report" is written, with a trailing space, in the row right after the
            // data.
            int iLen = lSpace.IndexOf("Report");
            if (iLen < 0)
            {
                saRet[iRow, iCol] = lSpace + @" ";
            }
            else
            {
                saRet[iRow + 2, iCol] = @"End of " + (lSpace.Substring(0, iLen));
            }

            return true;
        }

        protected override bool ConfigureSpreadsheet(int iColumnCnt)
        {
            // Excel rows are 1-based: 3, plus 1, plus the description count gives 4+d, the sheet
            // row of the 0-based caption row 3+d.
            int _iCurRow = 3;
            string _sRange = null;
            object _oRange = null;

            ProcessFirstRow();

            int iColumns = 0;

            _iCurRow++;
            _iCurRow += m_iDescLength;

            iColumns = m_reportTable.Columns.Count;

            //Column of report Title
            FormatColHeader(iColumns, _iCurRow, _sRange, _oRange);
            // Moves past the captions and data to 5+d+n, the sheet row just below the last data
            // row. With 5 rows and 2 description lines the captions are at 6, this is 12, and
            // AutoFitColWidth then gets 15.
            _iCurRow += m_reportTable.Rows.Count + 1;

            //Build the extra info of the first row
            ProcessHeaderCells(_iCurRow);
            _iCurRow += 3;

            //Autofit col width
            AutoFitColWidth(_iCurRow, iColumnCnt, _oRange);

            SaveWorkBook();

            return true;
        }

        //NMT need to set the Filename while all other need not
        protected void SaveWorkBook()
        {
            // The sortable "s" format gives yyyy-MM-ddTHH:mm:ss. Colons are not valid in Windows
            // file names, so they become underscores; names differ only down to the second.
            DateTime dt = DateTime.Now;
            string sTime = dt.ToString("s");
            sTime = sTime.Replace(':', '_');
            string fileName = Path.Combine(m_sConfig, string.Format("{0}_{1}.txt", m_reportName, sTime));

            if (!Directory.Exists(Path.GetDirectoryName(fileName)))
            {
                BaseConfig.CreateDirectory(Path.GetDirectoryName(fileName));
            }

            // Checked before SaveAs, so no workbook is written for a longer path, though the
            // folder may already have been created.
            if (fileName.Length > 218)
            {
                throw new Exception(string.Format("File path \"{0}\" exceeds the max length {1}!", fileName, 218));
            }

            parameters = new object[] { fileName };
            // SaveAs is called by late binding with only the file name, so every other SaveAs
            // argument is left out.
            m_objBook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, m_objBook, parameters);
            // The path is recorded only once SaveAs has returned without an exception.
            m_reportFilePath = fileName;
        }

        /// <summary>
        /// processing the Nmt report header name
        /// </summary>
        /// <param name="rowIndex"></param>
        protected void ProcessHeaderCells( int rowIndex )
        {
            //some extra arrangement on NMT header cells
            string _sRange;

            _sRange = "A" + rowIndex.ToString();
            object _oRange = GetRange(m_objSheet, _sRange, _sRange);
            string _headerCellString = (string)GetRangeText(_oRange);

            // Only the text before the first '-' is bolded; with no '-' the whole text is bolded.
            int _iCopyrightSymbolIndex = _headerCellString.IndexOf('-');
            int _iStringLength = _headerCellString.Length;

            // Empty text stops here, before any merging or resizing.
            if( _iStringLength == 0 )
                return;

            if (_iCopyrightSymbolIndex >= 0 && _iCopyrightSymbolIndex < _iStringLength)
            {
                SetRangeBold(_oRange, 0, _iCopyrightSymbolIndex, true);
            }
            else
            {
                SetRangeBold(_oRange, 0, _iStringLength, true);
            }

            // Merging A to C lets long text wrap across three columns.
            string _sEndRange = "C" + rowIndex.ToString();
            _oRange = GetRange(m_objSheet, _sRange, _sEndRange);

            //Set range Height by string length
            MergeCells(_oRange);
            WrapText(_oRange);
            // One height step per started 80 characters: 170 characters give 170/80+1 = 3,
            // tripling the current row height; exactly 80 already gives 2.
            int iPage = _iStringLength / 80  + 1;
            // RowHeight is read and written by late binding on the range and comes back boxed as a
            // double.
            double rowHeight = (double)_oRange.GetType().InvokeMember("RowHeight", BindingFlags.GetProperty, null, _oRange, null);
            parameters = new object[] { rowHeight * iPage };
            _oRange.GetType().InvokeMember("RowHeight", BindingFlags.SetProperty, null, _oRange, parameters);
            parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlCenter };
            _oRange.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty, null, _oRange, parameters);
        }

        protected int SetReportHeader(ref string[,] saRet)
        {
            // Row 0 holds both header cells: the customer name in column 0 and the time, in the
            // current culture's full "F" pattern, in column 1. Row 1 stays empty.
            saRet[0, 0] = "Customer Name - " + NMTConfig.Instance.CustomerName;
            DateTime dt = DateTime.Now;
            string sTime = dt.ToString(@"F");
            saRet[0, 1] = "Time Produced - " + sTime;
            int iSpaceRow = 2;
            if (!string.IsNullOrEmpty(NMTConfig.Instance.Description))
            {
                string[] descTable = NMTConfig.Instance.Description.Split('\n');
                // The "Description" label sits only beside the first line. Each line goes to
                // column 1 of its own row, with the '\r' of CRLF text trimmed.
                saRet[iSpaceRow, 0] = @"Description";
                foreach (string token in descTable)
                {
                    saRet[iSpaceRow, 1] = token.TrimEnd('\r');
                    iSpaceRow++;
                }
            }
            // Returns the next free row: 2 without a description, or 2 plus the line count with
            // one.
            return iSpaceRow;
        }
        #endregion
    }
}
