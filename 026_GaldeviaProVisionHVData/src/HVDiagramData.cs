/*
 * Declares a callback type; any void method that takes one HVDiagramDrawer can be assigned.
 */
using System.Windows.Forms;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CompatibilityData;

namespace Galdevia.ProVision.HV.Data
{
    /// <summary>
    /// Internal, so only code in this assembly can use it.
    /// </summary>
    internal delegate void DrawDiagramPage(HVDiagramDrawer hvDiagramDrawer);
}
