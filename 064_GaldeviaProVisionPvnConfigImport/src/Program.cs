/*
 * Starts the importer UI after two license checks, keeping one running copy by passing a named
 * mutex to WindowHelper.AppExists and broadcasting a registered window message when another copy
 * is found. It then logs the run with the assembly version, runs the main form, reports any
 * exception in a message box and closes the mutex at the end.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.PvnConfigImporterUI
{
    static class Program
    {
        /// <summary>
        /// This one name serves as the licensed feature key, the mutex name, the window message
        /// name and the log entry.
        /// </summary>
        public const string CCP_TOOL_NAME = "Cloud Configuration Parser Migration Tool";


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //License check
            PVNValidation.License licenseChecker = new PVNValidation.License();
            if (!licenseChecker.Valid)
            {
                WindowHelper.DisplayError("Cloud Configuration Parser Migration Tool requires a current ProVision license!");
                return;
            }
            // Checked only after Valid passes, and each failure exits before any mutex exists.
            if (!licenseChecker.IsLicensed(CCP_TOOL_NAME))
            {
                WindowHelper.DisplayError("You are not licensed to run Cloud Configuration Parser Migration Tool");
                return;
            }

            Mutex mutex = new Mutex(false, CCP_TOOL_NAME);

            System.UInt32 nMsg = WindowHelper.RegisterWindowMessage(CCP_TOOL_NAME);

            if (WindowHelper.AppExists(CCP_TOOL_NAME, mutex))
            {
                // The notice appears only when the broadcast returns true, and either way this
                // copy closes its handle and exits.
                if (WindowHelper.BroadcastMessage(nMsg))
                {
                    MessageBox.Show("CCP Tool instance is already running!");
                }

                mutex.Close();
                return;
            }

            var version = Assembly.GetExecutingAssembly()
                           .GetName()
                           .Version;

            licenseChecker.Log(CCP_TOOL_NAME, version.ToString());

            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new PvnConfigImporterForm());
            }
            catch (Exception ex)
            {
                // Errors from the form end the run here rather than escaping Main.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (mutex != null)
                {
                    mutex.Close();
                }
            }
        }
    }
}
