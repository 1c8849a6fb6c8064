/*
 * Lists the estimate's component reports and opens the chosen one through ExcelReport. Only rows
 * in the project dataset's Reports table with type "Other Report" and a dataset table of the same
 * name are listed. Display and a double-click on the list share one handler. Showing a report
 * leaves the dialog open; only Close, the cancel button, ends it.
 */
using System;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonUI;

using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.CMSFCE.Model;

namespace Galdevia.ProVision.CMSFCE.UI
{
	/// <summary>
	/// Lists the estimate's component reports (the "Other Report" reports the steps wrote) and
	/// shows the chosen one in Excel. The dialog stays open so another report can be shown.
	/// </summary>
	public class ViewEstimateReportForm : System.Windows.Forms.Form
	{
		private CMSFCEProject m_project;
		private System.Windows.Forms.Label m_labelReports;
		private System.Windows.Forms.ListBox m_listBoxReports;
		private System.Windows.Forms.Button m_buttonDisplay;
		private System.Windows.Forms.Button m_buttonClose;
		private System.ComponentModel.IContainer components = null;

		public ViewEstimateReportForm(CMSFCEProject project)
		{
			InitializeComponent();
			m_project = project;

			foreach (CMSFCEDataset.ReportsRow row in project.ProjectDS.Reports)
			{
				// Both tests must pass, so the list never offers a report name whose table is
				// missing from the dataset.
				if (row.Type == "Other Report" && project.ProjectDS.Tables.Contains(row.ReportName))
				{
					m_listBoxReports.Items.Add(row.ReportName);
				}
			}
			if (m_listBoxReports.Items.Count > 0)
			{
				m_listBoxReports.SelectedIndex = 0;
			}
			else
			{
				// With nothing listed, the Display button cannot be pressed.
				m_buttonDisplay.Enabled = false;
			}
		}

		private void m_buttonDisplay_Click(object sender, EventArgs e)
		{
			try
			{
				ExcelReport report = new ExcelReport((string)m_listBoxReports.SelectedItem, false, m_project);
				report.DisplayReport();
			}
			catch (Exception ex)
			{
				// A failure to build or show the report only shows a message, and the dialog stays
				// open for another choice.
				WindowHelper.DisplayError(ex.Message);
			}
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

		#region Windows Form code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_labelReports = new System.Windows.Forms.Label();
			this.m_listBoxReports = new System.Windows.Forms.ListBox();
			this.m_buttonDisplay = new System.Windows.Forms.Button();
			this.m_buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_labelReports
			// 
			this.m_labelReports.Location = new System.Drawing.Point(16, 16);
			this.m_labelReports.Name = "m_labelReports";
			this.m_labelReports.Size = new System.Drawing.Size(336, 16);
			this.m_labelReports.Text = "Select a component report of the estimate to display.";
			// 
			// m_listBoxReports
			// 
			this.m_listBoxReports.HorizontalScrollbar = true;
			this.m_listBoxReports.Location = new System.Drawing.Point(16, 40);
			this.m_listBoxReports.Name = "m_listBoxReports";
			this.m_listBoxReports.Size = new System.Drawing.Size(336, 160);
			this.m_listBoxReports.TabIndex = 0;
			this.m_listBoxReports.DoubleClick += new System.EventHandler(this.m_buttonDisplay_Click);
			// 
			// m_buttonDisplay
			// 
			this.m_buttonDisplay.Location = new System.Drawing.Point(184, 216);
			this.m_buttonDisplay.Name = "m_buttonDisplay";
			this.m_buttonDisplay.Size = new System.Drawing.Size(75, 24);
			this.m_buttonDisplay.TabIndex = 1;
			this.m_buttonDisplay.Text = "Display";
			this.m_buttonDisplay.Click += new System.EventHandler(this.m_buttonDisplay_Click);
			// 
			// m_buttonClose
			// 
			this.m_buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonClose.Location = new System.Drawing.Point(272, 216);
			this.m_buttonClose.Name = "m_buttonClose";
			this.m_buttonClose.Size = new System.Drawing.Size(75, 24);
			this.m_buttonClose.TabIndex = 2;
			this.m_buttonClose.Text = "Close";
			// 
			// ViewEstimateReportForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_buttonClose;
			this.ClientSize = new System.Drawing.Size(370, 256);
			this.Controls.Add(this.m_labelReports);
			this.Controls.Add(this.m_listBoxReports);
			this.Controls.Add(this.m_buttonDisplay);
			this.Controls.Add(this.m_buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewEstimateReportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "View Estimate Component Reports";
			this.ResumeLayout(false);
		}
		#endregion Windows Form code
	}
}
