/*
 * Forwards each member to the dataset stored in m_impl by SetDataSetImpl. Nothing is kept or
 * computed here, so SetDataSetImpl must be called before any other member, or m_impl is null.
 */
using System.Data;

namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    Single access point that forwards calls to the dataset the tool registers.
	/// </summary>
	public class BaseAbstractDataset : BaseDatasetImpl
	{
		protected BaseDatasetImpl m_impl;

		/// <summary>
		///    Register the tool's dataset; later calls forward to it.
		/// </summary>
		public void SetDataSetImpl(BaseDatasetImpl impl)
		{
			// A later call replaces the earlier dataset, and all calls from then on go to the new
			// one.
			m_impl = impl;
		}

		/// <summary>
		/// Both reading and setting go straight to the registered dataset; no copy of the step
		/// number is kept here.
		/// </summary>
		public int CurrentStepNo
		{
			get { return m_impl.CurrentStepNo; }
			set { m_impl.CurrentStepNo = value; }
		}

		public StepRow CurrentStep { get { return m_impl.CurrentStep; } }
		public bool IsProjectComplete { get { return m_impl.IsProjectComplete; } }
		public DataSet Dataset { get { return m_impl.Dataset; } }

		public Form GetForm(string formName) { return m_impl.GetForm(formName); }
		public MergeRule GetMergeRule(string formName) { return m_impl.GetMergeRule(formName); }

		public void LogEvent(string severity, string topicName, string stepName, string message, bool summary)
		{
			m_impl.LogEvent(severity, topicName, stepName, message, summary);
		}

		public void LogEvent(DataSet ds, string severity, string topicName, string stepName, string message, bool summary)
		{
			m_impl.LogEvent(ds, severity, topicName, stepName, message, summary);
		}

		public SourcePlatform FindSourcePlatform(string platformType) { return m_impl.FindSourcePlatform(platformType); }
		public Report GetReport(string reportName) { return m_impl.GetReport(reportName); }
		public Report AddReport(string reportName, string[] columns) { return m_impl.AddReport(reportName, columns); }
		public MappingTable GetMappingTable(string tableName) { return m_impl.GetMappingTable(tableName); }
		public MappingTable AddMappingTable(string tableName) { return m_impl.AddMappingTable(tableName); }
	}
}
