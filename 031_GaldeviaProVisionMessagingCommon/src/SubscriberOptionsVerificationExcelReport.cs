/*
 * Turns a SubscriberOptionsErrorsReport into a two-column sheet: header rows, then each mailbox
 * followed by its error lines and a blank row, then a closing summary line. SettingData builds the
 * string grid and records the sheet row of each mailbox heading. ConfigureSpreadsheet relies on
 * those recorded rows, so it must follow SettingData on the same instance; it formats the
 * headings, bolds the last row and saves the workbook.
 */
namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    using System.Collections.Generic;
    using Galdevia.ProVision.Common.CommonModel;
    using Galdevia.ProVision.Common.CommonUI;
    using Galdevia.ProVision.MMT.MMTData;

    /// <summary>
    /// Summary description for SubscriberOptionsVerificationExcelReport.
    /// </summary>
    public class SubscriberOptionsVerificationExcelReport : MessagingExcelReport
    {
        private SubscriberOptionsErrorsReport m_report;
        /// <summary>
        /// 1-based sheet row numbers of mailbox headings, refilled by each SettingData call.
        /// </summary>
        private List<int> m_mailboxRowIndicies = new List<int>();

        public SubscriberOptionsVerificationExcelReport(SubscriberOptionsErrorsReport report, string machineName, string configPath)
            : base(machineName, configPath, "Subscriber Options Verification Report", "the following is a listing of subscriber options settings which conflict with ProVision's restrictions.")
        {
            m_report = report;
        }

        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet)
        {
            m_mailboxRowIndicies.Clear();

            iColumnCnt = 2;
            // Each mailbox uses a heading and a blank row plus its errors; the 5 covers the four
            // header rows and the summary row.
            m_rowCount += m_report.GetErrorStringCount() + m_report.GetSubscriberCount() * 2 + 5;
            saRet = new string[m_rowCount, iColumnCnt];
            SetReportHeader(saRet);

            // Grid rows 0 to 3 are header space; mailbox blocks start at grid row 4.
            int rowIndex = 4;
            Dictionary<string, List<string>> errorMap = m_report.GetErrorMap();
            foreach (string key in errorMap.Keys)
            {
                saRet[rowIndex++, 0] = "Mailbox " + key;
                // Recorded after the increment, so it is the 1-based sheet row: a heading in grid
                // row 4 is sheet row 5. Two mailboxes with 3 and 1 errors record rows 5 and 10 and
                // put the summary in grid row 12.
                m_mailboxRowIndicies.Add(rowIndex);

                List<string> errorList;
                errorMap.TryGetValue(key, out errorList);

                foreach (string error in errorList)
                {
                    saRet[rowIndex++, 0] = error;
                }

                rowIndex++;
            }

            // A rowIndex still at 4 means the error map was empty.
            saRet[rowIndex, 0] = (rowIndex == 4) ? "All subscriber options settings are compatible with ProVision." : "ProVision subscriber options incompatibilities detected.";

            return true;
        }

        /// <summary>
        /// Configures the spreadsheet
        /// </summary>
        /// <param name="iColumnCnt"></param>
        /// <returns></returns>
        protected override bool ConfigureSpreadsheet(int iColumnCnt)
        {
            string range = null;
            object objRange = null;

            ProcessFirstRow();
            ProcessHeaderCells(3);

            foreach (int boldRow in m_mailboxRowIndicies)
            {
                FormatColHeader(1, boldRow, range, objRange);
            }

            // m_rowCount read as a 1-based row is the last grid row, where the summary lands when
            // the allocated count matches the map.
            range = "A" + m_rowCount.ToString();
            objRange = GetRange(m_objSheet, range, range);
            string rangeText = (string)GetRangeText(objRange);
            SetRangeBold(objRange, 0, rangeText.Length, true);
            AutoFitColWidth(1, iColumnCnt, objRange);
            // Saving comes last so the file holds all the formatting.
            SaveWorkBook();
            return true;
        }
    }
}
