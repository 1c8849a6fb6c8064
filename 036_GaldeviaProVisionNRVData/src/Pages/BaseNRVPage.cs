using System.Collections.Generic;

namespace Galdevia.ProVision.NRV.Data.Pages
{
    /// <summary>
    /// Base for network region pages; keeps the drawer as its NRV-specific type so subclasses can
    /// reach the NRV dataset and page number.
    /// </summary>
    internal abstract class BaseNRVPage<T> : Common.CommonDiagramData.Pages.BaseDiagramPage<T>
    {
        protected readonly NRVDiagramDrawer mDiagramDrawer;


        protected BaseNRVPage(NRVDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        {
            mDiagramDrawer = diagramDrawer;
        }


        /// <summary>
        /// List of network regions derived from a DataTable.
        /// To be subclassed to avoid scoping problems of generics subclassing an internal
        /// class defined in another generic class.
        /// </summary>
        protected class NetworkRegionList : List<NRTables.NetworkRegionRow>
        {
        }


    }
}
