using System;

namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768703(v=office.15).aspx">Page MSDN</a>
    /// </summary>
    public class Page : COMObject
    {
        public string Name { 
            // With the as cast, a non-string value gives null instead of throwing.
            get { return this.GetProperty("Name") as string; }
            set { this.SetProperty("Name", value); }
        }
        
        public Shapes Shapes { 
            get { return new Shapes(this.GetProperty("Shapes")); }
        }

        /// <summary>
        /// Page sheet containing page settings
        /// </summary>
        public Shape PageSheet {
            get { return new Shape(this.GetProperty("PageSheet")); }
        }

        /// <summary>
        /// Page Width cell
        /// </summary>
        public Cell PageWidthCell {
            get { return this.PageSheet.get_CellsU("PageWidth"); }
        }

        /// <summary>
        /// Page height cell
        /// </summary>
        public Cell PageHeightCell {
            get { return this.PageSheet.get_CellsU("PageHeight"); }
        }

        /// <summary>
        /// Page Width
        /// </summary>
        public double PageWidth { 
            // Empty units return the value in the cell's own units. The setter writes in the same
            // units.
            get { return this.PageWidthCell.get_Result(""); }
            set { this.PageWidthCell.set_Result("", value); }
        }

        /// <summary>
        /// Page Height
        /// </summary>
        public double PageHeight { 
            get { return this.PageHeightCell.get_Result(""); }
            set { this.PageHeightCell.set_Result("", value); }
        }

        /// <summary>
        /// Left margin
        /// </summary>
        public double PageLeftMargin
        {
            get { return this.PageSheet.get_CellsU("PageLeftMargin").get_Result(""); }
        }

        /// <summary>
        /// Right Margin
        /// </summary>
        public double PageRightMargin
        {
            get { return this.PageSheet.get_CellsU("PageRightMargin").get_Result(""); }
        }

        /// <summary>
        /// Top Margin
        /// </summary>
        public double PageTopMargin
        {
            get { return this.PageSheet.get_CellsU("PageTopMargin").get_Result(""); }
        }

        /// <summary>
        /// Bottom Margin
        /// </summary>
        public double PageBottomMargin
        {
            get { return this.PageSheet.get_CellsU("PageBottomMargin").get_Result(""); }
        }

        /// <summary>
        /// Papir Format
        /// </summary>
        public VisPaperSizes PaperKind {
            // The result is a double, so it is truncated to int before the cast to the enum. An
            // undefined number still converts without error.
            get { return (VisPaperSizes)(int)this.PageSheet.get_CellsU("PaperKind").get_Result(""); }
            set { this.PageSheet.get_CellsU("PaperKind").set_Result("", (int)value); }
        }

        public bool OnPage
        {
            // Boolean.Parse accepts only "True" or "False", ignoring case. A formula such as "1"
            // or "TRUE()" throws FormatException.
            get { return Boolean.Parse(PageSheet.get_CellsU("OnPage").FormulaU); }
            // bool.ToString produces "True" or "False", which the getter can parse back.
            set { PageSheet.get_CellsU("OnPage").FormulaU = value.ToString(); }
        }

        internal Page(object page) : base(page) { }

        /// <summary>
        /// Drops object to page
        /// </summary>
        /// <param name="objectToDrop">Object to drop</param>
        /// <param name="xPos">X position</param>
        /// <param name="yPos">Y position</param>
        /// <returns>Shape instance</returns>
        public Shape Drop(COMObject objectToDrop, double xPos, double yPos)
        {
            // Any wrapper can be dropped, such as a Master or a Shape. Its raw COM instance is
            // passed.
            return new Shape(this.InvokeMethod("Drop", objectToDrop.COMInstance, xPos, yPos));
        }

        /// <summary>
        /// Get bounding box since it's ByRef
        /// </summary>
        /// <param name="flags">BoundingBox flags</param>
        /// <param name="left">Left of BB ByRef</param>
        /// <param name="bottom">Bottom of BB ByRef</param>
        /// <param name="right">Right of BB ByRef</param>
        /// <param name="top">Top of BB ByRef</param>
        public void BoundingBox(VisBoundingBoxArgs flags, out double left, out double bottom, out double right, out double top) {
            // The first argument is cast to short because BoundingBox expects a 16-bit flag. The
            // four NaN values are placeholders that the by-reference call overwrites.
            object[] arguements = new object[5] { (short)flags, double.NaN, double.NaN, double.NaN, double.NaN };

            // The modifier count must equal the argument count, which is five.
            System.Reflection.ParameterModifier myModifiers = new System.Reflection.ParameterModifier(5);

            // Only the flags argument is passed by value. Indexes 1 to 4 receive the output
            // coordinates.
            myModifiers[0] = false;
            myModifiers[1] = true;
            myModifiers[2] = true;
            myModifiers[3] = true;
            myModifiers[4] = true;

            this.InvokeMethodByRef("BoundingBox", arguements, myModifiers);

            // The values are read from the same array after the call, because that is where the
            // by-reference results are written back.
            left = (double)arguements[1];
            bottom = (double)arguements[2];
            right = (double)arguements[3];
            top = (double)arguements[4];
        }

        /// <summary>
        /// Drects a rectangle
        /// </summary>
        /// <param name="startX">Start X</param>
        /// <param name="startY">Start Y</param>
        /// <param name="endX">End X</param>
        /// <param name="endY">End Y</param>
        /// <returns>Shape instance</returns>
        public Shape DrawRectagle(double startX, double startY, double endX, double endY)
        {
            return new Shape(this.InvokeMethod("DrawRectangle", startX, startY, endX, endY));
        }
        
        public void ResizeToFitContents()
        {
            this.InvokeMethod("ResizeToFitContents");
        }

        public void Delete(short renumberPages)
        {
            // The number is passed as a short to match the parameter type of the COM method.
            this.InvokeMethod("Delete", renumberPages);
        }

        /// <summary>
        /// Finds printer height & width, resizes the page
        /// </summary>
        public void ResizeToPrintableSize()
        {
            // Only Letter and A4 are handled. Every other paper kind throws before any cell is
            // changed.
            switch (PaperKind)
            {
                case VisPaperSizes.visPaperSizeLetter:
                    // The sizes are written as formulas with explicit units, so they stay correct
                    // whatever the page's measurement units are.
                    PageWidthCell.FormulaU = "8.5 in";
                    PageHeightCell.FormulaU = "11 in";
                    break;
                case VisPaperSizes.visPaperSizeA4:
                    PageWidthCell.FormulaU = "210 mm";
                    PageHeightCell.FormulaU = "297 mm";
                    break;
                default:
                    throw new NotImplementedException(String.Format("Resizing to paper size {0} is not implemented", PaperKind.ToString()));
            }
            // This must run after the size formulas are written. The margins are read and
            // subtracted in the cell's own units, leaving the printable area. For example, A4
            // width with 10 mm margins on each side becomes 210 − 20 = 190 mm.
            PageWidth -= PageLeftMargin + PageRightMargin;
            PageHeight -= PageBottomMargin + PageTopMargin;
        }
    }
}
