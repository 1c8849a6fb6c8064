using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.CART.Model;
using System.Threading;

namespace Galdevia.ProVision.CART.UI
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] arguments)
		{
            // The licence details are refreshed here, before the CART entitlement below is read,
            // so that check sees current data.
            if (LicenseHelper.UpdateLicenseDetails() == false)
            {
                WindowHelper.DisplayError("CART requires a current ProVision license!");
                return;
            }
			if( LicenseHelper.IsCARTLicensed == false ){
				WindowHelper.DisplayError("You are not licensed to run CART") ;
				return ;
			}

            // If we have a product already running, then just bring that to the front
			uint iMessageIndex = WindowHelper.RegisterWindowMessage( "Configuration Auditing and Reporting Tool" ) ;
			// Create mutex for application
            Mutex objMutex = new Mutex(false, "Configuration Auditing and Reporting Tool");
			// The mutex and the window message share one name, so every copy of the tool finds the
			// same mutex and registers the same message.
			if( WindowHelper.AppExists("Configuration Auditing and Reporting Tool", objMutex) ){
				// Already running
				// Broadcast a message to bring to front
				if( WindowHelper.BroadcastMessage(iMessageIndex) == false ){
					MessageBox.Show("One instance is already running!") ;
				}
				objMutex.Close() ;
				return ;
			}

            try
            {
                Application.EnableVisualStyles();
                // This must run before any window is created.
                Application.SetCompatibleTextRenderingDefault(false);
                // The form receives the message index so an open copy can respond to a later
                // launch's broadcast.
                Application.Run(new CARTUIMainForm(arguments, iMessageIndex));
            }
            catch (System.Exception excError)
            {
                MessageBox.Show(excError.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The mutex is held until the main window closes, even after an error.
                if (objMutex != null)
                {
                    objMutex.Close();
                }
            }
		}
	}
}
