using System;
using System.Collections.Generic;

namespace Galdevia.ProVision.ReportHub
{
    /// <summary>
    /// The dial plan and routes and trunking halves of the CS1K reports: each block's rows (its
    /// display row's fields, in order) are reshaped into the rows of its Communication Manager
    /// worksheet.
    /// </summary>
    public partial class CS1KReportRunner
    {
        private const string DIAL_PLAN_LOCATION = "all";

        /// <summary>
        /// Dial plan report blocks. The code sheets (Feature Access Codes: A2 the feature code's
        /// name, B2 its digits, D2 the ESN access codes AC1 and AC2; Trunk Group Access Codes:
        /// route, ACOD and trunk type; Attendant Console G2: the attendant DN; Uniform Dialplan: a
        /// location code and its route list) keep the rows that hold a code and add each code to
        /// the dial plan list. Hunt Group Extensions keeps the ACD DNs (DN, name, type), AAR
        /// Analysis the location codes (LOC, RLI), ARS Analysis the NPAs (A2: NPA, RLI) and special
        /// numbers (M2 the number, N2 its route list). DialPlan Analysis, the last sheet, turns the
        /// DNs (DN and type first) into one "ext" row for each leading digit and length, adds the
        /// codes collected before and folds rows of the same length and call type into their
        /// common prefix: location, dialed string, total length, call type.
        /// </summary>
        private void ProcessDialPlanWorksheet(string sWorkSheet, string sCell, ref string[,] saRet, ref int iRowCnt)
        {
            if (sWorkSheet == WS_DialPlanAnalysis)
            {
                ProcessDialPlanAnalysis(ref saRet, ref iRowCnt);
                return;
            }

            string[,] saNewArr = null;
            int ifillRetRows = 0;
            bool bOneColumn = (sWorkSheet == WS_FeatureAccessCode && (sCell == CellA2 || sCell == CellB2)) ||
                              (sWorkSheet == WS_AttendantConsole && sCell == CellG2) ||
                              (sWorkSheet == WS_ARSAnalysis && (sCell == CellM2 || sCell == CellN2));
            InitializeNewStrArr(ref saNewArr, iRowCnt, bOneColumn ? 1 : saRet.GetLength(1));

            for (int iLoopCnt = 0; iLoopCnt < iRowCnt; iLoopCnt++)
            {
                string sCode = saRet[iLoopCnt, 0].Trim();
                if (sWorkSheet == WS_FeatureAccessCode && sCell != CellD2)
                {
                    // A flexible feature code record holds its code name and "<name> <digits>".
                    string sDigits = GetDialedString(new string[] { sCode }, saRet[iLoopCnt, 1]);
                    if (string.IsNullOrEmpty(sCode) || string.IsNullOrEmpty(sDigits))
                        continue;
                    saNewArr[ifillRetRows, 0] = (sCell == CellA2) ? sCode : sDigits;
                    if (sCell == CellB2)
                        AddRecordToDialPlanList(DIAL_PLAN_LOCATION, sDigits, sDigits.Length.ToString(), "FAC");
                }
                else if (sWorkSheet == WS_FeatureAccessCode)
                {
                    for (int iCol = 0; iCol < saRet.GetLength(1); iCol++)
                    {
                        saNewArr[ifillRetRows, iCol] = saRet[iLoopCnt, iCol];
                        if (saRet[iLoopCnt, iCol].Length > 0)
                            AddRecordToDialPlanList(DIAL_PLAN_LOCATION, saRet[iLoopCnt, iCol], saRet[iLoopCnt, iCol].Length.ToString(), "FAC");
                    }
                }
                else if (sWorkSheet == WS_HuntGroupExts)
                {
                    if (saRet[iLoopCnt, 2] != "ACD")
                        continue;
                    CopyRow(saRet, iLoopCnt, saNewArr, ifillRetRows);
                }
                else if (sWorkSheet == WS_TrunkGroupAccessCode || sWorkSheet == WS_AttendantConsole || sWorkSheet == WS_UniformDP)
                {
                    // The code is the route's ACOD (column 1), the attendant DN or the location code.
                    string sDialString = (sWorkSheet == WS_TrunkGroupAccessCode) ? saRet[iLoopCnt, 1] : sCode;
                    if (string.IsNullOrEmpty(sDialString))
                        continue;
                    if (sWorkSheet == WS_AttendantConsole && sCell == CellG2)
                        saNewArr[ifillRetRows, 0] = sDialString;
                    else
                        CopyRow(saRet, iLoopCnt, saNewArr, ifillRetRows);
                    string sType = (sWorkSheet == WS_TrunkGroupAccessCode) ? "DAC" : (sWorkSheet == WS_UniformDP) ? "UDP" : "attd";
                    AddRecordToDialPlanList(DIAL_PLAN_LOCATION, sDialString, sDialString.Length.ToString(), sType);
                }
                else
                {
                    // AAR and ARS analysis: the rows that hold a code (M2 the code, N2 its route list).
                    if (string.IsNullOrEmpty(sCode))
                        continue;
                    if (sWorkSheet == WS_ARSAnalysis && (sCell == CellM2 || sCell == CellN2))
                        saNewArr[ifillRetRows, 0] = (sCell == CellN2) ? saRet[iLoopCnt, 1] : sCode;
                    else
                        CopyRow(saRet, iLoopCnt, saNewArr, ifillRetRows);
                }
                ifillRetRows++;
            }

            iRowCnt = ifillRetRows;
            saRet = saNewArr;
        }

        /// <summary>
        /// DialPlan Analysis: the DNs come sorted; a DN starts a dial plan row when its type,
        /// length or leading digit differs from the DN before (a DN that is not all digits starts
        /// none). The codes the earlier sheets collected follow, less those another code of the
        /// same length and type already covers; the list stays until the rows are folded, as it
        /// keeps UDP codes whole.
        /// </summary>
        private void ProcessDialPlanAnalysis(ref string[,] saRet, ref int iRowCnt)
        {
            List<string[]> rows = new List<string[]>();
            dpData.InitializationEventAttribute();
            for (int iLoopCnt = 0; iLoopCnt < iRowCnt; iLoopCnt++)
            {
                string sDN = saRet[iLoopCnt, 0].Trim();
                bool bDigits = sDN.Length > 0;
                foreach (char c in sDN)
                    bDigits &= char.IsDigit(c);

                dpData.currType = saRet[iLoopCnt, 1];
                dpData.currGroup = bDigits ? sDN.Length : -1;
                dpData.currSub = bDigits ? sDN.Substring(0, 1) : "";
                if (dpData.currGroup != -1 && (dpData.currGroup != dpData.prevGroup || dpData.currSub != dpData.prevSub || dpData.currType != dpData.prevType))
                {
                    rows.Add(new string[] { DIAL_PLAN_LOCATION, dpData.currSub, dpData.currGroup.ToString(), "ext" });
                }
                dpData.SetAsPrevValues();
            }

            RemoveRedundantEntries();
            if (m_DialStrList != null)
            {
                foreach (Tuple<string, string, string, string> entry in m_DialStrList)
                    rows.Add(new string[] { entry.Item1, entry.Item2, entry.Item3, entry.Item4 });
            }

            string[,] saNewArr = null;
            InitializeNewStrArr(ref saNewArr, rows.Count, 4);
            for (int i = 0; i < rows.Count; i++)
            {
                for (int iCol = 0; iCol < 4; iCol++)
                    saNewArr[i, iCol] = rows[i][iCol];
            }
            iRowCnt = CheckAndRemoveDuplicateDialedStrEntries(ref saNewArr, rows.Count);
            saRet = saNewArr;
            if (m_DialStrList != null)
                m_DialStrList.Clear();
        }

        /// <summary>
        /// Routes and trunking report blocks. Route Pattern: a route list entry (RLI, entry, route,
        /// FRL, DMI) becomes pattern, trunk group, FRL and the digits its DMI deletes and inserts
        /// (cs dgt), sorted by pattern and trunk group. Trunk Group: a route (ROUT, DES, TKTP, ACOD,
        /// DCNO) with its trunk type as a Communication Manager group type. Trunk Group Members: a
        /// trunk TN (TN, type, "route member") as route, member and TN. Incoming Call Handling TTG:
        /// an incoming digit conversion (DCNO, incoming digits, converted digits) as the routes that
        /// use it, service, called length, called number, digits deleted and inserted.
        /// </summary>
        private void ProcessRoutesAndTrunkingWorksheet(string sWorkSheet, string sCell, ref string[,] saRet, ref int iRowCnt)
        {
            string[,] saNewArr = null;
            int ifillRetRows = 0;
            int iColumnCnt = (sWorkSheet == WS_IncCallHandlingTTG) ? 6 : (sWorkSheet == WS_RoutePattern || sWorkSheet == WS_TrunkGroup) ? 5 : saRet.GetLength(1);
            InitializeNewStrArr(ref saNewArr, iRowCnt, iColumnCnt);

            for (int iLoopCnt = 0; iLoopCnt < iRowCnt; iLoopCnt++)
            {
                if (string.IsNullOrEmpty(saRet[iLoopCnt, 0]))
                    continue;

                if (sWorkSheet == WS_RoutePattern)
                {
                    string[,] saDMI = null;
                    saNewArr[ifillRetRows, 0] = saRet[iLoopCnt, 0];
                    saNewArr[ifillRetRows, 1] = saRet[iLoopCnt, 2];
                    saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 3];
                    if (!GetDMIValues(saRet[iLoopCnt, 4], ref saDMI))
                    {
                        saNewArr[ifillRetRows, 3] = saDMI[0, 0];
                        saNewArr[ifillRetRows, 4] = saDMI[0, 1];
                    }
                }
                else if (sWorkSheet == WS_TrunkGroup)
                {
                    CopyRow(saRet, iLoopCnt, saNewArr, ifillRetRows);
                    saNewArr[ifillRetRows, 2] = GetGroupType(saRet[iLoopCnt, 2]);
                }
                else if (sWorkSheet == WS_TrunkGroupMembers)
                {
                    // "5 1" is member 1 of route 5; a TN without one is no trunk.
                    string[] asMember = saRet[iLoopCnt, 2].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (asMember.Length < 2)
                        continue;
                    saNewArr[ifillRetRows, 0] = asMember[0];
                    saNewArr[ifillRetRows, 1] = asMember[1];
                    saNewArr[ifillRetRows, 2] = saRet[iLoopCnt, 0];
                }
                else if (sWorkSheet == WS_IncCallHandlingTTG)
                {
                    string sCalled = saRet[iLoopCnt, 1];
                    saNewArr[ifillRetRows, 0] = GetROUTListValues(saRet[iLoopCnt, 0]);
                    saNewArr[ifillRetRows, 1] = "public-ntwrk";
                    saNewArr[ifillRetRows, 2] = sCalled.Length.ToString();
                    saNewArr[ifillRetRows, 3] = sCalled;
                    saNewArr[ifillRetRows, 4] = sCalled.Length.ToString();
                    saNewArr[ifillRetRows, 5] = ReplaceStarChar(saRet[iLoopCnt, 2]);
                }
                else
                {
                    CopyRow(saRet, iLoopCnt, saNewArr, ifillRetRows);
                }
                ifillRetRows++;
            }

            if (sWorkSheet == WS_RoutePattern && ifillRetRows > 0)
            {
                string[,] saSorted = new string[ifillRetRows, iColumnCnt];
                Array.Copy(saNewArr, saSorted, ifillRetRows * iColumnCnt);
                SortArrayByColumns(ref saSorted, new string[] { "Pattern", "Trunk Group", "FRL", "Deleted", "Inserted" }, 0, 1);
                saNewArr = saSorted;
            }

            iRowCnt = ifillRetRows;
            saRet = saNewArr;
        }

        /// <summary>
        /// The Communication Manager group type of a CS1K trunk type (TKTP); other types are kept,
        /// in lower case.
        /// </summary>
        private static string GetGroupType(string sTrunkType)
        {
            switch (sTrunkType)
            {
                case "COT": return "co";
                case "DID": return "did";
                case "TIE": return "tie";
                case "FEX": return "fx";
                case "WAT": return "wats";
                default: return sTrunkType.ToLowerInvariant();
            }
        }

        private static void CopyRow(string[,] saFrom, int iFrom, string[,] saTo, int iTo)
        {
            for (int iCol = 0; iCol < saTo.GetLength(1) && iCol < saFrom.GetLength(1); iCol++)
                saTo[iTo, iCol] = saFrom[iFrom, iCol];
        }
    }
}
