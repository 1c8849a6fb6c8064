/*
 * Keeps diagram drawing options as string values under a per-user registry key and falls back to
 * built-in defaults when a value is missing. Flags are stored as "True" or "False" and parsed
 * back, and trunk-type lists are stored as one space-joined string and split again on read. The
 * layout-method string picks which trunk-type value name and default list are used. Each read and
 * write opens the base key again, creating it if needed.
 */
namespace Galdevia.ProVision.TV.Data
{
	using System;
	using Microsoft.Win32;

	public class DiagramOptions
	{
		private const string DRAW_PSTN_SUBKEY = "DrawPSTN";
		private static readonly string DRAW_PSTN_DEFAULT_VALUE = Boolean.TrueString;

		private const string DRAW_UNMATCHED_SUBKEY = "DrawUnmatched";
		private static readonly string DRAW_UNMATCHED_DEFAULT_VALUE = Boolean.TrueString;

		private const string LAYOUT_METHOD_SUBKEY = "LayoutMethod";
		public const string LAYOUT_METHOD_DCT_TYPE = "Direct-connected trunk";
		public const string LAYOUT_METHOD_CLOUD_TYPE = "Cloud";

		private const string TRUNK_TYPES_DCT_SUBKEY = "TrunkTypesDCT";
		public static readonly string[] DIRECT_CONNECTED_TRUNK_TYPES = new string[] { "H.323", "SIP", "ISDN", "ATM", "access", "aplt", "tandem", "tie", "co", "did", "diod", "wats", "fx" };

		private const string TRUNK_TYPES_CLOUD_SUBKEY = "TrunkTypesCloud";
		public static readonly string[] CLOUD_TRUNK_TYPES = new string[] { "H.323", "SIP" };

		private const string TV_REG_KEY_BASE = @"Software\Galdevia\ProVision\TV";

		public static Boolean DrawPSTN
		{
			// Boolean.Parse throws a FormatException if the stored text is not a case-insensitive
			// "True" or "False".
			get { return Boolean.Parse(DiagramOptions.GetSubKeyValue(DRAW_PSTN_SUBKEY, DRAW_PSTN_DEFAULT_VALUE)); }
			set { DiagramOptions.SetSubKeyValue(DRAW_PSTN_SUBKEY, value ? Boolean.TrueString : Boolean.FalseString); }
		}

		public static Boolean DrawUnmatched
		{
			get { return Boolean.Parse(DiagramOptions.GetSubKeyValue(DRAW_UNMATCHED_SUBKEY, DRAW_UNMATCHED_DEFAULT_VALUE)); }
			set { DiagramOptions.SetSubKeyValue(DRAW_UNMATCHED_SUBKEY, value ? Boolean.TrueString : Boolean.FalseString); }
		}

		public static String LayoutMethod
		{
			get { return DiagramOptions.GetSubKeyValue(LAYOUT_METHOD_SUBKEY, LAYOUT_METHOD_DCT_TYPE); }
			set { DiagramOptions.SetSubKeyValue(LAYOUT_METHOD_SUBKEY, value); }
		}

		public static String[] GetTrunkTypes(String diagramType)
		{
			String subkey = GetTrunkTypesSubKey(diagramType);
			String[] defaultValues = GetTrunkTypesDefaultValues(diagramType);

			return DiagramOptions.GetSubKeyArrayValue(subkey, defaultValues);
		}

		public static void SetTrunkTypes(string diagramType, string[] val)
		{
			String subkey = GetTrunkTypesSubKey(diagramType);

			DiagramOptions.SetSubKeyArrayValue(subkey, val);
		}

		/// <summary>
		/// Joins with single spaces, so {"H.323", "SIP"} becomes "H.323 SIP" and an empty array
		/// becomes an empty string. An element that itself contains a space comes back as separate
		/// entries when read.
		/// </summary>
		private static String ConvertArrayToString(String[] strArray)
		{
			String strResult = String.Empty;

			foreach (String currentString in strArray)
				strResult += (currentString + " ");

			return strResult.Trim();
		}

		private static RegistryKey GetBaseKey()
		{
			return Registry.CurrentUser.CreateSubKey(TV_REG_KEY_BASE);
		}

		private static String GetSubKeyValue(String subKey, String defaultVal)
		{
			// GetValue returns the default only when the value name is absent, so a stored empty
			// string is returned as it is.
			return (String)DiagramOptions.GetBaseKey().GetValue(subKey, defaultVal);
		}

		private static String[] GetTrunkTypesDefaultValues(String diagramType)
		{
			// Only an exact match with the direct-connected name selects its list; any other
			// string, null included, gets the cloud list.
			return diagramType == LAYOUT_METHOD_DCT_TYPE ? DIRECT_CONNECTED_TRUNK_TYPES : CLOUD_TRUNK_TYPES;
		}

		private static String GetTrunkTypesSubKey(String diagramType)
		{
			return diagramType == LAYOUT_METHOD_DCT_TYPE ? TRUNK_TYPES_DCT_SUBKEY : TRUNK_TYPES_CLOUD_SUBKEY;
		}
		
		private static void SetSubKeyValue(String subKey, String val)
		{
			DiagramOptions.GetBaseKey().SetValue(subKey, val, RegistryValueKind.String);
		}

		private static String[] GetSubKeyArrayValue(String subKey, String[] defaultVal)
		{
			// A stored empty string splits into a one-element array holding an empty string, not
			// an empty array.
			return DiagramOptions.GetSubKeyValue(subKey, DiagramOptions.ConvertArrayToString(defaultVal)).Trim().Split(' ');
		}

		private static void SetSubKeyArrayValue(String subKey, String[] val)
		{
			DiagramOptions.SetSubKeyValue(subKey, DiagramOptions.ConvertArrayToString(val));
		}
	}
}
