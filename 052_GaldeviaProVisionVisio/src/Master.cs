namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768029(v=office.15).aspx">Master MSDN MASTER</a>
    /// </summary>
    public class Master : COMObject
    {
        internal Master(object master) : base(master) { }

        /// <summary>
        /// Shapes in master
        /// </summary>
        public Shapes Shapes
        {
            get { return new Shapes(this.GetProperty("Shapes")); }
        }

        /// <summary>
        /// PageSheet in master, describes the the page (used for Visiotypes)
        /// </summary>
        public Shape PageSheet
        {
            get { return new Shape(this.GetProperty("PageSheet")); }
        }

        /// <summary>
        /// Name of shape
        /// </summary>
        public string Name
        {
            get { return this.GetProperty("Name").ToString(); }
        }

        /// <summary>
        /// Width of master
        /// </summary>
        public double PageWidth {
            // Empty units return the result in the cell's own units, so the number depends on how
            // the page size was entered.
            get { return this.PageSheet.get_CellsU("PageWidth").get_Result(""); }
        }

        /// <summary>
        /// Height of master
        /// </summary>
        public double PageHeight {
            get { return this.PageSheet.get_CellsU("PageHeight").get_Result(""); }
        }
    }
}
