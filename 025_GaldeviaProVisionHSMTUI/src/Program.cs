using System;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.HSMT.Data;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.HSMT.UI
{
	/// <summary>
	/// Starts the H.323 to SIP Migration Tool: the licence check, then the main form.
	/// </summary>
	public class Program : BaseDiagramProgram
	{
		[STAThread]
		public static void Main(string[] args)
		{
			new Program().Main(args, HSMTConfig.Instance);
		}

		protected override Form NewMainForm(string[] args, uint msgId)
		{
			return new MainForm(args, msgId);
		}
	}
}
