/*
 * Builds the CART dataset as one DataSet holding two families of tables: audit logs that rows are
 * appended to, and Communication Manager tables whose columns are declared in the constructor.
 * Every table object is created by a readonly field initializer, so it exists before the
 * constructor body runs. The constructor then registers the log tables with Tables.Add and hands
 * each CM table, with its form name and column list, to the inherited Add. The log tables share
 * LogDataTable, which puts an auto-numbered Id column first and shifts the caller's values one
 * place right when a row is added. The CM row classes are read-only views in which each property
 * reads one named column through GetText or GetInt. CMCOR alone gets a primary key, which lets
 * FindByCOR look a row up by its COR text.
 */
using System;
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.CART.Data
{
    /// <summary>
    /// The CART dataset. It holds the audit logs (the event log, the summary and one log a topic,
    /// whose rows are Id, Severity, Config, Step and Message) and the Communication Manager tables
    /// of a config (CM*, one a form, which CARTDatasetAdapter reads). The Nth column of a CM table
    /// is field N of its form (FID N &lt;&lt; 16), the rule of 076 CMTables.
    /// </summary>
    public class CARTDataset : CMTableSet
    {
        /// <summary>
        /// Field initializers have already run when this body starts, so every table named below is
        /// a constructed object. The body only wires these tables into the dataset and declares the
        /// CM columns.
        /// </summary>
        public CARTDataset()
        {
            // DataSetName names the dataset as a whole, for example as the root element when the
            // dataset is written out with WriteXml.
            DataSetName = "CARTDataset";
            // Table names must stay unique within the dataset, because DataSet.Tables.Add throws
            // DuplicateNameException on a repeat. For example, the topic log COR and the CM table
            // CMCOR differ only by their prefix.
            Tables.Add(EventLog);
            Tables.Add(mSummary);
            Tables.Add(RoutePattern);
            Tables.Add(TrunkGroup);
            Tables.Add(Locations);
            Tables.Add(DialPlan);
            Tables.Add(IPNetworkRegion);
            Tables.Add(ARSAAR);
            Tables.Add(COS);
            Tables.Add(COR);
            Tables.Add(IPCodecSet);
            Tables.Add(SLC);
            Tables.Add(SignalingGroup);
            Tables.Add(SystemParameters);
            Tables.Add(Announcements);
            Tables.Add(NodeNamesIP);
            Tables.Add(IPServerInterface);
            Tables.Add(Measurements);
            Tables.Add(RemoteAccess);
            Tables.Add(PlatformCheck);
            // UserDefined is registered last among the log tables. The order of these calls
            // decides only the order in which Tables enumerates them, for example in WriteXml
            // output.
            Tables.Add(UserDefined);
            // Each call passes a CM table, its form name, a null argument and its column names. A
            // name ending in ':int' marks exactly the columns that the matching row class reads
            // with GetInt, here Min and Max, and every other column is read as text. Keep the
            // names in their order, since by the class rule a column's position decides which
            // field of the form it holds.
            Add(CMAarAnalysis, "aar analysis", null, "DialedString", "Location", "Min:int", "Max:int", "RoutePattern");
            Add(CMAarDigitConversion, "aar digit-conversion", null, "MatchingPattern", "Delete", "ReplacementString", "Net", "Location", "Min:int", "Max:int");
            Add(CMAgentLoginID, "list agent-loginID", null, "LoginID");
            Add(CMAnnouncement, "announcement", null, "Extension", "GroupOrBoard");
            Add(CMArsAnalysis, "ars analysis", null, "DialedString", "Location", "Min:int", "Max:int", "RoutePattern");
            Add(CMArsDigitConversion, "ars digit-conversion", null, "MatchingPattern", "Delete", "ReplacementString", "Net", "Location", "Min:int", "Max:int");
            Add(CMAudioGroup, "audio-group", null, "Number");
            Add(CMCOR, "cor", null, "COR", "CalledPartyRestriction", "CallingPartyRestrictions", "Description", "FullyRestrictedService", "MaskCPNForInternalCalls");
            Add(CMCORCallingPermission, "cor calling-permission", null, "COR", "CORId", "CallingPermission");
            Add(CMCORUsed, "list cor used", null, "COR");
            // CMCosGroupRow has one property for each of these 22 names. A name added here without
            // a matching property can be reached only through the DataRow indexer.
            Add(CMCOSGroup, "cos-group", null, "COSGroup", "AutoCallback", "CallFwdAllCalls", "DataPrivacy", "PriorityCalling", "ConsolePermissions", "OffHookAlert", "ClientRoom", "RestrictCallFwdOffNet", "CallForwardingBusyDA", "PersonalStationAccess", "ExtendedForwardingAll", "ExtendedForwardingBDA", "TrkToTrkTransferOverride", "QSIGCallOfferOriginations", "ContactClosureActivation", "VIPCaller", "MaskingCPNOverride", "CallForwardingEnhanced", "PriorityIpVideo", "AdhocVideoConferencing", "MocControl");
            Add(CMCabinet, "cabinet", null, "Cabinet", "IPNetworkRegion:int", "Location");
            Add(CMCircuitPacks, "circuit-packs", null, "Cabinet", "Code");
            Add(CMDialplanAnalysis, "dialplan analysis", null, "DialedString", "TotalLength:int", "CallType", "LocationNumber");
            Add(CMDialplanParameters, "dialplan parameters", null, "UDPExtnSearchOrder");
            Add(CMFeatureAccessCode, "feature-access-codes", null, "DialedString");
            Add(CMIPCodecSet, "ip-codec-set", null, "CodecSet", "AudioCodec", "PacketSize");
            Add(CMIPCodecSetMain, "ip-codec-set main", null, "CodecSet", "AllowDirectIPMultimedia");
            // Region is the only integer. The other twelve columns, MaxNoTrunksIGAR among them,
            // are text, as CMIPNetworkRegionRow reads them.
            Add(CMIPNetworkRegion, "ip-network-region", null, "Region:int", "Name", "AuthoritativeDomain", "SourceCodecSet", "InLDNExtension", "Delete", "Insert", "IntraRegionIPDirectAudio", "InterRegionIPDirectAudio", "MaxNoTrunksIGAR", "RTCPReporting", "HLinkBounceRecovery", "DialplanTransparency");
            Add(CMIPNetworkRegionBackupServer, "ip-network-region backup-servers", null, "Region:int", "BackupServer1");
            // Five of the nine columns are integers: Region, DstRegion, Normal, Priority and
            // Total. CodecSet, DirectWan, WanBwLimits and IGAR stay text.
            Add(CMIPNetworkRegionParameters, "ip-network-region parameters", null, "Region:int", "DstRegion:int", "CodecSet", "DirectWan", "WanBwLimits", "Normal:int", "Priority:int", "Total:int", "IGAR");
            Add(CMIpInterface, "ip-interface", null, "Slot", "Type", "NodeName", "NetworkRegion:int", "EthernetNetworkRegion:int", "AllowH323Endpoints");
            Add(CMIpNetworkMap, "ip-network-map", null, "FromIp", "ToIp");
            Add(CMIpserverInterface, "ipserver-interface", null, "IPSIPN", "SecondaryLocation", "IgnConnInServArb");
            Add(CMListMeasurementsBlockagePn, "list measurements blockage pn", null, "SwitchName", "TDMUsage", "TDMPeak", "TDMBlockage", "PNLinkUsage", "PNLinkPeak", "PNLinkBlockage");
            Add(CMListMeasurementsBlockageSn, "list measurements blockage sn", null, "SwitchName", "SnLinkUsage", "SnLinkBlockage");
            // Min has no ':int' here, unlike in the analysis tables, so CMListMeasurementsRow
            // returns it as text. IdleOccupancy is the only integer column of this table.
            Add(CMListMeasurementsOccupancy, "list measurements occupancy busiest-intervals", null, "SwitchName", "Month", "Day", "Hour", "Min", "IdleOccupancy:int");
            Add(CMListRegisteredIpStations, "list registered-ip-stations", null, "Extension", "NwRegion");
            Add(CMLocations, "locations", null, "LocationNumber", "ProxySelectionRoutePattern");
            Add(CMMeasurementsAnnouncementIntegAllYesterdayPeak, "list measurements announcement integ all yesterday-peak", null, "Board", "Extension", "GroupOrBoard", "AllPortsBusyInPeriod");
            // NetworkRegion and EthernetNetworkRegion are plain text in this table, while the
            // ip-interface and survivable-processor calls declare the same names as integers. Code
            // that compares them across tables has to convert one side.
            Add(CMMediaGateway, "media-gateway", null, "Number", "Location", "NetworkRegion", "EthernetNetworkRegion");
            Add(CMNodeNamesIP, "node-names ip", null, "NodeName");
            Add(CMPartitionRouteTable, "partition-route-table", null, "Route");
            // Severity is an integer in this table, while every topic log of this dataset keeps
            // Severity as a string column.
            Add(CMProvisionEventLog, "provision event log", null, "Severity:int", "Log", "Config");
            Add(CMPublicUnknownNumbering, "public-unknown-numbering", null, "TGNumber", "ExtnLength:int");
            Add(CMRemoteAccess, "remote-access", null, "PermanentlyDisabled");
            Add(CMRemoteAccessTable, "remote-access table", null, "BarrierCode", "Day", "Month", "Year");
            Add(CMStatusRemoteAccess, "status remote-access", null, "Status");
            Add(CMRemoteOffice, "remote-office", null, "NetworkRegion:int");
            Add(CMRoutePattern, "route-pattern", null, "Route", "TGNumber");
            Add(CMStation, "station", null, "Extension", "Type", "SIPTrunk");
            Add(CMSurvivableProcessor, "survivable-processor", null, "Type", "NetworkRegion:int", "EthernetNetworkRegion:int");
            Add(CMSysParameterCoverageForwarding, "system-parameters coverage-forwarding", null, "CORFRLCheckForCalls");
            Add(CMSysParametersCDR, "system-parameters cdr", null, "RecordOutgoingCallsOnly");
            Add(CMSysParametersCountryOptions, "system-parameters country-options", null, "BTDAnalogLoopstartTrunk");
            Add(CMSysParametersIPOptions, "system-parameters ip-options", null, "ForcePhAndGatewayActSurvServer");
            Add(CMSystemParameterCustomerOption, "system-parameters customer-options", null, "ArsAarDialingNoFAC", "SID:int", "MID:int");
            Add(CMSystemParameterFeatures, "system-parameters features", null, "InterGatewayAlternateRouting", "RestrictCalls");
            // Every trunk-group column is text, GroupNumber, QueueLength and Members included.
            // Numeric sorting or comparison on them needs a conversion by the caller.
            Add(CMTrunkGroup, "trunk-group", null, "GroupNumber", "GroupName", "GroupType", "Direction", "COR", "DialAccess", "NumberingFormat", "TrunkType", "QueueLength", "Carrier", "Duplex", "CDRReports", "ChargeAdvice", "SendName", "SendCallingNumber", "Measured", "Members");
            Add(CMUniformDialplan, "uniform-dialplan", null, "MatchingPattern", "Length:int", "Net");
            Add(CMFullRelease, "fullCMrelease", null, "FullRelease");
            // This runs after the Add call that lists COR, so the column can be found by name. The
            // key is what lets FindByCOR work, because DataRowCollection.Find throws
            // MissingPrimaryKeyException on a table without one. While constraints are enforced,
            // it also makes the table reject a second row with the same COR by throwing
            // ConstraintException.
            CMCOR.PrimaryKey = new DataColumn[] { CMCOR.Columns["COR"] };
        }

        #region Log tables

        /// <summary>
        /// Each readonly table is created once per dataset instance, before the constructor body
        /// registers it. It can never be replaced, only filled or cleared.
        /// </summary>
        public readonly EventLogDataTable EventLog = new EventLogDataTable();
        /// <summary>
        /// The summary has no Id column, unlike the other log tables, because mSummaryDataTable
        /// derives from TypedTable directly.
        /// </summary>
        public readonly mSummaryDataTable mSummary = new mSummaryDataTable();
        public readonly RoutePatternDataTable RoutePattern = new RoutePatternDataTable();
        public readonly TrunkGroupDataTable TrunkGroup = new TrunkGroupDataTable();
        public readonly LocationsDataTable Locations = new LocationsDataTable();
        public readonly DialPlanDataTable DialPlan = new DialPlanDataTable();
        public readonly IPNetworkRegionDataTable IPNetworkRegion = new IPNetworkRegionDataTable();
        public readonly ARSAARDataTable ARSAAR = new ARSAARDataTable();
        public readonly COSDataTable COS = new COSDataTable();
        public readonly CORDataTable COR = new CORDataTable();
        public readonly IPCodecSetDataTable IPCodecSet = new IPCodecSetDataTable();
        public readonly SLCDataTable SLC = new SLCDataTable();
        public readonly SignalingGroupDataTable SignalingGroup = new SignalingGroupDataTable();
        public readonly SystemParametersDataTable SystemParameters = new SystemParametersDataTable();
        public readonly AnnouncementsDataTable Announcements = new AnnouncementsDataTable();
        public readonly NodeNamesIPDataTable NodeNamesIP = new NodeNamesIPDataTable();
        public readonly IPServerInterfaceDataTable IPServerInterface = new IPServerInterfaceDataTable();
        public readonly MeasurementsDataTable Measurements = new MeasurementsDataTable();
        public readonly RemoteAccessDataTable RemoteAccess = new RemoteAccessDataTable();
        public readonly PlatformCheckDataTable PlatformCheck = new PlatformCheckDataTable();
        /// <summary>
        /// UserDefined carries the topic of each line in its own Topic column, so it is built from
        /// LogDataTable and not from TopicLogDataTable.
        /// </summary>
        public readonly UserDefinedDataTable UserDefined = new UserDefinedDataTable();

        /// <summary>
        /// A log: its first column, Id, numbers the rows from 1.
        /// </summary>
        public class LogDataTable<TRow> : TypedTable<TRow> where TRow : DataRow
        {
            /// <summary>
            /// columns lists the names that follow Id, in the order AddLogRow expects its values.
            /// An empty list leaves a table holding Id only.
            /// </summary>
            public LogDataTable(string tableName, params string[] columns) : base(tableName)
            {
                // Id is always the first column, which is why AddLogRow reserves slot 0 of its row
                // array for it.
                DataColumn id = Columns.Add("Id", typeof(int));
                // With seed 1 and step 1, rows are numbered 1, 2, 3 in the order they are added.
                // Removing a row does not give its number back: after three adds and a delete, the
                // next row still gets 4.
                id.AutoIncrement = true;
                id.AutoIncrementSeed = 1;
                id.AutoIncrementStep = 1;
                foreach (string column in columns)
                {
                    // Only a column named exactly Time is typed DateTime. Every other name,
                    // Severity included, becomes a string column.
                    Columns.Add(column, column == "Time" ? typeof(DateTime) : typeof(string));
                }
            }

            /// <summary>
            /// values follow the column order given to the constructor, without Id. For example,
            /// the event log passes (severity, time, message) to fill Severity, Time and Message.
            /// </summary>
            protected TRow AddLogRow(params object[] values)
            {
                // One extra slot is made for Id: three values become an array of four, [null,
                // severity, time, message].
                object[] row = new object[values.Length + 1];
                // Copying from index 1 leaves slot 0 null. DataRowCollection.Add treats a null for
                // an auto-increment column as a request to generate the value, so the first row
                // gets Id 1 and the next gets 2.
                values.CopyTo(row, 1);
                // Rows.Add builds, checks and appends the row in one step. Passing more values
                // than the table has columns makes it throw ArgumentException. The cast throws
                // InvalidCastException if the row the table built is not a TRow.
                return (TRow)Rows.Add(row);
            }
        }

        /// <summary>
        /// The log of one topic.
        /// </summary>
        public class TopicLogDataTable : LogDataTable<DataRow>
        {
            /// <summary>
            /// Every topic log shares these four columns after Id, so each of its Add*Row methods
            /// takes severity, config, step and message in that order.
            /// </summary>
            public TopicLogDataTable(string tableName) : base(tableName, "Severity", "Config", "Step", "Message") { }
        }

        /// <summary>
        /// The event log has a Time column in place of Config and Step, so its rows are typed
        /// EventLogRow in order to expose Time as a DateTime.
        /// </summary>
        public class EventLogDataTable : LogDataTable<EventLogRow>
        {
            public EventLogDataTable() : base("EventLog", "Severity", "Time", "Message") { }
            /// <summary>
            /// The three arguments reach AddLogRow in column order. Swapping time and message would
            /// put the message text into the DateTime column, which rejects a string that is not a
            /// date.
            /// </summary>
            public EventLogRow AddEventLogRow(string severity, DateTime time, string message) { return AddLogRow(severity, time, message); }
        }

        /// <summary>
        /// EventLogRow is the row type returned by AddEventLogRow. It adds only a typed Time
        /// reader, and Severity, Message and Id are reached through the indexer.
        /// </summary>
        public class EventLogRow : DataRow
        {
            /// <summary>
            /// DataTable creates typed rows through a constructor taking a DataRowBuilder. Making
            /// it internal keeps code outside this assembly from calling it.
            /// </summary>
            internal EventLogRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// The cast throws InvalidCastException when Time holds DBNull, so a row whose Time was
            /// left empty cannot be read through this property.
            /// </summary>
            public DateTime Time { get { return (DateTime)this["Time"]; } }
        }

        /// <summary>
        /// The summary: the config (or project) a line is about, and the line.
        /// </summary>
        public class mSummaryDataTable : TypedTable<DataRow>
        {
            /// <summary>
            /// No Id column is added here, because this table derives from TypedTable and not from
            /// LogDataTable, so each row holds just its two values.
            /// </summary>
            public mSummaryDataTable() : base("mSummary")
            {
                // Columns.Add given only a name creates a string column.
                Columns.Add("Config");
                Columns.Add("Description");
            }

            /// <summary>
            /// config and description go straight into the two columns in that order. No slot is
            /// reserved, because there is no auto-numbered column to fill.
            /// </summary>
            public DataRow AddmSummaryRow(string config, string description) { return Rows.Add(config, description); }
        }

        /// <summary>
        /// This table needs a fifth column, Topic, between Config and Step, so it builds on
        /// LogDataTable with its own list instead of TopicLogDataTable's four.
        /// </summary>
        public class UserDefinedDataTable : LogDataTable<DataRow>
        {
            public UserDefinedDataTable() : base("UserDefined", "Severity", "Config", "Topic", "Step", "Message") { }
            /// <summary>
            /// The five values map to Severity, Config, Topic, Step and Message, and AddLogRow
            /// places them after the generated Id.
            /// </summary>
            public DataRow AddUserDefinedRow(string severity, string config, string topic, string step, string message) { return AddLogRow(severity, config, topic, step, message); }
        }

        /// <summary>
        /// Each topic log class fixes only a table name. That name must differ from every other
        /// table registered in the constructor, or Tables.Add throws.
        /// </summary>
        public class RoutePatternDataTable : TopicLogDataTable
        {
            public RoutePatternDataTable() : base("RoutePattern") { }
            /// <summary>
            /// This wrapper over AddLogRow uses the shared four-argument order. It returns a plain
            /// DataRow because TopicLogDataTable uses DataRow as its row type.
            /// </summary>
            public DataRow AddRoutePatternRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class TrunkGroupDataTable : TopicLogDataTable
        {
            public TrunkGroupDataTable() : base("TrunkGroup") { }
            public DataRow AddTrunkGroupRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class LocationsDataTable : TopicLogDataTable
        {
            public LocationsDataTable() : base("Locations") { }
            public DataRow AddLocationsRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class DialPlanDataTable : TopicLogDataTable
        {
            public DialPlanDataTable() : base("DialPlan") { }
            public DataRow AddDialPlanRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class IPNetworkRegionDataTable : TopicLogDataTable
        {
            public IPNetworkRegionDataTable() : base("IPNetworkRegion") { }
            public DataRow AddIPNetworkRegionRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class ARSAARDataTable : TopicLogDataTable
        {
            public ARSAARDataTable() : base("ARSAAR") { }
            public DataRow AddARSAARRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class COSDataTable : TopicLogDataTable
        {
            public COSDataTable() : base("COS") { }
            public DataRow AddCOSRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        /// <summary>
        /// This table is named COR and is separate from the CM table CMCOR, which holds form data
        /// and carries a primary key.
        /// </summary>
        public class CORDataTable : TopicLogDataTable
        {
            public CORDataTable() : base("COR") { }
            public DataRow AddCORRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class IPCodecSetDataTable : TopicLogDataTable
        {
            public IPCodecSetDataTable() : base("IPCodecSet") { }
            public DataRow AddIPCodecSetRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class SLCDataTable : TopicLogDataTable
        {
            public SLCDataTable() : base("SLC") { }
            public DataRow AddSLCRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class SignalingGroupDataTable : TopicLogDataTable
        {
            public SignalingGroupDataTable() : base("SignalingGroup") { }
            public DataRow AddSignalingGroupRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class SystemParametersDataTable : TopicLogDataTable
        {
            public SystemParametersDataTable() : base("SystemParameters") { }
            public DataRow AddSystemParametersRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class AnnouncementsDataTable : TopicLogDataTable
        {
            public AnnouncementsDataTable() : base("Announcements") { }
            public DataRow AddAnnouncementsRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class NodeNamesIPDataTable : TopicLogDataTable
        {
            public NodeNamesIPDataTable() : base("NodeNamesIP") { }
            public DataRow AddNodeNamesIPRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class IPServerInterfaceDataTable : TopicLogDataTable
        {
            public IPServerInterfaceDataTable() : base("IPServerInterface") { }
            public DataRow AddIPServerInterfaceRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class MeasurementsDataTable : TopicLogDataTable
        {
            public MeasurementsDataTable() : base("Measurements") { }
            public DataRow AddMeasurementsRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class RemoteAccessDataTable : TopicLogDataTable
        {
            public RemoteAccessDataTable() : base("RemoteAccess") { }
            public DataRow AddRemoteAccessRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        public class PlatformCheckDataTable : TopicLogDataTable
        {
            public PlatformCheckDataTable() : base("PlatformCheck") { }
            /// <summary>
            /// As in every topic log, Id is generated, so the returned row already carries its
            /// number: 1 for the first line logged to this table.
            /// </summary>
            public DataRow AddPlatformCheckRow(string severity, string config, string step, string message) { return AddLogRow(severity, config, step, message); }
        }

        #endregion

        #region CM tables

        /// <summary>
        /// Each CM table is created with its name only. Its column list is the one passed to Add
        /// for it in the constructor, and the row class properties read those same names.
        /// </summary>
        public readonly TypedTable<CMAarAnalysisRow> CMAarAnalysis = new TypedTable<CMAarAnalysisRow>("CMAarAnalysis");
        public readonly TypedTable<CMAARDigitConversionRow> CMAarDigitConversion = new TypedTable<CMAARDigitConversionRow>("CMAarDigitConversion");
        public readonly TypedTable<CMAgentLoginIDRow> CMAgentLoginID = new TypedTable<CMAgentLoginIDRow>("CMAgentLoginID");
        public readonly TypedTable<CMAnnouncementRow> CMAnnouncement = new TypedTable<CMAnnouncementRow>("CMAnnouncement");
        public readonly TypedTable<CMArsAnalysisRow> CMArsAnalysis = new TypedTable<CMArsAnalysisRow>("CMArsAnalysis");
        public readonly TypedTable<CMARSDigitConversionRow> CMArsDigitConversion = new TypedTable<CMARSDigitConversionRow>("CMArsDigitConversion");
        public readonly TypedTable<CMAudioGroupRow> CMAudioGroup = new TypedTable<CMAudioGroupRow>("CMAudioGroup");
        /// <summary>
        /// CMCOR is the only CM table with its own table class. That class adds FindByCOR on top of
        /// the primary key set in the constructor.
        /// </summary>
        public readonly CMCORDataTable CMCOR = new CMCORDataTable("CMCOR");
        public readonly TypedTable<CMCORCallingPermissionRow> CMCORCallingPermission = new TypedTable<CMCORCallingPermissionRow>("CMCORCallingPermission");
        public readonly TypedTable<CMCORUsedRow> CMCORUsed = new TypedTable<CMCORUsedRow>("CMCORUsed");
        public readonly TypedTable<CMCosGroupRow> CMCOSGroup = new TypedTable<CMCosGroupRow>("CMCOSGroup");
        public readonly TypedTable<CMCabinetRow> CMCabinet = new TypedTable<CMCabinetRow>("CMCabinet");
        public readonly TypedTable<CMCircuitPacksRow> CMCircuitPacks = new TypedTable<CMCircuitPacksRow>("CMCircuitPacks");
        public readonly TypedTable<CMDialPlanAnalysisRow> CMDialplanAnalysis = new TypedTable<CMDialPlanAnalysisRow>("CMDialplanAnalysis");
        public readonly TypedTable<CMDialplanParametersRow> CMDialplanParameters = new TypedTable<CMDialplanParametersRow>("CMDialplanParameters");
        public readonly TypedTable<CMFeatureAccessCodeRow> CMFeatureAccessCode = new TypedTable<CMFeatureAccessCodeRow>("CMFeatureAccessCode");
        public readonly TypedTable<CMIPCodecSetRow> CMIPCodecSet = new TypedTable<CMIPCodecSetRow>("CMIPCodecSet");
        public readonly TypedTable<CMIPCodecSetMainRow> CMIPCodecSetMain = new TypedTable<CMIPCodecSetMainRow>("CMIPCodecSetMain");
        public readonly TypedTable<CMIPNetworkRegionRow> CMIPNetworkRegion = new TypedTable<CMIPNetworkRegionRow>("CMIPNetworkRegion");
        public readonly TypedTable<CMIPNetworkRegionBackupServerRow> CMIPNetworkRegionBackupServer = new TypedTable<CMIPNetworkRegionBackupServerRow>("CMIPNetworkRegionBackupServer");
        public readonly TypedTable<CMIPNetworkRegionParametersRow> CMIPNetworkRegionParameters = new TypedTable<CMIPNetworkRegionParametersRow>("CMIPNetworkRegionParameters");
        public readonly TypedTable<CMIpInterfaceRow> CMIpInterface = new TypedTable<CMIpInterfaceRow>("CMIpInterface");
        public readonly TypedTable<CMIpNetworkMapRow> CMIpNetworkMap = new TypedTable<CMIpNetworkMapRow>("CMIpNetworkMap");
        public readonly TypedTable<CMIpserverInterfaceRow> CMIpserverInterface = new TypedTable<CMIpserverInterfaceRow>("CMIpserverInterface");
        public readonly TypedTable<CMListMeasurementsPnRow> CMListMeasurementsBlockagePn = new TypedTable<CMListMeasurementsPnRow>("CMListMeasurementsBlockagePn");
        public readonly TypedTable<CMListMeasurementsSnRow> CMListMeasurementsBlockageSn = new TypedTable<CMListMeasurementsSnRow>("CMListMeasurementsBlockageSn");
        /// <summary>
        /// The occupancy table uses CMListMeasurementsRow, whose Min property returns text.
        /// </summary>
        public readonly TypedTable<CMListMeasurementsRow> CMListMeasurementsOccupancy = new TypedTable<CMListMeasurementsRow>("CMListMeasurementsOccupancy");
        public readonly TypedTable<CMListRegisteredIpStationsRow> CMListRegisteredIpStations = new TypedTable<CMListRegisteredIpStationsRow>("CMListRegisteredIpStations");
        public readonly TypedTable<CMLocationsRow> CMLocations = new TypedTable<CMLocationsRow>("CMLocations");
        public readonly TypedTable<CMMeasurementsAnnouncementIntegAllYesterdayPeakRow> CMMeasurementsAnnouncementIntegAllYesterdayPeak = new TypedTable<CMMeasurementsAnnouncementIntegAllYesterdayPeakRow>("CMMeasurementsAnnouncementIntegAllYesterdayPeak");
        public readonly TypedTable<CMMediaGatewayRow> CMMediaGateway = new TypedTable<CMMediaGatewayRow>("CMMediaGateway");
        public readonly TypedTable<CMNodeNamesIPRow> CMNodeNamesIP = new TypedTable<CMNodeNamesIPRow>("CMNodeNamesIP");
        public readonly TypedTable<CMPartitionRouteTableRow> CMPartitionRouteTable = new TypedTable<CMPartitionRouteTableRow>("CMPartitionRouteTable");
        /// <summary>
        /// Holds Severity, Log and Config, with Severity declared as int, unlike the string
        /// Severity of the topic logs.
        /// </summary>
        public readonly TypedTable<CMProvisionEventLogRow> CMProvisionEventLog = new TypedTable<CMProvisionEventLogRow>("CMProvisionEventLog");
        public readonly TypedTable<CMPublicUnknownNumberingRow> CMPublicUnknownNumbering = new TypedTable<CMPublicUnknownNumberingRow>("CMPublicUnknownNumbering");
        public readonly TypedTable<CMRemoteAccessRow> CMRemoteAccess = new TypedTable<CMRemoteAccessRow>("CMRemoteAccess");
        public readonly TypedTable<CMRemoteAccessTableRow> CMRemoteAccessTable = new TypedTable<CMRemoteAccessTableRow>("CMRemoteAccessTable");
        public readonly TypedTable<CMStatusRemoteAccessRow> CMStatusRemoteAccess = new TypedTable<CMStatusRemoteAccessRow>("CMStatusRemoteAccess");
        public readonly TypedTable<CMRemoteOfficeRow> CMRemoteOffice = new TypedTable<CMRemoteOfficeRow>("CMRemoteOffice");
        public readonly TypedTable<CMRoutePatternRow> CMRoutePattern = new TypedTable<CMRoutePatternRow>("CMRoutePattern");
        public readonly TypedTable<CMStationRow> CMStation = new TypedTable<CMStationRow>("CMStation");
        public readonly TypedTable<CMSurvivableProcessorRow> CMSurvivableProcessor = new TypedTable<CMSurvivableProcessorRow>("CMSurvivableProcessor");
        public readonly TypedTable<CMSystemParametersCoverageForwardingRow> CMSysParameterCoverageForwarding = new TypedTable<CMSystemParametersCoverageForwardingRow>("CMSysParameterCoverageForwarding");
        public readonly TypedTable<CMSysParametersCDRRow> CMSysParametersCDR = new TypedTable<CMSysParametersCDRRow>("CMSysParametersCDR");
        public readonly TypedTable<CMSysParametersCountryOptionsRow> CMSysParametersCountryOptions = new TypedTable<CMSysParametersCountryOptionsRow>("CMSysParametersCountryOptions");
        public readonly TypedTable<CMSysParametersIPOptionsRow> CMSysParametersIPOptions = new TypedTable<CMSysParametersIPOptionsRow>("CMSysParametersIPOptions");
        public readonly TypedTable<CMSystemParameterCustomerOptionRow> CMSystemParameterCustomerOption = new TypedTable<CMSystemParameterCustomerOptionRow>("CMSystemParameterCustomerOption");
        public readonly TypedTable<CMSystemParameterFeaturesRow> CMSystemParameterFeatures = new TypedTable<CMSystemParameterFeaturesRow>("CMSystemParameterFeatures");
        public readonly TypedTable<CMTrunkGroupRow> CMTrunkGroup = new TypedTable<CMTrunkGroupRow>("CMTrunkGroup");
        public readonly TypedTable<CMUniformDialplanRow> CMUniformDialplan = new TypedTable<CMUniformDialplanRow>("CMUniformDialplan");
        public readonly TypedTable<CMFullReleaseRow> CMFullRelease = new TypedTable<CMFullReleaseRow>("CMFullRelease");

        /// <summary>
        /// FindByCOR depends on the constructor having made COR the primary key before any lookup.
        /// </summary>
        public class CMCORDataTable : TypedTable<CMCORRow>
        {
            public CMCORDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// Rows.Find searches the primary key index and returns null when no row has that COR
            /// value, so callers must test for null before use. Matching is on the stored text, so
            /// "1" does not find a row keyed "01".
            /// </summary>
            public CMCORRow FindByCOR(string cor) { return (CMCORRow)Rows.Find(cor); }
        }

        /// <summary>
        /// Each property reads the column of the same name through GetText or GetInt. A column
        /// renamed in the Add call must be renamed here too.
        /// </summary>
        public class CMAarAnalysisRow : CMRow
        {
            internal CMAarAnalysisRow(DataRowBuilder builder) : base(builder) { }
            public string DialedString { get { return GetText("DialedString"); } }
            public string Location { get { return GetText("Location"); } }
            /// <summary>
            /// Min and Max come through GetInt because their entries in the aar analysis Add call
            /// carry ':int'.
            /// </summary>
            public int Min { get { return GetInt("Min"); } }
            public int Max { get { return GetInt("Max"); } }
            public string RoutePattern { get { return GetText("RoutePattern"); } }
        }

        public class CMAARDigitConversionRow : CMRow
        {
            internal CMAARDigitConversionRow(DataRowBuilder builder) : base(builder) { }
            public string MatchingPattern { get { return GetText("MatchingPattern"); } }
            public string Delete { get { return GetText("Delete"); } }
            public string ReplacementString { get { return GetText("ReplacementString"); } }
            public string Net { get { return GetText("Net"); } }
            public string Location { get { return GetText("Location"); } }
            public int Min { get { return GetInt("Min"); } }
            public int Max { get { return GetInt("Max"); } }
        }

        /// <summary>
        /// Defines no property, so its LoginID column is reached by name through the DataRow
        /// indexer.
        /// </summary>
        public class CMAgentLoginIDRow : CMRow
        {
            internal CMAgentLoginIDRow(DataRowBuilder builder) : base(builder) { }
        }

        public class CMAnnouncementRow : CMRow
        {
            internal CMAnnouncementRow(DataRowBuilder builder) : base(builder) { }
            public string Extension { get { return GetText("Extension"); } }
            public string GroupOrBoard { get { return GetText("GroupOrBoard"); } }
        }

        /// <summary>
        /// Same shape as CMAarAnalysisRow, with the same integer Min and Max, over the ars analysis
        /// table.
        /// </summary>
        public class CMArsAnalysisRow : CMRow
        {
            internal CMArsAnalysisRow(DataRowBuilder builder) : base(builder) { }
            public string DialedString { get { return GetText("DialedString"); } }
            public string Location { get { return GetText("Location"); } }
            public int Min { get { return GetInt("Min"); } }
            public int Max { get { return GetInt("Max"); } }
            public string RoutePattern { get { return GetText("RoutePattern"); } }
        }

        public class CMARSDigitConversionRow : CMRow
        {
            internal CMARSDigitConversionRow(DataRowBuilder builder) : base(builder) { }
            public string MatchingPattern { get { return GetText("MatchingPattern"); } }
            public string Delete { get { return GetText("Delete"); } }
            public string ReplacementString { get { return GetText("ReplacementString"); } }
            public string Net { get { return GetText("Net"); } }
            public string Location { get { return GetText("Location"); } }
            public int Min { get { return GetInt("Min"); } }
            public int Max { get { return GetInt("Max"); } }
        }

        public class CMAudioGroupRow : CMRow
        {
            internal CMAudioGroupRow(DataRowBuilder builder) : base(builder) { }
            public string Number { get { return GetText("Number"); } }
        }

        /// <summary>
        /// FindByCOR returns this row type, and the COR property reads the key column it was found
        /// by.
        /// </summary>
        public class CMCORRow : CMRow
        {
            internal CMCORRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// COR is text, so two COR values compare as strings, and "1" and "01" count as
            /// different keys.
            /// </summary>
            public string COR { get { return GetText("COR"); } }
            public string CalledPartyRestriction { get { return GetText("CalledPartyRestriction"); } }
            public string CallingPartyRestrictions { get { return GetText("CallingPartyRestrictions"); } }
            public string Description { get { return GetText("Description"); } }
            public string FullyRestrictedService { get { return GetText("FullyRestrictedService"); } }
            public string MaskCPNForInternalCalls { get { return GetText("MaskCPNForInternalCalls"); } }
        }

        public class CMCORCallingPermissionRow : CMRow
        {
            internal CMCORCallingPermissionRow(DataRowBuilder builder) : base(builder) { }
            public string COR { get { return GetText("COR"); } }
            public string CORId { get { return GetText("CORId"); } }
            public string CallingPermission { get { return GetText("CallingPermission"); } }
        }

        public class CMCORUsedRow : CMRow
        {
            internal CMCORUsedRow(DataRowBuilder builder) : base(builder) { }
            public string COR { get { return GetText("COR"); } }
        }

        public class CMCosGroupRow : CMRow
        {
            internal CMCosGroupRow(DataRowBuilder builder) : base(builder) { }
            public string COSGroup { get { return GetText("COSGroup"); } }
            public string AutoCallback { get { return GetText("AutoCallback"); } }
            public string CallFwdAllCalls { get { return GetText("CallFwdAllCalls"); } }
            public string DataPrivacy { get { return GetText("DataPrivacy"); } }
            public string PriorityCalling { get { return GetText("PriorityCalling"); } }
            public string ConsolePermissions { get { return GetText("ConsolePermissions"); } }
            public string OffHookAlert { get { return GetText("OffHookAlert"); } }
            public string ClientRoom { get { return GetText("ClientRoom"); } }
            public string RestrictCallFwdOffNet { get { return GetText("RestrictCallFwdOffNet"); } }
            public string CallForwardingBusyDA { get { return GetText("CallForwardingBusyDA"); } }
            public string PersonalStationAccess { get { return GetText("PersonalStationAccess"); } }
            public string ExtendedForwardingAll { get { return GetText("ExtendedForwardingAll"); } }
            public string ExtendedForwardingBDA { get { return GetText("ExtendedForwardingBDA"); } }
            public string TrkToTrkTransferOverride { get { return GetText("TrkToTrkTransferOverride"); } }
            public string QSIGCallOfferOriginations { get { return GetText("QSIGCallOfferOriginations"); } }
            public string ContactClosureActivation { get { return GetText("ContactClosureActivation"); } }
            public string VIPCaller { get { return GetText("VIPCaller"); } }
            public string MaskingCPNOverride { get { return GetText("MaskingCPNOverride"); } }
            public string CallForwardingEnhanced { get { return GetText("CallForwardingEnhanced"); } }
            public string PriorityIpVideo { get { return GetText("PriorityIpVideo"); } }
            public string AdhocVideoConferencing { get { return GetText("AdhocVideoConferencing"); } }
            public string MocControl { get { return GetText("MocControl"); } }
        }

        public class CMCabinetRow : CMRow
        {
            internal CMCabinetRow(DataRowBuilder builder) : base(builder) { }
            public string Cabinet { get { return GetText("Cabinet"); } }
            /// <summary>
            /// An integer here, matching 'IPNetworkRegion:int' in the cabinet Add call.
            /// </summary>
            public int IPNetworkRegion { get { return GetInt("IPNetworkRegion"); } }
            public string Location { get { return GetText("Location"); } }
        }

        public class CMCircuitPacksRow : CMRow
        {
            internal CMCircuitPacksRow(DataRowBuilder builder) : base(builder) { }
            public string Cabinet { get { return GetText("Cabinet"); } }
            public string Code { get { return GetText("Code"); } }
        }

        public class CMDialPlanAnalysisRow : CMRow
        {
            internal CMDialPlanAnalysisRow(DataRowBuilder builder) : base(builder) { }
            public string DialedString { get { return GetText("DialedString"); } }
            public int TotalLength { get { return GetInt("TotalLength"); } }
            public string CallType { get { return GetText("CallType"); } }
            public string LocationNumber { get { return GetText("LocationNumber"); } }
        }

        public class CMDialplanParametersRow : CMRow
        {
            internal CMDialplanParametersRow(DataRowBuilder builder) : base(builder) { }
            public string UDPExtnSearchOrder { get { return GetText("UDPExtnSearchOrder"); } }
        }

        public class CMFeatureAccessCodeRow : CMRow
        {
            internal CMFeatureAccessCodeRow(DataRowBuilder builder) : base(builder) { }
            public string DialedString { get { return GetText("DialedString"); } }
        }

        public class CMIPCodecSetRow : CMRow
        {
            internal CMIPCodecSetRow(DataRowBuilder builder) : base(builder) { }
            public string CodecSet { get { return GetText("CodecSet"); } }
            public string AudioCodec { get { return GetText("AudioCodec"); } }
            /// <summary>
            /// PacketSize is text, not a number, because the ip-codec-set Add call gives it no
            /// ':int'.
            /// </summary>
            public string PacketSize { get { return GetText("PacketSize"); } }
        }

        public class CMIPCodecSetMainRow : CMRow
        {
            internal CMIPCodecSetMainRow(DataRowBuilder builder) : base(builder) { }
            public string CodecSet { get { return GetText("CodecSet"); } }
            public string AllowDirectIPMultimedia { get { return GetText("AllowDirectIPMultimedia"); } }
        }

        public class CMIPNetworkRegionRow : CMRow
        {
            internal CMIPNetworkRegionRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Region is the only integer property of this row, and every other property returns
            /// text.
            /// </summary>
            public int Region { get { return GetInt("Region"); } }
            public string Name { get { return GetText("Name"); } }
            public string AuthoritativeDomain { get { return GetText("AuthoritativeDomain"); } }
            public string SourceCodecSet { get { return GetText("SourceCodecSet"); } }
            public string InLDNExtension { get { return GetText("InLDNExtension"); } }
            public string Delete { get { return GetText("Delete"); } }
            public string Insert { get { return GetText("Insert"); } }
            public string IntraRegionIPDirectAudio { get { return GetText("IntraRegionIPDirectAudio"); } }
            public string InterRegionIPDirectAudio { get { return GetText("InterRegionIPDirectAudio"); } }
            public string MaxNoTrunksIGAR { get { return GetText("MaxNoTrunksIGAR"); } }
            public string RTCPReporting { get { return GetText("RTCPReporting"); } }
            public string HLinkBounceRecovery { get { return GetText("HLinkBounceRecovery"); } }
            public string DialplanTransparency { get { return GetText("DialplanTransparency"); } }
        }

        public class CMIPNetworkRegionBackupServerRow : CMRow
        {
            internal CMIPNetworkRegionBackupServerRow(DataRowBuilder builder) : base(builder) { }
            public int Region { get { return GetInt("Region"); } }
            public string BackupServer1 { get { return GetText("BackupServer1"); } }
        }

        public class CMIPNetworkRegionParametersRow : CMRow
        {
            internal CMIPNetworkRegionParametersRow(DataRowBuilder builder) : base(builder) { }
            public int Region { get { return GetInt("Region"); } }
            public int DstRegion { get { return GetInt("DstRegion"); } }
            public string CodecSet { get { return GetText("CodecSet"); } }
            public string DirectWan { get { return GetText("DirectWan"); } }
            public string WanBwLimits { get { return GetText("WanBwLimits"); } }
            /// <summary>
            /// Normal, Priority and Total are integers, while CodecSet, DirectWan, WanBwLimits and
            /// IGAR stay text.
            /// </summary>
            public int Normal { get { return GetInt("Normal"); } }
            public int Priority { get { return GetInt("Priority"); } }
            public int Total { get { return GetInt("Total"); } }
            public string IGAR { get { return GetText("IGAR"); } }
        }

        public class CMIpInterfaceRow : CMRow
        {
            internal CMIpInterfaceRow(DataRowBuilder builder) : base(builder) { }
            public string Slot { get { return GetText("Slot"); } }
            public string Type { get { return GetText("Type"); } }
            public string NodeName { get { return GetText("NodeName"); } }
            public int NetworkRegion { get { return GetInt("NetworkRegion"); } }
            public int EthernetNetworkRegion { get { return GetInt("EthernetNetworkRegion"); } }
            public string AllowH323Endpoints { get { return GetText("AllowH323Endpoints"); } }
        }

        public class CMIpNetworkMapRow : CMRow
        {
            internal CMIpNetworkMapRow(DataRowBuilder builder) : base(builder) { }
            public string FromIp { get { return GetText("FromIp"); } }
            public string ToIp { get { return GetText("ToIp"); } }
        }

        public class CMIpserverInterfaceRow : CMRow
        {
            internal CMIpserverInterfaceRow(DataRowBuilder builder) : base(builder) { }
            public string IPSIPN { get { return GetText("IPSIPN"); } }
            public string SecondaryLocation { get { return GetText("SecondaryLocation"); } }
            public string IgnConnInServArb { get { return GetText("IgnConnInServArb"); } }
        }

        /// <summary>
        /// Every figure in this row, usage, peak and blockage alike, is returned as text; none is
        /// declared ':int'.
        /// </summary>
        public class CMListMeasurementsPnRow : CMRow
        {
            internal CMListMeasurementsPnRow(DataRowBuilder builder) : base(builder) { }
            public string SwitchName { get { return GetText("SwitchName"); } }
            public string TDMUsage { get { return GetText("TDMUsage"); } }
            public string TDMPeak { get { return GetText("TDMPeak"); } }
            public string TDMBlockage { get { return GetText("TDMBlockage"); } }
            public string PNLinkUsage { get { return GetText("PNLinkUsage"); } }
            public string PNLinkPeak { get { return GetText("PNLinkPeak"); } }
            public string PNLinkBlockage { get { return GetText("PNLinkBlockage"); } }
        }

        public class CMListMeasurementsSnRow : CMRow
        {
            internal CMListMeasurementsSnRow(DataRowBuilder builder) : base(builder) { }
            public string SwitchName { get { return GetText("SwitchName"); } }
            public string SnLinkUsage { get { return GetText("SnLinkUsage"); } }
            public string SnLinkBlockage { get { return GetText("SnLinkBlockage"); } }
        }

        /// <summary>
        /// Row class of CMListMeasurementsOccupancy. Month, Day, Hour and Min are text, and
        /// IdleOccupancy is the only integer.
        /// </summary>
        public class CMListMeasurementsRow : CMRow
        {
            internal CMListMeasurementsRow(DataRowBuilder builder) : base(builder) { }
            public string SwitchName { get { return GetText("SwitchName"); } }
            public string Month { get { return GetText("Month"); } }
            public string Day { get { return GetText("Day"); } }
            public string Hour { get { return GetText("Hour"); } }
            public string Min { get { return GetText("Min"); } }
            /// <summary>
            /// GetInt is used here because the Add entry reads 'IdleOccupancy:int'.
            /// </summary>
            public int IdleOccupancy { get { return GetInt("IdleOccupancy"); } }
        }

        public class CMListRegisteredIpStationsRow : CMRow
        {
            internal CMListRegisteredIpStationsRow(DataRowBuilder builder) : base(builder) { }
            public string Extension { get { return GetText("Extension"); } }
            public string NwRegion { get { return GetText("NwRegion"); } }
        }

        public class CMLocationsRow : CMRow
        {
            internal CMLocationsRow(DataRowBuilder builder) : base(builder) { }
            public string LocationNumber { get { return GetText("LocationNumber"); } }
            public string ProxySelectionRoutePattern { get { return GetText("ProxySelectionRoutePattern"); } }
        }

        public class CMMeasurementsAnnouncementIntegAllYesterdayPeakRow : CMRow
        {
            internal CMMeasurementsAnnouncementIntegAllYesterdayPeakRow(DataRowBuilder builder) : base(builder) { }
            public string Board { get { return GetText("Board"); } }
            public string Extension { get { return GetText("Extension"); } }
            public string GroupOrBoard { get { return GetText("GroupOrBoard"); } }
            public string AllPortsBusyInPeriod { get { return GetText("AllPortsBusyInPeriod"); } }
        }

        public class CMMediaGatewayRow : CMRow
        {
            internal CMMediaGatewayRow(DataRowBuilder builder) : base(builder) { }
            public string Number { get { return GetText("Number"); } }
            public string Location { get { return GetText("Location"); } }
            /// <summary>
            /// NetworkRegion and EthernetNetworkRegion are text here, unlike the integer properties
            /// of the same names in CMIpInterfaceRow and CMSurvivableProcessorRow.
            /// </summary>
            public string NetworkRegion { get { return GetText("NetworkRegion"); } }
            public string EthernetNetworkRegion { get { return GetText("EthernetNetworkRegion"); } }
        }

        public class CMNodeNamesIPRow : CMRow
        {
            internal CMNodeNamesIPRow(DataRowBuilder builder) : base(builder) { }
            public string NodeName { get { return GetText("NodeName"); } }
        }

        public class CMPartitionRouteTableRow : CMRow
        {
            internal CMPartitionRouteTableRow(DataRowBuilder builder) : base(builder) { }
            public string Route { get { return GetText("Route"); } }
        }

        public class CMProvisionEventLogRow : CMRow
        {
            internal CMProvisionEventLogRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// An integer severity, declared 'Severity:int' in the provision event log Add call.
            /// </summary>
            public int Severity { get { return GetInt("Severity"); } }
            public string Log { get { return GetText("Log"); } }
            public string Config { get { return GetText("Config"); } }
        }

        public class CMPublicUnknownNumberingRow : CMRow
        {
            internal CMPublicUnknownNumberingRow(DataRowBuilder builder) : base(builder) { }
            public string TGNumber { get { return GetText("TGNumber"); } }
            /// <summary>
            /// ExtnLength is read as an int, while TGNumber stays text, as it does in
            /// CMRoutePatternRow.
            /// </summary>
            public int ExtnLength { get { return GetInt("ExtnLength"); } }
        }

        public class CMRemoteAccessRow : CMRow
        {
            internal CMRemoteAccessRow(DataRowBuilder builder) : base(builder) { }
            public string PermanentlyDisabled { get { return GetText("PermanentlyDisabled"); } }
        }

        public class CMRemoteAccessTableRow : CMRow
        {
            internal CMRemoteAccessTableRow(DataRowBuilder builder) : base(builder) { }
            public string BarrierCode { get { return GetText("BarrierCode"); } }
            public string Day { get { return GetText("Day"); } }
            public string Month { get { return GetText("Month"); } }
            public string Year { get { return GetText("Year"); } }
            /// <summary>
            /// DataRow.IsNull tests the column for DBNull, so callers can tell an absent Day, Month
            /// or Year apart from a present value before reading it as text.
            /// </summary>
            public bool IsDayNull() { return IsNull("Day"); }
            public bool IsMonthNull() { return IsNull("Month"); }
            public bool IsYearNull() { return IsNull("Year"); }
        }

        public class CMStatusRemoteAccessRow : CMRow
        {
            internal CMStatusRemoteAccessRow(DataRowBuilder builder) : base(builder) { }
            public string Status { get { return GetText("Status"); } }
        }

        public class CMRemoteOfficeRow : CMRow
        {
            internal CMRemoteOfficeRow(DataRowBuilder builder) : base(builder) { }
            public int NetworkRegion { get { return GetInt("NetworkRegion"); } }
        }

        /// <summary>
        /// Route and TGNumber are both text, so comparing them with numbers from another table
        /// needs a string comparison or a conversion.
        /// </summary>
        public class CMRoutePatternRow : CMRow
        {
            internal CMRoutePatternRow(DataRowBuilder builder) : base(builder) { }
            public string Route { get { return GetText("Route"); } }
            public string TGNumber { get { return GetText("TGNumber"); } }
        }

        public class CMStationRow : CMRow
        {
            internal CMStationRow(DataRowBuilder builder) : base(builder) { }
            public string Extension { get { return GetText("Extension"); } }
            public string Type { get { return GetText("Type"); } }
            public string SIPTrunk { get { return GetText("SIPTrunk"); } }
        }

        public class CMSurvivableProcessorRow : CMRow
        {
            internal CMSurvivableProcessorRow(DataRowBuilder builder) : base(builder) { }
            public string Type { get { return GetText("Type"); } }
            /// <summary>
            /// Both region properties of this row are integers, matching the ':int' marks in the
            /// survivable-processor Add call.
            /// </summary>
            public int NetworkRegion { get { return GetInt("NetworkRegion"); } }
            public int EthernetNetworkRegion { get { return GetInt("EthernetNetworkRegion"); } }
        }

        public class CMSystemParametersCoverageForwardingRow : CMRow
        {
            internal CMSystemParametersCoverageForwardingRow(DataRowBuilder builder) : base(builder) { }
            public string CORFRLCheckForCalls { get { return GetText("CORFRLCheckForCalls"); } }
        }

        public class CMSysParametersCDRRow : CMRow
        {
            internal CMSysParametersCDRRow(DataRowBuilder builder) : base(builder) { }
            public string RecordOutgoingCallsOnly { get { return GetText("RecordOutgoingCallsOnly"); } }
        }

        public class CMSysParametersCountryOptionsRow : CMRow
        {
            internal CMSysParametersCountryOptionsRow(DataRowBuilder builder) : base(builder) { }
            public string BTDAnalogLoopstartTrunk { get { return GetText("BTDAnalogLoopstartTrunk"); } }
        }

        public class CMSysParametersIPOptionsRow : CMRow
        {
            internal CMSysParametersIPOptionsRow(DataRowBuilder builder) : base(builder) { }
            public string ForcePhAndGatewayActSurvServer { get { return GetText("ForcePhAndGatewayActSurvServer"); } }
        }

        public class CMSystemParameterCustomerOptionRow : CMRow
        {
            internal CMSystemParameterCustomerOptionRow(DataRowBuilder builder) : base(builder) { }
            public string ArsAarDialingNoFAC { get { return GetText("ArsAarDialingNoFAC"); } }
            /// <summary>
            /// SID and MID are the only integer columns of the customer-options table.
            /// </summary>
            public int SID { get { return GetInt("SID"); } }
            public int MID { get { return GetInt("MID"); } }
        }

        public class CMSystemParameterFeaturesRow : CMRow
        {
            internal CMSystemParameterFeaturesRow(DataRowBuilder builder) : base(builder) { }
            public string InterGatewayAlternateRouting { get { return GetText("InterGatewayAlternateRouting"); } }
            public string RestrictCalls { get { return GetText("RestrictCalls"); } }
        }

        /// <summary>
        /// All seventeen properties return text. The trunk-group Add call lists the same seventeen
        /// names in the same order.
        /// </summary>
        public class CMTrunkGroupRow : CMRow
        {
            internal CMTrunkGroupRow(DataRowBuilder builder) : base(builder) { }
            public string GroupNumber { get { return GetText("GroupNumber"); } }
            public string GroupName { get { return GetText("GroupName"); } }
            public string GroupType { get { return GetText("GroupType"); } }
            public string Direction { get { return GetText("Direction"); } }
            public string COR { get { return GetText("COR"); } }
            public string DialAccess { get { return GetText("DialAccess"); } }
            public string NumberingFormat { get { return GetText("NumberingFormat"); } }
            public string TrunkType { get { return GetText("TrunkType"); } }
            public string QueueLength { get { return GetText("QueueLength"); } }
            public string Carrier { get { return GetText("Carrier"); } }
            public string Duplex { get { return GetText("Duplex"); } }
            public string CDRReports { get { return GetText("CDRReports"); } }
            public string ChargeAdvice { get { return GetText("ChargeAdvice"); } }
            public string SendName { get { return GetText("SendName"); } }
            public string SendCallingNumber { get { return GetText("SendCallingNumber"); } }
            public string Measured { get { return GetText("Measured"); } }
            public string Members { get { return GetText("Members"); } }
        }

        public class CMUniformDialplanRow : CMRow
        {
            internal CMUniformDialplanRow(DataRowBuilder builder) : base(builder) { }
            public string MatchingPattern { get { return GetText("MatchingPattern"); } }
            /// <summary>
            /// Length is an integer, as 'Length:int' declares, while MatchingPattern and Net are
            /// text.
            /// </summary>
            public int Length { get { return GetInt("Length"); } }
            public string Net { get { return GetText("Net"); } }
        }

        public class CMFullReleaseRow : CMRow
        {
            internal CMFullReleaseRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// The single column of the fullCMrelease table, returned as text.
            /// </summary>
            public string FullRelease { get { return GetText("FullRelease"); } }
        }

        #endregion
    }
}
