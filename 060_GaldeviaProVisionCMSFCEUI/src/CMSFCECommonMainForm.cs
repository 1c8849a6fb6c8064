/*
 * Extends the common main form with CMS-FCE behaviour: colouring of topic, step and event-log
 * cells, moving the grids to the current step, report output and opening report files. On load it
 * runs the base MainForm_Load and then loads the detailed event log, and on close it saves that
 * log. The selected step comes from the steps binding source position. It is compared by reference
 * with the project's current step to pick cell colours and to decide whether GoToCurrentStep must
 * move the grids. m_project is cast to CMSFCEProject throughout, so the form needs a project of
 * that type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Excel = Microsoft.Office.Interop.Excel;
namespace Galdevia.ProVision.CMSFCE.UI
{
	public partial class CMSFCECommonMainForm : CommonMainForm
	{
		protected CMSFCEProjectDataset m_projectDataset;
		/// <summary>
		/// DataView row-filter expression that keeps rows whose Summary column holds 'true'.
		/// </summary>
		protected const string SUMMARY_FILTER = "Summary = 'true'";
		protected const string REG_DETAIL_LOG = "DetailedEventLog";
		protected const string DETAIL_EVENT_LOG = "Detail Event Log";
		protected const string SUMMARY_EVENT_LOG = "Summary Event Log";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public CMSFCECommonMainForm()
		{
			// Designer setup runs first so the base toolbar button exists before it is hidden.
			InitializeComponent();
			m_toolButtonProperties.Visible = false;

		}


		/// <summary>
		/// Binds the grid table styles to their tables through MappingName (StepParameters,
		/// StepFields) and each column style to a data column; a style whose MappingName matches no
		/// table is not applied.
		/// </summary>
		protected void InitStepParamComponents()
		{
			m_styleForms.AlternatingBackColor = Color.Ivory;
			m_styleForms.BackColor = Color.Ivory;
			m_styleForms.MappingName = "StepParameters";

			//m_colForm
			m_colForm.MappingName = "FormName";

			m_styleFields.AlternatingBackColor = Color.Ivory;
			m_styleFields.BackColor = Color.Ivory;
			m_styleFields.MappingName = "StepFields";

			// m_colFid
			m_colFid.HeaderText = "Name";
			// What a column shows is set by HeaderText and MappingName, not by its field name:
			// m_colValue shows FilterMode and m_colFilter shows Value.
			m_colFid.MappingName = "Name";

			// m_colField
			m_colField.HeaderText = "Filter";
			m_colField.MappingName = "Filter";

			// m_colValue
			m_colValue.HeaderText = "Filter Mode";
			m_colValue.MappingName = "FilterMode";

			// m_colFilter
			m_colFilter.HeaderText = "Value";
			m_colFilter.MappingName = "Value";

			// m_colFilterMode
			m_colFilterMode.HeaderText = "Value Mode";
			m_colFilterMode.MappingName = "ValueMode";

			m_styleTransaction.AlternatingBackColor = Color.Ivory;
			m_styleTransaction.BackColor = Color.Ivory;
		}




		#region Implementation



		/// <summary>
		/// Returns null when StepsPosition is negative (no row) or the current item is not a
		/// DataRowView; the 'as' cast also yields null if the row is not a StepsRow.
		/// </summary>
		protected CMSFCEDataset.StepsRow m_selectedStep
		{
			get
			{
				if ((StepsPosition >= 0) && (m_gridStepsBindingSource.Current is DataRowView view))
				{
					return view.Row as CMSFCEDataset.StepsRow;
				}
				else
					return null;
			}
		}

		protected override bool m_isCurrentStep
		{
			// Reference equality of row objects, so a copy of the same data does not count as the
			// current step.
			get { return m_selectedStep != null && m_selectedStep == ((CMSFCEProject)m_project).GetCurrentStep; }
		}


		/// <summary>
		/// Severity is stored as the enum name, so it is matched against ToString(); any other
		/// value, including an empty one, draws black on white.
		/// </summary>
		protected override void m_colEventLog_PaintCell(object sender, PaintCellEventArgs e)
		{
			CMSFCEDataset.EventLogRow r = (CMSFCEDataset.EventLogRow)e.Row;
			if (r.Severity == Severity.Error.ToString())
			{
				e.ForeBrush = Brushes.White;
				e.BackBrush = Brushes.Red;
			}
			else if (r.Severity == Severity.Warning.ToString())
			{
				e.ForeBrush = Brushes.Black;
				e.BackBrush = Brushes.Yellow;
			}
			else if (r.Severity == Severity.Info.ToString())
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

		#region Event Handlers/Callbacks


		/// <summary>
		/// Completed state takes priority over current, so a completed topic that holds the current
		/// step still paints as completed.
		/// </summary>
		protected override void m_colTopic_PaintCell(object sender, PaintCellEventArgs e)
		{
			CMSFCEDataset.TopicsRow topicRow = (CMSFCEDataset.TopicsRow)e.Row;
			if (topicRow.State)
			{
				e.BackBrush = BRUSH_COMPLETED;
			}
			else if (topicRow == ((CMSFCEProject)m_project).GetCurrentStep.TopicsRow)
			{
				e.BackBrush = BRUSH_CURRENT;
			}
			else
				e.BackBrush = Brushes.White;


			// Text turns blue for the topic that owns the selected step, so the user can see which
			// topic the step grid belongs to.
			e.ForeBrush = (m_selectedStep != null && topicRow == m_selectedStep.TopicsRow) ? Brushes.Blue : Brushes.Black;
		}

		/// <summary>
		/// Same priority as topics: completed, then current, then white; blue text marks the
		/// selected step.
		/// </summary>
		protected override void m_colStep_PaintCell(object sender, PaintCellEventArgs e)
		{
			CMSFCEDataset.StepsRow stepRow = (CMSFCEDataset.StepsRow)e.Row;
			if (stepRow.State)
			{
				e.BackBrush = BRUSH_COMPLETED;
			}
			else if (stepRow == ((CMSFCEProject)m_project).GetCurrentStep)
			{
				e.BackBrush = BRUSH_CURRENT;
			}
			else
				e.BackBrush = Brushes.White;

			e.ForeBrush = (stepRow == m_selectedStep) ? Brushes.Blue : Brushes.Black;
		}


		protected void CMSFCEMainForm_Load(object sender, EventArgs e)
		{
			// Base loading runs first, so the detail log is loaded only after the shared form
			// setup.
			MainForm_Load(sender, e);
			LoadDetailEventLog();
		}

		protected void CMSFCEMainForm_Closed(object sender, EventArgs e)
		{
			SaveDetailEventLog();
		}

		/// <summary>
		/// This handler and CMSFCECommonMainForm_FormClosed are the ones wired to Load and
		/// FormClosed in InitializeComponent.
		/// </summary>
		private void CMSFCECommonMainForm_Load(object sender, EventArgs e)
		{
			MainForm_Load(sender, e);
			LoadDetailEventLog();
		}

		private void CMSFCECommonMainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			SaveDetailEventLog();
		}
		#endregion

		protected override void GoToCurrentStep()
		{
			// Grids are moved only when another step is selected and the project is unfinished;
			// otherwise the step controls are just refreshed.
			if (!m_isCurrentStep && !m_project.IsComplete)
			{

				// set position into grids
				for (int i = 0; i < m_gridTopicsBindingSource.Count; i++)
				{
					// Linear search by row reference that stops at the first match; if no row
					// matches, the position stays unchanged.
					if (((DataRowView)m_gridTopicsBindingSource.List[i]).Row ==
							((CMSFCEProject)m_project).GetCurrentStep.TopicsRow)
					{
						TopicsPosition = i;
						break;
					}
				}
				for (int i = 0; i < m_gridStepsBindingSource.Count; i++)
				{
					if (((DataRowView)m_gridStepsBindingSource.List[i]).Row ==
							((CMSFCEProject)m_project).GetCurrentStep)
					{
						StepsPosition = i;
						break;
					}
				}
			}
			else
				UpdateStepControls();
		}

		protected void m_mainMergeViewCP_Click(object sender, EventArgs e)
		{
			// Any failure while building or showing the report is shown as an error message
			// instead of reaching the caller.
			try
			{
				ViewEstimateReportForm reportForm = new ViewEstimateReportForm((CMSFCEProject)m_project);
				reportForm.ShowDialog();
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}

		}

		/// <summary>
		/// -open excel file. allow user to browse files from desktop.
		/// </summary>
		/// <argument>string reportSubDir folder & filename </argument>
		protected void OpenExcelFile(string reportSubDir)
		{
			string reportDirFullPath = ReportDirectory(reportSubDir);
			OpenFileDialog openFileDialogExcel = new OpenFileDialog();
			openFileDialogExcel.InitialDirectory = reportDirFullPath;
			openFileDialogExcel.Filter = "Excel WorkBook Files (*.xls)|*.xls|txt Files (*.txt)|*.txt";

			if (openFileDialogExcel.ShowDialog() == DialogResult.OK)
			{
				//Get the path of specified file
				string excelFilePath = Path.Combine(reportDirFullPath, openFileDialogExcel.FileName);
				string extn = Path.GetExtension(excelFilePath);//.xls
				// Contains also matches names such as book.xlsx, which take this branch as well.
				if (extn.Contains(".xls"))
				{
					//openexcel
					object[] objArgs = new object[15];
					objArgs[0] = excelFilePath;
					for (int i = 1; i < 15; i++)
						objArgs[i] = Type.Missing;

					// create an instance
					object objExcel = (Excel.Application)Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application");

					// invoke members
					object objWkss =
					   objExcel.GetType().InvokeMember(
					   "Workbooks",
					   BindingFlags.GetProperty,
					   null,
					   objExcel,
					   null);
					object objWk =
					   objWkss.GetType().InvokeMember(
					   "Open",
					   BindingFlags.InvokeMethod,
					   null,
					   objWkss,
					   objArgs);

					// Excel is made visible before the workbook is activated, so the opened book
					// comes to the front.
					objArgs = new object[1];
					objArgs[0] = true;
					objExcel.GetType().InvokeMember(
					   "Visible",
					   BindingFlags.SetProperty,
					   null,
					   objExcel,
					   objArgs);

					objWk.GetType().InvokeMember(
					   "Activate",
					   BindingFlags.InvokeMethod,
					   null,
					   objWk,
					   null);
					// Return so an .xls file is not also checked as text.
					return;


				}//if (extn.Contains

				// Exact, case-sensitive match: a file ending in .TXT is not opened.
				if (extn.Equals(".txt"))
				{
					WindowHelper.OpenFileInDefaultEditor(excelFilePath);
				}

			}//if (openFileDialogExcel.ShowDialog()

		}//OpenExcelFile


		/// <summary>
		/// With Excel selected, "Merge Report" gets a multi-page workbook and every other type a
		/// single sheet; otherwise a CSV report is built.
		/// </summary>
		protected override void project_Report(object sender, ReportEventArgs e)
		{
			BaseExcelReport rptDoc = null;
			if (m_radioButtonExcel.Checked)
			{
				if (e.Report.ReportType == "Merge Report")
				{
					rptDoc = new MultiPagesExcelReport(e.Report.ReportName, e.SaveReport, (CMSFCEProject)m_project);
				}
				else
				{
					//Excel
					rptDoc = new ExcelReport(e.Report.ReportName, e.SaveReport, (CMSFCEProject)m_project);
				}
			}
			else
			{
				rptDoc = new CMSFCECsvReport(e.Report.ReportName, e.SaveReport, (CMSFCEProject)m_project);
			}
			rptDoc.DisplayReport();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMSFCECommonMainForm));
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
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
			this.SuspendLayout();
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
			// CMSFCECommonMainForm
			// 
			this.ClientSize = new System.Drawing.Size(736, 537);
			this.Name = "CMSFCECommonMainForm";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CMSFCECommonMainForm_FormClosed);
			this.Load += new System.EventHandler(this.CMSFCECommonMainForm_Load);
			this.m_splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
			this.m_splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).EndInit();
			this.m_tabStepDetails.ResumeLayout(false);
			this.m_pageDescription.ResumeLayout(false);
			this.m_pageParameters.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
