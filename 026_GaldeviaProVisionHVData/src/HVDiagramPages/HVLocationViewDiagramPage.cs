/*
 * Lays out one location's diagram page. A rack view runs along the top, a column view of cabinets
 * with their carriers and of media gateways sits below it, a port-status table follows, and a
 * location label goes at a fixed top-centre point. DrawPageItems drives the page: it fetches rows
 * from the dataset, picks a named master for each item with GetMaster, drops it on mPage and binds
 * the row with DisplayDataRow. Rack placement is shared state: CalculateNewCoordinates advances
 * RackCount and the CurrentX/CurrentY row origin, and wraps to a new row after every five racks.
 * Separately, DrawPageItems and DrawRackCabinet open a new rack whenever their device count is a
 * multiple of three. Vertical positions pass by ref through the drawing helpers, each lowering the
 * y it gets, and the column view records its final y in NextLocationY.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static Galdevia.ProVision.Common.CommonDiagramData.CMTables;
using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.HV.Data.HVDiagramPages
{
    /// <summary>
    /// Page for a single location, passing its own type as the generic argument of
    /// BaseHVDiagramPage; it draws through the inherited mPage, GetMaster, DisplayDataRow and
    /// m_diagramDrawer members.
    /// </summary>
    internal class HVLocationViewDiagramPage : BaseHVDiagramPage<HVLocationViewDiagramPage>
    {
        #region Spacing constants

        /// <summary>
        /// Vertical gap left after each cabinet label, cabinet and media gateway in the column
        /// view.
        /// </summary>
        private const double OBJECT_SPACING = 0.5;
        /// <summary>
        /// Extra vertical gap added below each carrier, after its own height and its label's
        /// height.
        /// </summary>
        private const double DEVICE_SPACING = 0.1;
        /// <summary>
        /// Vertical offset from the first server's label down to the second server of a duplex pair
        /// in DrawPlatform.
        /// </summary>
        private const double RACK_MEDIA_SERVER_PAIR_SPACING = 0.7; /* Layered server spacing */
        private const double RACK_MEDIA_SERVER_SPACING = 1;   /* Used for 2d cabinet and all Rack layouts */
        /// <summary>
        /// Subtracted from the cursor before each device is dropped into a rack, in both
        /// DrawRackCabinet and DrawRackMediaGateway.
        /// </summary>
        private const double RACK_CABINET_SPACING = 1.8;    /* Used for 2d cabinet and all Rack layouts */
        /// <summary>
        /// Added when a new rack is opened for a single rack-mounted cabinet and subtracted again
        /// before the cabinet is dropped, so the two cancel when a rack was just opened; otherwise
        /// the cabinet lands 2.45 (1.8 + 0.65) below the previous y.
        /// </summary>
        private const double ADD_RACK_CABINET_SPACING = 0.65;    /* Used for Rack layouts only */
        /// <summary>
        /// Gap between the lower edge of a rack item and the label placed beneath it.
        /// </summary>
        private const double RACK_CABINET_LABEL_SPACING = 0.15;    /* Used for Rack layouts only */
        private const double PLATFORMX = 0.5; /* Used for Rack layouts only */
        private const double PLATFORMY = 3; /* Used for Rack layouts only */

        /// <summary>
        /// Horizontal offset of the port-status table from the column view's x; with the column x
        /// at 0 the table rows are dropped at x 3.5.
        /// </summary>
        private const double DISPLACE_PN_VIEW = 3.5;

        #endregion

        #region Data Members

        /// <summary>
        /// Origin x of every rack row; rows restart here on a wrap, cabinet and gateway labels in
        /// the column view are dropped here, and the column view's x is derived from it.
        /// </summary>
        private double CurrentX = -4.0;
        /// <summary>
        /// Y of the current rack row; DrawPageItems overwrites it from NextLocationY before use,
        /// and CalculateNewCoordinates lowers it on each row wrap.
        /// </summary>
        private double CurrentY = 1.0;
        /// <summary>
        /// X of the location label; the view separators also land at 7, since they are dropped at
        /// the column x plus 7 and the column x is CurrentX + 4, which is 0 with CurrentX at -4.
        /// </summary>
        private const double PAGE_CENTERX = 7.0;

        /// <summary>
        /// Y of the location label, fixed however far the rack rows extend.
        /// </summary>
        private const double LOCATION_TOPY = 5.0;
        /// <summary>
        /// Final y of the column view, written by DrawCabinet and DrawMediaGateway; it stays 0
        /// until one of them runs, so the first DrawPageItems call starts the rack rows at y 0.
        /// </summary>
        private double NextLocationY;
        /// <summary>
        /// Rows recorded by PopulatePlatformArray, one per call: platform code as text, server
        /// name, cabinet type and a flag column.
        /// </summary>
        private string[,] PlatformArray;
        /// <summary>
        /// Index of the next free row in PlatformArray.
        /// </summary>
        private int PlatformIndex;
        /// <summary>
        /// Rack-view items placed so far on this page, counted by CalculateNewCoordinates; it
        /// decides row wraps and the progress value DrawRack reports.
        /// </summary>
        private int RackCount;
        /// <summary>
        /// Slot number that FindSlot compares against; DrawCarrier sets it before each List.Find
        /// call.
        /// </summary>
        private int m_slotNumber;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts with an empty platform table of ten rows by four columns and no racks placed.
        /// </summary>
        protected HVLocationViewDiagramPage(HVDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        {
            PlatformArray = new string[10, 4];
            PlatformIndex = 0;
            RackCount = 0;
        }
        #endregion

        #region Overriden abstract methods

        /// <summary>
        /// Page title built from the drawer's current location, e.g. "Location 3" for location 3.
        /// </summary>
        protected override string PageName => $"Location {m_diagramDrawer.Location.ToString()}";

        /// <summary>
        /// Draws the whole page in a fixed order: the server platform (only at the main site
        /// location), rack-view cabinets, rack-view media gateways, the column view of cabinets
        /// then gateways, the port-status table, and last the location label. The rack view uses
        /// local rack and large-cabinet trackers, while the column view and port table share
        /// maxWidthCurrentX/Y, so each later section continues from wherever the previous one
        /// stopped.
        /// </summary>
        protected override void DrawPageItems()
        {
            // The rack rows start where the last column view on this instance ended; on the first
            // call NextLocationY is still 0.
            CurrentY = NextLocationY;

            var locationLabelX = PAGE_CENTERX;
            var locationLabelY = LOCATION_TOPY;

            // Two trackers share each row: rackCurrent for ordinary racks and G3rCurrent for large
            // cabinets placed with the "MCC" type; both start at the row origin.
            var rackCurrentX = CurrentX;
            var rackCurrentY = CurrentY;

            var G3rCurrentX = CurrentX;
            var G3rCurrentY = CurrentY;

            // Column view x, four units right of the rack origin, which makes it 0 with CurrentX
            // at -4.
            var maxWidthCurrentX = CurrentX + 4.0;
            var maxWidthCurrentY = CurrentY;

            m_diagramDrawer.HVDataset.GetLocationPlatform(m_diagramDrawer.Location);

            // Its height sets the offset that moves the cursor up after each new rack, so the
            // devices dropped next fall inside it.
            var rackMaster = GetMaster("Rack");
            var cabinetLabelMaster = GetMaster("Cabinet_Label");

            // Shared with DrawRackCabinet by ref; a new rack is opened whenever the count is a
            // multiple of three, so up to three devices share one rack.
            var cnt = 0; //Count of devices in a rack
            Master CurrentPlatformMaster = null;
            var ServerLabel = "";

            // find media server label (if Duplex add "Duplex")
            if (m_diagramDrawer.HVDataset.MainSiteLocation == m_diagramDrawer.Location)
            {
                // The same row is bound to the rack shape and to the server shapes drawn into it.
                var sys_para_cust_opt = m_diagramDrawer.HVDataset.GetSystemPlatform();
                // Fills ServerLabel and CurrentPlatformMaster by ref and returns whether a
                // platform should be drawn; the null check below is still needed, because a null
                // selected server returns true without setting a master.
                var needtoplatform = GetMediaServerMaster(sys_para_cust_opt.Platform, ref ServerLabel, ref CurrentPlatformMaster);

                if (needtoplatform && CurrentPlatformMaster != null)
                {
                    // cnt is still zero here, so the main site's server always opens the first
                    // rack.
                    if ((cnt%3) == 0)
                    {
                        CalculateNewCoordinates("Rack", ref rackCurrentX, ref rackCurrentY, ref G3rCurrentX, ref G3rCurrentY);
                        DrawRack(sys_para_cust_opt, ref rackCurrentX, rackCurrentY);
                        // Moves the cursor up by half a rack height from where the rack was
                        // dropped; each device drawn next lowers y again from there.
                        rackCurrentY += rackMaster.PageHeight / 2.0;
                    }
                    cnt++;
                    // The platform and its label lower rackCurrentY; ServerLabel may come back
                    // with " Duplex" appended.
                    DrawPlatform(sys_para_cust_opt, ref CurrentPlatformMaster, ref ServerLabel, ref rackCurrentX, ref rackCurrentY);
                }
            }

            // Draw racks in Normal View
            var cabinetRows1 = m_diagramDrawer.HVDataset.GetLocationCabinets(m_diagramDrawer.Location);
            // Rack view of cabinets; the same cabinet rows are reused for the column view further
            // down.
            foreach (CabinetRow item in cabinetRows1)
            {
                // Five-carrier cabinets and rack-mount stacks neither open a rack here nor count
                // as a device; DrawRackCabinet places them from their carrier count.
                if ((cnt % 3) == 0 && item.Layout != "five-carrier" && item.Layout != "G650-rack-mount-stack")
                {
                    CalculateNewCoordinates("Rack", ref rackCurrentX, ref rackCurrentY, ref G3rCurrentX, ref G3rCurrentY);
                    DrawRack(item, ref rackCurrentX, rackCurrentY);
                    rackCurrentY += rackMaster.PageHeight / 2.0;
                }

                if (item.Layout != "five-carrier" && item.Layout != "G650-rack-mount-stack") //don't increase for muliple g650 stacks
                    cnt++;

                // cnt goes by ref because a single rack-mounted cabinet may open a rack and add to
                // the count there. Example: from cnt 0, a layout counted both here and in
                // DrawRackCabinet opens a rack here (cnt 1); DrawRackCabinet then sees 1, opens
                // none, drops the cabinet and leaves cnt at 2.
                DrawRackCabinet(item, ref rackCurrentX, ref rackCurrentY, ref G3rCurrentX, ref G3rCurrentY, ref cnt);
            }

            // Draw racks in Media Gateway View
            var gatewayRows1 = m_diagramDrawer.HVDataset.GetLocationMediaGateways(m_diagramDrawer.Location);
            foreach (MediaGatewayRow item in gatewayRows1)
            {
                // Gateways count on from the cabinets: with cnt at 2 the first gateway joins the
                // last cabinet's rack, and the next one (cnt 3) opens a new rack.
                if ((cnt % 3) == 0)
                {
                    CalculateNewCoordinates("Rack", ref rackCurrentX, ref rackCurrentY, ref G3rCurrentX, ref G3rCurrentY);
                    DrawRack(item, ref rackCurrentX, rackCurrentY);
                    rackCurrentY += rackMaster.PageHeight / 2.0;
                }
                cnt++;

                // A gateway type DrawRackMediaGateway has no master for draws nothing there, yet
                // it has already been counted here and may have opened a rack.
                DrawRackMediaGateway(item, ref rackCurrentX, ref rackCurrentY);
            }

            // Draw Cabinets
            maxWidthCurrentY = CurrentY;
            // The column view starts below the lowest rack row. CurrentY has been lowered on each
            // wrap, and from it y drops by half of a rack plus a cabinet label height, then 1.5,
            // before the first separator.
            maxWidthCurrentY -= (rackMaster.PageHeight + cabinetLabelMaster.PageHeight) / 2.0;
            maxWidthCurrentY -= 1.5;

            // View separator, dropped at the column x plus 7, which is x 7 here.
            DrawViewLabel(cabinetRows1.GetEnumerator().Current, maxWidthCurrentX, maxWidthCurrentY);
            maxWidthCurrentY -= 1.5;

            // Each cabinet lowers maxWidthCurrentY as it stacks its label and carriers.
            foreach (CabinetRow item in cabinetRows1)
            {
                DrawCabinet(item, ref maxWidthCurrentX, ref maxWidthCurrentY);
            }

            // Draw Media Gateways

            foreach (MediaGatewayRow mediaGateway in gatewayRows1)
            {
                // Gateways continue straight beneath the last cabinet, from the y the cabinets
                // left.
                DrawMediaGateway(mediaGateway, ref maxWidthCurrentX, ref maxWidthCurrentY);
            }

            // Draw ports

            maxWidthCurrentY--;

            // Second separator, introducing the port-status table after a gap of one unit,
            // followed by half a unit more.
            DrawViewLabel(cabinetRows1.GetEnumerator().Current, maxWidthCurrentX, maxWidthCurrentY);
            maxWidthCurrentY -= 0.5;

            // Element 0 holds the port-network rows and element 1 the media gateway rows. A
            // heading is drawn whenever the network, carrier or gateway changes from the previous
            // row, so rows of one group must be adjacent or their heading repeats.
            var judgeBlockInfo = m_diagramDrawer.HVDataset.GetPNPortInfo(m_diagramDrawer.Location);
            var pnPortResult = (List<ListConfigurationAllRow>)judgeBlockInfo[0];
            var mediaGatewayResult = (List<ListConfigurationAllRow>)judgeBlockInfo[1];

            // Port networks come first; the gateway table continues from the y they leave.
            DrawPNPorts(pnPortResult, ref maxWidthCurrentX, ref maxWidthCurrentY);
            DrawMediaGatewayPorts(mediaGatewayResult, ref maxWidthCurrentX, ref maxWidthCurrentY);

            var locationName = m_diagramDrawer.HVDataset.GetLocationName(m_diagramDrawer.Location);
            // Drawn last but at a fixed point, so its position does not depend on the layout
            // above.
            DrawLocationLabel(cabinetRows1.GetEnumerator().Current, locationName, locationLabelX, locationLabelY);

            // 100 is the top of the progress scale; DrawRack's values reach it only at rack 150.
            m_diagramDrawer.ReportProgress(100, "Completing Location {0}...", m_diagramDrawer.Location);

        }
        #endregion

        #region Support methods

        /// <summary>
        /// Picks the position of the next rack-view item and counts it. An item of type "Rack" is
        /// placed one step right of whichever tracker is further right, and "MCC" does the same for
        /// the large-cabinet tracker; a step is a rack width plus a third of a cabinet label width.
        /// Example with rack width 1.2 and label width 1.5: the step is 1.7, so racks from x -4 go
        /// to -2.3, then -0.6.
        /// </summary>
        private void CalculateNewCoordinates(string racktype, ref double RackCurrentX, ref double RackCurrentY,
            ref double G3rCurrentX, ref double G3rCurrentY)
        {
            var rackMaster = GetMaster("Rack");
            var cabinetLabelMaster = GetMaster("Cabinet_Label");

            // The row wraps before the sixth, eleventh and every later fifth item; RackCount 0 is
            // excluded, so the first item never wraps.
            if (RackCount % 5 == 0 && RackCount != 0)
            {
                if (racktype == "Rack")
                {
                    // Both trackers return to the row origin, so the new row begins at CurrentX.
                    RackCurrentX = CurrentX;
                    G3rCurrentX = CurrentX;
                    //RackCurrentY has to be adjusted too.
                    CurrentY -= rackMaster.PageHeight;
                    //after start a new row, leave 1 space on the row
                    CurrentY--;
                    // The lowered CurrentY is used by every later item in this row and by the
                    // column view after the rack view.
                    RackCurrentY = CurrentY;
                    G3rCurrentY = CurrentY;
                }
                else
                {
                    // For a large cabinet only its own tracker returns to CurrentX; the rack
                    // tracker keeps its x.
                    G3rCurrentX = CurrentX;
                    //RackCurrentY has to be adjusted too.
                    CurrentY -= rackMaster.PageHeight;
                    //after start a new row, leave 1 space on the row
                    CurrentY--;
                    G3rCurrentY = CurrentY;
                }
            }

            if (racktype == "Rack")
            {
                //Adjust current RackCurrentX
                if (RackCurrentX > G3rCurrentX)
                {
                    // Already right of the large-cabinet tracker: step one further right.
                    RackCurrentX += (rackMaster.PageWidth + cabinetLabelMaster.PageWidth/3);
                }
                else if (RackCount%5 != 0) //more than 6 racks next to each others is too wide, so needs to start a new row
                {
                    // Otherwise jump past the large-cabinet tracker first. At a row start (a count
                    // that is a multiple of five) neither branch runs, so the item stays at the
                    // row origin.
                    RackCurrentX = G3rCurrentX;
                    RackCurrentX += (rackMaster.PageWidth + cabinetLabelMaster.PageWidth/3);
                }

                // Ordinary racks always take the current row's y; the large-cabinet tracker's y
                // changes only on a wrap.
                RackCurrentY = CurrentY;
            }
            else if (racktype == "MCC")
            {
                //Adjust current RackCurrentX
                if (G3rCurrentX > RackCurrentX)
                {
                    G3rCurrentX += (rackMaster.PageWidth + cabinetLabelMaster.PageWidth/3);
                }
                else if (RackCount%5 != 0) //more than 6 racks next to each others is too wide, so needs to start a new row
                {
                    G3rCurrentX = RackCurrentX;
                    G3rCurrentX += (rackMaster.PageWidth + cabinetLabelMaster.PageWidth/3);
                }
            }

            // Counted after placement, so a DrawRack call that follows reports this item's 1-based
            // number.
            RackCount++;
        }

        /// <summary>
        /// Drops a view separator seven units right of the given x and binds the row to it; the y
        /// is used as given.
        /// </summary>
        private void DrawViewLabel(DataRow tempRow, double xCoordinate, double yCoordinate)
        {
            var heightMaster = GetMaster("View_Separator");
            var shape = mPage.Drop(heightMaster, xCoordinate + 7.0, yCoordinate);
            DisplayDataRow(shape, tempRow);
        }

        /// <summary>
        /// Drops a rack at the given point and reports progress. Up to 50 racks the progress value
        /// equals RackCount; beyond that it rises half as fast, e.g. RackCount 60 gives 55, and 61
        /// also gives 55 after truncation. x is passed by ref but left unchanged.
        /// </summary>
        private void DrawRack(DataRow customerOptions, ref double xCoordinate, double yCoordinate)
        {
            if (RackCount < 51)
            {
                m_diagramDrawer.ReportProgress(RackCount, "Drawing Rack {0} for Location {1}...", RackCount, m_diagramDrawer.Location);
            }
            else
            {
                var barCount = (int)(50 + ((RackCount - 50) * 0.5));
                m_diagramDrawer.ReportProgress(barCount, "Drawing Rack {0} for Location {1}...", RackCount, m_diagramDrawer.Location);
            }

            var rackMaster = GetMaster("Rack");
            var rackShape = mPage.Drop(rackMaster, xCoordinate, yCoordinate);
            DisplayDataRow(rackShape, customerOptions);
        }

        /// <summary>
        /// Draws the main site's server platform into the current rack: either one server with its
        /// label, or two servers of a duplex pair with the label between them. The y moves are
        /// written back to the caller, and so is ServerLabel when " Duplex" is appended.
        /// </summary>
        private void DrawPlatform(SystemParametersCustomerOptionsRow customerOptions, ref Master platformMaster, ref string ServerLabel, ref double xCoordinate, ref double yCoordinate)
        {
            // The first server goes one unit below where the caller left the cursor.
            yCoordinate -= 1;
            var platformShape = mPage.Drop(platformMaster, xCoordinate, yCoordinate);
            DisplayDataRow(platformShape, customerOptions);

            var savexCoordinate = xCoordinate;

            //spacing
            yCoordinate -= (platformShape.Height > (platformMaster.PageHeight / 2.0) ? platformShape.Height : platformMaster.PageHeight / 2.0);
            // Before this, y dropped by the server's drawn height or half its master's height,
            // whichever is larger, e.g. shape height 0.4 and master height 1.0 give 0.5, then 0.15
            // more for the label gap.
            yCoordinate -= RACK_CABINET_LABEL_SPACING;

            // These four platform codes draw a single server unless the label already names a
            // duplex; every other drawable code is drawn as a pair.
            if ((customerOptions.Platform == 4 || customerOptions.Platform == 5 || customerOptions.Platform == 25 || customerOptions.Platform == 28) && !ServerLabel.Contains("Duplex"))
            {
                DrawMediaServerLabel(customerOptions, ServerLabel, savexCoordinate, yCoordinate);
                return;
            }

            // " Duplex" is appended at most once; a label that already contains it is left as it
            // is.
            if (!ServerLabel.Contains("Duplex"))
            {
                ServerLabel = ServerLabel + " Duplex";
            }

            DrawMediaServerLabel(customerOptions, ServerLabel, savexCoordinate, yCoordinate);

            //Draw second Server
            yCoordinate -= RACK_MEDIA_SERVER_PAIR_SPACING;
            // Second server, 0.7 below the label's y, with the same master and row.
            var platformShape1 = mPage.Drop(platformMaster, xCoordinate, yCoordinate);
            DisplayDataRow(platformShape1, customerOptions);
        }

        /// <summary>
        /// Maps a platform code to a master and a label, both returned by ref, and returns whether
        /// a platform should be drawn. Fixed codes get a fixed master and label, while codes 4, 5,
        /// 6, 8, 25 and 28 are resolved from the dataset's SelectedServer string. Every branch that
        /// returns false leaves both ref arguments untouched; a few of them record a row in
        /// PlatformArray instead.
        /// </summary>
        private bool GetMediaServerMaster(int Platform, ref string MediaServerLabel, ref Master platformMaster)
        {
            // Starts true, so a path that sets neither this flag nor a master, as a null
            // SelectedServer does, returns true with platformMaster unchanged.
            var needtoDrawPlatform = true;

            if (Platform == 1) // Not Specified
                needtoDrawPlatform = false;
            else if (Platform == 2) // S8100_R2 - not supported
                needtoDrawPlatform = false;
            else if (Platform == 3) // S8100_LS - not supported
                needtoDrawPlatform = false;
            else if (Platform == 7) // HP8100 - not supported
                needtoDrawPlatform = false;
            else if (Platform == 11) // HP8700
            {
                platformMaster = GetMaster("Not Supported");
                MediaServerLabel = "HP8700";
            }
            else if (Platform == 12) // S8500 (front)
            {
                platformMaster = GetMaster("Rack_S8500 (F)");
                MediaServerLabel = "S8500";
            }
            else if (Platform == 14) // S8700 (Multi-Carrier)
            {
                platformMaster = GetMaster("Rack_S8700 (MFS)");
                MediaServerLabel = "S8700-ESS";
            }
            else if (Platform == 15) // S8500 (front)
            {
                platformMaster = GetMaster("Rack_S8500 (F)");
                MediaServerLabel = "S8500-ESS";
            }
            else if (Platform == 16) // S8500 (Blade Server)
            {
                platformMaster = GetMaster("Rack_S8500 (F)");
                MediaServerLabel = "S8500-BLADE";
            }
            else if (Platform == 17) // VMWare(Blade Server)
            {
                platformMaster = GetMaster("Not Supported");
                MediaServerLabel = "VMWare-BLADE";
            }
            else if (Platform == 20) // S8300_EXACT - *future platform*
                needtoDrawPlatform = false;
            else if (Platform == 21) // S8500_LSP
            {
                platformMaster = GetMaster("Rack_S8500 (F)");
                MediaServerLabel = "S8500 LSP";
            }
            else if (Platform == 24) // Xen
                needtoDrawPlatform = false;
            else if (Platform == 9 || Platform == 10 || Platform == 13 || Platform == 18 || Platform == 19 || Platform == 22 || Platform == 23 || Platform == 26 || Platform == 27)
            {
                // None of these codes draws a platform; four of them record a server and cabinet
                // pair, the rest record nothing.
                needtoDrawPlatform = false;
                if (Platform == 13)
                {
                    PopulatePlatformArray(Platform, "S8300", "g350");
                }
                else if (Platform == 18)
                {
                    PopulatePlatformArray(Platform, "S8300", "g250");
                }
                else if (Platform == 22)
                {
                    PopulatePlatformArray(Platform, "S8300", "g450");
                }
                else if (Platform == 26)  // S 8300_E
                {
                    PopulatePlatformArray(Platform, "S8300", "g430");
                }
            }
            else if (Platform == 4 || Platform == 5 || Platform == 6 || Platform == 8 || Platform == 12 || Platform == 25 || Platform == 28)
            {
                string server = m_diagramDrawer.HVDataset.SelectedServer;
                // The substring tests run in this order and the first match wins, so a string that
                // matches two of them takes the earlier branch.
                if (server != null)
                {
                    if (server.Contains("D1"))
                    {
                        platformMaster = GetMaster("Not Supported");
                        MediaServerLabel = "D1";
                    }
                    else if (server.Contains("IP600"))
                    {
                        PopulatePlatformArray(Platform, "IP600", "G650");
                        needtoDrawPlatform = false;
                    }
                    else if (server.Contains("S8100")) // Not supported
                    {
                        platformMaster = GetMaster("Not Supported");
                        MediaServerLabel = "S8100";
                    }
                    else if (server.Contains("S8700"))
                    {
                        platformMaster = GetMaster("Rack_S8700 (MFS)");
                        MediaServerLabel = "S8700";
                    }
                    else if (server.Contains("S8710")) // add S8710 master: Rack_S8710 
                    {
                        platformMaster = GetMaster("Rack_S8710  - Front");
                        MediaServerLabel = "S8710";
                    } 
                    else if (server.Contains("S8720")) // add S8720 master: Rack_S8720 
                    {
                        platformMaster = GetMaster("Rack_S8710  - Front");
                        MediaServerLabel = "S8720";
                    }
                    else if (server.Contains("S8730")) // add  master: Rack_S8730
                    {
                        platformMaster = GetMaster("Rack_S8730 Server");
                        MediaServerLabel = "S8730";
                    }
                    else if (server.Contains("S8500"))
                    {
                        platformMaster = GetMaster("Rack_S8500 (F)");
                        MediaServerLabel = server;
                    }
                    else if (server.Contains("S8510"))
                    {
                        platformMaster = GetMaster("Rack_S8500 (F)");
                        MediaServerLabel = "S8510";
                    }
                    else if (server.Contains("S8400")) // Prestige Rack not supported
                    {
                        needtoDrawPlatform = false;
                    }
                    else if (server.Contains("S8800")) // S8800
                    {
                        platformMaster = GetMaster("Rack_S8800");
                        // This family gets the duplex label only on an exact string match; the
                        // later families look for "Duplex" anywhere in the string.
                        if (server == "S8800 Duplex")
                        {
                            MediaServerLabel = "S8800 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "S8800";
                        }
                    }
                    else if (server.Contains("R610"))
                    {
                        platformMaster = GetMaster("Rack_R610 Open");
                        if (server.Contains("Duplex"))
                        {
                            MediaServerLabel = "R610 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "R610";
                        }

                    }
                    else if (server.Contains("DL360 G7"))
                    {
                        platformMaster = GetMaster("Rack_DL360_G7 Front");
                        if (server.Contains("Duplex"))
                        {
                            MediaServerLabel = "DL360 G7 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "DL360 G7";
                        }
                    }
                    else if (server.Contains("R620"))
                    {
                        platformMaster = GetMaster("Rack_R620 Open");
                        if (server.Contains("Duplex"))
                        {
                            MediaServerLabel = "R620 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "R620";
                        }
                    }
                    else if (server.Contains("DL360 G8"))
                    {
                        platformMaster = GetMaster("Rack_DL360_G8 Front");
                        if (server.Contains("Duplex"))
                        {
                            MediaServerLabel = "DL360 G8 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "DL360 G8";
                        }
                    }
                    else if (server.Contains("S8300"))
                    {
                        platformMaster = GetMaster("Rack_S8300");
                        if (server.Contains("S8300D"))
                        {
                            MediaServerLabel = "S8300D";
                        }
                        else
                        {
                            MediaServerLabel = "S8300E";
                        }
                    }
                    else if (server.Contains("DL360 G9"))
                    {
                        platformMaster = GetMaster("Rack_DL360_G9 Front");
                        if (server.Contains("Duplex"))
                        {
                            MediaServerLabel = "DL360 G9 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "DL360 G9";
                        }
                    }
                    else if (server.Contains("R630"))
                    {
                        platformMaster = GetMaster("Rack_R630_8D Open");
                        if (server.Contains("Duplex"))
                        {
                            MediaServerLabel = "R630 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "R630";
                        }
                    }
                    else if (server.Contains("R640"))
                    {
                        platformMaster = GetMaster("Rack_R640_4D Open");
                        if (server.Contains("Duplex"))
                        {
                            MediaServerLabel = "R640 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "R640";
                        }
                    }
                    else //do not drawing shape for blank server
                    {
                        // A server string that matches none of the tests draws nothing.
                        needtoDrawPlatform = false;
                    }
                }
            }
            else
                needtoDrawPlatform = false;

            return needtoDrawPlatform;
        }

        /// <summary>
        /// Appends one row to PlatformArray and advances PlatformIndex; only ten rows are
        /// allocated, so an eleventh call would index past the end and throw
        /// IndexOutOfRangeException. The fourth column always starts as "No".
        /// </summary>
        private void PopulatePlatformArray(int platform, string server, string cabinet)
        {
            PlatformArray[PlatformIndex, 0] = platform.ToString();
            PlatformArray[PlatformIndex, 1] = server;
            PlatformArray[PlatformIndex, 2] = cabinet;
            PlatformArray[PlatformIndex, 3] = "No";
            PlatformIndex++;
        }

        /// <summary>
        /// Returns false for any input and leaves serverLabel unchanged.
        /// </summary>
        private bool CheckCMServerType(string gateway, ref string serverLabel)
        {
            return false;
        }

        /// <summary>
        /// Places one cabinet in the rack view. Large cabinets (five-carrier, expansion
        /// single-carrier stacks, cmc-carrier-stack, and rack-mount stacks with two or more
        /// carriers) go on the large-cabinet tracker, with a master chosen by layout and carrier
        /// count. A single rack-mounted cabinet goes into the shared three-device racks through
        /// RackDeviceCnt, and every other layout draws nothing. Each drawn cabinet gets a label
        /// beneath it.
        /// </summary>
        private void DrawRackCabinet(CabinetRow cabinet, ref double xRackCoordinate, ref double yRackCoordinate,
            ref double G3rCurrentX, ref double G3rCurrentY, ref int RackDeviceCnt)
        {
            var pnCarrierA = cabinet.CarrierA_Type;
            var pnCarrierB = cabinet.CarrierB_Type;
            var pnCarrierC = cabinet.CarrierC_Type;
            var pnCarrierD = cabinet.CarrierD_Type;
            var pnCarrierE = cabinet.CarrierE_Type;

            // A cabinet with all five carriers "not-used" is skipped without moving any coordinate
            // or count.
            if (pnCarrierA == "not-used" && pnCarrierB == "not-used" &&
                pnCarrierC == "not-used" && pnCarrierD == "not-used" &&
                pnCarrierE == "not-used")
                return;

            Master maxLengthMaster;
            double labelX, labelY;

            // Counted only for the three stack layouts; for a five-carrier cabinet it stays 0, and
            // that master is chosen without it.
            int pncnt = 0; // count carriers for g650-rack-mount-stack's to know if it will need more than two racks
            if (cabinet.Layout == "G650-rack-mount-stack" ||
                (cabinet.Layout == "single-carrier-stack" && cabinet.Type == "expansion-portnetwork") |
                (cabinet.Layout == "cmc-carrier-stack"))
            {
                if (pnCarrierA != "not-used") pncnt++;
                if (pnCarrierB != "not-used") pncnt++;
                if (pnCarrierC != "not-used") pncnt++;
                if (pnCarrierD != "not-used") pncnt++;
                if (pnCarrierE != "not-used") pncnt++;
            }

            if (cabinet.Layout == "five-carrier" ||
                (cabinet.Layout == "single-carrier-stack" && cabinet.Type == "expansion-portnetwork") ||
                (cabinet.Layout == "cmc-carrier-stack") ||
                (cabinet.Layout == "G650-rack-mount-stack" && pncnt >= 2))
            {
                // new master will be same for a g650-rack-mount-stack of any size, so just draw a large one if they need two racks
                CalculateNewCoordinates("MCC", ref xRackCoordinate, ref yRackCoordinate, ref G3rCurrentX, ref G3rCurrentY);

                // Draw racks for CMC, MCC and SCC1
                //Draw MCC - Multi Carrier Cabinet with Gold Plated Racks
                if (cabinet.Layout == "five-carrier" || cabinet.Layout == "single-carrier-stack" ||
                    (cabinet.Layout == "cmc-carrier-stack"))
                {
                    // The progress value starts at 10 and rises by two per item counted so far.
                    m_diagramDrawer.ReportProgress(10 + RackCount * 2, "Drawing Cabinet {0} in Rack View for Location {1}...",
                        cabinet.Number, m_diagramDrawer.Location);

                    if (cabinet.Layout == "five-carrier")
                    {
                        maxLengthMaster = GetMaster("MCC1");
                    }
                    else if (cabinet.Layout == "single-carrier-stack")
                    {
                        // A single carrier uses the plain master; more carriers select a master
                        // whose name embeds the count, e.g. three carriers give "Rack_3SCC1", so
                        // one master per count from 2 to 5 is looked up.
                        if (pncnt <= 1)
                        {
                            maxLengthMaster = GetMaster("Rack_SCC1");
                        }
                        else
                        {
                            var shape_name = "Rack_" + pncnt + "SCC1";
                            maxLengthMaster = GetMaster(shape_name);
                        }
                    }
                    // CMC Cabinet
                    else if (pncnt <= 1)
                    {
                        maxLengthMaster = GetMaster("Rack_CMC");
                    }
                    else
                    {
                        var shape_name = "Rack_" + pncnt + "CMC";
                        maxLengthMaster = GetMaster(shape_name);
                    }
                }
                // Draw racks for g650-rack-mount-stack >= 2 in stack
                else
                {
                    // Rack-mount stacks of two or more carriers get a rack of their own at the
                    // large-cabinet tracker, plus a stack master whose name puts the carrier count
                    // after "Rack_".
                    DrawRack(cabinet, ref G3rCurrentX, G3rCurrentY);
                    var shape_name = "Rack_" + pncnt + "G650";
                    maxLengthMaster = GetMaster(shape_name);
                }

                // Large cabinets are dropped at the tracker's y directly, without the half-rack
                // offset used for ordinary racks.
                var maxWidthRackShape = mPage.Drop(maxLengthMaster, G3rCurrentX, G3rCurrentY);
                DisplayDataRow(maxWidthRackShape, cabinet);

                // The label anchor is half the master's width left and half its height plus the
                // label gap down from the drop point: a 2.0 by 6.0 master at (1, 0) gives (0,
                // -3.15).
                labelX = G3rCurrentX;
                labelX -= maxLengthMaster.PageWidth / 2.0;
                labelY = G3rCurrentY;
                labelY -= maxLengthMaster.PageHeight / 2.0;
                labelY -= RACK_CABINET_LABEL_SPACING;

                // Returns here so the label code at the end, which works from the rack cursor,
                // does not run for large cabinets.
                DrawRackCabinetLabel(cabinet, ref labelX, labelY);
                return;
            }
            else if (cabinet.Layout == "G600" || (cabinet.Layout == "G650-rack-mount-stack" && pncnt == 1))
            {
                // Same three-per-rack rule as in DrawPageItems, applied to the count shared by
                // ref.
                if ((RackDeviceCnt % 3) == 0)
                {
                    CalculateNewCoordinates("Rack", ref xRackCoordinate, ref yRackCoordinate, ref G3rCurrentX, ref G3rCurrentY);

                    DrawRack(cabinet, ref xRackCoordinate, yRackCoordinate);

                    var heightMaster = GetMaster("Rack");
                    // Together with the two steps below, a freshly opened rack puts the cabinet at
                    // the rack's drop y plus half a rack height minus 1.8.
                    yRackCoordinate += heightMaster.PageHeight / 2.0;
                    yRackCoordinate += ADD_RACK_CABINET_SPACING;
                }

                if (cabinet.Layout == "G600")
                {
                    yRackCoordinate -= RACK_CABINET_SPACING;
                    yRackCoordinate -= ADD_RACK_CABINET_SPACING;

                    maxLengthMaster = GetMaster("Rear_G600 (CF)");
                    var g600RackShape = mPage.Drop(maxLengthMaster, xRackCoordinate, yRackCoordinate);
                    DisplayDataRow(g600RackShape, cabinet);

                    // Counts the cabinet as one device in the current rack.
                    RackDeviceCnt++;
                }
                else if (cabinet.Layout == "G650-rack-mount-stack" && pncnt == 1)
                {
                    yRackCoordinate -= RACK_CABINET_SPACING;
                    yRackCoordinate -= ADD_RACK_CABINET_SPACING;

                    maxLengthMaster = GetMaster("Rack_G650");
                    var g650RackShape = mPage.Drop(maxLengthMaster, xRackCoordinate, yRackCoordinate);
                    DisplayDataRow(g650RackShape, cabinet);

                    RackDeviceCnt++;
                }
                else
                    return;
            }
            else
                return;

            // Same anchoring as for large cabinets, but from the rack cursor, which the label
            // leaves unchanged.
            labelX = xRackCoordinate;
            labelX -= maxLengthMaster.PageWidth / 2.0;
            labelY = yRackCoordinate;
            labelY -= maxLengthMaster.PageHeight / 2.0;
            labelY -= RACK_CABINET_LABEL_SPACING;

            DrawRackCabinetLabel(cabinet, ref labelX, labelY);
        }

        /// <summary>
        /// Drops one media gateway into the current rack and labels it beneath. The gateway type
        /// picks the master, and an unknown type returns before any coordinate changes. The label's
        /// y is written back to yRackCoordinate, so the next device lands 1.8 below the previous
        /// label.
        /// </summary>
        private void DrawRackMediaGateway(MediaGatewayRow mediaGateway, ref double xRackCoordinate, ref double yRackCoordinate)
        {
            Master mediaGatewayMaster;

            var MediaGatewayServerLabel = "";

            if (mediaGateway.Type == "g250")
            {
                mediaGatewayMaster = GetMaster("Rack_G250 - Analog - Media Gateway");
            }
            else if (mediaGateway.Type == "g250-bri")
            {
                mediaGatewayMaster = GetMaster("Rack_G250 - Analog - Media Gateway");
            }
            else if (mediaGateway.Type == "g250-dcp")
            {
                mediaGatewayMaster = GetMaster("Rack_G250 - DCP - Media Gateway");
            }
            else if (mediaGateway.Type == "g250-ds1")
            {
                mediaGatewayMaster = GetMaster("Rack_G250 - DS1 - Media Gateway");
            }
            else if (mediaGateway.Type == "g350")
            {
                mediaGatewayMaster = GetMaster("Rear_G350 - Openview");
            }
            else if (mediaGateway.Type == "g430")
            {
                mediaGatewayMaster = GetMaster("Rack_G430 (CF)");
            }
            else if (mediaGateway.Type == "g450")
            {
                mediaGatewayMaster = GetMaster("Rear_G450 Front");
            }
            else if (mediaGateway.Type == "g700")
            {
                mediaGatewayMaster = GetMaster("Rack_G700 - Openview");
            }
            else
            {
                return;
            }
            // The gateway is dropped 1.8 below the cursor.
            yRackCoordinate -= RACK_CABINET_SPACING;
            var MediaGatewayRackShape = mPage.Drop(mediaGatewayMaster, xRackCoordinate, yRackCoordinate);
            DisplayDataRow(MediaGatewayRackShape, mediaGateway);

            var labelX = xRackCoordinate;
            labelX -= mediaGatewayMaster.PageWidth / 2.0;
            yRackCoordinate -= mediaGatewayMaster.PageHeight / 2.0;
            yRackCoordinate -= RACK_CABINET_LABEL_SPACING;

            // Empty unless one of the gateway's slots holds one of the server modules
            // PlatformInMediaGateway looks for.
            MediaGatewayServerLabel = PlatformInMediaGateway(mediaGateway);
            DrawRackGatewayLabel(mediaGateway, MediaGatewayServerLabel, ref labelX, yRackCoordinate);

        }

        /// <summary>
        /// Draws one cabinet in the column view: its label, then its carriers top to bottom in the
        /// order its layout sets, each lowering y by its own height. Five-carrier and expansion
        /// single-carrier cabinets prefix each used carrier type, so DrawCarrier looks up the
        /// overlay master. Only a cabinet that reaches the drawing steps updates NextLocationY.
        /// </summary>
        private void DrawCabinet(CabinetRow cabinet, ref double xCoordinate, ref double yCoordinate)
        {
            var pnCarrierA = cabinet.CarrierA_Type;
            var pnCarrierB = cabinet.CarrierB_Type;
            var pnCarrierC = cabinet.CarrierC_Type;
            var pnCarrierD = cabinet.CarrierD_Type;
            var pnCarrierE = cabinet.CarrierE_Type;

            if (pnCarrierA == "not-used" && pnCarrierB == "not-used" &&
                pnCarrierC == "not-used" && pnCarrierD == "not-used" &&
                pnCarrierE == "not-used")
                return;

            // The same progress value, 50, is reported for every cabinet.
            m_diagramDrawer.ReportProgress(50, "Drawing Cabinet {0} for Location {1}...", cabinet.Number, m_diagramDrawer.Location);

            if (cabinet.Layout == "five-carrier")
            {
                //Overlay MCC - Multi Carrier Cabinet
                pnCarrierA = pnCarrierA == "not-used" ? pnCarrierA : "mcc_" + pnCarrierA;
                // A type such as "t" becomes "mcc_t", while "not-used" stays as it is so
                // DrawCarrier still skips it.
                pnCarrierB = pnCarrierB == "not-used" ? pnCarrierB : "mcc_" + pnCarrierB;
                pnCarrierC = pnCarrierC == "not-used" ? pnCarrierC : "mcc_" + pnCarrierC;
                pnCarrierD = pnCarrierD == "not-used" ? pnCarrierD : "mcc_" + pnCarrierD;
                pnCarrierE = pnCarrierE == "not-used" ? pnCarrierE : "mcc_" + pnCarrierE;

                // Five-carrier cabinets are drawn top to bottom as carriers C, B, A, D, E.
                DrawCabinetLabel(cabinet, ref yCoordinate);
                DrawCarrierC(pnCarrierC, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierB(pnCarrierB, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierA(pnCarrierA, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierD(pnCarrierD, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierE(pnCarrierE, cabinet, ref xCoordinate, ref yCoordinate);
                yCoordinate -= OBJECT_SPACING;
            }
            else if (cabinet.Layout == "single-carrier-stack")
            {
                // This layout is drawn only for expansion port-network cabinets, and only carriers
                // A to D; carrier E is not drawn.
                if (cabinet.Type == "expansion-portnetwork")
                {
                    // Overlay SCC - Single Carrier Cabinet
                    pnCarrierA = pnCarrierA == "not-used" ? pnCarrierA : "scc_" + pnCarrierA;
                    pnCarrierB = pnCarrierB == "not-used" ? pnCarrierB : "scc_" + pnCarrierB;
                    pnCarrierC = pnCarrierC == "not-used" ? pnCarrierC : "scc_" + pnCarrierC;
                    pnCarrierD = pnCarrierD == "not-used" ? pnCarrierD : "scc_" + pnCarrierD;
                }
                else
                {
                    // Other single-carrier stacks draw nothing, not even the label, and leave
                    // NextLocationY unchanged.
                    return;
                }

                DrawCabinetLabel(cabinet, ref yCoordinate);
                DrawCarrierD(pnCarrierD, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierC(pnCarrierC, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierB(pnCarrierB, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierA(pnCarrierA, cabinet, ref xCoordinate, ref yCoordinate);
                yCoordinate -= OBJECT_SPACING;
            }
            else if (cabinet.Layout == "cmc-carrier-stack")
            {
                // This layout draws only carriers B, A and C, in that order.
                DrawCabinetLabel(cabinet, ref yCoordinate);
                DrawCarrierB(pnCarrierB, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierA(pnCarrierA, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierC(pnCarrierC, cabinet, ref xCoordinate, ref yCoordinate);
                yCoordinate -= OBJECT_SPACING;
            }
            else // assume layout: G650-rack-mount-stack and G600
            {
                // Every other layout draws all five carriers, from E down to A.
                DrawCabinetLabel(cabinet, ref yCoordinate);
                DrawCarrierE(pnCarrierE, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierD(pnCarrierD, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierC(pnCarrierC, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierB(pnCarrierB, cabinet, ref xCoordinate, ref yCoordinate);
                DrawCarrierA(pnCarrierA, cabinet, ref xCoordinate, ref yCoordinate);
                yCoordinate -= OBJECT_SPACING;
            }

            // Kept for the next DrawPageItems call on this instance, which starts its rack rows
            // from here.
            NextLocationY = yCoordinate;
        }

        /// <summary>
        /// Draws one media gateway in the column view: a label at the rack origin x, the master
        /// named after the gateway's type, and each "Board&lt;n&gt;" sub-shape filled with the
        /// module in slot V&lt;n&gt;. A type outside the listed set is skipped after the progress
        /// report and leaves y unchanged.
        /// </summary>
        private void DrawMediaGateway(MediaGatewayRow mediaGateway, ref double xCoordinate, ref double yCoordinate)
        {
            m_diagramDrawer.ReportProgress(65, "Drawing Media Gateway: {0} for Location {1}...", mediaGateway.Type,
                                            m_diagramDrawer.Location);

            if (mediaGateway.Type == "g250" || mediaGateway.Type == "g250-bri" || mediaGateway.Type == "g250-dcp"
                || mediaGateway.Type == "g250-ds1" || mediaGateway.Type == "g350" || mediaGateway.Type == "g430"
                || mediaGateway.Type == "g450" || mediaGateway.Type == "g700")
            {
                var mediaGatewayLabel = GetMaster("Media_Gateway_Label");
                // The label is dropped at CurrentX, not at the column x passed in.
                var mediaGatewayLabelShape = mPage.Drop(mediaGatewayLabel, CurrentX, yCoordinate);
                DisplayDataRow(mediaGatewayLabelShape, mediaGateway);

                yCoordinate -= OBJECT_SPACING;

                // The type string itself is the master's name.
                var maxLengthMaster = GetMaster(mediaGateway.Type);

                // Half the master's height is taken off before the drop and the rest after it, so
                // the gateway sits between the label and the next item.
                yCoordinate -= maxLengthMaster.PageHeight / 2.0;
                Shape maxWidthShape = mPage.Drop(maxLengthMaster, xCoordinate, yCoordinate);

                // The sub-shape collection is indexed from 1, so the loop runs from 1 to Count.
                for (int i = 1; i <= maxWidthShape.Shapes.Count; i++)
                {
                    Shape currentShape = maxWidthShape.Shapes[i];
                    if (currentShape.Name.Contains("Board"))
                    {
                        int boardNumber = 0;
                        // The text after the first five characters must parse as a number:
                        // "Board7" gives 7. A name that contains "Board" but does not parse ends
                        // the whole loop, leaving the remaining sub-shapes unfilled.
                        if (!int.TryParse(currentShape.Name.Substring(5, currentShape.Name.Length - 5), out boardNumber))
                            break;

                        switch (boardNumber)
                        {
                            case 1:
                                currentShape.Text = mediaGateway.Slot_V1_Module;
                                break;
                            case 2:
                                currentShape.Text = mediaGateway.Slot_V2_Module;
                                break;
                            case 3:
                                currentShape.Text = mediaGateway.Slot_V3_Module;
                                break;
                            case 4:
                                currentShape.Text = mediaGateway.Slot_V4_Module;
                                break;
                            case 5:
                                currentShape.Text = mediaGateway.Slot_V5_Module;
                                break;
                            case 6:
                                currentShape.Text = mediaGateway.Slot_V6_Module;
                                break;
                            case 7:
                                currentShape.Text = mediaGateway.Slot_V7_Module;
                                break;
                            case 8:
                                currentShape.Text = mediaGateway.Slot_V8_Module;
                                break;
                            case 9:
                                currentShape.Text = mediaGateway.Slot_V9_Module;
                                break;
                            // Board numbers outside 1 to 9 keep the master's own text.
                            default:
                                break;
                        }
                    }
                }

                // Moves below the master and half a label height, then leaves the object gap
                // before the next item.
                yCoordinate -= (maxLengthMaster.PageHeight + mediaGatewayLabel.PageHeight) / 2.0;
                yCoordinate -= OBJECT_SPACING;

                // Recorded so the next DrawPageItems call on this instance starts below the
                // gateways.
                NextLocationY = yCoordinate;
            }
        }

        /// <summary>
        /// Predicate for List.Find that matches the slot number held in m_slotNumber; it takes no
        /// slot argument, so the field must be set before each Find, as DrawCarrier does.
        /// </summary>
        private bool FindSlot(CircuitPacksSlotRow cpsRow)
        {
            return cpsRow.SlotNumber == m_slotNumber;
        }

        /// <summary>
        /// Draws the port-network table, one row per entry. A "Port Network" heading appears
        /// whenever the network changes, and a carrier heading with column headings whenever the
        /// network or the carrier changes. Each row drops a row master below the previous item and
        /// fills its sub-shapes by name.
        /// </summary>
        private void DrawPNPorts(List<ListConfigurationAllRow> locationPNPortList, ref double xCoordinate, ref double yCoordinate)
        {
            var boardArray = new[] { 'A', 'B', 'C', 'D', 'E' };

            var pnPortDisplayed = false;
            var currentPNport = "";
            var lastPNport = "";
            var currentCarrierNumber = "";
            var lastCarrierNumber = "";

            foreach (var row in locationPNPortList)
            {
                // The board number splits at its last letter from A to E: "01A05" gives network
                // "01" and carrier "A". With none of these letters LastIndexOfAny returns -1, and
                // Substring then throws ArgumentOutOfRangeException.
                var carrierCount = row.BoardNumber.LastIndexOfAny(boardArray);
                currentPNport = row.BoardNumber.Substring(0, carrierCount);
                currentCarrierNumber = row.BoardNumber.Substring(carrierCount, 1);

                // The first row always starts a network heading, since lastPNport begins empty.
                if (currentPNport != lastPNport)
                {
                    m_diagramDrawer.ReportProgress(
                        75,
                        "Drawing Port Status View for PN {0} at Location {1}...",
                        currentPNport,
                        m_diagramDrawer.Location);

                    DrawPNLabel(row, currentPNport, xCoordinate + DISPLACE_PN_VIEW, ref yCoordinate);
                    pnPortDisplayed = true;
                }

                // A carrier change within the same network adds only the carrier heading.
                if (currentCarrierNumber != lastCarrierNumber)
                {
                    pnPortDisplayed = true;
                }

                if (pnPortDisplayed)
                {
                    DrawPNCarrierLabel(row, currentCarrierNumber, xCoordinate + DISPLACE_PN_VIEW, ref yCoordinate);
                }

                // The current values are kept for the next row's comparison, and the flag is
                // cleared so the next row starts fresh.
                lastPNport = currentPNport;
                lastCarrierNumber = currentCarrierNumber;
                pnPortDisplayed = false;

                var rowMaster = GetMaster("PN_Row");
                // Each row is dropped one row height below the previous item.
                yCoordinate -= rowMaster.PageHeight;
                var rowShape = mPage.Drop(rowMaster, xCoordinate + DISPLACE_PN_VIEW, yCoordinate);

                for (var i = 1; i <= rowShape.Shapes.Count; i++)
                {
                    var currentShape = rowShape.Shapes[i];

                    // Sub-shape names are tested in this order and the first match wins, so a name
                    // containing two keywords gets the earlier field.
                    if (currentShape.Name.Contains("Port"))
                    {
                        currentShape.Text = row.BoardNumber;
                    }
                    else if (currentShape.Name.Contains("Board"))
                    {
                        currentShape.Text = row.BoardType;
                    }
                    else if (currentShape.Name.Contains("Code"))
                    {
                        currentShape.Text = row.Code;
                    }
                    else if (currentShape.Name.Contains("Vintage"))
                    {
                        currentShape.Text = row.Vintage;
                    }
                    else if (currentShape.Name.Contains("Status"))
                    {
                        //populate status for port 1 through 32.
                        var statusValue = "";
                        var statusOutput = "";
                        // Builds one strip of 32 status cells from row columns 6 to 37, the line
                        // number plus 5.
                        for (var linenumber = 1; linenumber <= 32; linenumber++)
                        {
                            statusValue = (string)row.ItemArray[linenumber + 5];

                            // proper spacing for multi-character status things such as CK or BK.  Needed for MTCE II images.

                            if (statusValue != string.Empty)
                            {
                                // Blanks and one-character values take four characters,
                                // two-character values three: "A" becomes "   A" and "BK" becomes
                                // " BK".
                                if (statusValue.Length >= 2)
                                {
                                    statusOutput = statusOutput + " " + statusValue;
                                }
                                else
                                {
                                    statusOutput = statusOutput + "   " + statusValue;
                                }
                            }
                            else
                            {
                                statusOutput += "    ";
                            }
                        }
                        currentShape.Text = statusOutput;
                    }
                }
            }
        }

        /// <summary>
        /// Same table layout as DrawPNPorts for media gateway ports, but with a single heading per
        /// gateway: a "Media Gateway" label and the column headings, with no carrier headings.
        /// </summary>
        private void DrawMediaGatewayPorts(List<ListConfigurationAllRow> MediaGatewayPorts, ref double xCoordinate, ref double yCoordinate)
        {
            var boardArray = new char[] { 'V' };

            var currentMediaGateway = "";
            var lastMediaGateway = "";

            foreach (var row in MediaGatewayPorts)
            {
                // The gateway number is the text before the first 'V': "005V3" gives "005", and a
                // board number without 'V' is taken whole.
                currentMediaGateway = row.BoardNumber.Split(boardArray)[0];

                // Adding Media Gateway label above the first port of each Media Gateway
                if (currentMediaGateway != lastMediaGateway)
                {
                    var mediaGatewayNumber = currentMediaGateway;
                    m_diagramDrawer.ReportProgress(85, "Drawing Port Status View for Media Gateway {0}...", currentMediaGateway, m_diagramDrawer.Location);
                    DrawMediaGatewayPortLabel(row, mediaGatewayNumber, xCoordinate + DISPLACE_PN_VIEW, ref yCoordinate);
                }

                lastMediaGateway = currentMediaGateway;

                var rowMaster = GetMaster("PN_Row");
                // Each port row sits one row height below the previous item, as in DrawPNPorts.
                yCoordinate -= rowMaster.PageHeight;
                var rowShape = mPage.Drop(rowMaster, xCoordinate + DISPLACE_PN_VIEW, yCoordinate);

                for (var i = 1; i <= rowShape.Shapes.Count; i++)
                {
                    var currentShape = rowShape.Shapes[i];

                    if (currentShape.Name.Contains("Port"))
                    {
                        currentShape.Text = row.BoardNumber;
                    }
                    else if (currentShape.Name.Contains("Board"))
                    {
                        currentShape.Text = row.BoardType;
                    }
                    else if (currentShape.Name.Contains("Code"))
                    {
                        currentShape.Text = row.Code;
                    }
                    else if (currentShape.Name.Contains("Vintage"))
                    {
                        currentShape.Text = row.Vintage;
                    }
                    else if (currentShape.Name.Contains("Status"))
                    {
                        //populate status for port 1 through 32.
                        var statusOutput = "";
                        var statusValue = "";
                        // Status cells are built the same way as in DrawPNPorts, from row columns
                        // 6 to 37.
                        for (var linenumber = 1; linenumber <= 32; linenumber++)
                        {
                            statusValue = (string)row.ItemArray[linenumber + 5];

                            // proper spacing for multi-character status things such as CK or BK.  Needed for MTCE II images.

                            if (statusValue != string.Empty)
                            {
                                if (statusValue.Length >= 2)
                                {
                                    statusOutput = statusOutput + " " + statusValue;
                                }
                                else
                                {
                                    statusOutput = statusOutput + "   " + statusValue;
                                }
                            }
                            else
                            {
                                statusOutput += "    ";
                            }
                        }
                        currentShape.Text = statusOutput;
                    }
                }
            }
        }

        /// <summary>
        /// Drops the location label at a fixed point and binds the row; the text becomes "Location:
        /// " plus the name unless the name is empty.
        /// </summary>
        private void DrawLocationLabel(DataRow dataRow, string locationName, double locationLabelX, double locationLabelY)
        {
            var locationLabel = GetMaster("Location_Label");
            var locationLabelShape = mPage.Drop(locationLabel, locationLabelX, locationLabelY);
            if (locationName != string.Empty)
            {
                locationLabelShape.Text = "Location: " + locationName;
            }

            DisplayDataRow(locationLabelShape, dataRow);
        }

        /// <summary>
        /// Lowers the caller's y by one unit and drops the port-network heading there; x is used as
        /// given.
        /// </summary>
        private void DrawPNLabel(DataRow dataRow, string currentPortNumber, double xCoordinate, ref double yCoordinate)
        {
            var pnLabel = GetMaster("PN_Label");
            yCoordinate -= 1;
            var pnLabelShape = mPage.Drop(pnLabel, xCoordinate, yCoordinate);
            pnLabelShape.Text = "Port Network " + currentPortNumber;


            DisplayDataRow(pnLabelShape, dataRow);
        }

        /// <summary>
        /// Drops the carrier heading half a unit lower, then the column headings one
        /// headings-height beneath it; both moves are written back, so the first port row lands
        /// under the headings.
        /// </summary>
        private void DrawPNCarrierLabel(DataRow dataRow, string currentCarrier, double xCoordinate, ref double yCoordinate)
        {
            var pnLabel = GetMaster("PN_Carrier_Label");
            yCoordinate -= 0.5;
            var pnLabelShape = mPage.Drop(pnLabel, xCoordinate, yCoordinate);
            pnLabelShape.Text = "Carrier " + currentCarrier;

            DisplayDataRow(pnLabelShape, dataRow);

            var pnLabelMaster = GetMaster("PN_Carrier_Headings");
            yCoordinate -= pnLabelMaster.PageHeight;
            var pnLabelShape2 = mPage.Drop(pnLabelMaster, xCoordinate, yCoordinate);

            DisplayDataRow(pnLabelShape2, dataRow);
        }

        /// <summary>
        /// Uses the port-network heading master with the gateway number as its text, then adds the
        /// column headings; y falls by one unit plus the headings' height.
        /// </summary>
        private void DrawMediaGatewayPortLabel(DataRow dataRow, string currentMediaGateway, double xCoordinate, ref double yCoordinate)
        {
            var pnLabel = GetMaster("PN_Label");
            yCoordinate -= 1;
            var pnLabelShape = mPage.Drop(pnLabel, xCoordinate, yCoordinate);
            pnLabelShape.Text = "Media Gateway " + currentMediaGateway;

            DisplayDataRow(pnLabelShape, dataRow);

            var mediagatewayMaster = GetMaster("PN_Carrier_Headings");
            yCoordinate -= mediagatewayMaster.PageHeight;
            var mediagatewayShape = mPage.Drop(mediagatewayMaster, xCoordinate, yCoordinate);

            DisplayDataRow(mediagatewayShape, dataRow);
        }

        /// <summary>
        /// Returns the module of the first slot, V1 through V9, whose module text contains either
        /// of the two server identifiers tested, or an empty string if none does. Each slot's null
        /// check runs before Contains, so null slots are passed over.
        /// </summary>
        private string PlatformInMediaGateway(MediaGatewayRow mediaGateway)
        {
            var platformAvailable = "";

            // Returns early when all nine slots are null, which gives the same empty string the
            // chain below would.
            if (mediaGateway.IsSlot_V1_ModuleNull() & mediaGateway.IsSlot_V2_ModuleNull() &
                mediaGateway.IsSlot_V3_ModuleNull() & mediaGateway.IsSlot_V4_ModuleNull() &
                mediaGateway.IsSlot_V5_ModuleNull() & mediaGateway.IsSlot_V6_ModuleNull() &
                mediaGateway.IsSlot_V7_ModuleNull() & mediaGateway.IsSlot_V8_ModuleNull() &
                mediaGateway.IsSlot_V9_ModuleNull())
            {
                return platformAvailable;
            }

            // Check each V1 - V9 slot, starting with V1 to get the platform (if applicable)
            if (!mediaGateway.IsSlot_V1_ModuleNull() && (mediaGateway.Slot_V1_Module.Contains("S8300") | mediaGateway.Slot_V1_Module.Contains("S8400")))
            {
                platformAvailable = mediaGateway.Slot_V1_Module;
            }
            else if (!mediaGateway.IsSlot_V2_ModuleNull() && (mediaGateway.Slot_V2_Module.Contains("S8300") | mediaGateway.Slot_V2_Module.Contains("S8400")))
            {
                platformAvailable = mediaGateway.Slot_V2_Module;
            }
            else if (!mediaGateway.IsSlot_V3_ModuleNull() && (mediaGateway.Slot_V3_Module.Contains("S8300") | mediaGateway.Slot_V3_Module.Contains("S8400")))
            {
                platformAvailable = mediaGateway.Slot_V3_Module;
            }
            else if (!mediaGateway.IsSlot_V4_ModuleNull() && (mediaGateway.Slot_V4_Module.Contains("S8300") | mediaGateway.Slot_V4_Module.Contains("S8400")))
            {
                platformAvailable = mediaGateway.Slot_V4_Module;
            }
            else if (!mediaGateway.IsSlot_V5_ModuleNull() && (mediaGateway.Slot_V5_Module.Contains("S8300") | mediaGateway.Slot_V5_Module.Contains("S8400")))
            {
                platformAvailable = mediaGateway.Slot_V5_Module;
            }
            else if (!mediaGateway.IsSlot_V6_ModuleNull() && (mediaGateway.Slot_V6_Module.Contains("S8300") | mediaGateway.Slot_V6_Module.Contains("S8400")))
            {
                platformAvailable = mediaGateway.Slot_V6_Module;
            }
            else if (!mediaGateway.IsSlot_V7_ModuleNull() && (mediaGateway.Slot_V7_Module.Contains("S8300") | mediaGateway.Slot_V7_Module.Contains("S8400")))
            {
                platformAvailable = mediaGateway.Slot_V7_Module;
            }
            else if (!mediaGateway.IsSlot_V8_ModuleNull() && (mediaGateway.Slot_V8_Module.Contains("S8300") | mediaGateway.Slot_V8_Module.Contains("S8400")))
            {
                platformAvailable = mediaGateway.Slot_V8_Module;
            }
            else if (!mediaGateway.IsSlot_V9_ModuleNull() && (mediaGateway.Slot_V9_Module.Contains("S8300") | mediaGateway.Slot_V9_Module.Contains("S8400")))
            {
                platformAvailable = mediaGateway.Slot_V9_Module;
            }

            return platformAvailable;
        }

        /// <summary>
        /// Drops the server label half its own height above the given y and sets its text; the y
        /// change stays local.
        /// </summary>
        private void DrawMediaServerLabel(DataRow dataRow, string ServerLabel, double xCoordinate, double yCoordinate)
        {
            Master serverLabel = GetMaster("Server_Label");
            yCoordinate += serverLabel.PageHeight / 2.0;
            Shape serverLabelShape = mPage.Drop(serverLabel, xCoordinate, yCoordinate);
            serverLabelShape.Text = ServerLabel;

            DisplayDataRow(serverLabelShape, dataRow);
        }

        /// <summary>
        /// Drops the cabinet's label at the rack origin x, then lowers the caller's y by the object
        /// gap so the carriers start beneath it.
        /// </summary>
        private void DrawCabinetLabel(CabinetRow cabinet, ref double yCoordinate)
        {
            var cabinetLabel = GetMaster("Cabinet_Label");
            var cabinetLabelShape = mPage.Drop(cabinetLabel, CurrentX, yCoordinate);

            DisplayDataRow(cabinetLabelShape, cabinet);

            yCoordinate -= OBJECT_SPACING;
        }

        /// <summary>
        /// Moves x right by half a label width before the drop, so the given x becomes the label's
        /// left anchor; the moved x is written back to the caller.
        /// </summary>
        private void DrawRackCabinetLabel(CabinetRow cabinet, ref double xCoordinate, double yCoordinate)
        {
            var cabinetLabel = GetMaster("Cabinet_Label");
            xCoordinate += cabinetLabel.PageWidth / 2.0;
            var cabinetLabelShape = mPage.Drop(cabinetLabel, xCoordinate, yCoordinate);

            DisplayDataRow(cabinetLabelShape, cabinet);
        }

        /// <summary>
        /// Anchored the same way as DrawRackCabinetLabel; when a server label is given, Data1 is
        /// set to a template that embeds it between the bracketed number and type fields.
        /// </summary>
        private void DrawRackGatewayLabel(MediaGatewayRow mediaGateway, string ServerLabel, ref double xCoordinate, double yCoordinate)
        {
            var mediaGatewayLabel = GetMaster("Media_Gateway_Label");
            xCoordinate += mediaGatewayLabel.PageWidth / 2.0;
            var mediaGatewayLabelShape = mPage.Drop(mediaGatewayLabel, xCoordinate, yCoordinate);

            if (!string.IsNullOrEmpty(ServerLabel))
            {
                // The bracketed fields are written literally at this point.
                mediaGatewayLabelShape.Data1 = "Media Gateway [Number] (" + ServerLabel + " / [Type])";
            }

            DisplayDataRow(mediaGatewayLabelShape, mediaGateway);
        }

        /// <summary>
        /// Draws one carrier of a cabinet: a label at x -5, the carrier master named by its type at
        /// the given x, and each "Board&lt;n&gt;" sub-shape filled with the circuit pack in slot n.
        /// A "not-used" carrier draws nothing and leaves y alone. Each drawn carrier lowers y by
        /// its height plus its label's height plus 0.1, e.g. a carrier of 1.0 and a label of 0.2
        /// give 1.3.
        /// </summary>
        private void DrawCarrier(string carrierType, int cabinetNumber, string carrier, string carrierPN, ref double xCoordinate, ref double yCoordinate)
        {
            if (carrierType != "not-used")
            {
                //Draw carrier

                var carrierMaster = GetMaster(carrierType);
                var carrierLabelMaster = GetMaster("Carrier_Label");
                // Half of both heights is taken off before the drops and the other half after, so
                // the label and the carrier share one y.
                yCoordinate -= (carrierLabelMaster.PageHeight + carrierMaster.PageHeight) / 2.0;

                var carrierLabelShape = mPage.Drop(carrierLabelMaster, -5.0, yCoordinate);

                // The label text comes from the master's Data1 template, with the carrier letter
                // and port-network placeholders replaced.
                carrierLabelShape.Text = carrierLabelShape.Data1
                    .Replace("[Carrier_Letter]", carrier)
                    .Replace("[Carrier_PN]", carrierPN);

                var carrierShape = mPage.Drop(carrierMaster, xCoordinate, yCoordinate);

                // Populate boardnumber and board data
                var circuitPacksSlotRows = m_diagramDrawer.HVDataset.GetCabinetCircuitPacks(cabinetNumber, carrier);
                // Same 1-based loop and "Board<n>" parsing as DrawMediaGateway; a name that does
                // not parse ends the loop.
                for (var i = 1; i <= carrierShape.Shapes.Count; i++)
                {
                    var currentShape = carrierShape.Shapes[i];
                    if (currentShape.Name.Contains("Board"))
                    {
                        var iBoardNumber = 0;
                        if (!int.TryParse(currentShape.Name.Substring(5, currentShape.Name.Length - 5), out iBoardNumber))
                            break;

                        // Must be set before Find, because FindSlot reads it.
                        m_slotNumber = iBoardNumber;

                        // Empty slots get empty text; a filled slot shows its code, suffix and
                        // mode joined without separators.
                        var cpsRow = circuitPacksSlotRows.Find(FindSlot);

                        if (cpsRow == null)
                            currentShape.Text = string.Empty;
                        else
                            currentShape.Text = cpsRow.Code + cpsRow.Suffix + cpsRow.Mode;
                    }
                }

                yCoordinate -= (carrierMaster.PageHeight + carrierLabelMaster.PageHeight) / 2.0;
                yCoordinate -= DEVICE_SPACING;
            }
        }

        /// <summary>
        /// Each wrapper binds a carrier letter and that carrier's PN field from the row, so
        /// DrawCabinet only has to choose the order.
        /// </summary>
        private void DrawCarrierA(string carrierType, CabinetRow cabinetRow, ref double xCoordinate, ref double yCoordinate)
        {
            DrawCarrier(carrierType, cabinetRow.Number, "A", cabinetRow.CarrierA_PN, ref xCoordinate, ref yCoordinate);
        }

        private void DrawCarrierB(string carrierType, CabinetRow cabinetRow, ref double xCoordinate, ref double yCoordinate)
        {
            DrawCarrier(carrierType, cabinetRow.Number, "B", cabinetRow.CarrierB_PN, ref xCoordinate, ref yCoordinate);
        }

        private void DrawCarrierC(string carrierType, CabinetRow cabinetRow, ref double xCoordinate, ref double yCoordinate)
        {
            DrawCarrier(carrierType, cabinetRow.Number, "C", cabinetRow.CarrierC_PN, ref xCoordinate, ref yCoordinate);
        }

        private void DrawCarrierD(string carrierType, CabinetRow cabinetRow, ref double xCoordinate, ref double yCoordinate)
        {
            DrawCarrier(carrierType, cabinetRow.Number, "D", cabinetRow.CarrierD_PN, ref xCoordinate, ref yCoordinate);
        }

        private void DrawCarrierE(string carrierType, CabinetRow cabinetRow, ref double xCoordinate, ref double yCoordinate)
        {
            DrawCarrier(carrierType, cabinetRow.Number, "E", cabinetRow.CarrierE_PN, ref xCoordinate, ref yCoordinate);
        }

        #endregion
    }
}
