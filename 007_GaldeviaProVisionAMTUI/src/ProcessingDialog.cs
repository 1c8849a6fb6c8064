/*
 * Loads migration data on a BackgroundWorker while showing progress, an animation and a live event
 * log, then lets the user open log and evaluation reports. The constructor binds the grid to
 * mData.Log and subscribes to the static AMTDataSet.LogEvent; Load subscribes to
 * AMTDataSet.ProgressChanged and starts mLoadThread, whose DoWork runs the load steps in order.
 * Worker-side code reaches the controls only through Invoke. m_bFinalProcessingCall gates
 * LoadComplete, and Cancel sets it together with mData.Canceled. FormClosed removes both static
 * subscriptions.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using Galdevia.ProVision.AMT.Data;
using Galdevia.ProVision.AMT.UI.Properties;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.AMT.UI
{
    public partial class ProcessingDialog : Form
    {
        /// <summary>
        /// Shared by the worker thread, which runs the load steps on it, and the UI thread, which
        /// shows its Log table in the grid.
        /// </summary>
        protected AMTDataSet mData;
        protected string m_sTargetCMConfig;
        protected string m_sCustId;
        private string m_sSourceCMConfig;
        /// <summary>
        /// Time of the last applied progress update, used to drop updates that arrive within 100 ms
        /// of it.
        /// </summary>
        private DateTime mLastProgressUpdate = DateTime.Now;
        /// <summary>
        /// Built on the first Log click and reused afterwards; reset to null when display fails so
        /// the next click builds it again.
        /// </summary>
        private BaseExcelReport m_LogReport = null;
        protected ProgressChangedEventHandler evProgressChanged;
        protected LogEventDelegate evLog;
        private BaseExcelReport m_EvalReport = null;
        private readonly AMTConfig mConfig;
        private string sReportName = "";
        /// <summary>
        /// Stays false until DoWork has finished every step or Cancel is clicked, so a 100%
        /// progress event raised by an earlier step does not finish the dialog.
        /// </summary>
        protected bool m_bFinalProcessingCall;

        private delegate void CellFormattingCallback(object sender, DataGridViewCellFormattingEventArgs e);
        private delegate void LogAddedCallback(string SLvl, string sDecs);
        private delegate void ProgressChangedCallback(object sender, ProgressChangedEventArgs e);

        public string SReportName
        {
            get { return sReportName; }
            set { sReportName = value; }
        }

        public string SourceCMConfig
        {
            get { return m_sSourceCMConfig; }
            set { m_sSourceCMConfig = value; }
        }

        /// <summary>
        /// The static LogEvent holds a reference to evLog, and so to this form, until FormClosed
        /// removes it.
        /// </summary>
        public ProcessingDialog(string configPath, string sSourceCMConfig, AMTDataSet data)
        {
            InitializeComponent();

            mData = data;
            this.AMTDataSetBindingSource.DataSource = mData.Log;
            evLog = new LogEventDelegate(LogAdded);
            AMTDataSet.LogEvent += evLog;

            this.SourceCMConfig = sSourceCMConfig;
            this.m_sTargetCMConfig = configPath;

            mConfig = AMTConfig.Instance;

            m_colDescription.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            m_dataGridViewEventLog.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // Assigning Checked raises CheckedChanged when the value changes, which writes the
            // same value back to mConfig.UseExcel.
            mExcelReportCheckBox.Checked = mConfig.UseExcel;

            Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        /// <summary>
        /// Only builds the controls; mData, mConfig and the event subscriptions stay unset.
        /// </summary>
        public ProcessingDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns at once unless the final flag is set. Report and Next are enabled only for a
        /// load that was not canceled, and Cancel turns into Close with DialogResult.Cancel so that
        /// a later click both sets the result and closes.
        /// </summary>
        protected virtual void LoadComplete()
        {
            if (!m_bFinalProcessingCall)
            {
                return;
            }

            m_animationControl.StopAnimation();
            mButtonLog.Enabled = true;
            if (mData.Canceled)
            {
                mButtonReport.Enabled = false;
                m_buttonNext.Enabled = false;
            }
            else
            {
                mButtonReport.Enabled = true;
                m_buttonNext.Enabled = true;
            }
            m_buttonCancel.Text = "&Close";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on the worker thread. Each step runs only if the one before returned true; for
        /// example, if LoadSourceCM returns false, both later loads are skipped and a "Operation
        /// stopped." warning is logged. Exceptions are rethrown to mLoadThread_DoWork.
        /// </summary>
        protected virtual void DoWork()
        {
            bool bFoundData = true;
            try
            {
                bFoundData = mData.LoadSourceCM(SourceCMConfig);
                if (bFoundData)
                    bFoundData = mData.LoadAnnZip(m_sTargetCMConfig);
                if (bFoundData)
                    bFoundData = mData.LoadTargetCM(m_sTargetCMConfig);

                if (!bFoundData)
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        mData.Log.AddLogRow("Warning", "Operation stopped.");
                        m_animationControl.StopAnimation();
                    });
                }
                // Set once all steps are done so LoadComplete runs only after the last step.
                this.Invoke((MethodInvoker)delegate
                {
                    m_bFinalProcessingCall = true;
                    LoadComplete();
                });
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, mConfig.HelpMainSection + "/" + mConfig.HelpMainTopic, mConfig.ToolName);
        }

        /// <summary>
        /// Invoke is synchronous, so a caller on another thread waits until the row has been added.
        /// After adding, Count is at least 1, so the scroll index is the new last row.
        /// </summary>
        private void LogAdded(string SLvl, string sDecs)
        {
            if (this.InvokeRequired)
            {
                LogAddedCallback d = new LogAddedCallback(LogAdded);
                this.Invoke(d, new object[] { SLvl, sDecs });
            }
            else
            {
                mData.Log.AddLogRow(SLvl, sDecs);
                m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = mData.Log.Count - 1;
            }
        }

        /// <summary>
        /// Subscribes before starting the worker so that the first progress event, which starts the
        /// animation, is not missed.
        /// </summary>
        private void ProcessingDialog_Load(object sender, System.EventArgs e)
        {
            this.evProgressChanged = new ProgressChangedEventHandler(this.DiagramDrawing_ProgressChanged);
            AMTDataSet.ProgressChanged += this.evProgressChanged;

            mLoadThread.RunWorkerAsync();
        }

        /// <summary>
        /// Turns the Severity text into an icon: null shows the Info icon, while "Info", "Warning"
        /// and "Error" map to their icons with the raw text as the tooltip. Any other text leaves
        /// e.Value unchanged.
        /// </summary>
        private void m_dataGridViewEventLog_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            if (this.InvokeRequired)
            {
                CellFormattingCallback d = new CellFormattingCallback(m_dataGridViewEventLog_CellFormatting);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                if (m_dataGridViewEventLog.Columns[e.ColumnIndex].Name.Equals("m_colSeverity"))
                {
                    string sSeverity = e.Value as string;
                    if (sSeverity == null)
                    {
                        e.Value = Resources.Info16;
                    }
                    else
                    {
                        m_dataGridViewEventLog[e.ColumnIndex, e.RowIndex].ToolTipText = sSeverity;
                        switch (sSeverity)
                        {
                            case "Info":
                                e.Value = Resources.Info16;
                                break;
                            case "Warning":
                                e.Value = Resources.Warning16;
                                break;
                            case "Error":
                                e.Value = Resources.Error16;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DisplayHelp runs on a new thread instead of the UI thread.
        /// </summary>
        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            Thread thread = new Thread(DisplayHelp);
            thread.Start();
        }

        /// <summary>
        /// If DoWork throws, LoadComplete is not called, so Log stays disabled and Cancel keeps its
        /// label. Report is enabled only when the exception message contains the text Press
        /// "Report".
        /// </summary>
        private void mLoadThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                DoWork();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);//lint !e666 We are calling from another thread.
                this.Invoke((MethodInvoker)delegate
                {
                    m_animationControl.StopAnimation();
                    if (exc.Message.Contains("Press \"Report\""))                
                        mButtonReport.Enabled = true;
                });
            }
        }
        private void DiagramDrawing_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Updates at 0 and 100 always pass. For example, a 50% update arriving 40 ms after the
            // last applied one is dropped, while one arriving after 120 ms is applied. The check
            // runs on the raising thread before any marshaling.
            if ((e.ProgressPercentage == 0) || (e.ProgressPercentage == 100) || DateTime.Now > mLastProgressUpdate.AddMilliseconds(100))
            {
                if (this.InvokeRequired)
                {
                    ProgressChangedCallback d = new ProgressChangedCallback(DiagramDrawing_ProgressChanged);
                    this.Invoke(d, new object[] { sender, e });
                }
                else
                {
                    // At 100, LoadComplete does nothing unless the final flag is already set.
                    if (e.ProgressPercentage == 0)
                        m_animationControl.StartAnimation();
                    else
                        if (e.ProgressPercentage == 100)
                            this.LoadComplete();

                    // The label changes only when UserState carries non-empty text, so otherwise
                    // the previous state text stays.
                    if (!String.IsNullOrEmpty((string)e.UserState))
                        mLabelState.Text = e.UserState.ToString();
                    mProgressBar.Value = e.ProgressPercentage;
                    mLastProgressUpdate = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Setting the flags does not stop the worker; it keeps running until DoWork returns, and
        /// FormClosing blocks closing until then.
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            if (mLoadThread.IsBusy)
            {
                mData.Canceled = true; // There is a thread operating so we are forcing it to cancel.
                m_bFinalProcessingCall = true;
            }
            else // No thread is currently working - just shut down.
            {
                Close();
            }
        }

        /// <summary>
        /// This also catches closing from the title bar, not just from the Cancel button.
        /// </summary>
        private void ProcessingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mLoadThread.IsBusy)
            {
                // Do not allow the form to close until the thread operation is done.
                e.Cancel = true;
                MessageBox.Show("Cannot close while loading.\nCancel operation first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The Excel or CSV format is chosen from UseExcel on the first click only. Later clicks
        /// call DisplayOnly on the same report, so changing the checkbox does not switch the format
        /// of a report that is already built.
        /// </summary>
        private void mButtonLog_Click(object sender, EventArgs e)
        {
            if (m_LogReport == null)
            {
                if (AMTConfig.Instance.UseExcel)
                    m_LogReport = new ExcelReport("Log Report", mData.Log, m_sTargetCMConfig);
                else
                    m_LogReport = new AmtCsvReport("Log Report", mData.Log, m_sTargetCMConfig);

                try
                {
                    m_LogReport.DisplayReport();
                }
                catch (Exception exp)
                {
                    MessageBox.Show("Could not display the Log Report: " + exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);//lint !e666 called from another thread.
                    m_LogReport = null;
                }
            }
            else
            {
                m_LogReport.DisplayOnly();
            }
        }

        /// <summary>
        /// Removes the static subscriptions, and with them the event's references to this form.
        /// Both are checked for null because the parameterless constructor leaves them unset.
        /// </summary>
        private void ProcessingDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.evProgressChanged != null)
            {
                AMTDataSet.ProgressChanged -= this.evProgressChanged;
            }

            if (this.evLog != null)
            {
                AMTDataSet.LogEvent -= this.evLog;
            }
        }

        /// <summary>
        /// Follows the same lazy build-then-reuse pattern as the Log button, but reports
        /// mData.Summary under SReportName.
        /// </summary>
        private void mButtonReport_Click(object sender, EventArgs e)
        {
            if (m_EvalReport == null)
            {
                if (AMTConfig.Instance.UseExcel)
                    m_EvalReport = new ExcelReport(SReportName, mData.Summary, m_sTargetCMConfig);
                else
                    m_EvalReport = new AmtCsvReport(SReportName, mData.Summary, m_sTargetCMConfig);
                try
                {
                    m_EvalReport.DisplayReport();
                }
                catch (Exception exp)
                {
                    MessageBox.Show("Could not display the Site Evaluation Report: " + exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);//lint !e666 called from another thread.
                    m_EvalReport = null;
                }
            }
            else
            {
                m_EvalReport.DisplayOnly();
            }

        }

        /// <summary>
        /// Writes to the shared AMTConfig instance, which both report buttons read the next time
        /// they build a report.
        /// </summary>
        private void mExcelReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            mConfig.UseExcel = mExcelReportCheckBox.Checked;
        }
    }
}
