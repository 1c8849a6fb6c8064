using System;
using System.Linq;
using System.Numerics;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
	/// <summary>
	/// A mailbox number range, or a single number when the upper bound is null. With both bounds
	/// set, SetRange has made sure to is greater than from and the two are comparable.
	/// </summary>
	public class Range
	{
		public const string RANGE_SEPARATOR = "-";
		private Extension m_fromExt = null;
		private Extension m_toExt = null;

		public Extension FromExtension
		{
			get
			{
				return m_fromExt;
			}
		}

		public Extension ToExtension
		{
			get
			{
				return m_toExt;
			}
		}

		/// <summary>
		/// Returns the difference to the lower part of the range for the mailbox input. If the input
		/// is not comparable with this range, will return 0.
		/// </summary>
		/// <param name="ext"></param>
		/// <returns></returns>
		public BigInteger GetDiffToLower(Extension ext)
		{
			// Offset from the lower bound, e.g. from 1000 and ext 1005 gives 5. An incomparable
			// ext also gives 0, the same as ext equal to the lower bound.
			if (m_fromExt.IsComparable(ext))
				return ext.IntegerValue - m_fromExt.IntegerValue;

			return 0;
		}

		/// <summary>
		/// Returns the value in this range given the difference to the lower limit
		/// </summary>
		/// <param name="diff"></param>
		/// <returns></returns>
		public string GetValueFromLower(BigInteger diff)
		{
			// Example: lower bound 2000 and diff 3 give the text of 2003.
			Extension temp = new Extension(m_fromExt);
			temp.Increment(diff);
			return temp.ToString();
		}

		/// <summary>
		/// Converts a string into a number range
		/// </summary>
		/// <param name="str">The string to convert</param>
		/// <param name="range">The resultant range</param>
		/// <returns>true if the string could be parsed, otherwise false.</returns>
		public static bool ParseRange(string str, out Range range)
		{
			range = null;

			if (str == null || str == string.Empty)
				return false;

			// Seperate into from and to string segments
			string fromExt;
			string toExt_;
			// Splits on the first separator. With no separator the to part is null, which gives a
			// single-number range.
			ParseRange(str, out fromExt, out toExt_);

            Extension ext1 = new Extension();
            Extension ext2 = new Extension();

            // We don't necessarily have to have a to extension
            if (!ext1.AssignExtension(fromExt))
                return false;
            // A null upper bound makes a single-number range.
            if (toExt_ == null)
                ext2 = null;
            else
            {
                if(!ext2.AssignExtension(toExt_))
                    return false;
            }

			range = new Range();
			if (!range.SetRange(ext1, ext2))
				return false;
			
			return true;
		}

		/// <summary>
		/// Parses a numerical range into segments
		/// </summary>
		/// <param name="str">The range string</param>
		/// <param name="rangeP1">The lower part string</param>
		/// <param name="rangeP2">The upper part string</param>
		public static void ParseRange(string str, out string rangeP1, out string rangeP2)
		{
			// str must not be null. Only the first separator counts, so "100-200-300" gives "100"
			// and "200-300".
			str = str.Trim();
			int sepIndex = str.IndexOf(RANGE_SEPARATOR);
			if (sepIndex != -1)
			{
				rangeP1 = str.Substring(0, sepIndex);
				rangeP1 = rangeP1.Trim();
				sepIndex++;
				rangeP2 = str.Substring(sepIndex, str.Length - sepIndex);
				rangeP2 = rangeP2.Trim();
			}
			else
			{
				rangeP1 = str;
				rangeP2 = null;
			}
		}

		/// <summary>
		/// Determines if range collides with the parameter
		/// </summary>
		/// <param name="str">Numerical string to compare</param>
		/// <returns>True if the numerical string is within this range</returns>
		public static bool RangesCollide(Range r1, string str)
		{
			// A string that does not parse never collides.
			Range r2;
			if (ParseRange(str, out r2))
				return RangesCollide(r1, r2);

			return false;
		}

        /// <summary>
        /// Determines if range collides with the parameter
        /// </summary>
        /// <param name="e1">Extension to compare</param>
        /// <returns>True if the extension is within this range</returns>
        public static bool RangesCollide(Range r1, Extension e1)
        {
            Range r2 = new Range();
            r2.SetRange(e1, null);

            return RangesCollide(r1, r2);
        }

		/// <summary>
		/// Determines if ranges collide
		/// </summary>
		/// <param name="r1"></param>
		/// <param name="r2"></param>
		/// <returns>True if the ranges do collide.</returns>
		public static bool RangesCollide(Range r1, Range r2)
		{
			// Any exception, such as one from a null range or null bound, is reported as no
			// collision.
			try
			{
				// Neither range is a range
				if (r1.ToExtension == null && r2.ToExtension == null)
				{
					// Two single numbers collide only when they are equal.
					return r1.FromExtension.Equals(r2.FromExtension);
				}

				// r1 is not a range
				if (r1.ToExtension == null)
				{
					return (r1.FromExtension.IsGreaterThanOrEqualTo(r2.FromExtension) &&
						    r1.FromExtension.IsLessThanOrEqualTo(r2.ToExtension)); 
				}

				// r2 is not a range
				if (r2.ToExtension == null)
				{
					return (r2.FromExtension.IsGreaterThanOrEqualTo(r1.FromExtension) &&
						    r2.FromExtension.IsLessThanOrEqualTo(r1.ToExtension));
				}

				// both ranges, we need to check both cases
				if (r1.FromExtension.IsLessThan(r2.FromExtension))
				{
					// Compare r2 from to see if it falls in r1
					return r2.FromExtension.IsLessThanOrEqualTo(r1.ToExtension);
				}
				else
				{
					// Compare r1 from to see if it falls in r2
					return r1.FromExtension.IsLessThanOrEqualTo(r2.ToExtension);
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns a positive value indicating the number of integers within the range.
		/// </summary>
		/// <returns></returns>
		public BigInteger RangeSpan()
		{
			// A single number has span 0, the same as an unset range.
			if (m_toExt == null || m_fromExt == null)
				return 0;

			// The span is to minus from, one less than the count of numbers: 100-199 gives 99.
			return (m_toExt.IntegerValue - m_fromExt.IntegerValue);
		}

		/// <summary>
		/// Creates a numerical range.
		/// </summary>
		/// <param name="from">The lower numerical bound</param>
		/// <param name="to">The higher numerical bound</param>
		/// <returns></returns>
		public bool SetRange(Extension from, Extension to)
		{
			// Both extensions can never be null
			if (to == null && from == null)
				return false;

			// Only the from part is valid
			if (to == null)
			{
				// The upper bound is not touched here, so it is null for a new Range.
				m_fromExt = from;
				return true;
			}

			// Check that the numbers are comparable
			if (from.IsComparable(to))
			{
				// Do not have a valid range if to is not greater than from
				if (to.IsLessThanOrEqualTo(from))
					return false;

				// Assign the integer values of the range
				m_fromExt = from;
				m_toExt = to;
				return true;
			}
			else
			{
				// Incomparable bounds leave the range unchanged.
				return false;
			}
		}

		/// <summary>
		/// Converts the range into its string equivalent
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Produces the "from-to" or "from" text that ParseRange reads back. The registry
			// mapping is stored in this form.
			string range = string.Empty;

			if (m_fromExt != null)
				range += m_fromExt.ToString();
			else
				return range;

			if (m_toExt != null)
				range += RANGE_SEPARATOR + m_toExt.ToString();

			return range;
		}
	}
}
