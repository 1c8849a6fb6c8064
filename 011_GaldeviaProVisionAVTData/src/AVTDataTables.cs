/*
 * Builds six tables whose columns all hold strings, with IPAddress as primary key in the four
 * manager and node tables, and fills them in one pass from an AsciInventoryReport. Load clears the
 * tables, loads the report and copies its node, manager, link and LHNR lists row by row, passing
 * values by position. The nested row classes read each column by name and give an empty string for
 * a null field, and the FindByIPAddress methods depend on the keys set in the constructor.
 */
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.AVT.Data
{
    /// <summary>
    /// The tables of an ASCI inventory: every valid node, the system, session and communication
    /// managers among them, the entity links of the managers and their LHNR entries. The report's
    /// tabs and its Excel sheets read the first five tables in this order.
    /// </summary>
    public class AVTDataTables : DataSet
    {
        /// <summary>
        /// Only handed on to the inventory report in Load; the tables never read it themselves.
        /// </summary>
        private readonly AVTDataSet mDataset;

        public readonly NodesDataTable Nodes = new NodesDataTable("Nodes");
        public readonly SystemManagerDataTable SystemManager = new SystemManagerDataTable("SystemManager");
        public readonly SessionManagerDataTable SessionManager = new SessionManagerDataTable("SessionManager");
        public readonly TypedTable<EntityLinkRow> EntityLink = new TypedTable<EntityLinkRow>("EntityLink");
        public readonly TypedTable<LHNRRow> LHNR = new TypedTable<LHNRRow>("LHNR");
        public readonly CommunicationManagerDataTable CommunicationManager = new CommunicationManagerDataTable("CommunicationManager");

        public AVTDataTables(AVTDataSet dataset)
        {
            mDataset = dataset;
            DataSetName = "AVTDataTables";
            // The order of these names is the positional order the Rows.Add calls in Load rely on,
            // so a column moved here must be moved there too.
            Add(Nodes, "IPAddress", "Product", "HostName", "Version", "Hardware", "SEID", "NicIPs", "ProductID");
            Add(SystemManager, "IPAddress");
            Add(SessionManager, "IPAddress", "SM100IpAddr", "PrimarySMGR", "SMGRType", "SecondarySMGR");
            Add(EntityLink, "NearIP", "FarIP", "IPAddress");
            Add(LHNR, "ParentNodeIP", "FQDN", "RedirectedIP");
            Add(CommunicationManager, "IPAddress");
            // The keys make IPAddress unique and non-null in these four tables and let Rows.Find
            // work; EntityLink and LHNR have no key and accept duplicate rows.
            Nodes.PrimaryKey = new DataColumn[] { Nodes.Columns["IPAddress"] };
            SystemManager.PrimaryKey = new DataColumn[] { SystemManager.Columns["IPAddress"] };
            SessionManager.PrimaryKey = new DataColumn[] { SessionManager.Columns["IPAddress"] };
            CommunicationManager.PrimaryKey = new DataColumn[] { CommunicationManager.Columns["IPAddress"] };
        }

        /// <summary>
        /// Reads the inventory XML at xmlPath into the tables, replacing what they held. The
        /// inventory report logs what it leaves out; a file that cannot be read throws.
        /// </summary>
        public void Load(string xmlPath)
        {
            // Clear removes the rows of every table but keeps their columns and keys, so a second
            // Load replaces the data instead of adding to it.
            Clear();
            AsciInventoryReport report = new AsciInventoryReport(xmlPath, mDataset);
            // The report's lists are read only after this call.
            report.Load();
            foreach (AllNodes node in report.lAllNodes)
            {
                // With IPAddress as key, a second node with the same address throws
                // ConstraintException and a null address throws NoNullAllowedException, ending the
                // load partway.
                Nodes.Rows.Add(node.sIPAddr, node.sProduct, node.sHostName, node.sVersion, node.sHardware, node.sSeID, node.sNic, node.sProductID);
            }
            foreach (AllNodes node in report.lSmgrNodes)
            {
                // The system manager list holds AllNodes entries, of which only the address is
                // kept.
                SystemManager.Rows.Add(node.sIPAddr);
            }
            foreach (SessMgrNodes node in report.lSmNodes)
            {
                SessionManager.Rows.Add(node.sIpAddr, node.sSM100IpAddr, node.sPriSmgrIP, node.sSmgrType, node.sSecSmgrIP);
            }
            foreach (CommMgrNodes node in report.lCmNodes)
            {
                CommunicationManager.Rows.Add(node.sIpAddr);
            }
            foreach (EntityLinkNodes link in report.lEntityLinks)
            {
                EntityLink.Rows.Add(link.sNearIPAddr, link.sFarIPAddr, link.sIpAddr);
            }
            foreach (LhnrNodes lhnr in report.lLhnrNodes)
            {
                LHNR.Rows.Add(lhnr.sParentIPAdd, lhnr.sFqdn, lhnr.sRedirectedIPAdd);
            }
        }

        /// <summary>
        /// Puts the table into this DataSet, then adds each named column as a string column in the
        /// order given.
        /// </summary>
        private void Add(DataTable table, params string[] columns)
        {
            Tables.Add(table);
            foreach (string column in columns)
            {
                table.Columns.Add(column, typeof(string));
            }
        }

        #region Tables

        public class NodesDataTable : TypedTable<NodesRow>
        {
            public NodesDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// Looks the address up through the primary key and returns null when no row has it.
            /// </summary>
            public NodesRow FindByIPAddress(string ipAddress) { return (NodesRow)Rows.Find(ipAddress); }
        }

        public class SystemManagerDataTable : TypedTable<SystemManagerRow>
        {
            public SystemManagerDataTable(string tableName) : base(tableName) { }
            public SystemManagerRow FindByIPAddress(string ipAddress) { return (SystemManagerRow)Rows.Find(ipAddress); }
        }

        public class SessionManagerDataTable : TypedTable<SessionManagerRow>
        {
            public SessionManagerDataTable(string tableName) : base(tableName) { }
            public SessionManagerRow FindByIPAddress(string ipAddress) { return (SessionManagerRow)Rows.Find(ipAddress); }
        }

        public class CommunicationManagerDataTable : TypedTable<CommunicationManagerRow>
        {
            public CommunicationManagerDataTable(string tableName) : base(tableName) { }
            public CommunicationManagerRow FindByIPAddress(string ipAddress) { return (CommunicationManagerRow)Rows.Find(ipAddress); }
        }

        #endregion

        #region Rows

        /// <summary>
        /// A field read while empty gives an empty string.
        /// </summary>
        public abstract class AVTRow : DataRow
        {
            protected AVTRow(DataRowBuilder builder) : base(builder) { }

            protected string GetText(string column)
            {
                // A null passed to Rows.Add is stored as DBNull, so a redirect entry with no FQDN
                // reads back as "" rather than throwing on the string cast.
                return IsNull(column) ? string.Empty : (string)this[column];
            }
        }

        /// <summary>
        /// Each property reads its column by the name given in the constructor; a renamed column
        /// throws ArgumentException here only when the property is read.
        /// </summary>
        public class NodesRow : AVTRow
        {
            internal NodesRow(DataRowBuilder builder) : base(builder) { }
            public string IPAddress { get { return GetText("IPAddress"); } }
            public string Product { get { return GetText("Product"); } }
            public string HostName { get { return GetText("HostName"); } }
            public string Version { get { return GetText("Version"); } }
            public string Hardware { get { return GetText("Hardware"); } }
            public string SEID { get { return GetText("SEID"); } }
            public string NicIPs { get { return GetText("NicIPs"); } }
            public string ProductID { get { return GetText("ProductID"); } }
        }

        public class SystemManagerRow : AVTRow
        {
            internal SystemManagerRow(DataRowBuilder builder) : base(builder) { }
            public string IPAddress { get { return GetText("IPAddress"); } }
        }

        public class SessionManagerRow : AVTRow
        {
            internal SessionManagerRow(DataRowBuilder builder) : base(builder) { }
            public string IPAddress { get { return GetText("IPAddress"); } }
            public string SM100IpAddr { get { return GetText("SM100IpAddr"); } }
            public string PrimarySMGR { get { return GetText("PrimarySMGR"); } }
            public string SMGRType { get { return GetText("SMGRType"); } }
            public string SecondarySMGR { get { return GetText("SecondarySMGR"); } }
        }

        public class CommunicationManagerRow : AVTRow
        {
            internal CommunicationManagerRow(DataRowBuilder builder) : base(builder) { }
            public string IPAddress { get { return GetText("IPAddress"); } }
        }

        /// <summary>
        /// This table has no key, so its rows are reached by enumeration, not by lookup.
        /// </summary>
        public class EntityLinkRow : AVTRow
        {
            internal EntityLinkRow(DataRowBuilder builder) : base(builder) { }
            public string NearIP { get { return GetText("NearIP"); } }
            public string FarIP { get { return GetText("FarIP"); } }
            public string IPAddress { get { return GetText("IPAddress"); } }
        }

        /// <summary>
        /// One row per LHNR entry, tied to its node through ParentNodeIP, which is not checked
        /// against Nodes.
        /// </summary>
        public class LHNRRow : AVTRow
        {
            internal LHNRRow(DataRowBuilder builder) : base(builder) { }
            public string ParentNodeIP { get { return GetText("ParentNodeIP"); } }
            public string FQDN { get { return GetText("FQDN"); } }
            public string RedirectedIP { get { return GetText("RedirectedIP"); } }
        }

        #endregion
    }
}
