/*
 * Draws regions as two concentric circles with a stacked column beside them. Regions with more
 * than two direct connections form the inner circle, regions with one or two form the outer ring,
 * and regions with none form the column. Before drawing, outer regions are sorted and assigned
 * ring slots near the average angle of the inner regions they connect to, so their links stay
 * short. Both circles share one centre and start at the same angle, which makes slot positions on
 * the two rings line up.
 */
using System;
using System.Collections.Generic;
using Galdevia.ProVision.Common.CommonDiagramData;


namespace Galdevia.ProVision.NRV.Data.Pages
{
    internal class ConcentricCirclesNetworkRegionsPage : BaseNetworkRegionsPage<ConcentricCirclesNetworkRegionsPage>
    {
        private const int MIN_RADIUS_RATIO = 2;
        private const int MAX_OUTER_CONNECTIONS = 2;

        private readonly NetworkRegionList mInnerRegions = new NetworkRegionList();
        private readonly NetworkRegionList mOuterRegions = new NetworkRegionList();
        private NetworkRegionList mArrangedOuterRegions;


        protected ConcentricCirclesNetworkRegionsPage(NRVDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        {
        }


        protected override void DrawNetworkRegions()
        {
            CategoriseNetworkRegions();

            double innerRadius = CalculateRadius(mInnerRegions.Count);
            // The outer radius is the largest of three values: the radius its own count needs,
            // twice the inner radius, and the inner radius plus one horizontal step. With inner
            // radius 2, a step of 1.5 and few outer regions, it is max(…, 4, 3.5) = 4.
            double outerRadius = Math.Max(CalculateRadius(mOuterRegions.Count), Math.Max(MIN_RADIUS_RATIO * innerRadius, mMinHorizontalDistance + innerRadius));

            if (mInnerRegions.Count > 0)
            {
                // Centring at (outerRadius, outerRadius) keeps both circles in positive
                // coordinates.
                DrawClusteredLayout(mInnerRegions, outerRadius, outerRadius, innerRadius);
            }

            if (mOuterRegions.Count > 0)
            {
                // The ring gets at least one slot per outer region, or more slots scaled by the
                // radius ratio. Six inner regions at ratio 2 give 12 slots, so five outer regions
                // leave seven gaps.
                int size = Math.Max(mOuterRegions.Count, (int)(mInnerRegions.Count * (outerRadius / innerRadius)));
                
                ArrangeOuterRegions(size);
                DrawClusteredLayout(mArrangedOuterRegions, outerRadius, outerRadius, outerRadius);
            }

            // The column starts one horizontal step right of the circles, using the smaller of the
            // rightmost shape's X and twice the outer radius. Its top is the lowest Y drawn,
            // clamped at 0, or 0 when no shapes exist.
            if (mStandaloneRegions.Count > 0)
            {
                int nShapes = mNetworkRegionShapes.Values.Count;
                double maxX = nShapes > 0 ? Double.MinValue : 0;
                double minY = nShapes > 0 ? Double.MaxValue : 0;

                foreach (ShapeConnector shape in mNetworkRegionShapes.Values)
                {
                    maxX = Math.Max(maxX, shape.Shape.X);
                    minY = Math.Min(minY, shape.Shape.Y);
                }

                DrawStackedLayout(mStandaloneRegions, Math.Min(maxX, MIN_RADIUS_RATIO * outerRadius) + mMinHorizontalDistance, Math.Max(minY, 0));
            }
        }

        /// <summary>
        /// Sorts regions by direct-connection count against MAX_OUTER_CONNECTIONS and reports
        /// progress; cancelling stops early.
        /// </summary>
        private void CategoriseNetworkRegions()
        {
            mInnerRegions.Clear();
            mOuterRegions.Clear();
            mStandaloneRegions.Clear();

            for (int i = 0; !mDiagramDrawer.Cancelled && i < mNetworkRegions.Length; i++)
            {
                mDiagramDrawer.ReportProgress(100 * i / mNetworkRegions.Length, "Preparing network region layout...");

                NRTables.NetworkRegionRow networkRegion = mNetworkRegions[i];
                NRTables.ConnectionRow[] connections = networkRegion.GetDirectConnections();

                if (connections.Length == 0)
                {
                    mStandaloneRegions.Add(networkRegion);
                }
                else if (connections.Length <= MAX_OUTER_CONNECTIONS)
                {
                    mOuterRegions.Add(networkRegion);
                }
                else
                {
                    mInnerRegions.Add(networkRegion);
                }
            }
        }

        /// <summary>
        /// With fewer than two inner regions or no outer ones, the outer list is used as is.
        /// Otherwise a list of size null slots is filled.
        /// </summary>
        private void ArrangeOuterRegions(int size)
        {
            if (mInnerRegions.Count < 2 || mOuterRegions.Count < 1)
            {
                mArrangedOuterRegions = mOuterRegions;
                return;
            }

            // Prepare array
            mArrangedOuterRegions = new NetworkRegionList();
            mArrangedOuterRegions.AddRange(new NRTables.NetworkRegionRow[size]);

            List<OuterRegion> outerRegions = new List<OuterRegion>();

            foreach (var networkRegion in mOuterRegions)
            {
                outerRegions.Add(new OuterRegion(networkRegion, mInnerRegions));
            }

            // Most inner connections go first, then most connections, so the best-linked regions
            // claim their preferred slots.
            outerRegions.Sort();

            foreach (var outerRegion in outerRegions)
            {
                // Maps the average inner position to the same fraction of the ring: size 12, six
                // inner regions and average 2.5 give slot 5.
                int index = (int)Math.Round(size * outerRegion.AvgInnerIndex / mInnerRegions.Count);
                int index2 = FindNearestIndex(index);

                mArrangedOuterRegions[index2] = outerRegion.NetworkRegion;
            }
        }

        /// <summary>
        /// Searches outward in alternating directions with wrap-around: from 5 it tries 5, 6, 4, 7,
        /// 3. Returns -1 only if no slot is empty.
        /// </summary>
        private int FindNearestIndex(int index)
        {
            int direction = 1;
            int position = index;

            for (int i = 0; i < mArrangedOuterRegions.Count; i++)
            {
                // Adding Count before the remainder keeps negative steps within range.
                Math.DivRem(position + direction * i + mArrangedOuterRegions.Count, mArrangedOuterRegions.Count, out position);

                if (mArrangedOuterRegions[position] == null)
                {
                    return position;
                }

                direction = -direction;
            }

            return -1;
        }

        /// <summary>
        /// Holds an outer region's sort keys and the average list index of the inner regions it
        /// connects to.
        /// </summary>
        private class OuterRegion : IComparable<OuterRegion>
        {
            private readonly NRTables.NetworkRegionRow mNetworkRegion;
            private readonly double mAvgInnerIndex;
            private readonly int mInnerConnections;
            private readonly int mConnections;


            public NRTables.NetworkRegionRow NetworkRegion
            {
                get { return mNetworkRegion; }
            }

            public double AvgInnerIndex
            {
                get { return mAvgInnerIndex; }
            }


            public OuterRegion(NRTables.NetworkRegionRow outerRegion, NetworkRegionList innerRegions)
            {
                mNetworkRegion = outerRegion;

                NRTables.ConnectionRow[] connections = mNetworkRegion.GetDirectConnections();

                mConnections = connections.Length;

                int totalInnerIndices = 0;

                foreach (NRTables.ConnectionRow conn in connections)
                {
                    // Identify the opposing network region
                    NRTables.NetworkRegionRow otherNR = conn.RegionA == mNetworkRegion.Region ? conn.NetworkRegionRowByNetworkRegion_Connection_B
                                                                                              : conn.NetworkRegionRowByNetworkRegion_Connection_A;

                    // Check if opposing network region is amongst those of the inner network region collection
                    int index = innerRegions.IndexOf(otherNR);

                    // Links to the same inner region more than once are each counted.
                    if (index >= 0)
                    {
                        // Sum the index of each matching network region
                        totalInnerIndices += index;
                        mInnerConnections++;
                    }
                }

                if (mInnerConnections > 0)
                {
                    // Left at 0 when no connection reaches an inner region, which targets slot 0.
                    mAvgInnerIndex = (double)totalInnerIndices / mInnerConnections;
                }
            }

            /// <summary>
            /// Sorts in descending order of inner connections, with ties broken by descending total
            /// connections.
            /// </summary>
            public int CompareTo(OuterRegion other)
            {
                if (mInnerConnections == other.mInnerConnections)
                {
                    return other.mConnections - mConnections;
                }

                return other.mInnerConnections - mInnerConnections;
            }
        }
        
    }
}
