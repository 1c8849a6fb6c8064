/*
 * Wraps one row of the typed dataset's SourcePlatforms table as a SourcePlatform; each member
 * reads straight from that row, and nothing is cached or written.
 */
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.TMT.Data
{
	public class TMTSourcePlatform : SourcePlatform
	{
		private TMTDataset.SourcePlatformsRow m_row;

		public TMTSourcePlatform(TMTDataset.SourcePlatformsRow row)
		{
			m_row = row;
		}

		public override string Platform
		{
			get { return m_row.Platform; }
		}

		public override string SplitPadding
		{
			get { return m_row.SplitPadding; }
		}

		public override bool IsSplitPaddingNull()
		{
			return m_row.IsSplitPaddingNull();
		}
	}
}
