using System;
using System.Data;
using System.Collections;

using Galdevia.ProVision.MMT.MMTData;

namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    /// <summary>
    /// Each mailbox section starts with a heading row, and the rows after each heading are tracked
    /// in m_sectionHeaders for formatting.
    /// </summary>
    public class MailboxEstimateExcelReport : MessagingExcelReport
    {
        private EstimateReport m_report;
        private const string SUB_TOTAL = "Total = {0} {1}";
        private ArrayList     m_sectionHeaders = new ArrayList();

        public MailboxEstimateExcelReport(EstimateReport report, string machineName, string configPath) :
            base(machineName, configPath, report.ReportName, "the following is a list of the audibles present in the device mailboxes and their sizes.")
        {
            m_report = report;
            if (m_report.ReportTable == null)
            {
                throw new Exception("Table not found: " + m_reportName);
            }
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

            // Throws if no section header was ever added, since the index would be -1.
            rowIndex = ((int)(m_sectionHeaders[m_sectionHeaders.Count - 1]));

            // Bolds the first column of the seven rows that start at the last recorded section
            // row.
            for (int i = 0; i < 7; ++i)
            {
                ProcessHeaderCells(rowIndex++);
            }

            AutoFitColWidth(rowIndex, iColumnCnt, oFormat);

            SaveWorkBook();

            return true;
        }

        /// <summary>
        /// Writes "&lt;column 0 caption&gt; &lt;mailbox&gt;" and the column 2 caption on one row,
        /// then records the next row index. That index is 0-based in the array, so it points at the
        /// heading's own row on the 1-based sheet.
        /// </summary>
        private void AddeSectionHeader(ref string[,] saRet, ref int rowIndex, string mailboxNum)
        {
            DataColumn col = m_report.ReportTable.Columns[0];
            saRet[rowIndex, 0] = col.Caption + " " + mailboxNum;

            col = m_report.ReportTable.Columns[2];
            saRet[rowIndex++, 1] = col.Caption;
            m_sectionHeaders.Add(rowIndex);
        }
    }
}
