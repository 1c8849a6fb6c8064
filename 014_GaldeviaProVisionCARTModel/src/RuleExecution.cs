/*
 * Runs rule checks topic by topic and reports each step's outcome through events and log output.
 * RunStepsForTopics is the entry point. It counts the non-empty steps, then walks each topic: it
 * raises TopicToRun, runs each step through RunPreDefinedStep or RunUserDefinedStep, raises
 * StepRun, and finally raises TopicRun with a combined result. Cancellation works through the
 * StopExecution and ExecutionStopped flags, which share one lock. GetOverallSuccess and HasSuccess
 * summarize whatever array was last assigned to Success, since RunStepsForTopics only returns its
 * result. CARTProject wraps a ProjectDataset and registers it with the shared CARTAbstractDataset
 * when it is constructed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonData;
namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Executes all defined rules
    /// Provides events about progress and results
    /// Is based on a singleton concept
    /// </summary>
    public class RuleExecution
    {
        // singleton instance
        private static readonly RuleExecution mInstance = new RuleExecution();

        // indicates if running talbes should be stopped
        private bool stopExecution = false;
      
        /// <summary>
        /// Set by RunStepsForTopics once a stop request is honored. After that, the next non-empty
        /// step is marked Canceled and the final "Finished!" progress report is suppressed.
        /// </summary>
        private bool executionStopped = false;

        // stores information about all executerd rules
        private string stepName;
        private string ruleName;
        private CARTSeverity severity;
        private string config;
        /// <summary>
        /// Jagged layout: one inner array per topic and one entry per step, in the order of the
        /// topics and steps given to RunStepsForTopics. Until assigned it is null, and the foreach
        /// loops in GetOverallSuccess and HasSuccess would then throw NullReferenceException.
        /// </summary>
        private CARTSuccess[][] success;

        /// <summary>
        /// Indicates if execution should be stopped
        /// Is thread safe
        /// </summary>
        public bool StopExecution
        {
            get
            {
                // The getter and setter take the same instance lock as ExecutionStopped, so a stop
                // request set from another thread is seen by the running step loop.
                lock (this)
                {
                    return stopExecution;
                }
            }
            set
            {
                lock (this)
                {
                    stopExecution = value;
                }
            }
        }

        /// <summary>
        /// Indicates if execution has been stopped
        /// Is thread safe
        /// </summary>
        public bool ExecutionStopped
        {
            get
            {
                lock (this)
                {
                    return executionStopped;
                }
            }
            set
            {
                lock (this)
                {
                    executionStopped = value;
                }
            }
        }
        /// <summary>
        /// Access to all executed rules result summaries
        /// </summary>
        public CARTSuccess[][] Success
        {
            get
            {
                return success;
            }
            set
            {
                success = value;
            }
        }

        /// <summary>
        /// Name of the last executed rule step result
        /// </summary>
        public string StepName
        {
            get
            {
                return stepName;
            }
            set
            {
                stepName = value;
            }
        }

        /// <summary>
        /// Name of the last executed rule result
        /// </summary>
        public string RuleName
        {
            get
            {
                return ruleName;
            }
            set
            {
                ruleName = value;
            }
        }

        public CARTSeverity StepSeverity
        {
            get
            { 
                return severity;
            }
            set
            {
                severity = value;
            }
        }

        /// <summary>
        /// Name of the last executed rule config
        /// </summary>
        public string ConfigName
        {
            // Write-only; the stored name is read back only by FullConfigPath.
            set
            {
                config = value;
            }
        }

        /// <summary>
        /// Path of the full config
        /// </summary>
        public string FullConfigPath
        {
            get
            {
                // The config name is resolved relative to the projects path. If ConfigName was
                // never set, config is null and Path.Combine throws ArgumentNullException.
                return Path.Combine(BaseConfig.PVProjectsPath, config);
            }
        }

        /// <summary>
        /// Singleton accesser
        /// </summary>
        public static RuleExecution Instance
        {
            get
            {
                // Created once by the static field initializer, so every caller shares the same
                // flags, results and event subscribers.
                return mInstance;
            }
        }

        /// <summary>
        /// Event registration
        /// </summary>
        
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Event registration delegate
        /// </summary>
        public delegate void LogEventDelegate(CARTSeverity severity, string config, string sTopic, string sStep, string sDesc);
        /// <summary>
        /// Event registration
        /// </summary>
        public event LogEventDelegate LogEvent;

        /// <summary>
        /// Event registration delegate
        /// </summary>
        public delegate void StepRunDelegate(string sTopic, string sStep, CARTSuccess success,int ConfigIndex);
        /// <summary>
        /// Event registration
        /// </summary>
        public event StepRunDelegate StepRun;

        /// <summary>
        /// Raised by AfterTopic with the topic's combined result, computed only when there is a
        /// subscriber.
        /// </summary>
        public delegate void TopicRunDelegate(string sTopic, CARTSuccess success);

        public event TopicRunDelegate TopicRun;

        /// <summary>
        /// Raised by BeforeTopic before the first step of a non-empty topic runs.
        /// </summary>
        public delegate void TopicToRunDelegate(string sTopic);

        public event TopicToRunDelegate TopicToRun;

        /// <summary>
        /// Run a pre defined rule step
        /// </summary>
        /// <param name="ruleStep">step description</param>
        /// <returns>result of running step</returns>

        public CARTSuccess RunPreDefinedStep(RuleStepDetails ruleStep)
        {
            // If TopicName matches none of the cases below, this freshly constructed default is
            // returned unchanged and no executor runs.
            CARTSuccess ret = new CARTSuccess();

            // Start logging, result logging and summary lines are all skipped for "Solution Level
            // Checks". This exact string must match in both checks and in the switch case.
            if (ruleStep.TopicName != "Solution Level Checks")
            {
                DoLog(CARTSeverity.Information, ruleStep.TopicName, ruleStep.StepName, "Step execution started.");
                DoSummaryLog(string.Empty, string.Format("Rule Name: {0}", ruleStep.TopicName));
                DoSummaryLog(string.Empty, string.Format("Step Name: {0}", ruleStep.StepName));
                DoSummaryLog(string.Empty, string.Format("Description: {0}", ruleStep.Description));
            }
            // Dispatches on the exact, case-sensitive topic name to the static executor for that
            // topic.
            switch (ruleStep.TopicName)
            {
                case "Route-Pattern":
                    ret = RoutePatternRuleExecution.RunStepForRoutePattern(ruleStep);
                    break;
                case "Trunk Groups":
                    ret = TrunkGroupRuleExecution.RunStepForTrunkGroup(ruleStep);
                    break;
                case "Locations":
                    ret = LocationsRuleExecution.RunStepForLocations(ruleStep);
                    break;
                case "Dialplan":
                    ret = DialPlanRuleExecution.RunStepForDialPlan(ruleStep);
                    break;
                case "IP Network Region":
                    ret = IPNetworkRegionRuleExecution.RunStepForIPNetworkRegion(ruleStep);
                    break;
                case "ARS-AAR":
                    ret = ARSAARRuleExecution.RunStepForARSAAR(ruleStep);
                    break;
                case "COS Group":
                    ret = COSGroupRuleExecution.RunStepForCOSGroup(ruleStep);
                    break;
                case "COR":
                    ret = CORRuleExecution.RunStepForCOR(ruleStep);
                    break;
                case "IP-Codec-Set":
                    ret = IpCodecSetRuleExecution.RunStepForIPCodecSet(ruleStep);
                    break;
                case "Solution Level Checks":
                    ret = SLCRuleExecution.RunStepForSolutionLevelChecks(ruleStep);
                    break;
                case "Signaling Group":
                    ret = SignalingGroupRuleExecution.RunStepForSignalingGroup(ruleStep);
                    break;
                case "System Parameters":
                    ret = SystemParametersRuleExecution.RunStepForSystemParameters(ruleStep);
                    break;
                case "Remote Access":
                    ret = RemoteAccessRuleExecution.RunStepForRemoteAccess(ruleStep);
                    break;
                case "Node Names IP":
                    ret = NodeNamesIPRuleExecution.RunStepForNodeNamesIP(ruleStep);
                    break;
                case "IPserver Interface":
                    ret = IPServerInterfaceRuleExecution.RunStepForIPServerInterface(ruleStep);
                    break;
                case "Announcements":
                    ret = AnnouncementRuleExecution.RunStepForAnnouncement(ruleStep);
                    break;
                case "Measurements":
                    ret = MeasurementsRuleExecution.RunStepForMeasurements(ruleStep);
                    break;
                case "Platform Checks":
                    ret = PlatformChecksRuleExecution.RunStepForPlatformChecks(ruleStep);
                    break;
            }

            if (ruleStep.TopicName != "Solution Level Checks")
            {
                if (ret == CARTSuccess.OK)
                {
                    DoLog(CARTSeverity.Information, ruleStep.TopicName, ruleStep.StepName, "Step completed successfully.");
                    DoSummaryLog(string.Empty, "Step completed successfully.");
                }
                else if (ret == CARTSuccess.FailedSome)
                {
                    string strValue = string.Empty;
                    // Builds a suffix such as "with Pattern = 1, 2". For example, KeyFieldValue
                    // "Pattern" with failed records "1", "2", "1" is reduced to "1", "2".
                    if (ruleStep.FailedRecordsList.Count != 0)
                    {
                        int currentIndex = 0;
                        strValue = string.Format("with {0} = ", ruleStep.KeyFieldValue);
                       
                        // The list is replaced by its distinct values so that Count matches the
                        // number of items the loop visits. With duplicates left in, Count would be
                        // too large and a trailing ", " would follow the last item.
                        ruleStep.FailedRecordsList = ruleStep.FailedRecordsList.Distinct().ToList(); 
                        foreach (string struq in ruleStep.FailedRecordsList.Distinct())
                        {
                            strValue += struq;
                            currentIndex++;
                            if (currentIndex < ruleStep.FailedRecordsList.Count)
                            {
                                strValue += ", ";
                            }
                        }
                    }
                    // Partial failures use the step's own severity, while FailedAll and NoMatch
                    // below are always logged as Error.
                    DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName, string.Format("Step failed for one or more records {0}", strValue));
                    DoSummaryLog(string.Empty, "Failed Records : " + strValue);
                    DoLog(CARTSeverity.Recommendation, ruleStep.TopicName, ruleStep.StepName, ruleStep.Recommendation);
                    DoSummaryLog(string.Empty, string.Format("Recommendation: {0}", ruleStep.Recommendation));
                }
                else if (ret == CARTSuccess.FailedAll)
                {
                    // FailedAll and NoMatch write no summary lines apart from the blank separator
                    // that follows.
                    DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "Step failed all records.");
                }
                else if (ret == CARTSuccess.NoMatch)
                {
                    DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step!");
                }

                // A blank summary line separates one step's summary block from the next.
                DoSummaryLog(String.Empty, String.Empty);
            }
            return ret;
        }


        /// <summary>
        /// Run a user defined rule step
        /// </summary>
        /// <param name="ruleSteps">step description</param>
        /// <returns>result of running step</returns>
        public CARTSuccess RunUserDefinedStep(ArrayList ruleSteps)
        {
            CARTSuccess ret = new CARTSuccess();
            // The first element supplies the rule name, step name, key field and recommendation
            // for every message. An empty list throws ArgumentOutOfRangeException, and a first
            // element of another type makes rStep null.
            UserDefinedRuleStepDetails rStep = ruleSteps[0] as UserDefinedRuleStepDetails;
            DoLog(CARTSeverity.Information, rStep.RuleName, rStep.StepName, "User Defined step execution started.");
            ret = UserDefinedRuleExecution.ExecuteUserDefinedRuleStep(ruleSteps);

            if (ret == CARTSuccess.OK)
            {
                DoLog(CARTSeverity.Information, rStep.RuleName, rStep.StepName, "Step Completed Successfully.");
            }
            else if( ret == CARTSuccess.NoMatch)
            {
                DoLog(CARTSeverity.Error, rStep.RuleName, rStep.StepName, "No records found to execute step!");
            }
            else
            {
                // FailDialplan and FailedRecords are static state left by the
                // ExecuteUserDefinedRuleStep call just made, so they must be read before another
                // step runs. Every result other than OK and NoMatch reaches this branch.
                if (UserDefinedRuleExecution.FailDialplan)
                {
                    DoLog(CARTSeverity.Error, rStep.RuleName, rStep.StepName, "Step failed for one or more records : " + UserDefinedRuleExecution.FailedRecords);      
                }
                else
                {
                    // For "COS Group" the failed-records line is omitted, but both recommendation
                    // lines below are still logged.
                    if(rStep.RuleName != "COS Group")
                        DoLog(CARTSeverity.Error, rStep.RuleName, rStep.StepName, string.Format("Step failed for one or more records with {0} : {1}", rStep.KeyField, UserDefinedRuleExecution.FailedRecords));      
                }
                DoLog(CARTSeverity.Recommendation, rStep.RuleName, rStep.StepName, "There may be an issue in the following fields: " + StepTablesAndFields(ruleSteps));
                DoLog(CARTSeverity.Recommendation, rStep.RuleName, rStep.StepName, "Recomendation: " + rStep.Recommendation);
            }
            return ret;
        }

        /// <summary>
        /// Helper function to get the number of steps for a topic
        /// </summary>
        /// <param name="topic">name of the topic to be analyzed</param>
        /// <returns>number of steps</returns>
        public int GetStepCount(string topic)
        {
            // Route-Pattern and Trunk Groups return fixed counts, and the other listed topics
            // return their executor's constant. Any other topic, including "Solution Level
            // Checks", returns 0.
            switch (topic)
            {
                case "Route-Pattern":               return 8;
                case "Trunk Groups":                return 13;
                case "Locations":                   return LocationsRuleExecution.STEP_COUNT;
                case "Dialplan":                    return DialPlanRuleExecution.STEP_COUNT;
                case "IP Network Region":           return IPNetworkRegionRuleExecution.STEP_COUNT;
                case "ARS-AAR":                     return ARSAARRuleExecution.STEP_COUNT;
                case "COR":                         return CORRuleExecution.STEP_COUNT;
                case "COS Group":                   return COSGroupRuleExecution.STEP_COUNT;
                default:                            return 0;
            }
        }

        /// <summary>
        /// Execute the stuff
        /// </summary>
        /// <param name="topics">index of topics to execute</param>
        /// <param name="steps">steps for indexed topics</param>
        public CARTSuccess[][] RunStepsForTopics(string[] topics, string[][] steps, int configIndex)
        {
            // Both flags are cleared first so that a stop left over from an earlier run does not
            // cancel this one.
            StopExecution = false;
            ExecutionStopped = false;
            // allocate space for results
            CARTSuccess[][] result = new CARTSuccess[topics.Count()][];
            int numStepsOverall = 0;
            int topicIndex = 0;
            // The first pass sizes each row and counts the non-empty steps of non-empty topics.
            // For example, topics "A" and "" with steps ("s1","","s2") and ("x") give row lengths
            // 3 and 1 and numStepsOverall 2.
            foreach (string topic in topics)
            {
                result[topicIndex] = new CARTSuccess[steps[topicIndex].Count()];
                    if (!string.IsNullOrEmpty(topic))
                    {
                        foreach (string substep in steps[topicIndex])
                        {
                            if (!string.IsNullOrEmpty(substep))
                                numStepsOverall+=1;
                        }
                    }
                topicIndex++;
            }
            int numStepsDone = 0;
            topicIndex = 0;
            foreach (string topic in topics)
            {
                int stepIndex = 0;
                // When more than one topic is given, "Solution Level Checks" runs only for config
                // index 0. For later configs its row keeps default entries rather than Skipped,
                // and its steps still count in numStepsOverall.
                if (topic == "Solution Level Checks" && configIndex > 0 && topics.Count() > 1)
                {
                    topicIndex++;
                    continue;
                }
                if (!string.IsNullOrEmpty(topic))
                {
                    BeforeTopic(topic);

                    foreach (string substep in steps[topicIndex])
                    {
                        if (!string.IsNullOrEmpty(substep))
                        {
                            // Once stopped, the next non-empty step is marked Canceled and the
                            // inner loop breaks. The remaining entries in that row keep their
                            // default values.
                            if (!Instance.ExecutionStopped)
                            {
                                Instance.ReportProgress(numStepsDone, topic + ": " + substep);

                                try
                                {
                                    // A topic with no predefined steps in the XML definitions is
                                    // treated as user-defined, and its step blocks are loaded as
                                    // an ArrayList.
                                    if (XmlHelper.GetPreDefinedRuleStepsCount(topic) == 0)
                                    {
                                        ArrayList uds = XmlHelper.GetUserDefinedRuleStepDetails(topic, substep);
                                        result[topicIndex][stepIndex] = RunUserDefinedStep(uds);
                                    }
                                    else
                                    {
                                        RuleStepDetails ruleStep = new RuleStepDetails();
                                        ruleStep = XmlHelper.GetRuleStepDetails(topic, substep);
                                        result[topicIndex][stepIndex] = RunPreDefinedStep(ruleStep);
                                    }
                                    StepComplete(topic, substep, result[topicIndex][stepIndex], configIndex);
                                }
                                catch (Exception exc)
                                {
                                    // An exception from the step lookup or from execution marks
                                    // only this step as Exception and logs it as Critical. StepRun
                                    // is not raised for it, and the loop moves on.
                                    result[topicIndex][stepIndex] = CARTSuccess.Exception;
                                    DoLog(CARTSeverity.Critical, topic, substep, exc.Message);
                                }

                                // A stop is honored only if a counted step remains after this one.
                                // With numStepsOverall 3, a request seen at numStepsDone 1 gives 3
                                // > 2 and stops. The same request at numStepsDone 2 gives 3 > 3,
                                // which is false.
                                if (numStepsOverall > (numStepsDone + 1) && Instance.StopExecution)
                                {
                                    Instance.ExecutionStopped = true;
                                    DoLog(CARTSeverity.Information, topic, string.Empty, "Cancelled by user.");
                                }
                            }
                            else
                            {
                                result[topicIndex][stepIndex] = CARTSuccess.Canceled;
                                break;
                            }
                            // Counts each executed non-empty step, whatever its result. A canceled
                            // step is not counted because the break comes first.
                            numStepsDone++;
                        }
                        else
                        {
                            // Empty step names are marked Skipped without being counted or raising
                            // any event.
                            result[topicIndex][stepIndex] = CARTSuccess.Skipped;
                        }
                        stepIndex++;
                    }

                    // Leaves the topic loop without raising TopicRun in two cases: a stop was
                    // requested but not honored (for example, during the last step), or this topic
                    // contains a Canceled entry. If the stop was honored after this topic's last
                    // step, the loop reaches the next topic, and that topic's first non-empty step
                    // is canceled.
                    if (Instance.StopExecution && (!Instance.ExecutionStopped || result[topicIndex].Contains(CARTSuccess.Canceled)))
                    {
                        break;
                    }
                    AfterTopic(topic, result[topicIndex]);
                }
                else
                {
                    // A topic with an empty name has every step marked Skipped, and no topic
                    // events are raised for it.
                    foreach (string substep in steps[topicIndex])
                    {
                        result[topicIndex][stepIndex] = CARTSuccess.Skipped;
                        stepIndex++;
                    }
                }
                topicIndex++;
            }

            // quite simple here..
            if (!Instance.ExecutionStopped)
            {
                Instance.ReportProgress(numStepsDone, "Finished!");
            }

            // just return result structure
            return result;
        }

        /// <summary>
        /// retrieves overall result
        /// </summary>
        /// <param name="stepCount">count of steps</param>
        /// <returns>combined execution result</returns>
        public CARTSuccess GetOverallSuccess(out int stepCount)
        {
            // Canceled anywhere returns immediately, leaving stepCount at the partial count
            // reached so far. stepCount counts OK and failure entries but not Skipped ones.
            bool bSucceededSome = false;
            bool bFailedSome = false;
            bool bSkippedSome = false;
            stepCount = 0;

            // look through all values
            foreach (CARTSuccess[] topseq in Success)
            {
                foreach (CARTSuccess step in topseq)
                {
                    if (step == CARTSuccess.OK)
                    {
                        bSucceededSome = true;
                        stepCount++;
                    }
                    else if (step == CARTSuccess.Canceled)
                    {
                        return CARTSuccess.Canceled;
                    }
                    else if (step == CARTSuccess.Skipped)
                    {
                        bSkippedSome = true;
                    }
                    else if (step == CARTSuccess.NoMatch || step == CARTSuccess.Exception || step == CARTSuccess.FailedAll)
                    {
                        bFailedSome = true;
                        stepCount++;
                    }
                    else if (step == CARTSuccess.FailedSome)
                    {
                        bFailedSome = true;
                        stepCount++;
                    }
                }
            }

            // arrived here: no entry was canceled, analyze
            if ((bSucceededSome || bSkippedSome) && bFailedSome)
            {
                return CARTSuccess.FailedSome;
            }
            if (bSucceededSome)
            {
                return CARTSuccess.OK;
            }
            // Reached when nothing succeeded. This includes rows that are all failures, all
            // Skipped (Skipped alone gives stepCount 0), or empty.
            return CARTSuccess.FailedAll;
        }

        /// <summary>
        /// can be used to check if some CARTSuccess type was detected
        /// Useful for reporting stats
        /// </summary>
        /// <param name="typeSucces">type of result</param>
        /// <returns>true if so</returns>
        public bool HasSuccess(CARTSuccess typeSucces)
        {
            // look through all values
            foreach (CARTSuccess[] topseq in Success)
            {
                // Returns true at the first matching entry; false when none match or every row is
                // empty.
                foreach (CARTSuccess step in topseq)
                {
                    if (step == typeSucces)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ReportProgress(int progressValue, string progressInfo, params object[] args)
        {
            if (ProgressChanged != null)
            {
                // progressInfo is used as a composite format string with args, so any literal
                // braces in it must be doubled.
                string text = string.Format(progressInfo, args);
                ProgressChanged(null, new ProgressChangedEventArgs(progressValue, text));
            }
        }

        /// <summary>
        /// Feed log window/log file
        /// </summary>
        /// <param name="severity">severity to report</param>
        /// <param name="sTopic">topic to report</param>
        /// <param name="sDesc">reporting text</param>
        public void DoLog(CARTSeverity severity, string sTopic, string sStep, string sDesc)
        {
            if (LogEvent != null)
            {
                // Each event carries the current config name, fetched from CMTables on every call.
                LogEvent(severity, CMTables.GetConfig(),  sTopic, sStep, sDesc);
            }
        }
        /// <summary>
        /// With isSLC set, the project name is used instead of the config name, so solution-level
        /// messages are tagged with the project.
        /// </summary>
        public void DoLog(CARTSeverity severity, string sTopic, string sStep, string sDesc, bool isSLC)
        {
            if (isSLC)
            {
                if (LogEvent != null)
                {
                    LogEvent(severity, CMTables.GetProject(), sTopic, sStep, sDesc);
                }
            }
            else
            {
                if (LogEvent != null)
                {
                    LogEvent(severity, CMTables.GetConfig(), sTopic, sStep, sDesc);
                }
            }
        }
        public void DoSummaryLog(string key, string desc)
        {
            // Only an empty key is replaced with the current config name; a null key is passed
            // through unchanged.
            if (key == string.Empty)
                key = CMTables.GetConfig();
            Logger.Instance().DisplaySummary(key, desc);
        }

        public void DoSummaryLog(string key, string desc, bool isSLC)
        {
            if (isSLC)
            {
                // The same substitution as the other overload, using the project name instead of
                // the config name.
                if (key == string.Empty)
                    key = CMTables.GetProject();
                Logger.Instance().DisplaySummary(key, desc);
            }
            else
                DoSummaryLog(key, desc);
        }

        public void StepComplete(string sTopic, string sStep, CARTSuccess success, int configIndex)
        {
            if (StepRun != null)
            {
                StepRun(sTopic, sStep, success, configIndex);
            }
        }

        public void BeforeTopic(string sTopic)
        {
            if (TopicToRun != null)
            {
                TopicToRun(sTopic);
            }
        }

        public void AfterTopic(string sTopic, CARTSuccess[] success)
        {
            if (TopicRun != null)
            {
                // The topic result is OK unless some entry is neither Skipped nor OK, and the
                // first such entry gives FailedSome. For example, OK, FailedAll gives FailedSome,
                // and Skipped, Skipped gives OK.
                CARTSuccess ret = CARTSuccess.OK;
                foreach (CARTSuccess res in success)
                {
                    if (res != CARTSuccess.Skipped && res != CARTSuccess.OK)
                    {
                        ret = CARTSuccess.FailedSome;
                        break;
                    }
                }
                TopicRun(sTopic, ret);
            }
        }
        
        private static string StepTablesAndFields(ArrayList stepDatablocks)
        {
            // Joins "Table(Field)" for each block, for example "T1(F1),T2(F2)". An empty list
            // returns null, and a non-matching element throws InvalidCastException in the foreach
            // cast.
            string testString = null;
            foreach (UserDefinedRuleStepDetails rsdb in stepDatablocks)
            {
                if (testString == null)
                {
                    testString = rsdb.Table + "(" + rsdb.FieldName + ")";
                }
                else
                {
                    testString = testString + "," + rsdb.Table + "(" + rsdb.FieldName + ")";
                }
            }
            return testString;
        }
    }
    /// <summary>
    /// Both constructors register their dataset with the shared CARTAbstractDataset instance, so
    /// creating a new CARTProject replaces the dataset seen through it.
    /// </summary>
    public class CARTProject : Project
    {
        private ProjectDataset m_projectDataset;
        public CARTProject(ProjectDataset dataset)
        {
            m_projectDataset = dataset;
            CARTAbstractDataset.Instance.SetDataSetImpl(m_projectDataset);
        }

        public CARTProject()
        {
            m_projectDataset = new ProjectDataset();
            CARTAbstractDataset.Instance.SetDataSetImpl(m_projectDataset);
        }

        public ProjectDataset ProjectDS
        {
            get
            {
                return m_projectDataset;
            }
        }
    }
}
