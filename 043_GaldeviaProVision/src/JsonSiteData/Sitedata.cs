/*
 * Defines the data-contract classes for one site's JSON payload, with TorsaRixData as the root and
 * the other classes as its nested members. Each [DataMember] property maps to one JSON key. The
 * key is the property name spelled exactly, unless the attribute supplies a Name. No member has
 * logic of its own, so a missing key leaves a string or list null, a bool false, and a nested
 * object null. The one exception is a property with an initializer, and only for objects built
 * with new. Because wire names come from property names, renaming a property without adding a Name
 * changes the JSON the class accepts and emits.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Galdevia.ProVision.JsonSiteData
{
    /// <summary>
    /// Root object of a site payload. Its scalar members are single strings, and each collection is
    /// a List of one of the contract classes below. Any absent list stays null rather than empty,
    /// so callers must check for null before iterating.
    /// </summary>
    [DataContract]
    public class TorsaRixData
    {
        [DataMember]
        public string officePublishNumber { get; set; }

        [DataMember]
        public string agencyName { get; set; }

        [DataMember]
        public string producerNumber { get; set; }

        [DataMember]
        public string areaCode { get; set; }

        [DataMember]
        public string enSkill { get; set; }
        
        [DataMember]
        public string locationBoothCode { get; set; }
        
        [DataMember]
        public string dataCenter { get; set; }

        [DataMember]
        public string cm { get; set; }

        /// <summary>
        /// Each JSON array element becomes one StationData. The key is "stationData" with a
        /// lowercase s, while some neighbouring keys start with a capital, so casing must be copied
        /// exactly from the property name.
        /// </summary>
        [DataMember]
        public List<StationData> stationData { get; set; }

        [DataMember]
        public List<AgentIds> agentIds { get; set; }

        /// <summary>
        /// The key is "PhoneTemplates" with a capital P. The property shares its name with its
        /// element type, and the element class holds a name plus its own button list.
        /// </summary>
        [DataMember]
        public List<PhoneTemplates> PhoneTemplates { get; set; }

        [DataMember]
        public List<BLA> BLA { get; set; }

        /// <summary>
        /// The JSON key is "voicemail" in lower case even though the element type is VoiceMail;
        /// only the property name decides the key.
        /// </summary>
        [DataMember]
        public List<VoiceMail> voicemail { get; set; }

        /// <summary>
        /// The key is "VDNs", while the element type is spelled VDns; these are two distinct
        /// identifiers.
        /// </summary>
        [DataMember]
        public List<VDns> VDNs { get; set; }

        /// <summary>
        /// The short key "CAG" carries CovAnsGrp elements, and CoveragePath below carries CovPath
        /// elements.
        /// </summary>
        [DataMember]
        public List<CovAnsGrp> CAG { get; set; }

        [DataMember]
        public List<CovPath> CoveragePath { get; set; }

        [DataMember]
        public List<SmgrDialPattern> SMDialPattern { get; set; }

        [DataMember]
        public List<Skills> skills { get; set; }

        /// <summary>
        /// Unlike the members around it, cms is a single nested object rather than a list. A
        /// payload that sends an array under this key does not match the contract.
        /// </summary>
        [DataMember]
        public CallMgtSystem cms { get; set; }

        [DataMember]
        public List<CAGstation> CAGStation { get; set; }

        [DataMember]
        public List<ArsDigitConversion> arsDigitConversion { get; set; }

        /// <summary>
        /// A plain string at the root, not a list like the other Smgr-prefixed member
        /// SMDialPattern.
        /// </summary>
        [DataMember]
        public string SmgrUserCommProfile { get; set; }
        
    } // TorsaRixData

    /// <summary>
    /// One station entry. Most fields are free-form strings, and a few are bools that fall back to
    /// false when their key is absent. Four strings (cellularNumber, groupMWI, cos, notes) carry
    /// empty-string initializers; the rest default to null.
    /// </summary>
    [DataContract]
    public class StationData
    {
        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string email { get; set; }

        [DataMember]
        public string phoneNumber { get; set; }

        [DataMember]
        public string outboundCallID { get; set; }

        [DataMember]
        public string emergencyLocationExtension { get; set; }

        /// <summary>
        /// A bool, so a payload that omits it cannot be told apart from one that sends false.
        /// </summary>
        [DataMember]
        public bool receiveGroupMWI { get; set; }

        [DataMember]
        public string building { get; set; }

        [DataMember]
        public string floor { get; set; }

        [DataMember]
        public string roomNumber { get; set; }

        [DataMember]
        public string jack { get; set; }

        [DataMember]
        public string cable { get; set; }

        [DataMember]
        public string stationType { get; set; }

        [DataMember]
        public bool enableIpSoftphone { get; set; }

        /// <summary>
        /// The empty-string default applies when the object is created with new. A serializer that
        /// skips constructors leaves it null when the key is missing, so readers should treat null
        /// and empty alike.
        /// </summary>
        [DataMember]
        public string cellularNumber { get; set; } = string.Empty;

        [DataMember]
        public string groupMWI { get; set; } = string.Empty;

        [DataMember]
        public string cor { get; set; }

        /// <summary>
        /// Holds a coverage path reference as plain text. Nothing here checks it against the root's
        /// CoveragePath list.
        /// </summary>
        [DataMember]
        public string coveragePath { get; set; }

        [DataMember]
        public bool vm { get; set; }

        [DataMember]
        public bool ec500 { get; set; }

        /// <summary>
        /// A text reference, which nothing here links to a PhoneTemplates entry's name.
        /// </summary>
        [DataMember]
        public string phoneTemplate { get; set; }

        [DataMember]
        public string timezone { get; set; }

        [DataMember]
        public string cos { get; set; } = string.Empty;

        [DataMember]
        public string notes { get; set; } = string.Empty;

        /// <summary>
        /// Nested object that is null when the JSON has no "mimetoData" key.
        /// </summary>
        [DataMember]
        public MimetoData mimetoData { get; set; }
    } // StationData

    /// <summary>
    /// Extra station settings carried under the station's "mimetoData" key.
    /// </summary>
    [DataContract]
    public class MimetoData
    {
        [DataMember]
        public string groupName { get; set; }

        [DataMember]
        public string template { get; set; }

        [DataMember]
        public string profile { get; set; }

        [DataMember]
        public string contactType { get; set; }

        /// <summary>
        /// Has the same key name as AgentIds.loginId, but is a separate member in a separate class.
        /// No code here ties the two values together.
        /// </summary>
        [DataMember]
        public string loginId { get; set; }
    }

    /// <summary>
    /// One agent entry. Its skills are not a list: they are fifteen numbered pairs of string
    /// members, skill1/level1 through skill15/level15. Each slot is therefore its own JSON key, and
    /// a sixteenth pair would need two new properties.
    /// </summary>
    [DataContract]
    public class AgentIds
    {
        [DataMember]
        public string loginId { get; set; }

        [DataMember]
        public string tn { get; set; }

        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string cor { get; set; }

        [DataMember]
        public string coveragePath { get; set; }

        [DataMember]
        public string securityCode { get; set; }

        [DataMember]
        public string attribute { get; set; }

        [DataMember]
        public string lwcReception { get; set; }

        [DataMember]
        public string audixNameForMessaging { get; set; }

        /// <summary>
        /// The bools in this class (aas, audix, loginIdForIsdnSipDisplay) read as false whenever
        /// their key is absent.
        /// </summary>
        [DataMember]
        public bool aas { get; set; }

        [DataMember]
        public string messagingServerName { get; set; }

        [DataMember]
        public bool audix { get; set; }

        [DataMember]
        public bool loginIdForIsdnSipDisplay { get; set; }

        /// <summary>
        /// Skill and level values are strings, so nothing here checks their format or range; a slot
        /// the payload omits stays null.
        /// </summary>
        [DataMember]
        public string skill1 { get; set; }

        [DataMember]
        public string level1 { get; set; }

        [DataMember]
        public string skill2 { get; set; }

        [DataMember]
        public string level2 { get; set; }

        [DataMember]
        public string skill3 { get; set; }

        [DataMember]
        public string level3 { get; set; }

        [DataMember]
        public string skill4 { get; set; }

        [DataMember]
        public string level4 { get; set; }

        [DataMember]
        public string skill5 { get; set; }

        [DataMember]
        public string level5 { get; set; }

        [DataMember]
        public string skill6 { get; set; }

        [DataMember]
        public string level6 { get; set; }

        [DataMember]
        public string skill7 { get; set; }

        [DataMember]
        public string level7 { get; set; }

        [DataMember]
        public string skill8 { get; set; }

        [DataMember]
        public string level8 { get; set; }

        [DataMember]
        public string skill9 { get; set; }

        [DataMember]
        public string level9 { get; set; }

        [DataMember]
        public string skill10 { get; set; }

        [DataMember]
        public string level10 { get; set; }

        [DataMember]
        public string skill11 { get; set; }

        [DataMember]
        public string level11 { get; set; }

        [DataMember]
        public string skill12 { get; set; }

        [DataMember]
        public string level12 { get; set; }

        [DataMember]
        public string skill13 { get; set; }

        [DataMember]
        public string level13 { get; set; }

        [DataMember]
        public string skill14 { get; set; }

        [DataMember]
        public string level14 { get; set; }

        [DataMember]
        public string skill15 { get; set; }

        [DataMember]
        public string level15 { get; set; }


    } // Agent ID

    /// <summary>
    /// A named template that owns an ordered list of Buttons. The list order is kept as the JSON
    /// array order.
    /// </summary>
    [DataContract]
    public class PhoneTemplates
    {
        [DataMember]
        public string name { get; set; }

        [DataMember]
        public List<Buttons> Buttons { get; set; }
    }

    /// <summary>
    /// Holds ten fixed numbered string slots, ext1 through ext10, alongside a separate extensions
    /// list. The code here does not relate the two, so a value may appear in either, both, or
    /// neither.
    /// </summary>
    [DataContract]
    public class BLA
    {
        [DataMember]
        public string cagStation { get; set; }

        [DataMember]
        public string ext1 { get; set; }

        [DataMember]
        public string ext2 { get; set; }

        [DataMember]
        public string ext3 { get; set; }

        [DataMember]
        public string ext4 { get; set; }

        [DataMember]
        public string ext5 { get; set; }

        [DataMember]
        public string ext6 { get; set; }

        [DataMember]
        public string ext7 { get; set; }

        [DataMember]
        public string ext8 { get; set; }

        [DataMember]
        public string ext9 { get; set; }

        [DataMember]
        public string ext10 { get; set; }

        /// <summary>
        /// A JSON array of plain strings rather than objects; null when the key is absent.
        /// </summary>
        [DataMember]
        public List<string> extensions { get; set; }
    }

    /// <summary>
    /// One button on a phone template. Every field except favorite is a string, so the button
    /// position and digits keep leading zeros or any other text exactly as sent.
    /// </summary>
    [DataContract]
    public class Buttons
    {
        [DataMember]
        public string button { get; set; }

        [DataMember]
        public string feature { get; set; }

        [DataMember]
        public string digits { get; set; }

        /// <summary>
        /// The key contains an underscore, "listen_only", unlike the camel-case keys elsewhere.
        /// </summary>
        [DataMember]
        public string listen_only { get; set; }

        [DataMember]
        public string coach { get; set; }

        [DataMember]
        public bool favorite { get; set; }

        [DataMember]
        public string label { get; set; }
    }

    /// <summary>
    /// One voicemail box. The two ingress lists wrap each value in a single-property object, so
    /// JSON elements must look like {"Vdn": "..."} and {"Station": "..."} rather than bare strings.
    /// </summary>
    [DataContract]
    public class VoiceMail
    {
        [DataMember]
        public string officeVoicemailBox { get; set; }

        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string desktopCapability { get; set; }

        [DataMember]
        public string zeroOutDestination { get; set; }

        [DataMember]
        public List<ingressVdn> ingressVdns { get; set; }

        [DataMember]
        public List<ingressStation> ingressStations { get; set; }
    }

    /// <summary>
    /// A wrapper holding a single string under the capitalised key "Vdn".
    /// </summary>
    [DataContract]
    public class ingressVdn
    {
        [DataMember]
        public string Vdn { get; set; }
    }

    /// <summary>
    /// A wrapper holding a single string under the capitalised key "Station".
    /// </summary>
    [DataContract]
    public class ingressStation
    {
        [DataMember]
        public string Station { get; set; }
    }

    /// <summary>
    /// One VDN record. Most members map by property name, but three skill members and eighteen
    /// V-slot members use explicit Names that contain spaces and ordinals. Those JSON keys cannot
    /// be derived from the C# identifiers.
    /// </summary>
    [DataContract]
    public class VDns
    {
        [DataMember]
        public string Extension { get; set; }

        [DataMember]
        public string name { get; set; }

        [DataMember]
        public bool allowVdnOverride { get; set; }

        [DataMember]
        public string COR { get; set; }

        [DataMember]
        public string tn { get; set; }

        [DataMember]
        public string destination { get; set; }

        [DataMember]
        public string vectorNumber { get; set; }

        [DataMember]
        public string audixName { get; set; }

        [DataMember]
        public string messagingServerName { get; set; }

        [DataMember]
        public string measured { get; set; }

        [DataMember]
        public string acceptableServiceLevel { get; set; }

        [DataMember]
        public string vdnOfOriginAnncExtension { get; set; }

        /// <summary>
        /// Example: the JSON pair "1st Skill": "12" lands in FirstSkill as the string "12". A key
        /// written "FirstSkill" would not match and leaves the property null.
        /// </summary>
        [DataMember(Name = "1st Skill")]
        public string FirstSkill { get; set; }

        [DataMember(Name = "2nd Skill")]
        public string SecondSkill { get; set; }

        [DataMember(Name = "3rd Skill")]
        public string ThirdSkill { get; set; }

        [DataMember]
        public string sipURI { get; set; }

        [DataMember]
        public string returnDestination { get; set; }

        [DataMember]
        public string VdnTimedAcwInterval { get; set; }

        [DataMember]
        public bool afterXferOrHeldCallsDrop { get; set; }

        [DataMember]
        public string bsrApplicationPlan { get; set; }

        /// <summary>
        /// The key is taken verbatim from this identifier's spelling; correcting the identifier
        /// would change the key unless a Name were added.
        /// </summary>
        [DataMember]
        public string bsrAvailableAgentStragtegy { get; set; }

        [DataMember]
        public string vdnOverrideForAsaiMessages { get; set; }

        [DataMember]
        public bool bsrLocalTreatment { get; set; }

        [DataMember]
        public bool reportingForPcPredictiveCalls { get; set; }

        [DataMember]
        public string pcPredictiveReportsSkill { get; set; }

        [DataMember]
        public string callOrigin { get; set; }

        [DataMember]
        public bool observeOnAgentAnswer { get; set; }

        [DataMember]
        public string serviceObjective { get; set; }

        [DataMember]
        public bool meetMeConferencing { get; set; }

        [DataMember]
        public string conferenceAccessCode { get; set; }

        [DataMember]
        public string conferenceController { get; set; }

        [DataMember]
        public string conferenceType { get; set; }

        [DataMember]
        public string routeToNumber { get; set; }

        /// <summary>
        /// Nine numbered Description/Assignment pairs follow, V1 through V9. Each key is the slot
        /// label plus a space plus the word, for example "V3 Assignment".
        /// </summary>
        [DataMember(Name = "V1 Description")]
        public string V1Description { get; set; }

        [DataMember(Name = "V1 Assignment")]
        public string V1Assignment { get; set; }

        [DataMember(Name = "V2 Description")]
        public string V2Description { get; set; }

        [DataMember(Name = "V2 Assignment")]
        public string V2Assignment { get; set; }

        [DataMember(Name = "V3 Description")]
        public string V3Description { get; set; }

        [DataMember(Name = "V3 Assignment")]
        public string V3Assignment { get; set; }

        [DataMember(Name = "V4 Description")]
        public string V4Description { get; set; }

        [DataMember(Name = "V4 Assignment")]
        public string V4Assignment { get; set; }

        [DataMember(Name = "V5 Description")]
        public string V5Description { get; set; }

        [DataMember(Name = "V5 Assignment")]
        public string V5Assignment { get; set; }

        [DataMember(Name = "V6 Description")]
        public string V6Description { get; set; }

        [DataMember(Name = "V6 Assignment")]
        public string V6Assignment { get; set; }

        [DataMember(Name = "V7 Description")]
        public string V7Description { get; set; }

        [DataMember(Name = "V7 Assignment")]
        public string V7Assignment { get; set; }

        [DataMember(Name = "V8 Description")]
        public string V8Description { get; set; }

        [DataMember(Name = "V8 Assignment")]
        public string V8Assignment { get; set; }

        [DataMember(Name = "V9 Description")]
        public string V9Description { get; set; }

        [DataMember(Name = "V9 Assignment")]
        public string V9Assignment { get; set; }

        /// <summary>
        /// The offset is carried three ways, as whole text and as hour and minute parts, all as
        /// strings. This class neither parses them nor keeps them consistent with one another.
        /// </summary>
        [DataMember]
        public string tzOffset { get; set; }

        [DataMember]
        public string tzOffsetHour { get; set; }

        [DataMember]
        public string tzOffsetMinute { get; set; }

        [DataMember]
        public string daylightSavingsRule { get; set; }

        [DataMember]
        public bool useVdnTimeZoneForHolidayVectoring { get; set; }

        [DataMember]
        public bool applyRingbacksForAutoAnswerCalls { get; set; }
    }

    /// <summary>
    /// One dial-pattern row. The key "Pattern" is capitalised while the others are camel case.
    /// </summary>
    [DataContract]
    public class SmgrDialPattern
    {
        [DataMember]
        public string Pattern { get; set; }

        [DataMember]
        public string routingPolicy { get; set; }

        /// <summary>
        /// The lengths min and max are strings, so nothing here enforces that min is at most max or
        /// that either is numeric.
        /// </summary>
        [DataMember]
        public string min { get; set; }

        [DataMember]
        public string max { get; set; }

        [DataMember]
        public string notes { get; set; }
    }

    /// <summary>
    /// One skill group, identified by a string number and linked by text alone to an extension and
    /// a no-answer target.
    /// </summary>
    [DataContract]
    public class Skills
    {
        [DataMember]
        public string number { get; set; }

        [DataMember]
        public string groupName { get; set; }

        [DataMember]
        public string groupExtension { get; set; }

        [DataMember]
        public string noAnswerRedirect { get; set; }
    }

    /// <summary>
    /// Groups user accounts with their feature, VDN and skill permissions. featureAccess is a
    /// single object holding one userId, while the VDN and skill access entries are lists that each
    /// carry their own userId.
    /// </summary>
    [DataContract]
    public class CallMgtSystem
    {
        [DataMember]
        public List<CmsUser> users { get; set; }

        [DataMember]
        public string number { get; set; }

        [DataMember]
        public CmsFeatureAccess featureAccess { get; set; }

        [DataMember]
        public List<CmsVdnAccess> vdnAccess { get; set; }

        [DataMember]
        public List<CmsSkillAccess> skillAccess { get; set; }
    }

    /// <summary>
    /// One user row. The action string travels with the record and is not interpreted here.
    /// </summary>
    [DataContract]
    public class CmsUser
    {
        [DataMember]
        public string action { get; set; }

        [DataMember]
        public string userId { get; set; }

        [DataMember]
        public string userName { get; set; }

        [DataMember]
        public string roomNumber { get; set; }

        [DataMember]
        public string phoneNumber { get; set; }

        [DataMember]
        public string defaultPrinterName { get; set; }

        [DataMember]
        public bool administrator { get; set; }

        /// <summary>
        /// Numeric-looking settings are strings, so any range check or parsing has to happen where
        /// they are consumed.
        /// </summary>
        [DataMember]
        public string maxUserWindowCount { get; set; }

        [DataMember]
        public string minimumRefreshRate { get; set; }

        [DataMember]
        public string loginACD { get; set; }
    }

    /// <summary>
    /// Read/write permission flags for one userId, held as strings rather than bools. Most features
    /// come as a Read/Write pair; unixSystemWrite and passwordWrite have no Read member.
    /// </summary>
    [DataContract]
    public class CmsFeatureAccess
    {
        [DataMember]
        public string userId { get; set; }

        [DataMember]
        public string agentAdministrationRead { get; set; }

        [DataMember]
        public string agentAdministrationWrite { get; set; }

        [DataMember]
        public string callCenterAdministrationRead { get; set; }

        [DataMember]
        public string callCenterAdministrationWrite { get; set; }

        [DataMember]
        public string customReportsRead { get; set; }

        [DataMember]
        public string customReportsWrite { get; set; }

        [DataMember]
        public string dictionaryRead { get; set; }

        [DataMember]
        public string dictionaryWrite { get; set; }

        [DataMember]
        public string exceptionsRead { get; set; }

        [DataMember]
        public string exceptionsWrite { get; set; }

        [DataMember]
        public string forecastRead { get; set; }

        [DataMember]
        public string forecastWrite { get; set; }

        [DataMember]
        public string maintenanceRead { get; set; }

        [DataMember]
        public string maintenanceWrite { get; set; }

        [DataMember]
        public string reportsRead { get; set; }

        [DataMember]
        public string reportsWrite { get; set; }

        [DataMember]
        public string cmsSystemSetupRead { get; set; }

        /// <summary>
        /// This key is capitalised "CMSSystemSetupWrite", while its pair above uses
        /// "cmsSystemSetupRead". Each must be matched exactly in the JSON.
        /// </summary>
        [DataMember]
        public string CMSSystemSetupWrite { get; set; }

        [DataMember]
        public string tenantRead { get; set; }

        [DataMember]
        public string tenantWrite { get; set; }

        [DataMember]
        public string timetableRead { get; set; }

        [DataMember]
        public string timetableWrite { get; set; }

        [DataMember]
        public string userPermissionsRead { get; set; }

        [DataMember]
        public string userPermissionsWrite { get; set; }

        [DataMember]
        public string unixSystemWrite { get; set; }

        [DataMember]
        public string passwordWrite { get; set; }
    }

    /// <summary>
    /// Per-VDN permission row for a user. It has the same six-member shape as CmsSkillAccess, with
    /// vdn in place of skill, and read, write and exception held as strings.
    /// </summary>
    public class CmsVdnAccess
    {
        [DataMember]
        public string action { get; set; }

        [DataMember]
        public string userId { get; set; }

        [DataMember]
        public string vdn { get; set; }

        [DataMember]
        public string read { get; set; }

        [DataMember]
        public string write { get; set; }

        [DataMember]
        public string exception { get; set; }
    }

    /// <summary>
    /// Per-skill permission row for a user, matching CmsVdnAccess member for member except that
    /// skill replaces vdn.
    /// </summary>
    public class CmsSkillAccess
    {
        [DataMember]
        public string action { get; set; }

        [DataMember]
        public string userId { get; set; }

        [DataMember]
        public string skill { get; set; }

        [DataMember]
        public string read { get; set; }

        [DataMember]
        public string write { get; set; }

        [DataMember]
        public string exception { get; set; }
    }
} // Sitedata namespace
