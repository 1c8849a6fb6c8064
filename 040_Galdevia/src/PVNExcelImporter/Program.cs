using System;
using System.Windows.Forms;

namespace PVNExcelImporter
{
	/// <summary>
	/// Starts the ProVision Excel Importer on the table file given (the part has no licence check).
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new MainForm(args[0]));
		}
	}
}
