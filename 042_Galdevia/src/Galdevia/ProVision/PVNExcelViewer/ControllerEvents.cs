/*
 * Declares the callbacks a controller takes for a sheet change and for a workbook about to be
 * saved or closed.
 */
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices.ComTypes;

namespace Galdevia.ProVision.PVNExcelViewer
{
	public interface ControllerEvents
	{
		void SheetChange(object o, object r);
		void BeforeBookSave(bool SaveAsUI, ref bool Cancel);
		void BeforeBookClose(object Wb, ref bool Cancel);
	}
}
