/*
 * Checks the license, then uses a named mutex to keep a single instance of the renumbering tool
 * running. When AppExists reports an existing instance, this launch broadcasts the registered
 * window message and shows a notice only if the broadcast fails. Otherwise it logs the assembly
 * version against the license and runs the application context's message loop.
 */
namespace Galdevia.ProVision.ORT.ORTUI
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] arguments)
        {
            // Only initate the appcontext if a valid license is attached
            PVNValidation.LicenseClass licenseData = new PVNValidation.LicenseClass();
            // Both license checks return before the mutex is created, so an unlicensed launch
            // never touches the instance check.
            if (!licenseData.Valid)
            {
                Galdevia.ProVision.Common.CommonUI.WindowHelper.DisplayError("ORT requires a current ProVision license!");
                return;
            }
            if (!licenseData.IsLicensed("Renumbering Tool"))
            {
                Galdevia.ProVision.Common.CommonUI.WindowHelper.DisplayError("You are not licensed to run ORT!");
                return;
            }

            // The message id is needed in both branches: for the broadcast and for the new
            // context.
            uint MainWindowMessage = Galdevia.ProVision.Common.CommonUI.WindowHelper.RegisterWindowMessage("Renumbering Tool");
            System.Threading.Mutex AppMutex = new System.Threading.Mutex(false, "Renumbering Tool");

            if (Galdevia.ProVision.Common.CommonUI.WindowHelper.AppExists("Renumbering Tool", AppMutex))
            {
                if (!Galdevia.ProVision.Common.CommonUI.WindowHelper.BroadcastMessage(MainWindowMessage))
                    MessageBox.Show("One instance is already running!");

                // This launch then ends.
                AppMutex.Close();
            }
            else
            {
                System.Version currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                licenseData.Log("ORT", currentVersion.ToString());
				
                try
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    ORTAppContext ormw = new ORTAppContext(arguments, MainWindowMessage);
                    // If StartCreation returns false, no message loop starts, but the finally
                    // block still closes the mutex.
                    if (ormw.StartCreation())
                        Application.Run(ormw);     
                }
                catch (Exception ex)
                {
                    // Any exception from building the context or from the loop is shown to the
                    // user instead of ending the process unhandled.
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    // Closing here keeps the mutex open for the whole lifetime of the message
                    // loop.
                    if (AppMutex != null)
                        AppMutex.Close();
                }
            }
        }
    }
}
