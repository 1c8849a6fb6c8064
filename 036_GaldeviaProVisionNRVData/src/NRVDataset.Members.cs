using System;
using System.IO;
using PVN;

namespace Galdevia.ProVision.NRV.Data
{
    /// <summary>
    /// The network region tables the dataset loads, and the CM release of the config's switch,
    /// which picks the network region master.
    /// </summary>
    public partial class NRVDataset
    {
        private const string CM_TYPE = "Communication Manager ";

        public readonly Version VER_UNKNOWN = new Version(0, 0);
        public readonly Version VER_CM71 = new Version(7, 1);

        private readonly NRTables mNRTables;

        /// <summary>
        /// The release in the switch's type ("Communication Manager 7.1" gives 7.1); unknown without
        /// a loaded config or a release in the type.
        /// </summary>
        public Version SwitchVersion
        {
            get
            {
                Version version;
                if (mConfigPath == null)
                {
                    return VER_UNKNOWN;
                }
                // The switch is the folder that holds the config; the path may be separated by \ (a tree node's tag).
                string config = mConfigPath.TrimEnd('\\', '/');
                IDevice device = new DeviceClass();
                try
                {
                    device.OpenDevice(config.Substring(0, Math.Max(0, config.LastIndexOfAny(new char[] { '\\', '/' }))));
                }
                catch (IOException)
                {
                    return VER_UNKNOWN;
                }
                string type = device.type;
                device.CloseDevice();
                return (type.StartsWith(CM_TYPE) && Version.TryParse(type.Substring(CM_TYPE.Length), out version)) ? version : VER_UNKNOWN;
            }
        }
    }
}
