using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using PVN;

namespace Galdevia.ProVision.TV.Data
{
    /// <summary>
    /// The trunk project's own tables: the switch of each config, its trunk groups (with the
    /// signaling group of the ISDN, ATM, H.323 and SIP ones) and one connection per trunk group,
    /// from the group (A) to its far end (B): a trunk group of another switch, or &lt;pstn&gt;,
    /// &lt;adjunct&gt;, &lt;unmatched&gt; or &lt;ignore&gt;. CMTables holds each switch's CM tables,
    /// read from its config; they are not saved with the project, but read again when it is loaded.
    /// </summary>
    public class TVTables : DataSet
    {
        private const string CM_TYPE = "Communication Manager ";
        private const string PUBLIC_NETWORK = "public-ntwrk";
        // Trunks to the public network by their group type; an ISDN group is one by its service type.
        private static readonly string[] PSTN_GROUP_TYPES = { "co", "fx", "wats", "did", "diod", "cama" };
        // The platforms that run on one of several servers (as the Hardware Viewer offers them): "$"
        // and the servers to choose from.
        private static readonly Dictionary<int, string> SERVER_CHOICES = new Dictionary<int, string>
        {
            { 4, "$D1,IP600,S8100" }, { 5, "$D1,IP600,S8100" }, { 6, "$S8700,S8710,S8720,S8730" }, { 8, "$S8700,S8710,S8720,S8730" },
            { 12, "$S8500A,S8500B,S8500C,S8510" }, { 25, "$S8500B,S8500C,S8510,S8800 Simplex" },
            { 28, "$S8300D,S8300E,S8800 Simplex,S8800 Duplex,S8510,R610 Simplex,R610 Duplex,R620 Simplex,R620 Duplex,R630 Simplex,R630 Duplex,"
                + "R640 Simplex,R640 Duplex,DL360 G7 Simplex,DL360 G7 Duplex,DL360 G8 Simplex,DL360 G8 Duplex,DL360 G9 Simplex,DL360 G9 Duplex" }
        };

        private readonly Dictionary<string, CMTablesAdapter> mCMTables = new Dictionary<string, CMTablesAdapter>();

        public readonly SwitchDataTable Switch = new SwitchDataTable("Switch");
        public readonly TypedTable<TrunkGroupRow> TrunkGroup = new TypedTable<TrunkGroupRow>("TrunkGroup");
        public readonly TypedTable<SignalingRow> ISDN = new TypedTable<SignalingRow>("ISDN");
        public readonly TypedTable<SignalingRow> ATM = new TypedTable<SignalingRow>("ATM");
        public readonly TypedTable<SignalingRow> H_323 = new TypedTable<SignalingRow>("H.323");
        public readonly TypedTable<SignalingRow> SIP = new TypedTable<SignalingRow>("SIP");
        public readonly TypedTable<ConnectionRow> Connection = new TypedTable<ConnectionRow>("Connection");

        /// <summary>
        /// The tables of the project dataset's switches.
        /// </summary>
        public TVTables(TVDataset tvDataset)
        {
            DataSetName = "TVTables";
            Tables.Add(Switch);
            Switch.Columns.Add("Name");
            Switch.Columns.Add("Platform");
            Switch.Columns.Add("CMVersion");
            Switch.Columns.Add("Config");
            Switch.PrimaryKey = new DataColumn[] { Switch.Columns["Name"] };

            Tables.Add(TrunkGroup);
            DataColumn[] trunkGroupKey = { TrunkGroup.Columns.Add("SwitchName"), TrunkGroup.Columns.Add("GroupNumber", typeof(int)) };
            TrunkGroup.Columns.Add("TGGroupType");
            TrunkGroup.Columns.Add("CarrierMedium");
            TrunkGroup.Columns.Add("NumberOfMembers", typeof(int));
            TrunkGroup.Columns.Add("TGDisplayType");
            TrunkGroup.Columns.Add("TAC");
            TrunkGroup.PrimaryKey = trunkGroupKey;
            Relations.Add("FK_Switch_TrunkGroup", Switch.Columns["Name"], trunkGroupKey[0]);

            foreach (DataTable signaling in new DataTable[] { ISDN, ATM, H_323, SIP })
            {
                Tables.Add(signaling);
                DataColumn[] key = { signaling.Columns.Add("SwitchName"), signaling.Columns.Add("GroupNumber", typeof(int)) };
                signaling.Columns.Add("SignalingGroup");
                Relations.Add("FK_TrunkGroup_" + signaling.TableName, trunkGroupKey, key);
            }

            Tables.Add(Connection);
            DataColumn[] sideA = { Connection.Columns.Add("TGA_SwitchName"), Connection.Columns.Add("TGA_GroupNumber", typeof(int)) };
            DataColumn[] sideB = { Connection.Columns.Add("TGB_SwitchName"), Connection.Columns.Add("TGB_GroupNumber", typeof(int)) };
            sideB[1].DefaultValue = 0;
            Connection.Columns.Add("PSTNCloud").DefaultValue = string.Empty;
            Connection.Columns.Add("Type");
            Connection.Columns.Add("Utilisation", typeof(double)).DefaultValue = 0.0;
            Connection.PrimaryKey = sideA;
            // A far end that is a marker has no trunk group, so neither side is a constraint.
            Relations.Add("FK_Connection_TrunkGroupA", sideA, trunkGroupKey, false);
            Relations.Add("FK_Connection_TrunkGroupB", sideB, trunkGroupKey, false);
        }

        /// <summary>
        /// Each switch's CM tables, by switch name.
        /// </summary>
        public Dictionary<string, CMTablesAdapter> CMTables
        {
            get { return mCMTables; }
        }

        /// <summary>
        /// Adds the switch of each config (a path relative to the projects folder) with its trunk
        /// groups. A trunk group to the public network is connected to &lt;pstn&gt; through the
        /// provider its group name gives; the others start unmatched, and an H.323 or SIP group is
        /// then matched with the group of another switch whose signaling group joins the same two
        /// addresses the other way round.
        /// </summary>
        public void AddConfigsToDataset(string[] pvnConfigList)
        {
            foreach (string pvnConfig in pvnConfigList)
            {
                string config = pvnConfig.Replace('\\', Path.DirectorySeparatorChar);
                string switchPath = Path.GetDirectoryName(Path.Combine(BaseConfig.PVProjectsPath, config));
                string switchName = Path.GetFileNameWithoutExtension(switchPath);
                CMTablesAdapter cmTables = new CMTablesAdapter(Path.Combine(BaseConfig.PVProjectsPath, config));

                IDevice device = new DeviceClass();
                device.OpenDevice(switchPath);
                string version = device.type.StartsWith(CM_TYPE) ? device.type.Substring(CM_TYPE.Length) : device.type;
                device.CloseDevice();
                string platform = string.Empty;
                if (cmTables.SystemParametersCustomerOptions.Count > 0 && !cmTables.SystemParametersCustomerOptions[0].IsNull("Platform"))
                {
                    int code = cmTables.SystemParametersCustomerOptions[0].Platform;
                    platform = SERVER_CHOICES.ContainsKey(code) ? SERVER_CHOICES[code] : code.ToString();
                }
                Switch.Rows.Add(switchName, platform, version, config);
                mCMTables[switchName] = cmTables;

                foreach (CMTablesAdapter.TrunkGroupRow cmTrunkGroup in cmTables.TrunkGroup)
                {
                    string groupType = cmTrunkGroup.GroupType.ToLower();
                    string carrierMedium = cmTrunkGroup.CarrierMedium;
                    string displayType = (groupType == "sip") ? "SIP"
                        : (carrierMedium == "H.323" || carrierMedium == "IP") ? "H.323"
                        : (carrierMedium == "ATM") ? "ATM"
                        : (groupType == "isdn") ? "ISDN" : groupType;
                    int members = cmTrunkGroup.IsNull("NumberOfMembers") ? cmTrunkGroup.GetChildRows("TrunkGroup_TrunkGroupArrayData_FK").Length : cmTrunkGroup.NumberOfMembers;
                    TrunkGroup.Rows.Add(switchName, cmTrunkGroup.GroupNumber, groupType, carrierMedium, members, displayType, cmTrunkGroup.TAC);
                    if (Tables.Contains(displayType))
                    {
                        Tables[displayType].Rows.Add(switchName, cmTrunkGroup.GroupNumber, cmTrunkGroup.SignalingGroup);
                    }

                    bool pstn = Array.IndexOf(PSTN_GROUP_TYPES, groupType) >= 0 || (groupType == "isdn" && cmTrunkGroup.ServiceType == PUBLIC_NETWORK);
                    ConnectionRow connection = (ConnectionRow)Connection.NewRow();
                    connection.ItemArray = new object[] { switchName, cmTrunkGroup.GroupNumber, pstn ? TVConfig.TV_PSTN_MAPPING : TVConfig.TV_UNMATCHED_MAPPING,
                        0, pstn ? cmTrunkGroup.GroupName : string.Empty, displayType, 0.0 };
                    Connection.Rows.Add(connection);
                }
            }
            MatchIPTrunkGroups();
        }

        /// <summary>
        /// Keeps the switches of the configs given: those of other configs go, with their trunk
        /// groups; new ones are added. The far ends and servers chosen stay where their trunk groups
        /// and switches do.
        /// </summary>
        public void ChangeDataset(string[] pvnConfigList)
        {
            List<object[]> connections = new List<object[]>();
            foreach (ConnectionRow connection in Connection)
            {
                connections.Add(connection.ItemArray);
            }
            Dictionary<string, string> platforms = new Dictionary<string, string>();
            foreach (SwitchRow switchRow in Switch)
            {
                platforms[switchRow.Name] = switchRow.Platform;
            }

            ClearDataset();
            AddConfigsToDataset(pvnConfigList);

            foreach (object[] values in connections)
            {
                ConnectionRow connection = (ConnectionRow)Connection.Rows.Find(new object[] { values[0], values[1] });
                string farEnd = (string)values[2];
                if (connection != null && (farEnd.StartsWith("<") || TrunkGroup.Rows.Find(new object[] { farEnd, values[3] }) != null)
                    && !(farEnd == TVConfig.TV_UNMATCHED_MAPPING && !connection.TGB_SwitchName.StartsWith("<") && !platforms.ContainsKey(connection.TGB_SwitchName)))
                {
                    ConnectionRow partner = (ConnectionRow)Connection.Rows.Find(new object[] { connection.TGB_SwitchName, connection.TGB_GroupNumber });
                    if (partner != null && partner.TGB_SwitchName == connection.TGA_SwitchName && partner.TGB_GroupNumber == connection.TGA_GroupNumber
                        && (farEnd != connection.TGB_SwitchName || (int)values[3] != connection.TGB_GroupNumber))
                    {
                        partner.TGB_SwitchName = TVConfig.TV_UNMATCHED_MAPPING;
                        partner.TGB_GroupNumber = 0;
                    }
                    connection.TGB_SwitchName = farEnd;
                    connection.TGB_GroupNumber = (int)values[3];
                    connection.PSTNCloud = (string)values[4];
                    connection.Utilisation = (double)values[6];
                }
            }
            foreach (SwitchRow switchRow in Switch)
            {
                string platform;
                if (platforms.TryGetValue(switchRow.Name, out platform) && switchRow.Platform.StartsWith("$") && !platform.StartsWith("$"))
                {
                    switchRow.Platform = platform;
                }
            }
        }

        public void ClearDataset()
        {
            Clear();
            mCMTables.Clear();
        }

        /// <summary>
        /// Reads the tables as WriteXml wrote them, then each switch's CM tables from its config.
        /// </summary>
        public void LoadFromText(string text)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(text));
            reader.XmlResolver = null;
            ReadXml(reader, XmlReadMode.IgnoreSchema);
            foreach (SwitchRow switchRow in Switch)
            {
                mCMTables[switchRow.Name] = new CMTablesAdapter(Path.Combine(BaseConfig.PVProjectsPath, switchRow.Config));
            }
        }

        /// <summary>
        /// Reads the switches' configs again, keeping what was chosen for what is still there.
        /// </summary>
        public void SyncDatasetWithPVN()
        {
            List<string> configs = new List<string>();
            foreach (SwitchRow switchRow in Switch)
            {
                configs.Add(switchRow.Config);
            }
            ChangeDataset(configs.ToArray());
        }

        /// <summary>
        /// Gives each switch named the platform (server) chosen for it.
        /// </summary>
        public void UpdateSwitchPlatforms(Dictionary<string, string> switchPlatformsMap)
        {
            foreach (KeyValuePair<string, string> switchPlatform in switchPlatformsMap)
            {
                Switch.FindByName(switchPlatform.Key).Platform = switchPlatform.Value;
            }
        }

        /// <summary>
        /// Matches each unmatched H.323 or SIP trunk group whose signaling group runs from address
        /// X to Y with one of another switch whose signaling group runs from Y to X. A node name
        /// stands for its address in node-names ip.
        /// </summary>
        private void MatchIPTrunkGroups()
        {
            Dictionary<ConnectionRow, string[]> ends = new Dictionary<ConnectionRow, string[]>();
            foreach (ConnectionRow connection in Connection)
            {
                TrunkGroupRow trunkGroup = connection.GetTrunkGroupRowsByFK_Connection_TrunkGroupA()[0];
                SignalingRow[] signaling = (connection.Type == "SIP") ? trunkGroup.GetSIPRows() : (connection.Type == "H.323") ? trunkGroup._GetH_323Rows() : new SignalingRow[0];
                if (connection.TGB_SwitchName != TVConfig.TV_UNMATCHED_MAPPING || signaling.Length == 0)
                {
                    continue;
                }
                CMTablesAdapter cmTables = mCMTables[connection.TGA_SwitchName];
                foreach (CMTablesAdapter.SignalingGroupRow signalingGroup in cmTables.SignalingGroup)
                {
                    if (!signalingGroup.IsNull("GroupNumber") && signalingGroup.GroupNumber.ToString() == signaling[0].SignalingGroup)
                    {
                        ends[connection] = new string[] { GetAddress(cmTables, signalingGroup.NearEndNodeName), GetAddress(cmTables, signalingGroup.FarEndNodeName) };
                    }
                }
            }
            foreach (KeyValuePair<ConnectionRow, string[]> a in ends)
            {
                foreach (KeyValuePair<ConnectionRow, string[]> b in ends)
                {
                    if (a.Key.TGA_SwitchName != b.Key.TGA_SwitchName && a.Key.Type == b.Key.Type && a.Value[0] == b.Value[1] && a.Value[1] == b.Value[0])
                    {
                        a.Key.TGB_SwitchName = b.Key.TGA_SwitchName;
                        a.Key.TGB_GroupNumber = b.Key.TGA_GroupNumber;
                    }
                }
            }
        }

        private static string GetAddress(CMTablesAdapter cmTables, string nodeName)
        {
            foreach (CMTablesAdapter.NodeNamesIPRow node in cmTables.NodeNamesIP)
            {
                if (node.Name == nodeName)
                {
                    return node.IPAddress;
                }
            }
            return nodeName;
        }

        #region Typed Tables

        public class SwitchDataTable : TypedTable<SwitchRow>
        {
            public SwitchDataTable(string tableName) : base(tableName) { }
            public SwitchRow FindByName(string name) { return (SwitchRow)Rows.Find(name); }
        }

        public class SwitchRow : DataRow
        {
            internal SwitchRow(DataRowBuilder builder) : base(builder) { }
            public string Name { get { return (string)this["Name"]; } }
            public string Platform { get { return (string)this["Platform"]; } set { this["Platform"] = value; } }
            public string CMVersion { get { return (string)this["CMVersion"]; } }
            public string Config { get { return (string)this["Config"]; } }
        }

        public class TrunkGroupRow : DataRow
        {
            internal TrunkGroupRow(DataRowBuilder builder) : base(builder) { }
            public string SwitchName { get { return (string)this["SwitchName"]; } }
            public int GroupNumber { get { return (int)this["GroupNumber"]; } }
            public string TGGroupType { get { return (string)this["TGGroupType"]; } }
            public string CarrierMedium { get { return (string)this["CarrierMedium"]; } }
            public int NumberOfMembers { get { return (int)this["NumberOfMembers"]; } }
            public string TGDisplayType { get { return (string)this["TGDisplayType"]; } }
            public string TAC { get { return (string)this["TAC"]; } }
            public SignalingRow[] GetISDNRows() { return (SignalingRow[])GetChildRows("FK_TrunkGroup_ISDN"); }
            public SignalingRow[] GetATMRows() { return (SignalingRow[])GetChildRows("FK_TrunkGroup_ATM"); }
            public SignalingRow[] _GetH_323Rows() { return (SignalingRow[])GetChildRows("FK_TrunkGroup_H.323"); }
            public SignalingRow[] GetSIPRows() { return (SignalingRow[])GetChildRows("FK_TrunkGroup_SIP"); }
        }

        /// <summary>
        /// A row of ISDN, ATM, H.323 or SIP: the signaling group of a trunk group of that type.
        /// </summary>
        public class SignalingRow : DataRow
        {
            internal SignalingRow(DataRowBuilder builder) : base(builder) { }
            public string SignalingGroup { get { return (string)this["SignalingGroup"]; } }
        }

        public class ConnectionRow : DataRow
        {
            internal ConnectionRow(DataRowBuilder builder) : base(builder) { }
            public string TGA_SwitchName { get { return (string)this["TGA_SwitchName"]; } }
            public int TGA_GroupNumber { get { return (int)this["TGA_GroupNumber"]; } }
            public string TGB_SwitchName { get { return (string)this["TGB_SwitchName"]; } set { this["TGB_SwitchName"] = value; } }
            public int TGB_GroupNumber { get { return (int)this["TGB_GroupNumber"]; } set { this["TGB_GroupNumber"] = value; } }
            public string PSTNCloud { get { return (string)this["PSTNCloud"]; } set { this["PSTNCloud"] = value; } }
            public string Type { get { return (string)this["Type"]; } }
            public double Utilisation { get { return (double)this["Utilisation"]; } set { this["Utilisation"] = value; } }
            public TrunkGroupRow[] GetTrunkGroupRowsByFK_Connection_TrunkGroupA() { return (TrunkGroupRow[])GetChildRows("FK_Connection_TrunkGroupA"); }
            public TrunkGroupRow[] GetTrunkGroupRowsByFK_Connection_TrunkGroupB() { return (TrunkGroupRow[])GetChildRows("FK_Connection_TrunkGroupB"); }
        }

        #endregion
    }
}
