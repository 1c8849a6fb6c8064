/*
 * Runs a selected set of check steps topic by topic, records each step's outcome in the report
 * tables and raises events so a caller can follow progress, log lines and per-topic results.
 * RunStepsForTopics walks a jagged topic-by-step array and calls RunStep for each non-empty step;
 * RunStep loads the step's table data through CMTables and writes summary rows. Cancellation is
 * cooperative: a caller sets StopExecution, the run loop turns it into ExecutionStopped and marks
 * the next step Cancelled. GetOverallSuccess and HasSuccess read the Success property, which the
 * caller must assign from RunStepsForTopics's return value, because that method does not store its
 * grid in the field.
 */
using System;
using System.Linq;
using Galdevia.ProVision.SCT.Data;
using System.ComponentModel;
using System.IO;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SCT.Model
{
    public class RuleExecution
    {
        public const string PV_TABLE_EXT = ".tbl";

        /// <summary>
        /// Set by the caller to request a stop; the run loop only reads it. Both flags are read and
        /// written under a lock on this object, so a UI thread can set one while the run loop reads
        /// it.
        /// </summary>
        private bool stopExecution;
        /// <summary>
        /// Set by the run loop once a stop request has been accepted; from then on each further
        /// step is recorded as Cancelled instead of being run.
        /// </summary>
        private bool executionStopped;

        private string stepName;
        private string ruleName;
        private SCTSeverity severity;

        private string config;

        /// <summary>
        /// Outcome grid with one row per topic and one column per step, in the same shape as the
        /// arrays passed to RunStepsForTopics.
        /// </summary>
        private SCTSuccess[][] success;

        public bool StopExecution
        {
            get
            {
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

        public SCTSuccess[][] Success
        {
            get { return success; }
            set { success = value; }
        }

        public string StepName
        {
            get { return stepName; }
            set { stepName = value; }
        }

        public string RuleName
        {
            get { return ruleName; }
            set { ruleName = value; }
        }

        public SCTSeverity StepSeverity
        {
            get { return severity; }
            set { severity = value; }
        }

        /// <summary>
        /// Write-only; the value is only used to build FullConfigPath under the projects folder.
        /// </summary>
        public string ConfigName
        {
            set { config = value; }
        }

        /// <summary>
        /// Full path to PV config file
        /// </summary>
        public string FullConfigPath => Path.Combine(BaseConfig.PVProjectsPath, this.config);


        /// <summary>
        /// The run loop reads the stop flags and reports progress through this shared instance, so
        /// a stop request must be sent to Instance to take effect.
        /// </summary>
        private static readonly RuleExecution mInstance = new RuleExecution();

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static RuleExecution Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// The progress value is the count of steps started so far, not a percentage.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        public delegate void LogEventDelegate(SCTSeverity severity, string sTopic, string sStep, string sDesc);

        public event LogEventDelegate LogEvent;

        public delegate void StepRunDelegate(string sTopic, string sStep, SCTSuccess success);

        public event StepRunDelegate StepRun;

        public delegate void TopicRunDelegate(string sTopic, SCTSuccess success);

        /// <summary>
        /// TopicToRun is raised before a non-empty topic's steps run, and TopicRun afterwards with
        /// a summary outcome from AfterTopic.
        /// </summary>
        public event TopicToRunDelegate TopicToRun;

        public delegate void TopicToRunDelegate(string sTopic);

        public event TopicRunDelegate TopicRun;

        public RuleExecution()
        { }

        /// <summary>
        /// Loads the step's data, records the result in the run-state table and, for any topic but
        /// "Initial Setup", adds Category, Step and status rows to the executive summary, closed by
        /// a blank separator row. A SecurityWarning writes a blank row where the status would go.
        /// </summary>
        public SCTSuccess RunStep(string topic, string step)
        {
            DoLog(SCTSeverity.Info, topic, step, "Started");
            SCTSuccess result = SCTSuccess.Success;

            result = RunStepToReadData(topic, step);

            CMTables.ReportData.StepRunState.AddStepRunStateRow(topic, step, result.ToString());
            if(topic != "Initial Setup")
            {
                CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow("Category", topic);
                CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow("Step", step);
            }
            

            if (result == SCTSuccess.Success)
            {
                DoLog(SCTSeverity.Info, topic, step, "Succeeded");
                if (topic != "Initial Setup")
                {
                    CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow("Execution Status", "Step Successful");
                }
                    
            }
            else if (result == SCTSuccess.SecurityWarning)
            {
                if(topic != "Initial Setup")
                {
                    CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow(string.Empty, string.Empty);
                }
                
                DoLog(SCTSeverity.Error, topic, step, "Security risk identified!");

            }
            else if (result == SCTSuccess.NoRecord)
            {
                DoLog(SCTSeverity.Warning, topic, step, "No Records");
                if (topic != "Initial Setup")
                {
                    CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow("Execution Status", "No Records");
                }
                
            }
            else if (result == SCTSuccess.Failed)
            {
                DoLog(SCTSeverity.Critical, topic, step, "Failed");
                if (topic != "Initial Setup")
                {
                    CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow("Execution Status", "Step Not Executed");
                }
            }

            if(topic != "Initial Setup")
            {
                CMTables.ReportData.ExecutiveSummary.AddExecutiveSummaryRow(string.Empty, string.Empty);
            }
            return result;

        }

        /// <summary>
        /// Delegates to the XML step definitions.
        /// </summary>
        public int GetStepCount(string topic)
        {
            return XmlHelper.GetStepCountForTopic(topic);
        }

        /// <summary>
        /// First pass sizes each result row to its step array and counts non-empty steps in
        /// non-empty topics; the second pass runs them. steps must have at least as many entries as
        /// topics, none null. Empty steps and every step of an empty topic are recorded as Ok
        /// without raising events.
        /// </summary>
        public SCTSuccess[][] RunStepsForTopics(string[] topics, string[][] steps)
        {

            StopExecution = false;
            ExecutionStopped = false;
            SCTSuccess[][] success = new SCTSuccess[topics.Count()][];
            int totalSteps = 0;
            int row = 0;
            int index = 0;
            foreach (string topic in topics)
            {
                success[index] = new SCTSuccess[steps[index].Count()];
                if (!string.IsNullOrEmpty(topic))
                {
                    foreach (string step in steps[index])
                    {
                        if (!string.IsNullOrEmpty(step))
                            totalSteps++;
                    }
                }
                index++;
            }
            index = 0;
            foreach (string topic in topics)
            {
                int column = 0;
                if (!string.IsNullOrEmpty(topic))
                {
                    this.BeforeTopic(topic);
                    foreach (string step in steps[index])
                    {
                        if (!string.IsNullOrEmpty(step))
                        {
                            // Once a stop has been accepted, the next non-empty step is marked
                            // Cancelled and the rest of the row keeps the array's default value.
                            if (!Instance.ExecutionStopped)
                            {
                                Instance.ReportProgress(row, topic + ": " + step);
                                try
                                {
                                    // An exception from a step is recorded as Failed with a
                                    // Critical log line, and StepRun is not raised for that step.
                                    success[index][column] = this.RunStep(topic, step);
                                    this.StepComplete(topic, step, success[index][column]);
                                }
                                catch (Exception e)
                                {
                                    success[index][column] = SCTSuccess.Failed;
                                    DoLog(SCTSeverity.Critical, topic, step, e.Message);
                                }

                                // A stop is only accepted while more steps remain. With totalSteps
                                // 3, a request seen after the third step (row 2) gives 3 > 3,
                                // false, so the run is not marked stopped and still reports
                                // "Finished!".
                                if (totalSteps > row + 1 && Instance.StopExecution)
                                {
                                    Instance.ExecutionStopped = true;
                                    Instance.DoLog(SCTSeverity.Info, topic, String.Empty, "Cancelled by user.");
                                }
                            }
                            else
                            {
                                success[index][column] = SCTSuccess.Cancelled;
                                break;
                            }
                            row++;
                        }
                        else
                            success[index][column] = SCTSuccess.Ok;
                        column++;
                    }
                    // Leaves the topic loop when a step was cancelled, or when a stop request was
                    // never accepted, which skips AfterTopic for this topic. If the stop came
                    // after a topic's last step, that topic completes and the next topic gets
                    // TopicToRun and a Cancelled first step before the loop ends.
                    if (Instance.StopExecution && (!Instance.ExecutionStopped || success[index].Contains(SCTSuccess.Cancelled)))
                        break;
                    this.AfterTopic(topic, success[index]);
                }
                else
                {
                    foreach (string step in steps[index])
                    {
                        success[index][column] = SCTSuccess.Ok;
                        column++;
                    }
                }
                index++;
            }

            if (!Instance.ExecutionStopped)
            {
                Instance.ReportProgress(row, "Finished!"); //Finish Execution
            }

            return success;
        }



        /// <summary>
        /// Any Cancelled entry returns Cancelled at once, with stepCount holding only what was
        /// counted so far. Success entries count as successes; SecurityWarning, NoRecord and Failed
        /// count as failures; Ok only marks that something was listed. [Success, Failed] and [Ok,
        /// NoRecord] give PartialSuccess with stepCount 2 and 1; [Failed] alone gives Fail. Throws
        /// if Success has not been assigned.
        /// </summary>
        public SCTSuccess GetOverallSuccess(out int stepCount)
        {
            bool success = false, fail = false;
            bool nothingSelected = true;
            stepCount = 0;

            foreach (SCTSuccess[] cSuccessArray in this.Success)
            {
                foreach (SCTSuccess csuccess in cSuccessArray)
                {
                    if (csuccess == SCTSuccess.Success)
                    {
                        success = true; stepCount++;
                    }
                    else
                    {
                        if (csuccess == SCTSuccess.Cancelled)
                            return SCTSuccess.Cancelled; // Execution was cancelled equals a total failure
                        if (csuccess == SCTSuccess.Ok)
                            nothingSelected = false;
                        else if (csuccess == SCTSuccess.SecurityWarning || csuccess == SCTSuccess.NoRecord || csuccess == SCTSuccess.Failed)
                        {
                            fail = true; stepCount++;
                        }
                    }
                }
            }

            if ((success || !nothingSelected) && fail)
                return SCTSuccess.PartialSuccess;
            else if (success)
                return SCTSuccess.Success;

            return SCTSuccess.Fail;
        }

        /// <summary>
        /// Returns true as soon as any entry in any row equals the given outcome.
        /// </summary>
        public bool HasSuccess(SCTSuccess typeSucces)
        {

            foreach (SCTSuccess[] cSuccessArray in this.Success)
            {
                foreach (SCTSuccess csuccess in cSuccessArray)
                {
                    if (csuccess == typeSucces)
                    {
                        return true;
                    }
                }
            }
            return false;

        }

        /// <summary>
        /// progressInfo is used as a composite format string filled from args, so braces in it are
        /// read as placeholders. The event is raised with a null sender.
        /// </summary>
        public void ReportProgress(int progressValue, string progressInfo, params object[] args)
        {
            if (ProgressChanged != null)
            {
                string text = string.Format(progressInfo, args);
                ProgressChanged(null, new ProgressChangedEventArgs(progressValue, text));
            }
        }

        public void DoLog(SCTSeverity severity, string sTopic, string sStep, string sDesc)
        {
            if (LogEvent != null)
            {
                LogEvent(severity, sTopic, sStep, sDesc);
            }
        }

        public void StepComplete(string sTopic, string sStep, SCTSuccess success)
        {
            if (StepRun != null)
            {
                StepRun(sTopic, sStep, success);
            }
        }

        public void BeforeTopic(string sTopic)
        {
            if (TopicToRun != null)
            {
                TopicToRun(sTopic);
            }
        }

        /// <summary>
        /// A topic reports Success only when every entry is Ok or Success; any other outcome,
        /// including NoRecord or an unfilled default, makes it PartialSuccess. The outcome is only
        /// computed when TopicRun has subscribers.
        /// </summary>
        public void AfterTopic(string sTopic, SCTSuccess[] success)
        {
            if (TopicRun != null)
            {
                SCTSuccess topicSuccess = SCTSuccess.Success;
                foreach (SCTSuccess step in success)
                {
                    if (step != SCTSuccess.Ok && step != SCTSuccess.Success)
                    {
                        topicSuccess = SCTSuccess.PartialSuccess;
                        break;
                    }
                }
                TopicRun(sTopic, topicSuccess);
            }
        }

        /// <summary>
        /// Logs without topic or step.
        /// </summary>
        public void DoLog(SCTSeverity severity, string sDesc, bool bSummary)
        {
            if (LogEvent != null)
            {
                LogEvent(severity, string.Empty, string.Empty, sDesc);
            }
        }

        /// <summary>
        /// True for every value except "n" in any case, including null and empty.
        /// </summary>
        public static bool IsOn(string sValue)
        {
            return !string.Equals(sValue, "n", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// True for every value except "y" in any case, so null counts as both on and off.
        /// </summary>
        public static bool IsOff(string sValue)
        {
            return !string.Equals(sValue, "y", StringComparison.CurrentCultureIgnoreCase);
        }

        private SCTSuccess RunStepToReadData(string topicToRun, string stepToRun)
        {
            // The table name is only used in the warning text below.
            string sTableName = XmlHelper.GetStepParameters(topicToRun, stepToRun);            
            SCTSuccess readData = ReadDataFromProVisionConfig(topicToRun, stepToRun);            
            if (readData == SCTSuccess.NoRecord)
            {
                DoLog(SCTSeverity.Warning, topicToRun, stepToRun, "Table '" + sTableName + "' not found or is empty.");
            }
            return readData;
        }

        /// <summary>
        /// Yields only Success or NoRecord; an exception from LoadTableData propagates to the catch
        /// in RunStepsForTopics.
        /// </summary>
        private SCTSuccess ReadDataFromProVisionConfig(string topicTorun, string stepToRun)
        {
            SCTSuccess readSuccess = SCTSuccess.Success;
            if (!CMTables.CMTableData.LoadTableData(topicTorun, stepToRun))
            {
                readSuccess = SCTSuccess.NoRecord;
            }
            return readSuccess;
        }

    }
}
