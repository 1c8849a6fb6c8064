#region Imports

using System;
using System.Windows.Forms;
using Galdevia.ProVision.XMLDataImporter.Data;
using System.Threading;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.XMLDataImporter.Model;


#endregion

namespace Galdevia.ProVision.XMLDataImporter
{
    public partial class ProcessingForm : Form
    {
        #region Fields
        protected string m_sConfig;
        string m_sDirectory;
        protected XMLImportDataSet m_data;
         Report m_Report;
        protected System.ComponentModel.ProgressChangedEventHandler evProgressChanged;
        /// <summary>
        /// Starts at construction time, so a mid-range report within 10 ms of that is skipped.
        /// </summary>
        private DateTime mLastProgressUpdate = DateTime.Now;
        protected LogEventDelegate evLog;
        #endregion

        #region Constructor, Destructor

        public ProcessingForm(string sConfig, String sDirectory, XMLImportDataSet data)
        {
            InitializeComponent();

            m_sConfig = sConfig;
            m_sDirectory = sDirectory;
            m_data = data;

            // Rows added to m_data.Log reach the grid through this binding.
            mDataSetBindingSource.DataSource = m_data.Log;
            evLog += new LogEventDelegate(LogAdded);
            // XMLImportDataSet.LogEvent is static and holds this form through the delegate.
            // ProcessingForm_FormClosed removes it; without that the closed form keeps receiving
            // log entries.
            XMLImportDataSet.LogEvent += evLog;

            // set middle column to expand
            m_colDescription.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // Rows grow in height to fit the wrapped description text.
            m_dataGridViewEventLog.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
        }

        /// <summary>
        /// Leaves the configuration, directory, data set and log handler unset.
        /// </summary>
        public ProcessingForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// display that the load is complete
        /// </summary>
        protected virtual void LoadComplete()
        {
            m_animationControl.StopAnimation();
            mButtonLog.Enabled = true;

            // Next stays disabled after a canceled load, so only a finished load can give OK.
            if (!m_data.Canceled)
            {
                m_buttonNext.Enabled = true;
            }
            else
            {
                m_buttonNext.Enabled = false;

            }
            SetClose();
        }

        /// <summary>
        /// let the cancel button close the dialog
        /// </summary>
        protected virtual void SetClose()
        {
            // Until this runs, Cancel has no DialogResult, so a click only sets Cancelling through
            // m_buttonCancel_Click.
            m_buttonCancel.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Called when new log added
        /// ensure that the log is in the display thread
        /// add to the log data set
        /// ensure the log is displayed
        /// </summary>
        private delegate void LogAddedCallback(string SLvl, String sDecs);
        private void LogAdded(string SLvl, String sDecs)
        {
            if (this.InvokeRequired)
            {
                // Rows are added only on the UI thread. The worker blocks here until the row is
                // added.
                this.Invoke(new LogAddedCallback(LogAdded), new object[] { SLvl, sDecs });
            }
            else
            {
                
                    m_data.Log.AddLogRow(SLvl, sDecs);
                    // The new row is last: with 5 rows the index is 4. This keeps the latest entry
                    // in view.
                    m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = m_data.Log.Count - 1;
                
            }
        }

        /// <summary>
        /// Performs the main work in a thread
        /// </summary>
        protected virtual void DoWork()
        {
            try
            {
                m_data.Load(m_sConfig, m_sDirectory);// load it

            }
            catch (Exception e)
            {
                throw(e);

            }
        }

        /// <summary>
        /// Displays report on the log.
        /// </summary>
        protected virtual void DisplayReport()
        {

             // The report is built once and reused. On a display failure it is reset to null so
             // the next click builds it again.
             if (m_Report == null)
             {
                 m_Report = new Report("Log Report",m_data.Log
                     ,m_sConfig);
                
                 try
                 {
                     m_Report.DisplayReport();
                 }
                 catch (Exception e)
                 {
                     MessageBox.Show("Could not display the Log Report: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                     m_Report = null;
                 }
             }
            else
             {
                 m_Report.DisplayOnly();
             }
        }

        /// <summary>
        /// Displays the help
        /// </summary>
        protected virtual void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, Config.HelpPath,
                       HelpNavigator.Topic, Config.HelpMainSection + "/" + Config.HelpLoadTopic, Config.ToolName);
        }
        #endregion

        #region Events

        private void mLoadThread_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                DoWork();
            }
            catch (Exception ex)
            {

                // Load errors are reported here, on the worker thread, so the animation is still
                // stopped afterwards.
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // stop the animation
            m_animationControl.StopAnimation();
        }

        private void ProcessingForm_Load(object sender, EventArgs e)
        {
                    m_animationControl.StartAnimation();
                    evProgressChanged = new System.ComponentModel.ProgressChangedEventHandler(DiagramDrawing_ProgressChanged);
                    XMLImportDataSet.ProgressChanged += evProgressChanged;
                    // The worker starts after the progress handler is attached, so its first
                    // report is not missed.
                    mLoadThread.RunWorkerAsync();
                
        }

        /// <summary>
        /// Update the progress bar, doing it no more than once evry 10ms
        /// or for the final 100% completed and 0% initial
        /// The call must be done on the form's thread since it involves UI updates.
        /// </summary>
        private delegate void ProgressChangedCallback(object sender, System.ComponentModel.ProgressChangedEventArgs e);
        private void DiagramDrawing_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Throttle: 0 and 100 always pass, so the start and completion steps are never
            // dropped. Other values pass only if more than 10 ms have passed since the last
            // update. For example, with the last update at .000, a 40 at .005 is skipped and a 41
            // at .011 is shown.
            if ((e.ProgressPercentage == 0) || (e.ProgressPercentage == 100) ||
                (DateTime.Now > mLastProgressUpdate.AddMilliseconds(10)))
            {
                // Call this method on the _owning_ thread instead when this is requested otherwise the progress bar is not updated.
                if (this.InvokeRequired)
                {
                    // Invoke is synchronous, so the worker waits until the UI thread has run this
                    // method again, including the throttle check.
                    this.Invoke(new ProgressChangedCallback(DiagramDrawing_ProgressChanged), new object[] { sender, e });
                }
                else
                {
                    // If the percentage is 0 this is a new run so restart the animation
                    // Otherwise if the percentage is 100 the load is complete
                    if (e.ProgressPercentage == 0)
                    {
                        m_animationControl.StartAnimation();
                    }
                    else if (e.ProgressPercentage == 100)
                    {
                        // LoadComplete is what enables Log and Next and lets Cancel close the
                        // dialog. A load that never reports 100 leaves them unchanged.
                        LoadComplete();
                    }

                    // make the status text are displayed only for non zero length strings
                    if (!String.IsNullOrEmpty((string)e.UserState))
                    {
                        mLabelState.Text = e.UserState.ToString();
                        // Processes pending messages so the label repaints while the worker waits
                        // on Invoke.
                        Application.DoEvents();
                    }

                    // The value must lie within the bar's Minimum..Maximum, or the setter throws.
                    mProgressBar.Value = e.ProgressPercentage;

                    // calculate the new time the progress bar was set
                    mLastProgressUpdate = DateTime.Now;

                }

            }
        }

        private void ProcessingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
             // Closing is refused while the worker runs. This includes the window's close box.
             if (mLoadThread.IsBusy)
             {
                 e.Cancel = true;
                 MessageBox.Show("Cannot close while loading.\nCancel operation first.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
             }
        }

        /// <summary>
        /// Control in a different thread.
        /// Work out which image to use for the severity column.
        /// </summary>
        private delegate void CellFormattingCallback(object sender, DataGridViewCellFormattingEventArgs e);
        private void m_dataGridViewEventLog_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new CellFormattingCallback(m_dataGridViewEventLog_CellFormatting), new object[] { sender, e });
            }
            else
            {
                // determine whether it is the severity column
                if (m_dataGridViewEventLog.Columns[e.ColumnIndex].Name.Equals("m_colSeverity"))
                {


                    string sLog = e.Value as string;

                    // stop a null reference exception
                    if (sLog == null)
                    {
                        // A null severity shows the Info icon.
                        e.Value = Galdevia.ProVision.XMLDataImporter.Properties.Resources.Info16;
                        return;
                    }
                    // store the value as a whole in the tooltip
                    m_dataGridViewEventLog[e.ColumnIndex, e.RowIndex].ToolTipText = sLog;
                    // Matching is exact and case-sensitive.
                    switch (sLog)
                    {
                        case ("Info"):
                            e.Value = Galdevia.ProVision.XMLDataImporter.Properties.Resources.Info16;
                            break;
                        case ("Warning"):
                            e.Value = Galdevia.ProVision.XMLDataImporter.Properties.Resources.Warning16;
                            break;
                        case ("Error"):
                            e.Value = Galdevia.ProVision.XMLDataImporter.Properties.Resources.Error16;
                            break;
                    }

                }
            }
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            if (mLoadThread.IsBusy)
            {
                m_data.Cancelling = true;

            }
              
        }

        private void ProcessingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // These are null when the parameterless constructor was used or Load never ran.
            if (evProgressChanged != null)
            {
                XMLImportDataSet.ProgressChanged -= evProgressChanged;
            }
            if (evLog != null)
            {
                XMLImportDataSet.LogEvent -= evLog;
            }

        }

        private void mButtonLog_Click(object sender, EventArgs e)
        {
            DisplayReport();
        }

        /// <summary>
        /// Perform the actions on the help button, displaying the help file using a thread.
        /// </summary>
        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // Help is opened on a separate thread rather than the UI thread.
            Thread t = new Thread(new ThreadStart(DisplayHelp));
            t.Start();
        }
        #endregion
    }
}
