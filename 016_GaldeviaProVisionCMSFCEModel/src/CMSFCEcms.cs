/*
 * Wraps one row of the CMSs table together with its project's dataset, so the device's name,
 * version, platform and config paths are all read from that row's columns. Extension ranges come
 * from the project dataset's ExtRanges table instead. Flag checks open the named ".tbl" form under
 * the config path and read only its first record. The project's dataset is captured once in the
 * constructor, so later range lookups see that dataset object.
 */
using System;
using System.Collections;
using System.IO;
using System.Web.UI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.CMSFCE.Data;

namespace Galdevia.ProVision.CMSFCE.Model
{
    public class CMSFCEcms : BaseDevice
    {
        public const int EARLIEST_SOFTWARE_LOAD_SUPPORTED = 10;

        private CMSFCEProjectDataset m_projectDataset;
        protected CMSFCEDataset.CMSsRow m_CMSsRow;

        public CMSFCEcms(CMSFCEProject project, CMSFCEDataset.CMSsRow row)
        {
            m_projectDataset = project.ProjectDS;
            m_CMSsRow = row;
        }

        
        public override string DeviceName
        {
            get { return m_CMSsRow.ProjectName + " - " + m_CMSsRow.CMSName; }
        }

        public override string DeviceVersion
        {
            get
            {
                int prefixLength = "Communication Manager".Length;
                // Skips the "Communication Manager" prefix and takes the word after it:
                // "Communication Manager 5.2 load" gives start 21 and end 25, so "5.2" is
                // returned.
                int start = m_CMSsRow.CMSVersion.IndexOf(' ', prefixLength);
                int end = m_CMSsRow.CMSVersion.IndexOf(' ', start + 1);

                // If either space is missing, an empty string is returned rather than a partial
                // version.
                if (start >= 0 && end > start)
                    return m_CMSsRow.CMSVersion.Substring(start + 1, end - start - 1);
                else
                    return string.Empty;
            }
        }

        public override PlatformType DevicePlatformType
        {
            // Enum.Parse matches case-sensitively, so Platform text that names no PlatformType
            // member throws ArgumentException.
            get { return (PlatformType)Enum.Parse(typeof(PlatformType), m_CMSsRow.Platform); }
        }

        public override string ConfigPath
        {
            // Path.Combine returns the row's path unchanged if that path is already rooted.
            get { return Path.Combine(BaseConfig.PVProjectsPath, m_CMSsRow.ConfigPath); }
        }

        public override string RelativeConfigPath
        {
            get { return m_CMSsRow.ConfigPath; }
        }

        /// <summary>
        /// Returns an array of Pairs containing start and end extension number representing ranges of extensions available for assignment
        /// </summary>
        /// <returns>
        /// An ArrayList containing a collection of Pair elements for FirstOfRange and LastOfRange.
        /// </returns>
        public ArrayList GetAvailableExtRanges()
        {

            ArrayList extensionList = new ArrayList();
            if (m_projectDataset.ExtRanges.Count > 0)
            {
                foreach (CMSFCEDataset.ExtRangesRow extRow in m_projectDataset.ExtRanges.Rows)
                {
                    // Deleted rows stay in Rows until changes are accepted, and reading their
                    // columns throws, so they are skipped.
                    if (extRow.RowState == System.Data.DataRowState.Deleted)
                    {
                        continue;
                    }
                    Pair extensionPair = new Pair(extRow.Start, extRow.End);
                    extensionList.Add(extensionPair);
                }
            }

            // An empty result is logged and turned into null, so callers must test for null rather
            // than for Count zero.
            if (extensionList.Count == 0)
            {
                Log.Instance().LogEvent(Severity.Error, true, "Extension Ranges table is empty!");
                return null;
            }

            return extensionList;
        }

        /// <summary>
        /// Returns true if the flag at the given field id in the given form/table is set to 'Y'
        /// </summary>
        public override bool IsFlagOn(string formName, int fid)
        {
            TableRecords records = OpenForm(Path.Combine(this.ConfigPath, formName + ".tbl"));

            if (records != null && records.Count > 0)
            {
                // Only the first record's field is compared, ignoring case.
                return (records[0].Get(fid).ToLower() == "y");
            }
            else
            {
                // A missing form and an empty form raise the same exception.
                throw new Exception(string.Format("Cannot check the flag. {0} form is empty or does not exist", formName));
            }
        }

        /// <summary>
        /// Returns true always.
        /// </summary>
        /// <returns></returns>
        public override bool IsSoftwareSupported()
		{
            return true;
		}
    }
}
