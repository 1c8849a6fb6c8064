using System;
using System.Collections;

namespace Galdevia.ProVision.Common.CommonModel
{
    public class IntComparer : IComparer
    {
        int IComparer.Compare(Object first, Object second)
        {
            // Both values must parse as integers, otherwise Compare throws a FormatException.
            int intFirst = int.Parse(first.ToString());
            int intSecond = int.Parse(second.ToString());
            if (intFirst > intSecond)
                return 1;
            else if (intFirst == intSecond)
                return 0;
            else
                return -1;
        }
    }
    /// <summary>
    /// Orders by length first, so "99" sorts before "100"; strings of equal length are compared by
    /// text.
    /// </summary>
    public class ExtensionComparer : System.Collections.IComparer
    {
        int System.Collections.IComparer.Compare(Object first, Object second)
        {
            // Extensions should be all the same length (after leading spaces removed),
            // so compare based on that first and secondarily on characters). No need to skip leading spaces.
            // X and VDN extensions are sometimes alphanumeric starting with X.
            string st1 = first.ToString();
            string st2 = second.ToString();
            int comp = 0;
            if (st1.Length > st2.Length)
                comp = 1;
            else if (st1.Length < st2.Length)
                comp = -1;
            else
                comp = st1.CompareTo(st2);
            return comp;
        }
    }
}
