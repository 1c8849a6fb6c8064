using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.AMT.Data;

namespace Galdevia.ProVision.AMT.UI
{
	/// <summary>
	/// Starts the Announcement Migration Tool: the licence check of BaseDiagramProgram, then MainForm.
	/// </summary>
	public class Program : BaseDiagramProgram
	{
		[STAThread]
		static void Main(string[] args)
		{
			new Program().Main(args, AMTConfig.Instance);
		}

		protected override Form NewMainForm(string[] args, uint msgId)
		{
			return new MainForm(args, msgId);
		}
	}
}
