/*
 * Main window of the merge tool. The constructor builds one project dataset and wraps it in the
 * project object, then binds the topics, steps and event-log grids to it and wires every menu and
 * toolbar command. Dialogs opened from the menus receive that same project or dataset, so their
 * edits show in the bound grids. After state changes, UpdateStepControls first runs
 * UpdateProjectControls and then enables or disables each action from the project state. Mode
 * flags and the detail/summary log choice have no separate fields: they are the Checked states of
 * their menu items. The Merge menu recomputes its items each time it opens.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;
using Microsoft.Win32;
using CommonModel = Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.SMT.UI
{
    /// <summary>
    /// SMT Main Form
    /// </summary>
    public class SMTUIMainForm : SMTCommonMainForm
    {
        /// <summary>
        /// These four items belong to the New toolbar button's drop-down, which AddDropDownMenu
        /// builds. Each one uses the same Click handler as its File &gt; New counterpart, so both
        /// routes run the same create method.
        /// </summary>
        private System.Windows.Forms.MenuItem m_mainFileNewESRDD;
        private System.Windows.Forms.MenuItem m_mainFileNewEMRDD;
        private System.Windows.Forms.MenuItem m_mainFileNewRSPDD; 
        private System.Windows.Forms.MenuItem m_mainFileNewMPDD;
        /// <summary>
        /// Context menu that AddDropDownMenu attaches to m_toolButtonNew as its drop-down.
        /// </summary>
        private System.Windows.Forms.ContextMenu m_newButtonContextMenu;
        private System.ComponentModel.IContainer components;

        #region Constructors
        /// <summary>
        /// Only builds the designer controls. It creates no dataset or bindings and attaches no
        /// command handlers.
        /// </summary>
        public SMTUIMainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The arguments and the window message id are stored before any control or dataset is
        /// created.
        /// </summary>
        public SMTUIMainForm(string[] arguments, uint msgId)
        {
            // Start with args and window message stuff.
            m_arguments = arguments;
            m_msgId = msgId;

            // This runs before InitializeComponent, so the step-parameter components already exist
            // when the designer code runs.
            InitStepParamComponents();

            // Required for Windows Form Designer support
            InitializeComponent();

            // Turns the New toolbar button into a drop-down of the four project kinds and hides
            // the circuit-packs button.
            AddDropDownMenu();
            // Create a new DataSet
            m_projectDataset = new SMTProjectDataset();
            // The project object wraps the same dataset instance that the grids are bound to
            // below, so rows the project changes appear in the grids without any rebinding.
            m_project = new SMTProject(m_projectDataset);

            // Bind the grids to the dataset.
            m_gridTopicsBindingSource = new BindingSource(m_projectDataset, "Topics");
            // Binding through the topics source by the relation name "Topics_Steps" makes the
            // steps grid a child view. It shows only the steps of the topic currently selected in
            // the topics grid, and UpdateStepControls later chains the parameters grid off this
            // source in the same way.
            m_gridStepsBindingSource = new BindingSource(m_gridTopicsBindingSource, "Topics_Steps");
            m_gridTopics.DataSource = m_gridTopicsBindingSource;
            m_gridSteps.DataSource = m_gridStepsBindingSource;

            // The event log is bound straight to the EventLog table, not through the topic
            // relation, so it shows entries for the whole project.
            m_gridEventLogBindingSource = new BindingSource(m_projectDataset, "EventLog");
            m_gridEventLog.DataSource = m_gridEventLogBindingSource;

            // Newest entries come first. The sort stays in place when LoadDetailEventLog or the
            // View menu handlers later change only the Filter.
            m_gridEventLogBindingSource.Sort = "Time DESC";

            // Use this to load the step description field from the dataset
            // and update it when the dataset is updated.
            m_textDescription.DataBindings.Add(new Binding("Text", m_gridStepsBindingSource, "Description"));

            // Initialise the Project and Estimate abstract objects.
            // Clear the window locations.
            InitialiseBase();

            // Associate classes with event handlers
            AddControlHandls();
        }
        #endregion

        #region AddControlHandlers
        /// <summary>
        /// Associate event handlers with contol's events
        /// </summary>
        private void AddControlHandls()
        {
            // Main menu File command handlers.
            m_mainFileOpen.Click += new EventHandler(FileOpen_Click);
            m_mainFileSave.Click += new EventHandler(FileSave_Click);
            m_mainFileSaveAs.Click += new EventHandler(FileSaveAs_Click);
            m_mainFileDelSMTProj.Click += new EventHandler(FileDeleteProject_Click);
            m_mainFileFormProp.Click += new EventHandler(m_mainFileFormProp_Click);
            m_mainFileProjProp.Click += new EventHandler(FileProperties_Click);
            m_mainFileExit.Click += new EventHandler(FileExit_Click);

            // Main menu View command handlers.
            m_mainViewSwap.Click += new EventHandler(ViewSwap_Click);
            // Detail and Summary set or clear the event log filter. They also flip both items'
            // check marks, which are the values behind m_detailEventLog and m_summaryEventLog.
            m_mainViewDEL.Click += new EventHandler(m_mainViewDEL_Click);
            m_mainViewSEL.Click += new EventHandler(m_mainViewSEL_Click);

            // Main menu Actions command handlers.
            m_mainActionsComp.Click += new EventHandler(Complete_Click);
            m_mainActionsRunNext.Click += new EventHandler(RunNext_Click);
            m_mainActionsRunAll.Click += new EventHandler(RunAll_Click);
            // The Checked states of the Expert Mode, Auto Step Mode and Auto Save items are what
            // the m_expertMode, m_autoStepMode and m_autoSave properties read and write.
            m_mainActionsExpertMode.Click += new EventHandler(ExpertMode_Click);
            m_mainActionsAutoStepMode.Click += new EventHandler(AutoStepMode_Click);

            m_mainActionsAutoSave.Click += new EventHandler(AutoSave_Click);

            m_mainActionsOverride.Click += new EventHandler(Override_Click);
            m_mainActionsUncheck.Click += new EventHandler(UncheckLast_Click);
            m_mainActionsCurrentStep.Click += new EventHandler(CurrentStep_Click);

            // Main menu Tools command handlers.
            m_mainToolsArchive.Click += new EventHandler(ToolsArchive_Click);
            m_mainToolsRestore.Click += new EventHandler(ToolsRestore_Click);

            // Main menu Help command handlers.
            m_mainHelpContents.Click += new EventHandler(HelpContents_Click);
            m_mainHelpAbout.Click += new EventHandler(HelpAbout_Click);

            // Main menu Merge  command handlers
            m_mainMergeNewOldMapping.Click += new EventHandler(m_mainMergeNewOldMapping_Click);

            // SMT Main menu File command handlers.
            m_mainFileNewESR.Click += new EventHandler(m_mainFileNewESR_Click);
            // File > New items. The toolbar drop-down items created in AddDropDownMenu share these
            // same handlers.
            m_mainFileNewRSP.Click += new EventHandler(m_mainFileNewRSP_Click);

            m_mainFileNewEMR.Click += new EventHandler(m_mainFileNewEMR_Click);
            m_mainFileNewMP.Click += new EventHandler(m_mainFileNewMP_Click);

            // SMT Main menu Merge command handlers.
            m_mainMergeMR.Click += new EventHandler(m_mainMergeMR_Click);
            // The Specify Extension Ranges item is named m_SpecifyExtRangesMenu, not
            // m_mainMerge..., but it sits in the Merge menu like the others.
            m_SpecifyExtRangesMenu.Click += new EventHandler(m_mainMergeSpecifyExtRanges_Click);
            m_mainMergeViewER.Click += new EventHandler(m_mainMergeViewER_Click);
            m_mainMergeViewCP.Click += new EventHandler(m_mainMergeViewCP_Click);
            m_mainMergeViewMR.Click += new EventHandler(m_mainMergeViewMR_Click);
            m_mainMergeVMPR.Click += new EventHandler(m_mainMergeVMPR_Click);

            // SMT Main menu Tools command handlers.
            m_mainToolsProVision.Click += new EventHandler(ToolsProVision_Click);

            // Closing event cleanup for SMT
            this.Closed += new EventHandler(SMTMainForm_Closed);

            // Closed and Load are attached last, after every menu and toolbar command handler.
            this.Load += new System.EventHandler(this.SMTMainForm_Load);
        }
        #endregion
        #region New and Dropdown MenuItem

        /// <summary>
        /// Builds the New toolbar button's drop-down from four menu items, in the same order as the
        /// File &gt; New submenu.
        /// </summary>
        private void AddDropDownMenu()
        {

            this.m_mainFileNewESRDD = new System.Windows.Forms.MenuItem("Retrieve Source for Estimate", new System.EventHandler(m_mainFileNewESR_Click));
            this.m_mainFileNewEMRDD = new System.Windows.Forms.MenuItem("Estimate Project", new System.EventHandler(m_mainFileNewEMR_Click));
            this.m_mainFileNewRSPDD = new System.Windows.Forms.MenuItem("Retrieve Source for Merge", new System.EventHandler(m_mainFileNewRSP_Click));
            this.m_mainFileNewMPDD = new System.Windows.Forms.MenuItem("Merge Project", new System.EventHandler(m_mainFileNewMP_Click));

            this.m_newButtonContextMenu = new System.Windows.Forms.ContextMenu();
            this.m_newButtonContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { 
                                                this.m_mainFileNewESRDD,
                                                this.m_mainFileNewEMRDD,
                                                this.m_mainFileNewRSPDD,
                                                this.m_mainFileNewMPDD });
            // DropDownButton style is needed for the DropDownMenu set on the next line to show as
            // an arrow menu on the button.
            this.m_toolButtonNew.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.m_toolButtonNew.DropDownMenu = this.m_newButtonContextMenu;
            // Index 31 is the highest of the 32 image keys (0 to 31) that InitializeComponent sets
            // on m_imageList.
            this.m_toolButtonCurrentStep.ImageIndex = 31;
            // The circuit-packs button and the separator next to it are hidden in this tool.
            m_toolButtonCircuitPacks.Visible = false;
            m_toolButtonSeparator6.Visible = false;
        }
        #endregion
        #region Control Support Methods
        /// <summary>
        /// Runs the Retrieve Source for Estimate dialog against the current project. The status
        /// text is set once the dialog closes, whatever button closed it. Any exception becomes an
        /// error box, and the window stays usable.
        /// </summary>
        protected override void CreateProject() 
        {
            try
            {
                EstimateSourceRetrievalForm createForm = new EstimateSourceRetrievalForm((SMTProject)m_project);
                createForm.ShowDialog();
                m_panelStatusText.Text = "Project created";
            }
            catch (Exception createException)
            {
                WindowHelper.DisplayError(createException.Message);
            }
        }

        /// <summary>
        /// Same pattern as CreateProject, but opens the estimate-project creation dialog. It is
        /// reached from File &gt; New &gt; Estimate Project and from the toolbar drop-down.
        /// </summary>
        protected void CreateNewEstimateProject()
        {
            try
            {
                CreateNewMergeEstimateForm createForm = new CreateNewMergeEstimateForm((SMTProject)m_project);
                createForm.ShowDialog();
                m_panelStatusText.Text = "Project created";
            }
            catch (Exception createException)
            {
                WindowHelper.DisplayError(createException.Message);
            }
        }

        /// <summary>
        /// Same pattern, using the retrieve-source-for-merge dialog.
        /// </summary>
        protected void CreateNewRetrievalProject()
        {
            try
            {
                RetrieveSourceProjectForm createForm = new RetrieveSourceProjectForm((SMTProject)m_project);
                createForm.ShowDialog();
                m_panelStatusText.Text = "Project created";
            }
            catch (Exception createException)
            {
                WindowHelper.DisplayError(createException.Message);
            }
        }

        /// <summary>
        /// Same pattern, using the merge-project creation dialog.
        /// </summary>
        protected void CreateNewMergeProject()
        {
            try
            {
                CreateNewMergeProjectForm createForm = new CreateNewMergeProjectForm((SMTProject)m_project);
                createForm.ShowDialog();
                m_panelStatusText.Text = "Project created";
            }
            catch (Exception createException)
            {
                WindowHelper.DisplayError(createException.Message);
            }
        }

        /// <summary>
        /// Shows the delete dialog for the current project. Exceptions from building or showing it
        /// appear as an error box.
        /// </summary>
        protected override void DeleteProject()
        {
            try
            {
                SMTDeleteProjectForm deleteForm = new SMTDeleteProjectForm((SMTProject)m_project);
                deleteForm.ShowDialog();
            }
            catch (Exception DeleteException)
            {
                WindowHelper.DisplayError(DeleteException.Message);
            }
        }

        /// <summary>
        /// Replaces the base About handler with this tool's own About form.
        /// </summary>
        protected override void HelpAbout_Click(Object sender, System.EventArgs e) 
        {
            SMTAboutForm about = new SMTAboutForm();
            about.ShowDialog();
        }

        /// <summary>
        /// Reads REG_DETAIL_LOG from this tool's registry key. The current Detail item check mark,
        /// which InitializeComponent sets to true, is the default. With no stored value the default
        /// "True" is used, so the log starts in detail mode. Any exception, such as a missing
        /// value, falls back to summary mode.
        /// </summary>
        protected override void LoadDetailEventLog()
        {
            try
            {
                string DetailEventLogValue = GetRegKey.GetValue(REG_DETAIL_LOG, m_detailEventLog.ToString()).ToString();
                // The value is upper-cased before the comparison, so "true" and "True" both select
                // detail. Any other text, such as "False" or "0", selects summary.
                m_detailEventLog = String.Equals(DetailEventLogValue.ToUpper(), "TRUE");
                m_summaryEventLog = !m_detailEventLog;
            }
            catch
            {
                m_detailEventLog = false;
                m_summaryEventLog = true;
            }
            // Only the summary branch sets a filter. The detail branch changes only the caption,
            // so it relies on the filter still being unset at this point.
            if (m_summaryEventLog)
            {
                m_gridEventLogBindingSource.Filter = SUMMARY_FILTER;
                m_gridEventLog.CaptionText = SUMMARY_EVENT_LOG;
            }
            else
            {
                m_gridEventLog.CaptionText = DETAIL_EVENT_LOG;
            }
        }

        /// <summary>
        /// Example: a project named P with subdirectory "Merge" gives
        /// SMTProjectsPath\Reports\P\Merge. m_mainMerge_Select builds the same path to decide
        /// whether the report items are enabled.
        /// </summary>
        protected override string ReportDirectory(string reportSubDir)
        {
            return System.IO.Path.Combine(SMTConfig.SMTProjectsPath,
                                   System.IO.Path.Combine("Reports",
                                   System.IO.Path.Combine(m_project.ProjectName, reportSubDir)));
        }

        /// <summary>
        /// Reads the project path, its properties row and its switches table from the archive. Then
        /// it shows one of two archive dialogs, chosen by the project type stored in the archive.
        /// Cancelling either dialog returns before the status text and the log entry.
        /// </summary>
        protected override void RestoreProject(string fileName)
        {
            try
            {
                SMTDataset.ProjectPropertiesRow projectProperties;
                SMTDataset.SwitchesDataTable switchesTable;

                string projectPathName;
                SMTProject.GetArchiveInfo(fileName, out projectPathName, out projectProperties,
                                     out switchesTable);

                // The type is the string stored in the archived properties row, not the type of
                // the project now open.
                string archivedProjectType = projectProperties.ProjectType;

                // The stored project type is compared with the enum name, because the "g" format
                // gives the member name. Renaming an enum member would stop archives that hold the
                // old name from matching. Every retrieve type uses the retrieve dialog.
                if (archivedProjectType == ProjectType.Merge.ToString("g") || archivedProjectType == ProjectType.Estimate.ToString("g"))
                {
                    ArchivedMergeProjectPropertiesForm dlg = new ArchivedMergeProjectPropertiesForm(fileName, projectProperties, switchesTable);
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    if (dlg.OpenRestoredProject)
                    {
                        OpenProject(projectPathName);
                    }
                }
                else
                {
                    // Retrieve and Migration archives come here, and so does any type string that
                    // is neither Merge nor Estimate.
                    ArchivedRetrieveProjectPropertiesForm dlg = new ArchivedRetrieveProjectPropertiesForm(fileName, projectProperties, switchesTable);
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    if (dlg.OpenRestoredProject)
                    {
                        OpenProject(projectPathName);
                    }
                }
                // Reached only when the chosen dialog returned OK, whether or not the restored
                // project was opened.
                m_panelStatusText.Text = "Project restored";
                Log.Instance().LogEvent(true, "Project restored");
            }
            catch (Exception restoreException)
            {
                WindowHelper.DisplayError(restoreException.Message);
            }
        }

        /// <summary>
        /// Writes the Detail item's state as "True" or "False", which LoadDetailEventLog reads back
        /// at the next start. A failed write is ignored and the current view is unchanged.
        /// </summary>
        protected override void SaveDetailEventLog()
        {
            try
            {
                GetRegKey.SetValue(REG_DETAIL_LOG, m_detailEventLog.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Picks the properties dialog from the open project's type. Merge and Estimate share one
        /// form, and every other type uses the retrieve-source form.
        /// </summary>
        protected override void ShowProperties()
        {
            try
            {
                ProjectType projectType = ((SMTProject)m_project).CurrentProjectType;

                if (projectType == ProjectType.Merge || projectType == ProjectType.Estimate)
                {
                    // Merge Projects and Estimate Projects both use the same form.
                    SMTProjectPropertiesForm props = new SMTProjectPropertiesForm((SMTProject)m_project);
                    props.ShowDialog();
                }
                else
                {
                    // Retrieve projects for an estimate or a merge both use the same form.
                    RetrieveSourcePropertiesForm props = new RetrieveSourcePropertiesForm((SMTProject)m_project);
                    props.ShowDialog();
                }
            }
            catch (Exception propException)
            {
                WindowHelper.DisplayError(propException.Message);
            }
        }

        /// <summary>
        /// A project counts as loaded when ProjectName is not null. Save depends only on the
        /// project's Saved flag, while Save As, Archive and the two properties items need a loaded
        /// project.
        /// </summary>
        protected override void UpdateProjectControls()
        {
            base.UpdateProjectControls();

            // Main menu control states
            Boolean m_projectVisible = (m_project.ProjectName != null);
            // Starts equal to "project loaded" and is narrowed below by project type, so the Merge
            // menu stays disabled when no project is loaded.
            Boolean m_mergeProjectVisible = m_projectVisible;

            m_mainFileSave.Enabled = m_toolButtonSave.Enabled = !m_project.Saved;
            m_mainFileSaveAs.Enabled = m_projectVisible;

            m_mainToolsArchive.Enabled = m_projectVisible;
            m_mainFileFormProp.Enabled = m_projectVisible;
            m_mainFileProjProp.Enabled = m_projectVisible;

            if (m_projectVisible)
            {
                ProjectType projectType = ((SMTProject)m_project).CurrentProjectType;
                // Only merge and estimate projects enable the Merge menu. Retrieve projects keep
                // it disabled.
                m_mergeProjectVisible &= (projectType == ProjectType.Merge || projectType == ProjectType.Estimate);
            }

            // The Merge Rules item is set to the same value as its parent Merge menu.
            m_mainMerge.Enabled = m_mergeProjectVisible;
            
            m_mainMergeMR.Enabled = m_mergeProjectVisible;
        }

        /// <summary>
        /// Refreshes the project-level controls first, then the step actions. Run Next and Complete
        /// exclude each other while the current step is shown: an automated step enables Run Next
        /// and Run All, and a manual step enables Complete. Example: with expert mode on and
        /// current step 3 shown, automated and holding an Action, Run Next, Run All, Override and
        /// Uncheck Last are enabled and Complete is not.
        /// </summary>
        protected override void UpdateStepControls()
        {
            UpdateProjectControls();

            Boolean canRunNext = m_isCurrentStep && m_project.CurrentStep.Automated;
            Boolean canComplete = m_isCurrentStep && !m_project.CurrentStep.Automated;
            Boolean canStartSelectedStep = (m_project.ProjectName != null) && !m_project.IsComplete;
            // Uncheck Last needs expert mode, at least one completed step (CurrentStepNo greater
            // than 0), and either the current step shown or the whole project complete.
            Boolean canUncheckLast = m_expertMode && (m_project.CurrentStepNo > 0) &&
                                  (m_isCurrentStep || m_project.IsComplete);
            Boolean canOverride = m_expertMode && m_isCurrentStep && !m_project.CurrentStep.IsActionNull();

            m_mainActionsCurrentStep.Enabled = canStartSelectedStep;
            m_mainActionsCurrentStep.Checked = m_isCurrentStep;
            m_mainActionsComp.Enabled = canComplete;
            m_mainActionsRunNext.Enabled = canRunNext;
            m_mainActionsRunAll.Enabled = canRunNext;
            m_mainActionsOverride.Enabled = canOverride;
            m_mainActionsUncheck.Enabled = canUncheckLast;

            // The non-short-circuit | on two booleans gives the same result as || here.
            m_toolBarSteps.Enabled = m_isCurrentStep | canUncheckLast;
            m_toolButtonOverride.Enabled = canOverride;
            m_toolButtonUncheckLast.Enabled = canUncheckLast;
            m_toolButtonCurrentStep.Enabled = canStartSelectedStep;
            m_toolButtonCurrentStep.Pushed = m_isCurrentStep;
            m_toolButtonComplete.Enabled = canComplete;
            m_toolButtonRunNext.Enabled = canRunNext;
            m_toolButtonRunAll.Enabled = canRunNext;

            try
            {
                // Update the Grids
                m_gridStepsBindingSource.CurrencyManager.Refresh();

                // The selected step row is wrapped in a Step only to learn the relation name of
                // its parameter table. Binding through the steps source by that name makes the
                // parameters grid follow the selected step.
                CommonModel.Step selectedStep = CommonModel.Step.Create(new SMTStepRow(m_selectedStep), m_project);
                m_gridStepsParametersBindingSource = new BindingSource(m_gridStepsBindingSource, selectedStep.ParameterType.RelationName);
                m_gridParameters.DataSource = m_gridStepsParametersBindingSource;
                ExtendLastGridColumn(m_gridParameters);
                ExtendLastGridColumn(m_gridSteps);
                ExtendLastGridColumn(m_gridTopics);
            }
            catch
            {
                // Any failure, for example when no step is selected, empties the parameters grid
                // and resizes only the steps grid's last column.
                m_gridParameters.DataSource = null;
                ExtendLastGridColumn(m_gridSteps);
            }
        }
        #endregion

        #region Main Menu Select Handling
        /// <summary>
        /// Opens the merge rules dialog on the current project, with true as its second argument.
        /// </summary>
        protected void ShowMergeRules()
        {
            try
            {
                MergeRulesForm mergeRulesForm = new MergeRulesForm((SMTProject)m_project, true);
                mergeRulesForm.ShowDialog();
            }
            catch (Exception mergeRulesException)
            {
                WindowHelper.DisplayError(mergeRulesException.Message);
            }
        }

        protected void ShowFormProperties()
        {
            try
            {
                FormPropertiesForm form = new FormPropertiesForm((SMTProject)m_project);
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
        }

        /// <summary>
        /// Virtual, so a subclass can show a different mapping dialog. It passes the project's
        /// dataset rather than the project object.
        /// </summary>
        protected virtual void ShowNewOldMapping()
        {
            try
            {
                SelectNewOldMappingForm mappingsForm = new SelectNewOldMappingForm(((SMTProject)m_project).ProjectDS);
                mappingsForm.ShowDialog();
            }
            catch (Exception mappingsFormException)
            {
                WindowHelper.DisplayError(mappingsFormException.Message);
            }
        }

        /// <summary>
        /// Opens the extension-ranges dialog for the current project, and shows any exception as an
        /// error box.
        /// </summary>
        protected void ShowSpecityExtRanges()
        {
            try
            {
                SpecifyExtRangeForm specifyExtRangeForm = new SpecifyExtRangeForm((SMTProject)m_project);
                specifyExtRangeForm.ShowDialog();
            }
            catch (Exception specifyExtRangeException)
            {
                WindowHelper.DisplayError(specifyExtRangeException.Message);
            }
        }
        
        #endregion
        #region Select Event Handlers
        /// <summary>
        /// Attached to the Merge menu's DropDownOpening event in InitializeComponent, so these
        /// enable states are recomputed every time the menu opens.
        /// </summary>
        private void m_mainMerge_Select(object sender, System.EventArgs e)
        {
            bool m_newOldMappingValid = false;

            foreach (SMTDataset.MappingValidationsRow mappingValidationRow in m_projectDataset.MappingValidations)
            {
                // The |= means one mapping with valid data is enough to enable the item. With no
                // MappingValidations rows the item stays disabled.
                m_newOldMappingValid |= SMTWindowHelper.ValidDataExists( mappingValidationRow.MappingName, m_projectDataset);
            }
            m_mainMergeNewOldMapping.Enabled = m_newOldMappingValid;
            // Both report items are cleared before the scan, so a report removed from the dataset
            // disables its item the next time the menu opens.
            m_mainMergeViewCP.Enabled = false;
            m_mainMergeVMPR.Enabled = false;
            foreach (SMTDataset.ReportsRow reportsRow in m_projectDataset.Reports)
            {
                if (string.Equals(reportsRow.Type, "Merge Report"))
                {
                    // A "Merge Report" row counts only if the dataset holds a table literally
                    // named "Merge Report". An "Other Report" row instead needs a table named by
                    // its own ReportName.
                    if (m_projectDataset.Tables.Contains("Merge Report"))
                    {
                        m_mainMergeVMPR.Enabled = true;
                    }
                }
                else if (string.Equals(reportsRow.Type, "Other Report") && m_projectDataset.Tables.Contains(reportsRow.ReportName))
                {
                    m_mainMergeViewCP.Enabled = true;
                }
            }

            // The report-viewer items depend on report directories existing on disk. With no
            // project loaded, these two items keep whatever state they had before.
            if (m_project.ProjectName != null)
            {
                string dirPath = System.IO.Path.Combine(SMTConfig.SMTProjectsPath, System.IO.Path.Combine("Reports", m_project.ProjectName));
                string reportPath = System.IO.Path.Combine(dirPath, "Merge");
                string estimatePath = System.IO.Path.Combine(dirPath, "Estimate");
                m_mainMergeViewMR.Enabled = Directory.Exists(reportPath);
                m_mainMergeViewER.Enabled = Directory.Exists(estimatePath);
            }
        }
        #endregion
        #region Main Menu Event Handlers
        protected void m_mainFileFormProp_Click(object sender, System.EventArgs e)
        {
            ShowFormProperties();
        }

        /// <summary>
        /// Clearing the filter shows every event-log row, and the check marks are flipped so the
        /// two view items stay opposite.
        /// </summary>
        protected virtual void m_mainViewDEL_Click(object sender, System.EventArgs e)
        {
            m_gridEventLogBindingSource.Filter = null;
            m_gridEventLog.CaptionText = DETAIL_EVENT_LOG;
            m_mainViewDEL.Checked = true;
            m_mainViewSEL.Checked = false;
        }

        /// <summary>
        /// Applies SUMMARY_FILTER to the same binding source. The Time DESC sort set in the
        /// constructor still applies.
        /// </summary>
        protected virtual void m_mainViewSEL_Click(object sender, System.EventArgs e)
        {
            m_gridEventLogBindingSource.Filter = SUMMARY_FILTER;
            m_gridEventLog.CaptionText = SUMMARY_EVENT_LOG;
            m_mainViewDEL.Checked = false;
            m_mainViewSEL.Checked = true;
        }

        private void m_mainMergeMR_Click(object sender, System.EventArgs e)
        {
            ShowMergeRules();
        }

        private void m_mainMergeNewOldMapping_Click(object sender, System.EventArgs e)
        {
            ShowNewOldMapping();
        }

        private void m_mainMergeSpecifyExtRanges_Click(object sender, System.EventArgs e)
        {
            ShowSpecityExtRanges();
        }

        /// <summary>
        /// Opens the Estimate report. "Estimate" is the same subdirectory name whose presence
        /// enabled this item in m_mainMerge_Select.
        /// </summary>
        private void m_mainMergeViewER_Click(object sender, System.EventArgs e)
        {
            try
            {
                OpenExcelFile("Estimate");
            }
            catch (Exception ex)
            {
                // The type-library text is searched in both the exception and its inner exception,
                // because the error may arrive wrapped. Only a match shows the regional-settings
                // explanation. Any other error shows its own message.
                if (ex.Message.Contains("Old format or invalid type library.")
                    || (ex.InnerException != null && ex.InnerException.Message.Contains("Old format or invalid type library.")))
                {
                   
                    WindowHelper.DisplayError("Error starting Excel.\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
                }
                else
                {
                    WindowHelper.DisplayError(ex.Message);
                }
            }                
        }

        /// <summary>
        /// Same as the Estimate viewer, but for the "Merge" report subdirectory.
        /// </summary>
        private void m_mainMergeViewMR_Click(object sender, System.EventArgs e)
        {
            try
            {
                OpenExcelFile("Merge");
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Old format or invalid type library.")
                    || (ex.InnerException != null && ex.InnerException.Message.Contains("Old format or invalid type library.")))
                {

                    WindowHelper.DisplayError("Error starting Excel.\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
                }
                else
                {
                    WindowHelper.DisplayError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Opens the first Reports row whose type is "Merge Report" or "Renumbering Report" as a
        /// multi-page Excel report. The break stops after that first match.
        /// </summary>
        protected void m_mainMergeVMPR_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (SMTDataset.ReportsRow row in m_projectDataset.Reports)
                {
                    if (string.Equals(row.Type, "Merge Report") || string.Equals(row.Type, "Renumbering Report"))
                    {
                        MultiPagesExcelReport excel = new MultiPagesExcelReport(row.ReportName, false, (SMTProject)this.m_project);
                        excel.DisplayReport();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
        }
        #endregion
        #region SMT Main Menu Event Handlers
        /// <summary>
        /// Each File &gt; New handler only forwards to its create method, which catches its own
        /// exceptions.
        /// </summary>
        private void m_mainFileNewEMR_Click(object sender, System.EventArgs e)
        {
            CreateNewEstimateProject();
        }

        private void m_mainFileNewESR_Click(object sender, System.EventArgs e)
        {
            CreateProject();
        }

        private void m_mainFileNewRSP_Click(object sender, System.EventArgs e)
        {
            CreateNewRetrievalProject();
        }
        private void m_mainFileNewMP_Click(object sender, System.EventArgs e)
        {
            CreateNewMergeProject();
        }

        #endregion

        /// <summary>
        /// Handle the user input event generated by a step when it requires user input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void project_UserInput(object sender, UserInputEventArgs e)
        {
            // The step that raised the event is looked up by name to get its validation rule. With
            // no rule, no form is shown and the step gets no input from this handler.
            CommonModel.Step UInputStep = (CommonModel.Step)e.Step;

            // Get the validation rule from the dataset to work out which form we need to display
            string m_validationRule = SMTWindowHelper.GetValidationRule(UInputStep.StepName, m_projectDataset);

            if (m_validationRule == null)
            {
                return;
            }

            // This is a substring test, so any rule containing "SkilledMapping", including one
            // containing "NonSkilledMapping", opens the partial mapping form. Every other rule
            // opens the full mapping form.
            if (m_validationRule.IndexOf("NonSkilledMapping") >= 0 || 
                m_validationRule.IndexOf("SkilledMapping") >= 0)
            {
                NewOldPartialMappingForm pm = new NewOldPartialMappingForm(e.InputName, UInputStep.StepName, UInputStep, m_projectDataset, true);
                pm.ShowDialog();            
            }
            else
            {
                NewOldMappingForm nm = new NewOldMappingForm(e.InputName, UInputStep.StepName, UInputStep, m_projectDataset, true);
                nm.ShowDialog();
            }
        }

        /// <summary>
        /// Gets the Windows registry instance for this tool.
        /// </summary>
        protected override RegistryKey GetRegKey
        {
            // The tool's registry key is read by LoadDetailEventLog and written by
            // SaveDetailEventLog.
            get { return SMTConfig.SMTRegKey; }
        }


        /// <summary>
        /// The setter refreshes the step controls, because Override and Uncheck Last are enabled
        /// only in expert mode.
        /// </summary>
        protected override bool m_expertMode
        {
            get { return m_mainActionsExpertMode.Checked; }
            set
            {
                m_mainActionsExpertMode.Checked = value;
                UpdateStepControls();
            }
        }

        /// <summary>
        /// Backed by a menu item that InitializeComponent hides, so the value can change only
        /// through code.
        /// </summary>
        protected override bool m_autoStepMode
        {
            get { return m_mainActionsAutoStepMode.Checked; }
            set { m_mainActionsAutoStepMode.Checked = value; }
        }

        /// <summary>
        /// Backed by the Auto Save item's check mark, which InitializeComponent sets on.
        /// </summary>
        protected override bool m_autoSave
        {
            get { return m_mainActionsAutoSave.Checked; }
            set { m_mainActionsAutoSave.Checked = value; }
        }

        /// <summary>
        /// The Detail and Summary flags are two separate check marks. LoadDetailEventLog and the
        /// two View handlers keep them opposite, but InitializeComponent starts both checked.
        /// </summary>
        protected virtual bool m_detailEventLog
        {
            get { return m_mainViewDEL.Checked; }
            set { m_mainViewDEL.Checked = value; }
        }

        /// <summary>
        /// True when the Summary Event Log item is checked, which is when the view handlers have
        /// applied SUMMARY_FILTER.
        /// </summary>
        protected virtual bool m_summaryEventLog
        {
            get { return m_mainViewSEL.Checked; }
            set { m_mainViewSEL.Checked = value; }
        }

        protected override string ProjectsPath
        {
            get { return SMTConfig.SMTProjectsPath; }
        }

        protected override string ProjectExtension
        {
            get { return ".smt"; }
        }

        protected override string ArchiveExtension
        {
            get { return ".sma"; }
        }

        protected override string HelpPath
        {
            get { return SMTConfig.SMTHelpPath; }
        }

        protected override string HelpMainTopic
        {
            get { return SMTConfig.SMTMainTopic; }
        }

        protected override string HelpMainSection
        {
            get { return SMTConfig.SMTMainSection; }
        }

        protected override string FullToolName
        {
            get { return "Switch Merge Tool"; }
        }

        protected override string AbbreviatedToolName
        {
            get { return "SMT"; }
        }

        /// <summary>
        /// Only the four types listed here have a label. Any other type
        /// logs an error and returns an empty string.
        /// </summary>
        protected override string ToolAction
        {
            get 
            {
                // The type is read again on each access, so the label follows a project that is
                // opened or switched later. Migration is labelled as the merge retrieve, and
                // Retrieve as the estimate retrieve.
                SMTProject proj = (SMTProject)m_project;
                if (proj.CurrentProjectType == ProjectType.Retrieve)
                    return "Estimate Retrieve";
                if (proj.CurrentProjectType == ProjectType.Estimate)
                    return "Estimate";
                if (proj.CurrentProjectType == ProjectType.Migration)
                    return "Merge Retrieve";
                if (proj.CurrentProjectType == ProjectType.Merge)
                    return "Switch Merge";
                // The log entry uses the string form of the type, so an undefined enum value still
                // appears by name or number.
                Log.Instance().LogEvent(Severity.Error, true, "Project type {0} is not defiend.", proj.StrProjectType);
                return "";
            }
        }

        #region Member Variables
        /// <summary>
        /// Designer-created menu strip and items. They are assigned in InitializeComponent and
        /// wired to handlers in AddControlHandls.
        /// </summary>
        private System.Windows.Forms.MenuStrip m_mainMenu;
        private System.Windows.Forms.ToolStripMenuItem m_mainFile;
        private System.Windows.Forms.ToolStripMenuItem m_mainFileNew;
        private System.Windows.Forms.ToolStripMenuItem m_mainFileOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem m_mainFileSave;
        private System.Windows.Forms.ToolStripMenuItem m_mainFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_mainFileDelSMTProj;
        private System.Windows.Forms.ToolStripMenuItem m_mainFileFormProp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem m_mainFileExit;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_mainEditCut;
        private System.Windows.Forms.ToolStripMenuItem m_mainEditCopy;
        private System.Windows.Forms.ToolStripMenuItem m_mainEditPaste;
        private System.Windows.Forms.ToolStripMenuItem m_mainEditDel;
        private System.Windows.Forms.ToolStripMenuItem m_mainView;
        private System.Windows.Forms.ToolStripMenuItem m_mainViewSwap;
        private System.Windows.Forms.ToolStripMenuItem m_mainViewDEL;
        private System.Windows.Forms.ToolStripMenuItem m_mainActions;
        private System.Windows.Forms.ToolStripMenuItem m_mainActionsComp;
        private System.Windows.Forms.ToolStripMenuItem m_mainActionsRunNext;
        private System.Windows.Forms.ToolStripMenuItem m_mainActionsRunAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem m_mainActionsExpertMode;
        private System.Windows.Forms.ToolStripMenuItem m_mainFileNewESR;
        private System.Windows.Forms.ToolStripMenuItem m_mainFileNewEMR;
        private System.Windows.Forms.ToolStripMenuItem m_mainMerge;
        private System.Windows.Forms.ToolStripMenuItem m_mainTools;
        private System.Windows.Forms.ToolStripMenuItem m_mainHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem m_mainFileProjProp;
        private System.Windows.Forms.ToolStripMenuItem m_mainViewSEL;
        private System.Windows.Forms.ToolStripMenuItem m_mainActionsAutoStepMode;
        private System.Windows.Forms.ToolStripMenuItem m_mainActionsAutoSave;
        private System.Windows.Forms.ToolStripMenuItem m_mainActionsOverride;
        private System.Windows.Forms.ToolStripMenuItem m_mainActionsUncheck;
        private System.Windows.Forms.ToolStripMenuItem m_mainActionsCurrentStep;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem m_mainMergeMR;
        private System.Windows.Forms.ToolStripMenuItem m_mainMergeNewOldMapping;
        private System.Windows.Forms.ToolStripMenuItem m_SpecifyExtRangesMenu;
        private System.Windows.Forms.ToolStripMenuItem m_mainMergeViewER;
        private System.Windows.Forms.ToolStripMenuItem m_mainMergeViewCP;
        private System.Windows.Forms.ToolStripMenuItem m_mainMergeViewMR;
        private System.Windows.Forms.ToolStripMenuItem m_mainMergeVMPR;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem m_mainToolsArchive;
        private System.Windows.Forms.ToolStripMenuItem m_mainToolsRestore;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem m_mainToolsProVision;
        private System.Windows.Forms.ToolStripMenuItem m_mainHelpContents;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem m_mainHelpAbout;
        private ToolStripMenuItem m_mainFileNewRSP;
        private ToolStripMenuItem m_mainFileNewMP;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components may be null, so it is disposed only after a null check. The base form's
            // own clean-up always runs afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMTUIMainForm));
            this.m_mainMenu = new System.Windows.Forms.MenuStrip();
            this.m_mainFile = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileNewESR = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileNewEMR = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileNewRSP = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileNewMP = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainFileDelSMTProj = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainFileFormProp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileProjProp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainEditDel = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainView = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainViewSwap = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainViewDEL = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainViewSEL = new System.Windows.Forms.ToolStripMenuItem();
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
            this.m_mainMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMergeMR = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainMergeNewOldMapping = new System.Windows.Forms.ToolStripMenuItem();
            this.m_SpecifyExtRangesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainMergeViewER = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMergeViewCP = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMergeViewMR = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMergeVMPR = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainTools = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainToolsArchive = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainToolsRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainToolsProVision = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).BeginInit();
            this.m_tabStepDetails.SuspendLayout();
            this.m_pageDescription.SuspendLayout();
            this.m_pageParameters.SuspendLayout();
            this.m_mainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_openFileDlg
            // 
            this.m_openFileDlg.Filter = "SMT Project Files (*{0})|*{0}|All files (*.*)|*.*";
            // 
            // m_saveFileDlg
            // 
            this.m_saveFileDlg.Filter = "SMT Project Files (*{0})|*{0}";
            // 
            // m_archiveFileDlg
            // 
            this.m_archiveFileDlg.Filter = "SMT Archive Files (*{0})|*{0}";
            this.m_archiveFileDlg.Title = "Save SMT Archive";
            // 
            // m_restoreFileDlg
            // 
            this.m_restoreFileDlg.RestoreDirectory = true;
            this.m_restoreFileDlg.Title = "Select SMT Archive";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_mainMenu);
            // 
            // m_gridEventLog
            // 
            this.m_gridEventLog.CaptionBackColor = System.Drawing.Color.DarkKhaki;
            this.m_gridEventLog.CaptionForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // m_toolButtonEventLog
            // 
            this.m_toolButtonEventLog.Pushed = true;
            // 
            // m_gridTopics
            // 
            this.m_gridTopics.AccessibleName = "DataGrid";
            this.m_gridTopics.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.m_gridTopics.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.m_gridTopics.CaptionForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // m_gridParameters
            // 
            this.m_gridParameters.AlternatingBackColor = System.Drawing.Color.PaleGoldenrod;
            this.m_gridParameters.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.m_gridParameters.BackgroundColor = System.Drawing.Color.PaleGoldenrod;
            this.m_gridParameters.CaptionBackColor = System.Drawing.Color.BurlyWood;
            // 
            // m_gridSteps
            // 
            this.m_gridSteps.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.m_gridSteps.CaptionForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // m_imageList
            // 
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
            this.editToolStripMenuItem,
            this.m_mainView,
            this.m_mainActions,
            this.m_mainMerge,
            this.m_mainTools,
            this.m_mainHelp});
            this.m_mainMenu.Location = new System.Drawing.Point(0, 0);
            this.m_mainMenu.Name = "m_mainMenu";
            this.m_mainMenu.Padding = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.m_mainMenu.Size = new System.Drawing.Size(736, 24);
            this.m_mainMenu.TabIndex = 0;
            this.m_mainMenu.Text = "&Merge";
            // 
            // m_mainFile
            // 
            this.m_mainFile.BackColor = System.Drawing.SystemColors.MenuBar;
            this.m_mainFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainFileNew,
            this.m_mainFileOpen,
            this.toolStripSeparator,
            this.m_mainFileSave,
            this.m_mainFileSaveAs,
            this.toolStripSeparator1,
            this.m_mainFileDelSMTProj,
            this.toolStripSeparator6,
            this.m_mainFileFormProp,
            this.m_mainFileProjProp,
            this.toolStripSeparator2,
            this.m_mainFileExit});
            this.m_mainFile.Name = "m_mainFile";
            this.m_mainFile.Size = new System.Drawing.Size(35, 20);
            this.m_mainFile.Text = "&File";
            // 
            // m_mainFileNew
            // 
            this.m_mainFileNew.BackColor = System.Drawing.SystemColors.Control;
            this.m_mainFileNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainFileNewESR,
            this.m_mainFileNewEMR,
            this.m_mainFileNewRSP,
            this.m_mainFileNewMP});
            this.m_mainFileNew.Image = ((System.Drawing.Image)(resources.GetObject("m_mainFileNew.Image")));
            this.m_mainFileNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainFileNew.Name = "m_mainFileNew";
            this.m_mainFileNew.Size = new System.Drawing.Size(165, 22);
            this.m_mainFileNew.Text = "&New";
            // 
            // m_mainFileNewESR
            // 
            this.m_mainFileNewESR.Name = "m_mainFileNewESR";
            this.m_mainFileNewESR.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.m_mainFileNewESR.ShowShortcutKeys = false;
            this.m_mainFileNewESR.Size = new System.Drawing.Size(205, 22);
            this.m_mainFileNewESR.Text = "Re&trieve Source for Estimate";
            // 
            // m_mainFileNewEMR
            // 
            this.m_mainFileNewEMR.Name = "m_mainFileNewEMR";
            this.m_mainFileNewEMR.Size = new System.Drawing.Size(205, 22);
            this.m_mainFileNewEMR.Text = "&Estimate Project";
            // 
            // m_mainFileNewRSP
            // 
            this.m_mainFileNewRSP.Name = "m_mainFileNewRSP";
            this.m_mainFileNewRSP.Size = new System.Drawing.Size(205, 22);
            this.m_mainFileNewRSP.Text = "&Retrieve Source for Merge";
            // 
            // m_mainFileNewMP
            // 
            this.m_mainFileNewMP.Name = "m_mainFileNewMP";
            this.m_mainFileNewMP.Size = new System.Drawing.Size(205, 22);
            this.m_mainFileNewMP.Text = "&Merge Project";
            // 
            // m_mainFileOpen
            // 
            this.m_mainFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("m_mainFileOpen.Image")));
            this.m_mainFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainFileOpen.Name = "m_mainFileOpen";
            this.m_mainFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.m_mainFileOpen.Size = new System.Drawing.Size(165, 22);
            this.m_mainFileOpen.Text = "&Open";
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(162, 6);
            // 
            // m_mainFileSave
            // 
            this.m_mainFileSave.Enabled = false;
            this.m_mainFileSave.Image = ((System.Drawing.Image)(resources.GetObject("m_mainFileSave.Image")));
            this.m_mainFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainFileSave.Name = "m_mainFileSave";
            this.m_mainFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.m_mainFileSave.Size = new System.Drawing.Size(165, 22);
            this.m_mainFileSave.Text = "&Save";
            // 
            // m_mainFileSaveAs
            // 
            this.m_mainFileSaveAs.Enabled = false;
            this.m_mainFileSaveAs.Name = "m_mainFileSaveAs";
            this.m_mainFileSaveAs.Size = new System.Drawing.Size(165, 22);
            this.m_mainFileSaveAs.Text = "Save &As";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(162, 6);
            // 
            // m_mainFileDelSMTProj
            // 
            this.m_mainFileDelSMTProj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainFileDelSMTProj.Name = "m_mainFileDelSMTProj";
            this.m_mainFileDelSMTProj.Size = new System.Drawing.Size(165, 22);
            this.m_mainFileDelSMTProj.Text = "&Delete SMT Project";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(162, 6);
            // 
            // m_mainFileFormProp
            // 
            this.m_mainFileFormProp.Enabled = false;
            this.m_mainFileFormProp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainFileFormProp.Name = "m_mainFileFormProp";
            this.m_mainFileFormProp.Size = new System.Drawing.Size(165, 22);
            this.m_mainFileFormProp.Text = "&Form Properties";
            // 
            // m_mainFileProjProp
            // 
            this.m_mainFileProjProp.Enabled = false;
            this.m_mainFileProjProp.Image = ((System.Drawing.Image)(resources.GetObject("m_mainFileProjProp.Image")));
            this.m_mainFileProjProp.Name = "m_mainFileProjProp";
            this.m_mainFileProjProp.Size = new System.Drawing.Size(165, 22);
            this.m_mainFileProjProp.Text = "&Project Properties";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(162, 6);
            // 
            // m_mainFileExit
            // 
            this.m_mainFileExit.Name = "m_mainFileExit";
            this.m_mainFileExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
            this.m_mainFileExit.Size = new System.Drawing.Size(165, 22);
            this.m_mainFileExit.Text = "E&xit";
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainEditCut,
            this.m_mainEditCopy,
            this.m_mainEditPaste,
            this.m_mainEditDel});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.Visible = false;
            // 
            // m_mainEditCut
            // 
            this.m_mainEditCut.Enabled = false;
            this.m_mainEditCut.Image = ((System.Drawing.Image)(resources.GetObject("m_mainEditCut.Image")));
            this.m_mainEditCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainEditCut.Name = "m_mainEditCut";
            this.m_mainEditCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.m_mainEditCut.Size = new System.Drawing.Size(139, 22);
            this.m_mainEditCut.Text = "Cu&t";
            // 
            // m_mainEditCopy
            // 
            this.m_mainEditCopy.Enabled = false;
            this.m_mainEditCopy.Image = ((System.Drawing.Image)(resources.GetObject("m_mainEditCopy.Image")));
            this.m_mainEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainEditCopy.Name = "m_mainEditCopy";
            this.m_mainEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.m_mainEditCopy.Size = new System.Drawing.Size(139, 22);
            this.m_mainEditCopy.Text = "&Copy";
            // 
            // m_mainEditPaste
            // 
            this.m_mainEditPaste.Enabled = false;
            this.m_mainEditPaste.Image = ((System.Drawing.Image)(resources.GetObject("m_mainEditPaste.Image")));
            this.m_mainEditPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainEditPaste.Name = "m_mainEditPaste";
            this.m_mainEditPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.m_mainEditPaste.Size = new System.Drawing.Size(139, 22);
            this.m_mainEditPaste.Text = "&Paste";
            // 
            // m_mainEditDel
            // 
            this.m_mainEditDel.Enabled = false;
            this.m_mainEditDel.Image = global::Galdevia.ProVision.SMT.UI.Properties.Resources.Delete;
            this.m_mainEditDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_mainEditDel.Name = "m_mainEditDel";
            this.m_mainEditDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.m_mainEditDel.Size = new System.Drawing.Size(139, 22);
            this.m_mainEditDel.Text = "&Delete";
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
            this.m_mainActionsAutoStepMode.Visible = false;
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
            // m_mainMerge
            // 
            this.m_mainMerge.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainMergeMR,
            this.toolStripSeparator4,
            this.m_mainMergeNewOldMapping,
            this.m_SpecifyExtRangesMenu,
            this.toolStripSeparator7,
            this.m_mainMergeViewER,
            this.m_mainMergeViewCP,
            this.m_mainMergeViewMR,
            this.m_mainMergeVMPR});
            this.m_mainMerge.Enabled = false;
            this.m_mainMerge.Name = "m_mainMerge";
            this.m_mainMerge.Size = new System.Drawing.Size(49, 20);
            this.m_mainMerge.Text = "&Merge";
            this.m_mainMerge.DropDownOpening += new System.EventHandler(this.m_mainMerge_Select);
            // 
            // m_mainMergeMR
            // 
            this.m_mainMergeMR.Name = "m_mainMergeMR";
            this.m_mainMergeMR.Size = new System.Drawing.Size(248, 22);
            this.m_mainMergeMR.Text = "Merge &Rules…";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(245, 6);
            // 
            // m_mainMergeNewOldMapping
            // 
            this.m_mainMergeNewOldMapping.Name = "m_mainMergeNewOldMapping";
            this.m_mainMergeNewOldMapping.Size = new System.Drawing.Size(248, 22);
            this.m_mainMergeNewOldMapping.Text = "&Old/New Mapping…";
            // 
            // m_SpecifyExtRangesMenu
            // 
            this.m_SpecifyExtRangesMenu.Name = "m_SpecifyExtRangesMenu";
            this.m_SpecifyExtRangesMenu.Size = new System.Drawing.Size(248, 22);
            this.m_SpecifyExtRangesMenu.Text = "&Specify Extension Ranges...";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(245, 6);
            // 
            // m_mainMergeViewER
            // 
            this.m_mainMergeViewER.Enabled = false;
            this.m_mainMergeViewER.Name = "m_mainMergeViewER";
            this.m_mainMergeViewER.Size = new System.Drawing.Size(248, 22);
            this.m_mainMergeViewER.Text = "View &Estimate Report…";
            // 
            // m_mainMergeViewCP
            // 
            this.m_mainMergeViewCP.Enabled = false;
            this.m_mainMergeViewCP.Name = "m_mainMergeViewCP";
            this.m_mainMergeViewCP.Size = new System.Drawing.Size(248, 22);
            this.m_mainMergeViewCP.Text = "View Estimate &Component Reports…";
            // 
            // m_mainMergeViewMR
            // 
            this.m_mainMergeViewMR.Enabled = false;
            this.m_mainMergeViewMR.Name = "m_mainMergeViewMR";
            this.m_mainMergeViewMR.Size = new System.Drawing.Size(248, 22);
            this.m_mainMergeViewMR.Text = "View &Merge Report…";
            // 
            // m_mainMergeVMPR
            // 
            this.m_mainMergeVMPR.Enabled = false;
            this.m_mainMergeVMPR.Name = "m_mainMergeVMPR";
            this.m_mainMergeVMPR.Size = new System.Drawing.Size(248, 22);
            this.m_mainMergeVMPR.Text = "View Merge &Progress Report";
            // 
            // m_mainTools
            // 
            this.m_mainTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainToolsArchive,
            this.m_mainToolsRestore,
            this.toolStripSeparator8,
            this.m_mainToolsProVision});
            this.m_mainTools.Name = "m_mainTools";
            this.m_mainTools.Size = new System.Drawing.Size(44, 20);
            this.m_mainTools.Text = "&Tools";
            // 
            // m_mainToolsArchive
            // 
            this.m_mainToolsArchive.Enabled = false;
            this.m_mainToolsArchive.Name = "m_mainToolsArchive";
            this.m_mainToolsArchive.Size = new System.Drawing.Size(152, 22);
            this.m_mainToolsArchive.Text = "&Archive…";
            // 
            // m_mainToolsRestore
            // 
            this.m_mainToolsRestore.Name = "m_mainToolsRestore";
            this.m_mainToolsRestore.Size = new System.Drawing.Size(152, 22);
            this.m_mainToolsRestore.Text = "&Restore…";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(149, 6);
            // 
            // m_mainToolsProVision
            // 
            this.m_mainToolsProVision.Image = ((System.Drawing.Image)(resources.GetObject("m_mainToolsProVision.Image")));
            this.m_mainToolsProVision.Name = "m_mainToolsProVision";
            this.m_mainToolsProVision.Size = new System.Drawing.Size(152, 22);
            this.m_mainToolsProVision.Text = "&ProVision";
            // 
            // m_mainHelp
            // 
            this.m_mainHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainHelpContents,
            this.toolStripSeparator9,
            this.m_mainHelpAbout});
            this.m_mainHelp.Name = "m_mainHelp";
            this.m_mainHelp.Size = new System.Drawing.Size(40, 20);
            this.m_mainHelp.Text = "&Help";
            // 
            // m_mainHelpContents
            // 
            this.m_mainHelpContents.Name = "m_mainHelpContents";
            this.m_mainHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.m_mainHelpContents.Size = new System.Drawing.Size(202, 22);
            this.m_mainHelpContents.Text = "&Contents…";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(199, 6);
            // 
            // m_mainHelpAbout
            // 
            this.m_mainHelpAbout.Name = "m_mainHelpAbout";
            this.m_mainHelpAbout.Size = new System.Drawing.Size(202, 22);
            this.m_mainHelpAbout.Text = "&About Switch Merge Tool…";
            // 
            // SMTUIMainForm
            // 
            this.ClientSize = new System.Drawing.Size(736, 537);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.m_mainMenu;
            this.Name = "SMTUIMainForm";
            this.Text = "Switch Merge Tool";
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
        #endregion
    }
}
