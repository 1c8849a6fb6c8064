/*
 * Dictionary mapping each network region row to one ShapeConnector, adding no members of its own.
 */
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.NRV.Data
{
    internal class NetworkRegionShapes : System.Collections.Generic.Dictionary<NRTables.NetworkRegionRow, ShapeConnector>
    {

    }
}
