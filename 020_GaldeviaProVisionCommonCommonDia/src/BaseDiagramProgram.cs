/*
 * Provides the shared start-up sequence for a diagram tool. It checks the license and the licensed
 * feature, then uses a mutex named after the feature to enforce a single instance. A second
 * instance broadcasts a registered window message to the first and then exits, showing a message
 * only if the broadcast fails. Otherwise it logs the run with the assembly version and runs the
 * main form supplied by the subclass.
 */
using System;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Form = System.Windows.Forms.Form;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.Common.CommonDiagramUI
{
  public abstract class BaseDiagramProgram
  {
    /// <summary>
    /// msgId is the registered message id, passed so the main form can react to broadcasts from
    /// later instances.
    /// </summary>
    protected abstract Form NewMainForm(string[] args, uint msgId);

    protected void Main(string[] args, BaseDiagramConfig config)
    {
      PVNValidation.LicenseClass license = new PVNValidation.LicenseClass();

      if (!license.Valid)
      {
        WindowHelper.DisplayError(config.LicenseFeatureName + " requires a current ProVision license!");
        return;
      }

      if (!license.IsLicensed(config.LicenseFeatureName))
      {
        WindowHelper.DisplayError("You are not licensed to run the " + config.LicenseFeatureName);
        return;
      }

      Mutex mutex = new Mutex(false, config.LicenseFeatureName);
      uint msgId = WindowHelper.RegisterWindowMessage(config.LicenseFeatureName);

      if (WindowHelper.AppExists(config.LicenseFeatureName, mutex))
      {
        if (!WindowHelper.BroadcastMessage(msgId))
        {
          MessageBox.Show("One instance is already running!");
        }

        mutex.Close();
        return;
      }

      Version version = Assembly.GetExecutingAssembly().GetName().Version;
      license.Log(config.LicenseFeatureName, version.ToString());

      try
      {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
    
        // An exception from the form shows as a message box; finally closes the mutex in either
        // case.
        Application.Run(NewMainForm(args, msgId));
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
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
