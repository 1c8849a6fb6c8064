/*
 * Runs the two rule steps of the Measurements topic against CM tables already loaded into
 * CMTables.CMTableData. RunStepForMeasurements picks a check by the step's exact name. Each check
 * reads its tables and, for each offending row, writes one log line and one FailedRecordsList
 * entry, then returns a CARTSuccess. Both checks handle errors the same way: a TableInUseException
 * is logged with its own message, any other exception with a generic one, and either makes the
 * result InternalError. The only things the checks change are the log and the RuleStepDetails
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonModel;
using static Galdevia.ProVision.CART.Data.CARTDataset;
using Galdevia.ProVision.Common.CommonData;
using System.Data;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Contains methods for running steps for the Measurements
    /// </summary>
    public static class MeasurementsRuleExecution
    {

        /// <summary>
        /// The STEP_COUNT property stores how many rule steps there are
        /// in a class, for use with some test and validation userinterface code.
        /// </summary>
        public const int STEP_COUNT = 2;


        /// <summary>
        /// Dispatches on ruleStep.StepName with an exact, case-sensitive string match. A name that
        /// matches neither case runs nothing and returns Successful. STEP_COUNT counts the two
        /// cases here.
        /// </summary>
        public static CARTSuccess RunStepForMeasurements(RuleStepDetails ruleStep)
        {

            CARTSuccess cartSuccess = CARTSuccess.Successful;

            // Separate methods are called for each rule step in this topic.
            switch (ruleStep.StepName)
            {
                // Case labels are compared character for character, including spacing, capitals
                // and the percent sign.
                case "List Measurements DSP-UTILIZATION TODAY-PEAK showing blockage":
                    cartSuccess = RunCheckForBlockages(ruleStep);
                    break;
                case "List Measurements Processor-Utilization Today-Peak showing utilization above 65%":
                    cartSuccess = RunCheckProcessorUtilization(ruleStep);
                    break;
            }

            return cartSuccess;
        }

        /// <summary>
        /// Fails the step when either blockage table has rows, listing every PN row first and then
        /// every SN row. It passes with a success log and summary only when both tables are null or
        /// empty. If one table is empty and the other is not, the result is Failed and no success
        /// line is written.
        /// </summary>
        private static CARTSuccess RunCheckForBlockages(RuleStepDetails ruleStep)
        {
            CARTSuccess cartSuccess = CARTSuccess.Successful;
            //bool flag to determine if no blockages
            bool noPnBlockage = false, noSnBlockage = false;
            try
            {

                #region list measurements blockage pn today-peak

                // A null table counts the same as an empty one, so a missing form is treated as no
                // blockage rather than as a skipped step.
                if (CMTables.CMTableData.CMListMeasurementsBlockagePn == null || CMTables.CMTableData.CMListMeasurementsBlockagePn.Count == 0)
                    {
                        noPnBlockage = true;
                    }
                    else
                    {
                        // Nothing later in the method sets the result back to Successful, so an
                        // empty SN table cannot undo a PN failure.
                        cartSuccess = CARTSuccess.Failed;

                        foreach (CMListMeasurementsPnRow row in CMTables.CMTableData.CMListMeasurementsBlockagePn)
                        {

                            // The fields are separated by pipes. The same string is logged and
                            // stored in FailedRecordsList, so the log and the list show identical
                            // text for each row.
                            string outputString = string.Format("Switch Name = {0}|TDM Usage = {1}|TDM Peak = {2}|TDM Blockage = {3}|PN Link Usage = {4}|PN Link Peak = {5}|PN Link Blockage = {6}", row.SwitchName, row.TDMUsage, row.TDMPeak, row.TDMBlockage, row.PNLinkUsage, row.PNLinkPeak, row.PNLinkBlockage);

                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity,
                                                            ruleStep.TopicName,
                                                            ruleStep.StepName,
                                                            string.Format("Step Failed for: {0}", outputString));

                            ruleStep.FailedRecordsList.Add(outputString);
                        }

                    }


                #endregion

                #region list measurements blockage sn today-peak

                if (CMTables.CMTableData.CMListMeasurementsBlockageSn == null || CMTables.CMTableData.CMListMeasurementsBlockageSn.Count == 0)
                    {
                        noSnBlockage = true;
                    }
                    else
                    {
                        // Set whether or not the PN section already failed; an exception in either
                        // loop still overrides it with InternalError.
                        cartSuccess = CARTSuccess.Failed;

                        foreach (CMListMeasurementsSnRow row in CMTables.CMTableData.CMListMeasurementsBlockageSn)
                        {

                            string outputString = string.Format("Switch Name = {0}|SN Link Usage = {1}|SN Link Blockage = {2}", row.SwitchName, row.SnLinkUsage, row.SnLinkBlockage);

                            
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity,
                                                            ruleStep.TopicName,
                                                            ruleStep.StepName,
                                                            string.Format("Step Failed for: {0}", outputString));

                            ruleStep.FailedRecordsList.Add(outputString);
                        }

                        
                    }

                #endregion

                // Both flags must be true, and each is set only in its own table's empty branch.
                if (noPnBlockage && noSnBlockage)
                {
                        RuleExecution.Instance.DoLog(CARTSeverity.Success,
                        ruleStep.TopicName,
                        ruleStep.StepName,
                        "No Blockages found! - 'list measurements blockage pn today-peak' and 'list measurements blockage sn today-peak' tables are empty.");

                        // The summary is written only on this all-clear path; failing rows produce
                        // per-row logs but no summary line here.
                        RuleExecution.Instance.DoSummaryLog(string.Empty, "Step run successfully - No blockages found!");

                }
            }
            catch (TableInUseException ex)
                {
                    // This handler comes before the general one so that the exception's own
                    // message reaches both the log and the summary.
                    RuleExecution.Instance.DoLog(CARTSeverity.Error,
                                                 ruleStep.TopicName,
                                                 ruleStep.StepName,
                                                 ex.Message);

                    RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                    cartSuccess = CARTSuccess.InternalError;
                }
                catch (Exception ex)
                {
                    // The log gets generic text while the summary gets the exception message. Rows
                    // already added to FailedRecordsList before the throw stay there.
                    RuleExecution.Instance.DoLog(CARTSeverity.Error,
                                                 ruleStep.TopicName,
                                                 ruleStep.StepName,
                                                 "An Exception has occurred. Step failed for all records.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                    cartSuccess = CARTSuccess.InternalError;

                }
            
            return cartSuccess;
        }

        /// <summary>
        /// Flags every occupancy row whose idle share is below 35, which means busy above 65
        /// percent. A missing or empty occupancy table is not a pass: it logs a warning and a
        /// summary and returns SkipCondition.
        /// </summary>
        private static CARTSuccess RunCheckProcessorUtilization(RuleStepDetails ruleStep)
        {
            CARTSuccess cartSuccess = CARTSuccess.Successful;
            

            try
            {
                #region error checking
                //check if the tables are populated
                if (CMTables.CMTableData.CMListMeasurementsOccupancy == null || CMTables.CMTableData.CMListMeasurementsOccupancy.Rows.Count == 0)
                {
                    //report a log and summary
                    RuleExecution.Instance.DoLog(CARTSeverity.Warning,
                                                 ruleStep.TopicName,
                                                 ruleStep.StepName,
                                                 "No records found to execute step! Either form 'list measurements occupancy busiest-intervals' not available in config or no data in that form.");


                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form 'list measurements occupancy busiest-intervals'!");
                    // Returning here bypasses the catch blocks and the final return.
                    return CARTSuccess.SkipCondition;
                }
                #endregion

                // The test is strictly less than 35. For example, IdleOccupancy 30 means 70% busy
                // and is flagged, while 35 means exactly 65% and is not.
                IEnumerable <CMListMeasurementsRow> utilizationAbove65 = CMTables.CMTableData.CMListMeasurementsOccupancy.Where(rec => ((rec.IdleOccupancy)<35));

                // Count() runs the lazy query once and the foreach below runs it again, so the
                // table is filtered twice.
                if(utilizationAbove65 != null && utilizationAbove65.Count() > 0)
                 {   cartSuccess = CARTSuccess.Failed;

                foreach (CMListMeasurementsRow rows in utilizationAbove65)
                    {
                        // Occupancy is worked out as 100 minus idle, so idle 22 prints 78%. The
                        // date part is printed as Month/Day/Hour:Min.
                        string outputString = string.Format("Switch Name = {0}|Occupancy = {1}%|Date of Occurance = {2}/{3}/{4}:{5}", rows.SwitchName, 100 - rows.IdleOccupancy, rows.Month, rows.Day, rows.Hour, rows.Min);

                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity,
                                                    ruleStep.TopicName,
                                                    ruleStep.StepName,
                                                string.Format("Step Failed for: {0}", outputString));

                            ruleStep.FailedRecordsList.Add(outputString);
                    }

                   

                }
                }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Error,
                                             ruleStep.TopicName,
                                             ruleStep.StepName,
                                             ex.Message);

                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                cartSuccess = CARTSuccess.InternalError;
            }
            catch (Exception ex)
            {
                // The log gets generic text while the summary carries the exception message.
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
