/*
 * Lazily creates one shared instance and routes every LogEvent overload into the five-argument
 * form, which fills an omitted severity with DEFAULT and an omitted topic or step with empty
 * strings. That form formats and flattens the message, then hands it to
 * SATAbstractDataset.Instance, which also receives summary display requests.
 */
using System;
using Galdevia.ProVision.SAT.Data;

namespace Galdevia.ProVision.SAT.Model
{
    public class Logger
    {
        private static Logger m_instance;

        private Logger() {}

        public static Logger Instance()
        {
            if (m_instance == null)
            {
                m_instance = new Logger();
            }
            return m_instance;
        }

        public void LogEvent(string message, params object[] args)
        {
            LogEvent(SATSeverity.DEFAULT, string.Empty, string.Empty, message, args);
        }

        public void LogEvent(SATSeverity severity, string message, params object[] args)
        {
            LogEvent(severity, string.Empty, string.Empty, message, args);
        }

        public void LogEvent(string topic, string message, params object[] args)
        {
            LogEvent(SATSeverity.DEFAULT, topic, string.Empty, message, args);
        }

        public void LogEvent(string topic, string step, string message, params object[] args)
        {
            LogEvent(SATSeverity.DEFAULT, topic, step, message, args);
        }

        public void LogEvent(SATSeverity severity, string topic, string step, string message, params object[] args)
        {
            // Newlines become spaces so each entry stays on one line, e.g. "Read {0}\nrows" with 5
            // gives "Read 5 rows"; unescaped braces in message make string.Format throw
            // FormatException.
            string messageString = string.Format(message, args).Replace('\n', ' ');
            string localTopic = (topic == null ? string.Empty : topic);
            string localStep = (step == null ? string.Empty : step);

            // Severity is passed on as its enum member name, such as "DEFAULT".
            SATAbstractDataset.Instance.LogEvent(severity.ToString(), localTopic, localStep, messageString);
            
        }
        /// <summary>
        /// To Display Final Summary.    
        /// </summary>
        public void displaySummary(String strEmpty, string description)
        {
             SATAbstractDataset.Instance.showSummary(strEmpty,description);
        }
    }
}
