/*
 * Stores and reads string settings under a "PVNConfigImporter" subkey of the key that
 * BaseConfig.PVRegKey supplies.
 */
using Galdevia.ProVision.Common.CommonData;
using Microsoft.Win32;

namespace Galdevia.ProVision.PvnConfigImporterUI
{
    public class PVNConfigImporterBase
    {
        private static RegistryKey RegKey
        {
            get
            {
                // CreateSubKey opens the subkey, or creates it if absent, on every access.
                return BaseConfig.PVRegKey.CreateSubKey("PVNConfigImporter");
            }
        }

        public static string GetSubKeyValue(string sSubKey)
        {
            // A missing value comes back as an empty string rather than null.
            return (RegKey.GetValue(sSubKey) == null) ? "" : RegKey.GetValue(sSubKey).ToString();
        }

        public static void SetSubKeyValue(string sSubKey, string sSubVal)
        {
            RegKey.SetValue(sSubKey, sSubVal);
        }
    }
}
