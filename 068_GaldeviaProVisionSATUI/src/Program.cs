/*
 * Starts the SAT application: it exits with an error unless license details load and include SAT,
 * then uses a named mutex and a registered window message so that only one instance runs the main
 * form.
 */
using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using System.Threading;
using Galdevia.ProVision.SAT.UI;

namespace Galdevia.ProVision.SAT.UI
{
  static class Program
  { 
    [STAThread]
    static void Main(string[] arguments)
    {
      // This call must come before IsSATLicensed is read, since only this call sets that flag.
      if (!SATLicenseHelper.UpdateLicenseDetails())
      {
        // License is not available or the installed license is found to be not valid anymore
        WindowHelper.DisplayError("SAT requires a current ProVision license!");
        return;
      }

      if (!SATLicenseHelper.IsSATLicensed)
      {
        // License is available, but there is not license to run SAT
        WindowHelper.DisplayError("You are not licensed to run SAT");
        return;
      }

      uint CLIENT_TXID = WindowHelper.RegisterWindowMessage("Security Audit Tool");
      Mutex myMutex = new Mutex(false, "Security Audit Tool");

      if (WindowHelper.AppExists("Security Audit Tool", myMutex))
      {
        // A failed broadcast to the running instance is reported, and either way this process
        // exits.
        if (!(WindowHelper.BroadcastMessage(CLIENT_TXID)))
          MessageBox.Show("One instance is already running!");

        myMutex.Close();
        return;
      }

      try
      {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
       
        Application.Run(new SATUIMainForm(arguments,CLIENT_TXID));
      }
      catch (Exception Ex)
      {
        MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

      }
      finally
      {
        // Closes the mutex whether the form exits normally or throws.
        if (myMutex != null)
          myMutex.Close();
      }
    }
   
  }

  
}
