/*
 * Hosts the main window of a step-by-step migration tool, showing topics, their steps and an event
 * log, each in a DataGrid bound through its own BindingSource, plus a step description and
 * parameters. InitialiseBase must run after m_project is assigned, because it subscribes the form
 * to the project's Loading, Loaded, Progress, Closing and Closed events. Loading suspends the
 * three bindings, and Loaded resumes them and relinks the steps list to the current topic. Toolbar
 * and click handlers funnel into Run, UncheckLast and the open, save, archive and restore methods,
 * which call the project and then refresh the grids. Window layout and the auto-save, auto-step
 * and expert flags are read from GetRegKey on load and written back on close.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using Microsoft.Win32;

using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonUI
{
	public partial class CommonMainForm : System.Windows.Forms.Form
	{
		#region Win32 API 

		/// <summary>
		/// RestoreWindow calls SetForegroundWindow and then ShowWindow, in that order, to bring
		/// another process's main window forward.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern void SetForegroundWindow(IntPtr hwnd);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hwnd,int cmdShow);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern IntPtr FindWindow(string className,string windowName);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool WinHelp(IntPtr hWndMain, string lpszHelp, uint uCommand, UIntPtr dwData);

		#endregion

		#region Constants
		//Title seperator
		protected const char TITLE_SEPARATOR = '-';

		//Registry title for help
		private const string HELP_TITLE			= " Help";
		//Registry subkeys names
		private const string REG_TOP				= "Top";
		private const string REG_LEFT				= "Left";
		private const string REG_WIDTH			= "Width";
		private const string REG_HEIGHT			= "Height";
		private const string REG_TOPICS_WIDTH		= "Topics Width";
		private const string REG_STEPS_TOP		= "Steps Top";
		private const string REG_EVENTLOG_TOP		= "Event Log Top";
		private const string REG_TOPICS_ON_LEFT	= "Topics On Left";
		private const string REG_EVENTLOG_VISIBLE	= "Event Log Visible";
		private const string REG_LAST_ARCHIVE_FOLDER	= "Last Archive Folder";
		/// <summary>
		/// The three mode flags are stored as bool.ToString text ("True"/"False"), unlike the
		/// layout flags above, which SaveLayout writes as 0/1 integers.
		/// </summary>
		private const string REG_AUTO_SAVE = "AutoSave";
		private const string REG_AUTO_STEP_MODE = "AutoStepMode";
		private const string REG_EXPERT_MODE = "ExpertMode";
		private const string REG_SAVE_PASSWORDS = "SavePasswords";
		private const string REG_WARN_PASSWORDS = "WarnPasswords";
		#endregion

		#region Variables

		//Command line arguments
		protected string[] m_arguments;

		//The migration project.
		protected BaseProject  m_project;

		protected readonly System.Drawing.SolidBrush BRUSH_COMPLETED = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(225, 251, 225));
		protected readonly System.Drawing.SolidBrush BRUSH_CURRENT = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(250, 250, 226));
		private System.ComponentModel.IContainer components;
		//The message id given when main form is created
		protected uint m_msgId;
		//Indicates that the step execution was cancelled
		protected bool m_bStepCancelled;
		//Binding to the event log grid
		protected BindingSource m_gridEventLogBindingSource;
		//Binding to the migration step grid
		protected BindingSource m_gridStepsBindingSource;
		//Binding to the migration step parameters grid
		protected BindingSource m_gridStepsParametersBindingSource;
		//Binding to the topics grid
		protected BindingSource m_gridTopicsBindingSource;
		
		//Lock to stop the event log scrolling during report generation
		protected Lock m_pauseLogLock = new Lock();

		//Set while the steps position change is handled
		private bool m_updatingSteps;
		//The relation of the topics to their steps
		private string m_stepsRelation;

		#endregion
		
		#region Controls

		//The open project file dialog box
		protected OpenFileDialog m_openFileDlg;
		//The save project file dialog box
		protected SaveFileDialog m_saveFileDlg;
		//The save archive file dialog box
		protected SaveFileDialog m_archiveFileDlg;
		//The restore archive file dialog box
		protected OpenFileDialog m_restoreFileDlg;

		//Main window split container
		protected SplitContainer m_splitContainer;
		//The status bar
		private System.Windows.Forms.StatusBar m_statusBar;
		protected System.Windows.Forms.StatusBarPanel m_panelStatusText;
		private System.Windows.Forms.StatusBarPanel m_panelProgress;
		//The event log grid
		protected DataGrid m_gridEventLog;
		//Step details panel that fills the main area. Holds topics, steps and step details.
		private System.Windows.Forms.Panel m_panelStepsDetails;
		protected System.Windows.Forms.ToolBar m_toolBar;
		protected System.Windows.Forms.ToolBarButton m_toolButtonNew;
		protected System.Windows.Forms.ToolBarButton m_toolButtonOpen;
		protected System.Windows.Forms.ToolBarButton m_toolButtonSave;
		protected System.Windows.Forms.ToolBarButton m_toolButtonSeparator4;
		protected System.Windows.Forms.ToolBarButton m_toolButtonProperties;
		protected System.Windows.Forms.ToolBarButton m_toolButtonEventLog;
		protected System.Windows.Forms.ToolBarButton m_toolButtonSwap;
		protected System.Windows.Forms.ToolBarButton m_toolButtonSeparator5;
		protected System.Windows.Forms.ToolBarButton m_toolButtonCurrentStep;
		protected System.Windows.Forms.ToolBarButton m_toolButtonSeparator6;
		protected System.Windows.Forms.ToolBarButton m_toolButtonCircuitPacks;
		protected DataGrid m_gridTopics;
		//Splits the topics grid and migration steps grid 
		private System.Windows.Forms.Splitter m_splitterSteps;
		protected System.Windows.Forms.RichTextBox m_textDescription;
		protected System.Windows.Forms.DataGrid m_gridParameters;
		//Splits the migration steps grid and step details panel.
		private System.Windows.Forms.Splitter m_splitterStepDetails;
		protected System.Windows.Forms.ToolBar m_toolBarSteps;
		protected System.Windows.Forms.ToolBarButton m_toolButtonComplete;
		protected System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator1;
		protected System.Windows.Forms.ToolBarButton m_toolButtonRunNext;
		protected System.Windows.Forms.ToolBarButton m_toolButtonRunAll;
		protected System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator2;
		protected System.Windows.Forms.ToolBarButton m_toolButtonOverride;
		protected System.Windows.Forms.ToolBarButton m_toolButtonUncheckLast;
		private System.Windows.Forms.ToolBarButton m_toolButtonStepsSeparator3;
		protected DataGrid m_gridSteps;
		//Splits the event log viewer and the page control.
		private System.Windows.Forms.Splitter m_splitterEventLog;
		private DataGridTableStyle m_gridStyleTopics;
		//Topic detail parameters grid
		protected DataGridTableStyle m_styleTransaction;
		private ColourBoolColumn m_colTopicState;
		private ColourTextBoxColumn m_colTopic;
		protected DataGridTableStyle m_styleForms;
		protected DataGridTableStyle m_styleFields;
		protected DataGridTextBoxColumn m_colForm;
		public DataGridTextBoxColumn m_colFid;
		protected DataGridTextBoxColumn m_colField;
		protected DataGridTextBoxColumn m_colValue;
		protected DataGridTextBoxColumn m_colFilter;
		protected DataGridTextBoxColumn m_colFilterMode;
		private DataGridTableStyle m_gridStyleSteps;
		private ColourBoolColumn m_colStepState;
		private ColourBoolColumn m_colAutomated;
		private ColourTextBoxColumn m_colStep;
		protected DataGridTableStyle m_gridStyleEventLog;
		private ColourTextBoxColumn m_colSeverity;
		private ColourTextBoxColumn m_colTime;
		private ColourTextBoxColumn m_colEventLogTopic;
		private ColourTextBoxColumn m_colEventLogStep;
		private ColourTextBoxColumn m_colEventLogDescription;
		//Holds smaller bitmaps.
		protected ImageList m_imageList;
		//Tab control that holds the description and parameters pages.
		protected TabControl m_tabStepDetails;
		protected TabPage m_pageDescription;
		protected TabPage m_pageParameters;
		protected System.Windows.Forms.ToolBarButton m_toolButtonCancel;
		protected System.Windows.Forms.Panel m_panelReportFormat;
		private System.Windows.Forms.Label mlabelReport;
		protected System.Windows.Forms.RadioButton m_radioButtonCsv;
		protected System.Windows.Forms.RadioButton m_radioButtonExcel;
		#endregion

		#region Protected  Methods

		/// <summary>
		/// Clears the parameters grid's binding right after the designer builds the controls, so it
		/// starts with no data until a step supplies some.
		/// </summary>
		public CommonMainForm()
		{
			InitializeComponent();
			m_gridParameters.SetDataBinding(null, string.Empty);
		}

		/// <summary>
		/// Call once, after m_project is set. Each dialog Filter is used as a format pattern whose
		/// {0} becomes the extension, so a second call would find no placeholder left. The steps
		/// relation name is read from the steps binding before RelinkSteps starts replacing that
		/// binding's DataSource.
		/// </summary>
		protected void InitialiseBase()
		{
			m_openFileDlg.InitialDirectory = ProjectsPath;
			m_openFileDlg.Filter = string.Format(m_openFileDlg.Filter, ProjectExtension);
			
			m_saveFileDlg.Filter = string.Format(m_saveFileDlg.Filter, ProjectExtension);
			m_saveFileDlg.InitialDirectory = m_openFileDlg.InitialDirectory;
			
			m_archiveFileDlg.Filter = string.Format(m_archiveFileDlg.Filter, ArchiveExtension);
			m_restoreFileDlg.Filter = m_archiveFileDlg.Filter;

			// The grids are read-only, so their lists take no new rows (Mono's DataGrid fails to
			// enter an empty read-only grid whose list would take one).
			m_gridTopicsBindingSource.AllowNew = false;
			m_gridStepsBindingSource.AllowNew = false;
			m_gridEventLogBindingSource.AllowNew = false;
			// Captured here because RelinkSteps later needs the relation name to build each
			// topic's child view.
			m_stepsRelation = m_gridStepsBindingSource.DataMember;

			// These subscriptions are the only link from the project to the form; Loading must
			// reach project_Loading before Loaded reaches project_Loaded so that suspended
			// bindings are resumed.
			m_project.Loaded += new EventHandler(project_Loaded);
			m_project.Progress += new ProgressEventHandler(project_Progress);
			m_project.Report += new ReportEventHandler(project_Report);
			m_project.UserInput += new UserInputEventHandler(project_UserInput);
			m_project.Closing += new System.ComponentModel.CancelEventHandler(project_Closing);
			m_project.Closed += new EventHandler(project_Closed);
			m_project.Loading += new EventHandler(project_Loading);
		}
		
		/// <summary>
		/// A window message whose id equals m_msgId restores and activates this form instead of
		/// reaching the default handler; every other message goes to the base class.
		/// </summary>
		protected override void DefWndProc(ref Message msg)
		{
			//If the message id is same as main form, then the second instance has been started.
			if (msg.Msg == m_msgId)
			{
				//Restore and activate this form
				WindowHelper.ActivateWind(this);
			}
			else
			{
				//Let base class handle message
				base.DefWndProc(ref msg);
			}
		}

		/// <summary>
		/// Stretches the last column of each table style to fill the grid. Example: grid width 400,
		/// row header 30, visible vertical scroll bar 17 and earlier columns of 40 and 40 give
		/// 400-30-17-4-80 = 269 pixels for the last column. Any result below PreferredColumnWidth
		/// is raised to it, and styles with no columns are skipped.
		/// </summary>
		protected void ExtendLastGridColumn(DataGrid grid)
		{
			VScrollBar vScrollBar = WindowHelper.GetVScrollBar(grid);
			foreach (DataGridTableStyle dgStyle in grid.TableStyles)
			{
				if (dgStyle.GridColumnStyles.Count > 0)
				{
					int vScrollBarWidth = 0;
					if (vScrollBar != null && vScrollBar.Visible)
					{
						vScrollBarWidth = vScrollBar.Width;
					}

					int horzPixels = (grid.Width - dgStyle.RowHeaderWidth - vScrollBarWidth) - 4;
					// colCount is the index of the last column, so the loop subtracts every column
					// before it.
					int colCount = dgStyle.GridColumnStyles.Count - 1;
					for (int i = 0; i < colCount; i++)
					{
						horzPixels -= dgStyle.GridColumnStyles[i].Width;
					}

					if (horzPixels < dgStyle.PreferredColumnWidth)
					{
						horzPixels = dgStyle.PreferredColumnWidth;
					}

					dgStyle.GridColumnStyles[colCount].Width = horzPixels;
				}
			}
			
			//Ensure last row is fully displayed
			m_textDescription.ScrollToCaret();
		}

		/// <summary>
		/// Opens the named project file under a wait cursor and resets the event log to its first
		/// row. If the source or target configurations are missing, the user may go straight to the
		/// properties dialog. Any exception is shown as an error message, and the cursor is reset
		/// either way.
		/// </summary>
		protected void OpenProject(string fileName)
		{
			Cursor.Current = Cursors.WaitCursor;
			try 
			{
				m_project.Open(fileName);
				m_panelStatusText.Text = "Project loaded";
				EventLogPosition = 0;

				if(!m_project.ConfigsExist())
				{
					if (WindowHelper.DisplayConfirmation("The source and/or target switch configurations are not found!\nThey might have been removed or renamed in ProVision.\n\nWould you like to find them now?") == DialogResult.Yes)
					{
						ShowProperties();
					}
				}
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// allAutomated runs every automated step through RunAllAutomated; otherwise Run executes
		/// the next step, with overrideExecution passed through. A false result names the current
		/// step in an error. The project is then either saved (auto-save on) or marked unsaved, and
		/// the view moves to the current step. Exceptions end in a single error box.
		/// </summary>
		protected virtual void Run(bool allAutomated, bool overrideExecution, bool bThreadable)
		{
			try 
			{
				bool success;
				if (allAutomated)
				{
					success = m_project.RunAllAutomated();
				} 
				else 
				{
					success = m_project.Run(overrideExecution);
				}
				
				if (!success)
				{
					WindowHelper.DisplayError("Step '{0}' failed! Please check the event log for details.", m_project.CurrentStep.Step);
				}
				EventLogPosition = 0;

				if (m_project.IsComplete)
				{
					MessageBox.Show("Congratulations! You have completed the " + ToolAction + "!", "Complete",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

				if (m_autoSave)
				{
					SaveProject(false);
				} 
				else 
				{
					m_project.Saved = false;
				}

				// Reassigning CurrentCell at column 0 of the current row reselects that row after
				// the log position was reset.
				int rowIndex = m_gridEventLog.CurrentRowIndex;
				m_gridEventLog.CurrentCell = new DataGridCell(rowIndex, 0);
				GoToCurrentStep();
			} 
			catch (Exception ex) 
			{
				WindowHelper.DisplayError("Step execution failed! {0}", ex.Message);
			}
		}

		/// <summary>
		/// A project with no file path yet, whether null or empty, goes through Save As instead.
		/// bLog is passed straight to the project's Save.
		/// </summary>
		protected void SaveProject(bool bLog)
		{
			if (m_project.FilePath != null && m_project.FilePath != string.Empty) 
			{
				Cursor.Current = Cursors.WaitCursor;
				try 
				{
					m_project.Save(bLog);
					m_panelStatusText.Text = "Project saved";
				} 
				catch (Exception ex)
				{
					WindowHelper.DisplayError(ex.Message);
				}

				UpdateProjectControls();
				Cursor.Current = Cursors.Default;
			} 
			else 
			{
				SaveAsProject();
			}
		}

		/// <summary>
		/// Mirrors Run: the last completed step is unchecked, then the project is either saved or
		/// marked unsaved, and the view moves to the current step. Failures are reported in one
		/// error box.
		/// </summary>
		protected void UncheckLast()
		{
			try 
			{
				m_project.UncheckLast();
				EventLogPosition = 0;
						
				if (m_autoSave)
				{
					SaveProject(false);
				} 
				else 
				{
					m_project.Saved = false;
				}

				GoToCurrentStep();

				int rowIndex = m_gridEventLog.CurrentRowIndex;
				m_gridEventLog.CurrentCell = new DataGridCell(rowIndex, 0);
			} 
			catch (Exception ex) 
			{
				WindowHelper.DisplayError("Failed to uncheck last completed step! {0}", ex.Message);
			}
		}

		/// <summary>
		/// Rebuilds the title as the text before the first TITLE_SEPARATOR plus " - ProjectName".
		/// Example: "Tool - Old" becomes "Tool - New". With no project name, only "Tool" remains
		/// and the properties button is disabled. The base title must not contain '-' itself, or
		/// the part after it is lost.
		/// </summary>
		protected virtual void UpdateProjectControls()
		{
			string[] titles = this.Text.Split(new char[] { TITLE_SEPARATOR});
			this.Text = titles[0].Trim();

			if (m_project.ProjectName != null) 
			{
				this.Text += string.Format(" {0} {1}", TITLE_SEPARATOR, m_project.ProjectName);
			}

			m_toolButtonProperties.Enabled = m_project.ProjectName != null;
		}
		#endregion

		#region Protected  Events

		protected void AutoSave_Click(object sender, System.EventArgs e)
		{
			m_autoSave = !m_autoSave;
		}

		protected void AutoStepMode_Click(object sender, System.EventArgs e)
		{
			m_autoStepMode = !m_autoStepMode;
			m_project.AutoStepMode = m_autoStepMode;
		}
		
		protected void Complete_Click(object sender, System.EventArgs e)
		{
			Run(false, false, false);
		}
		
		protected void CurrentStep_Click(object sender, System.EventArgs e)
		{
			GoToCurrentStep();
		}

		protected void ExpertMode_Click(object sender, System.EventArgs e)
		{
			m_expertMode = !m_expertMode;
		}

		protected void FileDeleteProject_Click(object sender, System.EventArgs e)
		{
			DeleteProject();
		}

		protected void FileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		protected void FileNew_Click(object sender, System.EventArgs e)
		{
			CreateProject();
		}
		
		protected void FileOpen_Click(object sender, System.EventArgs e)
		{
			OpenProject();
			
		}

		protected void FileProperties_Click(object sender, System.EventArgs e)
		{
			ShowProperties();
		}
		
		protected void FileSave_Click(object sender, System.EventArgs e)
		{
			SaveProject(true);
		}
		
		protected void FileSaveAs_Click(object sender, System.EventArgs e)
		{
			SaveAsProject();
		}

		protected void HelpContents_Click(object sender, System.EventArgs e)
		{
			// DisplayHelp runs on a new thread, so the click handler returns without waiting for
			// the help viewer.
			Thread thread = new Thread(new ThreadStart(DisplayHelp));
			thread.Start();
		}

		private void m_grid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ExtendLastGridColumn(sender as DataGrid);
		}

		private void m_grid_Resize(object sender, System.EventArgs e)
		{
			ExtendLastGridColumn(sender as DataGrid);
		}

		/// <summary>
		/// Keeps the event log splitter and the toggle button in step with the grid, whichever code
		/// changed its visibility.
		/// </summary>
		protected virtual void m_gridEventLog_VisibleChanged(object sender, System.EventArgs e)
		{
			m_splitterEventLog.Visible = m_gridEventLog.Visible;
			m_toolButtonEventLog.Pushed = m_gridEventLog.Visible;
		}

		private void m_panelStepDetails_Resize(object sender, System.EventArgs e)
		{
			m_panelStepsDetails.PerformLayout();
		}

		/// <summary>
		/// Dispatches the main toolbar by comparing the clicked button with each field; separators
		/// and unmatched buttons do nothing.
		/// </summary>
		protected void m_toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == m_toolButtonNew)
			{
				CreateProject();
			}
			else if (e.Button == m_toolButtonOpen)
			{
				OpenProject();				
			}
			else if (e.Button == m_toolButtonSave)
			{
				SaveProject(true);
			}
			else if (e.Button == m_toolButtonProperties)
			{
				ShowProperties();
			}
			else if (e.Button == m_toolButtonSwap)
			{
				// The swap button moves the topics grid and its splitter to the other side through
				// the m_topicsOnLeft setter.
				m_topicsOnLeft = !m_topicsOnLeft;
			}
			else if (e.Button == m_toolButtonEventLog)
			{
				m_gridEventLog.Visible = !m_gridEventLog.Visible;
			}
			else if (e.Button == m_toolButtonCurrentStep)
			{
				GoToCurrentStep();
			}
			else if (e.Button == m_toolButtonCircuitPacks)
			{
				OpenCircuitPackForm();
			}
		}

		/// <summary>
		/// The flags passed to Run are (allAutomated, overrideExecution, bThreadable): Complete
		/// (false,false,false), Run Next (false,false,true), Run All (true,false,true) and Override
		/// (false,true,false).
		/// </summary>
		private void m_toolBarSteps_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{		
			if (e.Button == m_toolButtonComplete)
			{
				Run(false, false, false);
			}
			else if (e.Button == m_toolButtonRunNext)
			{
				Run(false, false, true);
			}
			else if (e.Button == m_toolButtonRunAll)
			{
				Run(true, false, true);
			}
			else if (e.Button == m_toolButtonOverride)
			{
				Run(false, true, false);
			}
			else if (e.Button == m_toolButtonUncheckLast)
			{
				UncheckLast();
			}
			else if (e.Button == m_toolButtonCancel)
			{
				// Cancel only raises m_bStepCancelled and updates the status text; nothing in this
				// handler stops the running step.
				m_bStepCancelled = true;
				StepRow step = m_project.CurrentStep;
				string stepName = step != null ? step.Step : string.Empty;
				m_panelStatusText.Text = string.Format("{0} - {1}", stepName, "Cancelling step execution...");
			}
		}
		
		/// <summary>
		/// Persists layout and the three mode flags when the window closes; each Save method
		/// swallows its own registry errors, so one failure does not stop the rest.
		/// </summary>
		protected void MainForm_Closed(object sender, System.EventArgs e)
		{
			SaveLayout();
			SaveAutoSave();
			SaveAutoStepMode();
                        SaveExpertMode();
		}

		/// <summary>
		/// Settings are loaded before the PositionChanged handlers are attached, so restoring the
		/// layout does not trigger step updates. Only the first command-line argument is used, and
		/// its extension must match ProjectExtension or ArchiveExtension exactly, case included;
		/// anything else is ignored.
		/// </summary>
		protected void MainForm_Load(object sender, System.EventArgs e)
		{
			LoadLayout();
			LoadAutoSave();
			LoadAutoStepMode();
                        LoadExpertMode();

			m_gridStepsBindingSource.PositionChanged += new EventHandler(topicSteps_PositionChanged);
			m_gridTopicsBindingSource.PositionChanged += new EventHandler(topicSteps_PositionChanged);
			
			//Check for arguments
			if (m_arguments != null && m_arguments.Length >0)
			{
				//Open project first file
				string fileName = m_arguments[0];
				string extension = Path.GetExtension(fileName);
				
				if (extension == ProjectExtension)
				{
					OpenProject(fileName);
				}
				else if (extension == ArchiveExtension)
				{
					RestoreProject(fileName);
				}
			}
		}

		protected void Override_Click(object sender, System.EventArgs e)
		{
			Run(false, true, false);
		}

		protected void project_Closed(object sender, System.EventArgs e)
		{
			UpdateProjectControls();
			UpdateStepControls();
		}
		
		/// <summary>
		/// Progress can arrive from a worker thread, so the call is re-issued on the UI thread
		/// through Invoke before any control is touched. The status bar then shows "step - message"
		/// and the percentage, for example "Copy - Reading 40%".
		/// </summary>
		protected void project_Progress(object sender, ProgressEventArgs e)
		{
			if (InvokeRequired)
			{
				StepProgressCallback cb = new StepProgressCallback(project_Progress);
				Invoke(cb, new object[] { sender, e });
			} 
			else 
			{
				StepRow step = m_project.CurrentStep;
				string stepName = step != null ? step.Step : string.Empty;
				m_panelStatusText.Text = string.Format("{0} - {1}", stepName, e.Message);
				m_panelProgress.Text = string.Format("{0}%", e.PercentComplete);
				
                //Refresh steps grid on first message received
                if (e.PercentComplete == 0)
                {
                    m_gridSteps.Refresh();
                }
				
				//Refresh event log
				EventLogPosition = 0;
				m_gridEventLog.Refresh();
			}
		}
		
		protected virtual void project_Report(object sender, ReportEventArgs e)
		{
			throw new Exception("This function is not implemented.");
		}

		protected virtual void project_UserInput(object sender, UserInputEventArgs e)
		{
			throw new Exception("This function is not implemented.");
		}

		/// <summary>
		/// Suspends all three bindings while the project reloads its data; project_Loaded resumes
		/// them, so the two must stay paired.
		/// </summary>
		protected void project_Loading(object sender, System.EventArgs e)
		{
			m_gridStepsBindingSource.SuspendBinding();
			m_gridTopicsBindingSource.SuspendBinding();
			m_gridEventLogBindingSource.SuspendBinding();
		}

		/// <summary>
		/// Unlike UpdateProjectControls, this always appends the separator, even when ProjectName
		/// is null. Bindings are resumed before RelinkSteps, because the topic position it reads
		/// comes from the topics binding.
		/// </summary>
		protected void project_Loaded(object sender, System.EventArgs e)
		{
			string[] titles = this.Text.Split(new char[] { TITLE_SEPARATOR});
			this.Text = string.Format("{0} {1} {2}", titles[0].Trim(), TITLE_SEPARATOR, m_project.ProjectName);

			m_gridStepsBindingSource.ResumeBinding();
			m_gridTopicsBindingSource.ResumeBinding();
			m_gridEventLogBindingSource.ResumeBinding();
			RelinkSteps();

			UpdateProjectControls();
			// When m_isCurrentStep is false, the grids are moved to the project's current step;
			// otherwise only the step controls are refreshed.
			if (!m_isCurrentStep)
			{
				GoToCurrentStep();
			}
			else 
			{
				UpdateStepControls();
			}
		}

		/// <summary>
		/// Wired to both the project's Closing and the form's Closing. Only an unsaved project
		/// prompts: Yes saves (possibly through Save As) and lets closing continue, No continues
		/// without saving, and Cancel sets e.Cancel.
		/// </summary>
		protected void project_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!m_project.Saved)
			{
				DialogResult result = 
					MessageBox.Show("Would you like to save changes?", "Confirmation", 
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				// Repaints the form after the message box closes, before any save work starts.
				this.Refresh();
				
				if (result == System.Windows.Forms.DialogResult.Yes)
				{
					SaveProject(true);
				} 
				else 
				{
					e.Cancel = (result == System.Windows.Forms.DialogResult.Cancel);
				}
			}
		}

		protected void RunAll_Click(object sender, System.EventArgs e)
		{
			Run(true, false, true);
		}

		protected void RunNext_Click(object sender, System.EventArgs e)
		{
			Run(false, false, true);
		}
		
		protected void ToolsArchive_Click(object sender, System.EventArgs e)
		{
			ArchiveProject();
		}

		/// <summary>
		/// Looks for a running process whose name is the file name of BaseConfig.PVExe without
		/// extension. The first match's main window is brought forward; with no match the
		/// executable is started. Any exception is shown as an error.
		/// </summary>
		protected void ToolsProVision_Click(object sender, System.EventArgs e)
		{
			try
			{
				Process[] processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(BaseConfig.PVExe));
				if (processes.Length > 0)
				{
					RestoreWindow(processes[0].MainWindowHandle);
				}
				else
				{
					Process.Start(BaseConfig.PVExe);			
				}
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError("Failed to run ProVision!\n\n{0}", ex.Message);
			}
		}

		protected void ToolsRestore_Click(object sender, System.EventArgs e)
		{
			RestoreProject();
		}
		
		/// <summary>
		/// Mono's BindingSource made on the topics and their steps relation lists the steps of the
		/// first topic only: the steps list is set to the current topic's steps, from its first
		/// step, when the topic or the project changes.
		/// </summary>
		private void RelinkSteps()
		{
			// Position is -1 on an empty topics list, and deleted or detached rows cannot give
			// child views, so those cases leave the steps list unchanged.
			int position = m_gridTopicsBindingSource.Position;
			DataRowView topic = (position >= 0 && position < m_gridTopicsBindingSource.Count) ? m_gridTopicsBindingSource[position] as DataRowView : null;
			if (topic == null || topic.Row.RowState == DataRowState.Deleted || topic.Row.RowState == DataRowState.Detached)
			{
				return;
			}
			// The previous flag value is restored rather than cleared, so a call made from
			// topicSteps_PositionChanged leaves that handler's guard in place.
			bool updating = m_updatingSteps;
			m_updatingSteps = true;
			try
			{
				// Mono keeps the position for the new list: the first step fits any topic's list.
				m_gridStepsBindingSource.Position = 0;
				// Replacing the DataSource raises PositionChanged on the steps binding, which is
				// ignored while m_updatingSteps is set.
				m_gridStepsBindingSource.DataSource = topic.CreateChildView(m_stepsRelation);
			}
			finally
			{
				m_updatingSteps = updating;
			}
		}

		/// <summary>
		/// A new topic shows its steps. UpdateStepControls refreshes the steps list, which raises
		/// PositionChanged again under Mono; that nested call is left out.
		/// </summary>
		protected void topicSteps_PositionChanged(object sender, System.EventArgs e)
		{
			// A call nested inside an update returns at once. The flag is cleared in finally, so
			// an exception from UpdateStepControls cannot leave later position changes ignored.
			if (m_updatingSteps)
			{
				return;
			}
			m_updatingSteps = true;
			try
			{
				// Only a topic change needs a new steps list; a step change just refreshes the
				// step controls.
				if (sender == m_gridTopicsBindingSource)
				{
					RelinkSteps();
				}
				UpdateStepControls();
			}
			finally
			{
				m_updatingSteps = false;
			}
		}

		protected void UncheckLast_Click(object sender, System.EventArgs e)
		{
			UncheckLast();
		}

		protected void ViewSwap_Click(object sender, System.EventArgs e)
		{
			m_topicsOnLeft = !m_topicsOnLeft;
		}
		#endregion

		#region Protected  Properties

		/// <summary>
		/// Both static properties forward to Project's static settings, so every form and project
		/// shares one value.
		/// </summary>
		public static bool SavePasswords
		{
			get { return Project.SavePasswords; }
			set { Project.SavePasswords = value; }
		}

		public static bool WarnPasswords
		{
			get { return Project.WarnPasswords; }
			set { Project.WarnPasswords = value; }
		}

		/// <summary>
		/// Sets the binding source position for the event log grid control.
		/// </summary>
		protected int EventLogPosition
		{
			get 
			{ 
				// Reads and writes are serialised on the binding's SyncRoot. Writes are dropped
				// while m_pauseLogLock reports IsLocked, but reads always go through.
				lock(m_gridEventLogBindingSource.SyncRoot)
				{
					return m_gridEventLogBindingSource.Position;
				}
			}
			set
			{
                lock (m_gridEventLogBindingSource.SyncRoot)
                {
				    if (!m_pauseLogLock.IsLocked)
					    m_gridEventLogBindingSource.Position = value;
                }
			}
		}

		/// <summary>
		/// Sets the binding source position for the steps grid control.
		/// </summary>
		protected int StepsPosition
		{
			get 
			{ 
				lock(m_gridStepsBindingSource.SyncRoot)
				{
					return m_gridStepsBindingSource.Position;
				}
			}
			set
			{
                lock (m_gridStepsBindingSource.SyncRoot)
                {
				    m_gridStepsBindingSource.Position = value;
                }
			}
		}

		/// <summary>
		/// Sets the binding source position for the topic grid control.
		/// </summary>
		protected int TopicsPosition
		{
			get 
			{ 
				lock(m_gridTopicsBindingSource.SyncRoot)
				{
					return m_gridTopicsBindingSource.Position;
				}
			}
			set
			{
                lock (m_gridTopicsBindingSource.SyncRoot)
                {
				    m_gridTopicsBindingSource.Position = value;
                }
			}
		}

		#endregion

		#region Private Methods 

		/// <summary>
		/// Builds the topic id from section and topic: "CMS_FCE" joins them with an underscore, for
		/// example CMS_FCE_Topic, and any other section uses a slash, for example Section/Topic.
		/// The help file path and tool name come from HelpPath and AbbreviatedToolName.
		/// </summary>
		private void DisplayHelp()
		{
			if (HelpMainSection.Equals("CMS_FCE")) //CMS_FCE help topic ids are joined with an underscore
			{
				WindowHelper.DisplayHelpFile(null, HelpPath, HelpNavigator.Topic, HelpMainSection + "_" + HelpMainTopic, AbbreviatedToolName);
			}
			else
			{
				WindowHelper.DisplayHelpFile(null, HelpPath, HelpNavigator.Topic, HelpMainSection + "/" + HelpMainTopic, AbbreviatedToolName);
			}
		}

		/// <summary>
		/// this method check if the destination file has an extension: 
		/// if it hasn't one, the default extension is added to this file 
		/// name and the string is returned. 
		/// </summary>
		private string AddFileExt(string fileName, string rightExt)
		{
			// Worked cases with rightExt = ArchiveExtension: "name" plus ProjectExtension has its
			// project extension replaced by the archive one; "name.txt" becomes "name.txt" plus
			// the archive extension; a name already ending in it is kept. With any other rightExt,
			// only the last two cases apply. Comparisons are case-sensitive, and the last dot may
			// lie in a folder name, giving an extension that never matches.
			string destFileName = null;

			int index = fileName.LastIndexOf(".");
			string currentExt = index >= 0 ? fileName.Substring(index,(fileName.Length-index)) : string.Empty;

			if (rightExt.Equals(ArchiveExtension))
			{
				if (currentExt.Equals(ProjectExtension))
				{
					destFileName = fileName.Substring(0,index) + rightExt; //replace project extension with archive extension
				}
				else if (!currentExt.Equals(rightExt))
				{
					destFileName = fileName + rightExt;
				}
				else
				{
					destFileName = fileName;
				}
			}
			else
			{
				if (!currentExt.Equals(rightExt))
				{
					destFileName = fileName + rightExt;
				}
				else
				{
					destFileName = fileName;
				}
			}
			return destFileName;
		}
		
		private void SaveAsProject()
		{
			// The dialog starts on the current project path, which is null for a project never
			// saved.
			m_saveFileDlg.FileName = m_project.FilePath;
			if (m_saveFileDlg.ShowDialog() == DialogResult.OK)
			{
				this.Refresh();
				Cursor.Current = Cursors.WaitCursor;
				try 
				{
					//we need to ensure the file name has the right extension
					string destFileName = AddFileExt(m_saveFileDlg.FileName, ProjectExtension);
					m_project.SaveAs(destFileName);
					m_panelStatusText.Text = "Project saved";
					UpdateProjectControls();
				} 
				catch (Exception ex)
				{
					WindowHelper.DisplayError(ex.Message);
				}
				Cursor.Current = Cursors.Default;
			}
		}
		

		private void OpenProject()
		{
			if (m_openFileDlg.ShowDialog() == DialogResult.OK)
			{
				this.Refresh();
				OpenProject(m_openFileDlg.FileName);
			}
		}

		/// <summary>
		/// Reading gives true only when the topics grid is docked left; any other dock reads as
		/// false. Setting docks the splitter on the same side, so it stays next to the topics grid.
		/// </summary>
		private bool m_topicsOnLeft
		{
			get { 
				return m_gridTopics.Dock == DockStyle.Left;
			}
			set {
				m_gridTopics.Dock = value ? DockStyle.Left : DockStyle.Right;
				m_splitterSteps.Dock = m_gridTopics.Dock;
			}
		}
		
		/// <summary>
		/// When WarnPasswords is on, the dialog decides: passwords are kept only for Yes with
		/// SavePasswords on, or No with it off; any other result except Cancel gives false, and
		/// Cancel aborts before anything happens. ProcessPassword runs before the file dialog, so
		/// it has already been applied even if that dialog is then cancelled.
		/// </summary>
		private void ArchiveProject()
		{
			bool savePasswords = Project.SavePasswords;
			if(Project.WarnPasswords)
			{
				ArchiveWarning dlg = new ArchiveWarning(HelpPath, HelpMainSection, AbbreviatedToolName, Project.SavePasswords);
				DialogResult result = dlg.ShowDialog();
				if(result == DialogResult.Cancel)
					return;

				savePasswords = ((savePasswords && result == DialogResult.Yes) || (!savePasswords && result == DialogResult.No));
			}

			m_project.ProcessPassword(savePasswords);

			m_archiveFileDlg.FileName = m_project.ProjectName + ArchiveExtension;
			if (m_archiveFileDlg.ShowDialog() == DialogResult.OK)
			{
				this.Refresh();
				Cursor.Current = Cursors.WaitCursor;
				try 
				{
					string destFileName = AddFileExt(m_archiveFileDlg.FileName, ArchiveExtension); 

					//Save directory where archive was stored for next restore
					m_archiveFileDlg.InitialDirectory = Path.GetDirectoryName(destFileName); 

					m_project.Archive(destFileName); 
					m_panelStatusText.Text = "Project archived";
				} 
				catch 
				{
					WindowHelper.DisplayError("The archive process failed. Make sure the associated forms are not open in ProVision");
				}
				Cursor.Current = Cursors.Default;
			}
		}

		private void RestoreProject()
		{
			if (m_restoreFileDlg.ShowDialog() == DialogResult.OK)
			{
                this.Refresh();
                // The restore folder becomes the archive dialog's folder too, so the next archive
                // starts where this restore came from.
                m_archiveFileDlg.InitialDirectory = Path.GetDirectoryName(m_restoreFileDlg.FileName);
				RestoreProject(m_restoreFileDlg.FileName);
			}
		}


		/// <summary>
		/// Each value falls back to the current setting when missing. A stored value that is not a
		/// DWORD makes the cast throw, and the empty catch then skips every setting after it, so
		/// keep the read order in mind. Stored 0/1 integers for the booleans become false/true
		/// through Convert.ToBoolean.
		/// </summary>
		private void LoadLayout()
		{
			try 
			{
				RegistryKey loadKey = GetRegKey;
				
				this.Left = (int) loadKey.GetValue(REG_LEFT, this.Left);
				this.Top = (int) loadKey.GetValue(REG_TOP, this.Top);
				this.Width = (int) loadKey.GetValue(REG_WIDTH, this.Width);
				this.Height = (int) loadKey.GetValue(REG_HEIGHT, this.Height);
				m_gridTopics.Width = (int) loadKey.GetValue(REG_TOPICS_WIDTH, m_gridTopics.Width);
				m_tabStepDetails.Height = (int) loadKey.GetValue(REG_STEPS_TOP, m_tabStepDetails.Height);
				m_gridEventLog.Height = (int) loadKey.GetValue(REG_EVENTLOG_TOP, m_gridEventLog.Height);
				m_topicsOnLeft = Convert.ToBoolean(loadKey.GetValue(REG_TOPICS_ON_LEFT, m_topicsOnLeft));
				m_gridEventLog.Visible = Convert.ToBoolean(loadKey.GetValue(REG_EVENTLOG_VISIBLE, m_gridEventLog.Visible));
				m_archiveFileDlg.InitialDirectory = loadKey.GetValue(REG_LAST_ARCHIVE_FOLDER, ProjectsPath).ToString(); 
				m_restoreFileDlg.InitialDirectory = m_archiveFileDlg.InitialDirectory;
			} 
			catch 
			{}
		}

		private void LoadAutoSave()
		{
			try 
			{
				// The stored text is compared case-insensitively with "True"; any other text, and
				// any exception, gives false. The same pattern is used for the auto-step and
				// expert flags below.
				string autoSave = GetRegKey.GetValue(REG_AUTO_SAVE, m_autoSave.ToString()).ToString();
				m_autoSave = autoSave.ToUpper() == bool.TrueString.ToUpper();
			} 
			catch 
			{
				m_autoSave = false;
			}
		}

		private void LoadAutoStepMode()
		{
			try 
			{
				string autoStepMode = GetRegKey.GetValue(REG_AUTO_STEP_MODE, m_autoStepMode.ToString()).ToString();
				m_autoStepMode = autoStepMode.ToUpper() == bool.TrueString.ToUpper();
			} 
			catch 
			{
				m_autoStepMode = false;
			}
		}

		private void LoadExpertMode()
		{
			try 
			{
				string expertMode = GetRegKey.GetValue(REG_EXPERT_MODE, m_expertMode.ToString()).ToString();
				m_expertMode = expertMode.ToUpper() == bool.TrueString.ToUpper();
			} 
			catch 
			{
				m_expertMode = false;
			}
		}

		private void SaveLayout()
		{
			try 
			{
				RegistryKey saveKey;
				
				saveKey = GetRegKey;
				// Position and size are written only when both Left and Top are positive; a window
				// at zero or negative coordinates keeps the values already stored.
				if (this.Left > 0 & this.Top > 0)
				{
					saveKey.SetValue(REG_LEFT, this.Left);
					saveKey.SetValue(REG_TOP, this.Top);
					saveKey.SetValue(REG_WIDTH, this.Width);
					saveKey.SetValue(REG_HEIGHT, this.Height);
				}
				saveKey.SetValue(REG_TOPICS_WIDTH, m_gridTopics.Width);
				saveKey.SetValue(REG_STEPS_TOP, m_tabStepDetails.Height);
				saveKey.SetValue(REG_EVENTLOG_TOP, m_gridEventLog.Height);
				// The booleans are written as 0/1 integers, which LoadLayout converts back with
				// Convert.ToBoolean.
				saveKey.SetValue(REG_TOPICS_ON_LEFT, Convert.ToInt32(m_topicsOnLeft));
				saveKey.SetValue(REG_EVENTLOG_VISIBLE, Convert.ToInt32(m_gridEventLog.Visible));
				saveKey.SetValue(REG_LAST_ARCHIVE_FOLDER, m_archiveFileDlg.InitialDirectory);
			} 
			catch 
			{}
		}

		private void SaveAutoSave()
		{
			try 
			{
				GetRegKey.SetValue(REG_AUTO_SAVE, m_autoSave.ToString());
			} 
			catch 
			{}
		}

		private void SaveExpertMode()
		{
			try 
			{
				GetRegKey.SetValue(REG_EXPERT_MODE, m_expertMode.ToString());
			} 
			catch 
			{}
		}

		private void SaveAutoStepMode()
		{
			try 
			{
				GetRegKey.SetValue(REG_AUTO_STEP_MODE, m_autoStepMode.ToString());
			} 
			catch 
			{}
		}

		/// <summary>
		/// Static, so it can bring forward any top-level window handle, not only this form's.
		/// </summary>
		public static void RestoreWindow(IntPtr hwnd)
		{
			SetForegroundWindow(hwnd);
			ShowWindow(hwnd,1);
		}
		#endregion

		#region Designer generated methods

		/// <summary>
		/// Only the designer's components container is disposed here; the other controls are
		/// disposed as children of the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: a fixed top panel, then a lower panel holding the steps area, event
		/// log and status bar, plus the table styles that map the grid columns by name. It also
		/// wires the form's Closing event to project_Closing and Closed to MainForm_Closed.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonMainForm));
			this.m_imageList = new System.Windows.Forms.ImageList(this.components);
			this.m_openFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.m_saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.m_archiveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.m_restoreFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.m_splitContainer = new System.Windows.Forms.SplitContainer();
			this.m_splitterEventLog = new System.Windows.Forms.Splitter();
			this.m_panelStepsDetails = new System.Windows.Forms.Panel();
			this.m_panelReportFormat = new System.Windows.Forms.Panel();
			this.mlabelReport = new System.Windows.Forms.Label();
			this.m_radioButtonCsv = new System.Windows.Forms.RadioButton();
			this.m_radioButtonExcel = new System.Windows.Forms.RadioButton();
			this.m_gridSteps = new System.Windows.Forms.DataGrid();
			this.m_gridStyleSteps = new System.Windows.Forms.DataGridTableStyle();
			this.m_toolBarSteps = new System.Windows.Forms.ToolBar();
			this.m_toolButtonComplete = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonStepsSeparator1 = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonRunNext = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonRunAll = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonStepsSeparator2 = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonOverride = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonUncheckLast = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonStepsSeparator3 = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonCancel = new System.Windows.Forms.ToolBarButton();
			this.m_splitterStepDetails = new System.Windows.Forms.Splitter();
			this.m_tabStepDetails = new System.Windows.Forms.TabControl();
			this.m_pageDescription = new System.Windows.Forms.TabPage();
			this.m_textDescription = new System.Windows.Forms.RichTextBox();
			this.m_pageParameters = new System.Windows.Forms.TabPage();
			this.m_gridParameters = new System.Windows.Forms.DataGrid();
			this.m_styleForms = new System.Windows.Forms.DataGridTableStyle();
			this.m_colForm = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_styleFields = new System.Windows.Forms.DataGridTableStyle();
			this.m_colFid = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_colField = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_colValue = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_colFilter = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_colFilterMode = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_styleTransaction = new System.Windows.Forms.DataGridTableStyle();
			this.m_splitterSteps = new System.Windows.Forms.Splitter();
			this.m_gridTopics = new System.Windows.Forms.DataGrid();
			this.m_gridStyleTopics = new System.Windows.Forms.DataGridTableStyle();
			this.m_toolBar = new System.Windows.Forms.ToolBar();
			this.m_toolButtonNew = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonOpen = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonSave = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonSeparator4 = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonProperties = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonEventLog = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonSwap = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonSeparator5 = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonCurrentStep = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonSeparator6 = new System.Windows.Forms.ToolBarButton();
			this.m_toolButtonCircuitPacks = new System.Windows.Forms.ToolBarButton();
			this.m_gridEventLog = new System.Windows.Forms.DataGrid();
			this.m_gridStyleEventLog = new System.Windows.Forms.DataGridTableStyle();
			this.m_statusBar = new System.Windows.Forms.StatusBar();
			this.m_panelStatusText = new System.Windows.Forms.StatusBarPanel();
			this.m_panelProgress = new System.Windows.Forms.StatusBarPanel();
			this.m_colStepState = new Galdevia.ProVision.Common.CommonUI.ColourBoolColumn();
			this.m_colAutomated = new Galdevia.ProVision.Common.CommonUI.ColourBoolColumn();
			this.m_colStep = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
			this.m_colTopicState = new Galdevia.ProVision.Common.CommonUI.ColourBoolColumn();
			this.m_colTopic = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
			this.m_colSeverity = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
			this.m_colTime = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
			this.m_colEventLogTopic = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
			this.m_colEventLogStep = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
			this.m_colEventLogDescription = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			this.m_panelStepsDetails.SuspendLayout();
			this.m_panelReportFormat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).BeginInit();
			this.m_tabStepDetails.SuspendLayout();
			this.m_pageDescription.SuspendLayout();
			this.m_pageParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).BeginInit();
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
			this.m_imageList.Images.SetKeyName(24, "");
			this.m_imageList.Images.SetKeyName(25, "");
			this.m_imageList.Images.SetKeyName(26, "");
			this.m_imageList.Images.SetKeyName(27, "");
			this.m_imageList.Images.SetKeyName(28, "");
			this.m_imageList.Images.SetKeyName(29, "");
			this.m_imageList.Images.SetKeyName(30, "");
			this.m_imageList.Images.SetKeyName(31, "");
			this.m_imageList.Images.SetKeyName(32, "MMT cancel.ico");
			// 
			// m_saveFileDlg
			// 
			this.m_saveFileDlg.FileName = "doc1";
			// 
			// m_archiveFileDlg
			// 
			this.m_archiveFileDlg.FileName = "doc1";
			// 
			// m_splitContainer
			// 
			this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.m_splitContainer.IsSplitterFixed = true;
			this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
			this.m_splitContainer.Name = "m_splitContainer";
			this.m_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_splitContainer.Panel1MinSize = 24;
			// 
			// m_splitContainer.Panel2
			// 
			this.m_splitContainer.Panel2.Controls.Add(this.m_splitterEventLog);
			this.m_splitContainer.Panel2.Controls.Add(this.m_panelStepsDetails);
			this.m_splitContainer.Panel2.Controls.Add(this.m_gridEventLog);
			this.m_splitContainer.Panel2.Controls.Add(this.m_statusBar);
			this.m_splitContainer.Size = new System.Drawing.Size(736, 537);
			this.m_splitContainer.SplitterDistance = 26;
			this.m_splitContainer.SplitterWidth = 1;
			this.m_splitContainer.TabIndex = 0;
			// 
			// m_splitterEventLog
			// 
			this.m_splitterEventLog.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_splitterEventLog.Location = new System.Drawing.Point(0, 341);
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
			this.m_panelStepsDetails.Controls.Add(this.m_panelReportFormat);
			this.m_panelStepsDetails.Controls.Add(this.m_gridSteps);
			this.m_panelStepsDetails.Controls.Add(this.m_toolBarSteps);
			this.m_panelStepsDetails.Controls.Add(this.m_splitterStepDetails);
			this.m_panelStepsDetails.Controls.Add(this.m_tabStepDetails);
			this.m_panelStepsDetails.Controls.Add(this.m_splitterSteps);
			this.m_panelStepsDetails.Controls.Add(this.m_gridTopics);
			this.m_panelStepsDetails.Controls.Add(this.m_toolBar);
			this.m_panelStepsDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelStepsDetails.Location = new System.Drawing.Point(0, 0);
			this.m_panelStepsDetails.Name = "m_panelStepsDetails";
			this.m_panelStepsDetails.Size = new System.Drawing.Size(736, 344);
			this.m_panelStepsDetails.TabIndex = 16;
			this.m_panelStepsDetails.Resize += new System.EventHandler(this.m_panelStepDetails_Resize);
			// 
			// m_panelReportFormat
			// 
			this.m_panelReportFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_panelReportFormat.Controls.Add(this.mlabelReport);
			this.m_panelReportFormat.Controls.Add(this.m_radioButtonCsv);
			this.m_panelReportFormat.Controls.Add(this.m_radioButtonExcel);
			this.m_panelReportFormat.Location = new System.Drawing.Point(498, 3);
			this.m_panelReportFormat.Name = "m_panelReportFormat";
			this.m_panelReportFormat.Size = new System.Drawing.Size(238, 23);
			this.m_panelReportFormat.TabIndex = 40;
			// 
			// mlabelReport
			// 
			this.mlabelReport.AutoSize = true;
			this.mlabelReport.Location = new System.Drawing.Point(3, 5);
			this.mlabelReport.Name = "mlabelReport";
			this.mlabelReport.Size = new System.Drawing.Size(89, 13);
			this.mlabelReport.TabIndex = 37;
			this.mlabelReport.Text = "Save Reports as:";
			// 
			// m_radioButtonCsv
			// 
			this.m_radioButtonCsv.AutoSize = true;
			this.m_radioButtonCsv.Location = new System.Drawing.Point(164, 3);
			this.m_radioButtonCsv.Name = "m_radioButtonCsv";
			this.m_radioButtonCsv.Size = new System.Drawing.Size(65, 17);
			this.m_radioButtonCsv.TabIndex = 39;
			this.m_radioButtonCsv.Text = "Text File";
			this.m_radioButtonCsv.UseVisualStyleBackColor = true;
			// 
			// m_radioButtonExcel
			// 
			this.m_radioButtonExcel.AutoSize = true;
			this.m_radioButtonExcel.Checked = true;
			this.m_radioButtonExcel.Location = new System.Drawing.Point(92, 3);
			this.m_radioButtonExcel.Name = "m_radioButtonExcel";
			this.m_radioButtonExcel.Size = new System.Drawing.Size(70, 17);
			this.m_radioButtonExcel.TabIndex = 38;
			this.m_radioButtonExcel.TabStop = true;
			this.m_radioButtonExcel.Text = "Excel File";
			this.m_radioButtonExcel.UseVisualStyleBackColor = true;
			// 
			// m_gridSteps
			// 
			this.m_gridSteps.AllowNavigation = false;
			this.m_gridSteps.AllowSorting = false;
			this.m_gridSteps.BackgroundColor = System.Drawing.SystemColors.Window;
			this.m_gridSteps.CaptionBackColor = System.Drawing.Color.SteelBlue;
			this.m_gridSteps.CaptionText = "Steps";
			this.m_gridSteps.DataMember = "";
			this.m_gridSteps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_gridSteps.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.m_gridSteps.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_gridSteps.Location = new System.Drawing.Point(368, 131);
			this.m_gridSteps.Name = "m_gridSteps";
			this.m_gridSteps.ReadOnly = true;
			this.m_gridSteps.RowHeaderWidth = 30;
			this.m_gridSteps.Size = new System.Drawing.Size(368, 171);
			this.m_gridSteps.TabIndex = 36;
			this.m_gridSteps.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.m_gridStyleSteps});
			this.m_gridSteps.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_grid_MouseUp);
			this.m_gridSteps.Resize += new System.EventHandler(this.m_grid_Resize);
			// 
			// m_gridStyleSteps
			// 
			this.m_gridStyleSteps.DataGrid = this.m_gridSteps;
			this.m_gridStyleSteps.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.m_colStepState,
            this.m_colAutomated,
            this.m_colStep});
			this.m_gridStyleSteps.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_gridStyleSteps.MappingName = "IBindingList";
			this.m_gridStyleSteps.RowHeaderWidth = 30;
			this.m_gridStyleSteps.AllowSorting = false;
			// 
			// m_toolBarSteps
			// 
			this.m_toolBarSteps.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.m_toolBarSteps.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.m_toolButtonComplete,
            this.m_toolButtonStepsSeparator1,
            this.m_toolButtonRunNext,
            this.m_toolButtonRunAll,
            this.m_toolButtonStepsSeparator2,
            this.m_toolButtonOverride,
            this.m_toolButtonUncheckLast,
            this.m_toolButtonStepsSeparator3,
            this.m_toolButtonCancel});
			this.m_toolBarSteps.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_toolBarSteps.DropDownArrows = true;
			this.m_toolBarSteps.ImageList = this.m_imageList;
			this.m_toolBarSteps.Location = new System.Drawing.Point(368, 302);
			this.m_toolBarSteps.Name = "m_toolBarSteps";
			this.m_toolBarSteps.ShowToolTips = true;
			this.m_toolBarSteps.Size = new System.Drawing.Size(368, 42);
			this.m_toolBarSteps.TabIndex = 35;
			this.m_toolBarSteps.Wrappable = false;
			this.m_toolBarSteps.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_toolBarSteps_ButtonClick);
			// 
			// m_toolButtonComplete
			// 
			this.m_toolButtonComplete.Enabled = false;
			this.m_toolButtonComplete.ImageIndex = 2;
			this.m_toolButtonComplete.Name = "m_toolButtonComplete";
			this.m_toolButtonComplete.Text = "Complete";
			this.m_toolButtonComplete.ToolTipText = "Complete manual step";
			// 
			// m_toolButtonStepsSeparator1
			// 
			this.m_toolButtonStepsSeparator1.Name = "m_toolButtonStepsSeparator1";
			this.m_toolButtonStepsSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_toolButtonRunNext
			// 
			this.m_toolButtonRunNext.ImageIndex = 19;
			this.m_toolButtonRunNext.Name = "m_toolButtonRunNext";
			this.m_toolButtonRunNext.Text = "Run Next";
			this.m_toolButtonRunNext.ToolTipText = "Run next automated step only";
			// 
			// m_toolButtonRunAll
			// 
			this.m_toolButtonRunAll.ImageIndex = 18;
			this.m_toolButtonRunAll.Name = "m_toolButtonRunAll";
			this.m_toolButtonRunAll.Text = "Run All";
			this.m_toolButtonRunAll.ToolTipText = "Run  all automated steps within the current topic";
			// 
			// m_toolButtonStepsSeparator2
			// 
			this.m_toolButtonStepsSeparator2.Name = "m_toolButtonStepsSeparator2";
			this.m_toolButtonStepsSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_toolButtonOverride
			// 
			this.m_toolButtonOverride.ImageIndex = 12;
			this.m_toolButtonOverride.Name = "m_toolButtonOverride";
			this.m_toolButtonOverride.Text = "Override";
			this.m_toolButtonOverride.ToolTipText = "Manually override the automated step state to be completed";
			// 
			// m_toolButtonUncheckLast
			// 
			this.m_toolButtonUncheckLast.ImageIndex = 28;
			this.m_toolButtonUncheckLast.Name = "m_toolButtonUncheckLast";
			this.m_toolButtonUncheckLast.Text = "Uncheck Last";
			this.m_toolButtonUncheckLast.ToolTipText = "Uncheck the last completed step (This is not an \'undo\' process!)";
			// 
			// m_toolButtonStepsSeparator3
			// 
			this.m_toolButtonStepsSeparator3.Name = "m_toolButtonStepsSeparator3";
			this.m_toolButtonStepsSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_toolButtonCancel
			// 
			this.m_toolButtonCancel.ImageIndex = 32;
			this.m_toolButtonCancel.Name = "m_toolButtonCancel";
			this.m_toolButtonCancel.Text = "Cancel";
			this.m_toolButtonCancel.ToolTipText = "Cancel the current step";
			this.m_toolButtonCancel.Visible = false;
			// 
			// m_splitterStepDetails
			// 
			this.m_splitterStepDetails.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_splitterStepDetails.Location = new System.Drawing.Point(368, 128);
			this.m_splitterStepDetails.Name = "m_splitterStepDetails";
			this.m_splitterStepDetails.Size = new System.Drawing.Size(368, 3);
			this.m_splitterStepDetails.TabIndex = 34;
			this.m_splitterStepDetails.TabStop = false;
			// 
			// m_tabStepDetails
			// 
			this.m_tabStepDetails.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.m_tabStepDetails.Controls.Add(this.m_pageDescription);
			this.m_tabStepDetails.Controls.Add(this.m_pageParameters);
			this.m_tabStepDetails.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_tabStepDetails.ImageList = this.m_imageList;
			this.m_tabStepDetails.ItemSize = new System.Drawing.Size(87, 22);
			this.m_tabStepDetails.Location = new System.Drawing.Point(368, 28);
			this.m_tabStepDetails.Name = "m_tabStepDetails";
			this.m_tabStepDetails.SelectedIndex = 0;
			this.m_tabStepDetails.ShowToolTips = true;
			this.m_tabStepDetails.Size = new System.Drawing.Size(368, 100);
			this.m_tabStepDetails.TabIndex = 33;
			// 
			// m_pageDescription
			// 
			this.m_pageDescription.Controls.Add(this.m_textDescription);
			this.m_pageDescription.ImageIndex = 14;
			this.m_pageDescription.Location = new System.Drawing.Point(4, 26);
			this.m_pageDescription.Name = "m_pageDescription";
			this.m_pageDescription.Size = new System.Drawing.Size(360, 70);
			this.m_pageDescription.TabIndex = 0;
			this.m_pageDescription.Text = "Description";
			this.m_pageDescription.UseVisualStyleBackColor = true;
			// 
			// m_textDescription
			// 
			this.m_textDescription.BackColor = System.Drawing.Color.PapayaWhip;
			this.m_textDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_textDescription.Location = new System.Drawing.Point(0, 0);
			this.m_textDescription.Name = "m_textDescription";
			this.m_textDescription.ReadOnly = true;
			this.m_textDescription.Size = new System.Drawing.Size(360, 70);
			this.m_textDescription.TabIndex = 0;
			this.m_textDescription.Text = "";
			// 
			// m_pageParameters
			// 
			this.m_pageParameters.Controls.Add(this.m_gridParameters);
			this.m_pageParameters.ImageIndex = 16;
			this.m_pageParameters.Location = new System.Drawing.Point(4, 26);
			this.m_pageParameters.Name = "m_pageParameters";
			this.m_pageParameters.Size = new System.Drawing.Size(360, 70);
			this.m_pageParameters.TabIndex = 1;
			this.m_pageParameters.Text = "Parameters";
			this.m_pageParameters.UseVisualStyleBackColor = true;
			this.m_pageParameters.Visible = false;
			// 
			// m_gridParameters
			// 
			this.m_gridParameters.AlternatingBackColor = System.Drawing.Color.Azure;
			this.m_gridParameters.BackColor = System.Drawing.Color.Azure;
			this.m_gridParameters.BackgroundColor = System.Drawing.Color.Azure;
			this.m_gridParameters.CaptionBackColor = System.Drawing.Color.SkyBlue;
			this.m_gridParameters.CaptionForeColor = System.Drawing.Color.Navy;
			this.m_gridParameters.CaptionText = "Parameters";
			this.m_gridParameters.DataMember = "";
			this.m_gridParameters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_gridParameters.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_gridParameters.Location = new System.Drawing.Point(0, 0);
			this.m_gridParameters.Name = "m_gridParameters";
			this.m_gridParameters.ReadOnly = true;
			this.m_gridParameters.RowHeaderWidth = 30;
			this.m_gridParameters.Size = new System.Drawing.Size(360, 70);
			this.m_gridParameters.TabIndex = 0;
			// Mono refuses two table styles with one (empty) mapping name, so the names are set before adding.
			this.m_styleForms.MappingName = "FormParameters";
			this.m_styleFields.MappingName = "Fields";
			this.m_gridParameters.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.m_styleForms,
            this.m_styleFields,
            this.m_styleTransaction});
			this.m_gridParameters.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_grid_MouseUp);
			this.m_gridParameters.Resize += new System.EventHandler(this.m_grid_Resize);
			// 
			// m_styleForms
			// 
			this.m_styleForms.AlternatingBackColor = System.Drawing.Color.Azure;
			this.m_styleForms.BackColor = System.Drawing.Color.Azure;
			this.m_styleForms.DataGrid = this.m_gridParameters;
			this.m_styleForms.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.m_colForm});
			this.m_styleForms.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_styleForms.MappingName = "FormParameters";
			this.m_styleForms.ReadOnly = true;
			this.m_styleForms.RowHeaderWidth = 30;
			// 
			// m_colForm
			// 
			this.m_colForm.Format = "";
			this.m_colForm.FormatInfo = null;
			this.m_colForm.HeaderText = "Form";
			this.m_colForm.MappingName = "Form";
			this.m_colForm.ReadOnly = true;
			this.m_colForm.Width = 200;
			// 
			// m_styleFields
			// 
			this.m_styleFields.AlternatingBackColor = System.Drawing.Color.Azure;
			this.m_styleFields.BackColor = System.Drawing.Color.Azure;
			this.m_styleFields.DataGrid = this.m_gridParameters;
			this.m_styleFields.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.m_colFid,
            this.m_colField,
            this.m_colValue,
            this.m_colFilter,
            this.m_colFilterMode});
			this.m_styleFields.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_styleFields.MappingName = "Fields";
			this.m_styleFields.ReadOnly = true;
			this.m_styleFields.RowHeaderWidth = 30;
			// 
			// m_colFid
			// 
			this.m_colFid.Format = "";
			this.m_colFid.FormatInfo = null;
			this.m_colFid.HeaderText = "Fid";
			this.m_colFid.ReadOnly = true;
			this.m_colFid.Width = 75;
			// 
			// m_colField
			// 
			this.m_colField.Format = "";
			this.m_colField.FormatInfo = null;
			this.m_colField.HeaderText = "Field Name";
			this.m_colField.ReadOnly = true;
			this.m_colField.Width = 75;
			// 
			// m_colValue
			// 
			this.m_colValue.Format = "";
			this.m_colValue.FormatInfo = null;
			this.m_colValue.HeaderText = "Value";
			this.m_colValue.ReadOnly = true;
			this.m_colValue.Width = 75;
			// 
			// m_colFilter
			// 
			this.m_colFilter.Format = "";
			this.m_colFilter.FormatInfo = null;
			this.m_colFilter.HeaderText = "Filter";
			this.m_colFilter.ReadOnly = true;
			this.m_colFilter.Width = 75;
			// 
			// m_colFilterMode
			// 
			this.m_colFilterMode.Format = "";
			this.m_colFilterMode.FormatInfo = null;
			this.m_colFilterMode.HeaderText = "Filter Mode";
			this.m_colFilterMode.ReadOnly = true;
			this.m_colFilterMode.Width = 75;
			// 
			// m_styleTransaction
			// 
			this.m_styleTransaction.DataGrid = this.m_gridParameters;
			this.m_styleTransaction.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// m_splitterSteps
			// 
			this.m_splitterSteps.Location = new System.Drawing.Point(365, 28);
			this.m_splitterSteps.Name = "m_splitterSteps";
			this.m_splitterSteps.Size = new System.Drawing.Size(3, 316);
			this.m_splitterSteps.TabIndex = 32;
			this.m_splitterSteps.TabStop = false;
			// 
			// m_gridTopics
			// 
			this.m_gridTopics.AllowNavigation = false;
			this.m_gridTopics.AllowSorting = false;
			this.m_gridTopics.BackgroundColor = System.Drawing.SystemColors.Window;
			this.m_gridTopics.CaptionBackColor = System.Drawing.Color.SteelBlue;
			this.m_gridTopics.CaptionText = "Topics";
			this.m_gridTopics.DataMember = "";
			this.m_gridTopics.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_gridTopics.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.m_gridTopics.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_gridTopics.Location = new System.Drawing.Point(0, 28);
			this.m_gridTopics.Name = "m_gridTopics";
			this.m_gridTopics.ReadOnly = true;
			this.m_gridTopics.RowHeaderWidth = 30;
			this.m_gridTopics.Size = new System.Drawing.Size(365, 316);
			this.m_gridTopics.TabIndex = 30;
			this.m_gridTopics.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.m_gridStyleTopics});
			this.m_gridTopics.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_grid_MouseUp);
			this.m_gridTopics.Resize += new System.EventHandler(this.m_grid_Resize);
			// 
			// m_gridStyleTopics
			// 
			this.m_gridStyleTopics.DataGrid = this.m_gridTopics;
			this.m_gridStyleTopics.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.m_colTopicState,
            this.m_colTopic});
			this.m_gridStyleTopics.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_gridStyleTopics.MappingName = "Topics";
			this.m_gridStyleTopics.ReadOnly = true;
			this.m_gridStyleTopics.RowHeaderWidth = 30;
			this.m_gridStyleTopics.AllowSorting = false;
			// 
			// m_toolBar
			// 
			this.m_toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.m_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.m_toolButtonNew,
            this.m_toolButtonOpen,
            this.m_toolButtonSave,
            this.m_toolButtonSeparator4,
            this.m_toolButtonProperties,
            this.m_toolButtonEventLog,
            this.m_toolButtonSwap,
            this.m_toolButtonSeparator5,
            this.m_toolButtonCurrentStep,
            this.m_toolButtonSeparator6,
            this.m_toolButtonCircuitPacks});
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
			this.m_toolButtonNew.ImageIndex = 9;
			this.m_toolButtonNew.Name = "m_toolButtonNew";
			this.m_toolButtonNew.ToolTipText = "Create a new migration project";
			// 
			// m_toolButtonOpen
			// 
			this.m_toolButtonOpen.ImageIndex = 11;
			this.m_toolButtonOpen.Name = "m_toolButtonOpen";
			this.m_toolButtonOpen.ToolTipText = "Open an existing migration project";
			// 
			// m_toolButtonSave
			// 
			this.m_toolButtonSave.Enabled = false;
			this.m_toolButtonSave.ImageIndex = 21;
			this.m_toolButtonSave.Name = "m_toolButtonSave";
			this.m_toolButtonSave.ToolTipText = "Save the migration project";
			// 
			// m_toolButtonSeparator4
			// 
			this.m_toolButtonSeparator4.Name = "m_toolButtonSeparator4";
			this.m_toolButtonSeparator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_toolButtonProperties
			// 
			this.m_toolButtonProperties.Enabled = false;
			this.m_toolButtonProperties.ImageIndex = 16;
			this.m_toolButtonProperties.Name = "m_toolButtonProperties";
			this.m_toolButtonProperties.ToolTipText = "Show and edit project properties";
			// 
			// m_toolButtonEventLog
			// 
			this.m_toolButtonEventLog.ImageIndex = 6;
			this.m_toolButtonEventLog.Name = "m_toolButtonEventLog";
			this.m_toolButtonEventLog.Pushed = true;
			this.m_toolButtonEventLog.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.m_toolButtonEventLog.ToolTipText = "Show/hide event log viewer";
			// 
			// m_toolButtonSwap
			// 
			this.m_toolButtonSwap.ImageIndex = 29;
			this.m_toolButtonSwap.Name = "m_toolButtonSwap";
			this.m_toolButtonSwap.ToolTipText = "Swap Topics and Steps windows";
			// 
			// m_toolButtonSeparator5
			// 
			this.m_toolButtonSeparator5.Name = "m_toolButtonSeparator5";
			this.m_toolButtonSeparator5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_toolButtonCurrentStep
			// 
			this.m_toolButtonCurrentStep.Enabled = false;
			this.m_toolButtonCurrentStep.ImageIndex = 20;
			this.m_toolButtonCurrentStep.Name = "m_toolButtonCurrentStep";
			this.m_toolButtonCurrentStep.ToolTipText = "Go to the current step";
			// 
			// m_toolButtonSeparator6
			// 
			this.m_toolButtonSeparator6.Name = "m_toolButtonSeparator6";
			this.m_toolButtonSeparator6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_toolButtonCircuitPacks
			// 
			this.m_toolButtonCircuitPacks.Enabled = false;
			this.m_toolButtonCircuitPacks.ImageIndex = 1;
			this.m_toolButtonCircuitPacks.Name = "m_toolButtonCircuitPacks";
			this.m_toolButtonCircuitPacks.ToolTipText = "Circuit Pack old slot/new slot pairs";
			// 
			// m_gridEventLog
			// 
			this.m_gridEventLog.BackgroundColor = System.Drawing.SystemColors.Window;
			this.m_gridEventLog.CaptionBackColor = System.Drawing.Color.PowderBlue;
			this.m_gridEventLog.CaptionForeColor = System.Drawing.SystemColors.Highlight;
			this.m_gridEventLog.CaptionText = "Event Log";
			this.m_gridEventLog.DataMember = "";
			this.m_gridEventLog.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_gridEventLog.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.m_gridEventLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_gridEventLog.Location = new System.Drawing.Point(0, 344);
			this.m_gridEventLog.Name = "m_gridEventLog";
			this.m_gridEventLog.ReadOnly = true;
			this.m_gridEventLog.RowHeaderWidth = 30;
			this.m_gridEventLog.Size = new System.Drawing.Size(736, 144);
			this.m_gridEventLog.TabIndex = 15;
			this.m_gridEventLog.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.m_gridStyleEventLog});
			this.m_gridEventLog.VisibleChanged += new System.EventHandler(this.m_gridEventLog_VisibleChanged);
			// 
			// m_gridStyleEventLog
			// 
			this.m_gridStyleEventLog.DataGrid = this.m_gridEventLog;
			this.m_gridStyleEventLog.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.m_colSeverity,
            this.m_colTime,
            this.m_colEventLogTopic,
            this.m_colEventLogStep,
            this.m_colEventLogDescription});
			this.m_gridStyleEventLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_gridStyleEventLog.MappingName = "EventLog";
			this.m_gridStyleEventLog.ReadOnly = true;
			this.m_gridStyleEventLog.RowHeaderWidth = 30;
			this.m_gridStyleEventLog.AllowSorting = false;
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
			// m_colStepState
			// 
			this.m_colStepState.HeaderText = "State";
			this.m_colStepState.MappingName = "State";
			this.m_colStepState.NullValue = "False";
			this.m_colStepState.Width = 40;
			this.m_colStepState.PaintCell += new Galdevia.ProVision.Common.CommonUI.PaintCellEventHandler(this.m_colStep_PaintCell);
			// 
			// m_colAutomated
			// 
			this.m_colAutomated.HeaderText = "Auto";
			this.m_colAutomated.MappingName = "Automated";
			this.m_colAutomated.NullValue = "False";
			this.m_colAutomated.Width = 40;
			this.m_colAutomated.PaintCell += new Galdevia.ProVision.Common.CommonUI.PaintCellEventHandler(this.m_colStep_PaintCell);
			// 
			// m_colStep
			// 
			this.m_colStep.Format = "";
			this.m_colStep.FormatInfo = null;
			this.m_colStep.HeaderText = "Step";
			this.m_colStep.MappingName = "Step";
			this.m_colStep.Width = 600;
			this.m_colStep.PaintCell += new Galdevia.ProVision.Common.CommonUI.PaintCellEventHandler(this.m_colStep_PaintCell);
			// 
			// m_colTopicState
			// 
			this.m_colTopicState.HeaderText = "State";
			this.m_colTopicState.MappingName = "State";
			this.m_colTopicState.NullValue = "False";
			this.m_colTopicState.ReadOnly = true;
			this.m_colTopicState.Width = 40;
			this.m_colTopicState.PaintCell += new Galdevia.ProVision.Common.CommonUI.PaintCellEventHandler(this.m_colTopic_PaintCell);
			// 
			// m_colTopic
			// 
			this.m_colTopic.Format = "";
			this.m_colTopic.FormatInfo = null;
			this.m_colTopic.HeaderText = "Topic";
			this.m_colTopic.MappingName = "Topic";
			this.m_colTopic.ReadOnly = true;
			this.m_colTopic.Width = 600;
			this.m_colTopic.PaintCell += new Galdevia.ProVision.Common.CommonUI.PaintCellEventHandler(this.m_colTopic_PaintCell);
			// 
			// m_colSeverity
			// 
			this.m_colSeverity.Format = "";
			this.m_colSeverity.FormatInfo = null;
			this.m_colSeverity.HeaderText = "Severity";
			this.m_colSeverity.MappingName = "Severity";
			this.m_colSeverity.ReadOnly = true;
			this.m_colSeverity.Width = 65;
			this.m_colSeverity.PaintCell += new Galdevia.ProVision.Common.CommonUI.PaintCellEventHandler(this.m_colEventLog_PaintCell);
			// 
			// m_colTime
			// 
			this.m_colTime.Format = "";
			this.m_colTime.FormatInfo = null;
			this.m_colTime.HeaderText = "Time";
			this.m_colTime.MappingName = "Time";
			this.m_colTime.ReadOnly = true;
			this.m_colTime.Width = 120;
			// 
			// m_colEventLogTopic
			// 
			this.m_colEventLogTopic.Format = "";
			this.m_colEventLogTopic.FormatInfo = null;
			this.m_colEventLogTopic.HeaderText = "Topic";
			this.m_colEventLogTopic.MappingName = "Topic";
			this.m_colEventLogTopic.ReadOnly = true;
			this.m_colEventLogTopic.Width = 120;
			// 
			// m_colEventLogStep
			// 
			this.m_colEventLogStep.Format = "";
			this.m_colEventLogStep.FormatInfo = null;
			this.m_colEventLogStep.HeaderText = "Step";
			this.m_colEventLogStep.MappingName = "Step";
			this.m_colEventLogStep.Width = 150;
			// 
			// m_colEventLogDescription
			// 
			this.m_colEventLogDescription.Format = "";
			this.m_colEventLogDescription.FormatInfo = null;
			this.m_colEventLogDescription.HeaderText = "Description";
			this.m_colEventLogDescription.MappingName = "Description";
			this.m_colEventLogDescription.ReadOnly = true;
			this.m_colEventLogDescription.Width = 1800;
			// 
			// CommonMainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(736, 537);
			this.Controls.Add(this.m_splitContainer);
			this.Name = "CommonMainForm";
			this.Text = "CommonMainForm";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.project_Closing);
			this.Closed += new System.EventHandler(this.MainForm_Closed);
			this.m_splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
			this.m_splitContainer.ResumeLayout(false);
			this.m_panelStepsDetails.ResumeLayout(false);
			this.m_panelStepsDetails.PerformLayout();
			this.m_panelReportFormat.ResumeLayout(false);
			this.m_panelReportFormat.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).EndInit();
			this.m_tabStepDetails.ResumeLayout(false);
			this.m_pageDescription.ResumeLayout(false);
			this.m_pageParameters.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_panelProgress)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
