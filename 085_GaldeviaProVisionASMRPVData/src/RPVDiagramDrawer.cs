/*
 * Draws an RPVDataset's routing onto a single Visio page: OnDraw reports progress and hands itself
 * to RoutingPolicyDiagramPage, which reads the dataset through RPVDataset.
 */
using System.ComponentModel;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.ASM_RPV.Data.RPVDiagramPages;

namespace Galdevia.ProVision.ASM_RPV.Data
{
    /// <summary>
    /// Draws a Session Manager config's routing (RPVDataset) in Visio, on one page.
    /// </summary>
    public class RPVDiagramDrawer : BaseDiagramDrawer
    {
        public RPVDiagramDrawer(IContainer container)
            : base(container)
        {
        }

        internal RPVDataset RPVDataset
        {
            // The cast throws if the base holds a dataset of another type.
            get { return (RPVDataset)mDataset; }
        }

        protected override void OnDraw()
        {
            ReportProgress(50, "Drawing the SIP entities and routing policies...");
            RoutingPolicyDiagramPage.Draw(this);
        }
    }
}
