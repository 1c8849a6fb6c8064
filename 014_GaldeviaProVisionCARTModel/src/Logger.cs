using System;
using Galdevia.ProVision.CART.Data;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Construction goes only through Instance(), since the constructor is private.
    /// </summary>
    public class Logger
    {

        private static Logger m_instance;

        private Logger() { }

        /// <summary>
        /// Logger instance
        /// </summary>
        public static Logger Instance()
        {
            // Lazy creation is not synchronized, so two threads calling at once can each build a
            // Logger; the class holds no state, so either instance logs the same way.
            Logger res = m_instance;
            if (res == null) {
                res = new Logger();
                m_instance = res;
            }
            return res;
        }

        /// <summary>
        /// log an event using the current default configuration
        /// </summary>
        /// <param name="message">message for the event</param>
        /// <param name="args">String.Format arg list</param>
        public void LogEvent(string message, params object[] args)
        {
            LogEvent(CARTSeverity.Information, CMTables.GetConfig(), string.Empty, string.Empty, message, args);
        }

        /// <summary>
        /// log an event
        /// </summary>
        /// <param name="severity">event severity</param>
        /// <param name="message">message for the event</param>
        /// <param name="args">String.Format arg list</param>
        public void LogEvent(CARTSeverity severity, string message, params object[] args)
        {
            // Unlike the other overloads, this one passes an empty config rather than
            // CMTables.GetConfig(), so events logged with an explicit severity carry no
            // configuration.
            LogEvent(severity, string.Empty, string.Empty, string.Empty, message, args);
        }

        /// <summary>
        /// log an event using the current default configuration
        /// </summary>
        /// <param name="topic">event topic</param>
        /// <param name="message">message for the event</param>
        /// <param name="args">String.Format arg list</param>
        public void LogEvent(string topic, string message, params object[] args)
        {
            // Overload resolution matters here: a call with two strings and no args binds to this
            // topic overload, not to the message-only one.
            LogEvent(CARTSeverity.Information, CMTables.GetConfig(), topic, string.Empty, message, args);
        }

        /// <summary>
        /// log an event using the current default configuration
        /// </summary>
        /// <param name="topic">event topic</param>
        /// <param name="step">event step</param>
        /// <param name="message">message for the event</param>
        /// <param name="args">String.Format arg list</param>
        public void LogEvent(string topic, string step, string message, params object[] args)
        {
            LogEvent(CARTSeverity.Information, CMTables.GetConfig(), topic, step, message, args);
        }

        /// <summary>
        /// log an event using the current default configuration
        /// </summary>
        /// <param name="severity">event severity</param>
        /// <param name="topic">event topic</param>
        /// <param name="step">event step</param>
        /// <param name="message">message for the event</param>
        public void LogEvent(CARTSeverity severity, string topic, string step, string message)
        {
            LogEvent(severity, CMTables.GetConfig(), topic, step, message);
        }

        /// <summary>
        /// log an event
        /// </summary>
        /// <param name="severity">event severity</param>
        /// <param name="config">event config</param>
        /// <param name="topic">event topic</param>
        /// <param name="step">event step</param>
        /// <param name="message">message for the event</param>
        /// <param name="args">String.Format arg list</param>
        public void LogEvent(CARTSeverity severity, string config, string topic, string step, string message, params object[] args)
        {
            // String.Format throws if message is null or if it names a placeholder index beyond
            // args; newlines become spaces so each event stays on one line, though a '\r' from
            // "\r\n" is kept.
            string result = string.Format(message, args).Replace('\n', ' ');
            // Null topic and step are stored as empty strings, while a null config is passed
            // through unchanged.
            topic = (topic == null) ? string.Empty : topic;
            step = (step == null) ? string.Empty : step;
            CARTAbstractDataset.Instance.LogEvent(severity.ToString(), config, topic, step, result);
        }

        public void DisplaySummary(string strEmpty, string description)
        {
            CARTAbstractDataset.Instance.showSummary(strEmpty, description);
        }
    }
}
