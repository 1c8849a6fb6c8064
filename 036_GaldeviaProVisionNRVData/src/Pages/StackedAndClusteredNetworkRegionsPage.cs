/*
 * Lays regions out left to right in this order: a column of indirect regions, a column of
 * intervening regions, a circle of well-connected regions, a column of satellites and a column of
 * standalone regions. Each region goes to exactly one group, set by its intervening flag and its
 * direct connections.
 */
using System;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.NRV.Data.Pages
{
    internal class StackedAndClusteredNetworkRegionsPage : BaseNetworkRegionsPage<StackedAndClusteredNetworkRegionsPage>
    {
        private readonly NetworkRegionList mIndirectRegions = new NetworkRegionList();
        private readonly NetworkRegionList mSatelliteRegions = new NetworkRegionList();
        private readonly NetworkRegionList mClusteredRegions = new NetworkRegionList();
        private readonly NetworkRegionList mInterveningRegions = new NetworkRegionList();


        protected StackedAndClusteredNetworkRegionsPage(NRVDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        {
            
        }


        /// <summary>
        /// Empty groups take no space. The circle's centre is placed one radius past the current
        /// offset, so its left edge meets the previous column. With offset 3, radius 2 and a step
        /// of 1.5, the centre is at x = 5 and the next column at 8.5.
        /// </summary>
        protected override void DrawNetworkRegions()
        {
            CategoriseNetworkRegions();

            double offsetX = 0;

            if (mIndirectRegions.Count > 0)
            {
                DrawStackedLayout(mIndirectRegions, offsetX, 0);
                offsetX += mMinHorizontalDistance;
            }

            if (mInterveningRegions.Count > 0)
            {
                DrawStackedLayout(mInterveningRegions, offsetX, 0);
                offsetX += mMinHorizontalDistance;
            }

            if (mClusteredRegions.Count > 0)
            {
                double radius = CalculateRadius(mClusteredRegions.Count);
                offsetX += radius;
                // A centre Y equal to the radius keeps the lowest point at 0, level with the
                // column bases.
                DrawClusteredLayout(mClusteredRegions, offsetX, radius, radius);
                offsetX += mMinHorizontalDistance + radius;
            }

            if (mSatelliteRegions.Count > 0)
            {
                DrawStackedLayout(mSatelliteRegions, offsetX, 0);
                offsetX += mMinHorizontalDistance;
            }

            if (mStandaloneRegions.Count > 0)
            {
                DrawStackedLayout(mStandaloneRegions, offsetX, 0);
            }
        }


        /// <summary>
        /// The intervening flag wins over connection count. Otherwise, no connections means
        /// standalone, and two or more means clustered.
        /// </summary>
        private void CategoriseNetworkRegions()
        {
            mIndirectRegions.Clear();
            mInterveningRegions.Clear();
            mClusteredRegions.Clear();
            mSatelliteRegions.Clear();
            mStandaloneRegions.Clear();

            foreach (NRTables.NetworkRegionRow networkRegion in mNetworkRegions)
            {
                NRTables.ConnectionRow[] connections = networkRegion.GetDirectConnections();

                if (networkRegion.Intervening)
                {
                    mInterveningRegions.Add(networkRegion);
                }
                else if (connections.Length == 0)
                {
                    mStandaloneRegions.Add(networkRegion);
                }
                else
                {
                    // A single connection makes the region indirect when its other end is
                    // intervening, otherwise a satellite.
                    if (connections.Length == 1)
                    {
                        NRTables.ConnectionRow conn = connections[0];

                        // Identify the opposing network region
                        NRTables.NetworkRegionRow otherNR = conn.RegionA == networkRegion.Region
                                                                ? conn.NetworkRegionRowByNetworkRegion_Connection_B
                                                                : conn.NetworkRegionRowByNetworkRegion_Connection_A;

                        if (otherNR.Intervening)
                        {
                            mIndirectRegions.Add(networkRegion);
                        }
                        else
                        {
                            mSatelliteRegions.Add(networkRegion);
                        }
                    }
                    else
                    {
                        mClusteredRegions.Add(networkRegion);
                    }
                }
            }
        }
    }
}
