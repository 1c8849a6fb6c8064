using System.Linq;

namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768268(v=office.15).aspx">Cell class from MSDN</a>
    /// </summary>
    public class Cell : COMObject
    {
        
        /// <summary>
        /// Returns formula since result cannot be found in all cases
        /// </summary>
        public string FormulaU
        {
            // The getter throws NullReferenceException if the automation call returns null,
            // because ToString is called on the result without a check.
            get { return GetProperty("FormulaU").ToString(); }
            set { SetProperty("FormulaU", value); }
        }

        internal Cell(object cell) : base(cell) { }

        /// <summary>
        /// Gets the result
        /// </summary>
        /// <param name="unitsNameOrCode">Name of Result</param>
        /// <returns>double value</returns>
        public double get_Result(object unitsNameOrCode)
        {
            // The unboxing cast requires the returned value to be a boxed double. Any other
            // numeric type throws InvalidCastException.
            return (double) GetProperty("Result", unitsNameOrCode);
        }

        /// <summary>
        /// Sets the result
        /// </summary>
        /// <param name="unitsNameOrCode">Name of Result</param>
        /// <param name="value">Value to set to the result</param>
        public void set_Result(object unitsNameOrCode, double value)
        {
            SetProperty("Result", unitsNameOrCode, value);
        }

        /// <summary>
        /// Glues object to a shape
        /// </summary>
        /// <param name="connectionPoint">Cell to connect too</param>
        public void GlueTo(Cell connectionPoint)
        {
            // The wrapped COM instance is passed, not the wrapper, because late binding cannot
            // marshal a C# wrapper type.
            InvokeMethod("GlueTo", connectionPoint.COMInstance);
        }

        /// <summary>
        /// Glues a object to a shapes position
        /// </summary>
        /// <param name="shape">The shape of a master or shape</param>
        /// <param name="xPos">x position</param>
        /// <param name="yPos">y position</param>
        public void GlueToPos(Shape shape, double xPos, double yPos)
        {
            // The position is a fraction of the target shape's width and height. For example, 0.5,
            // 1 is the middle of the top edge.
            InvokeMethod("GlueToPos", shape.COMInstance, xPos, yPos);
        }

        /// <summary>
        /// Glue object to a shape's top
        /// </summary>
        /// <param name="shape">Shape(or Master) to glue object to</param>
        public void GlueToTop(Shape shape)
        {
            // 0.5 across and 1 up, which is the middle of the top edge.
            this.GlueToPos(shape, 0.5, 1);
        }

        /// <summary>
        /// Glue object to a shape's bottom
        /// </summary>
        /// <param name="shape">Shape(or Master) to glue object to</param>
        public void GlueToBottom(Shape shape)
        {
            // 0.5 across and 0 up, which is the middle of the bottom edge.
            this.GlueToPos(shape, 0.5, 0);
        }

        /// <summary>
        /// Glue object to a shape's left
        /// </summary>
        /// <param name="shape">Shape(or Master) to glue object to</param>
        public void GlueToLeft(Shape shape)
        {
            // 0 across and 0.5 up, which is the middle of the left edge.
            this.GlueToPos(shape, 0, 0.5);
        }

        /// <summary>
        /// Glue object to a shape's right
        /// </summary>
        /// <param name="shape">Shape(or Master) to glue object to</param>
        public void GlueToRight(Shape shape)
        {
            // 1 across and 0.5 up, which is the middle of the right edge.
            this.GlueToPos(shape, 1, 0.5);
        }
    }
}
