/*
 * Builds a DataSet of a config's network regions and the connections between them from its CM form
 * tables, and works out the flags and bandwidth ranges a diagram reads. Load clears all tables and
 * copies the codec sets, locations and administered regions. It then fills in what each region
 * holds, adds the connections (which can add regions the config lacks), marks stubs from the
 * finished connections, and builds the fixed bandwidth ranges. The two relations from
 * NetworkRegion.Region to Connection.RegionA and RegionB link each connection to both end rows, so
 * both regions must exist before a connection naming them is added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.NRV.Data
{
    /// <summary>
    /// The network regions of a config and their connections, read from its CM forms (076 CMTables):
    /// the codec sets, the locations, each region with what it holds (C-LANs, media processors,
    /// gateways, survivable processors, registered IP phones), the connections between regions (one
    /// a pair, with the state of the reverse direction), the intervening regions of indirect
    /// connections and the bandwidth ranges that scale a connection's line weight. A region that a
    /// connection names but the config does not administer is added as an external reference.
    /// </summary>
    public class NRTables : DataSet
    {
        /// <summary>
        /// Relation names, used both to create the relations and to navigate them from region rows
        /// and connection rows.
        /// </summary>
        private const string CONNECTION_A = "NetworkRegion_Connection_A";
        private const string CONNECTION_B = "NetworkRegion_Connection_B";
        /// <summary>
        /// Compared exactly, with case, to an IP interface's Type; MEDPRO is matched the same way.
        /// </summary>
        private const string CLAN = "C-LAN";
        private const string MEDPRO = "MEDPRO";
        /// <summary>
        /// Looked for inside the lower-cased survivable processor type, so any type containing
        /// "LSP" in any case counts as one.
        /// </summary>
        private const string LSP = "lsp";

        /// <summary>
        /// The lower end in Kbit/s of each bandwidth range; the last range has no upper end.
        /// </summary>
        private static readonly int[] BANDWIDTH_RANGES = { 0, 64, 128, 256, 512, 1024, 2048 };

        /// <summary>
        /// Set only by the constructor that takes a dataset; Load reads its first title row to find
        /// the config.
        /// </summary>
        private readonly NRVDataset mDataset;

        public readonly CodecSetDataTable CodecSet = new CodecSetDataTable("CodecSet");
        public readonly LocationDataTable Location = new LocationDataTable("Location");
        public readonly NetworkRegionDataTable NetworkRegion = new NetworkRegionDataTable("NetworkRegion");
        public readonly ConnectionDataTable Connection = new ConnectionDataTable("Connection");
        public readonly InterveningRegionDataTable InterveningRegion = new InterveningRegionDataTable("InterveningRegion");
        public readonly BandwidthDataTable Bandwidth = new BandwidthDataTable("Bandwidth");

        /// <summary>
        /// Each relation also adds a foreign key constraint, so a connection row whose RegionA or
        /// RegionB has no region row is rejected when it is added.
        /// </summary>
        public NRTables()
        {
            DataSetName = "NRTables";
            Tables.AddRange(new DataTable[] { CodecSet, Location, NetworkRegion, Connection, InterveningRegion, Bandwidth });
            Relations.Add(CONNECTION_A, NetworkRegion.Columns["Region"], Connection.Columns["RegionA"]);
            Relations.Add(CONNECTION_B, NetworkRegion.Columns["Region"], Connection.Columns["RegionB"]);
        }

        public NRTables(NRVDataset dataset) : this()
        {
            mDataset = dataset;
        }

        /// <summary>
        /// Reads the tables from the config the dataset is loading (its title).
        /// </summary>
        public void Load()
        {
            // Clearing first lets Load run again without adding rows twice or breaking the Region
            // primary key.
            Clear();
            CMTables forms = new CMTablesAdapter(mDataset.Title[0].Config);
            // Groups the codec rows by set number. Audio codecs keep their row order, and
            // encryptions are listed once each, so a set with rows G.711MU/none and G.729/none
            // gives "G.711MU, G.729" and "none".
            foreach (IGrouping<int, CMTables.IPCodecSetRow> set in forms.IPCodecSet.GroupBy(c => c.CodecSet))
            {
                CodecSet.Rows.Add(set.Key, Join(set.Select(c => c.AudioCodec)), Join(set.Select(c => c.MediaEncryption).Distinct()));
            }
            foreach (CMTables.LocationsRow location in forms.Locations)
            {
                Location.Rows.Add(location.Number, location.Name);
            }
            foreach (CMTables.ipNetworkRegionRow region in forms.IPNetworkRegion)
            {
                NetworkRegionRow row = NetworkRegion.NewNetworkRegionRow(region.Region);
                row["Name"] = region.Name;
                // Copied through the untyped indexer, so a region with no location keeps DBNull in
                // the int column.
                row["Location"] = region["Location"];
                row["CodecSet"] = region.CodecSet;
                row["IGARLDN"] = region.IGARLDN;
                row["IGARPublicNumber"] = region.IGARPublicNumber;
                row["IGARTrunks"] = region.IGARTrunks;
                // Only a lower-case "y" turns these flags on; any other value leaves them false.
                row["DPT"] = region.DialPlanTransparency == "y";
                row["TTS"] = region.TimeToService == "y";
                NetworkRegion.Rows.Add(row);
            }
            // Contents are filled before the connections are read. Regions that LoadConnections
            // later adds as external references therefore get no counts or lists, only default
            // flags.
            LoadRegionContents(forms);
            LoadConnections(forms);
            foreach (NetworkRegionRow region in NetworkRegion)
            {
                // A stub has at most one connection that is not indirect. A region with direct
                // links to 2 and an indirect link to 3 counts one, so it is a stub, and so is a
                // region with none.
                region["StubNR"] = region.GetDirectConnections().Length <= 1;
            }
            for (int i = 0; i < BANDWIDTH_RANGES.Length; i++)
            {
                // Gives rows (1, 0, 64), (2, 64, 128) … (7, 2048, null); the last range has no
                // upper end.
                Bandwidth.Rows.Add(i + 1, BANDWIDTH_RANGES[i], (i + 1 < BANDWIDTH_RANGES.Length) ? (object)BANDWIDTH_RANGES[i + 1] : DBNull.Value);
            }
            // Marks every loaded row as unchanged, so later edits such as Selected are the only
            // pending changes.
            AcceptChanges();
        }

        /// <summary>
        /// Counts and lists what each region holds; what lies in a region the config does not
        /// administer is left out.
        /// </summary>
        private void LoadRegionContents(CMTables forms)
        {
            foreach (NetworkRegionRow region in NetworkRegion)
            {
                int number = region.Region;
                // Interfaces with no region are skipped, and their type must equal "C-LAN"
                // exactly.
                int clans = forms.IPInterface.Count(i => !i.IsNetworkRegionNull() && i.NetworkRegion == number && i.Type == CLAN);
                int phones = forms.ListRegisteredIpStations.Count(p => !p.IsNetworkRegionNull() && p.NetworkRegion == number);
                string[] gateways = forms.MediaGateway.Where(g => !g.IsNetworkRegionNull() && g.NetworkRegion == number).Select(g => g.Number.ToString()).ToArray();
                CMTables.SurvivableProcessorRow[] servers = forms.SurvivableProcessor.Where(s => s.NetworkRegion == number).ToArray();
                region["CLANs"] = clans;
                region["IPPhones"] = phones;
                region["MediaGateways"] = Join(gateways);
                region["MediaServers"] = Join(servers.Select(s => s.NodeName));
                // The Has flags repeat what the counts and lists show as booleans, so the
                // Selected-style filters can test them.
                region["HasCLANs"] = clans > 0;
                region["HasPhones"] = phones > 0;
                region["HasMedpros"] = forms.IPInterface.Any(i => !i.IsNetworkRegionNull() && i.NetworkRegion == number && i.Type == MEDPRO);
                region["HasGateways"] = gateways.Length > 0;
                region["HasSurvProcInclLSPs"] = servers.Length > 0;
                // True when at least one survivable processor in the region is not an LSP, for
                // example an ESS type beside an LSP type.
                region["HasSurvProcExclLSPs"] = servers.Any(s => !s.Type.ToLower().Contains(LSP));
            }
        }

        /// <summary>
        /// A region's entry for another region with a codec set connects the two: through the PSTN
        /// (codec set "pstn"), indirectly through intervening regions (no direct WAN), or directly,
        /// without limit, by dynamic CAC or limited by its WAN bandwidth limit ("256:Kbits", "2:Mbits",
        /// "10:Calls").
        /// </summary>
        private void LoadConnections(CMTables forms)
        {
            foreach (CMTables.IPNetworkRegionParametersRow entry in forms.IPNetworkRegionParameters)
            {
                // Entries with no codec set or pointing to their own region are skipped. Only the
                // first entry found for each pair, in either direction, makes a row; the other
                // direction is only compared, in ReverseStatus.
                if (entry.CodecSet == string.Empty || entry.Region == entry.DstRegion
                    || Connection.Select(string.Format("(RegionA = {0} AND RegionB = {1}) OR (RegionA = {1} AND RegionB = {0})", entry.Region, entry.DstRegion)).Length > 0)
                {
                    continue;
                }
                // Both ends must exist before the row is added because of the relation
                // constraints. A missing one is added here as an external reference.
                GetNetworkRegion(entry.Region);
                GetNetworkRegion(entry.DstRegion);
                // The kind is chosen in this order: codec set "pstn" wins over direct WAN "n",
                // which wins over the limit text. So an entry with DirectWan "n" and limit
                // "nolimit" is Indirect, and anything not matched stays Limited.
                ConnectionType type = ConnectionType.Limited;
                string limit = entry.WanBwLimits.ToLower();
                if (entry.CodecSet.ToLower() == "pstn")
                    type = ConnectionType.pstn;
                else if (entry.DirectWan == "n")
                    type = ConnectionType.Indirect;
                else if (limit.StartsWith("nolimit"))
                    type = ConnectionType.NoLimit;
                else if (limit.StartsWith("dynamic"))
                    type = ConnectionType.Dynamic;

                DataRow connection = Connection.NewRow();
                connection["RegionA"] = entry.Region;
                connection["RegionB"] = entry.DstRegion;
                connection["Type"] = type.ToString();
                connection["CodecSet"] = entry.CodecSet;
                connection["CAC"] = entry.WanBwLimits;
                // "2:Mbits" lowercases to ["2", "mbits"] and stores 2 × 1024 = 2048, and
                // "256:Kbits" stores 256. "10:Calls" or a non-Limited kind leaves BandwidthKbits
                // null.
                string[] bandwidth = limit.Split(':');
                int kbits;
                if (type == ConnectionType.Limited && bandwidth.Length == 2 && int.TryParse(bandwidth[0], out kbits) && (bandwidth[1] == "kbits" || bandwidth[1] == "mbits"))
                {
                    connection["BandwidthKbits"] = bandwidth[1] == "mbits" ? kbits * 1024 : kbits;
                }
                // Up to four intervening regions are copied. Each is flagged Intervening, added as
                // an external reference if the config lacks it, and listed once in
                // InterveningRegion through its primary key.
                for (int i = 1; i <= 4; i++)
                {
                    string column = "InterveningRegion" + i;
                    if (!entry.IsNull(column))
                    {
                        connection[column] = entry[column];
                        GetNetworkRegion((int)entry[column])["Intervening"] = true;
                        if (InterveningRegion.Rows.Find(entry[column]) == null)
                        {
                            InterveningRegion.Rows.Add(entry[column]);
                        }
                    }
                }
                connection["IGAR"] = entry.IGAR;
                connection["ReverseStatus"] = ReverseStatus(forms, entry);
                Connection.Rows.Add(connection);
            }
        }

        /// <summary>
        /// The other region's entry for this one: OK when it says the same, Different when not,
        /// Missing when it has none.
        /// </summary>
        private static string ReverseStatus(CMTables forms, CMTables.IPNetworkRegionParametersRow entry)
        {
            // Takes the first entry going the other way. Missing when there is none or its codec
            // set is empty. Otherwise it compares the codec set, direct WAN, limit and IGAR
            // exactly, with case.
            CMTables.IPNetworkRegionParametersRow reverse = forms.IPNetworkRegionParameters.FirstOrDefault(r => r.Region == entry.DstRegion && r.DstRegion == entry.Region);
            if (reverse == null || reverse.CodecSet == string.Empty)
            {
                return "Missing";
            }
            bool same = reverse.CodecSet == entry.CodecSet && reverse.DirectWan == entry.DirectWan && reverse.WanBwLimits == entry.WanBwLimits && reverse.IGAR == entry.IGAR;
            return same ? "OK" : "Different";
        }

        /// <summary>
        /// The region numbered so, added as an external reference where the config lacks it.
        /// </summary>
        private NetworkRegionRow GetNetworkRegion(int number)
        {
            // Looks the region up by its primary key, Region.
            NetworkRegionRow region = NetworkRegion.FindByRegion(number);
            if (region == null)
            {
                region = NetworkRegion.NewNetworkRegionRow(number);
                // An added row holds only its number and this flag. Its other flags default to
                // false and Selected to true, and Name stays null.
                region["HasExternalReference"] = true;
                NetworkRegion.Rows.Add(region);
            }
            return region;
        }

        private static string Join(IEnumerable<string> values)
        {
            // Empty strings are dropped before joining, so ["1", "", "3"] gives "1, 3" and an
            // all-empty list gives "".
            return string.Join(", ", values.Where(v => v != string.Empty).ToArray());
        }

        #region Typed Tables

        public class CodecSetDataTable : TypedTable<DataRow>
        {
            public CodecSetDataTable(string tableName) : base(tableName)
            {
                Columns.Add("Number", typeof(int));
                Columns.Add("Codecs", typeof(string));
                Columns.Add("Encryptions", typeof(string));
            }
        }

        public class LocationDataTable : TypedTable<DataRow>
        {
            public LocationDataTable(string tableName) : base(tableName)
            {
                Columns.Add("Number", typeof(int));
                Columns.Add("Name", typeof(string));
            }
        }

        public class InterveningRegionDataTable : TypedTable<DataRow>
        {
            public InterveningRegionDataTable(string tableName) : base(tableName)
            {
                PrimaryKey = new DataColumn[] { Columns.Add("Region", typeof(int)) };
            }
        }

        public class NetworkRegionDataTable : TypedTable<NetworkRegionRow>
        {
            /// <summary>
            /// Every flag defaults to false, so a row created with only its Region, as
            /// GetNetworkRegion does, still reads false for each.
            /// </summary>
            private static readonly string[] FLAGS = { "StubNR", "DPT", "TTS", "Intervening", "HasPhones", "HasMedpros", "HasCLANs", "HasGateways",
                "HasSurvProcExclLSPs", "HasSurvProcInclLSPs", "HasExternalReference" };

            public NetworkRegionDataTable() : this("NetworkRegion") { }

            public NetworkRegionDataTable(string tableName) : base(tableName)
            {
                PrimaryKey = new DataColumn[] { Columns.Add("Region", typeof(int)) };
                Columns.Add("Name", typeof(string));
                Columns.Add("Location", typeof(int));
                Columns.Add("CodecSet", typeof(string));
                Columns.Add("IGARLDN", typeof(string));
                Columns.Add("IGARPublicNumber", typeof(string));
                Columns.Add("IGARTrunks", typeof(string));
                Columns.Add("CLANs", typeof(int));
                Columns.Add("VoIPChannels", typeof(int));
                Columns.Add("MediaGateways", typeof(string));
                Columns.Add("MediaServers", typeof(string));
                Columns.Add("IPPhones", typeof(int));
                foreach (string flag in FLAGS)
                {
                    Columns.Add(flag, typeof(bool)).DefaultValue = false;
                }
                // New regions start selected, so all are drawn until the user deselects some.
                Columns.Add("Selected", typeof(bool)).DefaultValue = true;
            }

            public DataColumn InterveningColumn { get { return Columns["Intervening"]; } }
            public DataColumn HasPhonesColumn { get { return Columns["HasPhones"]; } }
            public DataColumn HasMedprosColumn { get { return Columns["HasMedpros"]; } }
            public DataColumn HasCLANsColumn { get { return Columns["HasCLANs"]; } }
            public DataColumn HasGatewaysColumn { get { return Columns["HasGateways"]; } }
            public DataColumn HasSurvProcExclLSPsColumn { get { return Columns["HasSurvProcExclLSPs"]; } }
            public DataColumn HasSurvProcInclLSPsColumn { get { return Columns["HasSurvProcInclLSPs"]; } }

            public NetworkRegionRow NewNetworkRegionRow(int region)
            {
                NetworkRegionRow row = (NetworkRegionRow)NewRow();
                row["Region"] = region;
                return row;
            }

            public NetworkRegionRow FindByRegion(int region)
            {
                return (NetworkRegionRow)Rows.Find(region);
            }

            /// <summary>
            /// Returns the rows whose Selected flag is true, using a DataTable filter.
            /// </summary>
            public NetworkRegionRow[] GetSelectedNetworkRegions()
            {
                return (NetworkRegionRow[])Select("Selected = true");
            }

            /// <summary>
            /// The regions that are no stubs (a stub has one direct connection at most).
            /// </summary>
            public NetworkRegionRow[] GetCoreNetworkRegions()
            {
                // Only valid after Load has set StubNR; before that every region has the default
                // false and counts as core.
                return (NetworkRegionRow[])Select("StubNR = false");
            }
        }

        public class NetworkRegionRow : DataRow
        {
            internal NetworkRegionRow(DataRowBuilder builder) : base(builder) { }

            public int Region { get { return (int)this["Region"]; } }
            public string Name { get { return this["Name"] as string; } }
            public bool Selected { get { return (bool)this["Selected"]; } set { this["Selected"] = value; } }
            public bool StubNR { get { return (bool)this["StubNR"]; } }
            public bool Intervening { get { return (bool)this["Intervening"]; } }

            /// <summary>
            /// The region's connections to others that are not indirect.
            /// </summary>
            public ConnectionRow[] GetDirectConnections()
            {
                // A region is RegionA of some connections and RegionB of others, so both child
                // lists are joined. Because Load keeps one row per pair and skips self links, no
                // connection appears twice.
                return GetChildRows(CONNECTION_A).Concat(GetChildRows(CONNECTION_B)).Cast<ConnectionRow>()
                    .Where(c => c.ConnectionType != ConnectionType.Indirect).ToArray();
            }
        }

        public class ConnectionDataTable : TypedTable<ConnectionRow>
        {
            public ConnectionDataTable(string tableName) : base(tableName)
            {
                Columns.Add("RegionA", typeof(int));
                Columns.Add("RegionB", typeof(int));
                Columns.Add("Type", typeof(string));
                Columns.Add("CodecSet", typeof(string));
                Columns.Add("CAC", typeof(string));
                Columns.Add("BandwidthKbits", typeof(int));
                for (int i = 1; i <= 4; i++)
                {
                    Columns.Add("InterveningRegion" + i, typeof(int));
                }
                Columns.Add("IGAR", typeof(string));
                Columns.Add("ReverseStatus", typeof(string));
            }

            public ConnectionRow[] GetDirectConnections()
            {
                // Matches the stored Type string against the enum's name, which LoadConnections
                // wrote with ToString.
                return (ConnectionRow[])Select(string.Format("Type <> '{0}'", ConnectionType.Indirect));
            }
        }

        public class ConnectionRow : DataRow
        {
            internal ConnectionRow(DataRowBuilder builder) : base(builder) { }

            public int RegionA { get { return (int)this["RegionA"]; } }
            public int RegionB { get { return (int)this["RegionB"]; } }

            /// <summary>
            /// The connection kind's name, which is also the name of its sample line in the
            /// stencil's Connectors master.
            /// </summary>
            public string Type { get { return (string)this["Type"]; } }

            public ConnectionType ConnectionType
            {
                // Parses back the name that LoadConnections stored with ToString, so the string
                // and the enum stay in step.
                get { return (ConnectionType)Enum.Parse(typeof(ConnectionType), Type); }
            }

            /// <summary>
            /// IGAR "y": IP with IGAR overflow; "f": forced IGAR; otherwise IP only.
            /// </summary>
            public IGARType IGARType
            {
                get
                {
                    string igar = this["IGAR"] as string;
                    // Only lower-case "y" and "f" are recognised; null, "n" or any other text
                    // means IP only.
                    return igar == "y" ? IGARType.IGAROverflow : igar == "f" ? IGARType.ForcedIGAR : IGARType.IP;
                }
            }

            /// <summary>
            /// BandwidthKbits is set only for Limited connections given in kbits or mbits, so check
            /// IsBandwidthKbitsNull before reading it.
            /// </summary>
            public int BandwidthKbits { get { return (int)this["BandwidthKbits"]; } }
            public bool IsBandwidthKbitsNull() { return IsNull("BandwidthKbits"); }
            public NetworkRegionRow NetworkRegionRowByNetworkRegion_Connection_A { get { return (NetworkRegionRow)GetParentRow(CONNECTION_A); } }
            public NetworkRegionRow NetworkRegionRowByNetworkRegion_Connection_B { get { return (NetworkRegionRow)GetParentRow(CONNECTION_B); } }
        }

        public class BandwidthDataTable : TypedTable<DataRow>
        {
            public BandwidthDataTable(string tableName) : base(tableName)
            {
                Columns.Add("Range", typeof(int));
                Columns.Add("FromKbits", typeof(int));
                Columns.Add("ToKbits", typeof(int));
            }

            public int FindMaxBandwidthRange()
            {
                // The number of range rows, which is also the highest range number: 7 after Load.
                return Count;
            }

            public int FindMiddleBandwidthRange()
            {
                // With 7 ranges, (7 + 1) / 2 gives range 4, which runs from 256 to 512 Kbit/s.
                return (Count + 1) / 2;
            }

            /// <summary>
            /// The range from whose lower end up to its upper end (not included) kbits lies.
            /// </summary>
            public int FindBandwidthRange(int kbits)
            {
                // Lower ends are included and upper ends are not, so 64 falls in range 2, 300 in
                // range 4, and 5000 in range 7, which has no upper end.
                return (int)Select(string.Format("FromKbits <= {0} AND (ToKbits IS NULL OR ToKbits > {0})", kbits))[0]["Range"];
            }
        }

        #endregion
    }
}
