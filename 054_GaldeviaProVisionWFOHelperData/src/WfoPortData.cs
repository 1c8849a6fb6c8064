/*
 * Base entry shared by every table: four plain strings, stored without checks.
 */
namespace Galdevia.ProVision.WFO_Helper.Data
{
	public class WfoPortData
	{
		private string m_sCM;
		private string m_sPort;
		private string m_sComment;
		private string m_sInternalId;

		public string InternalId
		{
			get { return m_sInternalId; }
			set { m_sInternalId = value; }
		}

		/// <summary>
		/// WfoData keeps each distinct CM once and queues the Port of entries whose CM matches
		/// exactly.
		/// </summary>
		public string CM
		{
			get { return m_sCM; }
			set { m_sCM = value; }
		}

		public string Port
		{
			get { return m_sPort; }
			set { m_sPort = value; }
		}
		
		public string Comment
		{
			get { return m_sComment; }
			set { m_sComment = value; }
		}
	}
}
