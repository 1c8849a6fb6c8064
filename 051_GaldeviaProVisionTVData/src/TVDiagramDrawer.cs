/*
 * Draws the TV diagram pages for the bound TVDataset and routes this drawer's log events to the TV
 * log. OnDraw first clears the log's processed errors. It then picks pages by layout method: the
 * network diagram and the trunk listing for "Direct-connected trunk", or the combined cloud page
 * for anything else. Every page goes through DoDrawDiagramPage, which skips it once the drawing
 * has been cancelled.
 */
using System.ComponentModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.TV.Data.Pages;

namespace Galdevia.ProVision.TV.Data
{
    public class TVDiagramDrawer : BaseDiagramDrawer
    {
        public TVDiagramDrawer(IContainer container) : base(container)
        {
            container.Add(this);
        }

        //--------------------------------------------------------------
        //	Properties
        //--------------------------------------------------------------

        internal TVDataset TVDataset
        {
            // The base class's dataset is cast to TVDataset. It throws if a dataset of another
            // type has been bound.
            get { return (TVDataset) mDataset; }
        }

        //--------------------------------------------------------------
        //	Methods
        //--------------------------------------------------------------

        protected override void Dispose( bool disposing )
        {
            base.Dispose(disposing);
        }

        protected override void LogEvent(Severity severity, string message, params object[] args)
        {
            Log.Instance.LogEvent(severity, message, args);
        }

        protected override void OnDraw()
        {
            //clean the log of processed errors
            Log.Instance.ClearProcessedErrors();

            // The layout string must match exactly. Any other value, including a different case,
            // falls through to the cloud page.
            DrawDiagramPage drawDiagramPage = null;
            //draw the Network Diagram
            if (DiagramOptions.LayoutMethod == "Direct-connected trunk")
            {
                drawDiagramPage = TVNetworkDiagramPage.Draw;
                DoDrawDiagramPage(drawDiagramPage);

                //draw the Trunk Listing
                drawDiagramPage = TrunkListingDiagramPage.Draw;
                DoDrawDiagramPage(drawDiagramPage);
            }
            else
            {
                //draw the combined Network Diagram + Trunk Listing
                drawDiagramPage = TVCloudDiagramPage.Draw;
                DoDrawDiagramPage(drawDiagramPage);
            }


            // Completion is reported only when no cancellation happened. A cancelled draw ends
            // without the 100% report.
            if (!Cancelled)
            {
                ReportProgress(100, "Drawing completed.");
            }
        }
        
        private void DoDrawDiagramPage(DrawDiagramPage pageDrawingDelegate)
        {
            // Cancellation is checked before each page, so cancelling during the network page
            // still stops the trunk listing.
            if (!Cancelled)
            {
                pageDrawingDelegate(this);
            }
        }
    }
}
