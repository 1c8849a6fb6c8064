/*
 * Starts Report Hub after two license checks. The license must be valid and must cover "Report
 * Hub". If either check fails, an error is shown and Main returns without opening any window.
 */
using System;
using Galdevia.ProVision.Common.CommonUI;
using PVNValidation;

namespace ReportHub
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            var license = new LicenseClass();
            if (!license.Valid)
            {
                WindowHelper.DisplayError("Report Hub requires a current ProVision license!");
            }
            else if (!license.IsLicensed("Report Hub"))
            {
                WindowHelper.DisplayError("You are not licensed to run Report Hub");
            }
            else
            {
                // These two settings come before Application.Run, because
                // SetCompatibleTextRenderingDefault throws once any window has been created.
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                System.Windows.Forms.Application.Run(new Galdevia.ProVision.ReportHub.ReportHubMainForm());
            }
        }
    }
}
