using System;
using System.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Form = Galdevia.ProVision.Common.CommonData.Form;
using Severity = Galdevia.ProVision.Messaging.Common.MessagingData.Severity;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
	/// <summary>
	/// Audix Reader's tool dataset, through which the shared Excel reports log (CommonModel's Log): it has
	/// no steps, forms, reports or mapping tables, and its events go to Audix Reader's event log.
	/// </summary>
	public class AudixReaderDataset : BaseDatasetImpl
	{
		public int CurrentStepNo { get; set; }
		public StepRow CurrentStep { get { return null; } }
		public bool IsProjectComplete { get { return true; } }
		public DataSet Dataset { get { return Log.Instance().EventLogTable.DataSet; } }

		public Form GetForm(string formName) { return null; }
		public MergeRule GetMergeRule(string formName) { return null; }
		public SourcePlatform FindSourcePlatform(string platformType) { return null; }
		public Report GetReport(string reportName) { return null; }
		public Report AddReport(string reportName, string[] columns) { throw new NotSupportedException(); }
		public MappingTable GetMappingTable(string tableName) { return null; }
		public MappingTable AddMappingTable(string tableName) { throw new NotSupportedException(); }

		/// <summary>
		/// The severity is a name both Severity enums share (Info, Warning, MergeIssue, Error).
		/// </summary>
		public void LogEvent(string severity, string topicName, string stepName, string message, bool summary)
		{
			Log.Instance().LogEvent((Severity)Enum.Parse(typeof(Severity), severity), "Retrieve Audix Message", message, null);
		}

		public void LogEvent(DataSet ds, string severity, string topicName, string stepName, string message, bool summary)
		{
			LogEvent(severity, topicName, stepName, message, summary);
		}
	}
}
