/*
 * Adapts the shared main form to SMT projects. It sets up the step-parameter grid styles, colours
 * event log, topic and step cells by severity and progress, and moves the grid selection to the
 * project's current step. Painting and navigation read the current step by casting m_project to
 * SMTProject, so m_project must hold an SMTProject before the grids paint. Loading runs the base
 * load and then reads the detailed event log, and closing saves it. Report requests become Excel
 * reports, and saved workbooks can be reopened in Excel through COM.
 */
using System;
using Galdevia.ProVision.Common.CommonData;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Model;
using Galdevia.ProVision.SMT.Data;
using System.Reflection;
using System.Runtime.InteropServices;
namespace Galdevia.ProVision.SMT.UI
{
	public partial class SMTCommonMainForm : CommonMainForm
	{
		protected const string SUMMARY_FILTER = "Summary = 'true'";
		protected const string REG_DETAIL_LOG = "DetailedEventLog";
		protected const string DETAIL_EVENT_LOG = "Detail Event Log";
		protected const string SUMMARY_EVENT_LOG = "Summary Event Log";

		protected SMTProjectDataset m_projectDataset;
		private System.ComponentModel.IContainer components;

		public SMTCommonMainForm()
			: base()
		{
			InitializeComponent();
			m_panelReportFormat.Visible = false;
		}

		/// <summary>
		/// Each MappingName must equal a table or column name in the bound data, or that style or
		/// column is not applied; the columns are identified by MappingName, since their field
		/// names do not follow their header text.
		/// </summary>
		protected void InitStepParamComponents()
		{
			//  m_styleForms
			m_styleForms.AlternatingBackColor = Color.Ivory;
			m_styleForms.BackColor = System.Drawing.Color.Ivory;
			m_styleForms.MappingName = "StepParameters";
			//  m_colForms
			m_colForm.MappingName = "FormName";
			//  m_styleFields
			m_styleFields.AlternatingBackColor = System.Drawing.Color.Ivory;
			m_styleFields.BackColor = System.Drawing.Color.Ivory;
			m_styleFields.MappingName = "StepFields";
			//  m_colFid
			m_colFid.HeaderText = "Name";
			m_colFid.MappingName = "Name";
			//  m_colField
			m_colField.HeaderText = "Filter";
			m_colField.MappingName = "Filter";
			//  m_colValue
			m_colValue.HeaderText = "Filter Mode";
			m_colValue.MappingName = "FilterMode";
			//  m_colFilter
			m_colFilter.HeaderText = "Value";
			m_colFilter.MappingName = "Value";
			// m_colFilterMode
			m_colFilterMode.HeaderText = "Value Mode";
			m_colFilterMode.MappingName = "ValueMode";
			//  m_styleTransaction
			m_styleTransaction.AlternatingBackColor = Color.Ivory;
			m_styleTransaction.BackColor = System.Drawing.Color.Ivory;
		}

		/// <summary>
		/// Yields the step row at the steps binding source's current position, or null when
		/// StepsPosition is negative, when Current is not a DataRowView, or when its row is not a
		/// StepsRow.
		/// </summary>
		protected SMTDataset.StepsRow m_selectedStep
		{
			get
			{
				if (StepsPosition >= 0)
				{
					DataRowView drv = this.m_gridStepsBindingSource.Current as DataRowView;
					//--------
					// The following is necessary to ensure the returned row is of Steps type
					//--------
					if (drv != null)
						return drv.Row as SMTDataset.StepsRow;
					else
						return null;
				}
				else
					return null;
			}
		}
		protected override bool m_isCurrentStep
		{
			get
			{
				// Rows are compared by reference, so this is true only when the selected row is
				// the very row the project returns as its current step.
				return m_selectedStep != null && m_selectedStep == ((SMTProject)m_project).GetCurrentStep;
			}
		}

		/// <summary>
		/// Compares the Severity text with enum names: CriticalError gives white on red, Warning
		/// gives black on yellow, Error gives white on orange, and any other value gives black on
		/// white.
		/// </summary>
		protected override void m_colEventLog_PaintCell(object sender, PaintCellEventArgs e)
		{
			SMTDataset.EventLogRow row = (SMTDataset.EventLogRow)e.Row;
			if (row.Severity == Severity.CriticalError.ToString())
			{
				e.ForeBrush = Brushes.White;
				e.BackBrush = Brushes.Red;
			}
			else if (row.Severity == Severity.Warning.ToString())
			{
				e.ForeBrush = Brushes.Black;
				e.BackBrush = Brushes.Yellow;
			}
			else if (row.Severity == Severity.Error.ToString())
			{
				e.ForeBrush = Brushes.White;
				e.BackBrush = Brushes.Orange;
			}
			else
			{
				e.ForeBrush = Brushes.Black;
				e.BackBrush = Brushes.White;
			}
		}

		protected override void m_colTopic_PaintCell(object sender, Galdevia.ProVision.Common.CommonUI.PaintCellEventArgs e)
		{
			SMTDataset.TopicsRow row = (SMTDataset.TopicsRow)e.Row;
			// A completed topic keeps the completed brush even when it holds the current step;
			// only unfinished topics are compared with the current step's topic.
			if (row.State == true)
			{
				e.BackBrush = BRUSH_COMPLETED;
			}
			else
			{
				if ((row == ((SMTProject)m_project).GetCurrentStep.TopicsRow))
				{
					e.BackBrush = BRUSH_CURRENT;
				}
				else
				{
					e.BackBrush = Brushes.White;
				}
			}

			// Blue text marks the topic of the selected step; this reads m_selectedStep.TopicsRow
			// only when a step is selected, otherwise the topic text stays black.
			if (m_selectedStep != null && row == m_selectedStep.TopicsRow)
			{
				e.ForeBrush = Brushes.Blue;
			}
			else
			{
				e.ForeBrush = Brushes.Black;
			}
		}

		protected override void m_colStep_PaintCell(object sender, Galdevia.ProVision.Common.CommonUI.PaintCellEventArgs e)
		{
			SMTDataset.StepsRow row = (SMTDataset.StepsRow)e.Row;
			if (row.State == true)
			{
				e.BackBrush = BRUSH_COMPLETED;
			}
			else
			{
				if (row == ((SMTProject)m_project).GetCurrentStep)
				{
					e.BackBrush = BRUSH_CURRENT;
				}
				else
				{
					e.BackBrush = Brushes.White;
				}
			}

			// The step grid uses the same colour scheme, except that it compares rows directly,
			// with no topic lookup.
			if (row == this.m_selectedStep)
			{
				e.ForeBrush = Brushes.Blue;
			}
			else
			{
				e.ForeBrush = Brushes.Black;
			}
		}

		protected void SMTMainForm_Load(object sender, System.EventArgs e)
		{
			// The base load runs first, and the detailed event log is read only after it.
			MainForm_Load(sender, e);

			// Load DetailEventLog
			LoadDetailEventLog();
		}

		protected void SMTMainForm_Closed(object sender, System.EventArgs e)
		{
			SaveDetailEventLog();
		}

		protected override void GoToCurrentStep()
		{
			// The topic grid is positioned before the step grid, and the step search then scans
			// whatever the steps binding source lists after that change. If no row matches in
			// either loop, that position stays unchanged.
			if (!m_isCurrentStep && !m_project.IsComplete)
			{
				// find current topic
				for (int i = 0; i < m_gridTopicsBindingSource.Count; i++)
				{
					if (((DataRowView)m_gridTopicsBindingSource.List[i]).Row == ((SMTProject)m_project).GetCurrentStep.TopicsRow)
					{
						TopicsPosition = i;
						break;
					}
				}

				// find current step
				for (int i = 0; i < m_gridStepsBindingSource.Count; i++)
				{
					if (((DataRowView)m_gridStepsBindingSource.List[i]).Row == ((SMTProject)m_project).GetCurrentStep)
					{
						this.StepsPosition = i;
						break;
					}
				}
			}
			else
			{
				this.UpdateStepControls();
			}
		}

		protected void m_mainMergeViewCP_Click(object sender, System.EventArgs e)
		{
			ViewEstimateReportForm view;
			try
			{
				// Any exception from building or showing the estimate view is shown by
				// DisplayError rather than passed on.
				view = new ViewEstimateReportForm(((SMTProject)m_project));
				view.ShowDialog();
			}
			catch (Exception exp)
			{
				WindowHelper.DisplayError(exp.Message);
			}
		}

		protected void OpenExcelFile(string reportSubDir)
		{
			string reportDir = this.ReportDirectory(reportSubDir);

			OpenFileDialog dialog = new OpenFileDialog();
			dialog.InitialDirectory = reportDir;
			dialog.Filter = "Excel WorkBook Files (*.xls)|*.xls";

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// OpenFileDialog.FileName is already a full path, and Path.Combine returns the
				// second argument when it is rooted, so this yields the chosen file itself.
				string xlsFilePath = Path.Combine(reportDir, dialog.FileName);
				// The file name plus 14 Type.Missing values fill Workbooks.Open's positional
				// parameters, leaving every optional one at its default.
				object[] args1 = { xlsFilePath,
									 Type.Missing, Type.Missing, Type.Missing, Type.Missing,
									 Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
									 Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing };

				// Excel is started through COM by its ProgID and driven by reflection, so no Excel
				// interop assembly is referenced at build time.
				object xlApp = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application");
				object workbooks = xlApp.GetType().InvokeMember("Workbooks", System.Reflection.BindingFlags.GetProperty, null, xlApp, null);
				object workbook1 = workbooks.GetType().InvokeMember("Open", System.Reflection.BindingFlags.InvokeMethod, null, workbooks, args1);
				object[] args2 = { true };
				// Excel is made visible before the opened workbook is activated.
				xlApp.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, xlApp, args2);
				workbook1.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, workbook1, null);
			}
		}

		protected override void project_Report(object sender, Galdevia.ProVision.Common.CommonModel.ReportEventArgs e)
		{
			ExcelReport report = null;

			// Only the exact type "Merge Report" gets the multi-page report; every other type gets
			// a single ExcelReport built from the same name, save flag and project.
			if (e.Report.ReportType == "Merge Report")
			{
				report = new MultiPagesExcelReport(e.Report.ReportName, e.SaveReport, (SMTProject)m_project);
			}
			else
			{
				report = new ExcelReport(e.Report.ReportName, e.SaveReport, (SMTProject)m_project);
			}
			report.DisplayReport();
		}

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

		#region Designer methods

		/// <summary>
		/// Layout stays suspended while the image list is loaded from resources and each of its 32
		/// images gets an empty key; layout then resumes, with the event log toolbar button
		/// pressed.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
			  new System.ComponentModel.ComponentResourceManager(typeof(SMTCommonMainForm));
			m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).BeginInit();
			this.SuspendLayout();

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
			// SMTCommonMainForm
			// 
			this.ClientSize = new System.Drawing.Size(736, 537);
			this.Name = "SMTCommonMainForm";
			m_splitContainer.Panel2.ResumeLayout(false);
			this.m_splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
