/*
 * Runs a model load followed by connect-and-process on a background worker, while showing a
 * progress bar, an animation and a live event-log grid bound to the dataset's log table. The
 * worker is started from the form's Load handler. Static log and progress events are subscribed
 * before work starts and removed on FormClosed, and their handlers hop to the UI thread with
 * Invoke. Reaching 100 percent calls LoadComplete, which enables Next and Report depending on
 * whether the run failed or was canceled. The Log and Report buttons build an Excel or CSV report
 * once and redisplay it on later clicks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.AS5300MT.Data;
using Galdevia.ProVision.AS5300MT.UI.Properties;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.AS5300MT.UI
{
    public class ProcessingDialog : Form
    {
	    #region "Constructor and variables"
	    // ReSharper disable InconsistentNaming

	    protected AS5300DataSet mData = null;
        /// <summary>
        /// Model configuration passed to LoadModel in DoWork.
        /// </summary>
        protected string m_sCMConfig;
        /// <summary>
        /// Configuration passed to every report constructor.
        /// </summary>
        protected string m_sAsmConfig;
        private BaseExcelReport m_LogReport;
        /// <summary>
        /// Kept so FormClosed removes the same delegate instance from the static ProgressChanged
        /// event.
        /// </summary>
        protected ProgressChangedEventHandler evProgressChanged = null;
        protected AS5300DataSet.LogEventDelegate evLog = null;
        private BaseExcelReport m_EvalReport;
        protected bool m_bFinalProcessingCall = false;
        private readonly AS5300MTConfig mConfig = null;
        /// <summary>
        /// Time of the last processed progress update, used to limit redraws to about one per 100
        /// ms.
        /// </summary>
        private DateTime mLastProgressUpdate = DateTime.Now;
        private string m_HostName;
        private string m_Port;
        private string m_UserName;
        private string m_Password;
        private string m_Domain;
        private string sReportName = "";
        public string SReportName
        {
            get { return sReportName; }
            set { sReportName = value; }
        }
        public ProcessingDialog(string mHostName, string mPort, string mUsername, string mPassword, string mDomain, 
            string sCMConfig, string sAsmConfig, AS5300DataSet data)
        {
            InitializeComponent();

            // Must not be null: Load, the log handler and the buttons all dereference it.
            mData = data;
            AS5300MTDataSetBindingSource.DataSource = mData.Log;
            // The delegate is stored so FormClosed can unsubscribe it from both static sources.
            evLog = LogAdded;
            AS5300DataSet.LogEvent += evLog;
            PvnAsmSipUser.Instance.LogEvent += evLog;

            m_HostName = mHostName;
            m_Port = mPort;
            m_UserName = mUsername;
            m_Password = mPassword;
            m_Domain = mDomain;

            m_sAsmConfig = sAsmConfig;
            m_sCMConfig = sCMConfig;
            mConfig = AS5300MTConfig.Instance;

            m_colDescription.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            m_dataGridViewEventLog.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // Setting Checked raises CheckedChanged, which writes the same value back to the
            // shared config.
            mExcelReportCheckBox.Checked = mConfig.UseExcel;
        }

        /// <summary>
        /// Builds the controls only; mData and mConfig stay unset.
        /// </summary>
        public ProcessingDialog()
        {
	        InitializeComponent();
        }
        #endregion

        #region "Events"

        /// <summary>
        /// Runs on the UI thread from the progress handler at 100 percent. A handled exception
        /// takes precedence over cancellation, and only a clean, uncanceled run enables Report and
        /// Next.
        /// </summary>
        protected virtual void LoadComplete()
        {
            m_animationControl.StopAnimation();
            mButtonLog.Enabled = true;
			if (mData.ExceptionHandled)
			{
				mButtonReport.Enabled = false;

				m_buttonNext.Enabled = false;
				m_animationControl.StopAnimation();
			}
			else if (!mData.Canceled)
			{
				mButtonReport.Enabled = true;

				m_buttonNext.Enabled = true;
			}
			else
			{
				mButtonReport.Enabled = false;

				m_buttonNext.Enabled = false;
			}
            // The Cancel button now reads Close. Its click handler closes the form because the
            // worker is no longer busy.
            m_buttonCancel.Text = "&Close";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on the worker thread. If LoadModel returns false, nothing is processed and only a
        /// warning is logged.
        /// </summary>
        protected virtual void DoWork()
        {
	        try
	        {
		        if (mData.LoadModel(m_sCMConfig))
		        {
			        mData.ConnectAndProcess(m_HostName, m_Port, m_UserName, m_Password, m_Domain);
			        if (mData.ExceptionHandled)
			        {
				        m_animationControl.StopAnimation();
			        }
		        }
		        else
		        {
			        mData.Log.AddLogRow("Warning", "Operation stopped as no Model found.");
			        // Stop the animation
			        m_animationControl.StopAnimation();
		        }
	        }
	        catch (Exception)
	        {
		        // The error is logged and ExceptionHandled is set before rethrowing, so
		        // LoadComplete keeps Report and Next disabled and mLoadThread_DoWork still shows
		        // the exception.
		        mData.Log.AddLogRow("Error", "Migration Failed!");
		        mData.ExceptionHandled = true;

		        throw;
	        }
        }

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, mConfig.HelpMainSection + "/" + mConfig.HelpMainTopic, mConfig.ToolName);
        }

        private delegate void LogAddedCallback(string SLvl, string sDecs);

        /// <summary>
        /// Raised from worker code through the static events, so it re-enters itself on the UI
        /// thread before touching the table or grid.
        /// </summary>
        private void LogAdded(string SLvl, string sDecs)
        {
            if (InvokeRequired)
            {
                Invoke(new LogAddedCallback(LogAdded), new object[] { SLvl, sDecs });
                return;
            }
            mData.Log.AddLogRow(SLvl, sDecs);
            // Scrolls to the newest row. Count is at least 1 after the add, so the index is never
            // negative.
            m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = mData.Log.Count - 1;
        }

        /// <summary>
        /// Catches everything rethrown by DoWork. The message box is shown from the worker thread,
        /// and the control updates are marshalled to the UI thread.
        /// </summary>
        private void mLoadThread_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				DoWork();
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Invoke((MethodInvoker)delegate
				{
					m_animationControl.StopAnimation();
					// Report is re-enabled only when the exception text asks the user to press it.
					if (ex.Message.Contains("Press \"Report\""))
					{
						mButtonReport.Enabled = true;
					}
				});
			}
		}

        /// <summary>
        /// The report is created on the first click and reused afterwards. If display fails, it is
        /// reset to null so the next click builds it again. Excel versus CSV is fixed when the
        /// report is first created.
        /// </summary>
        private void mButtonLog_Click(object sender, EventArgs e)
        {
			if (m_LogReport == null)
			{
                if (AS5300MTConfig.Instance.UseExcel)
                {
                    m_LogReport = new ExcelReport("Log Report", mData.Log, m_sAsmConfig);
                }
                else
                {
                    m_LogReport = new As5300CsvReport("Log Report", mData.Log, m_sAsmConfig);
                }
				try
				{
					m_LogReport.DisplayReport();
				}
				catch (Exception ex)
				{
					MessageBox.Show("Could not display the Log Report: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					m_LogReport = null;
				}
			}
			else
			{
				m_LogReport.DisplayOnly();
			}
        }

        /// <summary>
        /// Same lazy pattern as the log report, but built from the dataset's Summary under the name
        /// set through SReportName.
        /// </summary>
        private void mButtonReport_Click(object sender, EventArgs e)
        {
			if (m_EvalReport == null)
			{
                if (AS5300MTConfig.Instance.UseExcel)
                {
                    m_EvalReport = new ExcelReport(sReportName, mData.Summary, m_sAsmConfig);
                }
                else
                {
                    m_EvalReport = new As5300CsvReport(sReportName, mData.Summary, m_sAsmConfig);
                }
				try
				{
					m_EvalReport.DisplayReport();
				}
				catch (Exception ex)
				{
					MessageBox.Show("Could not display the Site Evaluation Report: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					m_EvalReport = null;
				}
			}
			else
			{
				m_EvalReport.DisplayOnly();
			}

        }
        /// <summary>
        /// While the worker runs, this only sets the dataset's Canceled flag. The form cannot close
        /// until the worker returns (see FormClosing).
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            if (mLoadThread.IsBusy)
            {
                mData.Canceled = true;
            }
            else
            {
                Close();
            }
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // Opens help on a separate thread so the dialog stays responsive.
            Thread thread = new Thread(DisplayHelp);
            thread.Start();
        }

        private void ProcessingDialog_Load(object sender, EventArgs e)
        {
            // Subscribed before RunWorkerAsync so the first progress report is not missed.
            evProgressChanged = DiagramDrawing_ProgressChanged;
            AS5300DataSet.ProgressChanged += evProgressChanged;
            mLoadThread.RunWorkerAsync();
        }

        private delegate void CellFormattingCallback(object sender, DataGridViewCellFormattingEventArgs e);

        /// <summary>
        /// Replaces severity text with an icon and moves the text into the cell tooltip. A null
        /// value shows the Info icon, and strings other than Info, Warning or Error are left as
        /// they are.
        /// </summary>
        private void m_dataGridViewEventLog_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new CellFormattingCallback(m_dataGridViewEventLog_CellFormatting), new object[] { sender, e });
                return;
            }
            if (m_dataGridViewEventLog.Columns[e.ColumnIndex].Name.Equals("m_colSeverity"))
            {
                string cellValue = e.Value as string;
                if (cellValue == null)
                {
                    e.Value = Resources.Info16;
                }
                else
                {
                    m_dataGridViewEventLog[e.ColumnIndex, e.RowIndex].ToolTipText = cellValue;
                    switch (cellValue)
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

        private void ProcessingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Blocks every close attempt, including the Close button, while the worker is busy.
            if (mLoadThread.IsBusy)
            {
                e.Cancel = true;
                MessageBox.Show("Cannot close while loading.\nCancel operation first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Removes the handlers from the static events so they are not invoked on a closed form.
        /// </summary>
        private void ProcessingDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (evProgressChanged != null)
            {
                AS5300DataSet.ProgressChanged -= evProgressChanged;
            }
            if (evLog != null)
            {
                AS5300DataSet.LogEvent -= evLog;
                PvnAsmSipUser.Instance.LogEvent -= evLog;
            }
        }

        private delegate void ProgressChangedCallback(object sender, ProgressChangedEventArgs e);

        private void DiagramDrawing_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress of 0 and 100 always passes. Other values pass only when more than 100 ms
            // have elapsed since the last processed update. For example, with the last update at
            // t=0, a 40 percent report at 50 ms is dropped and one at 120 ms is shown.
            if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 || DateTime.Now > mLastProgressUpdate.AddMilliseconds(100))
            {
                if (InvokeRequired)
                {
                    Invoke(new ProgressChangedCallback(DiagramDrawing_ProgressChanged), new object[] { sender, e });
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
                // The label changes only when state text is supplied; otherwise the previous text
                // stays.
                if (!string.IsNullOrEmpty((string) e.UserState))
                {
                    mLabelState.Text = e.UserState.ToString();
                }
                // The bar uses its default 0 to 100 range, so the percentage is assigned directly.
                mProgressBar.Value = e.ProgressPercentage;
                mLastProgressUpdate = DateTime.Now;
            }
        }

        private void mExcelReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Updates the shared config, which affects only reports created after this change.
            mConfig.UseExcel = mExcelReportCheckBox.Checked;
        }
        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #endregion

        #region Windows Form Designer generated code

        private IContainer components;
        protected Label mLabelState;
        private DataGridView m_dataGridViewEventLog;
        protected Button m_buttonNext;
        protected Button m_buttonCancel;
        protected Button m_buttonHelp;
        protected Button mButtonLog;
        protected Button mButtonReport;
        private BackgroundWorker mLoadThread;
        private ProgressBar mProgressBar;
        private BindingSource AS5300MTDataSetBindingSource;
        private Panel mProgressPanel;
        private Panel mAnimationPanel;
        private Panel mButtonPanel;
        private Panel mStandardButtonPanel;
        private Panel mSpecialButtonPanel;
        private Panel mLogPanel;
        protected Button mButtonSubscribers;
        private AnimationControl m_animationControl;
        private DataGridViewImageColumn m_colSeverity;
        private DataGridViewTextBoxColumn m_colDescription;
        private CheckBox mExcelReportCheckBox;

        /// <summary>
        /// Wires the grid, button, checkbox, worker and form events to the handlers above. Next
        /// carries DialogResult.OK and has no click handler, so once enabled it closes the dialog
        /// with OK.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle severityCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProcessingDialog));
            mLabelState = new Label();
            m_dataGridViewEventLog = new DataGridView();
            m_colSeverity = new DataGridViewImageColumn();
            m_colDescription = new DataGridViewTextBoxColumn();
            AS5300MTDataSetBindingSource = new BindingSource(components);
            m_buttonNext = new Button();
            m_buttonCancel = new Button();
            m_buttonHelp = new Button();
            mButtonLog = new Button();
            mButtonReport = new Button();
            mLoadThread = new BackgroundWorker();
            mProgressBar = new ProgressBar();
            mProgressPanel = new Panel();
            mAnimationPanel = new Panel();
            m_animationControl = new AnimationControl();
            mButtonPanel = new Panel();
            mStandardButtonPanel = new Panel();
            mSpecialButtonPanel = new Panel();
            mButtonSubscribers = new Button();
            mLogPanel = new Panel();
            mExcelReportCheckBox = new CheckBox();
            ((ISupportInitialize)m_dataGridViewEventLog).BeginInit();
            ((ISupportInitialize)AS5300MTDataSetBindingSource).BeginInit();
            mProgressPanel.SuspendLayout();
            mAnimationPanel.SuspendLayout();
            mButtonPanel.SuspendLayout();
            mStandardButtonPanel.SuspendLayout();
            mSpecialButtonPanel.SuspendLayout();
            mLogPanel.SuspendLayout();
            SuspendLayout();
            // 
            // mLabelState
            // 
            mLabelState.Dock = DockStyle.Top;
            mLabelState.ForeColor = SystemColors.WindowText;
            mLabelState.Location = new Point(0, 5);
            mLabelState.Margin = new Padding(3, 5, 3, 5);
            mLabelState.Name = "mLabelState";
            mLabelState.Size = new Size(875, 18);
            mLabelState.TabIndex = 0;
            mLabelState.Text = "Loading...";
            mLabelState.TextAlign = ContentAlignment.TopCenter;
            // 
            // m_dataGridViewEventLog
            // 
            m_dataGridViewEventLog.AllowUserToAddRows = false;
            m_dataGridViewEventLog.AllowUserToDeleteRows = false;
            m_dataGridViewEventLog.AutoGenerateColumns = false;
            m_dataGridViewEventLog.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dataGridViewEventLog.Columns.AddRange(new DataGridViewColumn[] { m_colSeverity, m_colDescription });
            m_dataGridViewEventLog.DataSource = AS5300MTDataSetBindingSource;
            m_dataGridViewEventLog.Dock = DockStyle.Fill;
            m_dataGridViewEventLog.Location = new Point(11, 5);
            m_dataGridViewEventLog.Margin = new Padding(3, 2, 3, 2);
            m_dataGridViewEventLog.Name = "m_dataGridViewEventLog";
            m_dataGridViewEventLog.ReadOnly = true;
            m_dataGridViewEventLog.RowTemplate.Height = 24;
            m_dataGridViewEventLog.Size = new Size(853, 259);
            m_dataGridViewEventLog.TabIndex = 0;
            m_dataGridViewEventLog.CellFormatting += m_dataGridViewEventLog_CellFormatting;
            // 
            // m_colSeverity
            // 
            m_colSeverity.DataPropertyName = "Severity";
            severityCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            severityCellStyle.NullValue = "System.Drawing.Icon";
            severityCellStyle.WrapMode = DataGridViewTriState.True;
            m_colSeverity.DefaultCellStyle = severityCellStyle;
            m_colSeverity.HeaderText = "Severity";
            m_colSeverity.Name = "m_colSeverity";
            m_colSeverity.ReadOnly = true;
            m_colSeverity.Width = 50;
            // 
            // m_colDescription
            // 
            m_colDescription.DataPropertyName = "Description";
            m_colDescription.HeaderText = "Description";
            m_colDescription.Name = "m_colDescription";
            m_colDescription.ReadOnly = true;
            m_colDescription.Width = 800;
            // 
            // m_buttonNext
            // 
            m_buttonNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonNext.DialogResult = DialogResult.OK;
            m_buttonNext.Enabled = false;
            m_buttonNext.Location = new Point(8, 7);
            m_buttonNext.Margin = new Padding(3, 2, 3, 2);
            m_buttonNext.Name = "m_buttonNext";
            m_buttonNext.Size = new Size(91, 28);
            m_buttonNext.TabIndex = 0;
            m_buttonNext.Text = "Ne&xt";
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonCancel.Location = new Point(104, 7);
            m_buttonCancel.Margin = new Padding(3, 2, 3, 2);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Size = new Size(91, 28);
            m_buttonCancel.TabIndex = 1;
            m_buttonCancel.Text = "&Cancel";
            m_buttonCancel.Click += m_buttonCancel_Click;
            // 
            // m_buttonHelp
            // 
            m_buttonHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonHelp.Location = new Point(200, 7);
            m_buttonHelp.Margin = new Padding(3, 2, 3, 2);
            m_buttonHelp.Name = "m_buttonHelp";
            m_buttonHelp.Size = new Size(91, 28);
            m_buttonHelp.TabIndex = 2;
            m_buttonHelp.Text = "&Help";
            m_buttonHelp.Click += m_buttonHelp_Click;
            // 
            // mButtonLog
            // 
            mButtonLog.Enabled = false;
            mButtonLog.Location = new Point(1, 7);
            mButtonLog.Margin = new Padding(3, 2, 3, 2);
            mButtonLog.Name = "mButtonLog";
            mButtonLog.Size = new Size(91, 28);
            mButtonLog.TabIndex = 0;
            mButtonLog.Text = "&Log";
            mButtonLog.Click += mButtonLog_Click;
            // 
            // mButtonReport
            // 
            mButtonReport.Enabled = false;
            mButtonReport.Location = new Point(97, 7);
            mButtonReport.Margin = new Padding(3, 2, 3, 2);
            mButtonReport.Name = "mButtonReport";
            mButtonReport.Size = new Size(91, 28);
            mButtonReport.TabIndex = 1;
            mButtonReport.Text = "&Report";
            mButtonReport.Click += mButtonReport_Click;
            // 
            // mLoadThread
            // 
            mLoadThread.DoWork += mLoadThread_DoWork;
            // 
            // mProgressBar
            // 
            mProgressBar.Dock = DockStyle.Top;
            mProgressBar.Location = new Point(11, 2);
            mProgressBar.Margin = new Padding(3, 2, 3, 2);
            mProgressBar.Name = "mProgressBar";
            mProgressBar.Size = new Size(853, 23);
            mProgressBar.TabIndex = 0;
            // 
            // mProgressPanel
            // 
            mProgressPanel.Controls.Add(mProgressBar);
            mProgressPanel.Dock = DockStyle.Top;
            mProgressPanel.Location = new Point(0, 103);
            mProgressPanel.Margin = new Padding(3, 2, 3, 2);
            mProgressPanel.Name = "mProgressPanel";
            mProgressPanel.Padding = new Padding(11, 2, 11, 2);
            mProgressPanel.Size = new Size(875, 32);
            mProgressPanel.TabIndex = 10;
            // 
            // mAnimationPanel
            // 
            mAnimationPanel.Controls.Add(m_animationControl);
            mAnimationPanel.Dock = DockStyle.Top;
            mAnimationPanel.Location = new Point(0, 23);
            mAnimationPanel.Margin = new Padding(3, 2, 3, 2);
            mAnimationPanel.Name = "mAnimationPanel";
            mAnimationPanel.Padding = new Padding(0, 2, 0, 2);
            mAnimationPanel.Size = new Size(875, 80);
            mAnimationPanel.TabIndex = 1;
            // 
            // m_animationControl
            // 
            m_animationControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            m_animationControl.Bitmap = Resources.Cogs;
            m_animationControl.FramesCount = 6;
            m_animationControl.Location = new Point(373, 7);
            m_animationControl.Margin = new Padding(5, 5, 5, 5);
            m_animationControl.Name = "m_animationControl";
            m_animationControl.Size = new Size(129, 66);
            m_animationControl.TabIndex = 0;
            // 
            // mButtonPanel
            // 
            mButtonPanel.Controls.Add(mStandardButtonPanel);
            mButtonPanel.Controls.Add(mSpecialButtonPanel);
            mButtonPanel.Dock = DockStyle.Top;
            mButtonPanel.Location = new Point(0, 135);
            mButtonPanel.Margin = new Padding(3, 2, 3, 2);
            mButtonPanel.Name = "mButtonPanel";
            mButtonPanel.Padding = new Padding(11, 2, 11, 2);
            mButtonPanel.Size = new Size(875, 87);
            mButtonPanel.TabIndex = 11;
            // 
            // mStandardButtonPanel
            // 
            mStandardButtonPanel.Controls.Add(m_buttonNext);
            mStandardButtonPanel.Controls.Add(m_buttonCancel);
            mStandardButtonPanel.Controls.Add(m_buttonHelp);
            mStandardButtonPanel.Dock = DockStyle.Right;
            mStandardButtonPanel.Location = new Point(573, 2);
            mStandardButtonPanel.Margin = new Padding(3, 2, 3, 2);
            mStandardButtonPanel.Name = "mStandardButtonPanel";
            mStandardButtonPanel.Size = new Size(291, 83);
            mStandardButtonPanel.TabIndex = 9;
            // 
            // mSpecialButtonPanel
            // 
            mSpecialButtonPanel.Controls.Add(mExcelReportCheckBox);
            mSpecialButtonPanel.Controls.Add(mButtonSubscribers);
            mSpecialButtonPanel.Controls.Add(mButtonReport);
            mSpecialButtonPanel.Controls.Add(mButtonLog);
            mSpecialButtonPanel.Dock = DockStyle.Left;
            mSpecialButtonPanel.Location = new Point(11, 2);
            mSpecialButtonPanel.Margin = new Padding(3, 2, 3, 2);
            mSpecialButtonPanel.Name = "mSpecialButtonPanel";
            mSpecialButtonPanel.Size = new Size(297, 83);
            mSpecialButtonPanel.TabIndex = 8;
            // 
            // mButtonSubscribers
            // 
            mButtonSubscribers.Enabled = false;
            mButtonSubscribers.Location = new Point(195, 7);
            mButtonSubscribers.Margin = new Padding(4, 4, 4, 4);
            mButtonSubscribers.Name = "mButtonSubscribers";
            mButtonSubscribers.Size = new Size(100, 28);
            mButtonSubscribers.TabIndex = 2;
            mButtonSubscribers.Text = "&Subscribers";
            mButtonSubscribers.UseVisualStyleBackColor = true;
            mButtonSubscribers.Visible = false;
            // 
            // mLogPanel
            // 
            mLogPanel.Controls.Add(m_dataGridViewEventLog);
            mLogPanel.Dock = DockStyle.Fill;
            mLogPanel.Location = new Point(0, 222);
            mLogPanel.Margin = new Padding(3, 2, 3, 2);
            mLogPanel.Name = "mLogPanel";
            mLogPanel.Padding = new Padding(11, 5, 11, 5);
            mLogPanel.Size = new Size(875, 269);
            mLogPanel.TabIndex = 12;
            // 
            // mExcelReportCheckBox
            // 
            mExcelReportCheckBox.AutoSize = true;
            mExcelReportCheckBox.Location = new Point(0, 49);
            mExcelReportCheckBox.Name = "mExcelReportCheckBox";
            mExcelReportCheckBox.Size = new Size(167, 21);
            mExcelReportCheckBox.TabIndex = 14;
            mExcelReportCheckBox.Text = "Use E&xcel for Reports";
            mExcelReportCheckBox.UseVisualStyleBackColor = true;
            mExcelReportCheckBox.CheckedChanged += mExcelReportCheckBox_CheckedChanged;
            // 
            // ProcessingDialog
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(875, 496);
            Controls.Add(mLogPanel);
            Controls.Add(mButtonPanel);
            Controls.Add(mProgressPanel);
            Controls.Add(mAnimationPanel);
            Controls.Add(mLabelState);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 2, 3, 2);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(797, 397);
            Name = "ProcessingDialog";
            Padding = new Padding(0, 5, 0, 5);
            Text = "AS5300 Migration Tool";
            FormClosing += ProcessingDialog_FormClosing;
            FormClosed += ProcessingDialog_FormClosed;
            Load += ProcessingDialog_Load;
            ((ISupportInitialize)m_dataGridViewEventLog).EndInit();
            ((ISupportInitialize)AS5300MTDataSetBindingSource).EndInit();
            mProgressPanel.ResumeLayout(false);
            mAnimationPanel.ResumeLayout(false);
            mButtonPanel.ResumeLayout(false);
            mStandardButtonPanel.ResumeLayout(false);
            mSpecialButtonPanel.ResumeLayout(false);
            mSpecialButtonPanel.PerformLayout();
            mLogPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

    }
}
