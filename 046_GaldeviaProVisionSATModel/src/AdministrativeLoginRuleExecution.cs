/*
 * Runs two audit steps over login rows held in CMTables, and each step is chosen by its step name.
 * Each step keeps only user-type, non-service logins that have a flagged value: either they have
 * never logged in, or their password never expires. It refills a report table with these logins
 * and returns a summary of up to five login names. When
 * RuleExecution.Instance.ExecuteFollowupAudit is set, the same filter first runs over the
 * follow-up logins into follow-up report tables. After the current pass, the follow-up and current
 * report tables are compared so that differences go into a changes-made table.
 */
using System;
using System.Linq;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.Common.CommonData;
namespace Galdevia.ProVision.SAT.Model
{
    public static class AdministrativeLoginRuleExecution
    {
        /// <summary>
        /// Equals the number of step names the dispatch switch handles.
        /// </summary>
        public const int STEP_COUNT = 2;
        public const string STR_LOGIN = "Login";



        /// <summary>
        /// Returns the outcome of the named step and passes its summary of flagged logins out
        /// through stepFailedRecords; an unrecognized step name runs nothing and yields Successful
        /// with stepFailedRecords set to null.
        /// </summary>
        public static SATSuccess RunStepForAdministrativeLogin(string step, out string stepFailedRecords)
        {
            SATSuccess result = SATSuccess.Successful;
            string failedRecords = null;

            switch (step)
            {
                case "Check for Unused Logins":
                    result = RunUnusedLoginsStep(out failedRecords);
                    break;

                case "Check for Password Aging":
                    result = RunPasswordAgingStep(out failedRecords);
                    break;
            }

            stepFailedRecords = failedRecords;
            return result;
        }

        /// <summary>
        /// Flags user logins that have never logged in: NoData when a logins table is empty,
        /// Successful when nothing is flagged, otherwise RecordsMightRequireAlarms with a summary
        /// such as "Login: a, b".
        /// </summary>
        static SATSuccess RunUnusedLoginsStep(out string stepFailedRecords)
        {
            stepFailedRecords = string.Empty;
            string failedRecords = null;
            bool updated = true;
            bool nodata = true;
            int cnt = 0;

            // The follow-up pass builds the initial-config list of never-used logins, which is
            // compared with the current list further down.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                // An empty follow-up table ends the step before the current data is examined or
                // its report table is cleared.
                if (CMTables.CMFollowupDataAdapter.CMLogins.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Informational, "Administrative Logins", "Check for Unused Logins", "Initial config: Logins table is empty.");
                    return SATSuccess.NoData;
                }

                CMTables.ReportFollowupData.UnusedLoginsStep.Clear();
                CMTables.ReportFollowupData.UnusedLoginsStepChangesMade.Clear();

                foreach (SATFollowupDataset.CMLoginsRow row in CMTables.CMFollowupDataAdapter.CMLogins)
                {
                    // Service logins are skipped by name, and only logins whose UserType is in
                    // USER_LOGINS are checked; the current-data pass below uses the same filter.
                    if (!SATFollowupDataset.SERVICE_LOGINS.Contains(row.LoginName) && SATFollowupDataset.USER_LOGINS.Contains(row.UserType))
                    {
                        if (string.IsNullOrEmpty(row.LastLogin))
                        {
                            RuleExecution.Instance.DoLog(SATSeverity.Informational, "Administrative Logins", "Check for Unused Logins", "Initial config: Cannot find Last Login for " + row.LoginName + ". ");
                        }
                        else
                        {
                            if (String.Equals(row.LastLogin, "**Never logged in**", StringComparison.CurrentCultureIgnoreCase))
                                CMTables.ReportFollowupData.UnusedLoginsStep.AddUnusedLoginsStepRow(row.LoginName, row.LastLogin);
                        }
                    }
                }
            }

            // This is cleared before the emptiness check, so an empty current table leaves an
            // empty report rather than the previous run's rows.
            CMTables.ReportData.UnusedLoginsStep.Clear();

            if (CMTables.CMTableDataAdapter.CMLogins.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Informational, "Administrative Logins", "Check for Unused Logins", "loginreports is empty.");
                return SATSuccess.NoData;
            }


            foreach (SATDataset.CMLoginsRow row in CMTables.CMTableDataAdapter.CMLogins)
            {
                if (!SATDataset.SERVICE_LOGINS.Contains(row.LoginName) && SATDataset.USER_LOGINS.Contains(row.UserType))
                {
                    // Logins with no LastLogin are logged and skipped and do not count as data, so
                    // if every qualifying login lacks it, the step ends Successful with "No Custom
                    // Logins defined."
                    if (string.IsNullOrEmpty(row.LastLogin))
                    {
                        RuleExecution.Instance.DoLog(SATSeverity.Informational, "Administrative Logins", "Check for Unused Logins", "Cannot find Last Login for " +
                            row.LoginName + ".");
                    }
                    else
                    {
                        // Any qualifying login with a LastLogin value counts as data, including
                        // logins that have logged in.
                        nodata = false;
                        if (String.Equals(row.LastLogin, "**Never logged in**", StringComparison.CurrentCultureIgnoreCase))
                        {
                            updated = false;
                            // Only the first five names go into the summary, but cnt counts every
                            // flagged login, and each flagged login still gets a report row.
                            if (cnt < 5)
                            {
                                if (failedRecords == null)
                                {
                                    failedRecords = row.LoginName;
                                }
                                else
                                {
                                    failedRecords = failedRecords + ", " + row.LoginName;
                                }
                            }
                            cnt++;

                            CMTables.ReportData.UnusedLoginsStep.AddUnusedLoginsStepRow(row.LoginName, row.LastLogin);
                        }
                    }
                }
            }

            // The comparison runs before the nodata and updated checks, so the changes-made table
            // is filled whatever result follows; a failed comparison is only logged as an Error
            // and does not change the result.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.UnusedLoginsStep, CMTables.ReportData.UnusedLoginsStep, CMTables.ReportFollowupData.UnusedLoginsStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Administrative Logins", "Check for Unused Logins", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.UnusedLoginsStep.TableName));
                }
            }

            if (nodata)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Informational, "Administrative Logins", "Check for Unused Logins", "No Custom Logins defined.");
                return SATSuccess.Successful;
            }

            if (!updated)
            {
                // The suffix is added at five or more, so exactly five flagged logins also get it;
                // for example, seven logins a to g give "a, b, c, d, e...( 7 records)".
                if (cnt >= 5)
                {
                    failedRecords = failedRecords + "...( " + cnt.ToString() + " records)";
                }

                stepFailedRecords = STR_LOGIN + ": " + failedRecords;
                return SATSuccess.RecordsMightRequireAlarms;
            }
            return SATSuccess.Successful;
        }

        /// <summary>
        /// Flags user logins whose PasswordExpiringDays is "never", compared case-insensitively,
        /// through the same follow-up pass, filter, five-name summary and comparison as the
        /// unused-logins step; there is no separate no-data outcome, so a non-empty table with
        /// nothing flagged is Successful.
        /// </summary>
        static SATSuccess RunPasswordAgingStep(out string stepFailedRecords)
        {
            stepFailedRecords = string.Empty;
            string failedRecords = null;
            // Becomes false as soon as one login with a non-expiring password is found.
            bool checknever = true;
            int cnt = 0;

            // The follow-up pass fills the follow-up PasswordAgingStep table used in the
            // comparison below.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (CMTables.CMFollowupDataAdapter.CMLogins.Count < 1)
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Informational, "Administrative Logins", "Check for Password Aging", "Initial Audit: loginreports is empty.");

                    return SATSuccess.NoData;
                }

                CMTables.ReportFollowupData.PasswordAgingStep.Clear();
                CMTables.ReportFollowupData.PasswordAgingStepChangesMade.Clear();

                foreach (SATFollowupDataset.CMLoginsRow row in CMTables.CMFollowupDataAdapter.CMLogins)
                {
                    if (!SATFollowupDataset.SERVICE_LOGINS.Contains(row.LoginName) && SATFollowupDataset.USER_LOGINS.Contains(row.UserType))
                    {
                        if (String.Equals(row.PasswordExpiringDays, "never", StringComparison.CurrentCultureIgnoreCase))
                        {
                            CMTables.ReportFollowupData.PasswordAgingStep.AddPasswordAgingStepRow(row.LoginName, row.PasswordExpiringDays);
                        }
                    }
                }
            }

            CMTables.ReportData.PasswordAgingStep.Clear();

            // Returns NoData after the report was cleared, so the report table stays empty.
            if (CMTables.CMTableDataAdapter.CMLogins.Count < 1)
            {
                RuleExecution.Instance.DoLog(SATSeverity.Informational, "Administrative Logins", "Check for Password Aging", "loginreports is empty.");

                return SATSuccess.NoData;
            }

            foreach (SATDataset.CMLoginsRow row in CMTables.CMTableDataAdapter.CMLogins)
            {
                if (!SATDataset.SERVICE_LOGINS.Contains(row.LoginName) && SATDataset.USER_LOGINS.Contains(row.UserType))
                {
                    if (String.Equals(row.PasswordExpiringDays, "never", StringComparison.CurrentCultureIgnoreCase))
                    {
                        checknever = false;
                        // The same five-name cap applies here; cnt keeps counting past it for the
                        // suffix below.
                        if (cnt < 5)
                        {
                            if (failedRecords == null)
                            {
                                failedRecords = row.LoginName;
                            }
                            else
                            {
                                failedRecords = failedRecords + ", " + row.LoginName;
                            }
                        }
                        cnt++;

                        CMTables.ReportData.PasswordAgingStep.AddPasswordAgingStepRow(row.LoginName, row.PasswordExpiringDays);
                    }
                }
            }

            // As in the unused-logins step, a comparison failure is logged but does not affect the
            // returned result.
            if (RuleExecution.Instance.ExecuteFollowupAudit)
            {
                if (!RuleExecution.CompareSATFollowupReportDataTables(CMTables.ReportFollowupData.PasswordAgingStep, CMTables.ReportData.PasswordAgingStep, CMTables.ReportFollowupData.PasswordAgingStepChangesMade))
                {
                    RuleExecution.Instance.DoLog(SATSeverity.Error, "Administrative Logins", "Check for Password Aging", string.Format("Error while comparing initial & current config table data. TableName: {0}", CMTables.ReportData.PasswordAgingStep.TableName));
                }
            }

            if (!checknever)
            {
                if (cnt >= 5)
                {
                    // For example, three flagged logins give "Login: a, b, c", and six give
                    // "Login: a, b, c, d, e...( 6 records)".
                    failedRecords = failedRecords + "...( " + cnt.ToString() + " records)";
                }

                stepFailedRecords = STR_LOGIN + ": " + failedRecords;
                return SATSuccess.RecordsMightRequireAlarms;
            }

            return SATSuccess.Successful;
        }
    }
}
