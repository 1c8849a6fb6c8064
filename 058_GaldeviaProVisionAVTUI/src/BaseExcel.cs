/*
 * Builds an Excel workbook through late-bound COM calls. DisplayReport copies a template into a
 * temp folder, starts Excel and opens the copy. InitWorkSheet then fills one worksheet per entry
 * of m_reportTable, saves the book, closes Excel and opens the saved file. Each sheet goes through
 * DoGenerateExcelDocument, which runs SettingData, PopulateSpreadsheet and ConfigureSpreadsheet in
 * that order and stops with Exit on the first false result; subclasses supply the data, layout,
 * template folder and save step. The Excel objects live in fields, and the helpers that pass
 * arguments to Excel all share the one parameters array, so their calls must not overlap.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
 using Galdevia.ProVision.Common.CommonUI;
 using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
 using Galdevia.ProVision.Common.CommonDiagramUI;
using System.Threading;


namespace Galdevia.ProVision.AVT.UI
{
    /// <summary>
    /// No-argument callback; readAndSaveData wraps GenerateExcelDocument in it and invokes it at
    /// once on the same thread, which is why the sheet index travels through the nSheet field.
    /// </summary>
    public delegate void ExcelCallback();

    /// <summary>
    /// SettingData and ConfigureSpreadsheet return false here, so a subclass must override both or
    /// every sheet ends in Exit.
    /// </summary>
    public class BaseExcel
    {
        /// <summary>
        /// Sheet index handed from readAndSaveData to GenerateExcelDocument, since the callback
        /// delegate takes no arguments.
        /// </summary>
        private int nSheet;
        /// <summary>
        /// Used for the temp copy's file name in GetTempFile, and by ExcelReport for the saved file
        /// name and the footnote.
        /// </summary>
        protected string m_reportName;
        /// <summary>
        /// Number of rows in the current sheet's data array; set by SettingData and read by
        /// PopulateSpreadsheet to size its chunks.
        /// </summary>
        protected int m_rowCount;
        /// <summary>
        /// Path of the saved report; set by SaveWorkBook, opened at the end of InitWorkSheet, and
        /// the one file CleanTemp leaves in place.
        /// </summary>
        protected string m_reportFilePath;

        // excel objects
        protected object m_exc;
        protected object m_objBooks;
        protected object m_objBook;
        protected object m_objSheets;
        /// <summary>
        /// Worksheet currently being filled; GetRange callers such as PopulateSpreadsheet,
        /// FormatColHeader, AutoFitColWidth and ProcessFirstRow all read this field, so it must be
        /// set before a sheet is generated.
        /// </summary>
        protected object m_objSheet;
        /// <summary>
        /// Argument array reused by the InvokeMember calls; each helper normally refills it, but a
        /// call that passes it without refilling sends whatever the previous call left, which
        /// InitWorkSheet's Title call relies on.
        /// </summary>
        protected object[] parameters;

        /// <summary>
        /// Worksheet names by table position; InitWorkSheet names sheet i+1 after entry i, so there
        /// must be an entry for each table in m_reportTable, and ExcelReport picks its data source
        /// by checking the name.
        /// </summary>
        protected string[] tableName = {"Event Log & Analysis","All Nodes", "System Manager", "Session Manager", "Entity Links", "LHNR"};
        

        // misc constants
        protected const int MAX_EXCEL_ROW = 65536;
        /// <summary>
        /// Column limit of the .xls format; ExcelReport rejects a sheet with more columns.
        /// </summary>
        protected const int MAX_EXCEL_COLUMN = 256;
        /// <summary>
        /// Rows written per Value2 assignment in PopulateSpreadsheet.
        /// </summary>
        protected const int ROWS_AT_ONCE = 333;
        protected const string FIRST_CELL = "A1";
        protected const string SECOND_CELL = "B1";
        protected const string THIRD_CELL = "C1";
        /// <summary>
        /// Characters counted as one wrapped line when ProcessHeaderCells sizes the footnote row.
        /// </summary>
        protected const int CHARS_PER_ROW = 80;
        protected const string FIRST_COLUMN = "A";
        protected const string THIRD_COLUMN = "C";
        protected const string STR_FAILED = "Failed!";
        protected const string STR_PASSED = "Passed!";
        protected const int MAX_EXCEL_SHEETS = 8;

        /// <summary>
        /// One grid object per sheet, in sheet order; its length decides how many worksheets
        /// InitWorkSheet fills.
        /// </summary>
        protected object[] m_reportTable;

        // error messages
        protected const string FAIL_ON_INIT = "Fail to initialize Excel";
        protected const string FAIL_ON_DISPLAY = "Fail to display Excel Report";
        protected const string FAIL_ON_SET_DATA = "Failed to set data in Excel report";
        protected const string FAIL_ON_POPULATE = "Fail to populate Excel report";
        protected const string FAIL_ON_CONFIG_REPORT = "Fail to configure Excel report";

        public BaseExcel(string reportName, object[] dt)
        {
            m_reportTable = dt;
            m_reportName = reportName;
        }

        /// <summary>
        /// All the work happens inside InitializeExcel, including filling, saving and opening the
        /// report; a false result means some step failed, and Exit then releases whatever Excel
        /// objects were already created.
        /// </summary>
        public void DisplayReport()
        {
            if (!InitializeExcel())
            {
                Exit(FAIL_ON_INIT);
                return;
            }
        }


        /// <summary>
        /// Fills sheet i synchronously; if generation failed, Exit has already run Cleanup and set
        /// m_exc to null, so the method returns before touching the released workbook.
        /// </summary>
        public void readAndSaveData(int i)
        {
            nSheet = i;
            new ExcelCallback(GenerateExcelDocument).Invoke();
            if (m_exc == null)
            {
                return;
            }
            parameters = new object[1] { true };
            m_objBook.GetType().InvokeMember("Saved",
                BindingFlags.SetProperty, null, m_objBook, parameters);

            parameters = new object[1] { true };

            m_exc.GetType().InvokeMember("UserControl",
                BindingFlags.SetProperty, null, m_exc, parameters);

            if (m_objSheet != null)
            {
                m_objSheet = null;
            }
        }

        /// <summary>
        /// Folder holding the template; with the default empty string, Path.Combine in GetTempFile
        /// yields just the template name, a path relative to the current directory.
        /// </summary>
        protected virtual string SourcePath
        {
            get
            {
                // subclass to supply the template folder
                return string.Empty;
            }
        }


        protected virtual string EXCEL_FILE_TEMPLATE
        {
            get { return "SMTTemp.xls"; }
        }

        /// <summary>
        /// Subfolder of the system temp folder that receives the working copy; CleanTemp empties
        /// the same folder.
        /// </summary>
        protected virtual string TEMP_SUB_DIRECTORY
        {
            get { return "PVN\\PEV"; }
        }

        /// <summary>
        /// Contract: fill saRet with m_rowCount rows by iColumnCnt strings, set m_rowCount and
        /// iColumnCnt, and return true; false makes DoGenerateExcelDocument exit with
        /// FAIL_ON_SET_DATA.
        /// </summary>
        protected virtual bool SettingData(ref int iColumnCnt, ref string[,] saRet, ref int index)
        {
            // subclass to implement specifics
            return false;
        }

        protected virtual bool PopulateSpreadsheet(int iColumnCnt, string[,] saRet)
        {
            // Populate the spreadsheet: can take a long time, so we do it in chunks
            int iPassCnt = (m_rowCount + 1) / ROWS_AT_ONCE;
            // Pass count is the ceiling of (m_rowCount + 1) / ROWS_AT_ONCE; for 700 rows, 701 /
            // 333 is 2 remainder 35, so 3 passes start at A1, A334 and A667 and write 333, 333 and
            // 34 rows.
            if (((m_rowCount + 1) % ROWS_AT_ONCE) != 0)
            {
                iPassCnt++;
            }

            object objRange = null;
            string sCell = FIRST_CELL;
            for (int iRowCnt = 0; iRowCnt < iPassCnt; iRowCnt++)
            {
                sCell = FIRST_COLUMN + Convert.ToString(1 + ROWS_AT_ONCE * iRowCnt);
                objRange = GetRange(m_objSheet, sCell, sCell);

                // Rows left for this pass; because the count uses m_rowCount + 1, the last pass
                // can be empty, e.g. 666 rows gives 3 passes and the third finds 0 and stops.
                int iMinVal = Math.Min(ROWS_AT_ONCE, m_rowCount - iRowCnt * ROWS_AT_ONCE);
                if (iMinVal <= 0)
                {
                    break;
                }

                // The chunk is copied into its own array because SetRangeData sizes the range to
                // exactly this array's rows and columns.
                string[,] saRetE = new string[iMinVal, iColumnCnt];
                for (int j = 0; j < iMinVal; j++)
                {
                    for (int i = 0; i < iColumnCnt; i++)
                    {
                        saRetE[j, i] = saRet[iRowCnt * ROWS_AT_ONCE + j, i];
                    }
                }
                SetRangeData(objRange, iMinVal, iColumnCnt, saRetE);
            }
            return true; ;
        }

        protected virtual bool ConfigureSpreadsheet(int iColumnCnt)
        {
            // subclass to implement specifics
            return false;
        }

        protected virtual void SaveWorkBook()
        {
        }
        /// <summary>
        /// AutoFit is applied to the whole columns the range touches, not only its cells.
        /// </summary>
        protected void AutoFitColumns(object objRange)
        {
            object objEntireColumn = objRange.GetType().InvokeMember("Columns",
                            BindingFlags.GetProperty, null, objRange, null);
            objEntireColumn.GetType().InvokeMember("AutoFit",
                BindingFlags.InvokeMethod, null, objEntireColumn, null);
        }

        /// <summary>
        /// Sets one edge of a Borders collection to a continuous line; the same array carries first
        /// the edge index, then the line style.
        /// </summary>
        protected void SetBorderOutline(object borders, Microsoft.Office.Interop.Excel.XlBordersIndex ind)
        {
            parameters = new object[] { ind };
            object myborder = borders.GetType().InvokeMember("Item",
                BindingFlags.GetProperty, null, borders, parameters);
            parameters[0] = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            myborder.GetType().InvokeMember("LineStyle",
                BindingFlags.SetProperty, null, myborder, parameters);
        }

        /// <summary>
        /// Colors the header row: the one-cell range is resized to 1 row by colCount columns before
        /// its Interior.ColorIndex is set.
        /// </summary>
        protected void SetColumnHeaderInterior(object objRange, int colCount)
        {
            parameters = new object[] { 1, colCount };
            objRange = objRange.GetType().InvokeMember("Resize",
                BindingFlags.GetProperty, null, objRange, parameters);

            object interior = objRange.GetType().InvokeMember("Interior",
                BindingFlags.GetProperty, null, objRange, null);
            parameters = new object[] { 19 };
            interior.GetType().InvokeMember("ColorIndex",
                BindingFlags.SetProperty, null, interior, parameters);
        }

        /// <summary>
        /// Writes a block in one COM call: the start cell is resized to rows by columns, which must
        /// match the array's dimensions, and the 2D array is assigned to Value2.
        /// </summary>
        protected void SetRangeData(object startRange, int rows, int columns,
            string[,] saRetE)
        {
            parameters = new object[] { rows, columns };
            startRange = startRange.GetType().InvokeMember("Resize",
                BindingFlags.GetProperty, null, startRange, parameters);

            parameters = new object[] { saRetE };
            startRange.GetType().InvokeMember("Value2",
                BindingFlags.SetProperty, null, startRange, parameters);
        }

        /// <summary>
        /// Range(param1, param2) on the sheet; passing the same address twice gives a single cell.
        /// </summary>
        protected object GetRange(object objSheet, object param1, object param2)
        {
            parameters = new object[] { param1, param2 };
            return objSheet.GetType().InvokeMember("Range",
                               BindingFlags.GetProperty, null, objSheet, parameters);
        }


        protected void WrapText(object objRange)
        {
            parameters = new object[] { true };
            objRange.GetType().InvokeMember("WrapText",
                BindingFlags.SetProperty, null, objRange, parameters);
        }

        protected void MergeCells(object objRange)
        {
            parameters = new object[] { true };
            objRange.GetType().InvokeMember("MergeCells",
                BindingFlags.SetProperty, null, objRange, parameters);
        }

        protected object GetRangeText(object objRange)
        {
            object sReportLine = objRange.GetType().InvokeMember("Text",
                BindingFlags.GetProperty, null, objRange, null);
            return sReportLine;
        }

        /// <summary>
        /// Calls Characters with the two index arguments (Excel reads the second as a length) and
        /// sets Font.Bold on the result, bolding part of a cell's text.
        /// </summary>
        protected void SetRangeBold(object objRange, object startIndex,
            object endIndex, object bold)
        {
            parameters = new object[] { startIndex, endIndex };
            object objChars = objRange.GetType().InvokeMember("Characters",
                BindingFlags.GetProperty, null, objRange, parameters);

            object objFont = objChars.GetType().InvokeMember("Font",
                BindingFlags.GetProperty, null, objChars, null);
            parameters = new object[] { bold };
            objFont.GetType().InvokeMember("Bold",
                BindingFlags.SetProperty, null, objFont, parameters);
        }



        protected object GetColumnWidth(object objRange)
        {
            return objRange.GetType().InvokeMember("ColumnWidth",
                BindingFlags.GetProperty, null, objRange, null);
        }

        protected object SetColumnWidth(object objRange, object param)
        {
            parameters = new object[] { param };
            return objRange.GetType().InvokeMember("ColumnWidth",
                BindingFlags.SetProperty, null, objRange, parameters);
        }

        /// <summary>
        /// Runs one sheet's generation; any exception is shown, logged and ends the whole report
        /// through Exit, which nulls m_exc so readAndSaveData and InitWorkSheet stop.
        /// </summary>
        protected virtual void GenerateExcelDocument()
        {
            try
            {
                DoGenerateExcelDocument(nSheet);
            }
            catch (Exception ex)
            {
                // Catch sheet-specific errors
                WindowHelper.DisplayError(ex.Message);
                Log.Instance().LogEvent(Severity.Error, true,
                                       String.Format("Cannot open excel file.\n\n{0}",
                                       ex.Message));
                Exit(FAIL_ON_DISPLAY);
            }

        }

        /// <summary>
        /// Worksheets.Item is 1-based, so InitWorkSheet passes iIndex + 1.
        /// </summary>
        protected object GetWorkSheet(object objSheets, int index)
        {
            parameters = new object[] { index };
            object objSheet = objSheets.GetType().InvokeMember("Item",
                               BindingFlags.GetProperty, null, objSheets, parameters);
            return objSheet;
        }

        protected void SetWorkSheetName(object objSheet, string name)
        {
            parameters = new object[] { name };
            objSheet.GetType().InvokeMember("Name",
                               BindingFlags.SetProperty, null, objSheet, parameters);
        }

        /// <summary>
        /// For each table it picks sheet iIndex + 1, names it, fills it through readAndSaveData and
        /// stops if that ended in Exit; only after all sheets succeed does it save, clean up and
        /// open the saved file. The template must already hold at least as many sheets as
        /// m_reportTable has entries.
        /// </summary>
        protected virtual void InitWorkSheet(object objBook)
        {
            m_objSheets = objBook.GetType().InvokeMember("Worksheets",
                               BindingFlags.GetProperty, null, objBook, null);

            for (int iIndex = 0; iIndex < m_reportTable.Length; iIndex++)
            {
                m_objSheet = GetWorkSheet(m_objSheets, iIndex+1);
                SetWorkSheetName(m_objSheet, GetSheetName(iIndex));
                // parameters still holds { name } from SetWorkSheetName, so the workbook Title is
                // set to the current sheet's name.
                m_objBook.GetType().InvokeMember("Title",
                           BindingFlags.SetProperty, null, m_objBook, parameters);
                if (iIndex == 0)
                {
                    m_objSheet.GetType().InvokeMember("Select",
                                       BindingFlags.InvokeMethod, null, m_objSheet, null);
                }
                readAndSaveData(iIndex);
                if (m_exc == null)
                {
                    return;
                }
            }

            // SaveWorkBook must run before Cleanup closes the book, and it sets the
            // m_reportFilePath that the next lines open.
            SaveWorkBook();
            Cleanup();
            WindowHelper.OpenFileInDefaultEditor(m_reportFilePath);
        }

        /// <summary>
        /// Sets the caption of the workbook's first window (Windows.Item(1)); the same array holds
        /// the index and then the caption.
        /// </summary>
        protected void SetWorkBookCaption(object objBook, object caption)
        {
            object objWindows = objBook.GetType().
                InvokeMember("Windows", BindingFlags.GetProperty,
                null, objBook,
                null);
            parameters = new object[1] { 1 };
            object objWindow = objWindows.GetType().InvokeMember(
                "Item",
                BindingFlags.GetProperty, null, objWindows,
                parameters);
            parameters[0] = caption;
            objWindow.GetType().InvokeMember(
                "Caption", BindingFlags.SetProperty,
                null, objWindow, parameters);
        }

        /// <summary>
        /// Converts a 1-based column number to letters by counting from one before 'A': 1 gives
        /// "A", 26 gives "Z", 27 rolls the last letter back to 'A' and raises the first to 'A',
        /// giving "AA", and 28 gives "AB". The first letter is emitted only once it has reached
        /// 'A', and the result has at most two letters.
        /// </summary>
        protected string GetColumnName(int iColumnId)
        {
            char cEndingChar = FIRST_COLUMN[0];
            char cBeginCchar = FIRST_COLUMN[0];
            // Both start one character before 'A', so the loop's first step lands on 'A'.
            cEndingChar--;
            cBeginCchar--;

            for (int i = 0; i < iColumnId; i++)
            {
                // have reached 'Z'
                if (cEndingChar == 'Z')
                {
                    cBeginCchar++;
                    cEndingChar = FIRST_COLUMN[0];
                }
                else
                {
                    cEndingChar++;
                }
            }
            if (cBeginCchar >= FIRST_COLUMN[0])
            {
                return cBeginCchar + cEndingChar.ToString();
            }
            return cEndingChar.ToString();
        }

        /// <summary>
        /// Marking the book Saved keeps Excel from asking to save it when it is shut down.
        /// UserControl is set to false, and the subclass gets ExitReport before everything is
        /// released.
        /// </summary>
        protected void Exit(string errorMsg)
        {
            if (m_exc != null && m_objBook != null)
            {
                parameters = new object[1] { true };
                m_objBook.GetType().InvokeMember("Saved",
                    BindingFlags.SetProperty, null, m_objBook, parameters);
            }

            if (m_exc != null)
            {
                parameters = new object[1] { false };
                m_exc.GetType().InvokeMember("UserControl",
                    BindingFlags.SetProperty, null, m_exc, parameters);
            }

            ExitReport(errorMsg);

            // Cleanup runs on the calling thread so no caller keeps using the released objects.
            Cleanup();
        }

        /// <summary>
        /// Hook called by Exit with the error text before Cleanup; the base does nothing, so only
        /// the messages already shown by GenerateExcelDocument or InitializeExcel reach the user.
        /// </summary>
        protected virtual void ExitReport(string errorMsg)
        {
        }

        /// <summary>
        /// could be overriden in subclasses to achieve different effect
        /// </summary>
        /// <param name="index"> the index of the table to write into the current sheet </param>
        protected virtual void DoGenerateExcelDocument(int index)
        {
            // default behaviors
            int iColumnCnt = 0;
            string[,] rgsRet = null;
            // index goes by ref so SettingData can read which table to load.
            if (!SettingData(ref iColumnCnt, ref rgsRet, ref index))
            {
                Exit(FAIL_ON_SET_DATA);
                return;
            }

            if (!PopulateSpreadsheet(iColumnCnt, rgsRet))
            {
                Exit(FAIL_ON_POPULATE);
                return;
            }

            // Configure the spreadsheet
            if (!ConfigureSpreadsheet(iColumnCnt))
            {
                Exit(FAIL_ON_CONFIG_REPORT);
                return;
            }
        }

        /// <summary>
        /// Copies the template into the temp subfolder under the report's file name and returns
        /// that path, or null after logging any failure. If an earlier copy cannot be deleted, a
        /// counter is appended: for a report named Audit it tries Audit.xls, then "Audit 2.xls",
        /// "Audit 3.xls", until a name is free or deletable.
        /// </summary>
        protected virtual string GetTempFile()
        {
            string sTemplate = null;

            try
            {
                string sSrc = Path.Combine(SourcePath, EXCEL_FILE_TEMPLATE);

                string sDest = Path.Combine(Path.Combine(Path.GetTempPath(),
                                            TEMP_SUB_DIRECTORY),
                                            Path.GetFileName(m_reportName) + ".xls");
                sTemplate = sDest;

                Directory.CreateDirectory(Path.GetDirectoryName(sDest));

                int counter = 2;
                while (File.Exists(sTemplate))
                {
                    try
                    {
                        File.Delete(sTemplate);
                        break;
                    }
                    catch
                    {
                        sTemplate = Path.GetDirectoryName(sDest) + Path.DirectorySeparatorChar +
                            Path.GetFileNameWithoutExtension(sDest) + " " +
                            Convert.ToString(counter) +
                            Path.GetExtension(sDest);
                        counter++;
                    }
                }

                File.Copy(sSrc, sTemplate);
                // File.Copy carries the template's attributes over, so flags such as read-only are
                // cleared before Excel opens the copy.
                File.SetAttributes(sTemplate, FileAttributes.Normal);
            }
            catch (Exception ex)
            {
                Log.Instance().LogEvent(Severity.Error,
                    true, "Failed to save form '{0}'! {1}",
                    "formName", ex.Message);
                return null;
            }
            return sTemplate;
        }

        protected string GetSheetName(int index)
        {
            return tableName[index];
        }

        /// <summary>
        /// AutoFits columns from A to the letter iColumnCnt places after 'A' (3 columns gives
        /// A1:D{rowIndex}), then widens A, B and C to 30 if they are narrower.
        /// </summary>
        protected void AutoFitColWidth(int rowIndex, int iColumnCnt, object objRange)
        {
            char ch = FIRST_CELL[0]; //'A';
            for (int iId = 0; iId < iColumnCnt; ++iId)
            {
                ++ch;
            }

            string cell1 = FIRST_CELL;
            string cell2 = ch.ToString() + rowIndex.ToString();

            objRange = GetRange(m_objSheet, cell1, cell2);

            AutoFitColumns(objRange);

            // set other columns more readable width
            ch = FIRST_CELL[0]; //'A';
            for (int iId = 0; iId < 3; ++iId)
            {
                cell1 = ch.ToString() + "1";
                objRange = GetRange(m_objSheet, cell1, cell1);
                // ColumnWidth comes back boxed as a double, hence the cast.
                if ((double)GetColumnWidth(objRange) < 30)
                {
                    SetColumnWidth(objRange, 30);
                }
                ++ch;
            }
        }

        /// <summary>
        /// Format the table header of a table
        /// </summary>
        /// <param name="colCount"> the number of columns in the table </param>
        /// <param name="rowIndex"> the row of the header row </param>
        /// <param name="sCell"> reused </param>
        /// <param name="objRange"> reused </param>
        protected void FormatColHeader(int colCount, int rowIndex, string sCell, object objRange)
        {
            object objBorders;

            if (colCount > 0)
            {
                sCell = "A" + rowIndex.ToString();

                objRange = GetRange(m_objSheet, sCell, sCell);

                SetColumnHeaderInterior(objRange, colCount);
            }

            for (int iIndex = 0; iIndex < colCount; ++iIndex)
            {
                // GetColumnName is 1-based, so column index 0 becomes "A".
                sCell = GetColumnName(iIndex + 1) + rowIndex.ToString();


                objRange = GetRange(m_objSheet, sCell, sCell);

                objBorders = objRange.GetType().InvokeMember("Borders",
                                    BindingFlags.GetProperty, null, objRange, null);

                SetBorderOutline(objBorders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight);
                SetBorderOutline(objBorders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom);
                SetBorderOutline(objBorders, Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop);
            }
        }

        /// <summary>
        /// Formats the title row: the labels in A1 and B1 are bolded and B1:C1 is merged so the
        /// second header has room.
        /// </summary>
        protected void ProcessFirstRow()
        {
            string cell = FIRST_COLUMN + "1";
            object objRange = null;

            char ch = FIRST_COLUMN[0];

            // set the heading part of the first row cells to bold
            for (int iId = 0; iId < 2; iId++)
            {
                cell = ch.ToString() + "1";
                objRange = GetRange(m_objSheet, cell, cell);

                string str = (string)GetRangeText(objRange);
                // The bold part is the label before the hyphen, such as "Project Name " in
                // "Project Name - X"; when there is no hyphen IndexOf is -1 and the whole text is
                // made bold.
                int indexOfHyphen = str.IndexOf('-');
                int endIndex = str.Length;
                // Empty cells get no bold.
                if (endIndex != 0)
                {
                    if (indexOfHyphen >= 0 && indexOfHyphen < endIndex)
                    {
                        SetRangeBold(objRange, 0, indexOfHyphen, true);
                    }
                    else
                    {
                        SetRangeBold(objRange, 0, endIndex, true);
                    }
                }
                ch++;
            }

            cell = SECOND_CELL;
            string cellEnd = THIRD_CELL;

            objRange = GetRange(m_objSheet, cell, cellEnd);

            MergeCells(objRange);
        }

        /// <summary>
        /// Any exception from the copy, Excel start-up or the whole of InitWorkSheet, SaveWorkBook
        /// included, lands in the catch, is shown in a message box and becomes false, on which
        /// DisplayReport runs Exit.
        /// </summary>
        private bool InitializeExcel()
        {
            try
            {
                string strTemp = GetTempFile();
                if (strTemp == null)
                {
                    return false;
                }

                // Starts Excel by its ProgID; all later calls go through reflection on the
                // returned object.
                m_exc = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application");
                if (m_exc == null)
                {
                    MessageBox.Show("Error: Excel could not be started.");
                    return false;
                }

                m_objBooks = GetWorkBooks(m_exc);
                m_objBook = OpenWorkBook(m_objBooks, strTemp);
                InitWorkSheet(m_objBook);
            }
            catch (Exception ex)
            {
                // The text is checked on the exception and on its inner exception, so a wrapped
                // COM error is also recognized.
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
                 BindingFlags.GetProperty, null, excelApp, null);
        }

        private object OpenWorkBook(object workBooks, string sTempFile)
        {
            // Only the file name is given; the other twelve slots are Missing.Value so Excel uses
            // its defaults for them.
            parameters = new object[13] { sTempFile, Missing.Value,
                                   Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                   Missing.Value, Missing.Value, Missing.Value,Missing.Value,
                                   Missing.Value, Missing.Value, Missing.Value};
            object objBook = workBooks.GetType().InvokeMember("Open",
                BindingFlags.InvokeMethod, null, workBooks, parameters);
            return objBook;
        }

        private void RealeaseCOM(object oCOM)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(oCOM);
            }
            catch
            {
                // possibable that the COM is already released, then an exception may thrown,
                // catch everything to avoid any further error 
            }
        }

        private void CleanTemp()
        {
            // remove all temp files, except the report file
            string strPath = Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY);

            try
            {
                // A missing folder makes GetFiles throw, which the outer catch ignores; a file
                // that cannot be deleted is skipped by the inner catch.
                string[] allFiles = Directory.GetFiles(strPath);

                foreach (string sFile in allFiles)
                {
                    if (sFile == m_reportFilePath)
                    {
                        continue;
                    }
                    try
                    {
                        File.Delete(sFile);
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Excel is closed before temp files are deleted, since the open workbook is the temp copy;
        /// all exceptions are swallowed so Exit and InitWorkSheet can always call it.
        /// </summary>
        private void Cleanup()
        {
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
        /// Releases the COM objects from child to parent: sheet, sheets, workbook after Close with
        /// SaveChanges false, workbooks, then Quit and release the application. Each field is
        /// nulled, so a second call returns at once.
        /// </summary>
        private void CloseExcel()
        {
            if (m_exc == null)
            {
                return;
            }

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
                    parameters = new object[3] { false, Missing.Value,
                                        Missing.Value
                                        };
                    // Close errors are ignored so the book and application are still released.
                    m_objBook.GetType().InvokeMember("Close",
                        BindingFlags.InvokeMethod, null, m_objBook, parameters);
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
                               BindingFlags.InvokeMethod, null, m_exc, null);

                RealeaseCOM(m_exc);
                m_exc = null;
            }

            // CleanTemp runs right after this returns, so this gives a one-second pause between
            // Quit and deleting the temp copy.
            Thread.Sleep(1000);
        }
    }
}
