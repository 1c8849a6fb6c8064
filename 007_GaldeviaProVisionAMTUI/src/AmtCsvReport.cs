/*
 * Builds the AMT report as a grid of strings for CsvReport, then copies the finished file to a
 * time-stamped name. SettingData sizes the grid from the DataTable and the configured description.
 * It fills the grid through SetReportHeader, the column captions, the data rows and an end marker.
 * Save expects m_reportFilePath to name an existing file, which it copies.
 */
#region Using Directives

using System;
using System.IO;
using System.Data;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.AMT.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

#endregion

namespace Galdevia.ProVision.AMT.UI
{
    class AmtCsvReport : CsvReport
    {
        #region Private Variables

        //Record the report generated data 
        protected DataTable m_reportTable;
        //AMT Unique variables
        protected string m_sConfig;
        /// <summary>
        /// Number of pieces the description splits into at '\n', or zero when the description is
        /// empty; SettingData sets it on every call.
        /// </summary>
        private int m_iDescLength;

        #endregion

        #region Public Method

        public AmtCsvReport(string reportName, DataTable dt, string sConfig)
            : base(reportName)
        {
            m_reportTable = dt;
            m_sConfig = sConfig;
        }
        #endregion

        #region Implement the method to different Report

        /// <summary>
        /// Returns false, without allocating saRet, when the column count exceeds MAX_EXCEL_COLUMN.
        /// The layout is: row 0 header, row 1 blank, description rows from row 2, one blank row,
        /// the captions, the data, then the end marker. For n data rows and d description lines the
        /// grid has n + 7 + d rows. Example: n = 3 and d = 0 give 10 rows, captions at row 3, data
        /// at rows 4 to 6 and the end marker at row 9.
        /// </summary>
        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet)
        {
            //AMT Special Implementation for filling the different Excel File  
            m_rowCount = 0;    // the row of data
            // At least two columns, because the header writes two cells in row 0.
            iColumnCnt = 2;    // the column of data

            m_rowCount += m_reportTable.Rows.Count + 7;

            if (m_reportTable.Columns.Count > iColumnCnt)
            {
                iColumnCnt = m_reportTable.Columns.Count;
            }

            //the offset of the description
            m_iDescLength = 0;
            if (!string.IsNullOrEmpty(AMTConfig.Instance.Description))
            {
                // Split the same way as in SetReportHeader, so the reserved rows match the rows it
                // writes; a trailing '\n' counts as one more, empty, line.
                string[] descTable = AMTConfig.Instance.Description.Split('\n');
                foreach (string token in descTable)
                {
                    m_iDescLength++;
                }
            }

            m_rowCount += m_iDescLength;
            if (iColumnCnt > MAX_EXCEL_COLUMN)
            {
                return false;
            }

            int iRow = 0;
            int iCol = 0;
            int iColumns = 0;
            //Row and Column Start Index with 0, end with iRow - 1 and iCol - 1    
            saRet = new string[m_rowCount, iColumnCnt];

            //Report Header
            iRow = SetReportHeader(ref saRet);
            iRow++;
            iCol = 0;
            //Fill Column Name        
            foreach (DataColumn dc in m_reportTable.Columns)
            {
                saRet[iRow, iCol] = dc.Caption;
                iCol++;
            }
            iRow++;
            //Fill Content
            if (m_reportTable.Rows.Count > 0)
            {
                iColumns = m_reportTable.Columns.Count;
                foreach (DataRow dr in m_reportTable.Rows)
                {
                    for (iCol = 0; iCol < iColumns; iCol++)
                    {
                        saRet[iRow, iCol] = dr[iCol].ToString();
                    }
                    iRow++;
                }
            }
            //Fill Space
            iCol = 0;
            // A name containing "Report" puts "End of " plus the text before it two rows below the
            // data, on the grid's last row. Any other name is written, with a trailing space, on
            // the row right after the data.
            string lSpace = m_reportName;
            int iLen = lSpace.IndexOf("Report");
            if (iLen < 0)
            {
                saRet[iRow, iCol] = lSpace + @" ";
            }
            else
            {
                saRet[iRow + 2, iCol] = @"End of " + (lSpace.Substring(0, iLen));
            }

            return true;
        }
        /// <summary>
        /// //AMT need to set the Filename, and no other action is needed
        /// </summary>
        protected override void Save()
        {
            // The "s" format contains colons, which Windows file names do not allow, so they
            // become underscores.
            DateTime dt = DateTime.Now;
            string sTime = dt.ToString("s");
            sTime = sTime.Replace(':', '_');
            string fileName = Path.Combine(m_sConfig, string.Format("{0}_{1}.csv", m_reportName, sTime));

            if (!Directory.Exists(Path.GetDirectoryName(fileName)))
            {
                BaseConfig.CreateDirectory(Path.GetDirectoryName(fileName));
            }

            // Names over 218 characters throw before anything is copied.
            if (fileName.Length > 218)
            {
                throw new Exception(string.Format("File path \"{0}\" exceeds the max length {1}!", fileName, 218));
            }

            // File.Copy does not overwrite, so it throws if a report of the same name and second
            // already exists. The generated file stays where it was.
            File.Copy(m_reportFilePath, fileName);
            m_reportFilePath = fileName;
        }

        /// <summary>
        /// Writes the customer and the time to row 0. From row 2 it writes a "Description" label
        /// and each description line, with the '\r' of CRLF text trimmed. Returns the row after the
        /// last line, or 2 when there is no description.
        /// </summary>
        protected int SetReportHeader(ref string[,] saRet)
        {
            saRet[0, 0] = "Customer Name - " + AMTConfig.Instance.CustomerName;
            DateTime dt = DateTime.Now;
            string sTime = dt.ToString(@"F");
            saRet[0, 1] = "Time Produced - " + sTime;
            int iSpaceRow = 2;
            if (!string.IsNullOrEmpty(AMTConfig.Instance.Description))
            {
                string[] descTable = AMTConfig.Instance.Description.Split('\n');
                saRet[iSpaceRow, 0] = @"Description";
                foreach (string token in descTable)
                {
                    saRet[iSpaceRow, 1] = token.TrimEnd('\r');
                    iSpaceRow++;
                }
            }
            return iSpaceRow;
        }
        #endregion
    }
}
