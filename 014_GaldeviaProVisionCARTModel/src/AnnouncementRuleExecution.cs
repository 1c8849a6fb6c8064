/*
 * Runs announcement-related audit steps against the currently selected configuration's tables and
 * reports each step's outcome as a CARTSuccess value. RunStepForAnnouncement picks one of two
 * private checks by the step's display name. Both checks read CMTables.CMTableData, which
 * CMTables.SwitchToConfig must have set first. They write detail lines through
 * RuleExecution.Instance.DoLog and add offending announcement extensions to
 * ruleStep.FailedRecordsList. Exceptions do not leave either check: a TableInUseException or any
 * other exception is logged as Critical and the result becomes Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.CART.Model
{
    public class AnnouncementRuleExecution
    {
        /// <summary>
        /// StepName must match a case label exactly and with the same case; any other name falls
        /// through the default branch and returns Success without running a check.
        /// </summary>
        public static CARTSuccess RunStepForAnnouncement(RuleStepDetails ruleStep)
        {
            CARTSuccess returnValue = CARTSuccess.Success;
            switch (ruleStep.StepName)
            {
                case "Announcements not configured in announcement groups":
                    returnValue = RunGroupConfigurationCheck(ruleStep);
                    break;

                case "Announcement Blockage Check":
                    returnValue = RunBlockageCheck(ruleStep);
                    break;

                default:
                    break;
            }
            return returnValue;
        }


        /// <summary>
        /// Flags every announcement whose GroupOrBoard does not name an existing audio group. If
        /// either the announcement table or the audio-group table is missing or has no rows, the
        /// step returns RuleNotApplicable instead of passing or failing. One offender is enough to
        /// make the result Failure, but the loop keeps going so that every offending extension is
        /// logged and collected.
        /// </summary>
        private static CARTSuccess RunGroupConfigurationCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess returnValue = CARTSuccess.Success;
            try
            {
                if (CMTables.CMTableData.CMAnnouncement == null
                    || CMTables.CMTableData.CMAnnouncement.Rows.Count == 0
                    || CMTables.CMTableData.CMAudioGroup == null
                    || CMTables.CMTableData.CMAudioGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Warning, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Announcement/Audio-group not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form Announcement/Audio-group!");
                    returnValue = CARTSuccess.RuleNotApplicable;
                }
                else
                {
                    // Builds the valid names in the same form that announcements use, for example
                    // an audio group with Number 5 becomes "G5".
                    List<string> AudioGroup = new List<string>();
                    foreach (var announcementGroup in CMTables.CMTableData.CMAudioGroup)
                    {
                        AudioGroup.Add("G" + announcementGroup.Number);
                    }

                    foreach (var announcement in CMTables.CMTableData.CMAnnouncement)
                    {
                        // The value is upper-cased before the prefix test and the lookup, so an
                        // entry of "g5" is tested as "G5".
                        if (!string.IsNullOrEmpty(announcement.GroupOrBoard) && announcement.GroupOrBoard.ToUpper().StartsWith("G"))
                        {
                            if (!AudioGroup.Contains(announcement.GroupOrBoard.ToUpper()))
                            {
                                returnValue = CARTSuccess.Failure;
                                RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                        string.Format("Step Failed for Extension : {0}, Group : {1} is an invalid audio-group.", announcement.Extension, announcement.GroupOrBoard));
                                ruleStep.FailedRecordsList.Add(announcement.Extension);
                            }
                        }
                        else
                        {
                            // This branch runs for an empty or null GroupOrBoard as well as for a
                            // board location, so both cases are logged with the Board wording.
                            returnValue = CARTSuccess.Failure;
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                    string.Format("Step Failed for Extension : {0}, Board : {1}", announcement.Extension, announcement.GroupOrBoard));
                            ruleStep.FailedRecordsList.Add(announcement.Extension);
                        }
                    }
                }
            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Critical, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                returnValue = CARTSuccess.Error;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Critical, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                returnValue = CARTSuccess.Error;
            }
            return returnValue;
        }


        /// <summary>
        /// Finds announcement boards whose all-ports-busy count in yesterday's peak measurements is
        /// above zero, then reports the announcements stored on those boards. Missing announcement
        /// data gives RuleNotApplicable. Missing measurement data returns Success at once, with no
        /// log or summary line.
        /// </summary>
        private static CARTSuccess RunBlockageCheck(RuleStepDetails ruleStep)
        {
            CARTSuccess returnValue = CARTSuccess.Success;
            List<string> failedPorts = new List<string>();
            try
            {
                if (CMTables.CMTableData.CMAnnouncement == null
                    || CMTables.CMTableData.CMAnnouncement.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Warning, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Announcement not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form Announcement!");
                    returnValue = CARTSuccess.RuleNotApplicable;
                }
                else if (CMTables.CMTableData.CMMeasurementsAnnouncementIntegAllYesterdayPeak == null
                        || CMTables.CMTableData.CMMeasurementsAnnouncementIntegAllYesterdayPeak.Rows.Count == 0)
                {
                    return returnValue;
                }
                else
                {
                    int portbusy = 0;
                    foreach (var announcement in CMTables.CMTableData.CMMeasurementsAnnouncementIntegAllYesterdayPeak)
                    {
                        // Only a value that parses as an integer greater than zero counts. For
                        // example "3" fails the board, while "0", an empty string or non-numeric
                        // text is ignored.
                        if (!string.IsNullOrEmpty(announcement.AllPortsBusyInPeriod) && int.TryParse(announcement.AllPortsBusyInPeriod, out portbusy) && portbusy > 0)
                        {
                            returnValue = CARTSuccess.Failure;
                            // Board names are stored lower-cased so that the later match against
                            // GroupOrBoard ignores case.
                            failedPorts.Add(announcement.Board.ToLower());
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                        string.Format("Step failed for - Board : {0}, All Port Busy in Period: {1}", announcement.Board, announcement.AllPortsBusyInPeriod));
                        }
                    }

                    // A board can fail and still add no failed record if no announcement lists it;
                    // the result stays Failure either way.
                    if (returnValue == CARTSuccess.Failure)
                    {
                        // Maps blocked boards back to the announcements stored on them, so failed
                        // records are extensions, not boards. A row with a null GroupOrBoard is
                        // skipped.
                        var announcements = CMTables.CMTableData.CMAnnouncement.Where(rec => rec.GroupOrBoard != null && failedPorts.Contains(rec.GroupOrBoard.ToLower()));
                        foreach (var announcement in announcements)
                        {
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                        string.Format("Step failed for - Announcement Extension : {0}, Board : {1}", announcement.Extension, announcement.GroupOrBoard));
                            ruleStep.FailedRecordsList.Add(announcement.Extension);
                        }
                    }
                }
            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Critical, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                returnValue = CARTSuccess.Error;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Critical, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                returnValue = CARTSuccess.Error;
            }
            return returnValue;
        }
    }
}
