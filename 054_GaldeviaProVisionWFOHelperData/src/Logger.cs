/*
 * Keeps one shared logger that writes numbered, timestamped, comma-separated lines to a text file.
 * Log writes straight to the stream, so Start must have succeeded first; Stop closes the file and
 * the finalizer calls Stop. Logging a warning or error also sets the matching flag on
 * WfoData.Instance.
 */
using System.IO;
using System.Windows.Forms;

namespace Galdevia.ProVision.WFO_Helper.Data
{
    public class Logger
    {
        public enum Severity
        {
            INFO = 0,
            SUMMARY,
            WARNING,
            ERROR,
            UNKNOWN,
            Debug,
            Trace
        };

        // No static cstor - want to use ASAP not rely on framework, so below is pseudo-static cstor.
        private static readonly Logger mInstance = new Logger();
        private StreamWriter m_sw;
        /// <summary>
        /// While true, a later Start keeps the current file and simply returns true.
        /// </summary>
        private bool m_bOpen = false;

        public static Logger Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// Sequence number for the next line; it starts at 1, so the third Log call writes a line
        /// beginning "3,".
        /// </summary>
        private int iCnt = 1;

        protected Logger()
        {
        }

        ~Logger()
        {
            Stop();
        }

        public bool Start(string sFile)
        {
            if (m_bOpen == false)
            {
                try
                {
                    // CreateText replaces any existing file at this path rather than appending.
                    m_sw = File.CreateText(sFile);
                    m_bOpen = true;
                }
                catch (System.Exception e)
                {
                    MessageBox.Show("Cannot open log file \"" + sFile + "\".\n\n" + e.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        public void Stop()
        {
            if (m_bOpen == true)
            {
                // Cleared before disposing, so a later Stop, such as the one from the finalizer,
                // does nothing.
                m_bOpen = false;
                m_sw.Dispose();
            }
        }

        public void Log(Severity eSeverity, string sText)
        {
            string sData = string.Format("{0},{1},{2},{3}", iCnt.ToString(), GetSeverityText(eSeverity), GetTimeDate(),
                sText);

            m_sw.WriteLine(sData);
            iCnt++;
        }

        private string GetSeverityText(Severity eSeverity)
        {
            switch (eSeverity)
            {
                case Severity.INFO:
                    return "Information";
                case Severity.SUMMARY:
                    return "Summary";
                case Severity.WARNING:
                    // Mapping a warning also raises the shared warning flag, as a side effect of
                    // building the line.
                    WfoData.Instance.Warning = true;
                    return "Warning";
                case Severity.ERROR:
                    WfoData.Instance.Error = true;
                    return "Error";
                // UNKNOWN, Debug and Trace all come out as "Unknown".
                default:
                    return "Unknown";
            }
        }

        private string GetTimeDate()
        {
            return System.DateTime.Now.ToString("yyyy.MM.dd HH:mm.ss");
        }
    }
}
