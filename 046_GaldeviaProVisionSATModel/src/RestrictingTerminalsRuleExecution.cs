/*
 * Runs three checks on attendant-console settings for the "Restricting Terminals" rule and reports
 * failures as report-table rows plus a short summary string. RunStepForRestrictingTerminals maps a
 * step name to one private step method. When RuleExecution.Instance.ExecuteFollowupAudit is set,
 * each step first fills a follow-up report table from the initial-config adapter. It then checks
 * the current-config adapter and fills the matching current report table. If the follow-up table
 * has rows, the two are compared into a changes-made table. The report tables are shared static
 * state in CMTables that each run clears, so a step's rows reflect only its latest run.
 */
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.SAT.Data;
using System;
using System.Linq;

namespace Galdevia.ProVision.SAT.Model
{
    public static class RestrictingTerminalsRuleExecution
    {
        /// <summary>
        /// Matches the three step names that the switch in RunStepForRestrictingTerminals
        /// recognizes.
        /// </summary>
        public const int STEP_COUNT = 3;
        #region Private Members
        // Constants
        // Report Sheet Name Constants
        private const string STR_ATTENDANTS = "Attendants";

        // Field Name Constants
        private const string FIELD_NAME_TTI_ENABLED = "Terminal Translation Initialization Enabled";
        /// <summary>
        /// These field-name constants become the first column of the Terminal Translation
        /// Initialization report rows, so the rows from both configs line up when compared.
        /// </summary>
        private const string FIELD_NAME_FAC_TTI_MERGE_CODE = "Terminal Translation Initialization MergeCode";
        private const string FIELD_NAME_TTI_SEP_CODE = "Terminal Translation Initialization Separation Code";        
        #endregion
        /// <summary>
        /// The step text must match a case label exactly, since a string switch compares ordinally
        /// and case-sensitively. Any other text runs no check and returns PASS with
        /// stepFailedRecords set to null.
        /// </summary>
        public static SATSuccess RunStepForRestrictingTerminals(string step, out string stepFailedRecords)
        {
            SATSuccess success = SATSuccess.PASS;
            // Stays null when no case matches, because only the step methods assign a non-null
            // value.
            string failedRecords = null;
            switch (step)
            {
                case "Check for individual and group controlled restrictions": success = RunIndividualGroupRestrictionsStep(out failedRecords); break;
                case "Check for Terminal Translation Initialization settings": success = RunTerminalTranslationInitStep(out failedRecords); break;
                case "Check for alt-frl button assignment to attendant consoles": success = RunAltFrlButtonInStationAttendantConsoles(out failedRecords); break;
            }
            stepFailedRecords = failedRecords;
            return success;
        }

        /// <summary>
        /// Step 1: Check for individual and group controlled restrictions
        /// </summary>
        private static SATSuccess RunIndividualGroupRestrictionsStep(out string stepFailedRecords)
        {
            //Set Default Values 
            SATSuccess status = SATSuccess.PASS;
            // Null marks "no name yet", so the first failing console is stored without a leading
            // comma separator.
            string resultFailedRecords = null;
            // Stays empty unless the step ends in FAIL, so passing or missing-table results carry
            // no summary.
            stepFailedRecords = string.Empty;
            // Initial Config
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Check Data from CM
                if (CMTables.CMFollowupDataAdapter.CMAttendant == null || CMTables.CMFollowupDataAdapter.CMAttendant.Count == 0)
                {
                    // Returning here skips the current-config check too and leaves both the
                    // follow-up and current report tables holding the previous run's rows.
                    RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for individual and group controlled restrictions", "Initial config: Attendend is empty.");
                    return SATSuccess.TABLE_NOT_FOUND;
                }
                //Clear Report Table
                CMTables.ReportFollowupData.IndividualGroupRestrictionsStep.Clear();
                // Both follow-up tables are cleared before filling, so the later comparison never
                // sees rows from an earlier run.
                CMTables.ReportFollowupData.IndividualGroupRestrictionsStepChangesMade.Clear();
                // Rows recorded in this follow-up pass never change the returned status; they
                // serve only as the baseline for the comparison below.
                foreach (var attendant in CMTables.CMFollowupDataAdapter.CMAttendant)
                {
                    // This check sits inside the loop but does not depend on the attendant. An
                    // empty COR table therefore returns on the first iteration, before any row is
                    // added.
                    if (CMTables.CMFollowupDataAdapter.CMCOR == null || CMTables.CMFollowupDataAdapter.CMCOR.Count == 0)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for individual and group controlled restrictions", "Intial config: COR is empty.");
                        return SATSuccess.TABLE_NOT_FOUND;
                    }
                    // Looks up the class-of-restriction row for the attendant's COR value; null
                    // means that COR has no row in the table.
                    SATFollowupDataset.CMCORRow corRow = CMTables.CMFollowupDataAdapter.CMCOR.FindByCOR(attendant.COR);
                    if (corRow == null)
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for individual and group controlled restrictions", "Intial config: Cor " + attendant.COR + " is not defined.");
                        // An undefined COR is written with the literal text "null" as its
                        // restriction value, so it can be told apart from "inactive".
                        CMTables.ReportFollowupData.IndividualGroupRestrictionsStep.AddIndividualGroupRestrictionsStepRow(attendant.AttendantConsole, attendant.COR.ToString(), "null");
                    }
                    else if (String.Equals(corRow.GroupControlledRestriction, "inactive", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The match is case-insensitive, so "Inactive" or "INACTIVE" counts as
                        // inactive.
                        CMTables.ReportFollowupData.IndividualGroupRestrictionsStep.AddIndividualGroupRestrictionsStepRow(attendant.AttendantConsole, attendant.COR.ToString(), "inactive");
                    }
                }
            }
            //Initialize variables
            int totalfailedRecords = 0;
            // Check Data from CM
            if (CMTables.CMTableDataAdapter.CMAttendant == null || CMTables.CMTableDataAdapter.CMAttendant.Count == 0)
            {
                RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for individual and group controlled restrictions", "Attendend is empty.");
                return SATSuccess.TABLE_NOT_FOUND;
            }
            //Clear Report Table
            CMTables.ReportData.IndividualGroupRestrictionsStep.Clear();
            // Each attendant whose COR is undefined or has an inactive group-controlled
            // restriction counts as one failure. Every other attendant passes silently.
            foreach (var attendant in CMTables.CMTableDataAdapter.CMAttendant)
            {
                if (CMTables.CMTableDataAdapter.CMCOR == null || CMTables.CMTableDataAdapter.CMCOR.Count == 0)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for individual and group controlled restrictions", "COR is empty.");
                    return SATSuccess.TABLE_NOT_FOUND;
                }
                SATDataset.CMCORRow corRow = CMTables.CMTableDataAdapter.CMCOR.FindByCOR(attendant.COR);
                if (corRow == null)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for individual and group controlled restrictions", "Cor " + attendant.COR + " is not defined.");
                    // Any single failing attendant makes the whole step FAIL, but the loop keeps
                    // going so that the report table lists them all.
                    status = SATSuccess.FAIL;
                    // Only the first five failing consoles go into the summary string, while the
                    // counter keeps counting. For example, 7 failures give names A to E in the
                    // summary and a count of 7.
                    if (totalfailedRecords < 5)
                    {
                        if (resultFailedRecords == null)
                            resultFailedRecords = attendant.AttendantConsole;
                        else
                            resultFailedRecords = resultFailedRecords + ", " + attendant.AttendantConsole;
                    }
                    // Counts every failure, including those beyond the first five, for the
                    // "records" suffix.
                    totalfailedRecords++;
                    // The report table gets a row for every failure, unlike the summary string,
                    // which is capped at five names.
                    CMTables.ReportData.IndividualGroupRestrictionsStep.AddIndividualGroupRestrictionsStepRow(attendant.AttendantConsole, attendant.COR.ToString(), "null");
                }
                else if (String.Equals(corRow.GroupControlledRestriction, "inactive", StringComparison.CurrentCultureIgnoreCase))
                {
                    status = SATSuccess.FAIL;
                    if (totalfailedRecords < 5)
                    {
                        if (resultFailedRecords == null)
                            resultFailedRecords = attendant.AttendantConsole;
                        else
                            resultFailedRecords = resultFailedRecords + ", " + attendant.AttendantConsole;
                    }
                    totalfailedRecords++;
                    CMTables.ReportData.IndividualGroupRestrictionsStep.AddIndividualGroupRestrictionsStepRow(attendant.AttendantConsole, attendant.COR.ToString(), "inactive");
                }
            }
            // The comparison runs only when the baseline had failures. A failed comparison is
            // logged as an error but does not change the returned status.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.IndividualGroupRestrictionsStep.Rows.Count > 0)
            {
                // Compare Initial Config Data With Current Config Data
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.IndividualGroupRestrictionsStep, CMTables.ReportData.IndividualGroupRestrictionsStep, CMTables.ReportFollowupData.IndividualGroupRestrictionsStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.ERROR, "Restricting Terminals", "Check for individual and group controlled restrictions", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.IndividualGroupRestrictionsStep.TableName));
                }
            }
            if (status == SATSuccess.FAIL)
            {
                // The suffix is added whenever the count reaches five, even if no names were left
                // out. With exactly 5 failures the summary reads "Attendants: A, B, C, D, E...( 5
                // records)".
                if (totalfailedRecords >= 5)
                {
                    resultFailedRecords = resultFailedRecords + "...( " + totalfailedRecords.ToString() + " records)";
                }
                // Prefixes the sheet name, giving for example "Attendants: Console1, Console2".
                stepFailedRecords = STR_ATTENDANTS + ": " + resultFailedRecords;
            }
            return status;
        }


        /// <summary>
        /// Step 2: Check for Terminal Translation Initialization settings
        /// </summary>
        private static SATSuccess RunTerminalTranslationInitStep(out string stepFailedRecords)
        {
            //Set Default Values 
            SATSuccess status = SATSuccess.PASS;
            // This step never writes a summary, so the caller gets an empty string even when the
            // step fails.
            stepFailedRecords = string.Empty;
            // Initial Config
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Both source tables must have rows before any follow-up row is added. If either
                // is empty, the step returns at once without clearing the report tables.
                if (CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures == null || CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures.Count == 0)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for Terminal Translation Initialization settings", "Initial Config: System-parameter-features is empty.");
                    return SATSuccess.TABLE_NOT_FOUND;
                }
                if (CMTables.CMFollowupDataAdapter.CMFeatureAccessCodes == null || CMTables.CMFollowupDataAdapter.CMFeatureAccessCodes.Count == 0)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for Terminal Translation Initialization settings", "Intial Config: Feature-Access-Code is empty.");
                    return SATSuccess.TABLE_NOT_FOUND;
                }
                //Clear Report Table
                CMTables.ReportFollowupData.TerminalTranslationInitStep.Clear();
                // Clearing happens only after both table checks pass, so an early return keeps the
                // previous run's follow-up rows.
                CMTables.ReportFollowupData.TerminalTranslationInitStepChangesMade.Clear();
                //Check if 'TerminalTranslationInitialization' is turned OFF
                SATFollowupDataset.CMSystemParametersFeaturesRow systemParametersFeaturesRow = CMTables.CMFollowupDataAdapter.CMSystemParametersFeatures.First();
                // Only the first row of the system-parameters table is read. The raw field value
                // is stored rather than a normalized on/off flag, and RuleExecution.IsOff decides
                // what counts as off.
                if (RuleExecution.IsOff(systemParametersFeaturesRow.TerminalTranslationInitializationEnabled))
                {
                    CMTables.ReportFollowupData.TerminalTranslationInitStep.AddTerminalTranslationInitStepRow(FIELD_NAME_TTI_ENABLED, systemParametersFeaturesRow.TerminalTranslationInitializationEnabled);
                }
                // Check if the merge or separation code is empty
                SATFollowupDataset.CMFeatureAccessCodesRow featureAccessCodesRow = CMTables.CMFollowupDataAdapter.CMFeatureAccessCodes.First();
                // If either code is empty, rows are written for both codes, so the report always
                // shows the pair together. A code that is set appears with its value and an empty
                // one as "Not Set".
                if (string.IsNullOrEmpty(featureAccessCodesRow.TerminalTranslationInitializationMergeCode) || string.IsNullOrEmpty(featureAccessCodesRow.TerminalTranslationInitializationSeparationCode))
                {
                    CMTables.ReportFollowupData.TerminalTranslationInitStep.AddTerminalTranslationInitStepRow(FIELD_NAME_FAC_TTI_MERGE_CODE, string.IsNullOrEmpty(featureAccessCodesRow.TerminalTranslationInitializationMergeCode) ? "Not Set" : featureAccessCodesRow.TerminalTranslationInitializationMergeCode);
                    CMTables.ReportFollowupData.TerminalTranslationInitStep.AddTerminalTranslationInitStepRow(FIELD_NAME_TTI_SEP_CODE, string.IsNullOrEmpty(featureAccessCodesRow.TerminalTranslationInitializationSeparationCode) ? "Not Set" : featureAccessCodesRow.TerminalTranslationInitializationSeparationCode);
                }
            }
            //Check Data from CM
            if (CMTables.CMTableDataAdapter.CMSystemParametersFeatures == null || CMTables.CMTableDataAdapter.CMSystemParametersFeatures.Count == 0)
            {
                // Checked again on the current config, which is independent of the follow-up data
                // checked above.
                RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for Terminal Translation Initialization settings", "System-parameter-features is empty.");
                return SATSuccess.TABLE_NOT_FOUND;
            }
            if (CMTables.CMTableDataAdapter.CMFeatureAccessCodes == null || CMTables.CMTableDataAdapter.CMFeatureAccessCodes.Count == 0)
            {
                RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for Terminal Translation Initialization settings", "Feature-Access-Code is empty.");
                return SATSuccess.TABLE_NOT_FOUND;
            }
            //Clear Report Table
            CMTables.ReportData.TerminalTranslationInitStep.Clear();
            //Check if 'TerminalTranslationInitialization' is turned OFF
            SATDataset.CMSystemParametersFeaturesRow systemParametersFeaturesRow1 = CMTables.CMTableDataAdapter.CMSystemParametersFeatures.First();
            // A disabled setting makes the step FAIL, and the stored value shows what was found.
            if (RuleExecution.IsOff(systemParametersFeaturesRow1.TerminalTranslationInitializationEnabled))
            {
                status = SATSuccess.FAIL;
                CMTables.ReportData.TerminalTranslationInitStep.AddTerminalTranslationInitStepRow(FIELD_NAME_TTI_ENABLED, systemParametersFeaturesRow1.TerminalTranslationInitializationEnabled);
            }
            // Check if the merge or separation code is empty
            SATDataset.CMFeatureAccessCodesRow featureAccessCodesRow1 = CMTables.CMTableDataAdapter.CMFeatureAccessCodes.First();
            if (string.IsNullOrEmpty(featureAccessCodesRow1.TerminalTranslationInitializationMergeCode) || string.IsNullOrEmpty(featureAccessCodesRow1.TerminalTranslationInitializationSeparationCode))
            {
                CMTables.ReportData.TerminalTranslationInitStep.AddTerminalTranslationInitStepRow(FIELD_NAME_FAC_TTI_MERGE_CODE, string.IsNullOrEmpty(featureAccessCodesRow1.TerminalTranslationInitializationMergeCode) ? "Not Set" : featureAccessCodesRow1.TerminalTranslationInitializationMergeCode);
                CMTables.ReportData.TerminalTranslationInitStep.AddTerminalTranslationInitStepRow(FIELD_NAME_TTI_SEP_CODE, string.IsNullOrEmpty(featureAccessCodesRow1.TerminalTranslationInitializationSeparationCode) ? "Not Set" : featureAccessCodesRow1.TerminalTranslationInitializationSeparationCode);
                // A missing merge code or a missing separation code alone is enough to fail. Both
                // failure conditions can add rows in the same run, for up to three rows in all.
                status = SATSuccess.FAIL;
            }
            // Same rule as the other steps: compare only when the baseline recorded problems, and
            // log comparison errors without changing the status.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.TerminalTranslationInitStep.Rows.Count > 0)
            {
                // Compare Initial Config Data With Current Config Data
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.TerminalTranslationInitStep, CMTables.ReportData.TerminalTranslationInitStep, CMTables.ReportFollowupData.TerminalTranslationInitStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.ERROR, "Restricting Terminals", "Check for Terminal Translation Initialization settings", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.TerminalTranslationInitStep.TableName));
                }
            }
            // PASS here means the setting is not off and both codes are non-empty in the current
            // config.
            return status;
        }

        /// <summary>
        /// Step 3: Check for alt-frl button assignment to attendant consoles
        /// </summary>
        private static SATSuccess RunAltFrlButtonInStationAttendantConsoles(out string stepFailedRecords)
        {
            //Set Default Values 
            SATSuccess status = SATSuccess.PASS;
            // Collects every console found without an alt-frl button in each pass. It is reset
            // before the current-config pass.
            System.Collections.Generic.List<string> attendantFTHandle = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> attendantList = new System.Collections.Generic.List<string>();
            string resultFailedRecords = null;
            stepFailedRecords = string.Empty;
            // Initial Config
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // Check Data from CM
                if (CMTables.CMFollowupDataAdapter.CMAttendant == null || CMTables.CMFollowupDataAdapter.CMAttendant.Count == 0)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for alt-frl button assignment to attendant consoles", "Initial Config: Attendent is empty.");
                    return SATSuccess.TABLE_NOT_FOUND;
                }
                //Clear Report Table
                CMTables.ReportFollowupData.AltFrlButtonInStationAttendantConsoles.Clear();
                CMTables.ReportFollowupData.AltFrlButtonInStationAttendantConsolesChangesMade.Clear();
                // Builds the distinct set of consoles that have at least one button assigned
                // exactly "alt-frl". The comparison is ordinal and case-sensitive, so "ALT-FRL"
                // would not count.
                attendantList = CMTables.CMFollowupDataAdapter.CMAttendantButtons.Where(p => p.FeatureButtonAssignment == "alt-frl").Select(p => p.AttendantConsole).Distinct().ToList();
                foreach (var attendant in CMTables.CMFollowupDataAdapter.CMAttendant)
                {
                    if (attendantList != null)
                    {
                        // An attendant is recorded when none of its buttons is alt-frl; its
                        // extension is stored along with its console.
                        if (!attendantList.Contains(attendant.AttendantConsole))
                        {
                            attendantFTHandle.Add(attendant.AttendantConsole);
                            CMTables.ReportFollowupData.AltFrlButtonInStationAttendantConsoles.AddAltFrlButtonInStationAttendantConsolesRow(attendant.AttendantConsole, attendant.AttendantExtension);
                        }
                    }
                }
            }
            // Check Data from CM
            if (CMTables.CMTableDataAdapter.CMAttendant == null || CMTables.CMTableDataAdapter.CMAttendant.Count == 0)
            {
                // As in the follow-up pass, only the attendant table is checked for emptiness
                // before the button table is queried.
                RuleExecution.Instance.DoLog(SATSeverity.WARNING, "Restricting Terminals", "Check for alt-frl button assignment to attendant consoles", "Attendent is empty.");
                return SATSuccess.TABLE_NOT_FOUND;
            }
            //Clear Report Table
            CMTables.ReportData.AltFrlButtonInStationAttendantConsoles.Clear();
            // Starts a fresh list, so consoles from the follow-up pass are not mixed with
            // current-config results.
            attendantFTHandle = new System.Collections.Generic.List<string>();
                // The same alt-frl filter as the follow-up pass, so the two report tables are
                // built by the same rule and compare cleanly.
                attendantList = CMTables.CMTableDataAdapter.CMAttendantButtons.Where(p => p.FeatureButtonAssignment == "alt-frl").Select(p => p.AttendantConsole).Distinct().ToList();
            // Counts failures for the five-name cap and the "records" suffix used in the summary
            // below.
            int totalfailedRecords = 0;
            foreach (var attendant in CMTables.CMTableDataAdapter.CMAttendant)
            {
                if (attendantList != null)
                {
                    if (!attendantList.Contains(attendant.AttendantConsole))
                    {
                        attendantFTHandle.Add(attendant.AttendantConsole);
                        // Like step 1, the summary names at most five consoles while the counter
                        // and report table keep every failure.
                        if (totalfailedRecords < 5)
                        {
                            if (resultFailedRecords == null)
                                resultFailedRecords = attendant.AttendantConsole;
                            else
                                resultFailedRecords = resultFailedRecords + ", " + attendant.AttendantConsole;
                        }
                        totalfailedRecords++;
                        CMTables.ReportData.AltFrlButtonInStationAttendantConsoles.AddAltFrlButtonInStationAttendantConsolesRow(attendant.AttendantConsole, attendant.AttendantExtension);
                        // One console lacking the button is enough to fail the whole step.
                        status = SATSuccess.FAIL;
                    }
                }
            }
            // Runs only when the baseline found consoles without the button; a comparison error is
            // logged and does not affect the result.
            if (RuleExecution.Instance.ExecuteFollowupAudit && CMTables.ReportFollowupData.AltFrlButtonInStationAttendantConsoles.Rows.Count > 0)
            {
                // Compare Initial Config Data With Current Config Data
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.AltFrlButtonInStationAttendantConsoles, CMTables.ReportData.AltFrlButtonInStationAttendantConsoles, CMTables.ReportFollowupData.AltFrlButtonInStationAttendantConsolesChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.ERROR, "Restricting Terminals", "Check for alt-frl button assignment to attendant consoles", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.AltFrlButtonInStationAttendantConsoles.TableName));
                }
            }
            if (status == SATSuccess.FAIL)
            {
                // Reaching five failures appends the total count even when exactly five names are
                // shown.
                if (totalfailedRecords >= 5)
                {
                    resultFailedRecords = resultFailedRecords + "...( " + totalfailedRecords.ToString() + " records)";
                }
                // Produces a summary such as "Attendants: C1, C2...( 8 records)" for the caller's
                // stepFailedRecords.
                stepFailedRecords = STR_ATTENDANTS + ": " + resultFailedRecords;
            }
            return status;
        }
    }
}
