/*
 * Runs a two-stage job behind a modal progress window: one background worker opens the "User
 * Import" worksheet of the chosen file and reads it row by row from row 10, while a 10 ms timer on
 * the UI thread turns each row into progress and a grid entry. The worker and the timer hand off
 * through shared fields: the worker sets m_currRowCount and m_currDescription and raises
 * m_bReadyToUse, and the timer consumes them and lowers the flag. When m_bRunPgrsBar drops, the
 * timer stops, reports the outcome and closes the workbook. The Get Report button then runs a
 * second worker that copies the grid into a customer-named workbook while the click handler pumps
 * messages and shows progress.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using WFO_QA_Validate.Properties;
using System.Threading;
using System.Reflection;
using Galdevia.ProVision.Common.CommonUI;

namespace WFO_QA_Validate
{
    public partial class ProcessingForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared workbook wrapper: worker1 opens it for reading, the timer closes it and sets it
        /// to null, and worker2 builds a new one only when it is null.
        /// </summary>
        MyExcel m_excel = null;
        protected override CreateParams CreateParams
        {
            get
            {
                // ORs the no-close class style into the window class so the title-bar close
                // command is unavailable; the form closes only through bn_Close or the end of the
                // report flow.
                CreateParams handleparam = base.CreateParams;
                handleparam.ClassStyle = handleparam.ClassStyle | CP_NOCLOSE_BUTTON;
                return handleparam;
            }
        }

        const int CP_NOCLOSE_BUTTON = 0x200;
        public BackgroundWorker m_bkgWorker1 = null;
        public BackgroundWorker m_bkgWorker2 = null;
        private string m_strFilename = "";
        private string m_custName = "";
        private string m_custDescr = "";

        //BackgroundWorker Process Variables
        int m_slno, m_currRowCount;
        /// <summary>
        /// Concatenated text of the current row's non-empty cells; it stays null for an empty row,
        /// and the timer resets it to null after adding the grid line.
        /// </summary>
        string m_currDescription;
        /// <summary>
        /// While true the timer keeps polling; worker1, its completion handler or the timer itself
        /// clears it to end the run.
        /// </summary>
        bool m_bRunPgrsBar;
        /// <summary>
        /// Handshake flag: worker1 sets it after finishing a row, the timer clears it after
        /// consuming the row.
        /// </summary>
        bool m_bReadyToUse;
        bool m_bWrongInputFile;
        /// <summary>
        /// Exception from worker2, read by OnGetReportClicked after the worker finishes.
        /// </summary>
        Exception m_reportError;

        public ProcessingForm(CustomerDetails st_custDetails)
        {            
            InitializeComponent();
            
            m_currDescription = null;
            // -1 means the worksheet check has not passed yet; worker1 sets 0 before opening the
            // sheet and then the sheet row being read.
            m_currRowCount = -1;
            m_slno = 0;
            m_bRunPgrsBar = true;
            m_bReadyToUse = false;
            m_bWrongInputFile = false;
            
            m_strFilename = st_custDetails.Filename;
            m_custName = st_custDetails.Name;
            m_custDescr = st_custDetails.Desc;
            pb_Status.Minimum = 0;
            pb_Status.Maximum = 100;
            pb_Status.Value = 0;
            
            bn_GetReport.Enabled = false;
            bn_Close.Enabled = false;
            // Four columns, matching the four strings added in OnTimer and the four columns
            // worker2 copies.
            this.dg_ReportGrid.ColumnCount = 4;
            this.dg_ReportGrid.Columns[0].Name = "Serial No.";
            this.dg_ReportGrid.Columns[1].Name = "Row";
            this.dg_ReportGrid.Columns[2].Name = "Name";
            this.dg_ReportGrid.Columns[3].Name = "Description"; 
            
            this.animationControl.StartAnimation();

            // The tick handler does every UI update, since the workers only write fields.
            this.timer1.Enabled = true;
            this.timer1.Start();
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(OnTimer);            
            
            this.m_bkgWorker1 = new System.ComponentModel.BackgroundWorker();
            this.m_bkgWorker1.DoWork += new DoWorkEventHandler(BackgroundWorker1_DoWork);
            this.m_bkgWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker1_RunWorkerCompleted);
            // Reading starts here in the constructor, before the form is shown as a dialog.
            this.m_bkgWorker1.RunWorkerAsync(500);

            this.m_bkgWorker2 = new System.ComponentModel.BackgroundWorker();
            this.m_bkgWorker2.DoWork += new DoWorkEventHandler(BackgroundWorker2_DoWork);
            // Wired now but started only from OnGetReportClicked.
            this.m_bkgWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker2_RunWorkerCompleted);
        }

        private void BackgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception escaping DoWork is handled like a wrong input file, so the next tick
            // shows the invalid-file message.
            if (e.Error != null)
            {
                m_bWrongInputFile = true;
                m_bRunPgrsBar = false;
            }
        }

        private void BackgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_reportError = e.Error;
        }

        private void OnTimer(object sender, EventArgs e)
        {
            if (m_bRunPgrsBar)
            {
                if (m_bReadyToUse)
                {
                    // Guards the division below against a zero row count.
                    if (m_excel.GetRowCount() > 0)
                    {
                        statusUpdateText.Text = "Processing Row " + m_currRowCount;
                        // For example row 50 of 200 gives 25; 100 is reached only when the current
                        // row equals the row count, i.e. the last row.
                        this.pb_Status.Value = (m_currRowCount * 100) / m_excel.GetRowCount();
                        if (this.pb_Status.Value == 100)
                            m_bRunPgrsBar = false;
                        // Only rows whose cells held text get a grid line; the serial number is
                        // m_slno, already incremented by worker1.
                        if (m_currDescription != null)
                        {
                            string[] strRowInfo = {this.m_slno.ToString(), 
                                                   m_currRowCount.ToString(), 
                                                   m_excel.GetUserName(m_currRowCount), 
                                                   m_currDescription};
                            dg_ReportGrid.Rows.Add(strRowInfo);
                            m_currDescription = null;
                        }
                    }
                    // Clearing the flag lets worker1 move on to the next row.
                    m_bReadyToUse = false;
                }
                else if (m_currRowCount == -1)
                {
                    statusUpdateText.Text = "Verifying the Input File ...";
                }
                else if (m_currRowCount == 0)
                {
                    statusUpdateText.Text = "Initializing Excel ...";
                }
            }
            else
            {
                // The run is over: stop polling and show the outcome.
                animationControl.StopAnimation();
                this.timer1.Stop();
                this.timer1.Enabled = false;   
                if (m_bWrongInputFile == true)
                {
                    statusUpdateText.Text = "The input file is not a valid WFO QA file.";
                    // Get Report stays disabled because there is nothing to report.
                    bn_Close.Enabled = true;
                }
                else
                {
                    // True when worker1 broke out of its loop early; the rows gathered so far can
                    // still be reported.
                    if (m_excel.StopReadingFile())
                    {
                        statusUpdateText.Text = "Missing User Data! QA-File Validation is aborted";
                        bn_GetReport.Enabled = true;
                        bn_Close.Enabled = true;
                    }
                    else
                    {
                        statusUpdateText.Text = "File Completely Processed.";
                        bn_GetReport.Enabled = true;
                        bn_Close.Enabled = true;
                        //if there is no issue/error found during the file validation
                        if ((0 == m_slno)  || (1 == dg_ReportGrid.Rows.Count))
                        {
                            // A row count of 1 means only the grid's new-row placeholder is
                            // present.
                            statusUpdateText.Text = "No Errors in the File.";
                            bn_GetReport.Enabled = false;
                        }
                    }
                    // Closing and nulling the wrapper is what lets worker2 build a new workbook;
                    // otherwise it would skip writing.
                    m_excel.CloseExcelFile(this.m_strFilename, "User Import");
                    m_excel = null;
                }
            }
        }

        private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            string strTempStore = null;
            // Initialize the excel only if it is a fresh call to do the work. 
            if (m_excel == null)
            {
                // Reuses an existing wrapper instead of creating a second one.
                m_excel = new MyExcel();
            }
            if (true == m_excel.CheckForWorksheet(this.m_strFilename, "User Import"))
            {
                int currRow, currCol;
                int nTotalRows = 0;
                // Switches the timer's status text to "Initializing Excel".
                m_currRowCount = 0;
                m_excel.OpenExcelFileToRead(this.m_strFilename, "User Import");
                nTotalRows = m_excel.GetRowCount();
                // Loop to check all rows inside a file
                // 10th row is the start of data in a valid File
                for (currRow = 10; currRow <= nTotalRows; ++currRow)
                {
                    // If the timer has not yet consumed the previous row, the else branch
                    // decrements currRow so the loop's increment retries the same row.
                    if (m_bReadyToUse == false)
                    {
                        m_currRowCount = currRow;
                        if (true == m_excel.StopReadingFile())
                        {
                            m_bRunPgrsBar = false;
                            break;
                        }
                        // Loop to check all columns inside a row
                        for (currCol = 1; currCol <= m_excel.GetColumnCount(); ++currCol)
                        {
                            // Cells are joined without separators, e.g. "A", "" and "B" give "AB".
                            strTempStore = m_excel.ReadExcelFile(currRow, currCol);
                            if (strTempStore != null && strTempStore.Length > 0)
                            {
                                m_currDescription += strTempStore;
                                strTempStore = null;
                            }
                        }
                        // m_slno counts only rows with text, so it equals the number of grid lines
                        // added.
                        if (m_currDescription != null)
                            m_slno++;
                        m_bReadyToUse = true;
                        // Paces reading at about one row per second so the timer can display each
                        // row.
                        System.Threading.Thread.Sleep(1000);
                    }
                    else
                        --currRow;
                }
            }
            else
            {
                MessageBox.Show("Please select the right XLS file.", "Wrong Input File",
                                MessageBoxButtons.OK, MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                // Sets the same flags as the completion handler's error path, so the timer reports
                // an invalid file.
                m_bWrongInputFile = true;
                m_bRunPgrsBar = false;
            }
            if (0 == m_slno)
            {
                // Ends the run when no row held text; otherwise the timer ends it on reaching
                // 100%.
                m_bRunPgrsBar = false;
            }
        }

        private void BackgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // Writes only when the timer has already closed and released the input workbook.
            if (m_excel == null)
            {
                m_excel = new MyExcel();
                m_excel.OpenExcelFileToWrite(m_custName);

                m_excel.WriteIntoCell(1, 1, "Sl.No.");
                m_excel.WriteIntoCell(1, 2, "Row No.");
                m_excel.WriteIntoCell(1, 3, "Employee Name");
                m_excel.WriteIntoCell(1, 4, "Description");

                string strTempStore;
                int currRow;
                for (currRow = 0; currRow < this.m_slno; currRow++)
                {
                    // m_currRowCount is reused here as the rows-written counter polled by the
                    // click handler.
                    m_currRowCount++;
                    for (int currCol = 0; currCol < 4; ++currCol)
                    {
                        if (null != this.dg_ReportGrid[currCol, currRow].Value)
                            strTempStore = this.dg_ReportGrid[currCol, currRow].Value.ToString();
                        else
                            strTempStore = "";
                        // Grid row 0 lands on sheet row 2, below the header in row 1; columns
                        // shift by one to the sheet's 1-based index.
                        m_excel.WriteIntoCell(currRow + 2, currCol + 1, strTempStore);
                    }
                }
                m_excel.SaveAndCloseExcelFile(this.m_custName);
            }
            // Keeps the worker busy at least two seconds so the final progress text stays visible.
            System.Threading.Thread.Sleep(2000);
        }

        private void OnGetReportClicked(object sender, EventArgs e)
        {
            // Same no-errors test as the timer uses when processing ends.
            if ((0 == m_slno) || (1 == dg_ReportGrid.Rows.Count))
            {
                WindowHelper.DisplayInfo("No errors encountered, No report");
            }
            else
            {
                pb_Status.Value = 0;
                this.bn_GetReport.Enabled = false;      // Used for Synch. issues. 
                this.bn_Close.Enabled = false;
                // Reset because worker2 counts written rows in this field.
                m_currRowCount = 0;
                this.m_bkgWorker2.RunWorkerAsync(2000);
                animationControl.StartAnimation();
                statusUpdateText.Text = "Writing into " + m_custName + ".xlsx";
                // Loops on the UI thread, pumping messages with DoEvents, so the completion
                // handler runs here and m_reportError is set by the time IsBusy reads false.
                while (true == m_bkgWorker2.IsBusy)
                {
                    // m_slno is non-zero on this branch; e.g. 3 of 12 rows gives 25.
                    pb_Status.Value = (m_currRowCount * 100) / this.m_slno;
                    if (100 == pb_Status.Value)
                    {
                        statusUpdateText.Text = m_custName + ".xlsx report is ready to view";
                    }
                    Application.DoEvents();
                }
                this.bn_Close.Enabled = true;
                animationControl.StopAnimation();
                // On failure Close stays enabled and the form stays open.
                if (m_reportError != null)
                {
                    statusUpdateText.Text = "The report could not be written.";
                    MessageBox.Show(m_reportError.Message, "Report Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                    MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    return;
                }
                // Shows the path under Application.StartupPath.
                DialogResult result = MessageBox.Show("Report saved at \"" +
                                                       Application.StartupPath + "\\" + m_custName + ".xlsx.\"" +
                                                       "\nWould you like to open it?",
                                                      "Open Report File",
                                                       MessageBoxButtons.YesNo,
                                                       MessageBoxIcon.Information,
                                                       MessageBoxDefaultButton.Button1,
                                                       MessageBoxOptions.DefaultDesktopOnly);
                if (result == DialogResult.Yes)
                {
                    // Opens the saved workbook with the program the system associates with .xlsx
                    // files.
                    System.Diagnostics.Process p = System.Diagnostics.Process.Start(Application.StartupPath
                                                         + "\\" + m_custName + ".xlsx");
                }
                // The form closes after the dialog whichever answer was chosen.
                this.Close();
            }
        }

        private void OnClose(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
