/*
 * Starts the messaging sender window only after the license checks pass and no other instance is
 * found under the named mutex; otherwise it shows a message and exits. The registered message id
 * is broadcast when another instance exists, or passed to the new form.
 */
namespace Galdevia.ProVision.Messaging.MmsSender.UI;

using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using PVNValidation;

using Galdevia.ProVision.Common.CommonUI;

static class Program
{
	[STAThread]
	static void Main()
	{
		License lic = new();

		if (!lic.Valid)
		{
			_ = MessageBox.Show("The Messaging Sender tool requires a current ProVision license!", "Error",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		else if (!lic.IsLicensed("MM Sender"))
		{
			_ = MessageBox.Show("You are not licensed to use the Messaging Sender Tool.",
							"ProVision", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			return;
		}
		uint msg = WindowHelper.RegisterWindowMessage("MM Sender");
		Mutex mutex = new(false, "MM Sender");
		if (WindowHelper.AppExists("MM Sender", mutex))
		{
			// If the broadcast fails, the user is told instead; either way the mutex is closed
			// before returning.
			if (!WindowHelper.BroadcastMessage(msg))
			{
				_ = MessageBox.Show("One instance is already running!");
			}
			mutex.Close();
			return;
		}

		Version? ver = Assembly.GetExecutingAssembly().GetName().Version;

		lic.Log("MmSender", $"{ver}");
		try
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MmsSenderForm(msg));
		}
		catch (Exception exp)
		{
			_ = MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
		finally
		{
			// Closes the mutex however the form run ends, including after a shown exception.
			mutex?.Close();
		}
	}
}
