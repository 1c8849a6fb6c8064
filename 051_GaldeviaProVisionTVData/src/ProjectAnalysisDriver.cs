/*
 * Runs a fixed sequence of consistency checks over a TVDataset's trunk-group, route-pattern,
 * dialplan and extension data. Each finding goes out through the public m_logAnalysisEvent
 * callback with a severity, a machine name and a formatted message, and progress goes out through
 * m_progressChangedEvent. RunAnalysis fetches per-machine maps (machine name to a list of numbers)
 * once up front and hands them to the checks. FindEmptyTrunkGroups fills emptyTrunkGroupMap, which
 * ValidateReferencedTrunkGroups then reads, so those two steps must keep their order. The
 * dataset's Cancelled flag is tested after each step, and a cancelled run stops without reporting
 * 100.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.TV.Data
{
    public class ProjectAnalysisDriver
    {
        /// <summary>
        /// The driver only keeps the dataset reference; callers assign the two public callback
        /// fields before RunAnalysis if they want findings or progress, since unset callbacks
        /// silently drop both.
        /// </summary>
        public ProjectAnalysisDriver(TVDataset tvDataset)
        {
            m_tvDataset = tvDataset;
        }

        public void RunAnalysis()
        {
            Dictionary<string, List<int>> projectTrunkGroupMap = m_tvDataset.GetProjectTrunkGroups();
            Dictionary<string, List<int>> referencedTrunkGroupMap = m_tvDataset.GetReferencedTrunkGroups();
            Dictionary<string, List<int>> routePatternMap = m_tvDataset.GetProjectRoutePatterns();
            Dictionary<string, List<int>> referencedRoutePatternMap = m_tvDataset.GetReferencedRoutePatterns();
            // Starts empty and is filled by FindEmptyTrunkGroups. ValidateReferencedTrunkGroups
            // skips any machine missing from it, so running that check first would quietly check
            // nothing.
            Dictionary<string, List<int>> emptyTrunkGroupMap = new Dictionary<string, List<int>>();

            // Cancellation is tested before the first step too, so a cancel raised while the maps
            // were loading produces no progress report at all.
            if (m_tvDataset.Cancelled)
            {
                return;
            }

            ReportProgress(0, "Checking trunk matching for consistency...");
            AnalyseTrunkMatchingConsistency();
            if (m_tvDataset.Cancelled)
            {
                return;
            }

            ReportProgress(10, "Finding empty trunk-groups...");
            FindEmptyTrunkGroups(emptyTrunkGroupMap);
            if (m_tvDataset.Cancelled)
            {
                return;
            }

            ReportProgress(20, "Finding unreferenced route-patterns...");
            FindUnreferencedRoutePatterns(referencedRoutePatternMap, routePatternMap);
            if (m_tvDataset.Cancelled)
            {
                return;
            }

            ReportProgress(40, "Checking referenced trunk-groups...");
            ValidateReferencedTrunkGroups(projectTrunkGroupMap, emptyTrunkGroupMap);
            if (m_tvDataset.Cancelled)
            {
                return;
            }

            ReportProgress(50, "Finding unreferenced trunk-groups...");
            FindUnreferencedTrunkGroups(projectTrunkGroupMap, referencedTrunkGroupMap);
            if (m_tvDataset.Cancelled)
            {
                return;
            }

            ReportProgress(60, "Checking referenced route-patterns exist...");
            CheckReferencedRoutePatternsExist(routePatternMap);
            if (m_tvDataset.Cancelled)
            {
                return;
            }

            ReportProgress(70, "Checking referenced route-patterns contain trunk-group(s)...");
            CheckReferencedRoutePatternsAreNonEmpty(routePatternMap, referencedRoutePatternMap);
            if (m_tvDataset.Cancelled)
            {
                return;
            }

            ReportProgress(80, "Verifying dialplan consistency...");
            VerifyDialplanConsistency();
            if (m_tvDataset.Cancelled)
            {
                return;
            }

            ReportProgress(90, "Checking for duplicate extension numbers...");
            DuplicateExtensionCheck();
            if (m_tvDataset.Cancelled)
            {
                return;
            }

            ReportProgress(100, "Analysis completed.");
        }

        /// <summary>
        /// Walks every connection row and sorts it by its B-side switch name. Rows mapped to
        /// adjunct or ignore are skipped. PSTN rows only need a provider. Unmatched rows, or rows
        /// with B group number 0, get a warning. Rows matched to the same switch get a warning.
        /// Only real cross-switch matches reach the comparison of the two trunk-group rows.
        /// </summary>
        private void AnalyseTrunkMatchingConsistency()
        {
            foreach (TVTables.ConnectionRow connectionRow in m_tvDataset.TVTables.Connection)
            {
                if (connectionRow.TGB_SwitchName != TVConfig.TV_ADJUNCT_MAPPING &&
                    connectionRow.TGB_SwitchName != TVConfig.TV_IGNORE_MAPPING)
                {
                    if (connectionRow.TGB_SwitchName == TVConfig.TV_PSTN_MAPPING)
                    {
                        // An empty PSTNCloud is the only PSTN case reported; a PSTN row with any
                        // provider text passes without further checks.
                        if (connectionRow.PSTNCloud == string.Empty)
                        {
                            LogAnalysisResult(
                                Severity.Error,
                                connectionRow.TGA_SwitchName,
                                "PSTN provider not specified for trunk-group {0}.",
                                connectionRow.TGA_GroupNumber);
                        }
                    }
                    else if (connectionRow.TGB_SwitchName == TVConfig.TV_UNMATCHED_MAPPING ||
                        connectionRow.TGB_GroupNumber == 0)
                    {
                        LogAnalysisResult(
                            Severity.Warning,
                            connectionRow.TGA_SwitchName,
                            "No matching trunk-group has been specified for trunk-group {0}.",
                            connectionRow.TGA_GroupNumber);
                    }
                    else if (connectionRow.TGA_SwitchName == connectionRow.TGB_SwitchName)
                    {
                        LogAnalysisResult(
                            Severity.Warning,
                            connectionRow.TGA_SwitchName,
                            "trunk-group {0} matched with a trunk-group on the same machine.",
                            connectionRow.TGA_GroupNumber);
                    }
                    else
                    {
                        // Takes the first related trunk-group row on each side; indexing [0]
                        // throws if a connection has no related row on either side, so each
                        // matched connection is expected to have both.
                        TVTables.TrunkGroupRow trunkARow = connectionRow.GetTrunkGroupRowsByFK_Connection_TrunkGroupA()[0];
                        TVTables.TrunkGroupRow trunkBRow = connectionRow.GetTrunkGroupRowsByFK_Connection_TrunkGroupB()[0];

                        // The type error needs both group type and carrier medium to differ. If
                        // only one differs, the row falls through to the member-count comparison,
                        // so it is reported only when the counts also differ.
                        if ((trunkARow.TGGroupType != trunkBRow.TGGroupType) &&
                            (trunkARow.CarrierMedium != trunkBRow.CarrierMedium))
                        {
                            LogAnalysisResult(
                                Severity.Error,
                                connectionRow.TGA_SwitchName,
                                "Matched trunk-group types are inconsistent for trunk-group {0}.",
                                connectionRow.TGA_GroupNumber);
                        }
                        else if (trunkARow.NumberOfMembers != trunkBRow.NumberOfMembers)
                        {
                            LogAnalysisResult(
                                Severity.Error,
                                connectionRow.TGA_SwitchName,
                                "Matched trunk-groups have inconsistent member counts for trunk-group {0}.",
                                connectionRow.TGA_GroupNumber);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each machine that has defined route patterns and CM tables, checks every aar and ars
        /// analysis row. A row whose RoutePattern parses as an integer must name a pattern in that
        /// machine's list. Non-numeric RoutePattern values are skipped without a message, and
        /// machines missing from CMTables are skipped entirely.
        /// </summary>
        private void CheckReferencedRoutePatternsExist(
            Dictionary<string, List<int>> routePatternMap)
        {
            foreach (string machine in routePatternMap.Keys)
            {
                // The first lookup uses a key taken from the same dictionary's Keys, so it always
                // succeeds; the CMTables lookup is what actually filters machines.
                if (routePatternMap.TryGetValue(machine, out List<int> machineRoutePatternMap) &&
                    m_tvDataset.TVTables.CMTables.TryGetValue(machine, out CMTablesAdapter cmTable))
                {
                    foreach (CMTables.AarAnalysisRow aarAnalysisRow in cmTable.AarAnalysis)
                    {
                        if (int.TryParse(aarAnalysisRow.RoutePattern, out int rp) &&
                            (!machineRoutePatternMap.Contains(rp)))
                        {
                            LogAnalysisResult(
                                Severity.Error,
                                machine,
                                "aar analysis '{0}' contains dialed string {1} which references non-existent " +
                                    "route-pattern {2}.",
                                aarAnalysisRow.Location,
                                aarAnalysisRow.DialedString,
                                rp);
                        }
                    }

                    foreach (CMTables.ArsAnalysisRow arsAnalysisRow in cmTable.ArsAnalysis)
                    {
                        if (int.TryParse(arsAnalysisRow.RoutePattern, out int rp) &&
                            (!machineRoutePatternMap.Contains(rp)))
                        {
                            LogAnalysisResult(
                                Severity.Error,
                                machine,
                                "ars analysis '{0}' contains dialed string {1} which references non-existent " +
                                    "route-pattern {2}.",
                                arsAnalysisRow.Location,
                                arsAnalysisRow.DialedString,
                                rp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every route pattern that a machine references, looks up its row and warns when the
        /// row exists but has no array data rows, i.e. lists no trunk groups. A referenced number
        /// with no row at all produces no message here.
        /// </summary>
        private void CheckReferencedRoutePatternsAreNonEmpty(
            Dictionary<string, List<int>> routePatternMap,
            Dictionary<string, List<int>> referencedRoutePatternMap)
        {
            foreach (string machine in referencedRoutePatternMap.Keys)
            {
                if (referencedRoutePatternMap.TryGetValue(machine, out List<int> referencedMachineRPMap) &&
                    m_tvDataset.TVTables.CMTables.TryGetValue(machine, out CMTablesAdapter cmTable))
                {
                    foreach (int rp in referencedMachineRPMap)
                    {
                        CMTables.RoutePatternRow rpRow = cmTable.RoutePattern.FindByRoute(rp);
                        if (rpRow != null && (rpRow.GetRoutePatternArrayDataRows().Length == 0))
                        {
                            LogAnalysisResult(
                                Severity.Warning,
                                machine,
                                "Referenced route-pattern {0} does not reference any trunk-groups.",
                                rp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example of the inversion: A has extensions 100 and 200, and B has 200. That gives {100:
        /// [A], 200: [A, B]}, so only 200 is reported, as "in use in machines A and B". A machine
        /// that lists the same extension twice appears twice in its list and is also reported.
        /// </summary>
        private void DuplicateExtensionCheck()
        {
            // Going to create hash of Machine name->list of extensions.  We will then 
            // reverse this creating a hash of extension->list of machines.
            Dictionary<string, List<string>> machineExtMap = m_tvDataset.GetExtensionMap();
            Dictionary<string, List<string>> extMachineMap = new Dictionary<string, List<string>>();
            foreach (string machine in machineExtMap.Keys)
            {
                if (machineExtMap.TryGetValue(machine, out List<string> extList))
                {
                    foreach (string ext in extList)
                    {
                        List<string> machineList = null;
                        if (!extMachineMap.TryGetValue(ext, out machineList))
                        {
                            // We don't have this ext in our hash, so create a new entry
                            machineList = new List<string>();
                            extMachineMap.Add(ext, machineList);
                        }

                        // Add this machine with its ext to the secondary hash;
                        machineList.Add(machine);
                    }
                }
            }

            // We now have secondary hash filled in so iterate through the exts and flag up
            // hash entries with more than 1 machine in their list
            foreach (string ext in extMachineMap.Keys)
            {
                List<string> machineList = null;
                if (!extMachineMap.TryGetValue(ext, out machineList))
                {
                    Log.Instance.LogEvent(Severity.Error, "Duplicate extension analysis failed.");
                    return;
                }

                if (machineList.Count > 1)
                {
                    // The machine argument is a fixed label rather than a machine name, because
                    // the finding spans several machines and the names are in the message itself.
                    LogAnalysisResult(
                        Severity.Warning,
                        "Duplicate Extension Check",
                        "Extension {0} is in use in machines {1}.",
                        ext,
                        GetMachineList(machineList));
                }
            }
        }

        /// <summary>
        /// Joins names with ", " and puts " and " before the last one; for example [A, B, C] gives
        /// "A, B and C" and [A, B] gives "A and B". The only caller passes lists of two or more.
        /// </summary>
        private string GetMachineList(List<string> extMachineList)
        {
            string str = string.Empty;
            for (int i = 0; i < extMachineList.Count; i++)
            {
                if (i == (extMachineList.Count - 1))
                {
                    str += " and ";
                }
                else if (i != 0)
                {
                    str += ", ";
                }

                str += extMachineList[i];
            }

            return str;
        }

        /// <summary>
        /// Adds an entry for every machine in CMTables, even one with no empty groups, so
        /// ValidateReferencedTrunkGroups finds each machine. A group counts as empty only when
        /// NumberOfMembers is 0 and it also has no TrunkGroup_TrunkGroupArrayData_FK child rows.
        /// Dictionary.Add throws on a repeated key, so the map must not already hold these machines
        /// on entry.
        /// </summary>
        private void FindEmptyTrunkGroups(Dictionary<string, List<int>> emptyTrunkGroups)
        {
            foreach (string machine in m_tvDataset.TVTables.CMTables.Keys)
            {
                if (m_tvDataset.TVTables.CMTables.TryGetValue(machine, out CMTablesAdapter cmTable))
                {
                    List<int> emptyTrunkGroupList = new List<int>();
                    emptyTrunkGroups.Add(machine, emptyTrunkGroupList);
                    foreach (CMTables.TrunkGroupRow trunkGroupRow in cmTable.TrunkGroup)
                    {
                        if ((trunkGroupRow.NumberOfMembers == 0) &&
                            (trunkGroupRow.GetChildRows("TrunkGroup_TrunkGroupArrayData_FK").Length == 0))
                        {
                            LogAnalysisResult(
                                Severity.Warning,
                                machine,
                                "trunk-group {0} has no members.",
                                trunkGroupRow.GroupNumber);
                            emptyTrunkGroupList.Add(trunkGroupRow.GroupNumber);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan from startIndex for the first triplet with the same DialedString and
        /// TotalLength. It ignores CallType so the caller can compare that itself, and it returns
        /// -1 when nothing matches or startIndex is at or past the end.
        /// </summary>
        private int FindMatchIndex(
            int startIndex,
            List<DialplanAnalaysisTriplet> list,
            DialplanAnalaysisTriplet reqDATriplet)
        {
            int returnIndex = -1;
            for (int i = startIndex; i < list.Count; i++)
            {
                DialplanAnalaysisTriplet daTriplet = list[i];
                if (daTriplet.DialedString == reqDATriplet.DialedString &&
                    daTriplet.TotalLength == reqDATriplet.TotalLength)
                {
                    returnIndex = i;
                    break;
                }
            }

            return returnIndex;
        }

        /// <summary>
        /// Warns about each route pattern a machine defines that does not appear in its referenced
        /// list. Only machines present in both maps are checked; a machine missing from either map
        /// is skipped without any message.
        /// </summary>
        private void FindUnreferencedRoutePatterns(
            Dictionary<string, List<int>> referencedRoutePatternMap,
            Dictionary<string, List<int>> routePatternMap)
        {
            foreach (string machine in referencedRoutePatternMap.Keys)
            {
                if (referencedRoutePatternMap.TryGetValue(machine, out List<int> referencedMachineRPMap) &&
                    routePatternMap.TryGetValue(machine, out List<int> machineRPMap))
                {
                    foreach (int rp in machineRPMap)
                    {
                        if (!referencedMachineRPMap.Contains(rp))
                        {
                            LogAnalysisResult(
                                Severity.Warning,
                                machine,
                                "route-pattern {0} is not referenced in either the aar, ars analysis " +
                                "or partition-route-table tables",
                                rp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as the route-pattern check: every trunk group in the project map that the
        /// machine's referenced list lacks is reported. Machines absent from the referenced map are
        /// skipped.
        /// </summary>
        private void FindUnreferencedTrunkGroups(
            Dictionary<string, List<int>> trunkGroupMap,
            Dictionary<string, List<int>> referencedTrunkGroupMap)
        {
            foreach (string machine in trunkGroupMap.Keys)
            {
                if (trunkGroupMap.TryGetValue(machine, out List<int> machineTrunkGroupMap) &&
                    referencedTrunkGroupMap.TryGetValue(machine, out List<int> referencedMachineTrunkGroupMap))
                {
                    foreach (int tg in machineTrunkGroupMap)
                    {
                        if (!referencedMachineTrunkGroupMap.Contains(tg))
                        {
                            LogAnalysisResult(
                                Severity.Warning,
                                machine,
                                "trunk-group {0} is not referenced by any route-pattern.",
                                tg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The message is built with string.Format only when a callback is set. Every placeholder
        /// in description needs a matching argument, or string.Format throws FormatException.
        /// </summary>
        private void LogAnalysisResult(
            Severity severity,
            string machine,
            string description,
            params object[] args)
        {
            if (m_logAnalysisEvent != null)
            {
                m_logAnalysisEvent(
                    severity,
                    machine,
                    string.Format(description, args));
            }
        }

        /// <summary>
        /// Sends the driver as sender, the percentage and the formatted text as the user state. The
        /// text is still run through string.Format even with no arguments, so literal braces in a
        /// status message would throw.
        /// </summary>
        private void ReportProgress(
            int progress,
            string statusMessage,
            params object[] args)
        {
            if (m_progressChangedEvent != null)
            {
                m_progressChangedEvent(
                    this,
                    new ProgressChangedEventArgs(progress, string.Format(statusMessage, args)));
            }
        }

        /// <summary>
        /// For each machine present in the project map, in CMTables and in the empty-group map,
        /// checks every trunk-group number listed in its route-pattern array data. The empty-group
        /// test comes first, so a group that exists but is empty is reported once as memberless
        /// rather than also as non-existent.
        /// </summary>
        private void ValidateReferencedTrunkGroups(
            Dictionary<string, List<int>> trunkGroupMap,
            Dictionary<string, List<int>> emptyTrunkGroups)
        {
            foreach (string machine in trunkGroupMap.Keys)
            {
                if (trunkGroupMap.TryGetValue(machine, out List<int> machineTrunkGroupMap) &&
                    m_tvDataset.TVTables.CMTables.TryGetValue(machine, out CMTablesAdapter cmTable) &&
                    emptyTrunkGroups.TryGetValue(machine, out List<int> emptyTrunkGrpList))
                {
                    foreach (CMTables.RoutePatternRow rpRow in cmTable.RoutePattern)
                    {
                        foreach (CMTables.RoutePatternArrayDataRow rpArrayDataRow in rpRow.GetRoutePatternArrayDataRows())
                        {
                            if (emptyTrunkGrpList.Contains(rpArrayDataRow.TGNumber))
                            {
                                LogAnalysisResult(
                                    Severity.Error,
                                    machine,
                                    "route-pattern {0} references trunk-group {1} which has no members.",
                                    rpRow.Route,
                                    rpArrayDataRow.TGNumber);
                            }
                            else if (!machineTrunkGroupMap.Contains(rpArrayDataRow.TGNumber))
                            {
                                LogAnalysisResult(
                                    Severity.Error,
                                    machine,
                                    "route-pattern {0} references non-existent trunk-group {1}.",
                                    rpRow.Route,
                                    rpArrayDataRow.TGNumber);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares each machine's dialplan entries with every other machine's. All entries
        /// elsewhere with the same dialed string and total length are found, and each one with a
        /// different CallType is warned about under the first machine. Pairs are visited from both
        /// sides, so one conflict between A and B is logged once under A and once under B. The work
        /// grows with the square of both machine count and entry count.
        /// </summary>
        private void VerifyDialplanConsistency()
        {
            Dictionary<string, List<DialplanAnalaysisTriplet>> dialplanTripletMap = m_tvDataset.GetDialplanAnalysisRows();
            foreach (string machine in dialplanTripletMap.Keys)
            {
                if (dialplanTripletMap.TryGetValue(machine, out List<DialplanAnalaysisTriplet> dpATripletList))
                {
                    foreach (DialplanAnalaysisTriplet dpATriplet in dpATripletList)
                    {
                        foreach (string checkMachine in dialplanTripletMap.Keys)
                        {
                            if (checkMachine != machine &&
                                dialplanTripletMap.TryGetValue(checkMachine, out List<DialplanAnalaysisTriplet> checkDPATripletList))
                            {
                                int matchIndex = FindMatchIndex(0, checkDPATripletList, dpATriplet);
                                while (matchIndex != -1)
                                {
                                    // The post-increment reads the current match and moves the
                                    // next search one past it; without it FindMatchIndex would
                                    // return the same index forever. With matches at 2 and 5, the
                                    // searches start at 0, 3 and 6, the last returning -1.
                                    DialplanAnalaysisTriplet matchDATriplet = checkDPATripletList[matchIndex++];
                                    if (dpATriplet.CallType != matchDATriplet.CallType)
                                    {
                                        LogAnalysisResult(
                                            Severity.Warning,
                                            machine,
                                            "Dialplan conflict found with machine {0}: call type mismatch for entry " +
                                                "dialed string '{1}' with a total length of {2}.",
                                            checkMachine,
                                            dpATriplet.DialedString,
                                            dpATriplet.TotalLength.ToString());
                                    }

                                    matchIndex = FindMatchIndex(
                                        matchIndex,
                                        checkDPATripletList,
                                        dpATriplet);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public callback fields, both optional. LogAnalysisResult invokes the first with
        /// severity, machine and formatted message, and ReportProgress invokes the second.
        /// </summary>
        public LogAnalysisCallback m_logAnalysisEvent;
        public ProgressChangedEventHandler m_progressChangedEvent;

        private TVDataset m_tvDataset;
    }
}
