using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Reflection;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    /// <summary>
    /// This estimate report builds its own temp copy from a template and saves with a timestamp
    /// into m_configPath. Errors are logged under m_logTopic.
    /// </summary>
    public class MessageExcelReport : BaseExcelReport
    {
        private EstimateReport m_report;
        private string m_machineName;
        private string m_configPath;
        private string m_logTopic;
        private const string SUB_TOTAL = "Total = {0} {1}";
        private ArrayList m_sectionHeaders = new ArrayList();

        public MessageExcelReport(EstimateReport report, string machineName, string configPath, string logTopic) :
            base(report.ReportName)
        {
            m_report = report;
            if (m_report.ReportTable == null)
            {
                // Fails at construction, so the later code can assume ReportTable is not null.
                throw new Exception("Table not found: " + m_reportName);
            }

            m_machineName = machineName;
            m_configPath = configPath;
            m_logTopic = logTopic;
        }

        //
        // Function: ConfigureSpreadsheet()
        // Purpose:  The spreadsheet must bee configuired as a table
        // Returns:  true = success, false = fail.
        //
        protected override bool ConfigureSpreadsheet(int iColumnCnt)
        {
            //Note that row and column indexes seem to start counting at 1
            String strFormat = null;
            Object oFormat = null;

            ProcessFirstRow();

            ProcessHeaderCells(3);

            int rowIndex = 0;

            //  Set column header formatting for section headings
            for (int i = 0; i < (m_sectionHeaders.Count - 1); i++)
            {
                rowIndex = ((int)(m_sectionHeaders[i]));
                FormatColHeader(iColumnCnt, rowIndex, strFormat, oFormat);
            }

            // Throws if no section header was ever recorded.
            rowIndex = ((int)(m_sectionHeaders[m_sectionHeaders.Count - 1]));

            for (int i = 0; i < 7; ++i)
            {
                ProcessHeaderCells(rowIndex++);
            }

            AutoFitColWidth(rowIndex, iColumnCnt, oFormat);

            SaveWorkBook();

            return true;
        }

        // Function:      ExitReport()
        // Description:   Overridden from BaseExcelReport; unneeded for this utility.
        protected override void ExitReport(String errorMsg)
        {
            // Left empty on purpose, so a report error does not run the base class's exit
            // handling.
            return;
        }

        //
        // Function: GenerateExcelDocument()
        // Purpose:  Iterate through the report table and populate each row with data
        //
        protected override void GenerateExcelDocument()
        {
            try
            {
                DoGenerateExcelDocument();
            }
            catch (Exception e)
            {
                // The error is shown to the user and logged before Exit runs, so the message is
                // still reported even if Exit ends processing.
                WindowHelper.DisplayError(e.Message);
                Log.Instance().LogEvent(Severity.Error, m_logTopic, String.Format("Cannot open file.\n\n{0}", e.Message));
                Exit("Fail to display Excel Report");
            }
        }

        // Function:    GetTempFile
        // Description: Copy given file to machine temp directory and return path.
        protected override String GetTempFile()
        {
            try
            {
                String localTemplatePath = Path.Combine(Config.MMTDataPath, "MessagingTemp.txt");
                // Only the file name of m_reportName is used, so any folder in the report name is
                // dropped inside the temp subdirectory.
                String tempPath = Path.Combine(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY), Path.GetFileName(m_reportName));
                if (!Directory.Exists(Path.GetDirectoryName(tempPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(tempPath));
                }
                // Copy file to machine temp directory. Prepare the new file.
                // If Excel is already open (and the user didn't delete the copy when they closed it previously),
                // attempts to re-copy the file will fail because the file is locked by Excel. So in that case,
                // we add a counter to the filename until we find a name that's not in use.
                for
                (
                    int iCounter = 2;
                    File.Exists(tempPath);
                    tempPath = Path.GetDirectoryName(tempPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(tempPath) + " " + System.Convert.ToString(iCounter) + Path.GetExtension(tempPath),
                    ++iCounter
                )
                {
                    // First, see if it already exists and is just not locked. If so, delete it and use that name.
                    try
                    {
                        // If the delete works, the old copy was not locked and its name is reused.
                        // If it throws, the loop adds " 2", " 3" and so on to the name.
                        File.Delete(tempPath);
                        break;
                    }
                    catch
                    { /* This happens normally, just trying the next number in the sequence, nothing to do here. */}
                }

                // Copy the file to the temp directory, with NOT READ-ONLY attributes, so Excel allows overwrite.
                File.Copy(localTemplatePath, tempPath);  // Copy the template to the machine's temp folder.
                // Copies of a read-only template would be read-only too, and Excel could not
                // overwrite them.
                File.SetAttributes(tempPath, FileAttributes.Normal);

                return tempPath;
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Error, m_logTopic, "Failed to create estimate report! {0}", e.Message);
                // A null path means no temp file was made; the caller has to handle this.
                return null;
            }
        }

        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet)
        {
            iColumnCnt = 2;
            m_rowCount = MailboxEstimateExcelReport.EstimateRowCount(m_report);
            saRet = new string[m_rowCount, iColumnCnt];
            SetReportHeader(ref saRet);
            saRet[2, 0] = m_reportName;
            MailboxEstimateExcelReport.FillEstimate(m_report, saRet, 4, AddeSectionHeader);
            return true;
        }

        private void AddeSectionHeader(ref string[,] saRet, ref int rowIndex, string mailboxNum)
        {
            DataColumn col = m_report.ReportTable.Columns[0];
            saRet[rowIndex, 0] = col.Caption + " " + mailboxNum;

            col = m_report.ReportTable.Columns[2];
            saRet[rowIndex++, 1] = col.Caption;
            m_sectionHeaders.Add(rowIndex);
        }

        //
        // Function:  SaveWorkBook()
        //
        private void SaveWorkBook()
        {
            String strTimeStamp = Config.CurrentTimeStamp;
            // For example, a report name "Estimate" with a timestamp T is saved as "EstimateT.txt"
            // in m_configPath.
            String saveFileName = m_reportName + strTimeStamp + ".txt";
            String reportFilePath = Path.Combine(m_configPath, saveFileName);

            // Paths longer than 218 characters are rejected before SaveAs is called.
            if (reportFilePath.Length > 218)
            {
                throw new Exception(String.Format("File path \"{0}\" exceeds the max length {1}!", reportFilePath, 218));
            }

            parameters = new Object[] { reportFilePath };

            // SaveAs is called through late binding, so no Excel interop assembly is referenced at
            // compile time.
            m_objBook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, m_objBook, parameters);

            Log.Instance().LogEvent(m_logTopic, "The report has been saved in file {0}.", reportFilePath);

            // Set only after a successful save, so a failed save leaves the previous path.
            m_reportFilePath = reportFilePath;
        }

        private void ProcessHeaderCells(int rowIndex)
        {
            string range;
            Object cell = null;
            range = "A" + rowIndex.ToString();
            cell = GetRange(m_objSheet, range, range);

            // The cell text is read back so that the bold range covers exactly its length; an
            // empty cell gives a length of 0.
            int txtLen = ((String)GetRangeText(cell)).Length;
            SetRangeBold(cell, 0, txtLen, true);
        }

        private void SetReportHeader(ref string[,] saRet)
        {
            saRet[0, 0] = "Machine Name - " + m_machineName;
            DateTime dateTime = DateTime.Now;
            // "F" is the full date and long time pattern of the current culture, so the text
            // depends on locale.
            String fmtedDateTime = dateTime.ToString("F");
            saRet[0, 1] = "Time Produced - " + fmtedDateTime;
        }
    }
}
