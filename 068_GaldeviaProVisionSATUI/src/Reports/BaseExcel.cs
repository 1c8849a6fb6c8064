/*
 * Fills a copied Excel workbook template with report sheets by driving Excel through late-bound
 * COM calls made with reflection. DisplayReport runs InitializeExcel, which copies the template to
 * a temp folder, starts Excel, opens the copy and lets InitWorkSheet walk the table names, naming
 * each worksheet and calling the basic or advanced per-sheet generator. Those generators dispatch
 * by sheet index to virtual Setting, Populate and Configure hooks that derived classes supply. COM
 * objects, row count, colour array and the parameters array are fields shared by all steps.
 * Failures route through Exit, while a finished workbook is saved, Excel closed and the file
 * opened.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Galdevia.ProVision.SAT.Model;


namespace Galdevia.ProVision.SAT.UI.Reports
{
    /// <summary>
    /// Base for report classes: it holds the Excel COM state, the generation loop and the
    /// cell-formatting helpers, while derived classes override SourcePath, SaveWorkBook and the
    /// Setting and Configure hooks that produce each sheet's content.
    /// </summary>
    public class BaseExcel
    {
        #region Protected Data

        /// <summary>
        /// Report name given to the constructor; only its file-name part, taken with
        /// Path.GetFileName, names the temp workbook, with ".xls" appended.
        /// </summary>
        protected string m_reportName = null;
        /// <summary>
        /// Number of rows of saRet that PopulateSpreadsheet writes; the data-sheet case sizes the
        /// colour array from it right after SettingData returns, so it must hold the current
        /// sheet's count by then.
        /// </summary>
        protected int m_rowCount;
        /// <summary>
        /// Path of the final report file; CleanTemp spares a file with exactly this path, and after
        /// a successful run it is opened in the default editor.
        /// </summary>
        protected string m_reportFilePath;
        /// <summary>
        /// Excel application, workbooks collection, workbook, worksheets collection and current
        /// worksheet, held as plain objects and reached only through InvokeMember; CloseExcel
        /// releases them child first and sets each back to null.
        /// </summary>
        protected object m_exc;
        protected object m_objBooks;
        protected object m_objBook;
        protected object m_objSheets;
        protected object m_objSheet;
        /// <summary>
        /// Argument array shared by every helper: each helper assigns a new array, or overwrites
        /// element 0, just before its InvokeMember call, so after any helper call it holds whatever
        /// that helper left in it.
        /// </summary>
        protected object[] parameters;
        protected DataTable dtx;
        protected const int CAT_FONT_SIZE = 13;
        protected const int HEADING2_FONT_SIZE = 10;
        protected const int HEADING3_FONT_SIZE = 9;
        protected const int MAX_EXCEL_ROW = 65536;
        protected const int MAX_EXCEL_COLUMN = 256;

        /// <summary>
        /// Rows sent to Excel per Value2 assignment in PopulateSpreadsheet; each block costs one
        /// COM call instead of one call per cell.
        /// </summary>
        protected const Int32 ROWS_AT_ONCE = 333;
        protected const Int32 CHAR_PER_ROW = 90;
        
        protected const string FIRST_CELL = "A1";
        protected const string SECOND_CELL = "B1";
        protected const string THIRD_CELL = "C1";

        /// <summary>
        /// Characters per line assumed by ProcessHeaderCells when it scales the height of a merged
        /// header row.
        /// </summary>
        protected const Int32 CHARS_PER_ROW = 80;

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

        protected const string STR_FAILED = "Failed!";
        protected const string STR_PASSED = "Passed!";
        private const string EXCEL_EXTENSION = ".xls";

        protected const int MAX_EXCEL_SHEETS = 8;

        /// <summary>
        /// Messages handed to Exit, which passes them on to ExitReport; the step that failed
        /// decides which one is used.
        /// </summary>
        protected const string FAIL_ON_INIT = "Fail to initialize Excel";
        protected const string FAIL_ON_DISPLAY = "Fail to display Excel Report";
        protected const string FAIL_ON_SET_DATA = "Failed to set data in Excel report";
        protected const string FAIL_ON_POPULATE = "Fail to populate Excel report";
        protected const string FAIL_ON_CONFIG_REPORT = "Fail to configure Excel report";

        //All the bits of info displayed in the GUI
        protected DataGridView[] m_reportTable = null;
        /// <summary>
        /// One colour word per output row, filled by PopulateSpreadsheet ("Grey", "Red", "Yellow",
        /// "Blue", "Black" or "NoChange") or by the cover and summary hooks, and then handed to the
        /// Configure hooks.
        /// </summary>
        protected string[] colorCodeForEachRow;
        /// <summary>
        /// Page label set by the document generators just before SettingSummaryAndActionPage, so
        /// the override can tell the summary, action, appendix and basic security pages apart.
        /// </summary>
        protected string m_ExcelPageToProcess;
        protected string m_ErrorMessage;

        /// <summary>
        /// AutoFitColWidth auto-fits its header range only when this exceeds 4; nothing in this
        /// class assigns it.
        /// </summary>
        protected int maxColumnsCount;
        /// <summary>
        /// Sheet index stored by the readAndSave methods so the parameterless ExcelCallback
        /// generators can pass it on.
        /// </summary>
        private int nSheet;
        /// <summary>
        /// True only while InitWorkSheet's sheet loop runs; Exit then just sets m_sheetFailed
        /// instead of starting an asynchronous Cleanup, and the loop skips all later sheets and
        /// cleans up by itself.
        /// </summary>
        private bool m_fillingSheets;
        private bool m_sheetFailed;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the grid array and the report name; Excel is not touched until
        /// DisplayReport.
        /// </summary>
        public BaseExcel(string reportName, DataGridView[] dt)
        {
            m_reportTable = dt;
            m_reportName = reportName;
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Use this method to update the progress of the report
        /// </summary>
        /// <param name="progressValue">The value of progress that will be reported</param>
        /// <param name="progressInfo">Information string on the progress</param>
        public void ReportGenerationProgress(int progressValue, string progressInfo, params object[] args)
        {
            // Does nothing when no handler is attached. progressInfo is a composite format string,
            // so literal braces in it, such as in a table name, have to be doubled or
            // string.Format throws FormatException. Handlers receive a null sender.
            if (ProgressChanged != null)
            {
                string info = string.Format(progressInfo, args);
                ProgressChanged(null, new System.ComponentModel.ProgressChangedEventArgs(progressValue, info));
            }
        }

        /// <summary>
        /// Generate an Excel Spreadsheet Report and display it to the user
        /// for data analysis. 
        /// </summary>
        public bool DisplayReport(bool isAdvanced)
        {
            //Initialize excel
            if (!InitializeExcel(isAdvanced))
            {
                // Every path on which InitializeExcel returns false leaves m_fillingSheets false
                // (its catch resets it), so this Exit starts the asynchronous Cleanup that closes
                // the half-built workbook and the Excel instance.
                Exit(FAIL_ON_INIT);
                return false;
            }

            //Check if Report generation was stopped
            if (GenerateReport.Instance.ReportGenerationStopped)
            {
                // InitializeExcel has already filled every sheet, saved, closed Excel and opened
                // the file, so this only reports a stopped run as false.
                return false;
            }

            return true;
        }

        public void readAndSaveAdvExcelData(int i)
        {
            // Runs the advanced generator for sheet i synchronously through ExcelCallback, then
            // sets the workbook's Saved flag and gives the user control of Excel. Clearing
            // m_objSheet only drops this reference; InitWorkSheet fetches a fresh sheet for the
            // next index.
            nSheet = i;
            new ExcelCallback(GenerateAdvExcelDocument).Invoke();
            parameters = new object[] { true };
            m_objBook.GetType().InvokeMember("Saved",
                                     BindingFlags.SetProperty, null,
                                     m_objBook, parameters);
            parameters = new object[] { true };
            m_exc.GetType().InvokeMember("UserControl",
                                     BindingFlags.SetProperty, null,
                                     m_exc, parameters);
            if (m_objSheet != null)
            {
                m_objSheet = null;
            }
        }

        public void readAndSaveBasicExcelData(int i)
        {
            // Same sequence as readAndSaveAdvExcelData but dispatching to the basic generator;
            // InitWorkSheet picks one of the two through delegateReadAndSaveExcelData.
            nSheet = i;
            new ExcelCallback(GenerateBasicExcelDocument).Invoke();
            parameters = new object[] { true };
            m_objBook.GetType().InvokeMember("Saved",
                                     BindingFlags.SetProperty, null,
                                     m_objBook, parameters);
            parameters = new object[] { true };
            m_exc.GetType().InvokeMember("UserControl",
                                     BindingFlags.SetProperty, null,
                                     m_exc, parameters);
            if (m_objSheet != null)
            {
                m_objSheet = null;
            }
        }

        #endregion

        #region Protected Properties

        protected virtual string SourcePath
        {
            // The base getter throws, so GetTempFile's catch turns that into a null result unless
            // a derived class supplies the template folder.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Template file names joined to SourcePath; the advanced one is chosen only when the
        /// advanced licence is present and isAdvanced is true, the same test InitWorkSheet and
        /// GetSheetName apply.
        /// </summary>
        protected string EXCEL_ADVANCED_TEMPLATE
        {
            get { return @"AdvReportTemp.xls"; }
        }

        protected string EXCEL_BASIC_TEMPLATE
        {
            get { return @"BasicReportTemp.xls"; }
        }

        /// <summary>
        /// Get the specific temp sub directory used to generate the reports.  Can be overridden, if required.
        /// </summary>
        protected virtual string TEMP_SUB_DIRECTORY
        {
            // Relative folder under the user's temp path; GetTempFile creates the report copy
            // there and CleanTemp deletes other files from it, so an override moves both.
            get { return @"PVN\PEV"; }
        }

        #endregion

        #region Protected Virtual Methods

        /// <summary>
        /// Hooks with no base behaviour: a derived class overrides those its sheets reach.
        /// Returning false makes the generator call Exit with a message for the failed stage. A
        /// thrown exception is caught by GenerateAdvExcelDocument or GenerateBasicExcelDocument
        /// instead. m_rowCount is read right after SettingData returns, to size the colour array
        /// and drive PopulateSpreadsheet.
        /// </summary>
        protected virtual bool SettingData(ref int iColumnCnt, 
                                           ref string[,] saRet, ref int index)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Receives the 24-entry colour array by value, so it can fill entries but cannot replace
        /// the array.
        /// </summary>
        protected virtual bool SettingCoverPage(ref int iColumnCnt, ref string[,] saRet, 
                                                ref int index, string[] colorCodeForEachRow)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Receives the colour array by ref after the caller set it to null, so this override has
        /// to allocate it.
        /// </summary>
        protected virtual bool SettingSummaryAndActionPage(ref int iColumnCnt, ref string[,] saRet, 
                                                            ref int index, ref string[] colorCodeForEachRow)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Called only after SettingSummaryAndActionPage succeeds, with the column count and the
        /// colour array that hook produced.
        /// </summary>
        protected virtual bool ConfigureSummaryAndActionPage(int iColumnCnt, string[] colorCodeForEachRow)
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// Writes m_rowCount rows of saRet to the sheet from A1 in blocks and sets each row's
        /// colour as it goes. saRet needs at least m_rowCount rows and two columns, because column
        /// 1 is read for every row whatever iColumnCnt is. colorCodeForEachRow needs at least
        /// m_rowCount entries. With m_rowCount 0 no block runs and it still returns true.
        /// </summary>
        protected virtual bool PopulateSpreadsheet(int iColumnCnt, string[,] saRet, string[] colorCodeForEachRow)
        {
            // Number of blocks is m_rowCount / ROWS_AT_ONCE, rounded up. For example,
            // m_rowCount = 700 gives 700 / 333 = 2 with a remainder of 34, so three blocks.
            int tRows = (m_rowCount / ROWS_AT_ONCE);

            if ((m_rowCount % ROWS_AT_ONCE) != 0)
            {
                tRows++;
            }

            object objRange = null;
            string cellRange = FIRST_CELL;

            for (int row = 0; row < tRows; row++)
            {
                // Block start row: block 0 starts at A1, block 1 at A334, block 2 at A667.
                // GetRange with the same cell twice gives the single top-left cell, which
                // SetRangeData then resizes.
                cellRange = "A" + Convert.ToString(1 + (ROWS_AT_ONCE * row));
                objRange = GetRange(m_objSheet, cellRange, cellRange);
                // The last block may be short: with 700 rows the third block holds 700 - 666 = 34
                // rows, and strArray is sized to match, so the Resize in SetRangeData fits the
                // array exactly.
                int valuesCount = Math.Min(ROWS_AT_ONCE, m_rowCount - (row * ROWS_AT_ONCE));
                string[,] strArray = new string[valuesCount, iColumnCnt];

                for (int n = 0; n < valuesCount; n++)
                {
                    for (int col = 0; col < iColumnCnt; col++)
                    {
                        // The copy and the colour tests run per cell, so a row's colour is
                        // rewritten once for each column with the same result; the tests are
                        // checked in order and the first match wins.
                        strArray[n, col] = saRet[(row * ROWS_AT_ONCE) + n, col];

                        // Empty means exactly "", so a null cell in saRet does not count as empty
                        // here.
                        if (saRet[(row * ROWS_AT_ONCE) + n, 0] == "" && saRet[(row * ROWS_AT_ONCE) + n, 1] == "")//If first and second coloumns are empty then colout it Grey
                        {
                            colorCodeForEachRow[n + (ROWS_AT_ONCE * row)] = "Grey";
                        }

                        else if (saRet[(row * ROWS_AT_ONCE) + n, 1] == "Security Risk Identified")
                        {
                            colorCodeForEachRow[n + (ROWS_AT_ONCE * row)] = "Red";
                        }

                        else if (saRet[(row * ROWS_AT_ONCE) + n, 1] == "No Records")
                        {
                            colorCodeForEachRow[n + (ROWS_AT_ONCE * row)] = "Yellow";
                        }

                        else if (saRet[(row * ROWS_AT_ONCE) + n, 1] == "No Security Risk")
                        {
                            colorCodeForEachRow[n + (ROWS_AT_ONCE * row)] = "Blue";
                        }

                        else if (saRet[(row * ROWS_AT_ONCE) + n, 0] == "Category")
                        {
                            colorCodeForEachRow[n + (ROWS_AT_ONCE * row)] = "Black";
                        }

                        else if (col == 1)
                        {
                            colorCodeForEachRow[n + (ROWS_AT_ONCE * row)] = "NoChange";
                        }
                    }
                }

                // One COM call writes the whole valuesCount × iColumnCnt block.
                SetRangeData(objRange, valuesCount, iColumnCnt, strArray);
            }

            return true;
        }


        /// <summary>
        /// Called after PopulateSpreadsheet with the filled colour array; a derived class applies
        /// the sheet's formatting here.
        /// </summary>
        protected virtual bool ConfigureSpreadsheet(int iColumnCnt, string[] colorCodeForEachRow)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// InitWorkSheet calls this only after every sheet succeeded and before Cleanup, which
        /// closes the workbook without saving; the base version throws, and InitializeExcel's catch
        /// reports that in a message box.
        /// </summary>
        protected virtual void SaveWorkBook()
        {
            throw new NotImplementedException();
        }


        #endregion
        /// <summary>
        /// Spreadsheet manipulation methods 
        /// </summary>
        #region Protected Utils

        protected void AutoFitColumns(object objRange)
        {
            // Gets the range's Columns collection and calls AutoFit on it, sizing each spanned
            // column to its contents.
            object objColumns = objRange.GetType().InvokeMember("Columns",
                                        BindingFlags.GetProperty, null,
                                        objRange, null);

            objColumns.GetType().InvokeMember("AutoFit",
                                       BindingFlags.InvokeMethod, null,
                                       objColumns, null);
        }

        protected void SetBorderOutline(object borders, Microsoft.Office.Interop.Excel.XlBordersIndex ind)
        {
            // Selects one edge through Borders.Item, then reuses the same array with element 0
            // replaced to set that edge's LineStyle to continuous.
            parameters = new object[] { ind };
            object border = borders.GetType().InvokeMember("Item",
                                            BindingFlags.GetProperty, null,
                                            borders, parameters);

            parameters[0] = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            border.GetType().InvokeMember("LineStyle",
                                       BindingFlags.SetProperty, null,
                                       border, parameters);

        }

        /// <summary>
        /// Fills the row of colCount cells starting at objRange's top-left cell with the given
        /// palette ColorIndex; callers in this class pass 49 for table headers and 15 for grey
        /// rows.
        /// </summary>
        protected void SetColumnHeaderInterior(object objRange, int colCount, int color)
        {
            parameters = new object[] { 1, colCount };        //Resize 1 * colCount to cover all the column header
            objRange = objRange.GetType().InvokeMember("Resize",
                                        BindingFlags.GetProperty, null,
                                        objRange, parameters);
            object interior = objRange.GetType().InvokeMember("Interior",
                                            BindingFlags.GetProperty, null,
                                            objRange, null);

            //Fill the range with 'color'
            parameters = new object[] { color };
            interior.GetType().InvokeMember("ColorIndex",
                                     BindingFlags.SetProperty, null,
                                     interior, parameters);
        }

        /// <summary>
        /// Sets the font ColorIndex of the first colCount characters; FormatColHeader passes the
        /// cell text length as colCount, so the whole text is coloured.
        /// </summary>
        protected void SetColumnHeaderFont(object objRange, int colCount)
        {
            parameters = new object[] { 1, colCount };
            objRange = objRange.GetType().InvokeMember("Characters",
                                        BindingFlags.GetProperty, null,
                                        objRange, parameters);
            object font = objRange.GetType().InvokeMember("Font",
                                            BindingFlags.GetProperty, null,
                                            objRange, null);

            //Color the header font 'white'
            //WhiteSmoke is '2'                          
            parameters = new object[] { 2 };
            font.GetType().InvokeMember("ColorIndex",
                                     BindingFlags.SetProperty, null,
                                     font, parameters);
        }

        /// <summary>
        /// colCount is used as a character count for Characters; this overload fixes the size at
        /// 14, while the overload below takes the size as fontValue.
        /// </summary>
        protected void SetFontSize(object objRange, int colCount)
        {
            parameters = new object[] { 1, colCount };
            objRange = objRange.GetType().InvokeMember("Characters",
                                        BindingFlags.GetProperty, null,
                                        objRange, parameters);
            object objFont = objRange.GetType().InvokeMember("Font",
                                            BindingFlags.GetProperty, null,
                                            objRange, null);

            //Set Font size 
            parameters = new object[] { 14 };
            objFont.GetType().InvokeMember("Size",
                                     BindingFlags.SetProperty, null,
                                     objFont, parameters);
        }

        protected void SetFontSize(object objRange, int colCount, int fontValue)
        {
            parameters = new object[] { 1, colCount };
            objRange = objRange.GetType().InvokeMember("Characters",
                                        BindingFlags.GetProperty, null,
                                        objRange, parameters);
            object objFont = objRange.GetType().InvokeMember("Font",
                                            BindingFlags.GetProperty, null,
                                            objRange, null);

            //Set Font size 
            parameters = new object[] { fontValue };
            objFont.GetType().InvokeMember("Size",
                                     BindingFlags.SetProperty, null,
                                     objFont, parameters);
        }


        /// <summary>
        /// Resizes from the start cell to rows × columns and assigns the 2-D array to Value2 in one
        /// call; PopulateSpreadsheet sizes the array to exactly these dimensions.
        /// </summary>
        protected void SetRangeData(object startRange, Int32 rows, Int32 columns,
                                    string[,] saRetE)
        {
            parameters = new object[] { rows, columns };
            startRange = startRange.GetType().InvokeMember("Resize",
                                             BindingFlags.GetProperty, null,
                                             startRange, parameters);

            parameters = new object[] { saRetE };
            startRange.GetType().InvokeMember("Value2",
                                     BindingFlags.SetProperty, null,
                                     startRange, parameters);
        }

        /// <summary>
        /// Range with two corner cells: passing the same address twice yields a single cell, while
        /// A1 and D7 yield the block between them.
        /// </summary>
        protected object GetRange(object objSheet, object param1, object param2)
        {
            parameters = new object[] { param1, param2 };
            object objRange = objSheet.GetType().InvokeMember("Range",
                                          BindingFlags.GetProperty, null,
                                          objSheet, parameters);
            return objRange;
        }

        protected void WrapText(object objRange)
        {
            parameters = new object[] { true };
            objRange.GetType().InvokeMember("WrapText",
                                     BindingFlags.SetProperty, null,
                                     objRange, parameters);
        }

        protected void MergeCells(object objRange)
        {
            parameters = new object[] { true };
            objRange.GetType().InvokeMember("MergeCells",
                                     BindingFlags.SetProperty, null,
                                     objRange, parameters);
        }

        /// <summary>
        /// Returns the displayed text of the range; callers cast it to string and read its Length.
        /// </summary>
        protected object GetRangeText(object objRange)
        {
            return objRange.GetType().InvokeMember("Text",
                                      BindingFlags.GetProperty, null,
                                      objRange, null);
        }

        /// <summary>
        /// Passes startIndex and endIndex unchanged as the two arguments of Characters, which Excel
        /// reads as a start position and a character count, then sets Bold on that span's font. For
        /// "Information now - 2:44:01 PM" ProcessFirstRow passes the dash position 16 as the count.
        /// </summary>
        protected void SetRangeBold(object objRange, object startIndex, object endIndex, object bold)
        {
            parameters = new object[] { startIndex, endIndex };
            object characters = objRange.GetType().InvokeMember("Characters",
                                               BindingFlags.GetProperty, null,
                                               objRange, parameters);
            object font = characters.GetType().InvokeMember("Font",
                                             BindingFlags.GetProperty, null,
                                             characters, null);
            parameters = new object[] { bold };
            font.GetType().InvokeMember("Bold",
                                     BindingFlags.SetProperty, null,
                                     font, parameters);
        }

        protected object GetColumnWidth(object objRange)
        {
            return objRange.GetType().InvokeMember("ColumnWidth",
                                      BindingFlags.GetProperty, null,
                                      objRange, null);
        }

        /// <summary>
        /// Returns whatever the property-set InvokeMember returns; callers ignore it.
        /// </summary>
        protected object SetColumnWidth(object objRange, object param)
        {
            parameters = new object[] { param };
            return objRange.GetType().InvokeMember("ColumnWidth",
                                     BindingFlags.SetProperty, null,
                                     objRange, parameters);
        }

        #endregion
        #region Private Methods

        protected virtual void GenerateAdvExcelDocument()
        {

            try
            {
                // Any exception from the document build, including the NotImplementedException of
                // a hook left without an override, becomes a ReportGenerationError text and an
                // Exit; inside the sheet loop that Exit only marks the sheet as failed.
                DoGenerateAdvExcelDocument(nSheet);
            }

            catch (Exception e)
            {
                GenerateReport.Instance.ReportGenerationError = 
                String.Format("Cannot open excel file.\n Err Message: {0}", e.Message);
                Exit(FAIL_ON_DISPLAY);
            }

        }

        protected virtual void GenerateBasicExcelDocument()
        {

            try
            {
                // Same handling as GenerateAdvExcelDocument, but for the basic document build.
                DoGenerateBasicExcelDocument(nSheet);
            }

            catch (Exception e)
            {
                GenerateReport.Instance.ReportGenerationError =
                String.Format("Cannot open excel file.\n Err Message: {0}", e.Message);
                Exit(FAIL_ON_DISPLAY);
            }

        }


        /// <summary>
        /// Worksheets.Item is 1-based here, so InitWorkSheet passes i + 1 for table i; the template
        /// must already hold a sheet for each table name.
        /// </summary>
        protected object GetWorkSheet(object objSheets, int index)
        {
            parameters = new object[] { index };
            return objSheets.GetType().InvokeMember("Item",
                                                    BindingFlags.GetProperty, null,
                                                    objSheets, parameters);
        }

        protected void SetWorkSheetName(object objSheet, string name)
        {
            parameters = new object[] { name };
            objSheet.GetType().InvokeMember("Name",
                                                     BindingFlags.SetProperty, null,
                                                     objSheet, parameters);
        }

        protected virtual void InitWorkSheet(object objBook, bool isAdvanced)
        {
            // Runs the whole report: it clears the audit action rows left from an earlier run,
            // picks the advanced or basic table list and per-sheet method, and fills one worksheet
            // per table name. On success it then saves, closes Excel and opens the file. The
            // culture's TextInfo title-cases table names for progress text, so "SYSTEM INFO"
            // becomes "System Info".
            TextInfo cultureInfo = Thread.CurrentThread.CurrentCulture.TextInfo;

            //Before generating the basic/advanced reports for the selected sub working sheets could be of different size from the current reports.
            //Clear the audit action table to get rid of all previous reports actions and load the current actions.
            CMTables.ReportData.AuditActions.Rows.Clear();

            m_objSheets = objBook.GetType().InvokeMember("Worksheets",
                                                BindingFlags.GetProperty, null,
                                                objBook, null);

            delegateReadAndSaveExcelData readAndSaveExcelData;
            string[] tableNames;

            //check whether progress is advanced or not
            if (SATLicenseHelper.IsSATAdvancedLicensed && isAdvanced)
            {
                //generate delegate for readAndSaveAdvExcelData method
                readAndSaveExcelData = new delegateReadAndSaveExcelData(readAndSaveAdvExcelData);

                // Copies the table names so the loop works on its own array.
                tableNames = new string[GenerateReport.Instance.AdvancedReportTables.Length];
                GenerateReport.Instance.AdvancedReportTables.CopyTo(tableNames, 0);
            }
            else
            {
                //generate delegate for readAndSaveBasicExcelData method
                readAndSaveExcelData = new delegateReadAndSaveExcelData(readAndSaveBasicExcelData);

                tableNames = new string[GenerateReport.Instance.BasicReportTables.Length];
                GenerateReport.Instance.BasicReportTables.CopyTo(tableNames, 0);
            }

            // Set before the loop so any Exit during a sheet only flags m_sheetFailed; it is
            // cleared after the loop so later Exits clean up asynchronously.
            m_fillingSheets = true;
            m_sheetFailed = false;
            for (int i = 0; i < tableNames.Length; i ++)
            {
                // A stop request or a failed sheet makes every later iteration skip its work, but
                // the loop still runs to the end of the array.
                if (GenerateReport.Instance.ReportGenerationStopped is false && !m_sheetFailed)
                {
                    // The progress value is the sheet index, counting up from 0; the table count
                    // itself is reported with "Finished" after the loop.
                    ReportGenerationProgress(i, cultureInfo.ToTitleCase(tableNames[i].ToLower()));

                    m_objSheet = GetWorkSheet(m_objSheets,
                                              i + 1);

                    SetWorkSheetName(m_objSheet, GetSheetName(i, isAdvanced));

                    // parameters still holds the one-element array SetWorkSheetName just built, so
                    // the workbook Title is set to this sheet's name, and the last sheet processed
                    // leaves its name as the title.
                    m_objBook.GetType().InvokeMember("Title",
                                         BindingFlags.SetProperty, null,
                                         m_objBook, parameters);

                    readAndSaveExcelData(i);

                    if (GenerateReport.Instance.ReportGenerationStopped is true && i + 1 > tableNames.Length)
                    {
                        GenerateReport.Instance.ReportGenerationStopped = false;
                    }
                }
            }

            m_fillingSheets = false;

            // SaveWorkBook runs before Cleanup because Cleanup closes the workbook with
            // SaveChanges false and quits Excel; the file at m_reportFilePath is opened only after
            // that.
            if (GenerateReport.Instance.ReportGenerationStopped is false && !m_sheetFailed)
            {
                ReportGenerationProgress(tableNames.Length, "Finished");
                SaveWorkBook();
                Cleanup();
                Galdevia.ProVision.Common.CommonUI.WindowHelper.OpenFileInDefaultEditor(this.m_reportFilePath);
            }
            else
            {
                // A stopped run or a failed sheet still closes Excel and clears the temp folder,
                // but nothing is saved.
                Cleanup();
            }
            
        }

        protected void SetWorkBookCaption(object objBook, object caption)
        {
            // Sets the caption of the workbook's first window, Windows.Item(1).
            object objWinds = objBook.GetType().InvokeMember("Windows",
                               BindingFlags.GetProperty, null,
                               objBook, null);
            parameters = new object[] { 1 };
            object objWind = objWinds.GetType().InvokeMember("Item",
                                BindingFlags.GetProperty, null,
                                objWinds, parameters);
            parameters = new object[] { caption };
            objWind.GetType().InvokeMember("Caption",
                                         BindingFlags.SetProperty, null,
                                         objWind, parameters);
        }

        protected string GetColumnName(int iColumnId)
        {
            // Turns a 1-based column number into letters by counting. chrMod and chrDiv start one
            // before 'A'; chrMod steps once per column and wraps from 'Z' to 'A' while chrDiv
            // steps up. 1 gives "A", 26 gives "Z", 27 gives "AA", 52 gives "AZ" and 53 gives "BA";
            // 0 gives the character before 'A'.
            Char chrMod;
            Char chrDiv;

            chrMod = Char.Parse(FIRST_COLUMN);
            chrDiv = Char.Parse(FIRST_COLUMN);

            chrMod--;
            chrDiv--;

            //get the mod for a-z
            for (int i = 0; i < iColumnId; i++)
            {
                if (chrMod == 'Z')
                {
                    chrDiv++;
                    chrMod = Char.Parse(FIRST_COLUMN); ;
                }
                else
                {
                    chrMod++;
                }
            }
            //get a combination of mods and divs to determin the column name
            if (chrDiv >= Char.Parse(FIRST_COLUMN))
            {

                return chrDiv.ToString() + chrMod.ToString();
            }
            else
            {
                return chrMod.ToString();
            }
        }

        /// <summary>
        /// Reports the error and closes the application without prompting. Outside the sheet loop
        /// the cleanup runs on a thread-pool thread, so this method returns before the application
        /// has closed; inside the loop the loop itself cleans up after the current sheet.
        /// </summary>
        protected void Exit(string errorMsg)
        {
            // Both steps are guarded, so Exit works even when Excel never started or the workbook
            // never opened. Setting Saved to true means closing the workbook later does not prompt
            // to save.
            if (m_exc != null && m_objBook != null)
            {
                parameters = new object[] { true };
                m_objBook.GetType().InvokeMember("Saved",
                                         BindingFlags.SetProperty, null,
                                         m_objBook, parameters);
            }

            if (m_exc != null)
            {
                parameters = new object[] { false };
                m_exc.GetType().InvokeMember("UserControl",
                                         BindingFlags.SetProperty, null,
                                         m_exc, parameters);
            }

            //send back a copy of the error message
            ExitReport(errorMsg);

            // Inside the sheet loop no cleanup starts here: the flag makes the loop skip the
            // remaining sheets and call Cleanup itself, so Excel is not closed while a sheet is
            // still being written.
            if (m_fillingSheets)
            {
                m_sheetFailed = true;
                return;
            }

            //This method may take some time to complete. Start the Cleanup asynchronously.
            new ExcelCallback(Cleanup).BeginInvoke(null, null);
        }

        /// <summary>
        /// Receives each Exit message; it is empty here, and a derived class can override it to
        /// pass the message on.
        /// </summary>
        protected virtual void ExitReport(string errorMsg)
        {
        }


        #endregion Private Methods

        #region Virtual Functions

        /// <summary>
        /// Generate the excel content based on the 
        /// requested options.  Populate Cover Page
        /// and n pages of data (as per user data requests)
        /// </summary>
        protected virtual void DoGenerateAdvExcelDocument(int index)
        {
            // Dispatches on sheet index: 0 is the cover page, 1, 12 and 13 are summary-style pages
            // that share one hook pair, and every other index is a data sheet. index is passed by
            // ref, but only this local copy can change. Each failing hook ends the sheet with Exit
            // and a message naming the failed stage.
            int iColumnCnt = 0;
            string[,] saRet = null;

            switch (index)
            {
                case 0:
                    // The cover page always gets a 24-entry colour array, which SettingCoverPage
                    // fills in place; no Configure hook runs for this page.
                    colorCodeForEachRow = new string[24];

                    if (!SettingCoverPage(ref iColumnCnt, ref saRet, ref index, colorCodeForEachRow))
                    {
                        Exit(FAIL_ON_SET_DATA);
                        return;
                    }
                    break;

                case 1:
                case 12:
                case 13:

                    if (index == 1)
                    {
                        m_ExcelPageToProcess = "Executive Summary";
                    }
                    else if (index == 12)
                    {
                        m_ExcelPageToProcess = "Action";
                    }
                    else if (index == 13)
                    {
                        m_ExcelPageToProcess = "Appendix A";
                    }

                    // Reset to null so the previous sheet's array is not carried over;
                    // SettingSummaryAndActionPage allocates the new one through the ref argument.
                    colorCodeForEachRow = null;
                    if (!SettingSummaryAndActionPage(ref iColumnCnt, ref saRet, ref index, ref colorCodeForEachRow))
                    {
                        Exit(FAIL_ON_SET_DATA);
                        return;
                    }

                    if (!ConfigureSummaryAndActionPage(iColumnCnt, colorCodeForEachRow))
                    {
                        Exit(FAIL_ON_CONFIG_REPORT);
                        return;
                    }
                    break;


                default:
                    // SettingData must leave m_rowCount and saRet consistent, since the next lines
                    // size the colour array from m_rowCount and PopulateSpreadsheet reads that
                    // many rows of saRet.
                    if (!SettingData(ref iColumnCnt, ref saRet, ref index))
                    {
                        Exit(FAIL_ON_SET_DATA);
                        return;
                    }

                    colorCodeForEachRow = new string[m_rowCount + 1];
                    //It is observed that the m_rowCount is 2n+1 where n is rows of data for a sheet
                    //Adding +1 for color code, as max index accessed can be m_rowCount(due to 2n+1) - 333 + 333
                    //Or, it will be m_rowCount + 1 if the difference is 333, in which case m_rowCount/333 rowcout will
                    //be divisible exactly by 333 and will add one last time
                    //so basically, cons of adding +1 is negligible, and solves the array index out of range.


                    if (!PopulateSpreadsheet(iColumnCnt, saRet, colorCodeForEachRow))
                    {
                        Exit(FAIL_ON_POPULATE);
                        return;
                    }

                    if (!ConfigureSpreadsheet(iColumnCnt, colorCodeForEachRow))
                    {
                        Exit(FAIL_ON_CONFIG_REPORT);
                        return;
                    }
                    break;
            }

            return;
        }

        /// <summary>
        /// Generate the excel content based on the 
        /// requested options.  Populate Cover Page
        /// and n pages of data (as per user data requests)
        /// </summary>
        protected virtual void DoGenerateBasicExcelDocument(int index)
        {
            // Basic reports have two pages: index 0 is the cover page and index 1 the "Security
            // Report" page; any other index writes nothing and raises no error.
            int iColumnCnt = 0;
            string[,] saRet = null;

            if (index == 0)
            {
                colorCodeForEachRow = new string[24];
                if (!SettingCoverPage(ref iColumnCnt, ref saRet, ref index, colorCodeForEachRow))
                {
                    Exit(FAIL_ON_SET_DATA);
                    return;
                }
            }
            else if (index == 1)
            {
                m_ExcelPageToProcess = "Security Report";
                colorCodeForEachRow = null;
                if (!SettingSummaryAndActionPage(ref iColumnCnt, ref saRet, ref index, ref colorCodeForEachRow))
                {
                    Exit(FAIL_ON_SET_DATA);
                    return;
                }

                if (!ConfigureSummaryAndActionPage(iColumnCnt, colorCodeForEachRow))
                {
                    Exit(FAIL_ON_CONFIG_REPORT);
                    return;
                }
            }
        }

        /// <summary>
        /// Copy the Excel Report template into a new temp
        /// directory.  This will be populated with data from
        /// SAT and then will be opened in Excel to show to 
        /// the User
        /// </summary>
        /// <returns>Temp file</returns>
        protected virtual string GetTempFile(bool isAdvanced)
        {
            // Copies the chosen template to <temp>\<TEMP_SUB_DIRECTORY>\<report name>.xls and
            // returns that path. When any step throws, including a SourcePath without an override,
            // it records ReportGenerationError and returns null.
            string tempFile = null;
            try
            {
                string source = (SATLicenseHelper.IsSATAdvancedLicensed && isAdvanced) ? 
                    Path.Combine(SourcePath, EXCEL_ADVANCED_TEMPLATE) : 
                    Path.Combine(SourcePath, EXCEL_BASIC_TEMPLATE);
                // Path.GetFileName drops any directory part of m_reportName, so only its last
                // segment names the copy.
                string reportFile = Path.Combine(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY), 
                                                 Path.GetFileName(m_reportName) + EXCEL_EXTENSION);
                tempFile = reportFile;
                Directory.CreateDirectory(Path.GetDirectoryName(reportFile));
                int fileNumber = 2;
                // An existing copy is deleted and its name reused. If the delete fails, for
                // example because the file is open, the next try is "<name> 2.xls", then "<name>
                // 3.xls", and so on until a name is free or deletable.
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
                    tempFile = Path.GetDirectoryName(reportFile) + Path.DirectorySeparatorChar.ToString() +
                               Path.GetFileNameWithoutExtension(reportFile) + " " +
                               Convert.ToString(fileNumber) + Path.GetExtension(reportFile);
                    fileNumber++;
                }
                File.Copy(source, tempFile);
                // Setting Normal clears attributes such as read-only that were copied over from
                // the template.
                File.SetAttributes(tempFile, FileAttributes.Normal);
            }
            catch (Exception ex)
            {
                GenerateReport.Instance.ReportGenerationError = string.Format("Failed to save excel report. Err Message: {0}", ex.Message);
                return null;
            }
            return tempFile;
        }

        protected string GetSheetName(int index, bool isAdvanced)
        {
            // Sheet names come from the same list InitWorkSheet iterates, chosen by the same
            // licence-and-flag test, so index i names the sheet filled for table i.
            if (SATLicenseHelper.IsSATAdvancedLicensed && isAdvanced)
            {
                return GenerateReport.Instance.AdvancedReportTables[index];
            }
            else
            {
                return GenerateReport.Instance.BasicReportTables[index];
            }
        }

        protected void AutoFitColWidth(int rowIndex, int iColumnCnt, object objRange)
        {
            // Builds the range from A1 to the column iColumnCnt letters after A on row rowIndex,
            // so iColumnCnt 3 gives A1:D<rowIndex>, and auto-fits it only when maxColumnsCount is
            // over 4. Each of the first iColumnCnt columns then gets a width of at least 18,
            // measured at row 1.
            char c = Char.Parse(FIRST_COLUMN);

            for (int i = 0; i < iColumnCnt; i++)
            {
                c++;
            }
            string col1 = FIRST_CELL;
            string col2 = c.ToString() + rowIndex.ToString();

            objRange = GetRange(m_objSheet, col1, col2);
            if (maxColumnsCount > 4)
            {
                AutoFitColumns(objRange);
            }
            c = Char.Parse(FIRST_COLUMN);

            for (int i = 0; i < iColumnCnt; i++)
            {
                col1 = c.ToString() + "1";

                objRange = GetRange(m_objSheet, col1, col1);
                // ColumnWidth is read back as a double; widths under 18 are raised to 18, and
                // wider ones are written back unchanged.
                double colwidth = (double)GetColumnWidth(objRange);

                if (colwidth < 18)
                {
                    colwidth = 18;
                }
                SetColumnWidth(objRange, colwidth);
                c++;
            }
        }

        protected void FormatColHeader(int colCount, int rowIndex, string sCell, object objRange)
        {
            // Formats header row rowIndex across colCount columns from A. Widths come first, then
            // one ColorIndex 49 fill over the whole row, then each cell's text font, centring and
            // right, bottom and top borders. The sCell and objRange arguments are overwritten
            // before use, and colCount 0 does nothing.
            if (colCount > 0)
            {
                string s = string.Empty;

                sCell = "A" + rowIndex.ToString();
                objRange = GetRange(m_objSheet, sCell, sCell);

                //Adjust Column Widths
                AutoFitColWidth(rowIndex, colCount, objRange);

                //Format the Column Header
                SetColumnHeaderInterior(objRange, colCount, 49);
                for (int i = 0; i < colCount; i++)
                {
                    sCell = GetColumnName(i + 1) + rowIndex.ToString();
                    objRange = GetRange(m_objSheet, sCell, sCell);
                    s = (string)GetRangeText(objRange);          //ex: text will be Unit-17

                    // Colours exactly as many characters as the header text has; an empty header
                    // passes 0.
                    SetColumnHeaderFont(objRange, s.Length);

                    parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlCenter };
                    objRange.GetType().InvokeMember("HorizontalAlignment",
                                             BindingFlags.SetProperty, null,
                                             objRange, parameters);
                    object borders = objRange.GetType().InvokeMember("Borders",
                                                   BindingFlags.GetProperty, null, objRange, null);
                    SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight);
                    SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom);
                    SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop);
                }
            }
        }

        protected void FormatTableCells(int rowIndex, int colCount, int rowCount)
        {
            // Gives every cell in colCount columns from A and rowCount rows from rowIndex a
            // continuous border on all four edges, one cell at a time, so the COM calls grow with
            // colCount × rowCount; rowCount 0 draws nothing.
            string cellRange = null;
            object objRange = null;
            object objBorders = null;

            for (int i = 0; i < colCount; i++)
            {
                for (int j = rowIndex; j < (rowIndex + rowCount); j++)
                {
                    cellRange = GetColumnName(i + 1) + j.ToString();
                    objRange = GetRange(m_objSheet, cellRange, cellRange);

                    objBorders = objRange.GetType().InvokeMember("Borders",
                                                   BindingFlags.GetProperty, null,
                                                   objRange, null);
                    SetBorderOutline(objBorders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight);
                    SetBorderOutline(objBorders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft);
                    SetBorderOutline(objBorders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom);
                    SetBorderOutline(objBorders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop);
                }
            }
        }

        protected void ProcessFirstRow(string columnChar)
        {
            // Reads row 1 of the given column, bolds the text before the first '-', or all of it
            // when there is none, and centres it horizontally; an empty cell is left untouched.
            string cellRange;
            object objRange = null;
            cellRange = columnChar + "1";
            objRange = GetRange(m_objSheet, cellRange, cellRange);
            string cellText = (string)GetRangeText(objRange);       //ex: Information now - 2:44:01 PM

            int indexOfDashSymbol = cellText.IndexOf('-');
            int TotalTextLength = cellText.Length;
            if (TotalTextLength != 0)
            {
                if (indexOfDashSymbol >= 0)
                {
                    SetRangeBold(objRange, 0, indexOfDashSymbol, true);    //Just bolding Information now
                }
                else
                {
                    SetRangeBold(objRange, 0, TotalTextLength, true);      //when no '-' is there in the cell text
                }

                parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlCenter };
                objRange.GetType().InvokeMember("HorizontalAlignment",
                                         BindingFlags.SetProperty, null,
                                         objRange, parameters);
            }
        }

        protected void ProcessSecondRow(int rowIndex, string column)
        {
            // Applies the same bolding rule as ProcessFirstRow to any row and column, without
            // centring.
            string cellRange;
            object objRange = null;
            cellRange = column + rowIndex.ToString();
            objRange = GetRange(m_objSheet, cellRange, cellRange);
            string cellText = (string)GetRangeText(objRange);

            int indexOfAtSymbol = cellText.IndexOf('-');
            int TotalTextLength = cellText.Length;
            if (TotalTextLength != 0)
            {
                if (indexOfAtSymbol >= 0)
                {
                    SetRangeBold(objRange, 0, indexOfAtSymbol, true);
                }
                else
                {
                    SetRangeBold(objRange, 0, TotalTextLength, true);      //when no '-' is there in the cell text
                }
            }
        }

        protected void ProcessCoverPageDetails(int rowIndex)
        {
            // For a non-empty cell in column A, bolds up to the first '-'. It then merges A
            // through K on that row, sets the first TextLength characters to size 14 through the
            // fixed-size SetFontSize overload, and wraps the text.
            string cellRange;
            string column2;
            object objRange = null;
            cellRange = "A" + rowIndex.ToString();
            objRange = GetRange(m_objSheet, cellRange, cellRange);
            string cellText = (string)GetRangeText(objRange);
            int TextLength = cellText.Length;

            int indexOfDashSymbol = cellText.IndexOf('-');
            int TotalTextLength = cellText.Length;
            if (TotalTextLength == 0)
            {
                return;
            }
            else
            {
                if (indexOfDashSymbol >= 0)
                {
                    SetRangeBold(objRange, 0, indexOfDashSymbol, true);
                }
                else
                {
                    SetRangeBold(objRange, 0, TotalTextLength, true);      //when no '-' is there in the cell text
                }
                column2 = "K" + rowIndex.ToString();
                objRange = GetRange(m_objSheet, cellRange, column2);
                SetFontSize(objRange, TextLength);
                MergeCells(objRange);
                WrapText(objRange);
            }
        }
        // Used to make text bold from 0 to ':'
        protected void ProcessAllRows(int j, string colour)
        {
            string cellRange;
            string column2;
            object objRange = null;
            cellRange = "B" + j.ToString();
            objRange = GetRange(m_objSheet, cellRange, cellRange);
            string cellText = (string)GetRangeText(objRange);
            int TextLength;
            int indexOfColonSymbol;
            int TotalTextLength;

            // Rows 1 and 2 skip both the bolding and the empty-text check, so they get borders
            // even when empty; other rows return without borders when their text is empty.
            if (j == 1 || j == 2)
            {
                //do nothing
            }
            else
            {
                TextLength = cellText.Length;
                indexOfColonSymbol = cellText.IndexOf(':');
                TotalTextLength = cellText.Length;
                if (TotalTextLength == 0)
                {
                    return;
                }
                else
                {
                    if (indexOfColonSymbol >= 0)
                    {
                        SetRangeBold(objRange, 0, indexOfColonSymbol, true);
                    }
                    else
                    {
                        SetRangeBold(objRange, 0, TotalTextLength, true);      //when no ':' is there in the cell text
                    }
                }
            }
            // column2 equals cellRange, so the range is again the single B cell. Grey rows get
            // fill index 15 plus borders, and every other colour gets only the four borders.
            column2 = "B" + j.ToString();
            objRange = GetRange(m_objSheet, cellRange, column2);
            if (colour == "Grey")
            {
                SetColumnHeaderInterior(objRange, 1, 15);

                object borders = objRange.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, objRange, null);
                SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight);
                SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft);
                SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom);
                SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop);
            }
            else
            {
                object borders = objRange.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, objRange, null);
                SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight);
                SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft);
                SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom);
                SetBorderOutline(borders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop);
            }
        }


        protected string GetExcelColumn(int colIndex)
        {
            // Maps 1 to 11 onto the letters A to K through the column constants; any other value,
            // including 0 and 12, gives "D".
            string column = "D";
            switch (colIndex)
            {
                case 1://ref:code analysis
                    column = FIRST_COLUMN;
                    break;
                case 2://ref:code analysis
                    column = SECOND_COLUMN;
                    break;
                case 3://ref:code analysis
                    column = THIRD_COLUMN;
                    break;
                case 4://ref:code analysis
                    column = FOURTH_COLUMN;
                    break;
                case 5://ref:code analysis
                    column = FIFTH_COLUMN;
                    break;
                case 6://ref:code analysis
                    column = SIXTH_COLUMN;
                    break;
                case 7://ref:code analysis
                    column = SEVENTH_COLUMN;
                    break;
                case 8://ref:code analysis
                    column = EIGHTH_COLUMN;
                    break;
                case 9://ref:code analysis
                    column = NINETH_COLUMN;
                    break;
                case 10://ref:code analysis
                    column = TENTH_COLUMN;
                    break;
                case 11:
                    column = ELEVENTH_COLUMN;
                    break;
                default:
                    column = FOURTH_COLUMN;
                    break;
            }
            return column;
        }

        protected int GetExcelRowsRequiredForText(string textValue, string category)
        {
            // Estimates rows for a text as its length divided by the category's characters per
            // row, with integer division, plus one: 170 characters at 80 per row give 2 + 1 = 3.
            // Any exception gives 2, such as a category key absent from
            // DictExcelCategoryCharsPerRow, a null text or category, or a zero divisor.
            int calRows;
            try
            {
                int charsPerRow = GenerateReport.Instance.DictExcelCategoryCharsPerRow[category.ToUpper()];
                double d;
                d = Math.Round((double)(textValue.Length / charsPerRow));
                int.TryParse(d.ToString(), out calRows);
                calRows = calRows + 1;
            }
            catch
            {
                calRows = 2;
            }
            return calRows;
        }

        // Size 80 chars per 2 (row) on an average
        protected void ProcessHeaderCells(int rowIndex, int endColIndex, int fontSize)
        {
            // rowIndex 0 is treated as row 1. An empty A cell returns at once; otherwise the whole
            // text is bolded and sized, and the cells from A to the endColIndex column are merged
            // and wrapped. The row height is then scaled by TextLength / 80 + 1, so 170 characters
            // triple it. Row 1 is also centred horizontally.
            string cellRange;
            string column2;
            object objRange = null;
            if (rowIndex == 0)
            {
                rowIndex++;
            }
            cellRange = "A" + rowIndex.ToString();
            objRange = GetRange(m_objSheet, cellRange, cellRange);
            string cellText = (string)GetRangeText(objRange);
            int TextLength = cellText.Length;
            if (TextLength == 0)
            {
                return;
            }
            SetRangeBold(objRange, 0, TextLength, true);
            SetFontSize(objRange, TextLength, fontSize);

            column2 = GetExcelColumn(endColIndex) + rowIndex.ToString();

            objRange = GetRange(m_objSheet, cellRange, column2);
            MergeCells(objRange);
            WrapText(objRange);

            int charsPerRow = TextLength / CHARS_PER_ROW + 1;
            // RowHeight is read from the merged range and multiplied, so a 15-point row with 170
            // characters becomes 45 points.
            object rowheight = objRange.GetType().InvokeMember("RowHeight", BindingFlags.GetProperty, null, objRange, null);

            double height = (double)rowheight;
            parameters = new object[] { (height * charsPerRow) };

            objRange.GetType().InvokeMember("RowHeight", BindingFlags.SetProperty, null, objRange, parameters);
            parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlCenter};
            objRange.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty, null, objRange, parameters);

            if (rowIndex == 1)
            {
                parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlCenter};
                objRange.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, objRange, parameters);
            }
        }

        protected void ProcessDescriptionCells(int rowIndex, int endColIndex, int descLength)
        {
            // Merges a block from column A on rowIndex to the endColIndex column on row rowIndex +
            // descLength - 1; rowIndex 5, endColIndex 4 and descLength 3 give A5:D7. The block is
            // then wrapped, its columns auto-fitted, and its text aligned to the top and
            // justified.
            string cellRange;
            string column2;
            object objRange = null;

            cellRange = "A" + rowIndex.ToString();
            column2 = GetExcelColumn(endColIndex) + (rowIndex + descLength - 1).ToString();
            objRange = GetRange(m_objSheet, cellRange, column2);
            MergeCells(objRange);
            WrapText(objRange);
            AutoFitColumns(objRange);

            parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlTop };
            objRange.GetType().InvokeMember("VerticalAlignment",
                                     BindingFlags.SetProperty, null,
                                     objRange, parameters);

            parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlJustify };
            objRange.GetType().InvokeMember("HorizontalAlignment",
                                     BindingFlags.SetProperty, null,
                                     objRange, parameters);
        }

        #endregion

        #region public variables

        /// <summary>
        /// Raised by ReportGenerationProgress with a null sender; the value is 0 at the start, then
        /// a sheet index, then the table count, not a percentage.
        /// </summary>
        public event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;

        #endregion
        #region Excel Object Utilities

        private bool InitializeExcel(bool isAdvanced)
        {
            // Runs the whole generation synchronously: progress 0, the template copy, Excel start,
            // workbook open and InitWorkSheet, which fills, saves and closes. Returns false on a
            // null temp file, a null Excel object or any exception, and true otherwise, including
            // after a stopped or failed sheet run.
            try
            {
                //Give a bit of feedback to user
                ReportGenerationProgress(0, "Report Generation");

                //Copy template in temp directory and get the new path
                string sTempFile = GetTempFile(isAdvanced);
                if (sTempFile == null)
                {
                    return false;
                }

                //Start Excel
                m_exc = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application");
                // CreateObject starts Excel by its ProgID through late binding; when the object
                // cannot be created it throws, and the catch below shows the message.
                if (m_exc is null)
                {
                    MessageBox.Show("Error: Excel could not be started.");
                    return false;
                }

                //Get a workbook temp spreadsheet
                m_objBooks = GetWorkBooks(m_exc);
                m_objBook = OpenWorkBook(m_objBooks, sTempFile);

                //Init the work sheet temp
                InitWorkSheet(m_objBook, isAdvanced);

            }
            catch (Exception ex)
            {
                // Cleared so the Exit(FAIL_ON_INIT) that DisplayReport calls next performs the
                // asynchronous Cleanup instead of only flagging a sheet.
                m_fillingSheets = false;
                // The text is checked on both the exception and its inner exception, because
                // InvokeMember wraps exceptions from the invoked member in a
                // TargetInvocationException.
                if (ex.Message.Contains("Old format or invalid type library.") ||
                    (ex.InnerException != null && ex.InnerException.Message.Contains("Old format or invalid type library.")))
                {
                    MessageBox.Show("Error starting Excel.\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
                }
                else
                {
                    MessageBox.Show(string.Format("The following error occurred whilst initialising excel: {0}", ex.Message));
                }
                return false;

            }
            return true;
        }

        private object GetWorkBooks(object excelApp)
        {
            return excelApp.GetType().InvokeMember("Workbooks",
                                                   BindingFlags.GetProperty, null,
                                                   excelApp, null);
        }

        private object OpenWorkBook(object workBooks, string sTempFile)
        {
            // Only the file name is given; the twelve optional Open arguments are Type.Missing, so
            // Excel uses its defaults for them.
            parameters = new object[] {
                        sTempFile,                //filename
                        Type.Missing,         //UpdateLinks
                        Type.Missing,         //ReadOnly,
                        Type.Missing,         //Format
                        Type.Missing,         //Password
                        Type.Missing,         //WriteResPassword
                        Type.Missing,         //IgnoreReadOnlyRecommended
                        Type.Missing,         //Origin
                        Type.Missing,         //Delimiter
                        Type.Missing,         //Editable
                        Type.Missing,         //Notify
                        Type.Missing,         //Converter
                        Type.Missing          //AddToMru
                     };
            return workBooks.GetType().InvokeMember("Open",
                                                    BindingFlags.InvokeMethod, null,
                                                    workBooks, parameters);
        }

        /// <summary>
        /// Realease the COM object pointed by 'oCOM'
        /// </summary>
        private void RealeaseCOM(object oCOM)
        {
            // Errors are swallowed, such as the ArgumentException ReleaseComObject throws for an
            // object that is not a COM object, so the release sequence in CloseExcel continues.
            try
            {
                Marshal.ReleaseComObject(oCOM);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Delete the temp dir
        /// </summary>
        private void CleanTemp()
        {
            // Deletes every file in the temp subfolder except m_reportFilePath; files that cannot
            // be deleted and a folder that does not exist are ignored.
            try
            {
                string tempDir = Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY);
                string[] files = Directory.GetFiles(tempDir);
                foreach (string sFile in files)
                {
                    //Temp file will be deleted when Excel is close down
                    if (sFile != m_reportFilePath)
                    {
                        try
                        {
                            File.Delete(sFile);
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Cleanup all Excel references
        /// </summary>
        private void Cleanup()
        {
            // Excel is closed before CleanTemp deletes files from the temp folder; any exception
            // from either step is swallowed.
            try
            {
                CloseExcel();
                CleanTemp();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Releases child objects before parents: current sheet, sheets collection, workbook
        /// (closed first), workbooks collection, then the application is quit and released. Each
        /// field is nulled, so a second call finds nothing to do. It returns at once when Excel
        /// never started, and otherwise ends with a one-second pause.
        /// </summary>
        private void CloseExcel()
        {
            //if the object ain't there - don't close it down
            if (m_exc is null)
            {
                return;
            }

            //Get rid of all excel references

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
                    // Close with SaveChanges false discards unsaved changes, so SaveWorkBook must
                    // run before this for the data to be kept.
                    parameters = new object[] { false, Type.Missing, Type.Missing };
                    m_objBook.GetType().InvokeMember("Close",
                                              BindingFlags.InvokeMethod, null,
                                              m_objBook, parameters);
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
                m_exc.GetType().InvokeMember("Quit",
                                      BindingFlags.InvokeMethod, null,
                                      m_exc, null);
                RealeaseCOM(m_exc);
                m_exc = null;
            }

            Thread.Sleep(1000);
        }

        #endregion
    }
}
