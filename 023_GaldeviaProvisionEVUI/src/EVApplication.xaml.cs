using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using PVNValidation;
using System;
using System.Reflection;
using System.Threading;
using System.Windows;

namespace Galdevia.Provision.EV.UI
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		// create a private message ident which is only known to this app
		private readonly uint mMsgId;

		public App(uint msgId)
		{
			mMsgId = msgId;
		}

		public uint MsgId
		{
			get { return mMsgId; }
		}
	}

	internal class EVApplication
	{
		[STAThread]
		public static void Main(string[] args)
		{
			LicenseClass PVNLicense = new LicenseClass();
			// Both license checks run before the mutex is taken, so an unlicensed launch never
			// holds it.
			if (!PVNLicense.Valid)
			{
				WindowHelper.DisplayError("Enterprise Viewer requires a current ProVision license!");
				return;
			}
			if (!PVNLicense.IsLicensed("Enterprise Viewer"))
			{
				WindowHelper.DisplayError("You are not licensed to run the Enterprise Viewer");
				return;
			}
			#region Check App Instance
			// create a new mutex (we allow a single instance of this application to
			// exist at the same time only)
			Mutex singleInstanceMutex = new Mutex(false, "Enterprise Viewer");

			// create a new message id for this app, our app instances will accept this window
			// message as an activation request
			uint mMsgId = WindowHelper.RegisterWindowMessage("Enterprise Viewer");

			// look if an app is already running
			if (WindowHelper.AppExists("Enterprise Viewer", singleInstanceMutex))
			{
				// The message id comes from the same name in every instance, so a broadcast here
				// reaches the running window as an activation request; a plain notice is shown
				// only if the broadcast fails.
				if (!WindowHelper.BroadcastMessage(mMsgId))
				{
					MessageBox.Show("One instance is already running!");
				}
				// This instance exits, so it releases its mutex handle before returning.
				singleInstanceMutex.Close();
				return;
			}
			#endregion

			#region Log Version Number
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			PVNLicense.Log("EV", version.ToString());
			#endregion

			try
			{
				// The id is handed to App so the window can recognise the activation request.
				App app = new App(mMsgId);
				app.InitializeComponent();
				app.Run();
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			finally
			{
				// The mutex is released even when the window throws, so the next launch is not
				// blocked by this process.
				if (singleInstanceMutex != null)
				{
					singleInstanceMutex.Close();
				}
			}
		}
	}
}
