/*
 * Starts the application only after two license checks pass, then keeps a single running instance
 * by means of a named mutex and a registered window message. If another instance is found, this
 * process broadcasts the message instead of opening a window, and shows a notice when the
 * broadcast fails. Otherwise it runs the main form with the command-line arguments and the message
 * id, then closes the mutex on exit.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SCT.Data;

namespace Galdevia.ProVision.SCT.UI
{
    static class Program
    {
        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] arguments)
        {
            // Ensure a valid license is present
            if (!SCTLicenseHelper.UpdateLicenseDetails())
            {
                WindowHelper.DisplayError("SCT requires a current ProVision license!");
                return;
            }

            if (!SCTLicenseHelper.IsSCTLicensed)
            {
                WindowHelper.DisplayError("You are not licensed to run SCT");
                return;
            }

            var message = WindowHelper.RegisterWindowMessage("Status and Connectivity Tool");
            var mutex = new Mutex(false, "Status and Connectivity Tool");

            if (WindowHelper.AppExists("Status and Connectivity Tool", mutex))
            {
                var isBroadcastSent = WindowHelper.BroadcastMessage(message);

                if (!isBroadcastSent)
                {
                    MessageBox.Show("One instance is already running!");
                }

                // This process closes its own mutex handle before quitting.
                mutex.Close();
                return;
            }

            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new SCTUIMainForm(arguments, message));
            }
            catch (Exception ex)
            {
                // An exception that escapes the form is shown as a dialog instead of ending the
                // process unhandled.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (mutex != null)
                {
                    // Runs in finally, so the handle is closed even when the form throws.
                    mutex.Close();
                }
            }
        }
    }
}
