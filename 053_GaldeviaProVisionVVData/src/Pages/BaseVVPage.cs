using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramData.Pages;

namespace Galdevia.ProVision.VV.Data.Pages
{
    /// <summary>
    /// Represents a generic Vector Viewer diagram page.
    /// </summary>
    /// <typeparam name="T">The type of object this page stores.</typeparam>
    internal abstract class BaseVVPage<T> : BaseDiagramPage<T>
    {
        #region Fields

        /// <summary>
        /// Kept as the Vector Viewer type so pages can read the current vector and the cancel flag
        /// without casting.
        /// </summary>
        protected readonly VVDiagramDrawer mDiagramDrawer;

        #endregion Fields

        #region Lifetime methods

        /// <summary>
        /// Initializes a generic Vector Viewer diagram page.
        /// </summary>
        /// <param name="diagramDrawer">The diagram drawer that owns this page.</param>  
        protected BaseVVPage(VVDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        {
            mDiagramDrawer = diagramDrawer;
        }

        #endregion Lifetime methods
    }
}
