using System;

namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	/// Data type of a mapping or report column.
	/// </summary>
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
		/// Shares the value 28 with PlatformType.S8300D.
		/// </summary>
		CM6_0 = 28
	}

	public enum FieldType
	{
		CircuitPort,
		GatewayPort,
		String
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
		StartsWithEither
	}

	public enum PlatformType
	{
		/// <summary>
		/// Numeric values are fixed identifiers, not ordinals, so gaps must be kept and existing
		/// values never renumbered.
		/// </summary>
		Invalid = 0,
		G3r = 1,
		G3si = 2,
		G3csi = 3,
		D1 = 4,
		IP600_S8100 = 5,
		S8700_Multi_Connect = 6,
		/// <summary>
		/// Alias of S8700_Multi_Connect with the same value; converting 6 back to a name gives only
		/// one of the two.
		/// </summary>
		S87X0_XL = 6,
		S8300 = 7,
		S8700_IP_Connect = 8,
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
		S8300E = 43
	}

	public enum ProjectType
	{
		Undefined,
		EstimateRetrieve,
		Estimate,
		MergeRetrieve,
		Merge,
		TMTProject,
		Renumbering,
		FlashMigration,
		PhasedMigration
	}

	public enum Severity
	{
		Info,
		Warning,
		MergeIssue,
		Error
	}

	public enum SwitchType
	{
		Source,
		Target
	}

	public enum ValueMode
	{
		Normal,
		InputField,
		Integer,
		Multiply
	}
}
