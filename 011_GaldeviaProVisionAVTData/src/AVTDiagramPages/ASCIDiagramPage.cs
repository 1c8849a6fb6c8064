/*
 * Builds one diagram page from the loaded tables, showing session and communication managers, the
 * entities linked to them, name-addressed hops (here called LHNR) that resolve to entities, system
 * managers, and any nodes left unconnected. DrawPageItems first indexes managers by position and
 * classifies node rows. ListAllSipEntities then turns every entity link row into one of several
 * link maps held in fields. SortByType filters the product map, and DrawSipEntities drops all
 * shapes in a fixed order before running the Draw*Links methods. Those methods find endpoints only
 * through the shape dictionaries filled during dropping.
 */
using static Galdevia.ProVision.AVT.Data.AVTDataTables;
using Galdevia.ProVision.Visio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Galdevia.ProVision.AVT.Data.AVTDiagramPages
{
    /// <summary>
    /// Holds the link maps and shape maps as per-instance fields. DrawPageItems fills them with
    /// Dictionary.Add, so it can run only once per instance; a second run would hit duplicate keys.
    /// </summary>
    class ASCIDiagramPage : BaseAVTDiagramPage<ASCIDiagramPage>
    {
        /// <summary>
        /// Height of the entity master, read at the start of DrawPageItems and used to derive
        /// minYEntities while LHNR groups and entities are laid out.
        /// </summary>
        private Double nHeight = 0;
        /// <summary>
        /// totalEntitieslvl1 is the count of distinct product IPs kept by SortByType and sets
        /// asmInitialX; totalLhnr grows once per new manager-to-LHNR link; totalEntitieslvl2 grows
        /// once per resolved target added to lhnrGroups.
        /// </summary>
        private int totalEntitieslvl1 = 0,
            totalLhnr = 0,
            totalEntitieslvl2 = 0; //SMGR,CM,SM will be summed under total for producttypes at level1 and level2.
        /// <summary>
        /// Maps a manager index, stored as a string, to the entity shapes drawn for it.
        /// DrawSMtoEntityLinks parses the key back into an lNodes position.
        /// </summary>
        private Dictionary<String, List<Shape>> shapeMap = new Dictionary<String, List<Shape>>();
        /// <summary>
        /// Maps a manager index, stored as a string, to the LHNR shapes linked to that manager.
        /// DrawLHNRLinks reads it.
        /// </summary>
        private Dictionary<String, List<Shape>> lhnrShapeMap = new Dictionary<String, List<Shape>>();
        /// <summary>
        /// Maps an LHNR name to the non-manager entity shapes it resolves to. It is used for LHNR
        /// labels and by DrawLHNRtoEntityLinks.
        /// </summary>
        private Dictionary<String, List<Shape>> entitylvl2ShapeMap = new Dictionary<string, List<Shape>>();

        /// <summary>
        /// Node rows that can appear as plain entities, keyed by IP. Rows whose product is one of
        /// the four excluded products go to deSelectedSipEntities instead.
        /// </summary>
        private Dictionary<String, NodesRow> sipEntities = new Dictionary<String, NodesRow>();
        /// <summary>
        /// Only the keys matter here, and the values are always empty strings. SortByType drops any
        /// product IP found in this map.
        /// </summary>
        private Dictionary<String, String> deSelectedSipEntities = new Dictionary<string, string>();
        /// <summary>
        /// LHNR name to the IPs it redirects to. The value is null when no redirect target was
        /// found, and DrawSipEntities skips such groups when dropping target shapes.
        /// </summary>
        private Dictionary<String, List<String>> lhnrGroups = new Dictionary<String, List<String>>();

        /// <summary>
        /// Manager index (its position in lNodes) to the LHNR names that manager links to.
        /// </summary>
        private Dictionary<int, List<String>> smToLhnrLinks = new Dictionary<int, List<String>>();
        /// <summary>
        /// Manager index to the product IPs it links to directly. SortByType filters it into the
        /// list that DrawSipEntities draws.
        /// </summary>
        private Dictionary<int, List<String>> smToProdLinks = new Dictionary<int, List<String>>();
        /// <summary>
        /// Manager index to the IPs of other session or communication managers it links to.
        /// </summary>
        private Dictionary<int, List<String>> smToSmLinks = new Dictionary<int, List<String>>();
        /// <summary>
        /// Pairs of a session or communication manager IP and a system manager IP. Duplicates are
        /// skipped when the pairs are added.
        /// </summary>
        private List<KeyValuePair<String, String>> smcmTosmgrLinks = new List<KeyValuePair<String, String>>();
        /// <summary>
        /// Pairs of a primary system manager IP and its secondary. They are collected while system
        /// managers are dropped and drawn as dotted links afterwards.
        /// </summary>
        private List<KeyValuePair<String, String>> smgrToSecSmgrLinks = new List<KeyValuePair<String, String>>();
      
        /// <summary>
        /// LHNR name to the manager IPs (ASM, CM or SMGR products) it resolves to. These targets
        /// get no entity shape of their own and are instead linked directly from the LHNR shape.
        /// </summary>
        private Dictionary<String, List<String>> lhnrToAsm = new Dictionary<String, List<String>>();
        /// <summary>
        /// Session manager node rows followed by communication manager node rows. Position i
        /// matches the value stored in smCmIndex for that manager, and every int-keyed link map
        /// depends on this.
        /// </summary>
        private List<NodesRow> lNodes = new List<NodesRow>();

        /// <summary>
        /// Hands the drawer to the base page, which gives access to the dataset, masters and mPage
        /// used throughout.
        /// </summary>
        protected ASCIDiagramPage(AVTDiagramDrawer diagramDrawer) : base(diagramDrawer)
        {
        }

        /// <summary>
        /// Page title is the fixed PAGE_NAME prefix followed by the configured customer name.
        /// </summary>
        protected override string PageName
        {
            get { return PAGE_NAME + AVTConfig.Instance.CustomerName; }
        }

        /// <summary>
        /// Builds the indexes in a set order: node classification, system manager index, session
        /// managers, then communication managers, then LHNR rows. The link maps cannot be built
        /// until the managers are indexed.
        /// </summary>
        protected override void DrawPageItems()
        {
            // Cached for the layout arithmetic in DrawSipEntities.
            nHeight = GetMaster(MASTER_ENTITY).PageHeight;

            List<CommunicationManagerRow> cmRows = new List<CommunicationManagerRow>();
            List<LHNRRow> lhnrIndex = new List<LHNRRow>();
            // smCmIndex shares one counter, AllIndex, across session and communication managers.
            // With two session managers and one communication manager, the values are 0, 1 and 2,
            // matching their lNodes positions.
            Dictionary<string, int> smCmIndex = new Dictionary<string, int>();
            Dictionary<string, int> lhnrindex = new Dictionary<string, int>();
            Dictionary<string, int> smgrindex = new Dictionary<string, int>();
            int LHNRIndex = 0;
            int AllIndex = 0;
            int SMGRIndex = 0;

            //SMMGR , CM and LHNR are not actually SipEntities. Not to get repeated while looping, Ommitting them
            foreach (NodesRow nr in m_diagramDrawer.AVTDataset.AVTables.Nodes.Rows)
            {
                // Managers, system managers and LHNR nodes are kept out of sipEntities because
                // they are drawn by their own loops, not as plain entities.
                if (nr.Product == PRODUCT_ASM1 || nr.Product == PRODUCT_SMGR || nr.Product == "LHNR" || nr.Product == PRODUCT_CM)
                {
                    // Dictionary.Add throws on a repeated key, so each Nodes IP must be unique
                    // here and in sipEntities.
                    deSelectedSipEntities.Add(nr.IPAddress, "");
                    continue;
                }
                else
                    sipEntities.Add(nr.IPAddress, nr);
            }
            // System managers get their own zero-based index, kept separate from the manager
            // index. ListAllSipEntities uses it only to check membership.
            foreach (SystemManagerRow smRow in m_diagramDrawer.AVTDataset.AVTables.SystemManager)
            {
                NodesRow smNodeRow = m_diagramDrawer.AVTDataset.AVTables.Nodes.FindByIPAddress(smRow.IPAddress);
                smgrindex.Add(smRow.IPAddress, SMGRIndex);
                SMGRIndex++;
            }
            // Session managers take the first indexes, so their shapes come first in the manager
            // row of the drawing.
            foreach (SessionManagerRow smRow in m_diagramDrawer.AVTDataset.AVTables.SessionManager)
            {
                NodesRow smNodeRow = m_diagramDrawer.AVTDataset.AVTables.Nodes.FindByIPAddress(smRow.IPAddress);
                smCmIndex.Add(smRow.IPAddress, AllIndex);
                AllIndex++;
                // FindByIPAddress may return null when a manager has no Nodes row. lNodes would
                // then hold a null, which the manager drawing loop skips.
                lNodes.Add(smNodeRow);
            }
            // AllIndex keeps counting after the session managers, so communication manager indexes
            // follow on without clashing.
            foreach (CommunicationManagerRow cmRow in m_diagramDrawer.AVTDataset.AVTables.CommunicationManager.Rows)
            {
                NodesRow cmNodeRow = m_diagramDrawer.AVTDataset.AVTables.Nodes.FindByIPAddress(cmRow.IPAddress);
                smCmIndex.Add(cmRow.IPAddress, AllIndex);
                AllIndex++;
                lNodes.Add(cmNodeRow);
                cmRows.Add(cmRow);
            }
            // An LHNR row is kept only if its parent is a known session or communication manager.
            // Only the first row for each FQDN is indexed.
            foreach (LHNRRow lhnrRow in m_diagramDrawer.AVTDataset.AVTables.LHNR.Rows)
            {
                if (smCmIndex.ContainsKey(lhnrRow.ParentNodeIP) && !lhnrindex.ContainsKey(lhnrRow.FQDN))
                {
                    lhnrindex.Add(lhnrRow.FQDN, LHNRIndex);
                    LHNRIndex++;
                    lhnrIndex.Add(lhnrRow);
                }
            }
            // The link maps must exist before SortByType reads smToProdLinks and before any
            // drawing step reads the other maps.
            ListAllSipEntities(smCmIndex, lhnrindex, smgrindex);

            // Keys of finalList are manager indexes and values are the product IPs left after
            // filtering.
            var finalList = SortByType();

            // Drops every shape and then draws every link; lhnrIndex is passed on as the lhnrs
            // list.
            DrawSipEntities(finalList, lhnrIndex);

        }
        /// <summary>
        /// Draw Sip Entities  
        /// </summary>
        /// <param name="finalList"></param>
        /// <param name="lhnrs"></param>
        protected void DrawSipEntities(Dictionary<int, List<String>> finalList, List<LHNRRow> lhnrs)
        {
            // Lays shapes out in pairs that spread outward from x = 0. The first pair sits at -2
            // and 2; each new pair moves the left slot out by 2 more and widens the gap by 4,
            // giving -4 and 4, then -6 and 6.
            Double lhnrGroupWidth = GetMaster(MASTER_ENTITY).PageWidth; //lhnrGroupWidth doesn't depend on page width. It is always fixed.
            Double minXEntities = 0.0;
            Double minYEntities = 0.0;
            Double maxX = 0.0;
            Double maxY = 0.0;
            Double minX = 0.0;
            Double originX = 0.0;
            Double offset;

            // maxX stores the left x of the current pair for the first loop, starting at -2.
            maxX = originX - 2.0;
            // offset is the vertical position for the first loop. It starts at 2 plus half the
            // entity master width and rises by half the master height per pair.
            offset = minXEntities + 2.0 + (GetMaster(MASTER_ENTITY).PageWidth / 2);

            double y = maxX;
            // multiple_by_pair_offset is the pair number, starting at 1, and sets the horizontal
            // step 4 * pair. pair_counter counts the shapes dropped so far.
            int multiple_by_pair_offset = 1, pair_counter = 0;

           
            #region LHNR
            //LHNRs : LHNRs will be placed first always to align correctly the links from ASM to LHNR to OTHER ENTITIES. 
            //As LHNR is split as group of SM (max 2)
            List<string> lhnrNodesList = new List<string>();
            // First loop: for each LHNR name, drop a shape for every resolved target that is not a
            // manager. Managers are only recorded in lhnrToAsm.
            var groupsListEnum = lhnrGroups.GetEnumerator();
            minX = lhnrGroupWidth / 2;
            Dictionary<string, Shape> lhnrNodeShapes = new Dictionary<string, Shape>();
            while (groupsListEnum.MoveNext())
            {
                var kvPair = groupsListEnum.Current;
                var businessGroupSMs = kvPair.Value;
                minYEntities = (minXEntities - 0.3) - (nHeight / 2);
                List<Shape> businessGroup = new List<Shape>();
                // A null list means the name had no redirect target. No shapes are dropped for it,
                // so it gets no entry in entitylvl2ShapeMap.
                if (businessGroupSMs != null)
                {
                    for (int i = 0; i < businessGroupSMs.Count; i++)
                    {
                        // A target shared by several LHNR names is drawn once. Later names reuse
                        // the shape, so links from each name still reach it.
                        if (lhnrNodeShapes.ContainsKey(businessGroupSMs[i]))
                        {
                            businessGroup.Add(lhnrNodeShapes[businessGroupSMs[i]]);
                            continue;
                        }
                        m_diagramDrawer.AVTDataset.ReportProgress(50, "Drawing SipEntity:{0}", new object[] { businessGroupSMs[i] });
                        // r is null when the target IP has no Nodes row. The shape is then drawn
                        // from the missing-entity master with "Unknown" text.
                        NodesRow r = m_diagramDrawer.AVTDataset.AVTables.Nodes.FindByIPAddress(businessGroupSMs[i]);
                        if (r != null)
                        {
                            //Continue if the IP Address is ASM!.
                            if (r.Product == PRODUCT_ASM || r.Product == PRODUCT_ASM1 || r.Product == PRODUCT_CM
                                || r.Product == PRODUCT_SMGR)
                            {
                                // Targets that are managers are recorded per name with no
                                // duplicates and get no entity shape. DrawLHNRtoAsmEntityLinks
                                // later links the LHNR shape to the manager's own shape.
                                if (lhnrToAsm.ContainsKey(kvPair.Key))
                                {
                                    var tempIPList = lhnrToAsm[kvPair.Key];
                                    if (tempIPList.Contains(r.IPAddress))
                                        continue;
                                    else
                                        tempIPList.Add(r.IPAddress);
                                    lhnrToAsm.Remove(kvPair.Key);
                                    lhnrToAsm.Add(kvPair.Key, tempIPList);
                                    continue;
                                }
                                else
                                {
                                    var tempIPList = new List<string>();
                                    tempIPList.Add(r.IPAddress);
                                    lhnrToAsm.Add(kvPair.Key, tempIPList);
                                    continue;
                                }
                            }
                        }

                        // Known node: entity master. Unknown node: missing-entity master, or null
                        // when ShowKnownNodesOnly is set, in which case the target is skipped and
                        // nothing in the layout advances.
                        var tmpMaster = r != null ? GetMaster(MASTER_ENTITY) : AVTConfig.Instance.ShowKnownNodesOnly ?  null : GetMaster(MASTER_MISSING_ENTITY);
                        if (tmpMaster != null)
                        {
                            if (minX > maxY)
                                maxY = minX;

                            // Every second shape starts a new pair. For the third shape,
                            // pair_counter is 2, so the pair number becomes 2, x moves to -4,
                            // offset rises by half the master height, and the next x becomes -4 +
                            // 8 = 4.
                            if (pair_counter % 2 == 0 && pair_counter > 0)
                            {
                                multiple_by_pair_offset += 1;
                                y = maxX - 2.0;
                                maxX = y;
                                offset += tmpMaster.PageHeight / 2;
                            }

                            // The variable y is passed as the horizontal coordinate and offset as
                            // the vertical one.
                            Shape tempShape = mPage.Drop(tmpMaster, y, offset);
                            lhnrNodesList.Add(businessGroupSMs[i]);
                            Shapes shapes = tempShape.Shapes;
                            // The master's sub-shapes 2, 3 and 4 carry product, name and details
                            // text, and each is written only when present.
                            Shape tempEText = shapes[2];
                            if (tempEText != null)
                                tempEText.Text = r == null ? "Unknown" : GetShortName(r.Product);
                            tempEText = shapes[3];
                            if (tempEText != null)
                                tempEText.Text = r == null ? "" : (String.IsNullOrEmpty(r.HostName) ? r.IPAddress : r.HostName);
                            tempEText = shapes[4];
                            if (tempEText != null)
                            {
                                if (r != null)
                                    tempEText.Text = LABEL_IP + r.IPAddress + "\nRelease:" + r.Version + "\nPlatform: " + r.Hardware + "\nSeid: " + r.SEID;
                                else
                                {
                                    tempEText.Text = LABEL_IP + businessGroupSMs[i];
                                    // Unknown targets are reported to the drawer so they can be
                                    // listed outside the diagram.
                                    m_diagramDrawer.UnknownIpList.Add(businessGroupSMs[i]);
                                }
                            }
                            businessGroup.Add(tempShape);
                            // Registering the shape by IP lets the entity loop below reuse it. It
                            // also stops a later name from dropping a second copy.
                            if (!lhnrNodeShapes.ContainsKey(businessGroupSMs[i]))
                                lhnrNodeShapes.Add(businessGroupSMs[i], tempShape);
                            minX += (lhnrGroupWidth + 0.3);
                            y = y + 4 * multiple_by_pair_offset;
                            pair_counter++;
                        }
                    }
                    // Only names with at least one drawn non-manager target are stored. The LHNR
                    // label logic relies on the first element of the stored list.
                    if (businessGroup != null && businessGroup.Count() > 0)
                    {
                        entitylvl2ShapeMap.Add(kvPair.Key, businessGroup);
                    }
                }
            }

            // These derived values (maxY, asmInitialX, minX) feed the bounds tracking. The drop
            // positions below come from the separate pair counters.
            maxY = maxY + (lhnrGroupWidth / 2) + 0.6;
            int numberOfAsmAndLhnrStencils = (lhnrGroups.Count + totalEntitieslvl1);
            double asmInitialX = (originX) - (numberOfAsmAndLhnrStencils * (lhnrGroupWidth + 0.3) / 2);

            Master tempMaster = GetMaster(MASTER_ENTITY);
            minYEntities = (minXEntities + (2.0 + tempMaster.PageHeight / 2));
            // minXEntities becomes 3 plus the entity master height and is the base for the LHNR
            // row's vertical position.
            minXEntities = (minXEntities + (3.0 + tempMaster.PageHeight));
            #endregion LHNR

            #region ASM & Direct Links
            //Drop LHNR and ASM stencils in the diagram.
            Dictionary<string, Shape> smShapes = new Dictionary<string, Shape>();
            // Second loop: one LHNR shape per name per manager link. A name linked from several
            // managers is drawn once and reused.
            var groupsListEnum2 = smToLhnrLinks.GetEnumerator();
            minX = asmInitialX + lhnrGroupWidth / 2;

            List<Shape> lhnrGroup2;
            Double lhnrminY = originX - 2.0, lhnrOffset = lhnrminY;
            Double lhnrY = minXEntities + 2.0 + tempMaster.PageHeight / 2;
            int multiplier = 1, counter = 0;
            int LHNRPairCounter = 1;
            while (groupsListEnum2.MoveNext())
            {
                lhnrGroup2 = new List<Shape>();
                var kvPair = groupsListEnum2.Current;
                var businessGroupSMs2 = kvPair.Value;
                minYEntities = (minXEntities - 0.3) - (nHeight / 2);
                for (int i = 0; i < businessGroupSMs2.Count; i++)
                {
                    m_diagramDrawer.AVTDataset.ReportProgress(50, "Drawing LHNR:{0}", new object[] { businessGroupSMs2[i] });
                    Shape smTemplate = null;
                    // smShapes is keyed by LHNR name, not by IP. DrawLHNRtoEntityLinks and
                    // DrawLHNRtoAsmEntityLinks look names up in it.
                    if (smShapes.ContainsKey(businessGroupSMs2[i]))
                        smTemplate = smShapes[businessGroupSMs2[i]];
                    else
                    {
                        if (minX > maxY)
                            maxY = minX;
                        Master tmpMa;
                        // A name with a row in the LHNR table gets the LHNR master. Otherwise it
                        // gets the missing-LHNR master, or is skipped under ShowKnownNodesOnly,
                        // which also leaves it out of lhnrGroup2.
                        bool lhnrexists = m_diagramDrawer.AVTDataset.LHNRExists(businessGroupSMs2[i]);
                        if (lhnrexists)
                            tmpMa = GetMaster(MASTER_LHNR);
                        else
                        {
                            if (AVTConfig.Instance.ShowKnownNodesOnly)
                                continue;
                            tmpMa = GetMaster(MASTER_MISSING_LHNR);
                        }
                        
                        // Same pair layout as the first loop, using counter and LHNRPairCounter.
                        // The counter is not reset afterwards, so entity shapes continue on from
                        // the LHNR shapes.
                        if (counter % 2 == 0 && counter > 0)
                        {
                            LHNRPairCounter += 1;

                            lhnrOffset = (lhnrminY - 2.0);
                            lhnrminY = lhnrOffset;

                            lhnrY += (tempMaster.PageHeight / 2);
                        }
                        // lhnrOffset is the horizontal position and lhnrY the vertical one,
                        // starting 2 plus half the entity master height above minXEntities.
                        smTemplate = mPage.Drop(tmpMa, lhnrOffset, lhnrY);
                        Shapes shapes = smTemplate.Shapes;
                        Shape tempEText = shapes[3];
                        if (lhnrexists)
                        {
                            // A known LHNR is labelled with the product text of the first entity
                            // it resolves to. If it resolves only to managers, the type of the
                            // first recorded manager is used instead.
                            Shape asmshape = entitylvl2ShapeMap.ContainsKey(businessGroupSMs2[i]) ? entitylvl2ShapeMap[businessGroupSMs2[i]][0] : null;
                            if (asmshape != null)
                            {
                                if (tempEText != null)
                                    tempEText.Text = asmshape.Shapes[2] == null ? "" : asmshape.Shapes[2].Text;
                            }
                            else if (lhnrToAsm.ContainsKey(businessGroupSMs2[i]) && tempEText != null)
                            {
                                // The manager type is found by checking the session, communication
                                // and system manager tables in that order. The label stays
                                // unchanged if none of them matches.
                                if (m_diagramDrawer.AVTDataset.AVTables.SessionManager.FindByIPAddress(lhnrToAsm[businessGroupSMs2[i]][0]) != null)
                                    tempEText.Text = PRODUCT_ASM;
                                else if (m_diagramDrawer.AVTDataset.AVTables.CommunicationManager.FindByIPAddress(lhnrToAsm[businessGroupSMs2[i]][0]) != null)
                                    tempEText.Text = "CM";
                                else if (m_diagramDrawer.AVTDataset.AVTables.SystemManager.FindByIPAddress(lhnrToAsm[businessGroupSMs2[i]][0]) != null)
                                    tempEText.Text = "SMGR";
                            }
                        }
                        else
                        {
                            // An unknown LHNR writes its fixed label into sub-shape 2 rather than
                            // 3.
                            tempEText = shapes[2];
                            if (tempEText != null)
                                tempEText.Text = "LHNR";
                        }
                        tempEText = shapes[4];
                        if (tempEText != null)
                            tempEText.Text = "FQDN : " + businessGroupSMs2[i];
                        // The name is registered only when it is first drawn. Later managers
                        // linking to the same name take the branch above and reuse this shape.
                        if (!smShapes.ContainsKey(businessGroupSMs2[i]))
                            smShapes.Add(businessGroupSMs2[i], smTemplate);
                        minX += (lhnrGroupWidth + 0.3);
                        lhnrOffset += 4 * LHNRPairCounter;
                        counter++;
                    }
                    // smTemplate stays null only when the name was skipped, so lhnrGroup2 never
                    // holds nulls.
                    if(smTemplate != null)
                        lhnrGroup2.Add(smTemplate);
                }
                // The int manager index is stored as a string key. DrawLHNRLinks converts it back
                // with Convert.ToInt32.
                lhnrShapeMap.Add(kvPair.Key.ToString(), lhnrGroup2);
            }
            maxY = maxY + (lhnrGroupWidth / 2) + 0.6;

            // checkNodes holds entity shapes dropped in this loop, keyed by IP, so a product
            // linked from several managers is drawn once.
            Dictionary<string, Shape> checkNodes = new Dictionary<string, Shape>();
            var groupsListEnum3 = finalList.GetEnumerator();
            while (groupsListEnum3.MoveNext())
            {
                var tempStencils = new List<Shape>();
                var kvPair = groupsListEnum3.Current;
                var businessGroupSMs2 = kvPair.Value;
                minYEntities = (minXEntities - 0.3) - (nHeight / 2);
                for (int i = 0; i < businessGroupSMs2.Count; i++)
                {
                    m_diagramDrawer.AVTDataset.ReportProgress(50, "Drawing Entities:{0}", new object[] { businessGroupSMs2[i] });

                    Shape tempShape = null;
                    // Shapes already dropped for LHNR targets are reused before a new one is
                    // dropped. An entity reached both directly and through an LHNR therefore stays
                    // a single shape.
                    if (checkNodes.ContainsKey(businessGroupSMs2[i]))
                        tempShape = checkNodes[businessGroupSMs2[i]];
                    else if (lhnrNodeShapes.ContainsKey(businessGroupSMs2[i]))
                        tempShape = lhnrNodeShapes[businessGroupSMs2[i]];
                    else
                    {
                        NodesRow r = m_diagramDrawer.AVTDataset.AVTables.Nodes.FindByIPAddress(businessGroupSMs2[i]);
                        Master tmpMaster = null;
                        if (r != null)
                            tmpMaster = GetMaster(MASTER_ENTITY);
                        else
                        {
                            if (AVTConfig.Instance.ShowKnownNodesOnly)
                                continue;
                            tmpMaster = GetMaster(MASTER_MISSING_ENTITY);
                        }

                        if (minX > maxY)
                            maxY = minX;

                        if (tmpMaster != null)
                        {
                            // After every 50 shapes (counted together with the LHNR shapes), the
                            // pattern starts a new block 5 units lower. Because counter is then
                            // even, the row check right after also fires: the block's first pair
                            // sits at -4 and 4 with step 8, and lhnrY rises by half the entity
                            // master height.
                            if(counter >= 50 * multiplier)
                            {
                                lhnrminY = originX - 2.0;
                                lhnrY -= 5;
                                lhnrOffset = lhnrminY;
                                LHNRPairCounter = 1;
                                multiplier++;
                            }

                            // tempMaster is still the entity master here, so each new pair rises
                            // by half its height.
                            if (counter % 2 == 0 && counter > 0)
                            {
                                LHNRPairCounter += 1;

                                lhnrOffset = (lhnrminY - 2.0);
                                lhnrminY = lhnrOffset;

                                lhnrY += (tempMaster.PageHeight / 2);
                            }

                            tempShape = mPage.Drop(tmpMaster, lhnrOffset, lhnrY);

                            lhnrNodesList.Add(businessGroupSMs2[i]);
                            Shapes shapes = tempShape.Shapes;
                            Shape tempEText = shapes[2];
                            if (tempEText != null)
                                tempEText.Text = r == null ? "Unknown" : GetShortName(r.Product);
                            tempEText = shapes[3];
                            if (tempEText != null)
                                tempEText.Text = r == null ? "" : (String.IsNullOrEmpty(r.HostName) ? r.IPAddress : r.HostName);
                            tempEText = shapes[4];
                            if (tempEText != null)
                            {
                                if (r != null)
                                    tempEText.Text = LABEL_IP + r.IPAddress + "\nRelease:" + r.Version + "\nPlatform: " + r.Hardware + "\nSeid: " + r.SEID;
                                else
                                {
                                    tempEText.Text = LABEL_IP + businessGroupSMs2[i];
                                    m_diagramDrawer.UnknownIpList.Add(businessGroupSMs2[i]);
                                }
                            }
                            // Entities are recorded only in checkNodes. lhnrNodesList also records
                            // them, which keeps them out of the isolated-node loop.
                            checkNodes.Add(businessGroupSMs2[i], tempShape);
                            minX += (lhnrGroupWidth + 0.3);
                            lhnrOffset = lhnrOffset + (4 * LHNRPairCounter);
                            counter++;
                        }
                    }
                    // Reused shapes are added here too, so the manager is linked to every product
                    // it reaches even when another manager caused the drop.
                    tempStencils.Add(tempShape);
                }
                // Key is the manager index as a string, which DrawSMtoEntityLinks expects.
                shapeMap.Add(kvPair.Key.ToString(), tempStencils);
                maxY += 0.5;
            }
            // The manager row is placed relative to the last entity row's vertical position.
            minXEntities = lhnrY;
            if (lhnrOffset > maxY)
                maxY = lhnrOffset;

            // From here on, tempMaster is the ASM master. Later spacing that reads
            // tempMaster.PageHeight, including the system manager row, uses its height.
            tempMaster = GetMaster(MASTER_ASM);
            Master tempCMMaster = GetMaster(MASTER_CM);

            double tempmin = originX - 2.0;

            // Manager shapes sit 2 plus half the ASM master height above the last entity row.
            minYEntities = minXEntities + (2 + tempMaster.PageHeight / 2);

            double tempminX = tempmin;
            
            Dictionary<string, Shape> asmCmShapes = new Dictionary<string, Shape>();
            int multiplier1 = 1, ASMcounter = 1;
            // Managers are dropped in lNodes order, that is by index, using the same pair pattern
            // and a reset every 50 managers.
            for (int i = 0; i < lNodes.Count; i++)
            {
                // The block reset and row break use i, the position in lNodes, so a null entry
                // still counts toward both.
                if (i >= 50 * multiplier1)
                {
                    tempmin = originX - 2.0;
                    minYEntities -= 5;
                    tempminX = tempmin;
                    ASMcounter = 1;
                    multiplier1++;
                }
                if (i % 2 == 0 && i > 0)
                {
                    ASMcounter += 1;

                    tempminX = (tempmin - 2.0);
                    tempmin = tempminX;

                    minYEntities += (tempMaster.PageHeight / 2);
                }
                    
                // A null entry means the manager had no Nodes row. Nothing is dropped and tempminX
                // does not advance, but the position still counts toward pairing.
                NodesRow tempNode = lNodes[i];
                if (tempNode == null)
                    continue;
                m_diagramDrawer.AVTDataset.ReportProgress(66, "Drawing {0}:{1}", new object[] { tempNode.Product, lNodes[i].IPAddress });
                Shape tempTemplate;
                // Only ASM and ASM1 products get the ASM master. Every other product in lNodes,
                // including communication managers, gets the CM master.
                if (tempNode.Product == PRODUCT_ASM || tempNode.Product == PRODUCT_ASM1)
                {
                    tempTemplate = mPage.Drop(tempMaster, tempminX, minYEntities);
                    string asmPageName = "ASM_" + tempNode.IPAddress; // This naming convention is used in the multi-page diagram generation
                    // Double-clicking the shape opens the page named after the manager's IP.
                    tempTemplate.GotoPageOnDblClick(asmPageName);
                    var screenTip = "Double click here to see " + asmPageName + " specific view diagram.";
                    tempTemplate.ScreenTip = "\"" + screenTip + "\"";
                }
                else
                {
                    tempTemplate = mPage.Drop(tempCMMaster, tempminX, minYEntities);
                    string cmPageName = "CM_" + tempNode.IPAddress; // This naming convention is used in the multi-page diagram generation
                    tempTemplate.GotoPageOnDblClick(cmPageName);
                    var screenTip = "Double click here to see " + cmPageName + " specific view diagram.";
                    tempTemplate.ScreenTip = "\"" + screenTip + "\"";
                }
                // Recording the IP here keeps managers out of the isolated-node loop.
                lhnrNodesList.Add(tempNode.IPAddress);
                // Add throws if an IP occurs twice in lNodes, for example when the same IP is
                // listed as both a session and a communication manager.
                asmCmShapes.Add(tempNode.IPAddress, tempTemplate);
                Shapes shapes = tempTemplate.Shapes;
                Shape tempEText = shapes[3];
                if (tempEText != null)
                    tempEText.Text = String.IsNullOrEmpty(tempNode.HostName) ? tempNode.IPAddress : tempNode.HostName;
                tempEText = shapes[4];
                if (tempEText != null)
                {
                    if (tempNode.Product == PRODUCT_ASM || tempNode.Product == PRODUCT_ASM1)
                    {
                        // The SM100 address is read from the session manager table row for the
                        // same IP.
                        SessionManagerRow asmNode = m_diagramDrawer.AVTDataset.AVTables.SessionManager.FindByIPAddress(tempNode.IPAddress);
                        tempEText.Text = LABEL_RELEASE + tempNode.Version + "\nPlatform: " + tempNode.Hardware + "\nMgmt IP Address: " + tempNode.IPAddress + "\nSM 100 IP Address: " + asmNode.SM100IpAddr + "\nSeid: " + tempNode.SEID;
                    }
                    else
                        tempEText.Text = LABEL_RELEASE + tempNode.Version + "\nPlatform: " + tempNode.Hardware + "\nMgmt IP Address: " + tempNode.IPAddress + "\nSeid: " + tempNode.SEID;
                }
                // Moves to the right slot of the pair; with ASMcounter 1, -2 becomes 2.
                tempminX = tempminX + 4 * ASMcounter;

            }

            // The system manager row is stacked above the last manager row.
            minXEntities = minYEntities;
            m_diagramDrawer.AVTDataset.ReportProgress(70, "Drawing System Manager/s...", new object[] { });
            Master smgrMaster = GetMaster(MASTER_SMGR);

            tempmin = originX - 2.0;

            // The vertical gap uses the ASM master height, because tempMaster was reassigned
            // above.
            double smgrY = minXEntities + (2.0 + tempMaster.PageHeight / 2);

            double tempminX2 = tempmin;

            Dictionary<string, Shape> smgrShapes = new Dictionary<string, Shape>();
            int secondarySMGR = 1, counterSMGR = 0;
            // System managers follow the pair pattern with no block reset, so all of them share
            // one widening fan.
            foreach (var smNode in m_diagramDrawer.AVTDataset.AVTables.SystemManager)
            {
                // counterSMGR counts only drawn system managers, so skipped rows do not shift the
                // pairing.
                if (counterSMGR % 2 == 0 && counterSMGR > 0)
                {
                    secondarySMGR += 1;

                    tempminX2 = (tempmin - 2.0);
                    tempmin = tempminX2;

                    smgrY += (smgrMaster.PageHeight / 2);
                }

                NodesRow tempNode = m_diagramDrawer.AVTDataset.AVTables.Nodes.FindByIPAddress(smNode.IPAddress);
                // A system manager with no Nodes row is not drawn.
                if (tempNode == null)
                    continue;
                m_diagramDrawer.AVTDataset.ReportProgress(66, "Drawing {0}:{1}", new object[] { tempNode.Product, tempNode.IPAddress });
                // smgrShapes is keyed by IP and is the lookup used for manager-to-system-manager
                // and primary-to-secondary links.
                Shape tempShape = mPage.Drop(smgrMaster, tempminX2, smgrY);
                lhnrNodesList.Add(tempNode.IPAddress);
                smgrShapes.Add(tempNode.IPAddress, tempShape);
                Shapes shapes = tempShape.Shapes;
                Shape tempEText = shapes[3];
                if (tempEText != null)
                    tempEText.Text = tempNode.HostName;
                tempEText = shapes[4];
                if (tempEText != null)
                    tempEText.Text = LABEL_RELEASE + tempNode.Version + "\nPlatform: " + tempNode.Hardware + "\nIP:" + tempNode.IPAddress + "\nConfiguration: " + tempNode.ProductID + "\nSeid: " + tempNode.SEID;
                String secondarySMAddress = m_diagramDrawer.AVTDataset.GetSecondarySystemManager(tempNode.IPAddress);
                // An empty result means there is no secondary. Otherwise the pair is stored for
                // DrawPriSecSMGRConnection.
                if (secondarySMAddress != string.Empty)
                    smgrToSecSmgrLinks.Add(new KeyValuePair<string, string>(tempNode.IPAddress, secondarySMAddress)); // Used while drawing connection between two System Manager/s 
                counterSMGR++;

                // After the loop, tempminX2 and smgrY point at the next free slot, which is where
                // the Acronyms text is dropped.
                tempminX2 = tempminX2 + 4 * secondarySMGR;
            }

            Master entityMaster = GetMaster(MASTER_ENTITY);
            m_diagramDrawer.AVTDataset.ReportProgress(80, "Drawing Isolated Node/s...", new object[] { });
            // Isolated nodes are every Nodes row not already drawn as an LHNR target, entity,
            // manager or system manager, placed around y = -3.
            minX = originX - 2.0;
            double minY = -3.0;
            double isolatedX = minX;

            int panel = 1, isolatedPageCounter = 1;
            int valueLoop = 0;
            Shape leftNode;
            foreach (NodesRow node in m_diagramDrawer.AVTDataset.AVTables.Nodes)
            {
                // lhnrNodesList is a List, so each check is a linear scan over every IP drawn so
                // far.
                if (!lhnrNodesList.Contains(node.IPAddress))
                {
                    if (valueLoop >= 50 * isolatedPageCounter)
                    {
                        minX = originX - 2.0;
                        minY -= 5;
                        isolatedX = minX;
                        panel = 1;
                        isolatedPageCounter++;
                    }
                    // minY does not change between pairs, so each pair lands farther out on the
                    // same line: -2 and 2, then -4 and 4. Only the reset every 50 nodes moves down
                    // 5 units.
                    if (valueLoop % 2 == 0 && valueLoop > 0)
                    {
                        panel += 1;
                        isolatedX = (minX - 2.0);
                        minX = isolatedX;
                    }
                    // An isolated node gets no links, only its three text fields.
                    leftNode = mPage.Drop(entityMaster, isolatedX, minY);

                    Shapes shapes = leftNode.Shapes;
                    Shape tempEText = shapes[2];
                    if (tempEText != null)
                        tempEText.Text = GetShortName(node.Product);
                    tempEText = shapes[3];
                    if (tempEText != null)
                        tempEText.Text = node.HostName;
                    tempEText = shapes[4];
                    if (tempEText != null)
                        tempEText.Text = LABEL_RELEASE + node.Version + "\nPlatform: " + node.Hardware + "\nIP:" + node.IPAddress + "\nConfiguration: " + node.ProductID + "\nSeid: " + node.SEID;
                    valueLoop++;
                    isolatedX = isolatedX + 4 * panel;
                }
            }
        #endregion

            // All shapes exist before any link is drawn, because each link method looks up both
            // endpoints in the shape dictionaries.
            DrawPriSecSMGRConnection(smgrShapes);
            DrawSMLinks(asmCmShapes, smgrShapes);
            DrawSMtoEntityLinks(asmCmShapes);
            DrawLHNRLinks(asmCmShapes);
            DrawLHNRtoEntityLinks(smShapes, lhnrs);
            DrawSMtoSMLinks(asmCmShapes);
            DrawLHNRtoAsmEntityLinks(smgrShapes, asmCmShapes, smShapes);

            // Add Text in page 1 and 
            Shape tStencil = mPage.Drop(GetMaster("text"), tempminX2, smgrY);
            // The text shape is dropped at the next free system manager slot and opens the
            // AcronymsTable page on double-click.
            tStencil.Text = "Acronyms";
            tStencil.GotoPageOnDblClick("AcronymsTable");

            m_diagramDrawer.AVTDataset.ReportProgress(50, "Completed drawing the data", new object[] { });
        }

        /// <summary>
        /// Links each LHNR shape to the manager shapes it resolves to, looking first among session
        /// and communication managers, then system managers. Every key of lhnrToAsm must have an
        /// entry in lhnrShapes.
        /// </summary>
        protected void DrawLHNRtoAsmEntityLinks(Dictionary<String, Shape> smgrShapes, Dictionary<String, Shape> smShapes, Dictionary<String, Shape> lhnrShapes)
        {
            int lineColorCounter = 1;
            var groupsListEnum = lhnrToAsm.GetEnumerator();
            while (groupsListEnum.MoveNext())
            {
                m_diagramDrawer.AVTDataset.ReportProgress(35, "Drawing LHNR to ASM links...", new object[] { });
                var kvPair = groupsListEnum.Current;
                // With no manager shapes at all, the whole method returns on the first entry.
                if (smShapes == null || smShapes.Count < 1)
                    return;
                String key = kvPair.Key;
                var asmIPList = kvPair.Value;
                // One color per LHNR name, so all of its links share a color.
                lineColorCounter = GetLineColor(lineColorCounter);
                for (int i = 0; i < asmIPList.Count; i++)
                {
                    // A target found in neither dictionary is skipped without a link.
                    if (smShapes.ContainsKey(asmIPList[i]))
                        DrawFlow(lhnrShapes[key], smShapes[asmIPList[i]], lineColorCounter);
                    else if (smgrShapes.ContainsKey(asmIPList[i]))
                        DrawFlow(lhnrShapes[key], smgrShapes[asmIPList[i]], lineColorCounter);
                }
            }
        }

        /// <summary>
        /// Draws a horizontal link from each manager to the managers it links to. Keys are lNodes
        /// positions, so lNodes[k] must be non-null and every target IP must have a shape.
        /// </summary>
        protected void DrawSMtoSMLinks(Dictionary<string, Shape> smShapes)
        {
            int lineColorCounter = 1;
            var groupsListEnum = smToSmLinks.GetEnumerator();
            while (groupsListEnum.MoveNext())
            {
                m_diagramDrawer.AVTDataset.ReportProgress(35, "Drawing ASM to ASM links...", new object[] { });
                var kvPair = groupsListEnum.Current;
                if (smShapes == null || smShapes.Count < 1)
                    return;
                var k = Convert.ToInt32(kvPair.Key);
                var DestSMList = kvPair.Value;
                lineColorCounter = GetLineColor(lineColorCounter);
                for (int i = 0; i < DestSMList.Count; i++)
                {
                    // Source shape: manager index, then its lNodes row IP, then the asmCmShapes
                    // entry.
                    DrawHorizontalFlow(smShapes[lNodes[Convert.ToInt32(k)].IPAddress], smShapes[DestSMList[i]], MASTER_LINK, lineColorCounter);
                }
            }
        }

        /// <summary>
        /// Links each entity shape to the manager whose index is the string key of its shapeMap
        /// group. Each group gets one color.
        /// </summary>
        protected void DrawSMtoEntityLinks(Dictionary<String, Shape> smShapes)
        {
            int lineColorCounter = 1;
            var groupsListEnum = shapeMap.GetEnumerator();
            while (groupsListEnum.MoveNext())
            {
                m_diagramDrawer.AVTDataset.ReportProgress(35, "Drawing ASM to Product links...", new object[] { });
                var kvPair = groupsListEnum.Current;
                if (smShapes == null || smShapes.Count < 1)
                    return;
                String key = kvPair.Key;
                var productList = kvPair.Value;
                lineColorCounter = GetLineColor(lineColorCounter);
                for (int i = 0; i < productList.Count; i++)
                {
                    // The link runs from the product shape to the manager shape; lNodes[key] must
                    // be non-null.
                    DrawFlow(productList[i], smShapes[lNodes[Convert.ToInt32(key)].IPAddress], lineColorCounter);
                }
            }
        }

        /// <summary>
        /// Links each entity shape reached through an LHNR name to that name's LHNR shape. The
        /// dictionary passed in is keyed by LHNR name.
        /// </summary>
        protected void DrawLHNRtoEntityLinks(Dictionary<String, Shape> lhnrNodeShapes, List<LHNRRow> lhnrs)
        {
            int lineColorCounter = 1;
            var groupsListEnum = entitylvl2ShapeMap.GetEnumerator();
            // Returns before any drawing when no LHNR shapes exist.
            if (lhnrNodeShapes == null || lhnrNodeShapes.Count < 1)
                return;
            while (groupsListEnum.MoveNext())
            {
                m_diagramDrawer.AVTDataset.ReportProgress(35, "Drawing the links", new object[] { });
                var kvPair = groupsListEnum.Current;
                String key = kvPair.Key;
                var nodeList = kvPair.Value;
                lineColorCounter = GetLineColor(lineColorCounter);
                for (int i = 0; i < nodeList.Count; i++)
                {
                    // Requires an LHNR shape for every name in entitylvl2ShapeMap.
                    DrawFlow(nodeList[i], lhnrNodeShapes[key], lineColorCounter);
                }
            }
        }

        /// <summary>
        /// Links each LHNR shape to the manager whose index is the string key of its lhnrShapeMap
        /// group.
        /// </summary>
        protected void DrawLHNRLinks(Dictionary<String, Shape> smShapes)
        {
            int lineColorCounter = 1;
            var groupsListEnum = lhnrShapeMap.GetEnumerator();
            while (groupsListEnum.MoveNext())
            {
                m_diagramDrawer.AVTDataset.ReportProgress(35, "Drawing the links", new object[] { });
                var kvPair = groupsListEnum.Current;
                if (smShapes == null || smShapes.Count < 1)
                    return;
                var k = Convert.ToInt32(kvPair.Key);
                var smList = kvPair.Value;
                lineColorCounter = GetLineColor(lineColorCounter);
                for (int i = 0; i < smList.Count; i++)
                {
                    // Runs from the LHNR shape to the manager shape found through lNodes[k].
                    DrawFlow(smList[i], smShapes[lNodes[Convert.ToInt32(k)].IPAddress], lineColorCounter);
                }
            }
        }

        /// <summary>
        /// Returns the next color number in a cycle from 2 to 13. Starting from 1 it gives 2, 3, up
        /// to 13. An input of 13 exceeds 12, is reset to 1, and returns 2.
        /// </summary>
        protected int GetLineColor(int LineColor)
        {
            // To draw the links with 12 unique combinations
            LineColor = LineColor > 12 ? 1 : LineColor;
            return ++LineColor;
        }

        /// <summary>
        /// Draws a dotted link from each primary system manager to its secondary, colored through
        /// GetLineColor.
        /// </summary>
        protected void DrawPriSecSMGRConnection(Dictionary<String, Shape> smgrShapes)
        {
            int lineColorCounter = 1;
            m_diagramDrawer.AVTDataset.ReportProgress(35, "Drawing Primary SMGR to secondary SMGR links...", new object[] { });

            foreach (KeyValuePair<string, string> smgrPair in smgrToSecSmgrLinks)
            {
                lineColorCounter = GetLineColor(lineColorCounter);
                // Both ends must have been dropped; a secondary with no Nodes row gets no shape,
                // and the pair is skipped.
                if(smgrShapes.ContainsKey(smgrPair.Key) && smgrShapes.ContainsKey(smgrPair.Value))
                    DrawFlow(smgrShapes[smgrPair.Key], smgrShapes[smgrPair.Value], MASTER_DOTTED_LINK, lineColorCounter);
            }
        }

        /// <summary>
        /// Links managers to system managers. The list is sorted by the source IP string, so links
        /// from the same source come one after another and share a color.
        /// </summary>
        protected void DrawSMLinks(Dictionary<String, Shape> smShapes, Dictionary<String, Shape> smgrShapes)
        {
            String tKey = String.Empty;
            int color = 1;
            //OrderBy the key, as the links should be drawn acc. to the index of the ASM/CM instead of IP Address.
            smcmTosmgrLinks = smcmTosmgrLinks.OrderBy(x => x.Key).ToList();

            // The sorted list replaces the field, so its order stays changed after this method.
            foreach (KeyValuePair<String, String> smcmTosmgrLink in smcmTosmgrLinks)
            {
                String sourceIP = smcmTosmgrLink.Key;
                String destIP = smcmTosmgrLink.Value;
                // color starts at 1 and goes up by one each time the source changes, giving 2 for
                // the first source.
                if (tKey != sourceIP)
                    color++;
                m_diagramDrawer.AVTDataset.ReportProgress(35, "Drawing the link from {0} to {1}", new object[] { sourceIP, destIP });
                DrawFlow(smShapes[sourceIP], smgrShapes[destIP], color);
                tKey = sourceIP;
            }
        }

        /// <summary>
        /// Drops four corner shapes from the left-panel master, joins them into a rectangle, and
        /// returns a fifth shape dropped 0.1 right of the bottom edge's midpoint.
        /// </summary>
        protected Shape DrawBorder(Double minX, Double minY, Double maxX, Double maxY)
        {
            Shape tl = mPage.Drop(GetMaster(MASTER_LEFT_PANEL), minX, minY);
            Shape tr = mPage.Drop(GetMaster(MASTER_LEFT_PANEL), maxX, minY);
            Shape dr = mPage.Drop(GetMaster(MASTER_LEFT_PANEL), maxX, maxY);
            Shape dl = mPage.Drop(GetMaster(MASTER_LEFT_PANEL), minX, maxY);
            Shape borderText = mPage.Drop(GetMaster(MASTER_LEFT_PANEL), ((minX + maxX) / 2 + 0.1), maxY);

            DrawFlow(tl, tr);
            DrawFlow(tl, dl);
            DrawFlow(tr, dr);
            DrawFlow(dr, dl);
            return borderText;
        }

        /// <summary>
        /// Turns smToProdLinks into the per-manager product lists that DrawSipEntities draws.
        /// Managers and excluded node types are dropped, and groups left empty are removed.
        /// </summary>
        protected Dictionary<int, List<String>> SortByType()
        {
            var finalSortedList = new Dictionary<int, List<String>>();
            var groupsListEnum = smToProdLinks.GetEnumerator();
            List<string> tMastersCount = new List<string>();
            while (groupsListEnum.MoveNext())
            {
                var kvPair = groupsListEnum.Current;
                int oKey = kvPair.Key;
                var businessGroupSMs = kvPair.Value;
                List<string> tempGroupSMs = new List<string>();
                for (int i = 0; i < businessGroupSMs.Count; i++)
                {
                    // Known entities are dropped if their product is ASM, ASM1 or CM.
                    if (sipEntities.ContainsKey(businessGroupSMs[i]))
                    {
                        NodesRow r = sipEntities[businessGroupSMs[i]];
                        if (r.Product.Equals(PRODUCT_ASM) || r.Product.Equals(PRODUCT_ASM1) || r.Product.Equals(PRODUCT_CM))
                            continue;
                    }
                    else if (deSelectedSipEntities.ContainsKey(businessGroupSMs[i]))
                        continue;
                    // IPs with no Nodes row are in neither map and are kept, to be drawn as
                    // missing entities.
                    tempGroupSMs.Add(businessGroupSMs[i]);
                    // totalEntitieslvl1 counts each IP once, however many managers link to it.
                    if (!tMastersCount.Contains(businessGroupSMs[i]))
                    {
                        tMastersCount.Add(businessGroupSMs[i]);
                        totalEntitieslvl1 += 1;
                    }
                }
                // Managers whose links were all filtered out get no key, so later lookups must use
                // ContainsKey.
                if (tempGroupSMs.Count > 0)
                    finalSortedList.Add(oKey, tempGroupSMs);
            }
            return finalSortedList;
        }

        /// <summary>
        /// Groups the keys of the input by their set of target ints. For example, {a:[2,1],
        /// b:[1,2], c:[3]} gives {"1,2":[a,b], "3":[c]}. The input lists are sorted in place, so
        /// the caller's data is changed.
        /// </summary>
        protected Dictionary<String, List<String>> ReverseTheGroup(Dictionary<String, List<int>> groups)
        {
            var returnList = new Dictionary<String, List<String>>();
            var groupsListEnum = groups.GetEnumerator();
            while (groupsListEnum.MoveNext())
            {
                var kvPair = groupsListEnum.Current;
                var targets = kvPair.Value;
                targets.Sort();
                // The key is the sorted ints joined by commas; an empty list gives an empty-string
                // key.
                string newKey = "";
                for (int i = 0; i < targets.Count; i++)
                {
                    newKey += Convert.ToString(targets[i]);
                    if (i != (targets.Count - 1))
                        newKey += ",";
                }
                // Input keys that share a target set are added to the same list, in the order the
                // input is enumerated.
                if (returnList.ContainsKey(newKey))
                {
                    var tList = returnList[newKey];
                    tList.Add(kvPair.Key);
                    returnList.Remove(newKey);
                    returnList.Add(newKey, tList);
                }
                else
                {
                    var tList = new List<string>();
                    tList.Add(kvPair.Key);
                    returnList.Add(newKey, tList);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Sorts every entity link into one map: LHNR links for names that do not parse as IPs,
        /// manager-to-system-manager pairs, manager-to-manager links, or manager-to-product links.
        /// It expects the three index dictionaries to be filled already.
        /// </summary>
        protected void ListAllSipEntities(Dictionary<String, int> smCmIndex, Dictionary<String, int> lhnrIndex,
            Dictionary<String, int> smgrIndex)
        {
            //Link setup rows are all SMGR/LHNR, SMGR/CM, SMGR/ASM these are works as predecessors..
            //Except the case for Redirect IP.
            foreach (EntityLinkRow elR in m_diagramDrawer.AVTDataset.AVTables.EntityLink)
            {
                // Both ends are normalized to the IP of their Nodes row when GetNodeforIP finds
                // one; otherwise the raw value is kept.
                String smIP = elR.NearIP, productIP = elR.FarIP;
                NodesRow tNode = m_diagramDrawer.AVTDataset.GetNodeforIP(smIP);
                NodesRow tprodNode = m_diagramDrawer.AVTDataset.GetNodeforIP(productIP);
                smIP = tNode != null ? tNode.IPAddress : smIP;
                productIP = tprodNode != null ? tprodNode.IPAddress : productIP;
                // The manager end must be the source. If only the far end is a manager, the ends
                // are swapped. If neither end is one, the row is ignored. After this step smIP is
                // always a key of smCmIndex.
                if (!smCmIndex.ContainsKey(smIP))
                {
                    if (smCmIndex.ContainsKey(productIP))
                    {
                        //swap the IP Address location, only SMs are source of the links.
                        var v = productIP;
                        productIP = smIP;
                        smIP = v;
                    }
                    else continue;
                }
                IPAddress tmpIP;
                NodesRow tmpNode = m_diagramDrawer.AVTDataset.GetNodeforIP(productIP);
                // A far end that does not parse as an IP is treated as an LHNR name and resolved
                // through FindRedirectingIPs for this manager.
                if (!IPAddress.TryParse(productIP, out tmpIP))
                {
                    //Check if product ip resolved or not!
                    List<String> targetIP = m_diagramDrawer.AVTDataset.FindRedirectingIPs(smIP, productIP);
                    if (targetIP != null && targetIP.Count() > 0)
                    {
                        //If the Redirected IP is ASM, one more level needs to be drawn to support other sip entities
                        //check if the ASM exists in the list, if exists of not, need to add that too..
                        bool selfAdd = false;
                        // Targets are added only the first time a name is seen. Later links to the
                        // same name reuse the first resolution, even from another manager.
                        if (!lhnrGroups.ContainsKey(productIP))
                            foreach (String ipadd in targetIP)
                            {
                                // On the first target the name is not yet a key, so a new list is
                                // created; each further target is appended to that list.
                                if (lhnrGroups.ContainsKey(productIP))
                                {
                                    List<String> groupIPs = lhnrGroups[productIP];
                                    groupIPs.Add(ipadd);
                                    lhnrGroups.Remove(productIP);
                                    lhnrGroups.Add(productIP, groupIPs);
                                    totalEntitieslvl2++;
                                    selfAdd = true;
                                }
                                else
                                {
                                    var tmplist = new List<String>();
                                    tmplist.Add(ipadd);
                                    lhnrGroups.Add(productIP, tmplist);
                                    totalEntitieslvl2++;
                                    selfAdd = true;
                                }
                            }
                        // The name is linked to the manager at most once per manager, and
                        // totalLhnr counts only new links.
                        if (lhnrGroups.ContainsKey(productIP) || selfAdd)
                        {
                            if (smToLhnrLinks.ContainsKey(smCmIndex[smIP]))
                            {
                                List<String> tempSMs2 = smToLhnrLinks[smCmIndex[smIP]];
                                if (!tempSMs2.Contains(productIP))
                                {
                                    tempSMs2.Add(productIP);
                                    smToLhnrLinks.Remove(smCmIndex[smIP]);
                                    smToLhnrLinks.Add(smCmIndex[smIP], tempSMs2);
                                    totalLhnr++;
                                }
                            }
                            else
                            {
                                var tempSMs2 = new List<String>();
                                tempSMs2.Add(productIP);
                                smToLhnrLinks.Add(smCmIndex[smIP], tempSMs2);
                                totalLhnr++;
                            }
                        }
                    }
                    else
                    {
                        // With no redirect targets, the name is kept with a null group so it is
                        // still drawn as an LHNR, linked to its manager but with no targets.
                        if(!lhnrGroups.ContainsKey(productIP))
                        {
                            lhnrGroups.Add(productIP, null);
                        }
                        if (smToLhnrLinks.ContainsKey(smCmIndex[smIP]))
                        {
                            List<String> tempSMs2 = smToLhnrLinks[smCmIndex[smIP]];
                            if (!tempSMs2.Contains(productIP))
                            {
                                tempSMs2.Add(productIP);
                                smToLhnrLinks.Remove(smCmIndex[smIP]);
                                smToLhnrLinks.Add(smCmIndex[smIP], tempSMs2);
                                totalLhnr++;
                            }
                        }
                        else
                        {
                            var tempSMs2 = new List<String>();
                            tempSMs2.Add(productIP);
                            smToLhnrLinks.Add(smCmIndex[smIP], tempSMs2);
                            totalLhnr++;
                        }
                    }
                    // LHNR names never reach the IP classification below.
                    continue;
                }
                // For an IP far end, productIP is replaced with the Nodes row's IP when one is
                // found; otherwise the parsed text stays.
                if (tmpNode != null)
                    productIP = tmpNode.IPAddress;
                // Classification order: a system manager far end wins, then a session or
                // communication manager, and anything else is treated as a product.
                if (smgrIndex.ContainsKey(productIP))
                {
                    var pair = new KeyValuePair<String, String>(smIP, productIP);
                    if (!smcmTosmgrLinks.Contains(pair))
                        smcmTosmgrLinks.Add(pair);
                }
                else if (smCmIndex.ContainsKey(productIP))
                {
                    // Manager-to-manager targets are stored by IP under the source's index,
                    // without duplicates.
                    if (smToSmLinks.ContainsKey(smCmIndex[smIP]))
                    {
                        List<String> tempSMs2 = smToSmLinks[smCmIndex[smIP]];
                        if (!tempSMs2.Contains(productIP))
                        {
                            tempSMs2.Add(productIP);
                            smToSmLinks.Remove(smCmIndex[smIP]);
                            smToSmLinks.Add(smCmIndex[smIP], tempSMs2);
                        }
                    }
                    else
                    {
                        var tempSMs2 = new List<String>();
                        tempSMs2.Add(productIP);
                        smToSmLinks.Add(smCmIndex[smIP], tempSMs2);
                    }
                }
                else
                {

                    // Product targets are stored by IP under the source's index, without
                    // duplicates; SortByType filters them later.
                    if (smToProdLinks.ContainsKey(smCmIndex[smIP]))
                    {
                        List<String> tempSMs2 = smToProdLinks[smCmIndex[smIP]];
                        if (!tempSMs2.Contains(productIP))
                        {
                            tempSMs2.Add(productIP);
                            smToProdLinks.Remove(smCmIndex[smIP]);
                            smToProdLinks.Add(smCmIndex[smIP], tempSMs2);
                        }
                    }
                    else
                    {
                        var tempSMs2 = new List<String>();
                        tempSMs2.Add(productIP);
                        smToProdLinks.Add(smCmIndex[smIP], tempSMs2);
                    }
                }
            }
        }

    }
}
