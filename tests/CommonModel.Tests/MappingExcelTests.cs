using System.IO;
using Galdevia.ProVision.Common.CommonModel;
using Excel = Microsoft.Office.Interop.Excel;
using Xunit;

namespace CommonModel.Tests
{
	public class MappingExcelTests
	{
		// The CMS mapping workbook gives, per sheet, each old value (first column) with its new value (second).
		[Fact]
		public void MappingWorkbookReadsOldToNewPerSheet()
		{
			string file = Path.GetTempFileName();
			Excel.Workbook book = new Excel.Application().Workbooks.Add();
			Excel.Worksheet sheet = book.Worksheets[1];
			sheet.Name = "Login IDs";
			sheet.Cells[1, 1] = "Old Value";
			sheet.Cells[1, 2] = "New Value";
			sheet.Cells[2, 1] = "1001";
			sheet.Cells[2, 2] = "2001";
			book.SaveAs(file);
			book.Close();
			try
			{
				Assert.Equal("2001", new LoadMappingExcel(file).GetExcel()["Login IDs"]["1001"]);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
