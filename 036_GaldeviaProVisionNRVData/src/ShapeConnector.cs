using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.Common.CommonDiagramData
{
    /// <summary>
    /// A drawn shape that connections are glued to, and whether they reach it by right-angle
    /// routing (shapes stacked in a column) rather than by straight lines.
    /// </summary>
    public class ShapeConnector
    {
        private readonly Shape mShape;
        private readonly bool mRequiresAngleConnector;

        public ShapeConnector(Shape shape, bool requiresAngleConnector)
        {
            mShape = shape;
            mRequiresAngleConnector = requiresAngleConnector;
        }

        public Shape Shape
        {
            get { return mShape; }
        }

        public bool RequiresAngleConnector
        {
            get { return mRequiresAngleConnector; }
        }
    }
}
