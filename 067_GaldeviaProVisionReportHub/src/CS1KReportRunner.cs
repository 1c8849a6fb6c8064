/*
 * Builds a multi-worksheet spreadsheet report from the table files in the configuration directory.
 * DisplayData loads each listed table, then for every worksheet pulls block definitions from the
 * adapter and reads the requested FID columns into a string grid. A per-report Process method
 * reshapes that grid before it is written at a starting cell, and progress moves from 11 to 66
 * while tables load and from 66 to 81 while sheets fill. The end-point processors open their
 * lookup tables (supl, nctl, clid, status iset) through the Create helpers and close them again
 * through RemoveEndPointRepObjects, so those lookups last for one call only. Other state does
 * cross calls: the A1 pass of Staffed ACD Queues fills the list its A2 pass reads, and GetCMCORVal
 * only finds COR numbers after the Class of Restriction worksheet has run earlier in the same
 * report.
 */
using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.ReportHub.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Galdevia.ProVision.ReportHub
{
    public partial class CS1KReportRunner : ReportRunner
    {
        #region Worksheets Name
        /// <summary>
        /// Worksheet names are compared by exact, case-sensitive string equality against the
        /// worksheet names DisplayData iterates, so a spelling change here silently turns off that
        /// worksheet's special handling.
        /// </summary>
        private const string WS_FeatureAccessCode = "Feature Access Codes";
        private const string WS_DialPlanAnalysis = "DialPlan Analysis";

        private const string WS_HuntGroupExts = "Hunt Group Extensions";
        private const string WS_TrunkGroupAccessCode = "Trunk Group Access Codes";
        private const string WS_AttendantConsole = "Attendant Console";
        private const string WS_AARAnalysis = "AAR Analysis";
        private const string WS_UniformDP = "Uniform Dialplan";
        private const string WS_ARSAnalysis = "ARS Analysis";
        private const string WS_RoutePattern = "Route Pattern";
        private const string WS_TrunkGroup = "Trunk Group";
        private const string WS_TrunkGroupMembers = "Trunk Group Members";
        private const string WS_IncCallHandlingTTG = "Incoming Call Handling TTG";

        private const string WS_PhantomVirtuals = "Phantom Virtuals";
        private const string WS_DummyACDQueues = "Dummy ACD Queues";
        private const string WS_DirNumbersNames = "Directory Numbers and Names";
        private const string WS_Analog = "Analog";
        private const string WS_StaffedACDQueues = "Staffed ACD Queues";
        private const string WS_Digital = "Digital";
        private const string WS_IP = "IP";
        private const string WS_ThirdParty = "Third Party";
        private const string WS_PublicUnNum = "Public-Unknown-Numbering";
        private const string WS_ClassOfRest = "Class of Restriction";
        private const string WS_CORForNMT = "COR for NMT";
        #endregion

        #region Cells 
        /// <summary>
        /// Cell values are compared with the "Cell" column of each display row. GetExcelRowToWrite
        /// uses only their first character, the column letter, and takes the row number from the
        /// running counter.
        /// </summary>
        private const string CellA1 = "A1";
        private const string CellA2 = "A2";
        private const string CellA3 = "A3";
        private const string CellB2 = "B2";
        private const string CellC2 = "C2";
        private const string CellD2 = "D2";
        private const string CellE2 = "E2";
        private const string CellG2 = "G2";
        private const string CellJ2 = "J2";
        private const string CellL2 = "L2";
        private const string CellM2 = "M2";
        private const string CellN2 = "N2";
        private const string CellO2 = "O2";

        #endregion

        private DialPlanAnalysisData dpData;
        /// <summary>
        /// Created lazily by GetDMIValues and kept open across worksheets; DisplayData releases it
        /// through CloseDGTTable once every worksheet is done.
        /// </summary>
        private CsdgtTable m_dgttable;
        /// <summary>
        /// Assigned while DisplayData loads the "cs rdb" table. The same instance also sits in the
        /// pvnTables dictionary, so the final close loop releases it, and GetROUTListValues reads
        /// it for route lookups.
        /// </summary>
        private CsrdbTable m_rdbtable;
        /// <summary>
        /// This and the next three lookup tables exist only for the length of one end-point
        /// processing call: CreateEndPointRepObjects opens them and RemoveEndPointRepObjects closes
        /// them and sets them back to null.
        /// </summary>
        private CsclidTable m_csclidtable;
        private CsnctlTable m_csnctltable;
        private CssuplTable m_cssupltable;
        private CsStatusIsetTable m_csStatusIsetTable;
        /// <summary>
        /// Tuples of (location, dial string, string length, type) as AddRecordToDialPlanList stores
        /// them; that method rejects a second entry with a dial string already present.
        /// </summary>
        private List<Tuple<string, string, string, string>> m_DialStrList;
        /// <summary>
        /// Filled by the Staffed ACD Queues A1 pass with the first three columns of each row.
        /// VerifyKeyACDNCLSFields reads it during the A2 pass, and the list is cleared after that
        /// pass.
        /// </summary>
        private List<Tuple<string, string, string>> m_ACDNStrList;
        /// <summary>
        /// Tuples of (TGAR, CLS, NCOS, FRL, COR number). Item5 stays empty until AddRecordsToCORTab
        /// swaps in its numbered list, after which GetCMCORVal returns those numbers.
        /// </summary>
        private List<Tuple<string, string, string, string, string>> m_CoRList;
        /// <summary>
        /// Set by DisplayData before each processing call so that SetProcessDialogLabel can show
        /// warnings on the same reporter that shows progress.
        /// </summary>
        private Reporter m_Reporter;

        public CS1KReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
            : base(detailsData, config, adapter)
        {
        }

        /// <summary>
        /// Loads the tables first, then fills the worksheets in list order, then releases
        /// everything. Cancellation is polled once per table and once per worksheet, so a cancelled
        /// run skips the remaining work but still reaches the cleanup and SetDetails calls at the
        /// end.
        /// </summary>
        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            List<string> tableList = GetTables();
            List<string> workSheetList = GetWorkSheets();

            // m_sConfig is used as a directory path, and each table is expected there as "<table
            // name>.tbl".
            DirectoryInfo dInfo = new DirectoryInfo(m_sConfig);
            long totalBytes = 0;
            // The first pass only adds up the file sizes so progress can follow bytes loaded
            // rather than table count. A table with no file adds nothing and is skipped again
            // later.
            foreach (string table in tableList)
            {
                // Path.GetFileName keeps only the file-name part, so the search pattern never
                // carries a directory component.
                FileInfo[] tblInfo = dInfo.GetFiles(Path.GetFileName(table + ".tbl"));
                if (tblInfo.Length > 0)
                    totalBytes += tblInfo[0].Length;
            }

            long doneBytes = 0;

            Dictionary<string, PvnTable> pvnTables = new Dictionary<string, PvnTable>();
            foreach (string table in tableList)
            {
                // Cancellation does not break the loop. Each remaining table is simply skipped,
                // and pvnTables holds only the tables loaded before the request arrived.
                if (!worker.CancellationPending)
                {
                    rep.SetLabel(string.Format("Loading {0} table ...", table));

                    FileInfo[] tblInfo = dInfo.GetFiles(Path.GetFileName(table + ".tbl"));

                    if (tblInfo.Length > 0)
                    {
                        PvnTable pvnTable;
                        // Only "cs rdb" needs the CsrdbTable subclass, because route lookups
                        // through m_rdbtable depend on its extra members. Every other table loads
                        // as a plain PvnTable.
                        if (table == "cs rdb")
                        {
                            pvnTable = new CsrdbTable(m_sConfig);

                            if (pvnTable != null)
                            {
                                m_rdbtable = ((CsrdbTable)pvnTable);
                            }
                        }
                        else
                            pvnTable = new PvnTable(table, m_sConfig);

                        try
                        {
                            // The sort settings come from per-table lookups, so each table is
                            // loaded already ordered for the later SetData reads.
                            pvnTable.LoadData(GetSortType(table), GetSortFID(table));
                        }
                        catch (Exception ex)
                        {
                            // When a load fails, the tables loaded so far are closed before the
                            // exception is rethrown, so file handles from the earlier tables do
                            // not outlive the failed report.
                            foreach (KeyValuePair<string, PvnTable> ptable in pvnTables)
                            {
                                ptable.Value.Close();
                            }

                            throw ex;
                        }
                        // Dictionary.Add throws if the same table name appears twice in tableList,
                        // so each table name must be listed once.
                        pvnTables.Add(table, pvnTable);


                        if (tblInfo.Length > 0)
                        {
                            doneBytes += tblInfo[0].Length;
                            // Multiplying before dividing keeps integer precision. For example,
                            // with totalBytes 1000 and doneBytes 500 the value is 11 +
                            // (55*500)/1000 = 38, and the last table brings it to 66.
                            worker.ReportProgress(11 + (int)((55 * doneBytes) / totalBytes));
                        }
                    }
                }
            }
            //Open New Worksheet
            m_report.SetWorkSheets(workSheetList.Count);

            // workSheetCount is the zero-based index passed to OpenWorksheet and AutoFitColWidth,
            // so it must advance exactly once per entry of workSheetList.
            int workSheetCount = 0;
            int iRowCnt = 0;
            foreach (string workSheet in workSheetList)
            {
                // Every worksheet starts writing at row 2. Only the stacking cases below move
                // iRowCnt further down.
                iRowCnt = 2;

                if (!worker.CancellationPending)
                {
                    // Each returned DataRow describes one block of the worksheet through its
                    // TableName, FIDs, MultiFIDs, ReportName and Cell columns.
                    List<DataRow> datalist = m_adapter.GetDisplayData(m_detailsData.ReportType, workSheet);
                    rep.SetLabel(string.Format("Populating {0} worksheet ...", workSheet));

                    foreach (DataRow data in datalist)
                    {
                        PvnTable ptable;

                        // A block whose table was never loaded, because its file was missing or
                        // the run was cancelled, is skipped without any message.
                        if (pvnTables.TryGetValue(data["TableName"].ToString(), out ptable))
                        {
                            ptable = pvnTables[data["TableName"].ToString()];

                            // In plain mode each comma-separated entry is a hex FID. In MultiFIDs
                            // mode each entry is instead a key passed to GetFIDData to fetch a
                            // detailed FID definition.
                            string[] fids = data["FIDs"].ToString().Split(',');
                            List<int> aFids = new List<int>();

                            List<FidData> list = new List<FidData>();
                            // The flag must be exactly the lowercase string "true"; any other
                            // value, such as "True", selects plain mode.
                            if (data["MultiFIDs"].ToString() == "true")
                            {
                                for (int i = 0; i < fids.Length; i++)
                                {
                                    DataRow fidData = m_adapter.GetFIDData(m_detailsData.ReportType, workSheet, data["TableName"].ToString(), fids[i]);
                                    if (fidData != null)
                                    {
                                        FidData fd = new FidData();

                                        // Each FidData gathers its data FIDs, instances and the
                                        // key and empty-check flags from the adapter row.
                                        // SetMultiData later uses these to merge the values into
                                        // saRet.
                                        fd.SetFIDs(fidData["DataFIDs"].ToString());
                                        fd.SetInstances(fidData["DataInstances"].ToString());
                                        fd.IsKey = (fidData["IsKey"].ToString() == "true");
                                        fd.CheckForEmpty = (fidData["CheckForEmpty"].ToString() == "true");

                                        // The FIDs of every FidData are pooled into aFids so that
                                        // SetData reads all of them from the table in one call.
                                        aFids.AddRange(fd.AllFids());
                                        list.Add(fd);
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < fids.Length; i++)
                                {
                                    // AllowHexSpecifier accepts hex digits only, with no "0x"
                                    // prefix. For example, "1A" parses as 26, while any non-hex
                                    // text throws FormatException out of DisplayData.
                                    aFids.Add(Int32.Parse(fids[i],
                                        NumberStyles.AllowHexSpecifier));
                                }
                            }

                            // A MultiFIDs block whose keys all returned no FID row leaves aFids
                            // empty, and the block is skipped.
                            if (aFids.Count() > 0)
                            {
                                string[,] saRet = null;
                                int iCols = 0;
                                int iRetRows = 0;

                                // Public-Unknown-Numbering reads nothing from ptable. Forcing
                                // iRetRows to 1 makes ProcessEndPointsWorksheet loop exactly once,
                                // and that single iteration is the last one, so it fills the grid
                                // from the cs clid table instead.
                                if (workSheet != WS_PublicUnNum)
                                {
                                    ptable.SetData(aFids, ref saRet, ref iRetRows);
                                }
                                else
                                {
                                    iRetRows = 1;
                                }

                                m_Reporter = rep;
                                // By default the width written equals the number of FID entries.
                                // The branches below replace it wherever a processor returns a
                                // grid of a different width.
                                iCols = fids.Length;

                                // Each report type has its own processor, which may replace saRet
                                // and iRetRows. iCols is then set to match the width of the grid
                                // that processor returned.
                                if (data["ReportName"].ToString() == DetailsData.CS1K_DIAL_PLAN_REPORT)
                                {
                                    ProcessDialPlanWorksheet(workSheet, data["Cell"].ToString(), ref saRet, ref iRetRows);
                                    // These dial plan cases write fewer columns than there are
                                    // FIDs: one column for Attendant Console G2, Feature Access
                                    // Codes A2 and B2, and ARS Analysis M2 and N2, and two for
                                    // Feature Access Codes D2.
                                    if (workSheet == WS_AttendantConsole && data["Cell"].ToString() == CellG2)
                                    {
                                        iCols = 1;
                                    }
                                    else if (workSheet == WS_FeatureAccessCode && (data["Cell"].ToString() == CellA2 || data["Cell"].ToString() == CellB2))
                                    {
                                        iCols = 1;
                                    }
                                    else if (workSheet == WS_FeatureAccessCode && data["Cell"].ToString() == CellD2)
                                    {
                                        iCols = 2;
                                    }
                                    else if (workSheet == WS_ARSAnalysis && (data["Cell"].ToString() == CellM2 || data["Cell"].ToString() == CellN2))
                                    {
                                        iCols = 1;
                                    }
                                    else
                                    {
                                        iCols = fids.Length;
                                    }
                                }
                                else if (data["ReportName"].ToString() == DetailsData.CS1K_ROUTES_AND_TRUNKING_REPORT)
                                {
                                    // Route Pattern and Trunk Group write five columns and
                                    // Incoming Call Handling TTG writes six. Other routes
                                    // worksheets keep the FID count.
                                    ProcessRoutesAndTrunkingWorksheet(workSheet, data["Cell"].ToString(), ref saRet, ref iRetRows);
                                    if (workSheet == WS_RoutePattern)
                                    {
                                        iCols = 5;
                                    }
                                    else if (workSheet == WS_TrunkGroup)
                                    {
                                        iCols = 5;
                                    }
                                    else if (workSheet == WS_IncCallHandlingTTG)
                                    {
                                        iCols = 6;
                                    }
                                }
                                else if (data["ReportName"].ToString() == DetailsData.CS1K_END_POINTS_REPORT)
                                {
                                    // These widths repeat the grid widths
                                    // ProcessEndPointsWorksheet allocates: 2 for Dummy ACD Queues,
                                    // 16 for Staffed A2, 9 for Class of Restriction, 2 for COR for
                                    // NMT and 4 for Directory Numbers and Names.
                                    ProcessEndPointsWorksheet(ptable, workSheet, data["Cell"].ToString(), ref saRet, ref iRetRows);
                                    if (workSheet == WS_DummyACDQueues)
                                    {
                                        iCols = 2;
                                    }
                                    else if (workSheet == WS_StaffedACDQueues && data["Cell"].ToString() == CellA2)
                                    {
                                        iCols = 16;
                                    }
                                    else if (workSheet == WS_ClassOfRest)
                                    {
                                        iCols = 9;
                                    }
                                    else if (workSheet == WS_CORForNMT)
                                    {
                                        iCols = 2;
                                    }
                                    else if (workSheet == WS_DirNumbersNames)
                                    {
                                        iCols = 4;
                                    }
                                }
                                else if (data["ReportName"].ToString() == DetailsData.CS1K_ENDPOINT_KEYS_REPORT)
                                {
                                    // Digital and IP key grids are 90 wide: four copied columns
                                    // followed by the 86 key columns ProcessEndPointKeysWorksheet
                                    // appends.
                                    ProcessEndPointKeysWorksheet(ptable, workSheet, data["Cell"].ToString(), ref saRet, ref iRetRows);
                                    if (workSheet == WS_Digital || workSheet == WS_IP)
                                    {
                                        iCols = 90;
                                    }
                                }

                                // The worksheet is reopened by index for every block, so the
                                // blocks of one worksheet all land on the same sheet.
                                m_report.OpenWorksheet(workSheetCount, workSheet);

                                if (list.Count() > 0)
                                {
                                    // Only MultiFIDs blocks have FidData entries. For those,
                                    // SetMultiData reworks saRet and iRetRows after the
                                    // report-specific processing.
                                    m_report.SetMultiData(list, ref saRet, ref iRetRows);
                                }

                                // A block that ends with zero rows writes nothing and leaves
                                // iRowCnt where it was.
                                if (iRetRows != 0)
                                {
                                    // Combines the block's column letter with the current row. For
                                    // example, Cell "C2" with iRowCnt 2 gives "C2", and with
                                    // iRowCnt 12 gives "C12".
                                    string sRowToWrite = GetExcelRowToWrite(data["Cell"].ToString(), iRowCnt);
                                    m_report.PopulateSpreadsheet(workSheet, sRowToWrite, iCols, iRetRows, saRet);

                                    object oParameter = null;

                                    // Auto-fit receives the data row count plus one together with
                                    // the block's column count.
                                    m_report.AutoFitColWidth(iRetRows + 1, iCols, oParameter, workSheetCount);


                                    // AAR Analysis A2 blocks and every Uniform Dialplan block
                                    // stack downward. For example, a 10-row block written from row
                                    // 2 moves the next block's start to row 12. All other blocks
                                    // reset to row 2, so they sit side by side in their own
                                    // columns.
                                    if ((workSheet == WS_AARAnalysis && data["Cell"].ToString() == CellA2)
                                        || (workSheet == WS_UniformDP))
                                    {
                                        iRowCnt += iRetRows;
                                    }
                                    else
                                    {
                                        iRowCnt = 2;
                                    }
                                }
                            }
                        }

                    }
                }

                if (workSheet == WS_DialPlanAnalysis)
                {
                    // Dial Plan Analysis is sorted by column 2 once all its blocks are written,
                    // and this happens even when the worksheet was skipped by cancellation.
                    m_report.SortByColumn(WS_DialPlanAnalysis, 2);
                }

                // The post-increment means the first worksheet reports 66. With five worksheets
                // the values are 66, 69, 72, 75 and 78, and SetDetails continues from 81.
                worker.ReportProgress(66 + 15 * workSheetCount++ / workSheetList.Count);
            }

            // Cleanup runs in this order: the cs dgt table, the COR list, then every table loaded
            // above, which includes the instance held in m_rdbtable.
            CloseDGTTable();

            if (m_CoRList != null)
                m_CoRList.Clear();

            foreach (KeyValuePair<string, PvnTable> ptable in pvnTables)
            {
                ptable.Value.Close();
            }

            SetDetails(rep, worker, 81);
        }

        /// <summary>
        /// Filters end-point rows by set type and appends 86 programmed-key columns for Digital and
        /// IP sets. Like the other processors, it replaces saRet with a new grid and sets iRowCnt
        /// to the number of rows kept.
        /// </summary>
        private void ProcessEndPointKeysWorksheet(PvnTable ptable, string sWorkSheet, string sCell, ref string[,] saRet, ref int iRowCnt)
        {
            int ifillRetRows = 0;
            string[,] saNewArr = null;
            int iColumnCnt = 0;
            // Rows whose type column holds this value are the only ones the Analog branch
            // considers.
            string sTypeNotFound = "500";
            string[,] saFillRetKeys = null;
            // This is the number of key FIDs read per set. It matches the 86 columns after the
            // four copied ones in the 90-wide output.
            int iMaxButtons = 86;

            // With zero input rows no grid is allocated, so saRet comes back null with a count of
            // 0, and DisplayData then writes nothing.
            if (iRowCnt > 0)
            {
                CreateEndPointRepObjects(sWorkSheet, sCell);

                if (sWorkSheet == WS_Digital || sWorkSheet == WS_IP)
                {
                    // The 86 consecutive FIDs starting here are read for the whole table in one
                    // SetData call. Row i of saFillRetKeys is then used alongside row i of saRet.
                    int iStartFid = 18218752;
                    int ifFillIndex = 0;

                    List<int> a_Fids_Data = new List<int>();
                    for (int i = 0; i < iMaxButtons; i++)
                    {
                        a_Fids_Data.Add(iStartFid);
                        iStartFid++;
                    }

                    ptable.SetData(a_Fids_Data, ref saFillRetKeys, ref ifFillIndex);
                    // 90 columns are four copied from saRet plus the 86 key columns.
                    iColumnCnt = 90;
                }
                else
                {
                    // Other worksheets keep the width of the grid that SetData returned.
                    iColumnCnt = saRet.GetUpperBound(1) + 1;
                }

                // The grid is sized to the input row count, which is always enough because each
                // input row adds at most one output row.
                InitializeNewStrArr(ref saNewArr, iRowCnt, iColumnCnt);
            }

            for (int iLoopCnt = 0; iLoopCnt < iRowCnt; iLoopCnt++)
            {
                //*********ANALOG WORKSHEET*******************//
                if (sWorkSheet == WS_Analog)
                {
                    // Analog keeps type-"500" rows whose terminal is not a phantom. Column 3 keeps
                    // only the text before its first space: "1234 X" becomes "1234", and text with
                    // no space becomes empty.
                    if (saRet[iLoopCnt, 1] == sTypeNotFound)
                    {
                        if (m_cssupltable != null)
                        {
                            if (!m_cssupltable.IsPhantom(saRet[iLoopCnt, 0]))
                            {
                                saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 0];
                                saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 1];
                                saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 2];
                                int iIndex = (saRet[iLoopCnt, 3]).IndexOf(" ", 0);
                                saNewArr[ifillRetRows, 3] = ((iIndex != -1) ? saRet[iLoopCnt, 3].Substring(0, iIndex) : string.Empty);
                                saNewArr[ifillRetRows, 4] = saRet[iLoopCnt, 4];
                                saNewArr[ifillRetRows, 5] = saRet[iLoopCnt, 5];
                                saNewArr[ifillRetRows, 6] = saRet[iLoopCnt, 6];
                                ifillRetRows++;
                            }
                        }
                        else
                        {
                            // Without a supl table no Analog row can be checked. The loop
                            // therefore stops at the first type-"500" row after a three-second
                            // warning, and the Analog output stays empty.
                            SetProcessDialogLabel("Skipping... Analog Worksheet!");
                            break;
                        }
                    }
                }
                //*********DIGITAL WORKSHEET*******************//
                else if (sWorkSheet == WS_Digital)
                {
                    // The set type table is fetched on every row and used only for the category
                    // check.
                    NortelSetsTypes sts = new NortelSetsTypes();
                    NortelSetsTypes.m_Set[] sets = sts.GetSets();
                    // Digital keeps digital-category sets, but drops type 2008 rows whose column 4
                    // contains "MMA" and type 2616 rows whose column 4 contains "FLXA".
                    if (IsSetCategory(NortelSetsTypes.eSetCategory.NORTEL_DIGITAL, sets, saRet[iLoopCnt, 1]) &&
                        !(saRet[iLoopCnt, 1] == "2008" && saRet[iLoopCnt, 4].Contains("MMA")) &&
                        !(saRet[iLoopCnt, 1] == "2616" && saRet[iLoopCnt, 4].Contains("FLXA")))
                    {
                        saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 0];
                        saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 1];
                        saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 2];
                        saNewArr[ifillRetRows, 3] = saRet[iLoopCnt, 3];

                        if (saFillRetKeys != null)
                        {
                            for (int iKey = 0; iKey < iMaxButtons; iKey++)
                            {
                                // Key n of the row goes to column n + 4 with its spaces trimmed,
                                // so every Digital and IP row carries all 86 keys.
                                saNewArr[ifillRetRows, iKey + 4] = saFillRetKeys[iLoopCnt, iKey].Trim(new char[] { ' ' });
                            }
                        }

                        ifillRetRows++;
                    }
                }
                else if (sWorkSheet == WS_IP)
                {
                    NortelSetsTypes sts = new NortelSetsTypes();
                    NortelSetsTypes.m_Set[] sets = sts.GetSets();

                    // IP keeps sets of either the IP or the virtual category.
                    if (IsSetCategory(NortelSetsTypes.eSetCategory.NORTEL_IP, sets, saRet[iLoopCnt, 1]) ||
                        IsSetCategory(NortelSetsTypes.eSetCategory.NORTEL_VIRTUAL, sets, saRet[iLoopCnt, 1]))
                    {
                        saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 0];
                        saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 1];
                        saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 2];
                        saNewArr[ifillRetRows, 3] = saRet[iLoopCnt, 3];

                        if (saFillRetKeys != null)
                        {
                            for (int iKey = 0; iKey < iMaxButtons; iKey++)
                            {
                                saNewArr[ifillRetRows, iKey + 4] = saFillRetKeys[iLoopCnt, iKey].Trim(new char[] { ' ' });
                            }
                        }

                        ifillRetRows++;
                    }
                }
            }

            iRowCnt = ifillRetRows;
            saRet = saNewArr;

            // The lookup tables opened for this call are closed before returning, so a later
            // worksheet reopens what it needs.
            RemoveEndPointRepObjects();
        }

        /// <summary>
        /// Reshapes end-point rows worksheet by worksheet: it filters rows, splits packed text
        /// fields, and adds derived values such as FRL, calling line ID and COR number from the
        /// lookup tables. The result replaces saRet, and iRowCnt becomes the number of rows kept.
        /// </summary>
        public void ProcessEndPointsWorksheet(PvnTable ptable, string sWorkSheet, string sCell, ref string[,] saRet, ref int iRowCnt)
        {
            int ifillRetRows = 0;
            string[,] saNewArr = null;
            int iColumnCnt = 0;

            string sTypeNotFound = "500";

            if (iRowCnt > 0)
            {
                CreateEndPointRepObjects(sWorkSheet, sCell);

                // Worksheets with derived columns get a fixed width here. The Staffed ACD Queues
                // A1 pass only collects tuples, so its iColumnCnt stays 0, no rows are produced,
                // and A1 writes nothing.
                if (sWorkSheet == WS_DummyACDQueues)
                {
                    iColumnCnt = 2;
                }
                else if (sWorkSheet == WS_StaffedACDQueues && sCell == CellA1)
                {
                    m_ACDNStrList = new List<Tuple<string, string, string>>();
                }
                else if (sWorkSheet == WS_StaffedACDQueues && sCell == CellA2)
                {
                    iColumnCnt = 16;
                }
                else if (sWorkSheet == WS_PublicUnNum)
                {
                    iColumnCnt = 3;
                }
                else if (sWorkSheet == WS_ClassOfRest)
                {
                    // The COR list is rebuilt from scratch each time Class of Restriction runs,
                    // which discards the numbers from any earlier pass.
                    m_CoRList = new List<Tuple<string, string, string, string, string>>();
                    iColumnCnt = 9;
                }
                else if (sWorkSheet == WS_CORForNMT)
                {
                    iColumnCnt = 2;
                }
                else if (sWorkSheet == WS_DirNumbersNames)
                {
                    iColumnCnt = 4;
                }
                else
                {
                    iColumnCnt = saRet.GetUpperBound(1) + 1;
                }

                InitializeNewStrArr(ref saNewArr, iRowCnt, iColumnCnt);
            }

            for (int iLoopCnt = 0; iLoopCnt < iRowCnt; iLoopCnt++)
            {
                //*********ANALOG WORKSHEET*******************//
                if (sWorkSheet == WS_Analog)
                {
                    // Analog keeps non-phantom type-"500" rows and produces 11 columns with the
                    // FRL, calling line ID and COR values added.
                    if (saRet[iLoopCnt, 1] == sTypeNotFound)
                    {
                        if (m_cssupltable != null)
                        {
                            if (!m_cssupltable.IsPhantom(saRet[iLoopCnt, 0]))
                            {
                                saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 0];
                                saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 1];
                                saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 2];
                                int iIndex = (saRet[iLoopCnt, 3]).IndexOf(" ", 0);
                                saNewArr[ifillRetRows, 3] = ((iIndex != -1) ? saRet[iLoopCnt, 3].Substring(0, iIndex) : string.Empty);

                                // Column 4 yields the token between its first and second spaces:
                                // "A 5678 B" gives "5678". If the text has fewer than two spaces
                                // the result is empty.
                                iIndex = saRet[iLoopCnt, 4].IndexOf(" ", 0);
                                int iNextIndex = saRet[iLoopCnt, 4].IndexOf(" ", iIndex + 1);
                                saNewArr[ifillRetRows, 4] = (iIndex != -1 && iNextIndex != -1) ? saRet[iLoopCnt, 4].Substring(iIndex + 1, iNextIndex - iIndex - 1) : string.Empty;
                                // The token just extracted serves as the caller-ID key and column
                                // 3 as the directory number.
                                saNewArr[ifillRetRows, 5] = GetCallLineIDFromCSCLID(saNewArr[ifillRetRows, 4], saNewArr[ifillRetRows, 3]);

                                iIndex = saRet[iLoopCnt, 6].IndexOf(" ", 0);
                                saNewArr[ifillRetRows, 6] = (iIndex != -1) ? saRet[iLoopCnt, 6].Substring(0, iIndex) : string.Empty;
                                saNewArr[ifillRetRows, 7] = saRet[iLoopCnt, 7];
                                saNewArr[ifillRetRows, 8] = GetFRLValue(saRet[iLoopCnt, 8]);
                                saNewArr[ifillRetRows, 9] = saRet[iLoopCnt, 9];
                                // The COR number is matched on TGAR (column 9), CLS (6), NCOS (7)
                                // and FRL (8). It stays empty unless Class of Restriction has
                                // already numbered m_CoRList.
                                saNewArr[ifillRetRows, 10] = GetCMCORVal(saNewArr[ifillRetRows, 9],
                                                                         saNewArr[ifillRetRows, 6],
                                                                         saNewArr[ifillRetRows, 7],
                                                                         saNewArr[ifillRetRows, 8]);
                                ifillRetRows++;
                            }
                        }
                        else
                        {
                            SetProcessDialogLabel("Skipping... Analog Worksheet!");
                            break;
                        }
                    }
                }
                //*********DIGITAL WORKSHEET*******************//
                else if (sWorkSheet == WS_Digital)
                {
                    NortelSetsTypes sts = new NortelSetsTypes();
                    NortelSetsTypes.m_Set[] sets = sts.GetSets();
                    // The Digital branch applies the same type exclusions as the keys processor,
                    // but this method tests column 6 rather than column 4.
                    if (IsSetCategory(NortelSetsTypes.eSetCategory.NORTEL_DIGITAL, sets, saRet[iLoopCnt, 1]) &&
                        !(saRet[iLoopCnt, 1] == "2008" && saRet[iLoopCnt, 6].Contains("MMA")) &&
                        !(saRet[iLoopCnt, 1] == "2616" && saRet[iLoopCnt, 6].Contains("FLXA")))
                    {
                        bool isFlagTryParseInt = false;
                        int iFillCount = 0;
                        int iIndex = -1;
                        int ikeyCount = -1;
                        int iStartFid = 18218752;
                        string sDirNum = string.Empty;
                        string sRetLineID = string.Empty;
                        string[,] saFillRetKeys = null;

                        saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 0];
                        saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 1];
                        saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 2];

                        // An empty key-count column means only the first key FID is read.
                        if (saRet[iLoopCnt, 3] == string.Empty)
                        {
                            List<int> a_Fids_Data_all = new List<int>();
                            a_Fids_Data_all.Add(iStartFid);

                            // SetData reads the FID for every record of the table. The current
                            // row's entry is then picked by iLoopCnt, so the table must give back
                            // rows in the same order as saRet.
                            ptable.SetData(a_Fids_Data_all, ref saFillRetKeys, ref iFillCount);

                            sDirNum = GetDirectoryNumber(saFillRetKeys[iLoopCnt, 0]);
                            sRetLineID = GetLineID(saFillRetKeys[iLoopCnt, 0]);
                        }
                        else
                        {
                            // A key count of 3 reads FIDs start through start + 3, which is four
                            // keys, because the loop runs count + 1 times. A count that fails to
                            // parse, or is negative, leaves the directory number and line ID
                            // empty.
                            isFlagTryParseInt = Int32.TryParse(saRet[iLoopCnt, 3], out ikeyCount);


                            if (isFlagTryParseInt && ikeyCount > 0)
                            {
                                int iTempStartFid = iStartFid;

                                List<int> a_Fids_Data_all = new List<int>();
                                for (int j = 0; j < ikeyCount + 1; j++)
                                {
                                    a_Fids_Data_all.Add(iTempStartFid);
                                    iTempStartFid++;
                                }

                                ptable.SetData(a_Fids_Data_all, ref saFillRetKeys, ref iFillCount);

                                for (int iLoop = 0; iLoop < saFillRetKeys.GetUpperBound(1) + 1; iLoop++)
                                {
                                    string sGetDirNum = string.Empty;
                                    string sGetLineID = string.Empty;

                                    string sTestKey =
                                        saFillRetKeys[iLoopCnt, iLoop];

                                    // Directory numbers are joined with " | ", and a number is
                                    // skipped if the text so far already contains it. For example,
                                    // with "2001" present, "200" is skipped as a substring.
                                    sGetDirNum = GetDirectoryNumber(sTestKey);

                                    //if list is not empty then append the value if does not exist in OPLDn
                                    if (sGetDirNum.Length != 0 &&
                                        sDirNum.Length != 0)
                                    {
                                        if (!sDirNum.Contains(sGetDirNum))
                                        {
                                            sDirNum += " | ";
                                            sDirNum += sGetDirNum;
                                        }
                                    }
                                    else if (sGetDirNum.Length != 0)
                                    {
                                        sDirNum += sGetDirNum;
                                    }

                                    sGetLineID = GetLineID(sTestKey);
                                    if (sGetLineID.Length != 0 && sRetLineID.Length != 0)
                                    {
                                        double j = 0;
                                        // A line ID is added only if double.TryParse accepts it
                                        // and it is not already a substring of the joined text, so
                                        // non-numeric tokens are dropped.
                                        if (!sRetLineID.Contains(sGetLineID) && double.TryParse(sGetLineID, out j))
                                        {
                                            sRetLineID += " | ";
                                            sRetLineID += sGetLineID;
                                        }
                                    }
                                    else if (sGetLineID.Length != 0)
                                    {
                                        double j = 0;
                                        if (double.TryParse(sGetLineID, out j))
                                        {
                                            sRetLineID += sGetLineID;
                                        }
                                    }
                                }
                            }
                            else if (isFlagTryParseInt && ikeyCount == 0)
                            {
                                List<int> a_Fids_Data_all = new List<int>();
                                a_Fids_Data_all.Add(iStartFid);

                                ptable.SetData(a_Fids_Data_all, ref saFillRetKeys, ref iFillCount);

                                sDirNum += GetDirectoryNumber(saFillRetKeys[iLoopCnt, 0]);
                                sRetLineID =
                                    GetLineID(saFillRetKeys[iLoopCnt, 0]);
                            }
                        }

                        //Directory  numbers can have both SCRs and SCNs in terms of Non-BRI and for BRI only SCNs exist.
                        //So this function covers the duplication part programmatically instead of relying on SQL for reduced execution times.
                        RemoveDuplicateDirNums(ref sDirNum);

                        saNewArr[ifillRetRows, 3] = sDirNum;
                        saNewArr[ifillRetRows, 4] = sRetLineID;
                        // A calling line ID is worked out for each directory number in the joined
                        // list, and the results are joined with the same separator.
                        saNewArr[ifillRetRows, 5] = GetCallLineIDFromMulDirNums(sDirNum, sRetLineID);

                        // Column 6 must contain a space. Without one, IndexOf returns -1 and
                        // Substring throws ArgumentOutOfRangeException.
                        iIndex = saRet[iLoopCnt, 6].IndexOf(' ', 0);

                        saNewArr[ifillRetRows, 6] =
                            saRet[iLoopCnt, 6].Substring(0, iIndex);

                        saNewArr[ifillRetRows, 7] = saRet[iLoopCnt, 7];
                        saNewArr[ifillRetRows, 8] = GetFRLValue(saRet[iLoopCnt, 8]);

                        //Build CM COR Table 
                        saNewArr[ifillRetRows, 9] = saRet[iLoopCnt, 9];

                        saNewArr[ifillRetRows, 10] = GetCMCORVal(saNewArr[ifillRetRows, 9],
                                                                 saNewArr[ifillRetRows, 6],
                                                                 saNewArr[ifillRetRows, 7],
                                                                 saNewArr[ifillRetRows, 8]);
                        ifillRetRows++;
                    }
                }
                else if (sWorkSheet == WS_IP)
                {
                    // The status iset table is opened on the first IP row and stays open until
                    // this call ends. Later calls do not reload it.
                    CreateCSStatusIsetObject();

                    NortelSetsTypes sts = new NortelSetsTypes();
                    NortelSetsTypes.m_Set[] sets = sts.GetSets();

                    if (IsSetCategory(NortelSetsTypes.eSetCategory.NORTEL_IP, sets, saRet[iLoopCnt, 1]) ||
                        IsSetCategory(NortelSetsTypes.eSetCategory.NORTEL_VIRTUAL, sets, saRet[iLoopCnt, 1]))
                    {
                        bool isFlagTryParseInt = false;
                        int iFillCount = 0;
                        int iIndex = -1;
                        int ikeyCount = -1;
                        int iStartFid = 18218752;
                        string sDirNum = string.Empty;
                        string sRetLineID = string.Empty;
                        string[,] saFillRetKeys = null;

                        saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 0];
                        saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 1];
                        saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 2];

                        if (saRet[iLoopCnt, 3] == string.Empty)
                        {
                            List<int> a_Fids_Data_all = new List<int>();
                            a_Fids_Data_all.Add(iStartFid);

                            ptable.SetData(a_Fids_Data_all, ref saFillRetKeys, ref iFillCount);

                            sDirNum += GetDirectoryNumber(saFillRetKeys[iLoopCnt, 0]);
                            sRetLineID =
                                GetLineID(saFillRetKeys[iLoopCnt, 0]);
                        }
                        else
                        {
                            isFlagTryParseInt = Int32.TryParse(saRet[iLoopCnt, 3], out ikeyCount);


                            if (isFlagTryParseInt && ikeyCount > 0)
                            {
                                int iTempStartFid = iStartFid;

                                List<int> a_Fids_Data_all = new List<int>();
                                for (int j = 0; j < ikeyCount + 1; j++)
                                {
                                    a_Fids_Data_all.Add(iTempStartFid);
                                    iTempStartFid++;
                                }

                                ptable.SetData(a_Fids_Data_all, ref saFillRetKeys, ref iFillCount);

                                for (int iLoop = 0; iLoop < saFillRetKeys.GetUpperBound(1) + 1; iLoop++)
                                {
                                    string sGetDirNum = string.Empty;
                                    string sGetLineID = string.Empty;

                                    string sTestKey =
                                        saFillRetKeys[iLoopCnt, iLoop];

                                    sGetDirNum = GetDirectoryNumber(sTestKey);

                                    //if list is not empty then append the value if does not exist in OPLDn
                                    if (sGetDirNum.Length != 0 &&
                                        sDirNum.Length != 0)
                                    {
                                        if (!sDirNum.Contains(sGetDirNum))
                                        {
                                            sDirNum += " | ";
                                            sDirNum += sGetDirNum;
                                        }
                                    }
                                    else if (sGetDirNum.Length != 0)
                                    {
                                        sDirNum += sGetDirNum;
                                    }

                                    sGetLineID = GetLineID(sTestKey);
                                    if (sGetLineID.Length != 0 &&
                                        sRetLineID.Length != 0)
                                    {
                                        double j = 0;
                                        if (!sRetLineID.Contains(sGetLineID) && double.TryParse(sGetLineID, out j))
                                        {
                                            sRetLineID += " | ";
                                            sRetLineID += sGetLineID;
                                        }
                                    }
                                    else if (sGetLineID.Length != 0)
                                    {
                                        // Unlike the Digital branch, the first line ID here is
                                        // added without the numeric check. Only later line IDs
                                        // must parse as numbers.
                                        sRetLineID += sGetLineID;
                                    }
                                }
                            }
                            else if (isFlagTryParseInt && ikeyCount == 0)
                            {
                                List<int> a_Fids_Data_all = new List<int>();
                                a_Fids_Data_all.Add(iStartFid);

                                ptable.SetData(a_Fids_Data_all, ref saFillRetKeys, ref iFillCount);

                                sDirNum += GetDirectoryNumber(saFillRetKeys[iLoopCnt, 0]);
                                sRetLineID =
                                    GetLineID(saFillRetKeys[iLoopCnt, 0]);
                            }
                        }

                        RemoveDuplicateDirNums(ref sDirNum);

                        saNewArr[ifillRetRows, 3] = sDirNum;
                        saNewArr[ifillRetRows, 4] = sRetLineID;
                        saNewArr[ifillRetRows, 5] = GetCallLineIDFromMulDirNums(sDirNum, sRetLineID);

                        iIndex = saRet[iLoopCnt, 6].IndexOf(' ', 0);

                        saNewArr[ifillRetRows, 6] =
                            saRet[iLoopCnt, 6].Substring(0, iIndex);

                        saNewArr[ifillRetRows, 7] = saRet[iLoopCnt, 7];
                        saNewArr[ifillRetRows, 8] = GetFRLValue(saRet[iLoopCnt, 8]);

                        //Build CM COR Table 
                        saNewArr[ifillRetRows, 9] = saRet[iLoopCnt, 9];

                        saNewArr[ifillRetRows, 10] = GetCMCORVal(saNewArr[ifillRetRows, 9],
                                                                 saNewArr[ifillRetRows, 6],
                                                                 saNewArr[ifillRetRows, 7],
                                                                 saNewArr[ifillRetRows, 8]);

                        //CS STATUS ISET
                        saNewArr[ifillRetRows, 11] = GetHardwareIdValue(saRet[iLoopCnt, 0]);
                        // Hardware ID, state and node are looked up by the terminal in column 0.
                        // They are empty if the status iset table failed to load.
                        saNewArr[ifillRetRows, 12] = GetStateValue(saRet[iLoopCnt, 0]);
                        saNewArr[ifillRetRows, 13] = GetNodeValue(saRet[iLoopCnt, 0]);
                        ifillRetRows++;
                    }
                }
                else if (sWorkSheet == WS_ThirdParty)
                {
                    // Third Party keeps only sets of the UEXT_SIP category and produces 12
                    // columns.
                    NortelSetsTypes sts = new NortelSetsTypes();
                    NortelSetsTypes.m_Set[] sets = sts.GetSets();
                    if (IsSetCategory(NortelSetsTypes.eSetCategory.NORTEL_UEXT_SIP,
                                      sets, saRet[iLoopCnt, 1]))
                    {
                        int iIndex = -1;

                        saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 0];
                        saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 1];
                        saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 2];
                        saNewArr[ifillRetRows, 3] = saRet[iLoopCnt, 3];
                        // The directory number comes from the key text in column 4 and the line ID
                        // from the key text in column 5.
                        saNewArr[ifillRetRows, 4] = GetDirectoryNumber(saRet[iLoopCnt, 4]);
                        saNewArr[ifillRetRows, 5] = GetLineID(saRet[iLoopCnt, 5]);

                        saNewArr[ifillRetRows, 6] = GetCallLineIDFromCSCLID(saNewArr[ifillRetRows, 5], saNewArr[ifillRetRows, 4]);

                        iIndex = saRet[iLoopCnt, 7].IndexOf(' ', 0);

                        // Like the Digital and IP branches, column 7 must contain a space or
                        // Substring throws.
                        saNewArr[ifillRetRows, 7] = saRet[iLoopCnt, 7].Substring(0, iIndex);
                        saNewArr[ifillRetRows, 8] = saRet[iLoopCnt, 8];
                        saNewArr[ifillRetRows, 9] = GetFRLValue(saRet[iLoopCnt, 9]);

                        //Build CM COR Table FOR 3RD PARTY SETS
                        saNewArr[ifillRetRows, 10] = saRet[iLoopCnt, 10];

                        // For Third Party sets the COR inputs are one column further right: TGAR
                        // in 10, CLS in 7, NCOS in 8 and FRL in 9.
                        saNewArr[ifillRetRows, 11] = GetCMCORVal(saNewArr[ifillRetRows, 10],
                                                                 saNewArr[ifillRetRows, 7],
                                                                 saNewArr[ifillRetRows, 8],
                                                                 saNewArr[ifillRetRows, 9]);

                        ifillRetRows++;
                    }
                }
                //**************Public-Unknown-Numbering  *************************
                else if (sWorkSheet == WS_PublicUnNum)
                {
                    // DisplayData forces a single row for this worksheet, so this last-iteration
                    // branch runs once. It fills the grid from the cs clid table and sets the row
                    // count from that table's result.
                    if (iLoopCnt == iRowCnt - 1)
                    {
                        if (m_csclidtable != null)
                        {
                            ifillRetRows = m_csclidtable.GetValuesPublicUnNum(ref saNewArr);
                        }
                        else
                        {
                            SetProcessDialogLabel("Skipping... Public-Unknown-Numbering!");
                        }
                    }

                }
                //*****************Phantom Virtuals***********************
                else if (sWorkSheet == WS_PhantomVirtuals)
                {
                    // Phantom Virtuals is the reverse of Analog: it keeps type-"500" rows whose
                    // terminal is a phantom and copies six columns.
                    if (saRet[iLoopCnt, 1] == sTypeNotFound)
                    {
                        if (m_cssupltable != null)
                        {
                            if (m_cssupltable.IsPhantom(saRet[iLoopCnt, 0]))
                            {
                                saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 0];
                                saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 1];
                                saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 2];
                                saNewArr[ifillRetRows, 3] = saRet[iLoopCnt, 3];
                                saNewArr[ifillRetRows, 4] = saRet[iLoopCnt, 4];
                                saNewArr[ifillRetRows, 5] = saRet[iLoopCnt, 5];
                                ifillRetRows++;
                            }
                        }
                        else
                        {
                            SetProcessDialogLabel("Skipping... Phantom Virtuals Worksheet!");
                            break;
                        }
                    }
                }

                //*****************Dummy ACD Queues***********************
                else if (sWorkSheet == WS_DummyACDQueues)
                {
                    string sDummyKeyVal = "1";
                    // Only rows flagged "1" in column 0 are kept, and only their columns 1 and 2
                    // are written.
                    if (saRet[iLoopCnt, 0] == sDummyKeyVal)
                    {
                        saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 1];
                        saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 2];
                        ifillRetRows++;
                    }
                }
                //*****************DN and Name***********************
                else if (sWorkSheet == WS_DirNumbersNames)
                {
                    saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 1];
                    // Column 0 gives the name order. "FIRST,LAST" with "Alpha,Beta" gives first
                    // "Alpha" and last "Beta". "LAST,FIRST" reads the same text the other way. A
                    // name with no comma goes entirely to the last-name column.
                    if (saRet[iLoopCnt, 0] == "FIRST,LAST")
                    {
                        saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 2].IndexOf(',') < 0 ? string.Empty : saRet[iLoopCnt, 2].Split(',')[0];
                        // Split takes the text before the first comma and LastIndexOf the text
                        // after the last one, so "A,B,C" gives "A" and "C".
                        saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 2].IndexOf(',') < 0 ? saRet[iLoopCnt, 2] : saRet[iLoopCnt, 2].Substring(saRet[iLoopCnt, 2].LastIndexOf(',') + 1);
                    }
                    else if (saRet[iLoopCnt, 0] == "LAST,FIRST")
                    {
                        saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 2].IndexOf(',') < 0 ? saRet[iLoopCnt, 2] : saRet[iLoopCnt, 2].Split(',')[0];
                        saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 2].IndexOf(',') < 0 ? string.Empty : saRet[iLoopCnt, 2].Substring(saRet[iLoopCnt, 2].LastIndexOf(',') + 1);
                    }
                    else
                    {
                        saNewArr[ifillRetRows, 1] = string.Empty;
                        saNewArr[ifillRetRows, 2] = string.Empty;
                    }
                    saNewArr[ifillRetRows, 3] = saRet[iLoopCnt, 0];
                    ifillRetRows++;
                }

                //*****************Staffed ACD Queues***********************
                else if (sWorkSheet == WS_StaffedACDQueues)
                {
                    if (sCell == CellA1)
                    {
                        //CS UNIV TABLE 
                        m_ACDNStrList.Add(new Tuple<string, string, string>(
                            saRet[iLoopCnt, 0],
                            saRet[iLoopCnt, 1],
                            saRet[iLoopCnt, 2])
                        );
                    }
                    else
                    {
                        int isCheck1 = 0;
                        int isCheck2 = 0;
                        int isCheck3 = 0;

                        // A row is kept only if it matches a collected A1 entry. When it does,
                        // VerifyKeyACDNCLSFields has already written that entry's values into
                        // output columns 0 and 1.
                        if (VerifyKeyACDNCLSFields(ifillRetRows, ref saNewArr,
                            saRet[iLoopCnt, 5], saRet[iLoopCnt, 7], saRet[iLoopCnt, 1]))
                        {
                            List<int> a_Fids_Data_all = new List<int>();

                            int iTempFill = 0;

                            // These 85 consecutive FIDs start one above the start FID used by the
                            // other branches, and they are scanned for the first SCR, SCN, MCR or
                            // MCN key.
                            int iTempStartFid = 18218753;

                            string[,] saRet1 = null;
                            string[] arrMCRSCNMCNSCR = new string[] { "SCR", "SCN", "MCR", "MCN" };
                            string sDirNum;

                            saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 0];
                            saNewArr[ifillRetRows, 3] = saRet[iLoopCnt, 1];
                            saNewArr[ifillRetRows, 4] = saRet[iLoopCnt, 2];
                            // Columns 3 and 4 of the caller's grid are blanked and then filled in
                            // place with the first matching key text, so both parsers below work
                            // from the same key.
                            saRet[iLoopCnt, 3] = "";
                            saRet[iLoopCnt, 4] = "";

                            for (int j = 0; j < 85; j++)
                            {
                                a_Fids_Data_all.Add(iTempStartFid);
                                iTempStartFid++;
                            }

                            ptable.SetData(a_Fids_Data_all, ref saRet1, ref iTempFill);

                            for (int jLoop = 0; jLoop < saRet1.GetUpperBound(1) + 1; jLoop++)
                            {
                                string sRetEmbVal = saRet1[iLoopCnt, jLoop];
                                if (sRetEmbVal != string.Empty && sRetEmbVal != " ")
                                {
                                    sRetEmbVal = sRetEmbVal.TrimStart(new char[] { ' ' });

                                    // Leading spaces are trimmed first, so " SCR 4000 0" is tested
                                    // as "SCR 4000 0" and its first three letters match.
                                    if (sRetEmbVal.Length >= 3 && Array.IndexOf(arrMCRSCNMCNSCR, sRetEmbVal.Substring(0, 3)) > -1)
                                    {
                                        saRet[iLoopCnt, 3] = sRetEmbVal;
                                        saRet[iLoopCnt, 4] = sRetEmbVal;
                                        break;
                                    }
                                }
                            }

                            // Splits the key on spaces: "SCR 4000 5 X" gives column 8 "4000" and
                            // column 10 "5". "SCR 4000" gives only column 8 "4000". Text with no
                            // space puts the whole key in column 8.
                            if (saRet[iLoopCnt, 3].Length > 0)
                            {
                                isCheck1 = saRet[iLoopCnt, 3].IndexOf(" ", 0);

                                isCheck2 = saRet[iLoopCnt, 3].IndexOf(" ", isCheck1 + 1);
                                if (isCheck2 == -1)
                                {
                                    saNewArr[ifillRetRows, 8] =
                                        saRet[iLoopCnt, 3].Substring(
                                        isCheck1 + 1,
                                        saRet[iLoopCnt, 3].Length - isCheck1 - 1);
                                }
                                else if (isCheck1 != -1 && isCheck2 != -1)
                                {
                                    saNewArr[ifillRetRows, 8] =
                                        saRet[iLoopCnt, 3].Substring(
                                        isCheck1 + 1,
                                        isCheck2 - isCheck1 - 1);

                                    isCheck3 = saRet[iLoopCnt, 3].IndexOf(' ', isCheck2 + 1);
                                    if (isCheck3 != -1)
                                    {
                                        saNewArr[ifillRetRows, 10] =
                                            saRet[iLoopCnt, 3].Substring(
                                            isCheck2 + 1,
                                            isCheck3 - isCheck2 - 1);
                                    }
                                }
                            }

                            if (saRet[iLoopCnt, 4].Length > 0)
                            {
                                // Takes the text between "(" and the first "|", or ")" when there
                                // is no "|". If that text is "MARP", it takes the next field
                                // between pipes instead: "(MARP|X|" gives "X", and a missing
                                // closing pipe gives empty.
                                isCheck1 = saRet[iLoopCnt, 4].IndexOf("(");
                                isCheck2 = saRet[iLoopCnt, 4].IndexOf("|");
                                if (isCheck2 == -1)
                                {
                                    isCheck2 = saRet[iLoopCnt, 4].IndexOf(")");
                                }

                                if (isCheck1 != -1 && isCheck2 != -1)
                                {
                                    saNewArr[ifillRetRows, 9] = saRet[iLoopCnt, 4].Substring(isCheck1 + 1,
                                                                                             isCheck2 - isCheck1 - 1);

                                    if (saNewArr[ifillRetRows, 9].Trim(new char[] { ' ' }) == "MARP")
                                    {
                                        isCheck1 = isCheck2;
                                        isCheck2 = saRet[iLoopCnt, 4].IndexOf('|', isCheck1 + 1);
                                        if (isCheck2 != -1)
                                        {
                                            saNewArr[ifillRetRows, 9] = saRet[iLoopCnt, 4].Substring(isCheck1 + 1,
                                                                                                     isCheck2 - isCheck1 - 1);
                                        }
                                        else
                                        {
                                            saNewArr[ifillRetRows, 9] = string.Empty;
                                        }
                                    }
                                }
                            }

                            sDirNum = "";
                            // The directory number is the token between the first and second
                            // spaces of column 5. It is empty when column 5 has fewer than two
                            // spaces.
                            if (saRet[iLoopCnt, 5].Length > 0)
                            {
                                isCheck1 = saRet[iLoopCnt, 5].IndexOf(' ', 0);
                                isCheck2 = saRet[iLoopCnt, 5].IndexOf(' ', isCheck1 + 1);

                                if (isCheck1 != -1 && isCheck2 != -1)
                                {
                                    sDirNum = saRet[iLoopCnt, 5].Substring(isCheck1 + 1,
                                                                           isCheck2 - isCheck1 - 1);
                                }
                            }

                            // Column 6 needs three spaces: "a b 12 34" gives column 6 "12" and
                            // column 5 "34". With fewer spaces both stay empty.
                            if (saRet[iLoopCnt, 6].Length > 0)
                            {
                                isCheck1 = saRet[iLoopCnt, 6].IndexOf(' ', 0);
                                isCheck2 = saRet[iLoopCnt, 6].IndexOf(' ', isCheck1 + 1);
                                isCheck3 = isCheck2 != -1 ? saRet[iLoopCnt, 6].IndexOf(' ', isCheck2 + 1) : -1;

                                if (isCheck3 != -1)
                                {
                                    saNewArr[ifillRetRows, 5] =
                                        saRet[iLoopCnt, 6].Substring(isCheck3 + 1,
                                                                     saRet[iLoopCnt, 6].Length - isCheck3 - 1);

                                    saNewArr[ifillRetRows, 6] = saRet[iLoopCnt, 6].Substring(isCheck2 + 1,
                                                                                             isCheck3 - isCheck2 - 1);
                                }
                            }

                            saNewArr[ifillRetRows, 7] = GetCallLineIDFromCSCLID(saNewArr[ifillRetRows, 6], sDirNum);

                            // Column 7 must contain a space, otherwise Substring throws.
                            isCheck1 = saRet[iLoopCnt, 7].IndexOf(' ', 0);
                            saNewArr[ifillRetRows, 11] = saRet[iLoopCnt, 7].Substring(0, isCheck1);
                            saNewArr[ifillRetRows, 12] = saRet[iLoopCnt, 8];
                            saNewArr[ifillRetRows, 13] = GetFRLValue(saRet[iLoopCnt, 9]);

                            //Build CM COR Table 
                            saNewArr[ifillRetRows, 14] = saRet[iLoopCnt, 10];

                            saNewArr[ifillRetRows, 15] = GetCMCORVal(saNewArr[ifillRetRows, 14],
                                                                     saNewArr[ifillRetRows, 11],
                                                                     saNewArr[ifillRetRows, 12],
                                                                     saNewArr[ifillRetRows, 13]);

                            ifillRetRows++;

                        }
                    }
                }
                else if (sWorkSheet == WS_ClassOfRest)
                {

                    int iCnt_One = -1;

                    // CLS is the first token of column 1, but only when a space appears after
                    // position 0. Otherwise CLS is empty and the row is not collected.
                    iCnt_One = saRet[iLoopCnt, 1].IndexOf(' ', 0);
                    string sTGARVal = saRet[iLoopCnt, 0];
                    string sCLSVal = iCnt_One > 0 ? saRet[iLoopCnt, 1].Substring(0, iCnt_One) : "";
                    string sNCOSVal = saRet[iLoopCnt, 2];
                    string sFRLVal = GetFRLValue(saRet[iLoopCnt, 3]);




                    //Check Duplicate Values in List . If does not exist add the values
                    if (!string.IsNullOrEmpty(sTGARVal) && !string.IsNullOrEmpty(sCLSVal) &&
                        !m_CoRList.Any(m => m.Item1 == sTGARVal && m.Item2 == sCLSVal &&
                                            m.Item3 == sNCOSVal && m.Item4 == sFRLVal))
                    {
                        m_CoRList.Add(new Tuple<string, string, string, string, string>(
                            sTGARVal,
                            sCLSVal,
                            sNCOSVal,
                            sFRLVal,
                            ""));
                    }

                    if (iLoopCnt == iRowCnt - 1)
                    {
                        // LINQ OrderBy is a stable sort, so ordering by TGAR and then by FRL
                        // leaves the list sorted by FRL with ties kept in TGAR order. That order
                        // decides the COR numbers assigned next.
                        m_CoRList = m_CoRList.OrderBy(t => t.Item1).ToList();
                        m_CoRList = m_CoRList.OrderBy(t => t.Item4).ToList();

                        // Runs once, on the last row, after every combination is collected. The
                        // rows the grid keeps become the COR table.
                        ifillRetRows = AddRecordsToCORTab(ref saNewArr);
                    }
                }
                else if (sWorkSheet == WS_CORForNMT)
                {
                    //Build CM COR Table 
                    int iCnt_One = -1;

                    // COR for NMT reads its fields one column to the right of Class of
                    // Restriction, because column 0 holds the identifier that is copied out.
                    iCnt_One = saRet[iLoopCnt, 2].IndexOf(' ', 0);
                    string sTGARVal = saRet[iLoopCnt, 1];
                    string sCLSVal = iCnt_One > 0 ? saRet[iLoopCnt, 2].Substring(0, iCnt_One) : "";
                    string sNCOSVal = saRet[iLoopCnt, 3];
                    string sFRLVal = GetFRLValue(saRet[iLoopCnt, 4]);

                    saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 0];

                    saNewArr[ifillRetRows, 1] = GetCMCORVal(sTGARVal, sCLSVal, sNCOSVal, sFRLVal);

                    // Rows without a COR number are dropped. Because the count does not advance,
                    // the next row overwrites the same slot.
                    if (!string.IsNullOrEmpty(saNewArr[ifillRetRows, 1]))
                        ifillRetRows++;
                }
            }

            iRowCnt = ifillRetRows;
            saRet = saNewArr;

            RemoveEndPointRepObjects();

            // The collected A1 tuples are cleared after the A2 pass, so they are never reused for
            // another worksheet.
            if (sWorkSheet == WS_StaffedACDQueues && sCell == CellA2)
                if (m_ACDNStrList != null)
                    m_ACDNStrList.Clear();
        }

        public void CloseDGTTable()
        {
            if (m_dgttable != null)
                m_dgttable.Close();
        }

        /// <summary>
        /// Returns the remainder of strInput after the first GroupType entry it starts with,
        /// trimmed, and null when none matches. For example, with {"AC","DN"} and "DN 1234", Length
        /// reaches 1 and the result is "1234".
        /// </summary>
        public string GetDialedString(string[] GroupType, string strInput)
        {
            int Length = -1;
            string TempString = null;
            bool isInputPatternMatches = false;
            foreach (string eachString in GroupType)
            {
                Length += 1;

                isInputPatternMatches = strInput.StartsWith(eachString);
                if (isInputPatternMatches)
                {
                    break;
                }
            }

            if (Length > -1 & isInputPatternMatches)
            {
                int indexOfStringFound = GroupType[Length].Length;
                int resultOfString = strInput.Length;
                TempString = strInput.Substring(indexOfStringFound, resultOfString - indexOfStringFound);
                TempString = TempString.Trim();
            }

            return TempString;
        }
        /// <summary>
        /// Returns the longest common prefix: "12345" and "12399" give "123". If either string is
        /// empty the result is empty.
        /// </summary>
        public string GetSubString(string s1, string s2)
        {
            int length = 0;
            string retTempString = "";

            if (s1.Length == 0 || s2.Length == 0)
                return retTempString;

            length = s1.Length;

            if (s2.Length < length)
                length = s2.Length;

            for (int looping = 0; looping < length; ++looping)
            {
                if (s1[looping] != s2[looping])
                {
                    break;
                }
                retTempString += s1[looping].ToString();
            }

            return retTempString;
        }
        /// <summary>
        /// Returns true when the cs dgt table cannot be used, because loading failed or it holds no
        /// records. It returns false after SetDMIValues has filled saRet for the given DMI. The
        /// table is loaded only on the first call.
        /// </summary>
        public bool GetDMIValues(string sDMI, ref string[,] saRet)
        {
            string sTableName = "cs dgt";
            bool isFlag = false;

            if (m_dgttable == null)
            {
                m_dgttable = new CsdgtTable(m_sConfig);

                try
                {
                    m_dgttable.LoadData(GetSortType(sTableName), GetSortFID(sTableName));
                }
                catch (Exception)
                {
                    m_dgttable.Close();
                    isFlag = true;
                }
            }

            if (isFlag == false)
            {
                if (m_dgttable.RecordCount == 0)
                {
                    m_dgttable.Close();
                    isFlag = true;
                }
                else
                {
                    m_dgttable.SetDMIValues(sDMI, ref saRet);
                }
            }
            return isFlag;
        }
        /// <summary>
        /// Returns Item5 of the first entry matching all four fields, and empty when nothing
        /// matches. Before AddRecordsToCORTab runs, every Item5 is itself empty.
        /// </summary>
        private string GetCMCORVal(string sTGARVal, string sCLSVal, string sNCOSVal, string sFRLVal)
        {
            string sRetVal = string.Empty;

            if (m_CoRList.Count > 0)
            {
                if (m_CoRList.Any(m => m.Item1 == sTGARVal && m.Item2 == sCLSVal && m.Item3 == sNCOSVal && m.Item4 == sFRLVal))
                {
                    for (int iCnt = 0; iCnt < m_CoRList.Count; iCnt++)
                    {
                        if (m_CoRList[iCnt].Item1 == sTGARVal && m_CoRList[iCnt].Item2 == sCLSVal && m_CoRList[iCnt].Item3 == sNCOSVal && m_CoRList[iCnt].Item4 == sFRLVal)
                        {
                            sRetVal = m_CoRList[iCnt].Item5;
                            break;
                        }
                    }
                }
            }

            return sRetVal;
        }
        /// <summary>
        /// Numbers the collected COR combinations and writes them as nine-column rows. CLS values
        /// in {CTD, UNR, CUN}, and likewise in {FRE, SRE}, share a number when TGAR, NCOS and FRL
        /// agree. The counter advances only for source rows that add a new entry.
        /// </summary>
        private int AddRecordsToCORTab(ref string[,] saRet1)
        {
            int iCount;
            int iCOR = 0;
            string strCTD = "CTD", strUNR = "UNR", strCUN = "CUN", strFRE = "FRE", strSRE = "SRE";

            List<Tuple<string, string, string, string, string>> l_List_CoR =
                new List<Tuple<string, string, string, string, string>>();

            string[] arrTollVal = new string[] { strCTD, strUNR, strCUN };
            string[] arrTollValTringIn = new string[] { strFRE, strSRE };
            bool isFlagCORValue = false;

            // Only column 0 of this table is matched. The switch below writes the same two toll
            // values listed beside it, and a CLS missing from the table leaves columns 2 and 3
            // empty.
            string[,] TollValues_COR = new string[,] 
            {{"TLD","all-toll", "none"},
             {"UNR","none", "none"},
             {"CTD","none", "none"},
             {"CUN","none", "none"},
             {"FR2","outward", "inward"},
             {"FRE","tac-toll", "public"},
             {"SRE","tac-toll", "none"}
            };

            if (m_CoRList.Count > 0)
            {
                for (iCount = 0; iCount < m_CoRList.Count; iCount++)
                {
                    isFlagCORValue = false;
                    // Example: (T,CTD,N,F), (T,UNR,N,F), (T,TLD,N,F). Row 0 adds CTD as 0 and the
                    // inner loop adds UNR as 0, then the counter moves to 1. Row 1 adds nothing.
                    // Row 2 adds TLD as 1.
                    if (!l_List_CoR.Any(m => m.Item1 == m_CoRList[iCount].Item1 && m.Item2 == m_CoRList[iCount].Item2 && m.Item3 == m_CoRList[iCount].Item3 && m.Item4 == m_CoRList[iCount].Item4))
                    {
                        l_List_CoR.Add(new Tuple<string, string, string, string, string>(
                            m_CoRList[iCount].Item1,
                            m_CoRList[iCount].Item2,
                            m_CoRList[iCount].Item3,
                            m_CoRList[iCount].Item4,
                            iCOR.ToString()));

                        isFlagCORValue = true;
                    }

                    // Only later rows are compared, and a row joins a group only if it has not
                    // been numbered yet. That keeps the first number each combination receives.
                    for (int iLoop = iCount + 1; iLoop < m_CoRList.Count; iLoop++)
                    {
                        if (Array.IndexOf(arrTollVal, m_CoRList[iCount].Item2) > -1)
                        {
                            if (m_CoRList[iCount].Item1 == m_CoRList[iLoop].Item1 &&
                                m_CoRList[iCount].Item3 == m_CoRList[iLoop].Item3 &&
                                m_CoRList[iCount].Item4 == m_CoRList[iLoop].Item4 &&
                                Array.IndexOf(arrTollVal, m_CoRList[iLoop].Item2) > -1 &&
                                m_CoRList[iLoop].Item2 != m_CoRList[iCount].Item2 &&
                                !l_List_CoR.Any(m => m.Item1 == m_CoRList[iLoop].Item1 && m.Item2 == m_CoRList[iLoop].Item2 && m.Item3 == m_CoRList[iLoop].Item3 && m.Item4 == m_CoRList[iLoop].Item4))
                            {
                                l_List_CoR.Add(new Tuple<string, string, string, string, string>(
                                   m_CoRList[iLoop].Item1,
                                   m_CoRList[iLoop].Item2,
                                   m_CoRList[iLoop].Item3,
                                   m_CoRList[iLoop].Item4,
                                   iCOR.ToString()));

                                isFlagCORValue = true;
                            }
                        }
                        else if (Array.IndexOf(arrTollValTringIn, m_CoRList[iCount].Item2) > -1 &&
                                          m_CoRList[iCount].Item1 == m_CoRList[iLoop].Item1 &&
                                          m_CoRList[iCount].Item3 == m_CoRList[iLoop].Item3 &&
                                          m_CoRList[iCount].Item4 == m_CoRList[iLoop].Item4 &&
                                          Array.IndexOf(arrTollValTringIn, m_CoRList[iLoop].Item2) > -1 &&
                                          m_CoRList[iLoop].Item2 != m_CoRList[iCount].Item2 &&
                                          !l_List_CoR.Any(m => m.Item1 == m_CoRList[iLoop].Item1 && m.Item2 == m_CoRList[iLoop].Item2 && m.Item3 == m_CoRList[iLoop].Item3 && m.Item4 == m_CoRList[iLoop].Item4))
                        {
                            l_List_CoR.Add(new Tuple<string, string, string, string, string>(
                                   m_CoRList[iLoop].Item1,
                                   m_CoRList[iLoop].Item2,
                                   m_CoRList[iLoop].Item3,
                                   m_CoRList[iLoop].Item4,
                                   iCOR.ToString()));

                            isFlagCORValue = true;
                        }
                    }

                    if (isFlagCORValue)
                    {
                        ++iCOR;
                    }
                }

                for (int iLoopNext = 0; iLoopNext < l_List_CoR.Count; iLoopNext++)
                {
                    // Output columns: 0 COR number, 1 FRL, 2 and 3 toll values, 4 empty, then 5 to
                    // 8 TGAR, CLS, NCOS and FRL.
                    saRet1[iLoopNext, 0] = l_List_CoR[iLoopNext].Item5;
                    saRet1[iLoopNext, 1] = l_List_CoR[iLoopNext].Item4;

                    for (int iNoLoop = 0; iNoLoop < TollValues_COR.GetLength(0); iNoLoop++)
                    {
                        if (l_List_CoR[iLoopNext].Item2 == TollValues_COR[iNoLoop, 0])
                        {
                            switch (TollValues_COR[iNoLoop, 0])
                            {
                                case "TLD":
                                    saRet1[iLoopNext, 2] = "all-toll";
                                    saRet1[iLoopNext, 3] = "none";
                                    break;
                                case "UNR":
                                case "CTD":
                                case "CUN":
                                    saRet1[iLoopNext, 2] = "none";
                                    saRet1[iLoopNext, 3] = "none";
                                    break;
                                case "FR2":
                                    saRet1[iLoopNext, 2] = "outward";
                                    saRet1[iLoopNext, 3] = "inward";
                                    break;
                                case "FRE":
                                    saRet1[iLoopNext, 2] = "tac-toll";
                                    saRet1[iLoopNext, 3] = "public";
                                    break;
                                case "SRE":
                                    saRet1[iLoopNext, 2] = "tac-toll";
                                    saRet1[iLoopNext, 3] = "none";
                                    break;
                            }

                            break;
                        }
                    }

                    saRet1[iLoopNext, 4] = string.Empty;

                    saRet1[iLoopNext, 5] = l_List_CoR[iLoopNext].Item1;
                    saRet1[iLoopNext, 6] = l_List_CoR[iLoopNext].Item2;
                    saRet1[iLoopNext, 7] = l_List_CoR[iLoopNext].Item3;
                    saRet1[iLoopNext, 8] = l_List_CoR[iLoopNext].Item4;
                }

                // The numbered list replaces m_CoRList, so GetCMCORVal can return Item5 for later
                // worksheets. It holds at most one entry per source row, so it always fits the
                // saNewArr that the caller sized by row count.
                m_CoRList = l_List_CoR;

                return l_List_CoR.Count;
            }

            // With no collected combinations the grid stays all empty strings and no rows are
            // written.
            return 0;
        }
        /// <summary>
        /// Rebuilds a " | " list, dropping any entry that is a substring of the text so far or that
        /// contains an entry already kept. For example, "2001 | 200 | 3000" becomes "2001 | 3000".
        /// Text without the separator is left unchanged.
        /// </summary>
        private void RemoveDuplicateDirNums(ref string sResultKeys)
        {
            string[] delimiters = { " | " };
            if (sResultKeys.Contains(delimiters[0]))
            {
                string[] ArrsResultantKey = sResultKeys.Split(delimiters, StringSplitOptions.None);
                sResultKeys = string.Empty;

                //Directory Numbers can have duplcate Values and the output string becomes large and limitations of the Excel cell contents - 
                //which has a max limit , the below loop removes those repeated strings
                foreach (string strDummyVal in ArrsResultantKey)
                {
                    strDummyVal.Trim();
                    //Always Add the First Value
                    if (sResultKeys.Length > 0)
                    {
                        //If not exist then add
                        if (!sResultKeys.Contains(strDummyVal))
                        {
                            // Once the list holds two or more entries, each existing entry is
                            // checked separately. With "2001 | 3000" kept, "30001" is dropped
                            // because it contains "3000".
                            if (sResultKeys.Contains('|'))
                            {
                                bool AlreadyExists = false;

                                foreach (string strDummyVal2 in sResultKeys.Split(delimiters, StringSplitOptions.None))
                                {
                                    strDummyVal2.Trim();

                                    if (strDummyVal.Contains(strDummyVal2))
                                    {
                                        AlreadyExists = true;
                                        break;
                                    }
                                }

                                if (!AlreadyExists)
                                {
                                    sResultKeys += " | ";
                                    sResultKeys += strDummyVal;
                                }
                            }
                            else
                            {
                                sResultKeys.Trim();

                                if (!strDummyVal.Contains(sResultKeys) && !sResultKeys.Contains(strDummyVal))
                                {
                                    sResultKeys += " | ";
                                    sResultKeys += strDummyVal;
                                }
                            }
                        }
                    }
                    else
                    {
                        sResultKeys += strDummyVal;
                    }
                }
            }
        }
        /// <summary>
        /// Works out a calling line ID for each directory number in a " | " list and joins them,
        /// dropping results that contain one already kept. A single number passes straight to
        /// GetCallLineIDFromCSCLID.
        /// </summary>
        private string GetCallLineIDFromMulDirNums(string sDirNums, string sCallerIds)
        {
            string retCallLineIDVal = string.Empty;
            string[] delimiters = { " | " };

            if (sDirNums.Contains("|"))
            {
                foreach (string strDummyVal in sDirNums.Split(delimiters, StringSplitOptions.None))
                {
                    string sDummyCallLineVal = string.Empty;
                    strDummyVal.Trim();

                    sDummyCallLineVal = GetCallLineIDFromCSCLID(sCallerIds, strDummyVal);

                    if (retCallLineIDVal.Length > 0)
                    {
                        if (retCallLineIDVal.Contains("|"))
                        {
                            bool AlreadyExists = false;

                            foreach (string strDummyVal2 in retCallLineIDVal.Split(delimiters, StringSplitOptions.None))
                            {
                                strDummyVal2.Trim();

                                if (sDummyCallLineVal.Contains(strDummyVal2))
                                {
                                    AlreadyExists = true;
                                    break;
                                }
                            }

                            if (!AlreadyExists)
                            {
                                retCallLineIDVal += " | ";
                                retCallLineIDVal += sDummyCallLineVal;
                            }
                        }
                        else
                        {
                            if (!sDummyCallLineVal.Contains(retCallLineIDVal))
                            {
                                retCallLineIDVal += " | ";
                                retCallLineIDVal += sDummyCallLineVal;
                            }
                        }
                    }
                    else
                    {
                        retCallLineIDVal += sDummyCallLineVal;
                    }
                }
            }
            else
            {
                retCallLineIDVal = GetCallLineIDFromCSCLID(sCallerIds, sDirNums);
            }

            return retCallLineIDVal;
        }
        /// <summary>
        /// Returns the second space-separated token when the first is SCR, SCN, MCR or MCN. "SCR
        /// 4000 0" gives "4000", but "SCR 4000" gives empty because a space must follow the number.
        /// </summary>
        private string GetDirectoryNumber(string saRetKey)
        {
            string retString = string.Empty;
            string[] arrMCRSCNMCNSCR = new string[] { "SCR", "SCN", "MCR", "MCN" };


            if (saRetKey.Length > 0)
            {
                int isCheck1 = -1;
                int isCheck2 = -1;
                string strDummyVal = string.Empty;

                isCheck1 = saRetKey.IndexOf(' ', 0);
                isCheck2 = isCheck1 > -1 ? saRetKey.IndexOf(' ', isCheck1 + 1) : -1;
                strDummyVal = isCheck1 > -1 ? saRetKey.Substring(0, isCheck1) : string.Empty;

                if (strDummyVal.Length > 0)
                {
                    if ((Array.IndexOf(arrMCRSCNMCNSCR, strDummyVal)) > -1 &&
                        isCheck2 > isCheck1)
                    {
                        retString = saRetKey.Substring(isCheck1 + 1, isCheck2 - isCheck1 - 1);
                    }
                }


            }

            return retString;
        }
        /// <summary>
        /// Opens cs supl only if it is not already open. On a failed load it shows the message for
        /// three seconds and leaves the field null, and callers treat a null table as absent.
        /// </summary>
        private void CreateCSSuplObject()
        {
            string sTableName = "cs supl";

            if (m_cssupltable == null)
            {
                m_cssupltable = new CssuplTable(m_sConfig);

                try
                {
                    m_cssupltable.LoadData(GetSortType(sTableName), GetSortFID(sTableName));
                }
                catch (Exception ex)
                {
                    SetProcessDialogLabel(string.Format("⚠ {0}", ex.Message));
                    m_cssupltable.Close();
                    m_cssupltable = null;
                }
            }
        }
        /// <summary>
        /// The three-second sleep blocks the calling worker thread so the warning stays readable.
        /// m_Reporter must already be set, which DisplayData does before each processing call.
        /// </summary>
        private void SetProcessDialogLabel(string sWarning)
        {
            m_Reporter.SetLabel(sWarning);
            Thread.Sleep(3000);
        }
        /// <summary>
        /// Same lazy pattern as CreateCSSuplObject, but for the status iset table the IP branch
        /// reads per terminal.
        /// </summary>
        private void CreateCSStatusIsetObject()
        {
            string sTableName = "cs status iset";

            if (m_csStatusIsetTable == null)
            {
                m_csStatusIsetTable = new CsStatusIsetTable(m_sConfig);

                try
                {
                    m_csStatusIsetTable.LoadData(GetSortType(sTableName), GetSortFID(sTableName));
                }
                catch (Exception ex)
                {
                    SetProcessDialogLabel(string.Format("⚠ {0}", ex.Message));
                    m_csStatusIsetTable.Close();
                    m_csStatusIsetTable = null;
                }
            }
        }
        /// <summary>
        /// Same lazy pattern, for the nctl table that GetFRLValue reads.
        /// </summary>
        private void CreateCSNctlObject()
        {
            string sTableName = "cs nctl";

            if (m_csnctltable == null)
            {
                m_csnctltable = new CsnctlTable(m_sConfig);

                try
                {
                    m_csnctltable.LoadData(GetSortType(sTableName), GetSortFID(sTableName));
                }
                catch (Exception ex)
                {
                    SetProcessDialogLabel(string.Format("⚠ {0}", ex.Message));
                    m_csnctltable.Close();
                    m_csnctltable = null;
                }
            }
        }
        /// <summary>
        /// Same lazy pattern, for the clid table used for calling line IDs and for
        /// Public-Unknown-Numbering.
        /// </summary>
        private void CreateCSClidObject()
        {
            string sTableName = "cs clid";

            if (m_csclidtable == null)
            {
                m_csclidtable = new CsclidTable(m_sConfig);

                try
                {
                    m_csclidtable.LoadData(GetSortType(sTableName), GetSortFID(sTableName));
                }
                catch (Exception ex)
                {
                    SetProcessDialogLabel(string.Format("⚠ {0}", ex.Message));
                    m_csclidtable.Close();
                    m_csclidtable = null;
                }
            }
        }
        /// <summary>
        /// Opens only the lookup tables each worksheet reads. Worksheets not listed, and Staffed
        /// ACD Queues outside its A2 pass, open none.
        /// </summary>
        private void CreateEndPointRepObjects(string sWorkSheet, string sCell)
        {
            //CS FIND Supl/Ncl/Clid
            switch (sWorkSheet)
            {
                case WS_PhantomVirtuals:
                    CreateCSSuplObject();
                    break;
                case WS_Analog:
                    CreateCSSuplObject();
                    CreateCSNctlObject();
                    CreateCSClidObject();
                    break;
                case WS_StaffedACDQueues:
                    if (sCell.Equals(CellA2))
                    {
                        CreateCSNctlObject();
                        CreateCSClidObject();
                    }
                    break;
                case WS_Digital:
                case WS_IP:
                case WS_ThirdParty:
                    CreateCSNctlObject();
                    CreateCSClidObject();
                    break;
                case WS_PublicUnNum:
                    CreateCSClidObject();
                    break;
                case WS_ClassOfRest:
                case WS_CORForNMT:
                    CreateCSNctlObject();
                    break;
                case WS_DummyACDQueues:
                    break;
            }
        }
        /// <summary>
        /// Each table is closed and set to null, so the next Create call loads a fresh copy.
        /// </summary>
        private void RemoveEndPointRepObjects()
        {
            //Clear Object Pointer CsclidTable
            if (m_csclidtable != null)
            {
                m_csclidtable.Close();
                m_csclidtable = null;
            }

            //Clear Object Pointer CsnctlTable
            if (m_csnctltable != null)
            {
                m_csnctltable.Close();
                m_csnctltable = null;
            }

            //Clear Object Pointer CssuplTable
            if (m_cssupltable != null)
            {
                m_cssupltable.Close();
                m_cssupltable = null;
            }

            //Clear Object Pointer CsStatusIsetTable
            if (m_csStatusIsetTable != null)
            {
                m_csStatusIsetTable.Close();
                m_csStatusIsetTable = null;
            }
        }
        /// <summary>
        /// Builds a calling line ID from the clid prefix for a caller ID plus all or the tail of
        /// the directory number, and returns empty without a clid table. For example, prefix "555",
        /// digit count 4 and number "12345" give "5552345".
        /// </summary>
        private string GetCallLineIDFromCSCLID(string psCallerIds, string psDirNumber)
        {
            string sRetCallLineID = string.Empty;
            string sCallLineVal = string.Empty;
            string[] delimiters = { " | " };

            int iCompareDigit = 0;
            int iPhoneDigit = 0;

            if (m_csclidtable != null)
            {
                // With several caller IDs, each result is appended once under " | ". If the lookup
                // fails, whatever prefix it set is appended alone, and the prefix is reset after
                // every ID.
                if (psCallerIds.Contains("|"))
                {
                    foreach (string strDummyVal in psCallerIds.Split(delimiters, StringSplitOptions.None))
                    {
                        strDummyVal.Trim(new char[] { ' ' });

                        //First Check wheather to keep chars starting or ending.
                        if (m_csclidtable.GetCustomCallID(strDummyVal, ref sCallLineVal, ref iCompareDigit))
                        {
                            if (iCompareDigit == 0)
                            {
                                if (!sRetCallLineID.Contains(sCallLineVal + psDirNumber))
                                {
                                    if (sRetCallLineID.Length > 0)
                                    {
                                        sRetCallLineID += " | ";
                                    }

                                    sRetCallLineID += sCallLineVal;
                                    sRetCallLineID += psDirNumber;
                                }
                            }
                            else if (iCompareDigit > 0)
                            {
                                // A number shorter than the digit count adds nothing in this
                                // branch. The single-ID branch keeps the bare prefix in that case.
                                if (psDirNumber.Length >= iCompareDigit)
                                {
                                    iPhoneDigit = psDirNumber.Length -
                                                  iCompareDigit;

                                    if (!sRetCallLineID.Contains(sCallLineVal + psDirNumber.Substring(iPhoneDigit, iCompareDigit)))
                                    {
                                        if (sRetCallLineID.Length > 0)
                                        {
                                            sRetCallLineID += " | ";
                                        }

                                        sRetCallLineID += sCallLineVal;
                                        sRetCallLineID +=
                                            psDirNumber.Substring(iPhoneDigit, iCompareDigit);
                                    }
                                }
                            }
                        }
                        else if (!sRetCallLineID.Contains(sCallLineVal))
                        {
                            if (sRetCallLineID.Length > 0)
                            {
                                sRetCallLineID += " | ";
                            }
                            sRetCallLineID += sCallLineVal;
                        }

                        sCallLineVal = string.Empty;
                    }
                }
                else if (m_csclidtable.GetCustomCallID(psCallerIds, ref sRetCallLineID, ref iCompareDigit))
                {
                    // A positive digit count keeps the last n digits of the number. Zero or a
                    // negative count appends the whole number.
                    if (iCompareDigit > 0)
                    {
                        if (psDirNumber.Length >= iCompareDigit)
                        {
                            iPhoneDigit = psDirNumber.Length - iCompareDigit;
                            sRetCallLineID +=
                                psDirNumber.Substring(iPhoneDigit, iCompareDigit);
                        }
                    }
                    else
                    {
                        sRetCallLineID += psDirNumber;
                    }
                }
            }

            return sRetCallLineID;
        }
        /// <summary>
        /// Returns the third space-separated token of an SCR, SCN, MCR or MCN key. "SCR 4000 0 X"
        /// gives "0", but "SCR 4000 0" gives empty because a fourth space is required.
        /// </summary>
        private string GetLineID(string saRetKey)
        {
            string retString = string.Empty;

            string[] arrMCRSCNMCNSCR = new string[] { "SCR", "SCN", "MCR", "MCN" };

            if (saRetKey.Length > 0)
            {
                int isCheck1 = -1;
                int isCheck2 = -1;
                int isCheck3 = -1;

                string strDummyVal = string.Empty;

                isCheck1 = saRetKey.IndexOf(' ', 0);
                isCheck2 = isCheck1 > -1 ? saRetKey.IndexOf(' ', isCheck1 + 1) : -1;
                isCheck3 = isCheck2 > -1 ? saRetKey.IndexOf(' ', isCheck2 + 1) : -1;

                strDummyVal = isCheck1 > -1 ? saRetKey.Substring(0, isCheck1) : string.Empty;

                if (strDummyVal.Length > 0)
                {
                    if ((Array.IndexOf(arrMCRSCNMCNSCR, strDummyVal)) > -1 && isCheck3 > isCheck2)
                    {
                        retString = saRetKey.Substring(isCheck2 + 1, isCheck3 - isCheck2 - 1);
                    }
                }
            }

            return retString;
        }
        /// <summary>
        /// A linear search that needs both the category and the exact set-type string to match.
        /// </summary>
        private bool IsSetCategory(NortelSetsTypes.eSetCategory setCategory,
                              NortelSetsTypes.m_Set[] lSets, string setType)
        {
            bool bResult = false;

            foreach (NortelSetsTypes.m_Set set in lSets)
            {
                if ((set.setCategory == setCategory) && (set.sSetType == setType))
                {
                    bResult = true;
                    break;
                }
            }
            return bResult;
        }
        /// <summary>
        /// Matches an A2 row against the collected A1 entries. It gives up at once for type 2008
        /// sets whose CLS contains VCE and WTA, and for type 2616 sets whose CLS also contains
        /// FLXA. Otherwise it needs an entry whose Item1 parses above 1, whose Item2 followed by a
        /// space appears in the key, and a CLS containing "FLXD ".
        /// </summary>
        private bool VerifyKeyACDNCLSFields(int iIndex, ref string[,] saRet1, string sKeyZ, string sCls, string sType)
        {
            bool bReturn = false;
            string sFlexD = "FLXD ";
            string sVCE = "VCE";
            string sWTA = "WTA";
            string sFlexBSTA = "FLXA";
            if (m_ACDNStrList != null)
            {
                for (int icnt = 0; icnt < m_ACDNStrList.Count; icnt++)
                {
                    // int.Parse throws FormatException if Item1 of a collected tuple is not a
                    // number.
                    int n = int.Parse(m_ACDNStrList[icnt].Item1);

                    bool bVCEWTA = (sCls.Contains(sVCE) && sCls.Contains(sWTA) && sType == "2008") ? true : false;
                    bool bFlexAWTA = (sCls.Contains(sVCE) && sCls.Contains(sWTA) && sCls.Contains(sFlexBSTA) && sType == "2616") ? true : false;

                    if (bVCEWTA || bFlexAWTA)
                    {
                        break;
                    }
                    else if (n > 1)
                    {
                        if (sKeyZ.Contains(m_ACDNStrList[icnt].Item2 + " "))
                        {
                            if (sCls.Contains(sFlexD))
                            {
                                // On a match the entry's Item2 and Item3 go straight into output
                                // columns 0 and 1 of the row being built.
                                saRet1[iIndex, 0] = m_ACDNStrList[icnt].Item2;
                                saRet1[iIndex, 1] = m_ACDNStrList[icnt].Item3;
                                bReturn = true;
                                break;
                            }
                        }
                    }
                }
            }

            return bReturn;
        }
        /// <summary>
        /// This and the next two getters return empty strings when the status iset table failed to
        /// load.
        /// </summary>
        private string GetHardwareIdValue(string terminalNumber)
        {
            string sRetValue = string.Empty;

            if (m_csStatusIsetTable != null)
            {
                sRetValue = m_csStatusIsetTable.GetHardwareId(terminalNumber);
            }

            return sRetValue;
        }
        private string GetStateValue(string terminalNumber)
        {
            string sRetValue = string.Empty;

            if (m_csStatusIsetTable != null)
            {
                sRetValue = m_csStatusIsetTable.GetState(terminalNumber);
            }

            return sRetValue;
        }
        private string GetNodeValue(string terminalNumber)
        {
            string sRetValue = string.Empty;

            if (m_csStatusIsetTable != null)
            {
                sRetValue = m_csStatusIsetTable.GetNode(terminalNumber);
            }

            return sRetValue;
        }
        /// <summary>
        /// The FRL is looked up from the NCOS. It is empty whenever the nctl table is not open, for
        /// example when its load failed.
        /// </summary>
        private string GetFRLValue(string pstrNCOS)
        {
            string sRetValue = string.Empty;

            if (m_csnctltable != null)
            {
                sRetValue = m_csnctltable.GetFRL(pstrNCOS);
            }

            return sRetValue;
        }
        /// <summary>
        /// Every cell starts as an empty string, so slots a branch never fills are written as
        /// blanks rather than nulls.
        /// </summary>
        private void InitializeNewStrArr(ref string[,] saRet1, int iRowCnt, int iColumnCnt)
        {
            saRet1 = new string[iRowCnt, iColumnCnt];

            for (int iLoop = 0; iLoop < iRowCnt; iLoop++)
            {
                for (int iNoLoop = 0; iNoLoop < iColumnCnt; iNoLoop++)
                {
                    saRet1[iLoop, iNoLoop] = string.Empty;
                }
            }
        }
        /// <summary>
        /// Collapses dial-string rows (column 1 string, 2 length, 3 location) and returns the new
        /// count. Exact repeats keep the "ext" copy. For rows with the same length and location,
        /// the shared prefix can replace both: ("123","4","ext") and ("124","4","ext") become a
        /// single "12" row.
        /// </summary>
        private int CheckAndRemoveDuplicateDialedStrEntries(ref string[,] saRet, int iActualCount)
        {
            int iRetCount = iActualCount;

            string sDialString = string.Empty;
            string sDialStrLocation = string.Empty;
            string sDSLength = string.Empty;

            int iRemovedCounter = 0;
            string strTempSubString = string.Empty;

            for (int iLoop = 0; iLoop < iRetCount; iLoop++)
            {
                sDialString = saRet[iLoop, 1];
                sDSLength = saRet[iLoop, 2];
                sDialStrLocation = saRet[iLoop, 3];

                iRemovedCounter = 0;
                for (int iNoLoop = iLoop + 1; iNoLoop < iRetCount; iNoLoop++)
                {
                    if (sDialString == saRet[iNoLoop, 1] &&
                      sDSLength == saRet[iNoLoop, 2] &&
                      sDialStrLocation == saRet[iNoLoop, 3])
                    {
                        // When both copies sit at "ext" the later one goes. When only the current
                        // row is "ext", the later non-ext copy goes, and vice versa.
                        if (sDialStrLocation == "ext")
                        {
                            //Remove next record as location string equals "ext"
                            TraverseStringArr(ref saRet, iNoLoop, iRetCount);
                            --iRetCount;
                            --iNoLoop;
                        }
                        else if (saRet[iNoLoop, 3] != "ext")
                        {
                            TraverseStringArr(ref saRet, iNoLoop, iRetCount);
                            --iRetCount;
                            --iNoLoop;
                        }
                        else
                        {
                            TraverseStringArr(ref saRet, iLoop, iRetCount);
                            --iRetCount;
                            ++iRemovedCounter;
                        }
                    }
                    else if (sDSLength == saRet[iNoLoop, 2] &&
                             sDialStrLocation == saRet[iNoLoop, 3])
                    {
                        bool isSimilarLocationFound = false;
                        bool isFlagDelRec = false;
                        strTempSubString = GetSubString(sDialString, saRet[iNoLoop, 1]);

                        // Under these conditions the pair is left unmerged: FAC with length 4 or
                        // more and a prefix under 4 characters, DAC with length above 3 and a
                        // prefix under 3, or UDP where the string matches a recorded dial-plan
                        // entry of the same length.
                        if ((saRet[iNoLoop, 3] == "FAC" && (Int32.Parse(saRet[iNoLoop, 2]) >= 4) && strTempSubString.Length < 4) ||
                            (saRet[iNoLoop, 3] == "DAC" && (Int32.Parse(saRet[iNoLoop, 2]) > 3) && strTempSubString.Length < 3) ||
                            (saRet[iNoLoop, 3] == "UDP" && m_DialStrList.Any(m => (m.Item2 == sDialString || sDialString.StartsWith(m.Item2)) && m.Item3 == sDSLength)))
                        {
                            isFlagDelRec = true;
                        }

                        if (isFlagDelRec == false && strTempSubString.Length > 0 && strTempSubString != " ")
                        {
                            bool isFirstMatch = true;

                            for (int iOpnlLoop = iNoLoop + 1; iOpnlLoop < iRetCount; iOpnlLoop++)
                            {
                                if (strTempSubString == saRet[iOpnlLoop, 1] &&
                                    sDSLength == saRet[iOpnlLoop, 2] &&
                                    sDialStrLocation == saRet[iOpnlLoop, 3])
                                {
                                    isSimilarLocationFound = true;

                                    // The first later row equal to the prefix absorbs the pair.
                                    // The current row and that duplicate are removed, and earlier
                                    // copies of the prefix are removed too.
                                    if (isFirstMatch)
                                    {
                                        saRet[iNoLoop, 1] = strTempSubString;
                                        //Remove the current record of DialString.Has a similar character
                                        TraverseStringArr(ref saRet, iLoop, iRetCount);
                                        --iRetCount;

                                        //Remove the 'strTempSubString' with the new location
                                        TraverseStringArr(ref saRet, iOpnlLoop - 1, iRetCount);
                                        --iRetCount;
                                        ++iRemovedCounter;

                                        isFirstMatch = false;
                                        for (int iNofill = iNoLoop, iRetLoop = 0; iRetLoop < iNofill; iRetLoop++)
                                        {
                                            if (strTempSubString == saRet[iRetLoop, 1] &&
                                                sDSLength == saRet[iRetLoop, 2] &&
                                                sDialStrLocation == saRet[iRetLoop, 3])
                                            {
                                                TraverseStringArr(ref saRet, iRetLoop, iNofill);
                                                --iNofill;
                                                if (iRetLoop > 0)
                                                    --iRetLoop;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //Remove the current record of DialString.Perfect Match
                                        TraverseStringArr(ref saRet, iOpnlLoop, iRetCount);
                                        --iRetCount;
                                        --iOpnlLoop;
                                    }
                                }
                                else if (strTempSubString == saRet[iOpnlLoop, 1] &&
                                         sDSLength == saRet[iOpnlLoop, 2])
                                {
                                    isSimilarLocationFound = true;
                                    int iTempDigitStrLength = 1;

                                    if (strTempSubString.Length > iTempDigitStrLength)
                                    {
                                        // A row that equals the prefix but has another location is
                                        // shortened by one character, and the scan restarts just
                                        // after iNoLoop.
                                        strTempSubString = strTempSubString.Substring(0, strTempSubString.Length - 1);
                                        saRet[iOpnlLoop, 1] = strTempSubString;

                                        isSimilarLocationFound = false;

                                        iOpnlLoop = iNoLoop + 1;
                                        isFirstMatch = true;
                                    }
                                }

                            }

                            if (!isSimilarLocationFound && strTempSubString.Length > 0)
                            {
                                saRet[iLoop, 1] = strTempSubString;

                                TraverseStringArr(ref saRet, iNoLoop, iRetCount);
                                --iNoLoop;
                                --iRetCount;
                                ++iRemovedCounter;
                            }
                        }
                    }
                }

                // Rows removed at or before the outer index move it back, so the rows shifted into
                // place are compared again.
                if (iRemovedCounter > 0  && iLoop - iRemovedCounter >= 0)
                {
                    iLoop -= iRemovedCounter;
                }
            }

            return iRetCount;
        }
        /// <summary>
        /// Removes row j by shifting rows j+1 to pCount-1 up across columns 1 to 3 and writing
        /// "all" into column 0. The last row keeps its old values, so callers must lower their
        /// count afterwards.
        /// </summary>
        private void TraverseStringArr(ref string[,] saRet, int j, int pCount)
        {
            for (int iLoop = j; iLoop < pCount; iLoop++)
            {
                //To avoid Index Out of Bounds, Substutes RemovedString Index with Last String in Array.Thus reducing total string linearly.
                if ((iLoop + 1) < pCount)
                {
                    saRet[iLoop, 0] = "all";
                    saRet[iLoop, 1] =
                        saRet[iLoop + 1, 1];
                    saRet[iLoop, 2] =
                        saRet[iLoop + 1, 2];
                    saRet[iLoop, 3] =
                        saRet[iLoop + 1, 3];
                }
            }
        }
        /// <summary>
        /// Within m_DialStrList, entries of equal length and type whose dial string starts with
        /// another's are dropped. With "12" before "123", "123" goes. If the earlier entry is the
        /// longer one, it goes, the outer index steps back, and the inner loop stops removing.
        /// </summary>
        private void RemoveRedundantEntries()
        {
            if (m_DialStrList != null)
            {
                string sTemp1 = string.Empty;
                string sTemp2 = string.Empty;
                string sTemp3 = string.Empty;

                int iCount = m_DialStrList.Count;
                bool blIsFound = false;

                for (int iLoop = 0; iLoop < iCount; iLoop++)
                {
                    sTemp1 = m_DialStrList[iLoop].Item2;
                    sTemp2 = m_DialStrList[iLoop].Item3;
                    sTemp3 = m_DialStrList[iLoop].Item4;

                    blIsFound = false;
                    for (int iOpnlLoop = iLoop + 1; iOpnlLoop < iCount; iOpnlLoop++)
                    {
                        if (!blIsFound)
                        {
                            if (m_DialStrList[iOpnlLoop].Item2.StartsWith(sTemp1) && m_DialStrList[iOpnlLoop].Item3 == sTemp2 && m_DialStrList[iOpnlLoop].Item4 == sTemp3)
                            {
                                m_DialStrList.Remove(m_DialStrList[iOpnlLoop]);
                                --iCount;
                                --iOpnlLoop;
                            }
                            else if (sTemp1.StartsWith(m_DialStrList[iOpnlLoop].Item2) && m_DialStrList[iOpnlLoop].Item3 == sTemp2 && m_DialStrList[iOpnlLoop].Item4 == sTemp3)
                            {
                                m_DialStrList.Remove(m_DialStrList[iLoop]);
                                --iCount;
                                --iLoop;
                                blIsFound = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The first call creates the list. Later calls skip any dial string already present,
        /// whatever its location, length or type.
        /// </summary>
        private void AddRecordToDialPlanList(string sLocation, string sDialString,
                                            string sLenOfString, string sType)
        {
            if (m_DialStrList == null)
            {
                m_DialStrList = new List<Tuple<string, string, string, string>>();
                m_DialStrList.Add(new Tuple<string, string, string, string>(
                  sLocation,
                  sDialString,
                  sLenOfString,
                  sType));
                return;
            }

            if (!m_DialStrList.Any(m => m.Item2 == sDialString))
            {
                m_DialStrList.Add(new Tuple<string, string, string, string>(
                  sLocation,
                  sDialString,
                  sLenOfString,
                  sType));
            }
        }
        /// <summary>
        /// Sorts the grid rows by copying them into a DataTable of string columns and writing them
        /// back. Headers must be unique and as many as the columns. Sorting uses the default string
        /// comparison, so "10" sorts before "9".
        /// </summary>
        private void SortArrayByColumns(ref string[,] saRet,
                                               string[] headers, int iOrderByColumn, int iThenByColumn)
        {
            //CREATE Datatable
            DataTable dataTable = new DataTable();


            //ADD Headers
            for (int col = 0; col < saRet.GetLength(1); col++)
            {
                dataTable.Columns.Add(headers[col]);
            }

            //Add Data
            for (int row = 0; row < saRet.GetLength(0); row++)
            {
                DataRow dataRow = dataTable.NewRow();
                for (int col = 0; col < saRet.GetLength(1); col++)
                {
                    dataRow[col] = saRet[row, col];
                }
                dataTable.Rows.Add(dataRow);
            }

            if (iThenByColumn == -1)
            {
                //Order By The Column
                dataTable = dataTable.AsEnumerable().OrderBy(r => r.Field<string>(headers[iOrderByColumn])).CopyToDataTable();
            }
            else
            {
                //Order and Than by Column.In Case the value is same for the first column then this comparison takes place
                dataTable = dataTable.AsEnumerable().OrderBy(r => r.Field<string>(headers[iOrderByColumn])).ThenBy(r1 => r1.Field<string>(headers[iThenByColumn])).CopyToDataTable();
            }

            int iRetCounter = 0;


            foreach (DataRow dRow in dataTable.Rows)
            {
                for (int col = 0; col < headers.Count(); col++)
                {
                    saRet[iRetCounter, col] = dRow[headers[col]].ToString();
                }

                ++iRetCounter;
            }
        }
        /// <summary>
        /// Only the first "*" matters: "12*34" becomes "12" followed by the replacement text, and
        /// strings without "*" pass through unchanged.
        /// </summary>
        private string ReplaceStarChar(string sVal)
        {
            string sRetValue = sVal;
            //CHECK FOR *

            string sReplaceStarVal = "*Digit conversion controlled by Attendant console 'Night Key'";

            if (sVal.Contains("*"))
            {
                sRetValue = (sVal.Substring(0, sVal.IndexOf('*'))) + sReplaceStarVal;
            }

            return sRetValue;
        }
        /// <summary>
        /// Returns empty when no "cs rdb" table was loaded in this run.
        /// </summary>
        private string GetROUTListValues(string sDCON)
        {
            string sRetVal = string.Empty;

            if (m_rdbtable != null)
            {
                sRetVal = m_rdbtable.SetRoutValues(sDCON);
            }

            return sRetVal;
        }
        /// <summary>
        /// Only the first character of the cell is used, so "C2" with count 7 gives "C7". A column
        /// must therefore be a single letter, and an empty cell gives an empty position.
        /// </summary>
        private string GetExcelRowToWrite(string pRowVal, int pCount)
        {
            string sExcelCellPos = "";

            if (pRowVal.Length != 0)
            {
                sExcelCellPos = string.Format("{0}{1}", pRowVal[0], pCount);
            }

            return sExcelCellPos;
        }
        /// <summary>
        /// Maps each entry to its display name through ButtonsAdapter and drops names already
        /// added, keeping the first-seen order.
        /// </summary>
        private List<string> GetWorkSheets(List<string> listValues)
        {
            List<string> worksheets = new List<string>();
            foreach (string worksheet in listValues)
            {
                ButtonDisplay display = ButtonsAdapter.Instance().GetDisplayFromType(worksheet);
                if (!worksheets.Contains(display.Name))
                {
                    worksheets.Add(display.Name);
                }
            }
            return worksheets;
        }
    }
}
