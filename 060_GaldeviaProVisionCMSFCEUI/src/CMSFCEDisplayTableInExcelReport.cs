/*
 * Reuses the base Excel table report unchanged, except that its source path comes from the CMSFCE
 * merge path in configuration.
 */
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.CMSFCE.Data;
using System.Data;

namespace Galdevia.ProVision.CMSFCE.UI
{
    public class CMSFCEDisplayTableInExcelReport : DisplayTableInExcelReport
    {
        public CMSFCEDisplayTableInExcelReport(string tableName, DataSet ds) : base(tableName, ds)
        {
        }

        /// <summary>
        /// The getter reads the configured value on each access, so later reads see it if it
        /// changes.
        /// </summary>
        protected override string SourcePath
        {
            get
            {
                return CMSFCEConfig.CMSFCEMergePath;
            }
        }
    }
}
