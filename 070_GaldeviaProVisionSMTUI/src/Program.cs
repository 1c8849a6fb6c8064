/*
 * Starts the tool. It refuses to run without a valid license that covers "Switch Merge Tool". If
 * another instance already exists, it signals that instance and exits. Otherwise it logs the start
 * with the assembly version and runs the main form until it closes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Model;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// Summary description for Program.
	/// </summary>
	internal static class Program
	{

		#region Class methods

		/// <summary>
		/// Windows Forms needs its UI thread to be single-threaded apartment, and the main form
		/// runs on this thread.
		/// </summary>
		[STAThread]
		private static void Main(string[] arguments)
		{
			PVNValidation.LicenseClass license = new PVNValidation.LicenseClass();
			if (!license.Valid)
			{
				WindowHelper.DisplayError("SMT requires a current ProVision license!");
				return;
			}
			else if (!license.IsLicensed("Switch Merge Tool"))
			{
				WindowHelper.DisplayError("You are not licensed to run SMT!");
				return;
			}
			else if (!license.Valid)
			{
				WindowHelper.DisplayError("SMT requires a current ProVision license!");
				return;
			}
			// The mutex and the registered window message share the tool's name. The mutex is
			// closed on both exit paths below.
			Mutex applicationMutex = new Mutex(false, "Switch Merge Tool");
			uint unsignedAppMessage = WindowHelper.RegisterWindowMessage("Switch Merge Tool");

			if (WindowHelper.AppExists("Switch Merge Tool", applicationMutex))
			{
				// The user sees the "already running" notice only when the broadcast reports
				// failure. Either way this process exits.
				if (!WindowHelper.BroadcastMessage(unsignedAppMessage))
				{
					MessageBox.Show("One instance is already running!");
				}

				applicationMutex.Close();
				return;
			}

			Version assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
			license.Log("SMT", assemblyVersion.ToString());
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				// The main form gets the message id registered under the tool's name, which is the
				// same id a later launch broadcasts.
				Application.Run(new SMTUIMainForm(arguments, unsignedAppMessage));
			}
			catch(Exception uiException)
			{
				MessageBox.Show(uiException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				// This runs after a normal close and after a caught exception alike, so the named
				// mutex is released in both cases.
				if (applicationMutex != null)
				{
					applicationMutex.Close();
				}
			}
		}
		#endregion Class methods
	}
}
