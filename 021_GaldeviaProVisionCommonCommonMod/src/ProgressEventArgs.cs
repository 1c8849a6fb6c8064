using System;

namespace Galdevia.ProVision.Common.CommonModel
{
    /// <summary>
    /// The message is formatted once at construction, so braces in message must be escaped when
    /// args is empty.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private int m_percentComplete;

        private string m_message;

        /// <summary>
        /// Constructor to initialize the ProgressEventArgs object.
        /// </summary>
        /// <param name="percentComplete">Percentage of progress.</param>
        /// <param name="message">Message to be sent as part of the event.</param>
        public ProgressEventArgs(int percentComplete, string message, params object[] args) 
        {
            m_percentComplete = percentComplete;
            m_message =  string.Format(message, args);
        }

        /// <summary>
        /// Gets the percent complete associated with the event.
        /// </summary>
        public int PercentComplete 
        {
            get 
            {
                return m_percentComplete;
            }
        }

        /// <summary>
        /// Gets the message associated with the event.
        /// </summary>
        public string Message 
        {
            get 
            {
                return m_message;
            }
        }
    }
}
