using System.Data;

namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    Represents the base dataset.
	/// </summary>
	public interface BaseDatasetImpl
	{
		/// <summary>
		///    Get/set the current step number.
		/// </summary>
		int CurrentStepNo{get;set;}
		/// <summary>
		///    Get the current step.
		/// </summary>
		StepRow CurrentStep{get;}
		/// <summary>
		///    Check if the project is complete.
		/// </summary>
		bool IsProjectComplete{get;}
		/// <summary>
		///    Access the underlying dataset.
		/// </summary>
		DataSet Dataset{get;}

		/// <summary>
		/// Lookups by name; callers should allow for a name that is not present.
		/// </summary>
		Form GetForm(string formName);
		MergeRule GetMergeRule(string formName);
		void LogEvent(string severity, string topicName, string stepName, string message, bool summary);
		void LogEvent(DataSet ds, string severity, string topicName, string stepName, string message, bool summary);
		SourcePlatform FindSourcePlatform(string platformType);
		Report GetReport(string reportName);
		/// <summary>
		/// columns sets the report's column headers and count.
		/// </summary>
		Report AddReport(string reportName, string[] columns);
		MappingTable GetMappingTable(string tableName);
		MappingTable AddMappingTable(string tableName);
	}
}
