using Galdevia.ProVision.SCT.Data;

/// <summary>
/// Centralized logger class that writes debug information into the dataset.
/// An instance is available globally.
/// </summary>
namespace Galdevia.ProVision.SCT.Model
{
    /// <summary>
    /// Every overload funnels into the five-argument LogEvent, which writes through
    /// SCTAbstractDataset.Instance, so events land in whatever dataset was last set on it.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Instance of current object.
        /// </summary>
        private static Logger m_instance;

        /// <summary>
        /// Private constructor since this is a Singleton.
        /// Nobody can create an instance of a singleton from outside.
        /// </summary>
        private Logger()
        {
        }

        /// <summary>
        /// Returns current instance of this singleton-instantiable type.
        /// </summary>
        public static Logger Instance()
        {
            // Lazy creation with no lock: two threads reaching this check together can each build
            // an instance, and callers may briefly hold different Logger objects.
            if (m_instance == null)
            {
                m_instance = new Logger();
            }
            return m_instance;
        }

        /// <summary>
        /// Logs an event in the debug information table.
        /// </summary>
        /// <param name="message">Custom message</param>
        /// <param name="args">Parameters</param>
        public void LogEvent(string message, params object[] args)
        {
            // An unset severity is stored as the text of SCTSeverity.None, and topic and step as
            // empty strings.
            LogEvent(SCTSeverity.None, string.Empty, string.Empty, message, args);
        }

        /// <summary>
        /// Logs an event in the debug information table.
        /// </summary>
        /// <param name="severity">Indication of what level the event was</param>
        /// <param name="message">Custom message</param>
        /// <param name="args">Parameters</param>
        public void LogEvent(SCTSeverity severity, string message, params object[] args)
        {
            LogEvent(severity, string.Empty, string.Empty, message, args);
        }

        /// <summary>
        /// Logs an event in the debug information table.
        /// </summary>
        /// <param name="topic">Rule name in which the error occurred.</param>
        /// <param name="message">Custom message</param>
        /// <param name="args">Parameters</param>
        public void LogEvent(string topic, string message, params object[] args)
        {
            // Overload resolution matters here: a call with three strings binds to this overload,
            // not the (topic, step, message) one, so the third string becomes a format argument.
            LogEvent(SCTSeverity.None, topic, string.Empty, message, args);
        }

        /// <summary>
        /// Logs an event in the debug information table.
        /// </summary>
        /// <param name="topic">Rule name in which the error occurred.</param>
        /// <param name="step">Step number in which the error occurred</param>
        /// <param name="message">Custom message</param>
        /// <param name="args">Parameters</param>
        public void LogEvent(string topic, string step, string message, params object[] args)
        {
            LogEvent(SCTSeverity.None, topic, step, message, args);
        }

        /// <summary>
        /// Logs an event in the debug information table.
        /// </summary>
        /// <param name="severity">Indication of what level the event was</param>
        /// <param name="topic">Rule name in which the error occurred.</param>
        /// <param name="step">Step number in which the error occurred</param>
        /// <param name="message">Custom message</param>
        /// <param name="args">Parameters</param>
        public void LogEvent(SCTSeverity severity, string topic, string step, string message, params object[] args)
        {
            //Convert newlines to spaces
            string log = (args.Length > 0 ? string.Format(message, args) : message).Replace('\n', ' ');
            // Null topic or step is stored as an empty string so the table never receives null in
            // these columns.
            string topicName = topic == null ? string.Empty : topic;
            string stepName = step == null ? string.Empty : step;
            
            // Only a message with arguments is formatted, so braces must be doubled there alone;
            // a plain message (a project name, an exception's text) is stored as it is.
            SCTAbstractDataset.Instance.LogEvent(severity.ToString(), topicName, stepName, log);
        }
    }
}
