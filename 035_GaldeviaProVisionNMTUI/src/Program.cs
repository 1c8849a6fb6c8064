using System;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.NMT.Data;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.NMT.UI
{
	/// <summary>
	/// Starts the Nortel Migration Tool: the licence check, then the main form.
	/// </summary>
	public class Program : BaseDiagramProgram
	{
		[STAThread]
		public static void Main(string[] args)
		{
			new Program().Main(args, NMTConfig.Instance);
		}

		protected override Form NewMainForm(string[] args, uint msgId)
		{
			return new MainForm(args, msgId);
		}
	}
}
