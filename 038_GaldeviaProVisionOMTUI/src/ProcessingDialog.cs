/*
 * Runs a load-and-migrate job on a background worker and shows its progress and log in a grid. The
 * constructor binds the grid to the data set's Log table and subscribes to the static log event;
 * Load subscribes to the static progress event and starts the worker, which calls DoWork. Handlers
 * raised on the worker thread re-run themselves on the UI thread through Invoke before touching
 * controls. A progress of 100 calls LoadComplete, which enables the report button and relabels the
 * cancel button, and FormClosed removes both static subscriptions.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.OMT.Data;
using Galdevia.ProVision.OMT.UI.Properties;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.OMT.UI
{
    public partial class ProcessingDialog : Form
    {
        /// <summary>
        /// Time of the last applied progress update; updates other than 0 and 100 that arrive
        /// within 100 ms of it are dropped.
        /// </summary>
        private DateTime mLastProgressUpdate = DateTime.Now;
        protected ProgressChangedEventHandler evProgressChanged;
        protected OMTDataSet mData;
        private string sXmlFile;
        protected LogEventDelegate evLog;
        private readonly OMTConfig mConfig;
        protected string configPath;
        private ExcelReport m_LogReport = null;
        /// <summary>
        /// Set only by cell formatting when a severity cell holds "Error", so it reflects the rows
        /// the grid has formatted so far.
        /// </summary>
        private bool mHasErrors = false;

        public ProcessingDialog(String sXml, string configPath, OMTDataSet data)
        {
            InitializeComponent();

            mData = data;
            sXmlFile = sXml;
            OctelBindingSource.DataSource = mData.Log;
            this.configPath = configPath;

            // The delegate is kept in a field so the same instance can be removed from the static
            // event in FormClosed.
            evLog = LogAdded;
            OMTDataSet.LogEvent += evLog;
            mConfig = OMTConfig.Instance;

            m_colDescription.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            m_dataGridViewEventLog.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
        }

        /// <summary>
        /// Only builds the controls; it sets no data set, XML file or log subscription.
        /// </summary>
        public ProcessingDialog()
        {
            InitializeComponent();
        }

        private void DiagramDrawing_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // 0 and 100 always pass, so starting the animation and LoadComplete are never
            // throttled. For example, with an update applied at time t, 50 arriving at t+40 ms is
            // dropped and 55 arriving at t+120 ms is applied.
            if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 ||
                DateTime.Now > mLastProgressUpdate.AddMilliseconds(100))
            {
                // Invoke runs the handler again on the UI thread and blocks the worker until it
                // returns.
                if (InvokeRequired)
                {
                    Invoke(new ProgressChangedCallback(DiagramDrawing_ProgressChanged),
                        new object[] {sender, e});
                    return;
                }

                if (e.ProgressPercentage == 0)
                {
                    m_animationControl.StartAnimation();
                }
                else if (e.ProgressPercentage == 100)
                {
                    LoadComplete();
                }

                // A null or empty state string keeps the label's previous text.
                if (!String.IsNullOrEmpty((String) e.UserState))
                    mLabelState.Text = e.UserState.ToString();
                mProgressBar.Value = e.ProgressPercentage;
                mLastProgressUpdate = DateTime.Now;
            }
        }

        protected virtual void LoadComplete()
        {
            m_animationControl.StopAnimation();
            // Cancel is enabled only when mailbox rows exist and the button is still disabled.
            if (mData.MailboxDataTable.Count > 0 && !m_buttonCancel.Enabled)
            {
                m_buttonCancel.Enabled = true;
            }
            if (mHasErrors)
            {
                m_buttonCancel.Text = @"&Close";
            }
            else
            {
                m_buttonCancel.Text = @"&Finish";
            }
            m_buttonReport.Enabled = true;
            // With a DialogResult assigned, clicking the button also sets the form's result when
            // the form is shown modally.
            m_buttonCancel.DialogResult = DialogResult.Cancel;
        }
       
        private void LogAdded(String SLvl, String sDecs)
        {
            if (InvokeRequired)
            {
                Invoke(new LogAddedCallback(LogAdded),
                                    new object[] { SLvl, sDecs });
                return;
            }
            // Appends to the bound table, then scrolls so the new last row, at index Count - 1, is
            // visible.
            mData.Log.AddLogRow(SLvl, sDecs);
            m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = mData.Log.Count - 1;
        }

        /// <summary>
        /// If the work throws, the message is shown from the worker thread and LoadComplete is run
        /// on the UI thread, because a progress of 100 may never arrive after a failure.
        /// </summary>
        private void mLoadThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                DoWork();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Invoke(new MethodInvoker(LoadComplete));
            }
        }

        /// <summary>
        /// Loads the XML file into the data set, then migrates it using the configuration path.
        /// Progress and log lines reach the dialog through the static events, and derived dialogs
        /// can override this step.
        /// </summary>
        protected virtual void DoWork()
        {
            try
            {
               mData.Load(sXmlFile);
               mData.MigrateData(configPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        private void DisplayHelp()
        {
            // The help topic is the main section and the selection topic joined by "/".
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, mConfig.HelpMainSection + @"/" +
                                                                               mConfig.HelpSelectionTopic,
                                                                               mConfig.ToolName);
        }

        private void ProcessingDialog_Load(object sender, EventArgs e)
        {
            // Subscribes before the worker starts, so no early progress report is missed.
            evProgressChanged = DiagramDrawing_ProgressChanged;
            OMTDataSet.ProgressChanged += evProgressChanged;
            mLoadThread.RunWorkerAsync();
        }

        private void m_dataGridViewEventLog_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new CellFormattingCallback(m_dataGridViewEventLog_CellFormatting),
                    new object[] {sender, e});
                return;
            }
            // Maps the severity string to an icon and puts the string in the tooltip. A null value
            // shows the Info icon and sets no tooltip.
            if (m_dataGridViewEventLog.Columns[e.ColumnIndex].Name.Equals("m_colSeverity"))
            {
                var value = e.Value as string;
                if (value == null)
                {
                    e.Value = Resources.Info16;
                    return;
                }
                m_dataGridViewEventLog[e.ColumnIndex, e.RowIndex].ToolTipText = value;
                switch (value)
                {
                    case "Info":
                        e.Value = Resources.Info16;
                        break;
                    case "Warning":
                        e.Value = Resources.Warning16;
                        break;
                    case "Error":
                        e.Value = Resources.Error16;
                        // This is the only place that marks the run as having errors, which
                        // LoadComplete reads to choose "Close" over "Finish".
                        mHasErrors = true;
                        break;
                }
            }
            if (m_dataGridViewEventLog.Columns[e.ColumnIndex].Name.Equals("m_colDescription"))
            {
                m_dataGridViewEventLog[e.ColumnIndex, e.RowIndex].Style.WrapMode = DataGridViewTriState.True;
            }
        }

        private void ProcessingDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (evProgressChanged != null)
                OMTDataSet.ProgressChanged -= evProgressChanged;
            if (evLog != null)
                OMTDataSet.LogEvent -= evLog;
        }

        private void m_buttonReport_Click(object sender, EventArgs e)
        {
            // The first click builds and shows the report. If showing it fails, the report is
            // dropped so the next click builds it again; later clicks reuse it through
            // DisplayOnly.
            if (m_LogReport == null)
            {
                m_LogReport = new ExcelReport("Log Report", mData.Log, configPath);
                try
                {
                    m_LogReport.DisplayReport();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(@"Could not display the Log Report: " + ex.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_LogReport = null;
                }
            }
            else
                m_LogReport.DisplayOnly();
        }

        private void ProcessingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the worker runs, whatever started the close.
            if (mLoadThread.IsBusy)
            {
                e.Cancel = true;
                MessageBox.Show("Cannot close while loading.\nCancel operation first.", @"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // Help is opened on a separate thread so the dialog is not blocked.
            new System.Threading.Thread(DisplayHelp).Start();
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            // While the worker runs, the click does not stop it directly; it only sets the data
            // set's Canceled flag. Once the worker is idle, the same button closes the dialog.
            if (mLoadThread.IsBusy)
            {
                mData.Canceled = true;
            }
            else
            {
                Close();
            }
        }
    }
}
