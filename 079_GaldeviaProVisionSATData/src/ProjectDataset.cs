/*
 * Holds an audit's logs as tables of one DataSet, each built by NewLog with an auto-increment ID
 * and a Severity column. LogEvent sends a message to the table that TopicLog picks for its topic,
 * and rows in the event log also get a timestamp. showSummary appends to the summary table.
 */
using System;
using System.Data;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SAT.Data
{
    /// <summary>
    /// The logs of an audit: the event log, the summary and one log per audit rule (topic). Each
    /// log starts with an auto-increment ID and the severity.
    /// </summary>
    public class ProjectDataset : DataSet
    {
        /// <summary>
        /// Instance field initializers cannot use instance members, so NewLog is static; they run
        /// before the constructor body, so every table exists when it is added.
        /// </summary>
        public readonly DataTable EventLog = NewLog("EventLog", "Time");
        public readonly DataTable mSummary = NewLog("mSummary", "Description");
        public readonly DataTable AdministrativeLogins = NewLog("AdministrativeLogins", "Step");
        public readonly DataTable RemoteAccess = NewLog("RemoteAccess", "Step");
        public readonly DataTable UnauthorizedOutgoing = NewLog("UnauthorizedOutgoing", "Step");
        public readonly DataTable RestrictingTerminals = NewLog("RestrictingTerminals", "Step");
        public readonly DataTable LimitIncoming = NewLog("LimitIncoming", "Step");
        public readonly DataTable LimitOutgoing = NewLog("LimitOutgoing", "Step");
        public readonly DataTable LimitCallingPermissions = NewLog("LimitCallingPermissions", "Step");
        public readonly DataTable AdditionalSecurity = NewLog("AdditionalSecurity", "Step");
        public readonly DataTable VoicePorts = NewLog("VoicePorts", "Step");
        public readonly DataTable MonitoringCalls = NewLog("MonitoringCalls", "Step");

        public ProjectDataset()
        {
            DataSetName = "ProjectDataset";
            // NewLog made Time a text column. Retyping it works only while the table has no rows,
            // and LogEvent relies on this type when it casts the last Time to DateTime.
            EventLog.Columns["Time"].DataType = typeof(DateTime);
            foreach (DataTable log in new DataTable[] { EventLog, mSummary, AdministrativeLogins, RemoteAccess, UnauthorizedOutgoing,
                RestrictingTerminals, LimitIncoming, LimitOutgoing, LimitCallingPermissions, AdditionalSecurity, VoicePorts, MonitoringCalls })
            {
                Tables.Add(log);
            }
        }

        private static DataTable NewLog(string name, string column)
        {
            DataTable log = new DataTable(name);
            DataColumn id = log.Columns.Add("ID", typeof(int));
            // With seed 1 and the default step of 1 the IDs run 1, 2, 3; callers pass null for ID
            // so the table assigns it.
            id.AutoIncrement = true;
            id.AutoIncrementSeed = 1;
            log.Columns.Add("Severity");
            log.Columns.Add(column);
            // Only the summary passes Description, so it ends at ID, Severity, Description; every
            // other log has a fourth Message column.
            if (column != "Description")
            {
                log.Columns.Add("Message");
            }
            return log;
        }

        /// <summary>
        /// Logs an event: without a topic into the event log, else into the topic's log (an
        /// unknown topic into the event log, with the topic named).
        /// </summary>
        public void LogEvent(string severity, string topicName, string stepName, string message)
        {
            DataTable log = TopicLog(topicName);
            if (log == EventLog)
            {
                int n = EventLog.Rows.Count;
                // The first event takes the clock; each later one takes BaseConfig.NextTimeStamp
                // of the previous row's Time.
                DateTime ts = (n > 0) ? BaseConfig.NextTimeStamp((DateTime)EventLog.Rows[n - 1]["Time"]) : DateTime.Now;
                // Topic "Foo" with message "bar" gives "Foo: bar"; a null topic also lands here
                // and gives ": bar". The step name is not stored in the event log.
                string text = (topicName == "") ? message : string.Format("{0}: {1}", topicName, message);
                EventLog.Rows.Add(null, severity, ts, text);
            }
            else
            {
                log.Rows.Add(null, severity, stepName, message);
            }
        }

        public void showSummary(string strEmpty, string description)
        {
            mSummary.Rows.Add(null, strEmpty, description);
        }

        private DataTable TopicLog(string topicName)
        {
            // Matching is exact and case-sensitive; any other name, null included, selects
            // EventLog.
            switch (topicName)
            {
                case "Administrative Logins": return AdministrativeLogins;
                case "Remote Access": return RemoteAccess;
                case "Unauthorized Outgoing Calls": return UnauthorizedOutgoing;
                case "Restricting Terminals": return RestrictingTerminals;
                case "Limit Incoming Calls": return LimitIncoming;
                case "Limit Outgoing Calls": return LimitOutgoing;
                case "Limit Calling Permissions": return LimitCallingPermissions;
                case "Additional Security Measures from SAT Report": return AdditionalSecurity;
                case "Voice Recognition Ports and Messaging Ports": return VoicePorts;
                case "Monitoring or Eavesdropping on the Telephone Conversation": return MonitoringCalls;
                default: return EventLog;
            }
        }
    }
}
