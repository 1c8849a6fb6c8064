/*
 * Runs the single Remote Access rule step, which checks the expiry dates in CMRemoteAccessTable
 * when remote access is switched on. RunStepForRemoteAccess selects the check by exact step name.
 * The check first requires the CMRemoteAccess and CMStatusRemoteAccess tables to have rows. Then,
 * for each status row that qualifies, it walks every CMRemoteAccessTable row. Rows with missing or
 * impossible dates go to FailedRecordsList and rows dated after today go to PassedRecordsList,
 * both keyed by BarrierCode. Exceptions are logged and make the result InternalError.
 */
using System;
using System.Linq;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonModel;
using static Galdevia.ProVision.CART.Data.CARTDataset;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Contains methods for running steps for the Remote Access
    /// </summary>
    public static class RemoteAccessRuleExecution
    {

        /// <summary>
        /// The STEP_COUNT property stores how many rule steps there are
        /// in a class, for use with some test and validation userinterface code.
        /// </summary>
        public const int STEP_COUNT = 1;


        /// <summary>
        /// A step name that matches no case returns Successful without running any check.
        /// </summary>
        public static CARTSuccess RunStepForRemoteAccess(RuleStepDetails ruleStep)
        {

            CARTSuccess cartSuccess = CARTSuccess.Successful;

            // Separate methods are called for each rule step in this topic.
            switch (ruleStep.StepName)
            {
                case "Remote Access enabled and not expired":
                    cartSuccess = RunRemoteAccessEnabledNotExpired(ruleStep);
                    break;
            }

            return cartSuccess;
        }

        /// <summary>
        /// Returns SkipCondition when either source table is null or empty, and Failed when any
        /// barrier row has a missing, non-numeric or impossible date. Otherwise it returns
        /// Successful.
        /// </summary>
        private static CARTSuccess RunRemoteAccessEnabledNotExpired(RuleStepDetails ruleStep)
        {


            CARTSuccess cartSuccess = CARTSuccess.Successful;

            try
            {
                #region error checking
                //check if the tables are populated
                if (CMTables.CMTableData.CMRemoteAccess == null || CMTables.CMTableData.CMRemoteAccess.Rows.Count == 0 || CMTables.CMTableData.CMStatusRemoteAccess == null || CMTables.CMTableData.CMStatusRemoteAccess.Rows.Count == 0)
                {
                    //report a log and summary
                    RuleExecution.Instance.DoLog(CARTSeverity.Warning,
                                                 ruleStep.TopicName,
                                                 ruleStep.StepName,
                                                 "No records found to execute step! Either form Remote Access is not available in config or no data in that form.");


                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form Remote Access!");
                    // Returning here bypasses both catch blocks and the final return.
                    return CARTSuccess.SkipCondition;
                }
                #endregion

                
                // The inner loop runs once for each status row that passes the test below.
                foreach (CMStatusRemoteAccessRow status in CMTables.CMTableData.CMStatusRemoteAccess)
                {
                    // Status is compared to "disabled" case-insensitively, but PermanentlyDisabled
                    // must equal lower-case "n" exactly. That flag is read from the first
                    // CMRemoteAccess row, which the check above guarantees exists. If either test
                    // fails, no barrier rows are examined for this status row.
                    if (!status.Status.ToLower().Equals("disabled") && CMTables.CMTableData.CMRemoteAccess.First().PermanentlyDisabled == "n")
                    {
                        //if the remote is enabled and not permanently disabled 
                        foreach (CMRemoteAccessTableRow rows in CMTables.CMTableData.CMRemoteAccessTable)
                        {
                            // These values are reset for each row, and TryParse sets its out value
                            // to 0 when parsing fails.
                            int day = 0;
                            int month = 0;
                            int year = 0;

                            // The null checks come first so that TryParse never receives a null
                            // field. The || operator stops at the first problem found, so the
                            // later fields are not parsed.
                            if (rows.IsDayNull() || rows.IsMonthNull() || rows.IsYearNull() || !int.TryParse(rows.Day, out day) || !int.TryParse(rows.Month, out month) || !int.TryParse(rows.Year, out year))
                            {
                                RuleExecution.Instance.DoLog(ruleStep.StepSeverity,
                                                            ruleStep.TopicName,
                                                            ruleStep.StepName,
                                                            string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rows.BarrierCode));

                                // Only the BarrierCode is stored, while the log line puts
                                // KeyFieldValue in front of it.
                                ruleStep.FailedRecordsList.Add(rows.BarrierCode);
                                cartSuccess = CARTSuccess.Failed;
                            }
                            else
                            {
                                DateTime presentDate = DateTime.Today;
                                // Year is taken as years after 2000, so a stored 24 becomes 2024.
                                year = year + 2000;
                                try
                                {
                                    // Only a date strictly after today is recorded as passed. A
                                    // date equal to or before today adds no log line and no list
                                    // entry in this branch.
                                    if (new DateTime(year, month, day) > presentDate)
                                    {
                                        // log as pass for individual step
                                        RuleExecution.Instance.DoLog(CARTSeverity.Success,
                                                                     ruleStep.TopicName,
                                                                     ruleStep.StepName,
                                                                     string.Format("Step Passed for: {0} = {1}", ruleStep.KeyFieldValue, rows.BarrierCode));

                                        ruleStep.PassedRecordsList.Add(rows.BarrierCode);

                                    }
                                }
                                catch (ArgumentException)
                                {
                                    // Reached when new DateTime rejects the values, for example
                                    // month 13, or day 31 with month 4. These throw
                                    // ArgumentOutOfRangeException, which is a subclass of
                                    // ArgumentException.
                                    RuleExecution.Instance.DoLog(ruleStep.StepSeverity,
                                                                ruleStep.TopicName,
                                                                ruleStep.StepName,
                                                                string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, rows.BarrierCode));

                                    ruleStep.FailedRecordsList.Add(rows.BarrierCode);
                                    cartSuccess = CARTSuccess.Failed;
                                }
                            }
                        }
                    }
                }

            }
            catch (TableInUseException ex)
            {
                // TableInUseException is handled before the general handler so that its message
                // goes unchanged to both the log and the summary.
                RuleExecution.Instance.DoLog(CARTSeverity.Error,
                                             ruleStep.TopicName,
                                             ruleStep.StepName,
                                             ex.Message);

                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                cartSuccess = CARTSuccess.InternalError;
            }
            catch (Exception ex)
            {
                // Entries already added to PassedRecordsList or FailedRecordsList before the
                // exception stay in place; only the result becomes InternalError.
                RuleExecution.Instance.DoLog(CARTSeverity.Error,
                                             ruleStep.TopicName,
                                             ruleStep.StepName,
                                             "An Exception has occurred. Step failed for all records.");

                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                cartSuccess = CARTSuccess.InternalError;

            }

            return cartSuccess;
        }




    }
}
