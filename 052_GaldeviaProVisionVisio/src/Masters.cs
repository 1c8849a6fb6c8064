using System;

namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768509(v=office.15).aspx">Masters MSDN</a> Masters contains all objects from a Visio template file
    /// </summary>
    public class Masters : COMObject
    {
        internal Masters(object masters) : base(masters) { }

        /// <summary>
        /// Shapes Master Collection (Number of Masters)
        /// </summary>
        public short Count
        {
            get { return (short)this.GetProperty("Count"); }
        }

        /// <summary>
        /// Item of masters by name,fully qualified UID or numerical index
        /// </summary>
        /// <param name="nameUIDorIndex">Name, UID if exits or index</param>
        /// <returns>Master (visio object)</returns>
        public Master this[Object nameUIDorIndex] {
            // ItemU uses the universal name, so a localized master name may not resolve.
            get { return new Master(this.GetProperty("ItemU", nameUIDorIndex)); }
        }
    }
}
