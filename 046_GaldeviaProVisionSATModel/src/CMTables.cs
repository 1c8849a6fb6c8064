/*
 * Keeps process-wide data adapters and report datasets in static fields, built per configuration
 * string by two independent initializers: one for the main tables and one for the follow-up
 * tables. Each getter returns null until its initializer has run, and calling an initializer again
 * replaces both of its instances for every caller.
 */
using Galdevia.ProVision.SAT.Data;

namespace Galdevia.ProVision.SAT.Model
{
    public static class CMTables
    {
        private static SATDatasetAdapter cmTableDataAdapter;
        private static SATFollowupDatasetAdapter cmFollowupDataAdapter;
        private static SATReportDataSet reportData;
        private static SATReportFollowupDataset reportFollowupData;

        public static SATDatasetAdapter CMTableDataAdapter
        {
            get { return cmTableDataAdapter; }
        }

        public static SATFollowupDatasetAdapter CMFollowupDataAdapter
        {
            get { return cmFollowupDataAdapter; }
        }

        public static SATReportDataSet ReportData
        {
            get { return reportData; }
        }

        public static SATReportFollowupDataset ReportFollowupData
        {
            get { return reportFollowupData; }
        }

        public static void InitializeCMTablesForConfig(string config)
        {
            // The adapter and its dataset are rebuilt together, so a new CMTableDataAdapter always
            // comes with an empty ReportData.
            cmTableDataAdapter = new SATDatasetAdapter(config);
            reportData = new Galdevia.ProVision.SAT.Data.SATReportDataSet();
        }

        public static void InitializeCMFollowupTablesForConfig(string config)
        {
            cmFollowupDataAdapter = new SATFollowupDatasetAdapter(config);
            reportFollowupData = new Galdevia.ProVision.SAT.Data.SATReportFollowupDataset();
        }
    }
}
