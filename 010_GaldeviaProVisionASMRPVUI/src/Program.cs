/*
 * Startup requires a valid ProVision license that includes the ASMRPV feature, then allows only
 * one running instance through a named mutex. A second launch broadcasts a registered window
 * message to the running copy and exits. Otherwise the version is logged and MainForm runs on the
 * STA thread with that message id. Any exception escaping the form is shown in a message box, and
 * the mutex is closed whether the form ends normally or throws.
 */
using Galdevia.ProVision.Common.CommonUI;
using PVNValidation;
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Galdevia.ProVision.ASM_RPV.UI
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Check the license
            LicenseClass lc = new LicenseClass();
            if (!lc.Valid)
            {
                WindowHelper.DisplayError("ASMRoutingPolicyViewer requires a current ProVision license!");
                return;
            }

            if (!lc.IsLicensed("ASMRPV"))
            {
                WindowHelper.DisplayError("You are not licensed to run the ASMRoutingPolicyViewer");
                return;
            }

            // Check that another instance isn't running.  If one is broadcast
            // a message to it to wake up, process the command line args and exit.
            Mutex mutant = new Mutex(false, "ASMRPV");
            uint msgId = WindowHelper.RegisterWindowMessage("ASMRPV");
            if (WindowHelper.AppExists("ASMRPV", mutant))
            {
                // If the broadcast cannot be delivered, the user is told directly instead.
                if (!WindowHelper.BroadcastMessage(msgId))
                    MessageBox.Show("One instance is already running!");

                // Closes this process's handle before leaving, since it never reaches the finally
                // block below.
                mutant.Close();
                return;
            }


            var version = Assembly.GetExecutingAssembly().GetName().Version;
            lc.Log("ASM_RPV", version.ToString());

            // Launch
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm(args, msgId));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (mutant != null)
                {
                    mutant.Close();
                }
            }
        }
    }
}
