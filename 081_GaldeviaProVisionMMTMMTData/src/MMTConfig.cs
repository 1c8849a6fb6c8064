using System;
using System.Collections.Generic;
using System.IO;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.MMT.MMTData
{
    /// <summary>
    /// Settings of the messaging migration tools: where their data files are, time stamps and
    /// time zones.
    /// </summary>
    public class MMTConfig : BaseConfig
    {
        /// <summary>
        /// The data files (report templates, default mailbox properties): Data\MMT in the
        /// programs' folder.
        /// </summary>
        public static string MMTDataPath
        {
            get { return Path.Combine(Path.Combine(pvBinPath, "Data"), "MMT"); }
        }

        /// <summary>
        /// The current time as text for file names, e.g. 20240131_154500.
        /// </summary>
        public static string CurrentTimeStamp()
        {
            return DateTime.Now.ToString("yyyyMMdd_HHmmss");
        }

        /// <summary>
        /// The display names of the time zones this machine knows.
        /// </summary>
        public static IEnumerable<string> LoadTimeZone()
        {
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
            {
                yield return zone.DisplayName;
            }
        }

        public static string GetLocalTimeZoneDisplayName()
        {
            return TimeZoneInfo.Local.DisplayName;
        }
    }
}
