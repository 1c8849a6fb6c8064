#region Using directives

using System;
using System.ComponentModel;

using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramData.Pages;
using Galdevia.ProVision.NRV.Data.Pages;
using static Galdevia.ProVision.NRV.Data.NRTables;

#endregion

namespace Galdevia.ProVision.NRV.Data
{
	/// <summary>
	/// This class extends the BaseDiagramDrawer class and implements drawing
	/// of the Network Region diagram.
	/// </summary>
	public class NRVDiagramDrawer : BaseDiagramDrawer
	{
		internal NRVDataset NRVDataset
		{
			get
			{
				return (NRVDataset) mDataset;
			}
		}

        private int mPageNo = 0;
        private const int mMaxShapesAndConnections = 600;
        private IContainer components;
        public int MaxShapesAndConnections
        {
            get
            {
                return mMaxShapesAndConnections ;
            }
        }

        public int PageNumber
		{
			get
			{
				return mPageNo;
			}
		}

        private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		public NRVDiagramDrawer() 
		{
			InitializeComponent();
		}

        public NRVDiagramDrawer(IContainer container) 
			: base(container)
		{
			// Registering with the container ties this drawer's disposal to the container.
			container.Add(this);
			InitializeComponent();
		}

		public int ConnectionsToBeDrawn()
		{
			int count = 0;
			// Only direct connections are counted, and the same set is filtered by DrawConnection.
			NRTables.ConnectionRow[] connections = NRVDataset.NRTables.Connection.GetDirectConnections();
			// Cancelling stops the count early, so the result can be lower than the true total.
			for (int i = 0; !Cancelled && i < connections.Length; ++i)
			{
				NRTables.ConnectionRow connection = connections[i];
				if (DrawConnection(connection))
					++count;
			}
			return count;
		}

		/// <summary>
		/// Check if the connection has to be drawn
		/// </summary>
		/// <param name="connection">The connection to check.</param>
		/// <returns>True if the connection is drawn in the current draw scope.</returns>
		public bool DrawConnection(NRTables.ConnectionRow connection)
		{
			// get draw scope
			bool DrawAll = NRVConfig.Instance.DrawCategory == DrawCategory.DrawAllNRConnections;
			// Without hiding, the selected scope draws every connection, the same as DrawAll.
			bool DrawSelected = NRVConfig.Instance.DrawCategory == DrawCategory.DrawSelectedNRConnections && !NRVConfig.Instance.HideUnselectedNRs;
			bool DrawSelectedConnected = (NRVConfig.Instance.DrawCategory == DrawCategory.DrawSelectedNRConnections && NRVConfig.Instance.HideUnselectedNRs);
			bool DrawCoreOnly = NRVConfig.Instance.DrawCategory == DrawCategory.DrawAllCoreNRConnections ;

			if (!DrawAll)
			{
				if (!DrawSelected)
				{
                    // A connection counts only when both of its regions are selected. Any other
                    // connection is rejected, because the core-only check below cannot hold under
                    // this scope.
                    if (DrawSelectedConnected && connection.NetworkRegionRowByNetworkRegion_Connection_A.Selected && connection.NetworkRegionRowByNetworkRegion_Connection_B.Selected)
					{
						// Always draw connection if both NRs are selected
						return true;
					}
					else
					{
                        // Core only means neither end is a stub region. An empty branch falls
                        // through to the final return of true.
                        if (DrawCoreOnly
                          && connection.NetworkRegionRowByNetworkRegion_Connection_A.StubNR == false
                          && connection.NetworkRegionRowByNetworkRegion_Connection_B.StubNR == false)
                        {
                            // Just return True
                        }
                        else
                        {
                            // We are showing connections for only the selected
                            // Skip this connection
                            return false;
                        }
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Draws the diagram pages using the configured layout.
		/// </summary>
		protected override void OnDraw()
		{
			if (((NRVConfig)mDataset.Config).Layout == Layout.StackedAndClustered)
			{
				// Draw the stacked and clustered layout

				BaseDiagramPage<StackedAndClusteredNetworkRegionsPage>.Draw(this);
			}
			else
			{
				// Else execute concentric circle layout procedures as usual...

				int connectionsCount = ConnectionsToBeDrawn();
				int shapesCount;
				int connectionsPerPage = 0;
				// number of shapes (=number of network regions) in the current draw scope
				if (NRVConfig.Instance.DrawCategory == DrawCategory.DrawSelectedNRConnections && NRVConfig.Instance.HideUnselectedNRs)
					shapesCount = NRVDataset.NRTables.NetworkRegion.GetSelectedNetworkRegions().GetLength(0);
				else if (NRVConfig.Instance.DrawCategory == DrawCategory.DrawAllCoreNRConnections)
					shapesCount = NRVDataset.NRTables.NetworkRegion.GetCoreNetworkRegions().GetLength(0);
				else
					shapesCount = NRVDataset.NRTables.NetworkRegion.Count;
				// Each page reserves room for every region shape and spends what is left of the
				// 600-shape limit on connections. With 600 regions or more this comes out zero or
				// negative, so the page split below would divide by zero or produce a negative
				// count.
				connectionsPerPage = MaxShapesAndConnections - shapesCount;
				// only split pages if more than maxConnections connections
				if (connectionsCount > connectionsPerPage)
				{
					// Ceiling division. For example, 1000 connections at 550 per page gives 1 page
					// with a remainder, so 2 pages.
					int pages = connectionsCount / connectionsPerPage;
					if (connectionsCount % connectionsPerPage > 0)
						pages++;
					// defer recalc while drawing pages
					short oldDeferRecalc = mVisio.DeferRecalc;
					// Recalculation is deferred for all pages at once, and the finally block
					// restores the caller's setting even if a page fails or is cancelled.
					mVisio.DeferRecalc = 1;
					try
					{
						for (int page = 0; !Cancelled && page < pages; ++page)
						{
							// The counter starts at 1 for the first split page and keeps counting
							// across calls to OnDraw. A single-page drawing leaves it unchanged.
							mPageNo++;
							System.GC.Collect();
							BaseDiagramPage<ConcentricCirclesNetworkRegionsPage>.Draw(this);
						}
					}
					finally
					{
						mVisio.DeferRecalc = oldDeferRecalc;
					}
				}
				else
					BaseDiagramPage<ConcentricCirclesNetworkRegionsPage>.Draw(this);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	}
}
