/*
 * Reads a mapping workbook through Excel COM interop into a nested string dictionary held in a
 * static cache shared by all instances; GetExcel fills that cache through ReadExcel only while it
 * is empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace Galdevia.ProVision.Common.CommonModel
{
    public partial class LoadMappingExcel
    {
        Workbook xlWorkbook;
        Worksheet xlWorkSheet;
        Range xlRange;
        /// <summary>
        /// Static, so each new instance's path replaces the one that earlier instances use.
        /// </summary>
        private static string mMappingFilePath;

        /// <summary>
        /// Because an empty cache is treated as unloaded, a workbook that yields no entries is
        /// reread on every GetExcel call.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> excelData = new Dictionary<string, Dictionary<string, string>>();

        private Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();               

        public LoadMappingExcel(string MappingExcelPath)
        {
            mMappingFilePath = MappingExcelPath;            
        }

        public Dictionary<string, Dictionary<string, string>> GetExcel()
        {            
            if (excelData.Count == 0)
            {
                ReadExcel();
            }
            return excelData;
        }

        private void cleanup()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // The range and sheet are released before the workbook is closed, and Excel is quit
            // last, so no child reference outlives its parent.
            if (Marshal.IsComObject(xlRange)) Marshal.ReleaseComObject(xlRange);
            if (Marshal.IsComObject(xlWorkSheet)) Marshal.ReleaseComObject(xlWorkSheet);

            //close and release
            xlWorkbook.Close();
            if (Marshal.IsComObject(xlWorkbook)) Marshal.ReleaseComObject(xlWorkbook);

            //quit and release
            xlApp.Quit();
            if (Marshal.IsComObject(xlApp)) Marshal.ReleaseComObject(xlApp);
        }
    }
}
