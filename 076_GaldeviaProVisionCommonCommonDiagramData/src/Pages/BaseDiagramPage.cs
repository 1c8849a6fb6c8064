/*
 * Builds one diagram page. Draw creates the concrete page T by reflection through its non-public
 * constructor, which adds a fresh page to the drawer, and then names the page, runs the subclass's
 * OnDraw and resizes the page to fit its contents. Subclasses drop shapes and can call DrawPanels
 * to frame that content with eight panel masters placed around its bounding box. Dropped shapes
 * are filled by walking the shape tree and replacing column tags in each shape's Data1 template
 * with values from the drawer's dataset or from a single row. DrawPanels, DrawPanel and
 * DisplayData do nothing once the drawer reports Cancelled.
 */
using Galdevia.ProVision.Visio;
using System;
using System.Data;
using System.Reflection;

namespace Galdevia.ProVision.Common.CommonDiagramData.Pages
{
    /// <summary>
    /// T is the concrete page type itself; Draw builds an instance of T by reflection, so every
    /// subclass needs a non-public constructor taking its diagram drawer.
    /// </summary>
    public abstract class BaseDiagramPage<T>
    {
        #region Constants

        /// <summary>
        /// Margin added on every side of the content's bounding box before the panels are placed
        /// around it.
        /// </summary>
        protected const double MIN_DISTANCE = 0.5;
        protected const int ALL_PANELS = 8;

        //Panel Masters
        protected const string MASTER_LEFT_PANEL = "Left Panel";
        /// <summary>
        /// Like the other panel names, this is looked up in the drawer's Masters by GetMaster,
        /// which throws if the stencil lacks it.
        /// </summary>
        protected const string MASTER_RIGHT_PANEL = "Right Panel";
        protected const string MASTER_BOTTOM_PANEL = "Bottom Panel";
        protected const string MASTER_TOP_PANEL = "Top Panel";
        protected const string MASTER_BOTTOMLEFT_PANEL = "Bottom Left Panel";
        protected const string MASTER_BOTTOMRIGHT_PANEL = "Bottom Right Panel";
        protected const string MASTER_TOPLEFT_PANEL = "Top Left Panel";
        protected const string MASTER_TOPRIGHT_PANEL = "Top Right Panel";

        /// <summary>
        /// A column named Name gives the tag "[Name]", which DisplayData searches for in a shape's
        /// label template.
        /// </summary>
        private const string FORMAT_TAG = "[{0}]";

        #endregion

        #region Members

        /// <summary>
        /// Added to the drawer in the constructor; every drop, rename and resize in this class
        /// targets it.
        /// </summary>
        protected readonly Page mPage;
        private readonly BaseDiagramDrawer mDiagramDrawer;

        #endregion

        #region Propeties

        /// <summary>
        /// Assigned to the page's Name before OnDraw runs.
        /// </summary>
        protected abstract string PageName { get; }
        #endregion

        #region Constructors

        protected BaseDiagramPage(BaseDiagramDrawer diagramDrawer)
        {
            if ( diagramDrawer == null )
            {
                throw new ArgumentNullException("Undefined diagram drawer");
            }
            mDiagramDrawer = diagramDrawer;
            // Each constructed instance adds a new page to the drawer at once, before any drawing
            // happens.
            mPage = mDiagramDrawer.Pages.Add();
        }

        #endregion

        #region Public Methods

        public static void Draw(BaseDiagramDrawer diagramDrawer)
        {
            // For class X : BaseDiagramPage<X> this passes; any other T throws here, before any
            // page is created.
            if(!typeof(T).IsSubclassOf(typeof(BaseDiagramPage<T>)))
            {
                throw new InvalidCastException();
            }
            
            // CreateInstance with NonPublic finds the subclass constructor that takes the drawer;
            // the new instance's private Draw then runs.
            try
            {
                ((BaseDiagramPage<T>) typeof(T).InvokeMember(
                    string.Empty,
                    BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic,
                    null,
                    null,
                    new object[] { diagramDrawer })).Draw();
            }
            catch( TargetInvocationException ex ) // invoked ctor threw exception so rethrow it here.
            {
                throw ex.InnerException != null ? ex.InnerException : ex;
            }

        }
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Subclass draws its content onto mPage here, after the page is named and before it is
        /// resized.
        /// </summary>
        protected abstract void OnDraw();
        #endregion

        #region Virtual Methods

        protected virtual void DrawPanels()
        {
            if (!mDiagramDrawer.Cancelled)
            {
                double left, top, right, bottom;

                // The extents cover everything already dropped, so this must run after the content
                // is drawn.
                mPage.BoundingBox(VisBoundingBoxArgs.visBBoxExtents, out left, out top, out right, out bottom);

                // Here top is decreased and bottom increased, so in this method top holds the
                // lower edge and bottom the upper one.
                left -= MIN_DISTANCE;
                top -= MIN_DISTANCE;
                right += MIN_DISTANCE;
                bottom += MIN_DISTANCE;

                Master leftPanel = GetMaster(MASTER_LEFT_PANEL);
                Master rightPanel = GetMaster(MASTER_RIGHT_PANEL);
                Master bottomPanel = GetMaster(MASTER_BOTTOM_PANEL);
                Master topPanel = GetMaster(MASTER_TOP_PANEL);
                Master bottomLeftPanel = GetMaster(MASTER_BOTTOMLEFT_PANEL);
                Master bottomRightPanel = GetMaster(MASTER_BOTTOMRIGHT_PANEL);
                Master topLeftPanel = GetMaster(MASTER_TOPLEFT_PANEL);
                Master topRightPanel = GetMaster(MASTER_TOPRIGHT_PANEL);

                double leftWidth = leftPanel.Shapes[1].Width;
                double bottomWidth = bottomPanel.Shapes[1].Width;
                double rightWidth = rightPanel.Shapes[1].Width;
                double topWidth = topPanel.Shapes[1].Width;
                double bottomLeftWidth = bottomLeftPanel.Shapes[1].Width;
                double bottomRightWidth = bottomRightPanel.Shapes[1].Width;
                double topLeftWidth = topLeftPanel.Shapes[1].Width;
                double topRightWidth = topRightPanel.Shapes[1].Width;

                double leftHeight = leftPanel.Shapes[1].Height;
                double bottomHeight = bottomPanel.Shapes[1].Height;
                double rightHeight = rightPanel.Shapes[1].Height;
                double topHeight = topPanel.Shapes[1].Height;

                // Stretches the box to fit the tallest side panel and the widest top or bottom
                // panel: top=1, bottom=3, leftHeight=4 gives bottom=5.
                bottom = Math.Max(bottom, Math.Max(leftHeight, rightHeight) + top);
                right = Math.Max(right, Math.Max(bottomWidth, topWidth) + left);

                // Centre for the horizontal panels, shifted by half the side-width difference:
                // left=0, right=10, leftWidth=1, rightWidth=2 gives 5.5.
                double width = (right + left + rightWidth - leftWidth) / 2.0;
                double height = (bottom + top) / 2.0;

                // Passes 0 to 7 to DisplayPanelData in this order: left, right, bottom, top, then
                // the four corners.
                int index = 0;
                // Drop positions are shape centres, so each side panel sits half its width outside
                // the box.
                DrawPanel(leftPanel, left - leftWidth / 2.0, height, index++);
                DrawPanel(rightPanel, right + rightWidth / 2.0, height, index++);
                DrawPanel(bottomPanel, width, top - bottomHeight / 2.0, index++);
                DrawPanel(topPanel, width, bottom + topHeight / 2.0, index++);
                // Corners sit on the box's y edges and share the side panel's outer edge: left=0,
                // leftWidth=1, corner width 0.4 gives x=-0.8, spanning -1 to -0.6.
                DrawPanel(bottomLeftPanel, left - (leftWidth - bottomLeftWidth / 2.0), top, index++);
                DrawPanel(bottomRightPanel, right + (rightWidth - bottomRightWidth / 2.0), top, index++);
                DrawPanel(topLeftPanel, left - (leftWidth - topLeftWidth / 2.0), bottom, index++);
                DrawPanel(topRightPanel, right + (rightWidth - topRightWidth / 2.0), bottom, index++);
            }
        }

        /// <summary>
        /// The default fills every panel from the drawer's whole dataset and ignores index;
        /// overrides can use index to tell the panels apart.
        /// </summary>
        protected virtual void DisplayPanelData(Shape shape, int index)
        {
            DisplayDataset(shape, mDiagramDrawer.Dataset);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Applies one row to the shape and then depth-first to all nested shapes; Visio
        /// collections are 1-based.
        /// </summary>
        protected virtual void DisplayDataRow(Shape shape, DataRow datarow)
        {
            DisplayData(shape, null, datarow);
            for (int i = 1; i <= shape.Shapes.Count; i++)
            {
                DisplayDataRow(shape.Shapes[i], datarow);
            }
        }

        /// <summary>
        /// Each shape in the tree picks its own table by the name held in its Data3.
        /// </summary>
        protected void DisplayDataset(Shape shape, DataSet dataset)
        {
            DisplayData(shape, dataset, null);
            for (int i = 1; i <= shape.Shapes.Count; i++)
            {
                DisplayDataset(shape.Shapes[i], dataset);
            }
        }

        protected void DrawPanel(Master master, double xPos, double yPos, int index = 0)
        {
            if (!mDiagramDrawer.Cancelled)
            {
                Shape panel = mPage.Drop(master, xPos, yPos);
                DisplayPanelData(panel, index);
            }
        }
        #endregion

        #region Private Methods

        private void Draw()
        {
            mPage.Name = PageName;
            OnDraw();

            mPage.ResizeToFitContents();
        }

        /// <summary>
        /// Data1 holds the label template, Data2 the text used when a column is null, and Data3 the
        /// table name.
        /// </summary>
        private void DisplayData(Shape shape, DataSet dataset, DataRow datarow)
        {
            if (!mDiagramDrawer.Cancelled)
            {
                if (shape != null)
                {
                    string oldLabel = shape.Data1;
                    string emptyValue = shape.Data2;
                    string tableName = shape.Data3;

                    DataRow[] selectedRows = null;

                    // A given row takes precedence over the dataset; a missing table leaves
                    // selectedRows null and the label untouched.
                    if (datarow != null)
                    {
                        selectedRows = new DataRow[] { datarow };
                    }
                    else if (dataset != null && dataset.Tables.Contains(tableName))
                    {
                        // Select with no filter returns all rows, and each row becomes one line of
                        // the label.
                        selectedRows = dataset.Tables[tableName].Select();
                    }

                    if (selectedRows != null && !string.IsNullOrEmpty(oldLabel))
                    {
                        bool areSubstitutedValues = false;
                        string newLabel = string.Empty;

                        foreach (DataRow row in selectedRows)
                        {
                            string auxLabel = oldLabel;

                            foreach (DataColumn column in row.Table.Columns)
                            {
                                string tag = GetTag(column);

                                if (auxLabel.Contains(tag))
                                {
                                    areSubstitutedValues = true;
                                    // A null column replaces the whole line with emptyValue, so
                                    // "[A] - [B]" with A null and emptyValue "n/a" yields "n/a";
                                    // tags inside emptyValue are still replaced.
                                    if (row.IsNull(column) && !string.IsNullOrEmpty(emptyValue))
                                    {
                                        auxLabel = emptyValue;
                                    }

                                    auxLabel = auxLabel.Replace(tag, GetDisplayValue(shape, row[column]));
                                }
                            }

                            newLabel += auxLabel + "\n";
                        }

                        // Strips the newline added after the last row.
                        newLabel = newLabel.TrimEnd('\n');

                        // With zero rows the label becomes empty. Clearing Data1 makes later
                        // passes skip this shape through the IsNullOrEmpty check.
                        if (areSubstitutedValues || selectedRows.Length < 1)
                        {
                            shape.Text = newLabel.Replace("\\n", "\n").Replace("\\t", "\t");
                            shape.Data1 = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any lookup exception is caught and its message is carried into the ArgumentException
        /// thrown when no master was found.
        /// </summary>
        protected Master GetMaster(string masterName)
        {
            Master master = null;
            string errMsg = string.Empty;
            try
            {
                int mastCount = mDiagramDrawer.Masters.Count;
                master = mDiagramDrawer.Masters[masterName];
                for (int i = 1; i <= mastCount; i++)
                {
                    string name = mDiagramDrawer.Masters[i].Name;
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message.Trim();
            }
            if (master == null)
            {
                throw new ArgumentException(string.Format("Failed to load master {0} from stencil. {1}", masterName, errMsg));
            }
            return master;
        }

        /// <summary>
        /// Depth-first search through nested shapes that returns the first shape with that Name, or
        /// null; the loop stops as soon as a match is found.
        /// </summary>
        protected static Shape GetShape(Shapes shapes, string name)
        {
            Shape auxShape = null;
            for (int i = 1; i <= shapes.Count && auxShape == null; i++)
            {
                Shape shape = shapes[i];
                if (shape.Name == name)
                {
                    auxShape = shape;
                }
                else
                {
                    auxShape = GetShape(shape.Shapes, name);
                }
            }
            return auxShape;
        }

        private static string GetTag(DataColumn column)
        {
            return string.Format(FORMAT_TAG, column.ColumnName);
        }

        /// <summary>
        /// A DBNull value becomes an empty string; a bool's "True" or "False" is looked up as a
        /// custom property of the shape, and the raw text is kept if that lookup fails.
        /// </summary>
        private static string GetDisplayValue(Shape shape, object value)
        {
            string displayValue = value.ToString();
            if (value is bool)
            {
                try
                {
                    displayValue = shape.GetCustomProperty(displayValue);
                }
                catch (MissingFieldException)
                { //  in some visio version the GetCustomProperty method crashes ifthere is not Property named <shape.Name>_<value> (visio's bug?).
                }
            }
            return displayValue;
        }
        #endregion
    }
}
