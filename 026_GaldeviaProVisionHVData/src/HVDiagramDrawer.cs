/*
 * Drives the drawing run for the hardware view. OnDraw takes either every switch location or the
 * caller's selected locations from HVDiagramDataset. It draws the enterprise page once and then a
 * location page per location, skipping locations without cabinets or media gateways. It cancels
 * the run when there are no locations or when every location was skipped. m_location holds the
 * location being drawn and is exposed through Location while each location page is drawn.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DPC = Galdevia.ProVision.HV.Data.HVDiagramPages;
using Galdevia.ProVision.Common.CommonData;
using System.Windows.Forms;

namespace Galdevia.ProVision.HV.Data
{
	public class HVDiagramDrawer : Galdevia.ProVision.Common.CommonDiagramData.BaseDiagramDrawer
    {
        private int m_location;
        public HVDiagramDrawer(IContainer container)
            : base(container)
        {
            // The drawer is passed to the base constructor and also added to the container.
            container.Add(this);
        }

        internal HVDiagramDataset HVDataset
        {
            // Casts the base dataset, so a dataset of any other type makes this throw
            // InvalidCastException.
            get { return (HVDiagramDataset)mDataset; }
        }

        internal int Location
        {
            get { return m_location; }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnDraw()
        {
            string message;
            int nodata=0;
            List<int> switchLocations;
            if (HVConfig.Instance.DrawAllLocations)
            {
                switchLocations = HVDataset.GetSwitchLocations();               
            }
            else
            {
                switchLocations = HVDataset.SelectedLocations;
             }
            // Empty or null locations stop the run before any page is drawn, including the
            // enterprise page.
            if (switchLocations == null || switchLocations.Count == 0)
            {
                message = "There is no Locations table or it is empty";
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cancel();
            }
            else
            {
                ReportProgress(25, "Drawing Enterprise View Diagram.....");
                Galdevia.ProVision.Common.CommonDiagramData.CMTables.SystemParametersCustomerOptionsRow platform = HVDataset.GetSystemPlatform();
                 DPC.EnterpriseViewDiagramPage.Draw(this);
                foreach (int location in switchLocations)
                {
                    m_location = location;
                    int mainSite = HVDataset.MainSiteLocation;
                    if (!Cancelled)
                    {
                        List<Galdevia.ProVision.Common.CommonDiagramData.CMTables.CabinetRow> cabs = HVDataset.GetLocationCabinets(Location);
                        List<Galdevia.ProVision.Common.CommonDiagramData.CMTables.MediaGatewayRow> mediaGateways = HVDataset.GetLocationMediaGateways(Location);
                         // A location with neither cabinets nor gateways is still drawn when it is
                         // the main site and a platform row exists. Otherwise it is logged,
                         // counted in nodata and skipped.
                         if (cabs.Count == 0 && mediaGateways.Count == 0)
                        {
                            if ((mainSite != Location) || (platform == null))
                            { 
                            string name = HVDataset.GetLocationName(location);
                            message = string.Format("There is no data for location {0} ({1})", location, name);
                            HVDataset.Log(Galdevia.ProVision.Common.CommonData.Severity.Warning, message);
                            nodata = nodata + 1;
                            continue;
                             }
                        }
                    }
                   
                    // The location page is requested only while the run has not been cancelled.
                    // Locations skipped by continue get no page.
                    if (!Cancelled)
                    {
                        ReportProgress(25, "Drawing Location {0}...,", location);
                        DPC.HVLocationViewDiagramPage.Draw(this);
                    }

                }
                // When every location has had no data, the run is cancelled. This
                // check runs once all locations have been visited.
                if (switchLocations.Count == nodata)
                {
                    message = "There is no data for any of the locations";
                    MessageBox.Show(message, "No Data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Cancel();
                }
            }

        }

        /// <summary>
        /// Runs the page delegate only while the run is not cancelled.
        /// </summary>
        private void DoDrawDiagramPage(DrawDiagramPage pageDrawingDelegate)
        {
            if (!Cancelled)
            {
                pageDrawingDelegate(this);
            }
        }
    }
}
