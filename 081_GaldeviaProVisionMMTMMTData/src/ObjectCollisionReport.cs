using System.Data;

namespace Galdevia.ProVision.MMT.MMTData
{
    /// <summary>
    /// The lists (ELA) and subscribers a conversion would create that the target config already
    /// holds: rows of extension and target machine.
    /// </summary>
    public class ObjectCollisionReport
    {
        private readonly DataTable m_elaTable = NewTable("ELA");
        private readonly DataTable m_subscriberTable = NewTable("Subscriber");

        public string MachineName { get; set; }

        public DataTable ELATable
        {
            get { return m_elaTable; }
        }

        public DataTable SubscriberTable
        {
            get { return m_subscriberTable; }
        }

        public int ReportRows
        {
            get { return m_elaTable.Rows.Count + m_subscriberTable.Rows.Count; }
        }

        private static DataTable NewTable(string name)
        {
            DataTable table = new DataTable(name);
            table.Columns.Add("Extension");
            table.Columns.Add("TargetMachine");
            return table;
        }
    }
}
