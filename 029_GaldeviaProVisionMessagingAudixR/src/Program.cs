using System;
using System.Windows.Forms;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
	/// <summary>
	/// Starts Audix Reader: its main form.
	/// </summary>
	public static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new AudixReaderForm());
		}
	}
}
