/*
 * Holds the two tables the status-check reports read: one row per step run, with its topic, step
 * and outcome text, and the subject/particulars rows of the executive summary. The constructor
 * registers each table with the data set and adds its string columns, in the order the Add...Row
 * methods pass their values.
 */
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.SCT.Data
{
    /// <summary>
    /// The results of a status check that the reports show: the state each step was run with and
    /// the executive summary.
    /// </summary>
    public class SCTReportDataSet : DataSet
    {
        public readonly StepRunStateDataTable StepRunState = new StepRunStateDataTable("StepRunState");
        public readonly ExecutiveSummaryDataTable ExecutiveSummary = new ExecutiveSummaryDataTable("ExecutiveSummary");

        public SCTReportDataSet()
        {
            DataSetName = "SCTReportDataSet";
            // Columns are added in the order AddStepRunStateRow passes topic, step and success,
            // because Rows.Add fills the columns by position.
            Add(StepRunState, "Topic", "Step", "Success");
            Add(ExecutiveSummary, "Subject", "Particulars");
        }

        private void Add(DataTable table, params string[] columns)
        {
            Tables.Add(table);
            foreach (string column in columns)
            {
                table.Columns.Add(column);
            }
        }

        public class StepRunStateDataTable : TypedTable<StepRunStateRow>
        {
            public StepRunStateDataTable(string tableName) : base(tableName) { }
            public void AddStepRunStateRow(string topic, string step, string success) { Rows.Add(topic, step, success); }
        }

        public class ExecutiveSummaryDataTable : TypedTable<DataRow>
        {
            public ExecutiveSummaryDataTable(string tableName) : base(tableName) { }
            public void AddExecutiveSummaryRow(string subject, string particulars) { Rows.Add(subject, particulars); }
        }

        public class StepRunStateRow : CMTables.CMRow
        {
            /// <summary>
            /// The properties read the columns by name through GetText, so they follow the names
            /// given in the constructor rather than the column positions.
            /// </summary>
            internal StepRunStateRow(DataRowBuilder builder) : base(builder) { }
            public string Topic { get { return GetText("Topic"); } }
            public string Step { get { return GetText("Step"); } }
            public string Success { get { return GetText("Success"); } }
        }
    }
}
