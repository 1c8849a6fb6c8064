/*
 * Runs the parsing of a source configuration on a BackgroundWorker while the dialog shows
 * progress, an animation and a live event log, then enables the log and report buttons. The
 * constructor binds the grid to the data set's Log table and subscribes to the static LogEvent.
 * Load then subscribes to the static ProgressChanged event and starts the worker. Callbacks that
 * arrive on the worker thread re-invoke themselves on the UI thread before touching controls. A
 * progress of 100 reaches LoadComplete, which acts only once m_bFinalProcessingCall is set, and
 * FormClosed removes both static subscriptions.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

using Galdevia.ProVision.DALDENIX.Data;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.DALDENIX.UI
{
    /// <summary>
    /// Represents a form indicating that loading and parsing configuration files is in progress.
    /// </summary>
    public partial class ProcessingDialog : Form
    {
        #region Member variables
        /// <summary>
        /// Instance of DALDENIXData, which contains all the configuration data.
        /// </summary>
        protected DALDENIXDataSet mData;
        /// <summary>
        /// Marks the time of the most recent progress change notification;
        /// this is used to determine whether to refresh the UI states.
        /// </summary>
        private DateTime mLastProgressUpdate = DateTime.Now;

        /// <summary>
        /// Set from configPath and passed as the third argument to every ExcelReport this dialog
        /// creates.
        /// </summary>
        protected string m_sTargetCMConfig;
        protected string m_sSourceCMConfig;
        /// <summary>
        /// Passed together with SourceCMConfig to ParseSourceConfig on the worker thread.
        /// </summary>
        protected string m_TenantNo;
        private string sReportName = "";
        /// <summary>
        /// Created on the first Log click and reused afterwards; it is reset to null if displaying
        /// fails, so the next click builds it again.
        /// </summary>
        private ExcelReport m_LogReport;
        protected System.ComponentModel.ProgressChangedEventHandler evProgressChanged;
        protected LogEventDelegate evLog;
        /// <summary>
        /// Cached like m_LogReport, but built from the Summary table under the name in sReportName.
        /// </summary>
        private ExcelReport m_EvalReport;
        private readonly DALDENIXConfig mConfig;
        /// <summary>
        /// Gate for LoadComplete: until DoWork or Cancel sets it, a 100% progress event finalizes
        /// nothing.
        /// </summary>
        protected bool m_bFinalProcessingCall;
        #endregion

        #region Constructor

        /// <summary>
        /// Binding the Log table before subscribing to LogEvent means rows added by LogAdded show
        /// up in the grid at once.
        /// </summary>
        public ProcessingDialog(string configPath, string sSourceCMConfig, string strTenantNo,
            DALDENIXDataSet data)
        {
            InitializeComponent();

            mData = data;

            mDALDENIXDataSetBindingSource.DataSource = this.mData.Log;

            evLog = new LogEventDelegate(LogAdded);
            // LogEvent is static, so this form receives log events until FormClosed removes the
            // handler.
            DALDENIXDataSet.LogEvent += evLog;
            SourceCMConfig = sSourceCMConfig;
            m_sTargetCMConfig = configPath;
            m_TenantNo = strTenantNo;

            mConfig = DALDENIXConfig.Instance;
            // Configure form for event logging.
            m_colDescription.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            m_dataGridViewEventLog.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // Must run after InitializeComponent, because it replaces the icon that the designer
            // loads from resources.
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
        }

        /// <summary>
        /// Only builds the controls; mData, the config paths and the event subscriptions are left
        /// unset.
        /// </summary>
        public ProcessingDialog()
        {
            InitializeComponent();
        }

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

        #endregion

        #region Public methods

        #endregion

        #region Protected methods
        /// <summary>
        /// The Log button is enabled in both cases, but Report and Next only when the run was not
        /// canceled.
        /// </summary>
        protected virtual void LoadComplete()
        {
            if (!m_bFinalProcessingCall)
            {
                return;
            }

            m_animationControl.StopAnimation();
            mButtonLog.Enabled = true;

            if (!this.mData.Canceled)
            {
                mButtonReport.Enabled = true;
                m_buttonNext.Enabled = true;
            }
            else
            {
                mButtonReport.Enabled = false;
                m_buttonNext.Enabled = false;
            }
            // Relabels Cancel as Close; its DialogResult of Cancel lets a modal caller see Cancel
            // when the dialog closes.
            m_buttonCancel.Text = "&Close";
            m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    
        }
        /// <summary>
        /// Runs on the worker thread. The flag is set before parsing so that the 100% progress
        /// event raised during parsing can finalize the buttons. A false result adds a warning row
        /// through Invoke, because Log is bound to the grid. Exceptions are rethrown to
        /// mLoadThread_DoWork.
        /// </summary>
        protected virtual void DoWork()
        {
            try
            {
                this.m_bFinalProcessingCall = true;
                bool bResult = this.mData.ParseSourceConfig(SourceCMConfig, m_TenantNo);
                if (!bResult)
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        this.mData.Log.AddLogRow("Warning", "Operation stopped.");
                        m_animationControl.StopAnimation();
                    });
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Builds the help topic as HelpMainSection + "/" + HelpMainTopic from the shared
        /// DALDENIXConfig instance.
        /// </summary>
        private void DisplayHelp()
        {
            Galdevia.ProVision.Common.CommonUI.WindowHelper.DisplayHelpFile(null,
                mConfig.HelpPath, HelpNavigator.Topic,
                mConfig.HelpMainSection + "/" + mConfig.HelpMainTopic, mConfig.ToolName);
        }

        /// <summary>
        /// When called off the UI thread, it re-invokes itself with the same arguments. On the UI
        /// thread it adds the row and scrolls so the newest row is the first one shown; for
        /// example, with 5 rows it scrolls to index 4.
        /// </summary>
        private void LogAdded( string SLvl, string sDecs)
        {
            if (this.InvokeRequired)
            {
                //This event may be called from a (non-ui) thread other than the form's thread.
                this.Invoke(new LogAddedCallback(LogAdded),new object[] { SLvl, sDecs });
            }
            else
            {
                this.mData.Log.AddLogRow(SLvl, sDecs);
                this.m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex =this.mData.Log.Count - 1;
            }
        }


        #endregion

        #region Event handlers

        /// <summary>
        /// The progress handler is attached here, before RunWorkerAsync, so the worker's first
        /// notification cannot be missed.
        /// </summary>
        private void ProcessingDialog_Load(object sender, EventArgs e)
        {
            evProgressChanged = new System.ComponentModel.ProgressChangedEventHandler(DiagramDrawing_ProgressChanged);
            DALDENIXDataSet.ProgressChanged += evProgressChanged;
            // Start the worker thread.
            mLoadThread.RunWorkerAsync();
        }

        /// <summary>
        /// Replaces the severity text with an icon and keeps the text as the tooltip. A null value
        /// shows the Info icon, and any string other than Info, Warning or Error keeps its value
        /// unchanged.
        /// </summary>
        private void m_dataGridViewEventLog_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (this.InvokeRequired)
            {
                //This event may be called from a (non-ui) thread other than the form's thread.
                this.Invoke(new CellFormattingCallback(m_dataGridViewEventLog_CellFormatting), new object[] { sender, e });
            }
            else
            {
                if (m_dataGridViewEventLog.Columns[e.ColumnIndex].Name.Equals("m_colSeverity"))
                {
                    //set the images for the severity cells
                    string strValue = e.Value as string;
                    if (strValue == null)
                    {
                        e.Value = Galdevia.ProVision.DALDENIX.UI.Properties.Resources.Info16;
                        return;
                    }
                    m_dataGridViewEventLog[e.ColumnIndex, e.RowIndex].ToolTipText = strValue;
                    switch (strValue)
                    {
                        case "Info":
                            e.Value = Galdevia.ProVision.DALDENIX.UI.Properties.Resources.Info16;
                            break;
                        case "Warning":
                            e.Value = Galdevia.ProVision.DALDENIX.UI.Properties.Resources.Warning16;
                            break;
                        case "Error":
                            e.Value = Galdevia.ProVision.DALDENIX.UI.Properties.Resources.Error16;
                            break;
                    }
                }
            }
        }
    
        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            //Display the help file on a seperate thread to enable continuous animation..
            (new System.Threading.Thread(new ThreadStart(DisplayHelp))).Start();
        }

        /// <summary>
        /// Any exception from DoWork is reported in a message box. Stopping the animation and
        /// enabling Report go through Invoke because this handler runs on the worker thread.
        /// </summary>
        private void mLoadThread_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //Must wrap action method in try/catch to avoid infinite loop on exception.
            try
            {
                DoWork();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error",
                    MessageBoxButtons.OK,MessageBoxIcon.Error);
                this.Invoke((MethodInvoker)delegate
                {
                    m_animationControl.StopAnimation();
                    // Report is enabled only when the exception message contains the text Press
                    // "Report".
                    if(ex.Message.Contains("Press \"Report\""))
                        mButtonReport.Enabled =true;
                });
            }
        }

        /// <summary>
        /// The throttle check runs on the calling thread before any Invoke, so dropped updates cost
        /// no marshalling. For example, an update of 40% arriving 50 ms after the last refresh is
        /// skipped, while 0% and 100% always pass.
        /// </summary>
        private void DiagramDrawing_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            //Throttle refresh rate to maximum 10 times per second (i.e. no more than one refresh every 100 ms).
            if ((e.ProgressPercentage == 0) || (e.ProgressPercentage == 100) || (DateTime.Now > mLastProgressUpdate.AddMilliseconds(100)))
            {
                if (this.InvokeRequired)
                {
                    //This event may be called from a (non-ui) thread other than the form's thread.
                    this.Invoke(new ProgressChangedCallback(DiagramDrawing_ProgressChanged), new object[] { sender, e });
                }
                else
                {
                    if (e.ProgressPercentage == 0)
                    {
                        m_animationControl.StartAnimation();
                    }
                    else if (e.ProgressPercentage == 100)
                    {
                        LoadComplete();
                    }

                    // An empty or null state leaves the label showing its previous text.
                    if (!string.IsNullOrEmpty((string)e.UserState))
                    {
                        mLabelState.Text = e.UserState.ToString();
                    }

                    // The designer leaves the progress bar at its default range of 0 to 100, which
                    // matches the percentages used here.
                    mProgressBar.Value = e.ProgressPercentage;

                    // Updated only on the UI thread, after a refresh has really happened.
                    mLastProgressUpdate = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// While the worker is busy, this only sets Canceled and the final flag, so the next 100%
        /// event disables Report and Next. Once the worker is idle, the same button closes the
        /// form.
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            if (mLoadThread.IsBusy)
            {
                this.mData.Canceled = true;
                this.m_bFinalProcessingCall = true;
            }
            else
                this.Close();
        }

        /// <summary>
        /// Paired with the Cancel button: the form can close only after the worker has finished.
        /// </summary>
        private void ProcessingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((mLoadThread != null) && mLoadThread.IsBusy)
            {
                e.Cancel = true;
                MessageBox.Show("Cannot close while loading.\nCancel operation first.", "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Both reports are built from tables of the shared data set, with the target config path
        /// as the last argument.
        /// </summary>
        private void mButtonLog_Click(object sender, EventArgs e)
        {
            if (m_LogReport == null)
            {
                m_LogReport = new ExcelReport("Log Report", mData.Log, m_sTargetCMConfig);
                try
                {
                    m_LogReport.DisplayReport();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not display the Log Report: " + ex.Message, "Error", 
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_LogReport = null;
                }
            }
            else
            {
                m_LogReport.DisplayOnly();
            }
        }

        private void ProcessingDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (evProgressChanged != null)
            {
                // The DALDENIXDataSet events are static and hold a reference to this form. Without
                // unsubscribing, later events would reach a closed form.
                DALDENIXDataSet.ProgressChanged -= evProgressChanged;
            }
            // LogEvent is static as well, so it is removed for the same reason.
            if (evLog != null)
            {
                DALDENIXDataSet.LogEvent -= evLog;
            }

        }

        private void mButtonReport_Click(object sender, EventArgs e)
        {
            if (m_EvalReport == null)
            {
                m_EvalReport = new ExcelReport(this.sReportName,
                                               mData.Summary, m_sTargetCMConfig);
                try
                {
                    m_EvalReport.DisplayReport();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not display the Site Evaluation Report: " + ex.Message, "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_EvalReport = null;
                }
            }
            else
            {
                m_EvalReport.DisplayOnly();
            }
        }

        #endregion

        /// <summary>
        /// handlers for cross thread calls
        /// </summary>
        private delegate void ProgressChangedCallback(object sender, System.ComponentModel.ProgressChangedEventArgs e); 
        /// <summary>
        /// These signatures match the handlers they wrap, so Invoke can call the same method again
        /// on the UI thread.
        /// </summary>
        private delegate void LogAddedCallback(string SLvl, string sDecs);
        private delegate void CellFormattingCallback(object sender, DataGridViewCellFormattingEventArgs e);
    }
}
