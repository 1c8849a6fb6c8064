using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.DALDENIX.Data;

namespace Galdevia.ProVision.DALDENIX.UI
{
	/// <summary>
	/// Starts the Communication Manager Tenant Parser: the licence check of BaseDiagramProgram, then MainForm.
	/// </summary>
	public class Program : BaseDiagramProgram
	{
		[STAThread]
		static void Main(string[] args)
		{
			new Program().Main(args, DALDENIXConfig.Instance);
		}

		protected override Form NewMainForm(string[] args, uint msgId)
		{
			return new MainForm(args, msgId);
		}
	}
}
