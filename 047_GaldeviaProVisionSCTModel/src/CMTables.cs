using Galdevia.ProVision.SCT.Data;

/// <summary>
/// Right now, this class is just wrapping otherwise static data structures.
/// It is not really needed but serves as a placeholder for future code.
/// </summary>
namespace Galdevia.ProVision.SCT.Model
{
    /// <summary>
    /// Initializes CM Table Data
    /// </summary>
    public static class CMTables
    {
        /// <summary>
        /// Data set adapter that are used by models to get CM table data.
        /// </summary>
        private static SCTDatasetAdapter cmTableData;

        /// <summary>
        /// Report dataset with definition of some CM Tables
        /// </summary>
        private static SCTReportDataSet reportData;

        /// <summary>
        /// Gets a data set adapater that can be used to retrive and update the CM Tables
        /// </summary>
        public static SCTDatasetAdapter CMTableData
        {
            // Null until InitializeCMTablesForConfig has run.
            get { return cmTableData; }
        }

        /// <summary>
        /// Gets a report dataset that contain default form values and definition of some CM tables
        /// </summary>
        public static SCTReportDataSet ReportData
        {
            // Null until InitializeCMTablesForConfig has run.
            get { return reportData; }
        }

        /// <summary>
        /// Initiates Configs in CM Table Data.
        /// </summary>
        /// <param name="config">the config type Master/ProcessorA etc</param>
        public static void InitializeCMTablesForConfig(string config, string credentialsPath, string login, string password)
        {
            // Each call replaces both objects, so references taken earlier from CMTableData or
            // ReportData keep pointing at the old instances.
            cmTableData = new SCTDatasetAdapter(config, credentialsPath, login, password);
            // A new report dataset is created on every call, so any values already held in the
            // previous one are dropped with it.
            reportData = new SCTReportDataSet();
        }
    }
}
