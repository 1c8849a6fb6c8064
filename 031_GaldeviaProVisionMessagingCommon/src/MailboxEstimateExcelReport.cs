/*
 * Lays out a mailbox size estimate as a two-column spreadsheet: one section for each run of
 * consecutive report rows that share a mailbox, listing items, sizes and a subtotal, then a
 * seven-row summary. EstimateRowCount sizes the grid and FillEstimate fills it from row 4, calling
 * back through the SectionHeader delegate for each heading. The callback here records each
 * heading's row in m_sectionHeaders, and ConfigureSpreadsheet later reads that list to format
 * those rows, so SettingData must run first.
 */
using System;
using System.Data;
using System.Collections;

using Galdevia.ProVision.MMT.MMTData;
using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    public class MailboxEstimateExcelReport : MessagingExcelReport
    {
        private EstimateReport m_report;
        private const string SUB_TOTAL = "Total = {0} {1}";
        /// <summary>
        /// Holds the row recorded for each section heading, in fill order; after a fill, the last
        /// entry is the Summary heading.
        /// </summary>
        private ArrayList     m_sectionHeaders = new ArrayList();

        public MailboxEstimateExcelReport(EstimateReport report, string machineName, string configPath) :
            base(machineName, configPath, report.ReportName, "the following is a list of the audibles present in the device mailboxes and their sizes.")
        {
            m_report = report;
            // Fails at construction because the fill, the row count and the caption lookups all
            // read ReportTable.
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

            // The last recorded row is the Summary heading; the seven calls pass that heading and
            // its six summary lines to ProcessHeaderCells, one row each.
            rowIndex = ((int)(m_sectionHeaders[m_sectionHeaders.Count - 1]));

            for (int i = 0; i < 7; ++i)
            {
                ProcessHeaderCells(rowIndex++);
            }

            AutoFitColWidth(rowIndex, iColumnCnt, oFormat);

            SaveWorkBook();

            return true;
        }

        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet)
        {
            iColumnCnt = 2;
            m_rowCount = EstimateRowCount(m_report);
            saRet = new string[m_rowCount, iColumnCnt];
            SetReportHeader(saRet);
            FillEstimate(m_report, saRet, 4, AddeSectionHeader);
            return true;
        }

        /// <summary>
        /// Callback that writes one section heading at rowIndex and must advance rowIndex past it;
        /// the row count assumes each heading uses exactly one row.
        /// </summary>
        internal delegate void SectionHeader(ref string[,] saRet, ref int rowIndex, string mailboxNum);

        /// <summary>
        /// Rows of the report: 4 heading rows, per mailbox its heading, items, total and a blank
        /// row, then the 7 rows of the summary.
        /// </summary>
        internal static int EstimateRowCount(EstimateReport report)
        {
            int mailboxes = 0;
            for (int i = 0; i < report.Count; i++)
            {
                // Counts runs, not distinct mailboxes: a mailbox whose rows are split by another
                // mailbox's rows gets two sections, just as FillEstimate emits them.
                if (i == 0 || (string)report.ReportTable.Rows[i][0] != (string)report.ReportTable.Rows[i - 1][0])
                {
                    mailboxes++;
                }
            }
            // Example: mailbox A with 3 items and B with 2 gives 4 + 5 + 3*2 + 7 = 22 rows, with
            // the last one written at index 21; an empty report still needs 11 rows.
            return 4 + report.Count + 3 * mailboxes + 7;
        }

        /// <summary>
        /// From rowIndex on: a section per mailbox (its rows are consecutive in the report) with
        /// each item's size and the mailbox total, then the summary section.
        /// </summary>
        internal static void FillEstimate(EstimateReport report, string[,] saRet, int rowIndex, SectionHeader addSectionHeader)
        {
            // largest starts at -1 so the first mailbox is taken even with a zero total; later
            // ties keep the earlier mailbox because the test is strict.
            long total = 0, mailboxTotal = 0, largest = -1;
            string largestMailbox = string.Empty;
            int mailboxes = 0;
            for (int i = 0; i < report.Count; i++)
            {
                DataRow row = report.ReportTable.Rows[i];
                string mailbox = (string)row[0];
                if (i == 0 || mailbox != (string)report.ReportTable.Rows[i - 1][0])
                {
                    addSectionHeader(ref saRet, ref rowIndex, mailbox);
                    mailboxes++;
                    mailboxTotal = 0;
                }
                long size;
                // A size that does not parse as a whole number is still shown in its row but is
                // left out of both totals.
                if (long.TryParse((string)row[2], out size))
                {
                    mailboxTotal += size;
                    total += size;
                }
                saRet[rowIndex, 0] = (string)row[1];
                saRet[rowIndex++, 1] = (string)row[2];
                // On the last item of a run, the subtotal goes in column 1 of the next row, and
                // rowIndex skips that row plus one blank row.
                if (i == report.Count - 1 || mailbox != (string)report.ReportTable.Rows[i + 1][0])
                {
                    saRet[rowIndex, 1] = string.Format(SUB_TOTAL, mailboxTotal, report.Unit);
                    rowIndex += 2;
                    if (mailboxTotal > largest)
                    {
                        largest = mailboxTotal;
                        largestMailbox = mailbox;
                    }
                }
            }
            // The Summary heading is added even for an empty report, so m_sectionHeaders has at
            // least one entry after filling.
            addSectionHeader(ref saRet, ref rowIndex, "Summary");
            saRet[rowIndex++, 0] = "Subscribers - " + report.SubscriberCount;
            saRet[rowIndex++, 0] = "Mailboxes estimated - " + mailboxes;
            saRet[rowIndex++, 0] = "Items - " + report.Count;
            saRet[rowIndex++, 0] = "Total size - " + total + " " + report.Unit;
            // With no mailboxes, this text stays empty instead of showing the initial -1.
            saRet[rowIndex++, 0] = "Largest mailbox - " + (mailboxes == 0 ? string.Empty : largestMailbox + " (" + largest + " " + report.Unit + ")");
            saRet[rowIndex, 0] = "Estimate complete - " + (report.ReportStatus ? "Yes" : "No");
        }

        /// <summary>
        /// Puts the first column's caption plus the mailbox name in column 0 and the size column's
        /// caption in column 1, then records the index of the row after the heading.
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
