using System;
using System.Globalization;

namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    A field of a form or a command: its FID (hexadecimal text), name, type and array definition.
	/// </summary>
	public abstract class Field
	{
		public abstract string Fid{get;set;}
		public abstract string Name{get;set;}
		public abstract string Type{get;}
		public abstract bool IsFiedTypeNull();
		public abstract int Length{get;}
		public abstract int FieldArraySize{get;}
		public abstract bool IsFieldArraySizeNull();
		public abstract string FieldArrayIndexName{get;}
		public abstract int FieldArrayIndexBase{get;}
		public abstract int FieldArrayIncrement{get;}

		/// <summary>
		///    Convert a hexadecimal FID such as "0x4a50ff00" or "40ff02" to its number.
		/// </summary>
		/// <exception cref="FormatException">The text is not hexadecimal.</exception>
		public static int GetFid(string hexFid)
		{
			string hex = hexFid.Trim();
			if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				hex = hex.Substring(2);
			}
			return unchecked((int)uint.Parse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
		}

		/// <summary>
		///    Compare two field names, ignoring case and surrounding blanks.
		/// </summary>
		public static bool IsEqual(string name1, string name2)
		{
			return string.Compare(name1.Trim(), name2.Trim(), true, CultureInfo.InvariantCulture) == 0;
		}
	}
}
