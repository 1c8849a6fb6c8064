/*
 * Lays out a vector flowchart over a vertical stack of letter or A4 sheets on one page, each sheet
 * holding a grid of 6 columns by 7 rows of cells. Grid rows are absolute, and dividing a row by 7
 * gives its sheet. GetX and GetY turn a cell into page coordinates, with sheet 0 at the top and
 * each later sheet one paper height lower. As steps are drawn, panels are added sheet by sheet,
 * and DrawFlow routes any flow that crosses sheets through a pair of step-reference shapes.
 * Occupied cells are tracked in mShapes, which is shared with the base class and probed by every
 * placement search.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.VV.Data.Pages {
	/// <summary>
	/// A multi-print-page flow-chart page.
	/// </summary>
	internal class MultiPrintPageFlowchartPage : BaseVectorFlowchartPage<MultiPrintPageFlowchartPage> {

		/// <summary>
		/// Name given to incoming step references; the hyperlink on outgoing references targets
		/// this name.
		/// </summary>
		private const string STEP_REF_NAME_FORMAT = "Step {0}";
		/// <summary>
		/// Formula text for a double-click hyperlink that joins the page name and the target shape
		/// name with a slash.
		/// </summary>
		private const string HYPERLINK_FORMAT = "HYPERLINK(\"\", \"{0}/{1}\")";
		private const string LAST_LEGEND = "VDN Legend";

		/// <summary>
		/// Cells per sheet: 6 columns by 7 rows. Steps use only relative rows 1 to 5 (see
		/// GetNextStepRow).
		/// </summary>
		private static readonly Size ELEMENTS = new Size(6, 7);
		
		/// <summary>
		/// One incoming reference per target step for the whole drawing, shared by flows from any
		/// sheet.
		/// </summary>
		private readonly Dictionary<VVTables.StepRow, Shape> mIncomingStepRefs = new Dictionary<VVTables.StepRow, Shape>();
		/// <summary>
		/// Indexed by sheet number, then by target step; it is padded with empty dictionaries on
		/// demand.
		/// </summary>
		private List<Dictionary<VVTables.StepRow, Shape>> mOutgoingStepRefs = 
			new List<Dictionary<VVTables.StepRow, Shape>>();

		private readonly double mHorizontalOffset;
		private readonly double mVerticalOffset;
		private readonly double mPaperWidth;
		private readonly double mPaperHeight;

		/// <summary>
		/// Last cell a step may take: column 4 on relative row 5.
		/// </summary>
		protected override Point LastStepCell {
			get { return new Point(ELEMENTS.Width - 2, ELEMENTS.Height - 2); }
		}
		
		/// <summary>
		/// Highest sheet whose panels are drawn; -1 means none yet.
		/// </summary>
		private int mLastPaperPagesDrawn = -1;
		
		/// <summary>
		/// Only the two multi-sheet layouts are accepted. The paper size is applied and the page is
		/// resized before its width and height are read, so the stored size is that of one
		/// printable sheet.
		/// </summary>
		protected MultiPrintPageFlowchartPage(VVDiagramDrawer diagramDrawer) : base(diagramDrawer) {
			Layout layout = VVConfig.Instance.Layout;
			if (layout == Layout.MultiLetterPage) {
				mPage.PaperKind = VisPaperSizes.visPaperSizeLetter;
			} else if (layout == Layout.MultiA4Page) {
				mPage.PaperKind = VisPaperSizes.visPaperSizeA4;
			} else {
				throw new System.InvalidOperationException( "Invalid layout type for a multi-print-page layout" );
			}

			mPage.OnPage = false;
			mPage.ResizeToPrintableSize();
			mPaperWidth = mPage.PageWidth;
			mPaperHeight = mPage.PageHeight;
			// Centres the span of the five gaps between the six columns on the sheet. GetX adds
			// this offset once.
			mHorizontalOffset = (mPaperWidth - (ELEMENTS.Width - 1) * mMinHorizontalDistance) / 2;
			// The grid starts below the top panel, plus 0.25 of margin.
			mVerticalOffset = GetMaster("Top Panel").PageHeight + 0.25;
			
		}

		/// <summary>
		/// Draws the first sheet's panels before the base class draws anything, so the legend cells
		/// are already taken in mShapes when steps are placed.
		/// </summary>
		protected override void DrawVector() {
			DrawPanels(0);
			base.DrawVector();
		}

		protected override StepElement DrawStep(VVTables.StepRow step, Point point, StepElement prevElement) {
			StepElement ret = base.DrawStep(step, point, prevElement);
			// Adds panels for this step's sheet and for any sheets skipped before it.
			DrawPanels(GetPageNumber(point.Y));
			return ret;
		}

		protected override void DrawFlow(Shape from, Shape to, FlowType flowType) {
			// Sheet 0 spans y from 0 to the paper height and later sheets lie below it, so
			// flooring y over the paper height gives equal values only for shapes on the same
			// sheet.
			if (System.Math.Floor(from.Y / mPaperHeight) == System.Math.Floor(to.Y / mPaperHeight)) {
				base.DrawFlow(from, to, flowType);
				return;
			}
				
			if (flowType != FlowType.Fail || VVConfig.Instance.ShowFailFlows) {
				Point fromPoint = new Point();
				Point toPoint = new Point();
				VVTables.StepRow toStep = null;

				// Recovers the grid cells of both ends from the drawn step elements; a Yes shape
				// sits one column to the right of its step's cell.
				foreach (StepElement element in mStepElements.Values) {
					if (element.Shape == from || element.YesShape == from) {
						fromPoint = element.Point;
						if (element.YesShape == from) {
							fromPoint.X++;
						}	
					} else if (element.Shape == to || element.YesShape == to) {
						toStep = element.Step;
						toPoint = element.Point;
						if (element.YesShape == to) {
							toPoint.X++;
						}	
					}
					if (!fromPoint.IsEmpty && !toPoint.IsEmpty) {
						break;
					}
				}

				// A source that is not among the step elements is found by value in mShapes.
				if (fromPoint.IsEmpty) {
					foreach (Point sp in mShapes.Keys) {
						if (mShapes[sp] == from) {
							fromPoint = sp;
							break;
						}
					}
				}
					
				// Each reference is placed on the sheet of the end it connects to, and then linked
				// to that end by its own flow.
				DrawOutgoingStepReference(fromPoint, toStep, flowType);
				DrawIncomingStepReference(toPoint, toStep);
			}
		}

		/// <summary>
		/// Skips the last row of a sheet and the first row of the next one. From row 5, nextRow is
		/// 6 and (6 + 1) mod 7 = 0, so 2 is added, giving row 8, which is relative row 1 of sheet
		/// 1. From row 6, the remainder is 1, which also gives 8.
		/// </summary>
		protected override int GetNextStepRow(int row) {
			int nextRow = row + 1;
			int remainder;
			System.Math.DivRem(nextRow + 1, ELEMENTS.Height, out remainder);
			if (remainder == 0 || remainder == 1) {
				nextRow += 2 - remainder;
			}
			return nextRow;
		}

		/// <summary>
		/// Moves one column right on the same row. Past the last step column, it wraps to the first
		/// step cell of the next sheet.
		/// </summary>
		protected override Point GetNextColumnTop(Point point) {
			Point newPoint = point;
			
			if (newPoint.X < LastStepCell.X) {
				newPoint.X++;
			} else {
				newPoint.X = FIRST_STEP_CELL.X;
				int page = GetPageNumber(newPoint.Y) + 1;
				newPoint.Y = GetAbsoluteRow(page, FIRST_STEP_CELL.Y);
			}

			return newPoint;
		}

		/// <summary>
		/// Edge columns 0 and 5 are pulled inward by a fifth of the column spacing.
		/// </summary>
		protected override double GetX(Point point) {
			double x = point.X * mMinHorizontalDistance + mHorizontalOffset;
			if (point.X == 0) {
				x += mMinHorizontalDistance * 0.2;
			} else if (point.X == ELEMENTS.Width - 1) {
				x -= mMinHorizontalDistance * 0.2;
			}
			return x;
		}

		/// <summary>
		/// The remainder gives the drop within the sheet, and the quotient gives whole sheets down.
		/// For example, row 9 is relative row 2 of sheet 1, so y = -(2 * row spacing + vertical
		/// offset).
		/// </summary>
		protected override double GetY(Point point) {
			int relativeRow;
			double offset = System.Math.DivRem(point.Y, ELEMENTS.Height, out relativeRow) * mPaperHeight;
			return mPaperHeight - (relativeRow * mMinVerticalDistance + mVerticalOffset + offset);
		}

		/// <summary>
		/// Left empty; panels are drawn per sheet by DrawPanels(int).
		/// </summary>
		protected override void DrawPanels() {
			
		}

		/// <summary>
		/// Draws each sheet from the one after the last drawn up to paperPage, so every sheet gets
		/// its panels once; a lower or equal number does nothing.
		/// </summary>
		private void DrawPanels(int paperPage) {
			if (paperPage > mLastPaperPagesDrawn) {
				Master topPanel = GetMaster("Top Panel");
				Master bottomPanel = GetMaster("Bottom Panel");
				Master bottomLeftPanel = GetMaster("Bottom Left Panel");
				Master leftPanel = GetMaster("Left Panel");
				Master rightPanel = GetMaster("Right Panel");
				Master bottomRightPanel = GetMaster("Bottom Right Panel");
				Master topLeftPanel = GetMaster("Top Left Panel");
				Master topRightPanel = GetMaster("Top Right Panel");
				double middle = mPaperWidth / 2;
				
				for (int page = mLastPaperPagesDrawn + 1; page <= paperPage; page++) {
					double offset = page * mPaperHeight;
					double top = mPaperHeight / 2 - offset;
					// Side and corner panels appear only on the first sheet.
					if (page == 0) {
						DrawPanel(leftPanel, leftPanel.PageWidth / 2, top);
						DrawPanel(rightPanel, mPaperWidth - rightPanel.PageWidth / 2, top);
						DrawPanel(bottomRightPanel, mPaperWidth - bottomRightPanel.PageWidth / 2, 
							bottomRightPanel.PageHeight / 2);
						DrawPanel(topLeftPanel, topLeftPanel.PageWidth / 2, 
							mPaperHeight - topLeftPanel.PageHeight / 2);
						DrawPanel(topRightPanel, mPaperWidth - topRightPanel.PageWidth / 2, 
							mPaperHeight - topRightPanel.PageHeight / 2);

						// Every cell right of and above a bound taken from the top-right panel and
						// the legend's position and size, less one cell spacing, is marked in
						// mShapes as held by the legend, so no shape is dropped there.
						Shape lastLegend = GetShape(mPage.Shapes, LAST_LEGEND);
						double startX = mPaperWidth - topRightPanel.PageWidth + 
							lastLegend.X - lastLegend.Width / 2 - mMinHorizontalDistance;
						double startY = mPaperHeight - topRightPanel.PageHeight + 
							lastLegend.Y - lastLegend.Height - mMinVerticalDistance;
						for (int row = 0; row < ELEMENTS.Height; row++) {
							for (int column = 0; column < ELEMENTS.Width; column++) {
								Point pt = new Point(column, row);
								if (GetX(pt) > startX && GetY(pt) > startY) {
									mShapes.Add(pt, lastLegend);
								}
							}
						}
					}
					
					// Top, bottom and bottom-left panels repeat on every sheet, shifted down by
					// whole sheets.
					DrawPanel(topPanel, middle, mPaperHeight - topPanel.PageHeight / 2 - offset);
					DrawPanel(bottomPanel, middle, bottomPanel.PageHeight / 2 - offset);
					DrawPanel(bottomLeftPanel, bottomLeftPanel.PageWidth / 2, 
						bottomLeftPanel.PageHeight / 2 - offset);
				}

				mLastPaperPagesDrawn = paperPage;
			}
		}

		/// <summary>
		/// A later call for the same step adds nothing, because outgoing references on every sheet
		/// link to this one shape by name.
		/// </summary>
		private void DrawIncomingStepReference(Point to, VVTables.StepRow step) {
			if (!mIncomingStepRefs.ContainsKey(step)) {
				Point point = FindIncomingStepReferencePoint(to);
				Master master = GetMaster(FlowchartType.StepReference.ToString());
				Shape shape = mPage.Drop(master, GetX(point), GetY(point));
				mShapes.Add(point, shape);
				mIncomingStepRefs.Add(step, shape);
				// The flow counts as Next when the reference sits in row 0 or in the target's
				// column; otherwise it is Reference.
				FlowType type = (point.Y == 0 || point.X == to.X) ? FlowType.Next : FlowType.Reference;
				shape.Name = GetStepReferenceName(step.Number);
				DisplayDataRow(shape, step);

				DrawFlow(shape, mShapes[to], type);
			}
		}

		/// <summary>
		/// Further flows from the same sheet to the same step join the existing shape instead of
		/// adding another.
		/// </summary>
		private void DrawOutgoingStepReference(Point from, VVTables.StepRow step, FlowType flowType) {
			Shape shape = null;
			
			
			int pageNumber = GetPageNumber(from.Y);
			if (mOutgoingStepRefs.Count <= pageNumber || !mOutgoingStepRefs[pageNumber].ContainsKey(step)) {
				Point point = FindOutgoingStepReferencePoint(from, flowType);
				Master master = GetMaster(FlowchartType.StepReferencing.ToString());
				shape = mPage.Drop(master, GetX(point), GetY(point));
				// Pads the list so that the sheet number is a valid index.
				while (mOutgoingStepRefs.Count <= pageNumber) {
					mOutgoingStepRefs.Add(new Dictionary<VVTables.StepRow, Shape>());
				}

				mShapes.Add(point, shape);
				mOutgoingStepRefs[pageNumber][step] = shape;
				shape.EventDblClick = string.Format(HYPERLINK_FORMAT, PageName, GetStepReferenceName(step.Number));
				DisplayDataRow(shape, step);
			} else {
				shape = mOutgoingStepRefs[pageNumber][step];
			}
			
			DrawFlow(mShapes[from], shape, flowType);
		}

		/// <summary>
		/// Uses the vector-reference column on the step's row, or else the first free cell in that
		/// sheet's first column.
		/// </summary>
		protected override Point FindIncomingVectorReferencePoint(StepElement element) {
			Point point = new Point(FIRST_VEC_REF_CELL.X, element.Point.Y);
			if (mShapes.ContainsKey(point)) {
				point = FindIncomingReferencePointInFirstColumn(GetPageNumber(element.Point.Y));
			}
			return point;
		}

		/// <summary>
		/// Tries, in order: the cell above the target, the cell to its left, the sheet's top row in
		/// the target's column, and the first column on the target's row.
		/// </summary>
		private Point FindIncomingStepReferencePoint(Point to) {
			int pageNumber = GetPageNumber(to.Y);
			Point first = GetFirstPoint(pageNumber);
			Point last = GetLastPoint(pageNumber);
			Point point = new Point(to.X, to.Y - 1);
			if (!mShapes.ContainsKey(point)) {
				return point;
			}
			
			point = new Point(to.X - 1, to.Y);
			if (!mShapes.ContainsKey(point)) {
				return point;
			}
			
			point = new Point(to.X, first.Y);
			if (!mShapes.ContainsKey(point)) {
				return point;
			}
			
			point = new Point(first.X, to.Y);
			if (!mShapes.ContainsKey(point)) {
				return point;
			}
			
			// Then scans the top row rightward, starting one column right of START_CELL.X on sheet
			// 0 and at column 0 elsewhere. The scan halts at the last column even if that cell is
			// taken, hence the recheck.
			point = first == new Point(0, 0) ? 
				new Point(BaseVectorFlowchartPage<MultiPrintPageFlowchartPage>.START_CELL.X + 1, first.Y) : first;
			while (point.X < last.X && mShapes.ContainsKey(point)) {
				point.X++;
			}

			if (!mShapes.ContainsKey(point)) {
				return point;
			}

			point = FindIncomingReferencePointInFirstColumn(pageNumber);
			return point;
		}

		private Point FindOutgoingStepReferencePoint(Point from, FlowType flowType) {
			int pageNumber = GetPageNumber(from.Y);
			Point first = GetFirstPoint(pageNumber);
			Point last = GetLastPoint(pageNumber);
			// Prefers the cell right of the source for Yes and Reference flows, and the cell below
			// it otherwise. It then tries the sheet's bottom row, the last column, and the bottom
			// row scanned leftward to column 1.
			Point point = flowType == FlowType.Yes || flowType == FlowType.Reference ? 
				new Point(from.X + 1, from.Y) : new Point(from.X, from.Y + 1);
			if (!mShapes.ContainsKey(point)) {
				return point;
			}
			
			point = new Point(from.X, last.Y);
			if (!mShapes.ContainsKey(point)) {
				return point;
			}
			
			point = new Point(last.X, from.Y);
			if (!mShapes.ContainsKey(point)) {
				return point;
			}
			
			point = last;
			while (point.X > 1 && 
				mShapes.ContainsKey(point)) {
				point.X--;
			}
				
			if (!mShapes.ContainsKey(point)) {
				return point;
			}
			
			// As a last resort, walks up from the bottom-right cell. After the top row, it
			// continues from the bottom of the column to the right, so column 6 follows column 5.
			point = last;
			while (point.Y >= first.Y && mShapes.ContainsKey(point)) {
				if (point.Y == first.Y && mShapes.ContainsKey(point)) {
					point.Y = last.Y + 1;
					point.X++;
				}
				point.Y--;
			}

			return point;
		}

		/// <summary>
		/// Walks down column 0 from relative row 1. If the bottom row is taken, it restarts at
		/// relative row 1 of the column to the left, so column -1 follows column 0.
		/// </summary>
		private Point FindIncomingReferencePointInFirstColumn(int pageNumber) {
			Point first = GetFirstPoint(pageNumber);
			Point last = GetLastPoint(pageNumber);
			Point point = new Point(first.X, first.Y + 1);
			while (point.Y <= last.Y && mShapes.ContainsKey(point)) {
				if (point.Y == last.Y && mShapes.ContainsKey(point)) {
					point.Y = first.Y;
					point.X--;
				}
				point.Y++;
			}
			
			return point;
		}

		/// <summary>
		/// Example: row 15 is on sheet 2, and GetAbsoluteRow(2, 1) gives 15 back.
		/// </summary>
		private static int GetPageNumber(int row) {
			return row / ELEMENTS.Height;
		}

		private static int GetAbsoluteRow(int pageNumber, int relativeRow) {
			return pageNumber * ELEMENTS.Height + relativeRow;
		}

		private static Point GetFirstPoint(int pageNumber) {
			return new Point(0, GetAbsoluteRow(pageNumber, 0));
		}

		private static Point GetLastPoint(int pageNumber) {
			return new Point(ELEMENTS.Width - 1, GetAbsoluteRow(pageNumber, ELEMENTS.Height - 1));
		}

		private static string GetStepReferenceName(int stepNumber) {
			return string.Format(STEP_REF_NAME_FORMAT, stepNumber);
		}
	}
}
