/*
 * Represents a numeric extension as a BigInteger plus the digit count it was written with, so
 * leading zeros survive: "0042" keeps value 42 and width 4. Ordering comparisons require equal
 * widths and throw otherwise. Increment refuses to grow past the width, and ToString pads back to
 * it.
 */
using System;


namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    using System.Numerics;


    public class Extension
    {
        BigInteger  m_val           = new BigInteger();
        int         m_numDigits;


        public Extension() { }

        public Extension(Extension ext)
        {
            m_numDigits = ext.NumDigits;
            m_val = ext.m_val;
        }


        public BigInteger   IntegerValue        { get { return m_val; }         }
        public int          NumDigits           { get { return m_numDigits; }   }


        public bool AssignExtension(string ext)
        {
            // If the parse fails, TryParse leaves m_val at zero while m_numDigits keeps its old
            // value. If it succeeds, the width is the full input length.
            if (BigInteger.TryParse(ext, out m_val))
            {
                m_numDigits = ext.Length;
                return true;
            }
            return false;
        }

        public bool Equals(Extension ext)
        {
            // Width is part of equality, so "042" and "42" differ.
            return (ext.m_numDigits == m_numDigits && ext.IntegerValue == m_val);
        }

        public void Increment(BigInteger amt)
        {
            BigInteger val = m_val + amt;
            // E.g. "0099" plus 1 gives 100, three characters within four, and is kept. "99" plus 1
            // would need three and throws, leaving the value unchanged.
            if (val.ToString().Length > m_numDigits)
                throw new Exception("Range mapping error.");
            m_val = val;
        }

        public bool IsComparable(Extension ext)
        {
            return ext.NumDigits == m_numDigits;
        }

        public static bool IsExtension(string ext)
        {
            BigInteger bigInt;
            // Checks only that the text parses; width is not considered.
            return BigInteger.TryParse(ext, out bigInt);
        }

        public bool IsGreaterThan(Extension ext)
        {
            if (!IsComparable(ext))
                throw new Exception("Extensions are not comparable");
            return m_val > ext.IntegerValue;
        }

        public bool IsGreaterThanOrEqualTo(Extension ext)
        {
            if (!IsComparable(ext))
                throw new Exception("Extensions are not comparable");
            return Equals(ext) || m_val > ext.IntegerValue;
        }

        public bool IsLessThan(Extension ext)
        {
            if (!IsComparable(ext))
                throw new Exception("Extensions are not comparable");
            return m_val < ext.IntegerValue;
        }

        public bool IsLessThanOrEqualTo(Extension ext)
        {
            if (!IsComparable(ext))
                throw new Exception("Extensions are not comparable");
            return Equals(ext) || m_val < ext.IntegerValue;
        }

        public override string ToString()
        {
            string val = m_val.ToString();
            // Left-pads with zeros to the stored width, e.g. value 42 with width 4 gives "0042".
            for (int i = val.Length; i < m_numDigits; i++)
                val = "0" + val;
            return val;
        }
    }
}
