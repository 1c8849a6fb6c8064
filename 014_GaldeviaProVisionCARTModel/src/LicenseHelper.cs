/*
 * Asks the PVNValidation license API about two features and caches the answers in static flags,
 * which callers read through the two properties.
 */
using PVNValidation;
using System;
using System.Reflection;

namespace Galdevia.ProVision.CART.Model
{
    public static class LicenseHelper
    {
        private static bool isCARTLicensed;

        private static bool isCARTSLCLicensed;

        public static bool IsCARTLicensed
        {
            get { return isCARTLicensed; }
        }

        public static bool IsCARTSLCLicensed
        {
            get { return isCARTSLCLicensed; }
        }

        public static bool UpdateLicenseDetails()
        {
            LicenseClass licenseAPI = new LicenseClass();
            // An invalid license returns false without changing the flags or writing the usage
            // log.
            if (!licenseAPI.Valid)
            {
                return false;
            }
            // The flags are only ever set to true here, so a later call cannot clear a grant from
            // an earlier one.
            if (licenseAPI.IsLicensed("Configuration Auditing and Reporting Tool"))
            {
                isCARTLicensed = true;
            }
            if (licenseAPI.IsLicensed("Configuration Auditing and Reporting Tool - SLC"))
            {
                isCARTSLCLicensed = true;
            }

            Version licenseVersion = Assembly.GetExecutingAssembly().GetName().Version;
            // Logs the running assembly's version under the CART_SLC key once the license has
            // proved valid.
            licenseAPI.Log("CART_SLC", licenseVersion.ToString());
            return true;
        }
    }
}
