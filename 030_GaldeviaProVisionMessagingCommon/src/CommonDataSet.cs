/*
 * Builds the event log's typed data set by hand. The constructor creates the single EventLog table
 * and adds it to Tables. That table's overrides make every row it creates an EventLogRow, so
 * callers add entries through AddEventLogRow and read them back through the typed indexer and the
 * Severity and Time properties.
 */
using System;
using System.Data;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// The data set of the messaging tools' event log: one table, EventLog, whose columns are in
    /// the order Log.DumpLog reads them by position (ID, Severity, Time, Description, Step, Topic,
    /// Summary).
    /// </summary>
    public class CommonDataSet : DataSet
    {
        /// <summary>
        /// Created with the field, so EventLog returns the same table that Tables holds from
        /// construction on.
        /// </summary>
        private readonly EventLogDataTable m_eventLog = new EventLogDataTable();

        public CommonDataSet()
        {
            DataSetName = "CommonDataSet";
            Tables.Add(m_eventLog);
        }

        public EventLogDataTable EventLog
        {
            get { return m_eventLog; }
        }

        public class EventLogDataTable : DataTable
        {
            public EventLogDataTable()
                : base("EventLog")
            {
                // ID is filled by auto-increment; with the default seed 0 and step 1, the first
                // row gets 0 and the next 1.
                DataColumn id = Columns.Add("ID", typeof(int));
                id.AutoIncrement = true;
                Columns.Add("Severity", typeof(string));
                Columns.Add("Time", typeof(DateTime));
                Columns.Add("Description", typeof(string));
                Columns.Add("Step", typeof(string));
                Columns.Add("Topic", typeof(string));
                Columns.Add("Summary", typeof(bool));
            }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes each row of this table an
            /// EventLogRow.
            /// </summary>
            public EventLogRow this[int index]
            {
                get { return (EventLogRow)Rows[index]; }
            }

            public EventLogRow AddEventLogRow(string severity, DateTime time, string description, string step, string topic, bool summary)
            {
                EventLogRow row = (EventLogRow)NewRow();
                // Values go by position, so this array must keep the constructor's column order;
                // the null leaves ID to the auto-increment.
                row.ItemArray = new object[] { null, severity, time, description, step, topic, summary };
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType()
            {
                return typeof(EventLogRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new EventLogRow(builder);
            }

            /// <summary>
            /// Lets Clone and Copy of the table give an EventLogDataTable with the same columns.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new EventLogDataTable();
            }
        }

        public class EventLogRow : DataRow
        {
            internal EventLogRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Severity
            {
                get { return (string)this["Severity"]; }
                set { this["Severity"] = value; }
            }

            public DateTime Time
            {
                get { return (DateTime)this["Time"]; }
                set { this["Time"] = value; }
            }
        }
    }
}
