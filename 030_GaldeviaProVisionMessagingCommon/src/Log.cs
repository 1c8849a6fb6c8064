using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// Log is event log container, it is singleton. It consists of a EventLog table in its dataset.
    /// It provides method to access the table as well as method to read/write log data from/to disk.
    /// </summary>
    public class Log
    {
        /// <summary>
        /// These delegates let each public method call itself again on the display form's thread
        /// through Control.Invoke.
        /// </summary>
        private delegate void CallEventLog(Severity severity, string topicName, string message, params object[] args);
        private delegate void CallEventLogLoad(string filePath);
        private delegate bool CallEventLogSave(string filePath);
        private delegate void CallEventLogClear();

        /// <summary>
        /// Created on the first call to Instance. All callers share this one object and its
        /// dataset.
        /// </summary>
        private static Log m_instance;
        private CommonDataSet m_dataset = new CommonDataSet();
        private string m_logPath = String.Empty;
        private Form m_logForm;

        public event EventHandler FileChanged;

        private Log()
        {
        }

        public static Log Instance()
        {
            if(m_instance == null)
            {
                m_instance = new Log();
            }
            return m_instance;
        }

        /// <summary>
        /// Save log data into disk.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>A boolean value of sucess or not.</returns>
        public bool Save(string filePath)
        {			
            // When a display form is set and the caller is on another thread, the call is moved to
            // the form's thread and blocks until it returns there.
            if(m_logForm != null && m_logForm.InvokeRequired)
            {
                CallEventLogSave caller = new CallEventLogSave(Save);

                return (bool)m_logForm.Invoke(caller, new object[] {filePath} );
            }

            // Only EventLog is merged into a fresh dataset, so no other table of m_dataset is
            // written. Constraints are off so the merge does not throw on rows that break them.
            CommonDataSet dataset = new CommonDataSet();
            dataset.EnforceConstraints = false;
            dataset.Merge(m_dataset.EventLog);
            dataset.WriteXml(filePath);
            m_logPath = filePath;
            FireFileChangedEvent();
            return true;
        }

        /// <summary>
        /// Load log data from disk.
        /// </summary>
        /// <param name="filePath"></param>
        public void Load(string filePath)
        {
            if(m_logForm != null && m_logForm.InvokeRequired)
            {
                CallEventLogLoad caller = new CallEventLogLoad(Load);

                m_logForm.Invoke(caller, new object[] {filePath} );
                return;
            }

            // Loading the path already in use does nothing, so rows logged since are kept. A new
            // path clears the table even when no file exists there, and FileChanged is raised only
            // when a file was read.
            if(m_logPath != filePath)
            {
                m_logPath = filePath;
                m_dataset.EventLog.Clear();
                // Loading a new log.
                if(File.Exists(m_logPath))
                {
                    // Constraints are turned off before ReadXml so rows in the file that break
                    // dataset constraints do not make the read throw.
                    m_dataset.EnforceConstraints = false;
                    m_dataset.ReadXml(m_logPath);
                    FireFileChangedEvent();
                }
            }
        }

        /// <summary>
        /// Delete all content of the event log table.
        /// </summary>
        public void Clear()
        {
            if(m_logForm != null && m_logForm.InvokeRequired)
            {
                CallEventLogClear caller = new CallEventLogClear(Clear);
                m_logForm.Invoke(caller);
                return;
            }

            m_dataset.Tables["EventLog"].Clear();
        }

        /// <summary>
        /// Interface to log an event in a table.
        /// </summary>
        /// <param name="topicName">Event originator's name</param>
        /// <param name="message">Event message, may contain embeded formarters</param>
        public void LogEvent(string topicName, string message)
        {
            LogEvent(Severity.Info, topicName, message, null);
        }

        /// <summary>
        /// Interface to log an event in a table.
        /// </summary>
        /// <param name="topicName">Event originator's name</param>
        /// <param name="message">Event message, may contain embeded formarters</param>
        /// <param name="args">Message variables for substitution formating in message.</param>
        public void LogEvent(string topicName, string message, params object[] args)
        {
            LogEvent(Severity.Info, topicName, message, args);
        }

        /// <summary>
        /// Interface to log an event in a table with given message severity.
        /// </summary>
        /// <param name="severity">Severity of the message</param>
        /// <param name="topicName">Event originator's name</param>
        /// <param name="message">Event message, may contain embeded formarters</param>
        /// <param name="args">Message variables for substitution formating in message.</param>
        public void LogEvent(Severity severity, string topicName, string message, params object[] args)
        {
            if(m_logForm != null && m_logForm.InvokeRequired)
            {
                CallEventLog caller = new CallEventLog(LogEvent);
                m_logForm.Invoke(caller, new object[] { severity, topicName, message, args });
                return;
            }

            DateTime time;
            int rows = m_dataset.EventLog.Rows.Count;
            if(rows > 0)
            {
                // make sure time is unique
                time = Config.NextTimeStamp(m_dataset.EventLog[rows-1].Time);
            }
            else
            {
                // Only an empty table takes the clock time. Every later row takes its time from
                // the last row.
                time = DateTime.Now;
            }
            string contents;
            // With null args the message is stored as is: braces are not read as format items and
            // newlines are kept. Formatted messages have newlines turned into spaces, and
            // String.Format throws on placeholders that args do not cover.
            if(args != null)
            {
                contents = String.Format(message, args).Replace('\n', ' ');
            }
            else
            {
                contents = message;
            }
            // Past 100000 rows the table is written to text and emptied before this row is added.
            // The dump adds its own row first, and this row keeps the time worked out from the
            // table before the dump.
            if(EventLogTable.Rows.Count > 100000)
            {
                DumpLog(topicName);
            }

            m_dataset.EventLog.AddEventLogRow(severity.ToString(), time, contents, "", topicName, false);
        }

        /// <summary>
        /// Property of the event log table.
        /// </summary>
        public DataTable EventLogTable
        {
            get
            {
                return m_dataset.EventLog;
            }
        }

        public void SetDisplayForm(Form logForm)
        {
            m_logForm = logForm;
        }

        /// <summary>
        /// Raised only after a successful Save or a Load that read a file.
        /// </summary>
        protected void FireFileChangedEvent()
        {
            if(FileChanged != null)
            {
                FileChanged(this, new EventArgs());
            }
        }

        //dump the content of the event log table into file.
        private void DumpLog(string topicName)
        {
            // On too little space this throws out of LogEvent, and the event being logged is not
            // added.
            if(!PersistData.EnoughDiskSpace(10,m_logPath))
            {
                throw new Exception("Cannot dump event log! There is not enough disk space available.");
            }
            // The copy is taken before Clear so the rows can still be written after the table is
            // emptied.
            DataTable table = m_dataset.EventLog.Copy();
            m_dataset.EventLog.Clear();
            // For example "C:\logs\events.xml" becomes "C:\logs\events" plus the current time
            // stamp plus ".txt". Every ".xml" in the path is replaced.
            string backupLogPath = m_logPath.Replace(".xml", Config.CurrentTimeStamp) + ".txt";
            StreamWriter log = new StreamWriter(backupLogPath);
            // Columns are picked by position (1, 2, 5, 3), so this must follow the EventLog column
            // order in CommonDataSet.
            log.WriteLine("{0}\t{1}\t\t\t{2}\t\t\t{3}",table.Columns[1].Caption,table.Columns[2].Caption, table.Columns[5].Caption,table.Columns[3].Caption);
            foreach(DataRow row in table.Rows)
            {
                log.WriteLine("{0}\t{1}\t{2}\t{3}",row[1],row[2],row[5],row[3]);
            }
            log.Flush();
            log.Close();
            // Logged after the clear, so this becomes the first row of the emptied table.
            LogEvent(topicName, "Dumpped event log table into {0}", backupLogPath);
        }

        /// <summary>
        /// Accessor for log path.
        /// </summary>
        public string FilePath
        {
            get
            {
                return m_logPath;
            }
        }
    }
}
