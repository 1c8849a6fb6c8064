using System;

namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768794(v=office.15).aspx">Shape MSDN</a>
    /// </summary>
    public class Shape : COMObject
    {
        /// <summary>
        /// Name of Shape
        /// </summary>
        public string Name {
            get { return this.GetProperty("Name") as string; }
            set { this.SetProperty("Name", value); }
        }

        /// <summary>
        /// Layer display name.
        /// </summary>
        public string ScreenTip
        {
            get { return this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowMisc, VisCellIndices.visSLOJumpDirX).FormulaU; }
            set {
                // The cell is fetched once more to write the formula. The local variable is not
                // read.
                var def = this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowMisc, VisCellIndices.visSLOJumpDirX).COMInstance;
                this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowMisc, VisCellIndices.visSLOJumpDirX).FormulaU = value; }
        }

        public string ShapeLineColor
        {
            set
            {
                var def = this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowLine, VisCellIndices.visCharacterColor).COMInstance;
                // The formula string is written unchanged, so it must be valid for that cell, with
                // units or quotes included.
                this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowLine, VisCellIndices.visCharacterColor).FormulaU = value;
            }
        }

        public string ShapeLinePattern
        {
            set
            {
                var def = this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowLine, VisCellIndices.visScratchA).COMInstance;
                this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowLine, VisCellIndices.visScratchA).FormulaU = value;
            }
        }

        public string Text {
            // With the as cast, a non-string result becomes null.
            get { return this.GetProperty("Text") as string; }
            set { this.SetProperty("Text", value); } 
        }

        public string Data1
        {
            get { return this.GetProperty("Data1") as string; }
            set { this.SetProperty("Data1", value); }
        }

        public string Data2
        {
            get { return this.GetProperty("Data2") as string; }
            set { this.SetProperty("Data2", value); }
        }

        public string Data3
        {
            get { return this.GetProperty("Data3") as string; }
            set { this.SetProperty("Data3", value); }
        }

        public Characters Characters { 
            get { return new Characters(this.GetProperty("Characters")); }
        }

        public Shapes Shapes {
            get { return new Shapes(this.GetProperty("Shapes")); }
        }

        /// <summary>
        /// X position of shape
        /// </summary>
        public double X
        {
            // The empty unit string returns the value in the cell's own units.
            get { return this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowXFormIn, VisCellIndices.visCharacterFont).get_Result(""); }
        }

        /// <summary>
        /// Y position of shape
        /// </summary>
        public double Y
        {
            get { return this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowXFormIn, VisCellIndices.visCharacterColor).get_Result(""); }
        }

        /// <summary>
        /// Width of the shape
        /// </summary>
        public double Width
        {
            get { return this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowXFormIn, VisCellIndices.visScratchA).get_Result(""); }
        }

        /// <summary>
        /// Height of the shape
        /// </summary>
        public double Height
        {
            get { return this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowXFormIn, VisCellIndices.visLineRounding).get_Result(""); }
        }

        public Cell ConnectionPointX
        {
            get { return this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowXFormIn, VisCellIndices.visCharacterFont); }
        }
            
        /// <summary>
        /// Begin X cell
        /// </summary>
        public Cell BeginX {
            get { return this.get_CellsU("BeginX"); }
        }

        /// <summary>
        /// End X cell
        /// </summary>
        public Cell EndX {
            get { return this.get_CellsU("EndX"); }
        }

        /// <summary>
        /// LineWeight of shape
        /// </summary>
        public double LineWeight {
            // Given in points, so the value does not depend on the drawing's units.
            get { return this.get_CellsU("LineWeight").get_Result("pt"); }
            set { this.get_CellsU("LineWeight").set_Result("pt", value); }
        }

        /// <summary>
        /// LinePattern of the shape
        /// </summary>
        public int LinePattern {
            get { return (int)this.get_CellsU("LinePattern").get_Result(""); }
            set { this.get_CellsU("LinePattern").set_Result("", value); }
        }

        /// <summary>
        /// Color of shapes line
        /// </summary>
        public int LineColor {
            get { return (int)this.get_CellsU("LineColor").get_Result(""); }
            set { this.get_CellsU("LineColor").set_Result("", value); }
        }

        /// <summary>
        /// Color of character
        /// </summary>
        public int CharacterColor
        {
            // The section, row and cell indexes are passed as shorts in get_CellsSRC.
            get { return (int)this.get_CellsSRC(VisSectionIndices.visSectionCharacter, VisRowIndices.visRowReviewer, VisCellIndices.visCharacterColor).get_Result(""); }
            set { this.get_CellsSRC(VisSectionIndices.visSectionCharacter, VisRowIndices.visRowReviewer, VisCellIndices.visCharacterColor).set_Result("", value); }
        }

        /// <summary>
        /// Orthogonal, straight line etc.
        /// <value>Orthogonal = 2, StraightLine = 1</value>
        /// </summary>
        public int ShapeRouteStyle
        {
            get { return (int)this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowShapeLayout, VisCellIndices.visXGridOrigin).get_Result(""); }
            set { this.get_CellsSRC(VisSectionIndices.visSectionObject, VisRowIndices.visRowShapeLayout, VisCellIndices.visXGridOrigin).set_Result("", value); }
        }

        /// <summary>
        /// Text angle of the text of the shape
        /// </summary>
        public int TxtAngle
        {
            // Read and written in degrees. The cast to int drops any fraction.
            get { return (int)this.get_CellsU("TxtAngle").get_Result("degree"); }
            set { this.get_CellsU("TxtAngle").set_Result("degree", value); }
        }

        /// <summary>
        /// On activated event, used by JUMP shapes
        /// </summary>
        public string EventDblClick
        {
            get { return this.get_CellsU("EventDblClick").FormulaU; }
            set { this.get_CellsU("EventDblClick").FormulaU = value; }
        }



        /// <summary>
        /// Gets cells from Row and column in Object section
        /// </summary>
        /// <param name="row">Row of Cell</param>
        /// <param name="column">Column of Cell</param>
        /// <returns>Cell instance</returns>
        public Cell get_CellsSRC(VisSectionIndices section, VisRowIndices row, VisCellIndices column)
        {
            // Each index is cast to short because CellsSRC takes 16-bit arguments.
            return new Cell(this.GetProperty("CellsSRC", (short)section, (short)row, (short)column));
        }

        /// <summary>
        /// Gets a cell by cell name
        /// </summary>
        /// <param name="cellName">Name of a cell as in documentation</param>
        /// <returns></returns>
        public Cell get_CellsU(string cellName)
        {
            return new Cell(this.GetProperty("CellsU", cellName));
        }

        /// <summary>
        /// Set shape to front
        /// </summary>
        public void BringToFront()
        {
            this.InvokeMethod("BringToFront");
        }

        /// <summary>
        /// Set shape to new send to back
        /// </summary>
        public void SendToBack()
        {
            this.InvokeMethod("SendToBack");
        }

        /// <summary>
        /// Gets custom property of a shape
        /// </summary>
        /// <param name="name">Name of the custom property</param>
        /// <returns>The value of the set object</returns>
        public string GetCustomProperty(string name)
        {
            string ret = null;
            try {
                // The quotes are removed so that a string formula such as "abc" in quotes returns
                // abc. Any failure, including a missing row, becomes MissingFieldException.
                ret = this.get_CellsU("Prop."+name).FormulaU.Replace("\"", "");
            } catch {
                throw new MissingFieldException(string.Format("Custom Property {0} not found", name));
            }

            return ret;
        }
        
        public void GotoPageOnDblClick(string pageName)
        {
            // The page name is inserted unescaped, so a double quote inside pageName breaks the
            // formula.
            this.EventDblClick = string.Format("GOTOPAGE(\"{0}\")", pageName);
        }

        internal Shape(object shape) : base(shape) { } //shapes shall only be read in from another 
    }
}
