/*
 * Builds a CSV report from a CMS-FCE project's dataset and can save a timestamped copy of it. The
 * constructor stores the project and calls InitialiseTables, which looks up the named report and
 * collects it. For an Estimate report it also collects the Other Report entries that have their
 * own tables, then fills m_reportTables with the matching dataset tables stripped of empty rows.
 * Save copies the produced file into a Renumbering, Estimate or Merge subfolder and points
 * m_reportFilePath at the copy. SetReportHeader writes the project name and time into the header
 * cells.
 */
using System;
using System.IO;
using System.Collections;
using System.Data;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.CMSFCE.Data;


namespace Galdevia.ProVision.CMSFCE.UI
{
	/// <summary>
	/// Derives from CSVReport
	/// It contains Implementaion for SetReportHeader() & Save methods
	/// </summary>
	internal class CMSFCECsvReport : CsvReport
	{
		public const string MERGE_DIRECTORY = "Merge";
		public const string EST_DIRECTORY = "Estimate";
		public const string RENUMBERING_DIRECTORY = "Renumbering";

		#region protect attributes

        protected CMSFCEProject m_project;
		protected ArrayList m_componentReports;
		protected DataTable[] m_reportTables;
		protected int m_numSummaryHeaders;
		protected string m_reportType;
		protected bool m_saveReport;
		

		#endregion
		//******************************************************************************
		//The Initialisetables function
		//initialises the reporttable object and the componentReports objects
		//******************************************************************************

		private void InitialiseTables()
		{
		    int numReportTables = 0;
		    CMSFCEReport reportrow = null;
            // A report name with no matching report throws, so construction fails instead of
            // producing an empty report.
            reportrow = (CMSFCEReport)m_project.ProjectDS.GetReport(m_reportName);
            if (reportrow == null)
            {
                throw new Exception("Table not found: " + m_reportName);
            }
            //get the report type
            //used for positioning the header
            m_reportType = reportrow.ReportType;
            
            // Only Estimate reports collect Other Report tables; for any other type
            // numReportTables is 0 here and becomes 1 after the increment.
            if (m_reportType == "Estimate Report")
            
			{
				numReportTables = CountReportRowsTypeOther();
			}

			numReportTables++;
				
			m_componentReports = new ArrayList();
            m_componentReports.Add(reportrow);
			
			int reportTableCount = 1;

			int i = 0;
			// Example: an Estimate with two Other Report tables gives 2 + 1 = 3. The list gets the
			// main report plus two, the count drops back to 2 and i starts at 1, so the main
			// report is skipped and two tables are loaded. With no Other tables the count stays 1
			// and i stays 0, which loads only the main report's table.
			if (numReportTables > 1)
			{
		        foreach( CMSFCEDataset.ReportsRow row in m_project.ProjectDS.Reports)
			    {
			        //check if ther is actually a table for the report
                    if ((row.Type == "Other Report") && m_project.ProjectDS.Tables.Contains(row.ReportName))
			        {
                        if (m_project.ProjectDS.GetReport(row.ReportName) != null)

                        {
                            m_componentReports.Add(m_project.ProjectDS.GetReport(row.ReportName));
                            reportTableCount++;
                        }
                        // logging added to investigate Issue 914
                        else
                        {
                            Log.Instance().LogEvent(Severity.Error, true, "Cannot find report {0}", row.ReportName);
                        }
                        
                    }
			    }
							
				numReportTables--;
				i++;
			}

            m_reportTables = new DataTable[numReportTables];
            reportTableCount = 0;

            for (; i < m_componentReports.Count; i++)
            {
                CMSFCEReport report = (CMSFCEReport)m_componentReports[i];

                string tableName = report.ReportName;
                // Merge reports read the table named "Merge Report" whatever the report's own name
                // is.
                if (report.ReportType == "Merge Report")
                {
                    tableName = "Merge Report";
                }

                foreach (DataTable dt in m_project.ProjectDS.Tables)
                {
                    if (tableName == dt.TableName)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (IsRowEmpty(dr))
                            {
                                dr.Delete();
                            }
                        }
                        // AcceptChanges commits the deletes, so the removed rows leave the table
                        // before it is stored in the array.
                        dt.AcceptChanges();

                        // A report with no table of that name is skipped without advancing
                        // reportTableCount, which leaves its array slot null.
                        m_reportTables[reportTableCount] = dt;
                        reportTableCount++;
                        break;
                    }
                }
            }
			
		}
		
		public CMSFCECsvReport(string reportName, bool saveReport, CMSFCEProject proj) : base(reportName)
		{
			m_project = proj;
			m_saveReport = saveReport;
			// m_project must be set before this call, since InitialiseTables reads it.
			InitialiseTables();
        }
		
		protected override void Save()
		{
            DateTime dt = DateTime.Now;
            // The sortable "s" pattern contains colons, which Windows file names do not allow, so
            // they are replaced with underscores.
            string fileDate = dt.ToString("s");
            fileDate = fileDate.Replace(':', '_');
            string fileSub = null;
            if (m_reportType == "Renumbering Report")
            {
                fileSub = RENUMBERING_DIRECTORY;
            }
            else
            {
                fileSub = (m_reportType == "Estimate Report") ? EST_DIRECTORY : MERGE_DIRECTORY;
            }

            string destFilePath = m_project.GetReportFilePath(m_reportName, fileSub, fileDate);
			// The directory is created before the length check, so it can remain even when that
			// check throws.
			if (!Directory.Exists(Path.GetDirectoryName(destFilePath)))
			{
                BaseConfig.CreateDirectory(Path.GetDirectoryName(destFilePath));
			}

            if(destFilePath.Length > 218)
            {
                throw new Exception(String.Format("File path \"{0}\" exceeds the max length {1}!",destFilePath, 218));
            }
			
			// File.Copy without overwrite throws if the destination already exists; after the
			// copy, m_reportFilePath refers to the saved copy.
			File.Copy(this.m_reportFilePath, destFilePath);
			this.m_reportFilePath = destFilePath;
		}

        protected void SetReportHeader(ref string[,] saRet)
        {
            // Fills only cells [0,0] and [0,1], so the array needs at least one row and two
            // columns; "F" is the full long date and time pattern.
            saRet[0, 0] = "Project Name - " + m_project.ProjectName;

            DateTime dt = DateTime.Now;
            string dateStr = dt.ToString("F");

            saRet[0, 1] = "Time Produced - " + dateStr;
        }
        // a report is its header rows + all other rows
        //so go through all rows in reports to find rowtype other
		//Counting the no. of Rows of type "Other Report"
		//Returns the no. of tables
		private int CountReportRowsTypeOther()
		{
			int numReportRows = 0;

            foreach( CMSFCEDataset.ReportsRow row in m_project.ProjectDS.Reports)
			{
                // Uses the same test as the collection loop in InitialiseTables, so the count
                // matches the Other Report tables that loop looks for.
                if ((row.Type == "Other Report") && m_project.ProjectDS.Tables.Contains(row.ReportName))
                {
                    numReportRows += 1;
                }
			}

			return numReportRows;
		}

		/// <summary>
		/// A null row, or one whose every value is null or blank after trimming, counts as empty.
		/// DBNull converts to an empty string, so { DBNull, "  " } is empty while { 0 } is not.
		/// </summary>
		public bool IsRowEmpty(DataRow dr)
		{
			if (dr == null)
			{
				return true;
			}

			foreach (Object o in dr.ItemArray)
			{
				if (null != o && o.ToString().Trim() != "")
				{
					return false;
				}
			}
			return true;
		}
    }
}
