/*
 * Builds an Excel security report: one sheet per rule topic, a cover page, and summary pages named
 * Executive Summary, Action, Appendix A and Security Report. It then saves the workbook and can
 * open it. Each rule or summary sheet is made in two steps. A Setting method sizes and fills a
 * string array of cell values, and the matching Configure method walks the same row layout to
 * apply fonts, colors, merges and borders. The two steps share state through instance fields such
 * as the current topic, text lengths, notes, recommendation and risk text, so a Configure call
 * relies on what the Setting call for the same sheet left behind. Rule sheets also append rows to
 * the shared AuditActions table, which the Action page lists.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.SAT.Model;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace Galdevia.ProVision.SAT.UI.Reports
{
	/// <summary>
	/// All sheet-specific layout lives in these BaseExcel overrides; the counters and text fields
	/// below carry state from a Setting method to its Configure counterpart.
	/// </summary>
	public class ExcelReport : BaseExcel
	{
		/// <summary>
		/// Config file path
		/// </summary>
		private string m_sConfig;

		/// <summary>
		/// Customer Name
		/// </summary>
		private string m_sCustomerName;

		/// <summary>
		/// Description
		/// </summary>
		private string m_sDescription;

		/// <summary>
		/// Description Print Length
		/// </summary>
		private int m_iDescLength;

		/// <summary>
		/// Number of steps of the current rule whose run state exists and is not RuleSkipped; a
		/// non-zero value turns on the trunk group block in SettingData and ConfigureSpreadsheet.
		/// </summary>
		private int m_RuleExecutedCount;

		/// <summary>
		/// Topic of the rule sheet being built, picked in SettingData and reused by
		/// ConfigureSpreadsheet and by the Security Report note sizing.
		/// </summary>
		private string m_RuleTopic;

		/// <summary>
		/// Risk text of the last step examined with a SecurityRiskVerified state; it is not cleared
		/// between sheets.
		/// </summary>
		private string strSecurityRisk;

		/// <summary>
		/// Action text of the current risky step, added to AuditActions as an Action row when
		/// non-empty.
		/// </summary>
		private string strActionDesc;

		/// <summary>
		/// Notes of the current rule; ConfigureSpreadsheet tests it again to know whether the notes
		/// block exists.
		/// </summary>
		private string strNotes;

		/// <summary>
		/// Detailed recommendation of the current rule; tested again in ConfigureSpreadsheet to
		/// know whether that block exists.
		/// </summary>
		private string strRecommendationAdv;

		/// <summary>
		/// Rows reserved for each multi-row text block, with 2 as the value kept when the text is
		/// absent; SettingData resets the first three per sheet.
		/// </summary>
		private int m_iFeatureDescLength = 2;
		private int m_iNotesDescLength = 2;
		private int m_iRecommDescLength = 2;
		private int m_iSecurityRiskLength = 2;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExcelReport"/> class.
		/// </summary>
		/// <param name="reportName">Name of the report.</param>
		/// <param name="customerName">Customer Name</param>
		/// <param name="dt">DataTable to be printed</param>
		/// <param name="sConfig">sConfig file path.</param>
		/// <param name="sDescription">Description</param>
		public ExcelReport(string reportName, string customerName, DataGridView[] dt, string sConfig,
			string sDescription)
			: base(reportName, dt)
		{
			// The grid array given to the base constructor is also kept in m_reportTable.
			m_reportTable = dt;

			m_sCustomerName = customerName;
			m_sConfig = sConfig;
			m_sDescription = sDescription;
		}

		public void DisplayOnly()
		{
			// m_reportFilePath is set only after SaveWorkBook succeeds, so calling this earlier
			// throws.
			if (!string.IsNullOrEmpty(m_reportFilePath))
			{
				WindowHelper.OpenFileInDefaultEditor(m_reportFilePath);
			}
			else
			{
				throw new Exception("Report does not exist!");
			}
		}

		/// <summary>
		/// Gets the path of xls.
		/// </summary>
		/// <returns>
		/// Path to xls file.
		/// </returns>
		protected override string SourcePath
		{
			get
			{
				// The first GetDirectoryName drops the assembly file name and the second goes to
				// the parent folder, so Data\SAT is looked up under the parent of the assembly's
				// folder.
				return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)), @"Data\SAT");
			}
		}

		/// <summary>
		/// This method is used to set data in excel sheet
		/// </summary>
		/// <param name="iColumnCnt">Column Count</param>
		/// <param name="saRet"> 2D array of string memebers set as data for the xls</param>
		/// <param name="index">Index</param>
		/// <returns>True/False based on the outcome</returns>
		protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet, ref int index)
		{
			// Two passes over the same rule: the first only counts rows and columns so the array
			// is allocated once, the second writes the cells. m_rowCount starts at 1 for the title
			// row.
			m_rowCount = 1;
			// At least four columns; widened below to the widest deduplicated table or to the
			// trunk group table.
			iColumnCnt = 4;
			int iStepsCount = 0, iStepMessCount = 0, iTableRows = 0;
			string topic;
			string strDesc = string.Empty;

			// These fields persist between sheets, so they are reset before each rule is counted.
			m_RuleExecutedCount = 0;
			m_iFeatureDescLength = 2;
			m_iNotesDescLength = 2;
			m_iRecommDescLength = 2;

			// index is offset by two, so index 2 selects the first topic; the method moves index
			// on by one when it finishes.
			m_RuleTopic = XmlHelper.Topics[index - 2].ToString();

			// Called before XmlHelper.Steps is iterated by both passes below and by
			// ConfigureSpreadsheet.
			XmlHelper.ReadStepsForTopic(m_RuleTopic);

			topic = XmlHelper.GetFeatureDescriptionForTopic(m_RuleTopic);

			if (!string.IsNullOrEmpty(topic))
			{
				// One row for the Feature Description heading; the text itself takes
				// m_iFeatureDescLength rows.
				m_rowCount++;
				m_iFeatureDescLength = GetExcelRowsRequiredForText(topic, m_RuleTopic); 
			}

			strNotes = XmlHelper.GetNotesForTopic(m_RuleTopic);

			if (!string.IsNullOrEmpty(strNotes))
			{
				// Two rows for this block: a blank spacer and the heading.
				m_rowCount = m_rowCount + 2;
				m_iNotesDescLength = GetExcelRowsRequiredForText(strNotes, m_RuleTopic);
			}

			strRecommendationAdv = XmlHelper.GetRecommendationDetailedForTopic(m_RuleTopic);

			if (!string.IsNullOrEmpty(strRecommendationAdv))
			{
				m_rowCount = m_rowCount + 2;
				m_iRecommDescLength = GetExcelRowsRequiredForText(strRecommendationAdv, m_RuleTopic);
			}

			foreach (string step in XmlHelper.Steps)
			{
				// Per step: a blank spacer and the step title, while iStepMessCount adds the
				// execution status line.
				iStepsCount = iStepsCount + 2;
				iStepMessCount++;

				strDesc = XmlHelper.GetDescriptionForStep(m_RuleTopic, step);
				if (!string.IsNullOrEmpty(strDesc))
				{
					// step description
					iStepsCount++;
				}
				// Run state matched case-insensitively by step name; null when the step has no
				// recorded state.
				var stepRunState = CMTables.ReportData.StepRunState.Where(steps => steps.Step.ToLower() == step.ToLower()).Select(steps => new { steps.Success }).FirstOrDefault();
				if (stepRunState != null && stepRunState.Success == SATSuccess.SecurityRiskVerified.ToString())
				{
					// 1 for title, 1 for text
					strSecurityRisk = XmlHelper.GetSecurityRiskForStep(m_RuleTopic, step);
					if (!string.IsNullOrEmpty(strSecurityRisk))
					{
						iStepsCount++;
						m_iSecurityRiskLength = GetExcelRowsRequiredForText(strSecurityRisk, m_RuleTopic);
						iStepsCount = iStepsCount + m_iSecurityRiskLength;
					}

					// find max number of columns acrosss all data tables for 1 rule so as to generate data array for all tables of 1 rule having same number of columns 
					foreach (DataTable dataTable in CMTables.ReportData.GetTableDataForStep(m_RuleTopic, step))
					{
						if (dataTable.Rows.Count > 0)
						{
							DataTable newTable;

							newTable = dataTable.Clone();
							// Duplicate rows are dropped by copying only the distinct rows into an
							// empty clone; the fill and configure passes dedupe the same way, so
							// their row counts agree.
							dataTable.AsEnumerable().Distinct(DataRowComparer.Default).CopyToDataTable(newTable, LoadOption.PreserveChanges);

							if (newTable.Columns.Count > iColumnCnt)
							{
								iColumnCnt = newTable.Columns.Count;
							}

							iTableRows = iTableRows + newTable.Rows.Count + 2;		// additional 2 for Title and Empty row
						}
					}
				}
				// count for steps that were executed
				if (stepRunState != null && stepRunState.Success != SATSuccess.RuleSkipped.ToString())
				{
					// Steps with no state or a RuleSkipped state are not counted.
					m_RuleExecutedCount++;
				}
			}

			// Total with a fixed slack of 10 rows. Example: feature text needing 3 rows, no notes
			// or recommendation (both stay 2), one step with a description and no risk gives
			// m_rowCount 2, iStepsCount 3 and iStepMessCount 1, so 2 + 3 + 3 + 1 + 0 + 2 + 2 + 10
			// = 23.
			m_rowCount = m_rowCount + m_iFeatureDescLength + iStepsCount + iStepMessCount + iTableRows + m_iNotesDescLength + m_iRecommDescLength + 10;

			// Only the Limit Outgoing Calls rule shows the trunk group table, and only when it has
			// rows and at least one step ran; this same three-part test appears in the fill pass
			// and in ConfigureSpreadsheet and must stay identical in all three.
			if (m_RuleTopic.ToUpper() == "Limit Outgoing Calls".ToUpper())
			{
				if (CMTables.CMTableDataAdapter.CMTrunkGroup != null && CMTables.CMTableDataAdapter.CMTrunkGroup.Count > 0)
				{
					if (m_RuleExecutedCount > 0)
					{
						// Three extra rows: blank spacer, title and column captions.
						m_rowCount = m_rowCount + CMTables.CMTableDataAdapter.CMTrunkGroup.Rows.Count + 3;
						if (CMTables.CMTableDataAdapter.CMTrunkGroup.Columns.Count > iColumnCnt)
						{
							iColumnCnt = CMTables.CMTableDataAdapter.CMTrunkGroup.Columns.Count;
						}
					}
				}
			}

			// Checked before allocation; on false, saRet is left unchanged.
			if (iColumnCnt > MAX_EXCEL_COLUMN)
			{
				return false;
			}

			// intialize string array, max required array size calculated above
			int iCurrentRow = 0;
			int iCurrentCol = 0;
			int iTableColCount = 0;

			// Allocated to the counted size; cells that are never written stay null.
			saRet = new string[m_rowCount, iColumnCnt];

			//Rule Name

			saRet[iCurrentRow, iCurrentCol] = m_RuleTopic.ToUpper();
			iCurrentRow++;

			// rule Feature Description
			saRet[iCurrentRow, iCurrentCol] = "Feature Description".ToUpper();
			iCurrentRow++;

			// The feature text goes in one cell and the cursor skips all rows reserved for it; the
			// heading above is written even when the text is empty.
			saRet[iCurrentRow, iCurrentCol] = topic;
			iCurrentRow = iCurrentRow + m_iFeatureDescLength;

			if (m_RuleTopic.ToUpper() == "Limit Outgoing Calls".ToUpper())
			{
				if (CMTables.CMTableDataAdapter.CMTrunkGroup != null && CMTables.CMTableDataAdapter.CMTrunkGroup.Count > 0)
				{
					if (m_RuleExecutedCount > 0)
					{
						// Blank row, TRUNK GROUP title, caption row and data rows, as counted in
						// the first pass.
						iCurrentRow++;
						saRet[iCurrentRow, iCurrentCol] = "Trunk Group".ToUpper();
						iCurrentRow++;

						int iColNum = 0;

						foreach (DataColumn dc in CMTables.CMTableDataAdapter.CMTrunkGroup.Columns)
						{
							saRet[iCurrentRow, iColNum] = dc.Caption;
							iColNum++;
						}

						iCurrentRow++;
						iTableColCount = CMTables.CMTableDataAdapter.CMTrunkGroup.Columns.Count;

						foreach (DataRow dataRow in CMTables.CMTableDataAdapter.CMTrunkGroup.Rows)
						{
							iColNum = 0;

							for (; iColNum < iTableColCount; iColNum++)
							{
								// Cells are filled by position; the earlier widening of iColumnCnt
								// to this table's column count keeps them inside the array.
								saRet[iCurrentRow, iColNum] = dataRow[iColNum].ToString();
							}

							iCurrentRow++;
						}
					}
				}
			}

			foreach (string step in XmlHelper.Steps)
			{
				// Blank row, then the uppercased step title.
				iCurrentRow++;
				saRet[iCurrentRow, iCurrentCol] = step.ToUpper();
				iCurrentRow++;

				strDesc = XmlHelper.GetDescriptionForStep(m_RuleTopic, step);

				if (!string.IsNullOrEmpty(strDesc))
				{
					saRet[iCurrentRow, iCurrentCol] = strDesc;
					iCurrentRow++;
				}

				// Same lookup as in the counting pass.
				var stepRunState = CMTables.ReportData.StepRunState.Where(steps => steps.Step.ToLower() == step.ToLower()).Select(steps => new { steps.Success }).FirstOrDefault();

				// Missing or skipped steps get only the status line; continue skips the risk block
				// and the audit actions.
				if (stepRunState == null || stepRunState.Success == SATSuccess.RuleSkipped.ToString())
				{
					saRet[iCurrentRow, iCurrentCol] = string.Format("{0}: {1}", "Execution Status", "Step Not Executed");
					iCurrentRow++;
					continue;
				}
				else if(stepRunState.Success == SATSuccess.NoSecurityRisk.ToString())
				{
					saRet[iCurrentRow, iCurrentCol] = string.Format("{0}: {1}", "Execution Status", "No Security Risk");
					iCurrentRow++;
				}
				else if(stepRunState.Success == SATSuccess.NoRecord.ToString())
				{
					saRet[iCurrentRow, iCurrentCol] = string.Format("{0}: {1}", "Execution Status", "No Records");
					iCurrentRow++;
				}
				else if (stepRunState.Success == SATSuccess.SecurityRiskVerified.ToString())
				{
					// 1 for title, 1 for text
					saRet[iCurrentRow, iCurrentCol] = string.Format("{0}: {1}", "Execution Status", "Security Risk Identified");
					iCurrentRow++;
					strSecurityRisk = XmlHelper.GetSecurityRiskForStep(m_RuleTopic, step);

					if (!string.IsNullOrEmpty(strSecurityRisk))
					{
						saRet[iCurrentRow, iCurrentCol] = "Security Risk";
						iCurrentRow++;
						saRet[iCurrentRow, iCurrentCol] = strSecurityRisk;
						m_iSecurityRiskLength = GetExcelRowsRequiredForText(strSecurityRisk, m_RuleTopic);
						iCurrentRow = iCurrentRow + m_iSecurityRiskLength;
					}

					// Each table gets a caption row, its distinct rows, then a blank row, matching
					// the +2 counted per table.
					foreach (DataTable dataTable in CMTables.ReportData.GetTableDataForStep(m_RuleTopic, step))
					{
						if (dataTable.Rows.Count > 0)
						{
							DataTable newTable;

							newTable = dataTable.Clone();
							dataTable.AsEnumerable().Distinct(DataRowComparer.Default).CopyToDataTable(newTable, LoadOption.PreserveChanges);

							int iColNum = 0;

							foreach (DataColumn dc in newTable.Columns)
							{
								saRet[iCurrentRow, iColNum] = dc.Caption;
								iColNum++;
							}

							iCurrentRow++;
							iTableColCount = newTable.Columns.Count;

							foreach (DataRow dataRow in newTable.Rows)
							{
								iColNum = 0;

								for (; iColNum < iTableColCount; iColNum++)
								{
									saRet[iCurrentRow, iColNum] = dataRow[iColNum].ToString();
								}

								iCurrentRow++;
							}
							iCurrentRow++;
						}
					}

					// added for Executive Summary
					if (CMTables.ReportData.AuditActions.Where(rec => rec.Subject == "Category" && rec.Particulars == m_RuleTopic.ToUpper()).Select(rec => rec.Particulars).FirstOrDefault() == null)
					{
						// The Category row is added once per topic, keyed on Subject Category and
						// the uppercased topic, so later risky steps of the same rule do not
						// repeat it. These rows reach the Action page only if this sheet is built
						// before that page.
						CMTables.ReportData.AuditActions.AddAuditActionsRow("Category", m_RuleTopic.ToUpper());
					}

					strActionDesc = XmlHelper.GetActionForStep(m_RuleTopic, step);

					if (!string.IsNullOrEmpty(strActionDesc))
					{
						// Step and Action rows are added as a pair, and only when the step defines
						// action text.
						CMTables.ReportData.AuditActions.AddAuditActionsRow("Step", step);
						CMTables.ReportData.AuditActions.AddAuditActionsRow("Action", strActionDesc);
					}
				}
			}

			// Notes and recommendation each get a blank row, a heading, the text, then a skip over
			// the rows reserved for that text.
			if (!string.IsNullOrEmpty(strNotes))
			{
				iCurrentRow++;
				saRet[iCurrentRow, iCurrentCol] = "Notes".ToUpper();
				iCurrentRow++;
				saRet[iCurrentRow, iCurrentCol] = strNotes;
				iCurrentRow = iCurrentRow + m_iNotesDescLength;
			}

			if (!string.IsNullOrEmpty(strRecommendationAdv))
			{
				iCurrentRow++;
				saRet[iCurrentRow, iCurrentCol] = "Recommendation".ToUpper();
				iCurrentRow++;
				saRet[iCurrentRow, iCurrentCol] = strRecommendationAdv;
				iCurrentRow = iCurrentRow + m_iRecommDescLength;
			}

			// Moves on to the next topic for the following call.
			index = index + 1;

			return true;
		}

		protected override bool SettingCoverPage(ref int iColumnCnt, ref string[,] saRet, ref int index, string[] colorCodeForEachRow)
		{
			// Cover page
			m_rowCount = 18;
			iColumnCnt = 2;

			// A fixed 25 by 11 array; the cover values start at row 18 and the rows above stay
			// empty.
			saRet = new string[25, 11];

			string sToShow = string.Empty;

			// Project Name
			saRet[m_rowCount, 0] = "Project Name - " + m_reportName;
			m_rowCount++;

			// Customer Name
			sToShow = string.IsNullOrEmpty(m_sCustomerName) ? "<Not Defined>" : m_sCustomerName;
			// An empty customer name or description shows <Not Defined>.
			saRet[m_rowCount, 0] = "Customer Name - " + sToShow;
			m_rowCount++;

			// Description
			sToShow = string.IsNullOrEmpty(m_sDescription) ? "<Not Defined>" : m_sDescription;
			saRet[m_rowCount, 0] = "Description - " + sToShow;
			m_rowCount++;

			// Time Produced
			DateTime date = DateTime.Now;
			// F is the full date and long time pattern of the current culture.
			string sDateTime = date.ToString("F");
			saRet[m_rowCount, 0] = "Time Produced - " + sDateTime;
			m_rowCount++;

			// The config name shown comes from GenerateReport for the stored config path.
			string sSelectedConfig = GenerateReport.Instance.GetSelectedConfig(m_sConfig);
			// Selected Config
			saRet[m_rowCount, 0] = "Selected Config - " + sSelectedConfig;
			// m_rowCount ends at 24.
			m_rowCount = m_rowCount + 2;
			index = index + 1;
			if (!PopulateSpreadsheet(iColumnCnt, saRet, colorCodeForEachRow))
			{
				Exit(FAIL_ON_POPULATE);
			}
			// The five values, 19 through 23, are each one more than the array rows 18 to 22
			// written above.
			ProcessCoverPageDetails(19); // which row to start with on cover page
			ProcessCoverPageDetails(20); // which row to start with on cover page
			ProcessCoverPageDetails(21); // which row to start with on cover page
			ProcessCoverPageDetails(22); // which row to start with on cover page
			ProcessCoverPageDetails(23); // which row to start with on cover page
			return true;
		}

		/// <summary>
		/// This method is used to set data in excel sheet
		/// </summary>
		/// <param name="iColumnCnt">Column Count</param>
		/// <param name="saRet"> 2D array of string memebers set as data for the xls</param>
		/// <param name="index">Index</param>
		/// <returns>True/False based on the outcome</returns>
		protected override bool SettingSummaryAndActionPage(ref int iColumnCnt, ref string[,] saRet, ref int index, ref string[] colorCodeForEachRow)
		{
			string sHeaderDesc = string.Empty;
			int iHeaderDescLength = 0;
			m_rowCount = 0;
			iColumnCnt = 2;
			// dtx is shared with ConfigureSummaryAndActionPage, which repeats this page selection.
			dtx = null;
			// The page name chooses the source table and, for two pages, a description text.
			switch (m_ExcelPageToProcess)
			{
				case "Executive Summary":
					sHeaderDesc = XmlHelper.GetExecutiveSummary();

					if (!string.IsNullOrEmpty(sHeaderDesc))
					{
						// Two rows reserved for the page description.
						iHeaderDescLength = 2;
					}

					dtx = CMTables.ReportData.ExecutiveSummary;
					break;

				case "Action":
					dtx = CMTables.ReportData.AuditActions;
					break;

				case "Appendix A":
					sHeaderDesc = XmlHelper.GetTollFraudText();

					if (!string.IsNullOrEmpty(sHeaderDesc))
					{
						iHeaderDescLength = 2;
					}

					// When the destinations table is null or empty, GetTollFraudDestinations is
					// called before the table is read.
					if (CMTables.ReportData.FrequentTollFraudDestinations == null || CMTables.ReportData.FrequentTollFraudDestinations.Rows.Count == 0)
					{
						XmlHelper.GetTollFraudDestinations();
					}

					dtx = CMTables.ReportData.FrequentTollFraudDestinations;
					break;

				case "Security Report":
					// The basic report table is rebuilt each time this page is set up;
					// ConfigureSummaryAndActionPage only reads it.
					GenerateReport.Instance.PopulateBasicReportTable();
					dtx = CMTables.ReportData.SATBasicReportTable;
					break;

				default:
					break;
			}

			// Never narrower than two columns.
			if (dtx != null && dtx.Columns.Count > iColumnCnt)
			{
				iColumnCnt = dtx.Columns.Count;
			}

			if (iColumnCnt > MAX_EXCEL_COLUMN)
			{
				return false;
			}
			//Header string creation
			m_rowCount = m_rowCount + 1;

			// Example: an Action page with 6 rows and no description reserves 1 + 0 + 6 +
			// m_iDescLength + 5 rows, while its layout uses rows 0 to 9 (title, two blank rows,
			// captions, six data rows).
			m_rowCount = m_rowCount + iHeaderDescLength + dtx.Rows.Count + m_iDescLength + 5;
			saRet = new string[m_rowCount, iColumnCnt];
			// The color array is one entry longer than the row count and is passed to
			// PopulateSpreadsheet with the cells.
			colorCodeForEachRow = new string[m_rowCount + 1];
			int iColNum = 0;
			int iRow = 0;
			int iColCount = 0;

			//// Report Header

			if (m_ExcelPageToProcess == "Appendix A")
			{
				string sTollFraudHeader = XmlHelper.GetTollFraudHeader();
				// Appendix A takes its title from the toll fraud header instead of the page name.
				saRet[iRow, iColNum] = sTollFraudHeader;
			}
			else
			{
				saRet[iRow, iColNum] = m_ExcelPageToProcess.ToUpper();
			}

			// Row Above
			iRow = iRow + 3;

			// Only these two pages print a description, at row 3 under the title.
			if (m_ExcelPageToProcess == "Executive Summary" || m_ExcelPageToProcess == "Appendix A")
			{
				if (!string.IsNullOrEmpty(sHeaderDesc))
				{
					saRet[iRow, iColNum] = sHeaderDesc;
					iRow = iRow + iHeaderDescLength;
				}
			}

			// The caption row and the data rows appear only when the table has rows; otherwise the
			// page holds just the title and any description.
			if (dtx.Rows.Count > 0)
			{

				#region Content Header

				// Column Headers
				foreach (DataColumn dc in dtx.Columns)
				{
					saRet[iRow, iColNum] = dc.Caption;
					iColNum++;
				}

				iRow++;

				//// Contents

				iColCount = dtx.Columns.Count;

				foreach (DataRow dr in dtx.Rows)
				{
					iColNum = 0;

					for (; iColNum < iColCount; iColNum++)
					{
						saRet[iRow, iColNum] = dr[iColNum].ToString();
					}

					iRow++;
				}

				#endregion
			}

			if (m_ExcelPageToProcess == "Security Report")
			{
				sHeaderDesc = XmlHelper.GetGaldeviaNote();

				// This test reads the risk text left by the last rule sheet, not sHeaderDesc, so
				// the note appears only when some earlier step had risk text. The note goes in the
				// first column.
				if (!string.IsNullOrEmpty(strSecurityRisk))
				{
					iRow++;
					saRet[iRow, 0] = sHeaderDesc;
					// The note's row count reuses m_iSecurityRiskLength and the topic left by the
					// last rule sheet.
					m_iSecurityRiskLength = GetExcelRowsRequiredForText(sHeaderDesc, m_RuleTopic);
					iRow = iRow + m_iSecurityRiskLength;
				}
			}

			// On failure Exit is called with FAIL_ON_POPULATE.
			if (!PopulateSpreadsheet(iColumnCnt, saRet, colorCodeForEachRow))
			{
				Exit(FAIL_ON_POPULATE);
			}
			index = index + 1;
			return true;
		}

		/// <summary>
		/// This Method is used to configure the spreadsheet
		/// </summary>
		/// <param name="iColumnCnt"> Column Count</param>
		/// <param name="colorCodeForEachRow"> color code for each row</param> 
		/// <returns>True/False based on the outcome</returns>
		protected override bool ConfigureSpreadsheet(int iColumnCnt, string[] colorCodeForEachRow)
		{
			int iIndex = 0;

			int iTableCols = 0;
			string strRange = null; object objRange = null;

			// Stores the column width of this sheet in the inherited maxColumnsCount.
			maxColumnsCount = iColumnCnt;

			// The row advances must mirror the row layout of SettingData exactly: title, then
			// the feature heading.
			ProcessHeaderCells(iIndex, iColumnCnt , CAT_FONT_SIZE);//heading
			iIndex++;

			#region print End to End Rh

			ProcessHeaderCells(iIndex, iColumnCnt, HEADING2_FONT_SIZE);//heading
			iIndex++;

			// Uses m_iFeatureDescLength from SettingData, so that method must have run first for
			// the same rule.
			ProcessDescriptionCells(iIndex, iColumnCnt, m_iFeatureDescLength);//description
			iIndex = iIndex + m_iFeatureDescLength;
			#endregion

			// Same trunk group test as in SettingData, using the count it left in
			// m_RuleExecutedCount.
			if (m_RuleTopic.ToUpper() == "Limit Outgoing Calls".ToUpper())
			{
				if (CMTables.CMTableDataAdapter.CMTrunkGroup != null && CMTables.CMTableDataAdapter.CMTrunkGroup.Count > 0 )
				{
					if (m_RuleExecutedCount > 0)
					{
						iIndex++;	// for title "Trunk Group"
						ProcessHeaderCells(iIndex, iColumnCnt, HEADING2_FONT_SIZE);
						iIndex++;

						iTableCols = CMTables.CMTableDataAdapter.CMTrunkGroup.Columns.Count;
						// strRange and objRange are still null here and are passed on as they are.
						FormatColHeader(iTableCols, iIndex, strRange, objRange);

						iIndex++;
						FormatTableCells(iIndex, iTableCols, CMTables.CMTableDataAdapter.CMTrunkGroup.Rows.Count);
						iIndex = iIndex + CMTables.CMTableDataAdapter.CMTrunkGroup.Rows.Count;
					}
				}
			}

			foreach (string step in XmlHelper.Steps)
			{
				// Blank spacer row, then the step title heading.
				iIndex++;
				ProcessHeaderCells(iIndex, iColumnCnt, HEADING2_FONT_SIZE);//heading
				iIndex++;

				// A single row is formatted for the step description only when that step has one,
				// as in the fill pass.
				if (!string.IsNullOrEmpty(XmlHelper.GetDescriptionForStep(m_RuleTopic, step)))
				{
					ProcessDescriptionCells(iIndex, iColumnCnt, 1);//description
					iIndex++;
				}

				// The status line row is formatted for every step, including those the fill pass
				// marks Step Not Executed.
				ProcessHeaderCells(iIndex, iColumnCnt, HEADING3_FONT_SIZE);//heading
				iIndex++;

				var stepRunState = CMTables.ReportData.StepRunState.Where(steps => steps.Step.ToLower() == step.ToLower()).Select(steps => new { steps.Success }).FirstOrDefault();
				if (stepRunState != null && stepRunState.Success == SATSuccess.SecurityRiskVerified.ToString())
				{
					// 1 for title, 1 for text
					strSecurityRisk = XmlHelper.GetSecurityRiskForStep(m_RuleTopic, step);
					if (!string.IsNullOrEmpty(strSecurityRisk))
					{
						ProcessHeaderCells(iIndex, iColumnCnt, HEADING3_FONT_SIZE);//heading
						iIndex++;

						
						// The length is recomputed from the same text, so it matches the rows the
						// fill pass skipped.
						m_iSecurityRiskLength = GetExcelRowsRequiredForText(strSecurityRisk, m_RuleTopic);
						ProcessDescriptionCells(iIndex, iColumnCnt, m_iSecurityRiskLength);

						iIndex = iIndex + m_iSecurityRiskLength;
					}

					foreach (DataTable dataTable in CMTables.ReportData.GetTableDataForStep(m_RuleTopic, step))
					{
						if (dataTable.Rows.Count > 0)
						{
							DataTable newTable;

							newTable = dataTable.Clone();
							// Deduplicated again so the row count matches what the fill pass
							// wrote; the final increment below covers the blank row after each
							// table.
							dataTable.AsEnumerable().Distinct(DataRowComparer.Default).CopyToDataTable(newTable, LoadOption.PreserveChanges);

							iTableCols = newTable.Columns.Count;
							FormatColHeader(iTableCols, iIndex, strRange, objRange);

							iIndex++;
							FormatTableCells(iIndex, iTableCols, newTable.Rows.Count);
							iIndex = iIndex + newTable.Rows.Count;
							iIndex++;
						}
					}
				}
			}

			// The notes and recommendation blocks appear only when SettingData found their text.
			if (!string.IsNullOrEmpty(strNotes))
			{
				iIndex++;
				ProcessHeaderCells(iIndex, iColumnCnt, HEADING2_FONT_SIZE);//heading
				iIndex++;

				ProcessDescriptionCells(iIndex, iColumnCnt, m_iNotesDescLength);//description
				iIndex = iIndex + m_iNotesDescLength;
			}

			if (!string.IsNullOrEmpty(strRecommendationAdv))
			{
				iIndex++;
				ProcessHeaderCells(iIndex, iColumnCnt, HEADING2_FONT_SIZE);//heading
				iIndex++;

				ProcessDescriptionCells(iIndex, iColumnCnt, m_iRecommDescLength);//description
				iIndex = iIndex + m_iRecommDescLength;
			}

			return true;
		}

		protected override bool ConfigureSummaryAndActionPage(int iColumnCnt, string[] colorCodeForEachRow)
		{
			object objRange = null;

			int iRow = 0;
			string sHeaderDesc = string.Empty;
			string strHeader = string.Empty;
			string strColHeader = string.Empty;
			// Local count of rows to format: the table rows, plus one on every page but Executive
			// Summary.
			int m_iRowCount = 0;
			int iDescriptionCol = 0;
			dtx = null;

			int iDataRow = 0;

			switch (m_ExcelPageToProcess)
			{
				case "Executive Summary":
					sHeaderDesc = XmlHelper.GetExecutiveSummary();
					dtx = CMTables.ReportData.ExecutiveSummary;
					m_iRowCount = dtx.Rows.Count;
					break;

				case "Action":
					dtx = CMTables.ReportData.AuditActions;
					m_iRowCount = dtx.Rows.Count + 1;
					break;

				case "Appendix A":
					sHeaderDesc = XmlHelper.GetTollFraudText();

					if (CMTables.ReportData.FrequentTollFraudDestinations == null || CMTables.ReportData.FrequentTollFraudDestinations.Rows.Count == 0)
					{
						XmlHelper.GetTollFraudDestinations();
					}

					dtx = CMTables.ReportData.FrequentTollFraudDestinations;
					m_iRowCount = dtx.Rows.Count + 1;
					break;

				case "Security Report":
					// Reads SATBasicReportTable as left by the Setting pass, without rebuilding
					// it.
					dtx = CMTables.ReportData.SATBasicReportTable;
					m_iRowCount = dtx.Rows.Count + 1;
					break;
				
				default:
					break;
			}

			//// Page Heading
			ProcessHeaderCells(iRow, iColumnCnt, CAT_FONT_SIZE);

			// Skips the title and two blank rows, as the fill pass does.
			iRow = iRow + 3;

			// descriptions and other text
			if (!string.IsNullOrEmpty(sHeaderDesc))
			{
				// Two rows, the same reservation the fill pass made for the description.
				iDescriptionCol = 2;
				ProcessDescriptionCells(iRow, iColumnCnt, iDescriptionCol);
				iRow = iRow + iDescriptionCol;
			}

			// iRow is now 4 without a description and 6 with one, and serves below as the row
			// number in A1-style addresses.
			iRow++;

			// column headers
			if (dtx != null && dtx.Rows.Count > 0)
			{
				strHeader = "A" + iRow.ToString();
				objRange = GetRange(m_objSheet, strHeader, strHeader);
				SetColumnHeaderInterior(objRange, iColumnCnt, 49);               //dark blue

				// Each header cell's font is set from the length of its text, and the cell is
				// centered through a late-bound InvokeMember call on the range.
				for (int iCol = 0; iCol < iColumnCnt; iCol++)
				{

					strHeader = GetColumnName(iCol + 1) + iRow.ToString();
					objRange = GetRange(m_objSheet, strHeader, strHeader);
					strColHeader = (string)GetRangeText(objRange);
					SetColumnHeaderFont(objRange, strColHeader.Length);
					parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlCenter };
					objRange.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, objRange, parameters);
				}

				iDataRow = iRow;
				int iRowCount = 0;
				// Runs m_iRowCount times starting at the header row. Example: an Action page with
				// 6 rows gives m_iRowCount 7, so iDataRow goes from iRow to iRow + 6.
				while (iDataRow < m_iRowCount + iRow)
				{
					// The A1 addresses use iDataRow + 1 while colorCodeForEachRow is indexed by
					// iDataRow; strMergeRange is the cell in the last column.
					strHeader = "A" + (iDataRow + 1).ToString();
					string strMergeRange = GetExcelColumn(iColumnCnt) + (iDataRow + 1).ToString();
					// Grey rows are merged across all columns, except on the last pass of the
					// loop.
					if (colorCodeForEachRow[iDataRow] == "Grey" && iRowCount < (m_iRowCount - 1))
					{
						objRange = GetRange(m_objSheet, strHeader, strMergeRange);
						MergeCells(objRange);
					}
					else if (colorCodeForEachRow[iDataRow] == "Red")
					{
						// Red, Yellow and Blue tint only the last-column cell.
						objRange = GetRange(m_objSheet, strMergeRange, strMergeRange);
						SetColumnHeaderInterior(objRange, 1, 3);             //light red
					}
					else if (colorCodeForEachRow[iDataRow] == "Yellow")
					{
						objRange = GetRange(m_objSheet, strMergeRange, strMergeRange);
						SetColumnHeaderInterior(objRange, 1, 36);            //light yellow
					}
					else if (colorCodeForEachRow[iDataRow] == "Blue")
					{
						objRange = GetRange(m_objSheet, strMergeRange, strMergeRange);
						SetColumnHeaderInterior(objRange, 1, 34);         //lightBlue
					}
					else if (colorCodeForEachRow[iDataRow] == "Black")
					{
						// Black bolds the last-column text and then shades the range from column A
						// to the last column with color index 15.
						objRange = GetRange(m_objSheet, strMergeRange, strMergeRange);
						strColHeader = (string)GetRangeText(objRange);
						SetRangeBold(objRange, 0, strColHeader.Length, true);
						objRange = GetRange(m_objSheet, strHeader, strMergeRange);
						SetColumnHeaderInterior(objRange, 2, 15);
					}

					// Wrapping, top alignment and all four edge borders go to each column of row
					// iDataRow, which on the first pass is the column-header row.
					for (int iCol = 0; iCol < iColumnCnt; iCol++)
					{
						strHeader = GetColumnName(iCol + 1) + iDataRow.ToString();
						objRange = GetRange(m_objSheet, strHeader, strHeader);
						WrapText(objRange);
						parameters = new object[] { Microsoft.Office.Interop.Excel.Constants.xlTop };
						objRange.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty, null, objRange, parameters);

						object objBorders = objRange.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, objRange, null);
						SetBorderOutline(objBorders, XlBordersIndex.xlEdgeLeft);
						SetBorderOutline(objBorders, XlBordersIndex.xlEdgeRight);
						SetBorderOutline(objBorders, XlBordersIndex.xlEdgeBottom);
						SetBorderOutline(objBorders, XlBordersIndex.xlEdgeTop);
					}

					iDataRow++;
					iRowCount++;
				}
			}

			return true;
		}


		/// <summary>
		/// Save the file to the give path
		/// </summary>
		protected override void SaveWorkBook()
		{
			DateTime date = DateTime.Now;
			// The sortable s pattern contains colons, which are replaced because Windows file
			// names cannot hold them.
			string dateString = date.ToString(@"s");
			dateString = dateString.Replace(':', '_');

			// m_sConfig serves as the output folder; the file name is the report name, an
			// underscore and the timestamp, with an .xls extension.
			string strFullPath = Path.Combine(m_sConfig, string.Format("{0}_{1}.xls", m_reportName, dateString));
			// The folder is created before the length check, so it can exist even when the save is
			// refused.
			if (!Directory.Exists(Path.GetDirectoryName(strFullPath)))
			{
				BaseConfig.CreateDirectory(Path.GetDirectoryName(strFullPath));
			}

			if (strFullPath.Length > 218) //Max path limit set to 218 in consent
			{
				m_ErrorMessage = string.Format("File path \"{0}\" exceeds the max length {1}!", strFullPath, 218);
				throw new Exception(m_ErrorMessage);
			}

			parameters = new object[] { strFullPath };

			try
			{
				// Late-bound SaveAs with the full path as its only argument; any failure is
				// rethrown as a new Exception carrying only the message.
				m_objBook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, m_objBook, parameters);
			}
			catch (Exception ex)
			{
				m_ErrorMessage = string.Format("Error while saving Excel report. Err Message: {0}", ex.Message);
				throw new Exception(m_ErrorMessage);
			}

			// Set only after a successful save; DisplayOnly depends on it.
			m_reportFilePath = strFullPath;
		}

		/// <summary>
		/// Set report header values for the worksheet.
		/// </summary>
		/// <param name="saRet">String to hold header data</param>
		/// <returns>Number of wor set as header</returns>
		protected int SetReportHeader(ref string[,] saRet, string topic)
		{
			// Writes the uppercased topic to the top-left cell and returns 1, the number of header
			// rows used.
			saRet[0, 0] = topic.ToUpper(); //get headers from outside

			return 1;
		}

		protected override void InitWorkSheet(object objBook, bool isAdvanced)
		{
			// The topic list is read before the base worksheet setup runs; SettingData indexes
			// XmlHelper.Topics by sheet index.
			XmlHelper.ReadAllTopics();

			base.InitWorkSheet(objBook, isAdvanced);
		}
	}
}
