/*
 * Runs a data load on a background worker and shows its progress, an animation and a live event
 * log, then lets the user open log and summary reports. The constructor binds the grid to the data
 * set's Log table and subscribes LogAdded to the log events. Load subscribes the progress handler
 * and starts the worker, which runs DoWork away from the UI thread. Progress and log callbacks
 * re-enter the UI thread through Invoke, and a 100 percent report goes to LoadComplete to finish
 * the dialog. FormClosed removes both subscriptions, and closing is refused while the worker is
 * busy.
 */
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.HSMT.Data;
using Galdevia.ProVision.HSMT.UI.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.HSMT.UI
{
    public partial class ProcessingDialog : Form
    {
        /// <summary>
        /// Shared with the worker thread: its Log table feeds the grid, and its Canceled flag
        /// decides which buttons LoadComplete enables.
        /// </summary>
        protected HSMTDataSet mData;

        public string SReportName { get => sReportName; set => sReportName = value; }
        protected string m_sTargetCMConfig;
        protected string m_sCustId;
        private string m_sSourceCMConfig;
        public string SourceCMConfig { get => m_sSourceCMConfig; set => m_sSourceCMConfig = value; }
        protected string m_sAsmConfig;
        private BaseExcelReport m_LogReport;
        /// <summary>
        /// Time of the last applied progress report, used to drop intermediate reports that arrive
        /// within 100 ms of it.
        /// </summary>
        private DateTime mLastProgressUpdate = DateTime.Now;
        /// <summary>
        /// Kept in fields so FormClosed can unsubscribe exactly these handlers.
        /// </summary>
        protected ProgressChangedEventHandler evProgressChanged;
        protected LogEventDelegate evLog;
        private BaseExcelReport m_EvalReport;
        private string sReportName = "";
        private readonly HSMTConfig mConfig;
        /// <summary>
        /// LoadComplete ignores 100 percent reports until this is true, so a 100 from an earlier
        /// load step does not enable the buttons; DoWork and Cancel set it.
        /// </summary>
        protected bool m_bFinalProcessingCall;

        /// <summary>
        /// Needs a non-null data set, because its Log table is bound at once and the handlers read
        /// it later.
        /// </summary>
        public ProcessingDialog(string configPath, string sSourceCMConfig, string sAsmConfig, HSMTDataSet data)
        {
            InitializeComponent();
            mData = data;

            hSMTDataSetBindingSource.DataSource = mData.Log;
            evLog = new LogEventDelegate(LogAdded);
            HSMTDataSet.LogEvent += evLog;
            PvnAsmSipUser.Instance.LogEvent += evLog;

            SourceCMConfig = sSourceCMConfig;
            m_sTargetCMConfig = configPath;
            m_sAsmConfig = sAsmConfig;
            mConfig = HSMTConfig.Instance;

            m_colDescription.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            m_dataGridViewEventLog.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

            mExcelReportCheckBox.Checked = mConfig.UseExcel;
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        /// <summary>
        /// Only builds the controls; mData, the config and the event subscriptions stay unset.
        /// </summary>
        public ProcessingDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stops the animation, enables Log, and enables Report and Next only when the run was not
        /// canceled; Cancel then becomes Close with a Cancel dialog result.
        /// </summary>
        protected virtual void LoadComplete()
        {
            if (!m_bFinalProcessingCall)
            {
                return;
            }
            m_animationControl.StopAnimation();
            mButtonLog.Enabled = true;
            if (!mData.Canceled)
            {
                mButtonReport.Enabled = true;
                m_buttonNext.Enabled = true;
            }
            else
            {
                mButtonReport.Enabled = false;
                m_buttonNext.Enabled = false;
            }
            m_buttonCancel.Text = "&Close";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on the worker thread, so any control access must go through Invoke, as in the
        /// stop-animation call.
        /// </summary>
        protected virtual void DoWork()
        {
            try
            {
                if (mData.LoadSourceCM(SourceCMConfig))
                {
                    mData.LoadAlias(m_sTargetCMConfig);
                    // Set just before the last step so that step's 100 percent report finalizes
                    // the dialog.
                    m_bFinalProcessingCall = true;
                    mData.LoadModel(m_sTargetCMConfig);
                }
                else
                {
                    LogAdded("Warning", "Operation stopped.");
                    Invoke((MethodInvoker)(() => m_animationControl.StopAnimation()));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The shared HSMT config is read through its base diagram type to get the help file path
        /// and topic.
        /// </summary>
        private void DisplayHelp()
        {
            var config = (BaseDiagramConfig)mConfig;
            WindowHelper.DisplayHelpFile(null, config.HelpPath, HelpNavigator.Topic, config.HelpMainSection + "/" + config.HelpMainTopic,
                config.ToolName);
        }

        /// <summary>
        /// Log events can fire on the worker thread, so the call is re-posted to the UI thread
        /// before touching the table or grid.
        /// </summary>
        private void LogAdded(string SLvl, string sDecs)
        {
            if (InvokeRequired)
            {
                Invoke(new LogAddedCallback(LogAdded), SLvl, sDecs);
                return;
            }

            mData.Log.AddLogRow(SLvl, sDecs);
            // Scrolls to the newest row; after the first entry Count is 1, so the index is 0.
            m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = mData.Log.Count - 1;
        }

        #region eventhandlers

        private void ProcessingDialog_Load(object sender, EventArgs e)
        {
            evProgressChanged = new ProgressChangedEventHandler(DiagramDrawing_ProgressChanged);
            HSMTDataSet.ProgressChanged += evProgressChanged;
            // Subscribing before starting the worker means the worker's first progress report is
            // not missed.
            mLoadThread.RunWorkerAsync();
        }

        private delegate void CellFormattingCallback(object sender, DataGridViewCellFormattingEventArgs e);

        /// <summary>
        /// Swaps the severity text for an icon: null gives the Info icon, and the three known
        /// strings map to their icons.
        /// </summary>
        private void m_dataGridViewEventLog_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new CellFormattingCallback(m_dataGridViewEventLog_CellFormatting), sender, e);
                return;
            }

            if (m_dataGridViewEventLog.Columns[e.ColumnIndex].Name.Equals("m_colSeverity"))
            {
                var s = e.Value as string;
                if (s == null)
                {
                    e.Value = Resources.Info16;
                    return;
                }

                // The raw severity text stays visible as the cell's tooltip.
                m_dataGridViewEventLog[e.ColumnIndex, e.RowIndex].ToolTipText = s;
                switch (s)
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

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // Shown on its own thread so the help window does not block the dialog.
            new Thread(DisplayHelp).Start();
        }

        /// <summary>
        /// Exceptions from DoWork end here. The animation stop is marshalled to the UI thread, and
        /// a message containing the Report prompt enables Report so the partial summary can be
        /// viewed.
        /// </summary>
        private void mLoadThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                DoWork();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Invoke((MethodInvoker)(() =>
                {
                    m_animationControl.StopAnimation();
                    if (ex.Message.Contains("Press \"Report\""))
                    {
                        mButtonReport.Enabled = true;
                    }
                }));
            }
        }

        // ReSharper disable once InconsistentNaming
        private delegate void ProgressChangedCallback(object sender, ProgressChangedEventArgs e);

        private delegate void LogAddedCallback(string SLvl, string sDecs);

        private void DiagramDrawing_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The interval check runs on the calling thread before any Invoke. Reports of 0 and
            // 100 always pass; others pass only once 100 ms have elapsed since the last applied
            // update, so one applied at 0 ms lets a report at 50 ms drop and one at 150 ms
            // through.
            if ((e.ProgressPercentage == 0) || (e.ProgressPercentage == 100) ||
                (DateTime.Now > mLastProgressUpdate.AddMilliseconds(100)))
            {
                if (InvokeRequired)
                {
                    Invoke(new ProgressChangedCallback(DiagramDrawing_ProgressChanged), sender, e);
                    return;
                }

                // 0 starts the animation and 100 finishes the load; values in between only move
                // the bar and label.
                if(e.ProgressPercentage == 0)
                {
                    m_animationControl.StartAnimation();
                }
                else if (e.ProgressPercentage == 100)
                {
                    LoadComplete();
                }

                if (!string.IsNullOrEmpty((string)e.UserState))
                {
                    mLabelState.Text = e.UserState.ToString();
                }

                mProgressBar.Value = e.ProgressPercentage;

                mLastProgressUpdate = DateTime.Now;
            }
        }

        /// <summary>
        /// While the worker runs, this only flags the cancel, so the next 100 percent report
        /// finishes through LoadComplete with Report and Next disabled. Once idle, the button
        /// closes the form.
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            if (mLoadThread.IsBusy)
            {
                mData.Canceled = true;
                m_bFinalProcessingCall = true;
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Refuses any close while the worker is busy, so the data set is never left mid-load.
        /// </summary>
        private void ProcessingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mLoadThread.IsBusy)
            {
                e.Cancel = true;
                MessageBox.Show("Cannot close while loading.\nCancel operation first.", @"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The report is built once, as Excel or CSV according to UseExcel at that moment. If
        /// display fails, the report is cleared so the next click rebuilds it; later clicks only
        /// show the existing one.
        /// </summary>
        private void mButtonLog_Click(object sender, EventArgs e)
        {
            if (m_LogReport == null)
            {
                if (HSMTConfig.Instance.UseExcel)
                {
                    m_LogReport = new ExcelReport("Log Report", mData.Log, m_sTargetCMConfig);
                }
                else
                {
                    m_LogReport = new HsmtCsvReport("Log Report", mData.Log, m_sTargetCMConfig);
                }
                try
                {
                    m_LogReport.DisplayReport();
                }
                catch(Exception ex)
                {
                    MessageBox.Show("Could not display the Log Report: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_LogReport = null;
                }
            }
            else
            {
                m_LogReport.DisplayOnly();
            }
        }

        /// <summary>
        /// The data set's events are static, so without this a closed dialog would keep receiving
        /// log and progress callbacks.
        /// </summary>
        private void ProcessingDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (evProgressChanged != null)
            {
                HSMTDataSet.ProgressChanged -= evProgressChanged;
            }

            if (evLog != null)
            {
                HSMTDataSet.LogEvent -= evLog;
                PvnAsmSipUser.Instance.LogEvent -= evLog;
            }
        }

        /// <summary>
        /// Same flow as the log report, but it uses the Summary table and the name set through
        /// SReportName.
        /// </summary>
        private void mButtonReport_Click(object sender, EventArgs e)
        {
            if (m_EvalReport == null)
            {
                if (HSMTConfig.Instance.UseExcel)
                {
                    m_EvalReport = new ExcelReport(sReportName, mData.Summary, m_sTargetCMConfig);
                }
                else
                {
                    m_EvalReport = new HsmtCsvReport(sReportName, mData.Summary, m_sTargetCMConfig);
                }

                try
                {
                    m_EvalReport.DisplayReport();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not display the Site Evaluation Report: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_EvalReport = null;
                }
            }
            else
            {
                m_EvalReport.DisplayOnly();
            }
        }

        /// <summary>
        /// Updates the shared config, but each report reads it only when first built, so an
        /// existing report keeps its format.
        /// </summary>
        private void mExcelReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            mConfig.UseExcel = mExcelReportCheckBox.Checked;
        }

        #endregion eventhandlers
    }
}
