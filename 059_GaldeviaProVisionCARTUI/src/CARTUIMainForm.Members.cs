/*
 * Holds the CART main form's controls and per-project state, builds the form, starts a project and
 * keeps the step controls in line with the audit state. The constructor hides the topic log tabs
 * and subscribes the form to the shared RuleExecution events. CreateProject lists the topics from
 * CART.xml and the user rule file and rebuilds the per-config step states. After that, Run,
 * Override and UncheckLast change the states in stateArrayList and the Run? choices in ifRunArray,
 * and EnableButtons recomputes the enabled controls from both. Each topic's row index in
 * m_gridTopics and each step's row index in m_gridSteps are used directly as indexes into those
 * two lists, so the grids and the lists must stay in the same order.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.CART.Model;
using Galdevia.ProVision.CART.UI.Reports;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.CART.UI
{
    /// <summary>
    /// Main UI Form for CART tool: its controls and state, its start, the helpers the other parts
    /// of the form call and the handlers its menus, tool bars and grids are wired to.
    /// </summary>
    public partial class CARTUIMainForm : Form
    {
        #region Controls

        /// <summary>
        /// Dispose releases these designer-created components before the base form is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList m_imageList;
        private System.Windows.Forms.SplitContainer m_splitContainer;
        private System.Windows.Forms.MenuStrip m_mainMenu;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenufile;
        private System.Windows.Forms.ToolStripMenuItem m_fileMenuNew;
        private System.Windows.Forms.ToolStripSeparator m_mainFileSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_fileMenuExit;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuView;
        private System.Windows.Forms.ToolStripMenuItem m_mainViewSwap;
        private System.Windows.Forms.ToolStripMenuItem m_mainViewEventLog;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuAudit;
        private System.Windows.Forms.ToolStripMenuItem m_menuImportRule;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_mainAuditRunStep;
        private System.Windows.Forms.ToolStripMenuItem m_mainAuditRunAll;
        private System.Windows.Forms.ToolStripMenuItem m_mainAuditOverride;
        private System.Windows.Forms.ToolStripMenuItem m_mainAuditUncheckStep;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuTools;
        private System.Windows.Forms.ToolStripMenuItem m_mainToolsExportToExcel;
        private System.Windows.Forms.ToolStripMenuItem m_MenuToolsPreviousReports;
        private System.Windows.Forms.ToolStripMenuItem m_menuToolsClearEventLog;
        private System.Windows.Forms.ToolStripMenuItem m_mainMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem m_mainHelpContents;
        private System.Windows.Forms.ToolStripMenuItem m_mainHelpAboutCART;
        private System.Windows.Forms.Splitter m_splitterEventLog;
        private System.Windows.Forms.Panel m_panelStepsDetails;
        private System.Windows.Forms.ToolBar m_toolBarSteps;
        private System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator1;
        private System.Windows.Forms.ToolBarButton m_toolButtonRunNext;
        private System.Windows.Forms.ToolBarButton m_toolButtonRunAll;
        private System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator2;
        private System.Windows.Forms.ToolBarButton m_toolButtonOverride;
        private System.Windows.Forms.ToolBarButton m_toolButtonUncheckLast;
        private System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator3;
        private System.Windows.Forms.Panel m_panelSteps;
        /// <summary>
        /// Steps-grid cells are read by position throughout: 0 is the step state (0, 1 or 2), 1 is
        /// the Run? box, 2 is the Yes/No user-defined flag and 3 is the step name.
        /// </summary>
        private System.Windows.Forms.DataGridView m_gridSteps;
        private System.Windows.Forms.DataGridViewCheckBoxColumn mColStepState;
        private System.Windows.Forms.DataGridViewCheckBoxColumn mColStepRun;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColUDS;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColStepSteps;
        private System.Windows.Forms.Label m_labelAuditRuleSteps;
        private System.Windows.Forms.Splitter m_splitterStepDetails;
        private System.Windows.Forms.Panel m_panelDescription;
        private System.Windows.Forms.TabControl m_tabStepDetails;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.RichTextBox m_textDescription;
        private System.Windows.Forms.TabPage m_pageParameters;
        private System.Windows.Forms.Panel m_panelParameters;
        private System.Windows.Forms.Label m_labelParam;
        private System.Windows.Forms.DataGridView m_gridParameters;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_FormName;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_FieldName;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_Fid;
        private System.Windows.Forms.Splitter m_splitterSteps;
        private System.Windows.Forms.Panel m_panelTopics;
        private System.Windows.Forms.Label m_labelAuditRule;
        /// <summary>
        /// Topics-grid cells are read by position: 0 is the done checkbox, 1 is the Yes/No
        /// user-defined flag and 2 is the topic name. CreateProject adds every row in that shape.
        /// </summary>
        private System.Windows.Forms.DataGridView m_gridTopics;
        private System.Windows.Forms.DataGridViewCheckBoxColumn mColState;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColUDR;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColRules;
        private System.Windows.Forms.ToolBar m_toolBar;
        private System.Windows.Forms.ToolBarButton m_toolButtonNew;
        private System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator4;
        private System.Windows.Forms.ToolBarButton m_toolButtonEventLog;
        private System.Windows.Forms.ToolBarButton m_toolButtonSwap;
        private System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator5;
        private System.Windows.Forms.ToolBarButton m_toolButtonRunAllRules;
        private System.Windows.Forms.ToolBarButton m_toolButtonCancel;
        private System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator6;
        private System.Windows.Forms.ToolBarButton m_toolButtonExportToExcel;
        private System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator7;
        private System.Windows.Forms.ToolBarButton m_toolButtonClearEventLog;
        private System.Windows.Forms.TabControl m_tabControlEventLog;
        private System.Windows.Forms.TabPage tabEventlog;
        private System.Windows.Forms.DataGridView m_dataGridViewEventLog;
        private System.Windows.Forms.TabPage tabPageSummary;
        private System.Windows.Forms.DataGridView m_dataGridViewSummary;
        private System.Windows.Forms.TabPage tabRoutePattern;
        private System.Windows.Forms.DataGridView m_dataGridViewRoutePattern;
        private System.Windows.Forms.TabPage tabTrunkGroup;
        private System.Windows.Forms.DataGridView m_dataGridViewTrunkGroup;
        private System.Windows.Forms.TabPage tabLocations;
        private System.Windows.Forms.DataGridView m_dataGridViewLocations;
        private System.Windows.Forms.TabPage tabDialPlan;
        private System.Windows.Forms.DataGridView m_dataGridViewDialPlan;
        private System.Windows.Forms.TabPage tabIPNetworkRegion;
        private System.Windows.Forms.DataGridView m_dataGridViewIPNetworkRegion;
        private System.Windows.Forms.TabPage tabArsAar;
        private System.Windows.Forms.DataGridView m_dataGridViewARSAAR;
        private System.Windows.Forms.TabPage tabCOSGroup;
        private System.Windows.Forms.DataGridView m_dataGridViewCOS;
        private System.Windows.Forms.TabPage tabCOR;
        private System.Windows.Forms.DataGridView m_dataGridViewCOR;
        private System.Windows.Forms.TabPage tabIPCodecSet;
        private System.Windows.Forms.DataGridView m_dataGridViewIPCodecSet;
        private System.Windows.Forms.TabPage tabSLC;
        private System.Windows.Forms.DataGridView m_dataGridViewSLC;
        private System.Windows.Forms.TabPage tabSignalingGroup;
        private System.Windows.Forms.DataGridView m_dataGridViewSignalingGroup;
        private System.Windows.Forms.TabPage tabSystemParameters;
        private System.Windows.Forms.DataGridView m_dataGridViewSystemParameters;
        private System.Windows.Forms.TabPage tabAnnouncements;
        private System.Windows.Forms.DataGridView m_dataGridViewAnnouncements;
        private System.Windows.Forms.TabPage tabNodeNamesIP;
        private System.Windows.Forms.DataGridView m_dataGridViewNodeNamesIP;
        private System.Windows.Forms.TabPage tabIPserverInterface;
        private System.Windows.Forms.DataGridView m_dataGridViewIPserverInterface;
        private System.Windows.Forms.TabPage tabMeasurements;
        private System.Windows.Forms.DataGridView m_dataGridViewMeasurements;
        private System.Windows.Forms.TabPage tabRemoteAccess;
        private System.Windows.Forms.DataGridView m_dataGridViewRemoteAccess;
        private System.Windows.Forms.TabPage tabPlatformChecks;
        private System.Windows.Forms.DataGridView m_dataGridViewPlatformChecks;
        private System.Windows.Forms.TabPage tabUDR;
        private System.Windows.Forms.DataGridView m_dataGridViewUserDefinedRules;
        private System.Windows.Forms.StatusBar m_statusBar;
        private System.Windows.Forms.StatusBarPanel m_panelStatusText;
        private System.Windows.Forms.StatusBarPanel m_panelProgress;
        private System.Windows.Forms.TabPage m_pageDescription;
        private System.Windows.Forms.ToolStripSeparator m_mainAuditSeparator1;
        private System.Windows.Forms.DataGridTableStyle m_gridStyleEventLog;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;

        #endregion

        #region State

        protected string[] m_arguments;
        protected uint m_msgId;
        protected CARTProject m_project;
        private ProjectDataset m_projectDataset;

        /// <summary>
        /// Full paths of the configs the audit runs on; the project's name and description.
        /// </summary>
        protected ArrayList m_configList = new ArrayList();
        protected string m_config = String.Empty;
        protected string m_description;

        /// <summary>
        /// Per config, per topic row: the state of each step (0 not run, 1 ran, 2 ran with
        /// errors). Per topic row: the Run? value of each step.
        /// </summary>
        private ArrayList stateArrayList;
        /// <summary>
        /// Each entry is a string array whose values are mColStepRun.TrueValue or FalseValue.
        /// GetRunAllSteps compares them to TrueValue by string equality.
        /// </summary>
        private ArrayList ifRunArray;

        /// <summary>
        /// Set by the log-clearing code; while it is set, a topic click or arrow key also sets
        /// topicGridCellClicked.
        /// </summary>
        private bool clearLogClicked = false;
        private bool topicGridCellClicked = false;
        /// <summary>
        /// Stays false until the constructor has finished, so m_gridSteps_CellContentClick ignores
        /// clicks made during set-up.
        /// </summary>
        private bool bInit = false;
        private int m_gridTopicRow = 0;

        /// <summary>
        /// Set once in the constructor. CreateProject loads user-defined topics only when this file
        /// exists, and getFileAndValidate needs it to exist after the import dialog closes.
        /// </summary>
        private string userRuleFile;
        private XDocument userFile;

        /// <summary>
        /// Set while a topic's event log tab is off the tab control.
        /// </summary>
        private bool addTabRoutePattern = true;
        private bool addTabTrunkGroup = true;
        private bool addTabLocations = true;
        private bool addTabDialPlan = true;
        private bool addTabIPNetworkRegion = true;
        private bool addTabArsAar = true;
        private bool addTabCosGroup = true;
        private bool addTabCOR = true;
        private bool addTabIPCodecSet = true;
        private bool addTabSLC = true;
        private bool addtabSignalingGroup = true;
        private bool addtabSystemParameters = true;
        private bool addtabAnnouncements = true;
        private bool addtabNodeNamesIP = true;
        private bool addtabIPserverInterface = true;
        private bool addtabMeasurements = true;
        private bool addtabRemoteAccess = true;
        private bool addtabPlatformChecks = true;
        private bool addTabUDR = true;

        /// <summary>
        /// These delegate instances are kept so that FormClosed can remove the same instances it
        /// added. Each is null until the constructor subscribes it.
        /// </summary>
        protected RuleExecution.LogEventDelegate evLog;
        protected RuleExecution.StepRunDelegate evStepRun;
        protected RuleExecution.TopicToRunDelegate evTopicToRun;
        protected RuleExecution.TopicRunDelegate evTopicRun;

        /// <summary>
        /// The log grids in the order of the report's sheets (GenerateReport.ListOfAllExcelTabs);
        /// the first, the cover, reads none.
        /// </summary>
        private DataGridView[] m_LogsDataGridView;

        /// <summary>
        /// Looked up under Config.CARTRulesXMLPath when a project is created.
        /// </summary>
        private const string CART_RULES_FILE = "CART.xml";

        #endregion

        /// <summary>
        /// The order is fixed. The controls must exist before the buttons, grids and tabs are
        /// touched, and the events are subscribed last, just before bInit opens the Run? clicks.
        /// </summary>
        public CARTUIMainForm(string[] arguments, uint msgId)
        {
            m_arguments = arguments;
            m_msgId = msgId;

            // Must come before every control access below.
            InitializeComponent();

            // Keeps the project-dependent controls disabled until CreateProject succeeds and calls
            // this with true.
            EnableDisableUIButtons(false);

            // The project wraps this dataset; both live for the whole form.
            m_projectDataset = new ProjectDataset();
            m_project = new CARTProject(m_projectDataset);
            userRuleFile = Path.Combine(Config.ConfigDataPath, Config.CARTUserDefinedRuleFile);

            m_LogsDataGridView = new DataGridView[] { m_dataGridViewEventLog, m_dataGridViewSummary, m_dataGridViewRoutePattern,
                m_dataGridViewTrunkGroup, m_dataGridViewLocations, m_dataGridViewDialPlan, m_dataGridViewIPNetworkRegion,
                m_dataGridViewARSAAR, m_dataGridViewCOR, m_dataGridViewCOS, m_dataGridViewSLC, m_dataGridViewSignalingGroup,
                m_dataGridViewSystemParameters, m_dataGridViewAnnouncements, m_dataGridViewNodeNamesIP,
                m_dataGridViewIPserverInterface, m_dataGridViewIPCodecSet, m_dataGridViewMeasurements,
                m_dataGridViewRemoteAccess, m_dataGridViewUserDefinedRules };
            // GenerateExcelReport calls this again before each report, so the grids are rebound
            // each time.
            InitializeDataSourcesForLog();

            // A topic's tab is added when the topic first logs (AddEventLogTabForTable).
            m_tabControlEventLog.TabPages.Remove(tabRoutePattern);
            m_tabControlEventLog.TabPages.Remove(tabTrunkGroup);
            m_tabControlEventLog.TabPages.Remove(tabDialPlan);
            m_tabControlEventLog.TabPages.Remove(tabIPNetworkRegion);
            m_tabControlEventLog.TabPages.Remove(tabArsAar);
            m_tabControlEventLog.TabPages.Remove(tabCOSGroup);
            m_tabControlEventLog.TabPages.Remove(tabCOR);
            m_tabControlEventLog.TabPages.Remove(tabSLC);
            m_tabControlEventLog.TabPages.Remove(tabSignalingGroup);
            m_tabControlEventLog.TabPages.Remove(tabSystemParameters);
            m_tabControlEventLog.TabPages.Remove(tabAnnouncements);
            m_tabControlEventLog.TabPages.Remove(tabNodeNamesIP);
            m_tabControlEventLog.TabPages.Remove(tabIPserverInterface);
            m_tabControlEventLog.TabPages.Remove(tabIPCodecSet);
            m_tabControlEventLog.TabPages.Remove(tabMeasurements);
            m_tabControlEventLog.TabPages.Remove(tabRemoteAccess);
            m_tabControlEventLog.TabPages.Remove(tabPlatformChecks);
            m_tabControlEventLog.TabPages.Remove(tabUDR);

            // Subscribes to the shared RuleExecution singleton. FormClosed removes exactly these
            // delegate instances.
            evLog = new RuleExecution.LogEventDelegate(LogAdded);
            // RuleExecution may raise these from another thread; each handler re-invokes itself on
            // the UI thread.
            RuleExecution.Instance.LogEvent += evLog;
            evStepRun = new RuleExecution.StepRunDelegate(StepRun);
            RuleExecution.Instance.StepRun += evStepRun;
            evTopicToRun = new RuleExecution.TopicToRunDelegate(TopicToRun);
            RuleExecution.Instance.TopicToRun += evTopicToRun;
            evTopicRun = new RuleExecution.TopicRunDelegate(TopicRun);
            RuleExecution.Instance.TopicRun += evTopicRun;

            // From here on, Run? clicks are handled.
            bInit = true;
        }

        #region Current topic and step

        protected string CurrentTopic
        {
            // Gives the topic name from column 2 of the current topic row; this is the name
            // StepRun and TopicToRun compare against.
            get { return (string)m_gridTopics.CurrentRow.Cells[2].Value; }
        }

        /// <summary>
        /// 0 when no row is current.
        /// </summary>
        protected int CurrentTopicIndex
        {
            get { return (m_gridTopics.CurrentRow != null) ? m_gridTopics.CurrentRow.Index : 0; }
        }

        protected int CurrentStepIndex
        {
            get { return (m_gridSteps.CurrentRow != null) ? m_gridSteps.CurrentRow.Index : 0; }
        }

        private bool IsUserDefinedTopic(int topicIndex)
        {
            // The flag is lowercased first, so the "Yes" and "No" that CreateProject writes
            // compare case-insensitively.
            return m_gridTopics.Rows[topicIndex].Cells[1].Value.ToString().ToLower() == "yes";
        }

        /// <summary>
        /// -1 when no row has that name.
        /// </summary>
        private int GetTopicIndex(string sTopic)
        {
            foreach (DataGridViewRow row in m_gridTopics.Rows)
            {
                // Names are compared exactly; if two rows share a name, the first one wins.
                if ((string)row.Cells[2].Value == sTopic)
                {
                    return row.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Position of the step in its topic's rules file; -1 when it is not there.
        /// </summary>
        private int GetStepIndex(string sTopic, string sStep)
        {
            // ReadSteps refills the shared XmlHelper.Steps list for this topic only, so the index
            // returned is local to the topic. Example: if the topic's steps are A, B, C and sStep
            // is "C", the result is 2.
            ReadSteps(sTopic, IsUserDefinedTopic(GetTopicIndex(sTopic)));
            return XmlHelper.Steps.IndexOf(sStep);
        }

        private static void ReadSteps(string sTopic, bool userDefined)
        {
            if (userDefined)
            {
                // User-defined topics are read from the user rule data and predefined ones from
                // the CART rules, and either way the result lands in XmlHelper.Steps.
                XmlHelper.ReadUserDefinedRuleSteps(sTopic);
            }
            else
            {
                XmlHelper.ReadStepsForTopic(sTopic);
            }
        }

        #endregion

        #region Project

        /// <summary>
        /// Asks for the project (ProjectPropertiesForm), then loads the CM tables of its configs
        /// and the rules, and lists the topics.
        /// </summary>
        protected void CreateProject()
        {
            try
            {
                // Asks for confirmation only when a project is already loaded, that is, when
                // configs exist; Cancel keeps the current project untouched.
                if (m_configList.Count > 0 && MessageBox.Show("Would you like to start a new project", "Confirmation",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
                ProjectPropertiesForm projForm = new ProjectPropertiesForm(m_project);
                projForm.ShowDialog();
                // A cancelled properties dialog leaves the current project and its grids
                // unchanged.
                if (projForm.Cancelled)
                {
                    return;
                }

                // Without the SLC licence there is no audit type to choose: the CART checks run.
                Config.IsRunCARTChecked = projForm.IsAuditTypeBoxVisible ? projForm.IsRunCARTChecked : true;
                // SLC checks run only when the audit-type box was shown and SLC was ticked in it.
                Config.IsRunSLCChecked = projForm.IsAuditTypeBoxVisible && projForm.IsRunSLCChecked;

                // When the dialog gives no config list, the single ConfigName becomes a one-item
                // list, so m_configList is never left empty here.
                ArrayList configs = (projForm.ConfigList.Count > 0) ? projForm.ConfigList : new ArrayList { projForm.ConfigName };
                m_configList = new ArrayList();
                foreach (string config in configs)
                {
                    // Backslashes become the platform's separator before the name is combined with
                    // the projects path. Example: "site\\cfg1" becomes "site/cfg1" on a system
                    // whose separator is '/'.
                    m_configList.Add(Path.Combine(Config.CARTPVNProjectsPath, config.Replace('\\', Path.DirectorySeparatorChar)));
                }
                m_config = projForm.ProjectName;
                m_description = projForm.Description;

                // The CM tables are set up for all configs at once, then the first config is made
                // the active one.
                CMTables.InitializeCMTablesForConfig(m_configList, projForm.SmgrConfigList, projForm.SoftwareVersion);
                CMTables.SwitchToConfig((string)m_configList[0]);

                // The predefined rules are loaded and their topics read before any topic row is
                // added.
                XmlHelper.LoadXMLData(Path.Combine(Config.CARTRulesXMLPath, CART_RULES_FILE));
                XmlHelper.ReadAllTopics();
                // The steps are cleared before the topics, so no step row is left belonging to a
                // removed topic.
                m_gridSteps.Rows.Clear();
                m_gridTopics.Rows.Clear();
                foreach (string topic in XmlHelper.Topics)
                {
                    // Predefined topics come first in the order of XmlHelper.Topics, with state
                    // "0" and flag "No". Their row indexes then become topic indexes into the
                    // state arrays.
                    m_gridTopics.Rows.Add("0", "No", topic);
                }
                if (File.Exists(userRuleFile))
                {
                    XmlHelper.LoadXMLData(userRuleFile);
                    // User-defined topics are appended after the predefined ones, one row per rule
                    // element under rules, named by its name attribute.
                    foreach (XElement rule in XDocument.Load(userRuleFile).Elements("rules").Elements("rule"))
                    {
                        m_gridTopics.Rows.Add("0", "Yes", (string)rule.Attribute("name"));
                    }
                }

                // Makes the step states of every config and topic, shows the first topic's steps
                // and empties the logs.
                ClearAllLogTables();
                // Buttons are enabled only after ClearAllLogTables has rebuilt the state arrays
                // that EnableButtons reads.
                EnableDisableUIButtons(true);
                EnableButtons();

                m_panelStatusText.Text = "Project created";
                // Logs the project name and then each selected config's full path.
                Logger.Instance().LogEvent("Project created : " + m_config);
                foreach (string config in m_configList)
                {
                    Logger.Instance().LogEvent("Selected Config : " + config);
                }
            }
            catch (Exception e)
            {
                // Any failure is only shown as a message. Fields set earlier in the try, such as
                // m_configList, m_config and Config's audit flags, keep their new values.
                WindowHelper.DisplayError(e.Message);
            }
        }

        #endregion

        #region Steps

        /// <summary>
        /// Shows the step's description and the form fields it reads.
        /// </summary>
        protected void DisplayDespAndParams(string stepName, string udrStep)
        {
            m_textDescription.Clear();
            m_gridParameters.Rows.Clear();
            // The flag comes from steps-grid column 2 and is compared lowercased, so "Yes" and
            // "yes" both select the user-defined details.
            if (udrStep.ToLower() == "yes")
            {
                // Each block adds one parameter row, but the description is replaced every time,
                // so the last block's description is the one shown. Example: three blocks give
                // three rows and the third block's text.
                foreach (UserDefinedRuleStepDetails block in XmlHelper.GetUserDefinedRuleStepDetails(CurrentTopic, stepName))
                {
                    m_textDescription.Text = block.Description;
                    m_gridParameters.Rows.Add(block.Table, block.FieldName, block.FieldId);
                }
            }
            else
            {
                // A predefined step has one description, and its data blocks supply the table,
                // field and field id rows.
                m_textDescription.Text = XmlHelper.GetDescriptionForStep(stepName);
                foreach (RuleStepDataBlock block in XmlHelper.GetStepDataBlockInfo(stepName))
                {
                    m_gridParameters.Rows.Add(block.TableName, block.FieldName, block.FidValue);
                }
            }
        }

        /// <summary>
        /// The pending state of a Run? box: its formatted value is true, or (under Mono, which
        /// formats a check box as its value) the column's TrueValue.
        /// </summary>
        private bool IsChecked(DataGridViewCell cell)
        {
            return Equals(cell.EditedFormattedValue, true) || Equals(cell.EditedFormattedValue, mColStepRun.TrueValue);
        }

        protected void EnableButtons()
        {
            if (m_gridSteps.Rows.Count > 0)
            {
                // Uses the stored Run? value, which is the committed one, not the pending edit
                // that IsChecked reads.
                bool bRun = Equals(m_gridSteps.Rows[CurrentStepIndex].Cells[1].Value, mColStepRun.TrueValue);
                EnableButtons(bRun, CurrentStepIndex, CurrentTopicIndex);
            }
        }

        /// <summary>
        /// Keeps the step's Run? value and enables the run, override and uncheck controls for the
        /// step (its state shown in the grid), Run All while a step of the topic has not run in
        /// some config, and Run All Rules while some topic is not done.
        /// </summary>
        protected void EnableButtons(bool bRun, int iIndex, int topicIndex)
        {
            // A step counts as locked once its state cell is not 0, that is, it has run or been
            // overridden. The next line stores the Run? choice as the column's True or False
            // string in ifRunArray.
            bool locked = Convert.ToInt32(m_gridSteps.Rows[iIndex].Cells[0].Value) != 0;
            (ifRunArray[topicIndex] as string[])[iIndex] = bRun ? (string)mColStepRun.TrueValue : (string)mColStepRun.FalseValue;

            // Run Next needs an unlocked step with Run? ticked; Override needs only an unlocked
            // step; Uncheck needs a locked step.
            m_toolButtonRunNext.Enabled = m_mainAuditRunStep.Enabled = !locked && bRun;
            m_toolButtonOverride.Enabled = m_mainAuditOverride.Enabled = !locked;
            m_toolButtonUncheckLast.Enabled = m_mainAuditUncheckStep.Enabled = locked;

            // The scan covers only as many steps as the steps grid has rows, so the grid must be
            // showing topic topicIndex. Example: two configs with states [1,0] and [1,1] give
            // true, because one step is still 0.
            bool bHasIncompleteSteps = false;
            foreach (ArrayList configStates in stateArrayList)
            {
                for (int i = 0; i < m_gridSteps.Rows.Count; i++)
                {
                    bHasIncompleteSteps |= (configStates[topicIndex] as int[])[i] == 0;
                }
            }
            m_toolButtonRunAll.Enabled = m_mainAuditRunAll.Enabled = bHasIncompleteSteps;

            // Run All Rules stays enabled while any topic row's done box differs from the column's
            // TrueValue.
            bool hasNextTopic = false;
            foreach (DataGridViewRow row in m_gridTopics.Rows)
            {
                hasNextTopic |= !Equals(Convert.ToString(row.Cells[0].Value), mColState.TrueValue);
            }
            m_toolButtonRunAllRules.Enabled = hasNextTopic;
        }

        protected void SelectNextStep()
        {
            // On the last step nothing changes, and the current cell stays where it was.
            if (CurrentStepIndex < m_gridSteps.Rows.Count - 1)
            {
                int i = CurrentStepIndex + 1;
                // The current column is kept when the row moves; column 3 is used when no cell is
                // current.
                m_gridSteps.CurrentCell = m_gridSteps.Rows[i].Cells[(m_gridSteps.CurrentCell == null) ? 3 : m_gridSteps.CurrentCell.ColumnIndex];
                // Passes the step name from column 3 and the user-defined flag from column 2, the
                // same pair the step click handler uses.
                DisplayDespAndParams(m_gridSteps.Rows[i].Cells[3].Value.ToString(), m_gridSteps.Rows[i].Cells[2].Value.ToString());
                EnableButtons(Equals(m_gridSteps.Rows[i].Cells[1].Value, mColStepRun.TrueValue), i, CurrentTopicIndex);
            }
        }

        /// <summary>
        /// One slot per step of the topic, in the order of its rules file: the step name, or empty
        /// where the step has run in this config or its Run? box is clear.
        /// </summary>
        protected string[] GetPreDefinedRuleRunAllSteps(string sTopic, int configIndex)
        {
            return GetRunAllSteps(sTopic, configIndex, false);
        }

        protected string[] GetUserDefinedRuleRunAllSteps(string sTopic, int configIndex)
        {
            return GetRunAllSteps(sTopic, configIndex, true);
        }

        private string[] GetRunAllSteps(string sTopic, int configIndex, bool userDefined)
        {
            int topicIndex = GetTopicIndex(sTopic);
            ReadSteps(sTopic, userDefined);
            // One slot per step, so a caller can match the slots to the topic's steps by position.
            string[] stepsToRun = new string[XmlHelper.Steps.Count];
            for (int j = 0; j < stepsToRun.Length; j++)
            {
                // Example: states [1,0,0] with Run? [True,True,False] give "", the second step's
                // name and "": the first step is locked and the third is not ticked.
                bool locked = ((stateArrayList[configIndex] as ArrayList)[topicIndex] as int[])[j] != 0;
                bool run = (ifRunArray[topicIndex] as string[])[j] == (string)mColStepRun.TrueValue;
                stepsToRun[j] = (!locked && run) ? (string)XmlHelper.Steps[j] : string.Empty;
            }
            return stepsToRun;
        }

        /// <summary>
        /// Marks the current step as run in every config without running it.
        /// </summary>
        protected void Override()
        {
            // Marks the step as done before the log tab and grids are refreshed and the override
            // is logged, then moves to the next step.
            SetStepState(1);
            AddEventLogTabForTable(CurrentTopic, true);
            updateLogDataGrids(CurrentTopic, true);
            Logger.Instance().LogEvent(CARTSeverity.Info, CurrentTopic, m_gridSteps.Rows[CurrentStepIndex].Cells[3].Value.ToString(), "Step is overridden.");
            SelectNextStep();
        }

        /// <summary>
        /// Sets the current step back to not run in every config, so it can run again.
        /// </summary>
        protected void UncheckLast()
        {
            // Returns the step to 0 in the grid and in every config, so Run Next and Override
            // become possible again through EnableButtons.
            SetStepState(0);
            Logger.Instance().LogEvent(CARTSeverity.Info, CurrentTopic, m_gridSteps.Rows[CurrentStepIndex].Cells[3].Value.ToString(), "Step is unchecked.");
            updateLogDataGrids(CurrentTopic, true);
        }

        private void SetStepState(int state)
        {
            // Writes the state directly instead of taking the maximum as ShowStepState does, so a
            // state of 2 can be lowered to 1 by Override or to 0 by Uncheck.
            m_gridSteps.Rows[CurrentStepIndex].Cells[0].Value = state;
            // Every config gets the same state, even when the configs held different values.
            foreach (ArrayList configStates in stateArrayList)
            {
                (configStates[CurrentTopicIndex] as int[])[CurrentStepIndex] = state;
            }
        }

        // A step's state cell shows the highest state of the configs (0 not run, 1 ran, 2 ran with
        // errors), so a config that ran, or ran with errors, is not hidden by a later one.
        private void ShowStepState(int iStepIndex, int state)
        {
            // Example: a cell showing 2 stays 2 after a config reports 1, and a cell showing 0
            // becomes 1.
            m_gridSteps.Rows[iStepIndex].Cells[0].Value = Math.Max(Convert.ToInt32(m_gridSteps.Rows[iStepIndex].Cells[0].Value), state);
        }

        #endregion

        #region View

        private bool m_topicsOnLeft
        {
            // The topics are on the left exactly when their panel is docked left; Swap flips this
            // through the setter.
            get { return m_panelTopics.Dock == DockStyle.Left; }
            set
            {
                // The splitter takes the same dock side so it stays between the topic and step
                // panes.
                m_panelTopics.Dock = value ? DockStyle.Left : DockStyle.Right;
                m_splitterSteps.Dock = m_panelTopics.Dock;
            }
        }

        private void ToggleEventLog()
        {
            // The menu check mark and the tool bar button follow the log's new visibility, so both
            // controls show the same state.
            m_tabControlEventLog.Visible = !m_tabControlEventLog.Visible;
            m_mainViewEventLog.Checked = m_tabControlEventLog.Visible;
            m_toolButtonEventLog.Pushed = m_tabControlEventLog.Visible;
        }

        #endregion

        #region Reports

        /// <summary>
        /// One Excel report a config, made from its template (ProcessingDialog in report mode).
        /// </summary>
        private void GenerateExcelReport()
        {
            try
            {
                // Clears a stop request left from an earlier report before a new one starts.
                GenerateReport.Instance.ReportGenerationStopped = false;
                InitializeDataSourcesForLog();
                // The report reads the grids in this array's order, which matches its sheet order.
                GenerateReport.Instance.LogDataGridView = m_LogsDataGridView;
                // The dialog is modal, so the report finishes or is cancelled before control
                // returns; it receives the project name, description and every config path.
                ProcessingDialog processingDialog = new ProcessingDialog(CARTReportType.EXCEL, m_config, m_description, m_configList);
                processingDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(String.Format("Could not display the Excel Report. \n Error message {0}", ex.Message));
            }
        }

        private void DisplayHelp()
        {
            // The help topic path is the CART main section and the main topic, joined by '/'.
            WindowHelper.DisplayHelpFile(this, Config.CARTHelpPath, HelpNavigator.Topic, Config.CARTMainSection + "/" + Config.CARTMainTopic, Config.CART_ABREV_NAME);
        }

        #endregion

        #region Menu and tool bar handlers

        private void m_fileMenuNew_Click(object sender, EventArgs e)
        {
            CreateProject();
        }

        private void m_fileMenuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void m_mainViewSwap_Click(object sender, EventArgs e)
        {
            m_topicsOnLeft = !m_topicsOnLeft;
        }

        private void m_mainViewEventLog_Click(object sender, EventArgs e)
        {
            ToggleEventLog();
        }

        private void m_mainAuditRunStep_Click(object sender, EventArgs e)
        {
            // The Run All handler passes true as the first argument; both handlers then refresh
            // the buttons from the new state.
            Run(false, false);
            EnableButtons();
        }

        private void m_mainAuditRunAll_Click(object sender, EventArgs e)
        {
            Run(true, false);
            EnableButtons();
        }

        private void m_mainAuditOverride_Click(object sender, EventArgs e)
        {
            Override();
            EnableButtons();
        }

        private void m_mainAuditUncheckStep_Click(object sender, EventArgs e)
        {
            UncheckLast();
            EnableButtons();
        }

        private void m_mainToolsExportToExcel_Click(object sender, EventArgs e)
        {
            GenerateExcelReport();
        }

        private void m_MenuToolsPreviousReports_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileBrowser = new OpenFileDialog();
            fileBrowser.Title = "Browse Reports File";
            fileBrowser.Filter = "Excel Files|*.xls";
            // The browser opens in the first config's folder and accepts only existing .xls files.
            fileBrowser.InitialDirectory = (string)m_configList[0];
            fileBrowser.CheckFileExists = true;
            if (fileBrowser.ShowDialog() == DialogResult.OK)
            {
                WindowHelper.OpenFileInDefaultEditor(fileBrowser.FileName);
            }
        }

        private void m_menuToolsClearEventLog_Click(object sender, EventArgs e)
        {
            // The clear request is logged before the tables are cleared.
            Logger.Instance().LogEvent("Clear Log is clicked");
            ClearAllLogTables();
        }

        private void m_mainHelpContents_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }

        private void m_mainHelpAboutCART_Click(object sender, EventArgs e)
        {
            new CARTAboutForm().ShowDialog();
        }

        private void m_toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Buttons are matched by reference; a click on a separator or any other button does
            // nothing.
            if (e.Button == m_toolButtonNew)
            {
                CreateProject();
            }
            else if (e.Button == m_toolButtonSwap)
            {
                m_topicsOnLeft = !m_topicsOnLeft;
            }
            else if (e.Button == m_toolButtonEventLog)
            {
                ToggleEventLog();
            }
            else if (e.Button == m_toolButtonRunAllRules)
            {
                RunAllRules();
            }
            else if (e.Button == m_toolButtonCancel)
            {
                // Only raises the stop flag. RunAllRules clears it again before the next run.
                RuleExecution.Instance.StopExecution = true;
            }
            else if (e.Button == m_toolButtonExportToExcel)
            {
                GenerateExcelReport();
            }
            else if (e.Button == m_toolButtonClearEventLog)
            {
                Logger.Instance().LogEvent("Clear Log is clicked");
                ClearAllLogTables();
            }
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
            // Runs after every button, including Run Next and Run All, so the enabled controls
            // follow the new step state.
            EnableButtons();
        }

        #endregion

        #region Grid handlers

        private void m_gridTopics_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only a click made after a clear is recorded; AddEventLogTabForTable consumes the
            // flag.
            if (clearLogClicked)
            {
                topicGridCellClicked = true;
            }
            if (m_gridTopics.Rows.Count != 0)
            {
                // Rebuilds the steps for the current topic row; an empty topics grid is skipped.
                populateSteps(CurrentTopicIndex);
            }
        }

        private void m_gridSteps_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (m_gridSteps.Rows.Count != 0)
            {
                // Shows the current step's details and refreshes the buttons from its committed
                // Run? value.
                DisplayDespAndParams(m_gridSteps.Rows[CurrentStepIndex].Cells[3].Value.ToString(), m_gridSteps.Rows[CurrentStepIndex].Cells[2].Value.ToString());
                EnableButtons();
            }
        }

        /// <summary>
        /// KeyDown comes before the grid moves its current row, so the steps of the row about to
        /// become current are shown.
        /// </summary>
        private void m_gridTopics_KeyDown(object sender, KeyEventArgs e)
        {
            int i = -1;
            // Return moves down like Down does; the first and last rows do not wrap around.
            if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Return) && CurrentTopicIndex < m_gridTopics.RowCount - 1)
            {
                i = CurrentTopicIndex + 1;
            }
            else if (e.KeyCode == Keys.Up && CurrentTopicIndex > 0)
            {
                i = CurrentTopicIndex - 1;
            }
            if (i != -1)
            {
                if (clearLogClicked)
                {
                    topicGridCellClicked = true;
                }
                populateSteps(i);
            }
        }

        /// <summary>
        /// As for the topics: the buttons follow the step the key is about to move to.
        /// </summary>
        private void m_gridSteps_KeyDown(object sender, KeyEventArgs e)
        {
            int i = -1;
            if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Return) && CurrentStepIndex < m_gridSteps.Rows.Count - 1)
            {
                i = CurrentStepIndex + 1;
            }
            else if (e.KeyCode == Keys.Up && CurrentStepIndex > 0)
            {
                i = CurrentStepIndex - 1;
            }
            if (i != -1)
            {
                EnableButtons(Equals(m_gridSteps.Rows[i].Cells[1].Value, mColStepRun.TrueValue), i, CurrentTopicIndex);
            }
        }

        private void m_panelStepsDetails_Resize(object sender, EventArgs e)
        {
            // Forces the docked tool bar and panels to lay out again at the panel's new size.
            m_panelStepsDetails.PerformLayout();
        }

        /// <summary>
        /// Follows the same pattern as the other log grids: it marshals to the UI thread, repaints
        /// every row and then scrolls to the row with the highest column-0 value.
        /// </summary>
        private void m_dataGridViewRoutePattern_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewRoutePattern_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewRoutePattern.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewRoutePattern.Rows.Count > 0)
            {
                m_dataGridViewRoutePattern.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewRoutePattern);
            }
        }

        #endregion
    }
}
