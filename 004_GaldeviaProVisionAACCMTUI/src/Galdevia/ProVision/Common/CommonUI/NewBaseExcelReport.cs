/*
 * Wraps Excel automation for report classes in two flows. DisplayReport starts Excel with a blank
 * workbook, runs the subclass's SettingData and ConfigureSpreadsheet through
 * GenerateExcelDocument, and leaves Excel visible. Populate calls OpenExcel, runs the subclass's
 * PopulateData, then closes the book, quits Excel and releases each COM object. A failure at any
 * stage goes through Exit, which marks the book saved, returns Excel to the user, calls the
 * ExitReport hook and starts temp-file cleanup in the background. The cell helpers take 1-based
 * rows and columns and convert them to A1 names where a Range is needed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace Galdevia.ProVision.Common.CommonUI
{
    /// <summary>
    /// Utility class for generation of excel spread sheet reports
    /// </summary>
    public partial class NewBaseExcelReport
    {
        #region protected fields (and constants)
        /// <summary>
        /// ExcelReport refuses tables wider than this in SettingData.
        /// </summary>
        protected const int MAX_EXCEL_COLUMN = 256;

        protected const string FAIL_ON_INIT = "Fail to initialize Excel";
        protected const string FAIL_ON_DISPLAY = "Fail to display Excel Report";
        protected const string FAIL_ON_SET_DATA = "Failed to set data in Excel report";
        protected const string FAIL_ON_POPULATE = "Fail to populate Excel report";
        protected const string FAIL_ON_CONFIG_REPORT = "Fail to configure Excel report";

        protected string m_reportName;

        /// <summary>
        /// Holds the workbook given to the two-argument constructor, or the saved copy's path after
        /// saveAs; CleanTemp spares the file at this path.
        /// </summary>
        protected string m_reportFilePath;

        protected string m_worksheetName;
        protected Excel.Application m_exc;

        protected Excel.Workbook m_objBook;

        protected Excel.Worksheet m_objSheet;

        /// <summary>
        /// Argument array for the late-bound Close call; the leading false tells Excel to discard
        /// changes.
        /// </summary>
        private object[] parameters;

        /// <summary>
        /// GetTempFile reads this as the folder holding EXCEL_FILE_TEMPLATE, so subclasses using
        /// DisplayReport must override it.
        /// </summary>
        protected virtual string SourcePath
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        #region protected methods

        /// <summary>
        /// Create excel report from input dataset. This will look up the standard file for
        /// the excel file.	
        /// </summary>
        /// <returns>True if successful</returns>
        protected virtual bool PopulateData()
        {
            // The base versions of these three hooks throw, so Populate needs PopulateData
            // overridden and DisplayReport needs SettingData and ConfigureSpreadsheet overridden.
            throw new NotImplementedException();
        }

        protected virtual bool SettingData(ref int iRowCnt, ref int iColumnCnt)
        {
            throw new NotImplementedException();
        }

        protected virtual bool ConfigureSpreadsheet(
            int iRowCnt,
            int iColumnCnt)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region constructor
        public NewBaseExcelReport(String reportName)
        {
            m_reportName = reportName;
        }

        // pass the reportName as the Workbook name for importing configs
        public NewBaseExcelReport(String workbookName, String worksheetName)
        {
            // m_reportName stays null here; the workbook path takes its place.
            m_reportFilePath = workbookName;
            m_worksheetName = worksheetName;
        }
        #endregion

        #region public methods
        /// <summary>
        /// This is called when you don't want the end user to
        /// see what is happening on the screen i.e. create excel workbook
        /// </summary>
        public void Populate()
        {
            // On failure Exit runs and nothing is populated.
            if (!OpenExcel())
            {
                Exit(FAIL_ON_INIT);
                return;
            }
            ExcelCallback PopulateExcelCallback = new ExcelCallback(this.PopulateExcelDocument);
            PopulateExcelCallback();

            // A subclass such as ExcelSIPConfig has already saved the book itself; marking it
            // saved clears the unsaved state before Cleanup runs synchronously and CloseExcel
            // shuts Excel down.
            m_objBook.Saved = true;
            m_exc.UserControl = false;
            Cleanup();
            this.CloseExcel();
        }
        
        /// <summary>        
        /// Terminates process of excel in a different way than this.Exit() 
        /// Use this when the user wants to interact with an open workbook (e.g. ExcelSIPConfig)
        /// this.Exit() closes down excel through GenerateExcelDocument() 
        /// </summary>
        private void CloseExcel()
        {
            // Releases the sheet, then the book, then the application, nulling each one, so a
            // repeated call stops at this check.
            if (m_exc == null)
            {
                return;
            }

            if (m_objSheet != null)
            {
                this.RealeaseCOM(m_objSheet);
                m_objSheet = null;
            }

            if (m_objBook != null)
            {
                try
                {
                    // Close is invoked late-bound with any error ignored, so the book is still
                    // released even if Close fails.
                    parameters = new object[] { false, Type.Missing, Type.Missing };
                    m_objBook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, m_objBook, parameters);
                }
                catch { }

                this.RealeaseCOM(m_objBook);
                m_objBook = null;
            }

            if (m_exc != null)
            {
                m_exc.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, m_exc, null);
                this.RealeaseCOM(m_exc);
                m_exc = null;
            }

            // Blocks the calling thread for one second after Quit before returning.
            System.Threading.Thread.Sleep(1000);

        }

        // Method to release COM Object
        private void RealeaseCOM(object oCOM)
        {
            try
            {
                // Errors are swallowed so that releasing an already-released or non-COM object
                // does not abort shutdown.
                Marshal.ReleaseComObject(oCOM);
            }
            catch { }
        }
        
        /// <summary>
        /// //This is called when the user may need to control the report e.g. clear
        /// formatting, save to other file, etc.
        /// </summary>
        public void DisplayReport()
        {
            // Unlike Populate, this flow leaves Excel running and visible for the user and does
            // not release the COM objects.
            if (!InitializeExcel())
            {
                Exit(FAIL_ON_INIT);
                return;
            }

            new ExcelCallback(GenerateExcelDocument)();

            m_objBook.Saved = true;

            m_exc.Visible = true;
            m_exc.UserControl = false;
            Cleanup();            
        }

        protected void MakeVisible(bool visibility)
        {
            m_exc.Visible = visibility;
        }

        protected int GetLastUsedRow()
        {
            // A backwards by-row search for any value wraps from the first cell to the last
            // non-empty row. On an empty sheet Find returns null, so reading Row throws.
            Excel.Range range = m_objSheet.Cells.Find("*", Type.Missing, Excel.XlFindLookIn.xlValues,
                Excel.XlLookAt.xlWhole, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlPrevious,
                false, false);

            return range.Row;
        }

        private bool InitializeExcel()
        {
            try
            {
                // A template copy must land in the temp folder before Excel starts; if it cannot,
                // no Excel process is created.
                if (this.GetTempFile() == null)
                {
                    return false;
                }

                // Create application
                m_exc = new Excel.Application();
                if (m_exc == null)
                {
                    MessageBox.Show("Error: Excel could not be started.");
                    return false;
                }
                // Missing.Value creates a blank workbook, whose active sheet becomes m_objSheet.
                m_objBook = m_exc.Workbooks.Add(Missing.Value);
                m_objSheet = m_objBook.ActiveSheet;
                m_objBook.Title = m_reportName;
            }
            catch (Exception ex)
            {
                // The type-library text, found at the top level or one level down, gets the
                // language-settings message and any other error shows its own text; either way
                // false sends the caller to Exit.
                if(ex.Message.Contains("Old format or invalid type library.") ||
                    (ex.InnerException != null && ex.InnerException.Message.Contains("Old format or invalid type library.")))
                {
                    MessageBox.Show("Error starting Excel." +
                    "\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language." +
                    "\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
                }
                else
                {
                    MessageBox.Show(string.Format("The following error occurred whilst initialising excel: {0}", ex.Message));
                }

                return false;
            }

            return true;

        }

        protected void Exit(string errorMsg)
        {
            // Marks the book saved so no prompt appears, and UserControl true hands the running
            // Excel over to the user.
            if (m_exc != null && m_objBook != null)
            {
                m_objBook.Saved = true;
            }
            if (m_exc != null)
            {
                m_exc.UserControl = true;
            }
            ExitReport(errorMsg);
            // Cleanup starts asynchronously through the delegate's BeginInvoke, so Exit returns
            // without waiting for the deletes.
            new ExcelCallback(Cleanup).BeginInvoke(null, null);
        }

        protected virtual void ExitReport(string errorMsg)
        {
        }

        private void Cleanup()
        {
            // Any error from CleanTemp is ignored, so cleanup never fails the report flow.
            try
            {
                CleanTemp();
            }
            catch (Exception)
            {
            }

        }

        #region private methods
        /// <summary>
        /// Any exception from the populate step is shown, logged as an error and turned into Exit
        /// with the display failure message. Populate itself then still goes on to close Excel.
        /// </summary>
        protected virtual void PopulateExcelDocument()
        {
            try
            {
                DoPopulateExcelDocument();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
                Log.Instance().LogEvent(Severity.Error, true, string.Format("Cannot open excel file.\n\n{0}", ex.Message));
                Exit(FAIL_ON_DISPLAY);
            }
        }

        protected virtual void GenerateExcelDocument()
        {
            try
            {
                DoGenerateExcelDocument();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
                Log.Instance().LogEvent(Severity.Error, true, string.Format("Cannot open excel file.\n\n{0}", ex.Message));
                Exit(FAIL_ON_DISPLAY);
            }
        }

        protected virtual void DoPopulateExcelDocument()
        {
            // A false result exits with the set-data message; ExcelSIPConfig returns true after
            // its own save and Exit.
            if (!PopulateData())
            {
                Exit(FAIL_ON_SET_DATA);
                return;
            }
        }

        protected virtual void DoGenerateExcelDocument()
        {
            // Both counts start at 0, are filled by reference in SettingData, and are then passed
            // as the range size to ConfigureSpreadsheet. A false from either step exits with its
            // own message and skips what follows.
            int iColumnCnt = 0;
            int iRowCnt = 0;
            if (!SettingData(ref iRowCnt, ref iColumnCnt))
            {
                Exit(FAIL_ON_SET_DATA);
                return;
            }

            if (!ConfigureSpreadsheet(iRowCnt, iColumnCnt))
            {
                Exit(FAIL_ON_CONFIG_REPORT);
                return;
            }            
        }

        private void CleanTemp()
        {
            string[] tempFiles;
            try
            {
                // Deletes every file in the temp subfolder except the one at m_reportFilePath; a
                // locked file or a missing folder is skipped silently.
                tempFiles = Directory.GetFiles(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY));
                // this file is copied by .Net every time an unexpected exception happens
                // no idea how to prevent that so just deleting the file
                foreach (string file in tempFiles)
                {
                    if (file != m_reportFilePath)
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch
                        { }
                    }
                }


            }
            catch
            {
            }
        }

        protected virtual string EXCEL_FILE_TEMPLATE 
        {
            get
            {
                return "SMTTemp.xls";
            }
        }
        /// <summary>
        /// Subfolder of the user's temp path, shared by GetTempFile and CleanTemp.
        /// </summary>
        protected virtual string TEMP_SUB_DIRECTORY
        {
            get
            {
                return "PVN\\PEV";
            }
        }

        protected virtual void InitWorkSheet(object objBook)
        {
            m_objSheet.Name = GetFirstSheetName();
        }

        protected string GetFirstSheetName()
        {
            string name = m_reportName;
            // Excel caps sheet names at 31 characters, so a longer name keeps its first 28 and
            // adds three dots, 31 in all.
            if (name.Length > 31)
            {
                name = name.Substring(0, 28) + "...";
            }

            return name;
        }

        protected virtual string GetTempFile()
        {
            string newFile = null;
            try
            {
                // Copies the template from SourcePath into the temp subfolder as the report name
                // plus .xls. An existing file is deleted if possible; if deletion fails, numbered
                // names are tried, e.g. Report.xls, then Report 2.xls, then Report 3.xls, until
                // one is free or deletable.
                string oldFile = Path.Combine(this.SourcePath, EXCEL_FILE_TEMPLATE);
                string dir = Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY);
                string name = Path.GetFileName(m_reportName);
                string firstFile = Path.Combine(dir,name + ".xls");
                newFile = firstFile;
                // create folder
                Directory.CreateDirectory(Path.GetDirectoryName(firstFile));
                int counter = 2;
                while (File.Exists(newFile))
                {
                    try
                    {
                        File.Delete(newFile);
                        break;
                    }
                    catch (Exception ex)
                    {
                    }
                    newFile = Path.GetDirectoryName(firstFile)
                     + Path.DirectorySeparatorChar
                     + Path.GetFileNameWithoutExtension(firstFile)
                     + " " + Convert.ToString(counter)
                     + Path.GetExtension(firstFile);
                    counter++;
                }
                File.Copy(oldFile, newFile);
                // AACCMT users gets an access denied. File is copied with readonly attribute
                File.SetAttributes(newFile, FileAttributes.Normal);
            }
            catch (Exception ioe)
            {
                // Any failure, including a missing template, is logged and turned into null, which
                // InitializeExcel treats as a failed start.
                Log.Instance().LogEvent(Severity.Error, true, "Failed to save form '{0}'! {1}", new object[] { "formName", ioe.Message });
                return null;
            }
            return newFile;
        }
        #endregion
        #endregion

        #region Excel format functions

        protected void FormatColHeader(int colCount, int rowIndex, string sCell, object objRange)
        {
        }

        /// <summary>
        /// 
        /// auto format for column width
        /// </summary>
        protected void AutoFitColWidth(int iRowCnt, int iColumnCnt)
        {

            string sStartingCellName = GetCellName(1, 1);
            // The range runs one column past iColumnCnt, e.g. 10 rows by 3 columns fits A1:D10.
            string sEndingCellName = GetCellName(iRowCnt, iColumnCnt + 1);
            Excel.Range range = m_objSheet.Range[sStartingCellName, sEndingCellName];

            ////autofit the columns
            range.EntireColumn.AutoFit();

            range.VerticalAlignment = Excel.XlVAlign.xlVAlignTop;
        }

        protected void saveAs(string fileName)
        {
            string reportPath = fileName;

            // SaveCopyAs writes a copy without renaming the open workbook, and the path is then
            // kept for DisplayOnly and CleanTemp.
            m_objBook.SaveCopyAs(reportPath);
            m_reportFilePath = reportPath;
        }

        protected void WriteCell(int row, int column, string str)
        {
            // Row and column are 1-based, as Excel's Cells indexer expects.
            m_objSheet.Cells[row, column] = str;
        }

        protected string GetCellValue(int row, int column)
        {
            string cellName = GetCellName(row, column);
            Excel.Range range = m_objSheet.Range[cellName, Type.Missing];
            // An empty cell has a null Value2, so reading one throws instead of returning an empty
            // string.
            string result = range.Cells.Value2.ToString();
            return result;
        }

        /// <summary>
        /// Builds the column letters in bijective base 26 from the right. Column 28 gives (27 % 26)
        /// + 65 = B, then 27 / 26 = 1 gives A, so row 5 becomes AB5; column 26 gives Z alone.
        /// </summary>
        protected string GetCellName(int row, int column)
        {
            string cellName = "";
            do
            {
                cellName = Convert.ToChar((((column - 1) % 26) + 65)).ToString() + cellName;
                column = (column - 1) / 26;
            }
            while (column > 0);
            return cellName + row.ToString();
        }

        protected void FillCellYellow(int row, int col)
        {
            string cellName = GetCellName(row, col);
            Excel.Range range = (Excel.Range)m_objSheet.Range[cellName, Type.Missing];
            // ToOle converts the color to the OLE value that Interior.Color takes.
            range.Interior.Color = ColorTranslator.ToOle(Color.Yellow);
        }

        protected void SetCellBold(int row, int col)
        {
            SetRangeBold(row, col, row, col);
        }
        protected void SetRangeBold(int row1, int col1, int row2, int col2)
        {
            string cellName1 = GetCellName(row1, col1);
            string cellName2 = GetCellName(row2, col2);
            Excel.Range range = (Excel.Range)m_objSheet.Range[cellName1, cellName2];

            SetBold(range);
        }
        protected void SetBold(Excel.Range range)
        {
            range.Font.Bold = true;
        }
        protected void KillDuplicates(int colIndex)
        {
            // colIndex counts from the used range's first column, and xlNo means there is no
            // header row, so the first row takes part in the comparison.
            m_objSheet.UsedRange.RemoveDuplicates(colIndex, Excel.XlYesNoGuess.xlNo);  
        }
        #endregion
    }
}
