/*
 * Runs the single COS-Group audit step, which reports disabled features per COS group. For each
 * distinct group name in the COS-Group table, GetCOSGroupFeatureValue scans all rows of that group
 * for each of 21 named features and returns the positions of rows whose value is "n". Each feature
 * with at least one such row gets a log line, and the group is added once to the step's failed
 * list. Groups are never added to the passed list.
 */
using Galdevia.ProVision.CART.Data;
using System.Collections.Generic;
using System.Linq;
using static Galdevia.ProVision.CART.Data.CARTDataset;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Contains static methods which in turn contain the steps to be executed for each line item in form COS-Group.
    /// </summary>
    public static class COSGroupRuleExecution
    {
        /// <summary>
        /// Number of steps in the form
        /// </summary>
        public const int STEP_COUNT = 1;
        /// <summary>
        /// Only the exact step text "List of disabled features for COS group" runs a check; any
        /// other name returns Success with no logging.
        /// </summary>
        public static CARTSuccess RunStepForCOSGroup(RuleStepDetails ruleStep)
        {
            CARTSuccess cartSuccess = CARTSuccess.Success;

            switch (ruleStep.StepName)
            {
                case "List of disabled features for COS group":
                    cartSuccess = RunCOSListDisabledFeatures(ruleStep);
                    break;
            }

            return cartSuccess;
        }

        /// <summary>
        /// Checks the occurence of following step for records in form COS-Group:
        /// List of disabled features for COS group
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        public static CARTSuccess RunCOSListDisabledFeatures(RuleStepDetails ruleStep)
        {
            // Returns FailedForSomeRecords as soon as any feature in any group is disabled;
            // nothing is ever added to PassedRecordsList.
            CARTSuccess cartSuccess = CARTSuccess.Success;

            // These 21 names must match the case labels in GetCOSGroupFeatureValue character for
            // character, and they must be unique, because each one becomes a dictionary key below.
            string[] features = new string[]
            {
                "Auto Callback",
                "Call Fwd-All Calls",
                "Data Privacy",
                "Priority Calling",
                "Console Permissions",
                "Off-hook Alert",
                "Client Room",
                "Restrict Call Fwd-Off Net",
                "Call Forwarding Busy/DA",
                "Personal Station Access (PSA)",
                "Extended Forwarding All",
                "Extended Forwarding B/DA",
                "Trk-to-Trk Transfer Override",
                "QSIG Call Offer Originations",
                "Contact Closure Activation",
                "VIP Caller",
                "Masking CPN/Name Override",
                "Call Forwarding Enhanced",
                "Priority Ip Video",
                "Ad-hoc Video Conferencing",
                "MOC Control"
            };

            try
            {
                // A null or empty COS-Group table ends the step with NoActionRequired before any
                // group is examined.
                if (CMTables.CMTableData.CMCOSGroup == null || CMTables.CMTableData.CMCOSGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form COS-Group not available in config or no data in that form.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form COS-Group!");
                    return CARTSuccess.NoActionRequired;
                }

                // The anonymous-type projection plus Distinct yields each COS group name once,
                // even when the group spans several table rows.
                var result = (from rec in CMTables.CMTableData.CMCOSGroup
                              select new { COS = rec.COSGroup })
                             .Distinct()
                             .ToList();


                foreach (var cosRec in result)
                {
                    // A fresh report per group maps each feature name to its failing row
                    // positions. A duplicate feature name in the array would make Add throw, and
                    // the general catch would then fail the whole step.
                    Dictionary<string, string> dictionaryReport = new Dictionary<string, string>();

                    //Prepare records that fails to comply with step
                    for (int item = 0; item < features.Length; item++)
                    {
                        // An empty string means no row of this group has the feature set to "n".
                        string failingRecords = GetCOSGroupFeatureValue(cosRec.COS, features[item]);
                        dictionaryReport.Add(features[item], failingRecords);
                    }

                    //Loop through features in step to check which have failed records. 
                    for (int item = 0; item < features.Length; item++)
                    {
                        // Only features with a non-empty list of row positions are reported.
                        if (!string.IsNullOrEmpty(dictionaryReport[features[item].ToString()]))
                        {
                            cartSuccess = CARTSuccess.FailedForSomeRecords;

                            // The Contains check keeps a group from being added once for every
                            // failing feature.
                            if (!ruleStep.FailedRecordsList.Contains(cosRec.COS))
                            {
                                ruleStep.FailedRecordsList.Add(cosRec.COS);
                            }

                            // One line per disabled feature, for example "Auto Callback disabled
                            // in COS Group 2 for records: 0,3".
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                                            string.Format("{0} disabled in COS Group {1} for records: {2}",
                                                            features[item].ToString(), cosRec.COS, dictionaryReport[features[item].ToString()]));
                        }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException tableInUseException)
            {
                // A table-in-use condition fails the whole step, and its message goes to both the
                // detail log and the summary log.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, tableInUseException.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, tableInUseException.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }
            catch (System.Exception exception)
            {
                // Any other exception fails all records, and only the summary log carries the
                // exception's message.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + exception.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }


            return cartSuccess;
        }

        /// <summary>
        /// Gets the feature name and its value for the string passed as COS GROUP
        /// </summary>
        /// <param name="cosGroup"></param>
        /// <param name="featureName"></param>
        /// <returns></returns>
        private static string GetCOSGroupFeatureValue(string cosGroup, string featureName)
        {
            // Declared outside the loop and overwritten for each row, because every name in the
            // feature array has a case below.
            string value = string.Empty;
            string failingCOSGroups = string.Empty;

            // A null or empty feature name reports no failing rows.
            if (string.IsNullOrEmpty(featureName))
            {
                return string.Empty;
            }

            // Collects the rows of this group in table order by exact name match. The reported
            // numbers are positions in this filtered list, not in the table: if the group's rows
            // sit at table rows 4 and 9, they are reported as 0 and 1.
            List<CARTDataset.CMCosGroupRow> cosGroupList = (from rec in CMTables.CMTableData.CMCOSGroup
                                                            where (rec.COSGroup == cosGroup)
                                                            select rec).ToList();

            for (int i = 0; i < cosGroupList.Count(); i++)
            {
                switch (featureName)
                {
                    case "Auto Callback": value = cosGroupList[i].AutoCallback; break;
                    case "Call Fwd-All Calls": value = cosGroupList[i].CallFwdAllCalls; break;
                    case "Data Privacy": value = cosGroupList[i].DataPrivacy; break;
                    case "Priority Calling": value = cosGroupList[i].PriorityCalling; break;
                    case "Console Permissions": value = cosGroupList[i].ConsolePermissions; break;
                    case "Off-hook Alert": value = cosGroupList[i].OffHookAlert; break;
                    case "Client Room": value = cosGroupList[i].ClientRoom; break;
                    case "Restrict Call Fwd-Off Net": value = cosGroupList[i].RestrictCallFwdOffNet; break;
                    case "Call Forwarding Busy/DA": value = cosGroupList[i].CallForwardingBusyDA; break;
                    case "Personal Station Access (PSA)": value = cosGroupList[i].PersonalStationAccess; break;
                    case "Extended Forwarding All": value = cosGroupList[i].ExtendedForwardingAll; break;
                    case "Extended Forwarding B/DA": value = cosGroupList[i].ExtendedForwardingBDA; break;
                    case "Trk-to-Trk Transfer Override": value = cosGroupList[i].TrkToTrkTransferOverride; break;
                    case "QSIG Call Offer Originations": value = cosGroupList[i].QSIGCallOfferOriginations; break;
                    case "Contact Closure Activation": value = cosGroupList[i].ContactClosureActivation; break;
                    case "VIP Caller": value = cosGroupList[i].VIPCaller; break;
                    case "Masking CPN/Name Override": value = cosGroupList[i].MaskingCPNOverride; break;
                    case "Call Forwarding Enhanced": value = cosGroupList[i].CallForwardingEnhanced; break;
                    case "Priority Ip Video": value = cosGroupList[i].PriorityIpVideo; break;
                    case "Ad-hoc Video Conferencing": value = cosGroupList[i].AdhocVideoConferencing; break;
                    case "MOC Control": value = cosGroupList[i].MocControl; break;
                }

                // Only the exact lowercase "n" counts as disabled.
                if (value == "n")
                {
                    // Appends the row position to a comma-separated list. Rows 0 and 3 failing
                    // give "0" and then "0,3".
                    failingCOSGroups = string.IsNullOrEmpty(failingCOSGroups) ?
                                            i.ToString() : string.Format("{0},{1}", failingCOSGroups, i.ToString());
                }
            }
            return failingCOSGroups;
        }
    }
}
