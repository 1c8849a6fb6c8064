/*
 * Drives status check runs over the topics and steps listed in an XML file and keeps a per-step
 * run state for each topic. File > New gathers project and login details, points the shared
 * RuleExecution at the chosen config, loads its tables, then ParseXMLFile fills the topic grid and
 * builds stateArray. Run Step runs one step on the UI thread. Run All and Run All Rules hand lists
 * of not-yet-run steps to a BackgroundWorker. RuleExecution's LogEvent and StepRun events come
 * back through LogAdded and StepRun, which move onto the UI thread before writing the log or
 * updating stateArray and the grids.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.SCT.Data;
using Galdevia.ProVision.SCT.Model;
using Galdevia.ProVision.SCT.UI.Reports;

namespace Galdevia.ProVision.SCT.UI
{
    /// <summary>
    /// The main window of the Status and Connectivity Tool, cut from SAT's: the topics of SCT.xml
    /// and the steps of the chosen one, the event log, and the menu and tool bar of the jobs. A
    /// step reads its form of the config; Run All and Run All Rules run in the background, so
    /// Cancel stays at hand.
    /// </summary>
    public class SCTUIMainForm : System.Windows.Forms.Form
    {
        protected string[] m_arguments;
        protected string m_current_config = String.Empty;
        protected string m_projName = String.Empty;
        protected BaseProject m_project;
        protected uint m_msgId;
        protected string m_custName;
        protected string m_description;

        /// <summary>
        /// Both grids put the check-box state in column 0 and the name text in column 1, so
        /// COL_INDEX_STATE serves both grids, and COL_INDEX_RULES and COL_INDEX_STEPS share the
        /// value 1.
        /// </summary>
        private const int COL_INDEX_STATE = 0;
        private const int COL_INDEX_RULES = 1;
        private const int COL_INDEX_STEPS = 1;

        /// <summary>
        /// One array per topic row: the state of each step (0 not run, 1 its form holds records,
        /// 2 ran with another result). A step that ran is not run again.
        /// </summary>
        private ArrayList stateArray;

        /// <summary>
        /// Names the run in progress for its closing message.
        /// </summary>
        private string m_runTitle;

        /// <summary>
        /// Kept in fields so FormClosed removes the same delegates the constructor added to the
        /// singleton's events.
        /// </summary>
        protected RuleExecution.LogEventDelegate evLog;
        protected RuleExecution.StepRunDelegate evStepRun;

        /// <summary>
        /// The event log grid, handed to the report generator.
        /// </summary>
        private DataGridView[] m_LogsDataGridView;
        /// <summary>
        /// Backs the event log grid through its EventLog table and is handed to the SCTProject the
        /// form creates.
        /// </summary>
        private ProjectDataset m_projectDataset;

        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker m_runWorker;
        private System.Windows.Forms.MenuStrip m_mainMenu;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenufile;
        private System.Windows.Forms.ToolStripMenuItem m_fileMenuNew;
        private System.Windows.Forms.ToolStripSeparator m_mainFileSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_fileMenuExit;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuStatusCheck;
        private System.Windows.Forms.ToolStripMenuItem m_mainAuditRunStep;
        private System.Windows.Forms.ToolStripMenuItem m_mainAuditRunAll;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuTools;
        private System.Windows.Forms.ToolStripMenuItem m_mainToolsExportToWord;
        private System.Windows.Forms.ToolStripMenuItem m_mainToolsExportToPDF;
        private System.Windows.Forms.ToolStripMenuItem m_mainToolsExportToExcel;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem m_mainHelpAboutSCT;
        protected System.Windows.Forms.ToolBar m_toolBar;
        protected System.Windows.Forms.ToolBarButton m_toolButtonRunAllRules;
        protected System.Windows.Forms.ToolBarButton m_toolButtonCancel;
        private System.Windows.Forms.StatusBar m_statusBar;
        protected System.Windows.Forms.StatusBarPanel m_panelStatusText;
        private System.Windows.Forms.DataGridView m_gridTopics;
        private System.Windows.Forms.DataGridViewCheckBoxColumn mColState;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColRules;
        private System.Windows.Forms.DataGridView m_gridSteps;
        private System.Windows.Forms.DataGridViewCheckBoxColumn mColStepState;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColStepSteps;
        private System.Windows.Forms.DataGridView m_dataGridViewEventLog;

        /// <summary>
        /// Has no null guard, unlike the index properties, so it needs a current topic row;
        /// ParseXMLFile sets one.
        /// </summary>
        protected string CurrentTopic
        {
            get
            {
                return (string)m_gridTopics.CurrentRow.Cells[COL_INDEX_RULES].Value;
            }
        }

        /// <summary>
        /// Falls back to 0 when no row is current, so callers then read the first topic's slot in
        /// stateArray.
        /// </summary>
        protected int CurrentTopicIndex
        {
            get
            {
                return m_gridTopics.CurrentRow != null ? m_gridTopics.CurrentRow.Index : 0;
            }
        }

        protected int CurrentStepIndex
        {
            get
            {
                return m_gridSteps.CurrentRow != null ? m_gridSteps.CurrentRow.Index : 0;
            }
        }

        /// <summary>
        /// Run and report commands start disabled because stateArray does not exist until a project
        /// is created and ParseXMLFile has run.
        /// </summary>
        public SCTUIMainForm(string[] arguments, uint msgId)
        {
            m_arguments = arguments;
            m_msgId = msgId;

            InitializeComponent();

            EnableDisableUIButtons(false);

            // The dataset must exist before the log grid binds to its EventLog table and before
            // SCTProject receives it.
            m_projectDataset = new ProjectDataset();
            m_project = (BaseProject)new SCTProject(m_projectDataset);
            m_dataGridViewEventLog.DataSource = m_projectDataset.EventLog;
            m_LogsDataGridView = new DataGridView[] { m_dataGridViewEventLog };

            // Subscribes to the shared RuleExecution singleton; FormClosed removes these delegates.
            evLog = new RuleExecution.LogEventDelegate(LogAdded);
            RuleExecution.Instance.LogEvent += evLog;

            evStepRun = new RuleExecution.StepRunDelegate(StepRun);
            RuleExecution.Instance.StepRun += evStepRun;
        }

        /// <summary>
        /// File > New: the project, its config and the login details; then the config's status
        /// data is opened and SCT.xml's topics fill the grids.
        /// </summary>
        protected void CreateProject()
        {
            try
            {
                ProjectPropertiesForm projForm = new ProjectPropertiesForm((SCTProject)m_project);
                projForm.ShowDialog();

                if (!projForm.Cancelled)
                {
                    // ConfigName is set first because FullConfigPath is read back from the
                    // singleton right after.
                    RuleExecution.Instance.ConfigName = projForm.ConfigName;
                    m_current_config = RuleExecution.Instance.FullConfigPath;
                    m_projName = projForm.ProjectName;
                    m_custName = projForm.CustomerName;
                    m_description = projForm.Description;
                    m_panelStatusText.Text = "Project created";

                    // Tables for the chosen config are loaded before the grids are filled, so
                    // steps run afterwards read data for this config.
                    CMTables.InitializeCMTablesForConfig(m_current_config, projForm.CredentialsFilePath, projForm.SwitchLogin, projForm.SwitchPassword);
                    // Report-generated flags are cleared wherever the data can change: a new
                    // project, a single step, or a background run.
                    GenerateReport.Instance.ResetReportGeneratedFlags();

                    Logger.Instance().LogEvent("Project created : " + m_projName);
                    Logger.Instance().LogEvent("Selected Config : " + m_current_config);

                    ParseXMLFile();
                    EnableDisableUIButtons(true);
                }
            }
            catch (Exception e)
            {
                // Any failure in the dialog, the table load or the parse is only shown as a
                // message, and the buttons keep their earlier state.
                WindowHelper.DisplayError(e.Message);
            }
        }

        /// <summary>
        /// Fills the topic grid from SCT.xml, every step not run, and shows the first topic's steps.
        /// </summary>
        private void ParseXMLFile()
        {
            m_gridSteps.Rows.Clear();
            m_gridTopics.Rows.Clear();
            // A fresh list discards every state from an earlier project, so all steps of the new
            // config start at 0.
            stateArray = new ArrayList();

            XmlHelper.ReadAllTopics();
            foreach (string topic in XmlHelper.Topics)
            {
                int row = m_gridTopics.Rows.Add();
                m_gridTopics.Rows[row].Cells[COL_INDEX_STATE].Value = 0;
                m_gridTopics.Rows[row].Cells[COL_INDEX_RULES].Value = topic;
                // The array index matches the grid row and the step's position in XmlHelper.Steps;
                // populateSteps, GetRunAllSteps and StepRun all rely on GetStepCount agreeing with
                // the number of steps read.
                stateArray.Add(new int[RuleExecution.Instance.GetStepCount(topic)]);
            }

            // Selecting the first row makes CurrentTopic and CurrentTopicIndex valid; this needs
            // at least one topic.
            m_gridTopics.CurrentCell = m_gridTopics.Rows[0].Cells[COL_INDEX_RULES];
            populateSteps(0);
        }

        /// <summary>
        /// Shows the steps of a topic with their states.
        /// </summary>
        protected void populateSteps(int topicIndex)
        {
            m_gridSteps.Rows.Clear();

            // XmlHelper.Steps is shared, and this call reloads it for the given topic.
            XmlHelper.ReadStepsForTopic((string)m_gridTopics.Rows[topicIndex].Cells[COL_INDEX_RULES].Value);
            foreach (string step in XmlHelper.Steps)
            {
                int row = m_gridSteps.Rows.Add();
                // The grid row equals the step index, so a topic whose states are {1,0,2} shows
                // its three rows as 1, 0 and 2 in the three-state check column.
                m_gridSteps.Rows[row].Cells[COL_INDEX_STATE].Value = (stateArray[topicIndex] as int[])[row];
                m_gridSteps.Rows[row].Cells[COL_INDEX_STEPS].Value = step;
            }
        }

        /// <summary>
        /// Enable/Disable the UI buttons for status check execution and reports
        /// </summary>
        protected void EnableDisableUIButtons(bool enable)
        {
            // Cancel and File > New are not handled here; RunSteps and the worker's completion
            // handler switch them.
            m_mainAuditRunStep.Enabled = enable;
            m_mainAuditRunAll.Enabled = enable;
            m_toolButtonRunAllRules.Enabled = enable;
            m_mainToolsExportToWord.Enabled = enable;
            m_mainToolsExportToPDF.Enabled = enable;
            m_mainToolsExportToExcel.Enabled = enable;
        }

        /// <summary>
        /// Runs the current step; its result is told and the step is marked.
        /// </summary>
        protected void RunStep()
        {
            string sStep = (string)m_gridSteps.Rows[CurrentStepIndex].Cells[COL_INDEX_STEPS].Value;
            // Any nonzero state, whether success or another result, blocks a second run of the
            // step.
            if ((stateArray[CurrentTopicIndex] as int[])[CurrentStepIndex] != 0)
            {
                WindowHelper.DisplayInfo(String.Format("Step '{0}' has already been run.", sStep));
                return;
            }

            // The step runs on the UI thread, so the window stays busy until it returns and the
            // toolbar Cancel has no effect on it.
            Cursor.Current = Cursors.WaitCursor;
            GenerateReport.Instance.ResetReportGeneratedFlags();
            SCTSuccess state;
            try
            {
                state = RuleExecution.Instance.RunStep(CurrentTopic, sStep);
                // StepRun is called directly on the UI thread, so its InvokeRequired check is
                // false and it marks the state at once.
                StepRun(CurrentTopic, sStep, state);
            }
            catch (Exception ex)
            {
                // The step stays unmarked, so it can be run again.
                Logger.Instance().LogEvent(SCTSeverity.Critical, CurrentTopic, sStep, ex.Message);
                // Only sets the outcome for the message below.
                state = SCTSuccess.Failed;
            }
            Cursor.Current = Cursors.Default;

            // Success, NoRecord, and every other result each get their own message.
            if (state == SCTSuccess.Success)
            {
                WindowHelper.DisplayInfo(String.Format("Step '{0}' of {1} completed successfully.", sStep, CurrentTopic));
            }
            else if (state == SCTSuccess.NoRecord)
            {
                WindowHelper.DisplayWarning(String.Format("No Records present in the selected config for step '{0}'.\n Use the Status and Connectivity Transactions to retrieve the required data.", sStep));
            }
            else
            {
                WindowHelper.DisplayError(String.Format("Step '{0}' of {1} failed. Please check the event log for details.", sStep, CurrentTopic));
            }
        }

        /// <summary>
        /// Runs the steps not run yet of the current topic.
        /// </summary>
        protected void RunAll()
        {
            // The run is titled with the topic's name and covers only that topic.
            RunSteps(CurrentTopic, new string[] { CurrentTopic }, new string[][] { GetRunAllSteps(CurrentTopic) });
        }

        /// <summary>
        /// Runs the steps not run yet of every topic.
        /// </summary>
        protected void RunAllRules()
        {
            // topics[i] and steps[i] line up, one entry per topic row, in grid order.
            string[] topics = new string[m_gridTopics.Rows.Count];
            string[][] steps = new string[m_gridTopics.Rows.Count][];
            for (int i = 0; i < topics.Length; i++)
            {
                topics[i] = (string)m_gridTopics.Rows[i].Cells[COL_INDEX_RULES].Value;
                steps[i] = GetRunAllSteps(topics[i]);
            }
            RunSteps("All Rules", topics, steps);
        }

        /// <summary>
        /// Starts RuleExecution.RunStepsForTopics in the background; only Cancel is at hand until
        /// it ends.
        /// </summary>
        private void RunSteps(string sTitle, string[] topics, string[][] steps)
        {
            // The run, report and New commands are disabled so stateArray is not rebuilt during
            // the run and RunWorkerAsync is not called again while the worker is busy, which
            // BackgroundWorker rejects with InvalidOperationException.
            GenerateReport.Instance.ResetReportGeneratedFlags();
            m_runTitle = sTitle;
            EnableDisableUIButtons(false);
            m_fileMenuNew.Enabled = false;
            m_toolButtonCancel.Enabled = true;
            // Both arrays are packed into one object because RunWorkerAsync takes a single
            // argument.
            m_runWorker.RunWorkerAsync(new object[] { topics, steps });
        }

        /// <summary>
        /// Runs on a pool thread and touches no controls; the result goes to the singleton's
        /// Success, and an exception surfaces as e.Error in the completion handler.
        /// </summary>
        private void m_runWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] run = (object[])e.Argument;
            RuleExecution.Instance.Success = RuleExecution.Instance.RunStepsForTopics((string[])run[0], (string[][])run[1]);
        }

        /// <summary>
        /// Runs on the UI thread. The checks go in order: an exception first, then the stop flag,
        /// then the overall result, which also returns the count of steps executed.
        /// </summary>
        private void m_runWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int stepCount = 0;
            if (e.Error != null)
            {
                Logger.Instance().LogEvent(SCTSeverity.Critical, m_runTitle, string.Empty, e.Error.Message);
                WindowHelper.DisplayError("Steps execution not completed successfully!\n Please check the event log for details.");
            }
            else if (RuleExecution.Instance.ExecutionStopped)
            {
                Logger.Instance().LogEvent(m_runTitle, "Steps execution cancelled");
                WindowHelper.DisplayWarning("You have cancelled the execution. \n Some steps have not been run.");
            }
            else if (RuleExecution.Instance.GetOverallSuccess(out stepCount) == SCTSuccess.Success)
            {
                Logger.Instance().LogEvent(m_runTitle, "Steps execution completed");
                WindowHelper.DisplayInfo(String.Format("Congratulations! \n Successfully completed all steps for {0}. \n Number of steps Executed: {1}", m_runTitle, stepCount));
            }
            else
            {
                Logger.Instance().LogEvent(m_runTitle, "Steps execution completed");
                WindowHelper.DisplayWarning(String.Format("Steps for {0} completed, some without records or failed. Please check the event log for details. \n Number of steps Executed: {1}", m_runTitle, stepCount));
            }

            // All four branches end here, so the commands are restored after an error or a cancel
            // too.
            EnableDisableUIButtons(true);
            m_fileMenuNew.Enabled = true;
            m_toolButtonCancel.Enabled = false;
        }

        /// <summary>
        /// One slot per step of the topic in SCT.xml order: the step's name, or empty when it ran.
        /// </summary>
        protected string[] GetRunAllSteps(string sTopic)
        {
            // The topic must be in the grid; -1 would make the stateArray lookup throw.
            int topicIndex = GetTopicIndex(sTopic);
            XmlHelper.ReadStepsForTopic(sTopic);
            string[] stepsToRun = new string[XmlHelper.Steps.Count];
            for (int j = 0; j < stepsToRun.Length; j++)
            {
                // Empty slots keep the positions aligned with step indices. For example, steps A,
                // B, C with states {1,0,2} give {"", "B", ""}.
                stepsToRun[j] = (stateArray[topicIndex] as int[])[j] == 0 ? (string)XmlHelper.Steps[j] : string.Empty;
            }
            return stepsToRun;
        }

        /// <summary>
        /// A linear search that returns the first matching row, so duplicate topic names resolve to
        /// the earliest row.
        /// </summary>
        private int GetTopicIndex(string sTopic)
        {
            foreach (DataGridViewRow row in m_gridTopics.Rows)
            {
                if ((string)row.Cells[COL_INDEX_RULES].Value == sTopic)
                {
                    return row.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Hands the report generator the project and the event log, and makes the report.
        /// </summary>
        private void ShowReport(SCTReportType reportType)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // All project fields and the log grid are set on the shared generator before
                // PerformReportGeneration reads them.
                GenerateReport.Instance.ProjectName = m_projName;
                GenerateReport.Instance.CustomerName = m_custName;
                GenerateReport.Instance.ProjectDescription = m_description;
                GenerateReport.Instance.ConfigName = m_current_config;
                GenerateReport.Instance.LogDataGridView = m_LogsDataGridView;
                GenerateReport.Instance.PerformReportGeneration(reportType);
                // A generator-reported error is only logged to the event log. Only a thrown
                // exception produces a message box.
                if (!String.IsNullOrEmpty(GenerateReport.Instance.ReportGenerationError))
                {
                    Logger.Instance().LogEvent(SCTSeverity.ERROR, GenerateReport.Instance.ReportGenerationError);
                }
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(String.Format("Could not display the report. \n Error message: {0}", ex.Message));
            }
            // Placed after the try/catch, so the cursor is reset on both paths.
            Cursor.Current = Cursors.Default;
        }

        #region SCT form event handlers

        private void m_gridTopics_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Repopulates the steps of whichever row is current, including when a header cell is
            // clicked.
            if (m_gridTopics.Rows.Count != 0)
            {
                populateSteps(CurrentTopicIndex);
            }
        }

        private void m_fileMenuNew_Click(object sender, EventArgs e)
        {
            CreateProject();
        }

        private void m_fileMenuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void m_mainAuditRunStep_Click(object sender, EventArgs e)
        {
            RunStep();
        }

        private void m_mainAuditRunAll_Click(object sender, EventArgs e)
        {
            RunAll();
        }

        private void m_toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == m_toolButtonRunAllRules)
            {
                // Run All Rules is reachable only from the toolbar. Run All in the menu covers
                // just the current topic.
                RunAllRules();
            }
            else if (e.Button == m_toolButtonCancel)
            {
                // Only raises the stop flag; the run ends after the step that is running.
                RuleExecution.Instance.StopExecution = true;
            }
        }

        private void m_mainToolsExportToWord_Click(object sender, EventArgs e)
        {
            ShowReport(SCTReportType.WordReport);
        }

        private void m_mainToolsExportToPDF_Click(object sender, EventArgs e)
        {
            ShowReport(SCTReportType.PdfReport);
        }

        private void m_mainToolsExportToExcel_Click(object sender, EventArgs e)
        {
            ShowReport(SCTReportType.ExcelReport);
        }

        private void m_mainHelpAboutSCT_Click(object sender, EventArgs e)
        {
            new SCTAboutForm().ShowDialog();
        }

        /// <summary>
        /// Invoke is synchronous, so the background run waits until the entry is logged on the UI
        /// thread.
        /// </summary>
        private void LogAdded(SCTSeverity severity, string sTopic, string sStep, string sDesc)
        {
            // RuleExecution events are raised on the run's thread; the log is written on the form's.
            if (this.InvokeRequired)
            {
                this.Invoke(new RuleExecution.LogEventDelegate(LogAdded), new object[] { severity, sTopic, sStep, sDesc });
                return;
            }

            Logger.Instance().LogEvent(severity, sTopic, sStep, sDesc);
        }

        /// <summary>
        /// Marks the step that ran (1 when its form holds records, else 2), and its topic once all
        /// its steps ran.
        /// </summary>
        private void StepRun(string sTopic, string sStep, SCTSuccess success)
        {
            // Same marshalling as LogAdded. The worker thread blocks until the state and grids are
            // updated.
            if (this.InvokeRequired)
            {
                this.Invoke(new RuleExecution.StepRunDelegate(StepRun), new object[] { sTopic, sStep, success });
                return;
            }

            // ReadStepsForTopic reloads the shared step list for sTopic so IndexOf returns the
            // step's position, which matches its slot in the topic's states array.
            int topicIndex = GetTopicIndex(sTopic);
            XmlHelper.ReadStepsForTopic(sTopic);
            int stepIndex = XmlHelper.Steps.IndexOf(sStep);
            int[] states = stateArray[topicIndex] as int[];
            // Only Success stores 1. NoRecord, Failed and any other result store 2, which also
            // blocks re-running the step.
            states[stepIndex] = success == SCTSuccess.Success ? 1 : 2;

            // The step grid is touched only when it shows this topic, since its rows are indexed
            // by step position.
            if (sTopic == CurrentTopic)
            {
                m_gridSteps.Rows[stepIndex].Cells[COL_INDEX_STATE].Value = states[stepIndex];
            }
            // The topic is marked once no 0 remains. For example, states {1,2} mark it, while
            // {1,0} do not.
            if (Array.IndexOf(states, 0) < 0)
            {
                m_gridTopics.Rows[topicIndex].Cells[COL_INDEX_STATE].Value = 1;
            }
        }

        /// <summary>
        /// The singleton outlives the form, so the form's handlers are removed here.
        /// </summary>
        private void SCTUIMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // RuleExecution.Instance outlives this form.
            RuleExecution.Instance.LogEvent -= evLog;
            RuleExecution.Instance.StepRun -= evStepRun;
        }

        #endregion

        /// <summary>
        /// The components container holds the worker and other designer components and is disposed
        /// along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: it wires the worker's DoWork and RunWorkerCompleted and the menu and
        /// toolbar clicks. The topic state column treats "1" as checked, the step state column is
        /// three-state with "2" as indeterminate, and Cancel starts disabled until RunSteps enables
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_runWorker = new System.ComponentModel.BackgroundWorker();
            this.m_mainMenu = new System.Windows.Forms.MenuStrip();
            this.m_mainMenufile = new System.Windows.Forms.ToolStripMenuItem();
            this.m_fileMenuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_fileMenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuStatusCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainAuditRunStep = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainAuditRunAll = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainToolsExportToWord = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainToolsExportToPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainToolsExportToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainHelpAboutSCT = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolBar = new System.Windows.Forms.ToolBar();
            this.m_toolButtonRunAllRules = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonCancel = new System.Windows.Forms.ToolBarButton();
            this.m_statusBar = new System.Windows.Forms.StatusBar();
            this.m_panelStatusText = new System.Windows.Forms.StatusBarPanel();
            this.m_gridTopics = new System.Windows.Forms.DataGridView();
            this.mColState = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColRules = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_gridSteps = new System.Windows.Forms.DataGridView();
            this.mColStepState = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColStepSteps = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_dataGridViewEventLog = new System.Windows.Forms.DataGridView();
            this.m_mainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).BeginInit();
            this.SuspendLayout();
            // 
            // m_runWorker
            // 
            this.m_runWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.m_runWorker_DoWork);
            this.m_runWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.m_runWorker_RunWorkerCompleted);
            // 
            // m_mainMenu
            // 
            this.m_mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainMenufile,
            this.m_mainMenuStatusCheck,
            this.m_mainMenuTools,
            this.m_mainMenuHelp});
            this.m_mainMenu.Name = "m_mainMenu";
            this.m_mainMenu.TabIndex = 0;
            // 
            // m_mainMenufile
            // 
            this.m_mainMenufile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_fileMenuNew,
            this.m_mainFileSeparator1,
            this.m_fileMenuExit});
            this.m_mainMenufile.Name = "m_mainMenufile";
            this.m_mainMenufile.Text = "&File";
            // 
            // m_fileMenuNew
            // 
            this.m_fileMenuNew.Name = "m_fileMenuNew";
            this.m_fileMenuNew.Text = "&New";
            this.m_fileMenuNew.Click += new System.EventHandler(this.m_fileMenuNew_Click);
            // 
            // m_fileMenuExit
            // 
            this.m_fileMenuExit.Name = "m_fileMenuExit";
            this.m_fileMenuExit.Text = "E&xit";
            this.m_fileMenuExit.Click += new System.EventHandler(this.m_fileMenuExit_Click);
            // 
            // m_mainMenuStatusCheck
            // 
            this.m_mainMenuStatusCheck.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainAuditRunStep,
            this.m_mainAuditRunAll});
            this.m_mainMenuStatusCheck.Name = "m_mainMenuStatusCheck";
            this.m_mainMenuStatusCheck.Text = "&Status Check";
            // 
            // m_mainAuditRunStep
            // 
            this.m_mainAuditRunStep.Name = "m_mainAuditRunStep";
            this.m_mainAuditRunStep.Text = "Run &Step";
            this.m_mainAuditRunStep.Click += new System.EventHandler(this.m_mainAuditRunStep_Click);
            // 
            // m_mainAuditRunAll
            // 
            this.m_mainAuditRunAll.Name = "m_mainAuditRunAll";
            this.m_mainAuditRunAll.Text = "Run &All";
            this.m_mainAuditRunAll.Click += new System.EventHandler(this.m_mainAuditRunAll_Click);
            // 
            // m_mainMenuTools
            // 
            this.m_mainMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainToolsExportToWord,
            this.m_mainToolsExportToPDF,
            this.m_mainToolsExportToExcel});
            this.m_mainMenuTools.Name = "m_mainMenuTools";
            this.m_mainMenuTools.Text = "&Tools";
            // 
            // m_mainToolsExportToWord
            // 
            this.m_mainToolsExportToWord.Name = "m_mainToolsExportToWord";
            this.m_mainToolsExportToWord.Text = "&Word Report";
            this.m_mainToolsExportToWord.Click += new System.EventHandler(this.m_mainToolsExportToWord_Click);
            // 
            // m_mainToolsExportToPDF
            // 
            this.m_mainToolsExportToPDF.Name = "m_mainToolsExportToPDF";
            this.m_mainToolsExportToPDF.Text = "&PDF Report";
            this.m_mainToolsExportToPDF.Click += new System.EventHandler(this.m_mainToolsExportToPDF_Click);
            // 
            // m_mainToolsExportToExcel
            // 
            this.m_mainToolsExportToExcel.Name = "m_mainToolsExportToExcel";
            this.m_mainToolsExportToExcel.Text = "&Excel Report";
            this.m_mainToolsExportToExcel.Click += new System.EventHandler(this.m_mainToolsExportToExcel_Click);
            // 
            // m_mainMenuHelp
            // 
            this.m_mainMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainHelpAboutSCT});
            this.m_mainMenuHelp.Name = "m_mainMenuHelp";
            this.m_mainMenuHelp.Text = "&Help";
            // 
            // m_mainHelpAboutSCT
            // 
            this.m_mainHelpAboutSCT.Name = "m_mainHelpAboutSCT";
            this.m_mainHelpAboutSCT.Text = "&About SCT";
            this.m_mainHelpAboutSCT.Click += new System.EventHandler(this.m_mainHelpAboutSCT_Click);
            // 
            // m_toolBar
            // 
            this.m_toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.m_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.m_toolButtonRunAllRules,
            this.m_toolButtonCancel});
            this.m_toolBar.Name = "m_toolBar";
            this.m_toolBar.ShowToolTips = true;
            this.m_toolBar.TabIndex = 1;
            this.m_toolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
            this.m_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_toolBar_ButtonClick);
            // 
            // m_toolButtonRunAllRules
            // 
            this.m_toolButtonRunAllRules.Name = "m_toolButtonRunAllRules";
            this.m_toolButtonRunAllRules.Text = "Run All Rules";
            this.m_toolButtonRunAllRules.ToolTipText = "Run All steps for all Rules for the selected config";
            // 
            // m_toolButtonCancel
            // 
            this.m_toolButtonCancel.Enabled = false;
            this.m_toolButtonCancel.Name = "m_toolButtonCancel";
            this.m_toolButtonCancel.Text = "Cancel";
            this.m_toolButtonCancel.ToolTipText = "Cancel Run All Execution";
            // 
            // m_statusBar
            // 
            this.m_statusBar.Name = "m_statusBar";
            this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.m_panelStatusText});
            this.m_statusBar.ShowPanels = true;
            this.m_statusBar.TabIndex = 5;
            // 
            // m_panelStatusText
            // 
            this.m_panelStatusText.Name = "m_panelStatusText";
            this.m_panelStatusText.Text = "Ready";
            this.m_panelStatusText.Width = 400;
            // 
            // m_gridTopics
            // 
            this.m_gridTopics.AllowUserToAddRows = false;
            this.m_gridTopics.AllowUserToDeleteRows = false;
            this.m_gridTopics.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_gridTopics.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColState,
            this.mColRules});
            this.m_gridTopics.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_gridTopics.MultiSelect = false;
            this.m_gridTopics.Name = "m_gridTopics";
            this.m_gridTopics.ReadOnly = true;
            this.m_gridTopics.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_gridTopics.Size = new System.Drawing.Size(289, 300);
            this.m_gridTopics.TabIndex = 2;
            this.m_gridTopics.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridTopics_CellClick);
            // 
            // mColState
            // 
            this.mColState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.mColState.FalseValue = "0";
            this.mColState.HeaderText = "State";
            this.mColState.Name = "mColState";
            this.mColState.ReadOnly = true;
            this.mColState.TrueValue = "1";
            // 
            // mColRules
            // 
            this.mColRules.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mColRules.HeaderText = "Topics";
            this.mColRules.Name = "mColRules";
            this.mColRules.ReadOnly = true;
            this.mColRules.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_gridSteps
            // 
            this.m_gridSteps.AllowUserToAddRows = false;
            this.m_gridSteps.AllowUserToDeleteRows = false;
            this.m_gridSteps.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_gridSteps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColStepState,
            this.mColStepSteps});
            this.m_gridSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridSteps.MultiSelect = false;
            this.m_gridSteps.Name = "m_gridSteps";
            this.m_gridSteps.ReadOnly = true;
            this.m_gridSteps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_gridSteps.TabIndex = 3;
            // 
            // mColStepState
            // 
            this.mColStepState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.mColStepState.FalseValue = "0";
            this.mColStepState.HeaderText = "State";
            this.mColStepState.IndeterminateValue = "2";
            this.mColStepState.Name = "mColStepState";
            this.mColStepState.ReadOnly = true;
            this.mColStepState.ThreeState = true;
            // 
            // mColStepSteps
            // 
            this.mColStepSteps.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mColStepSteps.HeaderText = "Steps";
            this.mColStepSteps.Name = "mColStepSteps";
            this.mColStepSteps.ReadOnly = true;
            this.mColStepSteps.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_dataGridViewEventLog
            // 
            this.m_dataGridViewEventLog.AllowUserToAddRows = false;
            this.m_dataGridViewEventLog.AllowUserToDeleteRows = false;
            this.m_dataGridViewEventLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.m_dataGridViewEventLog.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewEventLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_dataGridViewEventLog.Name = "m_dataGridViewEventLog";
            this.m_dataGridViewEventLog.ReadOnly = true;
            this.m_dataGridViewEventLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewEventLog.Size = new System.Drawing.Size(736, 180);
            this.m_dataGridViewEventLog.TabIndex = 4;
            // 
            // SCTUIMainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(736, 540);
            this.Controls.Add(this.m_gridSteps);
            this.Controls.Add(this.m_gridTopics);
            this.Controls.Add(this.m_dataGridViewEventLog);
            this.Controls.Add(this.m_toolBar);
            this.Controls.Add(this.m_statusBar);
            this.Controls.Add(this.m_mainMenu);
            this.MainMenuStrip = this.m_mainMenu;
            this.Name = "SCTUIMainForm";
            this.Text = "Status and Connectivity Tool";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SCTUIMainForm_FormClosed);
            this.m_mainMenu.ResumeLayout(false);
            this.m_mainMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
