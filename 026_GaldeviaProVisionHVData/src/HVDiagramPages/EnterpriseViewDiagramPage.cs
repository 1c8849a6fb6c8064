/*
 * Draws an enterprise-wide page in which every location that has equipment becomes a labelled box.
 * Inside each box are racks holding the main server, cabinets and media gateways. DrawPageItems
 * walks the locations in order and, for each one, calls the drawing helpers with two local cursors
 * passed by ref: a rack cursor for rack-mounted items and a G3r cursor for stacked cabinets.
 * Layout state shared between calls lives in the fields CurrentX, CurrentY, RowMinY, RackCount and
 * BoxMaxX. CalculateNewCoordinates must run before each new rack or stacked cabinet is dropped,
 * because it advances the cursors and wraps to a new rack row on every fifth call. After a box is
 * drawn, SetNextLocationCoordinates moves the cursors to where the next box starts, and begins a
 * new row of boxes once X passes 12.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Galdevia.ProVision.Common.CommonDiagramData.CMTables;
using Galdevia.ProVision.Visio;
using Galdevia.ProVision.Common.CommonModel;
using System.Data;


namespace Galdevia.ProVision.HV.Data.HVDiagramPages
{

    /// <summary>
    /// Page coordinates follow the drawing surface, where Y grows upward, so each step down the
    /// page subtracts from Y.
    /// </summary>
    internal class EnterpriseViewDiagramPage : BaseHVDiagramPage<EnterpriseViewDiagramPage>
    {
        /// <summary>
        /// This gap is only ever used divided by 6, so neighbouring racks end up 0.05 apart.
        /// </summary>
        private const double OBJECT_SPACING = 0.3;
        private const double RACK_MEDIA_SERVER_PAIR_SPACING = 0.5;
        /// <summary>
        /// Added to the rack height when CalculateNewCoordinates starts a new row of racks inside a
        /// box, leaving a vertical gap between rows.
        /// </summary>
        private const double RACK_MEDIA_SERVER_SPACING = 0.6;
        private const double RACK_CABINET_SPACING = 0.6;
        private const double ADD_RACK_CABINET_SPACING = 0.5;
        /// <summary>
        /// Vertical gap left between a server or device and the label dropped under it.
        /// </summary>
        private const double RACK_CABINET_LABEL_SPACING = 0.1;

        private const double BOX_SIDE_SPACING = 1.0;
        /// <summary>
        /// Added to a box's start Y so the box's top edge sits above the first rack row and leaves
        /// room for the location label and the site badges.
        /// </summary>
        private const double BOX_TOP_SPACING = 3.2;
        private const double ADD_BOX_SPACING = 2.0;
        /// <summary>
        /// Serves three purposes: the bottom margin of a box, the minimum width of a box measured
        /// from its start X, and the horizontal gap between neighbouring boxes.
        /// </summary>
        private const double BOX_BOTTOM_SPACING = 2.5;


        private const double PAGE_CENTERX = 7.0;

        private const double LOCATION_TOPY = 5.0;
        /// <summary>
        /// X where the current location box begins. It starts at -4 and goes back to -4 whenever a
        /// row of boxes wraps.
        /// </summary>
        private double CurrentX = -4;
        /// <summary>
        /// Y of the top of the current rack row. It falls as rack rows wrap inside a box and as
        /// rows of boxes wrap on the page.
        /// </summary>
        private double CurrentY;
        /// <summary>
        /// Lowest cursor Y seen across the boxes of the current row of boxes. The value 999 lets
        /// the first Math.Min take the real value, and the next box row is placed below this lowest
        /// point.
        /// </summary>
        private double RowMinY = 999;
        /// <summary>
        /// Number of CalculateNewCoordinates calls for the current location. Racks and stacked
        /// cabinets share this count, so together they wrap after five per row; it also feeds the
        /// progress value.
        /// </summary>
        private int RackCount;
        /// <summary>
        /// Rightmost cursor X recorded just before a rack row wraps. The box width can then cover
        /// earlier rows that were wider than the last one.
        /// </summary>
        private double BoxMaxX = -4;
        private double BoxMinY = 999;
        /// <summary>
        /// Location ids returned by the dataset; a box whose location is in this list gets the E
        /// badge.
        /// </summary>
        private List<int> essLocations;
        /// <summary>
        /// Location ids returned by the dataset; a box whose location is in this list gets the L
        /// badge.
        /// </summary>
        private List<int> lspLocations;

        protected EnterpriseViewDiagramPage(HVDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        {
            this.RackCount = 0;
        }
        protected override string PageName
        {
            get
            {
                return "Enterprise View";
            }
        }

        /// <summary>
        /// Main layout pass. For each location it draws the main server (main site only), then
        /// cabinets, then media gateways. It then frames whatever was drawn in a box and moves the
        /// field cursors on to the next box position. A location that produced nothing gets no box
        /// and leaves the cursors where they were.
        /// </summary>
        protected override void DrawPageItems()
        {
            // The box start, the rack cursor and the G3r cursor all begin at the shared field
            // position. They are reset from CurrentX and CurrentY for every location, while the
            // two cursors themselves carry over between locations.
            double boxStartX = CurrentX;
            double boxStartY = CurrentY;
            double RackCurrentX = CurrentX;
            double RackCurrentY = CurrentY;
            double G3rCurrentX = CurrentX;
            double G3rCurrentY = CurrentY;
            Hashtable mediaGatewayCountSummary = null;
            // Both lists are fetched once before the loop, so the per-location badge checks are
            // just Contains calls.
            essLocations = m_diagramDrawer.HVDataset.GetESSLocations();
            this.lspLocations = m_diagramDrawer.HVDataset.GetLSPLocations();
            List<int> locations;
            // The config chooses between every switch location in the dataset and the user's
            // selection.
            if (HVConfig.Instance.DrawAllLocations)
            {
                locations = m_diagramDrawer.HVDataset.GetSwitchLocations();
            }
            else
            {
                locations = m_diagramDrawer.HVDataset.SelectedLocations;
            }
            // With no locations, nothing is drawn and MainSiteLocation is left unchanged.
            if (locations.Count < 1)
            {
                return;
            }
            int platformLocation = -1;
            Master platformMaster = null;
            string MediaServerLabel = "";
            bool bMediaServer;
            SystemParametersCustomerOptionsRow platform = m_diagramDrawer.HVDataset.GetSystemPlatform();
            // A MultiLocation value of "n" or "N" marks a single-site system. The first listed
            // location becomes the main site and is written back to the dataset; for example,
            // locations [3, 7] make 3 the main site. Any other value keeps the dataset's existing
            // MainSiteLocation.
            if (platform.MultiLocation.Equals("n") ||
                platform.MultiLocation.Equals("N"))
            {
                platformLocation = locations[0];
                m_diagramDrawer.HVDataset.MainSiteLocation = platformLocation;
            }
            else
            {
                platformLocation = m_diagramDrawer.HVDataset.MainSiteLocation;
            }
            // The server master and label are resolved once for the whole page. A false result
            // means no server is drawn, although the main site still gets its M badge.
            bMediaServer = GetMediaServerMaster(
                platform.Platform,
                ref MediaServerLabel,
                ref platformMaster);
            foreach (int location in locations)
            {
                // Stays true until something is drawn for this location. When it is still true
                // after cabinets and gateways, the location gets no box.
                bool bEmptyLocation = true;
                bool noRacks = false;
                boxStartX = CurrentX;
                boxStartY = CurrentY;
                // Per-location state is reset here, so rack-row wrapping and the extra box width
                // start fresh for every box.
                BoxMaxX = -4;
                RackCount = 0;
                BoxMinY = 999;
                String siteDesignType = "";
                // The rack shape is dropped centred on the cursor, so adding half of this master's
                // height after each DrawRack moves the cursor up to the rack's top edge. The
                // devices placed next then step down from that edge.
                Master TmpMaster = GetMaster("Rack_Small");
                Master siteLabelMaster = GetMaster("Cabinet_Label_Small");
                // Counts items placed in rack slots for this location. A new rack opens each time
                // the count reaches a multiple of 3, or a multiple of 5 for gateways drawn without
                // racks.
                int RowRackElements = 0;

                // The main-site letter is added whether or not a server can be drawn.
                if (location == platformLocation)
                {
                    siteDesignType += "M";

                    // bMediaServer can be true while platformMaster is still null, for example
                    // when the accepted-codes branch finds neither a selected server nor a config
                    // server type; the null check then skips drawing.
                    if (bMediaServer &&
                        platformMaster != null)
                    {
                        bEmptyLocation = false;
                        // RowRackElements is still 0 at this point, so the server always opens a
                        // fresh rack.
                        if (RowRackElements == 0 || RowRackElements == 3)
                        {
                            CalculateNewCoordinates("Rack_Small", ref RackCurrentX, ref RackCurrentY, ref G3rCurrentX, ref G3rCurrentY);
                            DrawRack(platform, ref RackCurrentX, RackCurrentY);
                            RackCurrentY += TmpMaster.PageHeight / 2.0;
                        }
                        RowRackElements++;
                        DrawPlatform(
                            platform,
                            ref platformMaster,
                            ref MediaServerLabel,
                            ref RackCurrentX,
                            ref RackCurrentY);
                    }
                }
                // Cabinets are drawn after the server, so they continue filling the rack the
                // server opened.
                List<CabinetRow> cabinets = m_diagramDrawer.HVDataset.GetLocationCabinets(location);
                foreach (CabinetRow cabinet in cabinets)
                {
                    bEmptyLocation = false;
                    // Every third counted element opens a new rack. Layouts "five-carrier", "G600"
                    // and "G650-rack-mount-stack" are excluded because DrawRackCabinet places them
                    // itself, either in the stacked-cabinet column or in a rack it opens.
                    if (RowRackElements % 3 == 0)
                    {
                        if (cabinet.Layout != "five-carrier" &&
                            cabinet.Layout != "G600" &&
                            cabinet.Layout != "G650-rack-mount-stack")
                        {
                            CalculateNewCoordinates("Rack_Small", ref RackCurrentX, ref RackCurrentY, ref G3rCurrentX, ref G3rCurrentY);
                            DrawRack(cabinet, ref RackCurrentX, RackCurrentY);
                            RackCurrentY += TmpMaster.PageHeight / 2.0;
                        }
                    }
                    // Only the same non-excluded layouts are counted here. DrawRackCabinet counts
                    // G600 and single-carrier G650 cabinets through the ref parameter.
                    if (cabinet.Layout != "five-carrier" &&
                        cabinet.Layout != "G600" &&
                        cabinet.Layout != "G650-rack-mount-stack")
                    {
                        RowRackElements++;
                    }
                    DrawRackCabinet(cabinet, ref RackCurrentX, ref RackCurrentY, ref G3rCurrentX, ref G3rCurrentY, ref RowRackElements);
                }

                // noRacks can only become true when no server and no cabinet were drawn. The
                // gateways are then dropped with full-size masters and no rack outline, five per
                // row.
                if (bEmptyLocation)
                {
                    noRacks = true;
                }

                List<MediaGatewayRow> mediaGateways = m_diagramDrawer.HVDataset.GetLocationMediaGateways(location);

                // With no racks, the rack cursor moves one unit right, and CurrentX and the G3r
                // cursor are set to the same X before the gateways are placed.
                if (mediaGateways.Count > 0 & noRacks)
                {
                    RackCurrentX += 1;
                    CurrentX = G3rCurrentX = RackCurrentX;
                }

                bool bUseGatewayBundling = false;
                // Above 15 gateways, one shape per gateway type is drawn with a count. For
                // example, 12 of type g350 and 8 of type g450 give two shapes labelled
                // "(G350(12))" and "(G450(8))".
                if (mediaGateways.Count > 15)
                {
                    bUseGatewayBundling = true;
                    // A new table is created for each location that bundles, so counts never carry
                    // over from a previous location.
                    mediaGatewayCountSummary = new Hashtable();
                }
                if (bUseGatewayBundling)
                {
                    bEmptyLocation = false;
                    foreach (MediaGatewayRow mediaGateway in mediaGateways)
                    {
                        String subType = mediaGateway.Type.ToString();
                        if (mediaGatewayCountSummary.ContainsKey(subType))
                        {
                            int count = (int)mediaGatewayCountSummary[subType];
                            // The pre-increment stores count + 1 back under the same type key.
                            mediaGatewayCountSummary[subType] = ++count;
                        }
                        else
                        {
                            mediaGatewayCountSummary.Add(subType, 1);
                        }
                    }

                    // Forces the first bundle group to open a new rack or row even when the count
                    // is not a multiple of 3 or 5. For example, after two cabinets RowRackElements
                    // is 2, yet the bundles still start a fresh rack.
                    bool forceRackCreated = true;

                    // Groups are drawn in the order the Hashtable enumerates its keys, which is
                    // not sorted.
                    foreach (string mgTypeKey in mediaGatewayCountSummary.Keys)
                    {
                        bEmptyLocation = false;
                        int count = (int)mediaGatewayCountSummary[mgTypeKey];
                        if (forceRackCreated || (noRacks && RowRackElements % 5 == 0) || (!noRacks && RowRackElements % 3 == 0))
                        {
                            forceRackCreated = false;
                            CalculateNewCoordinates("Rack_Small", ref RackCurrentX, ref RackCurrentY, ref G3rCurrentX, ref G3rCurrentY, noRacks);
                            if (!noRacks)
                            {
                                // No data row is attached to this rack because it stands for many
                                // gateways.
                                DrawRack(null, ref RackCurrentX, RackCurrentY);
                            }
                            RackCurrentY += TmpMaster.PageHeight / 2.0;
                        }
                        RowRackElements++;
                        DrawRackMediaGatewayWithCount(mgTypeKey, count, ref RackCurrentX, ref RackCurrentY, noRacks);


                    }
                }
                else
                {
                    foreach (MediaGatewayRow mediaGateway in mediaGateways)
                    {
                        bEmptyLocation = false;
                        // Example without racks: seven gateways start new rows at counts 0 and 5,
                        // giving rows of five and two. With racks, a new rack starts at counts 0,
                        // 3, 6 and so on.
                        if ((noRacks && RowRackElements % 5 == 0) || (!noRacks && RowRackElements % 3 == 0))
                        {
                            CalculateNewCoordinates("Rack_Small", ref RackCurrentX, ref RackCurrentY, ref G3rCurrentX, ref G3rCurrentY, noRacks);
                            if (!noRacks)
                            {
                                // The rack takes the data row of the first gateway placed in it.
                                DrawRack(mediaGateway, ref RackCurrentX, RackCurrentY);
                            }
                            RackCurrentY += TmpMaster.PageHeight / 2.0;
                        }
                        RowRackElements++;
                        DrawRackMediaGateway(mediaGateway, ref RackCurrentX, ref RackCurrentY, noRacks);
                    }
                }
                if (!bEmptyLocation)
                {
                    string locationName = m_diagramDrawer.HVDataset.GetLocationName(location);
                    // Name of the page opened when the box label is double-clicked, for example
                    // "Location 12" for location 12.
                    string refPageNameForLocation = "Location " + location;
                    // The right edge is the furthest point reached by either cursor or by an
                    // earlier rack row, as recorded in BoxMaxX.
                    double boxEndX = Math.Max(RackCurrentX, Math.Max(G3rCurrentX, BoxMaxX));
                    if (noRacks)
                    {
                        boxEndX += 1;
                    }
                    // The letters added here are read back by DrawLocationBox through Contains.
                    // For example, a main site that is also in the ESS list gives "ME", which
                    // draws two badges.
                    if (this.essLocations.Contains(location))
                    {
                        siteDesignType += "E";
                    }
                    if (this.lspLocations.Contains(location))
                    {
                        siteDesignType += "L";
                    }
                    // CurrentY, which has dropped with each rack row wrap, is passed as the box
                    // bottom. DrawLocationBox then extends it by the bottom margin.
                    DrawLocationBox(locationName, refPageNameForLocation, boxStartX, boxStartY, boxEndX, CurrentY, siteDesignType);
                    SetNextLocationCoordinates(
                        boxStartX,
                        boxStartY,
                        ref RackCurrentX,
                        ref RackCurrentY,
                        ref G3rCurrentX,
                        ref G3rCurrentY,
                        noRacks);
                }
            }
        }

        private int DetermineMainSite(SystemParametersCustomerOptionsRow platform, List<int> locations)
        {
            String[] locationLabels = new String[locations.Count];
            int i = 0;
            foreach (int location in locations)
            {
                String name = m_diagramDrawer.HVDataset.GetLocationName(location);
                locationLabels[i] = location + " : " + name;
                i++;
            }
            return (0);
        }

        private void AdjustLocationBoxCoordinates(
            double boxStartX,
            double boxStartY,
            ref double RackCurrentX,
            ref double RackCurrentY,
            ref double G3rCurrentX,
            ref double G3rCurrentY)
        {
            RackCurrentX += 1;
        }

        /// <summary>
        /// Moves the shared cursors to where the next location box starts. The move is to the right
        /// on the same row of boxes, or to the left edge of a new row below once X has passed 12.
        /// </summary>
        private void SetNextLocationCoordinates(
            double boxStartX,
            double boxStartY,
            ref double RackCurrentX,
            ref double RackCurrentY,
            ref double G3rCurrentX,
            ref double G3rCurrentY,
            bool noRacks)
        {
            // Furthest right X reached by any part of the box just drawn.
            CurrentX = Math.Max(BoxMaxX, Math.Max(RackCurrentX, G3rCurrentX));
            // Ensures a box counts as at least BOX_BOTTOM_SPACING wide, matching the minimum width
            // DrawLocationBox gives it.
            this.CurrentX = Math.Max(CurrentX, boxStartX + BOX_BOTTOM_SPACING);
            // Example: a box whose content ends at 10.5 gives 10.5, so the next box starts at 13
            // on the same row. Content ending at 12.5 wraps to a new row at X = -4.
            if (this.CurrentX > 3 * 4) //go to new row
            {
                this.CurrentX = -4;
                RackCurrentX = this.CurrentX;
                G3rCurrentX = this.CurrentX;
                this.CurrentY = Math.Min(RackCurrentY, G3rCurrentY);
                // The new row sits 6.2 below the lowest point of the previous row, taken from both
                // cursors and RowMinY. This clears the tallest box in that row, not only the last
                // one.
                this.CurrentY = Math.Min(this.CurrentY, RowMinY) - 6.2;
                RackCurrentY = this.CurrentY;
                G3rCurrentY = this.CurrentY;
                RowMinY = 999;
            }
            else
            {
                // Records this box's lowest cursor Y so that a later wrap goes below the tallest
                // box in the row.
                RowMinY = Math.Min(RowMinY, Math.Min(RackCurrentY, G3rCurrentY));
                CurrentX += BOX_BOTTOM_SPACING;

                RackCurrentX = G3rCurrentX = this.CurrentX;
                // The next box in the same row starts at the same top Y as the one just drawn.
                this.CurrentY = boxStartY;
                RackCurrentY = G3rCurrentY = this.CurrentY;
            }
        }

        /// <summary>
        /// Draws the location rectangle with margins around its content, the location label above
        /// it and the site badges. Example: a start X of -4 with an end X of -3 is widened to -1.5
        /// and then padded to -0.5, with the left edge at -5. The top edge moves up by 3.2 and the
        /// bottom edge down by 2.5.
        /// </summary>
        private void DrawLocationBox(
            string locationName,
            string refPageName,
            double boxStartX,
            double boxStartY,
            double boxEndX,
            double boxEndY,
            string siteTypeLabel)
        {
            Master tmpMaster = GetMaster("Rack_Small");
            boxEndX = Math.Max(boxEndX, boxStartX + BOX_BOTTOM_SPACING);
            boxStartX -= 1;

            boxStartY += BOX_TOP_SPACING;
            boxEndX +=1;
            boxEndY -= BOX_BOTTOM_SPACING;

            // The label is placed from the already padded edges, so it is centred over the whole
            // rectangle.
            DrawGroupLabel(locationName, refPageName, boxStartX, boxEndX, boxStartY);
            Shape group = mPage.DrawRectagle(boxStartX, boxStartY, boxEndX, boxEndY);
            Master siteMaster = GetMaster("Site_Label_Main_Small");
            // Badges start at the top-left inside corner, each badge shifted right by the width of
            // the one before it, in the order M, E, L.
            double xCoordinate = boxStartX + (siteMaster.PageWidth / 2.0);
            double yCoordinate = boxStartY - (siteMaster.PageHeight / 2.0);
            if (siteTypeLabel.Contains("M"))
            {
                mPage.Drop(siteMaster, xCoordinate, yCoordinate);
                xCoordinate += siteMaster.PageWidth;
            }
            if (siteTypeLabel.Contains("E"))
            {
                Master essMaster = GetMaster("Site_ESS_Label_Small");
                mPage.Drop(essMaster, xCoordinate, yCoordinate);
                xCoordinate += essMaster.PageWidth;
            }
            if (siteTypeLabel.Contains("L"))
            {
                Master lspMaster = GetMaster("Site_LSP_Small");
                mPage.Drop(lspMaster, xCoordinate, yCoordinate);
            }
            // The rectangle is dropped after the racks, so it is sent to the back to keep the
            // racks and badges visible above it.
            group.SendToBack();
        }

        /// <summary>
        /// Advances the cursors before a new rack ("Rack_Small") or a stacked cabinet ("MCC") is
        /// dropped, and increments RackCount. On calls 6, 11 and so on (RackCount 5, 10, …) it
        /// first records BoxMaxX, drops CurrentY by the rack height plus 0.6, and resets X to
        /// CurrentX.
        /// </summary>
        private void CalculateNewCoordinates
        (string racktype, ref double RackCurrentX, ref double RackCurrentY, ref double G3rCurrentX, ref double G3rCurrentY, bool noRacks = false)
        {
            double RackWidth = GetMaster("Rack_Small").PageWidth;
            double RackHeight = GetMaster("Rack_Small").PageHeight;
            double RearG350Width = GetMaster("Rear_G350 - Openview").PageWidth;
            // BoxMinY keeps the lowest rack cursor Y passed in.
            BoxMinY = Math.Min(RackCurrentY, BoxMinY);
            if (this.RackCount % 5 == 0 && this.RackCount != 0)
            {
                BoxMaxX = Math.Max(BoxMaxX, Math.Max(RackCurrentX, G3rCurrentX));
                if (racktype == "Rack_Small")
                {
                    RackCurrentX = this.CurrentX;
                    G3rCurrentX = this.CurrentX;
                    this.CurrentY -= RackHeight;
                    this.CurrentY -= RACK_MEDIA_SERVER_SPACING;
                    RackCurrentY = this.CurrentY;
                    G3rCurrentY = this.CurrentY;
                }
                else
                {
                    G3rCurrentX = this.CurrentX;
                    this.CurrentY -= RackHeight;
                    this.CurrentY -= RACK_MEDIA_SERVER_SPACING;
                    G3rCurrentY = this.CurrentY;
                }
            }

            // A rack steps right by one rack width (or the rackless gateway width) plus 0.05,
            // measured from whichever cursor is further right. When RackCount is a multiple of 5
            // and the rack cursor is not ahead, it stays at the row start. Example: the first call
            // (count 0) at -4 stays at -4, and the second call moves to -4 plus the width plus
            // 0.05.
            if (racktype == "Rack_Small")
            {
                if (RackCurrentX > G3rCurrentX)
                {
                    if (noRacks)
                    {
                        // Rackless gateways are spaced by the width of the full-size rear gateway
                        // master instead of the rack width.
                        RackCurrentX = RackCurrentX + RearG350Width + OBJECT_SPACING / 6.0;
                    }
                    else
                    {
                        RackCurrentX = RackCurrentX + RackWidth + OBJECT_SPACING / 6.0;
                    }
                }
                else if (this.RackCount % 5 != 0)
                {
                    RackCurrentX = G3rCurrentX;
                    if (noRacks)
                    {
                        RackCurrentX = RackCurrentX + RearG350Width + OBJECT_SPACING / 6.0;
                    }
                    else
                    {
                        RackCurrentX = RackCurrentX + RackWidth + OBJECT_SPACING / 6.0;
                    }
                }
                // The Y of a new rack always goes back to the row top. This undoes the half-height
                // shift and device steps left over from the previous rack.
                RackCurrentY = this.CurrentY;
            }
            else if (racktype == "MCC")
            {
                // Stacked cabinets advance only the G3r cursor, by one rack width plus 0.05, from
                // whichever cursor is further right. Their Y changes only on a row wrap.
                if (G3rCurrentX > RackCurrentX)
                {
                    G3rCurrentX = G3rCurrentX + RackWidth + OBJECT_SPACING / 6.0;
                }
                else if (this.RackCount % 5 != 0)
                {
                    G3rCurrentX = RackCurrentX;
                    G3rCurrentX = G3rCurrentX + RackWidth + OBJECT_SPACING / 6.0;
                }
            }
            this.RackCount++;
        }

        /// <summary>
        /// Drops a separator shape 2 units right of the given point and attaches the row's data to
        /// it.
        /// </summary>
        private void DrawViewLabel(DataRow tempRow, double xCoordinate, double yCoordinate)
        {
            Master TmpMaster = GetMaster("View_Separator");
            Shape shapeDropped = mPage.Drop(TmpMaster, xCoordinate + 2.0, yCoordinate);
            DisplayDataRow(shapeDropped, tempRow);
        }

        /// <summary>
        /// Drops an empty rack outline centred at the point. It reports progress as 10 plus
        /// RackCount and attaches the data row only when one is given; bundled gateways pass null.
        /// </summary>
        private void DrawRack(
            DataRow customerOptions,
            ref double xCoordinate,
            double yCoordinate)
        {
            m_diagramDrawer.ReportProgress(10 + this.RackCount, "Drawing Racks for Enterprise view...");
            Master TmpMaster = GetMaster("Rack_Small");
            Shape shapeDropped = mPage.Drop(TmpMaster, xCoordinate, yCoordinate);
            if (customerOptions != null)
            {
                DisplayDataRow(shapeDropped, customerOptions);
            }
        }

        /// <summary>
        /// Draws the main server below the given point, then its label. For most platforms it also
        /// draws a second server copy 0.4 below the label. yCoordinate is moved down past
        /// everything drawn; xCoordinate is left unchanged.
        /// </summary>
        private void DrawPlatform(
            SystemParametersCustomerOptionsRow customerOptions,
            ref Master platformMaster,
            ref string ServerLabel,
            ref double xCoordinate,
            ref double yCoordinate)
        {

            yCoordinate = yCoordinate - 0.2;
            Shape shapeDropped = mPage.Drop(platformMaster, xCoordinate, yCoordinate);
            DisplayDataRow(shapeDropped, customerOptions);
            double xMediaServerLabelCoordinate = xCoordinate;

            // The cursor drops by the dropped shape's height only when that height exceeds half of
            // the master's page height; otherwise it drops by just 0.05.
            yCoordinate -= (shapeDropped.Height > (platformMaster.PageHeight / 2) ? shapeDropped.Height : 0.05);
            yCoordinate -= RACK_CABINET_LABEL_SPACING;
            // Platforms 4, 5, 25 and 28 are drawn once unless the selected server label already
            // says Duplex. Every other platform is drawn as a duplex pair, and " Duplex" is added to
            // the label only once.
            if ((customerOptions.Platform != 4 && customerOptions.Platform != 5 &&
                customerOptions.Platform != 25 && customerOptions.Platform != 28) ||
                ServerLabel.Contains("Duplex"))
            {
                // ServerLabel is passed by ref, so the " Duplex" suffix also changes the caller's
                // label. Example: a label ending in "Duplex" on code 4 takes this branch without
                // adding the suffix again.
                if (!ServerLabel.Contains("Duplex"))
                {
                    ServerLabel += " Duplex";
                }

                DrawMediaServerLabel(customerOptions, ServerLabel, xMediaServerLabelCoordinate, yCoordinate);
                
                // The second server copy goes 0.4 below the label, at the same X as the first.
                yCoordinate -= 0.4;

                Shape shapeDropped2 = mPage.Drop(platformMaster, xCoordinate, yCoordinate);
                DisplayDataRow(shapeDropped2, customerOptions);
            }
            else
            {
                DrawMediaServerLabel(customerOptions, ServerLabel, xMediaServerLabelCoordinate, yCoordinate);
            }
        }

        /// <summary>
        /// Drops the server label one label gap below the given Y, sets its text and attaches the
        /// row data.
        /// </summary>
        private void DrawMediaServerLabel(
            DataRow dataRow,
            string ServerLabel,
            double xCoordinate,
            double yCoordinate)
        {
            Master TmpMaster = GetMaster("Server Label_Small");

            yCoordinate -= RACK_CABINET_LABEL_SPACING;
            Shape shapeDropped = mPage.Drop(TmpMaster, xCoordinate, yCoordinate);
            shapeDropped.Text = ServerLabel;
            DisplayDataRow(shapeDropped, dataRow);
        }

        /// <summary>
        /// Maps a platform code, and for the accepted codes the selected server string, to a rack
        /// master and a label. Branches are tested top to bottom, so a code listed in two branches
        /// takes the first one. The method returns false where no server should be drawn, and
        /// leaves the ref values untouched in that case.
        /// </summary>
        private bool GetMediaServerMaster(int Platform, ref string MediaServerLabel, ref Master platformMaster)
        {
            bool bMediaServer = true;
            if (Platform == 1 || Platform == 2 || Platform == 3 || Platform == 7) // System V // System iii
            {
                bMediaServer = false; //System V
            }
            else if (Platform == 11)  //System HP8700
            {
                platformMaster = GetMaster("Not Supported");
                MediaServerLabel = "HP8700";
            }
            else if (Platform == 12)  //System S8500(F)
            {
                platformMaster = GetMaster("Rack_S8500(F)_Small");
                MediaServerLabel = "S8500";
            }
            else if (Platform == 14) //SYSTEM S8700-ESS
            {
                platformMaster = GetMaster("Rack_S8700 (MFS)_Small");
                MediaServerLabel = "S8700-ESS";
            }
            else if (Platform == 15) //SYSTEM ES8500-ESS
            {
                platformMaster = GetMaster("Rack_S8500(F)_Small");
                MediaServerLabel = "S8500-ESS";
            }
            else if (Platform == 16) //SYSTEM S8500-BLADE
            {
                platformMaster = GetMaster("Rack_S8500(F)_Small");
                MediaServerLabel = "S8500-BLADE";
            }
            else if (Platform == 17) //SYSTEM VMWare-BLADE
            {
                platformMaster = GetMaster("Not Supported");
                MediaServerLabel = "VMWare-BLADE";
            }
            else if (Platform == 20) //SYSTEM S8300
            {
                bMediaServer = false;
            }
            else if (Platform == 21) //SYSTEM S8500-LSP
            {
                platformMaster = GetMaster("Rack_S8500(F)_Small");
                MediaServerLabel = "S8500 LSP";
            }
            else if (Platform == 24) //SYSTEM HPOpenView
            {
                bMediaServer = false;
            }


            else if (Platform == 9 || Platform == 10 || Platform == 13 ||
                Platform == 18 || Platform == 19 || Platform == 22 || Platform == 23 ||
                Platform == 26 || Platform == 27)
            {
                bMediaServer = false; //For Non-Galdevia servers and SYSTEMS that arent supported
            }
            else if (Platform == 4 || Platform == 5 || Platform == 6 || Platform == 8
                || Platform == 12 || Platform == 25 || Platform == 28)//CM systems we accept
            {
                // When a server type is set in the config but the dataset's SelectedServer is
                // null, an empty string is used, so no server is drawn.
                if (m_diagramDrawer.HVDataset.SelectedServer != null ||
                    HVConfig.Instance.VAASserverType != null)
                {
                    string customerOptionSelectedServer = m_diagramDrawer.HVDataset.SelectedServer ?? string.Empty;
                    if (customerOptionSelectedServer.Contains("D1")) //D1
                    {
                        platformMaster = GetMaster("Not Supported");
                        MediaServerLabel = "D1";
                    }
                    else if (customerOptionSelectedServer.Contains("IP600")) //D-box
                    {
                        bMediaServer = false; // dbox
                    }
                    else if (customerOptionSelectedServer.Contains("S8100")) //S8100
                    {
                        platformMaster = GetMaster("Not Supported");
                        MediaServerLabel = "S8100";
                    }
                    else if (customerOptionSelectedServer.Contains("S8700")) //S8700
                    {
                        platformMaster = GetMaster("Rack_S8700 (MFS)_Small");
                        MediaServerLabel = "S8700";
                    }
                    else if (customerOptionSelectedServer.Contains("S8710")) //S8710
                    {
                        platformMaster = GetMaster("Rack_S8710-Front_Small");
                        MediaServerLabel = "S8710";
                    }
                    else if (customerOptionSelectedServer.Contains("S8720")) //S8720
                    {
                        platformMaster = GetMaster("Rack_S8710-Front_Small");
                        MediaServerLabel = "S8720";
                    }
                    else if (customerOptionSelectedServer.Contains("S8730")) //S8730
                    {
                        platformMaster = GetMaster("Rack_S8730 Server_Small");
                        MediaServerLabel = "S8730";
                    }
                    else if (customerOptionSelectedServer.Contains("S8500")) //S8500
                    {
                        platformMaster = GetMaster("Rack_S8500(F)_Small");
                        // This is the only branch that uses the whole selected server string as
                        // its label.
                        MediaServerLabel = customerOptionSelectedServer;
                    }
                    else if (customerOptionSelectedServer.Contains("S8510")) //S8510 
                    {
                        platformMaster = GetMaster("Rack_S8500(F)_Small");
                        MediaServerLabel = "S8510";
                    }
                    else if (customerOptionSelectedServer.Contains("S8400")) //S8400
                    {
                        bMediaServer = false;
                    }
                    else if (customerOptionSelectedServer.Contains("S8800")) //S8800, S8800 Duplex
                    {
                        platformMaster = GetMaster("Rack_S8800_Small");
                        // An exact string comparison, unlike the Contains("Duplex") tests further
                        // down. Any other variant is labelled without the suffix.
                        if (customerOptionSelectedServer == "S8800 Duplex")
                        {
                            MediaServerLabel = "S8800 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "S8800";
                        }
                    }
                    else if (customerOptionSelectedServer.Contains("R610"))
                    {
                        platformMaster = GetMaster("Rack_R610 Open_Small");
                        if (customerOptionSelectedServer.Contains("Duplex"))
                        {
                            MediaServerLabel = "R610 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "R610";
                        }
                    }
                    else if (customerOptionSelectedServer.Contains("DL360 G7"))
                    {
                        platformMaster = GetMaster("Rack_DL360_G7 Front_Small");
                        if (customerOptionSelectedServer.Contains("Duplex"))
                        {
                            MediaServerLabel = "DL360 G7 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "DL360 G7";
                        }
                    }
                    else if (customerOptionSelectedServer.Contains("R620"))
                    {
                        platformMaster = GetMaster("Rack_R620 Open_Small");
                        if (customerOptionSelectedServer.Contains("Duplex"))
                        {
                            MediaServerLabel = "R620 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "R620";
                        }
                    }
                    else if (customerOptionSelectedServer.Contains("DL360 G8"))
                    {
                        platformMaster = GetMaster("Rack_DL360_G8 Front_Small");
                        if (customerOptionSelectedServer.Contains("Duplex"))
                        {
                            MediaServerLabel = "DL360 G8 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "DL360 G8";
                        }
                    }
                    else if (customerOptionSelectedServer.Contains("S8300")) //S8300D
                    {
                        platformMaster = GetMaster("Rack_S8300_Small");
                        // Any S8300 string that does not contain "S8300D" is labelled "S8300E".
                        if (customerOptionSelectedServer.Contains("S8300D"))
                        {
                            MediaServerLabel = "S8300D";
                        }
                        else
                        {
                            MediaServerLabel = "S8300E";
                        }
                    }
                    else if (customerOptionSelectedServer.Contains("R630")) //R630
                    {
                        platformMaster = GetMaster("Rack_R630_8D Open_Small");
                        if (customerOptionSelectedServer.Contains("Duplex"))
                        {
                            MediaServerLabel = "R630 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "R630";
                        }
                    }
                    else if (customerOptionSelectedServer.Contains("R640")) //R640
                    {
                        platformMaster = GetMaster("Rack_R640_4D Open_Small");
                        if (customerOptionSelectedServer.Contains("Duplex"))
                        {
                            MediaServerLabel = "R640 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "R640";
                        }
                    }
                    else if (customerOptionSelectedServer.Contains("DL360 G9"))
                    {
                        platformMaster = GetMaster("Rack_DL360_G9 Front_Small");
                        if (customerOptionSelectedServer.Contains("Duplex"))
                        {
                            MediaServerLabel = "DL360 G9 Duplex";
                        }
                        else
                        {
                            MediaServerLabel = "DL360 G9";
                        }
                    }
                    else //UnSupported Server Type
                    {
                        // A string that matches none of the branches means no server is drawn.
                        bMediaServer = false;
                    }
                }
            }
            else// System Unsupported.
            {
                bMediaServer = false;
            }

            return bMediaServer;
        }


        /// <summary>
        /// Drops the location label centred horizontally over the box and 0.7 below its top edge.
        /// Double-clicking the label opens the named page, and its tooltip repeats that name inside
        /// literal double quotes.
        /// </summary>
        private void DrawGroupLabel(
            string locationName,
            string pageName,
            double boxStartX,
            double boxEndX,
            double boxStartY)
        {

            Master TmpMaster = GetMaster("Location_Label_Small");
            double xCoordinate = boxStartX + ((boxEndX - boxStartX) / 2);
            double yCoordinate = boxStartY - 0.7;
            Shape shapeDropped = mPage.Drop(TmpMaster, xCoordinate, yCoordinate);
            // An empty name leaves the master's own text in place.
            if (locationName != string.Empty)
            {
                shapeDropped.Text = "Location: " + locationName;
            }
            shapeDropped.GotoPageOnDblClick(pageName);
            string str = String.Format("Double click here to see {0} HW view diagram.", pageName);
            shapeDropped.ScreenTip = "\"" + str + "\"";

        }

        /// <summary>
        /// Draws one cabinet in one of two ways. Stack layouts go into the stacked-cabinet column
        /// at the G3r cursor. G600 and single-carrier G650 cabinets go into rack slots at the rack
        /// cursor, opening a rack when RackDeviceCnt is a multiple of 3. Any other layout draws
        /// nothing.
        /// </summary>
        private void DrawRackCabinet(
            CabinetRow cabinet,
            ref double xRackCoordinate,
            ref double yRackCoordinate,
            ref double G3rCurrentX,
            ref double G3rCurrentY,
            ref int RackDeviceCnt)
        {
            string carrierA = cabinet.CarrierA_Type;
            string carrierB = cabinet.CarrierB_Type;
            string carrierC = cabinet.CarrierC_Type;
            string carrierD = cabinet.CarrierD_Type;
            string carrierE = cabinet.CarrierE_Type;
            // A cabinet whose five carriers are all "not-used" draws nothing and leaves the
            // counter unchanged.
            if (carrierA == "not-used" && carrierB == "not-used" && carrierC == "not-used" &&
                carrierD == "not-used" && carrierE == "not-used")
            {
                return;
            }
            Master rackMaster;
            string rackLabel = "";
            double xLabelCoordinate;
            int carrierCount = 0;
            // Carriers are counted only for these three layouts. For all other layouts the count
            // stays 0.
            if (cabinet.Layout == "G650-rack-mount-stack" ||
                (cabinet.Layout == "single-carrier-stack" && cabinet.Type == "expansion-portnetwork") ||
                 cabinet.Layout == "cmc-carrier-stack")
            {
                if (carrierA != "not-used")
                {
                    carrierCount += 1;
                }
                if (carrierB != "not-used")
                {
                    carrierCount += 1;
                }
                if (carrierC != "not-used")
                {
                    carrierCount += 1;
                }
                if (carrierD != "not-used")
                {
                    carrierCount += 1;
                }
                if (carrierE != "not-used")
                {
                    carrierCount += 1;
                }
            }

            // Example: a "cmc-carrier-stack" with carriers A, B and C in use counts 3 and is drawn
            // with master "Rack_3CMC_Small" in the stacked column.
            if (cabinet.Layout == "five-carrier" ||
                (cabinet.Layout == "single-carrier-stack" && cabinet.Type == "expansion-portnetwork") ||
                 cabinet.Layout == "cmc-carrier-stack" ||
                (cabinet.Layout == "G650-rack-mount-stack" && carrierCount >= 2))
            {
                CalculateNewCoordinates("MCC", ref xRackCoordinate, ref yRackCoordinate, ref G3rCurrentX, ref G3rCurrentY, false);
                // "single-carrier-stack" needs no type check here because the outer condition
                // already required "expansion-portnetwork".
                if (cabinet.Layout == "five-carrier" ||
                    cabinet.Layout == "single-carrier-stack" ||
                    cabinet.Layout == "cmc-carrier-stack")
                {
                    m_diagramDrawer.ReportProgress(10 + this.RackCount, "Drawing Cabinets for Enterprise view...");
                    if (cabinet.Layout == "five-carrier")
                    {
                        rackMaster = GetMaster("Rack_MCC1_Small");
                        rackLabel = "MCC1";

                    }
                    else if (cabinet.Layout == "single-carrier-stack")
                    {
                        rackLabel = "SCC1";
                        if (carrierCount <= 1)
                        {
                            rackMaster = GetMaster("Rack_SCC1_Small");
                        }
                        else
                        {
                            String sccRackKey = "Rack_" + carrierCount + "SCC1_Small";
                            rackMaster = GetMaster(sccRackKey);
                        }
                    }
                    else
                    {
                        rackLabel = "CMC";
                        if (carrierCount <= 1)
                        {
                            rackMaster = GetMaster("Rack_CMC_Small");
                        }
                        else
                        {
                            String cmcRackKey = "Rack_" + carrierCount + "CMC_Small";
                            rackMaster = GetMaster(cmcRackKey);
                        }
                    }
                }
                else //"G650-rack-mount-stack" && carrierCount >= 2
                {
                    // A multi-carrier G650 gets a rack outline with the cabinet data at the G3r
                    // cursor, and its stack master is dropped at the same point.
                    DrawRack(cabinet, ref G3rCurrentX, G3rCurrentY);
                    String g650RackKey = "Rack_" + carrierCount + "G650_Small";
                    rackMaster = GetMaster(g650RackKey);
                    rackLabel = "G650";
                }
                // Every stacked cabinet is dropped at the G3r cursor; its label goes 0.2 below the
                // bottom of the master.
                Shape shapeDropped = mPage.Drop(rackMaster, G3rCurrentX, G3rCurrentY);
                DisplayDataRow(shapeDropped, cabinet);
                // Get the template shape for the Cabinet_Label object and drop it onto the page.
                xLabelCoordinate = G3rCurrentX;
                double yLabelCoordinate = G3rCurrentY;
                yLabelCoordinate -= (rackMaster.PageHeight / 2.0);
                yLabelCoordinate -= 0.2;

                Master labelMaster = GetMaster("Cabinet_Label_Small");
                Shape shapeDropped2 = mPage.Drop(labelMaster, xLabelCoordinate, yLabelCoordinate);

                // Update the label text.
                shapeDropped2.Text = rackLabel;
            }
            else if (cabinet.Layout == "G600" ||
                cabinet.Layout == "G650-rack-mount-stack" && carrierCount == 1)
            {

                // These two layouts are excluded from the caller's rack opening, so a new rack is
                // opened here for every third rack device.
                if (RackDeviceCnt % 3 == 0)
                {
                    CalculateNewCoordinates("Rack_Small", ref xRackCoordinate, ref yRackCoordinate, ref G3rCurrentX, ref G3rCurrentY, false);
                    DrawRack(cabinet, ref xRackCoordinate, yRackCoordinate);
                    Master rackSmallMaster = GetMaster("Rack_Small");
                    yRackCoordinate += (rackSmallMaster.PageHeight / 2.0);
                }

                if (cabinet.Layout == "G600")
                {
                    // Steps down 0.6 + 1/3 (about 0.93) from the cursor to centre the device.
                    // yRackCoordinate stays at that centre afterwards, because the label uses its
                    // own Y variable.
                    yRackCoordinate = yRackCoordinate - 0.6;
                    yRackCoordinate = yRackCoordinate - (1.0 / 3);
                    rackMaster = GetMaster("Rack_G600 (CF)_Small");
                    Shape shapeDropped = mPage.Drop(rackMaster, xRackCoordinate, yRackCoordinate);
                    rackLabel = "G600(CF)";
                    DisplayDataRow(shapeDropped, cabinet);
                    RackDeviceCnt += 1;
                }
                else if (cabinet.Layout == "G650-rack-mount-stack" && carrierCount == 1)
                {
                    yRackCoordinate = yRackCoordinate - 0.6;
                    yRackCoordinate = yRackCoordinate - (1.0 / 3);
                    rackMaster = GetMaster("Rack_G650_Small");
                    Shape shapeDropped = mPage.Drop(rackMaster, xRackCoordinate, yRackCoordinate);
                    rackLabel = "G650";
                    RackDeviceCnt += 1;
                }
                else
                {
                    return;
                }

                // Get the template shape for the Cabinet_Label object and drop it onto the page.
                xLabelCoordinate = xRackCoordinate;
                double yLabelCoordinate = yRackCoordinate;
                yLabelCoordinate -= (rackMaster.PageHeight / 2.0);
                yLabelCoordinate -= RACK_CABINET_LABEL_SPACING;
                Master labelMaster = GetMaster("Cabinet_Label_Small");
                Shape shapeDropped2 = mPage.Drop(labelMaster, xLabelCoordinate, yLabelCoordinate);

                // Update the label text.
                shapeDropped2.Text = rackLabel;
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Draws one bundled gateway group at the rack cursor with the count in its label. An
        /// unknown type returns without moving the cursor, even though the caller has already
        /// counted the slot.
        /// </summary>
        private void DrawRackMediaGatewayWithCount(string mgType, int count, ref double xRackCoordinate, ref double yRackCoordinate, bool noRacks)
        {
            Master rackGateway = null;
            string mediaGatewayLabel = "";
            GetMgMasterNLabel(mgType, ref rackGateway, ref mediaGatewayLabel, noRacks);
            if (rackGateway == null)
            {
                return;
            }

            // The gateway drops 0.35 below the cursor without racks and 0.6 with racks. Unlike
            // single gateways, no extra 1/3 is added here.
            if (noRacks)
            {
                yRackCoordinate = yRackCoordinate - 0.35;
            }
            else
            {
                yRackCoordinate = yRackCoordinate - 0.6;
            }

            Shape shapeDropped = mPage.Drop(rackGateway, xRackCoordinate, yRackCoordinate);

            // Get the X Coordinate for the Gateway Label
            double xLabelCoordinate = xRackCoordinate;

            // Set Y Coordinate do get the label below the Gateway
            yRackCoordinate = yRackCoordinate - (rackGateway.PageHeight / 2.0);
            // The cursor is left at the label Y, half the master's height plus 0.2 below the
            // gateway centre, and the next gateway steps down from there.
            yRackCoordinate = yRackCoordinate - 0.2;

            // The count is appended to the type label, for example "G450(8)", and
            // DrawRackGatewayLabel then wraps it as "(G450(8))".
            mediaGatewayLabel = mediaGatewayLabel + "(" + count + ")";
            DrawRackGatewayLabel("", mediaGatewayLabel, ref xLabelCoordinate, yRackCoordinate);
        }

        /// <summary>
        /// Draws one gateway with its data row and a label naming any matching slot module. It
        /// moves yRackCoordinate down past the gateway and its label, so the next gateway stacks
        /// below.
        /// </summary>
        private void DrawRackMediaGateway(
            MediaGatewayRow mediaGateway,
            ref double xRackCoordinate,
            ref double yRackCoordinate, bool noRacks)
        {
            Master rackGateway = null;
            double xLabelCoordinate;
            string platformLabel = "";
            string mediaGatewayLabel = "";
            string mgType = mediaGateway.Type;
            GetMgMasterNLabel(mgType, ref rackGateway, ref mediaGatewayLabel, noRacks);
            if (rackGateway == null)
            {
                return;
            }

            if (noRacks)
            {
                yRackCoordinate = yRackCoordinate - 0.35;
            }
            else
            {
                yRackCoordinate = yRackCoordinate - 0.6;
                yRackCoordinate = yRackCoordinate - (1.0 / 3);
            }

            Shape shapeDropped = mPage.Drop(rackGateway, xRackCoordinate, yRackCoordinate);

            // Get the X Coordinate for the Gateway Label
            xLabelCoordinate = xRackCoordinate;
            DisplayDataRow(shapeDropped, mediaGateway);

            // Set Y Coordinate do get the label below the Gateway
            yRackCoordinate = yRackCoordinate - (rackGateway.PageHeight / 2.0);
            yRackCoordinate = yRackCoordinate - 0.2;

            platformLabel = PlatformInMediaGateway(mediaGateway);
            if (mediaGatewayLabel == "G430")
            {
                // For G430 the label moves 0.4 back up. Because yRackCoordinate is passed by ref,
                // the next gateway is also placed relative to this raised point.
                yRackCoordinate = yRackCoordinate + 0.4;
                DrawRackGatewayLabel(platformLabel, mediaGatewayLabel, ref xLabelCoordinate, yRackCoordinate);

            }
            else
            {
                DrawRackGatewayLabel(platformLabel, mediaGatewayLabel, ref xLabelCoordinate, yRackCoordinate);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on eight type strings. Without racks the full-size masters
        /// are used; with racks the "_Small" masters are used. An unmatched type leaves rackGateway
        /// null, which makes the callers skip the gateway.
        /// </summary>
        private void GetMgMasterNLabel(string mgType, ref Master rackGateway, ref string mediaGatewayLabel, bool noRacks)
        {
            if (mgType == "g250")
            {
                rackGateway = noRacks ? GetMaster("Rack_G250 - Analog - Media Gateway") : GetMaster("Rack_G250 - Analog - Media Gateway_Small");
                mediaGatewayLabel = "G250";
            }
            else if (mgType == "g250-bri")
            {
                rackGateway = noRacks ? GetMaster("Rack_G250 - Analog - Media Gateway") : GetMaster("Rack_G250 - Analog - Media Gateway_Small");
                mediaGatewayLabel = "G250-BRI";
            }
            else if (mgType == "g250-dcp")
            {
                rackGateway = noRacks ? GetMaster("Rack_G250 - DCP - Media Gateway") : GetMaster("Rack_G250 - DCP - Media Gateway_Small");
                mediaGatewayLabel = "G250-DCP";
            }
            else if (mgType == "g250-ds1")
            {
                rackGateway = noRacks ? GetMaster("Rack_G250 - DS1 - Media Gateway") : GetMaster("Rack_G250 - DS1 - Media Gateway_Small");
                mediaGatewayLabel = "G250-DS1";
            }
            else if (mgType == "g350")
            {
                rackGateway = noRacks ? GetMaster("Rear_G350 - Openview") : GetMaster("Rack_G350 - Openview_Small");
                mediaGatewayLabel = "G350";
            }
            else if (mgType == "g430")
            {
                rackGateway = noRacks ? GetMaster("Rack_G430 (CF)") : GetMaster("Rack_G430 (CF)_Small");
                mediaGatewayLabel = "G430";
            }
            else if (mgType == "g450")
            {
                rackGateway = noRacks ? GetMaster("Rear_G450 Front") : GetMaster("Rack_G450_Small");
                mediaGatewayLabel = "G450";
            }
            else if (mgType == "g700")
            {
                rackGateway = noRacks ? GetMaster("Rack_G700 - Openview") : GetMaster("Rack_G700 - Openview_Small");
                mediaGatewayLabel = "G700";
            }
        }

        /// <summary>
        /// Returns the text of the first slot module, checked from V1 to V9, that contains either
        /// of the two module strings tested. The result is empty when every slot is null or none
        /// matches. Example: V1 null, V2 not matching and V3 matching give V3's string.
        /// </summary>
        private string PlatformInMediaGateway(MediaGatewayRow mediaGateway)
        {
            string platformLabel = "";

            // When every slot module is null, the method returns early with an empty label.
            if (mediaGateway.IsSlot_V1_ModuleNull() &
            mediaGateway.IsSlot_V2_ModuleNull() &
            mediaGateway.IsSlot_V3_ModuleNull() &
            mediaGateway.IsSlot_V4_ModuleNull() &
            mediaGateway.IsSlot_V5_ModuleNull() &
            mediaGateway.IsSlot_V6_ModuleNull() &
            mediaGateway.IsSlot_V7_ModuleNull() &
            mediaGateway.IsSlot_V8_ModuleNull() &
            mediaGateway.IsSlot_V9_ModuleNull())
            {
                return (platformLabel);
            }
            else
            {
                if (!mediaGateway.IsSlot_V1_ModuleNull() &&
                    (mediaGateway.Slot_V1_Module.Contains("S8300") |
                    mediaGateway.Slot_V1_Module.Contains("S8400")))
                {
                    platformLabel = mediaGateway.Slot_V1_Module;
                }
                else if (!mediaGateway.IsSlot_V2_ModuleNull() &&
                    (mediaGateway.Slot_V2_Module.Contains("S8300") ||
                    mediaGateway.Slot_V2_Module.Contains("S8400")))
                {
                    platformLabel = mediaGateway.Slot_V2_Module;
                }
                else if (!mediaGateway.IsSlot_V3_ModuleNull() &&
                    (mediaGateway.Slot_V3_Module.Contains("S8300") ||
                    mediaGateway.Slot_V3_Module.Contains("S8400")))
                {
                    platformLabel = mediaGateway.Slot_V3_Module;
                }
                else if (!mediaGateway.IsSlot_V4_ModuleNull() &&
                    (mediaGateway.Slot_V4_Module.Contains("S8300") ||
                    mediaGateway.Slot_V4_Module.Contains("S8400")))
                {
                    platformLabel = mediaGateway.Slot_V4_Module;
                }
                else if (!mediaGateway.IsSlot_V5_ModuleNull() &&
                    (mediaGateway.Slot_V5_Module.Contains("S8300") ||
                    mediaGateway.Slot_V5_Module.Contains("S8400")))
                {
                    platformLabel = mediaGateway.Slot_V5_Module;
                }
                else if (!mediaGateway.IsSlot_V6_ModuleNull() &&
                    (mediaGateway.Slot_V6_Module.Contains("S8300") ||
                    mediaGateway.Slot_V6_Module.Contains("S8400")))
                {
                    platformLabel = mediaGateway.Slot_V6_Module;
                }
                else if (!mediaGateway.IsSlot_V7_ModuleNull() &&
                    (mediaGateway.Slot_V7_Module.Contains("S8300") ||
                    mediaGateway.Slot_V7_Module.Contains("S8400")))
                {
                    platformLabel = mediaGateway.Slot_V7_Module;
                }
                else if (!mediaGateway.IsSlot_V8_ModuleNull() &&
                    (mediaGateway.Slot_V8_Module.Contains("S8300") ||
                    mediaGateway.Slot_V8_Module.Contains("S8400")))
                {
                    platformLabel = mediaGateway.Slot_V8_Module;
                }
                else if (!mediaGateway.IsSlot_V9_ModuleNull() &&
                    (mediaGateway.Slot_V9_Module.Contains("S8300") ||
                    mediaGateway.Slot_V9_Module.Contains("S8400")))
                {
                    platformLabel = mediaGateway.Slot_V9_Module;
                }
            }
            return (platformLabel);
        }

        /// <summary>
        /// Moves xCoordinate right by half the label width before dropping; because it is passed by
        /// ref, the caller sees the shifted X.
        /// </summary>
        private void DrawRackCabinetLabel(
            CabinetRow cabinet,
            ref double xCoordinate,
            double yCoordinate)
        {
            Master TmpMaster = GetMaster("Cabinet_Label_Small");
            xCoordinate += TmpMaster.PageWidth / 2;
            Shape shapeDropped = mPage.Drop(TmpMaster, xCoordinate, yCoordinate);
            DisplayDataRow(shapeDropped, cabinet);
        }

        /// <summary>
        /// Drops the gateway label at the given point. The text is "(server/gateway)" when a server
        /// label is given, for example "(X/G350)", and "(gateway)" otherwise.
        /// </summary>
        private void DrawRackGatewayLabel(
            string ServerLabel,
            string MediaGatewayLabel,
            ref double xCoordinate,
            double yCoordinate)
        {
            Master TmpMaster = GetMaster("Media_Gateway_Label_Small");

            Shape shapeDropped = mPage.Drop(TmpMaster, xCoordinate, yCoordinate);

            if (ServerLabel != "")
            {
                shapeDropped.Text = "(" + ServerLabel + "/" + MediaGatewayLabel + ")";
            }
            else
            {
                shapeDropped.Text = "(" + MediaGatewayLabel + ")";
            }
        }

    }
}
