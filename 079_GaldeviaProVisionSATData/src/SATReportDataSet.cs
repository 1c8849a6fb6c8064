/*
 * Holds an audit's report data as an ADO.NET DataSet: five summary tables plus one or more record
 * tables per audit step, each column text unless its spec carries a colon suffix. The constructor
 * passes every table field to Add, which fixes each table's column order, and the nested Add...Row
 * methods fill rows by position in that same order. A static map from step text to table names
 * lets TablesOf find a step's tables by name plus an optional suffix. The follow-up subclass
 * registers a ChangesMade twin of each step table and reuses that lookup with the suffix, while
 * the row classes read columns back by name.
 */
using System.Collections.Generic;
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.SAT.Data
{
    /// <summary>
    /// The results of an audit that the reports show: the state each step was run with, the
    /// executive summary, the audit actions, the basic report and the toll fraud destinations, and
    /// for each step the tables of the records it found (GetTableDataForStep).
    /// </summary>
    public class SATReportDataSet : DataSet
    {
        /// <summary>
        /// The record tables of each step, by step name (the step names of SAT.xml).
        /// </summary>
        private static readonly Dictionary<string, string[]> STEP_TABLES = new Dictionary<string, string[]>
        {
            { "Check for Unused Logins", new string[] { "UnusedLoginsStep" } },
            { "Check for Password Aging", new string[] { "PasswordAgingStep" } },
            { "Check if remote-access is enabled or disabled", new string[] { "RemoteAccessDisabledStep" } },
            { "Check if Barrier Codes are set to maximum length", new string[] { "BarrierCodeMaxLengthStep" } },
            { "Check remote access COR settings", new string[] { "SetCorStepAuthCode", "SetCorStepAC", "SetCorStepRA" } },
            { "Check Barrier Code COS settings", new string[] { "SetCosStep" } },
            { "Check Barrier Code Ageing", new string[] { "BarrierCodeAgeingStep" } },
            { "Check restrictions on user access", new string[] { "RestrictedUserAccessStep" } },
            { "Check if Remote Access Dial Tone is suppressed", new string[] { "RemoteDialAccessToneStep" } },
            { "Check if Remote Access Authorization Codes are configured", new string[] { "AuthorizationCodesStep" } },
            { "Check if a VDN is configured to route calls", new string[] { "UseVDNsStep" } },
            { "Check if long distance calling is restricted in AAR Analysis", new string[] { "AARAnalysisLimitAreaCallingStep" } },
            { "Check if long distance calling is restricted in ARS Analysis", new string[] { "ARSAnalysisLimitAreaCallingStep" } },
            { "Check if Digit Conversion is administered for AAR Analysis", new string[] { "AARDigtConveresionLimitAreaCallingStep" } },
            { "Check if Digit Conversion is administered for ARS Analysis", new string[] { "ARSDigtConveresionLimitAreaCallingStep" } },
            { "Check Toll restrictions", new string[] { "TollAnalysisDigtConveresionLimitAreaCallingStep" } },
            { "Check ARS settings for limited area calling", new string[] { "ARSFRLsLimitAreaCallingStep" } },
            { "Check AAR settings for limited area calling", new string[] { "AARFRLsLimitAreaCallingStep" } },
            { "Check for individual and group controlled restrictions", new string[] { "IndividualGroupRestrictionsStep" } },
            { "Check for Terminal Translation Initialization settings", new string[] { "TerminalTranslationInitStep" } },
            { "Check for alt-frl button assignment to attendant consoles", new string[] { "AltFrlButtonInStationAttendantConsoles" } },
            { "Check if FRL is lowest for incoming TIE trunks", new string[] { "IncomingLowestFRLStep" } },
            { "Check COR-COR restrictions for incoming trunks with outgoing/two-way trunks", new string[] { "IncomingCORRestrictionsStep", "IncomingCORRestrictionsTrunkGroups" } },
            { "Check for Tie trunk COR FRL settings", new string[] { "OutgoingHigherFRLStep" } },
            { "Check Dial Access settings for Tie trunks", new string[] { "DialAccessEnabledStep" } },
            { "Check Authorization Code Length and COR settings", new string[] { "AuthCodeLengthStep", "AuthCodeLengthStepCOR" } },
            { "Check CDR Account Code settings", new string[] { "CDRAccountCodeLengthStep" } },
            { "Check if appropriate FRLs are assigned for public network trunks (CO, ISDN, DIOD)", new string[] { "PublicTrunksFRLsStep" } },
            { "Check Prefix Mark settings for Long Distance calls for ARS entries", new string[] { "ARSAnalysisStep" } },
            { "Check COS restrictions", new string[] { "COSRestrictionsStep" } },
            { "Check FRL and calling party restrictions", new string[] { "FRLCallingPartyRestrictionsStep" } },
            { "Check Facility Access Trunk Test settings", new string[] { "CorFacEnabledStep" } },
            { "Check Restriction Override settings in COR", new string[] { "RestrictionOverrideStep" } },
            { "Check if Dial Tone after AAR/ARS is suppressed", new string[] { "SuppressDialToneStep" } },
            { "Check if international calls are blocked", new string[] { "BlockIntlCallsStep" } },
            { "Check Trunk-to-Trunk transfer settings", new string[] { "TrunkToTrunkStep", "TrunkToTrunkStepCOS" } },
            { "Check Station Security code settings", new string[] { "SetSSCStep" } },
            { "Check if FAC is administered for AAR/ARS", new string[] { "FACAdministrationStep" } },
            { "Check Calling Number Verification settings for EC500 security", new string[] { "EC500CallingNumberVerificationStep" } },
            { "Check Station Security Code setting for EC500 security", new string[] { "EC500SSCStep" } },
            { "Check idle appearance settings for EC500 security", new string[] { "EC500FNEStep" } },
            { "Check Automatic Circuit Assurance (ACA) settings", new string[] { "ACAEnabledStepSystemParamFeatures", "ACAEnabledStepTrunkGroup" } },
            { "Check Call Detail Recording settings", new string[] { "CDREnabledStepSystemParam", "CDREnabledStepTrunkGroup" } },
            { "Check Vector Directory Number COR settings", new string[] { "VDNSettingsStep" } },
            { "Check for Vectors with collect digits and route-to", new string[] { "VectorWithCOllectDigitsStep", "VectorWithCOllectDigitsStepSysParam", "VectorWithCollectDigitsStepRouteTo" } },
            { "Check Distinctive Audible Alert on voice recognition ports", new string[] { "AudibleAlertVRPStep" } },
            { "Check Class of Service (COS) of the voice recognition ports", new string[] { "COSVRPStep" } },
            { "Check Class of Restriction (COR) of the voice recognition ports", new string[] { "CORVRPStep" } },
            { "Check Facility Restriction Level (FRL) of the voice recognition ports", new string[] { "FRLVRPStep" } },
            { "Check Class of Service (COS) of the voice messaging ports", new string[] { "COSVMPStep" } },
            { "Check Class of Restriction (COR) of the voice messaging ports", new string[] { "CORVMPStep" } },
            { "Check Facility Restriction Level (FRL) of the voice messaging ports", new string[] { "FRLVMPStep" } },
            { "Check Server Observing settings", new string[] { "ServerObservingStep" } },
            { "Check for Busy Verification / indicator", new string[] { "BusyVerificationStep" } },
            { "Check for Audix recording", new string[] { "AudixRecordingStep" } },
            { "Check for Bridge call appearance", new string[] { "BridgeCallAppearanceStep" } },
            { "Check for Automatic Exclusion", new string[] { "AutomaticExclusionStep" } },
            { "Check Intercom settings", new string[] { "IntercomSettingStep" } },
        };

        /// <summary>
        /// Field initializers have already built every table object before this body runs, so the
        /// constructor only attaches each one to Tables and defines its columns. A table field that
        /// is never passed to Add here stays outside Tables, so a lookup by its name through the
        /// Tables indexer yields null and its rows do not travel with the DataSet.
        /// </summary>
        public SATReportDataSet()
        {
            // WriteXml and ReadXml use the DataSet name as the root element. The follow-up
            // constructor runs after this one and overwrites the name, so a follow-up instance
            // ends up named SATReportFollowupDataset.
            DataSetName = "SATReportDataSet";
            // The five summary tables come first. None of them is named in the step map, so
            // GetTableDataForStep never yields them and callers reach them only through their
            // fields. The column order Topic, Step, Success is the order AddStepRunStateRow fills.
            Add(StepRunState, "Topic", "Step", "Success");
            // ExecutiveSummary and AuditActions have the same two-column shape but stay separate
            // tables. Both row-adding methods fill Subject first and Particulars second, by
            // position.
            Add(ExecutiveSummary, "Subject", "Particulars");
            Add(AuditActions, "Subject", "Particulars");
            // Three text columns; AddSATBasicReportTableRow passes topic, recommendation and
            // assessment in this order. Reordering the names here without reordering that method's
            // arguments would put each value under the wrong heading, with no error.
            Add(SATBasicReportTable, "Topic", "Recommendation", "Assessment");
            // CountryCode is a text column like the rest. A numeric code passed in is stored as
            // its string, so 44 becomes "44" and sorts as text, putting "100" before "44".
            Add(FrequentTollFraudDestinations, "DialedString", "CountryCode", "Country");
            // From here to the end of the constructor each table is a step table named in the step
            // map. The map matches the name string passed to each table's constructor in the field
            // list, such as "UnusedLoginsStep", not the field name.
            Add(UnusedLoginsStep, "LoginName", "LastLogin");
            // PasswordExpiringDays is text, so day counts compare as strings when sorted or
            // filtered: "100" comes before "7".
            Add(PasswordAgingStep, "LoginName", "PasswordExpiringDays");
            // A single-column table holds one value per row. Its row-adding method passes exactly
            // one value; passing more values than there are columns makes Rows.Add throw an
            // ArgumentException.
            Add(RemoteAccessDisabledStep, "RemoteAccessStatus");
            Add(BarrierCodeMaxLengthStep, "BarrierCodeLength");
            // These three tables make up the map entry for "Check remote access COR settings".
            // TablesOf yields them in the map's order (SetCorStepAuthCode, then SetCorStepAC, then
            // SetCorStepRA), not in the order they are added here.
            Add(SetCorStepAuthCode, "AuthorizationCodeRequired");
            // AuthCode, COR, FRL is the order AddSetCorStepACRow fills. SetCorStepRA on the next
            // line keeps COR and FRL in the same positions but starts with BarrierCode.
            Add(SetCorStepAC, "AuthCode", "COR", "FRL");
            Add(SetCorStepRA, "BarrierCode", "COR", "FRL");
            Add(SetCosStep, "BarrierCode", "COS", "ConsolePermissions");
            // The expiry date is split into three text columns rather than one date column. Values
            // are stored as given, and nothing here joins the parts or checks them as a date.
            Add(BarrierCodeAgeingStep, "BarrierCode", "ExpirationMonth", "ExpirationDay", "ExpirationYear");
            Add(RestrictedUserAccessStep, "BarrierCode", "NoOfCalls");
            Add(RemoteDialAccessToneStep, "RemoteAccessDialTone");
            Add(AuthorizationCodesStep, "AuthorizationCodeRequired");
            Add(UseVDNsStep, "RemoteAccessExtension");
            // Six columns, with FRL before COR. Other tables such as SetCorStepAC put COR before
            // FRL, so each row-adding method must follow the order of its own table.
            Add(AARAnalysisLimitAreaCallingStep, "DialedString", "CallType", "RoutePattern", "FRL", "COR", "TrunkFRL");
            // The ARS table has the AAR layout above plus Location in third place. Every value
            // after callType therefore lands one column further right than in the AAR table.
            Add(ARSAnalysisLimitAreaCallingStep, "DialedString", "CallType", "Location", "RoutePattern", "FRL", "COR", "TrunkFRL");
            Add(AARDigtConveresionLimitAreaCallingStep, "DialedString", "CallType", "RoutePattern");
            Add(ARSDigtConveresionLimitAreaCallingStep, "DialedString", "CallType", "RoutePattern");
            // Six text columns for the toll step. TollDialedString, RCL, TollList and CDRFEAC
            // follow the DialedString and CallType pair that opens most of the dialing-plan
            // tables.
            Add(TollAnalysisDigtConveresionLimitAreaCallingStep, "DialedString", "CallType", "TollDialedString", "RCL", "TollList", "CDRFEAC");
            Add(ARSFRLsLimitAreaCallingStep, "DialedString", "CallType", "RoutePattern", "FRL");
            Add(AARFRLsLimitAreaCallingStep, "DialedString", "CallType", "RoutePattern", "FRL");
            // AttendantConsole leads this table and the alt-frl table two lines down, which belong
            // to different steps in the map.
            Add(IndividualGroupRestrictionsStep, "AttendantConsole", "COR", "GroupControlledRestriction");
            // Field and Value make a generic two-column name/value layout; SetSSCStep uses the
            // same pair.
            Add(TerminalTranslationInitStep, "Field", "Value");
            Add(AltFrlButtonInStationAttendantConsoles, "AttendantConsole", "AttendantExtension");
            // IncomingLowestFRLStep and OutgoingHigherFRLStep have identical columns but separate
            // names. Each step's map entry therefore resolves to its own rows.
            Add(IncomingLowestFRLStep, "GroupNumber", "GroupType", "Direction", "COR", "FRL");
            // This is the only spec with a suffix in this constructor. "IncomingCOR:int" splits
            // into two parts, so Add makes IncomingCOR an int column; the other two columns stay
            // text. Values put in it are converted to int when stored.
            Add(IncomingCORRestrictionsStep, "IncomingCOR:int", "OutgoingCOR", "PermissionValue");
            // This is the second table of the COR-COR step, so GetTableDataForStep yields it right
            // after IncomingCORRestrictionsStep, as listed in the map.
            Add(IncomingCORRestrictionsTrunkGroups, "TrunkGroups");
            Add(OutgoingHigherFRLStep, "GroupNumber", "GroupType", "Direction", "COR", "FRL");
            Add(DialAccessEnabledStep, "GroupNumber", "GroupName", "COR", "Extension");
            // AuthCodeLengthStep and AuthCodeLengthStepCOR together form one step's entry, in that
            // order.
            Add(AuthCodeLengthStep, "AuthCodeLength");
            Add(AuthCodeLengthStepCOR, "AuthCode", "COR", "FRL");
            Add(CDRAccountCodeLengthStep, "CDRAccountCodeLength", "ForceEntryOfAccountCode");
            Add(PublicTrunksFRLsStep, "GroupNumber", "GroupType", "COR", "FRL");
            Add(ARSAnalysisStep, "DialedString", "CallType", "RoutePattern");
            // COSRestrictionsStep, COSVRPStep and COSVMPStep share these five columns in the same
            // order, so their row-adding methods take the same five values in the same positions.
            Add(COSRestrictionsStep, "COS", "RestrictCallFwdOffNet", "ExtendedForwardingAll", "ExtendedForwardingBDA", "CallForwardingEnhanced");
            Add(FRLCallingPartyRestrictionsStep, "COR", "FRL", "CallingPartyRestrictions");
            Add(CorFacEnabledStep, "COR", "FacilityAccessTrunkTest");
            Add(RestrictionOverrideStep, "COR", "Description", "RestrictionOverride");
            Add(SuppressDialToneStep, "AARARSDialToneRequired");
            Add(BlockIntlCallsStep, "DialedString", "CallType", "RoutePattern");
            // The trunk-to-trunk step yields this single-value table first, then
            // TrunkToTrunkStepCOS.
            Add(TrunkToTrunkStep, "TrunkToTrunkTransfer");
            Add(TrunkToTrunkStepCOS, "COS", "TrkToTrkTransferOverride");
            Add(SetSSCStep, "Field", "Value");
            Add(FACAdministrationStep, "FeatureAccessCode", "AccessCode");
            Add(EC500CallingNumberVerificationStep, "ConfigurationSet", "Description", "CallingNumberVerification");
            Add(EC500SSCStep, "StationSecurityCode");
            Add(EC500FNEStep, "Set", "IdleAppearanceSelect");
            // The two ACA tables split one step's records into a system-parameter table and a
            // per-trunk-group table, yielded in that order.
            Add(ACAEnabledStepSystemParamFeatures, "AutomaticCircuitAssuranceEnabled");
            Add(ACAEnabledStepTrunkGroup, "GroupNumber", "GroupType", "ACAAssignment");
            // Four text columns; AddCDREnabledStepSystemParamRow passes its four arguments in this
            // exact order.
            Add(CDREnabledStepSystemParam, "RecordOutgoingCallsOnly", "OutgTrkCallSplitting", "OutgAttdCallRecord", "IncTrkCallSplitting");
            Add(CDREnabledStepTrunkGroup, "GroupNumber", "GroupType", "CDRReports");
            Add(VDNSettingsStep, "Extension", "Name", "COR", "FRL", "CallingPartyRestrictions", "FacilityAccessTrunkTest");
            // These three tables are named with the spellings "COllect" and "Collect" as they
            // stand. The map entry repeats each spelling, so the names here, the field name
            // strings and the map must stay identical.
            Add(VectorWithCOllectDigitsStep, "CollectAndRouteTo", "CollectOnly", "RouteToOnly");
            Add(VectorWithCOllectDigitsStepSysParam, "VectoringBasic", "VectoringPrompting");
            // StepNumber is text, so a vector step 10 sorts before step 2.
            Add(VectorWithCollectDigitsStepRouteTo, "Vector", "StepNumber", "Destination");
            Add(AudibleAlertVRPStep, "Extension", "Type", "DistinctiveAudibleAlert");
            Add(COSVRPStep, "COS", "RestrictCallFwdOffNet", "ExtendedForwardingAll", "ExtendedForwardingBDA", "CallForwardingEnhanced");
            // CORVRPStep and CORVMPStep both end with COR, ImmediateCORs, StepRestriction but
            // start with different identifying columns: Extension and Type here, MessageCentre and
            // VoiceMailNumber there.
            Add(CORVRPStep, "Extension", "Type", "COR", "ImmediateCORs", "StepRestriction");
            Add(FRLVRPStep, "Extension", "Type", "COR", "FRL");
            Add(COSVMPStep, "COS", "RestrictCallFwdOffNet", "ExtendedForwardingAll", "ExtendedForwardingBDA", "CallForwardingEnhanced");
            Add(CORVMPStep, "MessageCentre", "VoiceMailNumber", "COR", "ImmediateCORs", "StepRestriction");
            Add(FRLVMPStep, "MessageCentre", "VoiceMailNumber", "COR", "FRL");
            Add(ServerObservingStep, "Station", "COR", "ServiceObserved");
            Add(BusyVerificationStep, "Extension", "ButtonAssignment", "TAC");
            Add(AudixRecordingStep, "Extension", "ButtonAssignment");
            Add(BridgeCallAppearanceStep, "Extension", "ButtonAssignment", "ButtonExtension");
            // AutomaticExclusionStep has a single Extension column, so each row records one
            // extension.
            Add(AutomaticExclusionStep, "Extension");
            // This is the last step table. A new step needs a field, an Add call here, a
            // row-adding method in its table class, a map entry and a ChangesMade twin in the
            // follow-up class.
            Add(IntercomSettingStep, "GroupNumber", "Extension");
        }

        /// <summary>
        /// Adds a table of text columns ("Name:int" a number column).
        /// </summary>
        protected void Add(DataTable table, params string[] columns)
        {
            // Tables.Add throws a DuplicateNameException if a table of the same name is already in
            // the set, so the name strings must be unique across both constructors. It also throws
            // if the table already belongs to another DataSet.
            Tables.Add(table);
            // Columns are appended in the given order, and this is the order Rows.Add fills by
            // position. An empty list leaves the table with no columns.
            foreach (string column in columns)
            {
                // A plain name splits into one part, and "IncomingCOR:int" splits into
                // ["IncomingCOR", "int"]. Only the part count is tested, so any text after the
                // colon, not just int, makes an int column. Anything after a second colon is
                // dropped along with the suffix.
                string[] spec = column.Split(':');
                // Columns.Add throws a DuplicateNameException if one table is given the same
                // column name twice.
                table.Columns.Add(spec[0], spec.Length > 1 ? typeof(int) : typeof(string));
            }
        }

        /// <summary>
        /// The record tables of the step (none for a step SAT.xml does not name).
        /// </summary>
        public IEnumerable<DataTable> GetTableDataForStep(string topic, string step)
        {
            // The step text must match a map key exactly, including case and punctuation, because
            // the dictionary uses the default string comparer. For example, "Check CDR Account
            // Code settings" yields only the CDRAccountCodeLengthStep table, and an unknown step
            // yields an empty sequence rather than null.
            return TablesOf(step, string.Empty);
        }

        /// <summary>
        /// This is an iterator, so nothing is looked up until the result is enumerated, and each
        /// enumeration repeats the lookup. A caller that enumerates twice gets the same tables
        /// twice.
        /// </summary>
        protected IEnumerable<DataTable> TablesOf(string step, string suffix)
        {
            string[] names;
            // A null step makes TryGetValue throw an ArgumentNullException, and because of
            // deferred execution that happens at enumeration, not at the call.
            if (STEP_TABLES.TryGetValue(step, out names))
            {
                foreach (string name in names)
                {
                    // The name is the map entry plus the suffix; for example "SetCosStep" +
                    // "ChangesMade" gives "SetCosStepChangesMade". If no table of that name is in
                    // Tables, the indexer returns null and that null is yielded rather than
                    // skipped.
                    yield return Tables[name + suffix];
                }
            }
        }

        #region Tables

        /// <summary>
        /// Each string passed here becomes the table's TableName, which is what Add registers and
        /// what the step map and the Tables indexer match. Because the fields are readonly, the
        /// table objects cannot be swapped, though their rows and columns can still change.
        /// </summary>
        public readonly StepRunStateDataTable StepRunState = new StepRunStateDataTable("StepRunState");
        public readonly ExecutiveSummaryDataTable ExecutiveSummary = new ExecutiveSummaryDataTable("ExecutiveSummary");
        public readonly AuditActionsDataTable AuditActions = new AuditActionsDataTable("AuditActions");
        public readonly SATBasicReportTableDataTable SATBasicReportTable = new SATBasicReportTableDataTable("SATBasicReportTable");
        public readonly FrequentTollFraudDestinationsDataTable FrequentTollFraudDestinations = new FrequentTollFraudDestinationsDataTable("FrequentTollFraudDestinations");
        /// <summary>
        /// This is the first step table. Its name string equals the only table name in the map
        /// entry for unused logins.
        /// </summary>
        public readonly UnusedLoginsStepDataTable UnusedLoginsStep = new UnusedLoginsStepDataTable("UnusedLoginsStep");
        public readonly PasswordAgingStepDataTable PasswordAgingStep = new PasswordAgingStepDataTable("PasswordAgingStep");
        public readonly RemoteAccessDisabledStepDataTable RemoteAccessDisabledStep = new RemoteAccessDisabledStepDataTable("RemoteAccessDisabledStep");
        public readonly BarrierCodeMaxLengthStepDataTable BarrierCodeMaxLengthStep = new BarrierCodeMaxLengthStepDataTable("BarrierCodeMaxLengthStep");
        /// <summary>
        /// These three fields back the three-table COR settings step. Their name strings must stay
        /// equal to the names listed in that map entry.
        /// </summary>
        public readonly SetCorStepAuthCodeDataTable SetCorStepAuthCode = new SetCorStepAuthCodeDataTable("SetCorStepAuthCode");
        public readonly SetCorStepACDataTable SetCorStepAC = new SetCorStepACDataTable("SetCorStepAC");
        public readonly SetCorStepRADataTable SetCorStepRA = new SetCorStepRADataTable("SetCorStepRA");
        public readonly SetCosStepDataTable SetCosStep = new SetCosStepDataTable("SetCosStep");
        public readonly BarrierCodeAgeingStepDataTable BarrierCodeAgeingStep = new BarrierCodeAgeingStepDataTable("BarrierCodeAgeingStep");
        public readonly RestrictedUserAccessStepDataTable RestrictedUserAccessStep = new RestrictedUserAccessStepDataTable("RestrictedUserAccessStep");
        public readonly RemoteDialAccessToneStepDataTable RemoteDialAccessToneStep = new RemoteDialAccessToneStepDataTable("RemoteDialAccessToneStep");
        public readonly AuthorizationCodesStepDataTable AuthorizationCodesStep = new AuthorizationCodesStepDataTable("AuthorizationCodesStep");
        public readonly UseVDNsStepDataTable UseVDNsStep = new UseVDNsStepDataTable("UseVDNsStep");
        public readonly AARAnalysisLimitAreaCallingStepDataTable AARAnalysisLimitAreaCallingStep = new AARAnalysisLimitAreaCallingStepDataTable("AARAnalysisLimitAreaCallingStep");
        public readonly ARSAnalysisLimitAreaCallingStepDataTable ARSAnalysisLimitAreaCallingStep = new ARSAnalysisLimitAreaCallingStepDataTable("ARSAnalysisLimitAreaCallingStep");
        public readonly AARDigtConveresionLimitAreaCallingStepDataTable AARDigtConveresionLimitAreaCallingStep = new AARDigtConveresionLimitAreaCallingStepDataTable("AARDigtConveresionLimitAreaCallingStep");
        public readonly ARSDigtConveresionLimitAreaCallingStepDataTable ARSDigtConveresionLimitAreaCallingStep = new ARSDigtConveresionLimitAreaCallingStepDataTable("ARSDigtConveresionLimitAreaCallingStep");
        public readonly TollAnalysisDigtConveresionLimitAreaCallingStepDataTable TollAnalysisDigtConveresionLimitAreaCallingStep = new TollAnalysisDigtConveresionLimitAreaCallingStepDataTable("TollAnalysisDigtConveresionLimitAreaCallingStep");
        public readonly ARSFRLsLimitAreaCallingStepDataTable ARSFRLsLimitAreaCallingStep = new ARSFRLsLimitAreaCallingStepDataTable("ARSFRLsLimitAreaCallingStep");
        public readonly AARFRLsLimitAreaCallingStepDataTable AARFRLsLimitAreaCallingStep = new AARFRLsLimitAreaCallingStepDataTable("AARFRLsLimitAreaCallingStep");
        public readonly IndividualGroupRestrictionsStepDataTable IndividualGroupRestrictionsStep = new IndividualGroupRestrictionsStepDataTable("IndividualGroupRestrictionsStep");
        public readonly TerminalTranslationInitStepDataTable TerminalTranslationInitStep = new TerminalTranslationInitStepDataTable("TerminalTranslationInitStep");
        public readonly AltFrlButtonInStationAttendantConsolesDataTable AltFrlButtonInStationAttendantConsoles = new AltFrlButtonInStationAttendantConsolesDataTable("AltFrlButtonInStationAttendantConsoles");
        public readonly IncomingLowestFRLStepDataTable IncomingLowestFRLStep = new IncomingLowestFRLStepDataTable("IncomingLowestFRLStep");
        /// <summary>
        /// IncomingCORRestrictionsStep and IncomingCORRestrictionsTrunkGroups are both yielded for
        /// the COR-COR step, in the order the map lists them.
        /// </summary>
        public readonly IncomingCORRestrictionsStepDataTable IncomingCORRestrictionsStep = new IncomingCORRestrictionsStepDataTable("IncomingCORRestrictionsStep");
        public readonly IncomingCORRestrictionsTrunkGroupsDataTable IncomingCORRestrictionsTrunkGroups = new IncomingCORRestrictionsTrunkGroupsDataTable("IncomingCORRestrictionsTrunkGroups");
        public readonly OutgoingHigherFRLStepDataTable OutgoingHigherFRLStep = new OutgoingHigherFRLStepDataTable("OutgoingHigherFRLStep");
        public readonly DialAccessEnabledStepDataTable DialAccessEnabledStep = new DialAccessEnabledStepDataTable("DialAccessEnabledStep");
        public readonly AuthCodeLengthStepDataTable AuthCodeLengthStep = new AuthCodeLengthStepDataTable("AuthCodeLengthStep");
        public readonly AuthCodeLengthStepCORDataTable AuthCodeLengthStepCOR = new AuthCodeLengthStepCORDataTable("AuthCodeLengthStepCOR");
        public readonly CDRAccountCodeLengthStepDataTable CDRAccountCodeLengthStep = new CDRAccountCodeLengthStepDataTable("CDRAccountCodeLengthStep");
        public readonly PublicTrunksFRLsStepDataTable PublicTrunksFRLsStep = new PublicTrunksFRLsStepDataTable("PublicTrunksFRLsStep");
        public readonly ARSAnalysisStepDataTable ARSAnalysisStep = new ARSAnalysisStepDataTable("ARSAnalysisStep");
        public readonly COSRestrictionsStepDataTable COSRestrictionsStep = new COSRestrictionsStepDataTable("COSRestrictionsStep");
        public readonly FRLCallingPartyRestrictionsStepDataTable FRLCallingPartyRestrictionsStep = new FRLCallingPartyRestrictionsStepDataTable("FRLCallingPartyRestrictionsStep");
        public readonly CorFacEnabledStepDataTable CorFacEnabledStep = new CorFacEnabledStepDataTable("CorFacEnabledStep");
        public readonly RestrictionOverrideStepDataTable RestrictionOverrideStep = new RestrictionOverrideStepDataTable("RestrictionOverrideStep");
        public readonly SuppressDialToneStepDataTable SuppressDialToneStep = new SuppressDialToneStepDataTable("SuppressDialToneStep");
        public readonly BlockIntlCallsStepDataTable BlockIntlCallsStep = new BlockIntlCallsStepDataTable("BlockIntlCallsStep");
        public readonly TrunkToTrunkStepDataTable TrunkToTrunkStep = new TrunkToTrunkStepDataTable("TrunkToTrunkStep");
        public readonly TrunkToTrunkStepCOSDataTable TrunkToTrunkStepCOS = new TrunkToTrunkStepCOSDataTable("TrunkToTrunkStepCOS");
        public readonly SetSSCStepDataTable SetSSCStep = new SetSSCStepDataTable("SetSSCStep");
        public readonly FACAdministrationStepDataTable FACAdministrationStep = new FACAdministrationStepDataTable("FACAdministrationStep");
        public readonly EC500CallingNumberVerificationStepDataTable EC500CallingNumberVerificationStep = new EC500CallingNumberVerificationStepDataTable("EC500CallingNumberVerificationStep");
        public readonly EC500SSCStepDataTable EC500SSCStep = new EC500SSCStepDataTable("EC500SSCStep");
        public readonly EC500FNEStepDataTable EC500FNEStep = new EC500FNEStepDataTable("EC500FNEStep");
        public readonly ACAEnabledStepSystemParamFeaturesDataTable ACAEnabledStepSystemParamFeatures = new ACAEnabledStepSystemParamFeaturesDataTable("ACAEnabledStepSystemParamFeatures");
        public readonly ACAEnabledStepTrunkGroupDataTable ACAEnabledStepTrunkGroup = new ACAEnabledStepTrunkGroupDataTable("ACAEnabledStepTrunkGroup");
        public readonly CDREnabledStepSystemParamDataTable CDREnabledStepSystemParam = new CDREnabledStepSystemParamDataTable("CDREnabledStepSystemParam");
        public readonly CDREnabledStepTrunkGroupDataTable CDREnabledStepTrunkGroup = new CDREnabledStepTrunkGroupDataTable("CDREnabledStepTrunkGroup");
        public readonly VDNSettingsStepDataTable VDNSettingsStep = new VDNSettingsStepDataTable("VDNSettingsStep");
        /// <summary>
        /// The first two names here use "COllect" and the third "Collect"; the map uses the same
        /// spellings.
        /// </summary>
        public readonly VectorWithCOllectDigitsStepDataTable VectorWithCOllectDigitsStep = new VectorWithCOllectDigitsStepDataTable("VectorWithCOllectDigitsStep");
        public readonly VectorWithCOllectDigitsStepSysParamDataTable VectorWithCOllectDigitsStepSysParam = new VectorWithCOllectDigitsStepSysParamDataTable("VectorWithCOllectDigitsStepSysParam");
        public readonly VectorWithCollectDigitsStepRouteToDataTable VectorWithCollectDigitsStepRouteTo = new VectorWithCollectDigitsStepRouteToDataTable("VectorWithCollectDigitsStepRouteTo");
        public readonly AudibleAlertVRPStepDataTable AudibleAlertVRPStep = new AudibleAlertVRPStepDataTable("AudibleAlertVRPStep");
        public readonly COSVRPStepDataTable COSVRPStep = new COSVRPStepDataTable("COSVRPStep");
        public readonly CORVRPStepDataTable CORVRPStep = new CORVRPStepDataTable("CORVRPStep");
        public readonly FRLVRPStepDataTable FRLVRPStep = new FRLVRPStepDataTable("FRLVRPStep");
        public readonly COSVMPStepDataTable COSVMPStep = new COSVMPStepDataTable("COSVMPStep");
        public readonly CORVMPStepDataTable CORVMPStep = new CORVMPStepDataTable("CORVMPStep");
        public readonly FRLVMPStepDataTable FRLVMPStep = new FRLVMPStepDataTable("FRLVMPStep");
        public readonly ServerObservingStepDataTable ServerObservingStep = new ServerObservingStepDataTable("ServerObservingStep");
        public readonly BusyVerificationStepDataTable BusyVerificationStep = new BusyVerificationStepDataTable("BusyVerificationStep");
        public readonly AudixRecordingStepDataTable AudixRecordingStep = new AudixRecordingStepDataTable("AudixRecordingStep");
        public readonly BridgeCallAppearanceStepDataTable BridgeCallAppearanceStep = new BridgeCallAppearanceStepDataTable("BridgeCallAppearanceStep");
        public readonly AutomaticExclusionStepDataTable AutomaticExclusionStep = new AutomaticExclusionStepDataTable("AutomaticExclusionStep");
        /// <summary>
        /// This is the last field and the last step table in both the map and the constructor.
        /// </summary>
        public readonly IntercomSettingStepDataTable IntercomSettingStep = new IntercomSettingStepDataTable("IntercomSettingStep");

        /// <summary>
        /// Each nested table class passes its name to the SATTable base, types that base with the
        /// row class it names, and adds one method that builds a row from positional values. The
        /// parameters are object, so a value's type is only met when it is stored in a column.
        /// </summary>
        public class StepRunStateDataTable : SATTable<StepRunStateRow>
        {
            public StepRunStateDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// Values land by position: topic in Topic, step in Step, success in Success. Success
            /// is a text column, so a bool true passed here is stored as the string "True".
            /// </summary>
            public void AddStepRunStateRow(object topic, object step, object success) { Rows.Add(topic, step, success); }
        }

        /// <summary>
        /// ExecutiveSummary types its base with plain DataRow, whereas AuditActions, with the same
        /// two columns, names AuditActionsRow. Only the latter has a row class with Subject and
        /// Particulars getters.
        /// </summary>
        public class ExecutiveSummaryDataTable : SATTable<DataRow>
        {
            public ExecutiveSummaryDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// subject fills Subject and particulars fills Particulars. Each call adds one row, and
            /// nothing checks for duplicate subjects.
            /// </summary>
            public void AddExecutiveSummaryRow(object subject, object particulars) { Rows.Add(subject, particulars); }
        }

        public class AuditActionsDataTable : SATTable<AuditActionsRow>
        {
            public AuditActionsDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// These are the same two positions as the executive summary. AuditActionsRow reads
            /// them back by the names Subject and Particulars, so both the names and this order
            /// must stay as the constructor defines them.
            /// </summary>
            public void AddAuditActionsRow(object subject, object particulars) { Rows.Add(subject, particulars); }
        }

        public class SATBasicReportTableDataTable : SATTable<DataRow>
        {
            public SATBasicReportTableDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// The values follow Topic, Recommendation, Assessment. Swapping these parameters
            /// without swapping the column names would store each recommendation under Assessment,
            /// with no error.
            /// </summary>
            public void AddSATBasicReportTableRow(object topic, object recommendation, object assessment) { Rows.Add(topic, recommendation, assessment); }
        }

        public class FrequentTollFraudDestinationsDataTable : SATTable<DataRow>
        {
            public FrequentTollFraudDestinationsDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// dialedString, countryCode and country fill the three text columns in order. A
            /// numeric country code is stored in its text form.
            /// </summary>
            public void AddFrequentTollFraudDestinationsRow(object dialedString, object countryCode, object country) { Rows.Add(dialedString, countryCode, country); }
        }

        public class UnusedLoginsStepDataTable : SATTable<DataRow>
        {
            public UnusedLoginsStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// loginName fills LoginName and lastLogin fills LastLogin. LastLogin is text, so any
            /// date passed in is stored as a string and no longer compares as a date.
            /// </summary>
            public void AddUnusedLoginsStepRow(object loginName, object lastLogin) { Rows.Add(loginName, lastLogin); }
        }

        public class PasswordAgingStepDataTable : SATTable<DataRow>
        {
            public PasswordAgingStepDataTable(string tableName) : base(tableName) { }
            public void AddPasswordAgingStepRow(object loginName, object passwordExpiringDays) { Rows.Add(loginName, passwordExpiringDays); }
        }

        public class RemoteAccessDisabledStepDataTable : SATTable<DataRow>
        {
            public RemoteAccessDisabledStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// There is one parameter for the one column. Storing another field per row needs both
            /// a column in the constructor and a parameter here, in matching positions.
            /// </summary>
            public void AddRemoteAccessDisabledStepRow(object remoteAccessStatus) { Rows.Add(remoteAccessStatus); }
        }

        public class BarrierCodeMaxLengthStepDataTable : SATTable<DataRow>
        {
            public BarrierCodeMaxLengthStepDataTable(string tableName) : base(tableName) { }
            public void AddBarrierCodeMaxLengthStepRow(object barrierCodeLength) { Rows.Add(barrierCodeLength); }
        }

        public class SetCorStepAuthCodeDataTable : SATTable<DataRow>
        {
            public SetCorStepAuthCodeDataTable(string tableName) : base(tableName) { }
            public void AddSetCorStepAuthCodeRow(object authorizationCodeRequired) { Rows.Add(authorizationCodeRequired); }
        }

        public class SetCorStepACDataTable : SATTable<DataRow>
        {
            public SetCorStepACDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// authCode, cOR and fRL fill AuthCode, COR and FRL. SetCorStepRA below keeps COR and
            /// FRL in the same positions but starts with barrierCode instead.
            /// </summary>
            public void AddSetCorStepACRow(object authCode, object cOR, object fRL) { Rows.Add(authCode, cOR, fRL); }
        }

        public class SetCorStepRADataTable : SATTable<DataRow>
        {
            public SetCorStepRADataTable(string tableName) : base(tableName) { }
            public void AddSetCorStepRARow(object barrierCode, object cOR, object fRL) { Rows.Add(barrierCode, cOR, fRL); }
        }

        public class SetCosStepDataTable : SATTable<DataRow>
        {
            public SetCosStepDataTable(string tableName) : base(tableName) { }
            public void AddSetCosStepRow(object barrierCode, object cOS, object consolePermissions) { Rows.Add(barrierCode, cOS, consolePermissions); }
        }

        public class BarrierCodeAgeingStepDataTable : SATTable<DataRow>
        {
            public BarrierCodeAgeingStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// barrierCode comes first, then the month, day and year of expiry in that order,
            /// matching the constructor.
            /// </summary>
            public void AddBarrierCodeAgeingStepRow(object barrierCode, object expirationMonth, object expirationDay, object expirationYear) { Rows.Add(barrierCode, expirationMonth, expirationDay, expirationYear); }
        }

        public class RestrictedUserAccessStepDataTable : SATTable<DataRow>
        {
            public RestrictedUserAccessStepDataTable(string tableName) : base(tableName) { }
            public void AddRestrictedUserAccessStepRow(object barrierCode, object noOfCalls) { Rows.Add(barrierCode, noOfCalls); }
        }

        public class RemoteDialAccessToneStepDataTable : SATTable<DataRow>
        {
            public RemoteDialAccessToneStepDataTable(string tableName) : base(tableName) { }
            public void AddRemoteDialAccessToneStepRow(object remoteAccessDialTone) { Rows.Add(remoteAccessDialTone); }
        }

        public class AuthorizationCodesStepDataTable : SATTable<DataRow>
        {
            public AuthorizationCodesStepDataTable(string tableName) : base(tableName) { }
            public void AddAuthorizationCodesStepRow(object authorizationCodeRequired) { Rows.Add(authorizationCodeRequired); }
        }

        public class UseVDNsStepDataTable : SATTable<DataRow>
        {
            public UseVDNsStepDataTable(string tableName) : base(tableName) { }
            public void AddUseVDNsStepRow(object remoteAccessExtension) { Rows.Add(remoteAccessExtension); }
        }

        public class AARAnalysisLimitAreaCallingStepDataTable : SATTable<DataRow>
        {
            public AARAnalysisLimitAreaCallingStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// Six values for six columns. fRL comes before cOR, as in the constructor's FRL, COR
            /// order, and trunkFRL comes last.
            /// </summary>
            public void AddAARAnalysisLimitAreaCallingStepRow(object dialedString, object callType, object routePattern, object fRL, object cOR, object trunkFRL) { Rows.Add(dialedString, callType, routePattern, fRL, cOR, trunkFRL); }
        }

        public class ARSAnalysisLimitAreaCallingStepDataTable : SATTable<DataRow>
        {
            public ARSAnalysisLimitAreaCallingStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// Seven values; location sits third, between callType and routePattern, which is the
            /// only difference from the AAR row above. Callers must pass location even when they
            /// have none, because every later value is placed by position.
            /// </summary>
            public void AddARSAnalysisLimitAreaCallingStepRow(object dialedString, object callType, object location, object routePattern, object fRL, object cOR, object trunkFRL) { Rows.Add(dialedString, callType, location, routePattern, fRL, cOR, trunkFRL); }
        }

        public class AARDigtConveresionLimitAreaCallingStepDataTable : SATTable<DataRow>
        {
            public AARDigtConveresionLimitAreaCallingStepDataTable(string tableName) : base(tableName) { }
            public void AddAARDigtConveresionLimitAreaCallingStepRow(object dialedString, object callType, object routePattern) { Rows.Add(dialedString, callType, routePattern); }
        }

        public class ARSDigtConveresionLimitAreaCallingStepDataTable : SATTable<DataRow>
        {
            public ARSDigtConveresionLimitAreaCallingStepDataTable(string tableName) : base(tableName) { }
            public void AddARSDigtConveresionLimitAreaCallingStepRow(object dialedString, object callType, object routePattern) { Rows.Add(dialedString, callType, routePattern); }
        }

        public class TollAnalysisDigtConveresionLimitAreaCallingStepDataTable : SATTable<DataRow>
        {
            public TollAnalysisDigtConveresionLimitAreaCallingStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// tollDialedString, rCL, tollList and cDRFEAC fill TollDialedString, RCL, TollList and
            /// CDRFEAC, the four columns after DialedString and CallType.
            /// </summary>
            public void AddTollAnalysisDigtConveresionLimitAreaCallingStepRow(object dialedString, object callType, object tollDialedString, object rCL, object tollList, object cDRFEAC) { Rows.Add(dialedString, callType, tollDialedString, rCL, tollList, cDRFEAC); }
        }

        public class ARSFRLsLimitAreaCallingStepDataTable : SATTable<DataRow>
        {
            public ARSFRLsLimitAreaCallingStepDataTable(string tableName) : base(tableName) { }
            public void AddARSFRLsLimitAreaCallingStepRow(object dialedString, object callType, object routePattern, object fRL) { Rows.Add(dialedString, callType, routePattern, fRL); }
        }

        public class AARFRLsLimitAreaCallingStepDataTable : SATTable<DataRow>
        {
            public AARFRLsLimitAreaCallingStepDataTable(string tableName) : base(tableName) { }
            public void AddAARFRLsLimitAreaCallingStepRow(object dialedString, object callType, object routePattern, object fRL) { Rows.Add(dialedString, callType, routePattern, fRL); }
        }

        public class IndividualGroupRestrictionsStepDataTable : SATTable<DataRow>
        {
            public IndividualGroupRestrictionsStepDataTable(string tableName) : base(tableName) { }
            public void AddIndividualGroupRestrictionsStepRow(object attendantConsole, object cOR, object groupControlledRestriction) { Rows.Add(attendantConsole, cOR, groupControlledRestriction); }
        }

        public class TerminalTranslationInitStepDataTable : SATTable<DataRow>
        {
            public TerminalTranslationInitStepDataTable(string tableName) : base(tableName) { }
            public void AddTerminalTranslationInitStepRow(object field, object value) { Rows.Add(field, value); }
        }

        public class AltFrlButtonInStationAttendantConsolesDataTable : SATTable<DataRow>
        {
            public AltFrlButtonInStationAttendantConsolesDataTable(string tableName) : base(tableName) { }
            public void AddAltFrlButtonInStationAttendantConsolesRow(object attendantConsole, object attendantExtension) { Rows.Add(attendantConsole, attendantExtension); }
        }

        public class IncomingLowestFRLStepDataTable : SATTable<DataRow>
        {
            public IncomingLowestFRLStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// groupNumber, groupType, direction, cOR and fRL fill five text columns.
            /// OutgoingHigherFRLStep's method takes the same five in the same order.
            /// </summary>
            public void AddIncomingLowestFRLStepRow(object groupNumber, object groupType, object direction, object cOR, object fRL) { Rows.Add(groupNumber, groupType, direction, cOR, fRL); }
        }

        /// <summary>
        /// The base is typed with IncomingCORRestrictionsStepRow, whose IncomingCOR getter reads
        /// the int column that the constructor defines with "IncomingCOR:int".
        /// </summary>
        public class IncomingCORRestrictionsStepDataTable : SATTable<IncomingCORRestrictionsStepRow>
        {
            public IncomingCORRestrictionsStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// incomingCOR goes into the int column, so 3 or "3" is stored as 3. Text that does not
            /// convert to an int makes Rows.Add throw an ArgumentException, and no row is added.
            /// </summary>
            public void AddIncomingCORRestrictionsStepRow(object incomingCOR, object outgoingCOR, object permissionValue) { Rows.Add(incomingCOR, outgoingCOR, permissionValue); }
        }

        public class IncomingCORRestrictionsTrunkGroupsDataTable : SATTable<DataRow>
        {
            public IncomingCORRestrictionsTrunkGroupsDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// Each row holds one TrunkGroups value. This table is the second of its step's tables,
            /// so report code reading the step's tables meets it after the COR pairs.
            /// </summary>
            public void AddIncomingCORRestrictionsTrunkGroupsRow(object trunkGroups) { Rows.Add(trunkGroups); }
        }

        public class OutgoingHigherFRLStepDataTable : SATTable<DataRow>
        {
            public OutgoingHigherFRLStepDataTable(string tableName) : base(tableName) { }
            public void AddOutgoingHigherFRLStepRow(object groupNumber, object groupType, object direction, object cOR, object fRL) { Rows.Add(groupNumber, groupType, direction, cOR, fRL); }
        }

        public class DialAccessEnabledStepDataTable : SATTable<DataRow>
        {
            public DialAccessEnabledStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// groupNumber, groupName, cOR and extension fill four text columns. GroupName sits
            /// second here, where the FRL tables put GroupType.
            /// </summary>
            public void AddDialAccessEnabledStepRow(object groupNumber, object groupName, object cOR, object extension) { Rows.Add(groupNumber, groupName, cOR, extension); }
        }

        public class AuthCodeLengthStepDataTable : SATTable<DataRow>
        {
            public AuthCodeLengthStepDataTable(string tableName) : base(tableName) { }
            public void AddAuthCodeLengthStepRow(object authCodeLength) { Rows.Add(authCodeLength); }
        }

        public class AuthCodeLengthStepCORDataTable : SATTable<DataRow>
        {
            public AuthCodeLengthStepCORDataTable(string tableName) : base(tableName) { }
            public void AddAuthCodeLengthStepCORRow(object authCode, object cOR, object fRL) { Rows.Add(authCode, cOR, fRL); }
        }

        public class CDRAccountCodeLengthStepDataTable : SATTable<DataRow>
        {
            public CDRAccountCodeLengthStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// cDRAccountCodeLength then forceEntryOfAccountCode; both columns are text, so a
            /// length of 5 is stored as "5".
            /// </summary>
            public void AddCDRAccountCodeLengthStepRow(object cDRAccountCodeLength, object forceEntryOfAccountCode) { Rows.Add(cDRAccountCodeLength, forceEntryOfAccountCode); }
        }

        public class PublicTrunksFRLsStepDataTable : SATTable<DataRow>
        {
            public PublicTrunksFRLsStepDataTable(string tableName) : base(tableName) { }
            public void AddPublicTrunksFRLsStepRow(object groupNumber, object groupType, object cOR, object fRL) { Rows.Add(groupNumber, groupType, cOR, fRL); }
        }

        public class ARSAnalysisStepDataTable : SATTable<DataRow>
        {
            public ARSAnalysisStepDataTable(string tableName) : base(tableName) { }
            public void AddARSAnalysisStepRow(object dialedString, object callType, object routePattern) { Rows.Add(dialedString, callType, routePattern); }
        }

        /// <summary>
        /// The base is typed with COSRestrictionsStepRow. COSVRPStep and COSVMPStep have the same
        /// five columns, but each names its own row class.
        /// </summary>
        public class COSRestrictionsStepDataTable : SATTable<COSRestrictionsStepRow>
        {
            public COSRestrictionsStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// The five values go in the order COS, RestrictCallFwdOffNet, ExtendedForwardingAll,
            /// ExtendedForwardingBDA, CallForwardingEnhanced. The VRP and VMP COS tables take the
            /// same five in the same order.
            /// </summary>
            public void AddCOSRestrictionsStepRow(object cOS, object restrictCallFwdOffNet, object extendedForwardingAll, object extendedForwardingBDA, object callForwardingEnhanced) { Rows.Add(cOS, restrictCallFwdOffNet, extendedForwardingAll, extendedForwardingBDA, callForwardingEnhanced); }
        }

        public class FRLCallingPartyRestrictionsStepDataTable : SATTable<DataRow>
        {
            public FRLCallingPartyRestrictionsStepDataTable(string tableName) : base(tableName) { }
            public void AddFRLCallingPartyRestrictionsStepRow(object cOR, object fRL, object callingPartyRestrictions) { Rows.Add(cOR, fRL, callingPartyRestrictions); }
        }

        public class CorFacEnabledStepDataTable : SATTable<DataRow>
        {
            public CorFacEnabledStepDataTable(string tableName) : base(tableName) { }
            public void AddCorFacEnabledStepRow(object cOR, object facilityAccessTrunkTest) { Rows.Add(cOR, facilityAccessTrunkTest); }
        }

        public class RestrictionOverrideStepDataTable : SATTable<DataRow>
        {
            public RestrictionOverrideStepDataTable(string tableName) : base(tableName) { }
            public void AddRestrictionOverrideStepRow(object cOR, object description, object restrictionOverride) { Rows.Add(cOR, description, restrictionOverride); }
        }

        public class SuppressDialToneStepDataTable : SATTable<DataRow>
        {
            public SuppressDialToneStepDataTable(string tableName) : base(tableName) { }
            public void AddSuppressDialToneStepRow(object aARARSDialToneRequired) { Rows.Add(aARARSDialToneRequired); }
        }

        public class BlockIntlCallsStepDataTable : SATTable<DataRow>
        {
            public BlockIntlCallsStepDataTable(string tableName) : base(tableName) { }
            public void AddBlockIntlCallsStepRow(object dialedString, object callType, object routePattern) { Rows.Add(dialedString, callType, routePattern); }
        }

        public class TrunkToTrunkStepDataTable : SATTable<DataRow>
        {
            public TrunkToTrunkStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// There is one value per row, and this table is yielded first for the trunk-to-trunk
            /// step, before TrunkToTrunkStepCOS.
            /// </summary>
            public void AddTrunkToTrunkStepRow(object trunkToTrunkTransfer) { Rows.Add(trunkToTrunkTransfer); }
        }

        public class TrunkToTrunkStepCOSDataTable : SATTable<DataRow>
        {
            public TrunkToTrunkStepCOSDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// cOS then trkToTrkTransferOverride, matching the two columns COS and
            /// TrkToTrkTransferOverride.
            /// </summary>
            public void AddTrunkToTrunkStepCOSRow(object cOS, object trkToTrkTransferOverride) { Rows.Add(cOS, trkToTrkTransferOverride); }
        }

        public class SetSSCStepDataTable : SATTable<DataRow>
        {
            public SetSSCStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// This uses the same Field/Value pair as TerminalTranslationInitStep: field goes to
            /// Field and value to Value.
            /// </summary>
            public void AddSetSSCStepRow(object field, object value) { Rows.Add(field, value); }
        }

        public class FACAdministrationStepDataTable : SATTable<DataRow>
        {
            public FACAdministrationStepDataTable(string tableName) : base(tableName) { }
            public void AddFACAdministrationStepRow(object featureAccessCode, object accessCode) { Rows.Add(featureAccessCode, accessCode); }
        }

        public class EC500CallingNumberVerificationStepDataTable : SATTable<DataRow>
        {
            public EC500CallingNumberVerificationStepDataTable(string tableName) : base(tableName) { }
            public void AddEC500CallingNumberVerificationStepRow(object configurationSet, object description, object callingNumberVerification) { Rows.Add(configurationSet, description, callingNumberVerification); }
        }

        public class EC500SSCStepDataTable : SATTable<DataRow>
        {
            public EC500SSCStepDataTable(string tableName) : base(tableName) { }
            public void AddEC500SSCStepRow(object stationSecurityCode) { Rows.Add(stationSecurityCode); }
        }

        public class EC500FNEStepDataTable : SATTable<DataRow>
        {
            public EC500FNEStepDataTable(string tableName) : base(tableName) { }
            public void AddEC500FNEStepRow(object set, object idleAppearanceSelect) { Rows.Add(set, idleAppearanceSelect); }
        }

        public class ACAEnabledStepSystemParamFeaturesDataTable : SATTable<DataRow>
        {
            public ACAEnabledStepSystemParamFeaturesDataTable(string tableName) : base(tableName) { }
            public void AddACAEnabledStepSystemParamFeaturesRow(object automaticCircuitAssuranceEnabled) { Rows.Add(automaticCircuitAssuranceEnabled); }
        }

        public class ACAEnabledStepTrunkGroupDataTable : SATTable<DataRow>
        {
            public ACAEnabledStepTrunkGroupDataTable(string tableName) : base(tableName) { }
            public void AddACAEnabledStepTrunkGroupRow(object groupNumber, object groupType, object aCAAssignment) { Rows.Add(groupNumber, groupType, aCAAssignment); }
        }

        public class CDREnabledStepSystemParamDataTable : SATTable<DataRow>
        {
            public CDREnabledStepSystemParamDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// Four system-parameter values, stored in the order RecordOutgoingCallsOnly,
            /// OutgTrkCallSplitting, OutgAttdCallRecord, IncTrkCallSplitting.
            /// </summary>
            public void AddCDREnabledStepSystemParamRow(object recordOutgoingCallsOnly, object outgTrkCallSplitting, object outgAttdCallRecord, object incTrkCallSplitting) { Rows.Add(recordOutgoingCallsOnly, outgTrkCallSplitting, outgAttdCallRecord, incTrkCallSplitting); }
        }

        public class CDREnabledStepTrunkGroupDataTable : SATTable<DataRow>
        {
            public CDREnabledStepTrunkGroupDataTable(string tableName) : base(tableName) { }
            public void AddCDREnabledStepTrunkGroupRow(object groupNumber, object groupType, object cDRReports) { Rows.Add(groupNumber, groupType, cDRReports); }
        }

        public class VDNSettingsStepDataTable : SATTable<DataRow>
        {
            public VDNSettingsStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// extension, name, cOR, fRL, callingPartyRestrictions and facilityAccessTrunkTest fill
            /// the six text columns in this order.
            /// </summary>
            public void AddVDNSettingsStepRow(object extension, object name, object cOR, object fRL, object callingPartyRestrictions, object facilityAccessTrunkTest) { Rows.Add(extension, name, cOR, fRL, callingPartyRestrictions, facilityAccessTrunkTest); }
        }

        public class VectorWithCOllectDigitsStepDataTable : SATTable<DataRow>
        {
            public VectorWithCOllectDigitsStepDataTable(string tableName) : base(tableName) { }
            public void AddVectorWithCOllectDigitsStepRow(object collectAndRouteTo, object collectOnly, object routeToOnly) { Rows.Add(collectAndRouteTo, collectOnly, routeToOnly); }
        }

        public class VectorWithCOllectDigitsStepSysParamDataTable : SATTable<DataRow>
        {
            public VectorWithCOllectDigitsStepSysParamDataTable(string tableName) : base(tableName) { }
            public void AddVectorWithCOllectDigitsStepSysParamRow(object vectoringBasic, object vectoringPrompting) { Rows.Add(vectoringBasic, vectoringPrompting); }
        }

        public class VectorWithCollectDigitsStepRouteToDataTable : SATTable<DataRow>
        {
            public VectorWithCollectDigitsStepRouteToDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// vector, stepNumber and destination fill Vector, StepNumber and Destination;
            /// StepNumber is text, so its values sort as strings.
            /// </summary>
            public void AddVectorWithCollectDigitsStepRouteToRow(object vector, object stepNumber, object destination) { Rows.Add(vector, stepNumber, destination); }
        }

        public class AudibleAlertVRPStepDataTable : SATTable<DataRow>
        {
            public AudibleAlertVRPStepDataTable(string tableName) : base(tableName) { }
            public void AddAudibleAlertVRPStepRow(object extension, object type, object distinctiveAudibleAlert) { Rows.Add(extension, type, distinctiveAudibleAlert); }
        }

        public class COSVRPStepDataTable : SATTable<COSVRPStepRow>
        {
            public COSVRPStepDataTable(string tableName) : base(tableName) { }
            public void AddCOSVRPStepRow(object cOS, object restrictCallFwdOffNet, object extendedForwardingAll, object extendedForwardingBDA, object callForwardingEnhanced) { Rows.Add(cOS, restrictCallFwdOffNet, extendedForwardingAll, extendedForwardingBDA, callForwardingEnhanced); }
        }

        public class CORVRPStepDataTable : SATTable<DataRow>
        {
            public CORVRPStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// extension and type identify the port; cOR, immediateCORs and stepRestriction fill
            /// the same trailing positions as in CORVMPStep.
            /// </summary>
            public void AddCORVRPStepRow(object extension, object type, object cOR, object immediateCORs, object stepRestriction) { Rows.Add(extension, type, cOR, immediateCORs, stepRestriction); }
        }

        public class FRLVRPStepDataTable : SATTable<DataRow>
        {
            public FRLVRPStepDataTable(string tableName) : base(tableName) { }
            public void AddFRLVRPStepRow(object extension, object type, object cOR, object fRL) { Rows.Add(extension, type, cOR, fRL); }
        }

        public class COSVMPStepDataTable : SATTable<COSVMPStepRow>
        {
            public COSVMPStepDataTable(string tableName) : base(tableName) { }
            public void AddCOSVMPStepRow(object cOS, object restrictCallFwdOffNet, object extendedForwardingAll, object extendedForwardingBDA, object callForwardingEnhanced) { Rows.Add(cOS, restrictCallFwdOffNet, extendedForwardingAll, extendedForwardingBDA, callForwardingEnhanced); }
        }

        public class CORVMPStepDataTable : SATTable<DataRow>
        {
            public CORVMPStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// messageCentre and voiceMailNumber fill the first two columns, followed by the same
            /// COR, ImmediateCORs, StepRestriction tail as CORVRPStep.
            /// </summary>
            public void AddCORVMPStepRow(object messageCentre, object voiceMailNumber, object cOR, object immediateCORs, object stepRestriction) { Rows.Add(messageCentre, voiceMailNumber, cOR, immediateCORs, stepRestriction); }
        }

        public class FRLVMPStepDataTable : SATTable<DataRow>
        {
            public FRLVMPStepDataTable(string tableName) : base(tableName) { }
            public void AddFRLVMPStepRow(object messageCentre, object voiceMailNumber, object cOR, object fRL) { Rows.Add(messageCentre, voiceMailNumber, cOR, fRL); }
        }

        public class ServerObservingStepDataTable : SATTable<DataRow>
        {
            public ServerObservingStepDataTable(string tableName) : base(tableName) { }
            public void AddServerObservingStepRow(object station, object cOR, object serviceObserved) { Rows.Add(station, cOR, serviceObserved); }
        }

        public class BusyVerificationStepDataTable : SATTable<DataRow>
        {
            public BusyVerificationStepDataTable(string tableName) : base(tableName) { }
            public void AddBusyVerificationStepRow(object extension, object buttonAssignment, object tAC) { Rows.Add(extension, buttonAssignment, tAC); }
        }

        public class AudixRecordingStepDataTable : SATTable<DataRow>
        {
            public AudixRecordingStepDataTable(string tableName) : base(tableName) { }
            public void AddAudixRecordingStepRow(object extension, object buttonAssignment) { Rows.Add(extension, buttonAssignment); }
        }

        public class BridgeCallAppearanceStepDataTable : SATTable<DataRow>
        {
            public BridgeCallAppearanceStepDataTable(string tableName) : base(tableName) { }
            public void AddBridgeCallAppearanceStepRow(object extension, object buttonAssignment, object buttonExtension) { Rows.Add(extension, buttonAssignment, buttonExtension); }
        }

        public class AutomaticExclusionStepDataTable : SATTable<DataRow>
        {
            public AutomaticExclusionStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// A single extension per row; passing more than one value to Rows.Add would throw an
            /// ArgumentException, since the table has one column.
            /// </summary>
            public void AddAutomaticExclusionStepRow(object extension) { Rows.Add(extension); }
        }

        public class IntercomSettingStepDataTable : SATTable<DataRow>
        {
            public IntercomSettingStepDataTable(string tableName) : base(tableName) { }
            /// <summary>
            /// groupNumber then extension, matching GroupNumber and Extension in the last step
            /// table.
            /// </summary>
            public void AddIntercomSettingStepRow(object groupNumber, object extension) { Rows.Add(groupNumber, extension); }
        }

        #endregion

        #region Rows

        /// <summary>
        /// Row classes exist only for the tables whose base type names them. Their internal
        /// constructors take the DataRowBuilder that a DataTable supplies when it creates a row, so
        /// code outside this assembly cannot build them directly.
        /// </summary>
        public class StepRunStateRow : CMTables.CMRow
        {
            internal StepRunStateRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Each getter reads its column by name through the CMRow base, so these names must
            /// stay equal to those the constructor gives Add for StepRunState.
            /// </summary>
            public string Topic { get { return GetText("Topic"); } }
            public string Step { get { return GetText("Step"); } }
            public string Success { get { return GetText("Success"); } }
        }

        public class AuditActionsRow : CMTables.CMRow
        {
            internal AuditActionsRow(DataRowBuilder builder) : base(builder) { }
            public string Subject { get { return GetText("Subject"); } }
            public string Particulars { get { return GetText("Particulars"); } }
        }

        public class IncomingCORRestrictionsStepRow : CMTables.CMRow
        {
            internal IncomingCORRestrictionsStepRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// GetInt is used here because IncomingCOR is the int column; OutgoingCOR is a text
            /// column and is read with GetText.
            /// </summary>
            public int IncomingCOR { get { return GetInt("IncomingCOR"); } }
            public string OutgoingCOR { get { return GetText("OutgoingCOR"); } }
        }

        public class COSRestrictionsStepRow : CMTables.CMRow
        {
            internal COSRestrictionsStepRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// This reads the COS text column that COSRestrictionsStep defines first. The
            /// ChangesMade twin reuses this table class and therefore the same getter.
            /// </summary>
            public string COS { get { return GetText("COS"); } }
        }

        public class COSVRPStepRow : CMTables.CMRow
        {
            internal COSVRPStepRow(DataRowBuilder builder) : base(builder) { }
            public string COS { get { return GetText("COS"); } }
        }

        public class COSVMPStepRow : CMTables.CMRow
        {
            internal COSVMPStepRow(DataRowBuilder builder) : base(builder) { }
            public string COS { get { return GetText("COS"); } }
        }

        #endregion
    }

    /// <summary>
    /// The report data of a follow-up audit: the record tables found in the initial config and, for
    /// each, the table of its records that the current config no longer has (ChangesMade).
    /// </summary>
    public class SATReportFollowupDataset : SATReportDataSet
    {
        /// <summary>
        /// The base constructor runs first, so the base tables are already in Tables when the
        /// ChangesMade tables are added. This class's field initializers ran before that, so every
        /// ChangesMade table exists by then.
        /// </summary>
        public SATReportFollowupDataset()
        {
            // This overwrites the name the base constructor set, so XML written from a follow-up
            // instance uses this root element name.
            DataSetName = "SATReportFollowupDataset";
            // Each column list repeats the base list for the same table class. The row-adding
            // methods are shared between the two tables, so a list that differed here would make
            // those methods fill the wrong columns.
            Add(UnusedLoginsStepChangesMade, "LoginName", "LastLogin");
            Add(PasswordAgingStepChangesMade, "LoginName", "PasswordExpiringDays");
            Add(RemoteAccessDisabledStepChangesMade, "RemoteAccessStatus");
            Add(BarrierCodeMaxLengthStepChangesMade, "BarrierCodeLength");
            Add(SetCorStepAuthCodeChangesMade, "AuthorizationCodeRequired");
            Add(SetCorStepACChangesMade, "AuthCode", "COR", "FRL");
            Add(SetCorStepRAChangesMade, "BarrierCode", "COR", "FRL");
            Add(SetCosStepChangesMade, "BarrierCode", "COS", "ConsolePermissions");
            Add(BarrierCodeAgeingStepChangesMade, "BarrierCode", "ExpirationMonth", "ExpirationDay", "ExpirationYear");
            Add(RestrictedUserAccessStepChangesMade, "BarrierCode", "NoOfCalls");
            Add(RemoteDialAccessToneStepChangesMade, "RemoteAccessDialTone");
            Add(AuthorizationCodesStepChangesMade, "AuthorizationCodeRequired");
            Add(UseVDNsStepChangesMade, "RemoteAccessExtension");
            Add(AARAnalysisLimitAreaCallingStepChangesMade, "DialedString", "CallType", "RoutePattern", "FRL", "COR", "TrunkFRL");
            Add(ARSAnalysisLimitAreaCallingStepChangesMade, "DialedString", "CallType", "Location", "RoutePattern", "FRL", "COR", "TrunkFRL");
            Add(AARDigtConveresionLimitAreaCallingStepChangesMade, "DialedString", "CallType", "RoutePattern");
            Add(ARSDigtConveresionLimitAreaCallingStepChangesMade, "DialedString", "CallType", "RoutePattern");
            Add(TollAnalysisDigtConveresionLimitAreaCallingStepChangesMade, "DialedString", "CallType", "TollDialedString", "RCL", "TollList", "CDRFEAC");
            Add(ARSFRLsLimitAreaCallingStepChangesMade, "DialedString", "CallType", "RoutePattern", "FRL");
            Add(AARFRLsLimitAreaCallingStepChangesMade, "DialedString", "CallType", "RoutePattern", "FRL");
            Add(IndividualGroupRestrictionsStepChangesMade, "AttendantConsole", "COR", "GroupControlledRestriction");
            Add(TerminalTranslationInitStepChangesMade, "Field", "Value");
            Add(AltFrlButtonInStationAttendantConsolesChangesMade, "AttendantConsole", "AttendantExtension");
            Add(IncomingLowestFRLStepChangesMade, "GroupNumber", "GroupType", "Direction", "COR", "FRL");
            // As in the base constructor, the ":int" suffix makes IncomingCOR an int column.
            // IncomingCORRestrictionsStepRow's GetInt reads it the same way in both tables.
            Add(IncomingCORRestrictionsStepChangesMade, "IncomingCOR:int", "OutgoingCOR", "PermissionValue");
            Add(IncomingCORRestrictionsTrunkGroupsChangesMade, "TrunkGroups");
            Add(OutgoingHigherFRLStepChangesMade, "GroupNumber", "GroupType", "Direction", "COR", "FRL");
            Add(DialAccessEnabledStepChangesMade, "GroupNumber", "GroupName", "COR", "Extension");
            Add(AuthCodeLengthStepChangesMade, "AuthCodeLength");
            Add(AuthCodeLengthStepCORChangesMade, "AuthCode", "COR", "FRL");
            Add(CDRAccountCodeLengthStepChangesMade, "CDRAccountCodeLength", "ForceEntryOfAccountCode");
            Add(PublicTrunksFRLsStepChangesMade, "GroupNumber", "GroupType", "COR", "FRL");
            Add(ARSAnalysisStepChangesMade, "DialedString", "CallType", "RoutePattern");
            Add(COSRestrictionsStepChangesMade, "COS", "RestrictCallFwdOffNet", "ExtendedForwardingAll", "ExtendedForwardingBDA", "CallForwardingEnhanced");
            Add(FRLCallingPartyRestrictionsStepChangesMade, "COR", "FRL", "CallingPartyRestrictions");
            Add(CorFacEnabledStepChangesMade, "COR", "FacilityAccessTrunkTest");
            Add(RestrictionOverrideStepChangesMade, "COR", "Description", "RestrictionOverride");
            Add(SuppressDialToneStepChangesMade, "AARARSDialToneRequired");
            Add(BlockIntlCallsStepChangesMade, "DialedString", "CallType", "RoutePattern");
            Add(TrunkToTrunkStepChangesMade, "TrunkToTrunkTransfer");
            Add(TrunkToTrunkStepCOSChangesMade, "COS", "TrkToTrkTransferOverride");
            Add(SetSSCStepChangesMade, "Field", "Value");
            Add(FACAdministrationStepChangesMade, "FeatureAccessCode", "AccessCode");
            Add(EC500CallingNumberVerificationStepChangesMade, "ConfigurationSet", "Description", "CallingNumberVerification");
            Add(EC500SSCStepChangesMade, "StationSecurityCode");
            Add(EC500FNEStepChangesMade, "Set", "IdleAppearanceSelect");
            Add(ACAEnabledStepSystemParamFeaturesChangesMade, "AutomaticCircuitAssuranceEnabled");
            Add(ACAEnabledStepTrunkGroupChangesMade, "GroupNumber", "GroupType", "ACAAssignment");
            Add(CDREnabledStepSystemParamChangesMade, "RecordOutgoingCallsOnly", "OutgTrkCallSplitting", "OutgAttdCallRecord", "IncTrkCallSplitting");
            Add(CDREnabledStepTrunkGroupChangesMade, "GroupNumber", "GroupType", "CDRReports");
            Add(VDNSettingsStepChangesMade, "Extension", "Name", "COR", "FRL", "CallingPartyRestrictions", "FacilityAccessTrunkTest");
            Add(VectorWithCOllectDigitsStepChangesMade, "CollectAndRouteTo", "CollectOnly", "RouteToOnly");
            Add(VectorWithCOllectDigitsStepSysParamChangesMade, "VectoringBasic", "VectoringPrompting");
            Add(VectorWithCollectDigitsStepRouteToChangesMade, "Vector", "StepNumber", "Destination");
            Add(AudibleAlertVRPStepChangesMade, "Extension", "Type", "DistinctiveAudibleAlert");
            Add(COSVRPStepChangesMade, "COS", "RestrictCallFwdOffNet", "ExtendedForwardingAll", "ExtendedForwardingBDA", "CallForwardingEnhanced");
            Add(CORVRPStepChangesMade, "Extension", "Type", "COR", "ImmediateCORs", "StepRestriction");
            Add(FRLVRPStepChangesMade, "Extension", "Type", "COR", "FRL");
            Add(COSVMPStepChangesMade, "COS", "RestrictCallFwdOffNet", "ExtendedForwardingAll", "ExtendedForwardingBDA", "CallForwardingEnhanced");
            Add(CORVMPStepChangesMade, "MessageCentre", "VoiceMailNumber", "COR", "ImmediateCORs", "StepRestriction");
            Add(FRLVMPStepChangesMade, "MessageCentre", "VoiceMailNumber", "COR", "FRL");
            Add(ServerObservingStepChangesMade, "Station", "COR", "ServiceObserved");
            Add(BusyVerificationStepChangesMade, "Extension", "ButtonAssignment", "TAC");
            Add(AudixRecordingStepChangesMade, "Extension", "ButtonAssignment");
            Add(BridgeCallAppearanceStepChangesMade, "Extension", "ButtonAssignment", "ButtonExtension");
            Add(AutomaticExclusionStepChangesMade, "Extension");
            // This is the last ChangesMade table. A name the step map gives must have a table here
            // with the ChangesMade suffix, or TablesOf yields null for it.
            Add(IntercomSettingStepChangesMade, "GroupNumber", "Extension");
        }

        /// <summary>
        /// The changes-made tables of the step's record tables.
        /// </summary>
        public IEnumerable<DataTable> GetChangesMadeTableDataForStep(string topic, string step)
        {
            // This is the same lookup as GetTableDataForStep with the suffix appended. For
            // example, "Check Trunk-to-Trunk transfer settings" yields TrunkToTrunkStepChangesMade
            // and then TrunkToTrunkStepCOSChangesMade, and an unknown step yields nothing.
            return TablesOf(step, "ChangesMade");
        }

        /// <summary>
        /// Each twin reuses the base table class, with the same row type and row-adding method,
        /// under a name that is the base name plus "ChangesMade". For example, "UnusedLoginsStep"
        /// becomes "UnusedLoginsStepChangesMade", which is the name TablesOf builds.
        /// </summary>
        public readonly UnusedLoginsStepDataTable UnusedLoginsStepChangesMade = new UnusedLoginsStepDataTable("UnusedLoginsStepChangesMade");
        public readonly PasswordAgingStepDataTable PasswordAgingStepChangesMade = new PasswordAgingStepDataTable("PasswordAgingStepChangesMade");
        public readonly RemoteAccessDisabledStepDataTable RemoteAccessDisabledStepChangesMade = new RemoteAccessDisabledStepDataTable("RemoteAccessDisabledStepChangesMade");
        public readonly BarrierCodeMaxLengthStepDataTable BarrierCodeMaxLengthStepChangesMade = new BarrierCodeMaxLengthStepDataTable("BarrierCodeMaxLengthStepChangesMade");
        public readonly SetCorStepAuthCodeDataTable SetCorStepAuthCodeChangesMade = new SetCorStepAuthCodeDataTable("SetCorStepAuthCodeChangesMade");
        public readonly SetCorStepACDataTable SetCorStepACChangesMade = new SetCorStepACDataTable("SetCorStepACChangesMade");
        public readonly SetCorStepRADataTable SetCorStepRAChangesMade = new SetCorStepRADataTable("SetCorStepRAChangesMade");
        public readonly SetCosStepDataTable SetCosStepChangesMade = new SetCosStepDataTable("SetCosStepChangesMade");
        public readonly BarrierCodeAgeingStepDataTable BarrierCodeAgeingStepChangesMade = new BarrierCodeAgeingStepDataTable("BarrierCodeAgeingStepChangesMade");
        public readonly RestrictedUserAccessStepDataTable RestrictedUserAccessStepChangesMade = new RestrictedUserAccessStepDataTable("RestrictedUserAccessStepChangesMade");
        public readonly RemoteDialAccessToneStepDataTable RemoteDialAccessToneStepChangesMade = new RemoteDialAccessToneStepDataTable("RemoteDialAccessToneStepChangesMade");
        public readonly AuthorizationCodesStepDataTable AuthorizationCodesStepChangesMade = new AuthorizationCodesStepDataTable("AuthorizationCodesStepChangesMade");
        public readonly UseVDNsStepDataTable UseVDNsStepChangesMade = new UseVDNsStepDataTable("UseVDNsStepChangesMade");
        public readonly AARAnalysisLimitAreaCallingStepDataTable AARAnalysisLimitAreaCallingStepChangesMade = new AARAnalysisLimitAreaCallingStepDataTable("AARAnalysisLimitAreaCallingStepChangesMade");
        public readonly ARSAnalysisLimitAreaCallingStepDataTable ARSAnalysisLimitAreaCallingStepChangesMade = new ARSAnalysisLimitAreaCallingStepDataTable("ARSAnalysisLimitAreaCallingStepChangesMade");
        public readonly AARDigtConveresionLimitAreaCallingStepDataTable AARDigtConveresionLimitAreaCallingStepChangesMade = new AARDigtConveresionLimitAreaCallingStepDataTable("AARDigtConveresionLimitAreaCallingStepChangesMade");
        public readonly ARSDigtConveresionLimitAreaCallingStepDataTable ARSDigtConveresionLimitAreaCallingStepChangesMade = new ARSDigtConveresionLimitAreaCallingStepDataTable("ARSDigtConveresionLimitAreaCallingStepChangesMade");
        public readonly TollAnalysisDigtConveresionLimitAreaCallingStepDataTable TollAnalysisDigtConveresionLimitAreaCallingStepChangesMade = new TollAnalysisDigtConveresionLimitAreaCallingStepDataTable("TollAnalysisDigtConveresionLimitAreaCallingStepChangesMade");
        public readonly ARSFRLsLimitAreaCallingStepDataTable ARSFRLsLimitAreaCallingStepChangesMade = new ARSFRLsLimitAreaCallingStepDataTable("ARSFRLsLimitAreaCallingStepChangesMade");
        public readonly AARFRLsLimitAreaCallingStepDataTable AARFRLsLimitAreaCallingStepChangesMade = new AARFRLsLimitAreaCallingStepDataTable("AARFRLsLimitAreaCallingStepChangesMade");
        public readonly IndividualGroupRestrictionsStepDataTable IndividualGroupRestrictionsStepChangesMade = new IndividualGroupRestrictionsStepDataTable("IndividualGroupRestrictionsStepChangesMade");
        public readonly TerminalTranslationInitStepDataTable TerminalTranslationInitStepChangesMade = new TerminalTranslationInitStepDataTable("TerminalTranslationInitStepChangesMade");
        public readonly AltFrlButtonInStationAttendantConsolesDataTable AltFrlButtonInStationAttendantConsolesChangesMade = new AltFrlButtonInStationAttendantConsolesDataTable("AltFrlButtonInStationAttendantConsolesChangesMade");
        public readonly IncomingLowestFRLStepDataTable IncomingLowestFRLStepChangesMade = new IncomingLowestFRLStepDataTable("IncomingLowestFRLStepChangesMade");
        public readonly IncomingCORRestrictionsStepDataTable IncomingCORRestrictionsStepChangesMade = new IncomingCORRestrictionsStepDataTable("IncomingCORRestrictionsStepChangesMade");
        public readonly IncomingCORRestrictionsTrunkGroupsDataTable IncomingCORRestrictionsTrunkGroupsChangesMade = new IncomingCORRestrictionsTrunkGroupsDataTable("IncomingCORRestrictionsTrunkGroupsChangesMade");
        public readonly OutgoingHigherFRLStepDataTable OutgoingHigherFRLStepChangesMade = new OutgoingHigherFRLStepDataTable("OutgoingHigherFRLStepChangesMade");
        public readonly DialAccessEnabledStepDataTable DialAccessEnabledStepChangesMade = new DialAccessEnabledStepDataTable("DialAccessEnabledStepChangesMade");
        public readonly AuthCodeLengthStepDataTable AuthCodeLengthStepChangesMade = new AuthCodeLengthStepDataTable("AuthCodeLengthStepChangesMade");
        public readonly AuthCodeLengthStepCORDataTable AuthCodeLengthStepCORChangesMade = new AuthCodeLengthStepCORDataTable("AuthCodeLengthStepCORChangesMade");
        public readonly CDRAccountCodeLengthStepDataTable CDRAccountCodeLengthStepChangesMade = new CDRAccountCodeLengthStepDataTable("CDRAccountCodeLengthStepChangesMade");
        public readonly PublicTrunksFRLsStepDataTable PublicTrunksFRLsStepChangesMade = new PublicTrunksFRLsStepDataTable("PublicTrunksFRLsStepChangesMade");
        public readonly ARSAnalysisStepDataTable ARSAnalysisStepChangesMade = new ARSAnalysisStepDataTable("ARSAnalysisStepChangesMade");
        public readonly COSRestrictionsStepDataTable COSRestrictionsStepChangesMade = new COSRestrictionsStepDataTable("COSRestrictionsStepChangesMade");
        public readonly FRLCallingPartyRestrictionsStepDataTable FRLCallingPartyRestrictionsStepChangesMade = new FRLCallingPartyRestrictionsStepDataTable("FRLCallingPartyRestrictionsStepChangesMade");
        public readonly CorFacEnabledStepDataTable CorFacEnabledStepChangesMade = new CorFacEnabledStepDataTable("CorFacEnabledStepChangesMade");
        public readonly RestrictionOverrideStepDataTable RestrictionOverrideStepChangesMade = new RestrictionOverrideStepDataTable("RestrictionOverrideStepChangesMade");
        public readonly SuppressDialToneStepDataTable SuppressDialToneStepChangesMade = new SuppressDialToneStepDataTable("SuppressDialToneStepChangesMade");
        public readonly BlockIntlCallsStepDataTable BlockIntlCallsStepChangesMade = new BlockIntlCallsStepDataTable("BlockIntlCallsStepChangesMade");
        public readonly TrunkToTrunkStepDataTable TrunkToTrunkStepChangesMade = new TrunkToTrunkStepDataTable("TrunkToTrunkStepChangesMade");
        public readonly TrunkToTrunkStepCOSDataTable TrunkToTrunkStepCOSChangesMade = new TrunkToTrunkStepCOSDataTable("TrunkToTrunkStepCOSChangesMade");
        public readonly SetSSCStepDataTable SetSSCStepChangesMade = new SetSSCStepDataTable("SetSSCStepChangesMade");
        public readonly FACAdministrationStepDataTable FACAdministrationStepChangesMade = new FACAdministrationStepDataTable("FACAdministrationStepChangesMade");
        public readonly EC500CallingNumberVerificationStepDataTable EC500CallingNumberVerificationStepChangesMade = new EC500CallingNumberVerificationStepDataTable("EC500CallingNumberVerificationStepChangesMade");
        public readonly EC500SSCStepDataTable EC500SSCStepChangesMade = new EC500SSCStepDataTable("EC500SSCStepChangesMade");
        public readonly EC500FNEStepDataTable EC500FNEStepChangesMade = new EC500FNEStepDataTable("EC500FNEStepChangesMade");
        public readonly ACAEnabledStepSystemParamFeaturesDataTable ACAEnabledStepSystemParamFeaturesChangesMade = new ACAEnabledStepSystemParamFeaturesDataTable("ACAEnabledStepSystemParamFeaturesChangesMade");
        public readonly ACAEnabledStepTrunkGroupDataTable ACAEnabledStepTrunkGroupChangesMade = new ACAEnabledStepTrunkGroupDataTable("ACAEnabledStepTrunkGroupChangesMade");
        public readonly CDREnabledStepSystemParamDataTable CDREnabledStepSystemParamChangesMade = new CDREnabledStepSystemParamDataTable("CDREnabledStepSystemParamChangesMade");
        public readonly CDREnabledStepTrunkGroupDataTable CDREnabledStepTrunkGroupChangesMade = new CDREnabledStepTrunkGroupDataTable("CDREnabledStepTrunkGroupChangesMade");
        public readonly VDNSettingsStepDataTable VDNSettingsStepChangesMade = new VDNSettingsStepDataTable("VDNSettingsStepChangesMade");
        public readonly VectorWithCOllectDigitsStepDataTable VectorWithCOllectDigitsStepChangesMade = new VectorWithCOllectDigitsStepDataTable("VectorWithCOllectDigitsStepChangesMade");
        public readonly VectorWithCOllectDigitsStepSysParamDataTable VectorWithCOllectDigitsStepSysParamChangesMade = new VectorWithCOllectDigitsStepSysParamDataTable("VectorWithCOllectDigitsStepSysParamChangesMade");
        public readonly VectorWithCollectDigitsStepRouteToDataTable VectorWithCollectDigitsStepRouteToChangesMade = new VectorWithCollectDigitsStepRouteToDataTable("VectorWithCollectDigitsStepRouteToChangesMade");
        public readonly AudibleAlertVRPStepDataTable AudibleAlertVRPStepChangesMade = new AudibleAlertVRPStepDataTable("AudibleAlertVRPStepChangesMade");
        public readonly COSVRPStepDataTable COSVRPStepChangesMade = new COSVRPStepDataTable("COSVRPStepChangesMade");
        public readonly CORVRPStepDataTable CORVRPStepChangesMade = new CORVRPStepDataTable("CORVRPStepChangesMade");
        public readonly FRLVRPStepDataTable FRLVRPStepChangesMade = new FRLVRPStepDataTable("FRLVRPStepChangesMade");
        public readonly COSVMPStepDataTable COSVMPStepChangesMade = new COSVMPStepDataTable("COSVMPStepChangesMade");
        public readonly CORVMPStepDataTable CORVMPStepChangesMade = new CORVMPStepDataTable("CORVMPStepChangesMade");
        public readonly FRLVMPStepDataTable FRLVMPStepChangesMade = new FRLVMPStepDataTable("FRLVMPStepChangesMade");
        public readonly ServerObservingStepDataTable ServerObservingStepChangesMade = new ServerObservingStepDataTable("ServerObservingStepChangesMade");
        public readonly BusyVerificationStepDataTable BusyVerificationStepChangesMade = new BusyVerificationStepDataTable("BusyVerificationStepChangesMade");
        public readonly AudixRecordingStepDataTable AudixRecordingStepChangesMade = new AudixRecordingStepDataTable("AudixRecordingStepChangesMade");
        public readonly BridgeCallAppearanceStepDataTable BridgeCallAppearanceStepChangesMade = new BridgeCallAppearanceStepDataTable("BridgeCallAppearanceStepChangesMade");
        public readonly AutomaticExclusionStepDataTable AutomaticExclusionStepChangesMade = new AutomaticExclusionStepDataTable("AutomaticExclusionStepChangesMade");
        public readonly IntercomSettingStepDataTable IntercomSettingStepChangesMade = new IntercomSettingStepDataTable("IntercomSettingStepChangesMade");
    }
}
