/*
 * Carries a Report and a flag telling the handler whether to save it; both are set once in the
 * constructor and exposed read-only.
 */
using System;

namespace Galdevia.ProVision.Common.CommonModel
{
	using Galdevia.ProVision.Common.CommonData;

	/// <summary>
	/// ReportEventArgs
	/// </summary>
	public class ReportEventArgs : EventArgs
	{
		private Report m_report;
		private bool m_saveReport;

		public ReportEventArgs(Report report, bool saveReport)
		{
			m_report = report;
			m_saveReport = saveReport;
		}

		public Report Report
		{
			get {return m_report;}
		}

		public bool SaveReport
		{
			get {return m_saveReport;}
		}
	}
}
