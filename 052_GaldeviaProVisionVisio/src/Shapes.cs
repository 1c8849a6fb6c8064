using System;

namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768147(v=office.15).aspx">Shapes MSDN</a>
    /// </summary>
    public class Shapes : COMObject
    {
        internal Shapes(object shapes) : base(shapes) { }

        /// <summary>
        /// Shapes (Number of shapes on page)
        /// </summary>
        public int Count
        {
            // The unboxing cast assumes the collection reports its count as an Int32.
            get { return (int)this.GetProperty("Count"); }
        }

        /// <summary>
        /// Shapes item of shape with nameUIDorIndex name
        /// </summary>
        /// <param name="nameUIDorIndex"></param>
        /// <returns>Shape</returns>
        public Shape this[Object nameUIDorIndex] {
            // ItemU looks items up by universal name, so localized names may not match. An index,
            // name or ID is passed through unchanged.
            get { return new Shape(this.GetProperty("ItemU", nameUIDorIndex)); }
        }
    }
}
