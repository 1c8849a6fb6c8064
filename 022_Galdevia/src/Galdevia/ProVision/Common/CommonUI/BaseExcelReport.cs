using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Excel = Microsoft.Office.Interop.Excel;


namespace Galdevia.ProVision.Common.CommonUI
{
    /// <summary>
    /// Base class to handle common features in generating Excel reports.
    /// </summary>
    public class BaseExcelReport
    {
        /// <summary>
        /// Base name of the report. It becomes the temporary file name and, cut to 31 characters,
        /// the worksheet name.
        /// </summary>
        protected string m_reportName;
        /// <summary>
        /// Row count used by PopulateSpreadsheet to size its batches. Derived classes must set it
        /// to match the rows in the data array.
        /// </summary>
        protected int m_rowCount;
        /// <summary>
        /// Set only after InitializeExcel succeeds, and replaced by the .xls path in Convert.
        /// CleanTemp keeps this one file and deletes the rest.
        /// </summary>
        protected string m_reportFilePath;

        /// <summary>
        /// Late-bound Excel objects, used through reflection. CloseExcel releases them and sets
        /// them back to null.
        /// </summary>
        protected Object m_exc;
        protected Object m_objBooks;
        protected Object m_objBook;
        protected Object m_objSheets;
        protected Object m_objSheet;
        /// <summary>
        /// Shared argument array that each helper overwrites. InitWorkSheet depends on it still
        /// holding the sheet name after SetWorkSheetName.
        /// </summary>
        protected Object[] parameters;                          // to be used in generic helper methods

        /// <summary>Maximum rows in Excel is <value>65536</value></summary>
        protected const int MAX_EXCEL_ROW = 65536;

        /// <summary>Maximum columns in Excel is <value>256</value></summary>
        protected const int MAX_EXCEL_COLUMN = 256;

        /// <summary>Maximum rows to Excel at a time (for efficiency) is <value>333</value></summary>
        protected const int ROWS_AT_ONCE = 333;

        /// <summary>Cell <value>A1</value></summary>
        protected const string FIRST_CELL = "A1";

        /// <summary>Second row in first column, cell <value>A2</value></summary>
        protected const string SECOND_ROW_FIRST_COLUMN = "A2";

        /// <summary>Cell <value>B1</value></summary>
        protected const string SECOND_CELL = "B1";

        /// <summary>Cell <value>C1</value></summary>
        protected const string THIRD_CELL = "C1";

        /// <summary>
        /// Not used anywhere in this class.
        /// </summary>
        protected const int CHARS_PER_ROW = 80;

        /// <summary>First column</summary>
        protected const string FIRST_COLUMN = "A";

        /// <summary>Third Column</summary>
        protected const string THIRD_COLUMN = "C";

        /// <summary>Textual indicator that a test has failed</summary>
        protected const string STR_FAILED = "Failed!";

        /// <summary>Textual indicator that a test has passed successfully</summary>
        protected const string STR_PASSED = "Passed!";

        /// <summary>Excel's maximum allowable number of sheets</summary>
        protected const int MAX_EXCEL_SHEETS = 8;

        /// <summary>
        /// Messages passed to Exit and then on to ExitReport.
        /// </summary>
        protected const string FAIL_ON_INIT = "Fail to initialize Excel";
        protected const string FAIL_ON_DISPLAY = "Fail to display Excel Report";
        protected const string FAIL_ON_SET_DATA = "Failed to set data in Excel report";
        protected const string FAIL_ON_POPULATE = "Fail to populate Excel report";
        protected const string FAIL_ON_CONFIG_REPORT = "Fail to configure Excel report";


        /// <summary>
        /// Report names for derived classes. Nothing in this class reads them.
        /// </summary>
        protected const string MMT_OBJECT_COLLISION_REPORT = "Object Collision Report";
        protected const string MMT_ESTIMATE_REPORT = "Messaging Estimate Report";



        #region Properties

        /// <summary>
        /// Source path for the template file.
        /// </summary>
        protected virtual string SourcePath
        {
            // Derived classes must override this. GetTempFile combines it with
            // EXCEL_FILE_TEMPLATE, so calling the base version makes GetTempFile log an error and
            // return null.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Name of the template file.
        /// </summary>
        protected virtual string EXCEL_FILE_TEMPLATE
        {
            // Derived classes must override this to name the template file copied by GetTempFile.
            get { return null; }
        }

        /// <summary>
        /// Temporary file name suffix
        /// </summary>
        protected virtual string TEMP_SUB_DIRECTORY
        {
            // Folder under the user temp path that holds working copies. CleanTemp empties it
            // except for the current report.
            get { return @"PVN\PEV"; }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportName">Name of report</param>
        public BaseExcelReport(string reportName)
        {
            // Used as given. GetTempFile keeps only its file-name part, and GetSheetName shortens
            // it.
            m_reportName = reportName;
        }

        #endregion


        /// <summary>
        /// Display the Excel report.
        /// </summary>
        public void DisplayReport()
        {
            // If Excel cannot be opened, return
            if (!InitializeExcel())
            {
                // Exit also starts Cleanup asynchronously, so this path never converts or opens a
                // file.
                Exit(FAIL_ON_INIT);
                return;
            }

            // Call the Excel file populate/generate processing
            ExcelCallback exHandler = new ExcelCallback(GenerateExcelDocument);
            // Runs synchronously. GenerateExcelDocument catches its own exceptions, so the steps
            // below still run after a failure.
            exHandler.Invoke();

            // Must come before Cleanup. Marking the book saved stops the close from prompting, and
            // UserControl false lets Excel quit.
            SetPropertyOnExit();

            // Closes Excel and the workbook before Convert opens the same text file in a new Excel
            // instance.
            Cleanup();

            // Reports under these data folders keep the .txt file and are not converted to .xls.
            if (!m_reportFilePath.Contains (@"Data\MMT") && !m_reportFilePath.Contains(@"Data\ORT"))
            {
            // Replaces m_reportFilePath with the .xls path and deletes the text file.
            Convert();
            }

            // CMS-FCE data is quite large and therefore FCE Pro would open to many excel instances.
            // For CMS-FCE do not open the excel file: instead post a log message.
            if (m_reportFilePath.Contains(@"Data\CMS-FCE"))
            {
                // Here the file is only logged, not opened.
                Galdevia.ProVision.Common.CommonModel.Log.Instance().LogEvent(true, "The report has been saved in file {0}.", m_reportFilePath);
                return;
            }

            WindowHelper.OpenFileInDefaultEditor(m_reportFilePath);   
                    
        }

        /// <summary>
        /// Method opens the Excel file without invoking the creation process.
        /// </summary>      
        public void DisplayOnly()
        {            
            //Need to manually open the Excel.
            if (!string.IsNullOrEmpty(m_reportFilePath))
            {
                // Opens the path from the last successful run. On an instance that has never run,
                // the path is empty and this throws.
                WindowHelper.OpenFileInDefaultEditor(m_reportFilePath);
            }
            else
            {
                // Reached when DisplayReport has not produced a report on this instance.
                throw new Exception("Report does not exist!");
            }
            
        }

        /// <summary>
        /// Convert the Excel file from text to an actual Excel file.
        /// </summary>
        /// <param name="txtFileName"></param>
        private string ConvertToXls(string txtFileName)
        {
            // Create an Excel instance
            Excel.Application xlsApplication = new Excel.Application();

            // Open the text file into the Excel instance
            xlsApplication.Workbooks.OpenText(txtFileName,
                Excel.XlPlatform.xlWindows,
                1,
                Excel.XlTextParsingType.xlDelimited,
                Excel.XlTextQualifier.xlTextQualifierDoubleQuote,
                false,
                true,
                false,
                false,
                false,
                false,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing);

            // Get the active workbook
            Excel._Workbook xlsWorkBook = (Excel._Workbook)xlsApplication.ActiveWorkbook;

            // Get the XLS name accordingly
            string xlsFileName = txtFileName.Replace("txt", "xls");

            // Save as XLS
            xlsWorkBook.SaveAs(xlsFileName,
                Excel.XlFileFormat.xlWorkbookNormal,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Excel.XlSaveAsAccessMode.xlNoChange,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing,
                Type.Missing);

            // false closes the workbook without saving again. It was already saved as .xls above.
            xlsWorkBook.Close(false);

            // This instance is separate from m_exc and is not released through Marshal.
            xlsApplication.Quit();

            // For example, "Report.txt" becomes "Report.xls".
            return xlsFileName;
        }

        #region Base Excel Processing: this should not be changed, just overridden as required in the child classes.
        /// <summary>
        /// Virtual method provided to generically populate the passed in string
        /// array with the data to be put in the newly created Excel spreadsheet.
        /// </summary>
        /// <param name="iColumnCnt">ref - explicitly sets the number of columns the report will take up.</param>
        /// <param name="saRet">ref - explicitly sets the array with the data to be written to the Excel sheet.</param>
        /// <returns>True on success or false if the needed data cannot be read in.</returns>
        protected virtual bool SettingData(ref int iColumnCnt, ref string[,] saRet)
        {
            // Derived classes must override this. Fill saRet as [rows, columns] with at least
            // m_rowCount rows, and set iColumnCnt.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Optional processing at end of Excel file generation prior to clean and close
        /// </summary>
        protected virtual void SetPropertyOnExit()
        {
            // Marking the workbook saved stops Excel from prompting when CloseExcel closes it
            // without saving.
            parameters = new Object[] { true };
            m_objBook.GetType().InvokeMember("Saved",
                BindingFlags.SetProperty, null, m_objBook, parameters);

            // UserControl false lets Excel shut down once the references are released.
            parameters = new Object[] { false };
            m_exc.GetType().InvokeMember("UserControl",
                        BindingFlags.SetProperty, null, m_exc, parameters);
        }

        /// <summary>
        /// Method that populates the Excel spreadsheet with the data passed in
        /// through the string array.
        /// </summary>
        /// <param name="iColumnCnt">The number of columns that make up the report.</param>
        /// <param name="saRet">The string array with enough data in it to populate
        /// the needed fields in the generated report.</param>
        /// <returns>True on succes or false on any kind of failure.</returns>
        protected virtual bool PopulateSpreadsheet(int iColumnCnt, string[,] saRet)
        {
            // Need to split into sections, we will do in groups of MAX rows at once     
            int iInterval = (m_rowCount / ROWS_AT_ONCE);
            // Batch count rounds up. For example, m_rowCount 700 gives 700 / 333 = 2 with a
            // remainder, so 3 batches.
            if ((m_rowCount % ROWS_AT_ONCE) != 0)
            {
                // Covers the partial batch left by the remainder.
                ++iInterval;
            }

            Object objRange = null;
            string cell = FIRST_CELL;
            for (int i = 0; i < iInterval; ++i)
            {
                // Each batch starts at row 1 + 333*i, so the batches start at A1, A334 and A667.
                cell = "A" + System.Convert.ToString(1 + (ROWS_AT_ONCE * i));
                objRange = GetRange(m_objSheet, cell, cell);

                // Last batch size. For 700 rows, batch 2 holds 700 - 666 = 34 rows.
                int iMin = Math.Min(ROWS_AT_ONCE, m_rowCount - (i * ROWS_AT_ONCE));

                // Copies one block so that a whole batch goes to Excel in a single Value2
                // assignment instead of one call per cell.
                string[,] saRetE = new string[iMin, iColumnCnt];
                for (int j = 0; j < iMin; ++j)
                {
                    for (int k = 0; k < iColumnCnt; ++k)
                    {
                        saRetE[j, k] = saRet[(i * ROWS_AT_ONCE) + j, k];
                    }
                }
                // The anchor cell is resized to iMin by iColumnCnt before the block is written.
                SetRangeData(objRange, iMin, iColumnCnt, saRetE);

            }//eofor

            // Always reports success. Failures show up as exceptions, which GenerateExcelDocument
            // catches.
            return true;

        }//PopulateSpreadsheet


        /// <summary>
        /// Method made for configuring the Excel spreadsheet report.
        /// This includes setting  a name, font sizes, sheet names, etc.
        /// This function can also be configured to set auto fit and border setting, 
        /// but these two operations are now provided in two other convenience functions.
        /// Otherwise, the configuration can also take place in the call back function.
        /// For more specific configuration, please assign the configuration in the 
        /// call back function for more flexibility.
        /// </summary>
        /// <param name="iColumnCnt">The number of columns that make up the report.</param>
        /// <returns>True on succes or false on any kind of failure.</returns>
        protected virtual bool ConfigureSpreadsheet(int iColumnCnt)
        {
            // Derived classes must override this. It runs after the data has been written.
            throw new NotImplementedException();
        }


        /// <summary>
        /// This function makes column width to fit the text.
        /// </summary>
        /// <param name="objRange">The range of cell to be set.</param>
        protected void AutoFitColumns(Object objRange)
        {
            // Column widths fit to the content of this range only.
            Object fitObj = objRange.GetType().InvokeMember("Columns",
                                     BindingFlags.GetProperty, null, objRange, null);

            fitObj.GetType().InvokeMember("AutoFit",
                                     BindingFlags.InvokeMethod, null, fitObj, null);

        }

        /// <summary>
        /// This function is for setting border around the right, bottom and top sides of a range.
        /// </summary>
        /// <param name="borders">Border style variable to be set.</param>
        /// <param name="ind">Used to indicate the border side.</param>
        protected void SetBorderOutline(Object borders, Excel.XlBordersIndex ind)
        {
            // Sets a continuous line on one edge. The same array is then reused for the line
            // style.
            parameters = new Object[] { ind };
            Object border = borders.GetType().InvokeMember("Item",
                                     BindingFlags.GetProperty, null, borders, parameters);

            // Changes only LineStyle. Weight and colour stay at Excel's defaults.
            parameters[0] = Excel.XlLineStyle.xlContinuous;
            border.GetType().InvokeMember("LineStyle",
                                     BindingFlags.SetProperty, null, border, parameters);

        }

        /// <summary>
        /// This function is for set the range, and display the interior color.
        /// </summary>
        /// <param name="objRange">The range of cell to be set.</param>
        /// <param name="colCount">The total number of columns.</param>
        protected void SetColumnHeaderInterior(Object objRange, int colCount)
        {
            // Widens the one-cell start to a header band one row high and colCount columns wide.
            parameters = new Object[] { 1, colCount };
            objRange = objRange.GetType().InvokeMember("Resize",
                                     BindingFlags.GetProperty, null, objRange, parameters);

            Object interiorObj = objRange.GetType().InvokeMember("Interior",
                                     BindingFlags.GetProperty, null, objRange, null);

            // The value is a palette index into the workbook's colour palette, not an RGB value.
            parameters = new object[] { 19 };
            interiorObj.GetType().InvokeMember("ColorIndex",
                                     BindingFlags.SetProperty, null, interiorObj, parameters);

        }

        /// <summary>
        /// This function is for set the data to the specified range.
        /// The range contains row numbers and column numbers.
        /// </summary>
        /// <param name="startRange">The starting range to be evaluated.</param>
        /// <param name="rows">the number of rows that needs to be assigned.</param>
        /// <param name="columns">the number of columns that needs to be assigned.</param>
        /// <param name="saRetE">a array containing the data that needs to be displayed.</param>
        protected void SetRangeData(Object startRange, int rows, int columns, string[,] saRetE)
        {
            // The resized range must match the array's dimensions, or Excel fills the cells
            // differently.
            parameters = new Object[2] { rows, columns };
            startRange = startRange.GetType().InvokeMember("Resize",
                                                           BindingFlags.GetProperty, null, startRange, parameters);

            // The 2D array is wrapped in a one-element array because it is the single argument of
            // the property setter.
            parameters = new Object[1] { saRetE };
            startRange.GetType().InvokeMember("Value2",
                                              BindingFlags.SetProperty, null, startRange, parameters);
        }

        /// <summary>
        /// This function is for setting a range given the starting and ending cell index, e.g. "A1"
        /// It is just for a little more convenience when assigning different ranges.
        /// </summary>
        /// <param name="objSheet">The work sheet that needs to be assigned.</param>
        /// <param name="param1">Starting cell index of the range.</param>
        /// <param name="param2">Ending cell index of the range.</param>
        /// <returns>The range object .</returns>
        protected Object GetRange(Object objSheet, Object param1, Object param2)
        {
            // Passing the same cell twice gives a one-cell range.
            parameters = new Object[] { param1, param2 };
            return objSheet.GetType().InvokeMember("Range",
                                             BindingFlags.GetProperty, null, objSheet, parameters);
        }

        /// <summary>
        /// Make specified range wrap its text.
        /// </summary>
        /// <param name="objRange">The range object to be operated.</param>
        protected void WrapText(Object objRange)
        {
            // Turns on wrapping for every cell in the range.
            parameters = new Object[] { true };
            objRange.GetType().InvokeMember("WrapText",
                                             BindingFlags.SetProperty, null, objRange, parameters);
        }

        /// <summary>
        /// Merge range of cells
        /// </summary>
        /// <param name="objRange">The range to be merged</param>
        protected void MergeCells(Object objRange)
        {
            // Merging keeps only the top-left cell's value.
            parameters = new Object[] { true };
            objRange.GetType().InvokeMember("MergeCells",
                                             BindingFlags.SetProperty, null, objRange, parameters);
        }

        /// <summary>
        /// Get text from range of cells
        /// </summary>
        /// <param name="objRange">The range to read from</param>
        /// <returns>The text of the range</returns>
        protected Object GetRangeText(Object objRange)
        {
            //returns cell text
            return objRange.GetType().InvokeMember("Text",
                                             BindingFlags.GetProperty, null, objRange, null);
        }

        /// <summary>
        /// Specifies a range of cells to be bolded.
        /// </summary>
        /// <param name="objRange">A range to be bolded.</param>
        /// <param name="startIndex">The start element of the range</param>
        /// <param name="endIndex">The end element of the range</param>
        protected void SetRangeBold(Object objRange, Object startIndex, Object endIndex, Object bold)
        {
            //get range of cells
            parameters = new Object[] { startIndex, endIndex };
            // Characters(start, length) selects part of a cell's text. The second argument is a
            // length, not an end index.
            Object cellRange = objRange.GetType().InvokeMember("Characters",
                                             BindingFlags.GetProperty, null, objRange, parameters);

            // Font of the character subset only, not the whole cell.
            Object fontType = cellRange.GetType().InvokeMember("Font",
                                               BindingFlags.GetProperty, null, cellRange, null);

            //make it boldface
            parameters = new Object[] { bold };
            // bold is passed through, so callers can also clear bold.
            fontType.GetType().InvokeMember("Bold",
                                             BindingFlags.SetProperty, null, fontType, parameters);
        }

        /// <summary>
        /// Gets the width of the chosen cell(s).
        /// </summary>
        /// <param name="objRange">A Range to be obtained.</param>
        /// <returns>Original column width.</returns>
        protected Object GetColumnWidth(Object objRange)
        {
            //returns actual width value of a cell
            return objRange.GetType().InvokeMember("ColumnWidth",
                                             BindingFlags.GetProperty, null, objRange, null);
        }

        /// <summary>
        /// Sets the width of the chosen cell(s).
        /// </summary>
        /// <param name="objRange">A Range to be set.</param>
        /// <param name = "param"></param>
        /// <returns>Column width that was set to.</returns>
        protected Object SetColumnWidth(Object objRange, Object param)
        {
            //set width value of a cell of a range, set to param(default typeMissing)
            parameters = new Object[] { param };
            // Returns the setter's result. Callers here ignore it.
            return objRange.GetType().InvokeMember("ColumnWidth",
                                             BindingFlags.SetProperty, null, objRange, parameters);
        }

        /// <summary>
        /// This function sets up the general information of the Excel spread sheet, 
        /// then goes to process using the virtual functions of SettingData, 
        /// PopulateSpreadsheet and ConfigeSpreadsheet.
        /// </summary>
        protected virtual void GenerateExcelDocument()
        {
            // Turns any failure during data setup or writing into a message, a log entry and an
            // Exit.
            try
            {
                DoGenerateExcelDocument();
            }
            catch (Exception ex)
            {                
                // Shown to the user before the log entry and Exit.
                WindowHelper.DisplayError(ex.Message);
                Log.Instance().LogEvent(Severity.Error, true, string.Format("Cannot open excel file.\n\n{0}", ex.Message));
                // Exit starts Cleanup in the background, and DisplayReport later runs Cleanup
                // again. CloseExcel returns early once m_exc is null.
                Exit(FAIL_ON_DISPLAY);
            }
        }

        /// <summary>
        /// This function is used to get some worksheet based on the index.
        /// </summary>
        /// <param name="objSheets">The sheets collection.</param>
        /// <param name="index">The index indicates which worksheet to take.</param>
        /// <returns>sheet object for given index</returns>
        protected Object GetWorkSheet(Object objSheets, int index)
        {
            // Excel worksheet indexes start at 1.
            parameters = new Object[] { index };
            return objSheets.GetType().InvokeMember("Item",
                                  BindingFlags.GetProperty, null, objSheets, parameters);
        }

        /// <summary>
        /// This function is used to set the name of a worksheet.
        /// </summary>
        /// <param name="objSheet">The worksheet that needs to be changed.</param>
        /// <param name="name">the new name for the worksheet.</param>
        protected void SetWorkSheetName(Object objSheet, String name)
        {
            // Excel rejects names over 31 characters. GetSheetName keeps the name within that
            // limit.
            parameters = new Object[1] { name };
            objSheet.GetType().InvokeMember("Name",
                                  BindingFlags.SetProperty, null, objSheet, parameters);

        }

        /// <summary>
        /// This function initializes the worksheet of a specified workbook. 
        /// </summary>
        /// <param name="objBook">The workbook which needs to be initialized.</param>
        protected virtual void InitWorkSheet(Object objBook)
        {
            // Stores the worksheets collection so that CloseExcel can release it.
            m_objSheets = objBook.GetType().InvokeMember("Worksheets",
                                     BindingFlags.GetProperty, null, objBook, null);

            // Only the first worksheet of the template is written.
            m_objSheet = GetWorkSheet(m_objSheets, 1);      // Get the first worksheet

            // Must run just before the next call. It leaves the sheet name in parameters.
            SetWorkSheetName(m_objSheet, GetSheetName());      // Set the New Worksheets Name

            // Sets the workbook title to the sheet name still held in parameters.
            m_objBook.GetType().InvokeMember("Title",
                                     BindingFlags.SetProperty, null, m_objBook, parameters);

        }

        /// <summary>
        /// This function sets the caption of a work book.
        /// </summary>
        /// <param name="objBook">The workbook which needs to be set caption.</param>
        /// <param name="caption">The caption to be change to.</param>
        protected void SetWorkBookCaption(Object objBook, Object caption)
        {
            // Changes only the first window's caption.
            Object windows = objBook.GetType().InvokeMember("Windows",
                                             BindingFlags.GetProperty, null, objBook, null);

            // The window collection is indexed from 1.
            parameters = new Object[] { 1 };
            Object windowO = windows.GetType().InvokeMember("Item",
                                             BindingFlags.GetProperty, null, windows, parameters);


            // Changes the caption on screen only. The file is not affected.
            parameters = new Object[] { caption };
            windowO.GetType().InvokeMember("Caption",
                                            BindingFlags.SetProperty, null, windowO, parameters);
        }

        /// <summary>
        /// This function is for a translation from integer to column Name string.
        /// It is very useful when generating a range, e.g. "A1" from cell column integer input 1 and row integer input 1.
        /// </summary>
        /// <param name="iColumnId">Certain column integer.</param>
        /// <returns>String of related column name.</returns>
        protected string GetColumnName(int iColumnId)
        {
            // Two letters; the second-character letter is used only after the first passes 'Z'.
            char cFirstCharStart = "A"[0];
            char cSecondCharStart = "A"[0];

            // Both start one before 'A', so column 1 gives "A" and a second-character letter below
            // 'A' means a single letter.
            cFirstCharStart--;          // Decrement by one to properly start at "A"
            cSecondCharStart--;         // Decrement by one to properly start at "A"

            // Counts up one column at a time. For example, 26 gives "Z", 27 gives "AA", and 28
            // gives "AB".
            for (int i = 0; i < iColumnId; ++i)
            {
                // Rolls over like an odometer. Z is followed by A, and the second-character letter
                // goes up by one.
                if (cFirstCharStart == 'Z')
                {
                    ++cSecondCharStart;
                    cFirstCharStart = "A"[0];
                }
                else
                {
                    ++cFirstCharStart;
                }
            }

            string sCharPairValue;

            // A second-character letter of 'A' or later means the name has two letters.
            if (cSecondCharStart >= "A"[0])
            {
                sCharPairValue = cSecondCharStart.ToString() + cFirstCharStart.ToString();
            }
            else
            {
                sCharPairValue = cFirstCharStart.ToString();
            }

            return sCharPairValue;
        }

        /// <summary>
        /// This function is used on some error exit situaltion, 
        /// it prints the message and do some clean works.
        /// </summary>
        /// <param name="errorMsg">The error message to be displayed.</param>
        protected void Exit(string errorMsg)
        {
            // Marking the book saved stops a save prompt when Cleanup closes it.
            if (m_exc != null && m_objBook != null)
            {
                parameters = new Object[] { true };
                m_objBook.GetType().InvokeMember("Saved",
                                              BindingFlags.SetProperty, null, m_objBook, parameters);

            }

            // UserControl false lets Excel quit after release. The workbook check does not apply
            // to this step.
            if (m_exc != null)
            {
                parameters = new Object[] { false };
                m_exc.GetType().InvokeMember("UserControl",
                                              BindingFlags.SetProperty, null, m_exc, parameters);

            }

            // Derived classes handle the message here. This base class does not show it.
            ExitReport(errorMsg);

            ExcelCallback cleanHandler = new ExcelCallback(Cleanup);
            // Cleanup runs on a thread-pool thread, and Exit returns without waiting for it.
            cleanHandler.BeginInvoke(null, null);
        }

        /// <summary>
        /// Callback function to allow derived classes to do further exit 
        /// tasks without breaking the parent class implementation.
        /// </summary>
        /// <param name="errorMsg">error message</param>
        protected virtual void ExitReport(string errorMsg)
        {
        }
        /// <summary>
        /// Actual generation part of the method, separated for easier exception handling.
        /// </summary>
        protected virtual void DoGenerateExcelDocument()
        {
            // SettingData must fill both values. Each stage stops the rest on failure.
            int iColumnCnt = 0;
            string[,] saRet = null;

            // Let the client gather and set the necessary data
            if (!SettingData(ref iColumnCnt, ref saRet))
            {
                // Nothing has been written to the sheet at this point.
                Exit(FAIL_ON_SET_DATA);
                return;
            }

            // Runs only after SettingData has returned true.
            if (!PopulateSpreadsheet(iColumnCnt, saRet))
            {
                Exit(FAIL_ON_POPULATE);
                return;
            }

            // Formatting runs only after all data has been written.
            if (!ConfigureSpreadsheet(iColumnCnt))
            {
                Exit(FAIL_ON_CONFIG_REPORT);
                return;
            }

        }     
        
        /// <summary>
        /// Method that makes a temporary copy of the Excel report template that will be populated.
        /// </summary>
        /// <returns>Temporary file name or null on failure.</returns>
        protected virtual string GetTempFile()
        {
            // Stays null on any failure, which tells InitializeExcel to give up.
            string sTempFile = null;

            // Any I/O error ends up in the catch and returns null.
            try
            {
                // Get the path of the template file
                string sTemplateFile = Path.Combine(SourcePath, EXCEL_FILE_TEMPLATE);

                // Build temporary location
                string basepath = Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY);

                // Get the path of the destination file
                string sDestinationFile;
                
                // GetFileName strips directory parts from the report name. The copy always gets a
                // .txt extension, which Convert later changes to .xls.
                sDestinationFile = Path.Combine(basepath, Path.GetFileName(m_reportName) + ".txt");
                
                // The first candidate is the plain name. A numbered name is used only if it is
                // taken.
                sTempFile = sDestinationFile;

                // Make sure target directory exists
                Directory.CreateDirectory(Path.GetDirectoryName(sDestinationFile));

                // Make sure target location is available
                int iCnt = 2;
                // Deletes an existing copy if it can. A locked file leads to "Name 2.txt", "Name
                // 3.txt" and so on.
                while (File.Exists(sTempFile))
                {
                    // Try to delete it
                    try
                    {
                        // A successful delete frees the current name, and the loop stops.
                        File.Delete(sTempFile);
                        break;      // Got it
                    }
                    catch
                    {
                        // Well, it exists, just keeping trying to generate unused file names.
                    }

                    // Modify the file name with next counter
                    sTempFile = Path.GetDirectoryName(sDestinationFile) +
                                Path.DirectorySeparatorChar +
                                Path.GetFileNameWithoutExtension(sDestinationFile) + " " +
                                System.Convert.ToString(iCnt) +
                                Path.GetExtension(sDestinationFile);

                    // Tries the next numbered name on the following pass.
                    ++iCnt;
                }

                // Copy the template file to the destination file
                File.Copy(sTemplateFile, sTempFile);

                // Make sure it is writable in case copied from read only file
                File.SetAttributes(sTempFile, FileAttributes.Normal);
            }
            catch (Exception ex)
            {
                // On any failure, InitializeExcel gets null and returns false.
                Log.Instance().LogEvent(Severity.Error, true, @"Failed to save form '{0}'! {1}", "formName", ex.Message);
                // The copy may be partly written, and the temp folder may exist.
                return null;
            }

            // Return the full path of the destination file
            return sTempFile;
        }

        /// <summary>
        /// This method gets the valid excel sheet tab name.
        /// If the report name is more than 31 chars, Excel will
        /// throw an error and hence we have to shorten it.
        /// </summary>
        /// <returns>Shrotened Excel Sheet tab name.</returns>
        protected string GetSheetName()
        {

            // Excel allows at most 31 characters in a sheet name.
            string sheetName = m_reportName;
            // Names of up to 31 characters are kept as they are.
            if (sheetName.Length > 31)
            {
                // 28 characters plus "..." makes exactly 31.
                sheetName = sheetName.Substring(0, 28) + "...";
            }
            // Must not be empty, because the sheet name goes to Excel unchanged.
            return sheetName;
        }

        #endregion

        #region Base helper methods aka "convenience methods" for child classes to use to help streamline large chunks of code.  Generally it just means "avoid repetition"
        /// <summary>
        /// This method auto fit col width as specified by row and iColcount, resize for col A, B and C.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="iColumnCnt"></param>
        /// <param name="objRange"></param>
        protected void AutoFitColWidth(int rowIndex, int iColumnCnt, Object objRange)
        {
            // Ends at 'A' plus iColumnCnt. For example, 3 columns end at 'D', so the range runs
            // from A1 to D(rowIndex).
            char cSecondCharStart = "A"[0];
            for (int j = 0; j < iColumnCnt; j++)
            {
                cSecondCharStart++;

            }
            // Fits the widths across the block from A1 to the computed end cell.
            string cell1 = FIRST_CELL;
            string param3 = cSecondCharStart.ToString() + rowIndex.ToString();
            objRange = GetRange(m_objSheet, cell1, param3);
            AutoFitColumns(objRange);

            cSecondCharStart = "A"[0];
            // After fitting, columns A, B and C are widened to at least 30.
            for (int j = 0; j < 3; j++)
            {
                string cell = cSecondCharStart.ToString() + "1";
                objRange = GetRange(m_objSheet, cell, cell);

                // ColumnWidth comes back boxed as a double.
                if ((double)GetColumnWidth(objRange) < 30)
                {
                    // Never narrows a column. It only widens those under 30.
                    SetColumnWidth(objRange, 30);
                }
                cSecondCharStart++;
            }//eofor
        }

        /// <summary>
        /// This method sets highlight color and border to headers of columsn 
        /// for number of columns specified by colcount and header row index specified by rowIndex.
        /// </summary>
        /// <param name="colCount"></param>
        /// <param name="rowIndex"></param>
        /// <param name="sCell"></param>
        /// <param name="objRange"></param>
        protected void FormatColHeader(int colCount, int rowIndex, string sCell, Object objRange)
        {
            // Header fill from column A across colCount columns.
            if (colCount > 0)
            {
                // The sCell and objRange parameters are overwritten before use. Their incoming
                // values are ignored.
                sCell = FIRST_COLUMN + rowIndex.ToString();
                objRange = GetRange(m_objSheet, sCell, sCell);
                SetColumnHeaderInterior(objRange, colCount);
            }

            // Each header cell gets right, bottom and top edges. Left edges come from the previous
            // cell's right edge, except on column A.
            for (int j = 0; j < colCount; j++)
            {
                //Put the border on each item of the header list
                sCell = GetColumnName(j + 1) + rowIndex.ToString();
                objRange = GetRange(m_objSheet, sCell, sCell);

                // Each cell's Borders collection is read separately.
                Object borderObj = objRange.GetType().InvokeMember("Borders",
                                                BindingFlags.GetProperty, null, objRange, null);

                // Setting each edge uses a separate call.
                SetBorderOutline(borderObj, Excel.XlBordersIndex.xlEdgeRight);
                SetBorderOutline(borderObj, Excel.XlBordersIndex.xlEdgeBottom);
                SetBorderOutline(borderObj, Excel.XlBordersIndex.xlEdgeTop);
            }

        }

        /// <summary>
        /// This function process first row by doing the bold first two cells, and then merges them together.
        /// </summary>
        protected void ProcessFirstRow()
        {
            // Works on cells A1 and B1 of the current sheet.
            string cell;
            Object objRange = null;
            //Process first row
            // Put bold font of the first two cells
            char cStart = FIRST_COLUMN[0];
            // Two cells. The row digit comes from the last character of FIRST_CELL.
            for (int i = 0; i < 2; ++i)
            {
                // Builds "A1" and then "B1".
                cell = cStart.ToString() + FIRST_CELL[FIRST_CELL.Length - 1];

                // One-cell range for the current cell.
                objRange = GetRange(m_objSheet, cell, cell);

                // Reads the displayed text. The casts assume the cell shows text.
                string txt = (string)GetRangeText(objRange);
                // Bold stops at the first '-'. Without one, the whole text is bold.
                int endPos = txt.IndexOf('-');

                // Empty cells are skipped.
                int txtLength = txt.Length;
                if (txtLength != 0)
                {
                    // endPos is used as the Characters length, so the text before the dash is
                    // bold.
                    if (endPos >= 0 && endPos < txtLength)
                    {
                        // Same bold call, with the text before the dash.
                        SetRangeBold(objRange, 0, endPos, true);
                    }
                    else
                    {
                        // Bolds the full text when there is no dash.
                        SetRangeBold(objRange, 0, txtLength, true);
                    }
                }

                // Moves from column A to column B.
                cStart++;
            }//eofor
            //Put the B and C together
            cell = SECOND_CELL;
            // Merges B1 and C1, keeping B1's value.
            string param2 = THIRD_CELL;
            // Range from B1 to C1.
            objRange = GetRange(m_objSheet, cell, param2);
            // Merging happens after the bolding above.
            MergeCells(objRange);


        }


        /// <summary>
        /// This function is for initilizing the Excel instance and other related staffs.
        /// </summary>
        /// <returns>False if failed for creating Excel, outputing file, etc</returns>
        protected virtual bool InitializeExcel()
        {
            // Any exception leaves the class only partly set up. The catch shows a message and
            // returns false.
            try
            {
                // Copy template file and generate new unused file name
                string sTempFile = GetTempFile();
                // GetTempFile has already logged the cause.
                if (sTempFile == null)
                {
                    // Failed to create temp file for processing
                    return false;
                }

                // Create an instance of the Excel
                m_exc = new Microsoft.Office.Interop.Excel.Application();
                // Only a constructor that returned null reaches this branch. Start-up failures
                // throw into the catch instead.
                if (m_exc == null)
                {
                    MessageBox.Show("Error: Excel could not be started.");
                    return false;
                }

                // Get and open the workbook
                m_objBooks = GetWorkBooks(m_exc);
                // Opens the copied file, not the template.
                m_objBook = OpenWorkBook(m_objBooks, sTempFile);

                // Initializes the worksheet that we shall use
                InitWorkSheet(m_objBook);

                // All is well, record the final report.
                m_reportFilePath = sTempFile;
            }
            catch (Exception ex)
            {
                // Matches this message text in the exception or its inner exception.
                if (ex.Message.Contains("Old format or invalid type library.") || (ex.InnerException != null && ex.InnerException.Message.Contains("Old format or invalid type library.")))
                {
                    // Shown in place of the raw error text for this case.
                    System.Windows.Forms.MessageBox.Show("Error starting Excel.\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
                }
                else
                {
                    // The raw error text is shown for everything else.
                    System.Windows.Forms.MessageBox.Show(string.Format("The following error occurred whilst initialising excel: {0}", ex.Message));
                }

                // DisplayReport then calls Exit.
                return false;
            }
            // Excel is open, the workbook is loaded and the path is recorded.
            return true;
        }

        /// <summary>
        /// Clean up the explicit references and close the Excel.
        /// </summary>
        protected virtual void Cleanup()
        {
            // Make sure the Excel file is closed.
            try
            {
                // Close the excel file
                CloseExcel();

                // Final clean up on temp folder removing old files.
                CleanTemp();
            }
            catch (Exception)
            {
                // Chomp all
            }
        }

        /// <summary>
        /// Perform cleanup, and process, and invoke any sub processes.
        /// </summary>
        protected virtual void Convert()
        {
            // Keeps the text path so that it can be deleted after conversion.
            string textFile = m_reportFilePath;

            // Convert the text file into Excel XLS
            m_reportFilePath = ConvertToXls(m_reportFilePath);

            // Delete the text file
            File.Delete(textFile);
        }
     
      

        /// <summary>
        /// This function takes Excel Application and returns Excel Workbooks.
        /// </summary>
        /// <param name="excelApp">The Excel application.</param>
        /// <returns>Excel Workbooks.</returns>
        private Object GetWorkBooks(Object excelApp)
        {
            // Late-bound access to the Workbooks collection.
            return excelApp.GetType().InvokeMember("Workbooks",
                                     BindingFlags.GetProperty, null, excelApp, null);
        }

        /// <summary>
        /// This function is for opening a specified place of Excel workbook 
        /// to be used. If failed, it will exit by calling Exit().
        /// </summary>
        /// <param name="workBooks">The Excel workbooks.</param>
        /// <param name="sTempFile">Location of Used Excel template.</param>
        /// <returns>Object opened Excel file.</returns>
        private Object OpenWorkBook(Object workBooks, string sTempFile)
        {
            // The path plus 12 missing values, which fill the optional parameters of
            // Workbooks.Open.
            parameters = new Object[13] { sTempFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                                          Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                          Type.Missing, Type.Missing, Type.Missing };

            // Get the selected Excel workbook and open the Excel file
            return workBooks.GetType().InvokeMember("Open",
                    BindingFlags.InvokeMethod, null, workBooks, parameters);

        }

        /// <summary>
        /// Helper method that attempts to safely release the COM object.
        /// </summary>
        /// <param name="oCOM">Excel COM object to be released.</param>
        private void RealeaseCOM(Object oCOM)
        {
            // Release failures are ignored so that cleanup of the other objects can continue.
            try
            {
                // Decrements the runtime callable wrapper's reference count.
                Marshal.ReleaseComObject(oCOM);
            }
            catch
            {
                // Unfortunately, there is no way to definitively free up the COM memory.
            }
        }

        /// <summary>
        /// Clean up all excel report files in temp folder except m_reportFilePath.
        /// </summary>
        protected void CleanTemp()
        {
            // Errors while listing the folder are swallowed.
            try
            {
                // Get path of the VE files in temp directory
                string[] files = Directory.GetFiles(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY)); 

                // Delete files except all used report files
                foreach (string file in files)
                {
                    // Plain string comparison. The path must be written the same way as
                    // m_reportFilePath.
                    if (file == m_reportFilePath)
                    {
                        // Keeps the current report.
                        continue;
                    }

                    // Try to delete it, but no guarantee it will work.
                    try
                    {
                        // Files in use are skipped without notice.
                        File.Delete(file);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                // Chomp all
            }
        }

        /// <summary>
        /// This funtion is for closing and doing some cleaning up works.
        /// </summary>
        private void CloseExcel()
        {
            // Proceed only if Excel is still running.
            if (m_exc == null)
            {
                // Nothing was opened, or the objects were already released, so a second call does
                // nothing.
                return;
            }

            // Close the worksheets
            if (m_objSheet != null)
            {
                // Releases the inner objects first, then the workbook, then the application.
                RealeaseCOM(m_objSheet);
                m_objSheet = null;
            }

            if (m_objSheets != null)
            {
                // Releases the worksheets collection.
                RealeaseCOM(m_objSheets);
                m_objSheets = null;
            }

            // Close the workbook & release the object resources
            if (m_objBook != null)
            {
                try
                {
                    // false closes without saving. The arguments are SaveChanges, Filename and
                    // RouteWorkbook.
                    parameters = new Object[] { false, Type.Missing, Type.Missing }; 
                    // Close is called through reflection.
                    m_objBook.GetType().InvokeMember("Close",
                                            BindingFlags.InvokeMethod, null, m_objBook, parameters);
                }
                catch
                {
                    // Make sure we always release the workbook even if it seems to have been closed already
                }

                // Released even if Close threw.
                RealeaseCOM(m_objBook);
                m_objBook = null;
            }

            if (m_objBooks != null)
            {
                // Releases the Workbooks collection.
                RealeaseCOM(m_objBooks);
                m_objBooks = null;
            }

            // Close the Excel application & release the object resources.
            if (m_exc != null)
            {
                // Quit must come before the application object is released.
                m_exc.GetType().InvokeMember("Quit",
                              BindingFlags.InvokeMethod, null, m_exc, null);

                // Releases the application object.
                RealeaseCOM(m_exc);
                // A null here makes later calls to CloseExcel and Exit skip the Excel steps.
                m_exc = null;
            }

            // Give Excel some time to clean up its temporary files created.  These will be cleaned on the
            // next close of a document, so it is mandatory for this instance of Excel either to be open
            // when the user opens a document or for this process to have been closed by the OS and not
            // still handling the Common and Proprietary folders.
            Thread.Sleep(1000);
        }
        #endregion
    }
}
