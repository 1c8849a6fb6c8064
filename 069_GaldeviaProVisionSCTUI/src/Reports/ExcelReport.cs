/*
 * Builds an Excel workbook report from rule topics: a cover page, an executive summary page and
 * one data sheet per topic. Each Setting method fills a string grid (saRet) that the base class
 * populates, and moves the shared index on by one. Each Configure method then formats cells at row
 * positions that must match the layout the matching Setting method wrote. SettingData leaves the
 * current topic and the feature-description height in fields that ConfigureSpreadsheet reads, so
 * both must run for the same topic. SaveWorkBook writes a timestamped .xls under the config path,
 * and DisplayOnly opens that saved file.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Galdevia.ProVision.SCT.Model;
using System.Data;
using Galdevia.ProVision.SCT.Data;
using Microsoft.Office.Interop.Excel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonModel;
using static Galdevia.ProVision.SCT.Model.CMTables;

namespace Galdevia.ProVision.SCT.UI.Reports
{
    public class ExcelReport : BaseExcel
    {

        /// <summary>
        /// Output folder for SaveWorkBook, and the key handed to GetSelectedConfig on the cover
        /// page.
        /// </summary>
        private string m_sConfig;
        private string m_sCustomerName;
        private string m_sDescription;
        private int m_iDescLength;
        /// <summary>
        /// Counts the steps of the current topic whose run state exists and is not NotExecuted;
        /// reset at the start of every SettingData call.
        /// </summary>
        private int m_RuleExecutedCount;
        /// <summary>
        /// Topic of the sheet being built, set by SettingData and reused by ConfigureSpreadsheet to
        /// fetch the same step descriptions and tables.
        /// </summary>
        private string m_RuleTopic;
        private string strRecommendation;
        /// <summary>
        /// Rows reserved below the "Feature Description" header; defaults to 2 when the topic has
        /// no description, so an empty description still leaves two blank rows that
        /// ConfigureSpreadsheet formats.
        /// </summary>
        private int m_iFeatureDescLength = 2;
        /// <summary>
        /// Rows taken by the last non-empty recommendation; recomputed per step in both the sizing
        /// and the formatting passes.
        /// </summary>
        private int m_iRecommendationLength = 2;

        public ExcelReport(string reportName, string customerName, DataGridView[] dt, string sConfig, string sDescription)
            : base(reportName, dt)
        {
            // Set again after the base constructor so this class keeps its own reference to the
            // grids passed in.
            m_reportTable = dt;
            m_sCustomerName = customerName;
            m_sConfig = sConfig;
            m_sDescription = sDescription;
        }

        #region override methods

        /// <summary>
        /// Works only after SaveWorkBook has succeeded, because that is the only shown place
        /// m_reportFilePath is set; otherwise it throws.
        /// </summary>
        public void DisplayOnly()
        {
            if (!string.IsNullOrEmpty(m_reportFilePath))
                WindowHelper.OpenFileInDefaultEditor(m_reportFilePath);
            else
                throw new Exception("Report does not exist!");
        }

        protected override string SourcePath
        {
            get
            {
                // Takes the folder of the running assembly, steps up one level, then appends
                // Data\SCT, so the data folder sits beside the executable's folder rather than
                // inside it.
                string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                exePath = Path.GetDirectoryName(exePath);
                return Path.Combine(exePath, @"Data\SCT");
            }
        }

        protected override string[] SheetNames
        {
            // Sheet names come from the GenerateReport singleton, not from the grids passed to the
            // constructor.
            get { return GenerateReport.Instance.ReportTables; }
        }

        /// <summary>
        /// Runs in two passes over the same steps: the first only counts rows and columns to size
        /// saRet, the second writes the cells. Both passes must walk the steps, descriptions,
        /// tables and recommendations in the same order, or rows are lost or written past the
        /// array.
        /// </summary>
        protected override bool SettingData(ref int iColumnCnt, ref string[,] saRet, ref int index)
        {
            // Starts at 1 for the title row; the feature-description header adds one more below.
            m_rowCount = 1;
            iColumnCnt = 4;
            int iDescRowCount = 0;
            int iRowCnt = 0;
            int iStepCount = 0;
            string description;
            string strStepStatus = string.Empty;
            m_RuleExecutedCount = 0;
            m_iFeatureDescLength = 2;

            // index is one-based against the topic list, so index 1 reads Topics[0]; the increment
            // before returning moves the next call to the next topic.
            m_RuleTopic = XmlHelper.Topics[index - 1].ToString();

            // Fills XmlHelper.Steps for this topic; both loops below and ConfigureSpreadsheet
            // iterate that list.
            XmlHelper.ReadStepsForTopic(m_RuleTopic);

            //Retrieve the Feature description
            description = XmlHelper.GetFeatureDescriptionForTopic(m_RuleTopic);

            if (!string.IsNullOrEmpty(description))
            {
                m_rowCount++;
                // Replaces the default height of 2 with the number of rows the text needs.
                m_iFeatureDescLength = GetExcelRowsRequiredForText(description, m_RuleTopic);
            }

            foreach (string step in XmlHelper.Steps)
            {
                // Two rows per step for the step name and the execution-status row; the spacer row
                // above each step name is counted through iStepCount.
                iDescRowCount = iDescRowCount + 2;
                iStepCount++;
                //Retrieve the steps description
                strStepStatus = XmlHelper.GetDescriptionForStep(m_RuleTopic, step);

                if (!string.IsNullOrEmpty(strStepStatus))
                    iDescRowCount++;

                // Finds the step's run state by comparing names without regard to case, taking the
                // first match; Success is null when no run state exists for the step.
                var Success = (from steps in CMTables.ReportData.StepRunState.Where(steps => steps.Step.ToLower() == step.ToLower())
                               select new { success = steps.Success }).FirstOrDefault();

                foreach (System.Data.DataTable m_Table in CMTableData.GetTableDataForStep(m_RuleTopic, step))
                {
                    if (m_Table.Rows.Count > 0)
                    {                        
                        // The sheet is as wide as its widest non-empty table, never narrower than
                        // 4 columns.
                        if (m_Table.Columns.Count > iColumnCnt)
                            iColumnCnt = m_Table.Columns.Count;

                        // Each non-empty table needs its data rows plus a header row, with one
                        // more row of margin; empty tables take no space.
                        iRowCnt = iRowCnt + m_Table.Rows.Count + 2;
                    }
                }

                //Retrieve the steps recommendation
                strRecommendation = XmlHelper.GetRecommendationForStep(m_RuleTopic, step);

                if (!string.IsNullOrEmpty(strRecommendation))
                {
                    iDescRowCount++;
                    // One row for the "Recommended Action" label plus the rows the text needs.
                    m_iRecommendationLength = GetExcelRowsRequiredForText(strRecommendation, m_RuleTopic);
                    iDescRowCount = iDescRowCount + m_iRecommendationLength;
                }
                // Steps with no run state at all are not counted as executed.
                if (Success != null)
                {
                     if (Success.success != SCTSuccess.NotExecuted.ToString())
                     {
                         m_RuleExecutedCount++;
                     }
                }
            }

            // Adds 10 spare rows. Example: a feature description needing 3 rows, and two steps,
            // each with a description and one 5-row table and no recommendation: m_rowCount = 2 +
            // (3 + 6 + 2 + 14) + 10 = 37.
            m_rowCount = m_rowCount + (m_iFeatureDescLength + iDescRowCount + iStepCount + iRowCnt) + 10;

            // Returns before allocating, so saRet is left unchanged when a table is wider than
            // Excel allows.
            if (iColumnCnt > MAX_EXCEL_COLUMN)
                return false;
            // Initialize the data array index
            int iRow = 0;
            int iColumn = 0;
            int iColumns = 0;
            saRet = new string[m_rowCount, iColumnCnt];

            #region Generate report rows
            //Set the report name
            saRet[iRow, iColumn] = m_RuleTopic.ToUpper();
            iRow++;
            saRet[iRow, iColumn] = "Feature Description".ToUpper();
            iRow++;
            saRet[iRow, iColumn] = description;
            // Skips the full reserved height even when the description is empty, so the layout
            // matches ConfigureSpreadsheet.
            iRow = iRow + m_iFeatureDescLength;

            // Second pass: writes cells in exactly the order the first pass counted them.
            foreach (string step in XmlHelper.Steps)
            {
                //Set Table name  
                iRow++;
                saRet[iRow, iColumn] = step.ToUpper();
                iRow++;

                //Description                
                strStepStatus = XmlHelper.GetDescriptionForStep(m_RuleTopic, step);

                // ConfigureSpreadsheet formats a description row only when the step has a
                // description, matching the row written here.
                if (!string.IsNullOrEmpty(strStepStatus))
                {
                    saRet[iRow, iColumn] = strStepStatus;
                    iRow++;
                }

                var Success = (from steps in CMTables.ReportData.StepRunState.Where(steps => steps.Step.ToLower() == step.ToLower())
                               select new { success = steps.Success }).FirstOrDefault();

                // Only TestPassed and NoRecords get status text. Any other state, or a missing
                // one, still uses up the status row as a blank, because ConfigureSpreadsheet
                // formats that row either way.
                if (Success != null)
                {
                    if (Success.success == SCTSuccess.TestPassed.ToString())
                    {
                        saRet[iRow, iColumn] = string.Format("{0}: {1}", "Execution Status", "Step Successful");
                        iRow++;
                    }
                    else if (Success.success == SCTSuccess.NoRecords.ToString())
                    {
                        saRet[iRow, iColumn] = string.Format("{0}: {1}", "Execution Status", "No Records");
                        iRow++;
                    }
                    else
                    {
                        iRow++;
                    }
                }
                else
                {
                    iRow++;
                }

                #region Generate Results

                foreach (System.Data.DataTable m_Table in CMTableData.GetTableDataForStep(m_RuleTopic, step))
                {
                    if (m_Table.Rows.Count > 0)
                    {
                        //Define column headers                        
                        int iTableColumn = 0;

                        // Captions start in column 0; tables narrower than iColumnCnt leave the
                        // remaining cells of their rows null.
                        foreach (DataColumn colHeader in m_Table.Columns)
                        {
                            saRet[iRow, iTableColumn] = colHeader.Caption;
                            iTableColumn++;
                        }

                        iRow++;
                        iColumns = m_Table.Columns.Count;

                        // Insert data into report table
                        foreach (DataRow row in m_Table.Rows)
                        {
                            for (iTableColumn = 0; iTableColumn < iColumns; iTableColumn++)
                            {
                                // DBNull values print as empty strings through ToString.
                                saRet[iRow, iTableColumn] = row[iTableColumn].ToString();
                            }
                            iRow++;
                        }
                    }
                }
                #endregion

                //Recommendation                
                strRecommendation = XmlHelper.GetRecommendationForStep(m_RuleTopic, step);

                if (!string.IsNullOrEmpty(strRecommendation))
                {
                    saRet[iRow, iColumn] = "Recommended Action";
                    iRow++;
                    saRet[iRow, iColumn] = strRecommendation;
                    // Recomputed with the same inputs as in the sizing pass, so it advances by the
                    // same number of rows that were reserved there.
                    m_iRecommendationLength = GetExcelRowsRequiredForText(strRecommendation, m_RuleTopic);
                    iRow = iRow + m_iRecommendationLength;
                }
            }

            #endregion

            // Moves the caller's index on to the next topic sheet.
            index++;
            return true;
        }
        /// <summary>
        /// Writes the project details into a fixed 25 by 11 grid starting at row 18, leaving the
        /// rows above empty. It then populates the sheet and formats each details row. Unlike
        /// SettingData, this method populates the spreadsheet itself.
        /// </summary>
        protected override bool SettingCoverPage(ref int iColumnCnt, ref string[,] saRet, ref int index, string[] colorCodeForEachRow)
        {
            m_rowCount = 18;
            iColumnCnt = 2;
            saRet = new string[25, 11];
            string strDetail = string.Empty;

            #region Generate report rows      

            saRet[m_rowCount, 0] = "Project Name - " + m_reportName;
            m_rowCount++;

            // An empty or null customer name or description prints as "<Not Defined>".
            strDetail = string.IsNullOrEmpty(m_sCustomerName) ? "<Not Defined>" : m_sCustomerName;
            saRet[m_rowCount, 0] = "Customer Name - " + strDetail;
            m_rowCount++;

            strDetail = string.IsNullOrEmpty(m_sDescription) ? "<Not Defined>" : m_sDescription;
            saRet[m_rowCount, 0] = "Description - " + strDetail;
            m_rowCount++;

            DateTime time = DateTime.Now;
            string format = "F";
            // The "F" format gives the full date and long time in the current culture.
            string cultureString = time.ToString(format);
            saRet[m_rowCount, 0] = "Time Produced - " + cultureString;
            m_rowCount++;

            string strSelectedConfig = GenerateReport.Instance.GetSelectedConfig(m_sConfig);
            saRet[m_rowCount, 0] = "Selected Config - " + strSelectedConfig;
            // Leaves m_rowCount at 24 after the five detail rows and a blank row.
            m_rowCount = m_rowCount + 2;

            #endregion

            index++;
            // A failed populate ends through Exit with FAIL_ON_POPULATE.
            if (!PopulateSpreadsheet(iColumnCnt, saRet, colorCodeForEachRow))
                Exit(FAIL_ON_POPULATE);

            // The arguments 19 to 23 are each one higher than the grid rows 18 to 22 written
            // above.
            ProcessCoverPageDetails(19);

            ProcessCoverPageDetails(20);

            ProcessCoverPageDetails(21);

            ProcessCoverPageDetails(22);

            ProcessCoverPageDetails(23);

            return true;
        }
        /// <summary>
        /// Sizes and fills the summary grid from the ExecutiveSummary table: a title row, two blank
        /// rows, an optional two-row summary text, then a header row and one row per data row.
        /// colorCodeForEachRow is replaced with a new array one entry longer than the grid, and the
        /// sheet is populated here before returning.
        /// </summary>
        protected override bool SettingSummaryPage(ref int iColumnCnt, ref string[,] saRet, ref int index, ref string[] colorCodeForEachRow)
        {
            // Setting data for summary page

            string strExecutiveSummary = string.Empty;
            int iDescRowCount = 0;
            m_rowCount = 0;
            iColumnCnt = 2;
           
            dtx = null;

            strExecutiveSummary = XmlHelper.GetExecutiveSummary();

            // Two rows are reserved for the summary text only when it is non-empty.
            if (!string.IsNullOrEmpty(strExecutiveSummary))
                iDescRowCount = 2;

            #region Generate Report Rows

            dtx = CMTables.ReportData.ExecutiveSummary;
            if(dtx != null)
            {
                if (dtx.Columns.Count > iColumnCnt)
                    iColumnCnt = dtx.Columns.Count;
            }

            if (iColumnCnt > MAX_EXCEL_COLUMN)
                return false;

            m_rowCount++;
            // Example: a summary text present and 10 data rows, with m_iDescLength at 0:
            // m_rowCount = 1 + 2 + 10 + 0 + 5 = 18.
            m_rowCount = m_rowCount + iDescRowCount + dtx.Rows.Count + m_iDescLength + 5;
            saRet = new string[m_rowCount, iColumnCnt];
            colorCodeForEachRow = new string[m_rowCount + 1];
            // Initialize the array index
            int iColumn = 0;
            int iRow = 0;
            int iRows = 0;
            saRet[iRow, iColumn] = m_ExcelPageToProcess.ToUpper();
            // The title is on row 0 and rows 1 and 2 stay blank, so content starts on row 3;
            // ConfigureSummaryPage starts its offsets from the same row 3.
            iRow = iRow + 3;

            //Executive Summary Page
            if (m_ExcelPageToProcess == "Executive Summary" && !string.IsNullOrEmpty(strExecutiveSummary))
            {
                saRet[iRow, iColumn] = strExecutiveSummary;
                iRow = iRow + iDescRowCount;
            }

            // Insert header into report table
            if (dtx.Rows.Count > 0)
            {
                foreach (DataColumn colHeader in dtx.Columns)
                {
                    saRet[iRow, iColumn] = colHeader.Caption;
                    iColumn++;
                }

                iRow++;
                iRows = dtx.Columns.Count;
                // Insert data into report table
                foreach (DataRow row in dtx.Rows)
                {
                    // Column is reset for each data row because the header loop above left it at
                    // the column count.
                    iColumn = 0;
                    for (; iColumn < iRows; iColumn++)
                    {
                        saRet[iRow, iColumn] = row[iColumn].ToString();
                    }
                    iRow++;
                }
            }
            #endregion

            if (!PopulateSpreadsheet(iColumnCnt, saRet, colorCodeForEachRow))
                Exit(FAIL_ON_POPULATE);

            index++;
            return true;
        }

        /// <summary>
        /// Formats the topic sheet by walking the same layout as SettingData's second pass; iColumn
        /// here counts rows, mirroring iRow there. It reads the topic and feature-description
        /// height that SettingData left in the fields, so it must follow SettingData for the same
        /// topic.
        /// </summary>
        protected override bool ConfigureSpreadsheet(int iColumnCnt, string[] colorCodeForEachRow)
        {
            int iColumn = 0;
            int iColumns = 0;
            string strCell = null;
            object range = null;

            #region Generate report rows

            //Set the report name
            ProcessHeaderCells(iColumn, iColumnCnt, 13);
            // Skip the title row, matching SettingData.
            iColumn = iColumn + 1;

            //Set the Feature description header
            ProcessHeaderCells(iColumn, iColumnCnt, 10);
            iColumn++;
            // Uses the height SettingData stored, so the default of 2 applies when the topic has
            // no feature description.
            ProcessDescriptionCells(iColumn, iColumnCnt, m_iFeatureDescLength);
            iColumn = iColumn + m_iFeatureDescLength;     

            foreach (string step in XmlHelper.Steps)
            {
                //Set the step/table name
                iColumn++;
                // The increment before and after this call mirrors the spacer row and the
                // step-name row written in SettingData.
                ProcessHeaderCells(iColumn, iColumnCnt, 10);
                iColumn++;

                //Description            
                if (!string.IsNullOrEmpty(XmlHelper.GetDescriptionForStep(m_RuleTopic, step)))
                {
                    ProcessDescriptionCells(iColumn, iColumnCnt, 1);
                    iColumn++;
                }

                // Formats the execution-status row, which SettingData writes as text or leaves
                // blank.
                ProcessHeaderCells(iColumn, iColumnCnt, 9);
                iColumn++;

                // Tables are formatted whether or not a run state exists, as SettingData writes
                // them either way.
                foreach (System.Data.DataTable m_Table in CMTableData.GetTableDataForStep(m_RuleTopic, step))
                {
                    if (m_Table.Rows.Count > 0)
                    {
                        //Define column headers
                        iColumns = m_Table.Columns.Count;
                        // Formats the header row of the table; the data rows follow directly below
                        // it, with no gap row between tables.
                        FormatColHeader(iColumns, iColumn, strCell, range);

                        iColumn++;
                        FormatTableCells(iColumn, iColumns, m_Table.Rows.Count);

                        //Advance the counters
                        iColumn = iColumn + m_Table.Rows.Count;
                    }
                }
                
                //Recommendation
                strRecommendation = XmlHelper.GetRecommendationForStep(m_RuleTopic, step);

                if (!string.IsNullOrEmpty(strRecommendation))
                {
                    ProcessHeaderCells(iColumn, iColumnCnt, 9);
                    iColumn++;
                    // Recomputed so this pass advances by the same number of rows the write pass
                    // used.
                    m_iRecommendationLength = GetExcelRowsRequiredForText(strRecommendation, m_RuleTopic);
                    ProcessDescriptionCells(iColumn, iColumnCnt, m_iRecommendationLength);
                    iColumn = iColumn + m_iRecommendationLength;
                }
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Formats the summary page rows that SettingSummaryPage wrote. Row numbers here are the
        /// Excel row numbers built into cell names such as "A6". Per-row colouring reads
        /// colorCodeForEachRow by those row numbers, so that array must line up with the sheet
        /// rows.
        /// </summary>
        protected override bool ConfigureSummaryPage(int iColumnCnt, string[] colorCodeForEachRow)
        {
            /* Configuring excel spread sheet includes merging  particular cells in excel spread sheet
            * togethor and setting the text style and text orientation*/

            int iColumn = 0;
            int iDescRows = 0;
            string tempCellPoint = string.Empty;
            string strCell;
            string strtext;
            object range = null;

            int iOverViewRowCount = 0;

            dtx = null;

            dtx = CMTables.ReportData.ExecutiveSummary;
            iOverViewRowCount = dtx.Rows.Count;

            //Set the report header
            ProcessHeaderCells(iColumn, iColumnCnt, 13);

            //Set the Excutive Summary Header
            iColumn = iColumn + 3;
            string strExecutiveSummary = XmlHelper.GetExecutiveSummary();
            if (!string.IsNullOrEmpty(strExecutiveSummary))
            {
                iDescRows = 2;
                ProcessDescriptionCells(iColumn, iColumnCnt, iDescRows);
                iColumn = iColumn + iDescRows;
            }
            iColumn++;

            if (dtx != null)
            {
                if (dtx.Rows.Count > 0)
                {
                    // Setting the cells for Top Validation problems during validation.
                    strCell = "A" + iColumn.ToString();
                    range = GetRange(m_objSheet, strCell, strCell);
                    SetColumnHeaderInterior(range, iColumnCnt, 49);

                    // Every header cell gets header font styling and is centered horizontally
                    // across all iColumnCnt columns.
                    for (int count = 0; count < iColumnCnt; count++)
                    {
                        strCell = GetColumnName(count + 1) + iColumn.ToString();
                        range = GetRange(m_objSheet, strCell, strCell);
                        strtext = (string)GetRangeText(range);

                        SetColumnHeaderFont(range, strtext.Length);
                        parameters = new object[1];
                        parameters[0] = Constants.xlCenter;
                        range.GetType().InvokeMember("HorizontalAlignment", System.Reflection.BindingFlags.SetProperty, null, range, parameters);
                    }
                    int startCount = iColumn;
                    int Indx = 0;
                    // Walks one position per data row. Colour fills are applied to the row below
                    // startCount, while wrapping and borders are applied to row startCount itself.
                    for (; startCount < iOverViewRowCount + iColumn; startCount++)
                    {
                        strCell = "A" + (startCount + 1).ToString();
                        tempCellPoint = GetExcelColumn(iColumnCnt) + (startCount + 1).ToString();
                        // Grey rows are merged across the full width, except on the last pass of
                        // the loop.
                        if (colorCodeForEachRow[startCount] == "Grey" && (Indx) < iOverViewRowCount - 1)
                        {
                            range = GetRange(m_objSheet, strCell, tempCellPoint);
                            MergeCells(range);
                        }
                        else if (colorCodeForEachRow[startCount] == "Red")
                        {
                            // Red, Yellow and Blue colour only the last column's cell, each with
                            // its own colour index.
                            range = GetRange(m_objSheet, tempCellPoint, tempCellPoint);
                            SetColumnHeaderInterior(range, 1, 3);
                        }
                        else if (colorCodeForEachRow[startCount] == "Yellow")
                        {
                            range = GetRange(m_objSheet, tempCellPoint, tempCellPoint);
                            SetColumnHeaderInterior(range, 1, 36);
                        }
                        else if (colorCodeForEachRow[startCount] == "Blue")
                        {
                            range = GetRange(m_objSheet, tempCellPoint, tempCellPoint);
                            SetColumnHeaderInterior(range, 1, 34);
                        }
                        else if (colorCodeForEachRow[startCount] == "Black")
                        {
                            // Black bolds the text of the last column's cell, then colours the
                            // whole row from column A to the last column.
                            range = GetRange(m_objSheet, tempCellPoint, tempCellPoint);
                            strtext = (string)GetRangeText(range);
                            SetRangeBold(range, 0, strtext.Length, true);
                            range = GetRange(m_objSheet, strCell, tempCellPoint);
                            SetColumnHeaderInterior(range, 2, 15);
                        }
                        // Setting the Excel spread sheet for single top validation.
                        for (int count = 0; count < iColumnCnt; count++)
                        {
                            strCell = GetColumnName(count + 1) + (startCount).ToString();
                            range = GetRange(m_objSheet, strCell, strCell);
                            WrapText(range);
                            parameters = new object[1];
                            parameters[0] = Constants.xlTop;
                            range.GetType().InvokeMember("VerticalAlignment", System.Reflection.BindingFlags.SetProperty, null, range, parameters);
                            object borders = range.GetType().InvokeMember("Borders", System.Reflection.BindingFlags.GetProperty, null, range, null);
                            SetBorderOutline(borders, XlBordersIndex.xlEdgeLeft);
                            SetBorderOutline(borders, XlBordersIndex.xlEdgeRight);
                            SetBorderOutline(borders, XlBordersIndex.xlEdgeBottom);
                            SetBorderOutline(borders, XlBordersIndex.xlEdgeTop);
                        }
                        Indx++;
                    }
                }
            }
            return true;
        }

        protected override void SaveWorkBook()
        {
            // The sortable "s" format contains colons, which are replaced with underscores because
            // Windows file names cannot contain colons.
            DateTime time = DateTime.Now;
            string format = "s";
            string cultureString = time.ToString(format);
            cultureString = cultureString.Replace(':', '_');


            // The file is named after the report and the timestamp and is saved in the m_sConfig
            // folder, which is created if it does not exist.
            string strFilename = Path.Combine(m_sConfig, string.Format("{0}_{1}.xls", m_reportName, cultureString));
            if (!Directory.Exists(Path.GetDirectoryName(strFilename)))
            {
                BaseConfig.CreateDirectory(Path.GetDirectoryName(strFilename));
            }

            // Paths longer than 218 characters are rejected before SaveAs is attempted.
            if (strFilename.Length > 218)
            {
                m_ErrorMessage = string.Format("File path \"{0}\" exceeds the max length {1}!", strFilename, 218);
                throw new Exception(m_ErrorMessage);
            }
            parameters = new object[1];
            parameters[0] = strFilename;

            try
            {
                // SaveAs is called late-bound with only the file name, so its other arguments take
                // their defaults.
                m_objBook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, m_objBook, parameters);
            }
            catch (Exception e)
            {
                // Rethrows with the original message folded into the text; the original exception
                // is not kept as the inner exception.
                m_ErrorMessage = string.Format("Error while saving Excel report. Err Message: {0}", e.Message);
                throw new Exception(m_ErrorMessage);
            }
            // Set only after a successful save, which is what lets DisplayOnly find the file.
            m_reportFilePath = strFilename;
        }

        #endregion override methods
       

        /// <summary>
        /// Writes the upper-cased topic into the top-left cell and returns 1, the next free row.
        /// </summary>
        protected int SetReportHeader(ref string[,] saRet, string topic)
        {
            // setting the report header
            saRet[0, 0] = topic.ToUpper();
            return 1;
        }

        /// <summary>
        /// Loads every topic into XmlHelper before passing the workbook on to the base
        /// initialization.
        /// </summary>
        protected override void InitWorkSheet(object objBook)
        {
            XmlHelper.ReadAllTopics();
            base.InitWorkSheet(objBook);
        }
    }
}
