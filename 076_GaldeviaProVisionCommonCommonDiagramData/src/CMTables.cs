/*
 * Describes the tables the diagram tools read from a config and the typed rows they are read
 * through. Each table is a field created by its initializer. The constructor passes each table to
 * CMTableSet.Add with a form or relation name, its parent, and column specs of the form Name,
 * Name:int or Name:type:hexId, which fix each column's type and field id. Three tables then get
 * primary keys for their Find methods. The row classes read columns through CMRow's GetText, which
 * turns null into an empty string, and GetInt, which throws on null.
 */
using System;
using System.Data;

namespace Galdevia.ProVision.Common.CommonDiagramData
{
    /// <summary>
    /// The Communication Manager tables the diagram tools read from a config, one table per form
    /// ("locations", "cabinet", ...). A table with a parent holds the array entries of its parent's
    /// form records (route-pattern preferences, circuit-pack carriers and their slots, ...).
    /// Each column keeps its form field id (FID) in ExtendedProperties[FID]: the Nth field of a
    /// form is N &lt;&lt; 16 unless the spec names it; array entry i adds i, entry j of entry i adds
    /// (i &lt;&lt; 8) + j.
    /// </summary>
    public class CMTables : CMTableSet
    {
        /// <summary>
        /// Order matters: a parent table is added before its child because Add looks up the
        /// parent's key. Each table without a parent restarts field numbering at 1, so a child's
        /// fields continue from its parent's last field.
        /// </summary>
        public CMTables()
        {
            DataSetName = "CMTables";
            // Number is field 1 (0x10000) and, as the first own column, the table's key; Name is
            // field 2 (0x20000).
            Add(Locations, "locations", null, "Number:int", "Name");
            // Platform's hex id replaces its position, yet the counter still moves past it, so
            // MultiLocation is 2 << 16 and Location is 3 << 16.
            Add(SystemParametersCustomerOptions, "system-parameters customer-options", null, "Platform:int:6C050000", "MultiLocation", "Location:int");
            // Fourteen fields numbered 1 to 14 in spec order, with FWVersion as 13 and
            // NetworkRegion as 14; the nine module slots are text and stay DBNull when absent,
            // which the row's IsSlot_Vn_ModuleNull methods test.
            Add(MediaGateway, "media-gateway", null, "Number:int", "Type", "Location:int", "Slot_V1_Module", "Slot_V2_Module", "Slot_V3_Module",
                "Slot_V4_Module", "Slot_V5_Module", "Slot_V6_Module", "Slot_V7_Module", "Slot_V8_Module", "Slot_V9_Module", "FWVersion", "NetworkRegion:int");
            // Number, Layout, Type and Location are fields 1 to 4, the carrier part numbers A to E
            // are fields 5 to 9, and the carrier types A to E are fields 10 to 14.
            Add(Cabinet, "cabinet", null, "Number:int", "Layout", "Type", "Location:int", "CarrierA_PN", "CarrierB_PN", "CarrierC_PN", "CarrierD_PN",
                "CarrierE_PN", "CarrierA_Type", "CarrierB_Type", "CarrierC_Type", "CarrierD_Type", "CarrierE_Type");
            // One field, CabinetNumber (0x10000); carriers and slots are array entries of the same
            // record, and the relation added next makes CabinetNumber unique in this table.
            Add(CircuitPacks, "circuit-packs", null, "CabinetNumber:int");
            // Starts with a copy of CabinetNumber that has no field id, so AddRow fills it from
            // the parent row. Carrier is field 2, so carrier entry i is read at 0x20000 + i, and
            // the key is CabinetNumber plus Carrier.
            Add(CircuitPacksCarrier, "CircuitPacks_CircuitPacksCarrier_FK", CircuitPacks, "Carrier");
            // SlotNumber is field 3, so slot j of carrier entry i is read at 0x30000 + (i << 8) +
            // j; for example, carrier 2, slot 4 is read at 0x30204. Code, Suffix and Mode are
            // fields 4 to 6, and the table also carries CabinetNumber and Carrier copied from its
            // carrier row.
            Add(CircuitPacksSlot, "CircuitPacksCarrier_CircuitPacksSlot_FK", CircuitPacksCarrier, "SlotNumber:int", "Code", "Suffix", "Mode");
            // A board's ports 1 to 32 follow its own fields; a port's status is text ("u" unassigned), an absent port "".
            string[] boardColumns = new string[38];
            // The six board fields take indexes 0 to 5, so the loop below puts Port1 at index 6
            // and Port32 at index 37, filling all 38 slots.
            new string[] { "BoardNumber", "BoardType", "Code", "Vintage", "Suffix", "Location" }.CopyTo(boardColumns, 0);
            for (int i = 1; i <= 32; i++)
            {
                boardColumns[i + 5] = "Port" + i;
            }
            // Port n becomes field n + 6, so Port1 is field 7 (0x70000) and Port32 is field 38.
            Add(ListConfigurationAll, "list configuration all", null, boardColumns);
            for (int i = 1; i <= 32; i++)
            {
                // Set after Add because Add creates the columns; ToValue returns this default for
                // an empty port field, and NewRow puts it in any port the record lacks.
                ListConfigurationAll.Columns["Port" + i].DefaultValue = string.Empty;
            }
            // MemoryModel is field 1 and the key the capacity lines hang from; it becomes unique
            // through the relation added next.
            Add(DisplayCapacity, "display capacity", null, "MemoryModel");
            Add(DisplayCapacityArrayData, "DisplayCapacity_DisplayCapacityArrayData_FK", DisplayCapacity, "Description", "Used", "Available", "Limit");
            // Nine fields numbered 1 to 9; Region and Location are ints, and the rest are text,
            // CodecSet included.
            Add(IPNetworkRegion, "ip-network-region", null, "Region:int", "Location:int", "Name", "CodecSet", "IGARLDN", "IGARPublicNumber", "IGARTrunks",
                "DialPlanTransparency", "TimeToService");
            // Fields 1 to 3; NetworkRegion reads as DBNull if the field is not a number.
            Add(SurvivableProcessor, "survivable-processor", null, "NetworkRegion:int", "Type", "NodeName");
            // Route is field 1 and becomes the primary key below as well as the parent key of the
            // preference entries.
            Add(RoutePattern, "route-pattern", null, "Route:int");
            // TGNumber is field 2, so preference i is read at 0x20000 + i; an entry whose trunk
            // group field is absent makes no row.
            Add(RoutePatternArrayData, "RoutePattern_RoutePatternArrayData_FK", RoutePattern, "TGNumber:int");
            // Location and RoutePattern stay text here, unlike the int columns of other tables, so
            // any non-empty value the form holds is kept as written.
            Add(AarAnalysis, "aar analysis", null, "DialedString", "Location", "RoutePattern");
            Add(ArsAnalysis, "ars analysis", null, "DialedString", "Location", "RoutePattern");
            // The single field, Location, is both the table's key and the parent column of its
            // entries.
            Add(DialplanAnalysis, "dialplan analysis", null, "Location");
            // Entry i carries DialedString, TotalLength and CallType as fields 2 to 4, plus the
            // copied Location; for example, TotalLength is read at 0x30000 + i.
            Add(DialplanAnalysisArrayData, "DialPlanAnalysis_DialPlanAnalysisArrayData_FK", DialplanAnalysis, "DialedString", "TotalLength:int", "CallType");
            // Fields 1 to 8, with GroupNumber first as the key of the member entries.
            Add(TrunkGroup, "trunk-group", null, "GroupNumber:int", "NumberOfMembers:int", "GroupType", "GroupName", "TAC", "CarrierMedium", "ServiceType",
                "SignalingGroup");
            // Port is field 9, since the count continues from the trunk group, so member i is read
            // at 0x90000 + i.
            Add(TrunkGroupArrayData, "TrunkGroup_TrunkGroupArrayData_FK", TrunkGroup, "Port");
            Add(ListExtensionType, "list extension-type", null, "Extension");
            // PGN1 to PGN32 become fields 1 to 32 in order, all text.
            string[] pgns = new string[32];
            for (int i = 0; i < pgns.Length; i++)
            {
                pgns[i] = "PGN" + (i + 1);
            }
            Add(PartitionRouteTable, "partition-route-table", null, pgns);
            // ListMarkedPorts, DisplayAlarms and DisplayErrors are plain DataTables without typed
            // rows, so their rows are read by column name; their fields are numbered 1 to 2, 1 to
            // 10 and 1 to 12.
            Add(ListMarkedPorts, "list marked-ports", null, "Port", "BoardType");
            Add(DisplayAlarms, "display alarms", null, "Port", "MtceName", "OnBoard", "AltName", "AlarmType", "SvcState", "Ack1", "Ack2",
                "DateAlarmed", "DateResolved");
            Add(DisplayErrors, "display errors", null, "Port", "MtceName", "AltName", "ErrType", "AuxData", "FirstOccurence", "LastOccurence",
                "ErrCnt", "ErrRt", "RtHr", "AlSt", "Ac");
            // GroupNumber is field 1 (int), and the near and far node names are fields 2 and 3.
            Add(SignalingGroup, "signaling-group", null, "GroupNumber:int", "NearEndNodeName", "FarEndNodeName");
            Add(NodeNamesIP, "node-names ip", null, "Name", "IPAddress");
            // These keys serve the FindBy methods below. A primary key also forbids null and
            // repeated values, so adding a row with no Region, or a second row with the same
            // Region, throws.
            IPNetworkRegion.PrimaryKey = new DataColumn[] { IPNetworkRegion.Columns["Region"] };
            CircuitPacks.PrimaryKey = new DataColumn[] { CircuitPacks.Columns["CabinetNumber"] };
            RoutePattern.PrimaryKey = new DataColumn[] { RoutePattern.Columns["Route"] };
            // Vector Viewer: the vectors' steps, a record a step (the fields of SAT's vector form, then the vector's
            // name), and the VDNs (the field IDs Report Hub's VdnTable names, as in 028's vdn rules; the vector number is
            // the destination's value).
            Add(Vector, "vector", null, "Vector:int", "StepNumber:int", "StepName", "Destination", "DestinationType", "StepCondition",
                "FromDay", "FromHr", "FromMin", "ToDay", "ToHr", "ToMin", "Name");
            // The empty middle part makes Extension and Name text, while VectorNumber is an int;
            // all three take their hex ids instead of positions 1 to 3.
            Add(Vdn, "vdn", null, "Extension::8005FF01", "Name::8003FF02", "VectorNumber:int:807EFF05");
            // Network Region Viewer: the connections of each region to the others (the fields of CART's form, then the
            // intervening regions), the codec sets (a record a codec), the IP interfaces and the registered IP phones.
            Add(IPNetworkRegionParameters, "ip-network-region parameters", null, "Region:int", "DstRegion:int", "CodecSet", "DirectWan",
                "WanBwLimits", "Normal", "Priority", "Total", "IGAR", "InterveningRegion1:int", "InterveningRegion2:int", "InterveningRegion3:int",
                "InterveningRegion4:int");
            // CodecSet is an int here, while IPNetworkRegion keeps CodecSet as text, so joining
            // them needs a conversion.
            Add(IPCodecSet, "ip-codec-set", null, "CodecSet:int", "AudioCodec", "PacketSize", "MediaEncryption");
            // Fields 1 to 4; only NetworkRegion is an int.
            Add(IPInterface, "ip-interface", null, "Slot", "Type", "NodeName", "NetworkRegion:int");
            // Extension stays text; NetworkRegion is field 2, as an int.
            Add(ListRegisteredIpStations, "list registered-ip-stations", null, "Extension", "NetworkRegion:int");
        }

        #region Tables

        /// <summary>
        /// Field initializers run before the constructor body, so each table exists when the
        /// constructor hands it to Add; the string is the DataTable's name, not the form name.
        /// </summary>
        public readonly TypedTable<LocationsRow> Locations = new TypedTable<LocationsRow>("Locations");
        public readonly TypedTable<SystemParametersCustomerOptionsRow> SystemParametersCustomerOptions = new TypedTable<SystemParametersCustomerOptionsRow>("SystemParametersCustomerOptions");
        public readonly TypedTable<MediaGatewayRow> MediaGateway = new TypedTable<MediaGatewayRow>("MediaGateway");
        public readonly TypedTable<CabinetRow> Cabinet = new TypedTable<CabinetRow>("Cabinet");
        /// <summary>
        /// CircuitPacks, IPNetworkRegion and RoutePattern use the subclasses below, which add a
        /// Find method over the primary key set in the constructor.
        /// </summary>
        public readonly CircuitPacksDataTable CircuitPacks = new CircuitPacksDataTable("CircuitPacks");
        public readonly TypedTable<CircuitPacksCarrierRow> CircuitPacksCarrier = new TypedTable<CircuitPacksCarrierRow>("CircuitPacksCarrier");
        public readonly TypedTable<CircuitPacksSlotRow> CircuitPacksSlot = new TypedTable<CircuitPacksSlotRow>("CircuitPacksSlot");
        public readonly TypedTable<ListConfigurationAllRow> ListConfigurationAll = new TypedTable<ListConfigurationAllRow>("ListConfigurationAll");
        public readonly TypedTable<DisplayCapacityRow> DisplayCapacity = new TypedTable<DisplayCapacityRow>("DisplayCapacity");
        public readonly TypedTable<DisplayCapacityArrayDataRow> DisplayCapacityArrayData = new TypedTable<DisplayCapacityArrayDataRow>("DisplayCapacityArrayData");
        public readonly IPNetworkRegionDataTable IPNetworkRegion = new IPNetworkRegionDataTable("ipNetworkRegion");
        public readonly TypedTable<SurvivableProcessorRow> SurvivableProcessor = new TypedTable<SurvivableProcessorRow>("SurvivableProcessor");
        public readonly RoutePatternDataTable RoutePattern = new RoutePatternDataTable("RoutePattern");
        public readonly TypedTable<RoutePatternArrayDataRow> RoutePatternArrayData = new TypedTable<RoutePatternArrayDataRow>("RoutePatternArrayData");
        public readonly TypedTable<AarAnalysisRow> AarAnalysis = new TypedTable<AarAnalysisRow>("AarAnalysis");
        public readonly TypedTable<ArsAnalysisRow> ArsAnalysis = new TypedTable<ArsAnalysisRow>("ArsAnalysis");
        public readonly TypedTable<DialplanAnalysisRow> DialplanAnalysis = new TypedTable<DialplanAnalysisRow>("DialplanAnalysis");
        public readonly TypedTable<DialplanAnalysisArrayDataRow> DialplanAnalysisArrayData = new TypedTable<DialplanAnalysisArrayDataRow>("DialplanAnalysisArrayData");
        public readonly TypedTable<TrunkGroupRow> TrunkGroup = new TypedTable<TrunkGroupRow>("TrunkGroup");
        public readonly TypedTable<TrunkGroupArrayDataRow> TrunkGroupArrayData = new TypedTable<TrunkGroupArrayDataRow>("TrunkGroupArrayData");
        public readonly TypedTable<ListExtensionTypeRow> ListExtensionType = new TypedTable<ListExtensionTypeRow>("ListExtensionType");
        public readonly TypedTable<PartitionRouteTableRow> PartitionRouteTable = new TypedTable<PartitionRouteTableRow>("PartitionRouteTable");
        public readonly DataTable ListMarkedPorts = new DataTable("ListMarkedPorts");
        public readonly DataTable DisplayAlarms = new DataTable("DisplayAlarms");
        public readonly DataTable DisplayErrors = new DataTable("DisplayErrors");
        public readonly TypedTable<SignalingGroupRow> SignalingGroup = new TypedTable<SignalingGroupRow>("SignalingGroup");
        public readonly TypedTable<NodeNamesIPRow> NodeNamesIP = new TypedTable<NodeNamesIPRow>("NodeNamesIP");
        public readonly TypedTable<VectorRow> Vector = new TypedTable<VectorRow>("Vector");
        public readonly TypedTable<VdnRow> Vdn = new TypedTable<VdnRow>("Vdn");
        public readonly TypedTable<IPNetworkRegionParametersRow> IPNetworkRegionParameters = new TypedTable<IPNetworkRegionParametersRow>("IPNetworkRegionParameters");
        public readonly TypedTable<IPCodecSetRow> IPCodecSet = new TypedTable<IPCodecSetRow>("IPCodecSet");
        public readonly TypedTable<IPInterfaceRow> IPInterface = new TypedTable<IPInterfaceRow>("IPInterface");
        public readonly TypedTable<ListRegisteredIpStationsRow> ListRegisteredIpStations = new TypedTable<ListRegisteredIpStationsRow>("ListRegisteredIpStations");

        public class IPNetworkRegionDataTable : TypedTable<ipNetworkRegionRow>
        {
            public IPNetworkRegionDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// Rows.Find looks up the single-column primary key and gives null when no row has that
            /// region; the cast passes null through.
            /// </summary>
            public ipNetworkRegionRow FindByRegion(int region) { return (ipNetworkRegionRow)Rows.Find(region); }
        }

        public class CircuitPacksDataTable : TypedTable<CircuitPacksRow>
        {
            public CircuitPacksDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// Gives null when no row has that cabinet number.
            /// </summary>
            public CircuitPacksRow FindByCabinetNumber(int cabinetNumber) { return (CircuitPacksRow)Rows.Find(cabinetNumber); }
        }

        public class RoutePatternDataTable : TypedTable<RoutePatternRow>
        {
            public RoutePatternDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// Gives null when no row has that route.
            /// </summary>
            public RoutePatternRow FindByRoute(int route) { return (RoutePatternRow)Rows.Find(route); }
        }

        #endregion

        #region Rows

        /// <summary>
        /// Number throws StrongTypingException when its field was empty or not a number, while Name
        /// gives an empty string in that case.
        /// </summary>
        public class LocationsRow : CMRow
        {
            internal LocationsRow(DataRowBuilder builder) : base(builder) { }
            public int Number { get { return GetInt("Number"); } }
            public string Name { get { return GetText("Name"); } }
        }

        public class SystemParametersCustomerOptionsRow : CMRow
        {
            internal SystemParametersCustomerOptionsRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Read from the field with the explicit hex id, so it throws when that field is absent
            /// or not a number.
            /// </summary>
            public int Platform { get { return GetInt("Platform"); } }
            public string MultiLocation { get { return GetText("MultiLocation"); } }
            public int Location { get { return GetInt("Location"); } }
        }

        public class MediaGatewayRow : CMRow
        {
            internal MediaGatewayRow(DataRowBuilder builder) : base(builder) { }
            public int Number { get { return GetInt("Number"); } }
            public string Type { get { return GetText("Type"); } }
            public int Location { get { return GetInt("Location"); } }
            public string Slot_V1_Module { get { return GetText("Slot_V1_Module"); } }
            public string Slot_V2_Module { get { return GetText("Slot_V2_Module"); } }
            public string Slot_V3_Module { get { return GetText("Slot_V3_Module"); } }
            public string Slot_V4_Module { get { return GetText("Slot_V4_Module"); } }
            public string Slot_V5_Module { get { return GetText("Slot_V5_Module"); } }
            public string Slot_V6_Module { get { return GetText("Slot_V6_Module"); } }
            public string Slot_V7_Module { get { return GetText("Slot_V7_Module"); } }
            public string Slot_V8_Module { get { return GetText("Slot_V8_Module"); } }
            public string Slot_V9_Module { get { return GetText("Slot_V9_Module"); } }
            /// <summary>
            /// These tell a slot with no value from one holding text, which the Slot accessors
            /// cannot do, since GetText turns DBNull into an empty string.
            /// </summary>
            public bool IsSlot_V1_ModuleNull() { return IsNull("Slot_V1_Module"); }
            public bool IsSlot_V2_ModuleNull() { return IsNull("Slot_V2_Module"); }
            public bool IsSlot_V3_ModuleNull() { return IsNull("Slot_V3_Module"); }
            public bool IsSlot_V4_ModuleNull() { return IsNull("Slot_V4_Module"); }
            public bool IsSlot_V5_ModuleNull() { return IsNull("Slot_V5_Module"); }
            public bool IsSlot_V6_ModuleNull() { return IsNull("Slot_V6_Module"); }
            public bool IsSlot_V7_ModuleNull() { return IsNull("Slot_V7_Module"); }
            public bool IsSlot_V8_ModuleNull() { return IsNull("Slot_V8_Module"); }
            public bool IsSlot_V9_ModuleNull() { return IsNull("Slot_V9_Module"); }
            public string FWVersion { get { return GetText("FWVersion"); } }
            /// <summary>
            /// DBNull when the field was absent or not a number: " 5 " trims to 5, but "n/a" does
            /// not parse, so check IsNetworkRegionNull before reading.
            /// </summary>
            public int NetworkRegion { get { return GetInt("NetworkRegion"); } }
            public bool IsNetworkRegionNull() { return IsNull("NetworkRegion"); }
        }

        public class CabinetRow : CMRow
        {
            internal CabinetRow(DataRowBuilder builder) : base(builder) { }
            public int Number { get { return GetInt("Number"); } }
            public string Layout { get { return GetText("Layout"); } }
            public string Type { get { return GetText("Type"); } }
            public int Location { get { return GetInt("Location"); } }
            public string CarrierA_PN { get { return GetText("CarrierA_PN"); } }
            public string CarrierB_PN { get { return GetText("CarrierB_PN"); } }
            public string CarrierC_PN { get { return GetText("CarrierC_PN"); } }
            public string CarrierD_PN { get { return GetText("CarrierD_PN"); } }
            public string CarrierE_PN { get { return GetText("CarrierE_PN"); } }
            public string CarrierA_Type { get { return GetText("CarrierA_Type"); } }
            public string CarrierB_Type { get { return GetText("CarrierB_Type"); } }
            public string CarrierC_Type { get { return GetText("CarrierC_Type"); } }
            public string CarrierD_Type { get { return GetText("CarrierD_Type"); } }
            public string CarrierE_Type { get { return GetText("CarrierE_Type"); } }
            /// <summary>
            /// Only the part-number columns have null tests; the type columns read as an empty
            /// string when absent.
            /// </summary>
            public bool IsCarrierA_PNNull() { return IsNull("CarrierA_PN"); }
            public bool IsCarrierB_PNNull() { return IsNull("CarrierB_PN"); }
            public bool IsCarrierC_PNNull() { return IsNull("CarrierC_PN"); }
            public bool IsCarrierD_PNNull() { return IsNull("CarrierD_PN"); }
            public bool IsCarrierE_PNNull() { return IsNull("CarrierE_PN"); }
        }

        public class CircuitPacksRow : CMRow
        {
            internal CircuitPacksRow(DataRowBuilder builder) : base(builder) { }
            public int CabinetNumber { get { return GetInt("CabinetNumber"); } }
            /// <summary>
            /// GetChildRows follows the relation by the name given to Add in the constructor, so
            /// the two strings must match.
            /// </summary>
            public CircuitPacksCarrierRow[] GetCircuitPacksCarrierRows() { return (CircuitPacksCarrierRow[])GetChildRows("CircuitPacks_CircuitPacksCarrier_FK"); }
        }

        public class CircuitPacksCarrierRow : CMRow
        {
            internal CircuitPacksCarrierRow(DataRowBuilder builder) : base(builder) { }
            public string Carrier { get { return GetText("Carrier"); } }
            /// <summary>
            /// Gives the slot entries of this carrier, matched on CabinetNumber and Carrier.
            /// </summary>
            public CircuitPacksSlotRow[] GetCircuitPacksSlotRows() { return (CircuitPacksSlotRow[])GetChildRows("CircuitPacksCarrier_CircuitPacksSlot_FK"); }
        }

        public class CircuitPacksSlotRow : CMRow
        {
            internal CircuitPacksSlotRow(DataRowBuilder builder) : base(builder) { }
            public int SlotNumber { get { return GetInt("SlotNumber"); } }
            public string Code { get { return GetText("Code"); } }
            public string Suffix { get { return GetText("Suffix"); } }
            public string Mode { get { return GetText("Mode"); } }
        }

        public class ListConfigurationAllRow : CMRow
        {
            internal ListConfigurationAllRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// The six board fields have accessors; Port1 to Port32 are read by column name and
            /// hold an empty string when absent.
            /// </summary>
            public string BoardNumber { get { return GetText("BoardNumber"); } }
            public string BoardType { get { return GetText("BoardType"); } }
            public string Code { get { return GetText("Code"); } }
            public string Vintage { get { return GetText("Vintage"); } }
            public string Suffix { get { return GetText("Suffix"); } }
            public string Location { get { return GetText("Location"); } }
        }

        public class DisplayCapacityRow : CMRow
        {
            internal DisplayCapacityRow(DataRowBuilder builder) : base(builder) { }
            public string MemoryModel { get { return GetText("MemoryModel"); } }
        }

        public class DisplayCapacityArrayDataRow : CMRow
        {
            internal DisplayCapacityArrayDataRow(DataRowBuilder builder) : base(builder) { }
            public string Description { get { return GetText("Description"); } }
            public string Used { get { return GetText("Used"); } }
            public string Available { get { return GetText("Available"); } }
            public string Limit { get { return GetText("Limit"); } }
        }

        public class ipNetworkRegionRow : CMRow
        {
            internal ipNetworkRegionRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Region cannot be null because it is the primary key, so this getter does not throw
            /// for a stored row.
            /// </summary>
            public int Region { get { return GetInt("Region"); } }
            public int Location { get { return GetInt("Location"); } }
            public string Name { get { return GetText("Name"); } }
            public string CodecSet { get { return GetText("CodecSet"); } }
            public string IGARLDN { get { return GetText("IGARLDN"); } }
            public string IGARPublicNumber { get { return GetText("IGARPublicNumber"); } }
            public string IGARTrunks { get { return GetText("IGARTrunks"); } }
            public string DialPlanTransparency { get { return GetText("DialPlanTransparency"); } }
            public string TimeToService { get { return GetText("TimeToService"); } }
        }

        public class SurvivableProcessorRow : CMRow
        {
            internal SurvivableProcessorRow(DataRowBuilder builder) : base(builder) { }
            public int NetworkRegion { get { return GetInt("NetworkRegion"); } }
            public string Type { get { return GetText("Type"); } }
            public string NodeName { get { return GetText("NodeName"); } }
        }

        public class RoutePatternRow : CMRow
        {
            internal RoutePatternRow(DataRowBuilder builder) : base(builder) { }
            public int Route { get { return GetInt("Route"); } }
            /// <summary>
            /// Gives the preferences of this route through the relation named in the constructor.
            /// </summary>
            public RoutePatternArrayDataRow[] GetRoutePatternArrayDataRows() { return (RoutePatternArrayDataRow[])GetChildRows("RoutePattern_RoutePatternArrayData_FK"); }
        }

        public class RoutePatternArrayDataRow : CMRow
        {
            internal RoutePatternArrayDataRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Can still throw: an entry whose trunk group field is present but not a number is
            /// stored with DBNull here.
            /// </summary>
            public int TGNumber { get { return GetInt("TGNumber"); } }
        }

        public class AarAnalysisRow : CMRow
        {
            internal AarAnalysisRow(DataRowBuilder builder) : base(builder) { }
            public string DialedString { get { return GetText("DialedString"); } }
            public string Location { get { return GetText("Location"); } }
            public string RoutePattern { get { return GetText("RoutePattern"); } }
        }

        public class ArsAnalysisRow : CMRow
        {
            internal ArsAnalysisRow(DataRowBuilder builder) : base(builder) { }
            public string DialedString { get { return GetText("DialedString"); } }
            public string Location { get { return GetText("Location"); } }
            public string RoutePattern { get { return GetText("RoutePattern"); } }
        }

        public class DialplanAnalysisRow : CMRow
        {
            /// <summary>
            /// Has no accessors: its one column, Location, is reached by name, and its entries are
            /// reached through the relation the constructor names.
            /// </summary>
            internal DialplanAnalysisRow(DataRowBuilder builder) : base(builder) { }
        }

        public class DialplanAnalysisArrayDataRow : CMRow
        {
            internal DialplanAnalysisArrayDataRow(DataRowBuilder builder) : base(builder) { }
            public string DialedString { get { return GetText("DialedString"); } }
            /// <summary>
            /// Throws when the length field was empty or not a number.
            /// </summary>
            public int TotalLength { get { return GetInt("TotalLength"); } }
            public string CallType { get { return GetText("CallType"); } }
        }

        public class TrunkGroupRow : CMRow
        {
            internal TrunkGroupRow(DataRowBuilder builder) : base(builder) { }
            public int GroupNumber { get { return GetInt("GroupNumber"); } }
            public int NumberOfMembers { get { return GetInt("NumberOfMembers"); } }
            public string GroupType { get { return GetText("GroupType"); } }
            public string GroupName { get { return GetText("GroupName"); } }
            public string TAC { get { return GetText("TAC"); } }
            public string CarrierMedium { get { return GetText("CarrierMedium"); } }
            public string ServiceType { get { return GetText("ServiceType"); } }
            public string SignalingGroup { get { return GetText("SignalingGroup"); } }
        }

        public class TrunkGroupArrayDataRow : CMRow
        {
            /// <summary>
            /// Has no accessors; GroupNumber, copied from its trunk group, and Port are reached by
            /// column name.
            /// </summary>
            internal TrunkGroupArrayDataRow(DataRowBuilder builder) : base(builder) { }
        }

        public class ListExtensionTypeRow : CMRow
        {
            internal ListExtensionTypeRow(DataRowBuilder builder) : base(builder) { }
            public string Extension { get { return GetText("Extension"); } }
        }

        public class PartitionRouteTableRow : CMRow
        {
            internal PartitionRouteTableRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// PGN values stay text and read as an empty string when absent.
            /// </summary>
            public string PGN1 { get { return GetText("PGN1"); } }
            public string PGN2 { get { return GetText("PGN2"); } }
            public string PGN3 { get { return GetText("PGN3"); } }
            public string PGN4 { get { return GetText("PGN4"); } }
            public string PGN5 { get { return GetText("PGN5"); } }
            public string PGN6 { get { return GetText("PGN6"); } }
            public string PGN7 { get { return GetText("PGN7"); } }
            public string PGN8 { get { return GetText("PGN8"); } }
            public string PGN9 { get { return GetText("PGN9"); } }
            public string PGN10 { get { return GetText("PGN10"); } }
            public string PGN11 { get { return GetText("PGN11"); } }
            public string PGN12 { get { return GetText("PGN12"); } }
            public string PGN13 { get { return GetText("PGN13"); } }
            public string PGN14 { get { return GetText("PGN14"); } }
            public string PGN15 { get { return GetText("PGN15"); } }
            public string PGN16 { get { return GetText("PGN16"); } }
            public string PGN17 { get { return GetText("PGN17"); } }
            public string PGN18 { get { return GetText("PGN18"); } }
            public string PGN19 { get { return GetText("PGN19"); } }
            public string PGN20 { get { return GetText("PGN20"); } }
            public string PGN21 { get { return GetText("PGN21"); } }
            public string PGN22 { get { return GetText("PGN22"); } }
            public string PGN23 { get { return GetText("PGN23"); } }
            public string PGN24 { get { return GetText("PGN24"); } }
            public string PGN25 { get { return GetText("PGN25"); } }
            public string PGN26 { get { return GetText("PGN26"); } }
            public string PGN27 { get { return GetText("PGN27"); } }
            public string PGN28 { get { return GetText("PGN28"); } }
            public string PGN29 { get { return GetText("PGN29"); } }
            public string PGN30 { get { return GetText("PGN30"); } }
            public string PGN31 { get { return GetText("PGN31"); } }
            public string PGN32 { get { return GetText("PGN32"); } }
        }

        public class SignalingGroupRow : CMRow
        {
            internal SignalingGroupRow(DataRowBuilder builder) : base(builder) { }
            public int GroupNumber { get { return GetInt("GroupNumber"); } }
            public string NearEndNodeName { get { return GetText("NearEndNodeName"); } }
            public string FarEndNodeName { get { return GetText("FarEndNodeName"); } }
        }

        public class NodeNamesIPRow : CMRow
        {
            internal NodeNamesIPRow(DataRowBuilder builder) : base(builder) { }
            public string Name { get { return GetText("Name"); } }
            public string IPAddress { get { return GetText("IPAddress"); } }
        }

        public class VectorRow : CMRow
        {
            internal VectorRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Vector and StepNumber throw when their fields are empty or not numbers; the step's
            /// text fields read as an empty string.
            /// </summary>
            public int Vector { get { return GetInt("Vector"); } }
            public int StepNumber { get { return GetInt("StepNumber"); } }
            public string StepName { get { return GetText("StepName"); } }
            public string Destination { get { return GetText("Destination"); } }
            public string DestinationType { get { return GetText("DestinationType"); } }
            public string StepCondition { get { return GetText("StepCondition"); } }
            public string FromDay { get { return GetText("FromDay"); } }
            public string FromHr { get { return GetText("FromHr"); } }
            public string FromMin { get { return GetText("FromMin"); } }
            public string ToDay { get { return GetText("ToDay"); } }
            public string ToHr { get { return GetText("ToHr"); } }
            public string ToMin { get { return GetText("ToMin"); } }
            public string Name { get { return GetText("Name"); } }
        }

        public class VdnRow : CMRow
        {
            internal VdnRow(DataRowBuilder builder) : base(builder) { }
            public string Extension { get { return GetText("Extension"); } }
            public string Name { get { return GetText("Name"); } }
            /// <summary>
            /// Throws when the vector number field was absent or not a number; IsVectorNumberNull
            /// tests for that first.
            /// </summary>
            public int VectorNumber { get { return GetInt("VectorNumber"); } }
            public bool IsVectorNumberNull() { return IsNull("VectorNumber"); }
        }

        /// <summary>
        /// Accessors cover six of its thirteen columns; Normal, Priority, Total and the four
        /// intervening regions are reached by column name, and an intervening region is DBNull when
        /// empty or not a number.
        /// </summary>
        public class IPNetworkRegionParametersRow : CMRow
        {
            internal IPNetworkRegionParametersRow(DataRowBuilder builder) : base(builder) { }
            public int Region { get { return GetInt("Region"); } }
            public int DstRegion { get { return GetInt("DstRegion"); } }
            public string CodecSet { get { return GetText("CodecSet"); } }
            public string DirectWan { get { return GetText("DirectWan"); } }
            public string WanBwLimits { get { return GetText("WanBwLimits"); } }
            public string IGAR { get { return GetText("IGAR"); } }
        }

        public class IPCodecSetRow : CMRow
        {
            internal IPCodecSetRow(DataRowBuilder builder) : base(builder) { }
            public int CodecSet { get { return GetInt("CodecSet"); } }
            public string AudioCodec { get { return GetText("AudioCodec"); } }
            public string MediaEncryption { get { return GetText("MediaEncryption"); } }
        }

        public class IPInterfaceRow : CMRow
        {
            internal IPInterfaceRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Slot and NodeName have no accessors and are reached by column name.
            /// </summary>
            public string Type { get { return GetText("Type"); } }
            public int NetworkRegion { get { return GetInt("NetworkRegion"); } }
            public bool IsNetworkRegionNull() { return IsNull("NetworkRegion"); }
        }

        public class ListRegisteredIpStationsRow : CMRow
        {
            internal ListRegisteredIpStationsRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Throws when the field was absent or not a number; IsNetworkRegionNull tests for that
            /// first.
            /// </summary>
            public int NetworkRegion { get { return GetInt("NetworkRegion"); } }
            public bool IsNetworkRegionNull() { return IsNull("NetworkRegion"); }
        }

        #endregion
    }
}
