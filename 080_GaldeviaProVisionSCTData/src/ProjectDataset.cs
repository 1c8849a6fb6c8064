using System;
using System.Data;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SCT.Data
{
    /// <summary>
    /// The event log of a status check: an auto-increment ID, the severity, the time, the topic
    /// and step it concerns and the message.
    /// </summary>
    public class ProjectDataset : DataSet
    {
        public readonly DataTable EventLog = new DataTable("EventLog");

        public ProjectDataset()
        {
            DataSetName = "ProjectDataset";
            DataColumn id = EventLog.Columns.Add("ID", typeof(int));
            id.AutoIncrement = true;
            id.AutoIncrementSeed = 1;
            EventLog.Columns.Add("Severity");
            EventLog.Columns.Add("Time", typeof(DateTime));
            EventLog.Columns.Add("Topic");
            EventLog.Columns.Add("Step");
            EventLog.Columns.Add("Message");
            Tables.Add(EventLog);
        }

        public void LogEvent(string severity, string topicName, string stepName, string message)
        {
            int n = EventLog.Rows.Count;
            DateTime ts = (n > 0) ? BaseConfig.NextTimeStamp((DateTime)EventLog.Rows[n - 1]["Time"]) : DateTime.Now;
            EventLog.Rows.Add(null, severity, ts, topicName, stepName, message);
        }
    }
}
