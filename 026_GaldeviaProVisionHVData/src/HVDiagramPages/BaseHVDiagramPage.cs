/*
 * Base for hardware-view pages: it keeps the drawer under its HVDiagramDrawer type, and its OnDraw
 * draws the page items before the panels.
 */
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramData.Pages;
using System.Timers;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.HV.Data.HVDiagramPages
{
	internal abstract class BaseHVDiagramPage<T> : BaseDiagramPage<T>
    {
        protected HVDiagramDrawer m_diagramDrawer;

        public BaseHVDiagramPage(HVDiagramDrawer diagramDrawer) :
            base(diagramDrawer)
        {
           m_diagramDrawer = diagramDrawer;
        }

        /// <summary>
        /// Draws nothing by default; derived pages override it to add their items.
        /// </summary>
        protected virtual void DrawPageItems()
        {
        }

        protected override void OnDraw()
        {
            DrawPageItems();
            DrawPanels();
        }
    }
}
