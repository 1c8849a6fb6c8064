/*
 * Describes one form or command output in the abstract. A block of compile-time constants gives
 * form and command names, two field identifiers, and row or capacity figures that callers can read
 * without an instance. The abstract members let each concrete form supply its name, merge options,
 * group and key range, and list its fields. Callers look up a field by name through FindFid or
 * FindField, or by the name of a FieldType through FindFieldWithType.
 */
namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    Represent a form or a command. This class captures the header information
	///    about a form or a command output.
	/// </summary>
	public abstract class Form
	{
		#region Think CAN_3_0 atributes
		/// <summary>
		/// Form names are in lower case, with words split by spaces or hyphens. C# string equality
		/// is case-sensitive, so a name must match exactly unless the caller compares with a
		/// case-insensitive option.
		/// </summary>
		public const string DIALPLAN_ANAALYSIS = "dialplan analysis";
		public const string SYS_PARAM_CUS_OPTIONS = "system-parameters customer-options";
		public const string SYS_PARAM_FEATURES = "system-parameters features";
		public const string LIST_EXT_TYPE = "list extension-type";
		public const string CABINET = "cabinet";
		public const string CIRCUIT_PACKS = "circuit-packs";
		public const string MEDIA_GATEWAY = "media-gateway";
		public const string LOCATIONS = "locations";
		public const string DISP_CAPACITY = "display capacity";
		public const string COS = "cos";
		public const string COS_GROUP = "cos-group";
		public const string COR = "cor";
		public const string HOLIDAY = "holiday-table";
		public const string ABBREVIATED_DIALING_GROUP = "abbreviated-dialing group";
		public const string VECTOR = "vector";
		public const string SYS_PARAM_SPECIAL_APPS = "system-parameters special-applications";
		public const string STATION = "station";
		public const string COVERAGE_REMOTE = "coverage remote";
		public const string IP_NETWORK_REGION = "ip-network-region";
		public const string MUSIC_SOURCES = "music-sources";
		public const string TENANT = "tenant";
		public const string INTERCOM_GROUP = "intercom-group";
		public const string LISTED_DIRECTORY_NUMBERS = "listed-directory-numbers";
		public const string SIGNALING_GROUP = "signaling-group";
		public const string SERVICE_HOURS_TABLE = "service-hours-table";
		public const string PRIVATE_NUMBERING = "private-numbering";
		public const string NODE_NAMES_IP = "node-names ip";
		public const string NODE_NAMES_AUDIX = "node-names audix";
		public const string HUNT_GROUP = "hunt-group";
		public const string VRT = "vrt";
		public const string POLICY_ROUTING_TABLE = "policy-routing-table";
		public const string COVERAGE_PATH = "coverage path";
		public const string COVERAGE_ANSWER_GROUP = "coverage answer-group";
		public const string TRUNK_GROUP = "trunk-group";
		public const string ROUTE_PATTERN = "route-pattern";
		/// <summary>
		/// The names from here on start with "cms " and form their own group, apart from the switch
		/// forms above.
		/// </summary>
		public const string CMS_ACDS = "cms acds";
		public const string CMS_USERS = "cms users";
		public const string CMS_ACD_ACCESS = "cms acd access";
		public const string CMS_FEATURE_ACCESS = "cms feature access";
		public const string CMS_LOGIN_IDS = "cms login ids";
		public const string CMS_AGENT_GORUPS = "cms agent groups";
		public const string CMS_AGENT_GORUP_MEMBERS = "cms agent group members";
		public const string CMS_AGENT_EXCEPTIONS = "cms agent exceptions";
		public const string CMS_AGENT_TRACE = "cms agent trace";
		public const string CMS_SPLITS_SKILLS = "cms splits-skills";
		public const string CMS_SPLIT_SKILL_ACCESS = "cms split-skill access";
		public const string CMS_SPLIT_SKILL_CALL_PROFILES = "cms split-skill call profiles";
		public const string CMS_SPLIT_SKILL_EXCEPTIONS = "cms split-skill exceptions";
		public const string CMS_TRUNK_GROUPS = "cms trunk groups";
		public const string CMS_TRUNK_GROUP_ACCESS = "cms trunk group access";
		public const string CMS_TRUNK_GROUP_EXCEPTIONS = "cms trunk group exceptions";
		public const string CMS_VDNS = "cms vdns";
		public const string CMS_VDN_ACCESS = "cms vdn access";
		public const string CMS_VDN_CALL_PROFILES = "cms vdn call profiles";
		public const string CMS_VDN_EXCEPTIONS = "cms vdn exceptions";
		public const string CMS_VECTORS = "cms vectors";
		public const string CMS_VECTOR_ACCESS = "cms vector access";
		public const string CMS_VECTOR_EXCEPTIONS = "cms vector exceptions";
		public const string CMS_CALCULATIONS = "cms calculations";
		public const string CMS_AUX_REASON_CODES = "cms aux reason codes";
		/// <summary>
		/// Unlike the form names, these board names are in upper or mixed case, so a lower-case
		/// comparison would miss them.
		/// </summary>
		public const string CLAN= "CLAN";
		public const string VAL = "VAL";
		public const string EVAL = "EVAL";
		public const string TN2302_TN2602_BOARDS = "TN2302/TN2602 boards";

		//FIDs here
		public const string FID_SOFTWARE_LOAD = "0x4a50ff00";
		/// <summary>
		/// Both identifiers are kept as strings, the type that FindFid returns, so they can be
		/// compared directly with its result.
		/// </summary>
		public const string FID_CMS_ACDS_NUMBER	= "0x0001ff00";

		/// <summary>
		/// Each ACTIVE and INACTIVE pair holds two limits for the same item, selected by the
		/// suffix. Vectors get 2000 against 999, and holiday tables get 999 against 99.
		/// </summary>
		public const int NUM_VECTORS_SA8749_ACTIVE = 2000;
		public const int NUM_VECTORS_SA8749_INACTIVE = 999;
		public const int NUM_HOLIDAY_SA8876_ACTIVE = 999;
		public const int NUM_HOLIDAY_SA8876_INACTIVE = 99;
		/// <summary>
		/// A third vector limit, 1024, which stands apart from the 2000 and 999 pair above.
		/// </summary>
		public const int NUM_VECTORS_SA9035_ACTIVE = 1024;

		/// <summary>
		/// Only an INACTIVE value, 100, is defined here; there is no ACTIVE partner.
		/// </summary>
		public const int VAL_FOR_SA8993_INACTIVE = 100;

		// 1. BSR Application - location pair is changed from 20 * 20 to 200 * 200
		public const int BSR_APPLICATION_LOCATION_PAIR_PER_SYSTEM_SA8958_ACTIVE = 40000;  

		/// <summary>
		/// The figure 8000 appears under two separate names. Changing one of them leaves the other
		/// as it is.
		/// </summary>
		public const int NUM_POLICY_ROUTING_ACTIVE = 8000;  
		public const int VECTOR_DIRECTORY_NUMBERS_FEAT_ACTIVE = 30000;
		public const int NON_S8300D_AND_CALLCENTER_6_ACTIVE = 8000;  
		/// <summary>
		/// 256 is a default row count, not a limit tied to one named form.
		/// </summary>
		public const int S8300D_DEFAULT_ROWCOUNT = 256;    

		//Agent LoginID count
		public const int AGENT_LOGINID_COUNT = 30000; 

		/// <summary>
		/// VRT has a single figure, 999, with no INACTIVE partner.
		/// </summary>
		public const int VRT_ACTIVE = 999; 

		/// <summary>
		/// Per-form capacities, each with the platform in its name. Tenant has two entries, 100 and
		/// 250, one for each of two platforms.
		/// </summary>
		public const int COVERAGE_PATH_S8300D_CAPACITY = 2000;
		public const int COVERAGE_ANSWER_GROUP_S8300D_CAPACITY = 200;
		public const int TRUNK_GROUP_S8300D_CAPACITY = 99;
		public const int ROUTE_PATTERN_S8300D_CAPACITY = 254;
		public const int TENANT_S8300D_CAPACITY = 100;
		public const int TENANT_S8800_CAPACITY = 250;

		/// <summary>
		/// A service-hours figure of 999, used under the condition in its name.
		/// </summary>
		public const int SERVICE_HOURS_IF_CMS_16_1 = 999;

		//S8800 capacities
		public const int HUNT_GROUP_S8800_DEFAULT_CAPACITY = 2000;

		#endregion //Think CAN3_0 atributes


		/// <summary>
		///    Name of the form or a command.
		/// </summary>
		public abstract string Name{get;}

        /// <summary>
        /// Find the fid of the specified field name.
        /// </summary>
        /// <param name="fieldName">the variable name</param>
        /// <returns>the fid</returns>
        public abstract string FindFid(string fieldName);

        /// <summary>
        /// Find the Field object of the specified field name
        /// </summary>
        /// <param name="fieldName">The field name</param>
        /// <returns>The field object</returns>
        public abstract Field FindField(string fieldName); 

		/// <summary>
		/// Both properties are abstract strings. Nothing here limits their format, so each concrete
		/// form decides what they hold.
		/// </summary>
		public abstract string MergeOptions{get;}
		public abstract string GroupName{get;}
		/// <summary>
		///    Lowest and highest key the form takes.
		/// </summary>
		public abstract string MinKey{get;}
		/// <summary>
		/// Keys are strings. When compared as text, "10" sorts before "9", so a caller checking a
		/// key against MinKey and MaxKey must decide whether to parse the values as numbers first.
		/// </summary>
		public abstract string MaxKey{get;}
		/// <summary>
		///    The Field objects of the form.
		/// </summary>
		public abstract System.Collections.ArrayList Fields{get;}
		/// <summary>
		///    Find the field of the given type (a FieldType name).
		/// </summary>
		public abstract Field FindFieldWithType(string fieldType);

	}
}
