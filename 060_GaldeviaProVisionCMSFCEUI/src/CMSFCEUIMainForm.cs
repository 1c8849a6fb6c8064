/*
 * Main window of the CMS-FCE tool. It lays out the menu strip over controls inherited from
 * CMSFCECommonMainForm and binds the grids to one project dataset. It also opens the dialogs that
 * create, delete, restore and map projects. The full constructor must run in order: inherited step
 * controls, then designer setup, then the toolbar drop-down, then the dataset and binding sources,
 * then base initialisation, then event wiring. Expert mode, auto save and the event-log view are
 * not stored in fields. They are the check marks of their menu items, read and written through
 * properties, so the menu is the single source of that state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.CMSFCE.Data;
using NewOldMappingForm = Galdevia.ProVision.SMT.UI.NewOldMappingForm;

namespace Galdevia.ProVision.CMSFCE.UI
{
	/// <summary>
	/// Specialises the shared main form for this tool. The overrides supply its registry key,
	/// paths, file extensions, names and dialogs, and enable or disable menu items from the current
	/// project and step.
	/// </summary>
	public class CMSFCEUIMainForm : CMSFCECommonMainForm
	{
		private System.ComponentModel.IContainer components;
		private MenuStrip m_mainMenu;
		private ToolStripMenuItem m_mainFile;
		private ToolStripMenuItem m_mainFileNew;
		private ToolStripMenuItem m_mainFileOpen;
		private ToolStripSeparator toolStripSeparator;
		private ToolStripMenuItem m_mainFileSave;
		private ToolStripMenuItem m_mainFileSaveAs;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem m_mainFileDelCMSFCEProj;
		private ToolStripMenuItem m_mainFileFormProp;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem m_mainFileExit;
		private ToolStripMenuItem editToolStripMenuItem;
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
		private ToolStripMenuItem m_mainFileNewESR;
		private ToolStripMenuItem m_mainFileNewEMR;
		private ToolStripMenuItem m_mainMerge;
		private ToolStripMenuItem m_mainTools;
		private ToolStripMenuItem m_mainHelp;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem m_mainViewSEL;
		private ToolStripMenuItem m_mainActionsAutoStepMode;
		private ToolStripMenuItem m_mainActionsAutoSave;

		private ToolStripMenuItem m_mainActionsOverride;
		private ToolStripMenuItem m_mainActionsUncheck;
		private ToolStripMenuItem m_mainActionsCurrentStep;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem m_mainMergeNewOldMapping;
		private ToolStripMenuItem m_mainMergeViewER;
		private ToolStripMenuItem m_mainMergeViewCP;
		private ToolStripMenuItem m_mainMergeViewMR;
		private ToolStripMenuItem m_mainMergeVMPR;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem m_mainToolsArchive;
		private ToolStripMenuItem m_mainToolsRestore;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem m_mainToolsProVision;
		private ToolStripMenuItem m_mainHelpContents;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem m_mainHelpAbout;
		private ToolStripMenuItem m_mainFileNewRSP;
		private ToolStripMenuItem m_mainFileNewMP;

		/// <summary>
		/// Legacy MenuItem copies of the File &gt; New entries, built in AddDropDownMenu for the
		/// toolbar New button's drop-down rather than by the designer.
		/// </summary>
		private MenuItem m_mainFileNewESRDD;
		private MenuItem m_mainFileNewEMRDD;
		private MenuItem m_mainFileNewRSPDD;
		private MenuItem m_mainFileNewMPDD;
		private ContextMenu m_newButtonContextMenu;

		#region General

		/* Constructor */
		public CMSFCEUIMainForm()
		{
			// Runs designer setup only; no dataset, binding sources or event handlers are created,
			// so the form is inert for project work.
			InitializeComponent();
		}

		/* Constructor */
		public CMSFCEUIMainForm(string[] arguments, uint msgId)
		{
			m_arguments = arguments;
			m_msgId = msgId;

			// InitializeComponent sets properties on inherited controls such as m_gridSteps and
			// m_splitContainer, so those controls must already exist when it runs.
			InitStepParamComponents();
			InitializeComponent();
			// Comes after InitializeComponent so the drop-down is attached to the toolbar button
			// as the designer left it.
			AddDropDownMenu();

			// DataSet, logic Project object, and persistant binding objects
			m_projectDataset = new CMSFCEProjectDataset();
			// The project object and every binding source below share this one dataset, so changes
			// made by the project show up in the grids without any copying.
			m_project = new CMSFCEProject(m_projectDataset);

			m_gridTopicsBindingSource = new BindingSource(m_projectDataset, "Topics");
			// Chaining through the Topics_Steps relation makes the steps grid, and the Description
			// textbox bound to it, follow the topic currently selected in the topics grid.
			m_gridStepsBindingSource = new BindingSource(m_gridTopicsBindingSource, "Topics_Steps");
			m_gridTopics.DataSource = m_gridTopicsBindingSource;
			m_gridSteps.DataSource = m_gridStepsBindingSource;

			m_gridEventLogBindingSource = new BindingSource(m_projectDataset, "EventLog");
			m_gridEventLog.DataSource = m_gridEventLogBindingSource;
			// Newest events first; any filter set later by the view handlers is applied on top of
			// this sort.
			m_gridEventLogBindingSource.Sort = "Time DESC";

			// Data binding for local textboxes
			m_textDescription.DataBindings.Add("Text", m_gridStepsBindingSource, "Description");

			InitialiseBase();
			AddControlHandls();

			// These two Merge items stay hidden even though m_mainMerge_Select may later set them
			// Enabled.
			m_mainMergeViewCP.Visible = false;
			m_mainMergeVMPR.Visible = false;
		}

		/// <summary>
		/// Attaches click handlers, most of them defined in the base form. It must run only once,
		/// because each += adds another subscription and a second call would fire every handler
		/// twice. The Merge drop-down opening handler is wired in InitializeComponent instead.
		/// </summary>
		private void AddControlHandls()
		{
			// Main file menu events
			m_mainFileOpen.Click += new System.EventHandler(this.FileOpen_Click);
			m_mainFileSave.Click += new System.EventHandler(this.FileSave_Click);
			m_mainFileSaveAs.Click += new System.EventHandler(this.FileSaveAs_Click);
			m_mainFileDelCMSFCEProj.Click += new System.EventHandler(this.FileDeleteProject_Click);
			m_mainFileFormProp.Click += new System.EventHandler(this.m_mainFileFormProp_Click);
			m_mainFileExit.Click += new System.EventHandler(this.FileExit_Click);

			m_mainViewSwap.Click += new System.EventHandler(this.ViewSwap_Click);
			m_mainViewDEL.Click += new System.EventHandler(this.m_mainViewDEL_Click);
			m_mainViewSEL.Click += new System.EventHandler(this.m_mainViewSEL_Click);

			m_mainActionsComp.Click += new System.EventHandler(this.Complete_Click);
			m_mainActionsRunNext.Click += new System.EventHandler(this.RunNext_Click);
			m_mainActionsRunAll.Click += new System.EventHandler(this.RunAll_Click);
			m_mainActionsExpertMode.Click += new System.EventHandler(this.ExpertMode_Click);
			m_mainActionsAutoStepMode.Click += new System.EventHandler(this.AutoStepMode_Click);
			m_mainActionsAutoSave.Click += new System.EventHandler(this.AutoSave_Click);

			m_mainActionsOverride.Click += new System.EventHandler(this.Override_Click);
			m_mainActionsUncheck.Click += new System.EventHandler(this.UncheckLast_Click);
			m_mainActionsCurrentStep.Click += new System.EventHandler(this.CurrentStep_Click);

			m_mainToolsArchive.Click += new System.EventHandler(this.ToolsArchive_Click);
			m_mainToolsRestore.Click += new System.EventHandler(this.ToolsRestore_Click);

			m_mainHelpContents.Click += new System.EventHandler(this.HelpContents_Click);
			m_mainHelpAbout.Click += new System.EventHandler(this.HelpAbout_Click);

			m_mainMergeNewOldMapping.Click += new System.EventHandler(m_mainMergeNewOldMapping_Click);

			m_mainFileNewESR.Click += new System.EventHandler(m_mainFileNewESR_Click);
			m_mainFileNewRSP.Click += new System.EventHandler(m_mainFileNewRSP_Click);
			m_mainFileNewEMR.Click += new System.EventHandler(m_mainFileNewEMR_Click);
			m_mainFileNewMP.Click += new System.EventHandler(m_mainFileNewMP_Click);

			m_mainMergeViewER.Click += new System.EventHandler(m_mainMergeViewER_Click);
			m_mainMergeViewCP.Click += new System.EventHandler(m_mainMergeViewCP_Click);
			m_mainMergeViewMR.Click += new System.EventHandler(m_mainMergeViewMR_Click);
			m_mainMergeVMPR.Click += new System.EventHandler(m_mainMergeVMPR_Click);

			m_mainToolsProVision.Click += new System.EventHandler(this.ToolsProVision_Click);
		}

		/// <summary>
		/// The four context-menu items reuse the same handlers as File &gt; New, so the toolbar
		/// drop-down and the menu create the same project types. Image index 31 is the last slot
		/// keyed in m_imageList.
		/// </summary>
		private void AddDropDownMenu()
		{
			m_mainFileNewESRDD = new MenuItem("Retrieve Source ACD for Estimate",
				new EventHandler(this.m_mainFileNewESR_Click));

			m_mainFileNewEMRDD = new MenuItem("Retrieve Target ACD for Estimate",
				new EventHandler(this.m_mainFileNewEMR_Click));

			m_mainFileNewRSPDD = new MenuItem("Estimate Project",
				new EventHandler(this.m_mainFileNewRSP_Click));

			m_mainFileNewMPDD = new MenuItem("Merge Project",
				new EventHandler(this.m_mainFileNewMP_Click));

			m_newButtonContextMenu = new ContextMenu();
			m_newButtonContextMenu.MenuItems.AddRange(new MenuItem[] { this.m_mainFileNewESRDD, this.m_mainFileNewEMRDD, this.m_mainFileNewRSPDD, this.m_mainFileNewMPDD });
			m_toolButtonNew.Style = ToolBarButtonStyle.DropDownButton;
			m_toolButtonNew.DropDownMenu = m_newButtonContextMenu;
			m_toolButtonCurrentStep.ImageIndex = 31;
			m_toolButtonCircuitPacks.Visible = false;
			m_toolButtonSeparator6.Visible = false;
		}

		#endregion

		#region Main form events

		/* Overloaded to stop call to function with different signature */
		protected override void CreateProject()
		{
		}

		/// <summary>
		/// The title tells the shared retrieval dialog whether a source or a target ACD is being
		/// retrieved. The status text is set once ShowDialog returns, whatever the dialog result.
		/// </summary>
		protected void CreateProject(string formTitle)
		{
			try
			{
				ProjectRetrievalForm form = new ProjectRetrievalForm((CMSFCEProject)m_project, formTitle);
				form.ShowDialog();
				m_panelStatusText.Text = "Project created";
			}
			catch (System.Exception error)
			{
				WindowHelper.DisplayError(error.Message);
			}
		}

		/// <summary>
		/// Create Estimate Project - New interface.
		/// </summary>
		protected void CreateNewEstimateProject()
		{
			try
			{
				CreateNewMergeEstimateForm form = new CreateNewMergeEstimateForm((CMSFCEProject)m_project);
				form.ShowDialog();
				m_panelStatusText.Text = "Project created";
			}
			catch (System.Exception error)
			{
				WindowHelper.DisplayError(error.Message);
			}
		}

		/// <summary>
		/// Create Merge Project - New interface.
		/// </summary>
		protected void CreateNewMergeProject()
		{
			try
			{
				CreateNewMergeProjectForm form = new CreateNewMergeProjectForm((CMSFCEProject)m_project);
				form.ShowDialog();
				m_panelStatusText.Text = "Project created";
			}
			catch (System.Exception error)
			{
				WindowHelper.DisplayError(error.Message);
			}
		}

		protected override void DeleteProject()
		{
			try
			{
				CMSFCEDeleteProjectForm form = new CMSFCEDeleteProjectForm((CMSFCEProject)m_project);
				form.ShowDialog();
			}
			catch (System.Exception error)
			{
				WindowHelper.DisplayError(error.Message);
			}
		}

		protected override void HelpAbout_Click(object sender, System.EventArgs e)
		{
			CMSFCEAboutForm form = new CMSFCEAboutForm();
			form.ShowDialog();
		}

		protected override void LoadDetailEventLog()
		{
			try
			{
				// The current m_detailEventLog value is the default, so a missing registry value
				// keeps the present menu state. bool.ToString gives "True", which ToUpper turns
				// into the "TRUE" compared below.
				string level = GetRegKey.GetValue(REG_DETAIL_LOG, m_detailEventLog.ToString()).ToString();

				m_detailEventLog = level.ToUpper() == "TRUE";
				m_summaryEventLog = !m_detailEventLog;
			}
			catch
			{
				// Any failure, such as an unreadable key or an unexpected value type, falls back
				// to the summary view.
				m_detailEventLog = false;
				m_summaryEventLog = true;
			}

			// In detail mode the existing filter is left as it is; only the summary branch assigns
			// one.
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
		/// Example: with project "Alpha" and subdirectory "Merge" the result is &lt;projects
		/// path&gt;\Reports\Alpha\Merge, the same layout m_mainMerge_Select checks for the report
		/// directories.
		/// </summary>
		protected override string ReportDirectory(string reportSubDir)
		{
			return Path.Combine(CMSFCEConfig.CMSFCEProjectsPath,
				Path.Combine(@"Reports", Path.Combine(m_project.ProjectName, reportSubDir)));
		}

		protected override void RestoreProject(string fileName)
		{
			try
			{
				CMSFCEDataset.ProjectPropertiesRow proj;
				CMSFCEDataset.CMSsDataTable cms;
				String projectPath;

				// Reads the archive's header without restoring it yet: the project path to open
				// afterwards, its properties row and its CMS table.
				CMSFCEProject.GetArchiveInfo(fileName, out projectPath, out proj, out cms);
				// ProjectType is stored as text, and Enum.Format with "g" yields the member name.
				// Merge and Estimate archives therefore get the merge properties dialog, and every
				// other type gets the retrieve dialog.
				if ((proj.ProjectType ==
					Enum.Format(typeof(Galdevia.ProVision.Common.CommonData.ProjectType), ProjectType.Merge, "g")) ||
					(proj.ProjectType ==
					Enum.Format(typeof(Galdevia.ProVision.Common.CommonData.ProjectType), ProjectType.Estimate, "g")))

				{
					ArchivedMergeProjectPropertiesForm propForm =
						new ArchivedMergeProjectPropertiesForm(fileName, proj, cms);

					// Cancelling returns before the status text and the event log are updated.
					if (propForm.ShowDialog() != DialogResult.OK)
						return;

					if (propForm.OpenRestoredProject)
						OpenProject(projectPath);
				}
				else
				{
					ArchivedRetrieveProjectPropertiesForm propForm =
						new ArchivedRetrieveProjectPropertiesForm(fileName, proj, cms);

					if (propForm.ShowDialog() != DialogResult.OK)
						return;

					if (propForm.OpenRestoredProject)
						OpenProject(projectPath);

				}
				// Reached after OK whether or not the user chose to open the restored project.
				m_panelStatusText.Text = "Project restored";
				Log.Instance().LogEvent(true, "Project restored");
			}
			catch (System.Exception error)
			{
				WindowHelper.DisplayError(error.Message);
			}
		}

		protected override void SaveDetailEventLog()
		{
			try
			{
				// Failures to write the registry are swallowed, so the view choice is simply not
				// remembered for the next session.
				GetRegKey.SetValue(REG_DETAIL_LOG, m_detailEventLog.ToString());
			}
			catch
			{ }
		}

		protected override void ShowProperties()
		{
			try
			{
				ProjectType pType = m_project.CurrentProjectType;
				// Merge and Estimate projects have no properties dialog here, so the call does
				// nothing for them.
				if ((pType != ProjectType.Merge) && (pType != ProjectType.Estimate))
				{
					RetrieveSourcePropertiesForm form = new RetrieveSourcePropertiesForm((CMSFCEProject)m_project);
					form.ShowDialog();
				}
			}
			catch (System.Exception error)
			{
				WindowHelper.DisplayError(error.Message);
			}
		}

		protected override void UpdateProjectControls()
		{
			base.UpdateProjectControls();
			// A project counts as selected only when ProjectName is non-null.
			bool projectSelected = (m_project.ProjectName != null);

			bool mergeSelected = projectSelected;
			// Save depends only on unsaved changes, not on whether a project is selected.
			m_mainFileSave.Enabled = m_toolButtonSave.Enabled = !m_project.Saved;
			m_mainFileSaveAs.Enabled = projectSelected;
			m_mainToolsArchive.Enabled = projectSelected;
			m_mainFileFormProp.Enabled = projectSelected;

			if (projectSelected)
			{
				ProjectType pType = m_project.CurrentProjectType;
				// The Merge menu needs both a selected project and a Merge or Estimate type. For
				// example, a Retrieve project leaves mergeSelected false.
				mergeSelected &= ((pType == ProjectType.Merge) || (pType == ProjectType.Estimate));
			}

			m_mainMerge.Enabled = mergeSelected;
		}

		protected override void UpdateStepControls()
		{
			// Project-level items are refreshed first, so a single call keeps both menus
			// consistent.
			UpdateProjectControls();
			// The && short-circuits, so CurrentStep is read only when m_isCurrentStep is true.
			bool automatedSelected = m_isCurrentStep && m_project.CurrentStep.Automated;
			bool manualSelected = m_isCurrentStep && !m_project.CurrentStep.Automated;
			bool projectSelected = (m_project.ProjectName != null) && !m_project.IsComplete;
			// Example: expert mode on, CurrentStepNo 3, project complete and m_isCurrentStep false
			// gives showUncheck true. Uncheck Last is then enabled and, through the | below, so is
			// the step toolbar.
			bool showUncheck = m_expertMode && (m_project.CurrentStepNo > 0) && (m_isCurrentStep || m_project.IsComplete);
			// Override needs expert mode, the current step shown and a non-null Action on that
			// step.
			bool showOverride = m_expertMode && m_isCurrentStep && !m_project.CurrentStep.IsActionNull();

			m_mainActionsCurrentStep.Enabled = projectSelected;
			m_mainActionsCurrentStep.Checked = m_isCurrentStep;
			m_mainActionsComp.Enabled = manualSelected;
			m_mainActionsRunNext.Enabled = automatedSelected;
			m_mainActionsRunAll.Enabled = automatedSelected;
			m_mainActionsOverride.Enabled = showOverride;
			m_mainActionsUncheck.Enabled = showUncheck;

			m_toolBarSteps.Enabled = m_isCurrentStep | showUncheck;
			m_toolButtonOverride.Enabled = showOverride;
			m_toolButtonUncheckLast.Enabled = showUncheck;
			m_toolButtonCurrentStep.Enabled = projectSelected;
			m_toolButtonCurrentStep.Pushed = m_isCurrentStep;
			m_toolButtonComplete.Enabled = manualSelected;
			m_toolButtonRunNext.Enabled = automatedSelected;
			m_toolButtonRunAll.Enabled = automatedSelected;

			try
			{
				// The parameter binding is rebuilt on every refresh. The relation name comes from
				// the selected step's parameter type, so different step kinds show different child
				// tables.
				m_gridStepsBindingSource.CurrencyManager.Refresh();
				Step selectedStep = Step.Create(
					new CMSFCEStepRow(m_selectedStep), m_project);
				m_gridStepsParametersBindingSource = new
					BindingSource(m_gridStepsBindingSource, selectedStep.ParameterType.RelationName);
				m_gridParameters.DataSource = m_gridStepsParametersBindingSource;
				ExtendLastGridColumn(m_gridParameters);
				ExtendLastGridColumn(m_gridSteps);
				ExtendLastGridColumn(m_gridTopics);

			}
			catch
			{
				// Any failure while building the step or its binding leaves the parameter grid
				// empty instead of stale.
				m_gridParameters.DataSource = null;
				ExtendLastGridColumn(m_gridSteps);
			}
		}

		protected void ShowFormProperties()
		{
			try
			{
				FormPropertiesForm form = new FormPropertiesForm((CMSFCEProject)m_project);
				form.ShowDialog();
			}
			catch (System.Exception error)
			{
				WindowHelper.DisplayError(error.Message);
			}
		}

		protected virtual void ShowNewOldMapping()
		{
			try
			{
				SelectNewOldMappingForm form = new SelectNewOldMappingForm(((CMSFCEProject)m_project).ProjectDS);
				form.ShowDialog();
			}
			catch (System.Exception error)
			{
				WindowHelper.DisplayError(error.Message);
			}
		}

		/// <summary>
		/// Runs on every DropDownOpening of the Merge menu, so item states follow the dataset and
		/// disk at that moment.
		/// </summary>
		private void m_mainMerge_Select(object sender, System.EventArgs e)
		{
			bool enable = false;

			foreach (CMSFCEDataset.MappingValidationsRow mvRow in m_projectDataset.MappingValidations)
			{
				// OR across all mapping rules: one rule with valid data enables the mapping item,
				// and an empty MappingValidations table leaves it disabled.
				enable |= CMSFCEWindowHelper.ValidDataExists(mvRow.MappingName, m_projectDataset);
			}

			m_mainMergeNewOldMapping.Enabled = enable;

			// The Component Reports and Renumbering Progress Report are not visible in V6
			m_mainMergeViewCP.Enabled = false;
			m_mainMergeVMPR.Enabled = false;

			foreach (CMSFCEDataset.ReportsRow reportsRow in m_projectDataset.Reports)
			{
				// A report row enables its menu item only when the dataset also holds a table of
				// the matching name.
				if (reportsRow.Type == "Merge Report")
				{
					if (m_projectDataset.Tables.Contains("Merge Report"))
					{
						m_mainMergeVMPR.Enabled = true;
					}
				}
				else if (reportsRow.Type == "Other Report")
				{
					if (m_projectDataset.Tables.Contains(reportsRow.ReportName))
					{
						m_mainMergeViewCP.Enabled = true;
					}
				}
			}

			// With no project name the Merge Report and Estimate Report items keep whatever
			// Enabled state they had before.
			if (m_project.ProjectName != null)
			{
				// Check for Reports in V6.0
				string projectPath = Path.Combine(CMSFCEConfig.CMSFCEProjectsPath,
					Path.Combine(@"Reports", m_project.ProjectName));

				string mergeReportPath = Path.Combine(projectPath, "Merge");
				string estimateReportPath = Path.Combine(projectPath, "Estimate");

				m_mainMergeViewMR.Enabled = Directory.Exists(mergeReportPath);
				m_mainMergeViewER.Enabled = Directory.Exists(estimateReportPath);
			}
		}

		protected void m_mainFileFormProp_Click(object sender, System.EventArgs e)
		{
			ShowFormProperties();
		}

		/// <summary>
		/// Clearing the filter shows every event; the two view items are kept mutually exclusive by
		/// hand.
		/// </summary>
		protected virtual void m_mainViewDEL_Click(object sender, System.EventArgs e)
		{
			m_gridEventLogBindingSource.Filter = null;
			m_gridEventLog.CaptionText = DETAIL_EVENT_LOG;

			m_mainViewDEL.Checked = true;
			m_mainViewSEL.Checked = false;
		}

		protected virtual void m_mainViewSEL_Click(object sender, System.EventArgs e)
		{
			m_gridEventLogBindingSource.Filter = SUMMARY_FILTER;
			m_gridEventLog.CaptionText = SUMMARY_EVENT_LOG;

			m_mainViewDEL.Checked = false;
			m_mainViewSEL.Checked = true;
		}

		// Define new-old mapping operation
		private void m_mainMergeNewOldMapping_Click(object sender, System.EventArgs e)
		{
			ShowNewOldMapping();
		}

		private void m_mainMergeViewER_Click(object sender, System.EventArgs e)
		{
			try
			{
				// "Estimate" matches the report subdirectory name whose existence
				// m_mainMerge_Select checks.
				OpenExcelFile("Estimate");
			}
			catch (System.Exception error)
			{
				// The type-library message is checked on both the outer and the inner exception.
				// Either match replaces it with advice about regional settings; other errors are
				// shown as they are.
				if (error.Message.Contains("Old format or invalid type library.") ||
					(error.InnerException != null && error.InnerException.Message.Contains("Old format or invalid type library.")))
				{
					WindowHelper.DisplayError("Error starting Excel.\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
				}

				else
				{
					WindowHelper.DisplayError(error.Message);
				}
			}
		}

		private void m_mainMergeViewMR_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenExcelFile("Merge");
			}
			catch (System.Exception error)
			{
				if (error.Message.Contains("Old format or invalid type library.") ||
					(error.InnerException != null && error.InnerException.Message.Contains("Old format or invalid type library.")))
				{
					WindowHelper.DisplayError("Error starting Excel.\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
				}

				else
				{
					WindowHelper.DisplayError(error.Message);
				}
			}
		}

		protected void m_mainMergeVMPR_Click(object sender, System.EventArgs e)
		{
			try
			{
				foreach (CMSFCEDataset.ReportsRow reportsRow in m_projectDataset.Reports)
				{
					// Only the first Merge or Renumbering report row is displayed; the break stops
					// the loop after it.
					if ((reportsRow.Type == "Merge Report") ||
						(reportsRow.Type == "Renumbering Report"))
					{
						MultiPagesExcelReport report =
							new MultiPagesExcelReport(reportsRow.ReportName, false, (CMSFCEProject)m_project);
						report.DisplayReport();
						break;
					}
				}
			}
			catch (System.Exception error)
			{
				WindowHelper.DisplayError(error.Message);
			}

		}

		private void m_mainFileNewEMR_Click(object sender, System.EventArgs e)
		{
			CreateProject("Retrieve Target ACD");
		}

		private void m_mainFileNewESR_Click(object sender, System.EventArgs e)
		{
			CreateProject("Retrieve Source ACD");
		}

		private void m_mainFileNewRSP_Click(object sender, System.EventArgs e)
		{
			CreateNewEstimateProject();
		}

		private void m_mainFileNewMP_Click(object sender, System.EventArgs e)
		{
			CreateNewMergeProject();
		}

		#endregion

		#region Project events

		protected override void project_UserInput(object sender, UserInputEventArgs e)
		{
			Step step = (Step)e.Step;
			// The rule is looked up by step name in the project dataset.
			string validationRule = CMSFCEWindowHelper.GetValidationRule(step.StepName, m_projectDataset);

			// Steps without a rule need no input dialog.
			if (validationRule == null)
			{
				return;
			}
			else if ((validationRule.IndexOf("NonSkilledMapping") >= 0) ||
				(validationRule.IndexOf("SkilledMapping") >= 0))
			{
				// Any rule containing "SkilledMapping" lands here; "NonSkilledMapping" contains
				// that text too, so both kinds get the partial mapping form.
				NewOldPartialMappingForm form =
					new NewOldPartialMappingForm(e.InputName, step.StepName, step, m_projectDataset, true);
				form.ShowDialog();
				return;
			}
			else
			{
				// All other rules get the full mapping form imported from the SMT UI namespace.
				NewOldMappingForm form =
					new NewOldMappingForm(e.InputName, step.StepName, step, m_projectDataset, true);
				form.ShowDialog();
				return;
			}
		}
		#endregion

		#region Form Members

		/// <summary>
		/// The single registry key used by both LoadDetailEventLog and SaveDetailEventLog.
		/// </summary>
		protected override RegistryKey GetRegKey
		{
			get
			{
				return CMSFCEConfig.CMSFCERegKey;
			}
		}

		/// <summary>
		/// Backed by the menu check mark, which the designer starts checked. Setting it refreshes
		/// the step controls because Override and Uncheck Last depend on it.
		/// </summary>
		protected override bool m_expertMode
		{
			get
			{
				return m_mainActionsExpertMode.Checked;
			}
			set
			{
				m_mainActionsExpertMode.Checked = value;
				UpdateStepControls();
			}
		}

		/// <summary>
		/// Backed by a menu item that the designer hides, so the value stays at its checked default
		/// unless code changes it.
		/// </summary>
		protected override bool m_autoStepMode
		{
			get
			{
				return m_mainActionsAutoStepMode.Checked;
			}
			set
			{
				m_mainActionsAutoStepMode.Checked = value;
			}
		}

		protected override bool m_autoSave
		{
			get
			{
				return m_mainActionsAutoSave.Checked;
			}
			set
			{
				m_mainActionsAutoSave.Checked = value;
			}
		}

		/// <summary>
		/// Detail and summary are two separate check marks; only LoadDetailEventLog and the two
		/// view handlers keep them opposite.
		/// </summary>
		protected virtual bool m_detailEventLog
		{
			get
			{
				return m_mainViewDEL.Checked;
			}
			set
			{
				m_mainViewDEL.Checked = value;
			}
		}

		protected virtual bool m_summaryEventLog
		{
			get
			{
				return m_mainViewSEL.Checked;
			}
			set
			{
				m_mainViewSEL.Checked = value;
			}
		}

		protected override string ProjectsPath
		{
			get
			{
				return CMSFCEConfig.CMSFCEProjectsPath;
			}
		}

		protected override string ProjectExtension
		{
			get
			{
				return ".fct";
			}
		}
		protected override string ArchiveExtension
		{
			get
			{
				return ".fca";
			}
		}
		protected override string HelpPath
		{
			get
			{
				return CMSFCEConfig.CMSFCEHelpPath;
			}
		}

		protected override string HelpMainTopic
		{
			get
			{
				return CMSFCEConfig.CMSFCEMainTopic;
			}
		}

		protected override string HelpMainSection
		{
			get
			{
				return CMSFCEConfig.CMSFCEMainSection;
			}
		}

		protected override string FullToolName
		{
			get
			{
				return "CMS-Flatten Consolidate and Extend";
			}
		}

		protected override string AbbreviatedToolName
		{
			get
			{
				return "CMS-FCE";
			}
		}

		/// <summary>
		/// Maps the current project type to the action label. A type not matched is logged as an
		/// error and yields an empty string.
		/// </summary>
		protected override string ToolAction
		{
			get
			{
				CMSFCEProject project = m_project as CMSFCEProject;
				if (project.CurrentProjectType == ProjectType.Retrieve)
				{
					return "Estimate Retrieve";
				}
				else if (project.CurrentProjectType == ProjectType.Estimate)
				{
					return "Estimate";
				}
				else if (project.CurrentProjectType == ProjectType.Retrieve)
				{
					return "Merge Retrieve";
				}
				else if (project.CurrentProjectType == ProjectType.Merge)
				{
					return "CMS-FCE Merge";
				}
				else
				{
					Galdevia.ProVision.Common.CommonModel.Log.Instance().LogEvent(Severity.Error, true, "Project type {0} is not defiend.", project.StrProjectType);
					return "";
				}
			}
		}
		#endregion

		#region GUI Designed
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer container before the base form disposes its own controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup. Every SuspendLayout and BeginInit near the start is paired with a
		/// ResumeLayout or EndInit at the end. The Merge menu starts disabled with its
		/// DropDownOpening handler wired here, and the Edit menu is hidden. Both event-log items
		/// start checked until LoadDetailEventLog or a view handler makes them exclusive.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMSFCEUIMainForm));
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
			this.m_mainFileDelCMSFCEProj = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.m_mainFileFormProp = new System.Windows.Forms.ToolStripMenuItem();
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
			this.m_mainMergeNewOldMapping = new System.Windows.Forms.ToolStripMenuItem();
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
			this.m_openFileDlg.Filter = "CMS-FCE Project Files (*{0})|*{0}|All files (*.*)|*.*";
			// 
			// m_saveFileDlg
			// 
			this.m_saveFileDlg.Filter = "CMS-FCE Project Files (*{0})|*{0}";
			// 
			// m_archiveFileDlg
			// 
			this.m_archiveFileDlg.Filter = "CMS-FCE Archive Files (*{0})|*{0}";
			this.m_archiveFileDlg.Title = "Save CMS-FCE Archive";
			// 
			// m_restoreFileDlg
			// 
			this.m_restoreFileDlg.RestoreDirectory = true;
			this.m_restoreFileDlg.Title = "Select CMS-FCE Archive";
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
            this.m_mainFileDelCMSFCEProj,
            this.toolStripSeparator6,
            this.m_mainFileFormProp,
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
			this.m_mainFileNewESR.Text = "&Retrieve Source ACD for Estimate";
			// 
			// m_mainFileNewEMR
			// 
			this.m_mainFileNewEMR.Name = "m_mainFileNewEMR";
			this.m_mainFileNewEMR.Size = new System.Drawing.Size(205, 22);
			this.m_mainFileNewEMR.Text = "Retrieve &Target ACD for Estimate";
			// 
			// m_mainFileNewRSP
			// 
			this.m_mainFileNewRSP.Name = "m_mainFileNewRSP";
			this.m_mainFileNewRSP.Size = new System.Drawing.Size(205, 22);
			this.m_mainFileNewRSP.Text = "&Estimate Project";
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
			// m_mainFileDelCMSFCEProj
			// 
			this.m_mainFileDelCMSFCEProj.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_mainFileDelCMSFCEProj.Name = "m_mainFileDelCMSFCEProj";
			this.m_mainFileDelCMSFCEProj.Size = new System.Drawing.Size(165, 22);
			this.m_mainFileDelCMSFCEProj.Text = "&Delete CMS-FCE Project";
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
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(162, 6);
			// 
			// m_mainFileExit
			// 
			this.m_mainFileExit.Name = "m_mainFileExit";
			this.m_mainFileExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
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
			this.m_mainEditDel.Image = global::CMSFCE.Properties.Resources.Delete;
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
            this.m_mainMergeNewOldMapping,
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
			// m_mainMergeNewOldMapping
			// 
			this.m_mainMergeNewOldMapping.Name = "m_mainMergeNewOldMapping";
			this.m_mainMergeNewOldMapping.Size = new System.Drawing.Size(248, 22);
			this.m_mainMergeNewOldMapping.Text = "&Old/New Mapping…";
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
			this.m_mainHelpAbout.Text = "&About CMS-Flatten Consolidate and Extend Tool…";
			// 
			// CMSFCEUIMainForm
			// 
			this.ClientSize = new System.Drawing.Size(736, 537);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.m_mainMenu;
			this.Name = "CMSFCEUIMainForm";
			this.Text = "CMS Flatten Consolidate and Extend Tool";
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
