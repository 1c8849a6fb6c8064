/*
 * Main window and entry point of the Translation Migration Tool, built on the shared
 * CommonMainForm. Main checks the license, allows one running instance through a named mutex and a
 * registered window message, then runs the form. The working constructor creates one
 * ProjectDataset, shares it with a TMTProject, and chains BindingSources so that the topics grid
 * drives the steps grid, the selected step drives the description box and the parameter grid, and
 * the event log lists the newest entries first. The base class calls the overridden hooks here to
 * create, delete, restore and inspect projects, to jump to the current step and to refresh which
 * controls are enabled. Menu check states hold the expert, auto-step and auto-save flags, and
 * changing expert mode re-runs UpdateStepControls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.TMT.Data;
using Galdevia.ProVision.TMT.Model;

using PVNValidation;

namespace Galdevia.ProVision.TMT.UI
{
	/// <summary>
	/// Adds the menu strip and the TMT-specific behaviour. The grids, panels, tool buttons and file
	/// dialogs it uses are inherited members, and InitializeComponent only adjusts them.
	/// </summary>
	public class TMTUIMainForm : CommonMainForm
	{
		#region Member variables

		/// <summary>
		/// The one dataset behind the project and every binding source. DeleteProject clears it
		/// when the open project's file has gone.
		/// </summary>
		private ProjectDataset				m_projectDataset;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip m_mainMenu;
		private System.Windows.Forms.ToolStripMenuItem	m_mainFile;
		private ToolStripMenuItem m_mainFileNew;
		private ToolStripMenuItem m_mainFileOpen;
		private ToolStripSeparator	toolStripSeparator;
		private ToolStripMenuItem m_mainFileSave;
		private ToolStripMenuItem m_mainFileSaveAs;
		private ToolStripSeparator	toolStripSeparator1;
		private ToolStripMenuItem m_menuFileDeleteTMTProject;
		private ToolStripMenuItem m_mainFileProperties;
		private ToolStripSeparator	toolStripSeparator2;
		private ToolStripMenuItem m_mainFileExit;
		private ToolStripMenuItem m_mainEdit;
		private ToolStripMenuItem m_mainEditCut;
		private ToolStripMenuItem m_mainEditCopy;
		private ToolStripMenuItem m_mainEditPaste;
		private ToolStripMenuItem m_mainEditDelete;
		private ToolStripMenuItem m_mainView;
		private ToolStripMenuItem m_mainViewSwap;
		private ToolStripMenuItem m_mainViewEventLog;
		private ToolStripMenuItem m_mainMigration;
		private ToolStripMenuItem m_mainMigrationComplete;
		private ToolStripMenuItem m_mainMigrationRunNext;
		private ToolStripMenuItem m_mainMigrationRunAll;
		private ToolStripSeparator	toolStripSeparator5;
		private ToolStripMenuItem m_mainMigrationExpertMode;
		private ToolStripMenuItem m_mainTools;
		private ToolStripMenuItem m_mainHelp;
		private ToolStripSeparator	toolStripSeparator6;
		private ToolStripMenuItem m_mainMigrationAutoStepMode;
		private ToolStripMenuItem m_mainMigrationAutoSave;
		private ToolStripMenuItem m_mainMigrationOverride;
		private ToolStripMenuItem m_mainMigrationUncheckLast;
		private ToolStripSeparator	toolStripSeparator3;
		private ToolStripMenuItem m_mainMigrationCurrentStep;
		private ToolStripMenuItem m_mainMigrationCircuitPacks;
		private ToolStripMenuItem m_mainMigrationGatewayNumbers;
		private ToolStripMenuItem m_mainMigrationCabinets;
		private ToolStripMenuItem m_mainMigrationNodeNamesIP;
		private ToolStripMenuItem m_mainMigrationNodeNamesAudix;
		private ToolStripSeparator	toolStripSeparator4;
		private ToolStripMenuItem m_mainToolsArchive;
		private ToolStripMenuItem m_mainToolsRestore;
		private ToolStripMenuItem m_mainToolsRunPV;
		private ToolStripSeparator	toolStripSeparator7;
		private ToolStripMenuItem m_mainHelpContents;
		private ToolStripSeparator	toolStripSeparator8;
		private ToolStripMenuItem m_mainHelpAbout;

		#endregion


		#region GUI initialisation methods

		/// <summary>
		/// Builds the menus only. Unlike the other constructor, it creates no dataset, project or
		/// bindings and wires none of the menu handlers added in AddBaseCallbackFunctions.
		/// </summary>
		public TMTUIMainForm() : base()
		{
			//
			// Required for compatibility with StdIt framework
			//
			InitializeComponent();
			
			// remove report format panel as not needed
			m_panelReportFormat.Visible = false;		
		}

		/// <summary>
		/// Constructor used by Main. msgId is the same registered window message Main broadcasts to
		/// an instance that is already running.
		/// </summary>
		public TMTUIMainForm(string[] arguments, uint msgId) : base()
		{
			//
			// Store parameters given
			//
			m_arguments = arguments;
			m_msgId = msgId;

			//
			// Required for optimised grid display
			//
			InitStepParamComponents();
			// The parameter grid's column mappings are set first, then the designer code runs.
			InitializeComponent();

			// remove report format panel as not needed
			m_panelReportFormat.Visible = false;		
			
			//
			// Set up TMT specific data structures 
			//
			m_projectDataset = new ProjectDataset();
			// The project wraps the same dataset instance, so changes made through the project
			// appear in the bound grids.
			m_project = new TMTProject(m_projectDataset);
			
			// Topics are bound straight to the dataset. The steps source below is bound through
			// the Topics_Steps relation, so it lists only the steps of the topic at the topics
			// source's current position.
			m_gridTopicsBindingSource = new BindingSource(m_projectDataset, "Topics");
			m_gridStepsBindingSource = new BindingSource(m_gridTopicsBindingSource, "Topics_Steps");
			m_gridTopics.DataSource = m_gridTopicsBindingSource;
			m_gridSteps.DataSource = m_gridStepsBindingSource;
			
			// The event log is bound to the dataset directly, not through a relation, so it shows
			// every entry whatever topic is selected.
			m_gridEventLogBindingSource = new BindingSource(m_projectDataset, "EventLog");
			m_gridEventLog.DataSource = m_gridEventLogBindingSource;
            // Sorting on Time descending puts the newest event in the first row.
            m_gridEventLogBindingSource.Sort = "Time DESC";
			
			// The description box follows the Description column of whichever step row is current
			// in the steps source.
			m_textDescription.DataBindings.Add(new Binding("Text", m_gridStepsBindingSource, "Description"));

			//
			// Initialise Form elements
			//
			base.InitialiseBase();
				
			//
			// Add functions
			//
			AddBaseCallbackFunctions();
		}

		/// <summary>
		/// Maps the parameter grid columns to the Fid, Field, Value, Filter and FilterMode columns
		/// of whichever parameter table UpdateStepControls binds later.
		/// </summary>
		protected void InitStepParamComponents()
		{
			m_colFid.MappingName = "Fid";
			m_colField.MappingName = "Field";
			m_colValue.MappingName = "Value";
			m_colFilter.MappingName = "Filter";
			m_colFilterMode.MappingName = "FilterMode";
		}

		/// <summary>
		/// Subscribes handlers that are not defined in this class, so they come from
		/// CommonMainForm. Subscriptions add up, so a second call would run each handler twice. The
		/// mapping items and Help About are wired in InitializeComponent instead.
		/// </summary>
		private	void AddBaseCallbackFunctions()
		{
			// Add button callbacks
			m_mainFileNew.Click        		+= new EventHandler(FileNew_Click);
			m_mainFileOpen.Click       		+= new EventHandler(FileOpen_Click);
			m_mainFileSave.Click       		+= new EventHandler(FileSave_Click);
			m_mainFileSaveAs.Click     		+= new EventHandler(FileSaveAs_Click);
			m_menuFileDeleteTMTProject.Click+= new EventHandler(FileDeleteProject_Click);
			m_mainFileProperties.Click		+= new EventHandler(FileProperties_Click);
			m_mainFileExit.Click       		+= new EventHandler(FileExit_Click);
			m_mainViewSwap.Click       		+= new EventHandler(ViewSwap_Click);
			m_mainMigrationComplete.Click	+= new EventHandler(Complete_Click);
			m_mainMigrationRunNext.Click	+= new EventHandler(RunNext_Click);
			m_mainMigrationRunAll.Click		+= new EventHandler(RunAll_Click);
			m_mainMigrationExpertMode.Click	+= new EventHandler(ExpertMode_Click);
			m_mainMigrationAutoStepMode.Click += new EventHandler(AutoStepMode_Click);
			m_mainMigrationAutoSave.Click	+= new EventHandler(AutoSave_Click);
			m_mainMigrationOverride.Click	+= new EventHandler(Override_Click);
			m_mainMigrationUncheckLast.Click += new EventHandler(UncheckLast_Click);
			m_mainMigrationCurrentStep.Click+= new EventHandler(CurrentStep_Click);
			m_mainToolsArchive.Click		+= new EventHandler(ToolsArchive_Click);
			m_mainToolsRestore.Click		+= new EventHandler(ToolsRestore_Click);
			m_mainToolsRunPV.Click			+= new EventHandler(ToolsProVision_Click);
			m_mainHelpContents.Click		+= new EventHandler(HelpContents_Click);
			
			// Add checkbox menu item callbacks
			m_mainViewEventLog.Click		+= new EventHandler(m_mainViewEventLog_Click);
			
			// Add window callbacks
			Load 							+= new EventHandler(MainForm_Load);
		}

		#endregion


		#region Main application code

		/// <summary>
		/// Windows Forms needs the single-threaded apartment for the UI thread.
		/// </summary>
		[STAThread]
		static void Main(string[] arguments) 
		{
			// Two checks must both pass before any window or mutex is created: a valid license
			// overall, and an entry for this tool.
			LicenseClass licenseClass = new LicenseClass();

			if (licenseClass.Valid == false)
			{
				WindowHelper.DisplayError("TMT requires a current ProVision license!");
				return;
			}

			if (licenseClass.IsLicensed("Translation Migration Tool") == false)
			{
				WindowHelper.DisplayError("You are not licensed to run TMT");
				return;
			}

			//
			// Initialise process objects.
			//
			uint msgId = WindowHelper.RegisterWindowMessage( "Translation Migration Tool" );
			// The mutex name matches the name passed to AppExists, which is how a second launch
			// detects the first.
			Mutex mutex = new Mutex( false, "Translation Migration Tool" );	

			//
			// Check exe if already running & broadcast message to current instance if there is one.
			//
			if ( WindowHelper.AppExists( "Translation Migration Tool", mutex) )
			{
				// The second instance tries to signal the first one through the registered
				// message. The warning box appears only if that broadcast fails, and the second
				// process then exits either way.
				if (!WindowHelper.BroadcastMessage(msgId))
					MessageBox.Show("One instance is already running!");

				mutex.Close();
				return;
			}

			//
			// Log entry into the system.
			//
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			// Records the assembly version with the license log before the UI starts.
			licenseClass.Log("TMT", version.ToString());

			//
			// Run app
			//
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				// Blocks until the main form closes. Any exception escaping the message loop ends
				// in the error box below.
				Application.Run(new TMTUIMainForm(arguments, msgId));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				// The finally block releases the mutex on both normal and error exits, so the next
				// launch no longer sees a running instance.
				if (mutex != null)
					mutex.Close();
			}
		}

		#endregion


		#region Main menu methods

		/// <summary>
		/// Only after the dialog reports a deletion, and the open project's file no longer exists
		/// on disk, does it clear the grids' data and trim the caption. For example, "Translation
		/// Migration Tool - proj" becomes "Translation Migration Tool". Deleting some other project
		/// leaves the open one untouched.
		/// </summary>
		protected override void DeleteProject()
		{
			try
			{
				// Display delete project dialog box
				TMTDeleteProjectForm dlg = new TMTDeleteProjectForm();
				dlg.ShowDialog();
				
				// Check delete was successful.
				if (dlg.HasProjectDeleted)
				{
					m_panelStatusText.Text = "Project deleted";	
					if (File.Exists(m_project.FilePath) == false)
					{
						m_projectDataset.Clear();
						string[] tmpCaption = this.Text.Split('-');
						this.Text = tmpCaption[0].Trim();
					}
				}
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}
		}


		/// <summary>
		/// A cancelled dialog returns before the status text is set and before anything is logged.
		/// The restored project is opened only when the dialog asks for it, and the event is logged
		/// afterwards.
		/// </summary>
		protected override void RestoreProject(string fileName)
		{
			try
			{
				ArchivePropertiesForm	dlg = new ArchivePropertiesForm(fileName);
				
				// display by restored archive properties in tree form
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
			
				// indicate archive has been restored
				m_panelStatusText.Text = "Project restored";	

				// open the restored project if told to do so
				if (dlg.OpenRestoredProject == true)
					OpenProject(dlg.RestoredProject);	
								
				// Log event!
				Log.Instance().LogEvent(true, "Project restored");
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}		
		}


		/// <summary>
		/// Moves the grids to the project's current step in two passes. It first finds the topic
		/// row that owns the current step and sets TopicsPosition, which refills the steps source
		/// with that topic's steps. Only then can the second loop find the step inside that
		/// filtered list. If nothing matches, no position changes. When the current step is already
		/// shown, or the project is complete, it only refreshes the controls.
		/// </summary>
		protected override void GoToCurrentStep()
		{
			if (m_isCurrentStep == false && m_project.IsComplete == false)
			{
				for (int i = 0; i < m_gridTopicsBindingSource.Count; i++)
				{
					if (((DataRowView)m_gridTopicsBindingSource.List[i]).Row == ((TMTProject)m_project).GetCurrentStep.TopicsRow)
					{
						TopicsPosition = i;
						break;
					}
				}
				
				for (int i = 0; i < m_gridStepsBindingSource.Count; i++)
				{
					if (((DataRowView)m_gridStepsBindingSource.List[i]).Row == ((TMTProject)m_project).GetCurrentStep)
					{
						StepsPosition = i;
						return;
					}
				}
			}
			else
				UpdateStepControls();
		}

		
		/// <summary>
		/// Opens a modal properties dialog on the open project. Any exception is shown as an error,
		/// not rethrown.
		/// </summary>
		protected override void ShowProperties()
		{
			try
			{
				//
				// Display properties form.
				//
				ProjectPropertiesForm	dlg = new ProjectPropertiesForm((TMTProject)m_project);
				dlg.ShowDialog();
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}
		}

		#endregion
		
		
		#region Diplay control methods
		
		/// <summary>
		/// Updates the project controls. These reflect the state of the current project, whether it is saved, complete, etc.
		/// </summary>
		protected override void UpdateProjectControls()
		{
			// The base update runs first, so the settings below win for the Save, Save As, Archive
			// and Properties items. A project counts as open when it has a non-null name.
			base.UpdateProjectControls();
			
			// Update dependent controls
			bool	projectOpen = m_project.ProjectName != null ? true : false;
				
			// Chained assignment: the Save menu item and the Save tool button are both enabled
			// exactly when the project has unsaved changes.
			m_mainFileSave.Enabled = m_toolButtonSave.Enabled = m_project.Saved == false;
			m_mainFileSaveAs.Enabled = projectOpen; 
	
			m_mainToolsArchive.Enabled = projectOpen;
			m_mainFileProperties.Enabled = projectOpen;
		}
	

		/// <summary>
		/// Updates the Event Log display.
		/// </summary>
		protected override void m_gridEventLog_VisibleChanged(object sender, EventArgs e)
		{
			base.m_gridEventLog_VisibleChanged(sender, e);
				
			// Mirror Event control changes on menu
			if (m_mainViewEventLog != null)
				m_mainViewEventLog.Checked = m_gridEventLog.Visible;
		}


		/// <summary>
		/// Update the step display. Depending on what is selected enable / disable control bars
		/// </summary>
		protected override void UpdateStepControls()
		{
			// Derives every step-related enable flag on each call. Automated current steps allow
			// Run Next and Run All, and manual ones allow Complete, so the two sets never light up
			// together. Override needs expert mode and a current step with an action. Uncheck Last
			// needs expert mode, a step number above zero, and either the current step shown or a
			// finished project.
			UpdateProjectControls();

			bool    executable = m_isCurrentStep && m_project.CurrentStep.Automated ? true : false;
			bool    completable = m_isCurrentStep && !m_project.CurrentStep.Automated ? true : false;
			// Unlike UpdateProjectControls, projectOpen here is also false once the project is
			// complete, which disables Current Step for finished projects.
			bool    projectOpen = m_project.ProjectName != null && !m_project.IsComplete ? true : false;
			bool	circuitPacks = m_projectDataset.CircuitPackSlots.Count > 0 ? true : false;
			bool	gateways = m_projectDataset.GatewayNumbers.Count > 0 ? true : false;
			bool	cabinets = false;
			bool 	nodeNamesIP = false;
			bool	nodeNamesAudix = false;
			
			// The cabinet and node-name menu items are enabled only when a mapping table with that
			// exact name exists. These are the same names the Open...MappingForm methods pass to
			// their dialogs.
			if (m_projectDataset.GetMappingTable("cabinet") != null)
				cabinets = true;

			if (m_projectDataset.GetMappingTable("node-names ip") != null)
				nodeNamesIP = true;
				
		    if (m_projectDataset.GetMappingTable("node-names audix") != null)
                nodeNamesAudix = true;            
			
			// Override only available in Expert Mode
			bool	overrideable = m_expertMode && m_isCurrentStep && !m_project.CurrentStep.IsActionNull() ? true : false;
			
			// Uncheck Last only available in Expert Mode
			bool	unCheckable = m_expertMode && m_project.CurrentStepNo > 0 && (m_isCurrentStep || m_project.IsComplete) ? true : false;
			
			// Update tool buttons
			m_toolButtonCurrentStep.Enabled = projectOpen;
			m_toolButtonCurrentStep.Pushed = m_isCurrentStep;		
			m_toolButtonComplete.Enabled = completable;
			m_toolButtonRunNext.Enabled = executable;
			m_toolButtonRunAll.Enabled = executable;
			
			// Update menu items
			m_mainMigrationCurrentStep.Enabled = projectOpen;
			m_mainMigrationCurrentStep.Checked = m_isCurrentStep;
			m_mainMigrationCircuitPacks.Enabled = circuitPacks;
			m_mainMigrationGatewayNumbers.Enabled = gateways;
			m_mainMigrationCabinets.Enabled = cabinets;
			m_mainMigrationNodeNamesIP.Enabled = nodeNamesIP;
			m_mainMigrationNodeNamesAudix.Enabled = nodeNamesAudix;
			m_mainMigrationComplete.Enabled = completable;
			m_mainMigrationRunNext.Enabled = executable;
			m_mainMigrationRunAll.Enabled = executable;
			m_mainMigrationOverride.Enabled = overrideable;
			m_mainMigrationUncheckLast.Enabled = unCheckable;
			m_toolButtonCircuitPacks.Enabled = circuitPacks;
			
			// The steps toolbar stays usable for Uncheck Last even when no current step is shown.
			// For example, with expert mode on, CurrentStepNo 3 and a complete project,
			// unCheckable is true, so the toolbar is enabled.
			m_toolBarSteps.Enabled = m_isCurrentStep | unCheckable; 
			m_toolButtonOverride.Enabled = overrideable;
			m_toolButtonUncheckLast.Enabled = unCheckable;
						
			//
			//	Update parameter display.
			//
			try
			{
				// Refresh currency manager
				m_gridStepsBindingSource.CurrencyManager.Refresh();
				
				// Let child relationship know how to get to parent row
				Step		selectedStepInstance = Step.Create(new TMTStepRow(m_selectedStep), m_project);

				// The relation name comes from the selected step's parameter type, and a fresh
				// binding source is built on every call. With no selected step, Step.Create or the
				// relation lookup throws, and the catch unbinds the parameter grid.
				m_gridStepsParametersBindingSource = new BindingSource(m_gridStepsBindingSource, selectedStepInstance.ParameterType.RelationName);
				m_gridParameters.DataSource = m_gridStepsParametersBindingSource;
				
				// Widens the last column of each grid once the bindings are settled.
				this.ExtendLastGridColumn(m_gridParameters);
				this.ExtendLastGridColumn(m_gridSteps);
				this.ExtendLastGridColumn(m_gridTopics);
			}
			catch (Exception)
			{
				// If no selectedStep don't update!
				m_gridParameters.DataSource = null;
			}
		}

		/// <summary>
		/// The status text is set after the dialog closes whatever the dialog returned. Only an
		/// exception skips it.
		/// </summary>
		protected override void CreateProject()
		{
			try
			{
				// display create project form
				CreateProjectForm	dlg = new CreateProjectForm((TMTProject)m_project);
				dlg.ShowDialog();
				
				// indicate project has been created
				m_panelStatusText.Text = "Project created";	
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}
		}

		#endregion


		#region Overridden base class properties

		/// <summary>
		/// Flag indicating whether to save the project after every step execution
		/// </summary>
		protected override bool m_autoSave
		{
			// The auto-save flag has no field of its own. It lives in the menu item's check state.
			get { return m_mainMigrationAutoSave.Checked; }
			set { m_mainMigrationAutoSave.Checked = value; }
		}

		#endregion

		#region Delegate methods


		/// <summary>
		/// Whether the Step panel shows the current step. This only applies when the user browses through previously completed steps.
		/// </summary>
		protected override bool m_isCurrentStep
		{
			// Compares row references, so it is true only when the selected grid row is the very
			// row object the project reports as its current step.
			get { return m_selectedStep != null && m_selectedStep == ((TMTProject)m_project).GetCurrentStep ? true : false; }
		}

		/// <summary>
		/// Gets the step row selected in the steps grid
		/// </summary>
		TMTDataset.StepsRow   m_selectedStep
		{
			get
			{
				// Reads the position and the current row under the binding list's SyncRoot. It
				// returns null when no row is selected or the current item is not a steps row.
				lock (m_gridStepsBindingSource.SyncRoot)
				{
					if ( this.StepsPosition >= 0)
					{
						DataRowView stepRow = m_gridStepsBindingSource.Current as DataRowView;
						if (stepRow != null)
							return stepRow.Row as TMTDataset.StepsRow ;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Show / hide the event log.
		/// </summary>
		private void m_mainViewEventLog_Click(object sender, EventArgs e) 
		{
			// Only flips the grid's visibility. The VisibleChanged override then copies the new
			// state to the menu check.
			m_gridEventLog.Visible = m_gridEventLog.Visible == false;
		}


		/// <summary>
		/// Paints the Event Log cells
		/// </summary>
		protected override void m_colEventLog_PaintCell(object sender, PaintCellEventArgs e)
		{
			// The Severity column holds enum names as text, so it is compared with ToString() of
			// each value. Any other value paints black on white.
			TMTDataset.EventLogRow		rowEvent = (TMTDataset.EventLogRow) e.Row;
			
			if (rowEvent.Severity == Severity.Error.ToString())
			{
				e.ForeBrush = Brushes.White;
				e.BackBrush = Brushes.Red;
			}
			else if (rowEvent.Severity == Severity.Warning.ToString())
			{
				e.ForeBrush = Brushes.Black;
				e.BackBrush = Brushes.Yellow;
			}
			else
			{
				e.ForeBrush = Brushes.Black;
				e.BackBrush = Brushes.White;
			}
		}

		
		/// <summary>
		/// Paints the Topics cells
		/// </summary>
		protected override void m_colTopic_PaintCell(object sender, PaintCellEventArgs e)
		{
			// Completed topics win over the topic holding the current step. The foreground is blue
			// only for the topic that contains the selected step.
			TMTDataset.TopicsRow		rowTopic = (TMTDataset.TopicsRow) e.Row;
			
			// Set back color
			if (rowTopic.State == true)
				e.BackBrush = BRUSH_COMPLETED;
			else if (rowTopic == ((TMTProject)m_project).GetCurrentStep.TopicsRow)
				e.BackBrush = BRUSH_CURRENT;
			else
				e.BackBrush = Brushes.White;
			
			// Set forecolor
			if (m_selectedStep != null && rowTopic == m_selectedStep.TopicsRow)
				e.ForeBrush = Brushes.Blue;
			else
				e.ForeBrush = Brushes.Black;
		}
		
		/// <summary>
		/// Paints the Steps cells
		/// </summary>
		protected override void m_colStep_PaintCell(object sender, PaintCellEventArgs e)
		{
			// Same scheme as topics: completed, then current, then white. Only the selected step
			// row is drawn in blue.
			TMTDataset.StepsRow		rowStep = (TMTDataset.StepsRow) e.Row;
					
			// Set backcolor
			if (rowStep.State == true)
				e.BackBrush = BRUSH_COMPLETED;
			else if (rowStep == ((TMTProject)m_project).GetCurrentStep)
				e.BackBrush = BRUSH_CURRENT;
			else 
				e.BackBrush = Brushes.White;
			
			// Set forecolor
			if (rowStep == m_selectedStep)
				e.ForeBrush = Brushes.Blue;
			else
				e.ForeBrush = Brushes.Black;
		}
		
		
		/// <summary>
		/// Display circuit pack slot form for editing.
		/// </summary>
		private void m_mainMigrationCircuitPackSlots_Click(object sender, EventArgs e)
		{
			OpenCircuitPackForm();
		}
		
		
		/// <summary>
		/// Display gateway number form for editing.
		/// </summary>
		private void m_mainMigrationGatewayNumbers_Click(object sender, EventArgs e)
		{
			OpenGatewayNumberForm();
		}
		
		/// <summary>
		/// Display cabinet number form for editing.
		/// </summary>
		private void m_mainMigrationCabinets_Click(object sender, EventArgs e)
		{
			OpenCabinetMappingForm();
		}
		

		/// <summary>
		/// Display node name ip form for editing.
		/// </summary>
		private void m_mainMigrationNodeNamesIP_Click(object sender, EventArgs e)
		{
			OpenNodeNamesIPMappingForm();
		}
	
	
		/// <summary>
		/// Display node name audix form for editing.
		/// </summary>
		private void m_mainMigrationNodeNamesAudix_Click(object sender, EventArgs e)
		{
			OpenNodeNamesAudixMappingForm();
		}

		/// <summary>
		/// Display about form.
		/// </summary>
		protected override void HelpAbout_Click(object sender, EventArgs e) 
		{
			TMTAboutForm	dlg = new TMTAboutForm();
			dlg.ShowDialog();
		}

		#endregion

		#region Overridden base class properties

		/// <summary>
		/// Values the base form uses for registry settings, file extensions, paths, help and
		/// display names.
		/// </summary>
		protected override Microsoft.Win32.RegistryKey GetRegKey	{ get { return Galdevia.ProVision.TMT.Data.Config.TMTRegKey; } }
		protected override string ToolAction		{ get { return  "translation migration"; } }
		protected override string AbbreviatedToolName {  get { return "TMT"; } } 
		protected override string ArchiveExtension  { get { return ".tma"; } }
		protected override string ProjectExtension  { get { return ".tmt"; } }
		protected override string ProjectsPath 		{ get { return Config.TMTProjectsPath; } }
		protected override string HelpPath 			{ get { return Config.TMTHelpPath; } }
		protected override string HelpMainTopic		{ get { return Config.TMTMainTopic; } }
		protected override string HelpMainSection	{ get { return Config.TMTMainSection; } }
		protected override string FullToolName		{ get { return "Translation Migration Tool"; } }

		/// <summary>
		/// Flag indicating whether expert mode checkbox is selected
		/// </summary>
		protected override bool	m_expertMode
		{
			// Setting the flag refreshes the step controls at once, because Override and Uncheck
			// Last depend on expert mode.
			get { return m_mainMigrationExpertMode.Checked; }
			set
			{
				m_mainMigrationExpertMode.Checked = value;
				UpdateStepControls();
			}
		}

		/// <summary>
		/// Flag indicating whether AutoStep checkbox is selected
		/// </summary>
		protected override bool	m_autoStepMode
		{
			get { return m_mainMigrationAutoStepMode.Checked; }
			set
			{ 
				// The project's AutoStepMode is copied from the check state just set, so the menu
				// and the project stay in step.
				m_mainMigrationAutoStepMode.Checked = value;
				m_project.AutoStepMode = m_mainMigrationAutoStepMode.Checked;
			}
		}
		#endregion

		#region Open mapping forms


		/// <summary>
		/// The table name matches the CircuitPackSlots table whose row count gates this menu item.
		/// The dialog works on the project passed in, and errors are shown, not rethrown.
		/// </summary>
		protected override void OpenCircuitPackForm()
		{
			try
			{
				// display circuit pack form		
				BaseOldNewMappingForm		dlg = new BaseOldNewMappingForm((TMTProject)m_project, "CircuitPackSlots");				
				dlg.ShowDialog();
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}
		}

		
		/// <summary>
		/// Edits the GatewayNumbers table, whose non-empty row count enables this form's menu item.
		/// </summary>
		void OpenGatewayNumberForm()
		{
			try
			{
				// display gateway form		
				BaseOldNewMappingForm		dlg = new BaseOldNewMappingForm((TMTProject)m_project, "GatewayNumbers");								
				dlg.ShowDialog();
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}
		}
		
		/// <summary>
		/// Open the cabinet numbering form
		/// </summary>
		void OpenCabinetMappingForm()
		{
			// Uses the integer mapping form for the "cabinet" table, passing 1 and 64 as its
			// numeric arguments.
			try
			{
				// display cabinet number form because is same format
				GenericIntegerOldNewMappingForm		dlg = new GenericIntegerOldNewMappingForm((TMTProject)m_project, "cabinet", 1, 64);
				dlg.ShowDialog();
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}
		}


		/// <summary>
		/// "node-names ip" must match the mapping table name looked up in UpdateStepControls.
		/// </summary>
		void OpenNodeNamesIPMappingForm()
		{
			try
			{
				// display node-names ip form		
				BaseOldNewMappingForm		dlg = new BaseOldNewMappingForm((TMTProject)m_project, "node-names ip");								

				dlg.ShowDialog();
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}
		}
		
		
		/// <summary>
		/// "node-names audix" must match the mapping table name looked up in UpdateStepControls.
		/// </summary>
		void OpenNodeNamesAudixMappingForm()
		{
			try
			{
				// display node-names audix form		
				BaseOldNewMappingForm		dlg = new BaseOldNewMappingForm((TMTProject)m_project, "node-names audix");								
				dlg.ShowDialog();
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}
		}
		
		#endregion
		
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			// Managed components are disposed only on an explicit Dispose. The base class disposes
			// its own members afterwards.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TMTUIMainForm));
			this.m_mainMenu = new System.Windows.Forms.MenuStrip();
			this.m_mainFile = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainFileNew = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainFileOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.m_mainFileSave = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuFileDeleteTMTProject = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.m_mainFileProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_mainFileExit = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainEditCut = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainEditCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainEditPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainEditDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainView = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainViewSwap = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainViewEventLog = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigration = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationComplete = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationRunNext = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationRunAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.m_mainMigrationExpertMode = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationAutoStepMode = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationAutoSave = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationOverride = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationUncheckLast = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.m_mainMigrationCurrentStep = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.m_mainMigrationCircuitPacks = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationGatewayNumbers = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationCabinets = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationNodeNamesIP = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainMigrationNodeNamesAudix = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainTools = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainToolsArchive = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainToolsRestore = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.m_mainToolsRunPV = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mainHelpContents = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.m_mainHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.m_splitContainer.Panel1.SuspendLayout();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).BeginInit();
			this.m_mainMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_openFileDlg
			// 
			this.m_openFileDlg.Filter = "TMT Project Files (*{0})|*{0}|All files (*.*)|*.*";
			// 
			// m_saveFileDlg
			// 
			this.m_saveFileDlg.Filter = "TMT Project Files (*{0})|*{0}";
			// 
			// m_archiveFileDlg
			// 
			this.m_archiveFileDlg.Filter = "TMT Archive Files (*{0})|*{0}";
			this.m_archiveFileDlg.Title = "Save TMT Archive";
			// 
			// m_restoreFileDlg
			// 
			this.m_restoreFileDlg.RestoreDirectory = true;
			this.m_restoreFileDlg.Title = "Select TMT Archive";
			// 
			// m_splitContainer
			// 
			// 
			// m_splitContainer.Panel1
			// 
			this.m_splitContainer.Panel1.Controls.Add(this.m_mainMenu);
			// 
			// m_toolButtonEventLog
			// 
			this.m_toolButtonEventLog.Pushed = true;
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
            this.m_mainEdit,
            this.m_mainView,
            this.m_mainMigration,
            this.m_mainTools,
            this.m_mainHelp});
			this.m_mainMenu.Location = new System.Drawing.Point(0, 0);
			this.m_mainMenu.Name = "m_mainMenu";
			this.m_mainMenu.Padding = new System.Windows.Forms.Padding(2, 2, 0, 2);
			this.m_mainMenu.Size = new System.Drawing.Size(736, 24);
			this.m_mainMenu.TabIndex = 0;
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
            this.m_menuFileDeleteTMTProject,
            this.toolStripSeparator6,
            this.m_mainFileProperties,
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
			this.m_mainFileNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.m_mainFileNew.Size = new System.Drawing.Size(165, 22);
			this.m_mainFileNew.Text = "&New";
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
			// m_menuFileDeleteTMTProject
			// 
			this.m_menuFileDeleteTMTProject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_menuFileDeleteTMTProject.Name = "m_menuFileDeleteTMTProject";
			this.m_menuFileDeleteTMTProject.Size = new System.Drawing.Size(165, 22);
			this.m_menuFileDeleteTMTProject.Text = "&Delete TMT Project";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(162, 6);
			// 
			// m_mainFileProperties
			// 
			this.m_mainFileProperties.Enabled = false;
			this.m_mainFileProperties.Image = ((System.Drawing.Image)(resources.GetObject("m_mainFileProperties.Image")));
			this.m_mainFileProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_mainFileProperties.Name = "m_mainFileProperties";
			this.m_mainFileProperties.Size = new System.Drawing.Size(165, 22);
			this.m_mainFileProperties.Text = "&Properties";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(162, 6);
			// 
			// m_mainFileExit
			// 
			this.m_mainFileExit.Name = "m_mainFileExit";
			this.m_mainFileExit.Size = new System.Drawing.Size(165, 22);
			this.m_mainFileExit.Text = "E&xit";
			// 
			// m_mainEdit
			// 
			this.m_mainEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainEditCut,
            this.m_mainEditCopy,
            this.m_mainEditPaste,
            this.m_mainEditDelete});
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
			// m_mainEditDelete
			// 
			this.m_mainEditDelete.Enabled = false;
			this.m_mainEditDelete.Name = "m_mainEditDelete";
			this.m_mainEditDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.m_mainEditDelete.Size = new System.Drawing.Size(139, 22);
			this.m_mainEditDelete.Text = "&Delete";
			// 
			// m_mainView
			// 
			this.m_mainView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainViewSwap,
            this.m_mainViewEventLog});
			this.m_mainView.Name = "m_mainView";
			this.m_mainView.Size = new System.Drawing.Size(41, 20);
			this.m_mainView.Text = "&View";
			// 
			// m_mainViewSwap
			// 
			this.m_mainViewSwap.Image = ((System.Drawing.Image)(resources.GetObject("m_mainViewSwap.Image")));
			this.m_mainViewSwap.Name = "m_mainViewSwap";
			this.m_mainViewSwap.Size = new System.Drawing.Size(151, 22);
			this.m_mainViewSwap.Text = "&Switch Windows";
			// 
			// m_mainViewEventLog
			// 
			this.m_mainViewEventLog.Checked = true;
			this.m_mainViewEventLog.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_mainViewEventLog.Name = "m_mainViewEventLog";
			this.m_mainViewEventLog.Size = new System.Drawing.Size(151, 22);
			this.m_mainViewEventLog.Text = "&Event Log";
			// 
			// m_mainMigration
			// 
			this.m_mainMigration.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainMigrationComplete,
            this.m_mainMigrationRunNext,
            this.m_mainMigrationRunAll,
            this.toolStripSeparator5,
            this.m_mainMigrationExpertMode,
            this.m_mainMigrationAutoStepMode,
            this.m_mainMigrationAutoSave,
            this.m_mainMigrationOverride,
            this.m_mainMigrationUncheckLast,
            this.toolStripSeparator3,
            this.m_mainMigrationCurrentStep,
            this.toolStripSeparator4,
            this.m_mainMigrationCircuitPacks,
            this.m_mainMigrationGatewayNumbers,
            this.m_mainMigrationCabinets,
            this.m_mainMigrationNodeNamesIP,
            this.m_mainMigrationNodeNamesAudix});
			this.m_mainMigration.Name = "m_mainMigration";
			this.m_mainMigration.Size = new System.Drawing.Size(63, 20);
			this.m_mainMigration.Text = "&Migration";
			// 
			// m_mainMigrationComplete
			// 
			this.m_mainMigrationComplete.Enabled = false;
			this.m_mainMigrationComplete.Image = ((System.Drawing.Image)(resources.GetObject("m_mainMigrationComplete.Image")));
			this.m_mainMigrationComplete.Name = "m_mainMigrationComplete";
			this.m_mainMigrationComplete.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationComplete.Text = "&Complete";
			// 
			// m_mainMigrationRunNext
			// 
			this.m_mainMigrationRunNext.Enabled = false;
			this.m_mainMigrationRunNext.Image = ((System.Drawing.Image)(resources.GetObject("m_mainMigrationRunNext.Image")));
			this.m_mainMigrationRunNext.Name = "m_mainMigrationRunNext";
			this.m_mainMigrationRunNext.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationRunNext.Text = "&Run Next";
			// 
			// m_mainMigrationRunAll
			// 
			this.m_mainMigrationRunAll.Enabled = false;
			this.m_mainMigrationRunAll.Image = ((System.Drawing.Image)(resources.GetObject("m_mainMigrationRunAll.Image")));
			this.m_mainMigrationRunAll.Name = "m_mainMigrationRunAll";
			this.m_mainMigrationRunAll.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationRunAll.Text = "Run &All";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(171, 6);
			// 
			// m_mainMigrationExpertMode
			// 
			this.m_mainMigrationExpertMode.Name = "m_mainMigrationExpertMode";
			this.m_mainMigrationExpertMode.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationExpertMode.Text = "&Expert Mode";
			// 
			// m_mainMigrationAutoStepMode
			// 
			this.m_mainMigrationAutoStepMode.Name = "m_mainMigrationAutoStepMode";
			this.m_mainMigrationAutoStepMode.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationAutoStepMode.Text = "&Auto Step Mode";
			// 
			// m_mainMigrationAutoSave
			// 
			this.m_mainMigrationAutoSave.Name = "m_mainMigrationAutoSave";
			this.m_mainMigrationAutoSave.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationAutoSave.Text = "Auto Sa&ve";
			// 
			// m_mainMigrationOverride
			// 
			this.m_mainMigrationOverride.Enabled = false;
			this.m_mainMigrationOverride.Image = ((System.Drawing.Image)(resources.GetObject("m_mainMigrationOverride.Image")));
			this.m_mainMigrationOverride.Name = "m_mainMigrationOverride";
			this.m_mainMigrationOverride.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationOverride.Text = "&Override";
			// 
			// m_mainMigrationUncheckLast
			// 
			this.m_mainMigrationUncheckLast.Enabled = false;
			this.m_mainMigrationUncheckLast.Image = ((System.Drawing.Image)(resources.GetObject("m_mainMigrationUncheckLast.Image")));
			this.m_mainMigrationUncheckLast.Name = "m_mainMigrationUncheckLast";
			this.m_mainMigrationUncheckLast.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationUncheckLast.Text = "&Uncheck Last";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(171, 6);
			// 
			// m_mainMigrationCurrentStep
			// 
			this.m_mainMigrationCurrentStep.Enabled = false;
			this.m_mainMigrationCurrentStep.Image = ((System.Drawing.Image)(resources.GetObject("m_mainMigrationCurrentStep.Image")));
			this.m_mainMigrationCurrentStep.Name = "m_mainMigrationCurrentStep";
			this.m_mainMigrationCurrentStep.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationCurrentStep.Text = "Current &Step";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(171, 6);
			// 
			// m_mainMigrationCircuitPacks
			// 
			this.m_mainMigrationCircuitPacks.Enabled = false;
			this.m_mainMigrationCircuitPacks.Image = ((System.Drawing.Image)(resources.GetObject("m_mainMigrationCircuitPacks.Image")));
			this.m_mainMigrationCircuitPacks.Name = "m_mainMigrationCircuitPacks";
			this.m_mainMigrationCircuitPacks.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationCircuitPacks.Text = "Circuit &Packs...";
			this.m_mainMigrationCircuitPacks.Click += new System.EventHandler(this.m_mainMigrationCircuitPackSlots_Click);
			// 
			// m_mainMigrationGatewayNumbers
			// 
			this.m_mainMigrationGatewayNumbers.Enabled = false;
			this.m_mainMigrationGatewayNumbers.Name = "m_mainMigrationGatewayNumbers";
			this.m_mainMigrationGatewayNumbers.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationGatewayNumbers.Text = "&Gateway Numbers...";
			this.m_mainMigrationGatewayNumbers.Click += new System.EventHandler(this.m_mainMigrationGatewayNumbers_Click);
			// 
			// m_mainMigrationCabinets
			// 
			this.m_mainMigrationCabinets.Enabled = false;
			this.m_mainMigrationCabinets.Name = "m_mainMigrationCabinets";
			this.m_mainMigrationCabinets.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationCabinets.Text = "&Cabinet Numbers...";
			this.m_mainMigrationCabinets.Click += new System.EventHandler(this.m_mainMigrationCabinets_Click);
			// 
			// m_mainMigrationNodeNamesIP
			// 
			this.m_mainMigrationNodeNamesIP.Enabled = false;
			this.m_mainMigrationNodeNamesIP.Name = "m_mainMigrationNodeNamesIP";
			this.m_mainMigrationNodeNamesIP.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationNodeNamesIP.Text = "Node Names &IP...";
			this.m_mainMigrationNodeNamesIP.Click += new System.EventHandler(this.m_mainMigrationNodeNamesIP_Click);
			// 
			// m_mainMigrationNodeNamesAudix
			// 
			this.m_mainMigrationNodeNamesAudix.Enabled = false;
			this.m_mainMigrationNodeNamesAudix.Name = "m_mainMigrationNodeNamesAudix";
			this.m_mainMigrationNodeNamesAudix.Size = new System.Drawing.Size(174, 22);
			this.m_mainMigrationNodeNamesAudix.Text = "Node Names A&udix...";
			this.m_mainMigrationNodeNamesAudix.Click += new System.EventHandler(this.m_mainMigrationNodeNamesAudix_Click);
			// 
			// m_mainTools
			// 
			this.m_mainTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainToolsArchive,
            this.m_mainToolsRestore,
            this.toolStripSeparator7,
            this.m_mainToolsRunPV});
			this.m_mainTools.Name = "m_mainTools";
			this.m_mainTools.Size = new System.Drawing.Size(44, 20);
			this.m_mainTools.Text = "&Tools";
			// 
			// m_mainToolsArchive
			// 
			this.m_mainToolsArchive.Enabled = false;
			this.m_mainToolsArchive.Name = "m_mainToolsArchive";
			this.m_mainToolsArchive.Size = new System.Drawing.Size(124, 22);
			this.m_mainToolsArchive.Text = "&Archive...";
			// 
			// m_mainToolsRestore
			// 
			this.m_mainToolsRestore.Name = "m_mainToolsRestore";
			this.m_mainToolsRestore.Size = new System.Drawing.Size(124, 22);
			this.m_mainToolsRestore.Text = "&Restore...";
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(121, 6);
			// 
			// m_mainToolsRunPV
			// 
			this.m_mainToolsRunPV.Image = ((System.Drawing.Image)(resources.GetObject("m_mainToolsRunPV.Image")));
			this.m_mainToolsRunPV.Name = "m_mainToolsRunPV";
			this.m_mainToolsRunPV.Size = new System.Drawing.Size(152, 22);
			this.m_mainToolsRunPV.Text = "&ProVision";
			// 
			// m_mainHelp
			// 
			this.m_mainHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainHelpContents,
            this.toolStripSeparator8,
            this.m_mainHelpAbout});
			this.m_mainHelp.Name = "m_mainHelp";
			this.m_mainHelp.Size = new System.Drawing.Size(40, 20);
			this.m_mainHelp.Text = "&Help";
			// 
			// m_mainHelpContents
			// 
			this.m_mainHelpContents.Name = "m_mainHelpContents";
			this.m_mainHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.m_mainHelpContents.Size = new System.Drawing.Size(241, 22);
			this.m_mainHelpContents.Text = "&Contents...";
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(238, 6);
			// 
			// m_mainHelpAbout
			// 
			this.m_mainHelpAbout.Name = "m_mainHelpAbout";
			this.m_mainHelpAbout.Size = new System.Drawing.Size(241, 22);
			this.m_mainHelpAbout.Text = "&About Translation Migration Tool...";
			this.m_mainHelpAbout.Click += new System.EventHandler(this.HelpAbout_Click);
			// 
			// TMTUIMainForm
			// 
			this.ClientSize = new System.Drawing.Size(736, 537);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.m_mainMenu;
			this.Name = "TMTUIMainForm";
			this.Text = "Translation Migration Tool";
			this.m_splitContainer.Panel1.ResumeLayout(false);
			this.m_splitContainer.Panel1.PerformLayout();
			this.m_splitContainer.Panel2.ResumeLayout(false);
			this.m_splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).EndInit();
			this.m_mainMenu.ResumeLayout(false);
			this.m_mainMenu.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion	
	}
}
