using System.Collections.Generic;
using System.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using PVN;
using DS = Galdevia.ProVision.Common.CommonDiagramData.CMTables;

namespace Galdevia.ProVision.HV.Data
{
    /// <summary>
    /// The Hardware Viewer's report, one table a tab of HVReportForm, saved and reloaded with the
    /// diagram dataset's report: the compatibility of the config's boards and media gateways with
    /// the downloaded compatibility data, the packs administered without a board (software only),
    /// the marked ports, the vacant slots, the DS1 boards, the alarms and errors, the capacity
    /// items capacity.txt lists (RTU) and the port usage of each board.
    /// </summary>
    public class HVDataSet : DataSet
    {
        private const string NO_BOARD = "no board";
        private const string UNASSIGNED_PORT = "u";
        private const string CM_TYPE = "Communication Manager ";
        private const string CIRCUIT_PACKS = "Circuit Packs";
        private const string MEDIA_GATEWAYS = "Media Gateways";
        private const string NO_COMPATIBILITY_DATA = "There is no compatibility data. Download it from the Compatibility Data tab of the report.";

        /// <summary>
        /// The config the tables are loaded from; its switch's type gives the release.
        /// </summary>
        public string m_configPath;
        private readonly HVDiagramDataset mDataset;

        public readonly CompatibilityDataDataTable CompatibilityData = new CompatibilityDataDataTable("CompatibilityData");
        public readonly DataTable Packs = NewTable("Packs", "Slot", "Board Type");
        public readonly DataTable MarkedPorts = NewTable("MarkedPorts", "Port", "Board Type");
        public readonly DataTable VacantSlots = NewTable("VacantSlots", "Slot");
        public readonly DataTable ListConfigurationDs1 = NewTable("ListConfigurationDs1", "Board Number", "Board Type", "Code", "Suffix", "Vintage");
        public readonly DataTable Alarms = NewTable("Alarms", "Port", "Mtce Name", "On Brd?", "Alt Name", "Alarm Type", "Svc State", "Ack 1", "Ack 2",
            "Date Alarmed", "Date Resolved");
        public readonly DataTable Errors = NewTable("Errors", "Port", "Mtce Name", "Alt Name", "Err Type", "Aux Data", "First Occurence",
            "Last Occurence", "Err Cnt", "Err Rt", "Rt/Hr", "Al/St", "Ac");
        public readonly DataTable RTU = NewTable("RTU", "Group", "Description", "Used", "Available", "Limit", "%Used");
        public readonly DataTable VacantPorts = NewTable("VacantPorts", "Slot", "Board Type", "Suffix", "Code", "Vintage", "Usage", "Free Ports");

        public HVDataSet(HVDiagramDataset dataset)
        {
            mDataset = dataset;
            DataSetName = "HVDataSet";
            Tables.AddRange(new DataTable[] { CompatibilityData, Packs, MarkedPorts, VacantSlots, ListConfigurationDs1, Alarms, Errors, RTU, VacantPorts });
        }

        /// <summary>
        /// Whether compatibility data has been downloaded.
        /// </summary>
        public bool CompDataAvailable
        {
            get { return new HVCompatibilityData().CompatibilityData != null; }
        }

        /// <summary>
        /// Fills the report from the config's CM tables and the capacity list.
        /// </summary>
        public void Load(string capacityFile, CMTablesAdapter cmTables)
        {
            Clear();
            foreach (DS.ListConfigurationAllRow board in cmTables.ListConfigurationAll)
            {
                if (board.Vintage == NO_BOARD)
                {
                    Packs.Rows.Add(board.BoardNumber, board.BoardType);
                    continue;
                }
                if (board.BoardType.ToUpper().Contains("DS1"))
                {
                    ListConfigurationDs1.Rows.Add(board.BoardNumber, board.BoardType, board.Code, board.Suffix, board.Vintage);
                }
                AddPortUsage(board);
            }
            // A slot the circuit-packs form lists without a code holds no pack (cabinet 1, carrier A, slot 5: 01A05).
            foreach (DS.CircuitPacksSlotRow slot in cmTables.CircuitPacksSlot)
            {
                if (slot.Code == string.Empty)
                {
                    VacantSlots.Rows.Add(string.Format("{0:00}{1}{2:00}", slot["CabinetNumber"], slot["Carrier"], slot["SlotNumber"]));
                }
            }
            Copy(cmTables.ListMarkedPorts, MarkedPorts);
            Copy(cmTables.DisplayAlarms, Alarms);
            Copy(cmTables.DisplayErrors, Errors);
            LoadCapacity(capacityFile, cmTables);
            LoadCompatibilityData(cmTables);
        }

        /// <summary>
        /// A board's ports are those with a status; the free ones are unassigned ("u"). A board
        /// without ports is left out.
        /// </summary>
        private void AddPortUsage(DS.ListConfigurationAllRow board)
        {
            int ports = 0;
            List<string> free = new List<string>();
            for (int i = 1; i <= 32; i++)
            {
                string status = (string)board["Port" + i];
                if (status != string.Empty)
                {
                    ports++;
                    if (status == UNASSIGNED_PORT)
                    {
                        free.Add(i.ToString("00"));
                    }
                }
            }
            if (ports > 0)
            {
                VacantPorts.Rows.Add(board.BoardNumber, board.BoardType, board.Suffix, board.Code, board.Vintage,
                    string.Format("{0}/{1}", ports - free.Count, ports), string.Join(" ", free.ToArray()));
            }
        }

        /// <summary>
        /// The capacity file lists the items reported, one a line: group|description. An item the
        /// config's display capacity lacks is left out.
        /// </summary>
        private void LoadCapacity(string capacityFile, CMTablesAdapter cmTables)
        {
            foreach (string line in File.ReadAllLines(capacityFile))
            {
                string[] item = line.Split('|');
                if (item.Length != 2)
                {
                    continue;
                }
                foreach (DS.DisplayCapacityArrayDataRow capacity in cmTables.DisplayCapacityArrayData)
                {
                    if (capacity.Description == item[1])
                    {
                        int used, limit;
                        string usedPercent = (int.TryParse(capacity.Used, out used) && int.TryParse(capacity.Limit, out limit) && limit > 0)
                            ? (used * 100 / limit).ToString() : string.Empty;
                        RTU.Rows.Add(item[0], item[1], capacity.Used, capacity.Available, capacity.Limit, usedPercent);
                    }
                }
            }
        }

        /// <summary>
        /// Checks each board against the firmware the compatibility data names for the config's
        /// release, and each media gateway's firmware against the latest (or, where the user has
        /// overridden interoperability releases, against those). Without compatibility data the
        /// table says so.
        /// </summary>
        private void LoadCompatibilityData(CMTablesAdapter cmTables)
        {
            HVCompatibilityData compatibility = new HVCompatibilityData();
            bool interoperability = compatibility.initialize();
            if (!CompDataAvailable)
            {
                CompatibilityData.AddCompatibilityDataRow(Severity.Warning.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    NO_COMPATIBILITY_DATA);
                mDataset.Log(Severity.Warning, NO_COMPATIBILITY_DATA);
                return;
            }

            int releaseId = compatibility.GetReleaseId(Release);
            int boards = compatibility.GetSubCompId(releaseId, compatibility.GetPriCompId(CIRCUIT_PACKS));
            int gateways = compatibility.GetSubCompId(releaseId, compatibility.GetPriCompId(MEDIA_GATEWAYS));
            foreach (DS.ListConfigurationAllRow board in cmTables.ListConfigurationAll)
            {
                if (board.Vintage == NO_BOARD)
                {
                    continue;
                }
                // A media gateway's boards are numbered with a V (gateway 5, slot 3: 005V3).
                bool compatible = board.BoardNumber.Contains("V")
                    ? compatibility.CheckCompatibilityMGPort(boards, board.Code, board.Suffix, board.Vintage)
                    : compatibility.CheckCompatibilityTNPort(boards, board.Code, board.Suffix, board.Vintage);
                if (!compatible)
                {
                    AddIncompatible(compatibility.ErrMsg, board.Location, board.BoardType, board.BoardNumber, board.Code + board.Suffix, board.Vintage);
                }
            }
            foreach (DS.MediaGatewayRow gateway in cmTables.MediaGateway)
            {
                bool compatible = interoperability
                    ? compatibility.CheckMGTypeInteroperability(gateway.Type, releaseId, gateway.FWVersion)
                    : compatibility.CheckMGTypeCompatibility(gateway.Type, gateways, gateway.FWVersion);
                if (!compatible)
                {
                    AddIncompatible(compatibility.ErrMsg, gateway["Location"].ToString(), "Media Gateway", gateway["Number"].ToString(), gateway.Type, gateway.FWVersion);
                }
            }
            if (CompatibilityData.Count > 0)
            {
                mDataset.Log(Severity.Warning, "{0} component(s) failed the compatibility check, see Compatibility Data.", CompatibilityData.Count);
            }
        }

        /// <summary>
        /// A later firmware than the one in use is an error; data that is missing or cannot be read
        /// is a warning.
        /// </summary>
        private void AddIncompatible(string message, string location, string component, string port, string code, string version)
        {
            Severity severity = (message.StartsWith("Latest FW version is") || message.StartsWith("Most Recent Version")) ? Severity.Error : Severity.Warning;
            CompatibilityData.AddCompatibilityDataRow(severity.ToString(), location, component, port, code, version, message);
        }

        /// <summary>
        /// The CM release of the config's switch, from its type: "Communication Manager 8.1" gives 8.1.
        /// </summary>
        private string Release
        {
            get
            {
                IDevice device = new DeviceClass();
                device.OpenDevice(Path.GetDirectoryName(m_configPath));
                string type = device.type;
                device.CloseDevice();
                return type.StartsWith(CM_TYPE) ? type.Substring(CM_TYPE.Length) : type;
            }
        }

        private static void Copy(DataTable form, DataTable report)
        {
            foreach (DataRow row in form.Rows)
            {
                report.Rows.Add(row.ItemArray);
            }
        }

        private static DataTable NewTable(string name, params string[] columns)
        {
            DataTable table = new DataTable(name);
            foreach (string column in columns)
            {
                table.Columns.Add(column, typeof(string));
            }
            return table;
        }

        #region Typed Tables

        public class CompatibilityDataDataTable : TypedTable<CompatibilityDataRow>
        {
            public CompatibilityDataDataTable(string tableName)
                : base(tableName)
            {
                foreach (string column in new string[] { "Severity", "Location", "Component", "Port", "Code", "CurrVersion", "Message" })
                {
                    Columns.Add(column, typeof(string));
                }
            }

            public CompatibilityDataRow AddCompatibilityDataRow(string severity, string location, string component, string port, string code,
                string currVersion, string message)
            {
                CompatibilityDataRow row = (CompatibilityDataRow)NewRow();
                row.ItemArray = new object[] { severity, location, component, port, code, currVersion, message };
                Rows.Add(row);
                return row;
            }
        }

        public class CompatibilityDataRow : DataRow
        {
            internal CompatibilityDataRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Severity
            {
                get { return this["Severity"] as string; }
            }
        }

        #endregion
    }
}
