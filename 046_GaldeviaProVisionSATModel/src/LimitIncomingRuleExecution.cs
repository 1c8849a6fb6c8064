/*
 * Runs the two "Limit Incoming Calls" audit steps, chosen by step name, over the trunk-group, COR
 * and COR calling-permission tables held in CMTables. When follow-up audit is on, a step first
 * runs over the follow-up data (logged as "Initial Config") into ReportFollowupData, then over the
 * current configuration into ReportData, and finally compares the two report tables into a
 * ChangesMade table. Each pass clears its report tables before filling them, so a step can be run
 * again. The result is Pass, Refer when a trunk group breaks the rule or uses an undefined COR, or
 * NA when a required table is empty. On Refer, a short summary names the first failing trunk-group
 * numbers.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Galdevia.ProVision.SAT.Data;

namespace Galdevia.ProVision.SAT.Model
{
    /// <summary>
    /// Stateless entry point; all data is read from and written to the shared CMTables and
    /// RuleExecution.Instance, so steps must not run in parallel.
    /// </summary>
    public static class LimitIncomingRuleExecution
    {
        /// <summary>
        /// Equals the number of step names handled by the switch in RunStepForLimitIncoming.
        /// </summary>
        public const int STEP_COUNT = 2;
        /// <summary>
        /// Prefix for the failed-records summary, e.g. "Trunk Groups: 12, 15".
        /// </summary>
        private const string STR_TRUNK_GROUP = "Trunk Groups";

        /// <summary>
        /// Dispatches on the exact step text, which must match a case label character for
        /// character; stepFailedRecords receives the failing trunk-group summary or, for an unknown
        /// step, null.
        /// </summary>
        public static SATSuccess RunStepForLimitIncoming(string step, out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.Pass;
            string records = null;

            switch (step)
            {
                case "Check if FRL is lowest for incoming TIE trunks": success = RunLowestFRLStep(out records); break;
                case "Check COR-COR restrictions for incoming trunks with outgoing/two-way trunks": success = RunCORRestrictionsStep(out records); break;
                // An unrecognised step is not an error: it returns Pass with no records.
                default: break;
            }


            // The inner steps set their out value to string.Empty when they pass, so only an
            // unknown step yields null here.
            stepFailedRecords = records;
            return success;
        }

        #region for Is FRL Lowest for incoming tie trunk group

        /// <summary>
        /// Flags incoming TIE trunk groups whose COR is undefined or has an FRL other than 0,
        /// filling IncomingLowestFRLStep in both report datasets.
        /// </summary>
        private static SATSuccess RunLowestFRLStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.Pass;

            string records = null;
            stepFailedRecords = string.Empty;
            DataRow[] tgRows;
            // Cache of COR numbers already found with FRL 0, so later groups sharing a COR skip
            // the lookup.
            ArrayList corValidated = new ArrayList();
            // Keyed by COR number, holding either the text "null" for an undefined COR or the
            // COR's non-zero FRL; every COR in it makes its trunk groups fail.
            Hashtable corNotExist = new Hashtable();

            #region FollowupAudit
            // The follow-up pass only fills ReportFollowupData; returning NA here also skips the
            // current-config pass.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                #region check if data exists
                if (CMTables.CMFollowupDataAdapter.CMTrunkGroup == null || CMTables.CMFollowupDataAdapter.CMTrunkGroup.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check if FRL is lowest for incoming TIE trunks", "Intial Config: trunk-group is empty.");
                    return SATSuccess.NA;
                }
                // Case sensitivity is relaxed just for the Select, so 'tie' or 'Incoming' also
                // match, then restored for other users of the table.
                CMTables.CMFollowupDataAdapter.CMTrunkGroup.CaseSensitive = false;
                tgRows = CMTables.CMFollowupDataAdapter.CMTrunkGroup.Select("GroupType = 'TIE'and Direction = 'INCOMING'");
                CMTables.CMFollowupDataAdapter.CMTrunkGroup.CaseSensitive = true;
                // The COR table is required only when at least one incoming TIE group exists; with
                // none, the loop below does nothing and the step can still pass.
                if (tgRows != null && tgRows.Length > 0)
                {
                    if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check if FRL is lowest for incoming TIE trunks", "Initial Config: cor table is empty.");
                        return SATSuccess.NA;
                    }
                }
                #endregion

                corValidated = new ArrayList();
                corNotExist = new Hashtable();
                // Clears rows left by an earlier run before the loop appends new ones.
                CMTables.ReportFollowupData.IncomingLowestFRLStep.Rows.Clear();

                foreach (DataRow tgDr in tgRows)
                {
                    SATFollowupDataset.CMTrunkGroupRow tgRow = (SATFollowupDataset.CMTrunkGroupRow)tgDr;
                    // A COR seen with FRL 0 is skipped outright; any other COR goes through the
                    // lookup at most once and is then answered from corNotExist.
                    if (!corValidated.Contains(tgRow.COR))
                    {
                        if (!corNotExist.ContainsKey(tgRow.COR))
                        {
                            SATFollowupDataset.CMCORRow corRow = CMTables.CMFollowupDataAdapter.CMCOR.FindByCOR(tgRow.COR);
                            if (corRow == null)
                            {
                                RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check if FRL is lowest for incoming TIE trunks", "Initial Config: Cor " + tgRow.COR.ToString() + " is not defined.");
                                success = SATSuccess.Refer;
                                // The text "null" is stored as the FRL value, so the report row
                                // shows "null" for an undefined COR.
                                corNotExist.Add(tgRow.COR, "null");
                            }
                            else if (corRow.FRL == 0)
                            {
                                // FRL 0 is the only value that passes this check.
                                corValidated.Add(tgRow.COR);
                            }
                            else
                            {
                                // Storing the FRL lets each later group with this COR be reported
                                // with its value without another lookup.
                                corNotExist.Add(tgRow.COR, corRow.FRL);
                            }
                        }
                        if (corNotExist.ContainsKey(tgRow.COR))
                        {
                            // Converts the cached value to the FRL column text: the number for a
                            // defined COR or "null" for an undefined one.
                            string frl = corNotExist[tgRow.COR] == null ? null : corNotExist[tgRow.COR].ToString();
                            CMTables.ReportFollowupData.IncomingLowestFRLStep.AddIncomingLowestFRLStepRow(tgRow.GroupNumber, tgRow.GroupType, tgRow.Direction, tgRow.COR, frl);
                        }
                    }
                }
            }
            #endregion

            #region run on exinting config
            // Discards any Refer set by the follow-up pass, so the returned result reflects only
            // the current configuration.
            success = SATSuccess.Pass;
            if (CMTables.CMTableDataAdapter.CMTrunkGroup == null || CMTables.CMTableDataAdapter.CMTrunkGroup.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check if FRL is lowest for incoming TIE trunks", "trunk-group is empty.");
                return SATSuccess.NA;
            }
            CMTables.CMTableDataAdapter.CMTrunkGroup.CaseSensitive = false;
            // Same case-insensitive filter as the follow-up pass, applied to the current
            // configuration tables.
            tgRows = CMTables.CMTableDataAdapter.CMTrunkGroup.Select("GroupType = 'TIE'and Direction = 'INCOMING'");
            CMTables.CMTableDataAdapter.CMTrunkGroup.CaseSensitive = true;
            if (tgRows != null && tgRows.Length > 0)
            {
                if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check if FRL is lowest for incoming TIE trunks", "cor table is empty.");
                    return SATSuccess.NA;
                }
            }

            corValidated = new ArrayList();
            corNotExist = new Hashtable();
            // Counts every failing group, while records holds only the first five group numbers.
            int recCount = 0;
            CMTables.ReportData.IncomingLowestFRLStep.Clear();

            foreach (DataRow tgDr in tgRows)
            {
                SATDataset.CMTrunkGroupRow tgRow = (SATDataset.CMTrunkGroupRow)tgDr;
                if (!corValidated.Contains(tgRow.COR))
                {
                    if (!corNotExist.ContainsKey(tgRow.COR))
                    {
                        SATDataset.CMCORRow corRow = CMTables.CMTableDataAdapter.CMCOR.FindByCOR(tgRow.COR);
                        if (corRow == null)
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check if FRL is lowest for incoming TIE trunks", "Cor " + tgRow.COR.ToString() + " is not defined.");
                            success = SATSuccess.Refer;
                            corNotExist.Add(tgRow.COR, "null");
                        }
                        else if (corRow.FRL == 0)
                        {
                            corValidated.Add(tgRow.COR);
                        }
                        else
                        {
                            corNotExist.Add(tgRow.COR, corRow.FRL);
                        }
                    }
                    if (corNotExist.ContainsKey(tgRow.COR))
                    {
                        string frl = corNotExist[tgRow.COR] == null ? null : corNotExist[tgRow.COR].ToString();
                        // A non-zero FRL also yields Refer here, unlike the follow-up pass, which
                        // only logs undefined CORs.
                        success = SATSuccess.Refer;
                        // Example: failing groups 3, 8, 9, 11, 14, 20 give records "3, 8, 9, 11,
                        // 14" and recCount 6.
                        if (recCount < 5)
                        {
                            if (records == null)
                            {
                                records = tgRow.GroupNumber.ToString();
                            }
                            else
                            {
                                records = records + ", " + tgRow.GroupNumber.ToString();
                            }
                        }
                        // Counted even past the fifth group so the total can be shown in the
                        // summary.
                        recCount = recCount + 1;
                        CMTables.ReportData.IncomingLowestFRLStep.AddIncomingLowestFRLStepRow(tgRow.GroupNumber, tgRow.GroupType, tgRow.Direction, tgRow.COR, frl);
                    }
                }
            }
            #endregion

            #region FollowupAudit
            // Comparison runs only when the follow-up pass produced rows; an empty follow-up table
            // leaves ChangesMade untouched from any earlier run.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.IncomingLowestFRLStep.Rows.Count > 0)
            {
                CMTables.ReportFollowupData.IncomingLowestFRLStepChangesMade.Rows.Clear();
                // Writes differences between the follow-up and current report tables into the
                // ChangesMade table; a false return only logs an error and does not change the
                // step result.
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.IncomingLowestFRLStep, CMTables.ReportData.IncomingLowestFRLStep, CMTables.ReportFollowupData.IncomingLowestFRLStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Incoming Calls", "Check if FRL is lowest for incoming TIE trunks", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.IncomingLowestFRLStep.TableName));
                }
            }
            #endregion

            if (success == SATSuccess.Refer)
            {
                // With recCount 6 the summary becomes "3, 8, 9, 11, 14...( 6 records)"; at exactly
                // 5 the count suffix is still added.
                if (recCount >= 5)
                {
                    records = records + "...( " + recCount.ToString() + " records)";
                }
                stepFailedRecords = STR_TRUNK_GROUP + ": " + records;
            }
            return success;
        }

        #endregion

        #region for no outgoing capability for incoming tie trunk group

        /// <summary>
        /// Flags incoming trunk groups whose COR has a 'y' calling permission to the COR of any
        /// outgoing or two-way trunk group, plus groups whose COR is undefined.
        /// </summary>
        private static SATSuccess RunCORRestrictionsStep(out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.Pass;
            string records = null;
            stepFailedRecords = string.Empty;

            #region FollowupAudit
            // Unlike the FRL step, both tables are required here regardless of which directions
            // the groups have, and NA skips the current-config pass.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.CMFollowupDataAdapter.CMTrunkGroup == null || CMTables.CMFollowupDataAdapter.CMTrunkGroup.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check COR-COR restrictions for incoming trunks with outgoing/two-way trunks", "Initial Config: trunk-group is empty.");
                    return SATSuccess.NA;

                }
                if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check COR-COR restrictions for incoming trunks with outgoing/two-way trunks", "Initial config: cor is empty.");
                    return SATSuccess.NA;
                }

                ArrayList corValidated = new ArrayList();
                ArrayList corNotExist = new ArrayList();
                // Distinct group numbers, as strings, of incoming groups that hit a permission
                // match.
                ArrayList tgValidated = new ArrayList();

                CMTables.ReportFollowupData.IncomingCORRestrictionsStep.Clear();

                // The COR check covers every trunk group, not only incoming ones.
                foreach (SATFollowupDataset.CMTrunkGroupRow tgRow in CMTables.CMFollowupDataAdapter.CMTrunkGroup)
                {
                    int cor = tgRow.COR;
                    if (!corValidated.Contains(cor))
                    {
                        if (!corNotExist.Contains(cor))
                        {
                            if (CMTables.CMFollowupDataAdapter.CMCOR.FindByCOR(cor) == null)
                            {
                                corNotExist.Add(cor);
                            }
                            else
                            {
                                corValidated.Add(cor);
                            }
                        }
                        // Not cached per COR: every group using an undefined COR logs again and
                        // adds another ("null", "null") row.
                        if (corNotExist.Contains(cor))
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check if FRL is lowest for incoming TIE trunks", "Initial Config: Cor " + tgRow.COR.ToString() + " is not defined.");
                            success = SATSuccess.Refer;
                            CMTables.ReportFollowupData.IncomingCORRestrictionsStep.AddIncomingCORRestrictionsStepRow(tgRow.COR, "null", "null");
                        }
                    }
                }
                // Pairs each incoming group with every outgoing or two-way group, then with every
                // permission row, keeping pairs where the incoming COR grants 'y' to the other
                // group's COR; directions and 'y' compare case-insensitively. Example: incoming
                // group 10 with COR 3, two outgoing groups with COR 5, and permission 3 to 5 = 'y'
                // give two matches for group 10.
                var fail =
                    from cd in
                        CMTables.CMFollowupDataAdapter.CMTrunkGroup.Where(tg => tg.Direction.ToLower() == "incoming").SelectMany(tg => CMTables.CMFollowupDataAdapter.CMTrunkGroup, (tg, otg) => new { tg, otg }).Where(p => p.otg.Direction.ToLower() == "outgoing" || p.otg.Direction.ToLower() == "two-way").SelectMany(p => CMTables.CMFollowupDataAdapter.CMCORCallingPermissions, (p, cor) => new { p, cor })
                    where cd.p.tg.COR == cd.cor.CORNumber && cd.p.otg.COR == cd.cor.PermissionCOR && cd.cor.PermissionValue.ToLower() == "y"
                    select new { cd.p.tg.GroupNumber, cd.p.tg.COR, cd.cor.PermissionCOR, cd.cor.PermissionValue };

                // Any match makes the step Refer; one incoming group can appear many times, once
                // per matching outgoing group and permission row.
                foreach (var tgRow in fail)
                {
                    success = SATSuccess.Refer;
                    if (!tgValidated.Contains(tgRow.GroupNumber.ToString()))
                    {
                        tgValidated.Add(tgRow.GroupNumber.ToString());
                    }
                    // Adds a report row only for a new (IncomingCOR, OutgoingCOR) pair, so the two
                    // matches in the example above produce one row.
                    if (CMTables.ReportFollowupData.IncomingCORRestrictionsStep.AsEnumerable().Where(recs => recs.IncomingCOR == tgRow.COR && recs.OutgoingCOR == tgRow.PermissionCOR.ToString()).Select(recs => new { isAdded = true }).FirstOrDefault() == null)
                    {
                        CMTables.ReportFollowupData.IncomingCORRestrictionsStep.AddIncomingCORRestrictionsStepRow(tgRow.COR, tgRow.PermissionCOR.ToString(), tgRow.PermissionValue);
                    }
                }

                // This table holds at most one row: all failing group numbers joined by ", ".
                CMTables.ReportFollowupData.IncomingCORRestrictionsTrunkGroups.Rows.Clear();
                if (success == SATSuccess.Refer)
                {
                    // The list holds only permission failures; groups with an undefined COR are
                    // reported in IncomingCORRestrictionsStep but not here.
                    CMTables.ReportFollowupData.IncomingCORRestrictionsTrunkGroups.AddIncomingCORRestrictionsTrunkGroupsRow(string.Join(", ", tgValidated.ToArray()));
                }
            }
            #endregion

            #region run on existing config

            // Discards the follow-up pass result so the return value reflects only the current
            // configuration.
            success = SATSuccess.Pass;
            if (CMTables.CMTableDataAdapter.CMTrunkGroup == null || CMTables.CMTableDataAdapter.CMTrunkGroup.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check COR-COR restrictions for incoming trunks with outgoing/two-way trunks", "trunk-group is empty.");
                return SATSuccess.NA;

            }
            if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check COR-COR restrictions for incoming trunks with outgoing/two-way trunks", "cor is empty.");
                return SATSuccess.NA;
            }

            ArrayList corValidated1 = new ArrayList();
            ArrayList corNotExist1 = new ArrayList();

            ArrayList tgValidated1 = new ArrayList();

            // Both current report tables are cleared before this pass refills them.
            CMTables.ReportData.IncomingCORRestrictionsStep.Clear();
            CMTables.ReportData.IncomingCORRestrictionsTrunkGroups.Rows.Clear();

            foreach (SATDataset.CMTrunkGroupRow tgRow in CMTables.CMTableDataAdapter.CMTrunkGroup)
            {
                int cor = tgRow.COR;
                if (!corValidated1.Contains(cor))
                {
                    if (!corNotExist1.Contains(cor))
                    {
                        if (CMTables.CMTableDataAdapter.CMCOR.FindByCOR(cor) == null)
                        {
                            corNotExist1.Add(cor);
                        }
                        else
                        {
                            corValidated1.Add(cor);
                        }
                    }
                    // Groups with an undefined COR are appended to records without the five-entry
                    // cap and are not counted in tgValidated1.
                    if (corNotExist1.Contains(cor))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Critical, "Limit Incoming Calls", "Check if FRL is lowest for incoming TIE trunks", "Cor " + tgRow.COR.ToString() + " is not defined.");
                        success = SATSuccess.Refer;
                        // Each group with an undefined COR is listed, so a group number can appear
                        // in records more than once.
                        if (records == null)
                        {
                            records = tgRow.GroupNumber.ToString();
                        }
                        else
                        {
                            records = records + ", " + tgRow.GroupNumber.ToString();
                        }
                        CMTables.ReportData.IncomingCORRestrictionsStep.AddIncomingCORRestrictionsStepRow(tgRow.COR, "null", "null");
                    }
                }
            }
            // Same cross-join as the follow-up pass, over the current trunk-group and
            // calling-permission tables.
            var fail1 =
                from cd in
                    CMTables.CMTableDataAdapter.CMTrunkGroup.Where(tg => tg.Direction.ToLower() == "incoming").SelectMany(tg => CMTables.CMTableDataAdapter.CMTrunkGroup, (tg, otg) => new { tg, otg }).Where(p => p.otg.Direction.ToLower() == "outgoing" || p.otg.Direction.ToLower() == "two-way").SelectMany(p => CMTables.CMTableDataAdapter.CMCORCallingPermissions, (p, cor) => new { p, cor })
                where cd.p.tg.COR == cd.cor.CORNumber && cd.p.otg.COR == cd.cor.PermissionCOR && cd.cor.PermissionValue.ToLower() == "y"
                select new { cd.p.tg.GroupNumber, cd.p.tg.COR, cd.cor.PermissionCOR, cd.cor.PermissionValue };
            foreach (var tgRow in fail1)
            {
                success = SATSuccess.Refer;
                // Only the first five distinct failing groups are added to records; later ones are
                // still collected in tgValidated1 for the count and the trunk-group row.
                if (tgValidated1.Count < 5)
                {
                    if (records == null)
                    {
                        tgValidated1.Add(tgRow.GroupNumber.ToString());
                        records = tgRow.GroupNumber.ToString();
                    }
                    else if (!tgValidated1.Contains(tgRow.GroupNumber.ToString()))
                    {
                        tgValidated1.Add(tgRow.GroupNumber.ToString());
                        records = records + ", " + tgRow.GroupNumber.ToString();
                    }
                }
                else if (!tgValidated1.Contains(tgRow.GroupNumber.ToString()))
                {
                    // Past five entries, new groups are recorded for the full list without
                    // extending the summary.
                    tgValidated1.Add(tgRow.GroupNumber.ToString());
                }
                if (CMTables.ReportData.IncomingCORRestrictionsStep.AsEnumerable().Where(recs => recs.IncomingCOR == tgRow.COR && recs.OutgoingCOR == tgRow.PermissionCOR.ToString()).Select(recs => new { isAdded = true }).FirstOrDefault() == null)
                {
                    CMTables.ReportData.IncomingCORRestrictionsStep.AddIncomingCORRestrictionsStepRow(tgRow.COR, tgRow.PermissionCOR.ToString(), tgRow.PermissionValue);
                }
            }
            // On Refer, the joined list of every distinct permission-failure group is stored even
            // though records is capped.
            if (success == SATSuccess.Refer)
            {
                CMTables.ReportData.IncomingCORRestrictionsTrunkGroups.AddIncomingCORRestrictionsTrunkGroupsRow(string.Join(", ", tgValidated1.ToArray()));
                // Example: seven failing groups 1 to 7 give "1, 2, 3, 4, 5...( 7 records)"; the
                // count covers only permission failures.
                if (tgValidated1.Count >= 5)
                {
                    records = records + "...( " + tgValidated1.Count + " records)";
                }
                stepFailedRecords = STR_TRUNK_GROUP + ": " + records;
            }
            #endregion

            #region FollowupAudit
            // Both report tables are compared only when the follow-up step table has rows.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.IncomingCORRestrictionsStep.Rows.Count > 0)
            {
                CMTables.ReportFollowupData.IncomingCORRestrictionsStepChangesMade.Rows.Clear();
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.IncomingCORRestrictionsStep, CMTables.ReportData.IncomingCORRestrictionsStep, CMTables.ReportFollowupData.IncomingCORRestrictionsStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Incoming Calls", "Check COR-COR restrictions for incoming trunks with outgoing/two-way trunks", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.IncomingCORRestrictionsStep.TableName));
                }

                // The trunk-group list is compared separately, so a change in failing groups shows
                // up even when the COR pairs are unchanged.
                CMTables.ReportFollowupData.IncomingCORRestrictionsTrunkGroupsChangesMade.Clear();
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.IncomingCORRestrictionsTrunkGroups, CMTables.ReportData.IncomingCORRestrictionsTrunkGroups, CMTables.ReportFollowupData.IncomingCORRestrictionsTrunkGroupsChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Incoming Calls", "Check COR-COR restrictions for incoming trunks with outgoing/two-way trunks", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.IncomingCORRestrictionsTrunkGroups.TableName));
                }
            }
            #endregion

            // Only the current-config result is returned; follow-up differences are available only
            // through the ChangesMade tables.
            return success;
        }
        #endregion
    }
}
