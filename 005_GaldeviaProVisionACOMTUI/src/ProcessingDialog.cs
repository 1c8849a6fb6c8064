/*
 * Runs a data load on a background worker while showing a status label, progress bar, spinning
 * animation and a live event log bound to the data set's log table. On form load the dialog
 * subscribes to the data set's static progress event and starts the worker, which calls the
 * overridable DoWork. Progress callbacks are marshalled to the UI thread and throttled. A report
 * of 100 runs LoadComplete, which enables the Log button and, unless the run was cancelled, the
 * Report and Next buttons. The Log and Report buttons build an Excel or CSV report on first click
 * and reuse it afterwards. Closing is refused while the worker is busy, and the static event
 * handlers are removed once the form has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using System.Collections.Generic;
using Galdevia.ProVision.ACOMT.Data;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonData;

using System.IO;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.ACOMT.UI
{
    /// <summary>
    /// A Form that shows progress, a spinning wheel, the event log and buttons.
    /// </summary>
    public class ProcessingDialog : Form
    {
        /// <summary>
        /// The access to the data singleton.
        /// </summary>
        protected ACOMTDataSet mData;

        /// <summary>
        /// The path to Configuration file.
        /// </summary>
        protected string m_sConfig;
        protected string m_sFilePath;
        public string Config
        {
            get { return m_sConfig; }
            set { m_sConfig = value; }
        }

        /// <summary>
        /// Title given to the evaluation report; set it before Report is first clicked, because the
        /// report is built once and then cached.
        /// </summary>
        public string SReportName
        {
            get { return sReportName; }
            set { sReportName = value; }
        }
        /// <summary>
        /// Starts empty, so the report title is empty unless a caller sets it.
        /// </summary>
        private string sReportName = "";

        /// <summary>
        /// Store the log report.
        /// </summary>
        private BaseExcelReport m_LogReport;
        /// <summary>
        /// Kept so FormClosed can remove the handler from the static event; otherwise the static
        /// event would keep this form reachable and keep calling into it.
        /// </summary>
        protected ProgressChangedEventHandler evProgressChanged;
        /// <summary>
        /// Time of the last progress update that was applied, used by the 100 ms throttle in
        /// DiagramDrawing_ProgressChanged.
        /// </summary>
        private DateTime mLastProgressUpdate = DateTime.Now;
        /// <summary>
        /// Same role as evProgressChanged, for the static log event.
        /// </summary>
        protected LogEventDelegate evLog;
        /// <summary>
        /// Cached evaluation report; null until the first successful Report click.
        /// </summary>
        private BaseExcelReport m_EvalReport;
        private readonly ACOMTConfig mConfig;

        /// <summary>
        /// set to true once the final processing starts
        /// </summary>
        protected bool m_bFinalProcessingCall = false;

        private System.ComponentModel.IContainer components;
        private Panel mLogPanel;
        private DataGridView m_dataGridViewEventLog;
        private DataGridViewImageColumn m_colSeverity;
        private DataGridViewTextBoxColumn m_colDescription;
        private BindingSource mACOMTDataSetBindingSource;
        private CheckBox mExcelReportCheckBox;
        private Panel mStandardButtonPanel;
        protected Button m_buttonNext;
        protected Button m_buttonCancel;
        protected Button m_buttonHelp;
        private Panel mSpecialButtonPanel;
        protected Button mButtonSubscribers;
        protected Button mButtonReport;
        protected Button mButtonLog;
        private Panel mButtonPanel;
        private AnimationControl m_animationControl;
        private Panel mProgressPanel;
        private ProgressBar mProgressBar;
        private Panel mAnimationPanel;
        /// <summary>
        /// Only DoWork is wired on this worker, so the dialog learns that work has finished from
        /// the progress value 100, not from a completion event.
        /// </summary>
        private BackgroundWorker mLoadThread;
        protected Label mLabelState;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="configPath"></param>
        public ProcessingDialog(string filePath, string configPath, ACOMTDataSet data)
        {
            // Runs first because the binding source and grid it creates are used by the lines
            // below.
            InitializeComponent();
            mData = data;
            // The grid shows mData.Log through this binding source, so rows added by LogAdded
            // appear without extra code.
            mACOMTDataSetBindingSource.DataSource = mData.Log;
            evLog = new LogEventDelegate(LogAdded);
            // A static event, removed again in ProcessingDialog_FormClosed.
            ACOMTDataSet.LogEvent += evLog;
            m_sFilePath = filePath;
            m_sConfig = configPath;
            mConfig = ACOMTConfig.Instance;
            m_colDescription.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            m_dataGridViewEventLog.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // Setting Checked can raise CheckedChanged, which writes the same value back to the
            // config.
            mExcelReportCheckBox.Checked = mConfig.UseExcel;
            // Replaces the icon set from resources in InitializeComponent with the executable's
            // own icon.
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        /// <summary>
        /// Constructor for the Form designer, do not use
        /// </summary>
        public ProcessingDialog()
        {
            // Leaves mData, mConfig and both event handlers unset.
            InitializeComponent();
        }

        /// <summary>
        /// Do everything necessary when loading is complete. It is called on the UI thread.
        /// </summary>
        protected virtual void LoadComplete()
        {
            // Does nothing until the final-processing flag is set. DoWork sets it before loading,
            // and Cancel sets it too, so a 100 report that arrives earlier leaves the dialog in
            // its running state.
            if (!m_bFinalProcessingCall)
                return;
            m_animationControl.StopAnimation();
            // make Log available
            mButtonLog.Enabled = true;
            // After a cancelled run only the log is available.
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
            // Clicking the button now reaches the Close branch of m_buttonCancel_Click, because
            // the worker is no longer busy.
            m_buttonCancel.Text = "&Close";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on the worker thread. The flag is set before Load so that a 100 progress report
        /// raised during Load completes the dialog.
        /// </summary>
        protected virtual void DoWork()
        {
            m_bFinalProcessingCall = true;
            mData.Load(m_sConfig);
        }
        /// <summary>
        /// Create such File name to be able to find it in the folder, similar to config but with _log
        /// </summary>
        /// <param name="m_sConfig"></param>
        /// <returns></returns>
        private string getFileName(string m_sConfig)
        {
            string result;
            // Example: "site.xlsx" becomes "site_log.xlsx" and "site.xls" "site_log.xls": "_log" goes
            // before the extension, whatever it is.
            result = Path.ChangeExtension(m_sConfig, null) + "_log" + Path.GetExtension(m_sConfig);
            // A path without an extension also works: "site" gives "site_log", because
            // GetExtension returns an empty string.
            return result;
        }
        private void DisplayHelp()
        {
            // The topic is built as section/topic; for example, section "Intro" and topic "Start"
            // give "Intro/Start".
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, mConfig.HelpMainSection + "/" + mConfig.HelpMainTopic, mConfig.ToolName);
        }
        #region Event Handlers

        private delegate void LogAddedCallback(string SLvl, string sDecs);
        /// <summary>
        /// Raised from the worker thread. Invoke blocks the worker until the row has been added on
        /// the UI thread, so rows keep their order.
        /// </summary>
        private void LogAdded(string SLvl, string sDecs)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new LogAddedCallback(LogAdded), new object[] { SLvl, sDecs });
                return;
            }
            mData.Log.AddLogRow(SLvl, sDecs);
            // Scrolls to the new last row; Count is at least 1 here because a row was just added.
            m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = mData.Log.Count - 1;
        }

        /// <summary>
        /// On load start the background worker, which will actually do all the work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProcessingDialog_Load(object sender, EventArgs e)
        {
            // The handler reference is kept so FormClosed can unsubscribe the same delegate.
            evProgressChanged = new ProgressChangedEventHandler(DiagramDrawing_ProgressChanged);
            ACOMTDataSet.ProgressChanged += evProgressChanged;
            // Load fires once per form, so the worker is started once.
            mLoadThread.RunWorkerAsync();
        }

        private delegate void CellFormattingCallback(object sender, DataGridViewCellFormattingEventArgs e);
        private void m_dataGridViewEventLog_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new CellFormattingCallback(m_dataGridViewEventLog_CellFormatting), new object[] { sender, e });
                return;
            }
            // Only the severity column is changed: the severity string becomes an icon.
            if (m_dataGridViewEventLog.Columns[e.ColumnIndex].Name.Equals("m_colSeverity"))
            {
                string sSev = e.Value as string;
                // A null severity shows the Info icon. A string other than Info, Warning or Error
                // gets a tooltip but keeps its value.
                if (sSev == null)
                    e.Value = Properties.Resources.Info16;
                else
                {
                    m_dataGridViewEventLog[e.ColumnIndex, e.RowIndex].ToolTipText = sSev;
                    switch (sSev)
                    {
                        case "Info":
                            e.Value = Properties.Resources.Info16;
                            break;
                        case "Warning":
                            e.Value = Properties.Resources.Warning16;
                            break;
                        case "Error":
                            e.Value = Properties.Resources.Error16;
                            break;
                    }
                }
            }
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // The help call runs on its own thread, off the UI thread.
            var ta = new Thread(DisplayHelp);
            ta.Start();
        }

        private void mLoadThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // Exceptions are handled here, since no completion handler would report them; the
            // message box is shown from the worker thread.
            try
            {
                DoWork();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The control changes must run on the UI thread. Next stays disabled, and Report
                // is enabled only when the message contains the text Press "Report".
                this.Invoke((MethodInvoker)delegate
                {
                    m_animationControl.StopAnimation();
                    mButtonLog.Enabled = true;
                    if (ex.Message.Contains(@"Press ""Report"""))
                    {
                        mButtonReport.Enabled = true;
                    }
                });
            }
        }

        delegate void ProgressChangedCallback(object sender, ProgressChangedEventArgs e);

        void DiagramDrawing_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The throttle always passes 0 and 100; other values pass only if more than 100 ms
            // have gone by since the last applied update. Example: with the last update at t = 0,
            // 40% arriving at 40 ms is dropped and 45% at 120 ms is shown.
            if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 ||
                DateTime.Now > mLastProgressUpdate.AddMilliseconds(100))
            {
                // Calls itself again on the UI thread, where the throttle check is repeated and
                // mLastProgressUpdate is written.
                if (this.InvokeRequired)
                {
                    this.Invoke(new ProgressChangedCallback(DiagramDrawing_ProgressChanged), new object[] { sender, e });
                    return;
                }

                // starting work
                if (e.ProgressPercentage == 0)
                {
                    m_animationControl.StartAnimation();
                }
                // finishing work
                else if (e.ProgressPercentage == 100)
                {
                    LoadComplete();
                }

                // UserState must be a string or null; null or empty text keeps the previous label.
                if (!string.IsNullOrEmpty((string)e.UserState))
                {
                    mLabelState.Text = e.UserState.ToString();
                }

                // The value must lie in the bar's range, 0 to 100 with the default Minimum and
                // Maximum.
                mProgressBar.Value = e.ProgressPercentage;
                mLastProgressUpdate = DateTime.Now;
            }
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            // While the worker runs, Cancel only raises the Canceled flag on the data set. Setting
            // the final-processing flag lets the later 100 report run LoadComplete.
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

        void ProcessingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mLoadThread.IsBusy)
            {
                // Blocks every way of closing, including the window's close box, until the worker
                // has finished.
                e.Cancel = true;
                MessageBox.Show("Cannot close while loading.\nCancel operation first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void mButtonLog_Click(object sender, EventArgs e)
        {
            // The first click builds and shows the report; later clicks only show it again. The
            // format is fixed at that first click, so toggling the checkbox afterwards has no
            // effect on this report.
            if (m_LogReport == null)
            {
                // Excel or CSV report ?
                if (ACOMTConfig.Instance.UseExcel)
                {
                    m_LogReport = new ExcelReport("Log Report", mData.Log, getFileName(m_sConfig));
                }
                else
                {
                    m_LogReport = new AcomtCsvReport("Log Report", mData.Log, getFileName(m_sConfig));
                }

                try
                {
                    m_LogReport.DisplayReport();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not display the Log Report: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Clearing the field lets the next click try again from the start.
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
            // Removes the same delegates that Load and the constructor added to the static events.
            if (evProgressChanged != null)
            {
                ACOMTDataSet.ProgressChanged -= evProgressChanged;
            }

            if (evLog != null)
            {
                ACOMTDataSet.LogEvent -= evLog;
            }
        }

        private void mButtonReport_Click(object sender, EventArgs e)
        {
            // Same build-once, cache and retry pattern as mButtonLog_Click, using the summary
            // table instead of the log.
            if (m_EvalReport == null)
            {
                // Excel or CSV report ?
                if (ACOMTConfig.Instance.UseExcel)
                {
                    m_EvalReport = new ExcelReport(sReportName, mData.Summary, getFileName(m_sConfig));
                }
                else
                {
                    m_EvalReport = new AcomtCsvReport(sReportName, mData.Summary, getFileName(m_sConfig));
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

        #endregion // Event Handlers

        private void mExcelReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the choice straight to the shared config, so it applies to reports not yet
            // built.
            mConfig.UseExcel = mExcelReportCheckBox.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container holds the binding source created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The fill-docked log panel is added first and the status label last. WinForms docks the
        /// last-added control first, so the label ends up at the top and the log takes the
        /// remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle severityCellStyle = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessingDialog));
            this.mLogPanel = new Panel();
            this.m_dataGridViewEventLog = new DataGridView();
            this.m_colSeverity = new DataGridViewImageColumn();
            this.m_colDescription = new DataGridViewTextBoxColumn();
            this.mACOMTDataSetBindingSource = new BindingSource(this.components);
            this.mExcelReportCheckBox = new CheckBox();
            this.mStandardButtonPanel = new Panel();
            this.m_buttonNext = new Button();
            this.m_buttonCancel = new Button();
            this.m_buttonHelp = new Button();
            this.mSpecialButtonPanel = new Panel();
            this.mButtonSubscribers = new Button();
            this.mButtonReport = new Button();
            this.mButtonLog = new Button();
            this.mButtonPanel = new Panel();
            this.mProgressPanel = new Panel();
            this.mProgressBar = new ProgressBar();
            this.mAnimationPanel = new Panel();
            this.m_animationControl = new AnimationControl();
            this.mLoadThread = new BackgroundWorker();
            this.mLabelState = new Label();
            this.mLogPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mACOMTDataSetBindingSource)).BeginInit();
            this.mStandardButtonPanel.SuspendLayout();
            this.mSpecialButtonPanel.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.mProgressPanel.SuspendLayout();
            this.mAnimationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mLogPanel
            // 
            this.mLogPanel.Controls.Add(this.m_dataGridViewEventLog);
            this.mLogPanel.Dock = DockStyle.Fill;
            this.mLogPanel.Location = new Point(0, 195);
            this.mLogPanel.Margin = new Padding(3, 2, 3, 2);
            this.mLogPanel.Name = "mLogPanel";
            this.mLogPanel.Padding = new Padding(11, 5, 11, 5);
            this.mLogPanel.Size = new Size(875, 321);
            this.mLogPanel.TabIndex = 17;
            // 
            // m_dataGridViewEventLog
            // 
            this.m_dataGridViewEventLog.AllowUserToAddRows = false;
            this.m_dataGridViewEventLog.AllowUserToDeleteRows = false;
            this.m_dataGridViewEventLog.AutoGenerateColumns = false;
            this.m_dataGridViewEventLog.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewEventLog.Columns.AddRange(new DataGridViewColumn[] {
            this.m_colSeverity,
            this.m_colDescription});
            this.m_dataGridViewEventLog.DataSource = this.mACOMTDataSetBindingSource;
            this.m_dataGridViewEventLog.Dock = DockStyle.Fill;
            this.m_dataGridViewEventLog.Location = new Point(11, 5);
            this.m_dataGridViewEventLog.Margin = new Padding(3, 2, 3, 2);
            this.m_dataGridViewEventLog.Name = "m_dataGridViewEventLog";
            this.m_dataGridViewEventLog.ReadOnly = true;
            this.m_dataGridViewEventLog.RowTemplate.Height = 24;
            this.m_dataGridViewEventLog.Size = new Size(853, 311);
            this.m_dataGridViewEventLog.TabIndex = 0;
            this.m_dataGridViewEventLog.CellFormatting += new DataGridViewCellFormattingEventHandler(this.m_dataGridViewEventLog_CellFormatting);
            // 
            // m_colSeverity
            // 
            this.m_colSeverity.DataPropertyName = "Severity";
            severityCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            severityCellStyle.NullValue = "System.Drawing.Icon";
            severityCellStyle.WrapMode = DataGridViewTriState.True;
            this.m_colSeverity.DefaultCellStyle = severityCellStyle;
            this.m_colSeverity.HeaderText = "Severity";
            this.m_colSeverity.Name = "m_colSeverity";
            this.m_colSeverity.ReadOnly = true;
            this.m_colSeverity.Width = 50;
            // 
            // m_colDescription
            // 
            this.m_colDescription.DataPropertyName = "Description";
            this.m_colDescription.HeaderText = "Description";
            this.m_colDescription.Name = "m_colDescription";
            this.m_colDescription.ReadOnly = true;
            this.m_colDescription.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.m_colDescription.Width = 800;
            // 
            // mExcelReportCheckBox
            // 
            this.mExcelReportCheckBox.AutoSize = true;
            this.mExcelReportCheckBox.Location = new Point(3, 40);
            this.mExcelReportCheckBox.Name = "mExcelReportCheckBox";
            this.mExcelReportCheckBox.Size = new Size(167, 21);
            this.mExcelReportCheckBox.TabIndex = 5;
            this.mExcelReportCheckBox.Text = "Use E&xcel for Reports";
            this.mExcelReportCheckBox.UseVisualStyleBackColor = true;
            this.mExcelReportCheckBox.CheckedChanged += new EventHandler(this.mExcelReportCheckBox_CheckedChanged);
            // 
            // mStandardButtonPanel
            // 
            this.mStandardButtonPanel.Controls.Add(this.m_buttonNext);
            this.mStandardButtonPanel.Controls.Add(this.m_buttonCancel);
            this.mStandardButtonPanel.Controls.Add(this.m_buttonHelp);
            this.mStandardButtonPanel.Dock = DockStyle.Right;
            this.mStandardButtonPanel.Location = new Point(573, 2);
            this.mStandardButtonPanel.Margin = new Padding(3, 2, 3, 2);
            this.mStandardButtonPanel.Name = "mStandardButtonPanel";
            this.mStandardButtonPanel.Size = new Size(291, 65);
            this.mStandardButtonPanel.TabIndex = 9;
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_buttonNext.DialogResult = DialogResult.OK;
            this.m_buttonNext.Enabled = false;
            this.m_buttonNext.Location = new Point(8, 7);
            this.m_buttonNext.Margin = new Padding(3, 2, 3, 2);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Size = new Size(91, 28);
            this.m_buttonNext.TabIndex = 0;
            this.m_buttonNext.Text = "Ne&xt";
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_buttonCancel.Location = new Point(104, 7);
            this.m_buttonCancel.Margin = new Padding(3, 2, 3, 2);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new Size(91, 28);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "&Cancel";
            this.m_buttonCancel.Click += new EventHandler(this.m_buttonCancel_Click);
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_buttonHelp.Location = new Point(200, 7);
            this.m_buttonHelp.Margin = new Padding(3, 2, 3, 2);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new Size(91, 28);
            this.m_buttonHelp.TabIndex = 2;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.Click += new EventHandler(this.m_buttonHelp_Click);
            // 
            // mSpecialButtonPanel
            // 
            this.mSpecialButtonPanel.Controls.Add(this.mExcelReportCheckBox);
            this.mSpecialButtonPanel.Controls.Add(this.mButtonSubscribers);
            this.mSpecialButtonPanel.Controls.Add(this.mButtonReport);
            this.mSpecialButtonPanel.Controls.Add(this.mButtonLog);
            this.mSpecialButtonPanel.Dock = DockStyle.Left;
            this.mSpecialButtonPanel.Location = new Point(11, 2);
            this.mSpecialButtonPanel.Margin = new Padding(3, 2, 3, 2);
            this.mSpecialButtonPanel.Name = "mSpecialButtonPanel";
            this.mSpecialButtonPanel.Size = new Size(297, 65);
            this.mSpecialButtonPanel.TabIndex = 8;
            // 
            // mButtonSubscribers
            // 
            this.mButtonSubscribers.Enabled = false;
            this.mButtonSubscribers.Location = new Point(195, 7);
            this.mButtonSubscribers.Margin = new Padding(4);
            this.mButtonSubscribers.Name = "mButtonSubscribers";
            this.mButtonSubscribers.Size = new Size(100, 28);
            this.mButtonSubscribers.TabIndex = 2;
            this.mButtonSubscribers.Text = "&Data";
            this.mButtonSubscribers.UseVisualStyleBackColor = true;
            this.mButtonSubscribers.Visible = false;
            // 
            // mButtonReport
            // 
            this.mButtonReport.Enabled = false;
            this.mButtonReport.Location = new Point(97, 7);
            this.mButtonReport.Margin = new Padding(3, 2, 3, 2);
            this.mButtonReport.Name = "mButtonReport";
            this.mButtonReport.Size = new Size(91, 28);
            this.mButtonReport.TabIndex = 1;
            this.mButtonReport.Text = "&Report";
            this.mButtonReport.Click += new EventHandler(this.mButtonReport_Click);
            // 
            // mButtonLog
            // 
            this.mButtonLog.Enabled = false;
            this.mButtonLog.Location = new Point(1, 7);
            this.mButtonLog.Margin = new Padding(3, 2, 3, 2);
            this.mButtonLog.Name = "mButtonLog";
            this.mButtonLog.Size = new Size(91, 28);
            this.mButtonLog.TabIndex = 0;
            this.mButtonLog.Text = "&Log";
            this.mButtonLog.Click += new EventHandler(this.mButtonLog_Click);
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.mStandardButtonPanel);
            this.mButtonPanel.Controls.Add(this.mSpecialButtonPanel);
            this.mButtonPanel.Dock = DockStyle.Top;
            this.mButtonPanel.Location = new Point(0, 126);
            this.mButtonPanel.Margin = new Padding(3, 2, 3, 2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Padding = new Padding(11, 2, 11, 2);
            this.mButtonPanel.Size = new Size(875, 69);
            this.mButtonPanel.TabIndex = 16;
            // 
            // mProgressPanel
            // 
            this.mProgressPanel.Controls.Add(this.mProgressBar);
            this.mProgressPanel.Dock = DockStyle.Top;
            this.mProgressPanel.Location = new Point(0, 94);
            this.mProgressPanel.Margin = new Padding(3, 2, 3, 2);
            this.mProgressPanel.Name = "mProgressPanel";
            this.mProgressPanel.Padding = new Padding(11, 2, 11, 2);
            this.mProgressPanel.Size = new Size(875, 32);
            this.mProgressPanel.TabIndex = 15;
            // 
            // mProgressBar
            // 
            this.mProgressBar.Dock = DockStyle.Top;
            this.mProgressBar.Location = new Point(11, 2);
            this.mProgressBar.Margin = new Padding(3, 2, 3, 2);
            this.mProgressBar.Name = "mProgressBar";
            this.mProgressBar.Size = new Size(853, 23);
            this.mProgressBar.TabIndex = 0;
            // 
            // mAnimationPanel
            // 
            this.mAnimationPanel.Controls.Add(this.m_animationControl);
            this.mAnimationPanel.Dock = DockStyle.Top;
            this.mAnimationPanel.Location = new Point(0, 18);
            this.mAnimationPanel.Margin = new Padding(3, 2, 3, 2);
            this.mAnimationPanel.Name = "mAnimationPanel";
            this.mAnimationPanel.Padding = new Padding(0, 2, 0, 2);
            this.mAnimationPanel.Size = new Size(875, 76);
            this.mAnimationPanel.TabIndex = 14;
            // 
            // m_animationControl
            // 
            this.m_animationControl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom)));
            this.m_animationControl.Bitmap = Properties.Resources.Cogs;
            this.m_animationControl.FramesCount = 6;
            this.m_animationControl.Location = new Point(373, 7);
            this.m_animationControl.Margin = new Padding(5);
            this.m_animationControl.Name = "m_animationControl";
            this.m_animationControl.Size = new Size(129, 62);
            this.m_animationControl.TabIndex = 0;
            // 
            // mLoadThread
            // 
            this.mLoadThread.DoWork += new DoWorkEventHandler(this.mLoadThread_DoWork);
            // 
            // mLabelState
            // 
            this.mLabelState.Dock = DockStyle.Top;
            this.mLabelState.ForeColor = SystemColors.WindowText;
            this.mLabelState.Location = new Point(0, 0);
            this.mLabelState.Margin = new Padding(3, 5, 3, 5);
            this.mLabelState.Name = "mLabelState";
            this.mLabelState.Size = new Size(875, 18);
            this.mLabelState.TabIndex = 13;
            this.mLabelState.Text = "Loading...";
            this.mLabelState.TextAlign = ContentAlignment.TopCenter;
            // 
            // ProcessingDialog
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(875, 516);
            this.Controls.Add(this.mLogPanel);
            this.Controls.Add(this.mButtonPanel);
            this.Controls.Add(this.mProgressPanel);
            this.Controls.Add(this.mAnimationPanel);
            this.Controls.Add(this.mLabelState);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(797, 397);
            this.Name = "ProcessingDialog";
            this.Text = "Galdevia Cloud Office Migration Tool";
            this.FormClosing += new FormClosingEventHandler(this.ProcessingDialog_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.ProcessingDialog_FormClosed);
            this.Load += new EventHandler(this.ProcessingDialog_Load);
            this.mLogPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mACOMTDataSetBindingSource)).EndInit();
            this.mStandardButtonPanel.ResumeLayout(false);
            this.mSpecialButtonPanel.ResumeLayout(false);
            this.mSpecialButtonPanel.PerformLayout();
            this.mButtonPanel.ResumeLayout(false);
            this.mProgressPanel.ResumeLayout(false);
            this.mAnimationPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
