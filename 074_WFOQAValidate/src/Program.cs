using System;
using System.Windows.Forms;

namespace WFO_QA_Validate
{
	static class Program
	{
		/// <summary>
		/// Starts WFO QA Validate with its validate form.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new ValidateForm());
		}
	}
}
