using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.ACOMT.Data;

namespace Galdevia.ProVision.ACOMT.UI
{
	/// <summary>
	/// Starts the Galdevia Cloud Office Migration Tool: the licence check of BaseDiagramProgram, then MainForm.
	/// </summary>
	public class Program : BaseDiagramProgram
	{
		[STAThread]
		static void Main(string[] args)
		{
			new Program().Main(args, ACOMTConfig.Instance);
		}

		protected override Form NewMainForm(string[] args, uint msgId)
		{
			return new MainForm(args, msgId);
		}
	}
}
