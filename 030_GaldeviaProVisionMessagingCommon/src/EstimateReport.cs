using System;
using System.Data;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// The result of an estimate: one row per mailbox item (mailbox, item, size in the report's
    /// unit), the number of subscribers asked for and whether the estimate completed.
    /// </summary>
    public class EstimateReport
    {
        private readonly DataTable m_table = new DataTable("Estimate");
        private int m_subscriberCount;
        private bool m_reportStatus = true;

        /// <param name="unit">The unit of the sizes, "secs" or "KB".</param>
        public EstimateReport(string unit)
        {
            m_table.Columns.Add("Mailbox").Caption = "Mailbox";
            m_table.Columns.Add("Item").Caption = "Item";
            m_table.Columns.Add("Size").Caption = "Size (" + unit + ")";
            Unit = unit;
        }

        public string Unit { get; private set; }

        public string ReportName
        {
            get { return "Messaging Estimate Report"; }
        }

        public DataTable ReportTable
        {
            get { return m_table; }
        }

        public int Count
        {
            get { return m_table.Rows.Count; }
        }

        public int SubscriberCount
        {
            get { return m_subscriberCount; }
            set { m_subscriberCount = value; }
        }

        /// <summary>
        /// False when the estimate did not complete.
        /// </summary>
        public bool ReportStatus
        {
            get { return m_reportStatus; }
            set { m_reportStatus = value; }
        }

        /// <param name="row">Mailbox, item and size.</param>
        public void AddRow(string[] row)
        {
            m_table.Rows.Add(row);
        }

        public void Clear()
        {
            m_table.Rows.Clear();
            m_subscriberCount = 0;
            m_reportStatus = true;
        }
    }
}
