/*
 * Formats log messages and hands them to the shared dataset's LogEvent together with the severity
 * name and the topic and step names of a step row. The shorter overloads fill in Info as severity
 * and the dataset's current step at the moment of the call; one set writes to the dataset's own
 * log, the other passes an extra DataSet along. Instance creates the single Log on first use.
 */
using System;
using System.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel
{
    public class Log
    {
        private static Log m_instance;

        private Log() {}

        public static Log Instance() 
        {
            if (m_instance == null) 
            {
                m_instance = new Log();
            }
            return m_instance;
        }

        public void LogEvent(bool summary, string message, params object[] args) 
        {
            StepRow step = ((BaseAbstractDataset) AbstractDataset.Instance).CurrentStep;
            LogEvent(Severity.Info, step, summary, message, args);
        }

        public void LogEvent(DataSet ds, bool summary, string message, params object[] args) 
        {
            StepRow step = ((BaseAbstractDataset) AbstractDataset.Instance).CurrentStep;
            LogEvent(Severity.Info, step, ds, summary, message, args);
        }

        public void LogEvent(Severity severity, bool summary, string message, params object[] args) 
        {
            StepRow step = ((BaseAbstractDataset) AbstractDataset.Instance).CurrentStep;
            LogEvent(severity, step, summary, message, args);
        }

        public void LogEvent(StepRow step, bool summary, string message, params object[] args) 
        {
            LogEvent(Severity.Info, step, summary, message, args);
        }

        public void LogEvent(Severity severity, StepRow step, bool summary, string message, params object[] args) 
        {
            // The message is always run through string.Format, so literal braces must be doubled
            // even with no args; each '\n' becomes a space, so "a\nb" logs as "a b", while '\r' is
            // kept.
            string event_msg = string.Format(message, args).Replace('\n', ' ');
            // A null step logs with empty topic and step names.
            string stepName = (step != null? step.Step: String.Empty);
            string topic = (step != null? step.TopicRow.Topic: String.Empty);
            ((BaseAbstractDataset) AbstractDataset.Instance).LogEvent(severity.ToString(), 
                topic, stepName, event_msg, summary);
        }

        public void LogEvent(Severity severity, StepRow step, DataSet ds, bool summary, string message, params object[] args) 
        {
            string event_msg = string.Format(message, args).Replace('\n', ' ');
            string stepName = (step != null? step.Step: String.Empty);
            string topic = (step != null? step.TopicRow.Topic: String.Empty);
            // With a null DataSet nothing is logged at all.
            if (ds != null) 
            {
                ((BaseAbstractDataset) AbstractDataset.Instance).LogEvent(ds, severity.ToString(), 
                    topic, stepName, event_msg, summary);
            }
        }

    }
}
