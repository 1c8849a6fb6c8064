/*
 * Checks that location references in the configuration tables held in CMTables.CMTableData are
 * consistent. Three steps confirm that each AAR Analysis, ARS Analysis or Dialplan Analysis row
 * names a location number that exists in Locations, or the literal "all". A fourth step confirms
 * that each location's proxy selection route pattern leads to a SIP trunk group.
 * RunStepForLocations picks the step by name. Each step returns UNKNOWN if a form it needs is null
 * or empty, adds row identifiers to the step's passed and failed lists, logs through
 * RuleExecution.Instance, and turns any caught exception into ERROR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.CART.Model
{
    public static class LocationsRuleExecution
    {
        #region declarations

        /// <summary>
        /// Equals the number of step names that the switch in RunStepForLocations handles.
        /// </summary>
        public const int STEP_COUNT = 4;
        #endregion

        #region public functions
        /// <summary>
        /// Call the corresponding function based on the step name of the rule step
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        public static CARTSuccess RunStepForLocations(RuleStepDetails ruleStep)
        {
            // Starts as PASS, so a step name that matches none of the four cases returns PASS
            // without running any check or touching the record lists.
            CARTSuccess isStepPassed = CARTSuccess.PASS;

            switch (ruleStep.StepName)
            {
                case RuleSteps.AarRefAdminLocations:
                    isStepPassed = RunAarRefAdminLocations(ruleStep);
                    break;
                case RuleSteps.ArsRefAdminLocations:
                    isStepPassed = RunArsRefAdminLocations(ruleStep);
                    break;
                case RuleSteps.DialplanRefAdminLocations:
                    isStepPassed = RunDialplanRefAdminLocations(ruleStep);
                    break;
                case RuleSteps.NoProxySelRouteSipTrunk:
                    isStepPassed = RunNoProxySelectionRouteSipTrunk(ruleStep);
                    break;
            }
            return isStepPassed;
        }
        #endregion

        #region private functions

        /// <summary>
        /// Checks that every location has a proxy selection route pattern whose route pattern row
        /// names a SIP trunk group. Returns UNKNOWN when Locations or TrunkGroup is empty,
        /// FAIL if any location fails, and ERROR on an exception.
        /// </summary>
        private static CARTSuccess RunNoProxySelectionRouteSipTrunk(RuleStepDetails ruleStep)
        {
            // After any location sets this to FAIL, it stays FAIL for the rest of the loop. Only
            // the catch blocks replace it, with ERROR.
            var isStepPassed = CARTSuccess.PASS;
            List<string> sipTrunkGroups = new List<string>();
            // Every branch of the classification below reassigns valid before it is read, so one
            // location's verdict never carries over to the next.
            bool valid = false;
            try
            {
                // Locations is checked before TrunkGroup. When both are empty, only the Locations
                // message is logged, and the step returns UNKNOWN without reading TrunkGroup.
                if (CMTables.CMTableData.CMLocations == null || CMTables.CMTableData.CMLocations.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Locations not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form Locations!");
                    return CARTSuccess.UNKNOWN;
                }
                else if (CMTables.CMTableData.CMTrunkGroup == null || CMTables.CMTableData.CMTrunkGroup.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form TrunkGroup not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form TrunkGroup!");
                    return CARTSuccess.UNKNOWN;
                }
                else
                {
                    // Fetching all the sip trunks
                    sipTrunkGroups = CMTables.CMTableData.CMTrunkGroup.Where(tg => tg.GroupType.ToLower() == "sip").Select(tg => tg.GroupNumber).Distinct().ToList();
                    // With no SIP groups the step passes without examining any location. The SIP
                    // list is also used by the later trunk check, which accepts only SIP
                    // groups.
                    if(sipTrunkGroups == null || sipTrunkGroups.Count == 0)
                    {
                        RuleExecution.Instance.DoLog(CARTSeverity.INFO, ruleStep.TopicName, ruleStep.StepName, "No SIP Trunks are present.");
                        return isStepPassed;
                    }

                    // Each location lands in exactly one of PassedRecordsList or
                    // FailedRecordsList, keyed by its LocationNumber, and a FAIL for one location
                    // does not stop the loop from checking the rest.
                    foreach (var locRecord in CMTables.CMTableData.CMLocations)
                    {
                        // A null or empty pattern fails straight away, before any RoutePattern
                        // lookup is made for that location.
                        if (string.IsNullOrEmpty(locRecord.ProxySelectionRoutePattern))
                        {
                            // Mark as fail
                            isStepPassed = CARTSuccess.FAIL;
                            ruleStep.FailedRecordsList.Add(locRecord.LocationNumber);
                            RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName, $"Location '{locRecord.LocationNumber}' does not have 'ProxySelectionRoutePattern' set.");
                            continue;
                        }

                        // Only the first RoutePattern row whose Route exactly equals the
                        // location's pattern is used; later rows with the same Route are never
                        // looked at.
                        var rp = CMTables.CMTableData.CMRoutePattern
                            .Where(r => r.Route == locRecord.ProxySelectionRoutePattern)
                            .Select(r => new
                            {
                                route = r.Route,
                                trunkGroup = r.TGNumber
                            }).FirstOrDefault();

                        // A pattern that is missing from RoutePattern, has an empty TGNumber, or
                        // names a group that is not a SIP trunk group all count as invalid.
                        if (rp == null)
                        {
                            valid = false;
                        }
                        else if (!String.IsNullOrEmpty(rp.trunkGroup))
                        {
                            // For example, with sipTrunkGroups ["1"], a matched route row with
                            // TGNumber "1" makes the location pass, while TGNumber "2" makes it
                            // fail. The match is exact and case-sensitive.
                            if(sipTrunkGroups.Contains(rp.trunkGroup))

                            {
                                valid = true;
                            }
                            else
                            {
                                valid = false;
                            }
                        }
                        else
                        {
                            valid = false;
                        }

                        if (valid)
                        {
                            ruleStep.PassedRecordsList.Add(locRecord.LocationNumber);
                            RuleExecution.Instance.DoLog(CARTSeverity.INFO, ruleStep.TopicName, ruleStep.StepName, $"Location '{locRecord.LocationNumber}' with ProxySelectionRoutePattern '{locRecord.ProxySelectionRoutePattern}' passed.");
                            continue;
                        }
                        else
                        {
                            // Mark as fail
                            isStepPassed = CARTSuccess.FAIL;
                            ruleStep.FailedRecordsList.Add(locRecord.LocationNumber);
                            RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName, $"Location '{locRecord.LocationNumber}' with ProxySelectionRoutePattern '{locRecord.ProxySelectionRoutePattern}' failed.");
                            continue;
                        }
                    }
                }
            }
            catch (TableInUseException ex)
            {
                // Any entries already added to PassedRecordsList or FailedRecordsList before the
                // exception stay in place. The returned result becomes ERROR even if a FAIL was
                // recorded earlier.
                RuleExecution.Instance.DoLog(CARTSeverity.CRITICAL, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                isStepPassed = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                // For any other exception, the detailed log gets a fixed message at CRITICAL
                // severity. The exception's own text goes only into the summary log.
                RuleExecution.Instance.DoLog(CARTSeverity.CRITICAL, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                isStepPassed = CARTSuccess.ERROR;
            }
            return isStepPassed;
        }

        /// <summary>
        /// Checks that every Dialplan Analysis row names an administered location, meaning its
        /// LocationNumber appears in Locations or equals "all". Rows are recorded in the passed and
        /// failed lists by their DialedString.
        /// </summary>
        private static CARTSuccess RunDialplanRefAdminLocations(RuleStepDetails ruleStep)
        {
            var isStepPassed = CARTSuccess.PASS;
            List<string> doesDialPlanLocExist = new List<string>();
            try
            {
                // Dialplan Analysis is checked before Locations. If either form is empty, the step
                // returns UNKNOWN before any row is examined or recorded.
                if (CMTables.CMTableData.CMDialplanAnalysis == null || CMTables.CMTableData.CMDialplanAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Dialplan Analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form Dialplan Analysis!");
                    return CARTSuccess.UNKNOWN;
                }
                else if (CMTables.CMTableData.CMLocations == null || CMTables.CMTableData.CMLocations.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Locations not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form Locations!");
                    return CARTSuccess.UNKNOWN;
                }
                else
                {
                    // Builds the distinct set of administered location numbers. Each analysis
                    // row's location is then looked up in it with List.Contains, which scans the
                    // list once per row.
                    doesDialPlanLocExist = CMTables.CMTableData.CMLocations.Select(loc => loc.LocationNumber).Distinct().ToList();
                    var dialPlanData = CMTables.CMTableData.CMDialplanAnalysis.Select(rec => new
                    {
                        dialedString = rec.DialedString,
                        callType = rec.CallType,
                        location = rec.LocationNumber
                    });

                    foreach (var variable in dialPlanData)
                    {
                        // For example, with Locations {"1", "2"}: a row with location "2" passes,
                        // and "all" passes by exact match. A row with "3" or "ALL" fails, because
                        // both comparisons are case-sensitive.
                        if(doesDialPlanLocExist.Contains(variable.location) ||variable.location == "all")
                        {
                            // Each row adds its DialedString, so a dialed string that appears on
                            // several rows is listed once per row.
                            ruleStep.PassedRecordsList.Add(variable.dialedString);
                            RuleExecution.Instance.DoLog(CARTSeverity.INFO, ruleStep.TopicName, ruleStep.StepName,
                                $"DialedString '{variable.dialedString}' with calltype '{variable.callType}' refers to administered location: {variable.location}");
                        }
                        else
                        {
                            // Failures are logged at the step's own severity, while passes are
                            // always logged at INFO.
                            isStepPassed = CARTSuccess.FAIL;
                            ruleStep.FailedRecordsList.Add(variable.dialedString);
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                            $"DialedString '{variable.dialedString}' with calltype '{variable.callType}' refers to un-administered location: {variable.location}");
                        }
                    }
                }
            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.CRITICAL, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                isStepPassed = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.CRITICAL, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                isStepPassed = CARTSuccess.ERROR;
            }
            return isStepPassed;
        }

        /// <summary>
        /// Applies the same administered-location check to ARS Analysis rows, using their Location
        /// field. The route pattern appears only in the log text and plays no part in the decision.
        /// </summary>
        private static CARTSuccess RunArsRefAdminLocations(RuleStepDetails ruleStep)
        {
            var isStepPassed = CARTSuccess.PASS;
            List<string> doesArsLocExists = new List<string>();
            try
            {
                // ARS Analysis is checked before Locations. An empty form in either returns
                // UNKNOWN, and nothing is added to the record lists.
                if (CMTables.CMTableData.CMArsAnalysis == null || CMTables.CMTableData.CMArsAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form ARS Analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form ARS Analysis!");
                    return CARTSuccess.UNKNOWN;
                }
                else if (CMTables.CMTableData.CMLocations == null || CMTables.CMTableData.CMLocations.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName,
                       "No records found to execute step! Either form Locations not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form Locations!");
                    return CARTSuccess.UNKNOWN;
                }
                else
                {
                    // Distinct location numbers from Locations. Together with the literal "all",
                    // they are the only values an ARS row's location may take and still pass.
                    doesArsLocExists = CMTables.CMTableData.CMLocations.Select(loc => loc.LocationNumber).Distinct().ToList();
                    var arsData = CMTables.CMTableData.CMArsAnalysis.Select(rec => new
                    {
                        dialedString = rec.DialedString,
                        routePattern = rec.RoutePattern,
                        location = rec.Location
                    });

                    foreach (var variable in arsData)
                    {
                        // The "all" comparison is exact, so a value such as "All" passes only if
                        // Locations itself contains that exact string.
                        if(doesArsLocExists.Contains(variable.location) || variable.location == "all")
                        {
                            ruleStep.PassedRecordsList.Add(variable.dialedString);
                            RuleExecution.Instance.DoLog(CARTSeverity.INFO, ruleStep.TopicName, ruleStep.StepName,
                                $"DialedString '{variable.dialedString}' with route-pattern '{variable.routePattern}' refers to administered location: {variable.location}");
                        } 
                        else
                        {
                            // Any single unmatched row makes the whole step FAIL. Later matching
                            // rows are still recorded as passed, but they do not restore PASS.
                            isStepPassed = CARTSuccess.FAIL;
                            ruleStep.FailedRecordsList.Add(variable.dialedString);
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                            $"DialedString '{variable.dialedString}' with route-pattern '{variable.routePattern}' refers to un-administered location: {variable.location}");
                        }
                    }
                }
            }
            catch (TableInUseException ex)
            {
                // Rows processed before the exception keep their entries in the passed and failed
                // lists, and the result becomes ERROR.
                RuleExecution.Instance.DoLog(CARTSeverity.CRITICAL, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                isStepPassed = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.CRITICAL, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                isStepPassed = CARTSuccess.ERROR;
            }
            return isStepPassed;
        }
        /// <summary>
        /// Applies the same administered-location check to AAR Analysis rows. As in the ARS step,
        /// RoutePattern is carried only into the log messages.
        /// </summary>
        private static CARTSuccess RunAarRefAdminLocations(RuleStepDetails ruleStep)
        {
            var isStepPassed = CARTSuccess.PASS;
            List<string> doesAarLocExist = new List<string>();
            try
            {
                // AAR Analysis is checked before Locations, so an empty AAR form is reported first
                // even when Locations is also empty.
                if (CMTables.CMTableData.CMAarAnalysis == null || CMTables.CMTableData.CMAarAnalysis.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form AAR Analysis not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form AAR Analysis!");
                    return CARTSuccess.UNKNOWN;
                }
                else if (CMTables.CMTableData.CMLocations == null || CMTables.CMTableData.CMLocations.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.MINOR, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form Locations not available in config or no data in that form.");
                    RuleExecution.Instance.DoSummaryLog(string.Empty,
                        "Step failed as no record was found in the form Locations!");
                    return CARTSuccess.UNKNOWN;
                }
                else
                {
                    // Distinct location numbers from Locations, used for the membership test on
                    // each AAR row below.
                    doesAarLocExist = CMTables.CMTableData.CMLocations.Select(loc => loc.LocationNumber).Distinct().ToList();

                    var aarData= CMTables.CMTableData.CMAarAnalysis.Select(rec => new
                    {
                        dialedString = rec.DialedString,
                        routePattern = rec.RoutePattern,
                        location = rec.Location
                    });

                    foreach (var variable in aarData)
                    {
                        // For example, with Locations {"10"}, a row with location "10" or "all"
                        // passes, and a row with "11" fails and is logged at the step's severity.
                        if(doesAarLocExist.Contains(variable.location) || variable.location == "all")
                        {
                            ruleStep.PassedRecordsList.Add(variable.dialedString);
                            RuleExecution.Instance.DoLog(CARTSeverity.INFO, ruleStep.TopicName, ruleStep.StepName, 
                                $"DialedString '{variable.dialedString}' with route-pattern '{variable.routePattern}' refers to administered location: {variable.location}");
                        }
                        else
                        {
                            // Once set, FAIL is kept for the rest of the loop; only an exception
                            // can change it, to ERROR.
                            isStepPassed = CARTSuccess.FAIL;
                            ruleStep.FailedRecordsList.Add(variable.dialedString);
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, 
                                $"DialedString '{variable.dialedString}' with route-pattern '{variable.routePattern}' refers to un-administered location: {variable.location}");
                        }
                    }
                }
            }
            catch (TableInUseException ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.CRITICAL, ruleStep.TopicName, ruleStep.StepName, ex.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, ex.Message);
                isStepPassed = CARTSuccess.ERROR;
            }
            catch (Exception ex)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.CRITICAL, ruleStep.TopicName, ruleStep.StepName,
                    "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + ex.Message);
                isStepPassed = CARTSuccess.ERROR;
            }
            return isStepPassed;
        }
        #endregion
    }
}
