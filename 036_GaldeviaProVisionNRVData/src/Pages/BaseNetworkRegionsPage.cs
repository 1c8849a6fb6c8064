/*
 * Lays out network-region shapes on a diagram page and joins them with connector shapes. The
 * constructor picks the region master by switch version, reads connector weight and colour limits
 * from sub-shapes of the connectors master, derives minimum spacing from the region shape's size,
 * and chooses the region rows from the configured draw category. OnDraw first calls the subclass's
 * DrawNetworkRegions, which places shapes with DrawStackedLayout or DrawClusteredLayout and
 * records them in mNetworkRegionShapes. DrawConnections then looks up both end shapes there, so
 * regions must be drawn before connections. When connections exceed the per-page budget, OnDraw
 * draws only the slice that belongs to the drawer's page number, and panels are drawn last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Visio;


namespace Galdevia.ProVision.NRV.Data.Pages
{
    internal abstract class BaseNetworkRegionsPage<T> : BaseNRVPage<T>
    {
        private const string MASTER_NR = "Network Region";

        private const string MASTER_NR_71 = "Network Region7_1";
        private const string MASTER_CONNECTION = "Connection";
        private const string MASTER_CONNECTORS = "Connectors";
        private const string MASTER_CONN_WEIGHT_MIN = "MinWeight";
        private const string MASTER_CONN_WEIGHT_MAX = "MaxWeight";
        private const string MASTER_CONN_UNSELECTED = "Unselected";
        /// <summary>
        /// Data1 value that marks the panel shape whose text DisplayDataRow reduces to type
        /// letters.
        /// </summary>
        private const string ID_NR_TYPES = "Network Region Types";
        /// <summary>
        /// Maps a boolean region column name to a character position in the type panel's text.
        /// </summary>
        private static readonly Dictionary<string, int> COLUMNS_NR_TYPES;

        /// <summary>
        /// Each spacing starts at 0.5 and the constructor adds the region shape's width, height or
        /// diagonal.
        /// </summary>
        protected readonly double mMinHorizontalDistance;
        protected readonly double mMinVerticalDistance;
        protected readonly double mMinClusteredDistance;
        /// <summary>
        /// Fixed at construction; its Length also sets the per-page connection budget and the
        /// progress percentages.
        /// </summary>
        protected readonly NRTables.NetworkRegionRow[] mNetworkRegions;
        /// <summary>
        /// Filled by the layout methods and read by DrawConnection to find each connection's end
        /// shapes.
        /// </summary>
        protected readonly NetworkRegionShapes mNetworkRegionShapes;
        /// <summary>
        /// Subclasses clear and fill this with regions that have no direct connections.
        /// </summary>
        protected readonly NetworkRegionList mStandaloneRegions;

        private readonly Master mMasterNR;
        private readonly Master mMasterConnection;
        private readonly Master mMasterConnectors;
        private readonly double mMinConnWeight;
        private readonly double mMaxConnWeight;
        private readonly int mUnselectedConnColor;
        /// <summary>
        /// Count of regions placed so far, used only for progress and reset at the start of OnDraw.
        /// </summary>
        private int mNetworkRegionsProgress;


        /// <summary>
        /// Builds a throwaway table only to read its column names, so the keys match the table's
        /// own schema.
        /// </summary>
        static BaseNetworkRegionsPage()
        {
            COLUMNS_NR_TYPES = new Dictionary<string, int>();

            NRTables.NetworkRegionDataTable lNetworkRegion = new NRTables.NetworkRegionDataTable();

            COLUMNS_NR_TYPES.Add(lNetworkRegion.InterveningColumn.ColumnName, 0);
            COLUMNS_NR_TYPES.Add(lNetworkRegion.HasPhonesColumn.ColumnName, 1);
            COLUMNS_NR_TYPES.Add(lNetworkRegion.HasMedprosColumn.ColumnName, 2);
            COLUMNS_NR_TYPES.Add(lNetworkRegion.HasCLANsColumn.ColumnName, 3);
            COLUMNS_NR_TYPES.Add(lNetworkRegion.HasGatewaysColumn.ColumnName, 4);
            COLUMNS_NR_TYPES.Add(lNetworkRegion.HasSurvProcExclLSPsColumn.ColumnName, 5);
            COLUMNS_NR_TYPES.Add(lNetworkRegion.HasSurvProcInclLSPsColumn.ColumnName, 6);
        }


        protected BaseNetworkRegionsPage(NRVDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        {
            mMinHorizontalDistance = 0.5;
            mMinVerticalDistance = 0.5;
            mMinClusteredDistance = 0.5;
            mNetworkRegionShapes = new NetworkRegionShapes();
            mStandaloneRegions = new NetworkRegionList();

            System.Version lswitchVersion = mDiagramDrawer.NRVDataset.SwitchVersion;

            // A switch version that is unknown, or at least VER_CM71, uses the newer region
            // master.
            if (lswitchVersion == mDiagramDrawer.NRVDataset.VER_UNKNOWN || 
                lswitchVersion >= mDiagramDrawer.NRVDataset.VER_CM71)
            {
                
                mMasterNR = GetMaster(MASTER_NR_71);
            }
            else
            {
                mMasterNR = GetMaster(MASTER_NR);
            }

            mMasterConnection = GetMaster(MASTER_CONNECTION);
            mMasterConnectors = GetMaster(MASTER_CONNECTORS);
            // The connectors master holds named sub-shapes whose line weights bound connector
            // weights and whose colour marks unselected connectors.
            mMinConnWeight = mMasterConnectors.Shapes[MASTER_CONN_WEIGHT_MIN].LineWeight;
            mMaxConnWeight = mMasterConnectors.Shapes[MASTER_CONN_WEIGHT_MAX].LineWeight;
            mUnselectedConnColor = mMasterConnectors.Shapes[MASTER_CONN_UNSELECTED].LineColor;

            // Spacing derives from the size of the region master's shape at index 1, so changing
            // that master changes the layout.
            double lWidth = mMasterNR.Shapes[1].Width;
            double lHeight = mMasterNR.Shapes[1].Height;

            mMinHorizontalDistance += lWidth;
            mMinVerticalDistance += lHeight;
            // Clustered spacing uses the diagonal; a 1 by 1 shape gives 0.5 + 1.414 = 1.914.
            mMinClusteredDistance += Math.Sqrt(lWidth * lWidth + lHeight * lHeight);
            
            NRTables.NetworkRegionDataTable lNetworkRegionTable = mDiagramDrawer.NRVDataset.NRTables.NetworkRegion;
            
            // && binds tighter than ||, so this branch covers DrawAll, or DrawSelected with
            // unselected regions kept. The final else covers DrawAllCore.
            if (NRVConfig.Instance.DrawCategory == DrawCategory.DrawAllNRConnections || 
                NRVConfig.Instance.DrawCategory == DrawCategory.DrawSelectedNRConnections && !NRVConfig.Instance.HideUnselectedNRs)
            {
                // Select() with no filter returns every row, cast to the typed row array.
                mNetworkRegions = (NRTables.NetworkRegionRow[])lNetworkRegionTable.Select();
            }
            else if (NRVConfig.Instance.DrawCategory == DrawCategory.DrawSelectedNRConnections && NRVConfig.Instance.HideUnselectedNRs)
            {
                mNetworkRegions = lNetworkRegionTable.GetSelectedNetworkRegions();
            }
            else
            {
                mNetworkRegions = lNetworkRegionTable.GetCoreNetworkRegions();
            }

        }


        /// <summary>
        /// Called by subclasses to draw network regions using subclass-specific layout.
        /// </summary>
        protected abstract void DrawNetworkRegions();


        /// <summary>
        /// Appends the drawer's page number only when it is above zero.
        /// </summary>
        protected override string PageName 
        {
            get 
            {
                if (mDiagramDrawer.PageNumber > 0)
                {
                    return "Network Region View" + " - " + mDiagramDrawer.PageNumber;
                }
                else
                {
                    return "Network Region View";
                }
            }
        }

        /// <summary>
        /// Splits connections across pages when there are too many. With a maximum of 500 and 100
        /// regions the budget is 400; 950 connections give 2 full pages plus 150 left over, so 3
        /// pages.
        /// </summary>
        protected override void OnDraw()
        {
            int lConnectionsToBeDrawn = mDiagramDrawer.ConnectionsToBeDrawn();
            // Connection budget per page; if there are at least as many regions as the maximum,
            // one connection per page is still allowed.
            int lMaxConns = Math.Max(1, mDiagramDrawer.MaxShapesAndConnections - mNetworkRegions.Length);
            int lDiagrams = 0;
            int lConnLeftovers = 0;
            int lPagenum = mDiagramDrawer.PageNumber;
            

            // Resets progress and both region collections so a redraw starts from empty lookups.
            mNetworkRegionsProgress = 0;
            mNetworkRegionShapes.Clear();
            mStandaloneRegions.Clear();



            if (lConnectionsToBeDrawn > lMaxConns)
            {

                lDiagrams = lConnectionsToBeDrawn / lMaxConns;
                lConnLeftovers = lConnectionsToBeDrawn % lMaxConns;

                if (lConnLeftovers > 0) lDiagrams += 1;

                // Page numbers beyond the computed page count draw nothing.
                if (lPagenum <= lDiagrams)
                {
                    DrawNetworkRegions();
                    GC.Collect();

                    // The last page draws only the leftover count; earlier pages draw a full
                    // budget.
                    if (lPagenum == lDiagrams && lConnLeftovers > 0)
                    {
                        // The first argument is the end of this page's slice: on page 3 with a
                        // budget of 400 it is 1200, and DrawConnections turns that into start 800.
                        DrawConnections(lMaxConns * lPagenum, lConnLeftovers);
                    }
                    else
                    {
                        DrawConnections(lMaxConns * lPagenum);
                    }
                    DrawPanels();
                }
                    
            }
            else
            {
                // Everything fits on one page, so every direct connection is drawn.
                DrawNetworkRegions();
                DrawConnections();
                DrawPanels();
            }

            

        }

        /// <summary>
        /// Places regions in one column at offsetX, row i at offsetY + i * mMinVerticalDistance. A
        /// null entry draws nothing but keeps its row, and cancelling stops the loop.
        /// </summary>
        protected void DrawStackedLayout(NetworkRegionList networkRegions, double offsetX, double offsetY)
        {
            for (int i = 0; !mDiagramDrawer.Cancelled && i < networkRegions.Count; i++)
            {
                NRTables.NetworkRegionRow networkRegion = networkRegions[i];

                if (networkRegion != null)
                {
                    ReportNetworkRegionsProgress(networkRegion.Region);
                    double yPos = i * mMinVerticalDistance + offsetY;
                    ShapeConnector shape = new ShapeConnector(DrawNetworkRegion(networkRegion, offsetX, yPos), true);
                    mNetworkRegionShapes.Add(networkRegion, shape);
                }
            }
        }

        /// <summary>
        /// Places region i at angle i * 2π / Count, with x from sine and y from cosine. Four
        /// regions land at (cx, cy+r), (cx+r, cy), (cx, cy−r), (cx−r, cy). Null entries leave their
        /// slot empty.
        /// </summary>
        protected void DrawClusteredLayout(NetworkRegionList networkRegions, double centreX, double centreY, double radius)
        {
            for (int i = 0; !mDiagramDrawer.Cancelled && i < networkRegions.Count; i++)
            {
                NRTables.NetworkRegionRow networkRegion = networkRegions[i];

                if (networkRegion != null)
                {
                    ReportNetworkRegionsProgress(networkRegion.Region);
                    double theta = i * 2 * Math.PI / networkRegions.Count;
                    double xPos = radius * Math.Sin(theta) + centreX;
                    double yPos = radius * Math.Cos(theta) + centreY;
                    ShapeConnector shape = new ShapeConnector(DrawNetworkRegion(networkRegion, xPos, yPos), false);
                    mNetworkRegionShapes.Add(networkRegion, shape);
                }

                // Includes i = 0, so a collection also runs on the first pass.
                if (i % 50 == 0)
                {
                    GC.Collect(); 
                }
            }
        }

        protected override void DisplayPanelData(Shape shape, int index)
        {
            // Progress is the panel index out of 8.
            mDiagramDrawer.ReportProgress(100 * index / 8, "Drawing titles and legends...");
            base.DisplayPanelData(shape, index);
            base.DisplayDataset(shape, mDiagramDrawer.NRVDataset.NRTables);
        }

        /// <summary>
        /// For the type panel, the shape's text serves as a row of letters; each true boolean
        /// column keeps the letter at its mapped position. With only HasPhones and HasGateways
        /// true, positions 1 and 4 remain.
        /// </summary>
        protected override void DisplayDataRow(Shape shape, DataRow datarow)
        {
            if (shape != null && shape.Data1 == ID_NR_TYPES && datarow != null)
            {
                string typeString = string.Empty;

                foreach (string column in COLUMNS_NR_TYPES.Keys)
                {
                    int index = COLUMNS_NR_TYPES[column];

                    // A letter is kept only if the text is long enough to have that position.
                    if ((bool)datarow[column] && shape.Text.Length > index)
                    {
                        typeString += shape.Text[index];
                    }
                }

                // The text is replaced before the base call, so the base sees the reduced text.
                shape.Text = typeString; 
            }

            base.DisplayDataRow(shape, datarow);
        }

        /// <summary>
        /// With n points on a circle, adjacent points are 2r·sin(π/n) apart; solving for r makes
        /// that gap mMinClusteredDistance. For n = 6, sin(30°) = 0.5, so r equals the spacing. One
        /// region or none gives radius 0.
        /// </summary>
        protected double CalculateRadius(int numNetworkRegions)
        {
            double result = 0;

            if (numNetworkRegions > 1)
            {
                double theta = 2 * Math.PI / numNetworkRegions;
                result = mMinClusteredDistance / (2 * Math.Sin(theta / 2));
            }

            return result;
        }

        /// <summary>
        /// Drops the region master at the given point and fills its text from the row.
        /// </summary>
        private Shape DrawNetworkRegion(NRTables.NetworkRegionRow networkRegion, double xPos, double yPos)
        {
            if (networkRegion == null)
            {
                throw new ArgumentNullException("Undefined network region");
            }

            Master master = mMasterNR; 
            
            
            
            Shape shape = mPage.Drop(master, xPos, yPos);

            DisplayDataRow(shape, networkRegion);

            return shape;
        }

        /// <summary>
        /// Draws the slice of direct connections for this page. On page 2 with a budget of 400,
        /// pIndexVal is 800, so start is (800/400 − 1) * 400 = 400 and end is 800. On the last page
        /// with 150 left over, start is 800 and end is 950.
        /// </summary>
        private void DrawConnections(int pIndexVal = 0, int pRemainingVal = 0)
        {
            int lDefaultMaxConns = Math.Max(1, mDiagramDrawer.MaxShapesAndConnections - mNetworkRegions.Length);
            NRTables.ConnectionRow[] connections = mDiagramDrawer.NRVDataset.NRTables.Connection.GetDirectConnections();
            // No arguments mean every connection is drawn from index 0.
            bool lNormalRun = pIndexVal == 0 && pRemainingVal == 0;
            // A nonzero remainder means the slice ends at start + remainder rather than at
            // pIndexVal.
            bool lComplete = pRemainingVal != 0;
            int lIndexStart = lNormalRun ? 0 : ((pIndexVal / lDefaultMaxConns) - 1) * lDefaultMaxConns; 
            int lConnectionsFinishVal = lIndexStart + pRemainingVal;
            int lEndingIndex = lNormalRun ? connections.Length : lComplete ? lConnectionsFinishVal : pIndexVal;
            int lConnectionsDrawnCounter = 0;

            for (int i = lIndexStart; !mDiagramDrawer.Cancelled && i < lEndingIndex; i++)
            {
                NRTables.ConnectionRow conn = connections[i];
                // Skipped connections still use up their index in the slice and still report
                // progress.
                bool draw = mDiagramDrawer.DrawConnection(conn);
                string desc = draw ? "Drawing" : "Skipping";

                mDiagramDrawer.ReportProgress((i - lIndexStart) * 100 / (lEndingIndex - lIndexStart), "{0} connection {1}-{2}...", desc, conn.RegionA, conn.RegionB);

                if (draw)
                {
                    lConnectionsDrawnCounter++;
                    DrawConnection(connections[i], mNetworkRegionShapes);

                    // Counts only connections actually drawn.
                    if (lConnectionsDrawnCounter % 50 == 0)
                    {
                        GC.Collect();
                    }
                }
            }
        }


        /// <summary>
        /// Looks up both end shapes before dropping a connector. If either lookup throws
        /// KeyNotFoundException, as when an end region was not drawn, the connection is skipped and
        /// nothing is left on the page.
        /// </summary>
        private void DrawConnection(NRTables.ConnectionRow connection, NetworkRegionShapes networkRegionShapes)
        {
            if (connection == null || networkRegionShapes == null)
            {
                throw new ArgumentNullException("Undefined connection or network region shape collection");
            }

            try
            {
                ShapeConnector shape1 = networkRegionShapes[connection.NetworkRegionRowByNetworkRegion_Connection_A];
                ShapeConnector shape2 = networkRegionShapes[connection.NetworkRegionRowByNetworkRegion_Connection_B];

                Shape shape = mPage.Drop(mMasterConnection, 0, 0);
                
                // Either end asking for an angled connector switches the route style and sets the
                // text angle to 0.
                if (shape1.RequiresAngleConnector || shape2.RequiresAngleConnector)
                {
                    shape.ShapeRouteStyle = 1;
                    shape.TxtAngle = 0;
                }

                // The line pattern comes from the connectors master sub-shape indexed by the
                // connection's Type value.
                shape.LinePattern = mMasterConnectors.Shapes[connection.Type].LinePattern;
                SetConnectorWeight(shape, connection);
                SetConnectorColor(shape, connection);

                // Gluing both ends to the region shapes' connection points keeps connectors
                // attached when shapes move.
                shape.BeginX.GlueTo(shape1.Shape.ConnectionPointX);
                shape.EndX.GlueTo(shape2.Shape.ConnectionPointX);

                // With ShowCAC off the connector carries no text.
                if (NRVConfig.Instance.ShowCAC)
                {
                    DisplayDataRow(shape, connection);
                }
                else
                {
                    shape.Text = string.Empty;
                }

                // Keeps connectors behind the region shapes.
                shape.SendToBack();
            }
            catch (KeyNotFoundException)
            {
            }
        }


        /// <summary>
        /// Maps a bandwidth range linearly onto the weight limits. With 5 bandwidth rows, minimum 1
        /// and maximum 3, the increment is 0.5, so range 3 gives 2.0 and range 1 gives the minimum.
        /// Indirect connections, and Limited ones with no bandwidth, keep the master's weight.
        /// </summary>
        private void SetConnectorWeight(Shape shape, NRTables.ConnectionRow connection)
        {
            NRTables.BandwidthDataTable bandwidthTable = ((NRTables) connection.Table.DataSet).Bandwidth;
            int? connectionRange = null;

            switch (connection.ConnectionType)
            {
                case ConnectionType.NoLimit:
                case ConnectionType.pstn:
                    connectionRange = bandwidthTable.FindMaxBandwidthRange();
                    break;
                case ConnectionType.Dynamic:
                    connectionRange = bandwidthTable.FindMiddleBandwidthRange();
                    break;

                case ConnectionType.Limited:
                    if (!connection.IsBandwidthKbitsNull())
                    {
                        connectionRange = bandwidthTable.FindBandwidthRange(connection.BandwidthKbits);
                    }
                    break;
            }

            if (connectionRange != null)
            {
                double increment = (mMaxConnWeight - mMinConnWeight) / (bandwidthTable.Count - 1);
                shape.LineWeight = ((double)connectionRange - 1) * increment + mMinConnWeight;
            }
        }

        /// <summary>
        /// Applies the unselected colour when the selected-only mode is on and neither end is
        /// selected, or when the connection's IGAR type is switched off. Otherwise the master's
        /// colour stays.
        /// </summary>
        private void SetConnectorColor(Shape shape, NRTables.ConnectionRow conn)
        {
            bool selectedNrsOnly = NRVConfig.Instance.DrawCategory == DrawCategory.DrawSelectedNRConnections &&
                                   !conn.NetworkRegionRowByNetworkRegion_Connection_A.Selected && 
                                   !conn.NetworkRegionRowByNetworkRegion_Connection_B.Selected;
            bool hiddenType = (!NRVConfig.Instance.DrawIPConnections && conn.IGARType == IGARType.IP) ||
                              (!NRVConfig.Instance.DrawIPWithIGAROverflow && conn.IGARType == IGARType.IGAROverflow) ||
                              (!NRVConfig.Instance.DrawIGARConnections && conn.IGARType == IGARType.ForcedIGAR);

            if (selectedNrsOnly || hiddenType)
            {
                shape.LineColor = mUnselectedConnColor;
                shape.CharacterColor = mUnselectedConnColor;
            }

        }

        /// <summary>
        /// Post-increments the counter, so the first region reports 0%.
        /// </summary>
        private void ReportNetworkRegionsProgress(int region)
        {
            mDiagramDrawer.ReportProgress(mNetworkRegionsProgress++ * 100 / mNetworkRegions.Length, "Drawing network region {0}...", region);
        }
    }
}
