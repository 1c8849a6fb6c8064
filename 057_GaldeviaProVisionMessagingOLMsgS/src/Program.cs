using System;
using System.Windows.Forms;
using PVNValidation;
using System.Reflection;
using System.Threading;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.Messaging.OLMsgSender.UI
{
    static class Program
    {
        /// <summary>
        /// Application's main point.
        /// </summary>
        [STAThread]
        static void Main()
        {
            License DataClass;
            uint systemMessage;
            Mutex theMutex = null;
            Version vtVersion;

            // Create license structure
            DataClass = new License();

            // Check license and pop up message
            if (!DataClass.Valid)
            {
                // Pop up message and abort
                MessageBox.Show("The Officelinx Sender tool requires a current ProVision license!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // No mutex exists yet, so an early return needs no cleanup.
                return;
            }

            // Make sure the product key is registered.
            if (!DataClass.IsLicensed("OL Sender"))
            {
                MessageBox.Show("You are not licensed to use the Officelinx Sender Tool.", "ProVision", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Get the ID of the "WM" message
            systemMessage = WindowHelper.RegisterWindowMessage(@"Officelinx Sender");

            // Try to create a mutex
            theMutex = new Mutex(false, "Officelinx Sender");
            // The mutex name and the window message name are the same string. A second launch
            // finds the existing copy through this name.
            if (WindowHelper.AppExists("Officelinx Sender", theMutex))
            {

                // Send Broadcast message to the recpients
                if (!WindowHelper.BroadcastMessage(systemMessage))
                {
                    // This shows only when the broadcast fails. Otherwise the running copy is
                    // signalled and this one exits quietly.
                    MessageBox.Show("One instance is already running!");
                }

                // Close mutex and exit
                theMutex.Close();
                return;
            }

            vtVersion = Assembly.GetExecutingAssembly().GetName().Version;
            DataClass.Log("OL Sender", vtVersion.ToString());

            try
            {
                Application.EnableVisualStyles();
                // This must run before any window is created in this process, which is why it
                // comes before the form is built.
                Application.SetCompatibleTextRenderingDefault(false);
                // The form gets the same registered message ID that a later launch broadcasts, so
                // this copy can react when another copy is started.
                Application.Run(new OLMsgSenderForm(systemMessage));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Free the mutex
                if (theMutex != null)
                {
                    // The mutex stays open for the whole message loop, so the instance check holds
                    // until the form closes.
                    theMutex.Close();
                }
            }
        }
    }
}
