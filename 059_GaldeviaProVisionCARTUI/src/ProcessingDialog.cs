/*
 * Runs one of two long jobs on a BackgroundWorker and shows its progress in a label, a progress
 * bar and an animation: rule steps for a set of topics, or a report. The constructor that is
 * called sets mExecuting, and every later handler branches on it. Load attaches the matching
 * progress handler to the RuleExecution or GenerateReport singleton and starts the worker. When
 * the worker finishes, the form closes itself; FormClosing blocks any close while the worker is
 * busy, and FormClosed detaches the handler. Cancel only raises a stop flag on the singleton, so
 * the job must notice it and return.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using Galdevia.ProVision.CART.Model;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.CART.UI.Reports;

namespace Galdevia.ProVision.CART.UI
{
    public partial class ProcessingDialog : Form
    {
        /// <summary>
        /// Rule-mode constructor: topics and steps are parallel arrays, so steps needs at least as
        /// many rows as topics has entries.
        /// </summary>
        public ProcessingDialog(string sTitle, string[] topics, string[][] steps, int configIndex)
        {
            InitializeComponent();
            this.Text = TITILE_NAME + sTitle;

            mTopics = topics;
            mSteps = steps;
            mConfigIndex = configIndex;
            mExecuting = EXECUTE_RULE;

            // The maximum is the count of non-empty steps under non-empty topics. For topics
            // {"A","","C"} and steps {{"s1",""},{"x"},{"s2","s3"}}, that is 1 + 0 + 2 = 3.
            int totalSteps = 0;
            int i=0;
            foreach(string topic in topics)
            {
                if (!String.IsNullOrEmpty(topic))
                {
                    foreach(string step in mSteps[i])
                    {
                        if (!String.IsNullOrEmpty(step)) totalSteps++;
                    }
                }
                // Advances for every topic, including skipped ones, so i keeps pointing at the
                // steps row for the same topic.
                i++;
            }
            mProgressBar.Maximum = totalSteps;
        }

        /// <summary>
        /// Constructor with parameters for generting report.
        /// </summary>
        /// <param name="reportType">Project report, Config Diff report or Config Rule Exception report</param>
        /// <param name="sProjName">Project name</param>
        /// <param name="sDescription">Description of the project or config</param>
        /// <param name="configList">A list of configurations for generating the report on</param>
        public ProcessingDialog(CARTReportType reportType, string sProjName, string sDescription, ArrayList configList)
        {
            InitializeComponent();
            this.Text = "Configuration Audit & Reporting Tool - Report Generation";

            // Report mode: the fields stored here are handed to GenerateReport when the worker
            // runs.
            mExecuting = EXECUTE_REPORT;
            mProjectName = sProjName;
            mDescription = sDescription;
            mConfigList = configList;
            mReportType = reportType;

            // Reads all topics from xml
            if (XmlHelper.Topics.Count == 0)
            {
                XmlHelper.ReadAllTopics();
            }
            // The bar's range is the number of Excel report tables the report generator holds.
            mProgressBar.Maximum = GenerateReport.Instance.ExcelReportTables.Length;
        }


        string[] mTopics;
        string[][] mSteps;
        int mConfigIndex;
        /// <summary>
        /// Keeps the exact delegate that was subscribed, so FormClosed can remove that same handler
        /// from the singleton.
        /// </summary>
        protected ProgressChangedEventHandler evProgressChanged;
        private string mExecuting;
        private string mProjectName;
        private string mDescription;
        private ArrayList mConfigList;
        private CARTReportType mReportType;

        private const string TITILE_NAME = "Configuration Audit & Reporting Tool - ";
        const string EXECUTE_RULE = "Rule";
        const string EXECUTE_REPORT = "Report";

        /// <summary>
        /// Handles progress reported while running rule steps.
        /// </summary>
        private void DiagramDrawing_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Throttles updates: 0 and 100 always pass, and other values pass only if more than
            // 100 ms have gone by since the last shown update. With updates at 0 ms (0), 50 ms
            // (10) and 120 ms (20), the 10 is dropped.
            if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 ||
                DateTime.Now > this.mLastProgressUpdate.AddMilliseconds(100))
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks the worker until the UI thread has run this same handler; the
                    // return keeps the control updates below on the UI thread only.
                    Invoke(new ProgressChangedCallback(DiagramDrawing_ProgressChanged), new
                        object[] { sender, e });
                    return;
                }
                if (e.ProgressPercentage == 0)
                {
                    m_animationControl.StartAnimation();
                }
                // UserState must be a string or null, because the cast throws for any other type.
                if (!String.IsNullOrEmpty((string)e.UserState))
                {
                    mLabelState.Text = "Running " + e.UserState.ToString() + "...";
                }
                mProgressBar.Value = e.ProgressPercentage;
                if (e.ProgressPercentage == 100)
                {
                    m_animationControl.StopAnimation();
                }
                this.mLastProgressUpdate = DateTime.Now;
            }
        }

        /// <summary>
        /// Handles progress reported while generating the report.
        /// </summary>
        private void ReportGenerating_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 ||
                DateTime.Now > this.mLastProgressUpdate.AddMilliseconds(100))
            {
                if (this.InvokeRequired)
                {
                    Invoke(new ProgressChangedCallback(ReportGenerating_ProgressChanged), new
                        object[] { sender, e });
                    return;
                }
                if (e.ProgressPercentage == 0)
                {
                    m_animationControl.StartAnimation();
                }
                if (!String.IsNullOrEmpty((string)e.UserState))
                {
                    mLabelState.Text = "Processing " + e.UserState.ToString() + "...";
                }
                mProgressBar.Value = e.ProgressPercentage;
                // Report mode stops the animation once the value goes above the topic count, not
                // at 100.
                if (e.ProgressPercentage > XmlHelper.Topics.Count)
                {
                    m_animationControl.StopAnimation();
                }
                this.mLastProgressUpdate = DateTime.Now;
            }
        }


        private delegate void ProgressChangedCallback(object sender, ProgressChangedEventArgs e);

        /// <summary>
        /// Runs on the worker thread. For rules, the run's result is stored in
        /// RuleExecution.Instance.Success; for reports, the project fields are copied to the
        /// singleton before generation starts.
        /// </summary>
        private void mRunThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (mExecuting == EXECUTE_RULE)
                {
                    RuleExecution.Instance.Success = RuleExecution.Instance.RunStepsForTopics(mTopics, mSteps, mConfigIndex);
                }
                else if (mExecuting == EXECUTE_REPORT)
                {
                    GenerateReport.Instance.ProjectName = mProjectName;
                    GenerateReport.Instance.ProjectDescription = mDescription;
                    GenerateReport.Instance.ConfigList = mConfigList;
                    GenerateReport.Instance.PerformReportGeneration();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Invoke((MethodInvoker)(() => m_animationControl.StopAnimation()));
            }
        }
        
        /// <summary>
        /// Starts at construction time and is refreshed on each shown update; both progress
        /// handlers use it for the throttle.
        /// </summary>
        private DateTime mLastProgressUpdate = DateTime.Now;

        private void ProcessingDialog_Load(object sender, EventArgs e)
        {
            if (mExecuting == EXECUTE_RULE)
            {
                this.evProgressChanged = new
                    ProgressChangedEventHandler(DiagramDrawing_ProgressChanged);
                RuleExecution.Instance.ProgressChanged += evProgressChanged;
            }
            else if (mExecuting == EXECUTE_REPORT)
            {
                mLabelState.Text = "Processing Report Generation";
                this.evProgressChanged = new
                    ProgressChangedEventHandler(ReportGenerating_ProgressChanged);
                GenerateReport.Instance.ProgressChanged += evProgressChanged;
            }
            // Handlers are attached before the worker starts, so the first progress report cannot
            // arrive before anyone listens.
            mRunThread.RunWorkerAsync();
        }

        private void ProcessingDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stays null only if mExecuting matched neither mode in Load.
            if (this.evProgressChanged != null)
            {
                if (mExecuting == EXECUTE_RULE)
                {
                    RuleExecution.Instance.ProgressChanged -= evProgressChanged;
                }
                else if (mExecuting == EXECUTE_REPORT)
                {
                    GenerateReport.Instance.ProgressChanged -= evProgressChanged;
                }
            }
        }

        private void ProcessingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the worker runs, every close attempt is refused, including the window's close
            // button; the user is pointed to Cancel instead.
            if (mRunThread.IsBusy)
            {
                e.Cancel = true;
                MessageBox.Show((mExecuting == EXECUTE_RULE) ? "Cannot close while running steps.\nCancel operation first."
                    : "Cannot close while generating report.",
                    "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (!mRunThread.IsBusy)
            {
                e.Cancel = false;
            }
        }

        private void mRunThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised once the worker is no longer busy, so this Close passes the FormClosing
            // check.
            Close();
        }
        #region Safe Thread Code

        /// <summary>
        /// Does not stop the worker. It sets a flag that the running job is expected to poll; the
        /// form closes only when the worker actually finishes.
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            if (mExecuting == EXECUTE_RULE)
            {
                RuleExecution.Instance.StopExecution = true;
            }
            else if (mExecuting == EXECUTE_REPORT)
            {
                GenerateReport.Instance.ReportGenerationStopped = true;
            }
            mLabelState.Text = "Cancelling...";

        }

        #endregion

    }



}
