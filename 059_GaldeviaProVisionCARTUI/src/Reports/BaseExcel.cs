/*
 * Builds an Excel report through late-bound COM automation. A template workbook, chosen from
 * license and run options, is copied into a temp folder and opened in a new Excel instance. Each
 * report table listed by GenerateReport.Instance is then written to the worksheet at the same
 * position. DisplayReport drives the chain InitializeExcel, InitWorkSheet, ReadAndSaveExcelData,
 * GenerateExcelDocument and DoGenerateExcelDocument, which hands page content to overridable steps
 * of a derived class. The remaining helpers each wrap one or two Excel object-model calls through
 * InvokeMember and share the scratch array parameters. After the last sheet the derived
 * SaveWorkBook runs, Excel is closed and released, the temp folder is emptied except for
 * m_reportFilePath, and that file is opened.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.CART.Model;
using Galdevia.ProVision.Common.CommonUI;
using Microsoft.Office.Interop.Excel;

namespace Galdevia.ProVision.CART.UI.Reports
{
    /// <summary>
    /// Base for Excel reports. A derived class must override SourcePath, SettingData,
    /// SettingCoverPage, SettingSummaryPage, ConfigureSpreadsheet and SaveWorkBook, because their
    /// versions here throw NotSupportedException.
    /// </summary>
    public class BaseExcel
    {
        #region Declarations
        protected string m_reportName;
        /// <summary>
        /// Number of data rows in the current page. PopulateSpreadsheet uses it to split the write
        /// into chunks, and DoGenerateExcelDocument uses it to size colorCodeForEachRow; this class
        /// only reads it.
        /// </summary>
        protected int m_rowCount;
        protected string m_reportFilePath;
        /// <summary>
        /// Late-bound Excel Application object; the next four fields hold its Workbooks collection,
        /// the opened workbook, that workbook's Worksheets and the sheet being filled. CloseExcel
        /// releases them in the reverse order.
        /// </summary>
        protected object m_exc;
        protected object m_objBooks;
        protected object m_objBook;
        protected object m_objSheets;
        protected object m_objSheet;

        /// <summary>
        /// Scratch argument array shared by nearly every helper. Each call replaces it, so its
        /// contents are only meaningful until the next helper runs.
        /// </summary>
        protected Object[] parameters;
        protected System.Data.DataTable dtx;

        protected const int CAT_FONT_SIZE = 13;
        protected const int HEADING2_FONT_SIZE = 10;
        protected const int HEADING3_FONT_SIZE = 9;
        /// <summary>
        /// These two limits match the row and column counts of a sheet in the .xls format named by
        /// EXCEL_EXTENSION.
        /// </summary>
        protected const int MAX_EXCEL_ROW = 65536;
        protected const int MAX_EXCEL_COLUMN = 256;
        /// <summary>
        /// Rows written per Value2 assignment in PopulateSpreadsheet. A 700-row page takes three
        /// writes starting at A1, A334 and A667.
        /// </summary>
        protected const int ROWS_AT_ONCE = 333;
        protected const int CHAR_PER_ROW = 90;
        protected const string FIRST_CELL = "A1";
        protected const string SECOND_CELL = "B1";
        protected const string THIRD_CELL = "C1";
        protected const int CHARS_PER_ROW = 80;
        protected const string FIRST_COLUMN = "A";
        protected const string SECOND_COLUMN = "B";
        protected const string THIRD_COLUMN = "C";
        protected const string FOURTH_COLUMN = "D";
        protected const string FIFTH_COLUMN = "E";
        protected const string SIXTH_COLUMN = "F";
        protected const string SEVENTH_COLUMN = "G";
        protected const string EIGHTH_COLUMN = "H";
        protected const string NINETH_COLUMN = "I";
        protected const string TENTH_COLUMN = "J";
        protected const string ELEVENTH_COLUMN = "K";
        /// <summary>
        /// Static, so every report instance in the process shares the same list.
        /// </summary>
        protected static ArrayList m_reportFilePathList = new ArrayList();
        protected const string STR_FAILED = "Failed!";
        protected const string STR_PASSED = "Passed!";

        /// <summary>
        /// Appended to the report name to build the temp copy's file name in GetTempFile.
        /// </summary>
        private const string EXCEL_EXTENSION = ".xls";
        protected const int MAX_EXCEL_SHEETS = 8;

        protected const string FAIL_ON_INIT = "Fail to initialize Excel";
        protected const string FAIL_ON_DISPLAY = "Fail to display Excel Report";
        protected const string FAIL_ON_SET_DATA = "Failed to set data in Excel report";
        protected const string FAIL_ON_POPULATE = "Fail to populate Excel report";
        protected const string FAIL_ON_CONFIG_REPORT = "Fail to configure Excel report";

        private const string CART_REPORT_TEMPLATE = "ReportTemp.xls";
        private const string SLC_REPORT_TEMPLATE = "ReportSLCOnlyTemp.xls";
        private const string CART_SLC_REPORT_TEMPLATE = "ReportSLCTemp.xls";

        protected DataGridView[] m_reportTable;
        /// <summary>
        /// One colour tag per data row ("NoChange", "Yellow", "Red", "Blue" or "Grey").
        /// PopulateSpreadsheet fills it and ConfigureSpreadsheet receives it.
        /// </summary>
        protected string[] colorCodeForEachRow;

        protected string m_ExcelPageToProcess;
        protected string m_ErrorMessage;
        protected int maxColumnsCount;
        /// <summary>
        /// Position of the current table in GenerateReport.Instance.ListOfAllExcelTabs.
        /// ReadAndSaveExcelData sets it, and GenerateExcelDocument passes it on to pick the page
        /// type.
        /// </summary>
        private int nSheet;
        #endregion

        #region Properties
        /// <summary>
        ///Returns the source path excel template
        /// </summary>
        protected virtual string SourcePath
        {
            // GetTempFile reads this inside its try block, so without an override the exception is
            // logged there and report start-up returns false.
            get
            {
                throw (new NotSupportedException("Must be overridden in a derived class."));
            }
        }

        /// <summary>
        /// Returns the name of the CART reportTemp.xls file
        /// </summary>
        protected virtual string CART_EXCEL_FILE_TEMPLATE
        {
            // This getter and the next two are virtual, so a derived report can supply its own
            // template file names while GetTempFile keeps the same selection rules.
            get
            {
                return CART_REPORT_TEMPLATE;
            }
        }


        /// <summary>
        /// Returns the name of the SLC Only reportTemp.xls file
        /// </summary>
        protected virtual string SLC_EXCEL_FILE_TEMPLATE
        {
            get
            {
                return SLC_REPORT_TEMPLATE;
            }
        }

        /// <summary>
        /// Returns the name of the CART and SLC reportTemp.xls file
        /// </summary>
        protected virtual string CART_SLC_EXCEL_FILE_TEMPLATE
        {
            get
            {
                return CART_SLC_REPORT_TEMPLATE;
            }
        }

        protected virtual string TEMP_SUB_DIRECTORY
        {
            get
            {
                // Relative folder under the user temp path, used by both GetTempFile and
                // CleanTemp. CleanTemp deletes every file in it except m_reportFilePath, so it
                // must not point to a folder holding anything else.
                return (@"PVN\PEV");
            }
        }
     
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores the grids and the report name. Excel is not started until DisplayReport
        /// runs.
        /// </summary>
        public BaseExcel(string reportName, DataGridView[] dt)
        {
            m_reportTable = dt;
            m_reportName = reportName;
        }
        #endregion

        #region Progress Bar
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Formats progressInfo with args through string.Format and raises ProgressChanged with a
        /// null sender. With no subscriber, the string is never formatted.
        /// </summary>
        public void ReportGenerationProgress(int progressValue, string progressInfo, params object[] args)
        {
            if (ProgressChanged != null)
            {
                string status = string.Format(progressInfo, args);
                ProgressChanged(null, new ProgressChangedEventArgs(progressValue, status));
            }
        }
        #endregion

        #region Generate Excel Report
        /// <summary>
        /// By the time InitializeExcel returns true, every sheet has already been generated, saved
        /// and opened. On failure Exit runs before false is returned; a pending stop request also
        /// yields false.
        /// </summary>
        public bool DisplayReport()
        {
            if (!InitializeExcel())
            {
                Exit(FAIL_ON_INIT);
                return false;
            }

            if(GenerateReport.Instance.ReportGenerationStopped)
                return false;

            return true;
        }

        /// <summary>
        /// Fills the sheet for table i. The table's name is matched without regard to case against
        /// the full tab list, and the match position becomes nSheet.
        /// </summary>
        public void ReadAndSaveExcelData(int i)
        {
            string csvfileName = GenerateReport.Instance.ExcelReportTables[i];
            // When no tab name matches, nSheet keeps the value from the previous table, or 0 for
            // the first.
            for (int j = 0; j < GenerateReport.Instance.ListOfAllExcelTabs.Length; j++)
            {
                if (String.Compare(csvfileName, GenerateReport.Instance.ListOfAllExcelTabs[j], true) == 0)
                {
                    nSheet = j;
                    break;
                }
            }
            // The delegate is invoked synchronously, so the sheet is fully written before the
            // workbook is marked below.
            new ExcelCallback(GenerateExcelDocument).Invoke();

            parameters = new Object[] { true };
            Type objWorkBookType = m_objBook.GetType();
            // Setting Saved to true marks the workbook as unchanged in Excel.
            objWorkBookType.InvokeMember("Saved", BindingFlags.SetProperty, null, m_objBook, parameters);

            parameters = new Object[] { true };
            Type objExcelType = m_exc.GetType();
            // UserControl is set to true here, while Exit sets it back to false.
            objExcelType.InvokeMember("UserControl", BindingFlags.SetProperty, null, m_exc, parameters);

            // Only the reference is dropped; the COM object is released in CloseExcel, which runs
            // only after every sheet is done.
            if (m_objSheet != null) m_objSheet = null;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Must produce the data grid saRet and its column count for a data page, and set
        /// m_rowCount to the number of rows to write.
        /// </summary>
        protected virtual bool SettingData(ref int iColumnCnt, ref string[,] saRet, ref int index)
        {
            throw (new NotSupportedException("Must be overridden in a derived class."));
        }

        /// <summary>
        /// Cover-page content; DoGenerateExcelDocument passes in a 24-entry colour array for it to
        /// fill.
        /// </summary>
        protected virtual bool SettingCoverPage(ref int iColumnCnt, ref string[,] saRet, ref int index, string[] colorCodeForEachRow)
        {
            throw (new NotSupportedException("Must be overridden in a derived class."));
        }

        /// <summary>
        /// Summary-page content; colorCodeForEachRow is passed by reference and null, so the
        /// override must allocate it if it uses it.
        /// </summary>
        protected virtual bool SettingSummaryPage(ref int iColumnCnt, ref string[,] saRet, ref int index, ref string[] colorCodeForEachRow)
        {
            throw (new NotSupportedException("Must be overridden in a derived class."));
        }

        /// <summary>
        /// Writes saRet to the current sheet in chunks and tags each row with a colour. Example:
        /// m_rowCount = 700 gives 701 / 333 = 2 with remainder 35, so itt = 3. The last chunk
        /// starts at A667 with min(333, 700 - 666) = 34 rows. saRet must have at least m_rowCount
        /// rows, and colorCodeForEachRow at least as many entries.
        /// </summary>
        protected virtual bool PopulateSpreadsheet(int iColumnCnt, string[,] saRet, string[] colorCodeForEachRow)
        {
            // The count uses m_rowCount + 1. With m_rowCount = 333 this gives two chunks, and the
            // second one has zero rows.
            int itt = (m_rowCount + 1) / ROWS_AT_ONCE;

            if (((m_rowCount + 1) % ROWS_AT_ONCE) != 0)
                itt++;

            object range = null;

            String startingCell = FIRST_CELL;

            for (int i = 0; i < itt; i++)
            {
                // Each chunk starts in column A, at the row just after the previous chunk: 1, 334,
                // 667, and so on.
                startingCell = FIRST_COLUMN + Convert.ToString(1 + ROWS_AT_ONCE * i);
                range = GetRange(m_objSheet, startingCell, startingCell);
                int iToplimited = Math.Min(ROWS_AT_ONCE, m_rowCount - i * ROWS_AT_ONCE);
                String[,] sArrTmp = new String[iToplimited, iColumnCnt];
                for (int j = 0; j < iToplimited; j++)
                {
                    for (int k = 0; k < iColumnCnt; k++)
                    {
                        // Column 1 of a row is copied when k reaches 1. At k = 0 it is still null,
                        // and no branch below assigns a tag, so the row's tag comes from the pass
                        // at k = 1 onward.
                        sArrTmp[j, k] = saRet[i * ROWS_AT_ONCE + j, k];

                        // Tag from the second column: Info gives NoChange; Warning or Highlight
                        // gives Yellow; Error gives Red; Recommendation or Recommended gives Blue;
                        // any other text containing "Rule Name:" gives Grey; other text or null
                        // gives NoChange.
                        if (sArrTmp[j, 1] == "Info")
                            colorCodeForEachRow[j + ROWS_AT_ONCE * i] = "NoChange";
                        else if (sArrTmp[j, 1] == "Warning" || sArrTmp[j, 1] == "Highlight")
                            colorCodeForEachRow[j + ROWS_AT_ONCE * i] = "Yellow";
                        else if (sArrTmp[j, 1] == "Error")
                            colorCodeForEachRow[j + ROWS_AT_ONCE * i] = "Red";
                        else if (sArrTmp[j, 1] == "Recommendation" || sArrTmp[j, 1] == "Recommended")
                            colorCodeForEachRow[j + ROWS_AT_ONCE * i] = "Blue";
                        else if (sArrTmp[j, 1] != null)
                        {
                            if (sArrTmp[j, 1].Contains("Rule Name:"))//VQM integration
                                colorCodeForEachRow[j + ROWS_AT_ONCE * i] = "Grey";
                            else
                                colorCodeForEachRow[j + ROWS_AT_ONCE * i] = "NoChange";
                        }
                        else if (k == 1)
                        {
                            colorCodeForEachRow[j + ROWS_AT_ONCE * i] = "NoChange";
                        }
                    }
                }

                // Skips the empty final chunk that occurs when m_rowCount is an exact multiple of
                // ROWS_AT_ONCE.
                if (iToplimited > 0)
                    SetRangeData(range, iToplimited, iColumnCnt, sArrTmp);
            }
            return true;
        }

        protected virtual bool ConfigureSpreadsheet(int iColumnCnt, string[] colorCodeForEachRow)
        {
            throw (new NotSupportedException("Must be overridden in a derived class."));
        }

        protected virtual void SaveWorkBook()
        {
            throw (new NotSupportedException("Must be overridden in a derived class."));
        }
        #endregion

        #region Formatting Methods
        /// <summary>
        /// Calls AutoFit on the Columns of the given range, sizing whole columns to the content
        /// Excel holds for them.
        /// </summary>
        protected void AutoFitColumns(object objRange)
        {
            Type objType = objRange.GetType();
            Object objCell = objType.InvokeMember("Columns", BindingFlags.GetProperty, null, objRange, null);
            Type objCellType = objCell.GetType();
            objCellType.InvokeMember("AutoFit", BindingFlags.InvokeMethod, null, objCell, null);
        }

        /// <summary>
        /// Draws a continuous line on one edge. The same parameters array first carries the edge
        /// index to Borders.Item, then the line style.
        /// </summary>
        protected void SetBorderOutline(object borders, XlBordersIndex ind)
        {
            parameters = new Object[] { ind };
            Type objType = borders.GetType();
            object objBorder = objType.InvokeMember("Item", BindingFlags.GetProperty, null, borders, parameters);
            parameters[0] = XlLineStyle.xlContinuous;
            Type objBorderType = objBorder.GetType();
            objBorderType.InvokeMember("LineStyle", BindingFlags.SetProperty, null, objBorder, parameters);
        }

        /// <summary>
        /// Resizes the range to 1 row by colCount columns from its top-left cell, then sets the
        /// interior ColorIndex, a palette index rather than an RGB value.
        /// </summary>
        protected void SetColumnHeaderInterior(object objRange, int colCount, int color)
        {
            parameters = new Object[] { 1, colCount };
            Type objType = objRange.GetType();
            objRange = objType.InvokeMember("Resize", BindingFlags.GetProperty, null, objRange, parameters);
            objType = objRange.GetType();

            Object objInterior = objType.InvokeMember("Interior", BindingFlags.GetProperty, null, objRange, null);
            Type objColType = objInterior.GetType();
            parameters = new Object[] { color };

            objColType.InvokeMember("ColorIndex", BindingFlags.SetProperty, null, objInterior, parameters);
        }

        /// <summary>
        /// Applies font ColorIndex 2 to characters 1 through colCount of the cell text.
        /// FormatColHeader passes the text length, so the whole header text is covered.
        /// </summary>
        protected void SetColumnHeaderFont(object objRange, int colCount)
        {
            parameters = new Object[] { 1, colCount };
            Type objType = objRange.GetType();
            objRange = objType.InvokeMember("Characters", BindingFlags.GetProperty, null, objRange, parameters);
            objType = objRange.GetType();
            Object objFont = objType.InvokeMember("Font", BindingFlags.GetProperty, null, objRange, null);
            Type objFontType = objFont.GetType();
            parameters = new Object[] { 2 };
            objFontType.InvokeMember("ColorIndex", BindingFlags.SetProperty, null, objFont, parameters);
        }

        /// <summary>
        /// Same path as the next overload, but the font size is fixed at 14.
        /// </summary>
        protected void SetFontSize(object objRange, int colCount)
        {
            parameters = new Object[] { 1, colCount };
            Type objType = objRange.GetType();
            objRange = objType.InvokeMember("Characters", BindingFlags.GetProperty, null, objRange, parameters);
            objType = objRange.GetType();
            Object objFont = objType.InvokeMember("Font", BindingFlags.GetProperty, null, objRange, null);
            Type objFontType = objFont.GetType();
            parameters = new Object[] { 14 };
            objFontType.InvokeMember("Size", BindingFlags.SetProperty, null, objFont, parameters);
        }

        protected void SetFontSize(object objRange, int colCount, int fontValue)
        {
            parameters = new Object[] { 1, colCount };
            Type objType = objRange.GetType();
            objRange = objType.InvokeMember("Characters", BindingFlags.GetProperty, null, objRange, parameters);
            objType = objRange.GetType();
            Object objFont = objType.InvokeMember("Font", BindingFlags.GetProperty, null, objRange, null);
            Type objFontType = objFont.GetType();
            parameters = new Object[] { fontValue };
            objFontType.InvokeMember("Size", BindingFlags.SetProperty, null, objFont, parameters);
        }

        /// <summary>
        /// Resizes the start cell to rows by columns and assigns the whole 2-D array to Value2 in a
        /// single COM call. The array dimensions must equal rows and columns.
        /// </summary>
        protected void SetRangeData(object startRange, int rows, int columns, string[,] saRetE)
        {
            parameters = new Object[] { rows, columns };
            Type objRangeType = startRange.GetType();
            startRange = objRangeType.InvokeMember("Resize", BindingFlags.GetProperty, null, startRange, parameters);

            parameters = new Object[] { saRetE };
            objRangeType = startRange.GetType();
            objRangeType.InvokeMember("Value2", BindingFlags.SetProperty, null, startRange, parameters);
        }

        /// <summary>
        /// Calls Worksheet.Range with two corners; passing the same address twice selects a single
        /// cell.
        /// </summary>
        protected object GetRange(object objSheet, object param1, object param2)
        {
            parameters = new Object[] { param1, param2 };
            Type objSheetType = objSheet.GetType();
            return objSheetType.InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, parameters);
        }

        protected void WrapText(object objRange)
        {
            parameters = new Object[] { true };
            Type objRangeType = objRange.GetType();
            objRangeType.InvokeMember("WrapText", BindingFlags.SetProperty, null, objRange, parameters);
        }

        protected void MergeCells(object objRange)
        {
            parameters = new Object[] { true };
            Type objRangeType = objRange.GetType();
            objRangeType.InvokeMember("MergeCells", BindingFlags.SetProperty, null, objRange, parameters);
        }

        protected object GetRangeText(object objRange)
        {
            Type objRangeType = objRange.GetType();
            return objRangeType.InvokeMember("Text", BindingFlags.GetProperty, null, objRange, null);
        }

        /// <summary>
        /// Gets a Characters object with startIndex and endIndex as its two arguments, and sets
        /// Bold on its font. Callers pass 0 and a character count.
        /// </summary>
        protected void SetRangeBold(object objRange, object startIndex, object endIndex, object bold)
        {
            parameters = new Object[] { startIndex, endIndex };
            Type objRangeType = objRange.GetType();
            object objCharacter = objRangeType.InvokeMember("Characters", BindingFlags.GetProperty, null, objRange, parameters);

            Object objFont = objCharacter.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, objCharacter, null);
            parameters = new Object[] { bold };
            objFont.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, objFont, parameters);
        }

        protected object GetColumnWidth(object objRange)
        {
            Type objRangeType = objRange.GetType();
            return objRangeType.InvokeMember("ColumnWidth", BindingFlags.GetProperty, null, objRange, null);
        }

        /// <summary>
        /// Sets the width and returns what the property setter returns, not the new width.
        /// </summary>
        protected object SetColumnWidth(object objRange, object param)
        {
            parameters = new Object[] { param };
            Type objRangeType = objRange.GetType();
            return objRangeType.InvokeMember("ColumnWidth", BindingFlags.SetProperty, null, objRange, parameters);
        }
        #endregion
        
        #region Record Excel Data
        /// <summary>
        /// Any exception while building the page is logged and sent to Exit, so it never reaches
        /// InitWorkSheet's loop.
        /// </summary>
        protected virtual void GenerateExcelDocument()
        {
            try
            {
                DoGenerateExcelDocument(nSheet);
            }
            catch (Exception ex)
            {
                Logger.Instance().LogEvent(CARTSeverity.Error, String.Format("Cannot open excel file.\n Err Message: {0}", ex.Message));
                Exit(FAIL_ON_DISPLAY);
            }
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Worksheets.Item is 1-based, so InitWorkSheet passes i + 1 for table i. The template must
        /// hold at least as many sheets as there are report tables.
        /// </summary>
        protected object GetWorkSheet(object objSheets, int index)
        {
            parameters = new Object[] { index };

            return objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, parameters);
        }

        protected void SetWorkSheetName(object objSheet, String name)
        {
            parameters = new Object[] { name };
            objSheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, objSheet, parameters);
        }

        /// <summary>
        /// Runs the whole report. Each table gets progress, its sheet, a name and its data; then
        /// the report is saved, Excel is closed and the result is opened. The table names are
        /// copied first, and the stop flag is checked before every table, so a stop request skips
        /// the rest.
        /// </summary>
        protected virtual void InitWorkSheet(object objBook)
        {
            TextInfo ti = Thread.CurrentThread.CurrentCulture.TextInfo;
            //retrive sheets from workbook 
            m_objSheets = objBook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty,
                             null, objBook, null);

            delegateReadAndSaveExcelData dReadAndSave = new delegateReadAndSaveExcelData(ReadAndSaveExcelData);

            string[] s = new string[GenerateReport.Instance.ExcelReportTables.Length];
            GenerateReport.Instance.ExcelReportTables.CopyTo(s, 0);

            for (int i = 0; i < s.Length; ++i)
            {
                if (!GenerateReport.Instance.ReportGenerationStopped)
                {
                    // The progress value is the table position, and the text is the table name in
                    // title case.
                    ReportGenerationProgress(i, ti.ToTitleCase(s[i].ToLower()));

                    //read data from datagrid and fill it into excelmsheet
                    m_objSheet = GetWorkSheet(m_objSheets, (i + 1));

                    SetWorkSheetName(m_objSheet, GetSheetName(i));

                    // parameters still holds the one-element array set by SetWorkSheetName, so the
                    // workbook Title becomes the current sheet name. Calling another helper
                    // between these two lines would change this.
                    m_objBook.GetType().InvokeMember("Title", BindingFlags.SetProperty, null, m_objBook, parameters);


                    dReadAndSave(i);

                    if ((i + 1) > s.Length && GenerateReport.Instance.ReportGenerationStopped)
                    {
                        GenerateReport.Instance.ReportGenerationStopped = false;
                        Logger.Instance().LogEvent(CARTSeverity.Info, "Report generation cancelled by user.");
                    }
                }
            }
            // Cleanup runs before the file is opened, so this Excel instance is gone first.
            // CleanTemp keeps m_reportFilePath, so the opened file survives the purge.
            if (!GenerateReport.Instance.ReportGenerationStopped)
            {
                ReportGenerationProgress(s.Length, "Finished");
                SaveWorkBook();
                Cleanup();

                WindowHelper.OpenFileInDefaultEditor(m_reportFilePath);

            }
            else
            {
                Cleanup();
            }
        }

        /// <summary>
        /// Sets the caption of the workbook's first window (Windows index 1).
        /// </summary>
        protected void SetWorkBookCaption(object objBook, object caption)
        {
            parameters = new Object[] { 1 };

            object objWindows = objBook.GetType().InvokeMember("Windows", BindingFlags.GetProperty,
                     null, objBook, null);

            object objWindow = objWindows.GetType().InvokeMember("Item", BindingFlags.GetProperty,
                     null, objWindows, parameters);


            parameters = new Object[] { caption };

            objWindow.GetType().InvokeMember("Caption", BindingFlags.SetProperty,
                     null, objWindow, parameters);
        }

        /// <summary>
        /// Builds a column letter from a 1-based index. Both letters start one below 'A'; each step
        /// advances the last letter, and at 'Z' it wraps to 'A' and advances the first. Example: 1
        /// gives "A", 26 gives "Z", and 27 gives "AA". The prefix appears only once it reaches 'A'.
        /// </summary>
        protected string GetColumnName(int iColumnId)
        {
            char cWord = FIRST_COLUMN[0];
            char cWord2 = FIRST_COLUMN[0];
            cWord--;
            cWord2--;
            for (int i = 0; i < iColumnId; i++)
            {
                if (cWord == 'Z')
                {
                    cWord2++;
                    cWord = FIRST_COLUMN[0];
                }
                else
                    cWord++;
            }

            if (cWord2 >= FIRST_COLUMN[0])
                return (cWord2.ToString() + cWord.ToString());
            return (cWord.ToString());
        }

        /// <summary>
        /// Marks the workbook Saved and hands UserControl back as false, then calls the ExitReport
        /// hook. Cleanup is started asynchronously, so the caller does not wait for Excel to quit
        /// plus the one-second pause in CloseExcel.
        /// </summary>
        protected void Exit(string errorMsg)
        {
            if (m_exc != null && m_objBook != null)
            {
                parameters = new Object[] { true };
                Type objWorkBookType = m_objBook.GetType();
                objWorkBookType.InvokeMember("Saved", BindingFlags.SetProperty, null, m_objBook, parameters);
            }

            if (m_exc != null)
            {
                parameters = new Object[] { false };
                Type objAppType = m_exc.GetType();
                objAppType.InvokeMember("UserControl", BindingFlags.SetProperty, null, m_exc, parameters);
            }

            ExitReport(errorMsg);

           /* code change to improve Excel application exit time */
            ExcelCallback cb = new ExcelCallback(Cleanup);
            

            cb.BeginInvoke(null, null);
        }
        /// <summary>
        /// Hook for a derived report to react to errorMsg; it does nothing by default.
        /// </summary>
        protected virtual void ExitReport(string errorMsg)
        {

        }
        #endregion

        #region Populate worksheet
        /// <summary>
        /// Chooses the page type by sheet position: 0 is the cover page and 1 is the executive
        /// summary. Any other position runs the three data steps SettingData, PopulateSpreadsheet
        /// and ConfigureSpreadsheet in that order, and the first that returns false ends the page
        /// through Exit with its own message.
        /// </summary>
        protected virtual void DoGenerateExcelDocument(int index)
        {
            int iColumnCnt = 0;
            string[,] saRet = null;
            switch (index)
            {
                case 0:
                    // The cover page always gets a fixed 24-entry colour array, whatever its row
                    // count.
                    colorCodeForEachRow = new String[24];
                    if (SettingCoverPage(ref iColumnCnt, ref saRet, ref index, colorCodeForEachRow) == false)
                    {
                        Exit(FAIL_ON_SET_DATA);
                        return;
                    }
                    break;
                case 1:
                    m_ExcelPageToProcess = "Executive Summary";
                    colorCodeForEachRow = null;
                    if (SettingSummaryPage(ref iColumnCnt, ref saRet, ref index, ref colorCodeForEachRow) == false)
                    {
                        Exit(FAIL_ON_SET_DATA);
                        return;
                    }
                    break;
                default:
                    if (SettingData(ref iColumnCnt, ref saRet, ref index) == false)
                    {
                        Exit(FAIL_ON_SET_DATA);
                        return;
                    }
                    // Sized only after SettingData has run, because the override sets m_rowCount.
                    colorCodeForEachRow = new String[m_rowCount];
                    if (PopulateSpreadsheet(iColumnCnt, saRet, colorCodeForEachRow) == false)
                    {
                        Exit(FAIL_ON_POPULATE);
                        return;
                    }
                    if (ConfigureSpreadsheet(iColumnCnt, colorCodeForEachRow) == false)
                    {
                        Exit(FAIL_ON_CONFIG_REPORT);
                        return;
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies the chosen template to a fresh temp file and returns its path. Any failure,
        /// including a throwing SourcePath, is logged and yields null, which InitializeExcel treats
        /// as a failed start.
        /// </summary>
        protected virtual string GetTempFile()
        {
            string tempFile = null;

            try
            {
                string s_fileName = string.Empty;

                if (!LicenseHelper.IsCARTSLCLicensed || !Config.IsRunSLCChecked)// then we load the CART only summary file
                {
                    s_fileName = Path.Combine(this.SourcePath, this.CART_EXCEL_FILE_TEMPLATE);
                }
                else  //CART or SLC summary 
	            {
		            s_fileName = Path.Combine(this.SourcePath, this.CART_SLC_EXCEL_FILE_TEMPLATE);         
	            }

                // Final template choice: without the combined license, or with SLC unchecked, the
                // CART template is used. With SLC checked, the SLC-only template is used when CART
                // is unchecked, and the combined template when both are checked.
                if (LicenseHelper.IsCARTSLCLicensed) // then we potentially need to load something other
                {
                    if (!Config.IsRunSLCChecked) // then we load the CART only summary file
                    {
                        s_fileName = Path.Combine(this.SourcePath, this.CART_EXCEL_FILE_TEMPLATE);
                    }
                    else // checkbox true
                    {
                        if (!Config.IsRunCARTChecked) // then we load the SLC only summary file
                        {
                            s_fileName = Path.Combine(this.SourcePath, this.SLC_EXCEL_FILE_TEMPLATE);
                        }
                        else //CART or SLC summary 
                        {
                            s_fileName = Path.Combine(this.SourcePath, this.CART_SLC_EXCEL_FILE_TEMPLATE);
                        }
                    }
                }
                else // then we load the CART only summary file
                {
                    s_fileName = Path.Combine(this.SourcePath, this.CART_EXCEL_FILE_TEMPLATE); 
                }

                // Target path is the temp path, then TEMP_SUB_DIRECTORY, then the file-name part
                // of m_reportName plus ".xls".
                string s_tempFile = Path.Combine(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY),
                    Path.GetFileName(m_reportName) + EXCEL_EXTENSION);

                // Paths over 218 characters fall back to a name built from the current time in
                // sortable format, with ':' replaced by '_', since ':' cannot appear in a file
                // name. If even that is too long, the thrown exception is caught below and null is
                // returned.
                if (s_tempFile.Length > 218)
                {
                    string s_time = DateTime.Now.ToString("s");
                    s_time = s_time.Replace(':', '_');
                    s_tempFile = Path.Combine(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY), string.Format("CART_{0}", s_time) + EXCEL_EXTENSION);
                    if (s_tempFile.Length > 218)
                    {
                        m_ErrorMessage = string.Format("File path \"{0}\" exceeds the max length {1}!", s_tempFile, 218);
                        throw new Exception(m_ErrorMessage);
                    }
                }

                tempFile = s_tempFile;
                
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory (Path.GetDirectoryName(s_tempFile));
                
                int nCount = 2;
                // An existing file is deleted if possible. If it is locked, the next candidate is
                // "name 2.xls", then "name 3.xls", and so on, until a name is free or can be
                // deleted.
                while (File.Exists(tempFile))
                {
                    try
                    {
                        File.Delete(tempFile);
                        break;
                    }
                    catch
                    {
                    }
                    tempFile = Path.GetDirectoryName(s_tempFile) + Path.DirectorySeparatorChar +
                        Path.GetFileNameWithoutExtension(s_tempFile) + " " + Convert.ToString(nCount) + Path.GetExtension(s_tempFile);
                    nCount++;
                }

                
                File.Copy(s_fileName, tempFile);
                // Resets the copied file's attributes to Normal, clearing any read-only flag taken
                // over from the template.
                File.SetAttributes(tempFile, FileAttributes.Normal);
            }
            catch (Exception ex)
            {
                Logger.Instance().LogEvent(CARTSeverity.Error, "Failed to save excel report. Err Message: {0}", ex.Message);
                return null;
            }

            return tempFile;
        }
        #endregion

        #region Format Excel File
        /// <summary>
        /// Sheet names are the report table names at the same position.
        /// </summary>
        protected string GetSheetName(int index)
        {
            return GenerateReport.Instance.ExcelReportTables[index];
        }

        /// <summary>
        /// Autofits the block from A1 to the cell iColumnCnt letters after A on rowIndex, but only
        /// when maxColumnsCount is above 4. For iColumnCnt = 3 the end cell is D plus rowIndex.
        /// Afterwards each of the first iColumnCnt columns is widened to at least 18.
        /// </summary>
        protected void AutoFitColWidth(int rowIndex, int iColumnCnt, object objRange)
        {
            char cWord = FIRST_COLUMN[0];

            for (int i = 0; i < iColumnCnt; i++)
            {
                // Single-character arithmetic only, so this end column is a plain letter only
                // while it stays within A to Z.
                cWord++;
            }
            String startingCell = FIRST_CELL;
            String endingCell = cWord.ToString() + rowIndex.ToString();

            objRange = GetRange(m_objSheet, startingCell, endingCell);
            if (maxColumnsCount > 4)
            {
                AutoFitColumns(objRange);
            }
            cWord = FIRST_COLUMN[0];

            for (int i = 0; i < iColumnCnt; i++)
            {
                startingCell = cWord.ToString() + "1";
                objRange = GetRange(m_objSheet, startingCell, startingCell);

                // The width is read from row 1 of each column; anything narrower than 18 is raised
                // to 18, and wider columns are written back unchanged.
                double width = (Double)GetColumnWidth(objRange);
                if (width < 18)
                {
                    width = 18;
                }
                SetColumnWidth(objRange, width);
                cWord++;

            }
        }

        /// <summary>
        /// Styles a header row from column A across colCount cells: widths, a fill with palette
        /// index 49, then per cell a font colour over the whole text, centring, and right, bottom
        /// and top borders. The sCell and objRange arguments are overwritten before use.
        /// </summary>
        protected void FormatColHeader(int colCount, int rowIndex, String sCell, object objRange)
        {
            if (colCount > 0)
            {
                string text = string.Empty;
                sCell = FIRST_COLUMN + rowIndex.ToString();
                objRange = GetRange(m_objSheet, sCell, sCell);
              
                AutoFitColWidth(rowIndex, colCount, objRange);
                
                SetColumnHeaderInterior(objRange, colCount, 49);
               
                for (int i = 0; i < colCount; ++i)
                {
                    sCell = (GetColumnName(i + 1)) + rowIndex.ToString();
                    objRange = GetRange(m_objSheet, sCell, sCell);
                    text = (String)GetRangeText(objRange);
                    // The text length is passed as the character count, so the font colour covers
                    // exactly the cell's current text.
                    SetColumnHeaderFont(objRange, text.Length);
                   
                    parameters = new Object[] { Constants.xlCenter };
                    objRange.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, objRange, parameters);
                   
                    Object borders = objRange.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, objRange, null);
                    
                    SetBorderOutline(borders, XlBordersIndex.xlEdgeRight);
                    SetBorderOutline(borders, XlBordersIndex.xlEdgeBottom);
                    SetBorderOutline(borders, XlBordersIndex.xlEdgeTop);
                }
            }
        }

        /// <summary>
        /// Draws all four edges on every cell of the block, one cell at a time, starting at
        /// rowIndex and running for rowCount rows and colCount columns. Each cell costs several COM
        /// calls.
        /// </summary>
        protected void FormatTableCells(int rowIndex, int colCount, int rowCount)
        {
            string sCell = null;
            object objRange = null;
            for (int i = 0; i < colCount; i++)
            {
                for (int j = rowIndex; j < (rowIndex + rowCount); j++)
                {
                    sCell = (GetColumnName(i + 1)) + j.ToString();
                    objRange = GetRange(m_objSheet, sCell, sCell);
                    object borders = objRange.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, objRange, null);
                    SetBorderOutline(borders, XlBordersIndex.xlEdgeRight);
                    SetBorderOutline(borders, XlBordersIndex.xlEdgeLeft);
                    SetBorderOutline(borders, XlBordersIndex.xlEdgeBottom);
                    SetBorderOutline(borders, XlBordersIndex.xlEdgeTop);
                }
            }
        }

        protected void ProcessFirstRow(string columnChar)
        {
            string sCell = columnChar + "1";
            object objRange = GetRange(m_objSheet, sCell, sCell);
            string text = (String)GetRangeText(objRange);

            // The bold prefix runs up to the first '-'; when there is no dash the whole text is
            // bold.
            int semiColon = text.IndexOf('-');
            int length = text.Length;
            if (length == 0)
                return;

            if (semiColon >= 0 && semiColon < length)
            {
                SetRangeBold(objRange, 0, semiColon, true);
            }
            else
            {
                SetRangeBold(objRange, 0, length, true);
            }
        }

        /// <summary>
        /// Bolds the text of the given cell up to its first '-', the same way as ProcessFirstRow,
        /// but for any row and column.
        /// </summary>
        protected void ProcessSecondRow(int rowIndex, string column)
        {
            string sCell = column + rowIndex.ToString();
            object objRange = GetRange(m_objSheet, sCell, sCell);
            string text = (String)GetRangeText(objRange);
            int semiColon = text.IndexOf('-');
            int length = text.Length;
            if (length == 0)
                return;

            if (semiColon < length)
            {
                SetRangeBold(objRange, 0, semiColon, true);
            }
            else
            {
                SetRangeBold(objRange, 0, length, true);
            }
        }

        /// <summary>
        /// Bolds the prefix before the first '-' in column A of the row. It then merges A to K on
        /// that row, sets font size 14 over the text's length and wraps it. Empty text leaves the
        /// row untouched.
        /// </summary>
        protected void ProcessCoverPageDetails(int rowIndex)
        {
            string sCell = "A" + rowIndex.ToString();
            object objRange = GetRange(m_objSheet, sCell, sCell);
            string text = (String)GetRangeText(objRange);
            int length = text.Length;
            int semiColon = text.IndexOf('-');
            int length2 = text.Length;
            if (length2 == 0)
                return;

            if (semiColon < length2)
            {
                SetRangeBold(objRange, 0, semiColon, true);
            }
            else
            {
                SetRangeBold(objRange, 0, length2, true);
            }
            String endingCell = "K" + rowIndex.ToString();
            objRange = GetRange(m_objSheet, sCell, endingCell);

            SetFontSize(objRange, length);
            MergeCells(objRange);
            WrapText(objRange);
        }

        /// <summary>
        /// Works on the single cell in column B of row j. Outside rows 1 and 2, text up to the
        /// first ':' is bolded. Rows tagged "Grey" get a fill with palette index 15, and every row
        /// gets all four borders.
        /// </summary>
        protected void ProcessAllRows(int j, string colour)
        {
            string sCell = "B" + j.ToString();
            object objRange = GetRange(m_objSheet, sCell, sCell);
            string text = (String)GetRangeText(objRange);
            int semiColon;
            int length;
            if (j != 1 && j != 2)
            {
                semiColon = text.IndexOf(':');
                length = text.Length;
                if (length == 0)
                    return;

                if (semiColon < length)
                {
                    SetRangeBold(objRange, 0, semiColon, true);
                }
                else
                {
                    SetRangeBold(objRange, 0, length, true);
                }
            }
            String endingCell = "B" + j.ToString();
            objRange = GetRange(m_objSheet, sCell, endingCell);

            if (colour == "Grey")
            {
                SetColumnHeaderInterior(objRange, 1, 15);
                Object borders = objRange.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, objRange, null);
                SetBorderOutline(borders, XlBordersIndex.xlEdgeRight);
                SetBorderOutline(borders, XlBordersIndex.xlEdgeLeft);
                SetBorderOutline(borders, XlBordersIndex.xlEdgeBottom);
                SetBorderOutline(borders, XlBordersIndex.xlEdgeTop);
            }
            else
            {
                Object borders = objRange.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, objRange, null);
                SetBorderOutline(borders, XlBordersIndex.xlEdgeRight);
                SetBorderOutline(borders, XlBordersIndex.xlEdgeLeft);
                SetBorderOutline(borders, XlBordersIndex.xlEdgeBottom);
                SetBorderOutline(borders, XlBordersIndex.xlEdgeTop);
            }
        }

        /// <summary>
        /// Maps 1 to 11 onto the letters A to K; any other value, including 0 or 12, gives D.
        /// </summary>
        protected string GetExcelColumn(int colIndex)
        {
            string endColumn = "D";
            switch (colIndex)
            {
                case 1:
                    endColumn = FIRST_COLUMN;
                    break;
                case 2:
                    endColumn = SECOND_COLUMN;
                    break;
                case 3:
                    endColumn = THIRD_COLUMN;
                    break;
                case 4:
                    endColumn = FOURTH_COLUMN;
                    break;
                case 5:
                    endColumn = FIFTH_COLUMN;
                    break;
                case 6:
                    endColumn = SIXTH_COLUMN;
                    break;
                case 7:
                    endColumn = SEVENTH_COLUMN;
                    break;
                case 8:
                    endColumn = EIGHTH_COLUMN;
                    break;
                case 9:
                    endColumn = NINETH_COLUMN;
                    break;
                case 10:
                    endColumn = TENTH_COLUMN;
                    break;
                case 11:
                    endColumn = ELEVENTH_COLUMN;
                    break;
                default:
                    endColumn = FOURTH_COLUMN;
                    break;
            }

            return endColumn;
        }

        /// <summary>
        /// Row 0 is treated as row 1. Non-empty text in column A is made bold at fontSize and
        /// merged across to the column given by endColIndex. The row height is then scaled to the
        /// wrapped line count, and the row is centred vertically, and also horizontally on row 1.
        /// </summary>
        protected void ProcessHeaderCells(int rowIndex, int endColIndex, int fontSize)
        {
            if (rowIndex == 0)
            {
                rowIndex++;
            }
            string startingCell = "A" + rowIndex.ToString();
            object objRange = GetRange(m_objSheet, startingCell, startingCell);
            string text = (String)GetRangeText(objRange);
            int length = text.Length;
            if (length == 0)
                return;
            SetRangeBold(objRange, 0, length, true);
            SetFontSize(objRange, length, fontSize);
            string endColumn = GetExcelColumn(endColIndex);
            string endingCell = endColumn + rowIndex.ToString();

            objRange = GetRange(m_objSheet, startingCell, endingCell);
            MergeCells(objRange);
            WrapText(objRange);
            // Estimated wrapped lines at 80 characters each: 170 characters gives 170 / 80 + 1 =
            // 3, so the row height is tripled.
            int numRows = (length / CHARS_PER_ROW) + 1;
            double rowHeight = (double)objRange.GetType().InvokeMember("RowHeight", BindingFlags.GetProperty, null, objRange, null);
            parameters = new Object[] { rowHeight * numRows };
            objRange.GetType().InvokeMember("RowHeight", BindingFlags.SetProperty, null, objRange, parameters);
            parameters = new Object[] { Constants.xlCenter };
            objRange.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty, null, objRange, parameters);
            if (rowIndex == 1)
            {
                parameters = new Object[] { Constants.xlCenter };
                objRange.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, objRange, parameters);
            }
        }

        /// <summary>
        /// Merges a block starting at column A of rowIndex, running through descLength rows to the
        /// column given by endColIndex. For example, row 5, descLength 3 and endColIndex 4 give
        /// A5:D7. The block is wrapped, autofitted, top-aligned and justified.
        /// </summary>
        protected void ProcessDescriptionCells(int rowIndex, int endColIndex, int descLength)
        {
            string startKey = "A" + rowIndex.ToString();
            string endColumn = GetExcelColumn(endColIndex);
            string endKey = endColumn + ((rowIndex + descLength) - 1).ToString();
            object objRange = GetRange(m_objSheet, startKey, endKey);
            MergeCells(objRange);
            WrapText(objRange);
            AutoFitColumns(objRange);
            parameters = new Object[] { Constants.xlTop };
            objRange.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty, null, objRange, parameters);
            parameters = new Object[] { Constants.xlJustify };
            objRange.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, objRange, parameters);
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Create an instance of Excel.
        /// </summary>
        private bool InitializeExcel()
        {
            try
            {
                ReportGenerationProgress(0, "Report Generation");
                // Without a temp copy of the template there is nothing to open, so start-up stops
                // before Excel is created.
                string strTempFile = GetTempFile();
                if (strTempFile == null)
                {
                    return false;
                }

                /*Create a new instance of the Excel application*/
                m_exc = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application");

                if (m_exc == null)
                {
                    MessageBox.Show("Error: Excel could not be started.");
                    return false;
                }

                // Opening the workbook then calling InitWorkSheet generates, saves and opens the
                // entire report inside this try, so any uncaught COM error there also lands in the
                // catch below.
                m_objBooks = GetWorkBooks(m_exc);
                m_objBook = OpenWorkBook(m_objBooks, strTempFile);

                InitWorkSheet(m_objBook);
                return true;
            }
            catch (Exception ex)
            {
                // This message text gets a specific dialog about language settings and the Office
                // language pack; every other error is shown with its own message.
                if (ex.Message.Contains("Old format or invalid type library.") || (ex.InnerException != null && ex.InnerException.Message.Contains("Old format or invalid type library.")))
                {
                    MessageBox.Show("Error starting Excel.\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
                }
                else
                {
                    MessageBox.Show(
                        string.Format("The following error occurred whilst initialising excel: {0}", ex.Message));
                }
                return false;
            }
        }

        private object GetWorkBooks(object excelApp)
        {
            return excelApp.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty,
                    null, excelApp, null);
        }

        /// <summary>
        /// Workbooks.Open takes the file name followed by twelve optional arguments, each passed as
        /// Missing.Value so Excel uses its defaults.
        /// </summary>
        private object OpenWorkBook(object workBooks, string sTempFile)
        {
            parameters = new Object[] {sTempFile,
                                          Missing.Value,Missing.Value,
                                          Missing.Value,Missing.Value,
                                          Missing.Value,Missing.Value,
                                          Missing.Value,Missing.Value,
                                          Missing.Value,Missing.Value,
                                          Missing.Value,Missing.Value };
            object objWorkBook = workBooks.GetType().InvokeMember("Open", BindingFlags.InvokeMethod,
                        null, workBooks, parameters);
            return objWorkBook;
        }

        /// <summary>
        /// Release errors are swallowed, so cleanup keeps going even if one object cannot be
        /// released.
        /// </summary>
        private void RealeaseCOM(object oCOM)
        {
            try
            {
                Marshal.ReleaseComObject(oCOM);
            }
            catch { }
        }
       
        //To Clean temp files created by Excel during the process
        private void CleanTemp()
        {
            // Deletes every file in the temp subfolder except m_reportFilePath. Locked files are
            // skipped, and a missing folder or any listing error is ignored.
            try
            {
                string[] files = Directory.GetFiles(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY));

                foreach (string s in files)
                {
                    if (!s.Equals(m_reportFilePath))
                    {
                        try
                        {
                            File.Delete(s);
                        }
                        catch
                        {
                            // File may be in use elsewhere
                            // if it is in use don't delete it and 
                            // go on to next file.
                        }
                    }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes Excel and then empties the temp folder, ignoring all errors. Exit runs it on a
        /// background thread, and InitWorkSheet runs it directly.
        /// </summary>
        private void Cleanup()
        {
            try
            {
                CloseExcel();
                CleanTemp();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Releases the objects from the inside out: sheet, sheets, workbook, workbooks, then quits
        /// and releases the application. Each field is set to null, so a second call does nothing.
        /// The call returns at once if Excel was never created.
        /// </summary>
        private void CloseExcel()
        {
            if (m_exc == null)
                return;

            if (m_objSheet != null)
            {
                RealeaseCOM(m_objSheet);
                m_objSheet = null;
            }

            if (m_objSheets != null)
            {
                RealeaseCOM(m_objSheets);
                m_objSheets = null;
            }

            if (m_objBook != null)
            {
                try
                {
                    // Close is called with SaveChanges set to false, so edits not already written
                    // by SaveWorkBook are discarded. A failure here still lets the workbook be
                    // released.
                    parameters = new Object[] { false, Missing.Value, Missing.Value };
                    Type objBookType = m_objBook.GetType();
                    objBookType.InvokeMember("Close", BindingFlags.InvokeMethod, null, m_objBook, parameters);
                }
                catch { }
                RealeaseCOM(m_objBook);
                m_objBook = null;
            }
            if (m_objBooks != null)
            {
                RealeaseCOM(m_objBooks);
                m_objBooks = null;
            }
            if (m_exc != null)
            {
                Type objAppType = m_exc.GetType();
                objAppType.InvokeMember("Quit", BindingFlags.InvokeMethod, null, m_exc, null);
                RealeaseCOM(m_exc);

                m_exc = null;
            }
            // Fixed one-second pause after Excel is asked to quit, before CleanTemp runs.
            System.Threading.Thread.Sleep(1000);
        }
        #endregion
    }
}
