/*
 * Event data whose message is formatted once when constructed and then exposed read-only.
 */
using System;

namespace Galdevia.ProVision.Common.CommonModel
{  
    /// <summary>
    /// Event data carrying a formatted message.
    /// </summary>
    public class DisplayEventArgs : EventArgs
    {
        private string m_message;

        public DisplayEventArgs(string message, params object[] args)
        {
            // For example, ("{0} rows", 5) yields "5 rows"; a placeholder index beyond the
            // supplied args makes Format throw.
            m_message = string.Format(message, args);
        }

        public string Message
        {
            get
            {
                return m_message;
            }
        }
    }
}
