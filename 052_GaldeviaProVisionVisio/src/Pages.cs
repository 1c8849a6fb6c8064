/*
 * Wraps a pages collection object, reading its count and items and adding pages through late-bound
 * calls, and returning each page in a new Page wrapper.
 */
using System;

namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff767889(v=office.15).aspx">Pages MSDN</a>
    /// </summary>
    public class Pages : COMObject
    {
        internal Pages(object pages) : base(pages) { }

        public short Count
        {
            // Unboxing to short throws InvalidCastException if Count comes back boxed as any other
            // numeric type.
            get { return (short)this.GetProperty("Count"); }
        }

        public Page this[Object nameOrIndex] {
            get { return new Page(this.GetProperty("ItemU", nameOrIndex)); }
        }

        /// <summary>
        /// Adds a new page
        /// </summary>
        /// <returns>Page Instance</returns>
        public Page Add()
        {
            return new Page(this.InvokeMethod("Add"));
        }
    }
}
