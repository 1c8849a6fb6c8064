/*
 * Declares the Communication Manager tables that a config is read into, with a typed row class for
 * each. The table fields are created by their initializers first. The constructor then registers
 * each table in Tables with its form name and columns, giving each column an int or text type and
 * a field id from its position, and sets primary keys on five tables. Load passes every registered
 * table, in registration order, with one config path to CMTablesAdapter.LoadForm, then accepts all
 * changes. Nested table classes add key lookups.
 */
using System.Collections.Generic;
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.SAT.Data
{
    /// <summary>
    /// The Communication Manager tables of one ProVision config that the audit rules read, one table
    /// per form. Each table keeps its form name in ExtendedProperties[CMTables.FORM] and each column
    /// its field id in ExtendedProperties[CMTables.FID], by 076's rule (the Nth field is N &lt;&lt; 16).
    /// SATDatasetAdapter fills the tables from the config's form files.
    /// </summary>
    public class SATDataset : DataSet
    {
        /// <summary>
        /// Logins that CM itself uses; they are not audited.
        /// </summary>
        public static readonly ICollection<string> SERVICE_LOGINS = new HashSet<string> { "init", "inads", "craft", "dadmin", "sroot", "root", "tsc" };

        /// <summary>
        /// User types of the logins that customers create and that are audited.
        /// </summary>
        public static readonly ICollection<string> USER_LOGINS = new HashSet<string> { "customer", "super-user", "non-super-user" };

        /// <summary>
        /// The table fields declared further down are built by their initializers before this body
        /// runs, so every Add call below receives an existing table. The order of these calls is
        /// the order of Tables, and therefore the order in which Load fills the tables.
        /// </summary>
        public SATDataset()
        {
            DataSetName = "SATDataset";
            // The aar and ars digit-conversion tables share one layout: MatchingPattern is text
            // with field id 1 << 16 = 65536, while Min (131072) and Max (196608) are int columns.
            Add(CMAARDigitConversion, "aar digit-conversion", "MatchingPattern", "Min:int", "Max:int");
            Add(CMARSDigitConversion, "ars digit-conversion", "MatchingPattern", "Min:int", "Max:int");
            // The aar and ars analysis tables also share a layout, which lets CMArsAnalysisRow
            // inherit every property of CMAarAnalysisRow; only Min and Max are int, and
            // RoutePattern and NodeNum stay text.
            Add(CMAarAnalysis, "aar analysis", "DialedString", "Location", "RoutePattern", "Min:int", "Max:int", "CallType", "NodeNum");
            Add(CMArsAnalysis, "ars analysis", "DialedString", "Location", "RoutePattern", "Min:int", "Max:int", "CallType", "NodeNum");
            Add(CMAliasStation, "alias station", "Alias", "Supported");
            // COR is an int column here, as in cor, trunk-group and vdn, but text in
            // authorization-code, hunt-group, station and remote-access barrier-codes; matching
            // those against CMCOR.FindByCOR needs the text turned into an int first.
            Add(CMAttendant, "attendant", "AttendantConsole", "AttendantExtension", "COR:int");
            Add(CMAttendantButtons, "attendant buttons", "AttendantConsole", "FeatureButtonAssignment");
            // AuthCode and COR are both text, so this COR must be converted before it can be
            // matched against the int COR of the cor table.
            Add(CMAuthorizationCode, "authorization-code", "AuthCode", "COR");
            // COR and FRL are int, and COR becomes this table's primary key below. The last column
            // is spelled SeviceObserved, and CMCORRow reads it under that same spelling, so the
            // two strings go together.
            Add(CMCOR, "cor", "COR:int", "FRL:int", "CallingPartyRestrictions", "Description", "FacilityAccessTrunkTest", "GroupControlledRestriction", "RestrictionOverride", "SeviceObserved");
            // Both COR columns of a permission row are int, so they compare directly with
            // CMCORRow.COR; PermissionValue stays text.
            Add(CMCORCallingPermissions, "cor calling-permission", "CORNumber:int", "PermissionCOR:int", "PermissionValue");
            Add(CMCORUsed, "list usage cor", "COR:int");
            // COS is text and becomes the primary key below, so FindByCOS looks up the exact
            // string.
            Add(CMCOS, "cos", "COS", "CallForwardAllCalls", "DataPrivacy", "CallForwardingEnhanced", "ConsolePermissions", "ExtendedForwardingAll", "ExtendedForwardingBDA", "RestrictCallFwdOffNet", "TrkToTrkTransferOverride");
            // Field ids go by position within each table: here COSGroup is first (65536) and COS
            // second (131072), while in the cos table COS is first. The remaining eight names
            // match the cos table, which lets CMCOSGroupRow extend CMCOSRow.
            Add(CMCOSGroup, "cos-group", "COSGroup", "COS", "CallForwardAllCalls", "DataPrivacy", "CallForwardingEnhanced", "ConsolePermissions", "ExtendedForwardingAll", "ExtendedForwardingBDA", "RestrictCallFwdOffNet", "TrkToTrkTransferOverride");
            // Twelve text columns, so the last one, StationSecurityCodeChangeAccessCode, gets
            // field id 12 << 16 = 786432.
            Add(CMFeatureAccessCodes, "feature-access-codes", "AbbreviatedDialingList1AccessCode", "AbbreviatedDialingList2AccessCode", "AbbreviatedDialingList3AccessCode", "CallForwardingActivationBusyDA", "CallForwardingActivationBusyDeactivation", "ChangeCoverageAccessCode", "DataOriginationAccessCode", "DataPrivacyAccessCode", "FacilityTestCallsAccessCode", "TerminalTranslationInitializationMergeCode", "TerminalTranslationInitializationSeparationCode", "StationSecurityCodeChangeAccessCode");
            // Hunt groups keep GroupNumber, COR and TN as text.
            Add(CMHuntGroup, "hunt-group", "GroupNumber", "COR", "TN", "MessageCentre", "VoiceMailNumber");
            Add(CMIntercomGroup, "intercom-group", "GroupNumber", "Extension");
            // LastLogin and PasswordExpiringDays are text columns, so any date or number
            // comparison on them has to parse the string first.
            Add(CMLogins, "list logins", "LoginName", "UserType", "LastLogin", "PasswordExpiringDays");
            Add(CMNodeRouting, "node-routing", "NodeNumber", "RoutePattern");
            Add(CMOffPbxTelephoneConfigurationSet, "off-pbx-telephone configuration-set", "ConfigurationSet", "Description", "CallingNumberVerification");
            Add(CMOffPbxTelephoneFeatureNamedExtension, "off-pbx-telephone feature-name-extensions", "Set", "IdleAppearanceSelect");
            Add(CMPartitionRouteTable, "partition-route-table", "PartitionRouteNumber", "RoutePattern");
            // The two columns with null checks on CMRemoteAccessRow, AuthorizationCodeRequired and
            // RemoteAccessDialTone, can be tested for a missing value before they are read.
            Add(CMRemoteAccess, "remote-access", "RemoteAccessExtension", "AuthorizationCodeRequired", "BarrierCodeLength", "RemoteAccessDialTone");
            // All eight barrier-code columns are text and each has its own null check on the row
            // class; the expiration date is kept as separate day, month and year strings.
            Add(CMRemoteAccessTable, "remote-access barrier-codes", "Barrier_Code", "COR", "COS", "TN", "NoOfCalls", "ExpirationDateDay", "ExpirationDateMonth", "ExpirationDateYear");
            Add(CMRhnpa, "rhnpa", "TableIndex", "From:int", "PatternIndex:int", "Pattern");
            // Route, TGNumber and FRL are int; only PfxMrk is text.
            Add(CMRoutePattern, "route-pattern", "Route:int", "TGNumber:int", "FRL:int", "PfxMrk");
            Add(CMStation, "station", "Extension", "Type", "COR", "COS", "TN", "DistinctiveAudibleAlert");
            // Extension is text here as in the station table, so the two compare as strings.
            Add(CMStationButtons, "station buttons", "Extension", "ButtonAssignment", "ButtonAssignmentExtn", "TAC");
            // The single column is spelled RAStauts, the name CMStatusRemoteAccessRow reads, so
            // renaming it means changing both places.
            Add(CMStatusRemoteAccess, "status remote-access", "RAStauts");
            // Only CDRAccountCodeLength is an int here; the other five settings stay text.
            Add(CMSystemParametersCDR, "system-parameters cdr", "CDRAccountCodeLength:int", "ForceEntryOfAccountCode", "RecordOutgoingCallsOnly", "OutgTrkCallSplitting", "OutgAttdCallRecord", "IncTrkCallSplitting");
            // The underscores in _VectoringBasic_ and _VectoringPrompting_ are part of the column
            // names and of the row properties that read them.
            Add(CMSystemParametersCustomerOptions, "system-parameters customer-options", "TenantPartitioning", "_VectoringBasic_", "_VectoringPrompting_");
            // AuthorizationCodeLength is text here, unlike CDRAccountCodeLength in the cdr table.
            Add(CMSystemParametersFeatures, "system-parameters features", "AARARSDialToneRequired", "TerminalTranslationInitializationEnabled", "TrunkToTrunkTransfer", "AutomaticCircuitAssuranceEnabled", "AuthorizationCodeLength");
            Add(CMSystemParametersSecurity, "system-parameters security", "SVNAuthorizationCodeViolationNotificationEnabled", "SVNLoginViolationNotificationEnabled", "SVNRemoteAccessViolationNotificationEnabled", "SVNStationSecurityCodeViolationNotificationEnabled");
            // Tenant and COSGroup are text, and Tenant becomes the key below for FindByTenant.
            Add(CMTenant, "tenant", "Tenant", "COSGroup");
            // Min and Max carry no :int suffix here, so CMTollRow returns them as strings, unlike
            // the int Min and Max of the aar and ars tables.
            Add(CMToll, "toll", "DialledString", "Min", "Max", "TollList", "RCL", "CDRFEAC");
            // GroupNumber is int and becomes the key below, so FindByGroupNumber takes an int;
            // hunt-group and intercom-group keep their GroupNumber as text.
            Add(CMTrunkGroup, "trunk-group", "GroupNumber:int", "GroupName", "GroupType", "Direction", "COR:int", "DialAccess", "ACAAssignment", "CDRReports");
            // A vdn keeps Number and COR as int, and Extension, Name and Destination as text.
            Add(CMVdn, "vdn", "Extension", "Name", "Number:int", "COR:int", "Destination");
            // Twelve columns: hours and minutes are int and days are text, so ToMin, the twelfth,
            // gets field id 786432.
            Add(CMVector, "vector", "Vector:int", "StepNumber:int", "StepName", "Destination", "DestinationType", "StepCondition", "FromDay", "FromHr:int", "FromMin:int", "ToDay", "ToHr:int", "ToMin:int");
            // Keys are set after every table has its columns and before Load adds any rows. With a
            // key in place, adding a row whose key value is already present violates the
            // uniqueness the key enforces.
            CMCOR.PrimaryKey = new DataColumn[] { CMCOR.Columns["COR"] };
            CMCOS.PrimaryKey = new DataColumn[] { CMCOS.Columns["COS"] };
            // The COS group key spans two columns, so one COS may appear under several groups but
            // only once within a group. No Find helper exists for it, and Rows.Find would need
            // both values, group first.
            CMCOSGroup.PrimaryKey = new DataColumn[] { CMCOSGroup.Columns["COSGroup"], CMCOSGroup.Columns["COS"] };
            CMTenant.PrimaryKey = new DataColumn[] { CMTenant.Columns["Tenant"] };
            CMTrunkGroup.PrimaryKey = new DataColumn[] { CMTrunkGroup.Columns["GroupNumber"] };
        }

        /// <summary>
        /// Adds the table of a form; a column "Name:int" holds numbers, any other text.
        /// </summary>
        private void Add(DataTable table, string form, params string[] columns)
        {
            // The table joins Tables before its columns are added. Adding a table whose name is
            // already present, or one that already belongs to a DataSet, throws, so each table
            // field can go through Add only once.
            Tables.Add(table);
            table.ExtendedProperties[CMTables.FORM] = form;
            // The loop index decides each field id, so inserting a column into a list shifts the
            // field id of every column after it.
            for (int i = 0; i < columns.Length; i++)
            {
                // "Min:int" splits into "Min" and "int"; a name without a colon gives one part and
                // a text column. Any suffix after the colon, not only int, yields an int column,
                // and "A:b:c" gives an int column named A.
                string[] spec = columns[i].Split(':');
                DataColumn column = table.Columns.Add(spec[0], spec.Length > 1 ? typeof(int) : typeof(string));
                // The first column gets 1 << 16 = 65536 (0x10000) and the third 3 << 16 = 196608
                // (0x30000), so the low 16 bits of every field id set here are zero.
                column.ExtendedProperties[CMTables.FID] = (i + 1) << 16;
            }
        }

        /// <summary>
        /// Fills every table from the config's form files.
        /// </summary>
        protected void Load(string configPath)
        {
            // Tables holds the tables in the order the constructor added them, so they load in
            // that order.
            foreach (DataTable table in Tables)
            {
                // Each call gets the table, which carries its form name and its columns' field
                // ids, together with the one configPath.
                CMTablesAdapter.LoadForm(table, configPath);
            }
            // Accepting the loaded rows marks them Unchanged, so RowState and GetChanges report
            // only edits made after loading.
            AcceptChanges();
        }

        #region Tables


        /// <summary>
        /// Each field is readonly and typed by its row class. The string passed to each table
        /// repeats the field's name, and these initializers run before the constructor body that
        /// registers them.
        /// </summary>
        public readonly SATTable<CMAARDigitConversionRow> CMAARDigitConversion = new SATTable<CMAARDigitConversionRow>("CMAARDigitConversion");
        public readonly SATTable<CMARSDigitConversionRow> CMARSDigitConversion = new SATTable<CMARSDigitConversionRow>("CMARSDigitConversion");
        public readonly SATTable<CMAarAnalysisRow> CMAarAnalysis = new SATTable<CMAarAnalysisRow>("CMAarAnalysis");
        public readonly SATTable<CMArsAnalysisRow> CMArsAnalysis = new SATTable<CMArsAnalysisRow>("CMArsAnalysis");
        public readonly SATTable<CMAliasStationRow> CMAliasStation = new SATTable<CMAliasStationRow>("CMAliasStation");
        public readonly SATTable<CMAttendantRow> CMAttendant = new SATTable<CMAttendantRow>("CMAttendant");
        public readonly SATTable<CMAttendantButtonsRow> CMAttendantButtons = new SATTable<CMAttendantButtonsRow>("CMAttendantButtons");
        public readonly SATTable<CMAuthorizationCodeRow> CMAuthorizationCode = new SATTable<CMAuthorizationCodeRow>("CMAuthorizationCode");
        /// <summary>
        /// CMCOR, CMCOS, CMTenant and CMTrunkGroup use the subclasses below to gain a typed Find by
        /// their primary key.
        /// </summary>
        public readonly CMCORDataTable CMCOR = new CMCORDataTable();
        public readonly SATTable<CMCORCallingPermissionsRow> CMCORCallingPermissions = new SATTable<CMCORCallingPermissionsRow>("CMCORCallingPermissions");
        public readonly SATTable<CMCORUsedRow> CMCORUsed = new SATTable<CMCORUsedRow>("CMCORUsed");
        public readonly CMCOSDataTable CMCOS = new CMCOSDataTable();
        public readonly SATTable<CMCOSGroupRow> CMCOSGroup = new SATTable<CMCOSGroupRow>("CMCOSGroup");
        public readonly SATTable<CMFeatureAccessCodesRow> CMFeatureAccessCodes = new SATTable<CMFeatureAccessCodesRow>("CMFeatureAccessCodes");
        public readonly SATTable<CMHuntGroupRow> CMHuntGroup = new SATTable<CMHuntGroupRow>("CMHuntGroup");
        public readonly SATTable<CMIntercomGroupRow> CMIntercomGroup = new SATTable<CMIntercomGroupRow>("CMIntercomGroup");
        public readonly SATTable<CMLoginsRow> CMLogins = new SATTable<CMLoginsRow>("CMLogins");
        public readonly SATTable<CMNodeRoutingRow> CMNodeRouting = new SATTable<CMNodeRoutingRow>("CMNodeRouting");
        public readonly SATTable<CMOffPbxTelephoneConfigurationSetRow> CMOffPbxTelephoneConfigurationSet = new SATTable<CMOffPbxTelephoneConfigurationSetRow>("CMOffPbxTelephoneConfigurationSet");
        public readonly SATTable<CMOffPbxTelephoneFeatureNamedExtensionRow> CMOffPbxTelephoneFeatureNamedExtension = new SATTable<CMOffPbxTelephoneFeatureNamedExtensionRow>("CMOffPbxTelephoneFeatureNamedExtension");
        public readonly SATTable<CMPartitionRouteTableRow> CMPartitionRouteTable = new SATTable<CMPartitionRouteTableRow>("CMPartitionRouteTable");
        public readonly SATTable<CMRemoteAccessRow> CMRemoteAccess = new SATTable<CMRemoteAccessRow>("CMRemoteAccess");
        public readonly SATTable<CMRemoteAccessTableRow> CMRemoteAccessTable = new SATTable<CMRemoteAccessTableRow>("CMRemoteAccessTable");
        public readonly SATTable<CMRhnpaRow> CMRhnpa = new SATTable<CMRhnpaRow>("CMRhnpa");
        public readonly SATTable<CMRoutePatternRow> CMRoutePattern = new SATTable<CMRoutePatternRow>("CMRoutePattern");
        public readonly SATTable<CMStationRow> CMStation = new SATTable<CMStationRow>("CMStation");
        public readonly SATTable<CMStationButtonsRow> CMStationButtons = new SATTable<CMStationButtonsRow>("CMStationButtons");
        public readonly SATTable<CMStatusRemoteAccessRow> CMStatusRemoteAccess = new SATTable<CMStatusRemoteAccessRow>("CMStatusRemoteAccess");
        public readonly SATTable<CMSystemParametersCDRRow> CMSystemParametersCDR = new SATTable<CMSystemParametersCDRRow>("CMSystemParametersCDR");
        public readonly SATTable<CMSystemParametersCustomerOptionsRow> CMSystemParametersCustomerOptions = new SATTable<CMSystemParametersCustomerOptionsRow>("CMSystemParametersCustomerOptions");
        public readonly SATTable<CMSystemParametersFeaturesRow> CMSystemParametersFeatures = new SATTable<CMSystemParametersFeaturesRow>("CMSystemParametersFeatures");
        public readonly SATTable<CMSystemParametersSecurityRow> CMSystemParametersSecurity = new SATTable<CMSystemParametersSecurityRow>("CMSystemParametersSecurity");
        public readonly CMTenantDataTable CMTenant = new CMTenantDataTable();
        public readonly SATTable<CMTollRow> CMToll = new SATTable<CMTollRow>("CMToll");
        public readonly CMTrunkGroupDataTable CMTrunkGroup = new CMTrunkGroupDataTable();
        public readonly SATTable<CMVdnRow> CMVdn = new SATTable<CMVdnRow>("CMVdn");
        public readonly SATTable<CMVectorRow> CMVector = new SATTable<CMVectorRow>("CMVector");

        /// <summary>
        /// Rows.Find searches the primary key set in the SATDataset constructor; it returns null
        /// when no row matches and throws MissingPrimaryKeyException on a table with no key.
        /// </summary>
        public class CMCORDataTable : SATTable<CMCORRow>
        {
            public CMCORDataTable() : base("CMCOR") { }
            /// <summary>
            /// The argument is an int because COR is declared COR:int; FindByCOR(5) returns the row
            /// whose COR is 5, or null.
            /// </summary>
            public CMCORRow FindByCOR(int cOR) { return (CMCORRow)Rows.Find(cOR); }
        }

        public class CMCOSDataTable : SATTable<CMCOSRow>
        {
            public CMCOSDataTable() : base("CMCOS") { }
            /// <summary>
            /// COS is a text key, so the lookup compares strings: "1" and "01" are different keys.
            /// </summary>
            public CMCOSRow FindByCOS(string cOS) { return (CMCOSRow)Rows.Find(cOS); }
        }

        public class CMTenantDataTable : SATTable<CMTenantRow>
        {
            public CMTenantDataTable() : base("CMTenant") { }
            /// <summary>
            /// Tenant is a text key, looked up by string as in FindByCOS.
            /// </summary>
            public CMTenantRow FindByTenant(string tenant) { return (CMTenantRow)Rows.Find(tenant); }
        }

        public class CMTrunkGroupDataTable : SATTable<CMTrunkGroupRow>
        {
            public CMTrunkGroupDataTable() : base("CMTrunkGroup") { }
            /// <summary>
            /// GroupNumber is an int key, so a group number read as text elsewhere must be
            /// converted before this lookup.
            /// </summary>
            public CMTrunkGroupRow FindByGroupNumber(int groupNumber) { return (CMTrunkGroupRow)Rows.Find(groupNumber); }
        }

        #endregion

        #region Rows

        /// <summary>
        /// Every row class has an internal constructor taking a DataRowBuilder, a type with no
        /// public constructor, so its rows come from a table rather than from callers. Each
        /// property reads its column by the name given in the SATDataset constructor, so a column
        /// rename has to change both strings.
        /// </summary>
        public class CMAARDigitConversionRow : CMTables.CMRow
        {
            internal CMAARDigitConversionRow(DataRowBuilder builder) : base(builder) { }
            public string MatchingPattern { get { return GetText("MatchingPattern"); } }
            /// <summary>
            /// Min and Max read through GetInt because the columns were declared Min:int and
            /// Max:int; text columns go through GetText.
            /// </summary>
            public int Min { get { return GetInt("Min"); } }
            public int Max { get { return GetInt("Max"); } }
        }

        /// <summary>
        /// The ars row adds nothing: the ars digit-conversion table has the same three columns, so
        /// every inherited property finds its column.
        /// </summary>
        public class CMARSDigitConversionRow : CMAARDigitConversionRow
        {
            internal CMARSDigitConversionRow(DataRowBuilder builder) : base(builder) { }
        }

        public class CMAarAnalysisRow : CMTables.CMRow
        {
            internal CMAarAnalysisRow(DataRowBuilder builder) : base(builder) { }
            public string DialedString { get { return GetText("DialedString"); } }
            public string Location { get { return GetText("Location"); } }
            public string RoutePattern { get { return GetText("RoutePattern"); } }
            public int Min { get { return GetInt("Min"); } }
            public int Max { get { return GetInt("Max"); } }
            public string CallType { get { return GetText("CallType"); } }
            public string NodeNum { get { return GetText("NodeNum"); } }
        }

        /// <summary>
        /// As with the digit-conversion pair, the ars analysis row reuses all seven aar properties
        /// because both tables share one column list.
        /// </summary>
        public class CMArsAnalysisRow : CMAarAnalysisRow
        {
            internal CMArsAnalysisRow(DataRowBuilder builder) : base(builder) { }
        }

        public class CMAliasStationRow : CMTables.CMRow
        {
            internal CMAliasStationRow(DataRowBuilder builder) : base(builder) { }
            public string Alias { get { return GetText("Alias"); } }
            public string Supported { get { return GetText("Supported"); } }
        }

        public class CMAttendantRow : CMTables.CMRow
        {
            internal CMAttendantRow(DataRowBuilder builder) : base(builder) { }
            public string AttendantConsole { get { return GetText("AttendantConsole"); } }
            public string AttendantExtension { get { return GetText("AttendantExtension"); } }
            /// <summary>
            /// COR is read as int, matching the attendant table's COR:int column.
            /// </summary>
            public int COR { get { return GetInt("COR"); } }
        }

        public class CMAttendantButtonsRow : CMTables.CMRow
        {
            internal CMAttendantButtonsRow(DataRowBuilder builder) : base(builder) { }
            public string AttendantConsole { get { return GetText("AttendantConsole"); } }
            public string FeatureButtonAssignment { get { return GetText("FeatureButtonAssignment"); } }
        }

        public class CMAuthorizationCodeRow : CMTables.CMRow
        {
            internal CMAuthorizationCodeRow(DataRowBuilder builder) : base(builder) { }
            public string AuthCode { get { return GetText("AuthCode"); } }
            /// <summary>
            /// COR here is text, unlike CMAttendantRow.COR, so comparing the two needs a
            /// conversion.
            /// </summary>
            public string COR { get { return GetText("COR"); } }
        }

        public class CMCORRow : CMTables.CMRow
        {
            internal CMCORRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// This COR is the table's primary key, the value FindByCOR searches.
            /// </summary>
            public int COR { get { return GetInt("COR"); } }
            public int FRL { get { return GetInt("FRL"); } }
            public string CallingPartyRestrictions { get { return GetText("CallingPartyRestrictions"); } }
            public string Description { get { return GetText("Description"); } }
            public string FacilityAccessTrunkTest { get { return GetText("FacilityAccessTrunkTest"); } }
            public string GroupControlledRestriction { get { return GetText("GroupControlledRestriction"); } }
            public string RestrictionOverride { get { return GetText("RestrictionOverride"); } }
            public string SeviceObserved { get { return GetText("SeviceObserved"); } }
        }

        public class CMCORCallingPermissionsRow : CMTables.CMRow
        {
            internal CMCORCallingPermissionsRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// CORNumber and PermissionCOR are both int, the same type as CMCORRow.COR.
            /// </summary>
            public int CORNumber { get { return GetInt("CORNumber"); } }
            public int PermissionCOR { get { return GetInt("PermissionCOR"); } }
            public string PermissionValue { get { return GetText("PermissionValue"); } }
        }

        public class CMCORUsedRow : CMTables.CMRow
        {
            internal CMCORUsedRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// The only column of list usage cor, read as int.
            /// </summary>
            public int COR { get { return GetInt("COR"); } }
        }

        public class CMCOSRow : CMTables.CMRow
        {
            internal CMCOSRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// This COS is the text primary key that FindByCOS searches.
            /// </summary>
            public string COS { get { return GetText("COS"); } }
            public string CallForwardAllCalls { get { return GetText("CallForwardAllCalls"); } }
            public string DataPrivacy { get { return GetText("DataPrivacy"); } }
            public string CallForwardingEnhanced { get { return GetText("CallForwardingEnhanced"); } }
            public string ConsolePermissions { get { return GetText("ConsolePermissions"); } }
            public string ExtendedForwardingAll { get { return GetText("ExtendedForwardingAll"); } }
            public string ExtendedForwardingBDA { get { return GetText("ExtendedForwardingBDA"); } }
            public string RestrictCallFwdOffNet { get { return GetText("RestrictCallFwdOffNet"); } }
            public string TrkToTrkTransferOverride { get { return GetText("TrkToTrkTransferOverride"); } }
        }

        /// <summary>
        /// CMCOSGroupRow extends CMCOSRow because the cos-group table carries all nine cos columns
        /// as well as COSGroup, so each inherited property finds its column by name.
        /// </summary>
        public class CMCOSGroupRow : CMCOSRow
        {
            internal CMCOSGroupRow(DataRowBuilder builder) : base(builder) { }
            public string COSGroup { get { return GetText("COSGroup"); } }
        }

        public class CMFeatureAccessCodesRow : CMTables.CMRow
        {
            internal CMFeatureAccessCodesRow(DataRowBuilder builder) : base(builder) { }
            public string AbbreviatedDialingList1AccessCode { get { return GetText("AbbreviatedDialingList1AccessCode"); } }
            public string AbbreviatedDialingList2AccessCode { get { return GetText("AbbreviatedDialingList2AccessCode"); } }
            public string AbbreviatedDialingList3AccessCode { get { return GetText("AbbreviatedDialingList3AccessCode"); } }
            public string CallForwardingActivationBusyDA { get { return GetText("CallForwardingActivationBusyDA"); } }
            public string CallForwardingActivationBusyDeactivation { get { return GetText("CallForwardingActivationBusyDeactivation"); } }
            public string ChangeCoverageAccessCode { get { return GetText("ChangeCoverageAccessCode"); } }
            public string DataOriginationAccessCode { get { return GetText("DataOriginationAccessCode"); } }
            public string DataPrivacyAccessCode { get { return GetText("DataPrivacyAccessCode"); } }
            public string FacilityTestCallsAccessCode { get { return GetText("FacilityTestCallsAccessCode"); } }
            public string TerminalTranslationInitializationMergeCode { get { return GetText("TerminalTranslationInitializationMergeCode"); } }
            public string TerminalTranslationInitializationSeparationCode { get { return GetText("TerminalTranslationInitializationSeparationCode"); } }
            public string StationSecurityCodeChangeAccessCode { get { return GetText("StationSecurityCodeChangeAccessCode"); } }
        }

        public class CMHuntGroupRow : CMTables.CMRow
        {
            internal CMHuntGroupRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// GroupNumber and COR are text in the hunt-group table, unlike the int GroupNumber and
            /// COR of trunk-group.
            /// </summary>
            public string GroupNumber { get { return GetText("GroupNumber"); } }
            public string COR { get { return GetText("COR"); } }
            public string TN { get { return GetText("TN"); } }
            public string MessageCentre { get { return GetText("MessageCentre"); } }
            public string VoiceMailNumber { get { return GetText("VoiceMailNumber"); } }
        }

        public class CMIntercomGroupRow : CMTables.CMRow
        {
            internal CMIntercomGroupRow(DataRowBuilder builder) : base(builder) { }
            public string GroupNumber { get { return GetText("GroupNumber"); } }
            public string Extension { get { return GetText("Extension"); } }
        }

        public class CMLoginsRow : CMTables.CMRow
        {
            internal CMLoginsRow(DataRowBuilder builder) : base(builder) { }
            public string LoginName { get { return GetText("LoginName"); } }
            public string UserType { get { return GetText("UserType"); } }
            /// <summary>
            /// LastLogin is returned as text, as stored; no date parsing happens here.
            /// </summary>
            public string LastLogin { get { return GetText("LastLogin"); } }
            public string PasswordExpiringDays { get { return GetText("PasswordExpiringDays"); } }
        }

        public class CMNodeRoutingRow : CMTables.CMRow
        {
            internal CMNodeRoutingRow(DataRowBuilder builder) : base(builder) { }
            public string NodeNumber { get { return GetText("NodeNumber"); } }
            public string RoutePattern { get { return GetText("RoutePattern"); } }
        }

        public class CMOffPbxTelephoneConfigurationSetRow : CMTables.CMRow
        {
            internal CMOffPbxTelephoneConfigurationSetRow(DataRowBuilder builder) : base(builder) { }
            public string ConfigurationSet { get { return GetText("ConfigurationSet"); } }
            public string Description { get { return GetText("Description"); } }
            public string CallingNumberVerification { get { return GetText("CallingNumberVerification"); } }
        }

        public class CMOffPbxTelephoneFeatureNamedExtensionRow : CMTables.CMRow
        {
            internal CMOffPbxTelephoneFeatureNamedExtensionRow(DataRowBuilder builder) : base(builder) { }
            public string Set { get { return GetText("Set"); } }
            public string IdleAppearanceSelect { get { return GetText("IdleAppearanceSelect"); } }
        }

        public class CMPartitionRouteTableRow : CMTables.CMRow
        {
            internal CMPartitionRouteTableRow(DataRowBuilder builder) : base(builder) { }
            public string PartitionRouteNumber { get { return GetText("PartitionRouteNumber"); } }
            public string RoutePattern { get { return GetText("RoutePattern"); } }
        }

        public class CMRemoteAccessRow : CMTables.CMRow
        {
            internal CMRemoteAccessRow(DataRowBuilder builder) : base(builder) { }
            public string RemoteAccessExtension { get { return GetText("RemoteAccessExtension"); } }
            public string AuthorizationCodeRequired { get { return GetText("AuthorizationCodeRequired"); } }
            /// <summary>
            /// Each null check names the same column as the property above it, so it can guard that
            /// read.
            /// </summary>
            public bool IsAuthorizationCodeRequiredNull() { return IsNull("AuthorizationCodeRequired"); }
            public string BarrierCodeLength { get { return GetText("BarrierCodeLength"); } }
            public string RemoteAccessDialTone { get { return GetText("RemoteAccessDialTone"); } }
            public bool IsRemoteAccessDialToneNull() { return IsNull("RemoteAccessDialTone"); }
        }

        public class CMRemoteAccessTableRow : CMTables.CMRow
        {
            internal CMRemoteAccessTableRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Barrier_Code keeps its underscore in both the property and the column name.
            /// </summary>
            public string Barrier_Code { get { return GetText("Barrier_Code"); } }
            public bool IsBarrier_CodeNull() { return IsNull("Barrier_Code"); }
            public string COR { get { return GetText("COR"); } }
            public bool IsCORNull() { return IsNull("COR"); }
            public string COS { get { return GetText("COS"); } }
            public bool IsCOSNull() { return IsNull("COS"); }
            public string TN { get { return GetText("TN"); } }
            public bool IsTNNull() { return IsNull("TN"); }
            public string NoOfCalls { get { return GetText("NoOfCalls"); } }
            public bool IsNoOfCallsNull() { return IsNull("NoOfCalls"); }
            /// <summary>
            /// The three expiration parts are separate text columns; a full date must be assembled
            /// from day, month and year by the caller.
            /// </summary>
            public string ExpirationDateDay { get { return GetText("ExpirationDateDay"); } }
            public bool IsExpirationDateDayNull() { return IsNull("ExpirationDateDay"); }
            public string ExpirationDateMonth { get { return GetText("ExpirationDateMonth"); } }
            public bool IsExpirationDateMonthNull() { return IsNull("ExpirationDateMonth"); }
            public string ExpirationDateYear { get { return GetText("ExpirationDateYear"); } }
            public bool IsExpirationDateYearNull() { return IsNull("ExpirationDateYear"); }
        }

        public class CMRhnpaRow : CMTables.CMRow
        {
            internal CMRhnpaRow(DataRowBuilder builder) : base(builder) { }
            public string TableIndex { get { return GetText("TableIndex"); } }
            /// <summary>
            /// From and PatternIndex are int; TableIndex and Pattern are text.
            /// </summary>
            public int From { get { return GetInt("From"); } }
            public int PatternIndex { get { return GetInt("PatternIndex"); } }
            public string Pattern { get { return GetText("Pattern"); } }
        }

        public class CMRoutePatternRow : CMTables.CMRow
        {
            internal CMRoutePatternRow(DataRowBuilder builder) : base(builder) { }
            public int Route { get { return GetInt("Route"); } }
            public int TGNumber { get { return GetInt("TGNumber"); } }
            /// <summary>
            /// FRL is int here as in CMCORRow.FRL, so the two compare without conversion.
            /// </summary>
            public int FRL { get { return GetInt("FRL"); } }
            public string PfxMrk { get { return GetText("PfxMrk"); } }
        }

        public class CMStationRow : CMTables.CMRow
        {
            internal CMStationRow(DataRowBuilder builder) : base(builder) { }
            public string Extension { get { return GetText("Extension"); } }
            public string Type { get { return GetText("Type"); } }
            /// <summary>
            /// COR and COS are text on a station row, so looking up a station's class with
            /// CMCOR.FindByCOR needs COR parsed to an int first, while FindByCOS takes COS as is.
            /// </summary>
            public string COR { get { return GetText("COR"); } }
            public string COS { get { return GetText("COS"); } }
            public string TN { get { return GetText("TN"); } }
            public string DistinctiveAudibleAlert { get { return GetText("DistinctiveAudibleAlert"); } }
        }

        public class CMStationButtonsRow : CMTables.CMRow
        {
            internal CMStationButtonsRow(DataRowBuilder builder) : base(builder) { }
            public string Extension { get { return GetText("Extension"); } }
            public string ButtonAssignment { get { return GetText("ButtonAssignment"); } }
            public string ButtonAssignmentExtn { get { return GetText("ButtonAssignmentExtn"); } }
            public string TAC { get { return GetText("TAC"); } }
        }

        public class CMStatusRemoteAccessRow : CMTables.CMRow
        {
            internal CMStatusRemoteAccessRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// RAStauts is read under the column's own spelling.
            /// </summary>
            public string RAStauts { get { return GetText("RAStauts"); } }
        }

        public class CMSystemParametersCDRRow : CMTables.CMRow
        {
            internal CMSystemParametersCDRRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// The only int on this row; the five flags are text.
            /// </summary>
            public int CDRAccountCodeLength { get { return GetInt("CDRAccountCodeLength"); } }
            public string ForceEntryOfAccountCode { get { return GetText("ForceEntryOfAccountCode"); } }
            public string RecordOutgoingCallsOnly { get { return GetText("RecordOutgoingCallsOnly"); } }
            public string OutgTrkCallSplitting { get { return GetText("OutgTrkCallSplitting"); } }
            public string OutgAttdCallRecord { get { return GetText("OutgAttdCallRecord"); } }
            public string IncTrkCallSplitting { get { return GetText("IncTrkCallSplitting"); } }
        }

        public class CMSystemParametersCustomerOptionsRow : CMTables.CMRow
        {
            internal CMSystemParametersCustomerOptionsRow(DataRowBuilder builder) : base(builder) { }
            public string TenantPartitioning { get { return GetText("TenantPartitioning"); } }
            public string _VectoringBasic_ { get { return GetText("_VectoringBasic_"); } }
            public string _VectoringPrompting_ { get { return GetText("_VectoringPrompting_"); } }
        }

        public class CMSystemParametersFeaturesRow : CMTables.CMRow
        {
            internal CMSystemParametersFeaturesRow(DataRowBuilder builder) : base(builder) { }
            public string AARARSDialToneRequired { get { return GetText("AARARSDialToneRequired"); } }
            public string TerminalTranslationInitializationEnabled { get { return GetText("TerminalTranslationInitializationEnabled"); } }
            public string TrunkToTrunkTransfer { get { return GetText("TrunkToTrunkTransfer"); } }
            public string AutomaticCircuitAssuranceEnabled { get { return GetText("AutomaticCircuitAssuranceEnabled"); } }
            /// <summary>
            /// Returned as text, since the features table declares no :int column.
            /// </summary>
            public string AuthorizationCodeLength { get { return GetText("AuthorizationCodeLength"); } }
        }

        public class CMSystemParametersSecurityRow : CMTables.CMRow
        {
            internal CMSystemParametersSecurityRow(DataRowBuilder builder) : base(builder) { }
            public string SVNAuthorizationCodeViolationNotificationEnabled { get { return GetText("SVNAuthorizationCodeViolationNotificationEnabled"); } }
            public string SVNLoginViolationNotificationEnabled { get { return GetText("SVNLoginViolationNotificationEnabled"); } }
            public string SVNRemoteAccessViolationNotificationEnabled { get { return GetText("SVNRemoteAccessViolationNotificationEnabled"); } }
            public string SVNStationSecurityCodeViolationNotificationEnabled { get { return GetText("SVNStationSecurityCodeViolationNotificationEnabled"); } }
        }

        public class CMTenantRow : CMTables.CMRow
        {
            internal CMTenantRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Tenant is the text primary key that FindByTenant searches.
            /// </summary>
            public string Tenant { get { return GetText("Tenant"); } }
            public string COSGroup { get { return GetText("COSGroup"); } }
        }

        public class CMTollRow : CMTables.CMRow
        {
            internal CMTollRow(DataRowBuilder builder) : base(builder) { }
            public string DialledString { get { return GetText("DialledString"); } }
            /// <summary>
            /// Min and Max are strings here, since the toll table declares them without :int.
            /// </summary>
            public string Min { get { return GetText("Min"); } }
            public string Max { get { return GetText("Max"); } }
            public string TollList { get { return GetText("TollList"); } }
            public string RCL { get { return GetText("RCL"); } }
            public string CDRFEAC { get { return GetText("CDRFEAC"); } }
        }

        public class CMTrunkGroupRow : CMTables.CMRow
        {
            internal CMTrunkGroupRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// GroupNumber is the int primary key that FindByGroupNumber searches.
            /// </summary>
            public int GroupNumber { get { return GetInt("GroupNumber"); } }
            public string GroupName { get { return GetText("GroupName"); } }
            public string GroupType { get { return GetText("GroupType"); } }
            public string Direction { get { return GetText("Direction"); } }
            /// <summary>
            /// COR is int here, so it can be passed to CMCOR.FindByCOR directly.
            /// </summary>
            public int COR { get { return GetInt("COR"); } }
            public string DialAccess { get { return GetText("DialAccess"); } }
            public string ACAAssignment { get { return GetText("ACAAssignment"); } }
            public string CDRReports { get { return GetText("CDRReports"); } }
        }

        public class CMVdnRow : CMTables.CMRow
        {
            internal CMVdnRow(DataRowBuilder builder) : base(builder) { }
            public string Extension { get { return GetText("Extension"); } }
            public string Name { get { return GetText("Name"); } }
            /// <summary>
            /// Number and COR are int; Extension, Name and Destination are text.
            /// </summary>
            public int Number { get { return GetInt("Number"); } }
            public int COR { get { return GetInt("COR"); } }
            public string Destination { get { return GetText("Destination"); } }
        }

        public class CMVectorRow : CMTables.CMRow
        {
            internal CMVectorRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Vector and StepNumber are int, so the steps of one vector can be ordered
            /// numerically.
            /// </summary>
            public int Vector { get { return GetInt("Vector"); } }
            public int StepNumber { get { return GetInt("StepNumber"); } }
            public string StepName { get { return GetText("StepName"); } }
            public string Destination { get { return GetText("Destination"); } }
            public string DestinationType { get { return GetText("DestinationType"); } }
            public string StepCondition { get { return GetText("StepCondition"); } }
            public string FromDay { get { return GetText("FromDay"); } }
            /// <summary>
            /// FromHr, FromMin, ToHr and ToMin are int, while FromDay and ToDay stay text.
            /// </summary>
            public int FromHr { get { return GetInt("FromHr"); } }
            public int FromMin { get { return GetInt("FromMin"); } }
            public string ToDay { get { return GetText("ToDay"); } }
            public int ToHr { get { return GetInt("ToHr"); } }
            /// <summary>
            /// ToMin is the last of the twelve vector columns, with field id 12 &lt;&lt; 16.
            /// </summary>
            public int ToMin { get { return GetInt("ToMin"); } }
        }

        #endregion
    }

    /// <summary>
    /// The tables of the initial config of a follow-up audit; the same tables as SATDataset.
    /// </summary>
    public class SATFollowupDataset : SATDataset
    {
    }
}
