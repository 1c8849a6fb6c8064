/*
 * Provides shared plumbing for messaging Excel reports built on BaseExcelReport. The constructor
 * keeps the device name, output folder and description. A temp-file routine copies an .xls
 * template into a temp subfolder. Subclasses call the helpers while filling and formatting the
 * sheet: they write the header block with SetReportHeader while building their string grid, style
 * header rows with ProcessHeaderCells, and finish with SaveWorkBook, which records the saved path
 * in m_reportFilePath. GenerateExcelDocument wraps the base generation so that a failure is shown,
 * logged and ends in an Exit call.
 */
namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    using System;
    using System.IO;
    using Galdevia.ProVision.Common.CommonData;
    using Galdevia.ProVision.Common.CommonModel;
    using Galdevia.ProVision.Common.CommonUI;
    using Galdevia.ProVision.MMT.MMTData;

    /// <summary>
    /// Summary description for MessagingExcelReport.
    /// </summary>
    public class MessagingExcelReport : BaseExcelReport
    {
        /// <summary>
        /// Device name written into the header block; m_configPath is the folder SaveWorkBook saves
        /// into.
        /// </summary>
        protected string m_machineName;
        protected string m_configPath;
        protected string m_reportDescription;

        public MessagingExcelReport(string machineName, string configPath, string reportName, string reportDescription)
            : base(reportName)
        {
            m_machineName = machineName;
            m_configPath = configPath;

            m_reportDescription = reportDescription;
        }

        /// <summary>
        /// Any exception from the base generation is shown to the user, logged, and turned into an
        /// Exit call rather than propagated.
        /// </summary>
        protected override void GenerateExcelDocument()
        {
            try
            {
                DoGenerateExcelDocument();
            }
            catch (Exception e)
            {
                WindowHelper.DisplayError(e.Message);
                Log.Instance().LogEvent(Severity.Error, true, "Cannot open file.\n\n{0}", e.Message);
                Exit("Fail to display Excel Report");
            }
        }

        protected override void ExitReport(string errorMsg)
        {
        }

        protected override string GetTempFile()
        {
            try
            {
                // try combining report file path with local temp folder path
                string sourceFilePath = Path.Combine(MMTConfig.MMTDataPath, "MessagingTemp.xls");
                // The target keeps only the file-name part of m_reportName, placed in
                // TEMP_SUB_DIRECTORY under the system temp folder.
                string destinationPath = Path.Combine(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY), Path.GetFileName(m_reportName));
                if (!Directory.Exists(Path.GetDirectoryName(destinationPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                }
                // If an old copy exists it is deleted; if deletion fails, a numeric suffix is
                // appended to the current name and the loop checks again. Suffixes stack: a locked
                // Report.xls gives Report 2.xls, and if that is locked too, Report 2 3.xls.
                int index = 2;
                while (File.Exists(destinationPath))
                {
                    try
                    {
                        File.Delete(destinationPath);
                        break;
                    }
                    catch
                    {
                        // nothing we can do
                    }
                    destinationPath = Path.GetDirectoryName(destinationPath) + Path.DirectorySeparatorChar +
                                      Path.GetFileNameWithoutExtension(destinationPath) + " " + System.Convert.ToString(index) + Path.GetExtension(destinationPath);
                    ++index;
                }
                File.Copy(sourceFilePath, destinationPath);
                // Clears attributes carried over from the template, such as read-only, so the copy
                // can be opened and written.
                File.SetAttributes(destinationPath, FileAttributes.Normal);
                return destinationPath;
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Error, true, "Failed to create estimate report! {0}", e.Message);
                // Callers get null rather than an exception when the template cannot be copied.
                return null;
            }
        }

        /// <summary>
        /// Colors the first cell of each header row and autosizes the cell
        /// </summary>
        protected void ProcessHeaderCells(int rowIndex)
        {
            object objRange;
            string sRange;

            // Text in column A up to the first hyphen is made bold, or the whole text if there is
            // none; for "Device Name - X" only "Device Name " is bold.
            sRange = "A" + rowIndex.ToString();
            objRange = GetRange(m_objSheet, sRange, sRange);
            String text = (String)GetRangeText(objRange);
            int hyphenIndex = text.IndexOf('-');
            int boldIndex = (hyphenIndex == -1) ? text.Length : hyphenIndex;
            SetRangeBold(objRange, 0, boldIndex, true);

            // autofit row height
            string sRangeTo = "B" + rowIndex.ToString();
            objRange = GetRange(m_objSheet, sRange, sRangeTo);
            MergeCells(objRange);
            WrapText(objRange);
            // The merged A:B cell is taken to hold about 65 characters per line, so a
            // 140-character text gives 140/65+1 = 3 lines and triples the current row height.
            int numRows = (text.Length / 65) + 1;
            double rowHeight = (double)objRange.GetType().InvokeMember("RowHeight",
                      System.Reflection.BindingFlags.GetProperty, null, objRange, null);
            parameters = new Object[] { rowHeight * numRows };
            objRange.GetType().InvokeMember("RowHeight", System.Reflection.BindingFlags.SetProperty, null, objRange, parameters);
        }

        /// <summary>
        /// Saves to m_configPath as report name plus timestamp plus .txt, and throws before saving
        /// if the full path is over 218 characters.
        /// </summary>
        protected void SaveWorkBook()
        {
            // save the report
            string fileName = m_reportName + " " + MMTConfig.CurrentTimeStamp() + ".txt";
            string filePath = Path.Combine(m_configPath, fileName);
            if (filePath.Length > 218)		// 218 won't cause any problem with hosting a local folder
            {
                throw new Exception(string.Format("File path \"{0}\" exceeds the max length {1}!", filePath, 218));
            }
            parameters = new Object[] { filePath };
            // Late-bound call to the workbook's SaveAs, passing only the file path.
            m_objBook.GetType().InvokeMember("SaveAs", System.Reflection.BindingFlags.InvokeMethod, null, m_objBook, parameters);
            Log.Instance().LogEvent(Severity.Info, true, "The report has been saved in file {0}.", filePath);
            m_reportFilePath = filePath;
        }

        /// <summary>
        /// Expects a grid of at least three rows and two columns: row 0 gets the device name and
        /// time, row 2 the title line. A null description drops the dash; an empty one still leaves
        /// a trailing " - ".
        /// </summary>
        protected void SetReportHeader(string[,] saRet)
        {
            saRet[0, 0] = "Device Name - " + m_machineName;

            DateTime now = DateTime.Now;
            // "F" is the full date and long time pattern of the current culture.
            string generatedTime = now.ToString("F");
            saRet[0, 1] = "Time Produced - " + generatedTime;

            string sDash = (m_reportDescription == null) ? string.Empty : " - ";
            saRet[2, 0] = m_reportName + sDash + m_reportDescription;
        }
    }
}
