/*
 * Main window of the security audit tool: it reads the rule list from SAT.xml into a topics grid
 * and a steps grid, runs steps through the RuleExecution singleton, and shows results in tabs
 * whose grids are bound to ProjectDataset tables. A project must be created first (CreateProject,
 * then ParseXMLFile), because that builds the static stateArray and ifRunArray. For each topic row
 * these hold a 25-slot step state (0 not run, 1 passed or overridden, 2 any other outcome) and a
 * 25-slot Run? choice ("yes"/"no"). Single steps and whole topics go through Run, RunStep and
 * RunAllAutomated, and all topics go through RunAllRules; the topic runs happen inside a modal
 * ProcessingDialog. RuleExecution reports back through four events whose handlers move onto the UI
 * thread with Invoke and update the same arrays. Each topic's result tab is added on first use and
 * removed again by ClearAllLogTables, which also resets the arrays, the dataset tables and the
 * report tables.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using Microsoft.Win32;
using System.Collections;
using System.Threading;
using System.Xml.Linq;  

using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.SAT.Model;
using Galdevia.ProVision.SAT.UI.Reports;

namespace Galdevia.ProVision.SAT.UI
{
    /// <summary>
    /// Declared as a plain Form whose controls come from InitializeComponent. The two constructors
    /// differ in whether they set up the dataset, the grid bindings and the RuleExecution
    /// subscriptions.
    /// </summary>
    public class SATUIMainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Arguments handed to the second constructor, stored as given.
        /// </summary>
        protected string[] m_arguments;
        /// <summary>
        /// Full path of the selected config under Config.SATPVNProjectsPath. It stays empty until a
        /// project is created, and CreateProject and m_fileMenuNew_Click compare it with "" to tell
        /// a first project from a replacement.
        /// </summary>
        protected string m_current_config = String.Empty;
        /// <summary>
        /// Set only when the project dialog names an initial config; that same choice turns on
        /// RuleExecution's follow-up audit.
        /// </summary>
        protected string m_initial_Config = String.Empty;
        protected string m_projName = String.Empty;
        /// <summary>
        /// SATProject built over m_projectDataset and passed to ProjectPropertiesForm each time a
        /// project is created.
        /// </summary>
        protected BaseProject m_project;
        protected uint m_msgId;
        /// <summary>
        /// Customer name and, below, description from the project dialog; both are passed to every
        /// report ProcessingDialog.
        /// </summary>
        protected string m_custName;
        protected string m_description; 

        protected BindingSource m_gridEventLogBindingSource;

        private int m_gridTopicRow = 0;
        /// <summary>
        /// Row index returned by Rows.Add while ParseXMLFile fills the steps grid; it also serves
        /// as the slot read from ifRunArray.
        /// </summary>
        private int m_gridStepRow = 0;

        /// <summary>
        /// Ints written into the topics grid State cell. The column's own TrueValue and FalseValue
        /// are the strings "1" and "0", not these ints.
        /// </summary>
        private const int STATE_TOPIC_INIT_VALUE = 0;
        private const int STATE_TOPIC_COMPLETED = 1;

        /// <summary>
        /// COL_INDEX_STATE is column 0 of both grids. COL_INDEX_RULES (topics grid) and
        /// COL_INDEX_STEPS (the Run? checkbox of the steps grid) are both 1 because they index
        /// different grids, and COL_INDEX_STEPS_DESC is the step name column of the steps grid.
        /// </summary>
        private const int COL_INDEX_STATE = 0;
        private const int COL_INDEX_RULES = 1;
        private const int COL_INDEX_STEPS = 1;
        private const int COL_INDEX_STEPS_DESC = 2;

        /// <summary>
        /// Slot count of each per-topic array in stateArray and ifRunArray, so only step rows 0 to
        /// 24 have a slot; a 26th step row would index past the end.
        /// </summary>
        private const int STATE_ARRAY_MAX = 25;
        /// <summary>
        /// Same text as mColStepRun.TrueValue, so slots filled with it show as checked Run? boxes.
        /// </summary>
        private const string CB_VALUE_YES = "yes";

        /// <summary>
        /// Names for the SAT.xml layout the queries expect: a &lt;rules&gt; root with &lt;rule
        /// name&gt; children, each holding a &lt;description&gt; and a &lt;steps&gt; list of
        /// &lt;step name ifRun&gt; elements.
        /// </summary>
        private const string TAG_RULES = "rules";
        private const string TAG_RULE = "rule";
        private const string TAG_STEPS = "steps";
        private const string TAG_STEP = "step";
        private const string TAG_DESCRIPTION = "description";
        private const string ATTR_NAME = "name";
        private const string ATTR_IF_RUN = "ifRun";

        /// <summary>
        /// Topic names that select a result tab. They must equal the rule name attributes in
        /// SAT.xml exactly, or updateLogDataGrids and AddEventLogTabForTable do nothing for that
        /// topic.
        /// </summary>
        private const string TOPIC_ADMIN = "Administrative Logins";
        private const string TOPIC_REM_ACC = "Remote Access";
        private const string TOPIC_UNAUTH_OUTGOING = "Unauthorized Outgoing Calls";
        private const string TOPIC_RESTRICT_TERMINALS = "Restricting Terminals";
        private const string TOPIC_LIMIT_INCOMING = "Limit Incoming Calls";
        private const string TOPIC_LIMIT_OUTGOING = "Limit Outgoing Calls";
        private const string TOPIC_LIMIT_CALLING = "Limit Calling Permissions";
        private const string TOPIC_ADDTIONAL_SECURITY = "Additional Security Measures from SAT Report";
        private const string TOPIC_VOICE_MSGG_PORTS = "Voice Recognition Ports and Messaging Ports";
        private const string TOPIC_CALL_MONITORING = "Monitoring or Eavesdropping on the Telephone Conversation";

        /// <summary>
        /// True while the topic and step grids still have to be built from SAT.xml. ParseXMLFile
        /// clears it, and CreateProject sets it again when a new project replaces the current one.
        /// </summary>
        private bool parseXMLRules = true;

        /// <summary>
        /// One element per topic grid row, in row order: an int[25] of step states here and a
        /// string[25] of Run? values below. Because they are static, every instance of the form
        /// shares them.
        /// </summary>
        private static ArrayList stateArray;
        private static ArrayList ifRunArray;

        /// <summary>
        /// clearLogClicked is raised by ClearAllLogTables, and topicGridCellClicked is raised by a
        /// topic click made after a clear. AddEventLogTabForTable and RunStep read the pair to
        /// decide which tab to add, then reset it.
        /// </summary>
        private bool clearLogClicked = false;
        private bool topicGridCellClicked = false;
        /// <summary>
        /// Set at the end of each constructor; m_gridSteps_CellContentClick ignores clicks until
        /// then.
        /// </summary>
        private bool bInit = false;

        /// <summary>
        /// Loaded by a field initializer, which runs before either constructor body, so a missing
        /// or malformed SAT.xml throws while the form is being created.
        /// </summary>
        private XDocument xmlSAT = XDocument.Load(Config.SATRulesXMLPath + "\\SAT.xml");

        /// <summary>
        /// Each flag is true while its topic tab is absent from the tab control.
        /// AddEventLogTabForTable clears a flag when it adds the tab, and ClearAllLogTables sets
        /// all of them again.
        /// </summary>
        private bool addTabAdministrativeLogins = true;
        private bool addTabRemoteAccess = true;
        private bool addTabUnAuthOutgoing = true;
        private bool addTabRestrictedTerminals = true;
        private bool addTabLimitIncomingCalls = true;
        private bool addTabLimitOutgoingCalls = true;
        private bool addTabLimitCallingPermission = true;
        private bool addTabAdditionalSecurity = true;
        private bool addTabVoiceRecPorts = true;
        private bool addTabMonitoringCalls = true;

        /// <summary>
        /// The delegate instances are kept so that SATUIMainForm_FormClosed can remove the very
        /// same handlers from RuleExecution.Instance.
        /// </summary>
        protected RuleExecution.LogEventDelegate evLog;
        protected RuleExecution.StepRunDelegate evStepRun;
        protected RuleExecution.TopicToRunDelegate evTopicToRun;
        protected RuleExecution.TopicRunDelegate evTopicRun;

        /// <summary>
        /// Twelve grids in a fixed order (event log, summary, then the ten topic grids), handed to
        /// GenerateReport for the Excel report.
        /// </summary>
        private DataGridView[] m_LogsDataGridView;
        private ProjectDataset m_projectDataset;

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.SplitContainer m_splitContainer;
        private System.Windows.Forms.StatusBar m_statusBar;
        protected System.Windows.Forms.StatusBarPanel m_panelStatusText;
        private System.Windows.Forms.StatusBarPanel m_panelProgress;
        private System.Windows.Forms.Panel m_panelStepsDetails;
        protected System.Windows.Forms.ToolBar m_toolBar;
        protected System.Windows.Forms.ToolBarButton m_toolButtonNew;
        protected System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator4;
        protected System.Windows.Forms.ToolBarButton m_toolButtonEventLog;
        protected System.Windows.Forms.ToolBarButton m_toolButtonSwap;
        protected System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator5;
        protected System.Windows.Forms.ToolBarButton m_toolButtonRunAllRules;
        protected System.Windows.Forms.ToolBarButton m_toolButtonCancel;
        protected System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator6;
        protected System.Windows.Forms.ToolBarButton m_toolButtonClearEventLog;
        private System.Windows.Forms.Splitter m_splitterSteps;
        protected System.Windows.Forms.RichTextBox m_textDescription;
        private System.Windows.Forms.Splitter m_splitterStepDetails;
        protected System.Windows.Forms.ToolBar m_toolBarSteps;
        protected System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator1;
        protected System.Windows.Forms.ToolBarButton m_toolButtonRunNext;
        protected System.Windows.Forms.ToolBarButton m_toolButtonRunAll;
        protected System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator2;
        protected System.Windows.Forms.ToolBarButton m_toolButtonOverride;
        protected System.Windows.Forms.ToolBarButton m_toolButtonUncheckLast;
        private System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator3;
        private System.Windows.Forms.Splitter m_splitterEventLog;
        protected System.Windows.Forms.DataGridTableStyle m_gridStyleEventLog;
        protected System.Windows.Forms.ImageList m_imageList;
        protected System.Windows.Forms.Panel m_panelDescription;
        protected System.Windows.Forms.TabPage m_pageDescription;
        private System.Windows.Forms.DataGridView m_gridTopics;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.DataGridView m_gridSteps;
        private System.Windows.Forms.Label m_labelDescription;
        private System.Windows.Forms.Label m_labelAuditRule;
        private System.Windows.Forms.Panel m_panelSteps;
        private System.Windows.Forms.Label m_labelAuditRuleSteps;
        private System.Windows.Forms.MenuStrip m_mainMenu;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenufile;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuView;
        private System.Windows.Forms.ToolStripMenuItem m_fileMenuNew;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuAudit;
        private System.Windows.Forms.ToolStripMenuItem m_mainViewSwap;
        private System.Windows.Forms.ToolStripMenuItem m_mainViewEventLog;
        private System.Windows.Forms.ToolStripSeparator m_mainAuditSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_mainAuditUncheckStep;
        private System.Windows.Forms.ToolStripMenuItem m_mainAuditOverride;
        private System.Windows.Forms.ToolStripMenuItem m_mainAuditRunStep;
        private System.Windows.Forms.ToolStripMenuItem m_mainAuditRunAll;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuTools;
        private System.Windows.Forms.ToolStripMenuItem m_mainToolsExportToExcel;
        protected System.Windows.Forms.Panel m_panelTopics;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem m_mainHelpContents;
        private System.Windows.Forms.ToolStripMenuItem m_mainHelpAboutSAT;
        private System.Windows.Forms.ToolStripSeparator m_mainFileSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_fileMenuExit;
        private System.Windows.Forms.ToolStripMenuItem m_MenuToolsPreviousReports;
        private System.Windows.Forms.TabControl m_tabControlEventLog;
        private System.Windows.Forms.TabPage tabEventLog;
        private System.Windows.Forms.DataGridView m_dataGridViewEventLog;
        private System.Windows.Forms.TabPage tabAdminLogin;
        private System.Windows.Forms.DataGridView m_dataGridViewAdministrativeLogin;
        private System.Windows.Forms.TabPage tabRemoteAccess;
        private System.Windows.Forms.DataGridView m_dataGridViewRemoteAccess;
        private System.Windows.Forms.TabPage tabUnAuthOutgoingCalls;
        private System.Windows.Forms.DataGridView m_dataGridViewUnauthorizedOutgoingCalls;
        private System.Windows.Forms.TabPage tabRestrictedTerminals;
        private System.Windows.Forms.DataGridView m_dataGridViewRestrictingTerminals;
        private System.Windows.Forms.TabPage tabLimitIncomingCalls;
        private System.Windows.Forms.DataGridView m_dataGridViewLimitIncomingCalls;
        private System.Windows.Forms.TabPage tabLimitOutgoingCalls;
        private System.Windows.Forms.DataGridView m_dataGridViewLimitOutgoingCalls;
        private System.Windows.Forms.TabPage tabLimitCallingPermission;
        private System.Windows.Forms.DataGridView m_dataGridViewLimitCallingPermissions;
        private System.Windows.Forms.TabPage tabAddSecurityMeasures;
        private System.Windows.Forms.DataGridView m_dataGridViewAdditionalSecurity;
        private System.Windows.Forms.TabPage tabVoiceRecognitionPorts;
        private System.Windows.Forms.DataGridView m_dataGridViewVoicePorts;
        private System.Windows.Forms.TabPage tabMonitoringCalls;
        private System.Windows.Forms.DataGridView m_dataGridViewMonitoringCalls;
        private System.Windows.Forms.ToolStripMenuItem m_menuToolsClearEventLog;
        private System.Windows.Forms.TabPage tabSummary;
        private System.Windows.Forms.DataGridView m_dataGridViewSummary;
        private System.Windows.Forms.DataGridViewCheckBoxColumn mColState;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColRules;
        private System.Windows.Forms.DataGridViewCheckBoxColumn mColStepState;
        private System.Windows.Forms.DataGridViewCheckBoxColumn mColStepRun;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColStepSteps;
        private System.Windows.Forms.ToolStripMenuItem m_mainToolsExportToWord;
        private System.Windows.Forms.ToolStripMenuItem m_mainToolsExportToPDF;
        private System.Windows.Forms.ToolBarButton m_toolButtonExportToPDF;
        private System.Windows.Forms.ToolBarButton m_toolButtonExportToWord;
        protected System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator7;
        private System.Windows.Forms.ToolBarButton m_toolButtonExportToExcel;
        private System.Windows.Forms.ToolStripMenuItem excelReportToolStripMenuItem;

        /// <summary>
        /// Reads the Rules cell of the topics grid's current row. Unlike CurrentTopicIndex it has
        /// no fallback, so it throws when there is no current row.
        /// </summary>
        protected string CurrentTopic
        {
            get
            {
                return (string)m_gridTopics.CurrentRow.Cells[COL_INDEX_RULES].Value;
            }
        }
        /// <summary>
        /// Falls back to 0 when the topics grid has no current row, so callers then index
        /// stateArray and ifRunArray for the first topic.
        /// </summary>
        protected int CurrentTopicIndex
        {
            get
            {
                if (m_gridTopics.CurrentRow != null)
                {
                    return m_gridTopics.CurrentRow.Index;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Same 0 fallback for the steps grid. Callers index Rows with it directly, so an empty
        /// steps grid still fails in the caller.
        /// </summary>
        protected int CurrentStepIndex
        {
            get
            {
                if (m_gridSteps.CurrentRow != null)
                {
                    return m_gridSteps.CurrentRow.Index;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Builds only the controls and disables the audit buttons. It creates no ProjectDataset,
        /// binds no grids and subscribes to no RuleExecution events; the other constructor does all
        /// three.
        /// </summary>
        public SATUIMainForm()
        {
            InitializeComponent();
            EnableDisableUIButtons(false);
            bInit = true;
        }

        /// <summary>
        /// Full setup: builds the controls, creates the dataset and project, binds each result grid
        /// to its table, removes the result tabs and subscribes to RuleExecution's four events, and
        /// only then raises bInit.
        /// </summary>
        public SATUIMainForm(string[] arguments, uint msgId)
        {
            ImageList m_imageList = new ImageList();
            m_arguments = arguments;
            Config config = new Config();
            
            m_msgId = msgId;

            m_current_config = String.Empty;
            m_projName = String.Empty;

            InitializeComponent();

            // Hidden here. EnableDisableUIButtons later changes only its Enabled state, never its
            // visibility.
            m_toolButtonCancel.Visible = false;

            // Audit, report and clear controls stay disabled until CreateProject completes a
            // project.
            EnableDisableUIButtons(false);
            
            m_projectDataset = new ProjectDataset();
            // The project and the result grids bound below share this one dataset instance.
            m_project = (BaseProject)new SATProject(m_projectDataset);


            // The loop runs only when the topics grid already has rows, and it covers every column
            // except the last (Count - 1).
            if (m_gridTopics.Rows.Count != 0)
            {
                for (var i = 0; i < m_gridTopics.Columns.Count - 1; i++)
                {
                    m_gridTopics.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }

            // Slots 0 and 1 hold the event log and summary grids; slots 2 to 11 follow the order
            // of the TOPIC_ constants.
            m_LogsDataGridView = new DataGridView[12];

            m_LogsDataGridView.SetValue(m_dataGridViewEventLog, 0);
            m_LogsDataGridView.SetValue(m_dataGridViewSummary, 1);//summary
            m_LogsDataGridView.SetValue(m_dataGridViewAdministrativeLogin, 2);//Administrative Logins
            m_LogsDataGridView.SetValue(m_dataGridViewRemoteAccess, 3);//Remote Access
            m_LogsDataGridView.SetValue(m_dataGridViewUnauthorizedOutgoingCalls, 4);//Unauthorized Outgoing
            m_LogsDataGridView.SetValue(m_dataGridViewRestrictingTerminals, 5);//Restricting Terminals
            m_LogsDataGridView.SetValue(m_dataGridViewLimitIncomingCalls, 6);//Limit Incoming Calls
            m_LogsDataGridView.SetValue(m_dataGridViewLimitOutgoingCalls, 7);//Limit Outgoing Calls
            m_LogsDataGridView.SetValue(m_dataGridViewLimitCallingPermissions, 8);//Limit Calling Permission
            m_LogsDataGridView.SetValue(m_dataGridViewAdditionalSecurity, 9);//Additional Security
            m_LogsDataGridView.SetValue(m_dataGridViewVoicePorts, 10);//VoicePorts
            m_LogsDataGridView.SetValue(m_dataGridViewMonitoringCalls, 11);//Call Monitoring

            // Each result grid is bound to its own dataset table. ClearAllLogTables later unbinds
            // them, and InitializeDataSourcesForLog binds them again.
            m_dataGridViewEventLog.DataSource = m_projectDataset.EventLog;
            m_dataGridViewSummary.DataSource = m_projectDataset.mSummary;
            m_dataGridViewAdministrativeLogin.DataSource = m_projectDataset.AdministrativeLogins;
            m_dataGridViewRemoteAccess.DataSource = m_projectDataset.RemoteAccess;
            m_dataGridViewUnauthorizedOutgoingCalls.DataSource = m_projectDataset.UnauthorizedOutgoing;
            m_dataGridViewRestrictingTerminals.DataSource = m_projectDataset.RestrictingTerminals;
            m_dataGridViewLimitIncomingCalls.DataSource = m_projectDataset.LimitIncoming;
            m_dataGridViewLimitOutgoingCalls.DataSource = m_projectDataset.LimitOutgoing;
            m_dataGridViewLimitCallingPermissions.DataSource = m_projectDataset.LimitCallingPermissions;
            m_dataGridViewAdditionalSecurity.DataSource = m_projectDataset.AdditionalSecurity;
            m_dataGridViewVoicePorts.DataSource = m_projectDataset.VoicePorts;
            m_dataGridViewMonitoringCalls.DataSource = m_projectDataset.MonitoringCalls;

          
            // Removing all tabs, when the tool loads. Except Event Logs tab
            m_tabControlEventLog.TabPages.Remove(tabAdminLogin);
            m_tabControlEventLog.TabPages.Remove(tabRemoteAccess);
            m_tabControlEventLog.TabPages.Remove(tabUnAuthOutgoingCalls);
            m_tabControlEventLog.TabPages.Remove(tabRestrictedTerminals);
            m_tabControlEventLog.TabPages.Remove(tabLimitIncomingCalls);
            m_tabControlEventLog.TabPages.Remove(tabLimitOutgoingCalls);
            m_tabControlEventLog.TabPages.Remove(tabLimitCallingPermission);
            m_tabControlEventLog.TabPages.Remove(tabAddSecurityMeasures);
            m_tabControlEventLog.TabPages.Remove(tabVoiceRecognitionPorts);
            m_tabControlEventLog.TabPages.Remove(tabMonitoringCalls);
            // The Summary tab is removed here too, but ClearAllLogTables' own removal list leaves
            // it out.
            m_tabControlEventLog.TabPages.Remove(tabSummary);


            // Each handler checks InvokeRequired and re-invokes itself on the UI thread, so these
            // events can be raised from any thread.
            evLog = new RuleExecution.LogEventDelegate(LogAdded);
            RuleExecution.Instance.LogEvent += evLog;

            evStepRun = new RuleExecution.StepRunDelegate(StepRun);
            RuleExecution.Instance.StepRun += evStepRun;

            evTopicToRun = new RuleExecution.TopicToRunDelegate(TopicToRun);
            RuleExecution.Instance.TopicToRun += evTopicToRun;
            
            evTopicRun = new RuleExecution.TopicRunDelegate(TopicRun);
            RuleExecution.Instance.TopicRun += evTopicRun;

            bInit = true;
        }

        /// <summary>
        /// Method to pre-populate the first rule, 
        /// so that the User doesn't have to select the first rule manually.
        /// </summary>

        private void ParseXMLFile()
        {
            // Topic names come from each <rule>'s name attribute in document order. A rule without
            // a name gives a null attribute, and topicsName.Value then throws.
            var xmlTopics = xmlSAT.Elements(TAG_RULES)
                        .Elements(TAG_RULE)
                        .Select(elements => elements.Attribute(ATTR_NAME));

            foreach (XAttribute topicsName in xmlTopics)
            {
                // Rows.Add returns the new row's index, which is then used to set State to 0 and
                // Rules to the topic name.
                m_gridTopicRow = m_gridTopics.Rows.Add();
                m_gridTopics.Rows[m_gridTopicRow].Cells[COL_INDEX_STATE].Value = STATE_TOPIC_INIT_VALUE;
                m_gridTopics.Rows[m_gridTopicRow].Cells[COL_INDEX_RULES].Value = topicsName.Value;
                m_gridTopicRow++;
            }

            // Throws when SAT.xml holds no rules, since the grid then has no row 0.
            m_gridTopics.Rows[0].Selected = true;

            // Create state array
            stateArray = new ArrayList();
            // One int[25] and one string[25] per topic row: every state starts at 0 (not run) and
            // every Run? slot is filled with "yes".
            ifRunArray = new ArrayList();

            for (int i = 0; i < m_gridTopics.Rows.Count; i++)
            {
                stateArray.Add(new int[STATE_ARRAY_MAX]);
                ifRunArray.Add(new string[STATE_ARRAY_MAX]);

                for (int j = 0; j < (ifRunArray[i] as string[]).Length; j++)
                {
                    (ifRunArray[i] as string[])[j] = CB_VALUE_YES;
                }
            }

            // The steps grid is filled for the first topic only; populateSteps loads the other
            // topics when they are selected.
            String strIniTopic = m_gridTopics.Rows[0].Cells[COL_INDEX_RULES].Value.ToString();

            // The ifRun attribute is read into the query result, but the Run? cells are filled
            // from ifRunArray instead.
            var xmlSteps = xmlSAT.Elements(TAG_RULES)
                          .Elements(TAG_RULE)
                          .Where(elements => (string)elements.Attribute(ATTR_NAME) == strIniTopic)
                          .Elements(TAG_STEPS).Elements(TAG_STEP)
                          .Select(elements => elements)
                          .Select(elements => new
                          {
                              stepName = elements.Attribute(ATTR_NAME),
                              ifRun = elements.Attribute(ATTR_IF_RUN),
                          });
            foreach (var Name in xmlSteps)
            {
                m_gridStepRow = m_gridSteps.Rows.Add();

                m_gridSteps.Rows[m_gridStepRow].Cells[COL_INDEX_STATE].Value = 0;
                // Reads ifRunArray at CurrentTopicIndex, which is 0 when the topics grid has no
                // current row; every slot still holds "yes" at this point.
                m_gridSteps.Rows[m_gridStepRow].Cells[COL_INDEX_STEPS].Value = (ifRunArray[CurrentTopicIndex] as string[])[m_gridStepRow];
                m_gridSteps.Rows[m_gridStepRow].Cells[COL_INDEX_STEPS_DESC].Value = Name.stepName.Value;
            }

          

            // Throws when the first rule has no steps.
            m_gridSteps.Rows[0].Selected = true;

            // Display descriptions and parameters
            DisplayDespAndParams(strIniTopic);

            // Stops m_fileMenuNew_Click from rebuilding the grids on the next New until
            // CreateProject sets the flag again.
            parseXMLRules = false;
        }


        #region populate the Rules from Stack of Rule instances

        /// <summary>
        /// Opens the help file at HelpMainSection/HelpMainTopic; m_mainHelpContents_Click runs it
        /// on a separate thread.
        /// </summary>
        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, HelpPath, HelpNavigator.Topic, HelpMainSection + "/" + HelpMainTopic, AbbreviatedToolName);
        }


        /// <summary>
        /// Shows ProjectPropertiesForm and, unless it is cancelled, stores the config path, project
        /// name, customer and description, prepares CMTables for the config and enables the audit
        /// buttons. With no project yet, the dialog opens at once. Otherwise the user must confirm
        /// first; on success the grids and logs are cleared and parseXMLRules is set so the caller
        /// rebuilds the grids. Any exception is shown as an error message.
        /// </summary>
        protected void CreateProject()
        {
            try
            {
                // Reset on every call, whatever the user chooses next; only a project that names
                // an initial config turns it back on.
                RuleExecution.Instance.ExecuteFollowupAudit = false;

                // An empty config or project name means no project exists yet, so no confirmation
                // is asked.
                if (m_current_config.Equals("") || m_projName.Equals(""))
                {
                    ProjectPropertiesForm projForm = new ProjectPropertiesForm((SATProject)m_project);
                    projForm.ShowDialog();

                    if (!projForm.Cancelled)
                    {
                        EnableDisableUIButtons(true);
                        m_current_config = Path.Combine(Config.SATPVNProjectsPath, projForm.CurrentConfigName);
                        m_projName = projForm.ProjectName;
                        m_custName = projForm.CustomerName;
                        m_description = projForm.Description;

                        m_panelStatusText.Text = "Project created";

                        // Prepares CMTables for the chosen config, whose path joins
                        // Config.SATPVNProjectsPath with the dialog's config name.
                        CMTables.InitializeCMTablesForConfig(m_current_config);

                        Logger.Instance().LogEvent("Project created : " + m_projName);
                        Logger.Instance().LogEvent("Selected Current Config : " + m_current_config);

                        // An initial config is optional. When one is given, its follow-up tables
                        // are prepared and RuleExecution runs a follow-up audit.
                        if (!string.IsNullOrEmpty(projForm.InitialConfigName))
                        {
                            m_initial_Config = Path.Combine(Config.SATPVNProjectsPath, projForm.InitialConfigName);
                            CMTables.InitializeCMFollowupTablesForConfig(m_initial_Config);
                            RuleExecution.Instance.ExecuteFollowupAudit = true;
                            Logger.Instance().LogEvent("Selected Initial Config : " + m_initial_Config);
                        }

                        // Makes the first AddEventLogTabForTable call after a clear pick the tab
                        // that matches the topic.
                        topicGridCellClicked = true;
                    }
                }
                else if (MessageBox.Show("Would you like to start a new project", "Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
                            == DialogResult.OK)
                {
                    ProjectPropertiesForm projForm = new ProjectPropertiesForm((SATProject)m_project);
                    projForm.ShowDialog(); 

                    if (!projForm.Cancelled)
                    {
                        // Set before the clears so that m_fileMenuNew_Click calls ParseXMLFile
                        // again after this returns.
                        parseXMLRules = true;
                        m_gridSteps.Rows.Clear();
                        // Topics are cleared before ClearAllLogTables runs, so it finds zero topic
                        // rows, leaves stateArray and ifRunArray empty and skips its row-0
                        // reselection. ParseXMLFile rebuilds them afterwards.
                        m_gridTopics.Rows.Clear();
                        ClearAllLogTables();
                        // Logged before m_projName is overwritten, so the message names the
                        // project being replaced.
                        Logger.Instance().LogEvent("Cancelled Project : " + m_projName);
                        EnableDisableUIButtons(true);
                        m_current_config = Path.Combine(Config.SATPVNProjectsPath, projForm.CurrentConfigName);
                        m_projName = projForm.ProjectName;
                        m_custName = projForm.CustomerName;
                        m_description = projForm.Description;
                        m_panelStatusText.Text = "Project created";

                        CMTables.InitializeCMTablesForConfig(m_current_config);

                        Logger.Instance().LogEvent("New project created : " + m_projName);
                        Logger.Instance().LogEvent("Selected Current Config : " + m_current_config);

                        if (!string.IsNullOrEmpty(projForm.InitialConfigName))
                        {
                            m_initial_Config = Path.Combine(Config.SATPVNProjectsPath, projForm.InitialConfigName);
                            CMTables.InitializeCMFollowupTablesForConfig(m_initial_Config);
                            RuleExecution.Instance.ExecuteFollowupAudit = true;
                            Logger.Instance().LogEvent("Selected Initial Config : " + m_initial_Config);
                        }

                        topicGridCellClicked = true;
                    }
                }
            }
            catch (Exception e)
            {
                WindowHelper.DisplayError(e.Message);
            }
        }


        /// <summary>
        /// Populate the Steps within the selected Rule
        /// Used in cell click event only
        /// </summary>
        protected void populateSteps(int topicIndex)
        {
            
            // Steps are read from SAT.xml in document order. Each row's State and Run? cells come
            // from the topic's slots in stateArray and ifRunArray, so progress and Run? choices
            // survive switching between topics.
            string selectedTopic = (string)m_gridTopics.Rows[topicIndex].Cells[COL_INDEX_RULES].Value;

            m_gridSteps.Rows.Clear();
            m_textDescription.Clear();

            var xmlSteps = xmlSAT.Elements(TAG_RULES)
                    .Elements(TAG_RULE)
                    .Where(elements => (string)elements.Attribute(ATTR_NAME) == selectedTopic)
                    .Elements(TAG_STEPS)
                    .Elements(TAG_STEP)
                    .Select(elements => elements)
                    .Select(cc => new
                    {
                        stepName = cc.Attribute(ATTR_NAME),
                        ifRun = cc.Attribute(ATTR_IF_RUN),
                    });
            // The start value is overwritten by the first Rows.Add, which returns the 0-based row
            // index used as the array slot.
            int iWS_Step_No = 1;

            foreach (var name in xmlSteps)
            {
                iWS_Step_No = m_gridSteps.Rows.Add();
                // The slot lookup assumes grid row i is XML step i; StepRun relies on the same
                // order through GetStepIndex.
                m_gridSteps.Rows[iWS_Step_No].Cells[COL_INDEX_STATE].Value = (stateArray[topicIndex] as int[])[iWS_Step_No];
                m_gridSteps.Rows[iWS_Step_No].Cells[COL_INDEX_STEPS].Value = (ifRunArray[topicIndex] as string[])[iWS_Step_No];
                m_gridSteps.Rows[iWS_Step_No].Cells[COL_INDEX_STEPS_DESC].Value = name.stepName.Value;

            }

            // pre-select first Step in step grid
            m_gridSteps.Rows[0].Selected = true;

            // Display descriptions and parameters
            DisplayDespAndParams(selectedTopic);
        }

        /// <summary>
        /// Brings the tab for strTopic to the front and repaints its grid. An unknown topic name,
        /// or ifUpdateUI set to false, changes nothing.
        /// </summary>
        public void updateLogDataGrids(string strTopic, bool ifUpdateUI)
        {
         if (ifUpdateUI)
            {
                if (strTopic == TOPIC_ADMIN)
                {
                    m_tabControlEventLog.SelectedTab = tabAdminLogin;
                    m_dataGridViewAdministrativeLogin.Refresh();
                }
                else if (strTopic == TOPIC_REM_ACC)
                {
                    m_tabControlEventLog.SelectedTab = tabRemoteAccess;
                    m_dataGridViewRemoteAccess.Refresh();
                }
                else if (strTopic == TOPIC_UNAUTH_OUTGOING)
                {
                    m_tabControlEventLog.SelectedTab = tabUnAuthOutgoingCalls;
                    m_dataGridViewUnauthorizedOutgoingCalls.Refresh();
                }
                else if (strTopic == TOPIC_RESTRICT_TERMINALS)
                {
                    m_tabControlEventLog.SelectedTab = tabRestrictedTerminals;
                    m_dataGridViewRestrictingTerminals.Refresh();
                }
                else if (strTopic == TOPIC_LIMIT_INCOMING)
                {
                    m_tabControlEventLog.SelectedTab = tabLimitIncomingCalls;
                    m_dataGridViewLimitIncomingCalls.Refresh();
                }
                else if (strTopic == TOPIC_LIMIT_OUTGOING)
                {
                    m_tabControlEventLog.SelectedTab = tabLimitOutgoingCalls;
                    m_dataGridViewLimitOutgoingCalls.Refresh();
                }
                else if (strTopic == TOPIC_LIMIT_CALLING)
                {
                    m_tabControlEventLog.SelectedTab = tabLimitCallingPermission;
                    m_dataGridViewLimitCallingPermissions.Refresh();
                }
                else if (strTopic == TOPIC_ADDTIONAL_SECURITY)
                {
                    m_tabControlEventLog.SelectedTab = tabAddSecurityMeasures;
                    m_dataGridViewAdditionalSecurity.Refresh();
                }
                else if (strTopic == TOPIC_VOICE_MSGG_PORTS)
                {
                    m_tabControlEventLog.SelectedTab = tabVoiceRecognitionPorts;
                    m_dataGridViewVoicePorts.Refresh();
                }
                else if (strTopic == TOPIC_CALL_MONITORING)
                {
                    m_tabControlEventLog.SelectedTab = tabMonitoringCalls;
                    m_dataGridViewMonitoringCalls.Refresh();
                }
            }
        }

        /// <summary>
        /// Resets an audit to its start: step states and Run? choices, topic State cells, every
        /// result table and grid, the report tables and the topic tabs, and finally rebinds the
        /// grids.
        /// </summary>
        protected void ClearAllLogTables()
        {
            // A little hack, required to change the tab  after
            // table clear.
            clearLogClicked = true;

            // To fix the Issue where we are not losing data. We are just
            // clearing the UI.

            m_dataGridViewEventLog.BringToFront();


            #region Rules - Steps

            // Create state array
            stateArray = null;
            // The arrays are rebuilt for the current topic rows with all states 0 and all Run?
            // slots "yes", so earlier progress and Run? choices are lost.
            stateArray = new ArrayList(m_gridTopics.Rows.Count);

            ifRunArray = null;
            ifRunArray = new ArrayList(m_gridTopics.Rows.Count);


            for (int i = 0; i < m_gridTopics.Rows.Count; i++)
            {
                stateArray.Add(new int[STATE_ARRAY_MAX]);
                ifRunArray.Add(new string[STATE_ARRAY_MAX]);

                for (int j = 0; j < (ifRunArray[i] as string[]).Length; j++)
                {
                    (ifRunArray[i] as string[])[j] = CB_VALUE_YES;
                }
            }

            // With no topic rows, as when CreateProject cleared them first, the reselection below
            // is skipped.
            if (m_gridTopics.Rows.Count > 0)
            {
              
               for (int i = 0; i < m_gridTopics.Rows.Count; i++)
                {
                    // Written as the string "0", the column's FalseValue.
                    m_gridTopics.Rows[i].Cells[COL_INDEX_STATE].Value = "0";
                }
                
                m_gridTopics.ClearSelection();
                m_gridTopics.Rows[0].Selected = true;
              
                m_gridSteps.ClearSelection();
                m_gridSteps.Rows.Clear();

                // pre-select first Step in step grid
                m_gridTopics.Rows[0].Selected = true;

                // Display descriptions and parameters
                string strIniTopic = m_gridTopics.Rows[0].Cells[COL_INDEX_RULES].Value.ToString();
                object o = new object();
                DataGridViewCellEventArgs e = null;
                e = new DataGridViewCellEventArgs(2, 0);

                m_gridTopics.CurrentCell = m_gridTopics.Rows[0].Cells[COL_INDEX_RULES];

                // Calling the click handler directly while clearLogClicked is true sets
                // topicGridCellClicked and reloads the steps grid for row 0 from the fresh arrays.
                // The handler does not read the sender or event args built above.
                m_gridTopics_CellClick(o, e);

                // Throws if the first topic has no steps.
                m_gridSteps.Rows[0].Selected = true;
                

            }

            #endregion

            #region Clear Summary, AdminLogin, RemAcc, UnAuth,

            // Each table is emptied and its grid unbound before Rows.Clear, because a DataGridView
            // does not allow Rows.Clear while it is bound to a data source.
            m_projectDataset.mSummary.Rows.Clear();
            m_dataGridViewSummary.DataSource = null;
            m_dataGridViewSummary.Rows.Clear();

            m_projectDataset.AdministrativeLogins.Rows.Clear();
            // Column 0 is the auto-increment id that GetLastIndex compares. Its seed and step are
            // set to -1 and then back to 1 once the table is empty.
            m_projectDataset.AdministrativeLogins.Columns[0].AutoIncrementSeed = -1;
            m_projectDataset.AdministrativeLogins.Columns[0].AutoIncrementStep = -1;
            m_projectDataset.AdministrativeLogins.Columns[0].AutoIncrementSeed = 1;
            m_projectDataset.AdministrativeLogins.Columns[0].AutoIncrementStep = 1;
            m_dataGridViewAdministrativeLogin.DataSource = null;
            m_dataGridViewAdministrativeLogin.Rows.Clear();

            m_projectDataset.RemoteAccess.Rows.Clear();
            m_projectDataset.RemoteAccess.Columns[0].AutoIncrementSeed = -1;
            m_projectDataset.RemoteAccess.Columns[0].AutoIncrementStep = -1;
            m_projectDataset.RemoteAccess.Columns[0].AutoIncrementSeed = 1;
            m_projectDataset.RemoteAccess.Columns[0].AutoIncrementStep = 1;
            m_dataGridViewRemoteAccess.DataSource = null;
            m_dataGridViewRemoteAccess.Rows.Clear();

            m_projectDataset.UnauthorizedOutgoing.Rows.Clear();
            m_projectDataset.UnauthorizedOutgoing.Columns[0].AutoIncrementSeed = -1;
            m_projectDataset.UnauthorizedOutgoing.Columns[0].AutoIncrementStep = -1;
            m_projectDataset.UnauthorizedOutgoing.Columns[0].AutoIncrementSeed = 1;
            m_projectDataset.UnauthorizedOutgoing.Columns[0].AutoIncrementStep = 1;
            m_dataGridViewUnauthorizedOutgoingCalls.DataSource = null;
            m_dataGridViewUnauthorizedOutgoingCalls.Rows.Clear();

            // RestrictingTerminals

            m_projectDataset.RestrictingTerminals.Rows.Clear();
            m_projectDataset.RestrictingTerminals.Columns[0].AutoIncrementSeed = -1;
            m_projectDataset.RestrictingTerminals.Columns[0].AutoIncrementStep = -1;
            m_projectDataset.RestrictingTerminals.Columns[0].AutoIncrementSeed = 1;
            m_projectDataset.RestrictingTerminals.Columns[0].AutoIncrementStep = 1;
            m_dataGridViewRestrictingTerminals.DataSource = null;
            m_dataGridViewRestrictingTerminals.Rows.Clear();
            // LimitIncoming

            m_projectDataset.LimitIncoming.Rows.Clear();
            m_projectDataset.LimitIncoming.Columns[0].AutoIncrementSeed = -1;
            m_projectDataset.LimitIncoming.Columns[0].AutoIncrementStep = -1;
            m_projectDataset.LimitIncoming.Columns[0].AutoIncrementSeed = 1;
            m_projectDataset.LimitIncoming.Columns[0].AutoIncrementStep = 1;
            m_dataGridViewLimitIncomingCalls.DataSource = null;
            m_dataGridViewLimitIncomingCalls.Rows.Clear();

            // LimitOutgoing

            m_projectDataset.LimitOutgoing.Rows.Clear();
            m_projectDataset.LimitOutgoing.Columns[0].AutoIncrementSeed = -1;
            m_projectDataset.LimitOutgoing.Columns[0].AutoIncrementStep = -1;
            m_projectDataset.LimitOutgoing.Columns[0].AutoIncrementSeed = 1;
            m_projectDataset.LimitOutgoing.Columns[0].AutoIncrementStep = 1;
            m_dataGridViewLimitOutgoingCalls.DataSource = null;
            m_dataGridViewLimitOutgoingCalls.Rows.Clear();

            // LimitCallingPermissions

            m_projectDataset.LimitCallingPermissions.Rows.Clear();
            m_projectDataset.LimitCallingPermissions.Columns[0].AutoIncrementSeed = -1;
            m_projectDataset.LimitCallingPermissions.Columns[0].AutoIncrementStep = -1;
            m_projectDataset.LimitCallingPermissions.Columns[0].AutoIncrementSeed = 1;
            m_projectDataset.LimitCallingPermissions.Columns[0].AutoIncrementStep = 1;
            m_dataGridViewLimitCallingPermissions.DataSource = null;
            m_dataGridViewLimitCallingPermissions.Rows.Clear();


            // AdditionalSecurity

            m_projectDataset.AdditionalSecurity.Rows.Clear();
            m_projectDataset.AdditionalSecurity.Columns[0].AutoIncrementSeed = -1;
            m_projectDataset.AdditionalSecurity.Columns[0].AutoIncrementStep = -1;
            m_projectDataset.AdditionalSecurity.Columns[0].AutoIncrementSeed = 1;
            m_projectDataset.AdditionalSecurity.Columns[0].AutoIncrementStep = 1;
            m_dataGridViewAdditionalSecurity.DataSource = null;
            m_dataGridViewAdditionalSecurity.Rows.Clear();

            // VoicePorts

            m_projectDataset.VoicePorts.Rows.Clear();
            m_projectDataset.VoicePorts.Columns[0].AutoIncrementSeed = -1;
            m_projectDataset.VoicePorts.Columns[0].AutoIncrementStep = -1;
            m_projectDataset.VoicePorts.Columns[0].AutoIncrementSeed = 1;
            m_projectDataset.VoicePorts.Columns[0].AutoIncrementStep = 1;
            m_dataGridViewVoicePorts.DataSource = null;
            m_dataGridViewVoicePorts.Rows.Clear();

            // MonitoringCalls

            m_projectDataset.MonitoringCalls.Rows.Clear();
            m_projectDataset.MonitoringCalls.Columns[0].AutoIncrementSeed = -1;
            m_projectDataset.MonitoringCalls.Columns[0].AutoIncrementStep = -1;
            m_projectDataset.MonitoringCalls.Columns[0].AutoIncrementSeed = 1;
            m_projectDataset.MonitoringCalls.Columns[0].AutoIncrementStep = 1;
            m_dataGridViewMonitoringCalls.DataSource = null;
            m_dataGridViewMonitoringCalls.Rows.Clear();
            #endregion

            #region ReportTables

            // Report tables and GenerateReport's generated flags are reset too, so a report made
            // after the clear holds no earlier results.
            CMTables.ReportData.ExecutiveSummary.Rows.Clear();
            CMTables.ReportData.AuditActions.Rows.Clear();
            CMTables.ReportData.SATBasicReportTable.Rows.Clear();
            CMTables.ReportData.StepRunState.Rows.Clear();
            GenerateReport.Instance.ResetReportGeneratedFlags();
            #endregion

            // Topic tabs are taken out again; the flags reset below let AddEventLogTabForTable add
            // each one back on its next run.
            m_tabControlEventLog.TabPages.Remove(tabAdminLogin);
            m_tabControlEventLog.TabPages.Remove(tabRemoteAccess);
            m_tabControlEventLog.TabPages.Remove(tabUnAuthOutgoingCalls);
            m_tabControlEventLog.TabPages.Remove(tabRestrictedTerminals);
            m_tabControlEventLog.TabPages.Remove(tabLimitIncomingCalls);
            m_tabControlEventLog.TabPages.Remove(tabLimitOutgoingCalls);
            m_tabControlEventLog.TabPages.Remove(tabLimitCallingPermission);
            m_tabControlEventLog.TabPages.Remove(tabAddSecurityMeasures);
            m_tabControlEventLog.TabPages.Remove(tabVoiceRecognitionPorts);
            m_tabControlEventLog.TabPages.Remove(tabMonitoringCalls);

            addTabAdministrativeLogins = true;
            addTabRemoteAccess = true;
            addTabUnAuthOutgoing = true;
            addTabRestrictedTerminals = true;
            addTabLimitIncomingCalls = true;
            addTabLimitOutgoingCalls = true;
            addTabLimitCallingPermission = true;
            addTabAdditionalSecurity = true;
            addTabVoiceRecPorts = true;
            addTabMonitoringCalls = true;

            // Rebinds every grid whose DataSource was set to null above.
            InitializeDataSourcesForLog();

        }
        /// <summary>
        /// Enable/Disable the UI buttons for Audit execution
        /// </summary>
        /// <param name="enable"></param>
        protected void EnableDisableUIButtons(bool enable)
        {
            // Covers menu items and toolbar buttons alike; EnableButtons later narrows the step
            // buttons to what the current step allows.
            m_mainAuditUncheckStep.Enabled = enable;
            m_mainAuditOverride.Enabled = enable;
            m_mainAuditRunStep.Enabled = enable;
            m_mainAuditRunAll.Enabled = enable;
            m_toolButtonRunNext.Enabled = enable;
            m_toolButtonRunAll.Enabled = enable;
            m_toolButtonOverride.Enabled = enable;
            m_toolButtonUncheckLast.Enabled = enable;
            m_toolButtonCancel.Enabled = enable;
            m_toolButtonClearEventLog.Enabled = enable;
            m_toolButtonExportToPDF.Enabled = enable;
            m_toolButtonExportToWord.Enabled = enable;
            m_toolButtonExportToExcel.Enabled = enable;
            m_toolButtonRunAllRules.Enabled = enable;
            m_mainToolsExportToExcel.Enabled = enable;
            m_MenuToolsPreviousReports.Enabled = enable;
            m_menuToolsClearEventLog.Enabled = enable;
        }


        /// <summary>
        /// Function to display descriptions and parameters
        /// </summary>
        protected void DisplayDespAndParams(string topic)
        { 
            // Matches the rule by name and takes its <description> element. A rule without one
            // yields null, and .Value below then throws.
            var descriptions = xmlSAT.Elements(TAG_RULES)
                          .Elements(TAG_RULE)
                        .Where(elements => (string)elements.Attribute(ATTR_NAME) == topic)
                        .Select(elements => elements.Element(TAG_DESCRIPTION))
                       .Select(elements => new{desc = elements});

            m_textDescription.Clear();
            // If several rules share the name, the last description wins, because each pass
            // overwrites Text.
            foreach (var desc in descriptions)
            {
                m_textDescription.Text = desc.desc.Value;
            }

            // Also refreshes the step buttons, so the steps grid needs a row at the current step
            // index and stateArray must already exist.
            EnableButtons();
        }

        /// <summary>
        /// For each topic, check if there is an event pertaining
        /// to the topic and add it to the event log viewer.
        /// if there are any, then only tabs are populated. Otherwise
        /// nothing is added to the Event Log.
        /// </summary>
        public void AddEventLogTabForTable(string topic, bool ifUpdateUI)
        {          
            // Adds at most one tab per call and returns right after it. With no clear pending, the
            // tab matching topic is added. After a clear followed by a topic click, both flags are
            // reset and the matching tab is added. After a clear with no click, the Administrative
            // Logins tab is added whatever the topic, and clearLogClicked stays set for RunStep.
            // New tabs go to the end of the strip, so tab order follows run order.
            if(ifUpdateUI)
            {
                if (clearLogClicked)
                {
                   if (topicGridCellClicked)
                    {
                        // Both flags are reset even when no tab ends up being added below.
                        clearLogClicked = false;
                        topicGridCellClicked = false;            
                       if (topic == TOPIC_ADMIN && addTabAdministrativeLogins)
                       {
                            m_tabControlEventLog.TabPages.Add(tabAdminLogin);
                            addTabAdministrativeLogins = false;
                            return;
                      }
                      if (topic == TOPIC_REM_ACC && addTabRemoteAccess)
                      {
                            m_tabControlEventLog.TabPages.Add(tabRemoteAccess);
                            addTabRemoteAccess = false;
                            return;
                      }
                      if (topic == TOPIC_UNAUTH_OUTGOING && addTabUnAuthOutgoing)
                      {
                            m_tabControlEventLog.TabPages.Add(tabUnAuthOutgoingCalls);
                            addTabUnAuthOutgoing = false;
                            return;
                      }
                      if (topic == TOPIC_RESTRICT_TERMINALS && addTabRestrictedTerminals)
                      {
                           m_tabControlEventLog.TabPages.Add(tabRestrictedTerminals);
                           addTabRestrictedTerminals = false;
                           return;
                      }
                      if (topic == TOPIC_LIMIT_INCOMING && addTabLimitIncomingCalls)
                      {
                           m_tabControlEventLog.TabPages.Add(tabLimitIncomingCalls);
                           addTabLimitIncomingCalls = false;
                           return;
                      }
                      if (topic == TOPIC_LIMIT_OUTGOING && addTabLimitOutgoingCalls)
                      {
                           m_tabControlEventLog.TabPages.Add(tabLimitOutgoingCalls);
                           addTabLimitOutgoingCalls = false;
                           return;
                      }
                      if (topic == TOPIC_LIMIT_CALLING && addTabLimitCallingPermission)
                      {
                           m_tabControlEventLog.TabPages.Add(tabLimitCallingPermission);
                           addTabLimitCallingPermission = false;
                           return;
                      }
                      if (topic == TOPIC_ADDTIONAL_SECURITY && addTabAdditionalSecurity)
                      {
                          m_tabControlEventLog.TabPages.Add(tabAddSecurityMeasures);
                          addTabAdditionalSecurity = false;
                          return;
                      }
                      if (topic == TOPIC_VOICE_MSGG_PORTS && addTabVoiceRecPorts)
                      {
                            m_tabControlEventLog.TabPages.Add(tabVoiceRecognitionPorts);
                            addTabVoiceRecPorts = false;
                            return;
                       }
                       if (topic == TOPIC_CALL_MONITORING && addTabMonitoringCalls)
                       {
                            m_tabControlEventLog.TabPages.Add(tabMonitoringCalls);
                            addTabMonitoringCalls = false;
                            return;
                        }
                    }
                    else
                    {
                        // Adds the Administrative Logins tab regardless of topic; RunStep then
                        // writes that topic name into the current topic row.
                        if (addTabAdministrativeLogins)
                        {
                            m_tabControlEventLog.TabPages.Add(tabAdminLogin);
                            addTabAdministrativeLogins = false;
                            return;
                        }
                    }
                }
                else
                {
                    // Normal path: each topic's tab is added once, and its flag then stays false
                    // until ClearAllLogTables.
                    if (topic == TOPIC_ADMIN && addTabAdministrativeLogins)
                    {
                        m_tabControlEventLog.TabPages.Add(tabAdminLogin);
                        addTabAdministrativeLogins = false;
                        return;
                    }
                    if (topic == TOPIC_REM_ACC && addTabRemoteAccess)
                    {
                        m_tabControlEventLog.TabPages.Add(tabRemoteAccess);
                        addTabRemoteAccess = false;
                        return;
                    }
                    if (topic == TOPIC_UNAUTH_OUTGOING && addTabUnAuthOutgoing)
                    {
                        m_tabControlEventLog.TabPages.Add(tabUnAuthOutgoingCalls);
                        addTabUnAuthOutgoing = false;
                        return;
                    }
                    if (topic == TOPIC_RESTRICT_TERMINALS && addTabRestrictedTerminals)
                    {
                        m_tabControlEventLog.TabPages.Add(tabRestrictedTerminals);
                        addTabRestrictedTerminals = false;
                        return;
                    }
                    if (topic == TOPIC_LIMIT_INCOMING && addTabLimitIncomingCalls)
                    {
                        m_tabControlEventLog.TabPages.Add(tabLimitIncomingCalls);
                        addTabLimitIncomingCalls = false;
                        return;
                    }
                    if (topic == TOPIC_LIMIT_OUTGOING && addTabLimitOutgoingCalls)
                    {
                        m_tabControlEventLog.TabPages.Add(tabLimitOutgoingCalls);
                        addTabLimitOutgoingCalls = false;
                        return;
                    }
                    if (topic == TOPIC_LIMIT_CALLING && addTabLimitCallingPermission)
                    {
                        m_tabControlEventLog.TabPages.Add(tabLimitCallingPermission);
                        addTabLimitCallingPermission = false;
                        return;
                    }
                    if (topic == TOPIC_ADDTIONAL_SECURITY && addTabAdditionalSecurity)
                    {
                        m_tabControlEventLog.TabPages.Add(tabAddSecurityMeasures);
                        addTabAdditionalSecurity = false;
                        return;
                    }
                    if (topic == TOPIC_VOICE_MSGG_PORTS && addTabVoiceRecPorts)
                    {
                        m_tabControlEventLog.TabPages.Add(tabVoiceRecognitionPorts);
                        addTabVoiceRecPorts = false;
                        return;
                    }
                    if (topic == TOPIC_CALL_MONITORING && addTabMonitoringCalls)
                    {
                        m_tabControlEventLog.TabPages.Add(tabMonitoringCalls);
                        addTabMonitoringCalls = false; 
                    }
                }
            }
        }

        /// <summary>
        /// The event log grid is always rebound; the others are rebound only when ClearAllLogTables
        /// left their DataSource null, so grids that are still bound are left alone. Run,
        /// RunAllRules and each report export call this first.
        /// </summary>
        protected void InitializeDataSourcesForLog()
        {
            m_dataGridViewEventLog.DataSource = m_projectDataset.EventLog;

            if (m_dataGridViewSummary.DataSource == null)
            {
                m_dataGridViewSummary.DataSource = m_projectDataset.mSummary;
            }
            if (m_dataGridViewAdministrativeLogin.DataSource == null)
            {
                m_dataGridViewAdministrativeLogin.DataSource = m_projectDataset.AdministrativeLogins;
            }
            if (m_dataGridViewRemoteAccess.DataSource == null)
            {
                m_dataGridViewRemoteAccess.DataSource = m_projectDataset.RemoteAccess;
            }
            if (m_dataGridViewUnauthorizedOutgoingCalls.DataSource == null)
            {
                m_dataGridViewUnauthorizedOutgoingCalls.DataSource = m_projectDataset.UnauthorizedOutgoing;
            }
            if (m_dataGridViewRestrictingTerminals.DataSource == null)
            {
                m_dataGridViewRestrictingTerminals.DataSource = m_projectDataset.RestrictingTerminals;
            }
            if (m_dataGridViewLimitIncomingCalls.DataSource == null)
            {
                m_dataGridViewLimitIncomingCalls.DataSource = m_projectDataset.LimitIncoming;
            }
            if (m_dataGridViewLimitOutgoingCalls.DataSource == null)
            {
                m_dataGridViewLimitOutgoingCalls.DataSource = m_projectDataset.LimitOutgoing;
            }
            if (m_dataGridViewLimitCallingPermissions.DataSource == null)
            {
                m_dataGridViewLimitCallingPermissions.DataSource = m_projectDataset.LimitCallingPermissions;
            }
            if (m_dataGridViewAdditionalSecurity.DataSource == null)
            {
                m_dataGridViewAdditionalSecurity.DataSource = m_projectDataset.AdditionalSecurity;
            }
            if (m_dataGridViewVoicePorts.DataSource == null)
            {
                m_dataGridViewVoicePorts.DataSource = m_projectDataset.VoicePorts;
            }
            if (m_dataGridViewMonitoringCalls.DataSource == null)
            {
                m_dataGridViewMonitoringCalls.DataSource = m_projectDataset.MonitoringCalls;
            }


        }

        /// <summary>
        /// Colors a row by the text in column 1. Info and any unlisted value give black on white,
        /// Warning and Highlight a lemon background, Recommendation and Recommended light cyan, and
        /// Error white on orange red. The lemon and cyan cases set only the back color and keep the
        /// row's fore color. A null in column 1 throws on ToString.
        /// </summary>
        protected void paintRow(DataGridViewRow row)
        {
            if (row.Cells[1].Value.ToString() == "Info")
            {
                row.DefaultCellStyle.BackColor = Color.White;
                row.DefaultCellStyle.ForeColor = Color.Black;
            }
            else if (row.Cells[1].Value.ToString() == "Warning"
                || row.Cells[1].Value.ToString() == "Highlight")
            {
                row.DefaultCellStyle.BackColor = Color.LemonChiffon;
            }
            else if (row.Cells[1].Value.ToString() == "Recommendation" ||
                row.Cells[1].Value.ToString() == "Recommended")
            {
                row.DefaultCellStyle.BackColor = Color.LightCyan;
            }
            else if (row.Cells[1].Value.ToString() == "Error")
            {
                row.DefaultCellStyle.BackColor = Color.OrangeRed;
                row.DefaultCellStyle.ForeColor = Color.White;
            }
            else
            {
                row.DefaultCellStyle.BackColor = Color.White;
                row.DefaultCellStyle.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Runs either the current step (allAutomated false) or every pending step of the current
        /// topic, then reports the outcome in a message box. The pending list from GetRunAllSteps
        /// has one slot per step, with empty strings for steps that are done or unchecked.
        /// </summary>
        protected void Run(bool allAutomated, bool overrideExecution)
        {
            Cursor.Current = Cursors.WaitCursor;

            InitializeDataSourcesForLog();
            // Adds the topic's tab before any step runs; after a clear with no topic click, this
            // is the Administrative Logins tab instead.
            AddEventLogTabForTable(this.CurrentTopic, true);

            string[] steps = GetRunAllSteps(this.CurrentTopic);
            // Resets GenerateReport's generated flags before the run, as ClearAllLogTables and
            // RunAllRules also do.
            GenerateReport.Instance.ResetReportGeneratedFlags();

            int stepCount = 0;

            SATSuccess success;
            // overrideExecution is only passed on to RunStep, and every caller in this class
            // passes false.
            if (allAutomated)
              { success = RunAllAutomated(CurrentTopic, steps, true, out stepCount); }
              else
              { success = RunStep(overrideExecution, CurrentStepIndex, true); }

            // NoRecords, StepNotSelected, Cancel and SuccessWithReallySecure each get their own
            // message. Every other result, such as Success, Failure or Unknown, is shown as
            // completed with security risks.
            if (success == SATSuccess.NoRecords)
            {
                WindowHelper.DisplayError("No Records present in the selected config.\n Please pull the latest configuration using ProVision ");
            }
            else if (success == SATSuccess.StepNotSelected)
            {
                WindowHelper.DisplayInfo("Step not selected or already run.\n Select step by checking the 'Run?' column or use 'UncheckStep' button to run the step again");
            }
            else if (success == SATSuccess.Cancel)
            {
                WindowHelper.DisplayWarning("You have cancelled the execution. \n Some steps have not been run.");
            }
            else if (success == SATSuccess.SuccessWithReallySecure)
            {
                if (allAutomated)
                {
                    WindowHelper.DisplayInfo( String.Format("Congratulations! \n Successfully completed all steps for {0}. \n Number of steps Executed: {1}", CurrentTopic, stepCount.ToString()));
                }
                else
                {
                    WindowHelper.DisplayInfo(String.Format("Congratulations! \n Successfully completed step {0} \n for {1}.",
                        (string)m_gridSteps.Rows[CurrentStepIndex].Cells[COL_INDEX_STEPS_DESC].Value, CurrentTopic));
                }
            }
            else
            {
                if (allAutomated)
                {
                    WindowHelper.DisplayWarning(
                        "Audit for '{0}' completed with some security risks. Please check the '{0}' tab of event log for details. \n Number of steps Executed: " + stepCount.ToString(), CurrentTopic);
                }
                else
                {
                    WindowHelper.DisplayWarning(
                        "Audit for '{0}' completed with some security risks. Please check the '{1}' tab of event log for details.",
                        (string)m_gridSteps.Rows[CurrentStepIndex].Cells[COL_INDEX_STEPS_DESC].Value, this.CurrentTopic);
                }
            }

            // Only a single-step run moves on to the next step; a topic run leaves the selection
            // where it was.
            if (!allAutomated)
            {
                SelectNextStep();
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Collects every topic name and its pending steps, runs them all in one modal
        /// ProcessingDialog, then shows one message based on RuleExecution's overall result and
        /// step count. An exception becomes SATSuccess.Unknown and is shown as a warning.
        /// </summary>
        protected SATSuccess RunAllRules()
        {
            InitializeDataSourcesForLog();
            SATSuccess overallState = SATSuccess.Success;
            // Clears any stop request left from an earlier cancel before the batch starts.
            RuleExecution.Instance.StopExecution = false;
            RuleExecution.Instance.ExecutionStopped = false;

            string[] topics = new string[m_gridTopics.Rows.Count];
            string[][] steps = new string[m_gridTopics.Rows.Count][];

            int i = 0;
            int stepCount = 0;

            // topics[i] and steps[i] stay paired by topic row, and steps[i] follows
            // GetRunAllSteps' empty-string convention.
            foreach (DataGridViewRow row in m_gridTopics.Rows)
            {
                topics[i] = (string)row.Cells[COL_INDEX_RULES].Value;
                steps[i] = GetRunAllSteps(topics[i]);
                i++;
            }

            try
            {
                GenerateReport.Instance.ResetReportGeneratedFlags();
                ProcessingDialog procDlg = new ProcessingDialog("Run All Rules", topics, steps);
                procDlg.ShowDialog();

                // The overall result and step count are read from RuleExecution after the modal
                // dialog closes.
                overallState = RuleExecution.Instance.GetOverallSuccess(out stepCount);

                if (overallState == SATSuccess.Cancel)
                {
                    Logger.Instance().LogEvent("", "All audit execution cancelled");
                    WindowHelper.DisplayWarning("You have cancelled the execution. \n Some steps have not been run.");
                }
                else
                {
                    Logger.Instance().LogEvent("", "All audit execution completed");

                    if (overallState == SATSuccess.SuccessWithReallySecure)
                    { WindowHelper.DisplayInfo(String.Format("Congratulations! \n Audit completed for {0}. \n Number of steps Executed: {1}", m_current_config, stepCount.ToString())); }
                    else if (overallState == SATSuccess.Failure)
                    { WindowHelper.DisplayWarning("All audit execution not completed successfully!\n Number of steps Executed: " + stepCount.ToString() + "\n Please check the event log for details."); }
                    else
                    {
                        // Reached for results other than Cancel, SuccessWithReallySecure and
                        // Failure. Only then is a NoRecords outcome reported; otherwise no message
                        // is shown.
                        if (RuleExecution.Instance.HasSuccess(SATSuccess.NoRecords))
                        { WindowHelper.DisplayError("No Records present in the selected config. \n Please pull the latest configuration using ProVision "); }
                    }
                }
            }
            catch (Exception)
            {
                overallState = SATSuccess.Unknown;
                Logger.Instance().LogEvent("", "All audit execution not completed successfully. See logs for more details.");
                WindowHelper.DisplayWarning("All Audit execution not completed successfully!\n Please check the event log for details.");
            }

            // Refreshes the step buttons for the current step once the batch is over.
            EnableButtons();
            return overallState;
        }

        /// <summary>
        /// Wraps one topic and its pending steps as one-element arrays for ProcessingDialog, then
        /// reads RuleExecution's overall result and the number of steps executed.
        /// </summary>
        protected SATSuccess RunAllAutomated(string sTopic, string[] steps, bool ifUpdateUI, out int stepCount)
        {
            SATSuccess overallState = SATSuccess.SuccessWithReallySecure;
            stepCount = 0;
            try
            {
                // With ifUpdateUI false, the tab and refresh calls change nothing; Run always
                // passes true.
                AddEventLogTabForTable(sTopic, ifUpdateUI);

                Logger.Instance().LogEvent(sTopic, "Run All steps for Topic");
                updateLogDataGrids(sTopic, ifUpdateUI);
                string[] topic = new string[1];
                string[][] allSteps = new string[1][];

                topic[0] = sTopic;
                allSteps[0] = steps;
                ProcessingDialog procDlg = new ProcessingDialog(sTopic, topic, allSteps);
                // ShowDialog is modal, so the code below runs only once the dialog closes.
                procDlg.ShowDialog();

                overallState = RuleExecution.Instance.GetOverallSuccess(out stepCount);

                // The topic is marked completed whatever the outcome, even after a cancel. The
                // EnableButtons call that each caller of Run makes afterwards recomputes this cell
                // from stateArray.
                m_gridTopics.CurrentRow.Cells[COL_INDEX_STATE].Value = STATE_TOPIC_COMPLETED;

                if (overallState == SATSuccess.Cancel)
                {
                    Logger.Instance().LogEvent(sTopic, "Steps execution cancelled");
                }
                else
                {
                    Logger.Instance().LogEvent(sTopic, "Steps execution completed");
                }
                updateLogDataGrids(sTopic, ifUpdateUI);
            }
            catch (Exception)
            {
                // Any exception from the dialog or the log refresh turns the result into Unknown.
                overallState = SATSuccess.Unknown;
                Logger.Instance().LogEvent(sTopic, "Steps execution not completed successfully. See logs for more details.");
                updateLogDataGrids(sTopic, ifUpdateUI);
            }

           
            return overallState;
        }

        protected SATSuccess RunStep(bool overrideExecution, int rowIndex, bool ifUpdateUI)
        {
            // if Clear Log clicked for one of the Rules,
            // and somewhere in middle when user starts lazy running on some other topic
            // 'CurrentTopic' index does not change, thats when run step fails.
            // We are making sure we have right topic here.
            if (clearLogClicked && !topicGridCellClicked)
            {
                // Writes the Administrative Logins name into the current topic row, so
                // CurrentTopic reads that name from here on. This matches the tab that
                // AddEventLogTabForTable adds after a clear with no topic click.
                m_gridTopics.CurrentRow.Cells[COL_INDEX_RULES].Value = TOPIC_ADMIN;
                addTabAdministrativeLogins = false;
                clearLogClicked = false;
            }

            // Stays Unknown only when an exception is thrown; every other path sets it.
            SATSuccess state = SATSuccess.Unknown;
            string TestStepName = null;



            try
            {
                int Step__Index = rowIndex;

                string sStepTemp = (string)m_gridSteps.Rows[Step__Index].Cells[COL_INDEX_STEPS_DESC].Value;
                TestStepName = sStepTemp;

                // A step runs only when override is off, its Run? box shows checked and its state
                // is still 0. EditedFormattedValue is read so that a checkbox click not yet
                // committed still counts. Mono gives a box not yet clicked as its value ("yes").
                object run = m_gridSteps.Rows[rowIndex].Cells[COL_INDEX_STEPS].EditedFormattedValue;
                // The (int) cast needs an int in the State cell; every writer of that cell in this
                // class stores 0, 1 or 2 as an int. The == between object-typed values compares
                // references.
                if ((overrideExecution == false)
                    && (run is bool ? (bool)run : run == mColStepRun.TrueValue)
                    && ((int)m_gridSteps.Rows[rowIndex].Cells[COL_INDEX_STATE].Value == 0))
                {
                    updateLogDataGrids(this.CurrentTopic, ifUpdateUI);

                    // Returns the step's outcome to this method, which records it below.
                    state = RuleExecution.Instance.RunStep(this.CurrentTopic, sStepTemp);

                    // To prevent lazy audit from (by default) flagging all steps 'completed' after running a step.
                    if (state == SATSuccess.SuccessWithReallySecure)
                    {
                        m_gridSteps.Rows[rowIndex].Cells[COL_INDEX_STATE].Value = 1;
                        (stateArray[CurrentTopicIndex] as int[])[rowIndex] = 1;
                        updateLogDataGrids(this.CurrentTopic, ifUpdateUI);
                    }
                    else
                        if (state == SATSuccess.NoRecords)
                    {
                        // Every outcome other than SuccessWithReallySecure stores 2. A 2 is
                        // non-zero, so the topic-complete check counts the step as processed and
                        // it stays locked like a pass until UncheckLast or ClearAllLogTables
                        // resets it.
                        m_gridSteps.Rows[rowIndex].Cells[COL_INDEX_STATE].Value = 2;
                        (stateArray[CurrentTopicIndex] as int[])[rowIndex] = 2;
                        updateLogDataGrids(this.CurrentTopic, ifUpdateUI);
                    }
                    else
                        if (state == SATSuccess.ConfigFileNotFound)
                    {
                        m_gridSteps.Rows[rowIndex].Cells[COL_INDEX_STATE].Value = 2;
                        (stateArray[CurrentTopicIndex] as int[])[rowIndex] = 2;
                        updateLogDataGrids(this.CurrentTopic, ifUpdateUI);
                    }
                    else
                    {
                        m_gridSteps.Rows[rowIndex].Cells[COL_INDEX_STATE].Value = 2;
                        (stateArray[CurrentTopicIndex] as int[])[rowIndex] = 2;
                        updateLogDataGrids(this.CurrentTopic, ifUpdateUI);
                    }
                }
                else
                {
                    Logger.Instance().LogEvent(SATSeverity.Information, CurrentTopic, sStepTemp, "Step not selected or already run. Select step by checking the 'Run?' column or use 'UncheckStep' button to run the step again");
                    // A skipped step keeps its state and returns StepNotSelected, which Run turns
                    // into an info message.
                    state = SATSuccess.StepNotSelected;
                    updateLogDataGrids(this.CurrentTopic, ifUpdateUI);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged against the step, with an empty name if it was never read,
                // and return Unknown with the step state unchanged.
                Logger.Instance().LogEvent(SATSeverity.Failure, CurrentTopic, (String.IsNullOrEmpty(TestStepName) ? "" : TestStepName),
                    ex.Message);
                state = SATSuccess.Unknown;
            }   

            // Check for topic complete flag
            Boolean bIfAllStepsProcessed = true;
            // Walks the steps grid rows and stops at the first slot still 0. Example: slots {1, 2,
            // 1} mark the topic completed; {1, 0, 2} do not.
            for (int i1 = 0; i1 < m_gridSteps.RowCount; i1++)
              
            {
                if ((stateArray[CurrentTopicIndex] as int[])[i1] == 0)
                {
                    bIfAllStepsProcessed = false;
                    break;
                }
            }

            
            if (bIfAllStepsProcessed)
            {
                // Writes the int STATE_TOPIC_COMPLETED; EnableButtons later replaces it with the
                // column's TrueValue or FalseValue string.
                m_gridTopics.CurrentRow.Cells[COL_INDEX_STATE].Value = STATE_TOPIC_COMPLETED;
            }
            
            return state;
        }

        /// <summary>
        /// Moves the current cell one row down unless it is already on the last step, then
        /// refreshes the buttons for that row. i is computed before the move from the old
        /// CurrentStepIndex, so it names the row being moved to.
        /// </summary>
        protected void SelectNextStep()
        {
            Nullable<int> i = -1;

            if (this.CurrentStepIndex < (m_gridSteps.Rows.Count - 1) && (m_gridSteps.Rows.Count > 0))
            {
                i = this.CurrentStepIndex + 1;
                if (m_gridSteps.CurrentRow != null)
                {
                    // Math.Min keeps the target inside the grid, and the current cell's column is
                    // kept.
                    m_gridSteps.CurrentCell = m_gridSteps.Rows[Math.Min(m_gridSteps.CurrentRow.Index + 1, m_gridSteps.Rows.Count - 1)].Cells[m_gridSteps.CurrentCell.ColumnIndex];
                }
                else
                {
                    m_gridSteps.Rows[(int)i].Selected = true;
                    m_gridSteps.Rows[(int)i].Cells[0].Selected = true;
                }
            }

            if (i != -1)
            {
                // Passes the negated Run? comparison for the new row. EnableButtons stores it in
                // that step's ifRunArray slot, and the EnableButtons() call that follows in every
                // caller's handler writes the slot again from the cell.
                bool bRun = !(m_gridSteps.Rows[(int)i].Cells[COL_INDEX_STEPS].Value == mColStepRun.TrueValue);
                EnableButtons(bRun, (int)i, this.CurrentTopicIndex);
            }
        }

        /// <summary>
        /// Sets the current step's state back to 0 in the grid and in stateArray so it can run
        /// again. It also deletes the step's rows from the executive summary and step-run-state
        /// report tables and logs the action. The Run? choice is left as it was.
        /// </summary>
        protected void UncheckLast()
        {
            //unchecking the step state and step run checkboxes
            string sStepName = m_gridSteps.Rows[CurrentStepIndex].Cells[COL_INDEX_STEPS_DESC].Value.ToString();

            //UnCheck the state checkboxes
            m_gridSteps.Rows[CurrentStepIndex].Cells[COL_INDEX_STATE].Value = 0;
            (stateArray[CurrentTopicIndex] as int[])[CurrentStepIndex] = 0;

            DeleteExecutiveSummaryRow(sStepName);
            DeleteStepRunStateRow(sStepName);

            Logger.Instance().LogEvent(SATSeverity.Information, m_gridTopics.CurrentRow.Cells[COL_INDEX_RULES].Value.ToString(),
            m_gridSteps.Rows[CurrentStepIndex].Cells[COL_INDEX_STEPS_DESC].Value.ToString(), "Step is unchecked.");

            updateLogDataGrids(m_gridTopics.CurrentRow.Cells[COL_INDEX_RULES].Value.ToString(), true);
        }

        /// <summary>
        /// Override() will consider the current step to be completed
        /// </summary>
        protected void Override()
        {
            // State 1 without running the step: Run All, the topic-complete check and
            // GetRunAllSteps all treat it as done until UncheckLast or ClearAllLogTables resets
            // it.
            m_gridSteps.Rows[CurrentStepIndex].Cells[COL_INDEX_STATE].Value = 1;
            (stateArray[CurrentTopicIndex] as int[])[CurrentStepIndex] = 1;

            AddEventLogTabForTable(this.CurrentTopic, true);

            updateLogDataGrids(m_gridTopics.CurrentRow.Cells[COL_INDEX_RULES].Value.ToString(), true);

            Logger.Instance().LogEvent(SATSeverity.Information,m_gridTopics.CurrentRow.Cells[COL_INDEX_RULES].Value.ToString(),
            m_gridSteps.Rows[CurrentStepIndex].Cells[COL_INDEX_STEPS_DESC].Value.ToString(), "Step is overridden.");
            SelectNextStep();
        }

        /// <summary>
        /// Reads the Run? cell of the current step row; throws when the steps grid is empty. == on
        /// two object-typed values compares references, not text.
        /// </summary>
        protected void EnableButtons()
        {
            bool bRun = m_gridSteps.Rows[CurrentStepIndex].Cells[COL_INDEX_STEPS].Value == mColStepRun.TrueValue;
            EnableButtons(bRun, CurrentStepIndex, CurrentTopicIndex);
        }


        /// <summary>
        /// Stores bRun as the step's ifRunArray value and sets the step buttons. Run Step needs an
        /// unlocked (state 0) and checked step, Override needs an unlocked one, and Uncheck needs a
        /// locked one. Run All is enabled while any step of the topic has state 0. Example: states
        /// {1, 0, 2}, with step 1 current and checked, enable Run Step, Override and Run All and
        /// leave Uncheck disabled.
        /// </summary>
        protected void EnableButtons(bool bRun, int iIndex, int topicIndex)
        {
            // Any non-zero state, 1 or 2, locks the step.
            bool locked = (int)m_gridSteps.Rows[iIndex].Cells[COL_INDEX_STATE].Value != 0 ;
            bool run = bRun;


            // To avoid the Run All issue over written by Current Step
            // Run or Not info stored in 2d array
            (ifRunArray[topicIndex] as string[])[iIndex] = run ? (string)mColStepRun.TrueValue : (string)mColStepRun.FalseValue;



            m_toolButtonRunNext.Enabled = m_mainAuditRunStep.Enabled = !locked && run;
            m_toolButtonOverride.Enabled = m_mainAuditOverride.Enabled = !locked;
            m_toolButtonUncheckLast.Enabled = m_mainAuditUncheckStep.Enabled = locked;

            // enable Run All button if there are any steps left to be run
            bool bHasIncompleteSteps = false;

            // The step count comes from RuleExecution rather than from the steps grid.
            int iStepCount = RuleExecution.Instance.GetStepCount(m_gridTopics.Rows[topicIndex].Cells[COL_INDEX_RULES].Value.ToString());
            for (int i = 0; i < iStepCount; i++)
            {
                run = (stateArray[topicIndex] as int[])[i] == 0;
                if (run)
                {
                    bHasIncompleteSteps = true;
                    break;
                }
            }

            // The topic's State cell, set right after this, shows TrueValue only when no step is
            // left at 0.
            m_toolButtonRunAll.Enabled = m_mainAuditRunAll.Enabled = bHasIncompleteSteps;

            // update topic state
            m_gridTopics.Rows[topicIndex].Cells[COL_INDEX_STATE].Value = !bHasIncompleteSteps ? mColState.TrueValue : mColState.FalseValue;

            // enable/disable the runAll button
            bool hasNextTopic = false;

            foreach (DataGridViewRow row in m_gridTopics.Rows)
            {
                // Reference comparison against the TrueValue object. A cell holding the int 1
                // written by RunStep or RunAllAutomated does not count as done here, while the
                // TrueValue string set by TopicRun or by this method does.
                if (row.Cells[COL_INDEX_STATE].Value != mColState.TrueValue)
                {
                    hasNextTopic = true;
                    break;
                }
            }

            m_toolButtonRunAllRules.Enabled = hasNextTopic;
        }

        /// <summary>
        /// Builds a topic's pending-step list with one slot per step in SAT.xml order: the step
        /// name when its state is 0 and its Run? slot is "yes", otherwise an empty string. Example:
        /// states {1, 0, 0} with Run? {yes, no, yes} give {"", "", third step's name}.
        /// </summary>
        protected string[] GetRunAllSteps(string sTopic)
        {
            string[] stepsToRun = new string[RuleExecution.Instance.GetStepCount(sTopic)];
            // A topic not found in the grid gives -1, and the stateArray lookup below then throws.
            int topicIndex = GetTopicIndex(sTopic);
            int i = 0;
            var xmlSteps = xmlSAT.Elements(TAG_RULES)
                .Elements(TAG_RULE)
                .Where(elements => (string)elements.Attribute(ATTR_NAME) == sTopic)
                .Elements(TAG_STEPS)
                .Elements(TAG_STEP)
                .Select(elements => elements)
                .Select(cc => new
                {
                    stepName = cc.Attribute(ATTR_NAME)  
                });

            // ElementAt re-runs the deferred query on every call, and SAT.xml must list at least
            // as many steps as GetStepCount reports.
            for (int j = 0; j < RuleExecution.Instance.GetStepCount(sTopic); j++)
            {
                bool locked = (stateArray[topicIndex] as int[])[j] != 0;
                bool run = (ifRunArray[topicIndex] as string[])[j] == (string)mColStepRun.TrueValue;

                if (!locked && run)
                {
                    stepsToRun[i] = xmlSteps.ElementAt(j).stepName.Value;
                }
                else
                {
                    stepsToRun[i] = string.Empty;
                }
                i++;
            }

            return stepsToRun;
        }

        /// <summary>
        /// Row index of the first topic whose Rules cell equals sTopic, or -1 when none does.
        /// </summary>
        private int GetTopicIndex(string sTopic)
        {
            foreach (DataGridViewRow row in m_gridTopics.Rows)
            {
                if ((string)row.Cells[COL_INDEX_RULES].Value == sTopic)
                {
                    return row.
                        Index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Position of sStep among the topic's steps in SAT.xml order, or -1. It equals the steps
        /// grid row because populateSteps fills the rows in that order.
        /// </summary>
        private int GetStepIndex(string sTopic, string sStep)
        {
            var xmlSteps = xmlSAT.Elements(TAG_RULES)
                .Elements(TAG_RULE)
                .Where(elements => (string)elements.Attribute(ATTR_NAME) == sTopic)
                .Elements(TAG_STEPS)
                .Elements(TAG_STEP)
                .Select(elements => elements)
                .Select(cc => new
                {
                    stepName = cc.Attribute(ATTR_NAME)
                });
            for (int i = 0; i < RuleExecution.Instance.GetStepCount(sTopic); i++)
            {
                if (xmlSteps.ElementAt(i).stepName.Value == sStep)
                {
                    return i; 
                }
            }

            return -1; 
        }


        #endregion

        #region SAT form event handlers

        /// <summary>
        /// Sizes the result grids' columns to their contents once the form loads; the summary grid
        /// is not in this list.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // default column sizes to cell contents size
            m_dataGridViewEventLog.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGridViewAdministrativeLogin.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGridViewRemoteAccess.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGridViewUnauthorizedOutgoingCalls.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGridViewRestrictingTerminals.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGridViewLimitIncomingCalls.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGridViewLimitOutgoingCalls.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGridViewLimitCallingPermissions.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGridViewAdditionalSecurity.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGridViewVoicePorts.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGridViewMonitoringCalls.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

        }
        #endregion
        #region protected and public variables

        protected RegistryKey GetRegKey
        {
            get { return Config.SATRegKey; }
        }

        protected string ToolAction
        {
            get { return "security audit"; }
        }

        protected string ProjectsPath
        {
            get { return Config.SATProjectsPath; }
        }

        protected string AbbreviatedToolName
        {
            get { return "SAT"; }
        }

        protected string HelpPath
        {
            get { return Config.SATHelpPath; }
        }

        protected string HelpMainTopic
        {
            get { return Config.SATMainTopic; }
        }

        protected string HelpMainSection
        {
            get { return Config.SATMainSection; }
        }

        protected string FullToolName
        {
            get { return "Security Audit Tool"; }
        }

        /// <summary>
        /// True when the topics panel is docked left. Setting it docks the panel left or right and
        /// moves the splitter with it, which swaps the two panes.
        /// </summary>
        private bool m_topicsOnLeft
        {
            get
            {
                return m_panelTopics.Dock == DockStyle.Left;
            }
            set
            {
                m_panelTopics.Dock = value ? DockStyle.Left : DockStyle.Right;
                m_splitterSteps.Dock = m_panelTopics.Dock;
            }
        }
        

        #endregion


        /// <summary>
        /// Records a topic click made after a clear, then reloads the steps grid for the current
        /// topic row. The event args are not read, which lets ClearAllLogTables call this handler
        /// directly.
        /// </summary>
        private void m_gridTopics_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (clearLogClicked)
            {
                topicGridCellClicked = true;
            }

            if (m_gridTopics.Rows.Count != 0)
            {
                int iTopicIndex = this.CurrentTopicIndex;
                populateSteps(iTopicIndex);
            }
        }

        private void m_gridSteps_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (m_gridSteps.Rows.Count != 0)
            {
                // Refreshes the step buttons for the row that is now current.
                EnableButtons();
            }
        }

        private void m_fileMenuNew_Click(object sender, EventArgs e)
        {
             CreateProject();
             // ParseXMLFile runs only when parseXMLRules is still set and a config path exists, so
             // a cancelled first dialog builds nothing.
             if (parseXMLRules && !m_current_config.Equals(""))
             {
                 ParseXMLFile();
             }
        }

        private void m_fileMenuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void m_mainHelpContents_Click(object sender, EventArgs e)
        {
            // Help opens on a separate thread rather than on the UI thread.
            Thread helpThread = new Thread(DisplayHelp);
            helpThread.Start();
        }

        private void m_mainHelpAboutSAT_Click(object sender, EventArgs e)
        {
            new SATAboutForm().ShowDialog();
        }

        /// <summary>
        /// Dispatches toolbar clicks; New follows the same sequence as the File &gt; New menu item.
        /// </summary>
        private void m_toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == m_toolButtonNew)
            {
                CreateProject();
                if (parseXMLRules && !m_current_config.Equals(""))
                {
                    ParseXMLFile();
                }
            }
            else if (e.Button == m_toolButtonSwap)
            {
                m_topicsOnLeft = !m_topicsOnLeft;
            }
            else if (e.Button == m_toolButtonEventLog)
            {
                // Shows or hides the log tab control and keeps the View menu check and this toggle
                // button in step with it.
                m_tabControlEventLog.Visible = !m_tabControlEventLog.Visible;

                if (m_mainViewEventLog != null)
                {
                    m_mainViewEventLog.Checked = m_tabControlEventLog.Visible;
                    m_toolButtonEventLog.Pushed = m_tabControlEventLog.Visible;
                }
            }
            else if(e.Button == m_toolButtonRunAllRules)
            {
                RunAllRules();
            }
            else if(e.Button == m_toolButtonCancel)
            {
                // Only sets RuleExecution's stop flag; RunAllRules clears it again before each
                // batch.
                RuleExecution.Instance.StopExecution = true;
            }
            else if (e.Button == m_toolButtonExportToPDF)
            {
                // The export buttons reuse the menu handlers, passing the toolbar event args on as
                // plain EventArgs.
                m_mainToolsExportToPDF_Click(sender, e);
            }
            else if (e.Button == m_toolButtonExportToWord)
            {
                m_mainToolsExportToWord_Click(sender, e);
            }
            else if (e.Button == m_toolButtonExportToExcel)
            {
                m_mainToolsExportToExcel_Click(sender, e); 
            }
            else if (e.Button == m_toolButtonClearEventLog)
            {
                // Logged before the clear; ClearAllLogTables does not empty the EventLog table, so
                // this entry stays visible.
                Logger.Instance().LogEvent("Clear Log is clicked");
                ClearAllLogTables();
            }
        }

        private void m_mainViewEventLog_Click(object sender, EventArgs e)
        {
            m_tabControlEventLog.Visible = !m_tabControlEventLog.Visible;

            if (m_mainViewEventLog != null)
            {
                m_mainViewEventLog.Checked = m_tabControlEventLog.Visible;
                m_toolButtonEventLog.Pushed = m_tabControlEventLog.Visible;
            }
        }

        private void m_mainViewSwap_Click(object sender, EventArgs e)
        {
            m_topicsOnLeft = !m_topicsOnLeft;
        }

        private void m_gridEventLog_VisibleChanged(object sender, EventArgs e)
        {
            if (m_mainViewEventLog != null)
            {
                // Keeps the View menu check mark equal to the tab control's visibility.
                m_mainViewEventLog.Checked = m_tabControlEventLog.Visible;
            }
        }

        private void m_panelStepsDetails_Resize(object sender, EventArgs e)
        {
            m_panelStepsDetails.PerformLayout();
        }

        private void m_toolBarSteps_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == m_toolButtonRunNext)
            {
                Run(false, false);
            }
            else if (e.Button == m_toolButtonRunAll)
            {
                Run(true, false);
            }
            else if (e.Button == m_toolButtonOverride)
            {
                Override();
            }
            else if (e.Button == m_toolButtonUncheckLast)
            {
                UncheckLast();
            }

            // After any step action, the buttons are recomputed from the current step row.
            EnableButtons();
        }

        /// <summary>
        /// Menu counterparts of the step toolbar buttons; each one ends with EnableButtons, like
        /// m_toolBarSteps_ButtonClick.
        /// </summary>
        private void m_mainAuditRunAll_Click(object sender, EventArgs e)
        {
            Run(true, false);
            EnableButtons();
        }

        private void m_mainAuditRunStep_Click(object sender, EventArgs e)
        {
            Run(false, false);
            EnableButtons();
        }

        private void m_mainAuditUncheckStep_Click(object sender, EventArgs e)
        {
            UncheckLast();
            EnableButtons();
        }

        private void m_mainAuditOverride_Click(object sender, EventArgs e)
        {
            Override();
            EnableButtons();
        }

        /// <summary>
        /// Clears GenerateReport's stop flag and error text, rebinds any unbound grids, hands over
        /// the twelve grids and runs the Excel report in a modal ProcessingDialog. Any error is
        /// shown in a message box.
        /// </summary>
        private void m_mainToolsExportToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                GenerateReport.Instance.ReportGenerationStopped = false;
                GenerateReport.Instance.ReportGenerationError = string.Empty;
                
                InitializeDataSourcesForLog();
                GenerateReport.Instance.LogDataGridView = m_LogsDataGridView;
                ProcessingDialog processingDialog = new ProcessingDialog(SATReportType.Excel, m_projName, 
                                                    m_custName, m_description, m_current_config);
                processingDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(String.Format("Could not display the Excel Report. \n Error message {0}", ex.Message));
            }    
         }

        /// <summary>
        /// Same flow as the Excel export, but the grid array is not handed over.
        /// </summary>
        private void m_mainToolsExportToWord_Click(object sender, EventArgs e)
        {
            try
            {
                GenerateReport.Instance.ReportGenerationStopped = false;
                GenerateReport.Instance.ReportGenerationError = string.Empty;

                InitializeDataSourcesForLog();

                ProcessingDialog processingDialog = new ProcessingDialog(SATReportType.Word, m_projName, 
                                                    m_custName, m_description, m_current_config);
                processingDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(String.Format("Could not display the Word Report. \n Error message: {0} ", ex.Message));
            }    
        }


        /// <summary>
        /// Same flow for the PDF report.
        /// </summary>
        private void m_mainToolsExportToPDF_Click(object sender, EventArgs e)
        {
            try
            {
                GenerateReport.Instance.ReportGenerationStopped = false;
                GenerateReport.Instance.ReportGenerationError = string.Empty;

                InitializeDataSourcesForLog();

                ProcessingDialog processingDialog = new ProcessingDialog(SATReportType.PDF, m_projName, 
                                                    m_custName, m_description, m_current_config);
                processingDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(String.Format("Could not display the PDF Report. \n Error message {0}", ex.Message));
            }
        }

        /// <summary>
        /// Lets the user pick an earlier report in the project's config folder and opens it in its
        /// default program.
        /// </summary>
        private void m_MenuToolsPreviousReports_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileBrowser = new OpenFileDialog();
            fileBrowser.Title = "Browse Reports File";
            // The filter offers .docx, .pdf and .xls files together first, then each type on its
            // own.
            fileBrowser.Filter = "Report Files|*.docx;*.pdf;*.xls|Word Files|*.docx|PDF Files|*.pdf|Excel Files|*.xls";
            fileBrowser.InitialDirectory = this.m_current_config;
            fileBrowser.RestoreDirectory = false;
            fileBrowser.AddExtension = true;
            fileBrowser.CheckFileExists = true;
            fileBrowser.CheckPathExists = true;

             if (fileBrowser.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    WindowHelper.OpenFileInDefaultEditor(fileBrowser.FileName.ToString());
                }
                catch (Exception ex)
                {
                    WindowHelper.DisplayError(String.Format("Could not read file from disk. \n Error message: {0}", ex.Message));
                }
            }
        }

        private void m_menuToolsClearEventLog_Click(object sender, EventArgs e)
        {
            Logger.Instance().LogEvent("Clear Log is clicked");
            // Same clear as the toolbar's Clear button.
            ClearAllLogTables();
        }

        /// <summary>
        /// Works out the neighbouring topic index from CurrentTopicIndex itself, loads that topic's
        /// steps and refreshes the buttons for its first step. Down and Return stop at the last
        /// topic, and Up stops at the first.
        /// </summary>
        private void m_gridTopics_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Nullable<int> i = -1;
            if (e.KeyCode == System.Windows.Forms.Keys.Down || e.KeyCode == Keys.Return)
            {
                if (this.CurrentTopicIndex < (m_gridTopics.RowCount - 1))
                    {
                    if (clearLogClicked)
                    {
                        topicGridCellClicked = true;
                    }

                    if (m_gridTopics.Rows.Count != 0)
                    {
                        i = this.CurrentTopicIndex + 1;
                        populateSteps((int)i);
                    }
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                if ((this.CurrentTopicIndex != 0) && (this.CurrentTopicIndex < m_gridTopics.RowCount)) 
                {
                    if (clearLogClicked)
                    {
                        topicGridCellClicked = true;
                    }
                    if (m_gridTopics.Rows.Count != 0)
                    {
                        i = this.CurrentTopicIndex - 1;
                        populateSteps((int)i);
                    }
                }
            }

            if (i != -1)
            {
                int iIndex = 0;
                // Row 0 of the freshly loaded steps grid supplies the Run? value; throws if that
                // topic has no steps.
                bool bRun = m_gridSteps.Rows[iIndex].Cells[COL_INDEX_STEPS].Value == mColStepRun.TrueValue;
                EnableButtons(bRun, iIndex, (int)i);
            }

        }

        /// <summary>
        /// Same neighbour logic for steps: the buttons are refreshed for the step above or below
        /// the current one, and the topic stays the same.
        /// </summary>
        private void m_gridSteps_KeyDown(object sender, KeyEventArgs e)
        {
            Nullable<int> i = -1;
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                if (m_gridSteps.Rows.Count != 0)
                {
                    if (this.CurrentStepIndex < (m_gridSteps.Rows.Count - 1))
                    {
                        i = this.CurrentStepIndex + 1; 
                        string selectedStep = m_gridSteps.Rows[(int)i].Cells[COL_INDEX_STEPS_DESC].Value.ToString();
                    }
                }
            }
            else if (e.KeyCode == Keys.Up)
            {
                if (m_gridSteps.Rows.Count != 0)
                {
                    if ((this.CurrentStepIndex != 0) && (this.CurrentStepIndex < m_gridSteps.Rows.Count)) 
                    {
                        i = this.CurrentStepIndex - 1;
                    }
                }
            }

            if (i != -1)
            {
                bool bRun = m_gridSteps.Rows[(int)i].Cells[COL_INDEX_STEPS].Value == mColStepRun.TrueValue;
                EnableButtons(bRun, (int)i, CurrentTopicIndex);
            }
        }    
        
        
        #region DataBindingComplete

        // This helps Log to go to last row automatically.

        private void m_dataGridViewAdministrativeLogin_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // When raised off the UI thread, the handler re-invokes itself there. It then colors
            // every row with paintRow and scrolls to the row with the highest id in column 0,
            // found by GetLastIndex.
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewAdministrativeLogin_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewAdministrativeLogin.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewAdministrativeLogin.Rows.Count > 0)
            {
                m_dataGridViewAdministrativeLogin.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewAdministrativeLogin);
            }
        }

        /// <summary>
        /// Same marshalling, coloring and scroll for the Remote Access grid.
        /// </summary>
        private void m_dataGridViewRemoteAccess_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewRemoteAccess_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewRemoteAccess.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewRemoteAccess.Rows.Count > 0)
            {
                m_dataGridViewRemoteAccess.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewRemoteAccess);
            }
        }

        /// <summary>
        /// Same for the Unauthorized Outgoing Calls grid.
        /// </summary>
        private void m_dataGridViewUnauthorizedOutgoingCalls_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewUnauthorizedOutgoingCalls_DataBindingComplete), new object[] { sender, e });
                return;
            }
            foreach (DataGridViewRow row in m_dataGridViewUnauthorizedOutgoingCalls.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewUnauthorizedOutgoingCalls.Rows.Count > 0)
            {
                m_dataGridViewUnauthorizedOutgoingCalls.FirstDisplayedScrollingRowIndex =
                    GetLastIndex(m_dataGridViewUnauthorizedOutgoingCalls);
            }
        }

        /// <summary>
        /// Same for the Restricting Terminals grid.
        /// </summary>
        private void m_dataGridViewRestrictingTerminals_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewRestrictingTerminals_DataBindingComplete), new object[] { sender, e });
                return;
            }
            foreach (DataGridViewRow row in m_dataGridViewRestrictingTerminals.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewRestrictingTerminals.Rows.Count > 0)
            {
                m_dataGridViewRestrictingTerminals.FirstDisplayedScrollingRowIndex =
                    GetLastIndex(m_dataGridViewRestrictingTerminals);
            }
        }

        /// <summary>
        /// Same for the Limit Incoming Calls grid.
        /// </summary>
        private void m_dataGridViewLimitIncomingCalls_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewLimitIncomingCalls_DataBindingComplete), new object[] { sender, e });
                return;
            }
            foreach (DataGridViewRow row in m_dataGridViewLimitIncomingCalls.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewLimitIncomingCalls.Rows.Count > 0)
            {
                m_dataGridViewLimitIncomingCalls.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewLimitIncomingCalls);
            }
        }

        /// <summary>
        /// Same for the Limit Outgoing Calls grid.
        /// </summary>
        private void m_dataGridViewLimitOutgoingCalls_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewLimitOutgoingCalls_DataBindingComplete), new object[] { sender, e });
                return;
            }
            foreach (DataGridViewRow row in m_dataGridViewLimitOutgoingCalls.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewLimitOutgoingCalls.Rows.Count > 0)
            {
                m_dataGridViewLimitOutgoingCalls.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewLimitOutgoingCalls);
            }
        }

        /// <summary>
        /// Same for the Limit Calling Permissions grid.
        /// </summary>
        private void m_dataGridViewLimitCallingPermissions_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewLimitCallingPermissions_DataBindingComplete), new object[] { sender, e });
                return;
            }
            foreach (DataGridViewRow row in m_dataGridViewLimitCallingPermissions.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewLimitCallingPermissions.Rows.Count > 0)
            {
                m_dataGridViewLimitCallingPermissions.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewLimitCallingPermissions);
            }
        }

        /// <summary>
        /// Same for the Additional Security grid.
        /// </summary>
        private void m_dataGridViewAdditionalSecurity_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewAdditionalSecurity_DataBindingComplete), new object[] { sender, e });
                return;
            }
            foreach (DataGridViewRow row in m_dataGridViewAdditionalSecurity.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewAdditionalSecurity.Rows.Count > 0)
            {
                m_dataGridViewAdditionalSecurity.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewAdditionalSecurity);
            }
        }

        /// <summary>
        /// Same for the voice recognition and messaging ports grid.
        /// </summary>
        private void m_dataGridViewVoicePorts_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewVoicePorts_DataBindingComplete), new object[] { sender, e });
                return;
            }
            foreach (DataGridViewRow row in m_dataGridViewVoicePorts.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewVoicePorts.Rows.Count > 0)
            {
                m_dataGridViewVoicePorts.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewVoicePorts);
            }
        }

        /// <summary>
        /// Same for the call monitoring grid.
        /// </summary>
        private void m_dataGridViewMonitoringCalls_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewMonitoringCalls_DataBindingComplete), new object[] { sender, e });
                return;
            }
            foreach (DataGridViewRow row in m_dataGridViewMonitoringCalls.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewMonitoringCalls.Rows.Count > 0)
            {
                m_dataGridViewMonitoringCalls.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewMonitoringCalls);
            }
        }


        // This is for Event Logs Tabs

        private void m_dataGridViewEventLog_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // The event log grid gets the same marshalling, row coloring and scroll to the newest
            // id.
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(
                                           m_dataGridViewEventLog_DataBindingComplete), new object[] { sender, e });
                return;
            }
            foreach (DataGridViewRow row in m_dataGridViewEventLog.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewEventLog.Rows.Count > 0)
            {
                m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewEventLog);
            }
        }

        #endregion
    
        /// <summary>
        /// On any tab change, only the event log grid is recolored and scrolled, whichever tab was
        /// selected.
        /// </summary>
        private void m_tabControlEventLog_Selected(object sender, TabControlEventArgs e)
        {
            {
                foreach (DataGridViewRow row in m_dataGridViewEventLog.Rows)
                {
                    paintRow(row);
                }

                if (m_dataGridViewEventLog.Rows.Count > 0)
                {
                    m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewEventLog);
                }
            }
        }

        /// <summary>
        /// Returns the row index of the largest value in column 0, which must hold ints. Example:
        /// ids 3, 7, 5 give index 1. An empty grid gives 0, so callers check Rows.Count first.
        /// </summary>
        private int GetLastIndex(DataGridView grid)
        {
            int lastId = -1;
            int lastIndex = 0;
            foreach (DataGridViewRow row in grid.Rows)
            {
                if ((int)row.Cells[0].Value > lastId)
                {
                    lastId = (int)row.Cells[0].Value;
                    lastIndex = row.Index;
                }
            }

            return lastIndex;
        }

        /// <summary>
        /// Forwards a RuleExecution log event to Logger on the UI thread.
        /// </summary>
        private void LogAdded(SATSeverity severity, string sTopic, string sStep, string sDesc)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RuleExecution.LogEventDelegate(LogAdded), new object[] { severity, sTopic, sStep, sDesc });
                return;
            }

            Logger.Instance().LogEvent(severity, sTopic, sStep, sDesc);
        }

        /// <summary>
        /// Applies a step outcome reported by RuleExecution: slot 1 for SuccessWithReallySecure and
        /// 2 for everything else, with an extra warning for NoRecords. The steps grid is changed
        /// only when it shows sTopic; other topics pick up the slot when populateSteps loads them.
        /// </summary>
        private void StepRun(string sTopic, string sStep, SATSuccess success)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RuleExecution.StepRunDelegate(StepRun), new object[] { sTopic, sStep, success });
                return;
            }

            int topicIndex = GetTopicIndex(sTopic);
            // The step position follows SAT.xml order. An unknown topic or step gives -1, and the
            // array lookups below then throw.
            int stepIndex = GetStepIndex(sTopic, sStep);

            if (success == SATSuccess.SuccessWithReallySecure)
            {
                (stateArray[topicIndex] as int[])[stepIndex] = 1;

                if (sTopic == CurrentTopic)
                {
                    m_gridSteps.Rows[stepIndex].Cells[COL_INDEX_STATE].Value = 1;
                }
            }
            else if (success == SATSuccess.ConfigFileNotFound)
            {
                (stateArray[topicIndex] as int[])[stepIndex] = 2;

                if (sTopic == CurrentTopic)
                {
                    m_gridSteps.Rows[stepIndex].Cells[COL_INDEX_STATE].Value = 2;
                }
            }
            else if (success == SATSuccess.NoRecords)
            {
                (stateArray[topicIndex] as int[])[stepIndex] = 2;

                if (sTopic == CurrentTopic)
                {
                    m_gridSteps.Rows[stepIndex].Cells[COL_INDEX_STATE].Value = 2;
                }

                Logger.Instance().LogEvent(SATSeverity.Warning, sTopic, sStep, "Step not run as required table is empty.");
            }
            else
            {
                (stateArray[topicIndex] as int[])[stepIndex] = 2;

                if (sTopic == CurrentTopic)
                {
                    m_gridSteps.Rows[stepIndex].Cells[COL_INDEX_STATE].Value = 2;
                }
            }
        }

        /// <summary>
        /// Before a topic runs, adds its tab and switches the topics grid to it if another topic is
        /// current, reloading its steps. It then brings the topic's tab to the front.
        /// </summary>
        private void TopicToRun(string sTopic)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RuleExecution.TopicToRunDelegate(TopicToRun), new object[] { sTopic });
                return;
            }

            AddEventLogTabForTable(sTopic, true);

            if (CurrentTopic != sTopic)
            {
                foreach (DataGridViewRow row in m_gridTopics.Rows)
                {
                    if (sTopic == (string)row.Cells[COL_INDEX_RULES].Value)
                    {
                        row.Selected = true;
                        // Setting CurrentCell makes CurrentTopic and CurrentTopicIndex follow this
                        // row during the run.
                        m_gridTopics.CurrentCell = row.Cells[COL_INDEX_RULES];
                        populateSteps(row.Index);
                        break;
                    }
                }
            }

            updateLogDataGrids(sTopic, true);
        }

        /// <summary>
        /// Marks a finished topic with the column's TrueValue string, which the reference check in
        /// EnableButtons counts as done.
        /// </summary>
        private void TopicRun(string sTopic, SATSuccess success)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RuleExecution.TopicRunDelegate(TopicRun), new object[] { sTopic, success });
                return;
            }

            foreach (DataGridViewRow row in m_gridTopics.Rows)
            {
                if (sTopic == (string)row.Cells[COL_INDEX_RULES].Value)
                {
                    row.Cells[COL_INDEX_STATE].Value = mColState.TrueValue;
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the four handlers from the RuleExecution singleton, whose events would otherwise
        /// keep references to this closed form.
        /// </summary>
        private void SATUIMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (evLog != null)
            {
                RuleExecution.Instance.LogEvent -= evLog;
            }
        
            if (evStepRun != null)
            {
                RuleExecution.Instance.StepRun -= evStepRun;
            }

            if (evTopicToRun != null)
            {
                RuleExecution.Instance.TopicToRun -= evTopicToRun;
            }

            if (evTopicRun != null)
            {
                RuleExecution.Instance.TopicRun -= evTopicRun;
            }
        }

        /// <summary>
        /// Reacts to a Run? checkbox click once construction is done. The committed Value still
        /// holds the old choice while EditedFormattedValue holds the pending one, so a change is
        /// detected before it is committed and is recorded in ifRunArray through EnableButtons.
        /// </summary>
        private void m_gridSteps_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (bInit)
            {
                if (m_gridSteps.Rows.Count != 0)
                {
                    if (e.ColumnIndex == COL_INDEX_STEPS)
                    {
                        bool cbOldState = m_gridSteps.CurrentRow.Cells[COL_INDEX_STEPS].Value == mColStepRun.TrueValue;

                        if (e.RowIndex != -1)
                        {
                            // Row -1 is the header. mColStepRun is two-state, so its edited value
                            // is a bool, as the cast needs.
                            bool cbNewState = (bool)m_gridSteps.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue;
                            if (cbOldState != cbNewState)
                            {
                                EnableButtons(cbNewState, e.RowIndex, CurrentTopicIndex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes a step's executive summary block: the row before the matching Particulars row,
        /// that row, and one or two rows after it (two when the next row's first column is not
        /// empty). Single quotes are doubled as DataTable.Select syntax needs. Example: rows X, H,
        /// S, A, B with S matching and A non-empty leave only X. The matched row needs rows before
        /// and after it, or Rows[indx + 1] or RemoveAt throws.
        /// </summary>
        private void DeleteExecutiveSummaryRow( string stepName)
        {
            int indx;
            int no_of_Lines = 1;

            //ExecutiveSummary
            string unchkStepName = String.Format("Particulars = '{0}'", (stepName ?? string.Empty).Replace("'", "''"));
            if ((CMTables.ReportData.ExecutiveSummary.Select(unchkStepName)).Count() > 0)
            {
                indx = CMTables.ReportData.ExecutiveSummary.Rows.IndexOf(CMTables.ReportData.ExecutiveSummary.Select(unchkStepName).FirstOrDefault());
                String val = CMTables.ReportData.ExecutiveSummary.Rows[indx + 1].ItemArray[0].ToString();
                if (!String.IsNullOrEmpty(val))
                {
                    no_of_Lines = 2;
                }

                // Rows after the match go first, highest index first, so the matched row keeps its
                // index.
                for (int count = no_of_Lines; count > 0; count--)
                {
                    indx = CMTables.ReportData.ExecutiveSummary.Rows.IndexOf(CMTables.ReportData.ExecutiveSummary.Select(unchkStepName).FirstOrDefault());
                    CMTables.ReportData.ExecutiveSummary.Rows.RemoveAt(indx + count);
                }

                // count 1 removes the row before the match, which moves the match up one place;
                // Select is rerun, so count 0 then removes the match itself.
                for (int count = 1; count >= 0; count--)
                {
                    indx = CMTables.ReportData.ExecutiveSummary.Rows.IndexOf(CMTables.ReportData.ExecutiveSummary.Select(unchkStepName).FirstOrDefault());
                    CMTables.ReportData.ExecutiveSummary.Rows.RemoveAt(indx - count);
                }
            }
        }

        /// <summary>
        /// Removes only the first StepRunState row for the step, using the same quote escaping.
        /// </summary>
        private void DeleteStepRunStateRow(string stepName)
        {
            int indx;

            //StepRunState
            string unchkStepName_srs = String.Format("Step = '{0}'", (stepName ?? string.Empty).Replace("'", "''"));
            if ((CMTables.ReportData.StepRunState.Select(unchkStepName_srs)).Count() > 0)
            {
                indx = CMTables.ReportData.StepRunState.Rows.IndexOf(CMTables.ReportData.StepRunState.Select(unchkStepName_srs).FirstOrDefault());
                CMTables.ReportData.StepRunState.Rows.RemoveAt(indx);
            }
        }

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
        /// Designer-built layout. The code depends on these values: the steps State column is
        /// three-state with FalseValue "0" and IndeterminateValue "2", the Run? column uses "yes"
        /// and "no", the topics State column uses "1" and "0", and the event log grid runs in
        /// VirtualMode. Every result tab is added here, and the second constructor removes all but
        /// the Event Log tab.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SATUIMainForm));
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_mainMenu = new System.Windows.Forms.MenuStrip();
            this.m_mainMenufile = new System.Windows.Forms.ToolStripMenuItem();
            this.m_fileMenuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_fileMenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuView = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainViewSwap = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainViewEventLog = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuAudit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainAuditRunStep = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainAuditRunAll = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainAuditOverride = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainAuditUncheckStep = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainToolsExportToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainToolsExportToWord = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainToolsExportToPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.excelReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_MenuToolsPreviousReports = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuToolsClearEventLog = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainHelpAboutSAT = new System.Windows.Forms.ToolStripMenuItem();
            this.m_splitterEventLog = new System.Windows.Forms.Splitter();
            this.m_panelStepsDetails = new System.Windows.Forms.Panel();
            this.m_toolBarSteps = new System.Windows.Forms.ToolBar();
            this.m_toolButtonStepsSeparator1 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonRunNext = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonRunAll = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator2 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonOverride = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonUncheckLast = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator3 = new System.Windows.Forms.ToolBarButton();
            this.m_panelSteps = new System.Windows.Forms.Panel();
            this.m_gridSteps = new System.Windows.Forms.DataGridView();
            this.mColStepState = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColStepRun = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColStepSteps = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_labelAuditRuleSteps = new System.Windows.Forms.Label();
            this.m_splitterStepDetails = new System.Windows.Forms.Splitter();
            this.m_panelDescription = new System.Windows.Forms.Panel();
            this.m_textDescription = new System.Windows.Forms.RichTextBox();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_splitterSteps = new System.Windows.Forms.Splitter();
            this.m_panelTopics = new System.Windows.Forms.Panel();
            this.m_labelAuditRule = new System.Windows.Forms.Label();
            this.m_gridTopics = new System.Windows.Forms.DataGridView();
            this.mColState = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColRules = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_toolBar = new System.Windows.Forms.ToolBar();
            this.m_toolButtonNew = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator4 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonEventLog = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonSwap = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator5 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonRunAllRules = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonCancel = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator6 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonExportToWord = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonExportToPDF = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonExportToExcel = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator7 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonClearEventLog = new System.Windows.Forms.ToolBarButton();
            this.m_tabControlEventLog = new System.Windows.Forms.TabControl();
            this.tabEventLog = new System.Windows.Forms.TabPage();
            this.m_dataGridViewEventLog = new System.Windows.Forms.DataGridView();
            this.tabSummary = new System.Windows.Forms.TabPage();
            this.m_dataGridViewSummary = new System.Windows.Forms.DataGridView();
            this.tabAdminLogin = new System.Windows.Forms.TabPage();
            this.m_dataGridViewAdministrativeLogin = new System.Windows.Forms.DataGridView();
            this.tabRemoteAccess = new System.Windows.Forms.TabPage();
            this.m_dataGridViewRemoteAccess = new System.Windows.Forms.DataGridView();
            this.tabUnAuthOutgoingCalls = new System.Windows.Forms.TabPage();
            this.m_dataGridViewUnauthorizedOutgoingCalls = new System.Windows.Forms.DataGridView();
            this.tabRestrictedTerminals = new System.Windows.Forms.TabPage();
            this.m_dataGridViewRestrictingTerminals = new System.Windows.Forms.DataGridView();
            this.tabLimitIncomingCalls = new System.Windows.Forms.TabPage();
            this.m_dataGridViewLimitIncomingCalls = new System.Windows.Forms.DataGridView();
            this.tabLimitOutgoingCalls = new System.Windows.Forms.TabPage();
            this.m_dataGridViewLimitOutgoingCalls = new System.Windows.Forms.DataGridView();
            this.tabLimitCallingPermission = new System.Windows.Forms.TabPage();
            this.m_dataGridViewLimitCallingPermissions = new System.Windows.Forms.DataGridView();
            this.tabAddSecurityMeasures = new System.Windows.Forms.TabPage();
            this.m_dataGridViewAdditionalSecurity = new System.Windows.Forms.DataGridView();
            this.tabVoiceRecognitionPorts = new System.Windows.Forms.TabPage();
            this.m_dataGridViewVoicePorts = new System.Windows.Forms.DataGridView();
            this.tabMonitoringCalls = new System.Windows.Forms.TabPage();
            this.m_dataGridViewMonitoringCalls = new System.Windows.Forms.DataGridView();
            this.m_statusBar = new System.Windows.Forms.StatusBar();
            this.m_panelStatusText = new System.Windows.Forms.StatusBarPanel();
            this.m_panelProgress = new System.Windows.Forms.StatusBarPanel();
            this.m_pageDescription = new System.Windows.Forms.TabPage();
            this.m_mainAuditSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_gridStyleEventLog = new System.Windows.Forms.DataGridTableStyle();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_mainMenu.SuspendLayout();
            this.m_panelStepsDetails.SuspendLayout();
            this.m_panelSteps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).BeginInit();
            this.m_panelDescription.SuspendLayout();
            this.m_panelTopics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).BeginInit();
            this.m_tabControlEventLog.SuspendLayout();
            this.tabEventLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).BeginInit();
            this.tabSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewSummary)).BeginInit();
            this.tabAdminLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewAdministrativeLogin)).BeginInit();
            this.tabRemoteAccess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewRemoteAccess)).BeginInit();
            this.tabUnAuthOutgoingCalls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewUnauthorizedOutgoingCalls)).BeginInit();
            this.tabRestrictedTerminals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewRestrictingTerminals)).BeginInit();
            this.tabLimitIncomingCalls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewLimitIncomingCalls)).BeginInit();
            this.tabLimitOutgoingCalls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewLimitOutgoingCalls)).BeginInit();
            this.tabLimitCallingPermission.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewLimitCallingPermissions)).BeginInit();
            this.tabAddSecurityMeasures.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewAdditionalSecurity)).BeginInit();
            this.tabVoiceRecognitionPorts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewVoicePorts)).BeginInit();
            this.tabMonitoringCalls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewMonitoringCalls)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelProgress)).BeginInit();
            this.SuspendLayout();
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "");
            this.m_imageList.Images.SetKeyName(1, "");
            this.m_imageList.Images.SetKeyName(2, "");
            this.m_imageList.Images.SetKeyName(3, "");
            this.m_imageList.Images.SetKeyName(4, "");
            this.m_imageList.Images.SetKeyName(5, "");
            this.m_imageList.Images.SetKeyName(6, "");
            this.m_imageList.Images.SetKeyName(7, "");
            this.m_imageList.Images.SetKeyName(8, "");
            this.m_imageList.Images.SetKeyName(9, "");
            this.m_imageList.Images.SetKeyName(10, "");
            this.m_imageList.Images.SetKeyName(11, "");
            this.m_imageList.Images.SetKeyName(12, "");
            this.m_imageList.Images.SetKeyName(13, "");
            this.m_imageList.Images.SetKeyName(14, "");
            this.m_imageList.Images.SetKeyName(15, "");
            this.m_imageList.Images.SetKeyName(16, "");
            this.m_imageList.Images.SetKeyName(17, "");
            this.m_imageList.Images.SetKeyName(18, "");
            this.m_imageList.Images.SetKeyName(19, "");
            this.m_imageList.Images.SetKeyName(20, "");
            this.m_imageList.Images.SetKeyName(21, "");
            this.m_imageList.Images.SetKeyName(22, "");
            this.m_imageList.Images.SetKeyName(23, "");
            this.m_imageList.Images.SetKeyName(24, "Export2PDF.bmp");
            this.m_imageList.Images.SetKeyName(25, "Export2Word.bmp");
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_splitContainer.IsSplitterFixed = true;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_mainMenu);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_splitterEventLog);
            this.m_splitContainer.Panel2.Controls.Add(this.m_panelStepsDetails);
            this.m_splitContainer.Panel2.Controls.Add(this.m_tabControlEventLog);
            this.m_splitContainer.Panel2.Controls.Add(this.m_statusBar);
            this.m_splitContainer.Size = new System.Drawing.Size(736, 537);
            this.m_splitContainer.SplitterDistance = 26;
            this.m_splitContainer.SplitterWidth = 1;
            this.m_splitContainer.TabIndex = 0;
            // 
            // m_mainMenu
            // 
            this.m_mainMenu.BackColor = System.Drawing.SystemColors.Control;
            this.m_mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainMenufile,
            this.m_mainMenuView,
            this.m_mainMenuAudit,
            this.m_mainMenuTools,
            this.m_mainMenuHelp});
            this.m_mainMenu.Location = new System.Drawing.Point(0, 0);
            this.m_mainMenu.Name = "m_mainMenu";
            this.m_mainMenu.Size = new System.Drawing.Size(736, 24);
            this.m_mainMenu.TabIndex = 0;
            this.m_mainMenu.Text = "menuStrip1";
            // 
            // m_mainMenufile
            // 
            this.m_mainMenufile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_fileMenuNew,
            this.m_mainFileSeparator1,
            this.m_fileMenuExit});
            this.m_mainMenufile.Name = "m_mainMenufile";
            this.m_mainMenufile.Size = new System.Drawing.Size(37, 20);
            this.m_mainMenufile.Text = "File";
            // 
            // m_fileMenuNew
            // 
            this.m_fileMenuNew.Name = "m_fileMenuNew";
            this.m_fileMenuNew.Size = new System.Drawing.Size(98, 22);
            this.m_fileMenuNew.Text = "New";
            this.m_fileMenuNew.Click += new System.EventHandler(this.m_fileMenuNew_Click);
            // 
            // m_mainFileSeparator1
            // 
            this.m_mainFileSeparator1.Name = "m_mainFileSeparator1";
            this.m_mainFileSeparator1.Size = new System.Drawing.Size(95, 6);
            // 
            // m_fileMenuExit
            // 
            this.m_fileMenuExit.Name = "m_fileMenuExit";
            this.m_fileMenuExit.Size = new System.Drawing.Size(98, 22);
            this.m_fileMenuExit.Text = "Exit";
            this.m_fileMenuExit.Click += new System.EventHandler(this.m_fileMenuExit_Click);
            // 
            // m_mainMenuView
            // 
            this.m_mainMenuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainViewSwap,
            this.m_mainViewEventLog});
            this.m_mainMenuView.Name = "m_mainMenuView";
            this.m_mainMenuView.Size = new System.Drawing.Size(44, 20);
            this.m_mainMenuView.Text = "View";
            // 
            // m_mainViewSwap
            // 
            this.m_mainViewSwap.Image = ((System.Drawing.Image)(resources.GetObject("m_mainViewSwap.Image")));
            this.m_mainViewSwap.Name = "m_mainViewSwap";
            this.m_mainViewSwap.Size = new System.Drawing.Size(167, 22);
            this.m_mainViewSwap.Text = "&Switch Panes";
            this.m_mainViewSwap.Click += new System.EventHandler(this.m_mainViewSwap_Click);
            // 
            // m_mainViewEventLog
            // 
            this.m_mainViewEventLog.Checked = true;
            this.m_mainViewEventLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_mainViewEventLog.Name = "m_mainViewEventLog";
            this.m_mainViewEventLog.Size = new System.Drawing.Size(167, 22);
            this.m_mainViewEventLog.Text = "Display &Event Log";
            this.m_mainViewEventLog.Click += new System.EventHandler(this.m_mainViewEventLog_Click);
            // 
            // m_mainMenuAudit
            // 
            this.m_mainMenuAudit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainAuditRunStep,
            this.m_mainAuditRunAll,
            this.m_mainAuditOverride,
            this.m_mainAuditUncheckStep});
            this.m_mainMenuAudit.Name = "m_mainMenuAudit";
            this.m_mainMenuAudit.Size = new System.Drawing.Size(48, 20);
            this.m_mainMenuAudit.Text = "Audit";
            // 
            // m_mainAuditRunStep
            // 
            this.m_mainAuditRunStep.Enabled = false;
            this.m_mainAuditRunStep.Image = ((System.Drawing.Image)(resources.GetObject("m_mainAuditRunStep.Image")));
            this.m_mainAuditRunStep.Name = "m_mainAuditRunStep";
            this.m_mainAuditRunStep.Size = new System.Drawing.Size(146, 22);
            this.m_mainAuditRunStep.Text = "&Run Step";
            this.m_mainAuditRunStep.Click += new System.EventHandler(this.m_mainAuditRunStep_Click);
            // 
            // m_mainAuditRunAll
            // 
            this.m_mainAuditRunAll.Enabled = false;
            this.m_mainAuditRunAll.Image = ((System.Drawing.Image)(resources.GetObject("m_mainAuditRunAll.Image")));
            this.m_mainAuditRunAll.Name = "m_mainAuditRunAll";
            this.m_mainAuditRunAll.Size = new System.Drawing.Size(146, 22);
            this.m_mainAuditRunAll.Text = "Run &All";
            this.m_mainAuditRunAll.Click += new System.EventHandler(this.m_mainAuditRunAll_Click);
            // 
            // m_mainAuditOverride
            // 
            this.m_mainAuditOverride.Enabled = false;
            this.m_mainAuditOverride.Image = ((System.Drawing.Image)(resources.GetObject("m_mainAuditOverride.Image")));
            this.m_mainAuditOverride.Name = "m_mainAuditOverride";
            this.m_mainAuditOverride.Size = new System.Drawing.Size(146, 22);
            this.m_mainAuditOverride.Text = "&Override";
            this.m_mainAuditOverride.Click += new System.EventHandler(this.m_mainAuditOverride_Click);
            // 
            // m_mainAuditUncheckStep
            // 
            this.m_mainAuditUncheckStep.Enabled = false;
            this.m_mainAuditUncheckStep.Image = ((System.Drawing.Image)(resources.GetObject("m_mainAuditUncheckStep.Image")));
            this.m_mainAuditUncheckStep.Name = "m_mainAuditUncheckStep";
            this.m_mainAuditUncheckStep.Size = new System.Drawing.Size(146, 22);
            this.m_mainAuditUncheckStep.Text = "&Uncheck Step";
            this.m_mainAuditUncheckStep.Click += new System.EventHandler(this.m_mainAuditUncheckStep_Click);
            // 
            // m_mainMenuTools
            // 
            this.m_mainMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainToolsExportToExcel,
            this.m_MenuToolsPreviousReports,
            this.m_menuToolsClearEventLog});
            this.m_mainMenuTools.Name = "m_mainMenuTools";
            this.m_mainMenuTools.Size = new System.Drawing.Size(48, 20);
            this.m_mainMenuTools.Text = "Tools";
            // 
            // m_mainToolsExportToExcel
            // 
            this.m_mainToolsExportToExcel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainToolsExportToWord,
            this.m_mainToolsExportToPDF,
            this.excelReportToolStripMenuItem});
            this.m_mainToolsExportToExcel.Name = "m_mainToolsExportToExcel";
            this.m_mainToolsExportToExcel.Size = new System.Drawing.Size(244, 22);
            this.m_mainToolsExportToExcel.Text = "Generate Report";
            // 
            // m_mainToolsExportToWord
            // 
            this.m_mainToolsExportToWord.Name = "m_mainToolsExportToWord";
            this.m_mainToolsExportToWord.Size = new System.Drawing.Size(141, 22);
            this.m_mainToolsExportToWord.Text = "Word Report";
            this.m_mainToolsExportToWord.Click += new System.EventHandler(this.m_mainToolsExportToWord_Click);
            // 
            // m_mainToolsExportToPDF
            // 
            this.m_mainToolsExportToPDF.Name = "m_mainToolsExportToPDF";
            this.m_mainToolsExportToPDF.Size = new System.Drawing.Size(141, 22);
            this.m_mainToolsExportToPDF.Text = "PDF Report";
            this.m_mainToolsExportToPDF.Click += new System.EventHandler(this.m_mainToolsExportToPDF_Click);
            // 
            // excelReportToolStripMenuItem
            // 
            this.excelReportToolStripMenuItem.Name = "excelReportToolStripMenuItem";
            this.excelReportToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.excelReportToolStripMenuItem.Text = "Excel Report";
            this.excelReportToolStripMenuItem.Click += new System.EventHandler(this.m_mainToolsExportToExcel_Click);
            // 
            // m_MenuToolsPreviousReports
            // 
            this.m_MenuToolsPreviousReports.Name = "m_MenuToolsPreviousReports";
            this.m_MenuToolsPreviousReports.Size = new System.Drawing.Size(244, 22);
            this.m_MenuToolsPreviousReports.Text = "View Previous Reports";
            this.m_MenuToolsPreviousReports.Click += new System.EventHandler(this.m_MenuToolsPreviousReports_Click);
            // 
            // m_menuToolsClearEventLog
            // 
            this.m_menuToolsClearEventLog.Name = "m_menuToolsClearEventLog";
            this.m_menuToolsClearEventLog.Size = new System.Drawing.Size(244, 22);
            this.m_menuToolsClearEventLog.Text = "Clear Audit Logs and Rule States";
            this.m_menuToolsClearEventLog.Click += new System.EventHandler(this.m_menuToolsClearEventLog_Click);
            // 
            // m_mainMenuHelp
            // 
            this.m_mainMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainHelpContents,
            this.m_mainHelpAboutSAT});
            this.m_mainMenuHelp.Name = "m_mainMenuHelp";
            this.m_mainMenuHelp.Size = new System.Drawing.Size(44, 20);
            this.m_mainMenuHelp.Text = "Help";
            // 
            // m_mainHelpContents
            // 
            this.m_mainHelpContents.Name = "m_mainHelpContents";
            this.m_mainHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.m_mainHelpContents.Size = new System.Drawing.Size(211, 22);
            this.m_mainHelpContents.Text = "&Contents...";
            this.m_mainHelpContents.Click += new System.EventHandler(this.m_mainHelpContents_Click);
            // 
            // m_mainHelpAboutSAT
            // 
            this.m_mainHelpAboutSAT.Name = "m_mainHelpAboutSAT";
            this.m_mainHelpAboutSAT.Size = new System.Drawing.Size(211, 22);
            this.m_mainHelpAboutSAT.Text = "&About Security Audit Tool";
            this.m_mainHelpAboutSAT.Click += new System.EventHandler(this.m_mainHelpAboutSAT_Click);
            // 
            // m_splitterEventLog
            // 
            this.m_splitterEventLog.BackColor = System.Drawing.SystemColors.Control;
            this.m_splitterEventLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitterEventLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_splitterEventLog.Location = new System.Drawing.Point(0, 375);
            this.m_splitterEventLog.MinExtra = 1;
            this.m_splitterEventLog.MinSize = 1;
            this.m_splitterEventLog.Name = "m_splitterEventLog";
            this.m_splitterEventLog.Size = new System.Drawing.Size(736, 3);
            this.m_splitterEventLog.TabIndex = 22;
            this.m_splitterEventLog.TabStop = false;
            // 
            // m_panelStepsDetails
            // 
            this.m_panelStepsDetails.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_panelStepsDetails.Controls.Add(this.m_toolBarSteps);
            this.m_panelStepsDetails.Controls.Add(this.m_panelSteps);
            this.m_panelStepsDetails.Controls.Add(this.m_splitterStepDetails);
            this.m_panelStepsDetails.Controls.Add(this.m_panelDescription);
            this.m_panelStepsDetails.Controls.Add(this.m_splitterSteps);
            this.m_panelStepsDetails.Controls.Add(this.m_panelTopics);
            this.m_panelStepsDetails.Controls.Add(this.m_toolBar);
            this.m_panelStepsDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelStepsDetails.Location = new System.Drawing.Point(0, 0);
            this.m_panelStepsDetails.Name = "m_panelStepsDetails";
            this.m_panelStepsDetails.Size = new System.Drawing.Size(736, 378);
            this.m_panelStepsDetails.TabIndex = 16;
            this.m_panelStepsDetails.Resize += new System.EventHandler(this.m_panelStepsDetails_Resize);
            // 
            // m_toolBarSteps
            // 
            this.m_toolBarSteps.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.m_toolBarSteps.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.m_toolButtonStepsSeparator1,
            this.m_toolButtonRunNext,
            this.m_toolButtonRunAll,
            this.m_toolButtonStepsSeparator2,
            this.m_toolButtonOverride,
            this.m_toolButtonUncheckLast,
            this.m_toolButtonStepsSeparator3});
            this.m_toolBarSteps.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_toolBarSteps.DropDownArrows = true;
            this.m_toolBarSteps.ImageList = this.m_imageList;
            this.m_toolBarSteps.Location = new System.Drawing.Point(292, 336);
            this.m_toolBarSteps.Name = "m_toolBarSteps";
            this.m_toolBarSteps.ShowToolTips = true;
            this.m_toolBarSteps.Size = new System.Drawing.Size(444, 42);
            this.m_toolBarSteps.TabIndex = 35;
            this.m_toolBarSteps.Wrappable = false;
            this.m_toolBarSteps.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_toolBarSteps_ButtonClick);
            // 
            // m_toolButtonStepsSeparator1
            // 
            this.m_toolButtonStepsSeparator1.Name = "m_toolButtonStepsSeparator1";
            this.m_toolButtonStepsSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonRunNext
            // 
            this.m_toolButtonRunNext.ImageIndex = 15;
            this.m_toolButtonRunNext.Name = "m_toolButtonRunNext";
            this.m_toolButtonRunNext.Text = "Run Step";
            this.m_toolButtonRunNext.ToolTipText = "Run current step only";
            // 
            // m_toolButtonRunAll
            // 
            this.m_toolButtonRunAll.ImageIndex = 14;
            this.m_toolButtonRunAll.Name = "m_toolButtonRunAll";
            this.m_toolButtonRunAll.Text = "Run All";
            this.m_toolButtonRunAll.ToolTipText = "Run all steps within the current topic";
            // 
            // m_toolButtonStepsSeparator2
            // 
            this.m_toolButtonStepsSeparator2.Name = "m_toolButtonStepsSeparator2";
            this.m_toolButtonStepsSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonOverride
            // 
            this.m_toolButtonOverride.ImageIndex = 11;
            this.m_toolButtonOverride.Name = "m_toolButtonOverride";
            this.m_toolButtonOverride.Text = "Override";
            this.m_toolButtonOverride.ToolTipText = "Manually override the step state to be completed";
            // 
            // m_toolButtonUncheckLast
            // 
            this.m_toolButtonUncheckLast.ImageIndex = 21;
            this.m_toolButtonUncheckLast.Name = "m_toolButtonUncheckLast";
            this.m_toolButtonUncheckLast.Text = "Uncheck Step";
            this.m_toolButtonUncheckLast.ToolTipText = "Uncheck the execution state of the current step (This is not an \'undo\' process!)" +
    "";
            // 
            // m_toolButtonStepsSeparator3
            // 
            this.m_toolButtonStepsSeparator3.Name = "m_toolButtonStepsSeparator3";
            this.m_toolButtonStepsSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_panelSteps
            // 
            this.m_panelSteps.BackColor = System.Drawing.Color.DarkGray;
            this.m_panelSteps.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelSteps.Controls.Add(this.m_gridSteps);
            this.m_panelSteps.Controls.Add(this.m_labelAuditRuleSteps);
            this.m_panelSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelSteps.Location = new System.Drawing.Point(292, 131);
            this.m_panelSteps.Name = "m_panelSteps";
            this.m_panelSteps.Size = new System.Drawing.Size(444, 247);
            this.m_panelSteps.TabIndex = 38;
            // 
            // m_gridSteps
            // 
            this.m_gridSteps.AllowUserToAddRows = false;
            this.m_gridSteps.AllowUserToDeleteRows = false;
            this.m_gridSteps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gridSteps.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_gridSteps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_gridSteps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColStepState,
            this.mColStepRun,
            this.mColStepSteps});
            this.m_gridSteps.Location = new System.Drawing.Point(-1, 18);
            this.m_gridSteps.MultiSelect = false;
            this.m_gridSteps.Name = "m_gridSteps";
            this.m_gridSteps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_gridSteps.Size = new System.Drawing.Size(444, 187);
            this.m_gridSteps.TabIndex = 36;
            this.m_gridSteps.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridSteps_CellClick);
            this.m_gridSteps.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridSteps_CellContentClick);
            this.m_gridSteps.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_gridSteps_KeyDown);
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
            this.mColStepState.Width = 38;
            // 
            // mColStepRun
            // 
            this.mColStepRun.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.mColStepRun.FalseValue = "no";
            this.mColStepRun.HeaderText = "Run?";
            this.mColStepRun.IndeterminateValue = "maybe";
            this.mColStepRun.Name = "mColStepRun";
            this.mColStepRun.TrueValue = "yes";
            this.mColStepRun.Width = 39;
            // 
            // mColStepSteps
            // 
            this.mColStepSteps.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mColStepSteps.HeaderText = "Steps";
            this.mColStepSteps.Name = "mColStepSteps";
            this.mColStepSteps.ReadOnly = true;
            this.mColStepSteps.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_labelAuditRuleSteps
            // 
            this.m_labelAuditRuleSteps.AutoSize = true;
            this.m_labelAuditRuleSteps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelAuditRuleSteps.Location = new System.Drawing.Point(3, 2);
            this.m_labelAuditRuleSteps.Name = "m_labelAuditRuleSteps";
            this.m_labelAuditRuleSteps.Size = new System.Drawing.Size(121, 13);
            this.m_labelAuditRuleSteps.TabIndex = 37;
            this.m_labelAuditRuleSteps.Text = "Steps for Audit Rule";
            // 
            // m_splitterStepDetails
            // 
            this.m_splitterStepDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_splitterStepDetails.Location = new System.Drawing.Point(292, 128);
            this.m_splitterStepDetails.Name = "m_splitterStepDetails";
            this.m_splitterStepDetails.Size = new System.Drawing.Size(444, 3);
            this.m_splitterStepDetails.TabIndex = 34;
            this.m_splitterStepDetails.TabStop = false;
            // 
            // m_panelDescription
            // 
            this.m_panelDescription.BackColor = System.Drawing.Color.DarkGray;
            this.m_panelDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelDescription.Controls.Add(this.m_textDescription);
            this.m_panelDescription.Controls.Add(this.m_labelDescription);
            this.m_panelDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelDescription.Location = new System.Drawing.Point(292, 28);
            this.m_panelDescription.Name = "m_panelDescription";
            this.m_panelDescription.Size = new System.Drawing.Size(444, 100);
            this.m_panelDescription.TabIndex = 33;
            // 
            // m_textDescription
            // 
            this.m_textDescription.BackColor = System.Drawing.Color.PapayaWhip;
            this.m_textDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_textDescription.Location = new System.Drawing.Point(0, 15);
            this.m_textDescription.Name = "m_textDescription";
            this.m_textDescription.ReadOnly = true;
            this.m_textDescription.Size = new System.Drawing.Size(442, 83);
            this.m_textDescription.TabIndex = 0;
            this.m_textDescription.Text = "";
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_labelDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelDescription.Location = new System.Drawing.Point(0, 0);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(442, 15);
            this.m_labelDescription.TabIndex = 0;
            this.m_labelDescription.Text = "Description";
            // 
            // m_splitterSteps
            // 
            this.m_splitterSteps.Location = new System.Drawing.Point(289, 28);
            this.m_splitterSteps.MinExtra = 1;
            this.m_splitterSteps.MinSize = 1;
            this.m_splitterSteps.Name = "m_splitterSteps";
            this.m_splitterSteps.Size = new System.Drawing.Size(3, 350);
            this.m_splitterSteps.TabIndex = 32;
            this.m_splitterSteps.TabStop = false;
            // 
            // m_panelTopics
            // 
            this.m_panelTopics.BackColor = System.Drawing.Color.DarkGray;
            this.m_panelTopics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelTopics.Controls.Add(this.m_labelAuditRule);
            this.m_panelTopics.Controls.Add(this.m_gridTopics);
            this.m_panelTopics.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panelTopics.Location = new System.Drawing.Point(0, 28);
            this.m_panelTopics.Name = "m_panelTopics";
            this.m_panelTopics.Size = new System.Drawing.Size(289, 350);
            this.m_panelTopics.TabIndex = 37;
            // 
            // m_labelAuditRule
            // 
            this.m_labelAuditRule.AutoSize = true;
            this.m_labelAuditRule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelAuditRule.Location = new System.Drawing.Point(-1, 2);
            this.m_labelAuditRule.Name = "m_labelAuditRule";
            this.m_labelAuditRule.Size = new System.Drawing.Size(66, 13);
            this.m_labelAuditRule.TabIndex = 2;
            this.m_labelAuditRule.Text = "Audit Rule";
            // 
            // m_gridTopics
            // 
            this.m_gridTopics.AllowUserToAddRows = false;
            this.m_gridTopics.AllowUserToDeleteRows = false;
            this.m_gridTopics.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gridTopics.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_gridTopics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_gridTopics.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColState,
            this.mColRules});
            this.m_gridTopics.Location = new System.Drawing.Point(0, 15);
            this.m_gridTopics.MultiSelect = false;
            this.m_gridTopics.Name = "m_gridTopics";
            this.m_gridTopics.ReadOnly = true;
            this.m_gridTopics.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_gridTopics.Size = new System.Drawing.Size(289, 330);
            this.m_gridTopics.TabIndex = 1;
            this.m_gridTopics.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridTopics_CellClick);
            this.m_gridTopics.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_gridTopics_KeyDown);
            // 
            // mColState
            // 
            this.mColState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.mColState.FalseValue = "0";
            this.mColState.HeaderText = "State";
            this.mColState.Name = "mColState";
            this.mColState.ReadOnly = true;
            this.mColState.TrueValue = "1";
            this.mColState.Width = 38;
            // 
            // mColRules
            // 
            this.mColRules.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mColRules.HeaderText = "Rules";
            this.mColRules.Name = "mColRules";
            this.mColRules.ReadOnly = true;
            this.mColRules.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_toolBar
            // 
            this.m_toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.m_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.m_toolButtonNew,
            this.m_toolButtonStepsSeparator4,
            this.m_toolButtonEventLog,
            this.m_toolButtonSwap,
            this.m_toolButtonStepsSeparator5,
            this.m_toolButtonRunAllRules,
            this.m_toolButtonCancel,
            this.m_toolButtonStepsSeparator6,
            this.m_toolButtonExportToWord,
            this.m_toolButtonExportToPDF,
            this.m_toolButtonExportToExcel,
            this.m_toolButtonStepsSeparator7,
            this.m_toolButtonClearEventLog});
            this.m_toolBar.ButtonSize = new System.Drawing.Size(23, 22);
            this.m_toolBar.DropDownArrows = true;
            this.m_toolBar.ImageList = this.m_imageList;
            this.m_toolBar.Location = new System.Drawing.Point(0, 0);
            this.m_toolBar.Name = "m_toolBar";
            this.m_toolBar.ShowToolTips = true;
            this.m_toolBar.Size = new System.Drawing.Size(736, 28);
            this.m_toolBar.TabIndex = 20;
            this.m_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_toolBar_ButtonClick);
            // 
            // m_toolButtonNew
            // 
            this.m_toolButtonNew.ImageIndex = 8;
            this.m_toolButtonNew.Name = "m_toolButtonNew";
            this.m_toolButtonNew.ToolTipText = "Create a new audit project";
            // 
            // m_toolButtonStepsSeparator4
            // 
            this.m_toolButtonStepsSeparator4.Name = "m_toolButtonStepsSeparator4";
            this.m_toolButtonStepsSeparator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonEventLog
            // 
            this.m_toolButtonEventLog.ImageIndex = 4;
            this.m_toolButtonEventLog.Name = "m_toolButtonEventLog";
            this.m_toolButtonEventLog.Pushed = true;
            this.m_toolButtonEventLog.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.m_toolButtonEventLog.ToolTipText = "Show/hide event log viewer";
            // 
            // m_toolButtonSwap
            // 
            this.m_toolButtonSwap.ImageIndex = 22;
            this.m_toolButtonSwap.Name = "m_toolButtonSwap";
            this.m_toolButtonSwap.ToolTipText = "Swap Topics and Steps panes";
            // 
            // m_toolButtonStepsSeparator5
            // 
            this.m_toolButtonStepsSeparator5.Name = "m_toolButtonStepsSeparator5";
            this.m_toolButtonStepsSeparator5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonRunAllRules
            // 
            this.m_toolButtonRunAllRules.ImageIndex = 18;
            this.m_toolButtonRunAllRules.Name = "m_toolButtonRunAllRules";
            this.m_toolButtonRunAllRules.ToolTipText = "Run All steps for all Rules for the selected config";
            // 
            // m_toolButtonCancel
            // 
            this.m_toolButtonCancel.ImageIndex = 19;
            this.m_toolButtonCancel.Name = "m_toolButtonCancel";
            this.m_toolButtonCancel.ToolTipText = "Cancel Run All Rules Execution";
            // 
            // m_toolButtonStepsSeparator6
            // 
            this.m_toolButtonStepsSeparator6.Name = "m_toolButtonStepsSeparator6";
            this.m_toolButtonStepsSeparator6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonExportToWord
            // 
            this.m_toolButtonExportToWord.ImageIndex = 25;
            this.m_toolButtonExportToWord.Name = "m_toolButtonExportToWord";
            this.m_toolButtonExportToWord.ToolTipText = "Generate Word Report";
            // 
            // m_toolButtonExportToPDF
            // 
            this.m_toolButtonExportToPDF.ImageIndex = 24;
            this.m_toolButtonExportToPDF.Name = "m_toolButtonExportToPDF";
            this.m_toolButtonExportToPDF.ToolTipText = "Generate PDF Report";
            // 
            // m_toolButtonExportToExcel
            // 
            this.m_toolButtonExportToExcel.ImageIndex = 3;
            this.m_toolButtonExportToExcel.Name = "m_toolButtonExportToExcel";
            this.m_toolButtonExportToExcel.ToolTipText = "Generate Excel Report";
            // 
            // m_toolButtonStepsSeparator7
            // 
            this.m_toolButtonStepsSeparator7.Name = "m_toolButtonStepsSeparator7";
            this.m_toolButtonStepsSeparator7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonClearEventLog
            // 
            this.m_toolButtonClearEventLog.ImageIndex = 0;
            this.m_toolButtonClearEventLog.Name = "m_toolButtonClearEventLog";
            this.m_toolButtonClearEventLog.ToolTipText = "Clear Audit logs and Rules State Checkboxes";
            // 
            // m_tabControlEventLog
            // 
            this.m_tabControlEventLog.Controls.Add(this.tabEventLog);
            this.m_tabControlEventLog.Controls.Add(this.tabSummary);
            this.m_tabControlEventLog.Controls.Add(this.tabAdminLogin);
            this.m_tabControlEventLog.Controls.Add(this.tabRemoteAccess);
            this.m_tabControlEventLog.Controls.Add(this.tabUnAuthOutgoingCalls);
            this.m_tabControlEventLog.Controls.Add(this.tabRestrictedTerminals);
            this.m_tabControlEventLog.Controls.Add(this.tabLimitIncomingCalls);
            this.m_tabControlEventLog.Controls.Add(this.tabLimitOutgoingCalls);
            this.m_tabControlEventLog.Controls.Add(this.tabLimitCallingPermission);
            this.m_tabControlEventLog.Controls.Add(this.tabAddSecurityMeasures);
            this.m_tabControlEventLog.Controls.Add(this.tabVoiceRecognitionPorts);
            this.m_tabControlEventLog.Controls.Add(this.tabMonitoringCalls);
            this.m_tabControlEventLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_tabControlEventLog.Location = new System.Drawing.Point(0, 378);
            this.m_tabControlEventLog.Name = "m_tabControlEventLog";
            this.m_tabControlEventLog.SelectedIndex = 0;
            this.m_tabControlEventLog.Size = new System.Drawing.Size(736, 110);
            this.m_tabControlEventLog.TabIndex = 2;
            this.m_tabControlEventLog.Selected += new System.Windows.Forms.TabControlEventHandler(this.m_tabControlEventLog_Selected);
            // 
            // tabEventLog
            // 
            this.tabEventLog.Controls.Add(this.m_dataGridViewEventLog);
            this.tabEventLog.Location = new System.Drawing.Point(4, 22);
            this.tabEventLog.Name = "tabEventLog";
            this.tabEventLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabEventLog.Size = new System.Drawing.Size(728, 84);
            this.tabEventLog.TabIndex = 0;
            this.tabEventLog.Text = "Event Log";
            this.tabEventLog.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewEventLog
            // 
            this.m_dataGridViewEventLog.AllowUserToAddRows = false;
            this.m_dataGridViewEventLog.AllowUserToDeleteRows = false;
            this.m_dataGridViewEventLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewEventLog.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewEventLog.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewEventLog.Name = "m_dataGridViewEventLog";
            this.m_dataGridViewEventLog.ReadOnly = true;
            this.m_dataGridViewEventLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewEventLog.Size = new System.Drawing.Size(728, 84);
            this.m_dataGridViewEventLog.TabIndex = 0;
            this.m_dataGridViewEventLog.VirtualMode = true;
            this.m_dataGridViewEventLog.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewEventLog_DataBindingComplete);
            
            // 
            // tabSummary
            // 
            this.tabSummary.Controls.Add(this.m_dataGridViewSummary);
            this.tabSummary.Location = new System.Drawing.Point(4, 22);
            this.tabSummary.Name = "tabSummary";
            this.tabSummary.Size = new System.Drawing.Size(728, 84);
            this.tabSummary.TabIndex = 11;
            this.tabSummary.Text = "Summary";
            this.tabSummary.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewSummary
            // 
            this.m_dataGridViewSummary.AllowUserToAddRows = false;
            this.m_dataGridViewSummary.AllowUserToDeleteRows = false;
            this.m_dataGridViewSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewSummary.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewSummary.ColumnHeadersVisible = false;
            this.m_dataGridViewSummary.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewSummary.Name = "m_dataGridViewSummary";
            this.m_dataGridViewSummary.Size = new System.Drawing.Size(725, 81);
            this.m_dataGridViewSummary.TabIndex = 0;
            // 
            // tabAdminLogin
            // 
            this.tabAdminLogin.Controls.Add(this.m_dataGridViewAdministrativeLogin);
            this.tabAdminLogin.Location = new System.Drawing.Point(4, 22);
            this.tabAdminLogin.Name = "tabAdminLogin";
            this.tabAdminLogin.Padding = new System.Windows.Forms.Padding(3);
            this.tabAdminLogin.Size = new System.Drawing.Size(728, 84);
            this.tabAdminLogin.TabIndex = 1;
            this.tabAdminLogin.Text = "Administrative Logins";
            this.tabAdminLogin.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewAdministrativeLogin
            // 
            this.m_dataGridViewAdministrativeLogin.AllowUserToAddRows = false;
            this.m_dataGridViewAdministrativeLogin.AllowUserToDeleteRows = false;
            this.m_dataGridViewAdministrativeLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewAdministrativeLogin.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewAdministrativeLogin.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewAdministrativeLogin.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewAdministrativeLogin.Name = "m_dataGridViewAdministrativeLogin";
            this.m_dataGridViewAdministrativeLogin.ReadOnly = true;
            this.m_dataGridViewAdministrativeLogin.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewAdministrativeLogin.Size = new System.Drawing.Size(728, 84);
            this.m_dataGridViewAdministrativeLogin.TabIndex = 0;
            this.m_dataGridViewAdministrativeLogin.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewAdministrativeLogin_DataBindingComplete);
            // 
            // tabRemoteAccess
            // 
            this.tabRemoteAccess.Controls.Add(this.m_dataGridViewRemoteAccess);
            this.tabRemoteAccess.Location = new System.Drawing.Point(4, 22);
            this.tabRemoteAccess.Name = "tabRemoteAccess";
            this.tabRemoteAccess.Size = new System.Drawing.Size(728, 84);
            this.tabRemoteAccess.TabIndex = 2;
            this.tabRemoteAccess.Text = "Remote Access";
            this.tabRemoteAccess.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewRemoteAccess
            // 
            this.m_dataGridViewRemoteAccess.AllowUserToAddRows = false;
            this.m_dataGridViewRemoteAccess.AllowUserToDeleteRows = false;
            this.m_dataGridViewRemoteAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewRemoteAccess.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewRemoteAccess.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewRemoteAccess.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewRemoteAccess.Name = "m_dataGridViewRemoteAccess";
            this.m_dataGridViewRemoteAccess.ReadOnly = true;
            this.m_dataGridViewRemoteAccess.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewRemoteAccess.Size = new System.Drawing.Size(728, 84);
            this.m_dataGridViewRemoteAccess.TabIndex = 0;
            this.m_dataGridViewRemoteAccess.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewRemoteAccess_DataBindingComplete);
            // 
            // tabUnAuthOutgoingCalls
            // 
            this.tabUnAuthOutgoingCalls.Controls.Add(this.m_dataGridViewUnauthorizedOutgoingCalls);
            this.tabUnAuthOutgoingCalls.Location = new System.Drawing.Point(4, 22);
            this.tabUnAuthOutgoingCalls.Name = "tabUnAuthOutgoingCalls";
            this.tabUnAuthOutgoingCalls.Size = new System.Drawing.Size(728, 84);
            this.tabUnAuthOutgoingCalls.TabIndex = 3;
            this.tabUnAuthOutgoingCalls.Text = "Unauthorized Outgoing Calls";
            this.tabUnAuthOutgoingCalls.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewUnauthorizedOutgoingCalls
            // 
            this.m_dataGridViewUnauthorizedOutgoingCalls.AllowUserToAddRows = false;
            this.m_dataGridViewUnauthorizedOutgoingCalls.AllowUserToDeleteRows = false;
            this.m_dataGridViewUnauthorizedOutgoingCalls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewUnauthorizedOutgoingCalls.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewUnauthorizedOutgoingCalls.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewUnauthorizedOutgoingCalls.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewUnauthorizedOutgoingCalls.Name = "m_dataGridViewUnauthorizedOutgoingCalls";
            this.m_dataGridViewUnauthorizedOutgoingCalls.ReadOnly = true;
            this.m_dataGridViewUnauthorizedOutgoingCalls.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewUnauthorizedOutgoingCalls.Size = new System.Drawing.Size(728, 84);
            this.m_dataGridViewUnauthorizedOutgoingCalls.TabIndex = 0;
            this.m_dataGridViewUnauthorizedOutgoingCalls.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewUnauthorizedOutgoingCalls_DataBindingComplete);
            // 
            // tabRestrictedTerminals
            // 
            this.tabRestrictedTerminals.Controls.Add(this.m_dataGridViewRestrictingTerminals);
            this.tabRestrictedTerminals.Location = new System.Drawing.Point(4, 22);
            this.tabRestrictedTerminals.Name = "tabRestrictedTerminals";
            this.tabRestrictedTerminals.Size = new System.Drawing.Size(728, 84);
            this.tabRestrictedTerminals.TabIndex = 6;
            this.tabRestrictedTerminals.Text = "Restricting Terminals";
            this.tabRestrictedTerminals.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewRestrictingTerminals
            // 
            this.m_dataGridViewRestrictingTerminals.AllowUserToAddRows = false;
            this.m_dataGridViewRestrictingTerminals.AllowUserToDeleteRows = false;
            this.m_dataGridViewRestrictingTerminals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewRestrictingTerminals.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewRestrictingTerminals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewRestrictingTerminals.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewRestrictingTerminals.Name = "m_dataGridViewRestrictingTerminals";
            this.m_dataGridViewRestrictingTerminals.ReadOnly = true;
            this.m_dataGridViewRestrictingTerminals.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewRestrictingTerminals.Size = new System.Drawing.Size(728, 82);
            this.m_dataGridViewRestrictingTerminals.TabIndex = 0;
            this.m_dataGridViewRestrictingTerminals.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewRestrictingTerminals_DataBindingComplete);
            // 
            // tabLimitIncomingCalls
            // 
            this.tabLimitIncomingCalls.Controls.Add(this.m_dataGridViewLimitIncomingCalls);
            this.tabLimitIncomingCalls.Location = new System.Drawing.Point(4, 22);
            this.tabLimitIncomingCalls.Name = "tabLimitIncomingCalls";
            this.tabLimitIncomingCalls.Size = new System.Drawing.Size(728, 84);
            this.tabLimitIncomingCalls.TabIndex = 7;
            this.tabLimitIncomingCalls.Text = "Limit Incoming Calls";
            this.tabLimitIncomingCalls.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewLimitIncomingCalls
            // 
            this.m_dataGridViewLimitIncomingCalls.AllowUserToAddRows = false;
            this.m_dataGridViewLimitIncomingCalls.AllowUserToDeleteRows = false;
            this.m_dataGridViewLimitIncomingCalls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewLimitIncomingCalls.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewLimitIncomingCalls.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewLimitIncomingCalls.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewLimitIncomingCalls.Name = "m_dataGridViewLimitIncomingCalls";
            this.m_dataGridViewLimitIncomingCalls.ReadOnly = true;
            this.m_dataGridViewLimitIncomingCalls.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewLimitIncomingCalls.Size = new System.Drawing.Size(725, 84);
            this.m_dataGridViewLimitIncomingCalls.TabIndex = 0;
            this.m_dataGridViewLimitIncomingCalls.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewLimitIncomingCalls_DataBindingComplete);
            // 
            // tabLimitOutgoingCalls
            // 
            this.tabLimitOutgoingCalls.Controls.Add(this.m_dataGridViewLimitOutgoingCalls);
            this.tabLimitOutgoingCalls.Location = new System.Drawing.Point(4, 22);
            this.tabLimitOutgoingCalls.Name = "tabLimitOutgoingCalls";
            this.tabLimitOutgoingCalls.Size = new System.Drawing.Size(728, 84);
            this.tabLimitOutgoingCalls.TabIndex = 8;
            this.tabLimitOutgoingCalls.Text = "Limit Outgoing Calls";
            this.tabLimitOutgoingCalls.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewLimitOutgoingCalls
            // 
            this.m_dataGridViewLimitOutgoingCalls.AllowUserToAddRows = false;
            this.m_dataGridViewLimitOutgoingCalls.AllowUserToDeleteRows = false;
            this.m_dataGridViewLimitOutgoingCalls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewLimitOutgoingCalls.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewLimitOutgoingCalls.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewLimitOutgoingCalls.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewLimitOutgoingCalls.Name = "m_dataGridViewLimitOutgoingCalls";
            this.m_dataGridViewLimitOutgoingCalls.ReadOnly = true;
            this.m_dataGridViewLimitOutgoingCalls.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewLimitOutgoingCalls.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewLimitOutgoingCalls.TabIndex = 0;
            this.m_dataGridViewLimitOutgoingCalls.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewLimitOutgoingCalls_DataBindingComplete);
            // 
            // tabLimitCallingPermission
            // 
            this.tabLimitCallingPermission.Controls.Add(this.m_dataGridViewLimitCallingPermissions);
            this.tabLimitCallingPermission.Location = new System.Drawing.Point(4, 22);
            this.tabLimitCallingPermission.Name = "tabLimitCallingPermission";
            this.tabLimitCallingPermission.Size = new System.Drawing.Size(728, 84);
            this.tabLimitCallingPermission.TabIndex = 8;
            this.tabLimitCallingPermission.Text = "Limit Calling Permissions";
            this.tabLimitCallingPermission.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewLimitCallingPermissions
            // 
            this.m_dataGridViewLimitCallingPermissions.AllowUserToAddRows = false;
            this.m_dataGridViewLimitCallingPermissions.AllowUserToDeleteRows = false;
            this.m_dataGridViewLimitCallingPermissions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewLimitCallingPermissions.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewLimitCallingPermissions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewLimitCallingPermissions.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewLimitCallingPermissions.Name = "m_dataGridViewLimitCallingPermissions";
            this.m_dataGridViewLimitCallingPermissions.ReadOnly = true;
            this.m_dataGridViewLimitCallingPermissions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewLimitCallingPermissions.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewLimitCallingPermissions.TabIndex = 0;
            this.m_dataGridViewLimitCallingPermissions.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewLimitCallingPermissions_DataBindingComplete);
            // 
            // tabAddSecurityMeasures
            // 
            this.tabAddSecurityMeasures.Controls.Add(this.m_dataGridViewAdditionalSecurity);
            this.tabAddSecurityMeasures.Location = new System.Drawing.Point(4, 22);
            this.tabAddSecurityMeasures.Name = "tabAddSecurityMeasures";
            this.tabAddSecurityMeasures.Size = new System.Drawing.Size(728, 84);
            this.tabAddSecurityMeasures.TabIndex = 8;
            this.tabAddSecurityMeasures.Text = "Additional Security Measures from SAT Report";
            this.tabAddSecurityMeasures.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewAdditionalSecurity
            // 
            this.m_dataGridViewAdditionalSecurity.AllowUserToAddRows = false;
            this.m_dataGridViewAdditionalSecurity.AllowUserToDeleteRows = false;
            this.m_dataGridViewAdditionalSecurity.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewAdditionalSecurity.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewAdditionalSecurity.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewAdditionalSecurity.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewAdditionalSecurity.Name = "m_dataGridViewAdditionalSecurity";
            this.m_dataGridViewAdditionalSecurity.ReadOnly = true;
            this.m_dataGridViewAdditionalSecurity.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewAdditionalSecurity.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewAdditionalSecurity.TabIndex = 0;
            this.m_dataGridViewAdditionalSecurity.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewAdditionalSecurity_DataBindingComplete);
            // 
            // tabVoiceRecognitionPorts
            // 
            this.tabVoiceRecognitionPorts.Controls.Add(this.m_dataGridViewVoicePorts);
            this.tabVoiceRecognitionPorts.Location = new System.Drawing.Point(4, 22);
            this.tabVoiceRecognitionPorts.Name = "tabVoiceRecognitionPorts";
            this.tabVoiceRecognitionPorts.Size = new System.Drawing.Size(728, 84);
            this.tabVoiceRecognitionPorts.TabIndex = 8;
            this.tabVoiceRecognitionPorts.Text = "Voice Recognition Ports and Messaging Ports";
            this.tabVoiceRecognitionPorts.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewVoicePorts
            // 
            this.m_dataGridViewVoicePorts.AllowUserToAddRows = false;
            this.m_dataGridViewVoicePorts.AllowUserToDeleteRows = false;
            this.m_dataGridViewVoicePorts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewVoicePorts.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewVoicePorts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewVoicePorts.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewVoicePorts.Name = "m_dataGridViewVoicePorts";
            this.m_dataGridViewVoicePorts.ReadOnly = true;
            this.m_dataGridViewVoicePorts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewVoicePorts.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewVoicePorts.TabIndex = 0;
            this.m_dataGridViewVoicePorts.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewVoicePorts_DataBindingComplete);
            // 
            // tabMonitoringCalls
            // 
            this.tabMonitoringCalls.Controls.Add(this.m_dataGridViewMonitoringCalls);
            this.tabMonitoringCalls.Location = new System.Drawing.Point(4, 22);
            this.tabMonitoringCalls.Name = "tabMonitoringCalls";
            this.tabMonitoringCalls.Size = new System.Drawing.Size(728, 84);
            this.tabMonitoringCalls.TabIndex = 9;
            this.tabMonitoringCalls.Text = "Monitoring or Eavesdropping on the Telephone Conversation";
            this.tabMonitoringCalls.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewMonitoringCalls
            // 
            this.m_dataGridViewMonitoringCalls.AllowUserToAddRows = false;
            this.m_dataGridViewMonitoringCalls.AllowUserToDeleteRows = false;
            this.m_dataGridViewMonitoringCalls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewMonitoringCalls.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewMonitoringCalls.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewMonitoringCalls.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewMonitoringCalls.Name = "m_dataGridViewMonitoringCalls";
            this.m_dataGridViewMonitoringCalls.ReadOnly = true;
            this.m_dataGridViewMonitoringCalls.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewMonitoringCalls.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewMonitoringCalls.TabIndex = 0;
            this.m_dataGridViewMonitoringCalls.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewMonitoringCalls_DataBindingComplete);
            // 
            // m_statusBar
            // 
            this.m_statusBar.Location = new System.Drawing.Point(0, 488);
            this.m_statusBar.Name = "m_statusBar";
            this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.m_panelStatusText,
            this.m_panelProgress});
            this.m_statusBar.ShowPanels = true;
            this.m_statusBar.Size = new System.Drawing.Size(736, 22);
            this.m_statusBar.TabIndex = 13;
            // 
            // m_panelStatusText
            // 
            this.m_panelStatusText.Name = "m_panelStatusText";
            this.m_panelStatusText.Text = "Ready";
            this.m_panelStatusText.Width = 400;
            // 
            // m_panelProgress
            // 
            this.m_panelProgress.Name = "m_panelProgress";
            this.m_panelProgress.Width = 35;
            // 
            // m_pageDescription
            // 
            this.m_pageDescription.Location = new System.Drawing.Point(0, 0);
            this.m_pageDescription.Name = "m_pageDescription";
            this.m_pageDescription.Size = new System.Drawing.Size(200, 100);
            this.m_pageDescription.TabIndex = 0;
            // 
            // m_mainAuditSeparator1
            // 
            this.m_mainAuditSeparator1.Name = "m_mainAuditSeparator1";
            this.m_mainAuditSeparator1.Size = new System.Drawing.Size(147, 6);
            // 
            // m_gridStyleEventLog
            // 
            this.m_gridStyleEventLog.DataGrid = null;
            this.m_gridStyleEventLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // SATUIMainForm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit; 
            this.ClientSize = new System.Drawing.Size(736, 537);
            this.Controls.Add(this.m_splitContainer);
            this.MainMenuStrip = this.m_mainMenu;
            this.Name = "SATUIMainForm";
            this.Text = "Security Audit Tool";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SATUIMainForm_FormClosed);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.m_mainMenu.ResumeLayout(false);
            this.m_mainMenu.PerformLayout();
            this.m_panelStepsDetails.ResumeLayout(false);
            this.m_panelStepsDetails.PerformLayout();
            this.m_panelSteps.ResumeLayout(false);
            this.m_panelSteps.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).EndInit();
            this.m_panelDescription.ResumeLayout(false);
            this.m_panelTopics.ResumeLayout(false);
            this.m_panelTopics.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).EndInit();
            this.m_tabControlEventLog.ResumeLayout(false);
            this.tabEventLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).EndInit();
            this.tabSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewSummary)).EndInit();
            this.tabAdminLogin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewAdministrativeLogin)).EndInit();
            this.tabRemoteAccess.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewRemoteAccess)).EndInit();
            this.tabUnAuthOutgoingCalls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewUnauthorizedOutgoingCalls)).EndInit();
            this.tabRestrictedTerminals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewRestrictingTerminals)).EndInit();
            this.tabLimitIncomingCalls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewLimitIncomingCalls)).EndInit();
            this.tabLimitOutgoingCalls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewLimitOutgoingCalls)).EndInit();
            this.tabLimitCallingPermission.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewLimitCallingPermissions)).EndInit();
            this.tabAddSecurityMeasures.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewAdditionalSecurity)).EndInit();
            this.tabVoiceRecognitionPorts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewVoicePorts)).EndInit();
            this.tabMonitoringCalls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewMonitoringCalls)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelProgress)).EndInit();
            this.ResumeLayout(false);

        }

      #endregion
    }
}
