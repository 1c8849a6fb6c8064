/*
 * Builds a coverage-routing report by pulling rows from the coverage answer-group, station,
 * coverage path, hunt-group, vdn, announcement and agent-loginID tables through base.SetData and
 * joining them in memory. For each station, the first point of each of its two coverage paths
 * decides whether the station gets a row, and later points plus any chained paths add notes or
 * overflow text to that row. Hunt groups then add one row each. The main request (first FID
 * 327424) fills the private lists and the unused-group table, which the later side requests
 * (65280, 65281, 65282) read back, so the main request must run before them. Any other table name
 * or FID goes straight to the base runner.
 */
using System;
using System.Collections.Generic;
using Galdevia.ProVision.ReportHub.Model;
using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.ReportHub
{
    internal class AcomtUsersReportRunner : ReportRunner
    {
        /// <summary>
        /// Per-row notes, kept parallel to the main output rows: every row the main build adds also
        /// adds exactly one entry here, and the Process* helpers append "\n"-separated text to the
        /// last entry.
        /// </summary>
        private List<string> m_lstNotes;
        /// <summary>
        /// Per-row overflow text, parallel to m_lstNotes; each row starts with an empty entry that
        /// the *Oveflow helpers append to.
        /// </summary>
        private List<string> m_lstOverflowQueues;
        /// <summary>
        /// Ring type per row: empty for station rows (padded after the station loop), and
        /// "Rotating", "Sequential" or empty for hunt-group rows.
        /// </summary>
        private List<string> m_lstRingType;
        /// <summary>
        /// Interrupt prompt per row, parallel to m_lstRingType; only some hunt-group rows get a
        /// value.
        /// </summary>
        private List<string> m_lstInteruptPrompt;
        /// <summary>
        /// Distinct group numbers seen while walking coverage paths, either as a first point or as
        /// an overflow point; FindCAGNotInUse reports the groups missing from this list.
        /// </summary>
        private List<string> m_lstCAGInUse;

        /// <summary>
        /// Three-column table (group number, name, members) of groups never reached, or a single
        /// placeholder row; it is built at the end of the main request and returned by the 65282
        /// request.
        /// </summary>
        private string[,] m_saCAGNotInUse;

        /// <summary>
        /// Kind of a coverage point, chosen by GetPointType from the point's first character.
        /// </summary>
        public enum PointType { eExtension, eCAG, eCovRemote, eAttd, eHG, eVdn, eUnknown }

        public AcomtUsersReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
            : base(detailsData, config, adapter)
        {
        }

        /// <summary>
        /// Whether the report may run depends only on the result of BaseConfig.VerifyEmailDomina
        /// for the "Domain" attribute of the details data.
        /// </summary>
        public override bool CanRun()
        {
            return BaseConfig.VerifyEmailDomina(m_detailsData.GetAttribute("Domain"));
        }

        /// <summary>
        /// Opens the details form modally; only on OK are the report name and attributes copied in,
        /// while the cover page flag, customer name and note are cleared. Cancel leaves
        /// m_detailsData untouched and returns false.
        /// </summary>
        public override bool MakeItRun() // allow the reportrunner to spawn a details display form
        {
            AcomtDetailsForm adf = new AcomtDetailsForm(m_detailsData, mConfig);
            adf.ShowDialog();
            if (adf.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                m_detailsData.CoverPage = false;
                m_detailsData.ReportName = adf.ReportName;
                m_detailsData.CustomerName = "";
                m_detailsData.Note = "";
                m_detailsData.Attributes = adf.Attributes;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Alternate list of CAG Users
        /// </summary>
        public override void SetData(Dictionary<string, PvnTable> tables, string sName, List<int> iFIDs, ref string[,] saRet, ref int iRowCnt)
        {

            // Only "coverage answer-group" requests whose first FID is one of the four values
            // below are handled here; anything else, including an unmatched FID under this name,
            // falls through to base.SetData at the end.
            if (sName == "coverage answer-group")
            {
                // Main build: queries every source table, produces the six-column report and
                // refills all private lists. Each call starts from fresh lists, so results from a
                // previous run are dropped.
                if (iFIDs[0] == 327424)
                {
                    // list of data to pass
                    List<string> lstCAG = new List<string>();
                    List<string> lstExt = new List<string>();
                    List<string> lstName = new List<string>();
                    List<string> lstCP = new List<string>();

                    // Recreated here rather than cleared, so side requests made after this point
                    // read only this run's rows.
                    m_lstNotes = new List<string>();
                    m_lstOverflowQueues = new List<string>();
                    m_lstRingType = new List<string>();
                    m_lstInteruptPrompt = new List<string>();
                    m_lstCAGInUse = new List<string>();


                    // get all the coverage answer-group fids
                    string[,] saRetCAG = null;
                    // Group table layout as the code reads it: column 0 is the group number,
                    // column 1 the group name, and columns 2 to 101 are the 100 member slots added
                    // by the loop below.
                    int iRowCAG = 0;
                    List<int> iFIDCAG = new List<int>();
                    iFIDCAG.Add(1572608); // extension ->group number
                    iFIDCAG.Add(327424);  // group number->extension.0
                    for (int i = 0; i < 100; i++) { iFIDCAG.Add(196353 + i); }
                    base.SetData(tables, "coverage answer-group", iFIDCAG, ref saRetCAG, ref iRowCAG);

                    // get all the stations
                    string[,] saRetStation = null;
                    // Station table as read below: column 0 extension, column 1 name, and columns
                    // 2 and 3 the first and second coverage paths.
                    int iRowStation = 0;
                    List<int> iFIDStation = new List<int>();
                    iFIDStation.Add(-2147090688); // extension 0->name 1, cov path 1
                    iFIDStation.Add(-2147221760); // extension 0->cov path 2
                    iFIDStation.Add(-2146959616); // extension 0-> politeness
                    iFIDStation.Add(-836043008); // extension 0-> prog ir button 3
                    base.SetData(tables, "station", iFIDStation, ref saRetStation, ref iRowStation);

                    // get all the coverage paths
                    string[,] saRetCP = null;
                    // Coverage path table as read below: column 0 is the path id, columns 1 to 6
                    // the six points, and column 7 the next path in the chain.
                    int iRowCP = 0;
                    List<int> iFIDCP = new List<int>();
                    iFIDCP.Add(1638144); // calid -> point 1
                    iFIDCP.Add(2227968); // calid -> coverage criteria button 2 (politeness)
                    iFIDCP.Add(2293504); // calid -> coverage criteria button 3 (backup)
                    iFIDCP.Add(2359040); // calid -> coverage criteria button 4 (No answer allocation)
                    iFIDCP.Add(1310916352); // coverage index -> point 1
                    iFIDCP.Add(1310981888); // coverage index -> point 2
                    iFIDCP.Add(1311047424); // coverage index -> point 3
                    iFIDCP.Add(-2140537088); // coverage index -> coverage path (point n)
                    base.SetData(tables, "coverage path", iFIDCP, ref saRetCP, ref iRowCP);

                    // get all the hunt-group
                    string[,] saRetHG = null;
                    // Hunt-group table as read below: column 0 group number, 1 name, 2 extension,
                    // 3 type, 4 and 5 the values passed to ListHGMembers, 6 and 7 used for the
                    // interrupt prompt, 8 the coverage path, and columns 9 to 1508 the 1500 member
                    // slots (seven loops of 200 plus one of 100).
                    int iRowHG = 0;
                    List<int> iFIDHG = new List<int>();
                    iFIDHG.Add(1179392); //  extension -> grp num 14
                    iFIDHG.Add(327424); //   grp num -> extension 0
                    iFIDHG.Add(392960); //   grp num -> name 1
                    iFIDHG.Add(1244928); //  grp num-> grp type 15
                    iFIDHG.Add(3538688); //   grp num -> msg center 56
                    iFIDHG.Add(1310464); //   grp num -> acd 24
                    iFIDHG.Add(3473152); //   grp num -> priority 26
                    iFIDHG.Add(3407616); //   grp num -> prompt 30
                    iFIDHG.Add(-2146959616); //   grp num -> coverage path (99)
                    // grp num -> point 1-1500
                    for (int i = 0; i < 200; i++) { iFIDHG.Add(196353 + i); }
                    for (int i = 0; i < 200; i++) { iFIDHG.Add(263585537 + i); }
                    for (int i = 0; i < 200; i++) { iFIDHG.Add(263782145 + i); }
                    for (int i = 0; i < 200; i++) { iFIDHG.Add(263978753 + i); }
                    for (int i = 0; i < 200; i++) { iFIDHG.Add(264175361 + i); }
                    for (int i = 0; i < 200; i++) { iFIDHG.Add(1711406849 + i); }
                    for (int i = 0; i < 200; i++) { iFIDHG.Add(1711603457 + i); }
                    for (int i = 0; i < 100; i++) { iFIDHG.Add(1711800065 + i); }
                    base.SetData(tables, "hunt-group", iFIDHG, ref saRetHG, ref iRowHG);


                    // get all the vdns
                    string[,] saRetVDN = null;
                    // Vdn table: ProcessVDN matches on column 0 and prints columns 1 to 3 in its
                    // note.
                    int iRowVDN = 0;
                    List<int> iFIDVDN = new List<int>();
                    iFIDVDN.Add(-2147090687); //extension 1 -> name 2
                    iFIDVDN.Add(-2147221758); //extension 1 - > vector 3
                    iFIDVDN.Add(2013396736); //extension 1-> vdn at ext
                    iFIDVDN.Add(-2139160827); // extension 1 ->attd console 5

                    base.SetData(tables, "vdn", iFIDVDN, ref saRetVDN, ref iRowVDN);

                    // get all the announcements
                    string[,] saRetAnn = null;
                    // Announcement table: ProcessAsAnnouncement compares column 0, with formatting
                    // removed, against an extension and returns column 1 as the name.
                    int iRowAnn = 0;
                    List<int> iFIDAnn = new List<int>();
                    iFIDAnn.Add(-2147090688); //extension 0 -> name 1
                    iFIDAnn.Add(-2147221760); //extension 0 -> file 2
                    base.SetData(tables, "announcement", iFIDAnn, ref saRetAnn, ref iRowAnn);

                    // get all the agent-loginIDs
                    string[,] saRetAgentID = null;
                    // Agent table with 120 skill columns that HasSkill scans for a hunt-group
                    // number.
                    int iRowAgentID = 0;
                    List<int> iFIDAgentID = new List<int>();
                    // skill number 1-120
                    for (int i = 0; i < 120; i++) { iFIDAgentID.Add(-1881211135 + i); }
                    base.SetData(tables, "agent-loginID", iFIDAgentID, ref saRetAgentID, ref iRowAgentID);


                    // for each station
                    for (int iSta = 0; iSta < iRowStation; iSta++)
                    {
                        // for each Coverage
                        for (int iCov = 0; iCov < 2; iCov++)
                        {
                            // have a coverage set
                            if (!string.IsNullOrEmpty(saRetStation[iSta, iCov + 2]))
                            {
                                // get the coverage
                                string sCP = saRetStation[iSta, iCov + 2];

                                // find the coverage
                                for (int iCP = 0; iCP < iRowCP; iCP++)
                                {
                                    if (sCP == saRetCP[iCP, 0])
                                    {
                                        // for each point
                                        bool bNoRow = false;
                                        // A path has at most six points, in columns 1 to 6; empty
                                        // points are skipped without affecting the others.
                                        for (int iPoint = 0; iPoint < 6; iPoint++)
                                        {
                                            if (string.IsNullOrEmpty(saRetCP[iCP, iPoint + 1])) continue;

                                            // need to find out if this is a extension or a Group
                                            PointType ePt = GetPointType(saRetCP[iCP, iPoint + 1]);
                                            string sVal = GetPointValue(saRetCP[iCP, iPoint + 1], ePt);

                                            // The first point decides whether the station gets a
                                            // row: a hunt group, vdn, attendant or unrecognised
                                            // first point gives no row, and bNoRow also stops the
                                            // chain walk below.
                                            if (iPoint == 0 && (ePt == PointType.eHG || ePt == PointType.eVdn || ePt == PointType.eAttd || ePt == PointType.eUnknown))
                                            {
                                                // omit this entry
                                                bNoRow = true;
                                                break;
                                            }

                                            string sAnnName = "";
                                            // Checked for every point, but the result only matters
                                            // for extension points, where it separates
                                            // announcements from stations.
                                            bool bIsAnnouncement = ProcessAsAnnouncement(sVal, saRetAnn, iRowAnn, ref sAnnName);
                                            // An announcement as the first point also gives no row
                                            // for this station and path.
                                            if (iPoint == 0 && ePt == PointType.eExtension && bIsAnnouncement)
                                            {
                                                bNoRow = true;
                                                break;
                                            }

                                            // First point is a group: one row is added for the
                                            // station, naming the group and listing its members.
                                            if (ePt == PointType.eCAG && iPoint == 0)
                                            {
                                                // find this CAG
                                                string sCAG = sVal;
                                                bool bFoundCAG = false;
                                                for (int iCAG = 0; iCAG < iRowCAG; iCAG++)
                                                {
                                                    if (saRetCAG[iCAG, 0] == sCAG)
                                                    {
                                                        CAGInUse(sCAG);
                                                        bFoundCAG = true;
                                                        // Row label is "<station>/<group name>", e.g.
                                                        // station "Front Desk" and group "Sales" give "Front
                                                        // Desk/Sales"; the station's extension stands in
                                                        // when its name is blank.
                                                        lstCAG.Add(GetQueueName(GetStationName(saRetStation[iSta, 0], saRetStation[iSta, 1]), saRetCAG[iCAG, 1]));
                                                        lstExt.Add(saRetStation[iSta, 0]);
                                                        lstName.Add(saRetStation[iSta, 1]);
                                                        string sNotes = "";
                                                        // Rows from the station's second coverage path are
                                                        // marked so they can be told apart from rows for the
                                                        // first path.
                                                        if (iCov == 1) { sNotes = "Cov Path 2"; }
                                                        m_lstNotes.Add(sNotes);
                                                        // Empty overflow entry for this row; later points in
                                                        // the same path append to it.
                                                        m_lstOverflowQueues.Add("");

                                                        string sQueues = "";
                                                        // Joins non-empty members with formatting removed,
                                                        // e.g. slots "1-234", "", "5 678" give "1234,5678";
                                                        // a slot that becomes empty after stripping is left
                                                        // out.
                                                        for (int iQ = 0; iQ < 100; iQ++)
                                                        {
                                                            string sQueue = saRetCAG[iCAG, iQ + 2];
                                                            if (!string.IsNullOrEmpty(sQueue))
                                                            {
                                                                sQueue = RemoveFormatting(sQueue);
                                                                if (!string.IsNullOrEmpty(sQueue))
                                                                {
                                                                    if (!string.IsNullOrEmpty(sQueues)) { sQueues = sQueues + ","; }
                                                                    sQueues = sQueues + sQueue;
                                                                }
                                                            }
                                                        }
                                                        lstCP.Add(sQueues);
                                                        // Uses the first group whose number matches; later
                                                        // duplicates are ignored.
                                                        break;
                                                    }
                                                }
                                                // A group number with no table row still gets a row,
                                                // so the station remains visible with an "UNKNOWN"
                                                // label.
                                                if (!bFoundCAG)
                                                {
                                                    lstCAG.Add(GetQueueName(GetStationName(saRetStation[iSta, 0], saRetStation[iSta, 1]), "UNKNOWN CAG " + sCAG));
                                                    lstExt.Add(saRetStation[iSta, 0]);
                                                    lstName.Add(saRetStation[iSta, 1]);
                                                    string sNotes = "";
                                                    if (iCov == 1) { sNotes = "Cov Path 2"; }
                                                    m_lstNotes.Add(sNotes);
                                                    m_lstOverflowQueues.Add("");
                                                    string sQueues = "UNKNOWN MEMBERS";
                                                    lstCP.Add(sQueues);
                                                }
                                            }
                                            else if (ePt == PointType.eExtension && bIsAnnouncement == false && iPoint == 0)
                                            {
                                                // First point is a plain extension: the target is
                                                // looked up among stations, and the member column
                                                // holds the target's extension.
                                                string sExt = sVal;
                                                bool bFoundExt = false;
                                                for (int iExt = 0; iExt < iRowStation; iExt++)
                                                {
                                                    if (saRetStation[iExt, 0] == sExt)
                                                    {
                                                        bFoundExt = true;
                                                        lstCAG.Add(GetQueueName(GetStationName(saRetStation[iSta, 0], saRetStation[iSta, 1]), GetStationName(saRetStation[iExt, 0], saRetStation[iExt, 1])));
                                                        lstExt.Add(saRetStation[iSta, 0]);
                                                        lstName.Add(saRetStation[iSta, 1]);
                                                        string sNotes = "";
                                                        if (iCov == 1) { sNotes = "Cov Path 2"; }
                                                        m_lstNotes.Add(sNotes);
                                                        m_lstOverflowQueues.Add("");

                                                        string sQueue = saRetStation[iExt, 0];
                                                        lstCP.Add(sQueue);
                                                        break;
                                                    }
                                                }
                                                // An extension not found among stations still gives
                                                // a row, with the raw extension as its member value.
                                                if (!bFoundExt)
                                                {
                                                    lstCAG.Add(GetQueueName(GetStationName(saRetStation[iSta, 0], saRetStation[iSta, 1]), "UNKNOWN EXT. " + sExt));
                                                    lstExt.Add(saRetStation[iSta, 0]);
                                                    lstName.Add(saRetStation[iSta, 1]);
                                                    string sNotes = "";
                                                    if (iCov == 1) { sNotes = "Cov Path 2"; }
                                                    m_lstNotes.Add(sNotes);
                                                    m_lstOverflowQueues.Add("");

                                                    string sQueues = sExt;
                                                    lstCP.Add(sQueues);
                                                }
                                            }
                                            else if (ePt == PointType.eCovRemote && iPoint == 0)
                                            {
                                                // First point is a remote coverage entry: its index
                                                // is resolved to a number by GetRemoteCoverageValue,
                                                // which runs its own table query for each such
                                                // point.
                                                string sCRIndex = sVal;
                                                string sRemoteCoverageValue = GetRemoteCoverageValue(sCRIndex, tables);
                                                lstCAG.Add(GetQueueName(GetStationName(saRetStation[iSta, 0], saRetStation[iSta, 1]), "Coverage Remote " + sRemoteCoverageValue));
                                                lstExt.Add(saRetStation[iSta, 0]);
                                                lstName.Add(saRetStation[iSta, 1]);
                                                string sNotes = "";
                                                if (iCov == 1) { sNotes = "Cov Path 2"; }
                                                m_lstNotes.Add(sNotes);
                                                m_lstOverflowQueues.Add("");

                                                string sQueue = sRemoteCoverageValue;
                                                lstCP.Add(sQueue);
                                            }
                                            else if (ePt == PointType.eHG && iPoint > 0)
                                            {
                                                // A later hunt-group point adds a note to the row
                                                // just added and ends the point scan, so any points
                                                // after it are ignored.
                                                ProcessHG(sVal, saRetHG, iRowHG);
                                                break;
                                            }
                                            else if (ePt == PointType.eVdn && iPoint > 0)
                                            {
                                                ProcessVDN(sVal, saRetVDN, iRowVDN);
                                                break;
                                            }
                                            else if (ePt == PointType.eAttd && iPoint > 0)
                                            {
                                                ProcessAttendant();
                                                break;
                                            }
                                            else if (ePt == PointType.eExtension && bIsAnnouncement && iPoint > 0)
                                            {
                                                ProcessAnnouncement(sVal, sAnnName);
                                                break;
                                            }
                                            else if (ePt == PointType.eCAG)
                                            {
                                                // Group, extension and remote points after the first
                                                // add overflow text and the scan goes on to the next
                                                // point, so one row can gather several overflow
                                                // lines.
                                                ProcessCAGOveflow(sVal, saRetCAG, iRowCAG);
                                            }
                                            else if (ePt == PointType.eExtension)
                                            {
                                                ProcessExtensionOveflow(sVal);
                                            }
                                            else if (ePt == PointType.eCovRemote)
                                            {
                                                ProcessRemoteCoveragOveflow(sVal, tables);
                                            }
                                        }

                                        // Column 7 names the next coverage path in the chain.
                                        // Without one, or when no row was added, the search for
                                        // this station path ends here.
                                        if (bNoRow || string.IsNullOrEmpty(saRetCP[iCP, 7])) break;

                                        // The current path is seeded into the visited list so that
                                        // a chain leading back to it stops there instead of being
                                        // processed again.
                                        List<string> lstProcessCPs = new List<string>();
                                        lstProcessCPs.Add(saRetCP[iCP, 0]);
                                        ProcessCPAsOveflow(saRetCP[iCP, 7], saRetCAG, saRetCP, saRetHG, saRetVDN, saRetAnn, tables, lstProcessCPs);
                                        // Only the first path row whose id matches is used for
                                        // this station path.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Station rows get no ring type or interrupt prompt; padding one entry per row
                    // so far keeps these lists aligned with the hunt-group rows added next.
                    foreach (string s in m_lstOverflowQueues)
                    {
                        m_lstRingType.Add("");
                        m_lstInteruptPrompt.Add("");
                    }


                    // Now add the Hunt-Groups
                    for (int iHG = 0; iHG < iRowHG; iHG++)
                    {
                        // Hunt-group row: the label is the group name, the extension has
                        // formatting removed, and the name column is a fixed "???".
                        lstCAG.Add(saRetHG[iHG, 1]);
                        lstExt.Add(RemoveFormatting(saRetHG[iHG, 2]));
                        lstName.Add("???");

                        string sList = "";
                        // Members are listed only for the group types and settings accepted by
                        // ListHGMembers; otherwise the member column stays empty.
                        if (ListHGMembers(saRetHG[iHG, 3], saRetHG[iHG, 4], saRetHG[iHG, 5]))
                        {
                            for (int iPt = 0; iPt < 1500; iPt++)
                            {
                                string sPoint = saRetHG[iHG, 9 + iPt];
                                if (!string.IsNullOrEmpty(sPoint))
                                {
                                    sPoint = RemoveFormatting(sPoint);
                                    if (!string.IsNullOrEmpty(sPoint))
                                    {
                                        if (!string.IsNullOrEmpty(sList)) { sList = sList + ","; }
                                        sList = sList + sPoint;
                                    }
                                }
                            }
                        }
                        // "circ", "ucd-loa" and "ucd-mia" map to "Rotating", "ddc" to
                        // "Sequential", and any other type to an empty string.
                        if (saRetHG[iHG, 3] == "circ" || saRetHG[iHG, 3] == "ucd-loa" || saRetHG[iHG, 3] == "ucd-mia")
                        {
                            m_lstRingType.Add("Rotating");
                        }
                        else if (saRetHG[iHG, 3] == "ddc")
                        {
                            m_lstRingType.Add("Sequential");
                        }
                        else
                        {
                            m_lstRingType.Add("");
                        }
                        // The empty entry is added first and overwritten in place, so the list
                        // gains exactly one entry per group whether or not a prompt applies.
                        m_lstInteruptPrompt.Add("");
                        if (saRetHG[iHG, 3] == "ucd-loa" || saRetHG[iHG, 3] == "ucd-mia")
                        {
                            // The prompt from column 7 is used only for ucd groups whose columns
                            // 4, 5 and 6 are "n", "none" and "y".
                            if (saRetHG[iHG, 4] == "n" && saRetHG[iHG, 5] == "none" && saRetHG[iHG, 6] == "y")
                            {
                                m_lstInteruptPrompt[m_lstInteruptPrompt.Count - 1] = RemoveFormatting(saRetHG[iHG, 7]);
                            }
                        }

                        lstCP.Add(sList);
                        m_lstNotes.Add("");
                        // For ucd groups with column 4 "y" that appear in any agent's skill
                        // columns, the note points the reader to a separate skill report instead.
                        if (saRetHG[iHG, 3] == "ucd-loa" || saRetHG[iHG, 3] == "ucd-mia")
                        {
                            if (saRetHG[iHG, 4] == "y" && HasSkill(saRetHG[iHG, 0], saRetAgentID, iRowAgentID))
                            {
                                m_lstNotes[m_lstNotes.Count - 1] = "Refer to Report Hub's Agent Skill Usage By Skill report";
                            }
                        }

                        m_lstOverflowQueues.Add("");
                        // Uses the same condition as the member listing; the group's coverage path
                        // is walked with an empty visited list, and its points add notes and
                        // overflow to this hunt-group row.
                        if (ListHGMembers(saRetHG[iHG, 3], saRetHG[iHG, 4], saRetHG[iHG, 5]) && !string.IsNullOrEmpty(saRetHG[iHG, 8]))// coverage path
                        {
                            List<string> lstProcessCPs = new List<string>();
                            ProcessCPAsOveflow(saRetHG[iHG, 8], saRetCAG, saRetCP, saRetHG, saRetVDN, saRetAnn, tables, lstProcessCPs);
                        }
                    }


                    // Columns 2 and 3 of the output are always blank; the other columns come from
                    // the lists in the same row order used by the private lists.
                    saRet = new string[lstCAG.Count, 6];
                    for (int i = 0; i < lstCAG.Count; i++)
                    {
                        saRet[i, 0] = lstCAG[i];
                        saRet[i, 1] = lstExt[i];
                        saRet[i, 2] = "";
                        saRet[i, 3] = "";
                        saRet[i, 4] = lstName[i];
                        saRet[i, 5] = lstCP[i];
                    }
                    iRowCnt = lstCAG.Count;
                    // Must come after both loops, because the in-use list is filled only while
                    // paths are walked.
                    FindCAGNotInUse(saRetCAG, iRowCAG);

                    return;
                }

                else if (iFIDs[0] == 65280) // Notes
                {
                    // Side request: returns notes and overflow text for each row from the last
                    // main build, in the same order as its rows.
                    saRet = new string[m_lstNotes.Count, 2];
                    for (int i = 0; i < m_lstNotes.Count; i++)
                    {
                        saRet[i, 0] = m_lstNotes[i];
                        saRet[i, 1] = m_lstOverflowQueues[i];
                    }
                    iRowCnt = m_lstNotes.Count;
                    return;
                }
                else if (iFIDs[0] == 65281) // Interupt and ringtype
                {
                    // Side request: interrupt prompt in column 0 and ring type in column 1, one
                    // entry per main row.
                    saRet = new string[m_lstRingType.Count, 2];
                    for (int i = 0; i < m_lstRingType.Count; i++)
                    {
                        saRet[i, 0] = m_lstInteruptPrompt[i];
                        saRet[i, 1] = m_lstRingType[i];
                    }
                    iRowCnt = m_lstRingType.Count;
                    return;
                }
                else if (iFIDs[0] == 65282) // CAG not being used
                {
                    // Side request: returns the table built by FindCAGNotInUse during the last
                    // main build; the row count comes from its first dimension.
                    saRet = m_saCAGNotInUse;
                    iRowCnt = saRet.GetLength(0);
                    return;
                }
            }
            base.SetData(tables, sName, iFIDs, ref saRet, ref iRowCnt);
        }

        /// <summary>
        /// Strips every '.', '-' and space, e.g. "1 234.5-6" becomes "123456"; other characters are
        /// kept.
        /// </summary>
        string RemoveFormatting(string sFormatted)
        {
            return sFormatted.Replace(".", string.Empty).Replace("-", string.Empty).Replace(" ", string.Empty);
        }
        /// <summary>
        /// Members are listed for "circ" and "ddc" groups, and for "ucd-loa" and "ucd-mia" groups
        /// only when sACD is "n" and sMsgCenter is "none"; any other type returns false.
        /// </summary>
        bool ListHGMembers(string sType, string sACD, string sMsgCenter)
        {
            // circ or ddc or ucd-loa or ucd-mia
            if (sType == "circ" || sType == "ddc") return true;

            if (sType == "ucd-loa" || sType == "ucd-mia")
            {
                // acd is n and message center is none
                if (sACD == "n" && sMsgCenter == "none")
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Classifies a point by its first character, so callers must pass a non-empty string; the
        /// extension test runs first, so a leading digit, '*' or '#' wins over the letter prefixes.
        /// </summary>
        PointType GetPointType(string sValue)
        {
            if (IsExtension(sValue)) return PointType.eExtension;
            if (sValue[0] == 'c') return PointType.eCAG;
            if (sValue[0] == 'r') return PointType.eCovRemote;
            if (sValue[0] == 'a') return PointType.eAttd;
            if (sValue[0] == 'h') return PointType.eHG;
            if (sValue[0] == 'v') return PointType.eVdn;

            return PointType.eUnknown;
        }
        /// <summary>
        /// Leading digit, '*' or '#' counts as an extension; the rest of the string is not checked.
        /// </summary>
        bool IsExtension(string sValue)
        {
            return System.Char.IsDigit(sValue[0]) || sValue[0] == '*' || sValue[0] == '#';
        }

        /// <summary>
        /// Strips the type's prefix letter; TrimStart removes all leading copies, e.g. "c12" gives
        /// "12". Only vdn and extension values also lose formatting, so "v1-234" gives "1234",
        /// while group, hunt-group and remote values keep it. Attendant and unknown points give "".
        /// </summary>
        string GetPointValue(string sValue, PointType ePt)
        {
            switch (ePt)
            {
                case PointType.eCAG:
                    return sValue.TrimStart(new char[] { 'c' });
                case PointType.eCovRemote:
                    return sValue.TrimStart(new char[] { 'r' });
                case PointType.eHG:
                    return sValue.TrimStart(new char[] { 'h' });
                case PointType.eVdn:
                    return RemoveFormatting(sValue.TrimStart(new char[] { 'v' }));
                case PointType.eExtension:
                    return RemoveFormatting(sValue);
                default:
                    return "";
            }
        }
        /// <summary>
        /// Falls back to the extension when the trimmed name is empty, e.g. ("2001", "  ") gives
        /// "2001".
        /// </summary>
        string GetStationName(string sExt, string sName)
        {
            string sRet = sName.Trim();
            if (string.IsNullOrEmpty(sRet))
            {
                return sExt;
            }
            return sRet;
        }
        /// <summary>
        /// Joins the two parts with a slash, e.g. "Lobby" and "12" give "Lobby/12".
        /// </summary>
        string GetQueueName(string sStation, string sPoint)
        {
            return string.Format("{0}/{1}", sStation, sPoint);
        }
        /// <summary>
        /// Turns a remote coverage index into the value stored in the "coverage remote" table,
        /// returning "UNKNOWN" when the index does not parse, falls outside the five ranges, or has
        /// no matching row.
        /// </summary>
        string GetRemoteCoverageValue(string sRemoteCoverageIndex, Dictionary<string, PvnTable> tables)
        {
            int iCoverageIndex;
            try
            {
                iCoverageIndex = Int32.Parse(sRemoteCoverageIndex);
            }
            catch
            {
                return "UNKNOWN";
            }

            string[,] saRetCR = null;
            int iRowCR = 0;
            List<int> iFIDCR = new List<int>();
            iFIDCR.Add(1778581248);   // remote access number -> node

            // Worked example for index 230: node 230/1000 = 0, iId1 = 230%225 = 5, iId2 = 230/225
            // = 1, so the second FID base plus 5 is queried. An index of 1125 or more gives iId2
            // above 4 and returns "UNKNOWN".
            int iNodeIndex = iCoverageIndex / 1000;
            int iId1 = iCoverageIndex % 225;
            int iId2 = iCoverageIndex / 225;
            int iId3 = 0;
            switch (iId2)
            {
                case 0: iId3 = 1048706816 + iId1; break;    // remote access number -> ext
                case 1: iId3 = 1310850816 + iId1; break;    // remote access number -> ext 2 (an attendant console)
                case 2: iId3 = 1310916352 + iId1; break;    // remote access number -> ext 3 (atd port on an attendant console
                case 3: iId3 = 1310981888 + iId1; break;    // remote access number -> ext 4 (another atd port on an attendant console
                case 4: iId3 = 1311047424 + iId1; break;    // remote access number -> ext 5 (another atd port on an attendant console
                default: return "UNKNOWN";
            }

            iFIDCR.Add(iId3);
            base.SetData(tables, "coverage remote", iFIDCR, ref saRetCR, ref iRowCR);

            // Takes the first row whose column 0 divided by 1000 equals the node index, e.g. 42
            // matches node 0 but 1500 does not. A column 0 that fails to parse keeps iN at 1,
            // which also matches node 0.
            for (int i = 0; i < iRowCR; i++)
            {
                int iN = 1;
                try
                {
                    iN = Int32.Parse(saRetCR[i, 0]);
                }
                catch
                {
                }
                if (iN / 1000 == iNodeIndex)
                {
                    // A matching row with an empty value gives "UNKNOWN" rather than a blank.
                    if (string.IsNullOrEmpty(saRetCR[i, 1]))
                    {
                        return "UNKNOWN";
                    }
                    return saRetCR[i, 1];
                }
            }

            return "UNKNOWN";
        }
        /// <summary>
        /// Exact match of sExtension against each announcement extension with formatting removed;
        /// on a hit, sAnnName receives the name, and on a miss it is left unchanged.
        /// </summary>
        bool ProcessAsAnnouncement(string sExtension, string[,] saRet, int iRowCnt, ref string sAnnName)
        {
            for (int iAnn = 0; iAnn < iRowCnt; iAnn++)
            {
                if (sExtension == RemoveFormatting(saRet[iAnn, 0]))
                {
                    sAnnName = saRet[iAnn, 1];
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True if any agent row holds sHg, compared as exact text, in any of its 120 skill
        /// columns.
        /// </summary>
        bool HasSkill(string sHg, string[,] saRet, int iRowCnt)
        {
            for (int iRow = 0; iRow < iRowCnt; iRow++)
            {
                for (int iSkill = 0; iSkill < 120; iSkill++)
                {
                    if (saRet[iRow, iSkill] == sHg)
                    {
                        return true;
                    }
                }

            }
            return false;
        }
        /// <summary>
        /// Appends a hunt-group note to the most recent row: for group 5, named "Help", with
        /// extension "1-234", the note is tp: hg 5 "Help" (ext. 1234). Only the first matching
        /// group is used; an unmatched number adds nothing.
        /// </summary>
        void ProcessHG(string sHG, string[,] saRetHG, int iRowHG)
        {
            for (int iHG = 0; iHG < iRowHG; iHG++)
            {
                if (saRetHG[iHG, 0] == sHG)
                {
                    string sText = "tp: hg ";
                    sText = sText + saRetHG[iHG, 0];
                    sText = sText + " \"";
                    sText = sText + saRetHG[iHG, 1];
                    sText = sText + "\" (ext. ";
                    sText = sText + RemoveFormatting(saRetHG[iHG, 2]);
                    sText = sText + ")";

                    // Notes go onto the last row added, which is the row for the station or hunt
                    // group currently being walked; existing text is kept and separated by a
                    // newline.
                    int iPos = m_lstNotes.Count - 1;
                    if (!string.IsNullOrEmpty(m_lstNotes[iPos]))
                    {
                        m_lstNotes[iPos] = m_lstNotes[iPos] + "\n";
                    }

                    m_lstNotes[iPos] = m_lstNotes[iPos] + sText;
                    break;
                }
            }
        }
        /// <summary>
        /// Like ProcessHG but for a vdn: the note shows column 0, the quoted column 1, then columns
        /// 2 and 3 in parentheses; an unmatched vdn adds nothing.
        /// </summary>
        void ProcessVDN(string sVDN, string[,] saRetVDN, int iRowVDN)
        {
            for (int iVDN = 0; iVDN < iRowVDN; iVDN++)
            {
                if (saRetVDN[iVDN, 0] == sVDN)
                {
                    string sText = "tp: vdn ";
                    sText = sText + saRetVDN[iVDN, 0];
                    sText = sText + " \"";
                    sText = sText + saRetVDN[iVDN, 1];
                    sText = sText + "\" (";
                    sText = sText + saRetVDN[iVDN, 2];
                    sText = sText + " ";
                    sText = sText + saRetVDN[iVDN, 3];
                    sText = sText + ")";

                    int iPos = m_lstNotes.Count - 1;
                    if (!string.IsNullOrEmpty(m_lstNotes[iPos]))
                    {
                        m_lstNotes[iPos] = m_lstNotes[iPos] + "\n";
                    }

                    m_lstNotes[iPos] = m_lstNotes[iPos] + sText;
                    break;
                }
            }
        }
        /// <summary>
        /// Appends a fixed attendant note to the last row, with no lookup.
        /// </summary>
        void ProcessAttendant()
        {
            string sText = "tp: attd";
            int iPos = m_lstNotes.Count - 1;
            if (!string.IsNullOrEmpty(m_lstNotes[iPos]))
            {
                m_lstNotes[iPos] = m_lstNotes[iPos] + "\n";
            }

            m_lstNotes[iPos] = m_lstNotes[iPos] + sText;
        }
        /// <summary>
        /// Appends the announcement extension and its quoted name to the last row's notes.
        /// </summary>
        void ProcessAnnouncement(string sExtension, string sName)
        {
            string sText = string.Format("tp: ann {0} \"{1}\"", sExtension, sName);

            int iPos = m_lstNotes.Count - 1;
            if (!string.IsNullOrEmpty(m_lstNotes[iPos]))
            {
                m_lstNotes[iPos] = m_lstNotes[iPos] + "\n";
            }

            m_lstNotes[iPos] = m_lstNotes[iPos] + sText;
        }

        /// <summary>
        /// Appends "&lt;group name&gt; (&lt;members&gt;)" to the last row's overflow and marks the
        /// group as in use; an unmatched number appends "UNKNOWN CAG &lt;number&gt;" and is not
        /// marked.
        /// </summary>
        void ProcessCAGOveflow(string sCAG, string[,] saRetCAG, int iRowCAG)
        {
            bool bFoundCAG = false;
            for (int i = 0; i < iRowCAG; i++)
            {
                if (saRetCAG[i, 0] == sCAG)
                {
                    CAGInUse(sCAG);
                    bFoundCAG = true;
                    string sQueues = "";
                    for (int iQ = 0; iQ < 100; iQ++)
                    {
                        string sQueue = saRetCAG[i, iQ + 2];
                        if (!string.IsNullOrEmpty(sQueue))
                        {
                            sQueue = RemoveFormatting(sQueue);
                            if (!string.IsNullOrEmpty(sQueue))
                            {
                                if (!string.IsNullOrEmpty(sQueues)) { sQueues = sQueues + ","; }
                                sQueues = sQueues + sQueue;
                            }
                        }
                    }

                    // E.g. group "Sales" with members "1234" and "5678" gives "Sales (1234,5678)".
                    string sOverFlow = string.Format("{0} ({1})", saRetCAG[i, 1], sQueues);

                    int iPos = m_lstOverflowQueues.Count - 1;
                    if (!string.IsNullOrEmpty(m_lstOverflowQueues[iPos]))
                    {
                        m_lstOverflowQueues[iPos] = m_lstOverflowQueues[iPos] + "\n";
                    }

                    m_lstOverflowQueues[iPos] = m_lstOverflowQueues[iPos] + sOverFlow;
                    break;
                }
            }
            if (!bFoundCAG)
            {
                string sOverFlow = "UNKNOWN CAG " + sCAG;
                int iPos = m_lstOverflowQueues.Count - 1;
                if (!string.IsNullOrEmpty(m_lstOverflowQueues[iPos]))
                {
                    m_lstOverflowQueues[iPos] = m_lstOverflowQueues[iPos] + "\n";
                }

                m_lstOverflowQueues[iPos] = m_lstOverflowQueues[iPos] + sOverFlow;
            }
        }

        /// <summary>
        /// Appends "Extension &lt;ext&gt;" to the last row's overflow without looking it up; unlike
        /// the first-point case, the station table is not consulted.
        /// </summary>
        void ProcessExtensionOveflow(string sExt)
        {
            string sOverFlow = string.Format("Extension {0}", sExt);
            int iPos = m_lstOverflowQueues.Count - 1;
            if (!string.IsNullOrEmpty(m_lstOverflowQueues[iPos]))
            {
                m_lstOverflowQueues[iPos] = m_lstOverflowQueues[iPos] + "\n";
            }

            m_lstOverflowQueues[iPos] = m_lstOverflowQueues[iPos] + sOverFlow;
        }

        /// <summary>
        /// Resolves the index with GetRemoteCoverageValue, which queries the table again, and
        /// appends the result to the last row's overflow.
        /// </summary>
        void ProcessRemoteCoveragOveflow(string sCRIndex, Dictionary<string, PvnTable> tables)
        {
            string sRemoteCoverageVal = GetRemoteCoverageValue(sCRIndex, tables);
            string sOverFlow = "Coverage Remote " + sRemoteCoverageVal;
            int iPos = m_lstOverflowQueues.Count - 1;
            if (!string.IsNullOrEmpty(m_lstOverflowQueues[iPos]))
            {
                m_lstOverflowQueues[iPos] = m_lstOverflowQueues[iPos] + "\n";
            }

            m_lstOverflowQueues[iPos] = m_lstOverflowQueues[iPos] + sOverFlow;
        }

        /// <summary>
        /// Adds the group number only if it is not already present, so the list holds each number
        /// once.
        /// </summary>
        void CAGInUse(string sCAG)
        {
            if (m_lstCAGInUse.IndexOf(sCAG) < 0)
            {
                m_lstCAGInUse.Add(sCAG);
            }
        }

        /// <summary>
        /// Lists every group row whose number was never marked as in use, joining its members in
        /// the same way as the main build; duplicate group rows are each listed.
        /// </summary>
        void FindCAGNotInUse(string[,] saRetCAG, int iRowCAG)
        {
            List<string> lstCAG = new List<string>();
            List<string> lstName = new List<string>();
            List<string> lstMembers = new List<string>();
            for (int i = 0; i < iRowCAG; i++)
            {
                if (m_lstCAGInUse.IndexOf(saRetCAG[i, 0]) < 0)
                {
                    lstCAG.Add(saRetCAG[i, 0]);
                    lstName.Add(saRetCAG[i, 1]);

                    string sQueues = "";
                    for (int iQ = 0; iQ < 100; iQ++)
                    {
                        string sQueue = saRetCAG[i, iQ + 2];
                        if (!string.IsNullOrEmpty(sQueue))
                        {
                            sQueue = RemoveFormatting(sQueue);
                            if (!string.IsNullOrEmpty(sQueue))
                            {
                                if (!string.IsNullOrEmpty(sQueues)) { sQueues = sQueues + ","; }
                                sQueues = sQueues + sQueue;
                            }
                        }
                    }

                    lstMembers.Add(sQueues);
                }

            }
            // Two cases: one row per unused group, or a single placeholder row when every group
            // was reached, so the side request never returns an empty table.
            if (lstCAG.Count > 0)
            {
                m_saCAGNotInUse = new string[lstCAG.Count, 3];
                for (int i = 0; i < lstCAG.Count; i++)
                {
                    m_saCAGNotInUse[i, 0] = lstCAG[i];
                    m_saCAGNotInUse[i, 1] = lstName[i];
                    m_saCAGNotInUse[i, 2] = lstMembers[i];
                }

            }
            else
            {
                m_saCAGNotInUse = new string[1, 3];
                m_saCAGNotInUse[0, 0] = "All \"coverage answer-group\" in use.";
                m_saCAGNotInUse[0, 1] = "";
                m_saCAGNotInUse[0, 2] = "";
            }


        }

        /// <summary>
        /// Walks a chained coverage path and its successors, adding notes or overflow text to the
        /// last row, following the same point rules as the main loop but with no special first
        /// point.
        /// </summary>
        void ProcessCPAsOveflow(string sCP, string[,] saRetCAG, string[,] saRetCP,
                                string[,] saRetHG, string[,] saRetVDN, string[,] saRetAnn,
                                Dictionary<string, PvnTable> tables, List<string> listProcessCPs)
        {
            // Visited-path guard: for a cycle A to B to A started at A, A is already listed, B is
            // processed and added, and the call back to A returns here.
            if (listProcessCPs.IndexOf(sCP) >= 0) { return; }

            // Row counts come from the array dimensions here rather than from the counts returned
            // by the queries.
            for (int iCP = 0; iCP < saRetCP.GetLength(0); iCP++)
            {
                if (sCP == saRetCP[iCP, 0])
                {
                    for (int iPoint = 0; iPoint < 6; iPoint++)
                    {
                        if (!string.IsNullOrEmpty(saRetCP[iCP, iPoint + 1]))
                        {
                            PointType ePt = GetPointType(saRetCP[iCP, iPoint + 1]);
                            string sVal = GetPointValue(saRetCP[iCP, iPoint + 1], ePt);
                            string sAnnName = "";
                            // The announcement name is looked up for every point, though it is
                            // used only for announcement extensions.
                            bool bIsAnnouncement = ProcessAsAnnouncement(sVal, saRetAnn, saRetAnn.GetLength(0), ref sAnnName);

                            // A hunt-group, vdn, attendant or announcement point ends this path's
                            // point scan, while group, extension and remote points continue to the
                            // next point.
                            if (ePt == PointType.eHG)
                            {
                                ProcessHG(sVal, saRetHG, saRetHG.GetLength(0));
                                break;
                            }
                            else if (ePt == PointType.eVdn)
                            {
                                ProcessVDN(sVal, saRetVDN, saRetVDN.GetLength(0));
                                break;
                            }
                            else if (ePt == PointType.eAttd)
                            {
                                ProcessAttendant();
                                break;
                            }
                            else if (ePt == PointType.eExtension && bIsAnnouncement)
                            {
                                ProcessAnnouncement(sVal, sAnnName);
                                break;
                            }
                            else if (ePt == PointType.eCAG)
                            {
                                ProcessCAGOveflow(sVal, saRetCAG, saRetCAG.GetLength(0));
                            }
                            else if (ePt == PointType.eExtension)
                            {
                                ProcessExtensionOveflow(sVal);
                            }
                            else if (ePt == PointType.eCovRemote)
                            {
                                ProcessRemoteCoveragOveflow(sVal, tables);
                            }
                        }
                    }
                    // Marked as visited only after its points are processed, then column 7 leads
                    // to the next path; an empty column 7 ends the chain.
                    listProcessCPs.Add(sCP);
                    if (string.IsNullOrEmpty(saRetCP[iCP, 7])) break;
                    ProcessCPAsOveflow(saRetCP[iCP, 7], saRetCAG, saRetCP, saRetHG, saRetVDN, saRetAnn, tables, listProcessCPs);
                    // As in the main loop, only the first path row with a matching id is used.
                    break;
                }
            }
        }

    }
}
