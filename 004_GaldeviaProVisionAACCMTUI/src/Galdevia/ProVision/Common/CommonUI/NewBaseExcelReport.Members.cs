/*
 * Opens the existing workbook at m_reportFilePath in a new Excel instance and selects its sheet
 * m_worksheetName for later writes.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdevia.ProVision.Common.CommonUI
{
    public partial class NewBaseExcelReport
    {
        /// <summary>
        /// Workbook mode: opens the existing workbook m_reportFilePath at its sheet m_worksheetName.
        /// </summary>
        private bool OpenExcel()
        {
            try
            {
                m_exc = new Excel.Application();
                m_objBook = m_exc.Workbooks.Open(m_reportFilePath);
                m_objSheet = m_objBook.Worksheets[m_worksheetName];
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("The following error occurred whilst opening {0}: {1}", m_reportFilePath, ex.Message));
                // Any failure, such as a missing file or sheet, is shown in a message box and
                // reported as false.
                return false;
            }
            return true;
        }
    }
}
