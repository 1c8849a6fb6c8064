/*
 * Starts the tool. It exits unless the license is valid and grants the "CMS FCE Tool" feature. A
 * named mutex then detects another running copy, which is sent a registered window message
 * instead. If this is the only copy, it logs the start and runs the main form, giving the form
 * that message id so it can be reached later.
 */
using System;
using System.Windows.Forms;
using Galdevia.ProVision.CMSFCE.UI;
using PVNValidation;    // The Security Object Interface Name
using System.Threading;
using Galdevia.ProVision.Common.CommonUI;
using System.Reflection;


namespace Galdevia.ProVision.CMSFCE.UI
{
    static class Program
    {
        
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] arguments)
        {

            LicenseClass license = new LicenseClass();

            if (license.Valid == false)
            {
                WindowHelper.DisplayError("CMSFCE requires a current ProVision license!");

                return;
            }
            else
            {

                bool isLicensed = license.IsLicensed("CMS FCE Tool");

                if (isLicensed == false)
                {
                    WindowHelper.DisplayError("You are not licensed to run CMS-FCE!");

                    return;
                }

            }

            // The same string names the mutex and the window message, so each copy derives the
            // same pair.
            string uniqueAppGUID = "CMS-Flatten Consolidate and Extend";
            Mutex oMutex = new Mutex(false, uniqueAppGUID);
            uint msg = WindowHelper.RegisterWindowMessage(uniqueAppGUID);

            if (WindowHelper.AppExists(uniqueAppGUID, oMutex)) // if an instance from this program is already running
            {
                // The user is told only when the broadcast to the running copy fails.
                if (WindowHelper.BroadcastMessage(msg))
                {
                }
                else
                {
                    MessageBox.Show("One instance is already running!");
                }

                // Releases this copy's mutex handle before it exits without showing a form.
                oMutex.Close();
                // Exit this instance
                return;
            }
            else	// Startup
            {

                Version versionFromAssembly = Assembly.GetExecutingAssembly().GetName().Version;

                // First time logging - for license verification
                license.Log("CMS-FCE", versionFromAssembly.ToString());

                try
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    Application.Run(new CMSFCEUIMainForm(arguments, msg));
                }
                catch (Exception e)
                {
                    // An exception that leaves the message loop is shown, and then the program
                    // ends.
                    MessageBox.Show(e.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Runs on both normal and failed exit.
                    if (oMutex != null) oMutex.Close();
                }
            }
        }

    }



}
