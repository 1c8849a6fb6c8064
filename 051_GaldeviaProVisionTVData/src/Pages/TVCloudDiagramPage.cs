/*
 * Lays out a circular cloud network diagram. Each switch with at least one drawable connection
 * becomes a machine shape on a ring, and each of its trunks runs from the ring centre, where an IP
 * cloud is dropped, to a point on the machine's outline. The constructor groups connection rows by
 * their A-side switch into m_machineMap and sizes the ring from the machine master's dimensions.
 * OnDraw then calls DrawMachines, DrawConnections and DrawPanels in that order. DrawConnections
 * reads the coordinates and shapes DrawMachines stored on each Machine, and DrawPanels frames
 * whatever the page's bounding box holds by then. Progress is reported in shares of 5, 75 and 20,
 * which add up to 100.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdevia.ProVision.TV.Data.Pages
{
    /// <summary>
    /// The enumeration order of m_machineMap fixes both each machine's slot on the ring and the
    /// angle DrawConnections assumes for it, since both passes walk the same dictionary.
    /// </summary>
    class TVCloudDiagramPage : TVDiagramPage<TVCloudDiagramPage>
    {
        /// <summary>
        /// Status text sent with every progress report from this page.
        /// </summary>
        const string STATUS_MESSAGE = "Drawing cloud network diagram...";

        /// <summary>
        /// Progress shares for construction, trunk drawing and machine drawing; they sum to 100.
        /// </summary>
        const double CONSTRUCTION_PROGRESS_INCR = 5;
        const double DRAWING_CONNECTIONS_PROGRESS_INCR = 75;
        const double DRAWING_MACHINES_PROGRESS_INCR = 20;

        /// <summary>
        /// Radius of the machine ring, also used as both coordinates of its centre, so the leftmost
        /// and lowest machines sit near 0.
        /// </summary>
        protected double m_circleRadius;
        /// <summary>
        /// Angle between neighbouring machines on the ring, 2π divided by the machine count.
        /// </summary>
        protected double m_angleIncrement;

        /// <summary>
        /// Machines keyed by A-side switch name; each entry collects the drawable connections
        /// leaving that switch.
        /// </summary>
        protected Dictionary<string, Machine> m_machineMap = new Dictionary<string, Machine>();

        /// <summary>
        /// Machine master's full size, read once in the constructor; DrawConnections works with
        /// half of each.
        /// </summary>
        protected double m_machineHeight;
        protected double m_machineWidth;

        /// <summary>
        /// IP trunk master's size; only the width is used, to offset trunk drop positions from the
        /// ring centre.
        /// </summary>
        protected double m_trunkHeight;
        protected double m_trunkWidth;


        /// <summary>
        /// Builds m_machineMap and the ring geometry before any drawing; the drawer's progress is
        /// set to 0, then raised by a total of 5 across the connection scan.
        /// </summary>
        protected TVCloudDiagramPage(TVDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        {
            m_diagramDrawer.ReportProgress(0, STATUS_MESSAGE);

            double connectionCount = diagramDrawer.TVDataset.TVTables.Connection.Count;
            double connectionProgressIncrement = 0;

            // With no connections the loop below never runs, so the whole construction share is
            // reported here; otherwise each row reports 5 divided by the count, e.g. 4 rows report
            // 1.25 each.
            if (connectionCount == 0)
            {
                connectionProgressIncrement = CONSTRUCTION_PROGRESS_INCR;
                ReportProgress(STATUS_MESSAGE, connectionProgressIncrement);
            }
            else
            {
                connectionProgressIncrement = CONSTRUCTION_PROGRESS_INCR / connectionCount;
            }
       
            // Every connection row counts toward progress, but only rows accepted by
            // DoesDiagramDrawConnection are attached to a machine.
            foreach (TVTables.ConnectionRow connection in diagramDrawer.TVDataset.TVTables.Connection)
            {
                ReportProgress(STATUS_MESSAGE, connectionProgressIncrement);
                
                if (DoesDiagramDrawConnection(connection))
                {
                    // An entry is created only at the moment a drawable connection is added to it;
                    // later rows for the same switch reuse that Machine.
                    if (!m_machineMap.ContainsKey(connection.TGA_SwitchName))
                    {
                        m_machineMap.Add(connection.TGA_SwitchName, new Machine(connection.TGA_SwitchName));
                    }

                    Machine machine = null;

                    // The lookup cannot miss, because the key was ensured just above.
                    m_machineMap.TryGetValue(connection.TGA_SwitchName, out machine);

                    machine.AddConnection(connection);
                }
            }

            // Sizes come from each master's first sub-shape; the trunk width is read from the
            // left-hand IP trunk master and used for both left and right trunks.
            Galdevia.ProVision.Visio.Master machineMaster = GetMaster(MASTER_MACHINE);
            m_machineWidth = machineMaster.Shapes[1].Width;
            m_machineHeight = machineMaster.Shapes[1].Height;

            Galdevia.ProVision.Visio.Master trunkMaster = GetMaster(MASTER_IP_TRUNK_L);
            m_trunkHeight = trunkMaster.Shapes[1].Height;
            m_trunkWidth = trunkMaster.Shapes[1].Width;

            // The machine box's diagonal serves as its footprint, so neighbours are spaced by more
            // than their widest extent.
            double machineDiagonal = Math.Sqrt(m_machineWidth * m_machineWidth + m_machineHeight * m_machineHeight);
            // For fewer than two machines the radius below is fixed at 6 and does not use this
            // value.
            m_angleIncrement = Math.PI * 2 / m_machineMap.Count;
            // On a circle of radius r, neighbours θ apart are r·√(2(1−cos θ)) apart, so this
            // radius puts centres about 1.06 diagonals apart, with 6 as a floor. Example: 4
            // machines, θ = π/2, diagonal 10 → 10·1.5/(2·1) = 7.5, which is above 6, so the radius
            // is 7.5.
            m_circleRadius = (m_machineMap.Count < 2) ? 6 : Math.Max(6, machineDiagonal * (Math.Sqrt(2.25)) / (2 * Math.Sqrt(1-Math.Cos(m_angleIncrement))));
        }


        /// <summary>
        /// Title text written into the top panel.
        /// </summary>
        protected override string PageName
        {
            get { return "Cloud View"; }
        }

        /// <summary>
        /// Allowed trunk types come from the diagram options under the "Cloud" key; a null list
        /// makes IsSupportedTrunkType accept every type.
        /// </summary>
        protected override string[] SupportedTrunkTypes
        {
            get { return DiagramOptions.GetTrunkTypes("Cloud"); }
        }

        /// <summary>
        /// For each machine, finds the angular span its box covers as seen from the ring centre,
        /// fans that machine's trunks evenly across the span, and glues each trunk to the point
        /// where its ray first crosses the box outline. It finishes by dropping the IP cloud at the
        /// centre.
        /// </summary>
        protected override void DrawConnections()
        {
            // Polar angle of the current machine, stepped by m_angleIncrement in the order
            // DrawMachineCircle placed them; it selects which quadrant's formulas apply.
            double FirstQuad = 0;
            // Half-extents of the machine box and the trunk: the local names hold halves, not full
            // sizes.
            double MachineHeight = m_machineHeight / 2;
            double MachineWidth = m_machineWidth / 2;
            double TrunkWidth = m_trunkWidth / 2;
            
            // Returning here or later skips the remaining trunks and the IP cloud.
            if (m_diagramDrawer.Cancelled)
                return;

            // With no machines, the whole connection share is reported at once so the total still
            // advances by 75.
            if (m_machineMap.Values.Count == 0)
            {
                ReportProgress(STATUS_MESSAGE, DRAWING_CONNECTIONS_PROGRESS_INCR);
                return;
            }

            // Each machine gets an equal part of the 75, which is split further among its
            // connections.
            double machineProgressIncrement = DRAWING_CONNECTIONS_PROGRESS_INCR / (m_machineMap.Values.Count);

            // Step through each machine
            foreach (Machine machine in m_machineMap.Values)
            {
                // Machine centre relative to the ring centre at (r, r); every angle below is
                // measured around that centre.
                double x = machine.XCoordinate - m_circleRadius;
                double y = machine.YCoordinate - m_circleRadius;

                // Number of trunks to spread over this machine's span.
                int ci = machine.Connections.Count;

                double LeftTopAngle = 0;
                double RightTopAngle = 0;
                double RightBottomAngle = 0;
                double LeftBottomAngle = 0;

                // Angles from the centre to each corner of the machine box. Atan only returns
                // values in (−π/2, π/2), so each quadrant branch below shifts them by π or 2π to
                // make the span's ends comparable.
                RightBottomAngle = Math.Atan((y - MachineHeight) / (x + MachineWidth));
                RightTopAngle = Math.Atan((y + MachineHeight) / (x + MachineWidth));
                LeftTopAngle = Math.Atan((y + MachineHeight) / (x - MachineWidth));
                LeftBottomAngle = Math.Atan((y - MachineHeight) / (x - MachineWidth));

                double MaxSweepAngle = 0;
                double StartAngle = 0;
                
                // Find the quadrant.
                if (FirstQuad < Math.PI * 0.5)
                {
                    // First quadrant: the span runs from the lower bottom corner to the higher
                    // left corner, and it must be taken before the 2π lift. Example: machine at
                    // (6, 0) with half-extents 0.5 by 0.25 gives right corners ±0.0384 and left
                    // corners ±0.0454, so the sweep is 0.0908 and the start becomes 2π − 0.0454 ≈
                    // 6.238.
                    MaxSweepAngle = Math.Max(LeftTopAngle, LeftBottomAngle) - Math.Min(RightBottomAngle, LeftBottomAngle);
                    LeftBottomAngle = (LeftBottomAngle < 0) ? LeftBottomAngle + 2 * Math.PI : LeftBottomAngle;
                    RightBottomAngle = (RightBottomAngle < 0) ? RightBottomAngle + 2 * Math.PI : RightBottomAngle;
                    StartAngle = Math.Min(RightBottomAngle, LeftBottomAngle);    
                }
                else if (FirstQuad < Math.PI)
                {
                    // Second quadrant: negative angles move up by π, then bottom corners still
                    // below π/2 move up another π, so the span runs from the lower right-side
                    // angle to the higher bottom one.
                    RightBottomAngle = (RightBottomAngle < 0) ? RightBottomAngle + Math.PI : RightBottomAngle;
                    RightTopAngle = (RightTopAngle < 0) ? RightTopAngle + Math.PI : RightTopAngle;
                    LeftTopAngle = (LeftTopAngle < 0) ? LeftTopAngle + Math.PI : LeftTopAngle;
                    LeftBottomAngle = (LeftBottomAngle < 0) ? LeftBottomAngle + Math.PI : LeftBottomAngle;
                    RightBottomAngle = (RightBottomAngle < Math.PI * 0.5 && RightTopAngle > Math.PI * 0.5) ? RightBottomAngle + Math.PI : RightBottomAngle;
                    LeftBottomAngle = (LeftBottomAngle < Math.PI * 0.5) ? LeftBottomAngle + Math.PI : LeftBottomAngle;
                    MaxSweepAngle = Math.Max(LeftBottomAngle, RightBottomAngle) - Math.Min(RightTopAngle, RightBottomAngle);
                    StartAngle = Math.Min(RightTopAngle, RightBottomAngle);
                }
                else if (FirstQuad < Math.PI*1.5)
                {
                    // Third quadrant: all angles are moved into the π to 2π range before the span
                    // is taken from the top corners to the right corners.
                    LeftTopAngle = (LeftTopAngle < Math.PI * 0.5) ? LeftTopAngle + Math.PI : LeftTopAngle;
                    RightTopAngle = (RightTopAngle < Math.PI) ? RightTopAngle + Math.PI : RightTopAngle;
                    LeftBottomAngle += Math.PI;
                    RightBottomAngle += Math.PI;
                    MaxSweepAngle = Math.Max(RightBottomAngle, RightTopAngle) - Math.Min(LeftTopAngle, RightTopAngle);
                    StartAngle = Math.Min(LeftTopAngle, RightTopAngle);
                }
                else
                {
                    // Fourth quadrant: angles are lifted toward 2π. The shift given to the
                    // top-left corner depends on whether both top corners already lie in (0, π/2),
                    // which keeps the start and end on the same turn.
                    if (LeftTopAngle > 0 && LeftTopAngle < Math.PI * 0.5 && RightTopAngle > 0 && RightTopAngle < Math.PI * 0.5)
                        LeftTopAngle += 2 * Math.PI;
                    else if (LeftTopAngle > 0)
                        LeftTopAngle += Math.PI;
                    else
                        LeftTopAngle += 2 * Math.PI;
                    RightTopAngle += 2 * Math.PI;
                    LeftBottomAngle = (LeftBottomAngle < 0) ? LeftBottomAngle + 2 * Math.PI : LeftBottomAngle + Math.PI;
                    RightBottomAngle += 2 * Math.PI;
                    MaxSweepAngle = Math.Max(RightTopAngle, LeftTopAngle) - Math.Min(LeftTopAngle, LeftBottomAngle);
                    StartAngle = Math.Min(LeftTopAngle, LeftBottomAngle);
                }

                // Even spacing between trunk rays; e.g. 3 trunks over a sweep of 0.09 sit at
                // start, start + 0.045 and start + 0.09. A single trunk is aimed at the span's
                // middle instead, so this step is not applied before its glue point is worked out.
                double machineAngleIncrement = MaxSweepAngle / (ci - 1);
                double startAngleIncrement = (ci == 1) ? StartAngle + MaxSweepAngle / 2 : StartAngle;

                if (m_diagramDrawer.Cancelled)
                    return;

                // A machine without connections still consumes its share of progress.
                if (machine.Connections.Count == 0)
                {
                    ReportProgress(STATUS_MESSAGE, machineProgressIncrement);
                }
                else
                {
                    // Each trunk reports an equal part of its machine's share.
                    double connectionProgressIncrement = machineProgressIncrement / machine.Connections.Count;

                    foreach (TVTables.ConnectionRow connection in machine.Connections)
                    {
                        if (m_diagramDrawer.Cancelled)
                            return;

                        ReportProgress(STATUS_MESSAGE, connectionProgressIncrement);

                        Galdevia.ProVision.Visio.Shape connectionShape = null;

                        // Machines on the right half of the ring (angle below π/2 or above 3π/2)
                        // get the right-hand trunk master, and the left half gets the left-hand
                        // one. Both are dropped at the centre's height, half a trunk width to that
                        // side.
                        if (FirstQuad < Math.PI * 0.5 || FirstQuad > Math.PI * 1.5)
                        {
                            connectionShape = DrawCloudTrunkR(connection, m_circleRadius + TrunkWidth, m_circleRadius);
                        }
                        else
                        {
                            connectionShape = DrawCloudTrunkL(connection, m_circleRadius - TrunkWidth, m_circleRadius);
                        }
                        // gluePosX and gluePosY are fractions of the machine shape's width and
                        // height (0 = left or bottom, 1 = right or top), as passed to GlueToPos.
                        double gluePosX = 0;
                        double gluePosY = 0;

                        double deltaY = 0;
                        double deltaX = 0;

                        double hypY = 0;
                        double hypX = 0;

                        //Glue the Trunk to Machine Shape

                        if (FirstQuad < Math.PI * 0.5)
                        {
                            // deltaY is the x at which the trunk ray meets the bottom edge's line
                            // (y − half height), and deltaX is the y at which it meets the left
                            // edge's line (x − half width); hypY and hypX are their distances from
                            // the centre. The nearer crossing is the edge hit first. A left-edge
                            // hit gives X = 0 with Y as the clamped fraction up that edge; a
                            // bottom-edge hit gives Y = 0 with X as the clamped fraction along it.
                            deltaY = (y - MachineHeight) / Math.Tan(startAngleIncrement);
                            deltaX = (x - MachineWidth) * Math.Tan(startAngleIncrement);
                            hypY = Hyp(deltaY, y - MachineHeight);
                            hypX = Hyp(deltaX, x - MachineWidth);

                            (gluePosX) = ((deltaX <= y + MachineHeight) && (deltaX >= y - MachineHeight) && (hypX <= hypY)) ? 0
                                        : (deltaY >= x + MachineWidth) ? 1
                                        : (deltaY <= x - MachineWidth) ? 0
                                        : (deltaY - (x - MachineWidth)) / (2 * MachineWidth);

                            (gluePosY) = ((deltaY <= x + MachineWidth) && (deltaY >= x - MachineWidth) && (hypY <= hypX)) ? 0
                                        : (deltaX >= y + MachineHeight) ? 1
                                        : (deltaX <= y - MachineHeight) ? 0
                                        : (deltaX - (y - MachineHeight)) / (2 * MachineHeight);
                        }
                        else if (FirstQuad < Math.PI)
                        {
                            // Second quadrant uses the bottom edge and the right edge (x + half
                            // width), so a right-edge hit gives X = 1.
                            deltaY = (y - MachineHeight) / Math.Tan(startAngleIncrement);
                            deltaX = (x + MachineWidth) * Math.Tan(startAngleIncrement);
                            hypY = Hyp(deltaY, y - MachineHeight);
                            hypX = Hyp(deltaX, x + MachineWidth);

                            (gluePosX) = ((deltaX <= y + MachineHeight) && (deltaX >= y - MachineHeight) && (hypX <= hypY)) ? 1
                                        : (deltaY <= x - MachineWidth) ? 0
                                        : (deltaY >= x + MachineWidth) ? 1
                                        : (deltaY - (x - MachineWidth)) / (2 * MachineWidth);

                            (gluePosY) = ((deltaY >= x - MachineWidth) && (deltaY <= x + MachineWidth) && (hypY <= hypX)) ? 0
                                         : (deltaX >= y + MachineHeight) ? 1
                                         : (deltaX <= y - MachineHeight) ? 0
                                         : (deltaX - (y - MachineHeight)) / (2 * MachineHeight);

                        }
                        else if (FirstQuad < Math.PI * 1.5)
                        {
                            // Third quadrant uses the top edge (y + half height) and the right
                            // edge; hits give Y = 1 or X = 1.
                            deltaY = (y + MachineHeight) / Math.Tan(startAngleIncrement);
                            deltaX = (x + MachineWidth) * Math.Tan(startAngleIncrement);
                            hypY = Hyp(deltaY, y + MachineHeight);
                            hypX = Hyp(deltaX, x + MachineWidth);

                            (gluePosX) = ((deltaX <= y + MachineHeight) && (deltaX >= y - MachineHeight) && (hypX <= hypY)) ? 1
                                        : (deltaY <= x - MachineWidth) ? 0
                                        : (deltaY >= x + MachineWidth) ? 1
                                        : (deltaY - (x - MachineWidth)) / (2 * MachineWidth);

                            (gluePosY) = ((deltaY >= x - MachineWidth) && (deltaY <= x + MachineWidth) && (hypY <= hypX)) ? 1
                                        : (deltaX >= y + MachineHeight) ? 1
                                        : (deltaX <= y - MachineHeight) ? 0
                                        : (deltaX - (y - MachineHeight)) / (2 * MachineHeight);
                        }
                        else
                        {
                            // Fourth quadrant uses the top edge and the left edge; hits give Y = 1
                            // or X = 0.
                            deltaY = (y + MachineHeight) / Math.Tan(startAngleIncrement);
                            deltaX = (x - MachineWidth) * Math.Tan(startAngleIncrement);
                            hypY = Hyp(deltaY, y + MachineHeight);
                            hypX = Hyp(deltaX, x - MachineWidth);

                            (gluePosX) = ((deltaX <= y + MachineHeight) && (deltaX >= y - MachineHeight) && (hypX <= hypY)) ? 0
                                        : (deltaY >= x + MachineWidth) ? 1
                                        : (deltaY <= x - MachineWidth) ? 0
                                        : (deltaY - (x - MachineWidth)) / (2 * MachineWidth);

                            (gluePosY) = ((deltaY <= x + MachineWidth) && (deltaY >= x - MachineWidth) && (hypY <= hypX)) ? 1
                                        : (deltaX >= y + MachineHeight) ? 1
                                        : (deltaX <= y - MachineHeight) ? 0
                                        : (deltaX - (y - MachineHeight)) / (2 * MachineHeight);
                        }
                        // Right-hand trunks are glued to the machine by their end point, left-hand
                        // trunks by their begin point.
                        if ((FirstQuad < Math.PI * 0.5) || (FirstQuad > Math.PI * 1.5))
                        {
                            connectionShape.EndX.GlueToPos(machine.Shape, gluePosX, gluePosY);
                        }
                        else
                        {
                            connectionShape.BeginX.GlueToPos(machine.Shape, gluePosX, gluePosY);
                        }
                        // The next trunk's ray moves one step along the span.
                        startAngleIncrement += machineAngleIncrement;
                    }
                    // Moves to the next machine's polar angle, using the same step
                    // DrawMachineCircle used.
                    FirstQuad += m_angleIncrement;
                }
            }

            // The IP cloud is dropped at the ring centre after all trunks are drawn.
            DrawIPCloud(m_circleRadius, m_circleRadius);
        }

        /// <summary>
        /// Places every machine on the ring centred at (r, r) with radius r, storing each one's
        /// coordinates and shape for DrawConnections, then reports the 20 share unless cancelled.
        /// </summary>
        protected override void DrawMachines()
        {
            DrawMachineCircle(m_machineMap.Values, m_circleRadius, m_circleRadius, m_angleIncrement);

            if (m_diagramDrawer.Cancelled)
                return;

            ReportProgress(STATUS_MESSAGE, DRAWING_MACHINES_PROGRESS_INCR);
        }
        
        /// <summary>
        /// Frames the finished drawing with eight panels: left, right and bottom panels at the
        /// midpoints of their sides, the titled top panel, and four corner pieces. It runs last in
        /// OnDraw, so the bounding box already covers the machines, trunks and cloud.
        /// </summary>
        protected override void DrawPanels()
        {
            if (!m_diagramDrawer.Cancelled)
            {
                //STEP 7 - Draw the panels.  Have to do it after the connection master pages have been loaded so stylesheets work for legend
                double lPosX = 0;
                double lPosY = 0;
                double lWidth = 0;
                double lHeight = 0;

                // The extents come back as left, bottom, right and top, so lWidth and lHeight hold
                // the right and top edges, not sizes.
                mPage.BoundingBox(Galdevia.ProVision.Visio.VisBoundingBoxArgs.visBBoxExtents, out lPosX, out lPosY, out lWidth, out lHeight);

                lPosX -= 0.5; //Extend the start by 0.5" so panels are clear of the bounding box.
                lPosY -= 0.5;
                lWidth += 0.5;
                lHeight += 0.5;

                Galdevia.ProVision.Visio.Master leftPanelMaster = GetMaster("Left Panel");
                Galdevia.ProVision.Visio.Master rightPanelMaster = GetMaster("Right Panel");
                Galdevia.ProVision.Visio.Master bottomPanelMaster = GetMaster("Bottom Panel");
                Galdevia.ProVision.Visio.Master topPanelMaster = GetMaster("Top Panel");
                Galdevia.ProVision.Visio.Master bottomLeftPanelMaster = GetMaster("Bottom Left Panel");
                Galdevia.ProVision.Visio.Master bottomRightPanelMaster = GetMaster("Bottom Right Panel");
                Galdevia.ProVision.Visio.Master topLeftPanelMaster = GetMaster("Top Left Panel");
                Galdevia.ProVision.Visio.Master topRightPanelMaster = GetMaster("Top Right Panel");

                // Panel sizes come from each master's first sub-shape; for the corner panels only
                // the widths are needed.
                double leftPanelWidth = leftPanelMaster.Shapes[1].Width;
                double bottomPanelWidth = bottomPanelMaster.Shapes[1].Width;
                double rightPanelWidth = rightPanelMaster.Shapes[1].Width;
                double topPanelWidth = topPanelMaster.Shapes[1].Width;
                double bottomLeftPanelWidth = bottomLeftPanelMaster.Shapes[1].Width;
                double bottomRightPanelWidth = bottomRightPanelMaster.Shapes[1].Width;
                double topLeftPanelWidth = topLeftPanelMaster.Shapes[1].Width;
                double topRightPanelWidth = topRightPanelMaster.Shapes[1].Width;
                double leftPanelHeight = leftPanelMaster.Shapes[1].Height;
                double bottomPanelHeight = bottomPanelMaster.Shapes[1].Height;
                double rightPanelHeight = rightPanelMaster.Shapes[1].Height;
                double topPanelHeight = topPanelMaster.Shapes[1].Height;

                // Following is over-kill - the bounding box should include the panels, but just to be sure that panels are drawn
                // in correct position we'll sort this out manually rather than rely on the bounding box width & height
                lHeight = Math.Max(lHeight, Math.Max(leftPanelHeight, rightPanelHeight) + lPosY);
                lWidth = Math.Max(lWidth, Math.Max(bottomPanelWidth, topPanelWidth) + lPosX);

                // Centre across the full framed width, from the left panel's outer edge to the
                // right panel's outer edge. Example: left −0.5, right 12.5, left panel 2, right
                // panel 3 → the frame spans −2.5 to 15.5 and centreX = (12.5 − 0.5 + 3 − 2)/2 =
                // 6.5.
                double centreX = (lWidth + lPosX + rightPanelWidth - leftPanelWidth) / 2;
                // Vertical midpoint between the bottom and top edges; the side panels are centred
                // on it.
                double centreY = (lHeight + lPosY) / 2;

                // Sequential index handed to each panel, from 0 for the left panel to 7 for the
                // top-right one.
                int panelCount = 0;

                // Side panels sit just outside the left and right edges, centred on their own
                // width.
                DrawPanel(leftPanelMaster, lPosX - leftPanelWidth / 2, centreY, panelCount);
                panelCount++;

                DrawPanel(rightPanelMaster, lWidth + rightPanelWidth / 2, centreY, panelCount);
                panelCount++;

                DrawPanel(bottomPanelMaster, centreX, lPosY - bottomPanelHeight / 2, panelCount);
                panelCount++;

                // The top panel is dropped directly so its second sub-shape can be given the page
                // name; it still receives index 3 like the other panels.
                Galdevia.ProVision.Visio.Shape titlePanel = mPage.Drop(topPanelMaster, centreX, lHeight + topPanelHeight / 2);
                DisplayPanelData(titlePanel, panelCount);
                titlePanel.Shapes[2].Text = PageName;
                panelCount++;

                // Corner panels are centred on the bottom or top edge and shifted so their outer
                // side lines up with the side panel's outer side: x = left − side width + corner
                // width/2.
                DrawPanel(bottomLeftPanelMaster, lPosX - (leftPanelWidth - bottomLeftPanelWidth / 2), lPosY, panelCount);
                panelCount++;

                DrawPanel(bottomRightPanelMaster, lWidth + (rightPanelWidth - bottomRightPanelWidth / 2), lPosY, panelCount);
                panelCount++;

                DrawPanel(topLeftPanelMaster, lPosX - (leftPanelWidth - topLeftPanelWidth / 2), lHeight, panelCount);
                panelCount++;

                DrawPanel(topRightPanelMaster, lWidth + (rightPanelWidth - topRightPanelWidth / 2), lHeight, panelCount);
            }
        }

        #region Utility Methods

        /// <summary>
        /// Keeps a connection only when its B-side switch is none of the four bracketed placeholder
        /// names and its type is allowed on this page; the constructor uses this to decide which
        /// rows join a machine.
        /// </summary>
        bool DoesDiagramDrawConnection(TVTables.ConnectionRow candidateConnectionRow)
        {
            return
                candidateConnectionRow.TGB_SwitchName != "<unmatched>" &&
                candidateConnectionRow.TGB_SwitchName != "<pstn>" &&
                candidateConnectionRow.TGB_SwitchName != "<adjunct>" &&
                candidateConnectionRow.TGB_SwitchName != "<ignore>" &&
                IsSupportedTrunkType(candidateConnectionRow);
        }
        #endregion
    }

}
