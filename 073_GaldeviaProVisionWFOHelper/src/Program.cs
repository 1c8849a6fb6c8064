using System;
using System.Windows.Forms;
using PVNValidation;
using Galdevia.ProVision.Common.CommonUI;
using System.Runtime.InteropServices;


namespace Galdevia.ProVision.WFO_Helper
{
	static class Program
	{
		/// <summary>
		///     The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
      // Confirm valid PVN license and WFO capability
      PVNValidation.License License = (PVNValidation.License)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("EB85E92F-C687-4245-95A1-2282DC0932D2")));
      // The licence checks run before argument parsing, so an unlicensed start fails with the
      // licence message even when the arguments are wrong.
      if (!License.Valid)
      {
        WindowHelper.DisplayError("ProVision WFO Helper requires a current ProVision license!");
        return;
      }
      if (!License.IsLicensed("WFO 15.1"))
      {
        WindowHelper.DisplayError("You are not licensed to run WFO Helper");
        return;
      }

      var commandLine = Environment.GetCommandLineArgs();
		  // GetCommandLineArgs puts the executable path at index 0, so six entries means exactly
		  // five user arguments: server, database, user, password and interface path.
		  if (6 != commandLine.Length)
		  {
		    MessageBox.Show("Cannot run application.\nToo many or not enough command line arguments", "WFO Helper", MessageBoxButtons.OK, MessageBoxIcon.Error);
		    return;
		  }
		  var strServer = commandLine[1];
		  var strDB = commandLine[2];
		  var strUser = commandLine[3];
		  var strPassword = commandLine[4];
		  var strUiPath = commandLine[5];

			// Visual styles and text rendering must be set before any window is created, so these
			// calls stay ahead of constructing the form.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new WfoHelperForm(strServer, strDB, strUser, strPassword, strUiPath));
		}
	}
}
