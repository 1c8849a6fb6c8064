using System;
using PVNValidation;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SAT.UI;

namespace Galdevia.ProVision.SAT.UI
{
  /// <summary>
  /// Holds licence flags for the process. The flags are only ever set to true, never reset, so a
  /// later call cannot revoke a licence found earlier.
  /// </summary>
  public static class SATLicenseHelper
  {
    private static bool isSATLicensed = false;
    private static bool isSATAdvancedLicensed = false;

    /// <summary>
    /// returns True if Security Audit Tool license found
    /// </summary>
    public static bool IsSATLicensed
    {
      get
      {
        return isSATLicensed;
      }
    }

    /// <summary>
    /// returns True if Security Audit Tool Advanced license found
    /// </summary>
    public static bool IsSATAdvancedLicensed
    {
      get
      {
        return isSATAdvancedLicensed;
      }
    }

    /// <summary>
    /// This method checks for all possible licensed products by ProVision and 
    /// sets respective property values
    /// </summary>
    /// <returns>Returns true if connection to license service was successful 
    /// and False if not successful</returns>
    public static bool UpdateLicenseDetails()
    {
      // A failed connection returns false before any flag is set or usage is logged.
      LicenseClass licenseClass = new LicenseClass();
      if (!licenseClass.Valid)
      {
        return false;
      }
      // SAT License
      if (licenseClass.IsLicensed("Security Audit Tool"))
      {
        isSATLicensed = true;
      }
      // SAT Advanced License
      if (licenseClass.IsLicensed("Security Audit Tool - Advanced"))
      {
        isSATAdvancedLicensed = true;
      }
      // Log Usage
      Version v = Assembly.GetExecutingAssembly().GetName().Version;
      licenseClass.Log("SAT", v.ToString());
      return true;
    }
  }
}
