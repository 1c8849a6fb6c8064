/*
 * Starts the program only after a license check: it shows an error and exits unless the license is
 * valid and names this tool, then logs the run and opens the main window.
 */
using Galdevia.ProVision.Common.CommonUI;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Galdevia.ProVision.SuperTool
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            PVNValidation.License license = new PVNValidation.License();
            // The general validity check runs before the per-tool check, so each failure shows its
            // own message.
            if (!license.Valid)
            {
                WindowHelper.DisplayError("SIP User Profile Removal Tool requires a current ProVision license!");
                return;
            }

            if (!license.IsLicensed("SIP User Profile Removal Tool"))
            {
                WindowHelper.DisplayError("You are not licensed to run SIP User Profile Removal Tool");
                return;
            }
            // Reads the build's version from assembly metadata, so the log entry records which
            // build ran.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            license.Log("SIP User Profile Removal Tool", version.ToString());

            Application.EnableVisualStyles();
            // Must be called before any window is created, which is why it comes before MainForm.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
