/*
 * Writes a DataSet table to a spreadsheet built from the MessagingTemp.xls template. It exports
 * either every column through the base class or only a caller-chosen list of columns, in the given
 * order.
 */
using System;
using System.Data;

using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    public class MessagingDisplayTableInExcelReport : DisplayTableInExcelReport
    {
        private string m_savePath;

        /// <summary>
        /// Columns to export, in order; null means export every column.
        /// </summary>
        private string[] m_requiredColumns;

        public MessagingDisplayTableInExcelReport(string tableName, DataSet ds, string savePath, string[] requiredColumns)
            : base(tableName, ds)
        {
            m_savePath = savePath;
            m_requiredColumns = requiredColumns;
        }

        public MessagingDisplayTableInExcelReport(string tableName, DataSet ds, string savePath)
            : base(tableName, ds)
        {
            m_savePath = savePath;
        }

        // Function:      ExitReport()
        // Description:   Overridden from BaseExcelReport; unneeded for this utility.
        protected override void ExitReport(String errorMsg)
        {
            // Left empty, so a call with an error message has no effect here.
            return;
        }


        //
        // Function: SettingData()
        // Purpose: Iterate through the report table and populate each row with data
        //

        protected override bool SettingData(ref int iColumnCnt, ref String[,] saRet)
        {
            if (m_requiredColumns == null)
            {
                // caller just wants all the columns.
                return base.SettingData(ref iColumnCnt, ref saRet);
            }

            iColumnCnt = m_requiredColumns.Length;

            // The two extra rows work like this: row 0 is left empty and row 1 holds the column
            // names, so table row i lands at grid row i + 2; for example, 3 data rows give a 5-row
            // grid.
            m_rowCount = m_dataTable.Rows.Count + 2;
            saRet = new String[m_rowCount, iColumnCnt];

            int rowIndex = 1;
            int colIndex = 0;
            foreach (String columnName in m_requiredColumns)
            {
                saRet[rowIndex, colIndex] = columnName;
                ++colIndex;
            }
            ++rowIndex;


            for (; rowIndex < m_rowCount; ++rowIndex)
            {
                for (colIndex = 0; colIndex < iColumnCnt; ++colIndex)
                {
                    // Each name must exist in the table or the DataRow lookup throws; DBNull
                    // values become empty strings.
                    saRet[rowIndex, colIndex] = m_dataTable.Rows[rowIndex - 2][m_requiredColumns[colIndex]].ToString();
                }
            }

            return true;

        }

        protected override String EXCEL_FILE_TEMPLATE
        {
            get { return "MessagingTemp.xls"; }
        }

        protected override string SourcePath
        {
            get
            {
                // Returns the folder passed to the constructor.
                return m_savePath;
            }
        }


    } // end class
}
