/*
 * Draws every known node and every unknown IP on one page, grouped by address prefix, with each
 * group inside a labelled box. Rows of the Nodes table and UnknownIpList are merged into one
 * dictionary. They are split by the text up to and including the last '.', and each group is laid
 * out in columns of five shapes. After a group, DrawLocationBox outlines it and
 * SetNextLocationCoordinates moves the shared currX and currY fields to the next box slot,
 * wrapping to a lower row once X passes 12. ASM and CM shapes open their own ASM_ or CM_ page on
 * double-click.
 */
using Galdevia.ProVision.Visio;
using System;
using System.Collections.Generic;
using System.Linq;
using static Galdevia.ProVision.AVT.Data.AVTDataTables;

namespace Galdevia.ProVision.AVT.Data.AVTDiagramPages
{
    internal class SubNetworkDiagramPage : BaseAVTDiagramPage<SubNetworkDiagramPage>
    {
        #region Constructors

        protected SubNetworkDiagramPage(AVTDiagramDrawer diagramDrawer) : base(diagramDrawer)
        {
            sipEntitiesCount = 0;
        }

        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// The page name ends with the configured customer name.
        /// </summary>
        protected override string PageName => SUB_NET_PAGE_NAME + AVTConfig.Instance.CustomerName;
        #endregion Public Properties

        #region Public Methods

        protected override void DrawPageItems()
        {
            double boxStartX = currX, boxStartY = currY;
            // 999 is a sentinel above any drawn Y, so the first Math.Min replaces it.
            BoxMinY = 999;

            // Column width and row step come from the ASM master, whichever master a node actually
            // uses.
            double wid = GetMaster(MASTER_ASM).PageWidth;
            double height = GetMaster(MASTER_ASM).PageHeight;
            Dictionary<string, NodesRow> nodeList = new Dictionary<string, NodesRow>();

            foreach (NodesRow node in m_diagramDrawer.AVTDataset.AVTables.Nodes.Rows)
            {
                // Keys are IP addresses; Dictionary.Add throws ArgumentException if an unknown IP
                // repeats a Nodes row or another unknown IP.
                nodeList.Add(node.IPAddress, node);
            }
            foreach (string ip in m_diagramDrawer.UnknownIpList)
            {
                nodeList.Add(ip, null);
            }
            startY = currY;
            subNetworkList = new List<string>();
            for (int iCount = 0; iCount < nodeList.Count; iCount++)
            {
                KeyValuePair<string, NodesRow> val = nodeList.ElementAt(iCount);
                string key = val.Key;
                string subNwAddress;
                // The prefix keeps the trailing dot, so a key a.b.c.d gives a.b.c. and StartsWith
                // below cannot also catch keys whose third part only begins with c. A key with no
                // '.' gives an empty prefix, which StartsWith matches for every key.
                if (!subNetworkList.Contains(key.Substring(startIndex: 0, length: (key.LastIndexOf(".")) + 1)))
                {
                    subNwAddress = key.Substring(startIndex: 0, length: (key.LastIndexOf(".")) + 1);
                    subNetworkList.Add(subNwAddress);
                    // Each group is built once, at the first key with a new prefix, from all keys
                    // sharing that prefix.
                    Dictionary<string, NodesRow> nodesList = nodeList.Where(X => X.Key.StartsWith(subNwAddress)).ToDictionary(Y => Y.Key, Y => Y.Value);
                    {
                        // The box's top-left corner is the cursor before the group's first shape.
                        boxStartX = currX;
                        boxStartY = currY;
                        startY = currY;
                        sipEntitiesCount = 0;
                        bool isDrawing = false;
                        foreach (KeyValuePair<string, NodesRow> val1 in nodesList)
                        {
                            bool bMissingNode = false;
                            // Cleared for each node, so after the loop it shows whether the
                            // group's last node was dropped.
                            isDrawing = false;
                            // Each fifth shape starts a new column one width plus OBJECT_SPACING
                            // to the right, back at startY; the first shape moves X by only half a
                            // width, so its centre sits inside the box.
                            if (sipEntitiesCount == 0)
                            {
                                currX = currX + (wid / 2);
                                currY = startY;
                            }
                            else if ((sipEntitiesCount % 5) == 0)
                            {
                                currX = currX + wid + OBJECT_SPACING;
                                currY = startY;
                            }
                            sipEntitiesCount++;
                            NodesRow node = m_diagramDrawer.AVTDataset.AVTables.Nodes.FindByIPAddress(val1.Key);
                            // Unknown IPs have a null value and no Nodes row, so they get the
                            // missing-entity master.
                            if (node == null)//Does not exist
                            {
                                bMissingNode = true;
                            }
                            Master entity = null;
                            Shape entityNode;
                            string packDiagramFilePath = string.Empty;

                            if (bMissingNode)
                            {
                                entity = GetMaster(MASTER_MISSING_ENTITY);
                            }
                            else
                            {
                                // Only ASM and CM nodes get a target page name; SMGR and other
                                // products get none.
                                if (node.Product == PRODUCT_ASM || node.Product == PRODUCT_ASM1)
                                {
                                    entity = GetMaster(MASTER_ASM);
                                    packDiagramFilePath = "ASM_" + node.IPAddress;
                                }
                                else if (node.Product == PRODUCT_CM)
                                {
                                    entity = GetMaster(MASTER_CM);
                                    packDiagramFilePath = "CM_" + node.IPAddress;
                                }
                                else if (node.Product == PRODUCT_SMGR)
                                {
                                    entity = GetMaster(MASTER_SMGR);
                                }
                                else
                                {
                                    entity = GetMaster(MASTER_ENTITY);
                                }
                            }
                            if (entity != null)
                            {
                                entityNode = mPage.Drop(entity, currX, currY);
                                // Each shape moves the cursor down by the ASM master height plus
                                // 0.6; with height 1, the fifth shape in a column sits 6.4 below
                                // startY.
                                currY -= height;
                                currY -= 0.6;
                                Shapes shapes = entityNode.Shapes;
                                Shape shape = shapes[2];
                                if (shape != null)
                                {
                                    shape.Text = node == null ? "Unknown" : GetShortName(node.Product);
                                }
                                shape = shapes[3];
                                if (shape != null)
                                {
                                    shape.Text = node == null ? "" : node.HostName;
                                }
                                shape = shapes[4];
                                if (shape != null)
                                {
                                    if (bMissingNode)
                                    {
                                        shape.Text = LABEL_IP + val1.Key;
                                    }
                                    else if (node.Product == PRODUCT_ASM || node.Product == PRODUCT_ASM1)
                                    {
                                        // An ASM node without a SessionManager row shows an
                                        // empty SM 100 address.
                                        SessionManagerRow asmRow = m_diagramDrawer.AVTDataset.AVTables.SessionManager.FindByIPAddress(node.IPAddress);
                                        shape.Text = LABEL_RELEASE + node.Version + "\n"
                                                        + "Platform: " + node.Hardware + "\n"
                                                        + "Mgmt IP Address: " + node.IPAddress + "\n"
                                                        + "SM 100 IP Address: " + asmRow?.SM100IpAddr + "\n"
                                                        + "Seid: " + node.SEID;
                                    }
                                    else if (node.Product == PRODUCT_CM)
                                    {
                                        shape.Text = LABEL_RELEASE + node.Version + "\n"
                                                        + "Platform: " + node.Hardware + "\n"
                                                        + "Mgmt IP Address: " + node.IPAddress + "\n"
                                                        + "Seid: " + node.SEID;
                                    }
                                    else if (node.Product == PRODUCT_SMGR)
                                    {
                                        // SMGR text adds ProductID as its configuration line.
                                        shape.Text = LABEL_RELEASE + node.Version + "\n"
                                                         + "Platform: " + node.Hardware + "\n"
                                                         + "IP:" + node.IPAddress + "\n"
                                                         + "Configuration: " + node.ProductID + "\n"
                                                         + "Seid: " + node.SEID;
                                    }
                                    else
                                    {
                                        shape.Text = LABEL_RELEASE + node.Version + "\n"
                                                        + "Platform: " + node.Hardware + "\n"
                                                        + "IP:" + node.IPAddress + "\n"
                                                        + "Seid: " + node.SEID;
                                    }
                                }
                                // Nodes with a target page open it on double-click and show a
                                // quoted screen tip.
                                if (!string.IsNullOrEmpty(packDiagramFilePath))
                                {
                                    entityNode.GotoPageOnDblClick(packDiagramFilePath);
                                    string screenTip = "Double click here to see " + packDiagramFilePath + " specific view diagram.";
                                    entityNode.ScreenTip = "\"" + screenTip + "\"";
                                }
                                // Tracks the lowest cursor Y, one step below the last shape's
                                // centre, which becomes the box bottom.
                                BoxMinY = Math.Min(currY, BoxMinY);
                                isDrawing = true;
                            }
                        }
                        if (isDrawing)
                        {
                            // Moves X from the last column's centre to its right edge before the
                            // box is drawn.
                            currX = currX + (wid / 2);
                            DrawLocationBox(subNwAddress, boxStartX, boxStartY, currX, BoxMinY);
                            // currX and BoxMinY are passed by ref, but SetNextLocationCoordinates
                            // also writes the currX and currY fields directly.
                            SetNextLocationCoordinates(boxStartX, boxStartY, ref currX, ref currY, ref BoxMinY);
                            isDrawing = false;
                        }
                    }
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// X for the next box becomes the largest of the box end, BoxMaxX and boxStartX + 1.5.
        /// </summary>
        private void SetNextLocationCoordinates(double boxStartX, double boxStartY, ref double currentX, ref double currentY, ref double RowMinY)
        {
            double wid = GetMaster(MASTER_ASM).PageWidth;
            double height = GetMaster(MASTER_ASM).PageHeight;
            currX = Math.Max(BoxMaxX, currentX);
            currX = Math.Max(currX, boxStartX + 1.5);
            // Past X = 12 the cursor wraps to X = -4 on a new row below the lowest box so far:
            // with ASM height 1 and BoxMinY = -5, currY becomes -5 - 3.5 = -8.5.
            if (currX > 12)
            {
                currX = -4;
                currY = Math.Min(currY, BoxMinY);
                currY -= height / 2 + 0.5 + 0.5 + 2;
            }
            else
            {
                // Otherwise the next box starts 1.5 further right, at the same top as the box just
                // drawn.
                RowMinY = Math.Min(RowMinY, currY);
                currX += 1.5;
                currY = boxStartY;
            }
        }

        /// <summary>
        /// Pads the box 0.5 on each side and 2 above the first shape row; the bottom edge is
        /// BoxMinY with no padding.
        /// </summary>
        private void DrawLocationBox(string subNwAddress, double boxStartX, double boxStartY, double boxEndX, double boxEndY)
        {
            boxStartX -= 0.5;
            boxStartY += 2;
            boxEndX += 0.5;
            DrawGroupLabel(subNwAddress, boxStartX, boxEndX, boxStartY);
            Shape visioBoundries = mPage.DrawRectagle(boxStartX, boxStartY, boxEndX, boxEndY);
            // Sent to back so the rectangle lies behind the shapes already dropped inside it.
            visioBoundries.SendToBack();
        }

        private void DrawGroupLabel(string SubNwAddress, double boxStartX, double boxEndX, double boxStartY)
        {
            Master lblMaster = GetMaster("SubNw_Label");
            // The label is centred between the padded edges and 0.7 below the padded top, which is
            // 1.3 above the group's first shape row.
            double midX = boxStartX + ((boxEndX - boxStartX) / 2);
            double Y = boxStartY - 0.7;
            Shape locationLbl = mPage.Drop(lblMaster, midX, Y);
            // An empty prefix leaves the label without text; otherwise the text is the prefix plus
            // "*", as in a.b.c.*.
            if (SubNwAddress != string.Empty)
            {
                locationLbl.Text = SubNwAddress + "*";
            }
        }

        #endregion Private Methods

        #region Private Fields

        /// <summary>
        /// Horizontal gap between columns within a box.
        /// </summary>
        private const double OBJECT_SPACING = 0.3;
        private const double BOX_SIDE_SPACING = 0.5;
        private const double BOX_TOP_SPACING = 2;
        private const double BOX_BOTTOM_SPACING = 0.5;
        private const double PAGE_CENTERX = 7;
        private const double LOCATION_TOPY = 5;
        /// <summary>
        /// Left margin of each row; SetNextLocationCoordinates returns X to the same -4 on wrap.
        /// </summary>
        private double currX = -4;
        private double currY;
        /// <summary>
        /// Top Y of the current group's columns.
        /// </summary>
        private double startY = 999;
        /// <summary>
        /// Lower bound on the next box's X in SetNextLocationCoordinates.
        /// </summary>
        private double BoxMaxX = -4;
        private double BoxMinY = 999;
        /// <summary>
        /// Shapes placed in the current group; reset per group and used for the five-per-column
        /// rule.
        /// </summary>
        private int sipEntitiesCount;
        /// <summary>
        /// Prefixes already drawn, rebuilt on each DrawPageItems call.
        /// </summary>
        private List<string> subNetworkList;

        #endregion Private Fields
    }
}
