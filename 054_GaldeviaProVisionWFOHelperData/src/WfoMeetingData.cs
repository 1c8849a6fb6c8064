/*
 * Carries one meeting entry as plain strings: the CM, port, comment and id from WfoPortData, plus
 * recording owner, warning threshold and prompts, stored without checks.
 */
namespace Galdevia.ProVision.WFO_Helper.Data
{
	public class WfoMeetingData : WfoPortData
	{
		private string m_sRecordingOwner;
		private string m_sPortWarningThreshold;
		private string m_sPromptsIn;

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

		public string PromptsIn
		{
			get { return m_sPromptsIn; }
			set { m_sPromptsIn = value; }
		}
	}
}
