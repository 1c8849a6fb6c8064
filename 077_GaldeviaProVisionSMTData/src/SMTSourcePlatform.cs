/*
 * Read-only view of one SourcePlatforms row, exposing the platform key and its split padding.
 */
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SMT.Data
{
    public class SMTSourcePlatform : SourcePlatform
    {
        private SMTDataset.SourcePlatformsRow m_sourcePlatformRow;

        public SMTSourcePlatform(SMTDataset.SourcePlatformsRow srcPlatformRow)
        {
            this.m_sourcePlatformRow = srcPlatformRow;
        }
        #region SourcePlatform Members

        public override string Platform
        {
            get { return this.m_sourcePlatformRow.Platform; }
        }

        public override string SplitPadding
        {
            get
            {
                return this.m_sourcePlatformRow.SplitPadding;
            }
        }

        /// <summary>
        /// Check this before reading SplitPadding, since the typed getter throws when the value is
        /// DBNull.
        /// </summary>
        public override bool  IsSplitPaddingNull()
        {
            return m_sourcePlatformRow.IsSplitPaddingNull();
        }

        #endregion
    }
}
