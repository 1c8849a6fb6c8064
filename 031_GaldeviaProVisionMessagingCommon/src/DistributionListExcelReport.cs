/*
 * Turns a DistributionListReport's ELA and PDL statistics into a two-column spreadsheet summary.
 * SettingData fills a fixed 17-row string grid with the header from SetReportHeader, then an ELA
 * block at rows 3 to 8 and a PDL block at rows 10 to 15, leaving row 9 as a gap.
 * ConfigureSpreadsheet then formats the sheet using the same row constants and saves the workbook
 * as its final step.
 */
using System;

using Galdevia.ProVision.MMT.MMTData;

namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    public class DistributionListExcelReport : MessagingExcelReport
    {
        private DistributionListReport m_report;
        private const int LIST_REPORT_COL_COUNT = 2;
        /// <summary>
        /// Seventeen rows hold the header rows, the ELA block, gap row 9 and the PDL block ending
        /// at row 15, so index 16 stays empty.
        /// </summary>
        private const int LIST_REPORT_ROW_COUNT = 17;
        /// <summary>
        /// Zero-based grid row of each block's heading; each block takes that row plus five
        /// label/value rows.
        /// </summary>
        private const int LIST_REPORT_ELA_START_ROW = 3;
        private const int LIST_REPORT_PDL_START_ROW = 10;

        private const string AVE_MEMBER_COUNT = "Average Member Count";
        private const string MAX_MEMBER_COUNT = "Greatest Member Count";
        private const string MIN_MEMBER_COUNT = "Lowest Member Count";
        private const string TOTAL_MEMBER_COUNT = "Total Device Member Count";

        public DistributionListExcelReport(DistributionListReport report, string configPath)
            : base(report.MachineName, configPath, "Distribution List Report", "the following is a summary of the lists present in the source device and the number of members.")
        {
            m_report = report;
        }

        /*
        ** Function: ConfigureSpreadsheet()
        ** Purpose:  Formats the spreadsheet
        ** Returns:  true = success, false = fail.
        */
        protected override bool ConfigureSpreadsheet(int iColumnCnt)
        {
            //Note that row and column indexes seem to start counting at 1
            String strFormat = null;
            Object oFormat = null;

            // The column-header calls below pass each block's start row plus one, which turns its
            // zero-based grid row into the one-based sheet row the note describes; grid row 3, for
            // example, is sheet row 4.
            ProcessFirstRow();

            ProcessHeaderCells(LIST_REPORT_ELA_START_ROW);

            // Set column header formatting for ELA section
            FormatColHeader(iColumnCnt, LIST_REPORT_ELA_START_ROW + 1, strFormat, oFormat);

            // Set column header formatting for PDL section
            FormatColHeader(iColumnCnt, LIST_REPORT_PDL_START_ROW + 1, strFormat, oFormat);


            AutoFitColWidth(LIST_REPORT_ELA_START_ROW, iColumnCnt, oFormat);

            // Saving runs after every formatting step so the saved file carries that formatting.
            SaveWorkBook();

            return true;
        }

        protected override bool SettingData(ref int iColumnCnt, ref String[,] saRet)
        {
            // The grid must be allocated with these sizes before the section writers run, because
            // they index fixed rows up to 15.
            iColumnCnt = LIST_REPORT_COL_COUNT;
            m_rowCount = LIST_REPORT_ROW_COUNT;
            saRet = new string[m_rowCount, iColumnCnt];

            SetReportHeader(saRet);
            SetElaSection(saRet);
            SetPdlSection(saRet);

            return true;
        }

        /// <summary>
        /// Writes the ELA heading at row 3, then label and value pairs at rows 4 to 8; the value
        /// assignment increments rowIndex, so each pair lands on its own row.
        /// </summary>
        private void SetElaSection(string[,] saRet)
        {
            int rowIndex = LIST_REPORT_ELA_START_ROW;

            // Set formatted headings
            saRet[rowIndex++, 0] = "ELA";

            saRet[rowIndex, 0] = "Number of ELAs";
            saRet[rowIndex++, 1] = m_report.ElaCount.ToString();

            saRet[rowIndex, 0] = AVE_MEMBER_COUNT;
            saRet[rowIndex++, 1] = m_report.AveElaMemberCount.ToString();

            saRet[rowIndex, 0] = MAX_MEMBER_COUNT;
            saRet[rowIndex++, 1] = m_report.MaxElaMemberCount.ToString();

            saRet[rowIndex, 0] = MIN_MEMBER_COUNT;
            saRet[rowIndex++, 1] = m_report.MinElaMemberCount.ToString();

            saRet[rowIndex, 0] = TOTAL_MEMBER_COUNT;
            saRet[rowIndex++, 1] = m_report.TotalElaMemberCount.ToString();
        }

        /// <summary>
        /// Mirrors SetElaSection from row 10: the heading goes at row 10 and the pairs at rows 11
        /// to 15.
        /// </summary>
        private void SetPdlSection(string[,] saRet)
        {
            int rowIndex = LIST_REPORT_PDL_START_ROW;

            saRet[rowIndex++, 0] = "PDL";

            saRet[rowIndex, 0] = "Number of PDLs";
            saRet[rowIndex++, 1] = m_report.PdlCount.ToString();

            saRet[rowIndex, 0] = AVE_MEMBER_COUNT;
            saRet[rowIndex++, 1] = m_report.AvePdlMemberCount.ToString();

            saRet[rowIndex, 0] = MAX_MEMBER_COUNT;
            saRet[rowIndex++, 1] = m_report.MaxPdlMemberCount.ToString();

            saRet[rowIndex, 0] = MIN_MEMBER_COUNT;
            saRet[rowIndex++, 1] = m_report.MinPdlMemberCount.ToString();

            saRet[rowIndex, 0] = TOTAL_MEMBER_COUNT;
            saRet[rowIndex++, 1] = m_report.TotalPdlMemberCount.ToString();
        }
    }
}
