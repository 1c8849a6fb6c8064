using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.AACCMT.Data;

namespace Galdevia.ProVision.AACCMT.UI
{
	/// <summary>
	/// Starts the AACC Migration Tool: the licence check of BaseDiagramProgram, then MainForm.
	/// </summary>
	public class Program : BaseDiagramProgram
	{
		[STAThread]
		static void Main(string[] args)
		{
			new Program().Main(args, AACCMTConfig.Instance);
		}

		protected override Form NewMainForm(string[] args, uint msgId)
		{
			return new MainForm(args, msgId);
		}
	}
}
