/*
 * Draws one diagram page around the root Session Manager or Communication Manager node: its entity
 * links are read from the dataset, the far ends are sorted into directly linked SIP entities and
 * LHNR names, and shapes for all of them are dropped and joined by flows. DrawPageItems drives the
 * work. It fills sipEntities and deSelectedSipEntities, then ListAllSipEntities fills
 * smToProdLinks, smToLhnrLinks and lhnrGroups, SortByType filters smToProdLinks, and
 * DrawSipEntities lays out the shapes. The fields are shared between these steps in that order,
 * and the shape maps filled while dropping shapes are read afterwards by the Draw…Links methods,
 * so shapes must exist before any link is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.AVT.Data.AVTDiagramPages
{
    /// <summary>
    /// Page for the root SM/CM. The root node, dataset, masters, the page (mPage), GetShortName,
    /// DrawFlow and the MASTER_/PRODUCT_/LABEL_ constants used here all come through the base
    /// class.
    /// </summary>
    class ASMDiagramPage : BaseAVTDiagramPage<ASMDiagramPage>
    {
        /// <summary>
        /// SM index, as a string such as "0", mapped to the entity shapes drawn for that SM;
        /// DrawSMtoEntityLinks joins each of them to the root shape.
        /// </summary>
        Dictionary<string, List<Shape>> shapeMap = new Dictionary<string, List<Shape>>();
        /// <summary>
        /// SM index, as a string, mapped to the LHNR shapes linked from it; read by DrawLHNRLinks.
        /// </summary>
        Dictionary<string, List<Shape>> lhnrShapeMap = new Dictionary<string, List<Shape>>();
        /// <summary>
        /// LHNR name (the non-IP far end of a link) mapped to the shapes of the SIP entities behind
        /// it; filled in the first drawing phase and read both to label LHNR shapes and by
        /// DrawLHNRtoEntityLinks.
        /// </summary>
        Dictionary<string, List<Shape>> entitylvl2ShapeMap = new Dictionary<string, List<Shape>>();
        /// <summary>
        /// Every Nodes row except the root, keyed by IP; SortByType keeps any entity IP found here.
        /// </summary>
        Dictionary<string, AVTDataTables.NodesRow> sipEntities = new Dictionary<string, AVTDataTables.NodesRow>();
        /// <summary>
        /// Used as a set: it only ever receives the root IP, with an empty value.
        /// </summary>
        Dictionary<string, string> deSelectedSipEntities = new Dictionary<string, string>();
        /// <summary>
        /// A value stays null when FindRedirectingIPs returned nothing for that name;
        /// DrawSipEntities then draws nothing behind it, but the LHNR itself is still drawn.
        /// </summary>
        Dictionary<string, List<string>> lhnrGroups = new Dictionary<string, List<string>>(); // LHNR -> ced SipEntityIP combination
        /// <summary>
        /// Keys are smCmIndex values; DrawPageItems puts only the root in smCmIndex, so in practice
        /// the only key is 0.
        /// </summary>
        Dictionary<int, List<string>> smToLhnrLinks = new Dictionary<int, List<string>>(); // SM -> LHNR
        /// <summary>
        /// Raw SM index to directly linked entity IPs, before SortByType filters them.
        /// </summary>
        Dictionary<int, List<string>> smToProdLinks = new Dictionary<int, List<string>>(); // SM -> SipEntities
        /// <summary>
        /// Each listed IP must also be a key of the smShapes dictionary handed to DrawSMtoSMLinks,
        /// because that method indexes it directly.
        /// </summary>
        Dictionary<int, List<string>> smToSmLinks = new Dictionary<int, List<string>>();
        /// <summary>
        /// Only the first IP of each list is read; it is looked up as a Session Manager and then as
        /// a Communication Manager to label an LHNR shape.
        /// </summary>
        Dictionary<string, List<string>> lhnrToAsm = new Dictionary<string, List<string>>();

        double nHeight;
        /// <summary>
        /// Number of distinct entity IPs that SortByType keeps across all SM keys.
        /// </summary>
        int totalEntitieslvl1 = 0;
        /// <summary>
        /// Incremented once for each new LHNR name added under an SM in smToLhnrLinks.
        /// </summary>
        int totalLhnr = 0;
        /// <summary>
        /// Incremented once for each redirecting IP placed in lhnrGroups.
        /// </summary>
        int totalEntitieslvl2 = 0;

        /// <summary>
        /// The drawer passed here becomes m_diagramDrawer, which supplies the root node and the
        /// dataset used throughout.
        /// </summary>
        protected ASMDiagramPage(AVTDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        { }
        protected override string PageName
        {
            get
            {
                return GetShortName(m_diagramDrawer.RootNode.Product) + "_" + m_diagramDrawer.RootNode.IPAddress;
            }
        }

        /// <summary>
        /// Entry point. Classifies nodes, collects the root's LHNR rows, builds the link maps,
        /// filters them and draws. The order matters because each step reads dictionaries that the
        /// previous step filled.
        /// </summary>
        protected override void DrawPageItems()
        {
            nHeight = this.GetMaster(MASTER_ENTITY).PageHeight;

            // lhnrs keeps the LHNR rows owned by the root; it decides whether the root shape gets
            // a double-click jump to an LHNR page.
            List<AVTDataTables.LHNRRow> lhnrs = new List<AVTDataTables.LHNRRow>();
            // smCmIndex gives each SM/CM an integer index used as the key of the smTo… maps; only
            // the root is added, with index 0.
            Dictionary<string, int> smCmIndex = new Dictionary<string, int>();
            // lhnrIndex maps an FQDN to its position in lhnrs and doubles as a duplicate check.
            Dictionary<string, int> lhnrIndex = new Dictionary<string, int>();
            int count = 0;



            // Added Root SM or CM to the Dictionary.
            smCmIndex.Add(m_diagramDrawer.RootNode.IPAddress, 0);

            // The root's own row is kept apart so SortByType can drop it. Dictionary.Add throws if
            // two Nodes rows share an IP.
            foreach (AVTDataTables.NodesRow sipNode in m_diagramDrawer.AVTDataset.AVTables.Nodes.Rows)
            {
                // Added De Selected Root SM/CM
                if (sipNode.IPAddress == m_diagramDrawer.RootNode.IPAddress)
                    deSelectedSipEntities.Add(sipNode.IPAddress, "");
                else
                    sipEntities.Add(sipNode.IPAddress, sipNode);
            }

            // Added all the LHNRs with Parent SM/CM found to the 
            // List of LHNRs
            foreach (AVTDataTables.LHNRRow lhnr in m_diagramDrawer.AVTDataset.AVTables.LHNR.Rows)
            {
                // A row is kept only when its ParentNodeIP is the root (the only smCmIndex key)
                // and its FQDN has not been seen yet, so the first row for each FQDN wins.
                if (smCmIndex.ContainsKey(lhnr.ParentNodeIP) &&
                    lhnrIndex.ContainsKey(lhnr.FQDN) == false)
                {
                    lhnrIndex.Add(lhnr.FQDN, count);
                    count++;
                    lhnrs.Add(lhnr);
                }
            }
            // AFTER THIS - LHNR COUNT REMAINS FIXED

            // Collect the links of the root SM/CM.
            ListAllSipEntities(smCmIndex, lhnrIndex);
            // Keep only the SipEntities that are to be shown.
            Dictionary<int, List<string>> finalList = SortByType();

            // Draw all the sorted SipEntities.
            DrawSipEntities(finalList, lhnrs);
        }
        #region Draw ASM Details...

        /// <summary>
        /// Dynamically Draws the SipEntities
        /// </summary>
        /// <param name="finalList">
        /// SM/CM index - > SipEntities
        /// </param>
        /// <param name="lhnrs"></param>
        protected void DrawSipEntities(Dictionary<int, List<string>> finalList, List<AVTDataTables.LHNRRow> lhnrs)
        {
            // The entity master's page width is the vertical step added to origMaxY for every
            // dropped shape.
            double masterWidth = GetMaster(MASTER_ENTITY).PageWidth;

            // Fixed Max Values
            double minY = 0;
            // nMaxX is never reassigned below, so every column calculation starts from 0: maxX
            // starts at -2 and minX at 2 plus half the master width.
            double nMaxY = 0;
            double nMinX = 0;
            double nMaxX = 0;
            double nMinY = 0;
            // Each of the three phases lays shapes out in rows of two. A counter (count_Entities)
            // starts a new row at every even count, and a spread factor (addOdd/addOddLeft) widens
            // the row.
            double nMinYLhnr, nIncreamentX; int addOdd, addOddRight;

            // IP mapped to a shape drawn behind an LHNR, so an entity behind several LHNRs, or
            // also linked directly, is dropped only once.
            Dictionary<string, Shape> drawnShapes = new Dictionary<string, Shape>();
            // origMaxY and nMaxY only track an extent value; the Drop positions come from the X
            // counters and the minX/nMinYLhnr row values.
            double origMaxY = nMinY + masterWidth / 2;
            double maxX = nMaxX - 2;
            // Despite its name, minX is passed as the last Drop argument in this phase, the same
            // slot nMinYLhnr fills in the later phases; it is the row coordinate.
            double minX = nMinX + 2 + GetMaster(MASTER_ENTITY).PageWidth / 2;
            double nIncrementOfXForSipEntities = maxX;
            int addOddLeft = 1, count_Entities = 0;

            // SipEntities behind each LHNR
            foreach (KeyValuePair<string, List<string>> keyPair in lhnrGroups)
            {
                // Null for LHNR names without redirecting IPs; those groups are skipped by the
                // null check below.
                List<string> sipEntityIPs = keyPair.Value;

                List<Shape> createdShapes = new List<Shape>();
                if (sipEntityIPs != null)
                {
                    for (int entityCount = 0; entityCount < sipEntityIPs.Count; entityCount++)
                    {
                        // A shape already dropped is reused, so DrawLHNRtoEntityLinks links it to
                        // every LHNR it sits behind.
                        if (drawnShapes.ContainsKey(sipEntityIPs[entityCount]))
                        {
                            createdShapes.Add(drawnShapes[sipEntityIPs[entityCount]]);
                            continue;
                        }

                        m_diagramDrawer.AVTDataset.ReportProgress(65,
                            "Drawing SipEntity:{0}",
                            sipEntityIPs[entityCount]);


                        // An IP that is not in Nodes gets the missing-entity master. When
                        // ShowKnownNodesOnly is on it is skipped entirely: it gets no shape and
                        // does not advance the layout.
                        AVTDataTables.NodesRow sipNode = m_diagramDrawer.AVTDataset.AVTables.Nodes.FindByIPAddress(sipEntityIPs[entityCount]);
                        Master entityMaster = null;

                        if (sipNode != null)
                            entityMaster = GetMaster(MASTER_ENTITY);
                        else
                        {
                            if (AVTConfig.Instance.ShowKnownNodesOnly)
                                continue;
                            entityMaster = GetMaster(MASTER_MISSING_ENTITY);
                        }

                        // When no master is obtained nothing is dropped, and the layout counters
                        // do not move.
                        if (entityMaster != null)
                        {
                            if (origMaxY > nMaxY)
                                nMaxY = origMaxY;
                            // Layout trace: drops 0 and 1 land at X -2 and 2. At count 2,
                            // addOddLeft becomes 2, X resets to -4 and the row moves on by half
                            // the master height, then the +8 step puts drop 3 at 4. Drops 4 and 5
                            // land at -6 and 6, so the rows stay symmetric about 0 and widen by 2
                            // on each side.
                            if (count_Entities % 2 == 0 && count_Entities > 0)
                            {
                                addOddLeft++;
                                nIncrementOfXForSipEntities = maxX - 2;
                                maxX = nIncrementOfXForSipEntities;
                                minX += entityMaster.PageHeight / 2;
                            }

                            var entity = mPage.Drop(entityMaster, nIncrementOfXForSipEntities, minX);
                            var Shapes = entity.Shapes;

                            // Sub-shape 2 shows the product (or "Unknown"), 3 the host name, and 4
                            // the IP with release, platform and SEID, or just the IP for unknown
                            // nodes.
                            Shape subShape = Shapes[2];
                            if (subShape != null)
                                subShape.Text = sipNode == null ? "Unknown" : GetShortName(sipNode.Product);

                            subShape = Shapes[3];
                            if (subShape != null)
                                subShape.Text = sipNode == null ? "" : sipNode.HostName;

                            subShape = Shapes[4];
                            if (subShape != null)
                            {
                                if (sipNode != null)
                                {
                                    subShape.Text = LABEL_IP + sipNode.IPAddress + "\nRelease:" + sipNode.Version + "\nPlatform: " + sipNode.Hardware + "\nSeid: " + sipNode.SEID;
                                }
                                else
                                    subShape.Text = LABEL_IP + sipEntityIPs[entityCount];
                            }

                            // The shape is added to this LHNR's list whether it was just dropped
                            // or reused above; the ContainsKey check keeps the first drop in
                            // drawnShapes.
                            createdShapes.Add(entity);
                            if (!drawnShapes.ContainsKey(sipEntityIPs[entityCount]))
                                drawnShapes.Add(sipEntityIPs[entityCount], entity);

                            origMaxY = origMaxY + masterWidth + .3;
                            // With addOddLeft = 1 the step is 4, which moves from the left slot
                            // (-2) to the mirrored right slot (+2).
                            nIncrementOfXForSipEntities += 4 * addOddLeft;  // provides the needed space between entites
                            count_Entities++;

                        }
                    }

                    // Only groups with at least one drawn or reused shape get an entry, so
                    // DrawLHNRtoEntityLinks never sees an empty list; keys are unique because
                    // lhnrGroups keys are.
                    if (createdShapes != null && createdShapes.Count() > 0)
                        entitylvl2ShapeMap.Add(keyPair.Key, createdShapes);

                    nMinY = nMaxY;
                }
            }

            nMaxY = nMaxY + masterWidth / 2 + .6;

            int totalEntities = lhnrGroups.Count() + totalEntitieslvl1;
            nMinY = (nMaxY - .6) / 2;
            nMinY -= totalEntities * masterWidth / 2;

            var lhnrMaster = GetMaster(MASTER_ENTITY);
            // lhnrMaster is the entity master; only its PageHeight is used, as the row spacing for
            // the LHNR and direct-entity phases.
            nMinX = nMinX + 3 + lhnrMaster.PageHeight;

            Dictionary<string, Shape> lhnrShapes = new Dictionary<string, Shape>();

            origMaxY = nMinY + masterWidth / 2;
            // LHNR phase reset: X goes back to -2 and the row value starts at 5 + 1.5 × the master
            // height (3 + h for nMinX, then 2 + h/2).
            nIncreamentX = nMaxX - 2;
            nMinYLhnr = nMinX + 2 + lhnrMaster.PageHeight / 2;
            minX = nIncreamentX;
            addOdd = 1;
            // count_Entities and addOdd are reset here but not before the direct-entity phase, so
            // direct entities continue the same two-per-row pattern after the last LHNR.
            count_Entities = 0;
            addOddRight = 1;

            // LHNRs
            foreach (KeyValuePair<int, List<string>> dataValue in smToLhnrLinks)
            {
                // Shapes for this SM key, later written to lhnrShapeMap for DrawLHNRLinks.
                List<Shape> createdShapes = new List<Shape>();

                List<string> lhnrToConnect = dataValue.Value;

                for (int lhnrCount = 0; lhnrCount < lhnrToConnect.Count; lhnrCount++)
                {
                    m_diagramDrawer.AVTDataset.ReportProgress(65,
                        "Drawing LHNR:{0}",
                        lhnrToConnect[lhnrCount]);

                    Shape shape = null;

                    // An LHNR already dropped for another SM key is reused instead of dropped
                    // again.
                    if (lhnrShapes.ContainsKey(lhnrToConnect[lhnrCount]))
                    {
                        shape = lhnrShapes[lhnrToConnect[lhnrCount]];
                    }
                    else
                    {
                        if (origMaxY > nMaxY)
                            nMaxY = origMaxY;

                        Master lhnrMaster_loop;
                        // An LHNR not found in the dataset gets the missing-LHNR master. Under
                        // ShowKnownNodesOnly it is skipped: `continue` also bypasses adding it to
                        // createdShapes, so no link is drawn to it.
                        bool lhnrExists = m_diagramDrawer.AVTDataset.LHNRExists(lhnrToConnect[lhnrCount]);
                        if (lhnrExists)
                        {
                            lhnrMaster_loop = GetMaster(MASTER_LHNR);
                        }
                        else
                        {
                            if (AVTConfig.Instance.ShowKnownNodesOnly)
                                continue;

                            lhnrMaster_loop = GetMaster(MASTER_MISSING_LHNR);
                        }
                        // Same pairing as the first phase: X runs -2, 2, then -4, 4, then -6, 6,
                        // with the row value growing by half the master height each time a new
                        // pair starts.
                        if (count_Entities % 2 == 0 && count_Entities > 0)
                        {
                            addOdd++;
                            minX = nIncreamentX - 2;
                            nIncreamentX = minX;
                            nMinYLhnr += lhnrMaster.PageHeight / 2;
                        }


                        shape = mPage.Drop(lhnrMaster_loop, minX, nMinYLhnr);
                        var Shapes = shape.Shapes;

                        // For a known LHNR, sub-shape 3 shows the product label copied from the
                        // first entity drawn behind it. It falls back to PRODUCT_ASM or "CM"
                        // through lhnrToAsm, so the first phase must have run before this.
                        Shape subShape = Shapes[3];
                        if (lhnrExists)
                        {
                            Shape lvl2SubShapeTest = entitylvl2ShapeMap.ContainsKey(lhnrToConnect[lhnrCount]) ? entitylvl2ShapeMap[lhnrToConnect[lhnrCount]][0] : null;
                            if (lvl2SubShapeTest != null)
                            {
                                if (subShape != null)
                                {
                                    subShape.Text = lvl2SubShapeTest.Shapes[2] == null ? "" : lvl2SubShapeTest.Shapes[2].Text;
                                }

                            }
                            else if (lhnrToAsm.ContainsKey(lhnrToConnect[lhnrCount]) && subShape != null)
                            {
                                // Only the first IP in the lhnrToAsm list decides the label; if it
                                // is found in neither table, the text stays as the master provides
                                // it.
                                if (m_diagramDrawer.AVTDataset.AVTables.SessionManager.FindByIPAddress(lhnrToAsm[lhnrToConnect[lhnrCount]][0]) != null)
                                {
                                    subShape.Text = PRODUCT_ASM;
                                }
                                else if (m_diagramDrawer.AVTDataset.AVTables.CommunicationManager.FindByIPAddress(lhnrToAsm[lhnrToConnect[lhnrCount]][0]) != null)
                                {
                                    subShape.Text = "CM";
                                }
                            }
                        }
                        else
                        {
                            // An unknown LHNR is labelled in sub-shape 2 instead.
                            subShape = Shapes[2];
                            if (subShape != null)
                            {
                                subShape.Text = "LHNR";
                            }
                        }

                        subShape = Shapes[4];
                        if (subShape != null)
                        {
                            // Sub-shape 4 always carries the FQDN, known or not.
                            subShape.Text = "FQDN : " + lhnrToConnect[lhnrCount];
                        }

                        if (!lhnrShapes.ContainsKey(lhnrToConnect[lhnrCount]))
                            lhnrShapes.Add(lhnrToConnect[lhnrCount], shape);
                        origMaxY = origMaxY + masterWidth + .3;
                        minX += 4 * addOdd;  // provides the needed space between entites
                        count_Entities++;
                    }

                    // A reused shape is added here as well, so each SM key gets a link to every
                    // LHNR in its list.
                    if (shape != null)
                        createdShapes.Add(shape);
                }

                // Keyed by SM index as a string (e.g. "0"); smToLhnrLinks keys are unique, so this
                // Add cannot collide.
                lhnrShapeMap.Add(dataValue.Key.ToString(), createdShapes);

                nMinY = nMaxY;
            }
            nMaxY = nMaxY + masterWidth / 2 + .6;
            nMinY = nMaxY;


            // Entities dropped in this phase, keyed by IP, so a duplicate IP under another SM key
            // reuses the shape.
            Dictionary<string, Shape> productDetails = new Dictionary<string, Shape>();
            // Entities linked to the SM/CM
            foreach (KeyValuePair<int, List<string>> dataValue in finalList)
            {
                List<Shape> createdShapes = new List<Shape>();

                List<string> lhnrToConnect = dataValue.Value;

                for (int lhnrCount = 0; lhnrCount < lhnrToConnect.Count; lhnrCount++)
                {
                    m_diagramDrawer.AVTDataset.ReportProgress(65,
                        "Drawing Entities:{0}",
                        lhnrToConnect[lhnrCount]);

                    Shape shape = null;

                    if (productDetails.ContainsKey(lhnrToConnect[lhnrCount]))
                    {
                        shape = productDetails[lhnrToConnect[lhnrCount]];
                    }
                    else if (drawnShapes.ContainsKey(lhnrToConnect[lhnrCount]))
                    {
                        shape = drawnShapes[lhnrToConnect[lhnrCount]];
                    }
                    else
                    {
                        // Same known/unknown rule as the first phase: unknown IPs get the
                        // missing-entity master or, under ShowKnownNodesOnly, are skipped without
                        // being added to createdShapes.
                        AVTDataTables.NodesRow sipNode = m_diagramDrawer.AVTDataset.AVTables.Nodes.FindByIPAddress(lhnrToConnect[lhnrCount]);
                        Master entityMaster = null;

                        if (sipNode != null)
                            entityMaster = GetMaster(MASTER_ENTITY);
                        else
                        {
                            if (AVTConfig.Instance.ShowKnownNodesOnly)
                                continue;
                            entityMaster = GetMaster(MASTER_MISSING_ENTITY);
                        }

                        if (origMaxY > nMaxY)
                            nMaxY = origMaxY;
                        if (entityMaster != null)
                        {
                            // count_Entities carries over from the LHNR phase, so this fires at
                            // the 50th, 100th, … drop counted across both phases. It resets X to
                            // -2 and addOdd to 1 and moves the row value back by 5. Because 50 is
                            // even, the pairing step below fires at once, so the new block starts
                            // at X -4, half the master height past that point.
                            if (count_Entities >= (50 * addOddRight))
                            {
                                nIncreamentX = nMaxX - 2;
                                nMinYLhnr -= 5;
                                minX = nIncreamentX;
                                addOdd = 1;
                                addOddRight++;
                            }

                            if (count_Entities % 2 == 0 && count_Entities > 0)
                            {
                                addOdd++;
                                minX = nIncreamentX - 2;
                                nIncreamentX = minX;
                                nMinYLhnr += lhnrMaster.PageHeight / 2;
                            }

                            // productDetails.Add cannot collide, because IPs already in
                            // productDetails were handled by the branch above.
                            shape = mPage.Drop(entityMaster, minX, nMinYLhnr);
                            productDetails.Add(lhnrToConnect[lhnrCount], shape);
                            var Shapes = shape.Shapes;
                            Shape subShape = Shapes[2];

                            if (subShape != null)
                            {
                                subShape.Text = sipNode == null ? "Unknown" : GetShortName(sipNode.Product);
                            }

                            subShape = Shapes[3];
                            if (subShape != null)
                                subShape.Text = sipNode == null ? "" : sipNode.HostName;


                            subShape = Shapes[4];
                            if (subShape != null)
                            {
                                if (sipNode != null)
                                {
                                    subShape.Text = LABEL_IP + sipNode.IPAddress + "\nRelease:" + sipNode.Version + "\nPlatform: " + sipNode.Hardware + "\nSeid: " + sipNode.SEID;
                                }
                                else
                                    subShape.Text = LABEL_IP + lhnrToConnect[lhnrCount];
                            }

                            origMaxY = origMaxY + masterWidth + .3;
                            minX += 4 * addOdd;  // provides the needed space between entites
                            count_Entities++;
                        }
                    }

                    // Shapes reused from either dictionary are also added, so every IP in the
                    // filtered list gets a link to the root.
                    createdShapes.Add(shape);
                }

                // Keyed by SM index as a string; finalList keys are unique, so this Add cannot
                // collide.
                shapeMap.Add(dataValue.Key.ToString(), createdShapes);
                nMaxY += 0.5;
                nMinY = nMaxY;
            }
            // The row value reached by the last drop decides where the root shape goes.
            minY = nMinYLhnr;

            if (minX > nMaxY)
                nMaxY = minX;

            Master smMaster = GetMaster(MASTER_ASM);
            Master cmMaster = GetMaster(MASTER_CM);

            // With nMaxX at 0, the root shape sits at X 1, next to the column centre.
            double minXSessionManager = nMaxX + 1;

            // The root is placed 2 plus half the SM master's height past the last row.
            minY = minY + 2 + smMaster.PageHeight / 2;

            double minXLLnr = minXSessionManager;
            Dictionary<string, Shape> smShapes = new Dictionary<string, Shape>();
            int incValue1 = 1;

            m_diagramDrawer.AVTDataset.ReportProgress(65,
                "Drawing SessionManager:{0}",
                m_diagramDrawer.RootNode.IPAddress);
            Shape localSM;

            // Both ASM product names get the Session Manager master; any other product is drawn as
            // a CM.
            if (m_diagramDrawer.RootNode.Product == PRODUCT_ASM || m_diagramDrawer.RootNode.Product == PRODUCT_ASM1)
                localSM = mPage.Drop(smMaster, minXLLnr, minY);
            else
                localSM = mPage.Drop(cmMaster, minXLLnr, minY);


            // A double click on the root opens the page named "LHNR_" plus the root IP, but only
            // when lhnrs found LHNR rows owned by the root. The screen tip is assigned wrapped in
            // literal double quotes.
            if (lhnrs != null && lhnrs.Count > 0)
            {
                string name = "LHNR_" + m_diagramDrawer.RootNode.IPAddress;
                localSM.GotoPageOnDblClick(name);
                string screenTip = "Double click here to see LHNR information for " + m_diagramDrawer.RootNode.IPAddress;
                localSM.ScreenTip = "\"" + screenTip + "\"";
            }
            else
            {
                string screenTip = "No LHNR entries for " + m_diagramDrawer.RootNode.IPAddress;
                localSM.ScreenTip = "\"" + screenTip + "\"";
            }

            // The root is the only entry; every link method below indexes smShapes by the root IP.
            smShapes.Add(m_diagramDrawer.RootNode.IPAddress, localSM);
            Shapes subShapes2 = localSM.Shapes;
            Shape subShape2 = subShapes2[3];
            if (subShape2 != null)
            {
                subShape2.Text = m_diagramDrawer.RootNode.HostName;
            }
            subShape2 = subShapes2[4];
            if (subShape2 != null)
            {
                // Sub-shape 4 lists release, platform, management IP and SEID, each on its own
                // line.
                subShape2.Text = LABEL_RELEASE + m_diagramDrawer.RootNode.Version + "\nPlatform: " + m_diagramDrawer.RootNode.Hardware + "\nMgmt IP Address: " + m_diagramDrawer.RootNode.IPAddress + "\nSeid: " +
                    m_diagramDrawer.RootNode.SEID + "\n";

                if (m_diagramDrawer.RootNode.Product == PRODUCT_ASM || m_diagramDrawer.RootNode.Product == PRODUCT_ASM1)
                {
                    // For an ASM root the SM100 address is appended from its SessionManager row,
                    // or left empty when there is no row.
                    AVTDataTables.SessionManagerRow sessionletRow = m_diagramDrawer.AVTDataset.AVTables.SessionManager.FindByIPAddress(m_diagramDrawer.RootNode.IPAddress);
                    string sMIpAdd = sessionletRow != null ? sessionletRow.SM100IpAddr : "";
                    subShape2.Text = subShape2.Text + LABEL_SM100_IP_ADD + sMIpAdd;
                }
            }

            minXLLnr += 4 * incValue1;
            nMaxY = minY + 1 + smMaster.PageHeight;

            // Draw links between SM and SipEntity.
            DrawSMtoEntityLinks(smShapes);
            // The link calls run only after all three drawing phases, because they read shapeMap,
            // lhnrShapeMap and entitylvl2ShapeMap.
            DrawLHNRLinks(smShapes);
            // lhnrShapes is passed in rather than a field because it is local to this method.
            DrawLHNRtoEntityLinks(lhnrShapes, lhnrs);

            DrawSMtoSMLinks(smShapes);
            m_diagramDrawer.AVTDataset.ReportProgress(75,
                "Completed ASM drawing the data");
        }

        /// <summary>
        /// Draw the SM to SM links
        /// </summary>
        /// <param name="smShapes">
        /// SM/CM IP to Shape Mapping
        /// </param>
        protected void DrawSMtoSMLinks(Dictionary<string, Shape> smShapes)
        {
            // Each SM key gets the next color from GetLineColor, so the first group uses 2.
            int lineColor = 1;

            foreach (KeyValuePair<int, List<string>> dataValue in smToSmLinks)
            {
                m_diagramDrawer.AVTDataset.ReportProgress(65,
                    "Drawing ASM to ASM links...");

                // Returns before drawing anything when there is no SM shape to connect from.
                if (smShapes == null || smShapes.Count < 1)
                    return;
                // SM Index
                int key = dataValue.Key;
                List<string> lhnrToConnect = dataValue.Value;

                lineColor = GetLineColor(lineColor);

                for (int i = 0; i < lhnrToConnect.Count; i++)
                {
                    // Flows run from the root shape to each listed SM; a listed IP missing from
                    // smShapes makes the indexer throw KeyNotFoundException.
                    DrawHorizontalFlow(smShapes[m_diagramDrawer.RootNode.IPAddress],
                        smShapes[lhnrToConnect[i]], MASTER_LINK, lineColor);
                }
            }
        }

        /// <summary>
        /// Draws all Links between SM and Product
        /// </summary>
        /// <param name="smShapes"></param>
        protected void DrawSMtoEntityLinks(Dictionary<string, Shape> smShapes)
        {
            int lineColor = 1;

            // Every group, whatever its SM key, is joined to the root shape, because smShapes is
            // looked up only by the root IP.
            foreach (KeyValuePair<string, List<Shape>> dataValue in shapeMap)
            {
                m_diagramDrawer.AVTDataset.ReportProgress(65,
                    "Drawing ASM to Product links...");

                if (smShapes == null || smShapes.Count < 1)
                    return;
                // SM Index
                string key = dataValue.Key; // pointing to the SM shape
                List<Shape> lhnrToConnect = dataValue.Value; // SM shape is getting connected to multiple other shapes

                lineColor = GetLineColor(lineColor);

                for (int i = 0; i < lhnrToConnect.Count; i++)
                {
                    // The flow goes from the entity shape to the root shape, one per entry,
                    // including shapes reused from the LHNR phase.
                    DrawFlow(lhnrToConnect[i], smShapes[m_diagramDrawer.RootNode.IPAddress], lineColor);
                }
            }
        }
        #endregion

        /// <summary>
        /// Joins each LHNR shape to the entity shapes drawn behind it, one color per LHNR. Every
        /// entitylvl2ShapeMap key must have an entry in lhnrNodeShapes, because the indexer throws
        /// KeyNotFoundException otherwise.
        /// </summary>
        protected void DrawLHNRtoEntityLinks(Dictionary<string, Shape> lhnrNodeShapes, List<AVTDataTables.LHNRRow> lhnrs)
        {
            int lineColor = 1;

            foreach (KeyValuePair<string, List<Shape>> dataValue in entitylvl2ShapeMap)
            {
                if (lhnrNodeShapes == null || lhnrNodeShapes.Count < 1)
                    return;

                m_diagramDrawer.AVTDataset.ReportProgress(65,
                  "Drawing the links");

                // The same non-IP name used as the key in lhnrGroups, lhnrShapes and
                // entitylvl2ShapeMap.
                string key = dataValue.Key; // the key is the lhnr string FQDN
                List<Shape> products = dataValue.Value;

                lineColor = GetLineColor(lineColor);

                for (int i = 0; i < products.Count; i++)
                {
                    // The flow goes from the entity to its LHNR.
                    DrawFlow(products[i], lhnrNodeShapes[key], lineColor);
                }
            }
        }

        #region Draw LHNR Links
        /// <summary>
        /// Joins every LHNR shape in lhnrShapeMap to the root shape, one color per SM key.
        /// </summary>
        protected void DrawLHNRLinks(Dictionary<string, Shape> smShapes)
        {
            int lineColor = 1;


            //Key value pair - SM - LHNR
            foreach (KeyValuePair<string, List<Shape>> dataValue in lhnrShapeMap)
            {
                m_diagramDrawer.AVTDataset.ReportProgress(65,
                    "Drawing the links");


                if (smShapes == null || smShapes.Count < 1)
                    return;
                // SM Index
                string key = dataValue.Key;
                List<Shape> lhnrToConnect = dataValue.Value;

                lineColor = GetLineColor(lineColor);

                for (int i = 0; i < lhnrToConnect.Count; i++)
                {
                    // The flow goes from the LHNR to the root shape.
                    DrawFlow(lhnrToConnect[i], smShapes[m_diagramDrawer.RootNode.IPAddress], lineColor);
                }
            }
        }
        #endregion
        #region Helpers...

        /// <summary>
        /// Cycles colors 2 to 13: an input of 1 gives 2, 12 gives 13, and 13 wraps to 1 and gives
        /// 2.
        /// </summary>
        protected int GetLineColor(int LineColor)
        {
            LineColor = LineColor > 12 ? 1 : LineColor;
            return LineColor += 1;
        }

        /// <summary>
        /// Drops left-panel shapes at the four corners and one at the bottom middle (offset by
        /// 0.1). It draws flows round the corners and returns the middle shape.
        /// </summary>
        protected Shape DrawBorder(double minX, double minY,
                                double maxX, double maxY)
        {
            Shape topLeft = mPage.Drop(GetMaster(MASTER_LEFT_PANEL),
                                                minX, minY);
            Shape topRight = mPage.Drop(GetMaster(MASTER_LEFT_PANEL),
                                                maxX, minY);
            Shape bottomRight = mPage.Drop(GetMaster(MASTER_LEFT_PANEL),
                                                maxX, maxY);
            Shape bottomLeft = mPage.Drop(GetMaster(MASTER_LEFT_PANEL),
                                                minX, maxY);

            Shape appliationMaster = mPage.Drop(GetMaster(MASTER_LEFT_PANEL),
                                                            ((minX + maxX) / 2) + 0.1,
                                                            maxY);

            DrawFlow(topLeft, topRight);
            DrawFlow(topLeft, bottomLeft);
            DrawFlow(topRight, bottomRight);
            DrawFlow(bottomRight, bottomLeft);

            return appliationMaster;
        }

        /// <summary>
        /// Builds the drawable direct-entity lists. An IP is kept if it is a known non-root node or
        /// is not the root, so in effect only the root's own IP is removed. Unknown IPs are kept
        /// and later drawn with the missing-entity master.
        /// </summary>
        protected Dictionary<int, List<string>> SortByType()
        {
            Dictionary<int, List<string>> _finalList = new Dictionary<int, List<string>>();
            var smEntityEnumerator = smToProdLinks.GetEnumerator();
            List<string> collatedSipEntities = new List<string>();
            while (smEntityEnumerator.MoveNext())
            {
                var kvPair = smEntityEnumerator.Current;
                int smIndex = kvPair.Key;
                List<string> sipEntityIps = kvPair.Value;
                List<string> finalSipEntityIps = new List<string>();
                for (int i = 0; i < sipEntityIps.Count; i++)
                {
                    // Add only selected SipEntities
                    // Or SipEntities that have been manually added.
                    if (sipEntities.ContainsKey(sipEntityIps[i]) ||
                        deSelectedSipEntities.ContainsKey(sipEntityIps[i]) == false)
                    {
                        finalSipEntityIps.Add(sipEntityIps[i]);

                        // totalEntitieslvl1 counts each IP once, even if several SM keys list it.
                        if (!collatedSipEntities.Contains(sipEntityIps[i]))
                        {
                            collatedSipEntities.Add(sipEntityIps[i]);
                            totalEntitieslvl1 += 1;
                        }
                    }
                }

                // SM keys whose lists end up empty get no entry, so DrawSipEntities and shapeMap
                // skip them.
                if (finalSipEntityIps.Count > 0)
                    _finalList.Add(smIndex, finalSipEntityIps);
            }

            return _finalList;
        }

        /// <summary>
        /// Turns each entity link that touches the root into a map entry: IP far ends go to
        /// smToProdLinks, non-IP far ends (LHNR names) to smToLhnrLinks, and their redirecting IPs
        /// to lhnrGroups.
        /// </summary>
        protected void ListAllSipEntities(Dictionary<string, int> smCmIndex, Dictionary<string, int> lhnrIndex)
        {
            // Get the links of the root SM/CM.
            foreach (AVTDataTables.EntityLinkRow entityLink in m_diagramDrawer.AVTDataset.AVTables.EntityLink)
            {
                // Check if we have a hard-link between the SM/CM and the EL.
                if (entityLink.NearIP == m_diagramDrawer.RootNode.IPAddress ||
                    m_diagramDrawer.RootNode.NicIPs.Contains(entityLink.NearIP + "|") == true ||
                    entityLink.FarIP == m_diagramDrawer.RootNode.IPAddress ||
                    m_diagramDrawer.RootNode.NicIPs.Contains(entityLink.FarIP + "|") == true)
                {
                    string nearIP = entityLink.NearIP;
                    string farIP = entityLink.FarIP;

                    //Convert the nearIp/FarIp to the IP address of the matching node in the nodes table.
                    NodesRowLookup:
                    ;
                    // Both ends are rewritten to the IPAddress of the matching Nodes row, so a NIC
                    // address becomes its node's main IP; ends without a row are kept as they are.
                    AVTDataTables.NodesRow nearNode = m_diagramDrawer.AVTDataset.GetNodeforIP(nearIP);
                    AVTDataTables.NodesRow farNode = m_diagramDrawer.AVTDataset.GetNodeforIP(farIP);

                    nearIP = nearNode != null ? nearNode.IPAddress : nearIP;
                    farIP = farNode != null ? farNode.IPAddress : farIP;

                    // Is the SipEntity an SM/CM?
                    if (!smCmIndex.ContainsKey(nearIP))
                    {
                        // One of them has to be an SM/CM.
                        // In our case its the SM/CM.
                        if (!smCmIndex.ContainsKey(farIP))
                            continue;

                        string temp = farIP;
                        farIP = nearIP;
                        nearIP = temp;
                    }

                    // Is the Other side an IP address?
                    IPAddress sipAddress;
                    // A far end that parses as an IP is treated as a directly linked entity;
                    // anything else is treated as an LHNR name.
                    AVTDataTables.NodesRow node = m_diagramDrawer.AVTDataset.GetNodeforIP(farIP);
                    if (IPAddress.TryParse(farIP, out sipAddress))
                    {
                        if (node != null)
                            farIP = node.IPAddress;
                        // Each SM index keeps a list of distinct entity IPs in first-seen order;
                        // removing and re-adding the key keeps the same list object.
                        if (smToProdLinks.ContainsKey(smCmIndex[nearIP]))
                        {
                            List<string> FarIPs = smToProdLinks[smCmIndex[nearIP]];
                            if (FarIPs.Contains(farIP) == false)
                            {
                                FarIPs.Add(farIP);
                                smToProdLinks.Remove(smCmIndex[nearIP]);
                                smToProdLinks.Add(smCmIndex[nearIP], FarIPs);
                            }
                        }
                        else
                        {
                            List<string> FarIPs = new List<string>();
                            FarIPs.Add(farIP);
                            smToProdLinks.Add(smCmIndex[nearIP], FarIPs);
                        }
                    }
                    else
                    {
                        // Far IP is LHNR
                        // Is the SipEntity an LHNR?
                        List<string> lhnrIps = m_diagramDrawer.AVTDataset.FindRedirectingIPs(nearIP, farIP);

                        #region Custom Code...
                        // The first redirecting IP creates the group and later ones are appended,
                        // so the group holds every IP from FindRedirectingIPs. A name already in
                        // lhnrGroups gets no new IPs, so the first link processed for an LHNR
                        // decides its group.
                        if (lhnrIps != null && lhnrIps.Count() > 0)
                        {
                            bool found = false;
                            if (!lhnrGroups.ContainsKey(farIP))
                            {
                                foreach(var lhnrValue in lhnrIps)
                                {
                                    if (lhnrGroups.ContainsKey(farIP))
                                    {
                                        List<string> SipEntityIPs = lhnrGroups[farIP];
                                        SipEntityIPs.Add(lhnrValue);
                                        lhnrGroups.Remove(farIP);
                                        lhnrGroups.Add(farIP, SipEntityIPs);
                                        totalEntitieslvl2 += 1;
                                        found = true;
                                    }
                                    else
                                    {
                                        // Start a seperate set of Lhnr links.
                                        List<string> lhnrLhnrIps = new List<string>();
                                        lhnrLhnrIps.Add(lhnrValue);
                                        lhnrGroups.Add(farIP, lhnrLhnrIps);
                                        totalEntitieslvl2 += 1;
                                        found = true;
                                    }
                                }
                            }

                            // The LHNR name is added once per SM index, and totalLhnr is
                            // incremented only when the name is new for that SM.
                            if (lhnrGroups.ContainsKey(farIP) || found)
                            {
                                if (smToLhnrLinks.ContainsKey(smCmIndex[nearIP]))
                                {
                                    List<string> SipEntityIPs = smToLhnrLinks[smCmIndex[nearIP]];
                                    if (SipEntityIPs.Contains(farIP) == false)
                                    {
                                        SipEntityIPs.Add(farIP);
                                        smToLhnrLinks.Remove(smCmIndex[nearIP]);
                                        smToLhnrLinks.Add(smCmIndex[nearIP], SipEntityIPs);
                                        totalLhnr += 1;
                                    }
                                }
                                else
                                {
                                    List<string> SipEntityIPs = new List<string>();
                                    SipEntityIPs.Add(farIP);
                                    smToLhnrLinks.Add(smCmIndex[nearIP], SipEntityIPs);
                                    totalLhnr += 1;
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            #region Custom Code...
                            // Without redirecting IPs the name still gets a null group and an
                            // smToLhnrLinks entry, so its LHNR shape and SM link are drawn with
                            // nothing behind it.
                            if (!lhnrGroups.ContainsKey(farIP))
                                lhnrGroups.Add(farIP, null);

#region Added because smToLHNR Links were not constructed, only lhnrGroups were being constructed.

                            if (smToLhnrLinks.ContainsKey(smCmIndex[nearIP]))
                            {
                                List<string> SipEntityIPs = smToLhnrLinks[smCmIndex[nearIP]];
                                if (SipEntityIPs.Contains(farIP) == false)
                                {
                                    SipEntityIPs.Add(farIP);
                                    smToLhnrLinks.Remove(smCmIndex[nearIP]);
                                    smToLhnrLinks.Add(smCmIndex[nearIP], SipEntityIPs);

                                    totalLhnr += 1;
                                }
                            }
                            else
                            {
                                List<string> SipEntityIPs = new List<string>();
                                SipEntityIPs.Add(farIP);
                                smToLhnrLinks.Add(smCmIndex[nearIP], SipEntityIPs);

                                totalLhnr += 1;
                            }
#endregion

#endregion
                        }
                    }
                }
            }
        }
        #endregion
    }
}
