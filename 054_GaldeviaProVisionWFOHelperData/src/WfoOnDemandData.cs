/*
 * Carries one on-demand entry: the WfoPortData fields plus recording owner and port warning
 * threshold, all plain strings stored without checks.
 */
namespace Galdevia.ProVision.WFO_Helper.Data
{
	public class WfoOnDemandData : WfoPortData
	{
		private string m_sRecordingOwner;
		private string m_sPortWarningThreshold;

		public string RecordingOwner
		{
			get { return m_sRecordingOwner; }
			set { m_sRecordingOwner = value; }
		}

		public string PortWarningThreshold
		{
			get { return m_sPortWarningThreshold; }
			set { m_sPortWarningThreshold = value; }
		}
	}
}
