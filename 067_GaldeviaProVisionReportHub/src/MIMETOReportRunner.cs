using Galdevia.ProVision.ReportHub.Data;
using System.Runtime.Serialization.Json;
using Galdevia.ProVision.ReportHub.Model;
using System.IO;
using System.Text;
using System;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;

namespace Galdevia.ProVision.ReportHub
{
    /// <summary>
    /// MIMETO report runner
    /// This class used to RUN MIMETO report and genrate spread sheet
    /// </summary>
    public class MIMETOReportRunner : ReportRunner
    {
        //Excel file
        private const string EXCEL_FILE_TEMPLATE = "MIMETOReport.xls";
        //reportName
        string reportName = "MIMETO Spreadsheet Report";
        //column value
        string sCell = "A2";
        //Column framing as per spread sheet
        private Dictionary<int, int> columnSquence = new Dictionary<int, int>() { { 2, 4 }, { 14, 17 }, { 18, 77 }, { 78, 106 }, { 109, 120 } };
        //Datarows create as per MimeToDataset
        private MIMETODataSet.MimetoSetRow excelData;
        //Path of the text file holding the report data
        string textFilePath;
        //Data table used for the report
        private DataTable m_reportTable;
        //Row count
        private int m_rowCount;
        //Column count
        private int iColumnCnt;
        //Spreadsheet cell values
        private string[,] saRet;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="detailsData"></param>
        /// <param name="config"></param>
        /// <param name="adapter"></param>
        public MIMETOReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter) : base(detailsData, config, adapter)
        {
            textFilePath = this.m_sConfig;
            // The config value arrives as the text file path; it is kept in textFilePath and
            // m_sConfig is cut back to its folder, which assumes the path holds at least one
            // slash.
            int posLastSlash = this.m_sConfig.LastIndexOfAny(new char[] { '\\', '/' });
            this.m_sConfig = this.m_sConfig.Substring(0, posLastSlash);
        }

        /// <summary>
        /// Run the report
        /// This method call main method
        /// </summary>
        public override void RunReport()
        {
            StartReport();
        }

        /// <summary>
        /// Display the data based on selected option
        /// </summary>
        /// <param name="rep"></param>
        /// <param name="worker"></param>
        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            //Get Response from text client data
            MIMETOReportData response = GetTextFileData();
            //Object of MIMETODataset
            MIMETODataSet ds = new MIMETODataSet();
            //Frame the data table
            foreach (AgentIds agentid in response.agentIds)
            {
                // Every agent is compared with every station, so the work grows as agents times
                // stations, and each match adds one row.
                foreach (var station in response.stationData)
                {
                    var mimetoAttribute = station.mimetoData;
                    //if login id of agent and station are same, set the value for them
                    if (mimetoAttribute != null && agentid.loginId == mimetoAttribute.loginId)
                    {
                        // For a "Last,First" name the first name is the part after the comma, e.g.
                        // "Doe,John" gives "John" and "Doe".
                        string accfn = GetName(station.name, true);
                        string accln = GetName(station.name, false);
                        string audn = GetUserName(station.email, true);
                        string adun = GetUserName(station.email, false);
                        string ausu = GetSipUri(station.phoneNumber, true, response.SmgrUserCommProfile);
                        string adsu = GetSipUri(station.phoneNumber, false, response.SmgrUserCommProfile);
                        // Field order must match the MimetoSet column order, because SettingData
                        // later maps columns by position.
                        excelData = ds.MimetoSet.AddMimetoSetRow(accfn, accln, agentid.loginId, mimetoAttribute.groupName, mimetoAttribute.template,
                                       audn, adun, audn, "<default-password>", mimetoAttribute.contactType, "dummy skill for Observers", agentid.level1,
                                       mimetoAttribute.profile, station.phoneNumber, ausu.ToString(),
                                       station.password, adsu.ToString(), station.phoneNumber);
                    }
                }
            }
            //Check excel data values are empty or nit
            if (excelData != null)
            {

                // excelData is set only when some agent matched a station, so an empty match
                // produces no spreadsheet.
                SettingData(ref iColumnCnt, ref m_rowCount, ref saRet, ds.MimetoSet);
                int worksheetNo = 0;
                List<string> wsrs = GetWorkSheets();
                m_report.SetWorkSheets(wsrs.Count);
                m_report.OpenWorksheet(worksheetNo, reportName);
                m_report.PopulateSpreadsheet(reportName, sCell, iColumnCnt, m_rowCount, saRet);
                ConfigureSpreadsheet(iColumnCnt);
            }
        }

        // Extract the first name and last name 
        public string GetName(string name, bool firstName)
        {
            //Check if it contains comma and start with comma
            if (name.Contains(",") & (!name.StartsWith(",")))
            {
                if (firstName)
                {
                    string[] result = name.Split(',');
                    // Only the text between the first and second comma is returned, with any
                    // spaces kept; a trailing comma gives an empty first name.
                    return result[1];
                }
                else
                {
                    string[] result = name.Split(',');
                    return result[0];
                }
            }
            return name;
        }
        // Extract the username considering email as username@domain 
        public string GetUserName(string email, bool username)
        {
            //Check email data is not null
            if (!string.IsNullOrEmpty(email))
            {
                //Split by @
                string[] emailData = email.Split('@');
                //if splitted data length is 2, select first part for usernmae and second part for domain
                if (emailData.Length == 2)
                {
                    if (username)
                    {
                        return emailData[0];
                    }
                    else
                    {
                        return emailData[1];
                    }
                }
            }
            return "";
        }
        // Extract the sip uRI String
        public string GetSipUri(string phoneNumber, bool sipUri, string smgrData)
        {
            // SmgrUserCommProfile is split on commas, and the ninth field is used as the SIP
            // domain.
            string[] smgr = smgrData.Split(',');
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                if (sipUri)
                {
                    return string.Format("{0}@{1}", phoneNumber, smgr[8]);
                }
                else
                {
                    // The second form adds a fixed "+1" country prefix, e.g. "5551234" becomes
                    // "+15551234".
                    return "+1" + phoneNumber;
                }
            }
            return "";
        }

        /// <summary>
        /// Formatting the spreadsheet
        /// </summary>
        /// <param name="iColumnCnt"> column count</param>
        public void ConfigureSpreadsheet(int iColumnCnt)
        {
            int iAutoFitRows = 0;
            object rowNoTextParam = null;
            // One extra row is added for the header row above the data.
            iAutoFitRows += m_reportTable.Rows.Count + 1;
            m_report.AutoFitColWidth(iAutoFitRows, iColumnCnt, rowNoTextParam, 0);
        }

        /// <summary>
        /// Setting data, this method formed as per pro provision common
        /// </summary>
        /// <param name="iColumnCnt"> column count</param>
        /// <param name="m_rowCount">row count</param>
        /// <param name="saRet">Single data type value </param>
        /// <param name="dt"> Datatable </param>
        public void SettingData(ref int iColumnCnt, ref int m_rowCount, ref string[,] saRet, System.Data.DataTable dt)
        {
            m_reportTable = dt;
            m_rowCount = 0;
            // The sheet is at least 121 columns wide, because mapped columns reach index 120.
            iColumnCnt = 121;
            if (m_reportTable.Columns.Count > iColumnCnt)
            {
                iColumnCnt = m_reportTable.Columns.Count;
            }
            //Count rows temp this value is one , after adding row this value increminted
            m_rowCount = m_rowCount + m_reportTable.Rows.Count + 1;

            int colNew = 0;
            int j = 0;
            int j2 = 0;
            int row = 0;

            int columnCount = 0;
            saRet = new string[m_rowCount, iColumnCnt];

            //if datatable have rows
            if (m_reportTable.Rows.Count > 0)
            {
                //Total number of columns in string
                j2 = m_reportTable.Columns.Count;
                //Loop the data row and fill value in string row based on 
                foreach (DataRow dataRow in m_reportTable.Rows)
                {
                    colNew = 0;
                    for (j = 0; j < j2; j++)
                    {
                        // columnSquence makes the output skip over template columns. When the
                        // running column index equals a key, it jumps to that key's value, e.g.
                        // 0,1,2→4,5…, so successive fields land at 0,1,4,5,…,14→17,18→77 and so
                        // on.
                        colNew = columnSquence.TryGetValue(colNew, out columnCount) ? columnCount : colNew;
                        saRet[row, colNew] = dataRow[j].ToString();
                        colNew = colNew + 1;
                    }
                    row++;
                }
            }
        }

        /// <summary>
        /// Read the data from text file
        /// </summary>
        /// <returns></returns>
        private MIMETOReportData GetTextFileData()
        {
            try
            {
                string readText = File.ReadAllText(textFilePath, Encoding.UTF8);
                MIMETOReportData data = new MIMETOReportData();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(MIMETOReportData));
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(readText)))
                {
                    // If the JSON does not deserialize to MIMETOReportData, the "as" cast yields null
                    // instead of throwing.
                    data = ser.ReadObject(ms) as MIMETOReportData;
                }
                return data;
            }
            catch
            {
                // On a read or parse failure, Excel is closed and any partly created report file
                // is deleted before the user sees an error; with no m_report the method returns
                // null.
                if (m_report != null)
                {
                    m_report.CloseExcel();
                    if (!string.IsNullOrEmpty(m_report.ReportFile) && File.Exists(m_report.ReportFile))
                    {
                        File.Delete(m_report.ReportFile);
                    }
                    throw new Exception("Please select a valid Text file..");
                }
                return null;
            }
        }
    }
}
