using System;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.AS5300MT.Data;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.AS5300MT.UI
{
	/// <summary>
	/// Starts the AS5300 Migration Tool: the licence check of BaseDiagramProgram, then MainForm.
	/// </summary>
	public class Program : BaseDiagramProgram
	{
		[STAThread]
		static void Main(string[] args)
		{
			new Program().Main(args, AS5300MTConfig.Instance);
		}

		protected override Form NewMainForm(string[] args, uint msgId)
		{
			return new MainForm(args, msgId);
		}
	}
}
