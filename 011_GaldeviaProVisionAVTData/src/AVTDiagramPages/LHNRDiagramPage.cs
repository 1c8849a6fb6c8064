/*
 * Builds a Visio page for the root node that shows the LHNR entries whose parent is the root, the
 * SIP entities each one redirects to, and links between them. DrawPageItems collects the root's
 * LHNR FQDNs. ListAllSipEntities sorts each FQDN into lhnrGroups and smToLhnrLinks, or into
 * smToSmLinks when the FQDN is an IP literal. DrawSipEntities drops a lower row of entity shapes
 * per group and an upper row of LHNR shapes, then DrawLHNRtoEntityLinks joins each entity to its
 * group's LHNR. Results live in instance dictionaries and counters, so these steps must run in
 * that order.
 */
using Galdevia.ProVision.Visio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using static Galdevia.ProVision.AVT.Data.AVTDataTables;

namespace Galdevia.ProVision.AVT.Data.AVTDiagramPages
{
    internal class LHNRDiagramPage : BaseAVTDiagramPage<LHNRDiagramPage>
    {
        Dictionary<string, List<Shape>> shapeMap = new Dictionary<string, List<Shape>>();
        /// <summary>
        /// Maps the system manager index from smToLhnrLinks, as text, to the LHNR shapes placed for
        /// it; filled at the end of DrawSipEntities.
        /// </summary>
        Dictionary<string, List<Shape>> lhnrShapeMap = new Dictionary<string, List<Shape>>();
        /// <summary>
        /// Maps an LHNR FQDN to the entity shapes drawn for its group, in drop order; a group
        /// enters only when at least one shape was placed, and DrawLHNRtoEntityLinks reads it to
        /// draw the links.
        /// </summary>
        Dictionary<string, List<Shape>> entitylvl2ShapeMap = new Dictionary<string, List<Shape>>();
        /// <summary>
        /// Baseline Y for DrawSipEntities: the entity row is centred 0.3 plus half a node height
        /// below it, and the LHNR row sits 3 plus a node height higher.
        /// </summary>
        private double maxHeight;
        /// <summary>
        /// Height of the entity master, read in DrawPageItems before any drawing and used to offset
        /// the entity row.
        /// </summary>
        private double nHeight;
        /// <summary>
        /// Known SIP entities and deselected ones by IP, which SortByType consults to keep or drop
        /// product IPs.
        /// </summary>
        private Dictionary<string, AVTDataTables.NodesRow> sipEntities = new Dictionary<string, NodesRow>();
        private Dictionary<string, string> deSelectedSipEntities = new Dictionary<string, string>();
        /// <summary>
        /// Maps each LHNR FQDN to the IPs returned for it by FindRedirectingIPs; the value is null
        /// when nothing was returned, and DrawSipEntities then draws no entities for that FQDN.
        /// </summary>
        private Dictionary<string, List<string>> lhnrGroups = new Dictionary<string, List<string>>();
        /// <summary>
        /// Maps a system manager's index in smIndex to its LHNR FQDNs without duplicates;
        /// DrawSipEntities draws one LHNR shape per distinct FQDN found here.
        /// </summary>
        private Dictionary<int, List<string>> smToLhnrLinks = new Dictionary<int, List<string>>();
        /// <summary>
        /// Read by SortByType, which filters each index's IP list.
        /// </summary>
        private Dictionary<int, List<string>> smToProdLinks = new Dictionary<int, List<string>>();
        /// <summary>
        /// Collects, per system manager index, the IP-literal LHNR entries that resolve to a key of
        /// smIndex.
        /// </summary>
        private Dictionary<int, List<string>> smToSmLinks = new Dictionary<int, List<string>>();
        /// <summary>
        /// When an LHNR has no drawn entity group, the first IP listed here decides whether its
        /// product label reads ASM or CM.
        /// </summary>
        private Dictionary<string, List<string>> lhnrToAsm = new Dictionary<string, List<string>>();
        /// <summary>
        /// Counts distinct IPs kept by SortByType; added to the group count to size the centred
        /// LHNR row.
        /// </summary>
        private int totalEntitieslvl1;
        /// <summary>
        /// Counts FQDNs added to smToLhnrLinks.
        /// </summary>
        private int totalLhnr;
        /// <summary>
        /// Counts IPs appended to lhnrGroups, one per FindRedirectingIPs result.
        /// </summary>
        private int totalEntitieslvl2;

        protected LHNRDiagramPage(AVTDiagramDrawer diagramDrawer) : base(diagramDrawer) { }

        /// <summary>
        /// Named after the root node's IP, so each root gets its own LHNR page.
        /// </summary>
        protected override string PageName => "LHNR_" + m_diagramDrawer.RootNode.IPAddress;

        protected override void DrawPageItems()
        {
            nHeight = GetMaster(MASTER_ENTITY).PageHeight;
            List<NodesRow> redirectingEntities = new List<NodesRow>();
            List<LHNRRow> priSecLinks = new List<LHNRRow>();
            Dictionary<string, int> topIndex = new Dictionary<string, int>();
            Dictionary<string, int> lhnrIndex = new Dictionary<string, int>();
            int topNodeCount = 0;

            redirectingEntities.Add(m_diagramDrawer.RootNode);
            // Only the root is seeded into topIndex, so only LHNR rows whose ParentNodeIP equals
            // the root's IP are kept below.
            topIndex.Add(m_diagramDrawer.RootNode.IPAddress, 0);

            foreach (LHNRRow lhnr in m_diagramDrawer.AVTDataset.AVTables.LHNR.Rows)
            {
                // A repeated FQDN keeps its first index and its first row in priSecLinks; indexes
                // run 0, 1, 2 in table order.
                if (topIndex.ContainsKey(lhnr.ParentNodeIP) && !lhnrIndex.ContainsKey(lhnr.FQDN))
                {
                    lhnrIndex.Add(lhnr.FQDN, topNodeCount);
                    topNodeCount++;
                    priSecLinks.Add(lhnr);
                }
            }
            // Must run before SortByType and drawing, since it fills lhnrGroups, smToLhnrLinks and
            // the counters they read.
            ListAllSipEntities(topIndex, lhnrIndex);
            // SortByType also adds to totalEntitieslvl1, which DrawSipEntities uses to centre the
            // LHNR row.
            Dictionary<int, List<string>> finalList = SortByType();

            DrawSipEntities(finalList, priSecLinks);
        }

        protected void DrawSipEntities(Dictionary<int, List<string>> finalList, List<AVTDataTables.LHNRRow> lhnrs)
        {
            // Every slot in both rows is one entity master width plus 0.3 wide.
            double currNodeWi = GetMaster(MASTER_ENTITY).PageWidth;
            double currY = 0;
            double maxX = 0;
            double currX = 0;
            double lhnrCurrX = 0;
            double lhnrCurrY = 0;

            currY = maxHeight;
            double currNodeHg = nHeight;

            Dictionary<string, List<string>>.Enumerator enumLhnr = lhnrGroups.GetEnumerator();
            // X starts at the centre of the first slot, half a node width right of zero.
            lhnrCurrX += currX + currNodeWi / 2;
            Dictionary<string, Shape> lhnrNodeShapesIPs = new Dictionary<string, Shape>();
            while (enumLhnr.MoveNext())
            {
                var keyValuePair = enumLhnr.Current;
                var value = keyValuePair.Value;
                // All entity shapes share one row and X keeps advancing across groups, so groups
                // sit side by side.
                lhnrCurrY = currY - 0.3 - currNodeHg / 2;
                List<Shape> currentSpecificLhnrShape = new List<Shape>();

                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        #region Initializing With the assets
                        // An IP found in several groups is dropped once; later groups reuse its
                        // shape without advancing X.
                        if (lhnrNodeShapesIPs.ContainsKey(value[i]))
                        {
                            currentSpecificLhnrShape.Add(lhnrNodeShapesIPs[value[i]]);
                        }
                        else
                        {
                            m_diagramDrawer.AVTDataset.ReportProgress(85, "Drawing SipEntity:{0}", value[i]);
                            AVTDataTables.NodesRow node = m_diagramDrawer.AVTDataset.AVTables.Nodes.FindByIPAddress(value[i]);
                            Master entity = null;
                            if (node != null)
                            {
                                entity = GetMaster(MASTER_ENTITY);
                            }
                            else
                            {
                                // With ShowKnownNodesOnly set, an IP missing from Nodes is skipped
                                // and leaves no gap in the row.
                                if (AVTConfig.Instance.ShowKnownNodesOnly) continue;
                                entity = GetMaster(MASTER_MISSING_ENTITY);
                            }
                            if (entity != null)
                            {
                                // maxX tracks the centre of the rightmost dropped shape.
                                if (lhnrCurrX > maxX)
                                {
                                    maxX = lhnrCurrX;
                                }
                                Shape entityNode = mPage.Drop(entity, lhnrCurrX, lhnrCurrY);
                                Shapes shapes = entityNode.Shapes;
                                // Sub-shapes 2, 3 and 4 of the entity master hold the product
                                // short name, the host name and the detail text.
                                Shape shape = shapes[2];
                                if (shape != null)
                                {
                                    shape.Text = node == null ? "Unknown" : GetShortName(node.Product);
                                }
                                shape = shapes[3];
                                if (shape != null)
                                {
                                    shape.Text = (node == null) ? "" : node.HostName;
                                }
                                shape = shapes[4];
                                if (shape != null)
                                {
                                    // An unknown IP shows only its address.
                                    shape.Text = node != null ?
                                       LABEL_IP + node.IPAddress + "\n" +
                                       "Release:" + node.Version + "\n" +
                                       "Platform: " + node.Hardware + "\n" +
                                       "Seid: " + node.SEID : LABEL_IP + value[i];

                                }
                                currentSpecificLhnrShape.Add(entityNode);

                                if (!lhnrNodeShapesIPs.ContainsKey(value[i]))
                                {
                                    lhnrNodeShapesIPs.Add(value[i], entityNode);
                                }

                                lhnrCurrX = lhnrCurrX + currNodeWi + 0.3;
                            }
                        }
                        #endregion

                    }

                    // Groups whose value is null, or whose IPs were all skipped, get no entry, so
                    // DrawLHNRtoEntityLinks draws nothing for them.
                    if (currentSpecificLhnrShape != null && currentSpecificLhnrShape.Count() > 0)
                    {
                        entitylvl2ShapeMap.Add(keyValuePair.Key, currentSpecificLhnrShape);
                    }

                }
            }
            // Turns the rightmost centre into the right edge plus a 0.6 margin.
            maxX = maxX + currNodeWi / 2 + 0.6;

            var temp = lhnrGroups.Count() + totalEntitieslvl1;
            // Centres temp slots on the entity row's midpoint: with width 1 and entity centres at
            // 0.5 and 1.8, maxX becomes 2.9, the midpoint is 1.15, and for temp = 2 the row starts
            // at 0.15, so the first LHNR centre is 0.65.
            double lhnrStartX = ((maxX - 0.6) / 2) - ((temp * currNodeWi) / 2);
            var heightOfLHNR = GetMaster(MASTER_ENTITY).PageHeight;
            lhnrCurrY = currY + 2.0 + heightOfLHNR / 2;
            // Raises the baseline by 3 plus a node height, so LHNR centres land 2.7 plus half a
            // height above the old baseline, while entity centres sit 0.3 plus half a height below
            // it.
            currY = currY + 3.0 + heightOfLHNR;
            Dictionary<string, Shape> redirectedNodeShapes = new Dictionary<string, Shape>();
            Dictionary<int, List<string>>.Enumerator enum1 = smToLhnrLinks.GetEnumerator();
            lhnrCurrX = lhnrStartX + currNodeWi / 2;

            while (enum1.MoveNext())
            {
                List<Shape> currentSpecificLhnrShape = new List<Shape>();
                var keyValPair = enum1.Current;
                var val = keyValPair.Value;
                lhnrCurrY = currY - 0.3 - heightOfLHNR / 2;
                for (int i = 0; i < val.Count; i++)
                {
                    m_diagramDrawer.AVTDataset.ReportProgress(85, "Drawing LHNR:{0}", val[i]);

                    Shape lhnr = null;
                    // An FQDN listed under several system manager indexes is dropped once and then
                    // reused.
                    if (redirectedNodeShapes.ContainsKey(val[i]))
                    {
                        lhnr = redirectedNodeShapes[val[i]];
                    }
                    else
                    {
                        if (lhnrCurrX > maxX)
                        {
                            maxX = lhnrCurrX;
                        }
                        Master lhnrMaster;
                        // LHNRExists picks the master; unknown LHNRs are skipped under
                        // ShowKnownNodesOnly, as unknown entities are.
                        bool isKnownLHNR = m_diagramDrawer.AVTDataset.LHNRExists(val[i]);
                        if (isKnownLHNR)
                            lhnrMaster = GetMaster(MASTER_LHNR);
                        else
                        {
                            if (AVTConfig.Instance.ShowKnownNodesOnly) continue;
                            lhnrMaster = GetMaster(MASTER_MISSING_LHNR);
                        }

                        lhnr = mPage.Drop(lhnrMaster, lhnrCurrX, lhnrCurrY);
                        Shapes shapes1 = lhnr.Shapes;

                        // A known LHNR copies the product label of the first entity in its group.
                        // Without a group it falls back to lhnrToAsm: PRODUCT_ASM if the first IP
                        // is a SessionManager row, "CM" if it is a CommunicationManager row, and
                        // otherwise the text stays unchanged.
                        var product = shapes1[3];
                        if (isKnownLHNR)
                        {
                            var val1 = entitylvl2ShapeMap.ContainsKey(val[i]) ? entitylvl2ShapeMap[val[i]][0] : null;
                            if (val1 != null)
                            {
                                if (product != null)
                                {
                                    product.Text = val1.Shapes[2] == null ? "" : val1.Shapes[2].Text;
                                }
                            }
                            else
                            {
                                if (lhnrToAsm.ContainsKey(val[i]) && product != null)
                                {
                                    if (m_diagramDrawer.AVTDataset.AVTables.SessionManager.FindByIPAddress(lhnrToAsm[val[i]][0]) != null)
                                    {
                                        product.Text = PRODUCT_ASM;
                                    }
                                    else if (m_diagramDrawer.AVTDataset.AVTables.CommunicationManager.FindByIPAddress(lhnrToAsm[val[i]][0]) != null)
                                    {
                                        product.Text = "CM";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Unknown LHNRs label sub-shape 2 instead of sub-shape 3.
                            product = shapes1[2];
                            if (product != null)
                            {
                                product.Text = "LHNR";
                            }
                        }
                        product = shapes1[4];
                        if (product != null)
                        {
                            product.Text = "FQDN : " + val[i];
                        }

                        if (!redirectedNodeShapes.ContainsKey(val[i]))
                        {
                            redirectedNodeShapes.Add(val[i], lhnr);
                        }
                        lhnrCurrX = lhnrCurrX + currNodeWi + 0.3;
                    }
                    // lhnr is null here only when the FQDN was skipped, so skipped FQDNs leave no
                    // entry in the list.
                    if (lhnr != null)
                    {
                        currentSpecificLhnrShape.Add(lhnr);
                    }

                }
                // Keyed by the index as text; each index appears once in smToLhnrLinks, so Add
                // meets no duplicate key.
                lhnrShapeMap.Add("" + keyValPair.Key, currentSpecificLhnrShape);
            }
            // Runs after both rows exist, since links need the LHNR shapes keyed by FQDN and the
            // groups in entitylvl2ShapeMap.
            DrawLHNRtoEntityLinks(redirectedNodeShapes, lhnrs);
            m_diagramDrawer.AVTDataset.ReportProgress(100, "Completed drawing the data");
        }

        protected void DrawLHNRtoEntityLinks(Dictionary<string, Shape> lhnrNodeShapes, List<AVTDataTables.LHNRRow> lhnrs)
        {
            var count = 1;

            // Returns before drawing any link when no LHNR shape was dropped.
            if (lhnrNodeShapes == null || lhnrNodeShapes.Count < 1) return;

            Dictionary<string, List<Shape>>.Enumerator enum8 = entitylvl2ShapeMap.GetEnumerator();
            while (enum8.MoveNext())
            {
                m_diagramDrawer.AVTDataset.ReportProgress(85, "Drawing the links");
                var lhnrEntityX = enum8.Current;
                var lhnrEntityKey = lhnrEntityX.Key;
                var lhnrEntityShapes = lhnrEntityX.Value;

                // Each group gets one colour index, shared by all its links.
                count = GetLineColor(count);
                for (int i = 0; i < lhnrEntityShapes.Count; i++)
                {
                    // Expects each group FQDN to have a shape in lhnrNodeShapes; the Dictionary
                    // indexer throws KeyNotFoundException for a missing key.
                    DrawFlow(lhnrEntityShapes[i], lhnrNodeShapes[lhnrEntityKey], count);
                }

            }
        }

        /// <summary>
        /// Steps a colour index through 2 to 13 and round again: 1 gives 2, 12 gives 13, and 13
        /// wraps to 1 before the increment, giving 2.
        /// </summary>
        protected int GetLineColor(int LineColor)
        {
            LineColor = LineColor > 12 ? 1 : LineColor;
            return LineColor = LineColor + 1;
        }

        /// <summary>
        /// Joins two system manager shapes with the dotted link master rather than a coloured flow.
        /// </summary>
        protected void DrawPriSecSMGRConnection(Shape sysMgr, Shape secSysMgr)
        {
            m_diagramDrawer.AVTDataset.ReportProgress(95, "Drawing the links");
            DrawFlow(sysMgr, secSysMgr, MASTER_DOTTED_LINK, 1);
        }

        /// <summary>
        /// Links each shape in smShapes to sysMgr; the colour index starts at 2 and grows by one
        /// per shape in enumeration order, with no wrap.
        /// </summary>
        protected void DrawSMLinks(Dictionary<string, Shape> smShapes, Shape sysMgr)
        {
            int count = 1;
            Dictionary<string, Shape>.Enumerator enum1 = smShapes.GetEnumerator();
            while (enum1.MoveNext())
            {
                m_diagramDrawer.AVTDataset.ReportProgress(90, "Drawing the links");
                Shape shape = enum1.Current.Value;
                count++;
                DrawFlow(shape, sysMgr, count);
            }
        }

        /// <summary>
        /// Drops four panel shapes at the corners and joins them into a rectangle with four flows;
        /// a fifth shape, 0.1 right of the midpoint on the maxY edge, is returned to the caller.
        /// </summary>
        protected Shape DrawBorder(double minX, double minY, double maxX, double maxY)
        {
            Shape topLeft = mPage.Drop(GetMaster(MASTER_LEFT_PANEL), minX, minY);
            Shape topRt = mPage.Drop(GetMaster(MASTER_LEFT_PANEL), maxX, minY);
            Shape btmRt = mPage.Drop(GetMaster(MASTER_LEFT_PANEL), maxX, maxY);
            Shape btmLeft = mPage.Drop(GetMaster(MASTER_LEFT_PANEL), minX, maxY);
            Shape drillPoint = mPage.Drop(GetMaster(MASTER_LEFT_PANEL), (minX + maxX) / 2 + 0.1, maxY);
            DrawFlow(topLeft, topRt);
            DrawFlow(topLeft, btmLeft);
            DrawFlow(topRt, btmRt);
            DrawFlow(btmRt, btmLeft);
            return drillPoint;

        }

        /// <summary>
        /// Builds, for each index in smToProdLinks, the IPs to draw as level-one entities.
        /// </summary>
        protected Dictionary<int, List<string>> SortByType()
        {
            Dictionary<int, List<string>> asmIndex = new Dictionary<int, List<string>>();
            Dictionary<int, List<string>>.Enumerator enum1 = smToProdLinks.GetEnumerator();
            List<string> totalIPsList = new List<string>();
            while (enum1.MoveNext())
            {
                var val = enum1.Current;
                int key = val.Key;
                List<string> smToProdsIP = val.Value;
                List<string> asmIPs = new List<string>();
                for (int i = 0; i < smToProdsIP.Count; i++)
                {
                    // An IP absent from sipEntities is dropped only when it is deselected; IPs
                    // found in neither dictionary are kept.
                    if (!sipEntities.ContainsKey(smToProdsIP[i]))
                    {
                        if (deSelectedSipEntities.ContainsKey(smToProdsIP[i]))
                            continue;
                    }
                    else
                    {
                        var sipEntity = sipEntities[smToProdsIP[i]];
                        // Known ASM, ASM1 and CM products are left out; an index holding one ASM
                        // and one other entity keeps only the other.
                        if (sipEntity.Product.Equals(PRODUCT_ASM) || sipEntity.Product.Equals(PRODUCT_ASM1) || sipEntity.Product.Equals(PRODUCT_CM))
                        {
                            continue;
                        }
                    }
                    asmIPs.Add(smToProdsIP[i]);
                    // Each IP is counted once across all indexes, but the counter is a field, so a
                    // second call adds to the first call's total.
                    if (!totalIPsList.Contains(smToProdsIP[i]))
                    {
                        totalIPsList.Add(smToProdsIP[i]);
                        totalEntitieslvl1++;
                    }
                }
                // Indexes with no kept IP are left out of the result.
                if (asmIPs.Count > 0)
                {
                    asmIndex.Add(key, asmIPs);
                }
            }
            return asmIndex;
        }

        /// <summary>
        /// Files each LHNR FQDN under the index of smIndex's first key; smIndex must hold at least
        /// one key, or ElementAt throws.
        /// </summary>
        protected void ListAllSipEntities(Dictionary<string, int> smIndex, Dictionary<string, int> lhnrIndex)
        {
            foreach (var redirectEntityIPPair in lhnrIndex)
            {
                string systemMgr = smIndex.Keys.ElementAt(0);
                if (lhnrIndex == null || lhnrIndex.Count == 0) return;
                string redirectEntityIP = redirectEntityIPPair.Key;
                IPAddress ip;
                var node = m_diagramDrawer.AVTDataset.GetNodeforIP(redirectEntityIP);
                // IP literals are treated as links to a system manager, not as LHNRs; the address
                // is first replaced with the matching node's IPAddress when GetNodeforIP finds
                // one.
                if (IPAddress.TryParse(redirectEntityIP, out ip))
                {

                    if (node != null)
                    {
                        redirectEntityIP = node.IPAddress;
                    }
                    // Only addresses that are keys of smIndex are recorded; other IP literals are
                    // dropped.
                    if (smIndex.ContainsKey(redirectEntityIP))
                    {
                        if (smToSmLinks.ContainsKey(smIndex[systemMgr]))
                        {
                            List<string> lings = smToSmLinks[smIndex[systemMgr]];
                            if (!lings.Contains(redirectEntityIP))
                            {
                                lings.Add(redirectEntityIP);
                                smToSmLinks.Remove(smIndex[systemMgr]);
                                smToSmLinks.Add(smIndex[systemMgr], lings);
                            }
                        }
                        else
                        {
                            List<string> lings = new List<string>();
                            lings.Add(redirectEntityIP);
                            smToSmLinks.Add(smIndex[systemMgr], lings);
                        }
                    }
                }
                else
                {
                    // For a host name, the IPs FindRedirectingIPs returns for this system manager
                    // and FQDN become that FQDN's group.
                    var sippingingEntitiesIPTemp = m_diagramDrawer.AVTDataset.FindRedirectingIPs(systemMgr, redirectEntityIP);
                    if (sippingingEntitiesIPTemp != null && sippingingEntitiesIPTemp.Count() > 0)
                    {
                        bool isSippingIngreater = false;
                        // A group that already exists is left as is, so each FQDN is filled once.
                        if (!lhnrGroups.ContainsKey(redirectEntityIP))
                        {
                            foreach (var asmIP in sippingingEntitiesIPTemp)
                            {


                                // The first IP creates the list and later ones append; each IP
                                // raises totalEntitieslvl2, even a repeated one.
                                if (lhnrGroups.ContainsKey(redirectEntityIP))
                                {
                                    List<string> temp = lhnrGroups[redirectEntityIP];
                                    temp.Add(asmIP);
                                    lhnrGroups.Remove(redirectEntityIP);
                                    lhnrGroups.Add(redirectEntityIP, temp);
                                    totalEntitieslvl2++;
                                    isSippingIngreater = true;
                                }
                                else
                                {
                                    List<string> temp = new List<string>();
                                    temp.Add(asmIP);
                                    lhnrGroups.Add(redirectEntityIP, temp);
                                    totalEntitieslvl2++;
                                    isSippingIngreater = true;
                                }

                            }
                        }
                        // The FQDN is linked under the system manager once, and totalLhnr rises
                        // only for a new link.
                        if (lhnrGroups.ContainsKey(redirectEntityIP) || isSippingIngreater)
                        {
                            if (smToLhnrLinks.ContainsKey(smIndex[systemMgr]))
                            {
                                List<string> temp = smToLhnrLinks[smIndex[systemMgr]];
                                if (!temp.Contains(redirectEntityIP))
                                {
                                    temp.Add(redirectEntityIP);
                                    smToLhnrLinks.Remove(smIndex[systemMgr]);
                                    smToLhnrLinks.Add(smIndex[systemMgr], temp);
                                    totalLhnr++;
                                }
                            }
                            else
                            {
                                List<string> temp = new List<string>();
                                temp.Add(redirectEntityIP);
                                smToLhnrLinks.Add(smIndex[systemMgr], temp);
                                totalLhnr++;
                            }
                        }
                    }
                    else
                    {
                        // With no redirecting IPs the FQDN still gets a null group and an LHNR
                        // link, so it is drawn as an LHNR with no entities.
                        if (!lhnrGroups.ContainsKey(redirectEntityIP))
                        {
                            lhnrGroups.Add(redirectEntityIP, null);
                        }

                        if (smToLhnrLinks.ContainsKey(smIndex[systemMgr]))
                        {
                            List<string> temp = smToLhnrLinks[smIndex[systemMgr]];
                            if (!temp.Contains(redirectEntityIP))
                            {
                                temp.Add(redirectEntityIP);
                                smToLhnrLinks.Remove(smIndex[systemMgr]);
                                smToLhnrLinks.Add(smIndex[systemMgr], temp);
                                totalLhnr++;
                            }
                        }
                        else
                        {
                            List<string> temp = new List<string>();
                            temp.Add(redirectEntityIP);
                            smToLhnrLinks.Add(smIndex[systemMgr], temp);
                            totalLhnr++;
                        }
                    }
                }

            }
        }


    }
}
