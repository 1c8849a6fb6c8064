/*
 * Places incoming vector references on a single-page flowchart, in the vector-reference column on
 * the step's row.
 */
using System.Drawing;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.VV.Data.Pages {
	/// <summary>
	/// A single vector page flow-chart page.
	/// </summary>
	internal class SingleVectorFlowchartPage : BaseVectorFlowchartPage<SingleVectorFlowchartPage> {

		protected SingleVectorFlowchartPage(VVDiagramDrawer diagramDrawer) : base(diagramDrawer) { }

		/// <summary>
		/// Slides down that column one row at a time until it finds a free cell.
		/// </summary>
		protected override Point FindIncomingVectorReferencePoint(StepElement element) {
			Point point = new Point(FIRST_VEC_REF_CELL.X, element.Point.Y);
			while (mShapes.ContainsKey(point)) {
				point.Y++;
			}
			return point;
		}
	}
}
