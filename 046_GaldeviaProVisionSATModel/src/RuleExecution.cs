/*
 * Runs telephony security audit steps grouped by topic, sends each step to the executor class for
 * its topic, records the outcome in the report tables, and raises events for progress, log
 * messages, finished steps and finished topics. One shared static instance holds the stop flags
 * and a [topic][step] result matrix. Other threads can set the stop flags while RunStepsForTopics
 * runs its loop. Static helpers then work on the loaded configuration tables: they check that
 * class-of-service tables are filled, find a tenant's COS group, read on/off flag values, turn
 * route-pattern references into concrete patterns, and compare initial and current tables. Each
 * table helper comes in two copies, one reading CMTableDataAdapter for the current config and one
 * reading CMFollowupDataAdapter for the initial config.
 */
using Galdevia.ProVision.SAT.Data;
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Data;
using System.ComponentModel;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SAT.Model
{
    public class RuleExecution
    {
        #region Public Constants
        public const string PV_TABLE_EXT = ".tbl";
        #endregion
        #region Private Fields
        //sertup the instance and external bindings
        private static readonly RuleExecution mInstance = new RuleExecution();
        /// <summary>
        /// A cancel request set from outside through StopExecution. The run loop reads it only
        /// after a step has finished, so the step in progress always completes.
        /// </summary>
        private bool stopExecution = false;
        /// <summary>
        /// Set by the run loop once it has acted on a cancel request. From then on every later
        /// selected step is marked Cancelled instead of being run.
        /// </summary>
        private bool executionStopped = false;
        private string stepName;
        private string ruleName;
        private SATSeverity severity;
        private string config;
        /// <summary>
        /// A [topic][step] result matrix that GetOverallSuccess and HasSuccess read.
        /// RunStepsForTopics returns its matrix but does not store it here, so the caller must
        /// assign Success before using either method.
        /// </summary>
        private SATSuccess[][] success;
        private bool executeFollowupAudit;
        #endregion

        #region properties

        /// <summary>
        /// Locks on the instance because the stop request usually comes from another thread while
        /// RunStepsForTopics is running.
        /// </summary>
        public bool StopExecution
        {
            get { lock (this) { return this.stopExecution; } }
            set { lock (this) { this.stopExecution = value; } }
        }
        /// <summary>
        /// Read by the caller after a run to tell a cancelled run from a finished one.
        /// RunStepsForTopics resets it to false at its start.
        /// </summary>
        public bool ExecutionStopped
        {
            get { lock (this) { return this.executionStopped; } }
            set { lock (this) { this.executionStopped = value; } }
        }
        public SATSuccess[][] Success
        {
            get { return this.success; }
            set { this.success = value; }
        }
        public string StepName
        {
            get { return this.stepName; }
            set { this.stepName = value; }
        }
        public string RuleName
        {
            get { return this.ruleName; }
            set { this.ruleName = value; }
        }
        public SATSeverity StepSeverity
        {
            get { return this.severity; }
            set { this.severity = value; }
        }
        /// <summary>
        /// Write-only. The value is only ever read back through FullConfigPath.
        /// </summary>
        public string ConfigName
        {
            set { this.config = value; }
        }
        /// <summary>
        /// Joins the projects folder and the config name with Path.Combine. If the config name is a
        /// rooted path, Path.Combine returns it unchanged.
        /// </summary>
        public string FullConfigPath
        {
            get { return Path.Combine(BaseConfig.PVProjectsPath, this.config); }
        }
        public bool ExecuteFollowupAudit
        {
            get { return this.executeFollowupAudit; }
            set { this.executeFollowupAudit = value; }
        }
        #endregion
        #region Public static fields
        /// <summary>
        /// The single shared instance. The static helpers below log through it, so handlers
        /// attached to Instance also receive their warnings.
        /// </summary>
        public static RuleExecution Instance
        {
            get { return mInstance; }
        }
        #endregion

        #region Public Instance Events

        /// <summary>
        /// Each event is raised only through the helper methods below. Those helpers check for
        /// subscribers first, so running with no handlers attached is allowed.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;
        public event LogEventDelegate LogEvent;
        public event StepRunDelegate StepRun;

        public event TopicToRunDelegate TopicToRun;
        public event TopicRunDelegate TopicRun;

        public delegate void LogEventDelegate(SATSeverity severity, string sTopic, string sStep, string sDesc);
        public delegate void StepRunDelegate(string sTopic, string sStep, SATSuccess success);
        public delegate void TopicRunDelegate(string sTopic, SATSuccess success);
        public delegate void TopicToRunDelegate(string sTopic);
        #endregion

        #region Public Methods

        /// <summary>
        /// Runs one step: it logs the start, looks up the executor by an exact, case-sensitive
        /// match on the topic text, and stores the result in StepRunState. For an unknown topic no
        /// executor runs, and the step is recorded and logged as Succeeded. If an executor throws,
        /// the exception goes to the caller and no StepRunState row is written.
        /// </summary>
        public SATSuccess RunStep(string topic, string step)
        {

            DoLog(SATSeverity.Info, topic, step, "Started");

            SATSuccess ret = SATSuccess.Succeeded;
            // Filled by the executor with text naming the records that caused a risk. It is used
            // only when the result is RiskIdentified.
            string failedRcds = null;
            switch (topic)
            {
                case "Administrative Logins":
                    ret = AdministrativeLoginRuleExecution.RunStepForAdministrativeLogin(step, out failedRcds);
                    break;
                case "Remote Access":
                    ret = RemoteAccessRuleExecution.RunStepForRemoteAccess(step, out failedRcds);
                    break;
                case "Unauthorized Outgoing Calls":
                    ret = UnauthorizedOutgoingRuleExecution.RunStepForUnauthorizedOutgoing(step, out failedRcds);
                    break;
                case "Restricting Terminals":
                    ret = RestrictingTerminalsRuleExecution.RunStepForRestrictingTerminals(step, out failedRcds);
                    break;
                case "Limit Incoming Calls":
                    ret = LimitIncomingRuleExecution.RunStepForLimitIncoming(step, out failedRcds);
                    break;
                case "Limit Outgoing Calls":
                    ret = LimitOutgoingRuleExecution.RunStepForLimitOutgoing(step, out failedRcds);
                    break;
                case "Limit Calling Permissions":
                    ret = LimitPermissionsRuleExecution.RunStepForLimitPermissions(step, out failedRcds);
                    break;
                case "Additional Security Measures from SAT Report":
                    ret = AdditionalSecurityRuleExecution.RunStepForAdditionalSecurity(step, out failedRcds);
                    break;
                case "Voice Recognition Ports and Messaging Ports":
                    ret = VoicePortsRuleExecution.RunStepForVoicePorts(step, out failedRcds);
                    break;
                case "Monitoring or Eavesdropping on the Telephone Conversation":
                    ret = MonitoringCallsRuleExecution.RunStepForMonitoringCalls(step, out failedRcds);
                    break;
            }

            // Stores the enum name, for example "RiskIdentified". GetSuccessValue turns such text
            // back into the value.
            CMTables.ReportData.StepRunState.AddStepRunStateRow(topic, step, ret.ToString());

            if (ret == SATSuccess.Succeeded)
            {
                DoLog(SATSeverity.Info, topic, step, "Succeeded");
            }
            else if (ret == SATSuccess.RiskIdentified)
            {
                CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow("Category", topic);
                CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow("Step", step);
                // Compares only against the empty string, so a null from the executor also
                // produces the Failed Records row.
                if (failedRcds != String.Empty)
                {
                    CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow("Failed Records", failedRcds);
                }
                CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow(String.Empty, String.Empty);

                DoLog(SATSeverity.Error, topic, step, "Security risk identified!");
            }
            else if (ret == SATSuccess.NoRecords)
            {
                DoLog(SATSeverity.Warning, topic, step, "No Records");
            }
            else if (ret == SATSuccess.Failed)
            {
                DoLog(SATSeverity.Critical, topic, step, "Failed");
            }


            return ret;
        }

        /// <summary>
        /// Returns the fixed STEP_COUNT of the topic's executor, or 0 for a topic name it does not
        /// know. The topic texts here must match those in RunStep.
        /// </summary>
        public int GetStepCount(string topic)
        {
            int stepCount = 0;
            switch (topic)
            {
                case "Administrative Logins":
                    stepCount = AdministrativeLoginRuleExecution.STEP_COUNT;
                    break;
                case "Remote Access":
                    stepCount = RemoteAccessRuleExecution.STEP_COUNT;
                    break;
                case "Unauthorized Outgoing Calls":
                    stepCount = UnauthorizedOutgoingRuleExecution.STEP_COUNT;
                    break;
                case "Restricting Terminals":
                    stepCount = RestrictingTerminalsRuleExecution.STEP_COUNT;
                    break;
                case "Limit Incoming Calls":
                    stepCount = LimitIncomingRuleExecution.STEP_COUNT;
                    break;
                case "Limit Outgoing Calls":
                    stepCount = LimitOutgoingRuleExecution.STEP_COUNT;
                    break;
                case "Limit Calling Permissions":
                    stepCount = LimitPermissionsRuleExecution.STEP_COUNT;
                    break;
                case "Additional Security Measures from SAT Report":
                    stepCount = AdditionalSecurityRuleExecution.STEP_COUNT;
                    break;
                case "Voice Recognition Ports and Messaging Ports":
                    stepCount = VoicePortsRuleExecution.STEP_COUNT;
                    break;
                case "Monitoring or Eavesdropping on the Telephone Conversation":
                    stepCount = MonitoringCallsRuleExecution.STEP_COUNT;
                    break;
            }
            return stepCount;
        }
        /// <summary>
        /// Runs the selected steps. topics and steps are parallel arrays: steps[t] lists the step
        /// names for topics[t], and a null or empty name means "not selected". steps needs one
        /// non-null entry per topic, or indexing throws. A first pass counts the selected steps so
        /// that cancellation can tell whether any work remains. A second pass runs the steps,
        /// raises the events and fills the result matrix.
        /// </summary>
        public SATSuccess[][] RunStepsForTopics(string[] topics, string[][] steps)
        {
            // Clears any cancel state left over from an earlier run.
            this.StopExecution = false;
            this.ExecutionStopped = false;
            // Each row gets the same length as steps[t], so result positions line up with the
            // caller's step arrays. Entries the run never reaches keep the enum's zero value.
            SATSuccess[][] success = new SATSuccess[topics.Count()][];
            int stepCt = 0, t = 0;
            foreach (string topic in topics)
            {
                success[t] = new SATSuccess[steps[t].Count()];
                if (!String.IsNullOrEmpty(topic))
                {
                    foreach (string step in steps[t])
                    {
                        if (!String.IsNullOrEmpty(step))
                        {
                            stepCt++;
                        }
                    }
                }
                t++;
            }

            int stepIdx = 0;
            t = 0;
            foreach (string topic in topics)
            {
                // s indexes every entry of steps[t]. stepIdx counts only the steps actually
                // started, across all topics.
                int s = 0;
                if (!String.IsNullOrEmpty(topic))
                {
                    BeforeTopic(topic);
                    foreach (string step in steps[t])
                    {
                        if (!String.IsNullOrEmpty(step))
                        {
                            // Once the run is stopped, the next selected step is marked Cancelled
                            // and the rest of the topic is left unset because of the break.
                            if (!Instance.ExecutionStopped)
                            {
                                // The progress value is the number of steps started before this
                                // one. For example, the third selected step reports 2.
                                Instance.ReportProgress(stepIdx, topic + ": " + step);
                                try
                                {
                                    success[t][s] = RunStep(topic, step);
                                    this.StepComplete(topic, step, success[t][s]);
                                }
                                catch (Exception e)
                                {
                                    success[t][s] = SATSuccess.Failed;
                                    DoLog(SATSeverity.Critical, topic, step, e.Message);
                                }
                                // A stop request is honoured only if selected steps remain. With
                                // stpCt = 5, a request seen after step index 2 stops the run (5 >
                                // 3). A request seen after index 4 does not (5 > 5 is false), so
                                // the run ends normally.
                                if (stepCt > (stepIdx + 1) && Instance.StopExecution)
                                {
                                    Instance.ExecutionStopped = true;
                                    Instance.DoLog(SATSeverity.Info, topic, String.Empty, "Cancelled by user.");
                                }
                            }
                            else
                            {
                                success[t][s] = SATSuccess.Cancelled;
                                break;
                            }
                            stepIdx++;
                        }
                        else
                        {
                            // An empty step under a selected topic is Skipped and does not advance
                            // stepIdx.
                            success[t][s] = SATSuccess.Skipped;
                        }
                        s++;
                    }
                    // Leaves the topic loop without raising TopicRun in two cases. The first is a
                    // stop request that was never applied, for example one that arrived during the
                    // last step. The second is a stop that cancelled a step in this topic. If the
                    // stop was applied on this topic's last step, TopicRun still fires for it, and
                    // the break happens at the next topic's first selected step.
                    if (Instance.StopExecution && (!Instance.ExecutionStopped || success[t].Contains(SATSuccess.Cancelled)))
                    {
                        break;
                    }
                    AfterTopic(topic, success[t]);
                }
                else
                {
                    // An unselected topic marks all its entries Skipped without raising any
                    // events.
                    foreach (string step in steps[t])
                    {
                        success[t][s] = SATSuccess.Skipped;
                        s++;
                    }
                }
                t++;
            }
            // "Finished!" is reported only for runs that were not cancelled. Its value is the
            // total number of steps started.
            if (!Instance.ExecutionStopped)
            {
                Instance.ReportProgress(stepIdx, "Finished!");
            }
            return success;
        }

        /// <summary>
        /// Combines the Success matrix into one result, and sets stepCount to the number of steps
        /// that produced a result. The first Cancelled found returns at once, and stepCount then
        /// holds only the count up to that point. Values not tested below, such as the zero value
        /// or PartiallyFailed, are ignored.
        /// </summary>
        public SATSuccess GetOverallSuccess(out int stepCount)
        {
            bool bSucc = false;
            bool bFail = false;
            bool bCanRun = true;
            stepCount = 0;
            foreach (SATSuccess[] tsucc in this.Success)
            {
                foreach (SATSuccess success in tsucc)
                {
                    if (success == SATSuccess.Succeeded)
                    {
                        bSucc = true;
                        stepCount++;
                    }
                    else if (success == SATSuccess.Cancelled)
                    {
                        return SATSuccess.Cancelled;
                    }
                    else if (success == SATSuccess.Skipped)
                    {
                        bCanRun = false;
                    }
                    else if (success == SATSuccess.RiskIdentified
                        || success == SATSuccess.NoRecords
                        || success == SATSuccess.Failed)
                    {
                        bFail = true;
                        stepCount++;
                    }
                }
            }
            // A problem result together with a success or a Skip gives PartiallyFailed. For
            // example, {Succeeded, Failed} and {Skipped, NoRecords} both give PartiallyFailed,
            // while {Succeeded, Skipped} gives Succeeded.
            if ((bSucc || !bCanRun) && bFail)
            {
                return SATSuccess.PartiallyFailed;
            }
            if (bSucc)
            {
                return SATSuccess.Succeeded;
            }

            // Reached when nothing succeeded and no partial case applied. For example, {Failed,
            // Failed} or an empty matrix both end here.
            return SATSuccess.Error;
        }

        /// <summary>
        /// Searches the Success matrix and returns true at the first entry equal to the given
        /// value.
        /// </summary>
        public bool HasSuccess(SATSuccess typeSucces)
        {
            foreach (SATSuccess[] tsucc in this.Success)
            {
                foreach (SATSuccess success in tsucc)
                {
                    if (success == typeSucces)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// progressInfo is always passed through String.Format, even when no args are given. Any
        /// literal braces in it must therefore be doubled. The event sender is null.
        /// </summary>
        public void ReportProgress(int progressValue, string progressInfo, params object[] args)
        {
            if (this.ProgressChanged != null)
            {
                string progressString = String.Format(progressInfo, args);
                this.ProgressChanged(null, new ProgressChangedEventArgs(progressValue, progressString));
            }
        }
        public void DoLog(SATSeverity severity, string sTopic, string sStep, string sDesc)
        {
            if (this.LogEvent != null)
            {
                this.LogEvent(severity, sTopic, sStep, sDesc);
            }
        }
        public void StepComplete(string sTopic, string sStep, SATSuccess success)
        {
            if (this.StepRun != null)
            {
                this.StepRun(sTopic, sStep, success);
            }
        }

        /// <summary>
        /// Raised before the first step of each selected topic.
        /// </summary>
        public void BeforeTopic(string sTopic)
        {
            if (this.TopicToRun != null)
            {
                this.TopicToRun(sTopic);
            }
        }
        /// <summary>
        /// Gives Succeeded only when every entry is Skipped or Succeeded. Any other value,
        /// including Cancelled or all Failed, gives PartiallyFailed. The result is worked out only
        /// when a handler is attached.
        /// </summary>
        public void AfterTopic(string sTopic, SATSuccess[] success)
        {
            if (this.TopicRun != null)
            {
                SATSuccess overall = SATSuccess.Succeeded;
                foreach (SATSuccess s in success)
                {
                    if (s != SATSuccess.Skipped && s != SATSuccess.Succeeded)
                    {
                        overall = SATSuccess.PartiallyFailed;
                        break;
                    }
                }
                this.TopicRun(sTopic, overall);
            }
        }

        /// <summary>
        /// A general log entry with empty topic and step. The bSummary argument is not read.
        /// </summary>
        public void DoLog(SATSeverity severity, string sDesc, bool bSummary)
        {
            if (this.LogEvent != null)
            {
                this.LogEvent(severity, String.Empty, String.Empty, sDesc);
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Turns stored result text back into a value. The match ignores case, using the current
        /// culture. Only four names are recognised; all other text, including "Cancelled" or
        /// "Skipped", maps to PartiallyFailed. A null argument throws, because Equals is called on
        /// it.
        /// </summary>
        public static SATSuccess GetSuccessValue(string success)
        {
            if (success.Equals(SATSuccess.RiskIdentified.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                return SATSuccess.RiskIdentified;
            }
            if (success.Equals(SATSuccess.Failed.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                return SATSuccess.Failed;
            }
            if (success.Equals(SATSuccess.Succeeded.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                return SATSuccess.Succeeded;
            }
            if (success.Equals(SATSuccess.NoRecords.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                return SATSuccess.NoRecords;
            }
            return SATSuccess.PartiallyFailed;
        }

        /// <summary>
        /// Uses the first customer-options row to choose which tables must hold data. When
        /// TenantPartitioning is "y" (any case), both the tenant table and the COS group table must
        /// be non-empty. Otherwise the COS table must be non-empty. The out flag is set before
        /// those checks, so it is correct even when NoRecords is returned.
        /// </summary>
        public static SATSuccess VerifyCOSTablesNotEmptyForCurrentConfig(out bool bTenantPartitioning)
        {
            bTenantPartitioning = false;
            SATSuccess success = SATSuccess.Succeeded;
            if (CMTables.CMTableDataAdapter.CMSystemParametersCustomerOptions.Count < 1)
            {
                return SATSuccess.NoRecords;
            }
            SATDataset.CMSystemParametersCustomerOptionsRow sysParamsRow = (from sysp in CMTables.CMTableDataAdapter.CMSystemParametersCustomerOptions select sysp).First();
            if (sysParamsRow == null)
            {
                return SATSuccess.NoRecords;
            }
            bTenantPartitioning = string.Equals(sysParamsRow.TenantPartitioning, "y", StringComparison.CurrentCultureIgnoreCase);
            if (bTenantPartitioning)
            {
                if (CMTables.CMTableDataAdapter.CMTenant == null || CMTables.CMTableDataAdapter.CMTenant.Count < 1 || CMTables.CMTableDataAdapter.CMCOSGroup == null || CMTables.CMTableDataAdapter.CMCOSGroup.Count < 1)
                {
                    return SATSuccess.NoRecords;
                }
            }
            else
            {
                if (CMTables.CMTableDataAdapter.CMCOS == null || CMTables.CMTableDataAdapter.CMCOS.Count < 1)
                {
                    return SATSuccess.NoRecords;
                }
            }
            return success;
        }

        /// <summary>
        /// Same check as the current-config version, but against the follow-up adapter that holds
        /// the initial configuration.
        /// </summary>
        public static SATSuccess VerifyCOSTablesNotEmptyForInitialConfig(out bool bTenantPartitioning)
        {
            bTenantPartitioning = false;
            SATSuccess success = SATSuccess.Succeeded;
            if (CMTables.CMFollowupDataAdapter.CMSystemParametersCustomerOptions.Count < 1)
            {
                return SATSuccess.NoRecords;
            }
            SATFollowupDataset.CMSystemParametersCustomerOptionsRow sysParamsRow = (from sysp in CMTables.CMFollowupDataAdapter.CMSystemParametersCustomerOptions select sysp).First();
            if (sysParamsRow == null)
            {
                return SATSuccess.NoRecords;
            }
            bTenantPartitioning = string.Equals(sysParamsRow.TenantPartitioning, "y", StringComparison.CurrentCultureIgnoreCase);
            if (bTenantPartitioning)
            {
                if (CMTables.CMFollowupDataAdapter.CMTenant == null || CMTables.CMFollowupDataAdapter.CMTenant.Count < 1 || CMTables.CMFollowupDataAdapter.CMCOSGroup == null || CMTables.CMFollowupDataAdapter.CMCOSGroup.Count < 1)
                {
                    return SATSuccess.NoRecords;
                }
            }
            else
            {
                if (CMTables.CMFollowupDataAdapter.CMCOS == null || CMTables.CMFollowupDataAdapter.CMCOS.Count < 1)
                {
                    return SATSuccess.NoRecords;
                }
            }
            return success;
        }

        /// <summary>
        /// Finds the tenant through the tenant table's primary key and returns its COS group. If
        /// the table is empty or the tenant is not found, sCosGroup stays empty and NoRecords is
        /// returned.
        /// </summary>
        public static SATSuccess GetTenantCosGroupForCurrentConfig(string sTenant, out string sCosGroup)
        {
            SATSuccess success = SATSuccess.Succeeded;
            sCosGroup = String.Empty;
            if (CMTables.CMTableDataAdapter.CMTenant.Count < 1)
            {
                return SATSuccess.NoRecords;
            }
            SATDataset.CMTenantRow tenantRow = (SATDataset.CMTenantRow)(CMTables.CMTableDataAdapter.CMTenant.Rows.Find(sTenant));
            if (tenantRow == null) return SATSuccess.NoRecords;
            sCosGroup = tenantRow.COSGroup;
            return success;
        }

        /// <summary>
        /// Same lookup against the initial-config tables. This version also treats a null tenant
        /// table as NoRecords.
        /// </summary>
        public static SATSuccess GetTenantCosGroupForInitialConfig(string sTenant, out string sCosGroup)
        {
            SATSuccess success = SATSuccess.Succeeded;
            sCosGroup = String.Empty;
            if (CMTables.CMFollowupDataAdapter.CMTenant == null || CMTables.CMFollowupDataAdapter.CMTenant.Count < 1)
            {
                return SATSuccess.NoRecords;
            }
            SATFollowupDataset.CMTenantRow tenantRow = (SATFollowupDataset.CMTenantRow)(CMTables.CMFollowupDataAdapter.CMTenant.Rows.Find(sTenant));
            if (tenantRow == null) return SATSuccess.NoRecords;
            sCosGroup = tenantRow.COSGroup;
            return success;
        }

        /// <summary>
        /// Anything other than "n" (any case) counts as on, including null and the empty string.
        /// </summary>
        public static bool IsOn(string sValue)
        {
            //y,p or 1 - 7
            return !string.Equals(sValue, "n", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Anything other than "y" counts as off. So a value such as "p" is both IsOn and IsOff.
        /// </summary>
        public static bool IsOff(string sValue)
        {
            return !string.Equals(sValue, "y", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Turns a route-pattern reference from the current config into a list of concrete
        /// patterns. A "p" prefix resolves through the partition route table, an "r" prefix through
        /// rhnpa, and "Node" (any case) through AAR/ARS analysis plus node routing. Any other
        /// non-empty text is returned as it is. The prefix tests are case-sensitive. An empty
        /// routePattern gives an empty list with Succeeded, and a null one throws. An empty source
        /// table gives NoRecords. A missing entry only logs a warning and still returns Succeeded.
        /// </summary>
        public static ArrayList GetRoutePatternList(string dialedString, int min, int max, string routePattern, bool isArs, string step, string category, out SATSuccess success)
        {
            ArrayList ret = new ArrayList();
            success = SATSuccess.Succeeded;
            if (routePattern.StartsWith("p"))//i.e. AAR/ARS Route Pattern field is P1
            {
                if (CMTables.CMTableDataAdapter.CMPartitionRouteTable == null || CMTables.CMTableDataAdapter.CMPartitionRouteTable.Count <= 0)
                {

                    Instance.DoLog(SATSeverity.Warning, category, step, "Partition Route Table is empty.");
                    success = SATSuccess.NoRecords;
                    return ret;
                }
                // Replace removes every "p", not just the prefix. For example, "p12" becomes "12".
                string partitionRoute = routePattern.Replace("p", "");
                var proutePatterns = from proutes in CMTables.CMTableDataAdapter.CMPartitionRouteTable.AsEnumerable()
                                     where proutes.PartitionRouteNumber == partitionRoute
                                     select new { pattern = proutes.RoutePattern };
                if (proutePatterns != null && proutePatterns.Count() > 0)
                {
                    success = SATSuccess.Succeeded;
                    // Numeric patterns are added once each, and "Deny" entries are dropped. Any
                    // other text is resolved again by recursion. For example, rows {"5", "Deny",
                    // "r2", "5"} give "5" plus whatever "r2" resolves to.
                    foreach (var rhnpa in proutePatterns)
                    {
                        int min1 = -1;
                        if (!rhnpa.pattern.Equals("Deny", StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (Int32.TryParse(rhnpa.pattern, out min1))
                            {
                                if (!ret.Contains(rhnpa.pattern))
                                {
                                    ret.Add(rhnpa.pattern);
                                }
                            }
                            else
                            {
                                // The recursive call writes to the same out success. After the
                                // loop, success therefore holds the result of the last nested
                                // lookup.
                                foreach (string pattern in GetRoutePatternList(dialedString, min, max, rhnpa.pattern, isArs, step, category, out success))
                                {
                                    if (!ret.Contains(pattern))
                                    {
                                        ret.Add(pattern);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    Instance.DoLog(SATSeverity.Warning, category, step, "Route-Pattern Not defined for partition " + partitionRoute);
                    success = SATSuccess.Succeeded;
                }
            }
            else if (routePattern.StartsWith("r"))//i.e. AAR/ARS Route Pattern field is R1
            {
                if (CMTables.CMTableDataAdapter.CMRhnpa == null || CMTables.CMTableDataAdapter.CMRhnpa.Count <= 0)
                {

                    Instance.DoLog(SATSeverity.Warning, category, step, "Rhnpa is empty.");
                    success = SATSuccess.NoRecords;
                    return ret;
                }
                string rhnpaTableIndex = routePattern.Replace("r", "");
                // A row matches when its TableIndex equals the number after the "r" and its From +
                // PatternIndex, padded to three digits, equals dialedString. For example, From 0
                // and PatternIndex 5 give "005". Rows are added without removing duplicates.
                var routePatterns = from rhnpa in CMTables.CMTableDataAdapter.CMRhnpa.AsEnumerable()
                                    where rhnpa.TableIndex == rhnpaTableIndex && (rhnpa.From + rhnpa.PatternIndex).ToString("000") == dialedString
                                    select new { pattern = rhnpa.Pattern };
                                                               
                if (routePatterns != null && routePatterns.Count() > 0)
                {
                    success = SATSuccess.Succeeded;
                    foreach (var rhnpa in routePatterns)
                    {
                        ret.Add(rhnpa.pattern);
                    }
                }
                else
                {
                    Instance.DoLog(SATSeverity.Warning, category, step, "Route-Pattern Not defined for rhnpa " + rhnpaTableIndex);
                    success = SATSuccess.Succeeded;
                }
            }
            else if (routePattern.Equals("Node", StringComparison.CurrentCultureIgnoreCase))
            {
                if (CMTables.CMTableDataAdapter.CMNodeRouting == null || CMTables.CMTableDataAdapter.CMNodeRouting.Count <= 0)
                {

                    Instance.DoLog(SATSeverity.Warning, category, step, "Node-Routing is empty.");
                    success = SATSuccess.NoRecords;
                    return ret;
                }
                string nodeNum = null;
                // Doubling single quotes keeps the dialed string a valid literal inside the
                // DataTable.Select filter expression.
                string filterDialedString = dialedString == null ? null : dialedString.Replace("'", "''");
                // ARS or AAR analysis is chosen by isArs. Only a row with the exact dialed string,
                // Min and Max supplies the node number, and the first such row wins.
                if (isArs)
                {
                    DataRow[] rows = null;
                    rows = CMTables.CMTableDataAdapter.CMArsAnalysis.Select("DialedString = '" + filterDialedString + "' and Min = " + min.ToString() + " and Max = " + max.ToString());
                    if (rows != null && rows.Count() != 0)
                    {
                        nodeNum = ((SATDataset.CMArsAnalysisRow)rows.First()).NodeNum;
                    }
                }
                else
                {
                    DataRow[] rows = null;
                    rows = CMTables.CMTableDataAdapter.CMAarAnalysis.Select("DialedString = '" + filterDialedString + "' and Min = " + min.ToString() + " and Max = " + max.ToString());
                    if (rows != null && rows.Count() != 0)
                    {
                        nodeNum = ((SATDataset.CMAarAnalysisRow)rows.First()).NodeNum;
                    }
                }
                if (nodeNum == null)
                {
                    Instance.DoLog(SATSeverity.Warning, category, step, "Node number not defined for DialedString " + dialedString);
                    success = SATSuccess.Succeeded;
                    return ret;
                }

                // NodeNumber is turned into text to compare with NodeNum. Only the first matching
                // route is returned.
                var rp = (from nodes in CMTables.CMTableDataAdapter.CMNodeRouting.AsEnumerable()
                          where nodes.NodeNumber.ToString() == nodeNum
                          select new { route = nodes.RoutePattern }).FirstOrDefault(); 
                if (rp != null)
                {
                    ret.Add(rp.route);
                    success = SATSuccess.Succeeded;
                }
                else
                {
                    Instance.DoLog(SATSeverity.Warning, category, step, "Route-Pattern Not defined for node " + nodeNum);
                    success = SATSuccess.Succeeded;
                }
            }
            else if (!String.IsNullOrEmpty(routePattern))
            {
                ret.Add(routePattern);
            }
            return ret;
        }

        /// <summary>
        /// Same resolution as GetRoutePatternList, but against the follow-up adapter. Its warnings
        /// start with "Initial Config:", and its recursion stays on the initial-config tables.
        /// </summary>
        public static ArrayList InitialConfigGetRoutePatternList(string dialedString, int min, int max, string routePattern, bool isArs, string step, string category, out SATSuccess success)
        {
            ArrayList ret = new ArrayList();
            success = SATSuccess.Succeeded;
            //1)if routePattern is p1 then get PartitionRouteTable & process
            //2)if routePattern is r1 then get rhnpa & process
            if (routePattern.StartsWith("p"))//i.e. AAR/ARS Route Pattern field is P1
            {
                if (CMTables.CMFollowupDataAdapter.CMPartitionRouteTable == null || CMTables.CMFollowupDataAdapter.CMPartitionRouteTable.Count <= 0)
                {
                    Instance.DoLog(SATSeverity.Warning, category, step, "Initial Config: Partition Route Table is empty.");
                    success = SATSuccess.NoRecords;
                    return ret;
                }
                // Every "p" is removed, as in the current-config version.
                string partitionRoute = routePattern.Replace("p", "");
                var proutePatterns = from proutes in CMTables.CMFollowupDataAdapter.CMPartitionRouteTable.AsEnumerable()
                                     where proutes.PartitionRouteNumber == partitionRoute
                                     select new { pattern = proutes.RoutePattern };
                if (proutePatterns != null && proutePatterns.Count() > 0)
                {
                    success = SATSuccess.Succeeded;
                    foreach (var rhnpa in proutePatterns)
                    {
                        int min1 = -1;
                        if (!rhnpa.pattern.Equals("Deny", StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (Int32.TryParse(rhnpa.pattern, out min1))
                            {
                                if (!ret.Contains(rhnpa.pattern))
                                {
                                    ret.Add(rhnpa.pattern);
                                }
                            }
                            else
                            {
                                foreach (string pattern in InitialConfigGetRoutePatternList(dialedString, min, max, rhnpa.pattern, isArs, step, category, out success))
                                {
                                    if (!ret.Contains(pattern))
                                    {
                                        ret.Add(pattern);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    Instance.DoLog(SATSeverity.Warning, category, step, "Initial Config: Route-Pattern Not defined for partition " + partitionRoute);
                    success = SATSuccess.Succeeded;
                }
            }
            else if (routePattern.StartsWith("r"))//i.e. AAR/ARS Route Pattern field is R1
            {
                if (CMTables.CMFollowupDataAdapter.CMRhnpa == null || CMTables.CMFollowupDataAdapter.CMRhnpa.Count <= 0)
                {

                    Instance.DoLog(SATSeverity.Warning, category, step, "Initial Config: Rhnpa is empty.");
                    success = SATSuccess.NoRecords;
                    return ret;
                }
                string rhnpaTableIndex = routePattern.Replace("r", "");
                // Same three-digit From + PatternIndex match against dialedString as the
                // current-config version.
                var routePatterns = from rhnpa in CMTables.CMFollowupDataAdapter.CMRhnpa.AsEnumerable()
                                    where rhnpa.TableIndex == rhnpaTableIndex && (rhnpa.From + rhnpa.PatternIndex).ToString("000") == dialedString
                                    select new { pattern = rhnpa.Pattern };

                if (routePatterns != null && routePatterns.Count() > 0)
                {
                    success = SATSuccess.Succeeded;
                    foreach (var rhnpa in routePatterns)
                    {
                        ret.Add(rhnpa.pattern);
                    }
                }
                else
                {
                    Instance.DoLog(SATSeverity.Warning, category, step, "Initial Config: Route-Pattern Not defined for rhnpa " + rhnpaTableIndex);
                    success = SATSuccess.Succeeded;
                }
            }
            else if (routePattern.Equals("Node", StringComparison.CurrentCultureIgnoreCase))
            {
                if (CMTables.CMFollowupDataAdapter.CMNodeRouting == null || CMTables.CMFollowupDataAdapter.CMNodeRouting.Count <= 0)
                {

                    Instance.DoLog(SATSeverity.Warning, category, step, "Initial Config: Node-Routing is empty.");
                    success = SATSuccess.NoRecords;
                    return ret;
                }
                string nodeNum = null;
                // Single quotes are doubled so the text stays a valid Select filter literal.
                string filterDialedString = dialedString == null ? null : dialedString.Replace("'", "''");
                if (isArs)
                {
                    DataRow[] rows = null;
                    rows = CMTables.CMFollowupDataAdapter.CMArsAnalysis.Select("DialedString = '" + filterDialedString + "' and Min = " + min.ToString() + " and Max = " + max.ToString());
                    if (rows != null && rows.Count() != 0)
                    {
                        nodeNum = ((SATFollowupDataset.CMArsAnalysisRow)rows.First()).NodeNum;
                    }
                }
                else
                {
                    DataRow[] rows = null;
                    rows = CMTables.CMFollowupDataAdapter.CMAarAnalysis.Select("DialedString = '" + filterDialedString + "' and Min = " + min.ToString() + " and Max = " + max.ToString());
                    if (rows != null && rows.Count() != 0)
                    {
                        nodeNum = ((SATFollowupDataset.CMAarAnalysisRow)rows.First()).NodeNum;
                    }
                }
                if (nodeNum == null)
                {
                    Instance.DoLog(SATSeverity.Warning, category, step, "Initial Config: Node number not defined for DialedString " + dialedString);
                    success = SATSuccess.Succeeded;
                    return ret;
                }

                // Compares the node number as text and keeps only the first matching route.
                var rp = (from nodes in CMTables.CMFollowupDataAdapter.CMNodeRouting.AsEnumerable()
                          where nodes.NodeNumber.ToString() == nodeNum
                          select new { route = nodes.RoutePattern }).FirstOrDefault();
                if (rp != null)
                {
                    ret.Add(rp.route);
                    success = SATSuccess.Succeeded;
                }
                else
                {
                    Instance.DoLog(SATSeverity.Warning, category, step, "Initial Config: Route-Pattern Not defined for node " + nodeNum);
                    success = SATSuccess.Succeeded;
                }
            }
            else if (!String.IsNullOrEmpty(routePattern))
            {
                ret.Add(routePattern);
            }
            return ret;
        }

        /// <summary>
        /// Adds to changesMadeTable each row of initialConfigTable that has no exact
        /// column-for-column match in currentConfigTable. If the current table is null or empty,
        /// every initial row is copied. changesMadeTable must accept the initial table's ItemArray
        /// layout. Any exception gives false, and rows added before it stay in changesMadeTable.
        /// </summary>
        public static bool CompareSATFollowupReportDataTables(DataTable initialConfigTable, DataTable currentConfigTable, DataTable changesMadeTable)
        {
            bool result = false;
            try
            {
                if (currentConfigTable != null && currentConfigTable.Rows.Count != 0)
                {
                    // Except works as a set operation, so identical rows within the initial table
                    // are written only once.
                    var val = from p in initialConfigTable.AsEnumerable().Except(currentConfigTable.AsEnumerable(), DataRowComparer.Default)
                              select p;

                    foreach (var row in val)
                    {
                        changesMadeTable.Rows.Add(row.ItemArray);
                    }

                }
                else
                {
                    var reportData = from rec in initialConfigTable.AsEnumerable()
                                     select rec;
                    foreach (var row in reportData)
                    {
                        changesMadeTable.Rows.Add(row.ItemArray);
                    }
                }
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }
        #endregion

        #region Public Nested Types

        #endregion
    }
}
