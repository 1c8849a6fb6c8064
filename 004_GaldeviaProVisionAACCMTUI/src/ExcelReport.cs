/*
 * Writes a DataTable into an Excel report and saves it as a time-stamped .xlsx under a config
 * folder. The base class drives the work: SettingData lays out a header block, a caption row, one
 * row per DataRow and an end line. ConfigureSpreadsheet then auto-fits the columns and saves
 * through SaveWorkBook, whose path is kept in m_reportFilePath so DisplayOnly can open the file
 * later.
 */
using System;
using System.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonUI;
using Excel = Microsoft.Office.Interop.Excel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.AACCMT.Data;

namespace Galdevia.ProVision.AACCMT.UI
{
    class ExcelReport : NewBaseExcelReport
    {
        protected DataTable m_reportTable;
        protected string m_sConfig;
        private int m_iDescLength;

        public ExcelReport(string reportName, DataTable dt, string sConfig)
            : base(reportName)
        {
            m_reportTable = dt;
            m_sConfig = sConfig;
        }

        /// <summary>
        /// Works only after SaveWorkBook has stored a path through saveAs; this constructor leaves
        /// m_reportFilePath null, so calling it earlier throws.
        /// </summary>
        public void DisplayOnly()
        {
            if (!string.IsNullOrEmpty(this.m_reportFilePath))
            {
                WindowHelper.OpenFileInDefaultEditor(m_reportFilePath);
            }
            else
            {
                throw new Exception("Report does not exist!");
            }
        }

        protected override string SourcePath
        {
            get
            {
                // Two GetDirectoryName calls step from the assembly file to the parent of its
                // folder, e.g. an assembly in App\bin gives App\Data\AACCMT.
                return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)), "Data\\AACCMT");
            }
        }

        protected override string EXCEL_FILE_TEMPLATE
        {
            get
            {
                return "ReportTemp.xls";
            }
        }

        /// <summary>
        /// With no description the layout is customer name in row 1, time in row 2, captions in row
        /// 5 and data from row 6; each description line pushes everything from row 4 down by one.
        /// </summary>
        protected override bool SettingData(ref int iRowCnt, ref int iColumnCnt)
        {
            // These counts are the range ConfigureSpreadsheet auto-fits; the column count never
            // drops below two because the header block uses columns 1 and 2.
            iRowCnt = 1;
            iColumnCnt = 2; // colummn number must be at least two
            string sColumnName;
            int i, j, iRowCounter;
            int iColumnCounter = 0;

            if (m_reportTable.Columns.Count > iColumnCnt)
            {
                iColumnCnt = m_reportTable.Columns.Count;
            }

            m_iDescLength = 0;
            if (!String.IsNullOrEmpty(AACCMTConfig.Instance.Description))
            {
                foreach (string line in AACCMTConfig.Instance.Description.Split('\n'))
                {
                    m_iDescLength++;
                }
            }

            // Returning false makes the base class exit with its set-data failure message before
            // anything is written.
            if (iColumnCnt > MAX_EXCEL_COLUMN)
            {
                return false;
            }

            j = 0;
            
            //Set Report header
            SetReportHeader(ref iRowCnt);

            //Set Column Name
            iRowCnt += 1;
            iColumnCounter = 1;
            foreach (DataColumn dc in m_reportTable.Columns)
            {
                WriteCell(iRowCnt, iColumnCounter, dc.Caption);
                iColumnCounter++;
            }

            //Set Report Data
            iRowCnt += 1;
            iRowCounter = 0;
            // Each row writes one cell per table column, index j going to column j + 1; an empty
            // table writes no data rows.
            if (m_reportTable.Rows.Count > 0)
            {
                iRowCounter = m_reportTable.Columns.Count;
                
                foreach (DataRow dr in m_reportTable.Rows)
                {
                    j = 0;
                    while (j < iRowCounter)
                    {
                        WriteCell(iRowCnt, j + 1, dr[j].ToString());
                         j++;
                    }
                    iRowCnt++;
                }
            }
            //Set tool table report
            j = 1;

            sColumnName = m_reportName;
            // A name containing Report leaves two blank rows and writes the text before it, e.g.
            // last data in row 8 and Station Report gives End of Station in row 11; any other name
            // plus a space goes straight into the next row.
            int index = sColumnName.IndexOf("Report");
            if (index < 0)
            {
                WriteCell(iRowCnt, j, sColumnName + " ");
            }
            else
            {
                iRowCnt += 2;
                WriteCell(iRowCnt, j, "End of " + sColumnName.Substring(0, index));

            }

            return true;
        }

        protected override bool ConfigureSpreadsheet(int iRowCnt, int iColumnCnt)
        {
            AutoFitColWidth(iRowCnt, iColumnCnt);

            // Returns true unconditionally; a failed save surfaces as an exception, which
            // GenerateExcelDocument in the base class catches.
            SaveWorkBook();
            return true;
           
        }

        protected void SaveWorkBook()
        {
            DateTime dateTime = DateTime.Now;
            // The sortable s format gives yyyy-MM-ddTHH:mm:ss, and its colons are replaced because
            // Windows file names cannot contain them.
            string sTimeStamp = dateTime.ToString("s");
            sTimeStamp = sTimeStamp.Replace(':', '_');
            string reportPath = Path.Combine(m_sConfig, string.Format("{0}_{1}.xlsx", m_reportName, sTimeStamp));

            if (!Directory.Exists(Path.GetDirectoryName(reportPath)))
            {
                BaseConfig.CreateDirectory(Path.GetDirectoryName(reportPath));
            }

            if (reportPath.Length > 218)
            {
                throw new Exception(string.Format("File path \"{0}\" exceeds the max length {1}!", reportPath, 218));
            }
            this.saveAs(reportPath);
        }

        /// <summary>
        /// Advances iRowCnt by reference so the caller continues below the header: two rows for
        /// customer and time, then a blank row, then one row per description line with a CRLF's
        /// trailing carriage return dropped.
        /// </summary>
        protected void SetReportHeader(ref int iRowCnt)
        {
            //Set Customer Name 
            WriteCell(iRowCnt, 1, "Customer Name");
            SetCellBold(iRowCnt, 1);
            WriteCell(iRowCnt, 2, AACCMTConfig.Instance.CustomerName);
            iRowCnt++;

            //Set Time Produced with Time
            DateTime dateTime = DateTime.Now;
            string sTimeStamp = dateTime.ToString("F");
            
            WriteCell(iRowCnt, 1, "Time Produced");
            SetCellBold(iRowCnt, 1);
            WriteCell(iRowCnt, 2, sTimeStamp);
            iRowCnt += 2;

            if (!string.IsNullOrEmpty(AACCMTConfig.Instance.Description))
            {
                //Set Description
                string[] desLines = AACCMTConfig.Instance.Description.Split('\n');
                WriteCell(iRowCnt, 1, "Description");
                SetCellBold(iRowCnt, 1);

                foreach (string line in desLines)
                {
                    WriteCell(iRowCnt, 2, line.TrimEnd('\r'));
                    iRowCnt++;
                }
            }
        }
    }
}
