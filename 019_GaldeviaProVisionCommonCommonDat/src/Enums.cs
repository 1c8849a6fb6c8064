/*
 * Declares the enumerations that the common data layer shares: column and field kinds, filter and
 * value modes, platform and project types, log severities and switch roles. Several of these enums
 * give two names the same value. Converting such a value back to a name with ToString or
 * Enum.GetName may then return either name, so code should compare values rather than names.
 */
using System;

namespace Galdevia.ProVision.Common.CommonData
{
	public enum ColumnType
	{
		IntCol,
		StringCol
	}

	public enum ConfigType
	{
		SourceConfig,
		TargetConfig
	}

	public enum ConflictingPlatformID
	{
		/// <summary>
		/// 28 is also the value of another PlatformType member, so a numeric cast between the two
		/// enums lands on that member.
		/// </summary>
		CM6_0 = 28,
		/// <summary>
		/// IPS (Small, ET) and EIPS (Large) report the same ID; display capacity tells them apart.
		/// </summary>
		ET = PlatformType.ET
	}

	public enum FieldType
	{
		CircuitPort,
		GatewayPort,
		String,
		Port,
		TypeIdAtStart,
		RowKey
	}

	public enum FilterMode
	{
		Normal,
		StartsWith,
		EndsWith,
		Contains,
		NotContains,
		Equals,
		Numeric,
		InputField,
		OneOf,
		StartsWithEither,
		/// <summary>
		/// Filter modes are parsed from step definitions; these spellings parse to the same modes.
		/// </summary>
		Equal = Equals,
		Contain = Contains,
		NotContain = NotContains,
		IsNumeric = Numeric,
		/// <summary>
		/// NotEqual starts the numbering again after the last distinct mode. StartsWithEither is 9,
		/// so NotEqual is 10 and the members below run from 11 to 18. Without this value, NotEqual
		/// would follow IsNumeric as 7 and equal InputField.
		/// </summary>
		NotEqual = StartsWithEither + 1,
		NotNumber,
		InFilter,
		InLookup,
		NotContainValuesOnFile,
		ReplaceAll,
		ReplaceStart,
		ReplaceEnd,
		StartsWithList
	}

	public enum PlatformType
	{
		/// <summary>
		/// Invalid is 0, the default value of any PlatformType field that is never assigned.
		/// </summary>
		Invalid = 0,
		G3r = 1,
		G3si = 2,
		G3csi = 3,
		D1 = 4,
		IP600_S8100 = 5,
		S8700_Multi_Connect = 6,
		/// <summary>
		/// This name shares the value 6 with the member above it.
		/// </summary>
		S87X0_XL = 6,
		S8300 = 7,
		S8700_IP_Connect = 8,
		/// <summary>
		/// Values skip numbers such as 9 to 11 and 13 to 19. A number between the lowest and
		/// highest member is therefore not proof that it names a member.
		/// </summary>
		S8500 = 12,
		S8400 = 20,
		S8300D = 28,
		S8800_Simplex = 29,
		S8800_Duplex = 30,
		Intuity = 31,
		MM = 32,
		AAM = 33,
		S8510_Simplex = 34,
		DL360_G7_Simplex = 35,
		DL360_G7_Duplex = 36,
		R610_Simplex = 37,
		R610_Duplex = 38,
		DL360_G8_Simplex = 39,
		DL360_G8_Duplex = 40,
		R620_Simplex = 41,
		R620_Duplex = 42,
		S8300E = 43,
		/// <summary>
		/// Further platforms the steps tell apart, numbered from 100.
		/// </summary>
		CMG = 100,
		CMGd = 101,
		CMZ = 102,
		Cmg5 = 103,
		Cmg7 = 104,
		CmgAlteon = 105,
		Csi = 106,
		Octel200 = 107,
		Octel250 = 108,
		SipServer = 109,
		Auth = 110,
		Denali = 111,
		DefinityR9OrLater = 112,
		DefinityR95OrLater = 113,
		DefinityR10OrLater = 114,
		DefinityR11OrLater = 115,
		DefinityR12OrLater = 116,
		DefinityR13OrLater = 117,
		IPSoftswitch = 118,
		IPSoftswitch1 = 119,
		SI842or844R1 = 120,
		SI842or844R2 = 121,
		ES = 122,
		ET = 123,
		EIPS = 124,
		EXC = 125,
		e3GS = 126,
		SCX1000_30 = 127,
		SCX1000_31 = 128,
		SCX200_30 = 129,
		SCX200_31 = 130,
		SCX200_40 = 131,
		SCX200_41 = 132,
		SCX200_42 = 133,
		SCX400_30 = 134,
		SCX400_31 = 135,
		SCX400_40 = 136,
		CSM2_1 = 137,
		CSM2_3_6_2 = 138,
		CSM2_3_9 = 139,
		S8100V1 = 140,
		S8100V2 = 141,
		CM1_2 = 142,
		CM1_3_2 = 143,
		BCM_400400 = 144,
		BCM_450450 = 145,
		ETSI_16 = 146,
		CM2_AST = 147,
		CM2_FP1 = 148,
		CM2_FP2 = 149,
		CM2_FP3 = 150,
		CM2_FP4 = 151,
		CM2_FP5 = 152,
		CM2_FP6 = 153,
		CM2_FP7 = 154,
		CM2_FP8 = 155,
		CM2_FP9 = 156,
		CM2_FP10 = 157,
		CM2_FP11 = 158,
		CM3FP1 = 159,
		S8 = 160,
		S8PC = 161,
		AuraG500 = 162
	}

	public enum ProjectType
	{
		/// <summary>
		/// Undefined is 0, the default when no project type has been set.
		/// </summary>
		Undefined,
		EstimateRetrieve,
		Estimate,
		MergeRetrieve,
		Merge,
		TMTProject,
		Renumbering,
		FlashMigration,
		PhasedMigration,
		CCS_Migration,
		MSS_Migration,
		Software_Upgrade,
		Modular_Messaging,
		CMSMigration,
		DeviceRenumber,
		UdsCreateDelta,
		DbVersionUpgrade,
		FidConversion,
		InnovationUpgrade,
		/// <summary>
		/// Project type names the tools keep in their project files.
		/// </summary>
		New,
		Retrieve,
		Translate,
		Migrate,
		Migration,
		FullTranslation,
		PartialTranslation,
		FraudAuthorizationCodes,
		ESIT,
		S8700_ESIT,
		CMS
	}

	public enum Severity
	{
		/// <summary>
		/// Values count from 0 in declaration order, not by seriousness. A test such as severity
		/// &gt;= Error therefore also matches InternalWarning, Debug and CONVERSION_TABLE.
		/// </summary>
		Info,
		Warning,
		MergeIssue,
		Error,
		CriticalError,
		InternalWarning,
		Debug,
		CONVERSION_TABLE
	}

	public enum SwitchType
	{
		Source,
		Target,
		CORE,
		NON_CORE,
		SwitchType_SE_M_1,
		Other
	}

	public enum ValueMode
	{
		Normal,
		InputField,
		Integer,
		Multiply,
		Number,
		NumberMultiply,
		LookupMap
	}
}
