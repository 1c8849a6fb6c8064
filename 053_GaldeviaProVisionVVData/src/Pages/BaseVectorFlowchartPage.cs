using System.Collections.Generic;
using System.Drawing;

using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramData.Pages;
using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.VV.Data.Pages
{
    /// <summary>
    /// Represents a generic flowchart of the Vector Viewer page.
    /// </summary>
    /// <typeparam name="T">The type of the page.</typeparam>
    /// <remarks>Does NOT add the vector's navigational controls.</remarks>
    internal abstract class BaseVectorFlowchartPage<T> : BaseVVPage<T>
    {
        #region Constants

        private const string VECTOR_TITLE_FORMAT = "Vector {0} {1}";
        
        /// <summary>
        /// Grid cells count in columns and rows; START_CELL is above the first step and references
        /// go in column 0 to the left.
        /// </summary>
        protected static readonly Point START_CELL = new Point(1, 0);
        protected static readonly Point FIRST_STEP_CELL = new Point(1, 1);
        protected static readonly Point FIRST_VEC_REF_CELL = new Point(0, 1);

        #endregion Constants

        #region Fields

        protected List<VVTables.StepRow> mSteps;
        protected readonly Dictionary<Point, Shape> mShapes;
        protected readonly Dictionary<VVTables.StepRow, StepElement> mStepElements;
        protected readonly Dictionary<VVTables.StepRow, StepElement> mGotoElements;

        protected readonly double mMinHorizontalDistance; // at least width + horizontal spacing
        protected readonly double mMinVerticalDistance; // at least height + vertical spacing

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the page name of the current vector to be drawn.
        /// </summary>
        protected override string PageName
        {
            get { return GetPageName(mDiagramDrawer.Vector); }
        }

        /// <summary>
        /// Gets the last possible point to draw the start of the next branch.
        /// </summary>
        /// <remarks>
        /// Examples:
        /// 1. Always int.MaxValue for single vector pages.
        /// 2. Normally int.MaxValue for multi-page vectors.
        /// 2. RecommendedHorizontalExtent * 2 for multi-page vectors that are being merged for printing.
        /// </remarks>
        protected virtual Point LastStepCell
        {
            get { return new Point(int.MaxValue, int.MaxValue); }
        }

        private VVDiagramDrawer DiagramDrawer
        {
            get { return mDiagramDrawer; }
        }

        #endregion Properties

        #region Lifetime methods

        /// <summary>
        /// Initializes a generic flowchart page for Vector Viewer.
        /// </summary>
        /// <param name="diagramDrawer">The diagram drawer.</param>
        protected BaseVectorFlowchartPage(VVDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        {
            mShapes = new Dictionary<Point, Shape>();
            mStepElements = new Dictionary<VVTables.StepRow, StepElement>();
            mGotoElements = new Dictionary<VVTables.StepRow, StepElement>();

            mMinHorizontalDistance = 0.5;
            mMinVerticalDistance = 0.5;

            // One grid cell is the process shape's size plus 0.5 spacing on each axis, so shapes
            // in next cells never overlap.
            Shape lProcessShape = GetMaster(FlowchartType.Process.ToString()).Shapes[1];

            mMinHorizontalDistance += lProcessShape.Width;
            mMinVerticalDistance += lProcessShape.Height;
        }

        #endregion Lifetime methods

        #region Overridable methods

        /// <summary>
        /// Draws the flowchart of the vector and associated vector-level side panels.
        /// </summary>
        protected override void OnDraw()
        {
            // Shape and element maps are per vector; clearing them lets one page object draw
            // several vectors.
            mSteps = new List<VVTables.StepRow>(mDiagramDrawer.Vector.GetStepRows());
            mShapes.Clear();
            mStepElements.Clear();
            mGotoElements.Clear();

            DrawVector();
            DrawPanels();
        }

        /// <summary>
        /// Draws the main flowchart of the vector.
        /// </summary>
        protected virtual void DrawVector()
        {
            // draw each independent branch of vector steps
            for (int lBeginIndex = 0; !mDiagramDrawer.Cancelled && lBeginIndex < mSteps.Count; )
            {
                // draw branch and return next branch starting index
                lBeginIndex = DrawBranch(lBeginIndex);
            }

            // Drawn after all branches, since it links to the element of the first step, which
            // must already exist.
            DrawStart();

            // Goto targets may be in later branches, so goto flows are drawn only after every step
            // has its element.
            DrawGotoFlows();

            DrawIncomingVectorReferences();
        }

        /// <summary>
        /// Draws a step and its flow to the previous step or next step.
        /// </summary>
        /// <param name="step">The current step.</param>
        /// <param name="point">The location of the step.</param>
        /// <param name="prevElement">The previous step data or null.</param>
        /// <returns>Returns the newly created element that allows subsequent steps to link to it.</returns>
        protected virtual StepElement DrawStep(VVTables.StepRow step, Point point, StepElement prevElement)
        {
            // check if an unconditional goto step (no shape to draw)
            if (step.FlowchartType == FlowchartType.StepReferencing && step.IsConditionNull())
            {
                // Unconditional gotos draw no shape; DrawBranch links them by adding the previous
                // element to the goto map instead.
                throw new System.ArgumentException("Unconditional goto steps have no shapes to draw");
            }

            // draw the currlent step and link from the previous

            Shape lConditionShape = null;
            Shape lYesShape = null;

            // check if an unconditional step
            if (step.IsConditionNull())
            {
                lConditionShape = DrawElement(step, point);
            }
            else
            {
                // A conditional step is drawn as a decision with the step itself as a second shape
                // to its right, linked by a Yes flow.
                lConditionShape = DrawElement(step, FlowchartType.Decision, point);

                // Conditional goto steps have no shape on the yes side; their yes path is drawn
                // later as a goto flow.
                if (step.FlowchartType != FlowchartType.StepReferencing)
                {
                    // yes shape is drawn to the right of the step shape
                    Point lYesPoint = new Point(point.X + 1, point.Y);
                    lYesShape = DrawElement(step, lYesPoint);
                    DrawFlow(lConditionShape, lYesShape, FlowType.Yes);
                }
            }

            StepElement lStepElement = new StepElement(step, point, lConditionShape, lYesShape);
            // Dictionary.Add throws if the same step row is drawn twice in one vector.
            mStepElements.Add(step, lStepElement);

            if (step.FlowchartType == FlowchartType.StepReferencing)
            {
                mGotoElements.Add(step, lStepElement);
            }

            // The link from the previous step is drawn after the new shape exists; for the first
            // step of a vector prevElement is null and no link is drawn.
            DrawFlow(prevElement, lConditionShape);

            return lStepElement;
        }

        /// <summary>
        /// Draws a flow from a shape to another shape. 
        /// </summary>
        /// <param name="from">From shape.</param>
        /// <param name="to">To shape.</param>
        /// <param name="flowType">Flow type.</param>
        protected virtual void DrawFlow(Shape from, Shape to, FlowType flowType)
        {
            if (from != null && to != null)
            {
                // check if fail flow and show fail flows
                if (flowType != FlowType.Fail || VVConfig.Instance.ShowFailFlows)
                {
                    // get the connector master
                    Master lConnectorMaster = GetMaster(flowType.ToString());

                    // drop a connector in an arbitrary drawing location
                    Shape lConnectorShape = mPage.Drop(lConnectorMaster, 0, 0);

                    // get the begin and end points
                    Cell lBeginX = lConnectorShape.BeginX;
                    Cell lEndX = lConnectorShape.EndX;

                    // determine where to glue the ends based on the flow type
                    if (flowType == FlowType.Yes || flowType == FlowType.Reference)
                    {
                        // from side
                        lBeginX.GlueToRight(from);
                    }
                    else
                    {
                        // fail, goto, normal, or unconditional
                        lBeginX.GlueToBottom(from);
                    }

                    // to side
                    if (from.Y > to.Y)
                    {
                        // above
                        lEndX.GlueToTop(to);
                    }
                    else
                    {
                        // any other direction
                        lEndX.GlueToLeft(to);
                    }

                    // Sent to the back so lines never cover step text.
                    lConnectorShape.SendToBack();
                }
            }
        }

        /// <summary>
        /// Displays the data handled by a specified (side) panel on its associated shape.
        /// </summary>
        /// <param name="shape">The (side) panel shape.</param>
        /// <param name="index">The index of the (side) panel.</param>
        protected override void DisplayPanelData(Shape shape, int index)
        {
            base.DisplayPanelData(shape, index);

            VVTables lDataset = new VVTables();
            // A new tables object is filled with only this vector and its VDN rows, so the panel
            // shows only this vector's data.
            lDataset.Merge(new []{ mDiagramDrawer.Vector });
            lDataset.Merge(mDiagramDrawer.Vector.GetVDNRows());

            DisplayDataset(shape, lDataset);
        }

        /// <summary>
        /// Gets the next step row.
        /// </summary>
        /// <param name="row">The current step row.</param>
        /// <returns>The next step row.</returns>
        protected virtual int GetNextStepRow(int row)
        {
            return row + 1;
        }

        /// <summary>
        /// Gets the X-offset of the specified point.
        /// </summary>
        /// <param name="point">The specified point.</param>
        /// <returns>The X-offset of the specified point.</returns>
        protected virtual double GetX(Point point)
        {
            // Column 0 is at X 0 and each column moves right by one cell width.
            return point.X * mMinHorizontalDistance;
        }

        /// <summary>
        /// Gets the Y-offset of the specified point.
        /// </summary>
        /// <param name="point">The specified point.</param>
        /// <returns>The Y-offset of the specified point.</returns>
        protected virtual double GetY(Point point)
        {
            // Rows move down the page, so Y is negative; row 2 is at minus twice the cell height.
            return -(point.Y * mMinVerticalDistance);
        }

        #endregion Overridable methods

        #region Abstract methods
        
        /// <summary>
        /// Finds the point of the specified step's incoming vector reference.
        /// </summary>
        /// <param name="element">The specified step element.</param>
        /// <returns>The incoming vector reference point.</returns>
        protected abstract Point FindIncomingVectorReferencePoint(StepElement element);
        #endregion Abstract methods
        
        #region Private methods
        
        /// <summary>
        /// Finds the top point of a branch.
        /// </summary>
        /// <param name="branch">The branch.</param>
        /// <returns>The branch's starting point.</returns>
        private Point FindBranchTopPoint(Branch branch)
        {
            // get the first step cell in case the vector is empty or there's no room for the next comparison branch
            Point lTopPoint = FIRST_STEP_CELL;

            if (branch != null && branch.ElementCount > 0)
            {
                // find the next branch
                foreach (VVTables.StepRow lGotoRow in mGotoElements.Keys)
                {
                    // A branch whose first step is a goto target starts one column right of the
                    // goto step, on the same row.
                    if (lGotoRow.ResolvedStepReference == branch[0])
                    {
                        StepElement lStepElement = mGotoElements[lGotoRow];

                        lTopPoint.X = lStepElement.Point.X + 1;
                        lTopPoint.Y = lStepElement.Point.Y;
                        break;
                    }
                }

                bool lFoundRoomForBranch = false;

                while (!lFoundRoomForBranch)
                {
                    // is there room for this branch
                    lFoundRoomForBranch = (lTopPoint.X <= LastStepCell.X);

                    // check the comparison branch
                    int lStepY = lTopPoint.Y;

                    // Every cell the branch would use, across each element's width and each next
                    // row, must be empty, or the branch moves one column right and starts over.
                    for (int lIndex = 0; lIndex < branch.ElementCount & lFoundRoomForBranch; lIndex++)
                    {
                        int lWidth = branch.GetElementWidth(lIndex);

                        // check each width point
                        for (int lOffsetX = 0; lOffsetX < lWidth & lFoundRoomForBranch; lOffsetX++)
                        {
                            Point lComparePoint = new Point(lTopPoint.X + lOffsetX, lStepY);

                            // see if there's a shape occupying the same space
                            lFoundRoomForBranch &= !mShapes.ContainsKey(lComparePoint);
                        }

                        // goto next step cell in the same branch to see if occupied
                        lStepY = GetNextStepRow(lStepY);
                    }

                    if (!lFoundRoomForBranch)
                    {
                        // move to the next branch column
                        lTopPoint = GetNextColumnTop(lTopPoint);
                    }
                }
            }

            return lTopPoint;
        }

        /// <summary>
        /// Gets the next column branch top point.
        /// </summary>
        /// <param name="point">The current top point of the branch.</param>
        /// <returns>The top point of the next branch.</returns>
        protected virtual Point GetNextColumnTop(Point point)
        {
            return new Point(point.X + 1, FIRST_STEP_CELL.Y);
        }

        /// <summary>
        /// Draws a branch. 
        /// </summary>
        /// <param name="startIndex">The starting row position of the branch.</param>
        /// <returns>The ending row position of the branch.</returns>
        private int DrawBranch(int startIndex)
        {
            // calculate the previous step if a fail occurred
            StepElement lFailPreviousElement = null;
            // A branch after the first may follow the step that ends the branch before it; if that
            // step can fail, its fail path links into the new branch.
            int lFailStepIndex = startIndex - 1;

            if (lFailStepIndex >= 0)
            {
                VVTables.StepRow lFailStep = mSteps[lFailStepIndex];

                if (lFailStep.CanFail)
                {
                    // The earlier step must already be drawn, or this lookup throws
                    // KeyNotFoundException.
                    lFailPreviousElement = mStepElements[lFailStep];
                }
            }

            // calculate the branch
            Branch lBranch = new Branch(mSteps.ToArray(), startIndex);

            // calculate the starting point
            Point lStepPoint = FindBranchTopPoint(lBranch);
            Point lPreviousPoint = new Point(lStepPoint.X, lStepPoint.Y);

            // draw steps
            for (int lStepIndex = 0; !mDiagramDrawer.Cancelled && lStepIndex < lBranch.StepCount; lStepIndex++)
            {
                VVTables.StepRow lStep = lBranch[lStepIndex];

                // check if goto step is not required
                if (lStep.FlowchartType != FlowchartType.StepReferencing || !lStep.IsConditionNull())
                {
                    // draw step
                    StepElement lStepElement = DrawStep(lStep, lStepPoint, lFailPreviousElement);

                    // reposition drawing point from previous coordinates
                    lStepPoint.Y = GetNextStepRow(lStepPoint.Y);

                    // check if a step object was created (it may haven't been created if unconditional goto step)
                    lFailPreviousElement = lStepElement;
                }
                else if (lFailPreviousElement != null)
                {
                    // step may not reference a vector if no targets or it's a stop/exit
                    mGotoElements.Add(lStep, lFailPreviousElement);
                }
            }

            // return the next branch starting index
            return lBranch.EndIndex + 1;
        }

        /// <summary>
        /// Draws the starting point of the vector.
        /// </summary>
        private void DrawStart()
        {
            // add the starting point
            if (mStepElements.Count > 0)
            {
                Master lMaster = GetMaster(FlowchartType.Start.ToString());
                // Drawn only when some step was drawn; an empty vector gets no start shape.
                Shape lStartShape = mPage.Drop(lMaster, GetX(START_CELL), GetY(START_CELL));
                mShapes.Add(START_CELL, lStartShape);

                // connect to the first step
                StepElement lFirstStepElement = GetStepElement(mSteps[0]);

                if (lFirstStepElement != null)
                {
                    DrawFlow(lStartShape, lFirstStepElement.Shape, FlowType.Next);
                }
            }
        }

        /// <summary>
        /// Draws a step element at the specified position.
        /// </summary>
        /// <param name="step">The element step.</param>
        /// <param name="point">The element position.</param>
        /// <returns>The newly created step element shape.</returns>
        private Shape DrawElement(VVTables.StepRow step, Point point)
        {
            return DrawElement(step, step.FlowchartType, point);
        }
        /// <summary>
        /// Draws a step element at the specified position.
        /// </summary>
        /// <param name="step">The element step.</param>
        /// <param name="type">The type of shape to draw.</param>
        /// <param name="point">The element position.</param>
        /// <returns>The newly created step element shape.</returns>
        private Shape DrawElement(VVTables.StepRow step, FlowchartType type, Point point)
        {
            // ensure valid step
            if (step == null)
            {
                throw (new System.ArgumentNullException("Undefined step"));
            }

            // obtain and drop the master
            Shape lShape = mPage.Drop(GetMaster(type.ToString()), GetX(point), GetY(point));
            // Dictionary.Add throws if two shapes land on the same cell; FindBranchTopPoint is
            // what keeps cells apart.
            mShapes.Add(point, lShape);

            // display the step row data
            DisplayDataRow(lShape, step);

            // set double-click navigational event
            if (step.FlowchartType == FlowchartType.VectorReferencing || step.FlowchartType == FlowchartType.Subroutine)
            {
                // Only steps that call another vector get a double-click link to that vector's
                // page.
                SetVectorNavigation(lShape, step.ResolvedStepReference);
            }

            return lShape;
        }

        /// <summary>
        /// Inserts goto flows linking steps to other steps.
        /// </summary>
        private void DrawGotoFlows()
        {
            // draw goto flows
            foreach (VVTables.StepRow lGotoStep in mGotoElements.Keys)
            {
                StepElement lGotoElement = mGotoElements[lGotoStep];

                // ignore stop steps
                if (lGotoStep.ResolvedStepReference != null && lGotoStep.ResolvedStepReference.FlowchartType != FlowchartType.Stop
                    && mStepElements.ContainsKey(lGotoStep.ResolvedStepReference))
                {
                    // get the goto step's element
                    Shape lGotoStepShape = mStepElements[lGotoStep.ResolvedStepReference].Shape;

                    // determine the unconditional connector color
                    FlowType lFlowType = FlowType.Next;

                    // if the goto step is conditional
                    if (!lGotoElement.Step.IsConditionNull())
                    {
                        // The map key equals the element's own step only for a conditional goto;
                        // an unconditional goto listed under the previous step gives a No line
                        // instead.
                        lFlowType = lGotoElement.Step == lGotoStep ? FlowType.Yes : FlowType.No;

                        // draw fail flows
                        if (lGotoElement.Step.CanFail)
                        {
                            DrawFlow(lGotoElement.YesShape, lGotoStepShape, FlowType.Fail);
                        }
                    }
                    else if (lGotoElement.Step.CanFail)
                    {
                        lFlowType = FlowType.Fail;
                    }

                    // connect the flow
                    DrawFlow(lGotoElement.Shape, lGotoStepShape, lFlowType);
                }
            }
        }

        /// <summary>
        /// Draws the specified step's goto or next step flows.
        /// </summary>
        /// <param name="fromElement">Step element's data.</param>
        /// <param name="toShape">The shape to draw the control line to/from.</param>
        private void DrawFlow(StepElement fromElement, Shape toShape)
        {
            if (fromElement != null && toShape != null)
            {
                bool lAllowFail = fromElement.Step.CanFail;
                // Unconditional steps pass on by Fail if they can fail, else by a plain line;
                // conditional steps pass on by No.
                FlowType lFlowType = fromElement.Step.IsConditionNull() ? (lAllowFail ? FlowType.Fail : FlowType.Next) : FlowType.No;

                DrawFlow(fromElement.Shape, toShape, lFlowType);

                // check if should draw a "yes" shape flow (never on vector reference steps)
                if (fromElement.YesShape != null && fromElement.YesShape != fromElement.Shape && fromElement.Step.FlowchartType != FlowchartType.VectorReferencing)
                {
                    // terminator steps only draw it when they can fail
                    if (fromElement.Step.FlowchartType != FlowchartType.Terminator || fromElement.Step.CanFail)
                    {
                        DrawFlow(fromElement.YesShape, toShape, (lAllowFail ? FlowType.Fail : FlowType.Next));
                    }
                }
            }
        }

        /// <summary>
        /// Inserts diagram shapes for every step the vector that references this vector.
        /// </summary>
        private void DrawIncomingVectorReferences()
        {
            // draw incoming vector references
            foreach (VVTables.StepRow lStep in mSteps)
            {
                // check if the vector has any steps referencing it
                if (lStep.VectorReferenced)
                {
                    StepElement lStepElement = GetStepElement(lStep);

                    if (lStepElement != null)
                    {
                        Point lPoint = FindIncomingVectorReferencePoint(lStepElement);

                        // draw the incoming vector reference
                        Master lMaster = GetMaster(FlowchartType.VectorReference.ToString());
                        Shape lShape = mPage.Drop(lMaster, GetX(lPoint), GetY(lPoint));
                        mShapes.Add(lPoint, lShape);

                        // draw solid flow
                        DrawFlow(lShape, lStepElement.Shape, FlowType.Reference);

                        // display the step row data
                        DisplayDataRow(lShape, lStep);
                    }
                }
            }
        }
        /// <summary>
        /// Sets the navigational shape event of the shape to go to another page
        /// </summary>    
        /// <param name="shape">The shape has the event which should be set.</param>>
        /// <param name="targetStep">The target step has nevigate relationship with the shape.</param>>
        private void SetVectorNavigation(Shape shape, VVTables.StepRow targetStep)
        {
            if (shape != null && targetStep != null)
            {
                // A link is set only when the target vector's page will exist: it was selected, or
                // all vectors are drawn.
                if (targetStep.VectorRow.Selected || VVConfig.Instance.DrawAllVectors)
                {
                    shape.GotoPageOnDblClick(GetPageName(targetStep.VectorRow));
                }
            }
        }
        /// <summary>
        /// Gets the Visio element associated with the specified vector and step number.
        /// </summary>
        /// <param name="step">The vector's step.</param>
        /// <returns>The step element.</returns>
        private StepElement GetStepElement(VVTables.StepRow step)
        {
            StepElement lStepElement = null;

            if (step != null && mStepElements.ContainsKey(step))
            {
                lStepElement = mStepElements[step];
            }
            else if (step.ResolvedStepReference != null && mStepElements.ContainsKey(step.ResolvedStepReference))
            {
                lStepElement = mStepElements[step.ResolvedStepReference];
            }

            return lStepElement;
        }

        /// <summary>
        /// Gets the vector page name.
        /// </summary>
        /// <param name="vector">The specified vector.</param>
        /// <returns>The vector page name.</returns>
        private static string GetPageName(VVTables.VectorRow vector)
        {
            // Page names must be unique and match exactly, since double-click links find pages by
            // this name.
            return string.Format(VECTOR_TITLE_FORMAT, vector.Number, vector.Name);
        }

        #endregion  Private methods
    }
}
