/*
 * Provides the main window of the renumbering tool on top of SMTCommonMainForm. The full
 * constructor creates an SMTProjectDataset and an ORTProject over it, chains binding sources from
 * the Topics table to the steps of the current topic and then to that step's parameters, and wires
 * the menu items to their handlers. Overrides give the base form this tool's names, extensions,
 * paths, registry key and dialogs. Several mode flags (auto save, auto step, expert, log views)
 * are stored only as menu check marks and read back through property overrides. UpdateStepControls
 * recomputes which menu items and toolbar buttons are enabled from the current step and those
 * flags.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using Microsoft.Win32;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.SMT.Model;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.UI;
using Galdevia.ProVision.ORT.ORTModel;

namespace Galdevia.ProVision.ORT.ORTUI
{
    public class ORTUIMainForm : SMTCommonMainForm
    {
        #region Controls
        // Menu
        private MenuStrip m_mainMenu;

        private ToolStripMenuItem m_mainFile;
        private ToolStripMenuItem m_mainFileNew;
        private ToolStripMenuItem m_mainFileOpen;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem m_mainFileSave;
        private ToolStripMenuItem m_mainFileSaveAs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem m_mainFileDelORTProj;
        private ToolStripMenuItem m_mainFileProjectProperties;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem m_mainFileExit;
        private ToolStripMenuItem m_mainEdit;
        private ToolStripMenuItem m_mainEditCut;
        private ToolStripMenuItem m_mainEditCopy;
        private ToolStripMenuItem m_mainEditPaste;
        private ToolStripMenuItem m_mainEditDel;
        private ToolStripMenuItem m_mainView;
        private ToolStripMenuItem m_mainViewSwap;
        private ToolStripMenuItem m_mainViewDEL;
        private ToolStripMenuItem m_mainActions;
        private ToolStripMenuItem m_mainActionsComp;
        private ToolStripMenuItem m_mainActionsRunNext;
        private ToolStripMenuItem m_mainActionsRunAll;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem m_mainActionsExpertMode;
        private ToolStripMenuItem m_mainRenumbering;
        private ToolStripMenuItem m_mainHelp;
        private ToolStripMenuItem m_viewEstimateReportMenuItem;

        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem m_mainViewSEL;
        private ToolStripMenuItem m_mainActionsAutoStepMode;
        private ToolStripMenuItem m_mainActionsAutoSave;
        private ToolStripMenuItem m_mainActionsOverride;
        private ToolStripMenuItem m_mainActionsUncheck;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem m_mainActionsCurrentStep;
        private ToolStripMenuItem m_mainRenumberOldNewMapping;
        private ToolStripMenuItem m_mainRenumberRreport;
        private ToolStripMenuItem m_mainRenumberRPReport;
        private ToolStripMenuItem m_mainHelpContents;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem m_mainHelpAbout;

        // Other
        private IContainer components;
        #endregion //Controls

        #region Constructors

        /// <summary>
        /// Only builds the menu controls; it leaves the dataset, project and bindings unset, so
        /// members that use them cannot run on an instance made this way.
        /// </summary>
        public ORTUIMainForm()
        {
            InitializeComponent();
        }

        public ORTUIMainForm(string[] args, uint msgId)
        {
            m_arguments = args;
            m_msgId = msgId;
            InitStepParamComponents();
            // InitializeComponent must come before AddControlHandles, because it creates the menu
            // items that AddControlHandles subscribes to; in the other order those fields are
            // still null.
            InitializeComponent();

            m_projectDataset = new SMTProjectDataset();
            m_project = new ORTProject(m_projectDataset);

            // Set binding source to link to data set table
            m_gridTopicsBindingSource = new BindingSource(m_projectDataset, "Topics");
            // Binding to the relation "Topics_Steps" through the topics source makes the steps
            // grid show only the steps of whichever topic row is current.
            m_gridStepsBindingSource = new BindingSource(m_gridTopicsBindingSource, "Topics_Steps");
            m_gridTopics.DataSource = m_gridTopicsBindingSource;
            m_gridSteps.DataSource = m_gridStepsBindingSource;

            m_gridEventLogBindingSource = new BindingSource(m_projectDataset, "EventLog");
            m_gridEventLog.DataSource = m_gridEventLogBindingSource;
            // Sorting on Time descending puts the newest event log entries at the top of the grid.
            m_gridEventLogBindingSource.Sort = "Time DESC";

            // The description box follows the current step row, so it changes whenever the
            // selected step changes.
            m_textDescription.DataBindings.Add(
                new Binding("Text", m_gridStepsBindingSource, "Description"));

            InitialiseBase();
            AddControlHandles();
        }

        #endregion //Constructors

        #region AddControlHandles
        /// <summary>
        /// Associate event handlers with contol's events
        /// </summary>
        private void AddControlHandles()
        {
            // Main menu File command handlers.
            m_mainFileNew.Click += new EventHandler(FileNew_Click);
            m_mainFileOpen.Click += new EventHandler(FileOpen_Click);
            m_mainFileSave.Click += new EventHandler(FileSave_Click);
            m_mainFileSaveAs.Click += new EventHandler(FileSaveAs_Click);
            m_mainFileDelORTProj.Click += new EventHandler(FileDeleteProject_Click);
            m_mainFileProjectProperties.Click += new EventHandler(FileProperties_Click);
            m_mainFileExit.Click += new EventHandler(FileExit_Click);

            // Main menu View command handlers.
            m_mainViewSwap.Click += new EventHandler(ViewSwap_Click);
            m_mainViewDEL.Click += new EventHandler(m_mainViewDEL_Click);
            m_mainViewSEL.Click += new EventHandler(m_mainViewSEL_Click);

            // Main menu Actions command handlers.
            m_mainActionsComp.Click += new EventHandler(Complete_Click);
            m_mainActionsRunNext.Click += new EventHandler(RunNext_Click);
            m_mainActionsRunAll.Click += new EventHandler(RunAll_Click);
            m_mainActionsExpertMode.Click += new EventHandler(ExpertMode_Click);
            m_mainActionsAutoStepMode.Click += new EventHandler(AutoStepMode_Click);
            m_mainActionsAutoSave.Click += new EventHandler(AutoSave_Click);
            m_mainActionsOverride.Click += new EventHandler(Override_Click);
            m_mainActionsUncheck.Click += new EventHandler(UncheckLast_Click);
            m_mainActionsCurrentStep.Click += new EventHandler(CurrentStep_Click);

            // Main menu Renumbering command handlers (Old/New Mapping is wired by the designer).
            m_mainRenumbering.DropDownOpening += new EventHandler(m_mainRenumbering_Select);
            m_mainRenumberRreport.Click += new EventHandler(m_m_mainRenumberRreport_Click);
            m_mainRenumberRPReport.Click += new EventHandler(m_mainRenumberRPReport_Click);
            m_viewEstimateReportMenuItem.Click += new EventHandler(m_mainMergeViewCP_Click);

            // Main menu Help command handlers.
            m_mainHelpContents.Click += new EventHandler(HelpContents_Click);
            m_mainHelpAbout.Click += new EventHandler(HelpAbout_Click);

            // Closing event cleanup for ORT
            this.Closed += new EventHandler(SMTMainForm_Closed);

            this.Load += new System.EventHandler(this.SMTMainForm_Load);
        }
        #endregion

        /// <summary>
        /// Makes the window visible before opening, so a project opened while the form is still
        /// hidden ends up shown; StartCreateForm passes this method to the create dialog as its
        /// callback.
        /// </summary>
        public void DoOpenProject(string fileName)
        {
            Visible = true;
            OpenProject(fileName);
        }

        /// <summary>
        /// Returns false only when the create dialog was not confirmed and the window is still
        /// hidden; if the window became visible in the meantime, for example through DoOpenProject,
        /// a cancelled dialog still returns true.
        /// </summary>
        public bool StartCreateForm()
        {
            CreateProjectForm createProjectForm = new CreateProjectForm(m_arguments, m_project, m_msgId,
                new CreateProjectForm.NotifyOpenProject(DoOpenProject));

            if (createProjectForm.ShowDialog() == DialogResult.OK)
            {
                Show();
                m_panelStatusText.Text = "Project created";
            }
            else if (Visible == false)
            {
                return false;
            }

            return true;
        }

        #region Overridden Abstract Methods

        protected override void CreateProject()
        {
            try
            {
                // The return value is ignored here; any exception from the dialog is shown as an
                // error message instead.
                StartCreateForm();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
        }

        protected override void DeleteProject()
        {
            try
            {
                ORTDeleteProjectForm deleteProjectForm = new ORTDeleteProjectForm((ORTProject)m_project);
                deleteProjectForm.ShowDialog();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
        }

        protected override void HelpAbout_Click(object sender, System.EventArgs e)
        {
            ORTAboutForm aboutForm = new ORTAboutForm();
            aboutForm.ShowDialog();
        }

        protected override void LoadDetailEventLog()
        {
            // Load detail event log
            try
            {
                // The registry value is read as a string, with the current check state as the
                // default; SaveDetailEventLog writes bool.ToString(), "True" or "False", and the
                // upper-case comparison matches "True" case-insensitively, so the value
                // round-trips.
                String s = GetRegKey.GetValue("DetailedEventLog", m_detailEventLog.ToString()).ToString();

                m_detailEventLog = s.ToUpper() == "TRUE";
                m_summaryEventLog = !m_detailEventLog;
            }
            catch
            {
                m_detailEventLog = false;
                m_summaryEventLog = true;
            }

            if (m_summaryEventLog)
            {
                // In summary mode only rows whose Summary column is 'true' are shown in the event
                // log grid.
                m_gridEventLogBindingSource.Filter = "Summary = 'true'";
                m_gridEventLog.CaptionText = "Summary Event Log";
            }
            else
            {
                m_gridEventLog.CaptionText = "Detail Event Log";
            }
        }

        protected override void project_UserInput(object sender, UserInputEventArgs e)
        {
            // The step in the event arguments is cast to Step, so it throws if the project raises
            // this event with a different step type.
            Step step = (Step)e.Step;

            ORTOldNewMappingForm oldNewMappingForm = new ORTOldNewMappingForm(e.InputName, step.StepName, step, m_projectDataset, true);

            // Shown modally, so the handler does not return until the user closes the mapping
            // form.
            oldNewMappingForm.ShowDialog();
        }

        protected override string ReportDirectory(string reportSubDir)
        {
            // With subdirectory "Renumbering" and project "Alpha" this gives
            // ORTProjectsPath\Reports\Alpha\Renumbering, the same folder that
            // m_mainRenumbering_Select checks before enabling the Renumbering report item.
            return Path.Combine(ORTConfig.ORTProjectsPath, Path.Combine("Reports", Path.Combine(m_project.ProjectName, reportSubDir)));
        }

        protected override void SaveDetailEventLog()
        {
            // Save detail event log
            try
            {
                // Any registry write error is swallowed, so the preference is simply not stored.
                GetRegKey.SetValue("DetailedEventLog", m_detailEventLog.ToString());
            }
            catch { } // Fail silently
        }

        protected void ShowNewOldMapping()
        {
            try
            {
                ORTSelectNewOldMappingForm oldNewMappingForm = new ORTSelectNewOldMappingForm(((SMTProject)m_project).ProjectDS);
                oldNewMappingForm.ShowDialog();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
        }

        protected override void ShowProperties()
        {
            // The property form works on the same ORTProject, so edits it makes land in
            // m_projectDataset.
            ORTProjectPropertyForm form = new ORTProjectPropertyForm((ORTProject)m_project);

            form.ShowDialog();

            // The project is saved after the dialog only when Auto Save is checked and the dataset
            // holds uncommitted changes.
            if (m_autoSave && m_projectDataset.HasChanges())
            {
                m_project.Save(false);
            }
        }

        protected override void UpdateProjectControls()
        {
            // Keeps only the text before the first hyphen as the base title; for example "Object
            // Renumbering Tool - Alpha" becomes "Object Renumbering Tool" and, with project
            // "Beta", then "Object Renumbering Tool - Beta".
            string[] s = Text.Split('-');
            Text = s[0].Trim();

            if (m_project.ProjectName != null)
            {
                Text += String.Format(" {0} {1}", '-', m_project.ProjectName);
            }

            bool enable = (m_project.ProjectName != null);

            // Edit properties
            m_toolButtonProperties.Enabled = enable;
            // Save follows only the project's Saved flag, not whether a project name is set.
            m_mainFileSave.Enabled = m_toolButtonSave.Enabled = !m_project.Saved;
            m_mainFileSaveAs.Enabled = enable;
            m_mainRenumbering.Enabled = enable;
        }

        protected override void UpdateStepControls()
        {
            UpdateProjectControls();

            // Refreshing the currency manager redraws the steps grid so that status changes made
            // to step rows are shown.
            m_gridStepsBindingSource.CurrencyManager.Refresh();

            // Automated and manual are judged only while the current step is being viewed;
            // otherwise both flags are false and Complete, Run Next and Run All stay disabled.
            bool stepIsAutoExec = m_isCurrentStep && m_project.CurrentStep.Automated;
            bool stepIsManual = m_isCurrentStep && !m_project.CurrentStep.Automated;
            bool projIsIncomplete = m_project.ProjectName != null && !m_project.IsComplete;
            // Uncheck Last needs expert mode, at least one step done (CurrentStepNo above 0), and
            // either the current step view or a completed project; for example expert mode on at
            // step 3 with the current step shown enables it.
            bool isClosedStep = m_expertMode && m_project.CurrentStepNo > 0 &&
                (m_isCurrentStep || m_project.IsComplete);
            // Override needs expert mode, the current step view, and a non-null Action value on
            // that step.
            bool isOverridable = m_expertMode && m_isCurrentStep && !m_project.CurrentStep.IsActionNull();

            m_mainActionsCurrentStep.Enabled = projIsIncomplete;
            m_mainActionsCurrentStep.Checked = m_isCurrentStep;
            m_mainActionsComp.Enabled = stepIsManual;
            m_mainActionsRunNext.Enabled = stepIsAutoExec;
            m_mainActionsRunAll.Enabled = stepIsAutoExec;
            m_mainActionsOverride.Enabled = isOverridable;
            m_mainActionsUncheck.Enabled = isClosedStep;

            m_toolBarSteps.Visible = m_isCurrentStep | isClosedStep;
            m_toolButtonOverride.Enabled = isOverridable;
            m_toolButtonUncheckLast.Enabled = isClosedStep;
            m_toolButtonCurrentStep.Enabled = projIsIncomplete;
            m_toolButtonCurrentStep.Pushed = m_isCurrentStep;
            m_toolButtonComplete.Enabled = stepIsManual;
            m_toolButtonRunNext.Enabled = stepIsAutoExec;
            m_toolButtonRunAll.Enabled = stepIsAutoExec;

            try
            {
                // The parameter grid is rebound to the relation named by the selected step's
                // parameter type, so different step types can show different parameter tables.
                Step currentStep = Step.Create(new SMTStepRow(m_selectedStep), m_project);

                m_gridStepsParametersBindingSource = new BindingSource(m_gridStepsBindingSource, currentStep.ParameterType.RelationName);
                m_gridParameters.DataSource = m_gridStepsParametersBindingSource;

                ExtendLastGridColumn(m_gridParameters);
                ExtendLastGridColumn(m_gridSteps);
                ExtendLastGridColumn(m_gridTopics);
            }
            catch
            {
                m_gridParameters.DataSource = null;
                ExtendLastGridColumn(m_gridSteps);
            }
        }
        #endregion //Overridden Abstract Methods

        #region Overridden Properties
        protected override string AbbreviatedToolName { get { return "ORT"; } }
        protected override string ArchiveExtension { get { return ".ora"; } }
        protected override string FullToolName { get { return "Renumbering Tool"; } }
        protected override RegistryKey GetRegKey { get { return ORTConfig.ORTRegKey; } }
        protected override string HelpMainSection { get { return ORTConfig.ORTMainSection; } }
        protected override string HelpMainTopic { get { return ORTConfig.ORTMainTopic; } }
        protected override string HelpPath { get { return ORTConfig.ORTHelpPath; } }
        /// <summary>
        /// No field backs Auto Save; the value is read from and written to the menu item's check
        /// mark.
        /// </summary>
        protected override bool m_autoSave { get { return m_mainActionsAutoSave.Checked; } set { m_mainActionsAutoSave.Checked = value; } }
        protected override bool m_autoStepMode
        {
            get { return m_mainActionsAutoStepMode.Checked; }

            set
            {
                m_mainActionsAutoStepMode.Checked = value;
                // Setting auto step mode also pushes the value on to the project, so menu and
                // project stay in step.
                m_project.AutoStepMode = m_mainActionsAutoStepMode.Checked;
            }
        }
        protected bool m_detailEventLog { get { return m_mainViewDEL.Checked; } set { m_mainViewDEL.Checked = value; } }
        /// <summary>
        /// Changing expert mode immediately re-runs UpdateStepControls, because Override and
        /// Uncheck Last depend on it.
        /// </summary>
        protected override bool m_expertMode { get { return m_mainActionsExpertMode.Checked; } set { m_mainActionsExpertMode.Checked = value; UpdateStepControls(); } }
        protected bool m_summaryEventLog { get { return m_mainViewSEL.Checked; } set { m_mainViewSEL.Checked = value; } }
        protected override string ProjectExtension { get { return ".ort"; } }
        protected override string ProjectsPath { get { return ORTConfig.ORTProjectsPath; } }
        protected override string ToolAction { get { return "Renumbering"; } }
        #endregion //Overridden Properties

        #region Event Handlers for Menu

        /// <summary>
        /// Clearing the filter shows every event log row; the two check marks are set opposite to
        /// each other because m_detailEventLog reads this check state, which SaveDetailEventLog
        /// stores.
        /// </summary>
        protected void m_mainViewDEL_Click(object sender, EventArgs e)
        {
            m_gridEventLogBindingSource.Filter = null;
            m_gridEventLog.CaptionText = "Detail Event Log";
            m_mainViewDEL.Checked = true;
            m_mainViewSEL.Checked = false;
        }

        protected void m_mainViewSEL_Click(object sender, EventArgs e)
        {
            m_gridEventLogBindingSource.Filter = "Summary = 'true'";
            m_gridEventLog.CaptionText = "Summary Event Log";
            m_mainViewDEL.Checked = false;
            m_mainViewSEL.Checked = true;
        }

        private void m_mainRenumbering_Select(object sender, EventArgs e)
        {
            // The Old/New Mapping item is enabled when any row in MappingValidations has valid
            // data; an empty table leaves it disabled.
            bool enableOldNewExport = false;

            foreach (SMTDataset.MappingValidationsRow mappingRow in m_projectDataset.MappingValidations)
            {
                enableOldNewExport |= SMTWindowHelper.ValidDataExists(mappingRow.MappingName, m_projectDataset);

            }
            m_mainRenumberOldNewMapping.Enabled = enableOldNewExport;

            // Both report items are disabled first and are enabled again only below, so their
            // state depends only on the current dataset and folders.
            m_mainRenumberRPReport.Enabled = false;
            m_mainRenumberRreport.Enabled = false;

            foreach (SMTDataset.ReportsRow reportRow in m_projectDataset.Reports)
            {
                // Only report rows whose ReportName is also a table in the dataset count; the
                // estimate item is set to enabled here and is not set back to disabled in this
                // method.
                if (m_projectDataset.Tables.Contains(reportRow.ReportName))
                {
                    if (reportRow.Type == "Other Report")
                    {
                        m_viewEstimateReportMenuItem.Enabled = true;
                    }
                    else if (reportRow.Type == "Renumbering Report")
                    {
                        m_mainRenumberRPReport.Enabled = true;
                    }
                }
            }
            if (m_project.ProjectName != null)
            {
                String validationDir = Path.Combine(Path.Combine(ORTConfig.ORTProjectsPath, Path.Combine("Reports", m_project.ProjectName)), "Renumbering");

                // The Renumbering report item is enabled only when the project's
                // Reports\<name>\Renumbering folder exists on disk.
                m_mainRenumberRreport.Enabled = Directory.Exists(validationDir);
            }
        }

        private void m_mainRenumberOldNewMapping_Click(object sender, EventArgs e)
        {
            ShowNewOldMapping();
        }

        private void m_m_mainRenumberRreport_Click(object sender, EventArgs e)
        {
            try
            {
                OpenExcelFile("Renumbering");
            }
            catch (Exception ex)
            {
                // The exception message and its inner message are both checked for a known Excel
                // start-up error text, so that error gets specific advice instead of the raw
                // message.
                if (ex.Message.Contains("Old format or invalid type library.") || 
                    (ex.InnerException != null && ex.InnerException.Message.Contains("Old format or invalid type library.")))
                {
                    WindowHelper.DisplayError("Error starting Excel.\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
                }
                else
                {
                    WindowHelper.DisplayError(ex.Message);
                }
            }
        }

        private void m_mainRenumberRPReport_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the first row of either type is displayed; the loop stops after that one
                // report.
                foreach (SMTDataset.ReportsRow row in m_projectDataset.Reports)
                {
                    if (row.Type == "Merge Report" || row.Type == "Renumbering Report")
                    {
                        MultiPagesExcelReport excelReport = new MultiPagesExcelReport(row.ReportName, false, (SMTProject)m_project);
                        excelReport.DisplayReport();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
        }

        #endregion //Event Handlers for Menu

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container only on an explicit dispose, then lets
            // the base form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu strip and adds it to the split container's first panel, sets the file
        /// dialog filters with a {0} placeholder for the extension, and sets starting states:
        /// Expert Mode, Auto Step Mode, Auto Save and both log views checked, the Edit menu hidden,
        /// and the Renumbering menu disabled until UpdateProjectControls finds a project name; the
        /// Old/New Mapping click is wired here rather than in AddControlHandles.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ORTUIMainForm));

            this.m_mainMenu = new MenuStrip();
            this.m_mainFile = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainFileDelORTProj = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainFileProjectProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainEditDel = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainActions = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainActionsComp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainActionsRunNext = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainActionsRunAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainActionsExpertMode = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainActionsAutoStepMode = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainActionsAutoSave = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainActionsOverride = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainActionsUncheck = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainActionsCurrentStep = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainView = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainViewSwap = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainViewDEL = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainViewSEL = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainRenumbering = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainRenumberOldNewMapping = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainRenumberRreport = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainRenumberRPReport = new System.Windows.Forms.ToolStripMenuItem();
            this.m_viewEstimateReportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).BeginInit();

            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_tabStepDetails.SuspendLayout();
            this.m_pageDescription.SuspendLayout();
            this.m_pageParameters.SuspendLayout();
            this.m_mainMenu.SuspendLayout();
            this.SuspendLayout();

            this.m_openFileDlg.Filter = "ORT Project Files (*{0})|*{0}|All files (*.*)|*.*";
            this.m_saveFileDlg.Filter = "ORT Project Files (*{0})|*{0}";
            this.m_archiveFileDlg.Filter = "ORT Archive Files (*{0})|*{0}";
            this.m_archiveFileDlg.Title = "Save ORT Archive";
            this.m_restoreFileDlg.RestoreDirectory = true;
            this.m_restoreFileDlg.Title = "Select ORT Archive";

            this.m_splitContainer.Panel1.Controls.Add(this.m_mainMenu);
            this.m_toolButtonEventLog.Pushed = true;
            this.m_gridTopics.CaptionBackColor = System.Drawing.Color.LightSteelBlue;
            this.m_textDescription.BackColor = System.Drawing.Color.AliceBlue;
            this.m_gridSteps.CaptionBackColor = System.Drawing.Color.LightSteelBlue;

            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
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
            this.m_imageList.Images.SetKeyName(24, "");
            this.m_imageList.Images.SetKeyName(25, "");
            this.m_imageList.Images.SetKeyName(26, "");
            this.m_imageList.Images.SetKeyName(27, "");
            this.m_imageList.Images.SetKeyName(28, "");
            this.m_imageList.Images.SetKeyName(29, "");
            this.m_imageList.Images.SetKeyName(30, "");
            this.m_imageList.Images.SetKeyName(31, "");

            // 
            // m_mainMenu
            // 
            this.m_mainMenu.BackColor = System.Drawing.SystemColors.MenuBar;
            this.m_mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainFile,
            this.m_mainEdit,
            this.m_mainActions,
            this.m_mainView,
            this.m_mainRenumbering,
            this.m_mainHelp});
            this.m_mainMenu.Location = new System.Drawing.Point(0, 0);
            this.m_mainMenu.Name = "m_mainMenu";
            this.m_mainMenu.Padding = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.m_mainMenu.Size = new System.Drawing.Size(736, 24);
            this.m_mainMenu.TabIndex = 0;
            this.m_mainMenu.Text = "menuStrip1";
            // 
            // m_mainFile
            // 
            this.m_mainFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainFileNew,
            this.m_mainFileOpen,
            this.toolStripSeparator,
            this.m_mainFileSave,
            this.m_mainFileSaveAs,
            this.toolStripSeparator1,
            this.m_mainFileDelORTProj,
            this.toolStripSeparator6,
            this.m_mainFileProjectProperties,
            this.toolStripSeparator2,
            this.m_mainFileExit});
            this.m_mainFile.Name = "m_mainFile";
            this.m_mainFile.Size = new System.Drawing.Size(35, 20);
            this.m_mainFile.Text = "&File";
            //
            // m_mainFileNew
            //
            this.m_mainFileNew.Image = ((System.Drawing.Image)(resources.GetObject("m_mainFileNew.Image")));
            this.m_mainFileNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainFileNew.Name = "m_mainFileNew";
            this.m_mainFileNew.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
            this.m_mainFileNew.Size = new System.Drawing.Size(166, 22);
            this.m_mainFileNew.Text = "&New";
            // 
            // m_mainFileOpen
            // 
            this.m_mainFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("m_mainFileOpen.Image")));
            this.m_mainFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainFileOpen.Name = "m_mainFileOpen";
            this.m_mainFileOpen.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
            this.m_mainFileOpen.Size = new System.Drawing.Size(166, 22);
            this.m_mainFileOpen.Text = "&Open";
            //
            // toolStripSeparator
            //
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(163, 6);
            //
            // m_mainFileSave
            //
            this.m_mainFileSave.Enabled = false;
            this.m_mainFileSave.Image = ((System.Drawing.Image)(resources.GetObject("m_mainFileSave.Image")));
            this.m_mainFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainFileSave.Name = "m_mainFileSave";
            this.m_mainFileSave.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            this.m_mainFileSave.Size = new System.Drawing.Size(166, 22);
            this.m_mainFileSave.Text = "&Save";
            // 
            // m_mainFileSaveAs
            // 
            this.m_mainFileSaveAs.Enabled = false;
            this.m_mainFileSaveAs.Name = "m_mainFileSaveAs";
            this.m_mainFileSaveAs.Size = new System.Drawing.Size(166, 22);
            this.m_mainFileSaveAs.Text = "Save &As";
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(163, 6);
            //
            // m_mainFileDelORTProj
            //
            this.m_mainFileDelORTProj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainFileDelORTProj.Name = "m_mainFileDelORTProj";
            this.m_mainFileDelORTProj.Size = new System.Drawing.Size(166, 22);
            this.m_mainFileDelORTProj.Text = "&Delete ORT Project";
            //
            // toolStripSeparator6
            //
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(163, 6);
            // 
            // m_mainFileProjectProperties
            // 
            this.m_mainFileProjectProperties.Image = ((System.Drawing.Image)(resources.GetObject("m_mainFileProjectProperties.Image")));
            this.m_mainFileProjectProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainFileProjectProperties.Name = "m_mainFileProjectProperties";
            this.m_mainFileProjectProperties.Size = new System.Drawing.Size(166, 22);
            this.m_mainFileProjectProperties.Text = "&Project Properties";
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(163, 6);
            //
            // m_mainFileExit
            //
            this.m_mainFileExit.Name = "m_mainFileExit";
            this.m_mainFileExit.ShortcutKeys = System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt;
            this.m_mainFileExit.Size = new System.Drawing.Size(166, 22);
            this.m_mainFileExit.Text = "E&xit";
            // 
            // m_mainEdit
            // 
            this.m_mainEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainEditCut,
            this.m_mainEditCopy,
            this.m_mainEditPaste,
            this.m_mainEditDel});
            this.m_mainEdit.Name = "m_mainEdit";
            this.m_mainEdit.Size = new System.Drawing.Size(37, 20);
            this.m_mainEdit.Text = "&Edit";
            this.m_mainEdit.Visible = false;
            //
            // m_mainEditCut
            //
            this.m_mainEditCut.Enabled = false;
            this.m_mainEditCut.Image = ((System.Drawing.Image)(resources.GetObject("m_mainEditCut.Image")));
            this.m_mainEditCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainEditCut.Name = "m_mainEditCut";
            this.m_mainEditCut.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
            this.m_mainEditCut.Size = new System.Drawing.Size(152, 22);
            this.m_mainEditCut.Text = "Cu&t";
            // 
            // m_mainEditCopy
            // 
            this.m_mainEditCopy.Enabled = false;
            this.m_mainEditCopy.Image = ((System.Drawing.Image)(resources.GetObject("m_mainEditCopy.Image")));
            this.m_mainEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainEditCopy.Name = "m_mainEditCopy";
            this.m_mainEditCopy.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            this.m_mainEditCopy.Size = new System.Drawing.Size(152, 22);
            this.m_mainEditCopy.Text = "&Copy";
            //
            // m_mainEditPaste
            //
            this.m_mainEditPaste.Enabled = false;
            this.m_mainEditPaste.Image = ((System.Drawing.Image)(resources.GetObject("m_mainEditPaste.Image")));
            this.m_mainEditPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainEditPaste.Name = "m_mainEditPaste";
            this.m_mainEditPaste.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
            this.m_mainEditPaste.Size = new System.Drawing.Size(152, 22);
            this.m_mainEditPaste.Text = "&Paste";
            //
            // m_mainEditDel
            //
            this.m_mainEditDel.Enabled = false;
            this.m_mainEditDel.Name = "m_mainEditDel";
            this.m_mainEditDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.m_mainEditDel.Size = new System.Drawing.Size(152, 22);
            this.m_mainEditDel.Text = "&Delete";
            //
            // m_mainActions
            //
            this.m_mainActions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainActionsComp,
            this.m_mainActionsRunNext,
            this.m_mainActionsRunAll,
            this.toolStripSeparator5,
            this.m_mainActionsExpertMode,
            this.m_mainActionsAutoStepMode,
            this.m_mainActionsAutoSave,
            this.m_mainActionsOverride,
            this.m_mainActionsUncheck,
            this.toolStripSeparator3,
            this.m_mainActionsCurrentStep});
            this.m_mainActions.Name = "m_mainActions";
            this.m_mainActions.Size = new System.Drawing.Size(54, 20);
            this.m_mainActions.Text = "&Actions";
            //
            // m_mainActionsComp
            //
            this.m_mainActionsComp.Enabled = false;
            this.m_mainActionsComp.Image = ((System.Drawing.Image)(resources.GetObject("m_mainActionsComp.Image")));
            this.m_mainActionsComp.Name = "m_mainActionsComp";
            this.m_mainActionsComp.Size = new System.Drawing.Size(152, 22);
            this.m_mainActionsComp.Text = "&Complete";
            // 
            // m_mainActionsRunNext
            // 
            this.m_mainActionsRunNext.Enabled = false;
            this.m_mainActionsRunNext.Image = ((System.Drawing.Image)(resources.GetObject("m_mainActionsRunNext.Image")));
            this.m_mainActionsRunNext.Name = "m_mainActionsRunNext";
            this.m_mainActionsRunNext.Size = new System.Drawing.Size(152, 22);
            this.m_mainActionsRunNext.Text = "Run &Next";
            //
            // m_mainActionsRunAll
            //
            this.m_mainActionsRunAll.Enabled = false;
            this.m_mainActionsRunAll.Image = ((System.Drawing.Image)(resources.GetObject("m_mainActionsRunAll.Image")));
            this.m_mainActionsRunAll.Name = "m_mainActionsRunAll";
            this.m_mainActionsRunAll.Size = new System.Drawing.Size(152, 22);
            this.m_mainActionsRunAll.Text = "Run &All";
            //
            // toolStripSeparator5
            //
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(149, 6);
            //
            // m_mainActionsExpertMode
            //
            this.m_mainActionsExpertMode.Checked = true;
            this.m_mainActionsExpertMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_mainActionsExpertMode.Name = "m_mainActionsExpertMode";
            this.m_mainActionsExpertMode.Size = new System.Drawing.Size(152, 22);
            this.m_mainActionsExpertMode.Text = "&Expert Mode";
            //
            // m_mainActionsAutoStepMode
            //
            this.m_mainActionsAutoStepMode.Checked = true;
            this.m_mainActionsAutoStepMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_mainActionsAutoStepMode.Name = "m_mainActionsAutoStepMode";
            this.m_mainActionsAutoStepMode.Size = new System.Drawing.Size(152, 22);
            this.m_mainActionsAutoStepMode.Text = "Auto &Step Mode";
            // 
            // m_mainActionsAutoSave
            // 
            this.m_mainActionsAutoSave.Checked = true;
            this.m_mainActionsAutoSave.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_mainActionsAutoSave.Name = "m_mainActionsAutoSave";
            this.m_mainActionsAutoSave.Size = new System.Drawing.Size(152, 22);
            this.m_mainActionsAutoSave.Text = "Auto Sa&ve";
            // 
            // m_mainActionsOverride
            // 
            this.m_mainActionsOverride.Enabled = false;
            this.m_mainActionsOverride.Image = ((System.Drawing.Image)(resources.GetObject("m_mainActionsOverride.Image")));
            this.m_mainActionsOverride.Name = "m_mainActionsOverride";
            this.m_mainActionsOverride.Size = new System.Drawing.Size(152, 22);
            this.m_mainActionsOverride.Text = "&Override";
            // 
            // m_mainActionsUncheck
            // 
            this.m_mainActionsUncheck.Enabled = false;
            this.m_mainActionsUncheck.Image = ((System.Drawing.Image)(resources.GetObject("m_mainActionsUncheck.Image")));
            this.m_mainActionsUncheck.Name = "m_mainActionsUncheck";
            this.m_mainActionsUncheck.Size = new System.Drawing.Size(152, 22);
            this.m_mainActionsUncheck.Text = "&Uncheck Last";
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
            //
            // m_mainActionsCurrentStep
            //
            this.m_mainActionsCurrentStep.Enabled = false;
            this.m_mainActionsCurrentStep.Image = ((System.Drawing.Image)(resources.GetObject("m_mainActionsCurrentStep.Image")));
            this.m_mainActionsCurrentStep.Name = "m_mainActionsCurrentStep";
            this.m_mainActionsCurrentStep.Size = new System.Drawing.Size(152, 22);
            this.m_mainActionsCurrentStep.Text = "Cu&rrent Step";
            // 
            // m_mainView
            // 
            this.m_mainView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainViewSwap,
            this.m_mainViewDEL,
            this.m_mainViewSEL});
            this.m_mainView.Name = "m_mainView";
            this.m_mainView.Size = new System.Drawing.Size(41, 20);
            this.m_mainView.Text = "&View";
            // 
            // m_mainViewSwap
            // 
            this.m_mainViewSwap.Image = ((System.Drawing.Image)(resources.GetObject("m_mainViewSwap.Image")));
            this.m_mainViewSwap.Name = "m_mainViewSwap";
            this.m_mainViewSwap.Size = new System.Drawing.Size(169, 22);
            this.m_mainViewSwap.Text = "Switch &Windows";
            // 
            // m_mainViewDEL
            // 
            this.m_mainViewDEL.Checked = true;
            this.m_mainViewDEL.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_mainViewDEL.Name = "m_mainViewDEL";
            this.m_mainViewDEL.Size = new System.Drawing.Size(169, 22);
            this.m_mainViewDEL.Text = "&Detail Event Log";
            //
            // m_mainViewSEL
            //
            this.m_mainViewSEL.Checked = true;
            this.m_mainViewSEL.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_mainViewSEL.Name = "m_mainViewSEL";
            this.m_mainViewSEL.Size = new System.Drawing.Size(169, 22);
            this.m_mainViewSEL.Text = "&Summary Event Log";
            //
            // m_mainRenumbering
            //
            this.m_mainRenumbering.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainRenumberOldNewMapping,
            this.m_mainRenumberRreport,
            this.m_mainRenumberRPReport,
            this.m_viewEstimateReportMenuItem});
            this.m_mainRenumbering.Enabled = false;
            this.m_mainRenumbering.Name = "m_mainRenumbering";
            this.m_mainRenumbering.Size = new System.Drawing.Size(82, 20);
            this.m_mainRenumbering.Text = "&Renumbering";
            //
            // m_mainRenumberOldNewMapping
            //
            this.m_mainRenumberOldNewMapping.Name = "m_mainRenumberOldNewMapping";
            this.m_mainRenumberOldNewMapping.Size = new System.Drawing.Size(251, 22);
            this.m_mainRenumberOldNewMapping.Text = "&Old/New Mapping...";
            this.m_mainRenumberOldNewMapping.Click += new System.EventHandler(this.m_mainRenumberOldNewMapping_Click);
            //
            // m_mainRenumberRreport
            //
            this.m_mainRenumberRreport.Name = "m_mainRenumberRreport";
            this.m_mainRenumberRreport.Size = new System.Drawing.Size(251, 22);
            this.m_mainRenumberRreport.Text = "View &Renumbering Report";
            //
            // m_mainRenumberRPReport
            //
            this.m_mainRenumberRPReport.Name = "m_mainRenumberRPReport";
            this.m_mainRenumberRPReport.Size = new System.Drawing.Size(251, 22);
            this.m_mainRenumberRPReport.Text = "View Renumbering &Progress Report";
            //
            // m_viewEstimateReportMenuItem
            //
            this.m_viewEstimateReportMenuItem.Enabled = false;
            this.m_viewEstimateReportMenuItem.Name = "m_viewEstimateReportMenuItem";
            this.m_viewEstimateReportMenuItem.Size = new System.Drawing.Size(251, 22);
            this.m_viewEstimateReportMenuItem.Text = "View &Estimate Component Reports...";
            // 
            // m_mainHelp
            // 
            this.m_mainHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainHelpContents,
            this.toolStripSeparator4,
            this.m_mainHelpAbout});
            this.m_mainHelp.Name = "m_mainHelp";
            this.m_mainHelp.Size = new System.Drawing.Size(40, 20);
            this.m_mainHelp.Text = "&Help";
            // 
            // m_mainHelpContents
            // 
            this.m_mainHelpContents.Name = "m_mainHelpContents";
            this.m_mainHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.m_mainHelpContents.Size = new System.Drawing.Size(201, 22);
            this.m_mainHelpContents.Text = "&Contents…";
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(198, 6);
            // 
            // m_mainHelpAbout
            //
            this.m_mainHelpAbout.Name = "m_mainHelpAbout";
            this.m_mainHelpAbout.Size = new System.Drawing.Size(201, 22);
            this.m_mainHelpAbout.Text = "&About Renumbering Tool…";
            //
            // ORTUIMainForm
            //
            this.ClientSize = new System.Drawing.Size(736, 537);
            this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            this.MainMenuStrip = this.m_mainMenu;
            this.Name = "ORTUIMainForm";
            this.Text = "Object Renumbering Tool";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).EndInit();
            this.m_tabStepDetails.ResumeLayout(false);
            this.m_pageDescription.ResumeLayout(false);
            this.m_pageParameters.ResumeLayout(false);
            this.m_mainMenu.ResumeLayout(false);
            this.m_mainMenu.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
