/*
 * Keeps the report settings in one shared instance: project name, description, the list of
 * configuration paths and the log grids. It also picks which sheet tabs a report has, from the
 * licence and the run options. PerformReportGeneration builds one ExcelReport per configuration
 * the first time, and forwards their progress events to this class's ProgressChanged subscribers.
 * Once a report is marked ready, later calls only reopen the saved files until
 * ResetReportGeneratedFlags clears the flag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.CART.Model;
using System.Windows.Forms;

namespace Galdevia.ProVision.CART.UI.Reports
{
    public delegate void ExcelCallback();
    public delegate void delegateReadAndSaveExcelData(int counter);

    public class GenerateReport
    {
        /// <summary>
        /// Created once when the type is first used; all callers share it through Instance.
        /// </summary>
        private static readonly GenerateReport mInstance = new GenerateReport();

        private bool reportGenerationStopped = false;
        private ArrayList m_ConfigList;
        private string m_ProjectName;
        private string m_ProjectDescription;
        private ExcelReport m_ExcelReport;
        private bool m_isExcelReportReady;
        private DataGridView[] m_LogDataGridView;

        public event ProgressChangedEventHandler ProgressChanged;

        public static GenerateReport Instance
        {
            get { return mInstance; }
        }

        public string ProjectName
        {
            get { return m_ProjectName; }
            set { m_ProjectName = value; }
        }

        public ArrayList ConfigList
        {
            get { return m_ConfigList; }
            set { m_ConfigList = value; }
        }

        public string ProjectDescription
        {
            get { return m_ProjectDescription; }
            set { m_ProjectDescription = value; }
        }

        public bool IsExcelReportReady
        {
            get { return m_isExcelReportReady; }
        }

        public DataGridView[] LogDataGridView
        {
            get { return m_LogDataGridView; }
            set { m_LogDataGridView = value; }
        }

        /// <summary>
        /// Reads and writes lock on the instance, so a flag set from another thread is seen by the
        /// generating thread.
        /// </summary>
        public bool ReportGenerationStopped
        {
            get
            {
                lock (this)
                {
                    return reportGenerationStopped;
                }
            }
            set
            {
                lock (this)
                {
                    reportGenerationStopped = value;
                }
            }
        }

        public string[] ExcelReportTables
        {
            get
            {
                // Without the SLC licence the basic tab list is used. With it, SLC unchecked also
                // gives the basic list; SLC checked with CART unchecked gives the SLC‑only list;
                // both checked gives the full list.
                if (LicenseHelper.IsCARTSLCLicensed)    // SLC License enabled
                {
                    if (!Data.Config.IsRunSLCChecked)    // RunCART is ONLY checked
                    {
                        return excelTableName;
                    }
                    else if (!Data.Config.IsRunCARTChecked)   // RunSLC is ONLY checked
                    {
                        return excelTableNameSLCOnly;
                    }
                    return excelTableNameSLC;   // Both RunSLC and RunCART are CHECKED 
                }

                return excelTableName;
            }

        }

        public string[] ListOfAllExcelTabs
        {
            get { return this.excelTableNameSLC; }
        }

        private string[] excelTableName = { "Cover", "Summary", "Route Pattern", "Trunk Group", "Locations", "DialPlan", "IP Network Region", "ARS-AAR", "COR", "COS Group", "User Defined Rules" };
        private string[] excelTableNameSLC = { "Cover", "Summary", "Route Pattern", "Trunk Group", "Locations", "DialPlan", "IP Network Region", "ARS-AAR", "COR", "COS Group", "Solution Level Checks", "Signaling Group", "System Parameters", "Announcements", "Node Names IP", "IPserver Interface", "IP-Codec-set", "Measurements", "Remote Access", "User Defined Rules" };
        private string[] excelTableNameSLCOnly = { "Cover", "Summary", "Route Pattern", "Trunk Group", "Locations", "DialPlan", "Solution Level Checks", "Signaling Group", "System Parameters", "Announcements", "Node Names IP", "IPserver Interface", "IP-Codec-set", "Measurements", "Remote Access", "User Defined Rules" };

        #region ExcelReportGeneration methods

        public void PerformReportGeneration()
        {

            // The stop flag is cleared before each run, so a stop requested earlier does not end a
            // new run.
            ReportGenerationStopped = false;

            DisplayExcelReport();
        }

        public void ResetReportGeneratedFlags()
        {
            // Makes the next PerformReportGeneration build the workbooks again instead of
            // reopening the old files.
            m_isExcelReportReady = false;
        }

        public void ReportGenerationProgress(int progressValue, string progressInfo, params object[] args)
        {
            // Nothing happens without subscribers; otherwise progressInfo is used as a format
            // string with args and sent with a null sender.
            if (ProgressChanged != null)
            {
                var p = string.Format(progressInfo, args);
                ProgressChanged(null, new ProgressChangedEventArgs(progressValue,p));
            }
        }

        #endregion ExcelReportGeneration methods
        #region Generate Cover Page

        public string GetSelectedConfig(string mConfig)
        {
           
            // Takes what follows "default.px" plus one more character and removes the extensions;
            // for example, "…\default.px\ProjA\cfg1.cfg" gives "ProjA\cfg1". If the marker is
            // absent, IndexOf returns -1 and only the first 10 characters are dropped.
            int idx = mConfig.IndexOf("default.px");
            string strRet = mConfig.Substring(idx + 11, mConfig.Length - (idx + 11)).Replace(".prj", "").Replace(".swi", "").Replace(".cfg", "");
            return strRet;
        }

        #endregion Generate Cover Page
        #region Display Functions

        /// <summary>
        /// Display Excel sheet if user already generated it
        /// </summary>
        private void DisplayExcelReport()
        {
            try
            {
                bool blnResult = false;
                if (!IsExcelReportReady)
                {
                    // Each configuration gets a new ExcelReport that subscribes the handlers
                    // present at that moment. m_ExcelReport and the readiness result both come
                    // from the last configuration in the list; an empty list leaves the report not
                    // ready.
                    foreach (var configFile in m_ConfigList)
                    {
                        m_ExcelReport = new ExcelReport(
                        m_ProjectName,
                        LogDataGridView, (string)configFile, m_ProjectDescription);
                        m_ExcelReport.ProgressChanged += ProgressChanged;
                        blnResult = m_ExcelReport.DisplayReport();
                    }
                    m_isExcelReportReady = blnResult;
                }
                else
                {
                    // Reopens only the files recorded by the report held in m_ExcelReport.
                    m_ExcelReport.DisplayOnly();
                }
            }
            catch(Exception ex)
            {
                // Errors from any configuration stop the loop, are shown to the user, and clear
                // readiness so the next call builds again.
                MessageBox.Show(string.Format("The following error occurred whilst initialising Excel: {0}", ex.Message));
                m_isExcelReportReady = false;
            }
        }
        #endregion
    }
}
