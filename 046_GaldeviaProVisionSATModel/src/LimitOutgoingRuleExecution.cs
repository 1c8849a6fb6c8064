/*
 * Runs the six "Limit Outgoing Calls" audit checks against a PBX configuration held in the shared
 * static CMTables data sets. Each check selects offending rows with LINQ, writes them to a report
 * table and returns Pass, Fail or NA. When RuleExecution.Instance.ExecuteFollowupAudit is set, a
 * check first runs the same query over the follow-up snapshot (CMFollowupDataAdapter into
 * ReportFollowupData). It then runs over the current data (CMTableDataAdapter into ReportData),
 * and finally compares the two report tables into a ChangesMade table. Only the current-data pass
 * decides the returned status. Most checks also build a short summary naming up to five failing
 * records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.SAT.Data;

namespace Galdevia.ProVision.SAT.Model
{
    /// <summary>
    /// Stateless dispatcher and check bodies; all input and output lives in CMTables and
    /// RuleExecution.Instance, so calls on different threads would share those tables.
    /// </summary>
    public static class LimitOutgoingRuleExecution
    {
        /// <summary>
        /// Matches the six case labels handled by RunStepForLimitOutgoing.
        /// </summary>
        public const int STEP_COUNT = 6;
        /// <summary>
        /// These labels prefix the summary text returned through stepFailedRecords, for example
        /// "Trunk Groups: 12, 14".
        /// </summary>
        private const string STR_TG = "Trunk Groups";
        private const string STR_AUTH_CODE = "Authorization Codes";
        private const string STR_DIALED_STRINGS = "ARS Dialed Strings";
        /// <summary>
        /// Used as a lower bound: a configured authorization code length below 13 fails the check,
        /// so 7 fails while 13 passes.
        /// </summary>
        private const int AUTH_CODE_MAX_LEN = 13;

        /// <summary>
        /// Maps a step title to its check; stepFailedRecords receives the check's summary text,
        /// which the caller can show next to the status.
        /// </summary>
        public static SATSuccess RunStepForLimitOutgoing(string step, out string stepFailedRecords)
        {
            var stepStatus = SATSuccess.Pass;
            string recordConcatenated = null;

            // Titles must match exactly, including case and punctuation; an unknown title runs no
            // check and returns Pass with stepFailedRecords left null.
            switch (step)
            {
                case "Check for Tie trunk COR FRL settings":
                    stepStatus = RunHigherFRLStep(out recordConcatenated);
                    break;

                case "Check Dial Access settings for Tie trunks":
                    stepStatus = RunDialAccessEnabledStep(out recordConcatenated);
                    break;

                case "Check Authorization Code Length and COR settings":
                    stepStatus = RunAuthCodeLengthStep(out recordConcatenated);
                    break;

                case "Check CDR Account Code settings":
                    stepStatus = RunCDRAccountCodeLengthStep(out recordConcatenated);
                    break;

                case "Check if appropriate FRLs are assigned for public network trunks (CO, ISDN, DIOD)":
                    stepStatus = RunPublicTrunksFRLsStep(out recordConcatenated);
                    break;

                case "Check Prefix Mark settings for Long Distance calls for ARS entries":
                    stepStatus = RunARSAnalysisStep(out recordConcatenated);
                    break;
            }
            // Copied after the switch because an out argument cannot be assigned from inside the
            // cases directly.
            stepFailedRecords = recordConcatenated;
            return stepStatus;
        }

        /// <summary>
        /// Flags tie trunk groups that are not incoming-only and whose COR carries an FRL above 4,
        /// that is, tie trunks that can carry outgoing calls with a high facility restriction
        /// level.
        /// </summary>
        private static SATSuccess RunHigherFRLStep(out string stepFailedRecords)
        {
            var stepStatus = SATSuccess.Pass;
            string recordConcatenated = string.Empty;
            stepFailedRecords = string.Empty;
            // Follow-up pass: the same query over the snapshot data, written only to
            // ReportFollowupData so it can be compared with the current result at the end.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Returning NA here also skips the current-data pass, so an empty snapshot table
                // makes the whole step NA even when the current data is populated.
                if (CMTables.CMFollowupDataAdapter.CMTrunkGroup == null || CMTables.CMFollowupDataAdapter.CMTrunkGroup.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check for Tie trunk COR FRL settings", "Initial Config: trunk-group is empty.");
                    return SATSuccess.NA;

                }
                if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check for Tie trunk COR FRL settings", "Initial Config: cor is empty.");
                    return SATSuccess.NA;
                }

                // Cleared before filling so rows from an earlier run of this step do not mix into
                // the comparison.
                CMTables.ReportFollowupData.OutgoingHigherFRLStep.Clear();

                // Both COR keys are converted to strings before joining, so the match is textual;
                // a trunk group whose COR has no row in the cor table is dropped by the inner
                // join.
                var followupRecords = from tg in CMTables.CMFollowupDataAdapter.CMTrunkGroup.AsEnumerable()
                                      join cor in CMTables.CMFollowupDataAdapter.CMCOR.AsEnumerable()
                                      on tg.COR.ToString() equals cor.COR.ToString()
                                      where (tg.GroupType.ToLower() == "tie" && tg.Direction.ToLower() != "incoming" && cor.FRL > 4)
                                      select new { tg.GroupNumber, tg.GroupName, tg.GroupType, tg.Direction, tg.COR, cor.FRL };

                // A query expression never yields null, so only the Count() test matters; Count()
                // enumerates the query once and the foreach enumerates it again.
                if (followupRecords != null && followupRecords.Count() > 0)
                {
                    foreach (var tgsToModify in followupRecords)
                    {
                        CMTables.ReportFollowupData.OutgoingHigherFRLStep.AddOutgoingHigherFRLStepRow(tgsToModify.GroupNumber, tgsToModify.GroupType, tgsToModify.Direction, tgsToModify.COR, tgsToModify.FRL.ToString());
                    }
                }
            }



            // Any status set during the snapshot pass is discarded here.
            stepStatus = SATSuccess.Pass;

            // Current-data pass: missing or empty trunk-group or cor data gives NA with an
            // Information log entry and no report rows.
            if (CMTables.CMTableDataAdapter.CMTrunkGroup == null || CMTables.CMTableDataAdapter.CMTrunkGroup.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check for Tie trunk COR FRL settings", "trunk-group is empty.");
                return SATSuccess.NA;

            }
            if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check for Tie trunk COR FRL settings", "cor is empty.");
                return SATSuccess.NA;
            }

            // The report table is rebuilt on every run, so it always reflects only this execution.
            CMTables.ReportData.OutgoingHigherFRLStep.Clear();

            // Same filter as the snapshot query, which keeps the two report tables row-compatible
            // for CompareSATFollowupReportDataTables.
            var records = from tg in CMTables.CMTableDataAdapter.CMTrunkGroup.AsEnumerable()
                          join cor in CMTables.CMTableDataAdapter.CMCOR.AsEnumerable()
                          on tg.COR.ToString() equals cor.COR.ToString()
                          where (tg.GroupType.ToLower() == "tie" && tg.Direction.ToLower() != "incoming" && cor.FRL > 4)
                          select new { tg.GroupNumber, tg.GroupName, tg.GroupType, tg.Direction, tg.COR, cor.FRL };

            // nRecordCount counts every failing row, while only the first five group numbers go
            // into the summary string; every row still goes into the report table.
            int nRecordCount = 0;
            if (records != null && records.Count() > 0)
            {
                foreach (var tgsToModify in records)
                {
                    if (nRecordCount < 5)
                    {
                        if (string.IsNullOrEmpty(recordConcatenated))
                        {
                            recordConcatenated = tgsToModify.GroupNumber.ToString();
                        }
                        else
                        {
                            recordConcatenated = recordConcatenated + ", " + tgsToModify.GroupNumber.ToString();
                        }
                    }
                    ++nRecordCount;
                    CMTables.ReportData.OutgoingHigherFRLStep.AddOutgoingHigherFRLStepRow(tgsToModify.GroupNumber, tgsToModify.GroupType, tgsToModify.Direction, tgsToModify.COR, tgsToModify.FRL.ToString());
                    
                }
                // Any matching row fails the step.
                stepStatus = SATSuccess.Fail;
            }

            // Seven failing groups 1 to 7 give "1, 2, 3, 4, 5...( 7 records)"; exactly five also
            // get the suffix, as "...( 5 records)".
            if (nRecordCount >= 5)
            {
                recordConcatenated = recordConcatenated + "...( " + nRecordCount.ToString() + " records)";
            }

            // recordConcatenated starts as an empty string, so this branch runs even with zero
            // matches and stepFailedRecords becomes "Trunk Groups: " with nothing after it.
            if (recordConcatenated != null)
            {
                stepFailedRecords = STR_TG + ": " + recordConcatenated;

            }

            //// followup audit start
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.OutgoingHigherFRLStep.Count > 0)
            {


                // Runs only when the snapshot produced rows; otherwise the ChangesMade table keeps
                // whatever it held before. The comparison needs both report tables filled, so it
                // must stay after the current-data pass.
                CMTables.ReportFollowupData.OutgoingHigherFRLStepChangesMade.Clear();

                // A false return is only logged as an Error; the step status is not changed by a
                // failed comparison.
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.OutgoingHigherFRLStep, CMTables.ReportData.OutgoingHigherFRLStep, CMTables.ReportFollowupData.OutgoingHigherFRLStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Outgoing Calls", "Check for Tie trunk COR FRL settings", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.OutgoingHigherFRLStep.TableName));
                }
            }
            //// follow-up audit end


            return stepStatus;
        }

        /// <summary>
        /// Flags outgoing-capable tie trunk groups that have dial access enabled ("y", any case)
        /// and lists the stations sharing the trunk's COR.
        /// </summary>
        private static SATSuccess RunDialAccessEnabledStep(out string stepFailedRecords)
        {
            var stepStatus = SATSuccess.Pass;
            string recordConcatenated = string.Empty;
            stepFailedRecords = string.Empty;
            if(RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // NA from the snapshot checks returns before the current-data pass runs.
                if (CMTables.CMFollowupDataAdapter.CMTrunkGroup == null || CMTables.CMFollowupDataAdapter.CMTrunkGroup.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Dial Access settings for Tie trunks", "Initial Config: trunk-group is empty.");
                    return SATSuccess.NA;

                }
                if (CMTables.CMFollowupDataAdapter.CMStation == null || CMTables.CMFollowupDataAdapter.CMStation.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Dial Access settings for Tie trunks", "Initial Config: station is empty.");
                    return SATSuccess.NA;
                }

                CMTables.ReportFollowupData.DialAccessEnabledStep.Clear();

                // The join emits one row per station with the same COR, so a trunk group shared by
                // three stations produces three rows; a group with no matching station produces
                // none and is not reported.
                var followupRecords = from tg in CMTables.CMFollowupDataAdapter.CMTrunkGroup.AsEnumerable()
                              join station in CMTables.CMFollowupDataAdapter.CMStation.AsEnumerable()
                              on tg.COR.ToString() equals station.COR
                              where (tg.GroupType.ToLower() == "tie" && tg.Direction.ToLower() != "incoming" && tg.DialAccess.ToLower() == "y")
                              select new { tg.GroupNumber, tg.GroupName, tg.COR, station.Extension };

                if (followupRecords != null && followupRecords.Count() > 0)
                {
                    foreach (var tgsToModify in followupRecords)
                    {
                        CMTables.ReportFollowupData.DialAccessEnabledStep.AddDialAccessEnabledStepRow(tgsToModify.GroupNumber, tgsToModify.GroupName, tgsToModify.COR, tgsToModify.Extension);
                    }
                }
            }

            // The returned status depends only on the current-data pass that follows.
            stepStatus = SATSuccess.Pass;

            if (CMTables.CMTableDataAdapter.CMTrunkGroup == null || CMTables.CMTableDataAdapter.CMTrunkGroup.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Dial Access settings for Tie trunks", "trunk-group is empty.");
                return SATSuccess.NA;

            }
            if (CMTables.CMTableDataAdapter.CMStation == null || CMTables.CMTableDataAdapter.CMStation.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Dial Access settings for Tie trunks", "station is empty.");
                return SATSuccess.NA;
            }

            CMTables.ReportData.DialAccessEnabledStep.Clear();

            // station.COR is compared against the trunk COR rendered as text, so both sides must
            // agree as strings.
            var records = from tg in CMTables.CMTableDataAdapter.CMTrunkGroup.AsEnumerable()
                          join station in CMTables.CMTableDataAdapter.CMStation.AsEnumerable()
                          on tg.COR.ToString() equals station.COR
                          where (tg.GroupType.ToLower() == "tie" && tg.Direction.ToLower() != "incoming" && tg.DialAccess.ToLower() == "y")
                          select new { tg.GroupNumber, tg.GroupName, tg.COR, station.Extension };

            // Counting is per joined row, so the same group number can repeat in the summary and
            // in the total; for example, group 5 with two stations reads "5, 5".
            int nRecordCount = 0;
            if (records != null && records.Count() > 0)
            {
                foreach (var tgsToModify in records)
                {
                    if (nRecordCount < 5)
                    {
                        if (string.IsNullOrEmpty(recordConcatenated))
                        {
                            recordConcatenated = tgsToModify.GroupNumber.ToString();
                        }
                        else
                        {
                            recordConcatenated = recordConcatenated + ", " + tgsToModify.GroupNumber.ToString();
                        }
                    }
                    ++nRecordCount;
                    CMTables.ReportData.DialAccessEnabledStep.AddDialAccessEnabledStepRow(tgsToModify.GroupNumber, tgsToModify.GroupName, tgsToModify.COR, tgsToModify.Extension);

                }

                // Twelve joined rows give the first five group numbers followed by "...( 12
                // records)".
                if (nRecordCount >= 5)
                {
                    recordConcatenated = recordConcatenated + "...( " + nRecordCount.ToString() + " records)";
                }

                // Unlike RunHigherFRLStep, the label is set only when rows were found, so a
                // passing step leaves stepFailedRecords as an empty string.
                stepFailedRecords = STR_TG + ": " + recordConcatenated;
                stepStatus = SATSuccess.Fail;
            }
            //// followup audit start
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.DialAccessEnabledStep.Count > 0)
            {
                // Same comparison pattern as the other checks: snapshot rows, current rows, and
                // the ChangesMade table that receives differences.
                CMTables.ReportFollowupData.DialAccessEnabledStepChangesMade.Clear();

                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.DialAccessEnabledStep, CMTables.ReportData.DialAccessEnabledStep, CMTables.ReportFollowupData.DialAccessEnabledStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Outgoing Calls", "Check Dial Access settings for Tie trunks", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.DialAccessEnabledStep.TableName));
                }
            }
            //// follow-up audit end

            return stepStatus;
        }

        /// <summary>
        /// Two independent checks share one step: the system-wide authorization code length must be
        /// at least 13, and no authorization code may use a COR with FRL above 2.
        /// </summary>
        private static SATSuccess RunAuthCodeLengthStep(out string stepFailedRecords)
        {
            var stepStatus = SATSuccess.Pass;
            string recordConcatenated = string.Empty;
            stepFailedRecords = string.Empty;
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Any of the three snapshot tables being missing or empty makes the whole step NA
                // before current data is examined.
                if (CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures == null || CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Authorization Code Length and COR settings", "Initial Config: system-parameters features is empty.");
                    return SATSuccess.NA;

                }
                if (CMTables.CMFollowupDataAdapter.CMAuthorizationCode == null || CMTables.CMFollowupDataAdapter.CMAuthorizationCode.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Authorization Code Length and COR settings", "Initial Config: authorization-code is empty.");
                    return SATSuccess.NA;

                }
                if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Authorization Code Length and COR settings", "Initial Config: cor is empty.");
                    return SATSuccess.NA;
                }

                // Both snapshot report tables are cleared together because this step writes to
                // both.
                CMTables.ReportFollowupData.AuthCodeLengthStep.Clear();
                CMTables.ReportFollowupData.AuthCodeLengthStepCOR.Clear();

                // Only the first features row is read; int.Parse throws a FormatException if the
                // stored length is not numeric, and that exception leaves this method.
                var authcodeLength = int.Parse(CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures.First().AuthorizationCodeLength);
                if (authcodeLength < AUTH_CODE_MAX_LEN)
                {
                    stepStatus = SATSuccess.Fail;
                    CMTables.ReportFollowupData.AuthCodeLengthStep.AddAuthCodeLengthStepRow(authcodeLength.ToString());
                }

                // authcode.COR is matched against the cor key rendered as text; codes whose COR is
                // not in the cor table are dropped by the inner join.
                var authCodes = from authcode in CMTables.CMFollowupDataAdapter.CMAuthorizationCode.AsEnumerable()
                                join cor in CMTables.CMFollowupDataAdapter.CMCOR.AsEnumerable() on authcode.COR equals cor.COR.ToString()
                                where (cor.FRL > 2)
                                select new { authcode.AuthCode, authcode.COR, cor.FRL };

                if (authCodes != null && authCodes.Count() > 0)
                {
                    foreach (var authCodesToModify in authCodes)
                    {
                        CMTables.ReportFollowupData.AuthCodeLengthStepCOR.AddAuthCodeLengthStepCORRow(authCodesToModify.AuthCode, authCodesToModify.COR, authCodesToModify.FRL.ToString());
                    }

                    stepStatus = SATSuccess.Fail;
                }



            }



            // The Fail values set at the length and COR checks above are discarded here.
            stepStatus = SATSuccess.Pass;

            if (CMTables.CMTableDataAdapter.CMSystemParametersFeatures == null || CMTables.CMTableDataAdapter.CMSystemParametersFeatures.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Authorization Code Length and COR settings", "system-parameters features is empty.");
                return SATSuccess.NA;

            }
            if (CMTables.CMTableDataAdapter.CMAuthorizationCode == null || CMTables.CMTableDataAdapter.CMAuthorizationCode.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Authorization Code Length and COR settings", "authorization-code is empty.");
                return SATSuccess.NA;

            }
            if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Authorization Code Length and COR settings", "cor is empty.");
                return SATSuccess.NA;
            }

            // Both current report tables are rebuilt each run so the later comparisons see only
            // this execution's rows.
            CMTables.ReportData.AuthCodeLengthStep.Clear();
            CMTables.ReportData.AuthCodeLengthStepCOR.Clear();

            // Same first-row parse as the snapshot pass; a length of 8 gives one
            // AuthCodeLengthStep row holding "8" and a Fail status.
            var length = int.Parse(CMTables.CMTableDataAdapter.CMSystemParametersFeatures.First().AuthorizationCodeLength);

            if (length < AUTH_CODE_MAX_LEN)
            {
                stepStatus = SATSuccess.Fail;
                CMTables.ReportData.AuthCodeLengthStep.AddAuthCodeLengthStepRow(length.ToString());
            }


            // Authorization codes whose COR has FRL 3 or higher are listed; FRL 2 or lower passes.
            var lines = from authcode in CMTables.CMTableDataAdapter.CMAuthorizationCode.AsEnumerable()
                        join cor in CMTables.CMTableDataAdapter.CMCOR.AsEnumerable() on authcode.COR equals cor.COR.ToString()
                        where (cor.FRL > 2)
                        select new { authcode.AuthCode, authcode.COR, cor.FRL };

            // The summary lists authorization code values, not the length finding, so a step
            // failing only on length reports "Authorization Codes: " with nothing after it.
            int nRecordCount = 0;
            if (lines != null && lines.Count() > 0)
            {
                foreach (var tgsToModify in lines)
                {
                    if (nRecordCount < 5)
                    {
                        if (string.IsNullOrEmpty(recordConcatenated))
                        {
                            recordConcatenated = tgsToModify.AuthCode;
                        }
                        else
                        {
                            recordConcatenated = recordConcatenated + ", " + tgsToModify.AuthCode;
                        }
                    }
                    ++nRecordCount;
                    CMTables.ReportData.AuthCodeLengthStepCOR.AddAuthCodeLengthStepCORRow(tgsToModify.AuthCode, tgsToModify.COR, tgsToModify.FRL.ToString());
                }
                // Either sub-check alone is enough to fail; stepStatus is never set back to Pass
                // after the length check.
                stepStatus = SATSuccess.Fail;
            }

            if (nRecordCount >= 5)
            {
                // Six offending codes give the first five codes followed by "...( 6 records)".
                recordConcatenated = recordConcatenated + "...( " + nRecordCount.ToString() + " records)";
            }

            // recordConcatenated is never null here, so the label is always written, including
            // when both sub-checks pass.
            if (recordConcatenated != null)
            {
                stepFailedRecords = STR_AUTH_CODE + ": " + recordConcatenated;

            }


            //// followup audit start
            if(RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.AuthCodeLengthStep.Count > 0)
            {
                

                // The length table is compared on its own and only when the snapshot had a length
                // finding.
                CMTables.ReportFollowupData.AuthCodeLengthStepChangesMade.Clear();

                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.AuthCodeLengthStep, CMTables.ReportData.AuthCodeLengthStep, CMTables.ReportFollowupData.AuthCodeLengthStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Outgoing Calls", "Check Authorization Code Length and COR settings", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.AuthCodeLengthStep.TableName));
                }
            }

            // The COR table has its own comparison with its own guard, so one comparison can run
            // while the other is skipped.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.AuthCodeLengthStepCOR.Count > 0)
            {
                

                CMTables.ReportFollowupData.AuthCodeLengthStepCORChangesMade.Clear();

                // Both comparisons log separately and neither alters stepStatus.
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.AuthCodeLengthStepCOR, CMTables.ReportData.AuthCodeLengthStepCOR, CMTables.ReportFollowupData.AuthCodeLengthStepCORChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Outgoing Calls", "Check Authorization Code Length and COR settings", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.AuthCodeLengthStepCOR.TableName));
                }
            }

            //// follow-up audit end

            return stepStatus;
        }

        /// <summary>
        /// Flags CDR settings where the account code length is under 5 or forced entry of account
        /// codes is "n" (any case); no summary text is built, so stepFailedRecords stays empty.
        /// </summary>
        private static SATSuccess RunCDRAccountCodeLengthStep(out string stepFailedRecords)
        {
            var stepStatus = SATSuccess.Pass;
            stepFailedRecords = string.Empty;
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Only one table is needed; an empty snapshot table returns NA before the current
                // data is checked.
                if (CMTables.CMFollowupDataAdapter.CMSystemParametersCDR == null || CMTables.CMFollowupDataAdapter.CMSystemParametersCDR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check CDR Account Code settings", "Initial Config: system-parameters-cdr is empty.");
                    return SATSuccess.NA;
                }

                CMTables.ReportFollowupData.CDRAccountCodeLengthStep.Clear();

                // Each system-parameters-cdr row is tested on its own; a length of 4 with forced
                // entry "y" fails on the length alone.
                var followupRecords = from sysParamCdr in CMTables.CMFollowupDataAdapter.CMSystemParametersCDR.AsEnumerable()
                                      where (sysParamCdr.CDRAccountCodeLength < 5 || sysParamCdr.ForceEntryOfAccountCode.ToLower() == "n")
                                      select new { sysParamCdr.CDRAccountCodeLength, sysParamCdr.ForceEntryOfAccountCode };
                if (followupRecords != null && followupRecords.Count() > 0)
                {
                    foreach (var cdrAccountCode in followupRecords)
                    {
                        CMTables.ReportFollowupData.CDRAccountCodeLengthStep.AddCDRAccountCodeLengthStepRow(cdrAccountCode.CDRAccountCodeLength, cdrAccountCode.ForceEntryOfAccountCode);
                    }
                    stepStatus = SATSuccess.Fail;
                }

            }


            // As in the other checks, the status is reset after the snapshot pass, so only the
            // current config decides the returned status.
            stepStatus = SATSuccess.Pass;

            // Current-data pass: a missing or empty table gives NA with an Information log entry.
            if (CMTables.CMTableDataAdapter.CMSystemParametersCDR == null || CMTables.CMTableDataAdapter.CMSystemParametersCDR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check CDR Account Code settings", "system-parameters-cdr is empty.");
                return SATSuccess.NA;
            }

            CMTables.ReportData.CDRAccountCodeLengthStep.Clear();

            // Same predicate as the snapshot query, so the report rows line up for comparison.
            var records = from sysParamCdr in CMTables.CMTableDataAdapter.CMSystemParametersCDR.AsEnumerable()
                          where (sysParamCdr.CDRAccountCodeLength < 5 || sysParamCdr.ForceEntryOfAccountCode.ToLower() == "n")
                          select new { sysParamCdr.CDRAccountCodeLength, sysParamCdr.ForceEntryOfAccountCode };

            if (records != null && records.Count() > 0)
            {
                foreach (var cdrAccountCode in records)
                {
                    CMTables.ReportData.CDRAccountCodeLengthStep.AddCDRAccountCodeLengthStepRow(cdrAccountCode.CDRAccountCodeLength, cdrAccountCode.ForceEntryOfAccountCode);
                }
                // Any matching row fails the step; with no rows the status stays Pass.
                stepStatus = SATSuccess.Fail;
            }
            //// followup audit start
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.CDRAccountCodeLengthStep.Count > 0)
            {
                // The comparison runs only when the snapshot had findings; otherwise ChangesMade
                // is not cleared.
                CMTables.ReportFollowupData.CDRAccountCodeLengthStepChangesMade.Clear();

                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.CDRAccountCodeLengthStep, CMTables.ReportData.CDRAccountCodeLengthStep, CMTables.ReportFollowupData.CDRAccountCodeLengthStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Outgoing Calls", "Check CDR Account Code settings", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.CDRAccountCodeLengthStep.TableName));
                }
            }
            //// follow-up audit end

            return stepStatus;
        }

        /// <summary>
        /// Flags public-network trunk groups (types co, isdn or diod, compared in lower case) whose
        /// COR has FRL 5 or higher.
        /// </summary>
        private static SATSuccess RunPublicTrunksFRLsStep(out string stepFailedRecords)
        {
            var stepStatus = SATSuccess.Pass;
            string recordConcatenated = string.Empty;
            stepFailedRecords = string.Empty;
            // Entries are lower case because the group type is lower-cased before Contains; "ISDN"
            // and "isdn" both match.
            var GroupList = new List<string>() { "co", "isdn", "diod" };

            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // An empty snapshot trunk-group or cor table returns NA before the current data is
                // checked.
                if (CMTables.CMFollowupDataAdapter.CMTrunkGroup == null || CMTables.CMFollowupDataAdapter.CMTrunkGroup.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check if appropriate FRLs are assigned for public network trunks (CO, ISDN, DIOD)", "Initial Config: trunk-group table is empty.");
                    return SATSuccess.NA;

                }
                if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check if appropriate FRLs are assigned for public network trunks (CO, ISDN, DIOD)", "Initial Config: cor table is empty.");
                    return SATSuccess.NA;
                }

                CMTables.ReportFollowupData.PublicTrunksFRLsStep.Clear();

                // Unlike the tie-trunk checks, the COR keys are joined directly without ToString,
                // so they are matched by their own type's equality.
                var followupRecords = from tg in CMTables.CMFollowupDataAdapter.CMTrunkGroup.AsEnumerable()
                                      join cor in CMTables.CMFollowupDataAdapter.CMCOR.AsEnumerable()
                                      on tg.COR equals cor.COR
                                      where (GroupList.Contains(tg.GroupType.ToLower().ToString()) && cor.FRL >= 5)
                                      select new { tg.GroupNumber, tg.GroupType, tg.COR, cor.FRL };

                if (followupRecords != null && followupRecords.Count() > 0)
                {
                    foreach (var tgsToModify in followupRecords)
                    {
                        CMTables.ReportFollowupData.PublicTrunksFRLsStep.AddPublicTrunksFRLsStepRow(tgsToModify.GroupNumber, tgsToModify.GroupType, tgsToModify.COR, tgsToModify.FRL.ToString());
                    }

                    stepStatus = SATSuccess.Fail;
                }
            }

            // The returned status is decided by the current-data pass that follows.
            stepStatus = SATSuccess.Pass;

            if (CMTables.CMTableDataAdapter.CMTrunkGroup == null || CMTables.CMTableDataAdapter.CMTrunkGroup.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check if appropriate FRLs are assigned for public network trunks (CO, ISDN, DIOD)", "trunk-group table is empty.");
                return SATSuccess.NA;

            }
            if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check if appropriate FRLs are assigned for public network trunks (CO, ISDN, DIOD)", "cor table is empty.");
                return SATSuccess.NA;
            }

            CMTables.ReportData.PublicTrunksFRLsStep.Clear();

            // cor.FRL >= 5 selects the same values as the tie check's FRL > 4 when FRL is an
            // integer.
            var records = from tg in CMTables.CMTableDataAdapter.CMTrunkGroup.AsEnumerable()
                          join cor in CMTables.CMTableDataAdapter.CMCOR.AsEnumerable()
                          on tg.COR equals cor.COR
                          where (GroupList.Contains(tg.GroupType.ToLower().ToString()) && cor.FRL >= 5)
                          select new { tg.GroupNumber, tg.GroupType, tg.COR, cor.FRL };

            // Every matching row is stored, but only the first five group numbers are named in the
            // summary.
            int nRecordCount = 0;
            if (records != null && records.Count() > 0)
            {
                foreach (var tgsToModify in records)
                {
                    if (nRecordCount < 5)
                    {
                        if (string.IsNullOrEmpty(recordConcatenated))
                        {
                            recordConcatenated = tgsToModify.GroupNumber.ToString();
                        }
                        else
                        {
                            recordConcatenated = recordConcatenated + ", " + tgsToModify.GroupNumber.ToString();
                        }
                    }
                    ++nRecordCount;
                    CMTables.ReportData.PublicTrunksFRLsStep.AddPublicTrunksFRLsStepRow(tgsToModify.GroupNumber, tgsToModify.GroupType, tgsToModify.COR, tgsToModify.FRL.ToString());

                }

                // Five or more rows add the total count; eight rows give the first five group
                // numbers followed by "...( 8 records)".
                if (nRecordCount >= 5)
                {
                    recordConcatenated = recordConcatenated + "...( " + nRecordCount.ToString() + " records)";
                }

                // The label is set only when rows exist, so a passing step returns an empty
                // stepFailedRecords.
                stepFailedRecords = STR_TG + ": " + recordConcatenated;
                stepStatus = SATSuccess.Fail;
            }
            //// followup audit start
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.PublicTrunksFRLsStep.Count > 0)
            {
                // Compares snapshot and current rows only when the snapshot found something; a
                // failed comparison is only logged.
                CMTables.ReportFollowupData.PublicTrunksFRLsStepChangesMade.Clear();

                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.PublicTrunksFRLsStep, CMTables.ReportData.PublicTrunksFRLsStep, CMTables.ReportFollowupData.PublicTrunksFRLsStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Outgoing Calls", "Check if appropriate FRLs are assigned for public network trunks (CO, ISDN, DIOD)", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.PublicTrunksFRLsStep.TableName));
                }
            }
            //// follow-up audit end

            return stepStatus;
        }

        /// <summary>
        /// Flags ARS dialed strings of call type fnpa or hnpa that route somewhere other than
        /// "Deny" and whose resolved route patterns include one with an empty prefix mark.
        /// </summary>
        private static SATSuccess RunARSAnalysisStep(out string stepFailedRecords)
        {
            var stepStatus = SATSuccess.Pass;
            string recordConcatenated = string.Empty;
            stepFailedRecords = string.Empty;

            // Matched against the lower-cased call type, so "FNPA" and "fnpa" are both checked.
            var arsCallTypeList = new List<string>() { "fnpa", "hnpa" };

            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Both ARS analysis and route-pattern data are needed in the snapshot; if either
                // is missing or empty, the step returns NA at once.
                if (CMTables.CMFollowupDataAdapter.CMArsAnalysis == null || CMTables.CMFollowupDataAdapter.CMArsAnalysis.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Prefix Mark settings for Long Distance calls for ARS entries", "Initial Config: ars-analysis table is empty.");
                    return SATSuccess.NA;

                }
                if (CMTables.CMFollowupDataAdapter.CMRoutePattern == null || CMTables.CMFollowupDataAdapter.CMRoutePattern.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Prefix Mark settings for Long Distance calls for ARS entries", "Initial Config: route-pattern table is empty.");
                    return SATSuccess.NA;
                }

                CMTables.ReportFollowupData.ARSAnalysisStep.Clear();

                // The "Deny" test ignores case using the current culture; denied entries have no
                // route pattern to inspect.
                var arsRecords = from ars in CMTables.CMFollowupDataAdapter.CMArsAnalysis.AsEnumerable()
                                 where (arsCallTypeList.Contains(ars.CallType.ToLower()) && !ars.RoutePattern.Equals("Deny", StringComparison.CurrentCultureIgnoreCase))
                                 select new { ars.DialedString, ars.Min, ars.Max, ars.CallType, ars.RoutePattern };

                // Distinct compares the anonymous values field by field, so exact duplicates of
                // all five fields are checked once.
                arsRecords = arsRecords.Distinct();
                if (arsRecords != null && arsRecords.Count() > 0)
                {
                    foreach (var arsToModify in arsRecords)
                    {
                        SATSuccess satRpStatus = SATSuccess.Pass;
                        // The snapshot pass resolves routes through
                        // InitialConfigGetRoutePatternList, while the current pass uses
                        // GetRoutePatternList; the status returned in satRpStatus is not read.
                        ArrayList alRPList = RuleExecution.InitialConfigGetRoutePatternList(arsToModify.DialedString, arsToModify.Min, arsToModify.Max, arsToModify.RoutePattern, true, "Check Prefix Mark settings for Long Distance calls for ARS entries", "Limit Outgoing Calls", out satRpStatus);
                        foreach (string routePattern in alRPList)
                        {
                            // The projected object is only a non-null marker: FirstOrDefault
                            // returns null when no route row has this number and an empty or null
                            // PfxMrk.
                            var route = (from crp in CMTables.CMFollowupDataAdapter.CMRoutePattern.AsEnumerable()
                                         where (crp.Route.ToString() == routePattern && string.IsNullOrEmpty(crp.PfxMrk))
                                         select new { IsRecordFound = false }).FirstOrDefault();

                            // One snapshot report row per dialed string and offending route
                            // pattern, so a dialed string with two such patterns appears twice.
                            if (route != null)
                            {
                                CMTables.ReportFollowupData.ARSAnalysisStep.AddARSAnalysisStepRow(arsToModify.DialedString, arsToModify.CallType, routePattern);
                                stepStatus = SATSuccess.Fail;
                            }

                        }

                    }
                }
            }


            // The returned status depends only on the current-data pass.
            stepStatus = SATSuccess.Pass;

            // alRecordsEntered holds the dialed strings counted for the summary; it is created
            // before the NA checks and simply discarded when they return.
            var alRecordsEntered = new ArrayList();
            if (CMTables.CMTableDataAdapter.CMArsAnalysis == null || CMTables.CMTableDataAdapter.CMArsAnalysis.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Prefix Mark settings for Long Distance calls for ARS entries", "ars-analysis table is empty.");
                return SATSuccess.NA;

            }
            if (CMTables.CMTableDataAdapter.CMRoutePattern == null || CMTables.CMTableDataAdapter.CMRoutePattern.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Information, "Limit Outgoing Calls", "Check Prefix Mark settings for Long Distance calls for ARS entries", "route-pattern table is empty.");
                return SATSuccess.NA;
            }

            CMTables.ReportData.ARSAnalysisStep.Clear();

            // Same selection as the snapshot query so both report tables describe the same kind of
            // rows.
            var records = from ars in CMTables.CMTableDataAdapter.CMArsAnalysis.AsEnumerable()
                          where (arsCallTypeList.Contains(ars.CallType.ToLower()) && !ars.RoutePattern.Equals("Deny", StringComparison.CurrentCultureIgnoreCase))
                          select new { ars.DialedString, ars.Min, ars.Max, ars.CallType, ars.RoutePattern };

            records = records.Distinct();
            if (records != null && records.Count() > 0)
            {
                foreach (var arsToModify in records)
                {
                    SATSuccess satRpStatus = SATSuccess.Pass;
                    // Each route pattern number returned here is checked against the current
                    // route-pattern table below.
                    ArrayList alRPList = RuleExecution.GetRoutePatternList(arsToModify.DialedString, arsToModify.Min, arsToModify.Max, arsToModify.RoutePattern, true, "Check Prefix Mark settings for Long Distance calls for ARS entries", "Limit Outgoing Calls", out satRpStatus);
                    foreach (string routePattern in alRPList)
                    {
                        // As in the snapshot pass, a non-null result means a route with no prefix
                        // mark exists.
                        var route = (from crp in CMTables.CMTableDataAdapter.CMRoutePattern.AsEnumerable()
                                     where (crp.Route.ToString() == routePattern && string.IsNullOrEmpty(crp.PfxMrk))
                                     select new { IsRecordFound = false }).FirstOrDefault();

                        // Each hit adds one report row and fails the step, regardless of how the
                        // summary is built.
                        if (route != null)
                        {
                            // Until five strings are held, only new dialed strings are added and
                            // named; after that, every further hit is added even if repeated, only
                            // to grow the count. Hits "1","1","2","3","4","5","5" give "1, 2, 3,
                            // 4, 5...( 6 records)".
                            if (alRecordsEntered.Count < 5)
                            {
                                if (!alRecordsEntered.Contains(arsToModify.DialedString))
                                {
                                    alRecordsEntered.Add(arsToModify.DialedString);
                                    if (string.IsNullOrEmpty(recordConcatenated))
                                    {
                                        recordConcatenated = arsToModify.DialedString;
                                    }
                                    else
                                    {
                                        recordConcatenated = recordConcatenated + ", " + arsToModify.DialedString;
                                    }
                                }
                            }
                            else
                                alRecordsEntered.Add(arsToModify.DialedString);

                            // The report row names the specific route pattern, so a dialed string
                            // that reaches two unmarked routes yields two rows.
                            CMTables.ReportData.ARSAnalysisStep.AddARSAnalysisStepRow(arsToModify.DialedString, arsToModify.CallType, routePattern);
                            stepStatus = SATSuccess.Fail;

                        }
                    }
                }
            }

            // Five or more entries add the count, which can include repeats added after the fifth
            // distinct string.
            if (alRecordsEntered.Count >= 5)
            {
                recordConcatenated = recordConcatenated + "...( " + alRecordsEntered.Count.ToString() + " records)";
            }

            // Set in every case that reaches here, so a passing step returns "ARS Dialed Strings:
            // " with an empty list.
            stepFailedRecords = STR_DIALED_STRINGS + ": " + recordConcatenated;

            //// followup audit start
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.ARSAnalysisStep.Count > 0)
            {


                // Cleared only when the snapshot found rows, as in the other checks.
                CMTables.ReportFollowupData.ARSAnalysisStepChangesMade.Clear();

                // The comparison result is only logged and does not change the returned status.
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.ARSAnalysisStep, CMTables.ReportData.ARSAnalysisStep, CMTables.ReportFollowupData.ARSAnalysisStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Limit Outgoing Calls", "Check Prefix Mark settings for Long Distance calls for ARS entries", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.ARSAnalysisStep.TableName));
                }
            }
            //// follow-up audit end

            return stepStatus;
        }
    }
}
