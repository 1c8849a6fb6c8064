/*
 * Runs the loading work on a BackgroundWorker and mirrors its progress and log on the form. Load
 * subscribes to NMTDataSet's static ProgressChanged and LogEvent events and starts the worker; the
 * handlers marshal every update onto the UI thread with Invoke. A 100% report that arrives after
 * m_bFinalProcessingCall is set calls LoadComplete, which unlocks the Log, Report and Next
 * buttons. Cancel only raises mData.Canceled while the worker runs, closing is refused until it
 * ends, and FormClosed removes both subscriptions. DoWork and LoadComplete are virtual.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.NMT.Data;
using Galdevia.ProVision.NMT.UI.Properties;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.NMT.UI
{
    /// <summary>
    /// The site estimate: loads the CS1K config, then the aliases and models of the target CM, on a
    /// worker thread, showing the log; Log and Report show the log and the summary as workbooks
    /// (or CSV) in the target CM config. CreateTable runs the migration in the same frame.
    /// </summary>
    public class ProcessingDialog : Form
    {
        protected NMTDataSet mData;
        protected string m_sConfig;
        protected string m_sCs1kConfig;
        protected string m_sAsmConfig;
        protected string m_sCustId;
        // Set before the last step of the work, so that only its 100% report ends the dialog.
        protected bool m_bFinalProcessingCall;
        /// <summary>
        /// Built on the first Log or Report click and reused after that; null again after a failed
        /// display.
        /// </summary>
        private BaseExcelReport m_LogReport;
        private BaseExcelReport m_EvalReport;
        /// <summary>
        /// Time of the last progress update shown, used by the 100 ms throttle.
        /// </summary>
        private DateTime mLastProgressUpdate = DateTime.Now;
        private ProgressChangedEventHandler evProgressChanged;
        private LogEventDelegate evLog;

        /// <summary>
        /// Name given to the summary report that the Report button builds.
        /// </summary>
        public string SReportName { get; set; } = "";

        public ProcessingDialog(string configPath, string cs1kConfigPath, string asmConfigPath, string sCustId, NMTDataSet data)
        {
            InitializeComponent();
            mData = data;
            m_sConfig = configPath;
            m_sCs1kConfig = cs1kConfigPath;
            m_sAsmConfig = asmConfigPath;
            m_sCustId = sCustId;

            m_dataGridViewEventLog.DataSource = mData.Log;
            evLog = new LogEventDelegate(LogAdded);
            // The static event holds a reference to this form until FormClosed removes the
            // handler.
            NMTDataSet.LogEvent += evLog;
            // Setting Checked here fires CheckedChanged, which writes the same value back to the
            // config.
            mExcelReportCheckBox.Checked = NMTConfig.Instance.UseExcel;
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        /// <summary>
        /// Only builds the controls; mData and the paths stay unset.
        /// </summary>
        public ProcessingDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on the worker thread. This method checks Canceled only once, right after Load.
        /// </summary>
        protected virtual void DoWork()
        {
            mData.Load(m_sCs1kConfig, m_sCustId);
            if (mData.Canceled)
            {
                mData.DoLog("Warning", "Operation stopped.");
                // LoadComplete does not run for this path, so the animation is stopped here.
                Invoke((Action)m_animationControl.StopAnimation);
                return;
            }
            mData.LoadAlias(m_sConfig);
            // Set just before LoadModel, so 100% reports from Load and LoadAlias leave the buttons
            // locked.
            m_bFinalProcessingCall = true;
            mData.LoadModel(m_sConfig);
        }

        protected virtual void LoadComplete()
        {
            if (!m_bFinalProcessingCall)
            {
                return;
            }
            // Runs on the UI thread, reached from ProgressChanged after its Invoke.
            m_animationControl.StopAnimation();
            mButtonLog.Enabled = true;
            // A canceled run still allows the log, but not the summary or the next step.
            mButtonReport.Enabled = !mData.Canceled;
            m_buttonNext.Enabled = !mData.Canceled;
            m_buttonCancel.Text = "&Close";
            // From now on a click on this button closes the dialog with a Cancel result, once the
            // worker has ended.
            m_buttonCancel.DialogResult = DialogResult.Cancel;
        }

        private void DisplayHelp()
        {
            NMTConfig config = NMTConfig.Instance;
            WindowHelper.DisplayHelpFile(null, config.HelpPath, HelpNavigator.Topic, config.HelpMainSection + "/" + config.HelpMainTopic, config.ToolName);
        }

        // Log events come from the worker thread; the bound table is changed on the UI thread.
        private void LogAdded(string sLvl, string sDesc)
        {
            if (InvokeRequired)
            {
                // Invoke waits, so the worker goes on only once the row is in the table.
                Invoke(new LogEventDelegate(LogAdded), sLvl, sDesc);
                return;
            }
            mData.Log.AddLogRow(sLvl, sDesc);
            // Scrolls to the row just added; the count is at least 1 here.
            m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = mData.Log.Count - 1;
        }

        private void ProcessingDialog_Load(object sender, EventArgs e)
        {
            evProgressChanged = new ProgressChangedEventHandler(ProgressChanged);
            // Subscribed before the worker starts, so its first 0% report is not missed.
            NMTDataSet.ProgressChanged += evProgressChanged;
            mLoadThread.RunWorkerAsync();
        }

        private void mLoadThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                DoWork();
            }
            catch (Exception ex)
            {
                // Reached when DoWork throws. LoadComplete does not run, so Log, Report and Next
                // stay disabled, but once the worker ends the Cancel button closes the dialog.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Invoke((Action)m_animationControl.StopAnimation);
            }
        }

        // The 0% and 100% reports always pass, others at most one each 100 ms.
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The time test runs on the calling thread before Invoke, so a skipped report is
            // dropped, not queued.
            if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 || DateTime.Now > mLastProgressUpdate.AddMilliseconds(100))
            {
                if (InvokeRequired)
                {
                    Invoke(new ProgressChangedEventHandler(ProgressChanged), sender, e);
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
                // A null or empty state text keeps the previous label.
                if (!string.IsNullOrEmpty((string)e.UserState))
                {
                    mLabelState.Text = (string)e.UserState;
                }
                // The bar keeps its default range of 0 to 100, which every percentage must fit.
                mProgressBar.Value = e.ProgressPercentage;
                mLastProgressUpdate = DateTime.Now;
            }
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            if (mLoadThread.IsBusy)
            {
                // Only sets the flag; the worker stops when the data code checks it.
                // m_bFinalProcessingCall lets the next 100% report run LoadComplete.
                mData.Canceled = true;
                m_bFinalProcessingCall = true;
            }
            else
            {
                Close();
            }
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            new Thread(DisplayHelp).Start();
        }

        private void ProcessingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mLoadThread.IsBusy)
            {
                // This also covers the title-bar close; the Cancel button has no DialogResult
                // until LoadComplete.
                e.Cancel = true;
                MessageBox.Show("Cannot close while loading.\nCancel operation first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ProcessingDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Without this, the static events would keep calling into the closed form.
            NMTDataSet.ProgressChanged -= evProgressChanged;
            NMTDataSet.LogEvent -= evLog;
        }

        private void mButtonLog_Click(object sender, EventArgs e)
        {
            ShowReport(ref m_LogReport, "Log Report", mData.Log);
        }

        private void mButtonReport_Click(object sender, EventArgs e)
        {
            ShowReport(ref m_EvalReport, SReportName, mData.Summary);
        }

        /// <summary>
        /// The report is built once, as a workbook or CSV by the Excel setting, and shown again on
        /// later clicks.
        /// </summary>
        protected void ShowReport(ref BaseExcelReport report, string name, System.Data.DataTable table)
        {
            if (report != null)
            {
                report.DisplayOnly();
                return;
            }
            // Excel or CSV is chosen only when the report is first built; toggling the check box
            // later does not change a report already built.
            report = NMTConfig.Instance.UseExcel ? (BaseExcelReport)new ExcelReport(name, table, m_sConfig) : new NmtCsvReport(name, table, m_sConfig);
            try
            {
                report.DisplayReport();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not display the " + name + ": " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Reset so that the next click builds a new report.
                report = null;
            }
        }

        private void mExcelReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Written at once, so reports built afterwards follow the new choice.
            NMTConfig.Instance.UseExcel = mExcelReportCheckBox.Checked;
        }

        #region Designer Code
        private Label mLabelState;
        private ProgressBar mProgressBar;
        private AnimationControl m_animationControl;
        private DataGridView m_dataGridViewEventLog;
        private Panel mButtonPanel;
        protected Button m_buttonNext;
        protected Button m_buttonCancel;
        private Button m_buttonHelp;
        protected Button mButtonLog;
        protected Button mButtonReport;
        protected Button mButtonSubscribers;
        private CheckBox mExcelReportCheckBox;
        private BackgroundWorker mLoadThread;

        /// <summary>
        /// Docking runs from the last control added back to the first. The button panel takes the
        /// bottom, the state label, progress bar and animation stack down from the top, and the log
        /// grid fills the rest. The worker has only a DoWork handler; progress reaches the form
        /// through NMTDataSet's static event, not through the worker's ReportProgress. Next carries
        /// DialogResult OK, so once enabled it closes the dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            mLabelState = new Label();
            mProgressBar = new ProgressBar();
            m_animationControl = new AnimationControl();
            m_dataGridViewEventLog = new DataGridView();
            mButtonPanel = new Panel();
            m_buttonNext = new Button();
            m_buttonCancel = new Button();
            m_buttonHelp = new Button();
            mButtonLog = new Button();
            mButtonReport = new Button();
            mButtonSubscribers = new Button();
            mExcelReportCheckBox = new CheckBox();
            mLoadThread = new BackgroundWorker();
            SuspendLayout();
            //
            // progress: state, bar and animation on top
            //
            mLabelState.Dock = DockStyle.Top;
            mLabelState.Text = "Loading...";
            mLabelState.TextAlign = ContentAlignment.TopCenter;
            mProgressBar.Dock = DockStyle.Top;
            m_animationControl.Bitmap = Resources.Cogs;
            m_animationControl.FramesCount = 1;
            m_animationControl.Dock = DockStyle.Top;
            m_animationControl.Size = new Size(656, 40);
            //
            // m_dataGridViewEventLog: the log, Severity and Description
            //
            m_dataGridViewEventLog.AllowUserToAddRows = false;
            m_dataGridViewEventLog.AllowUserToDeleteRows = false;
            m_dataGridViewEventLog.AutoGenerateColumns = false;
            foreach (string column in new string[] { "Severity", "Description" })
            {
                DataGridViewTextBoxColumn text = new DataGridViewTextBoxColumn();
                text.DataPropertyName = column;
                text.HeaderText = column;
                text.Name = "m_col" + column;
                m_dataGridViewEventLog.Columns.Add(text);
            }
            m_dataGridViewEventLog.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            m_dataGridViewEventLog.Dock = DockStyle.Fill;
            m_dataGridViewEventLog.Name = "m_dataGridViewEventLog";
            m_dataGridViewEventLog.ReadOnly = true;
            //
            // mButtonPanel
            //
            mButtonPanel.Controls.AddRange(new Control[] { mExcelReportCheckBox, mButtonSubscribers, mButtonLog, mButtonReport, m_buttonNext, m_buttonCancel, m_buttonHelp });
            mButtonPanel.Dock = DockStyle.Bottom;
            mButtonPanel.Size = new Size(656, 36);
            mExcelReportCheckBox.Location = new Point(6, 8);
            mExcelReportCheckBox.Size = new Size(90, 20);
            mExcelReportCheckBox.Text = "Use &Excel";
            mExcelReportCheckBox.CheckedChanged += mExcelReportCheckBox_CheckedChanged;
            mButtonSubscribers.Location = new Point(100, 6);
            mButtonSubscribers.Size = new Size(90, 23);
            mButtonSubscribers.Text = "&Subscribers";
            mButtonSubscribers.Visible = false;
            mButtonLog.Enabled = false;
            mButtonLog.Location = new Point(196, 6);
            mButtonLog.Size = new Size(68, 23);
            mButtonLog.Text = "&Log";
            mButtonLog.Click += mButtonLog_Click;
            mButtonReport.Enabled = false;
            mButtonReport.Location = new Point(270, 6);
            mButtonReport.Size = new Size(68, 23);
            mButtonReport.Text = "&Report";
            mButtonReport.Click += mButtonReport_Click;
            m_buttonNext.DialogResult = DialogResult.OK;
            m_buttonNext.Enabled = false;
            m_buttonNext.Location = new Point(424, 6);
            m_buttonNext.Size = new Size(68, 23);
            m_buttonNext.Text = "Ne&xt";
            m_buttonCancel.Location = new Point(502, 6);
            m_buttonCancel.Size = new Size(68, 23);
            m_buttonCancel.Text = "&Cancel";
            m_buttonCancel.Click += m_buttonCancel_Click;
            m_buttonHelp.Location = new Point(580, 6);
            m_buttonHelp.Size = new Size(68, 23);
            m_buttonHelp.Text = "&Help";
            m_buttonHelp.Click += m_buttonHelp_Click;
            //
            // mLoadThread
            //
            mLoadThread.DoWork += mLoadThread_DoWork;
            //
            // ProcessingDialog
            //
            ClientSize = new Size(656, 379);
            Controls.Add(m_dataGridViewEventLog);
            Controls.Add(m_animationControl);
            Controls.Add(mProgressBar);
            Controls.Add(mLabelState);
            Controls.Add(mButtonPanel);
            Name = "ProcessingDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Nortel Migration Tool";
            Load += ProcessingDialog_Load;
            FormClosing += ProcessingDialog_FormClosing;
            FormClosed += ProcessingDialog_FormClosed;
            ResumeLayout(false);
        }
        #endregion
    }
}
