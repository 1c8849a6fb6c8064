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
      PVNValidation.License License = new PVNValidation.License();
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
		  // five user arguments: config folder, driver file name, web admin URL, login and password.
		  if (6 != commandLine.Length)
		  {
		    MessageBox.Show("Cannot run application.\nToo many or not enough command line arguments", "WFO Helper", MessageBoxButtons.OK, MessageBoxIcon.Error);
		    return;
		  }
		  var strConfig = commandLine[1];
		  var strFileName = commandLine[2];
		  var strUrl = commandLine[3];
		  var strLogin = commandLine[4];
		  var strPassword = commandLine[5];

			// Visual styles and text rendering must be set before any window is created, so these
			// calls stay ahead of constructing the form.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new WfoHelperForm(strConfig, strFileName, strUrl, strLogin, strPassword));
		}
	}
}
