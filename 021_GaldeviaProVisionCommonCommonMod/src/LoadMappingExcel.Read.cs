using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace Galdevia.ProVision.Common.CommonModel
{
    public partial class LoadMappingExcel
    {
        /// <summary>
        /// Read every sheet of the mapping workbook into excelData: sheet name to a map of old
        /// value (first column) to new value (second column); the first row holds the headers.
        /// </summary>
        private void ReadExcel()
        {
            xlWorkbook = xlApp.Workbooks.Open(mMappingFilePath);
            foreach (Worksheet sheet in xlWorkbook.Worksheets)
            {
                xlWorkSheet = sheet;
                xlRange = sheet.UsedRange;
                Dictionary<string, string> map = new Dictionary<string, string>();
                for (int row = 2; row <= xlRange.Rows.Count; row++)
                {
                    object oldValue = ((Range)xlRange.Cells[row, 1]).Value2;
                    object newValue = ((Range)xlRange.Cells[row, 2]).Value2;
                    if (oldValue != null && oldValue.ToString().Trim().Length > 0)
                    {
                        map[oldValue.ToString().Trim()] = newValue == null ? string.Empty : newValue.ToString().Trim();
                    }
                }
                excelData[sheet.Name] = map;
            }
            cleanup();
        }
    }
}
