/*
 * Lays out the worksheets of a station buttons report in Excel, driving every sheet, range, border
 * and font through late-bound reflection calls on COM objects held by BaseReport. OpenWorksheet
 * with a negative index hands off to the base class and caches the resulting details sheet, and
 * index 0 depends on that call having run first. Calls with index 0 upward either reuse that sheet
 * or add a new one placed relative to the details sheet or the previous table sheet, then register
 * and rename it. ConfigureSpreadsheet formats a sheet stored that way, using the section layout
 * ButtonsAdapter returns for the report name.
 */
using System.Collections.Generic;
using Galdevia.ProVision.ReportHub.Data;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class ButtonsReport : BaseReport
    {
        /// <summary>
        /// The details sheet cached by the negative-index call; null before that call and again
        /// after an index-0 table has taken it over.
        /// </summary>
        private object m_objDetailsSheet = null;

        public ButtonsReport(DetailsData detailsData)
            : base(detailsData)
        {
        }
        
        public override void OpenWorksheet(int iIndex, string sTable)
        {
            // The base class does the work here; the sheet it registered under sTable is then
            // cached as the details sheet that index 0 later reuses or places new sheets around.
            if (iIndex < 0)
            {
                base.OpenWorksheet(iIndex, sTable);
                m_objDetailsSheet = m_dWorkSheetName[sTable];
                return;
            }

            // Get the destination (The Details Page or the Data Page)
            object objResult = null;
            object[] aobject = null;
            // With no cover page the first table takes over the cached details sheet instead of
            // adding one, and the cache is cleared, so a second index-0 call finds nothing to
            // reuse.
            if (iIndex == 0 && !m_detailsData.CoverPage)
            {
                objResult = m_objDetailsSheet;
                m_objDetailsSheet = null;
            }
            else
            {
                object objAfter = null;
                if (iIndex == 0)
                {
                    objAfter = m_objDetailsSheet;
                }
                else
                {
                    objAfter = m_objTableSheets[iIndex - 1];
                }

                // Sheets.Add takes Before then After: with CoverPageLast the first table sheet
                // goes before the details sheet; otherwise the new sheet goes after objAfter, so
                // tables must be opened in ascending index order because sheet n is placed after
                // sheet n-1.
                if (m_detailsData.CoverPageLast && iIndex == 0)
                {
                    aobject = new object[] { objAfter, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value };
                }
                else
                {
                    aobject = new object[] { System.Reflection.Missing.Value, objAfter, System.Reflection.Missing.Value, System.Reflection.Missing.Value };
                }
                objResult = m_objSheets.GetType().InvokeMember("Add", System.Reflection.BindingFlags.InvokeMethod, null, m_objSheets, aobject);
            }
            // The sheet is recorded by index, which ConfigureSpreadsheet reads, and under sTable
            // in the name map, before being renamed to GetSheetName(sTable).
            m_objTableSheets[iIndex] = objResult;

            m_dWorkSheetName.Add(sTable, m_objTableSheets[iIndex]);

            // Change the name of the worksheet.
            aobject = new object[1];
            aobject[0] = GetSheetName(sTable);
            objResult.GetType().InvokeMember("Name", System.Reflection.BindingFlags.SetProperty, null, objResult, aobject);
        }

        protected override void ConfigureSpreadsheet(int iSheetIndex, int iColumnCnt, int iRowCnt, string sName)
        {
            object objRange = null;

            string sColumn = FIRST_CELL;

            // Rows 1 and 2 across all iColumnCnt columns form the header band and get interior
            // color index 19.
            objRange = GetRange(m_objTableSheets[iSheetIndex], FIRST_CELL, FIRST_CELL);
            objRange = ResizeRange(objRange, 2, iColumnCnt);

            object objInterior = objRange.GetType().InvokeMember("Interior", System.Reflection.BindingFlags.GetProperty, null, objRange, null);
            object[] aobject = new object[1];
            aobject[0] = 19;
            objInterior.GetType().InvokeMember("ColorIndex", System.Reflection.BindingFlags.SetProperty, null, objInterior, aobject);

            // Every header cell gets its own continuous right and bottom edge, drawing a grid over
            // both header rows; the one-element aobject is reused for each Item lookup and
            // LineStyle set.
            for (int iRow = 1; iRow <= 2; iRow++)
            {
                string sRow = iRow.ToString();
                for (int iCol = 0; iCol < iColumnCnt; iCol++)
                {
                    sColumn = GetColumnName(iCol + 1) + sRow;
                    objRange = GetRange(m_objTableSheets[iSheetIndex], sColumn, sColumn);
                    object objBorders = objRange.GetType().InvokeMember("Borders", System.Reflection.BindingFlags.GetProperty, null, objRange, null);

                    // Set the right border.
                    aobject[0] = Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight;
                    object objBorder = objBorders.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, objBorders, aobject);
                    aobject[0] = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    objBorder.GetType().InvokeMember("LineStyle", System.Reflection.BindingFlags.SetProperty, null, objBorder, aobject);

                    // Set the bottom border.
                    aobject[0] = Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom;
                    objBorder = objBorders.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, objBorders, aobject);
                    aobject[0] = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    objBorder.GetType().InvokeMember("LineStyle", System.Reflection.BindingFlags.SetProperty, null, objBorder, aobject);
                }
            }

            // Set the top two cells.
            objRange = GetRange(m_objTableSheets[iSheetIndex], FIRST_CELL, FIRST_CELL);
            // A1:A2, B1:B2 and C1:C2 are merged so each of the first three columns carries one
            // heading spanning both header rows, while later columns keep row 2 as their own
            // heading.
            objRange = ResizeRange(objRange, 2, 1);
            objRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, objRange, null);

            objRange = GetRange(m_objTableSheets[iSheetIndex], "B1", "B2");
            objRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, objRange, null);

            objRange = GetRange(m_objTableSheets[iSheetIndex], "C1", "C2");
            objRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, objRange, null);

            // Row 1 section titles start at column 4 and each spans as many columns as its section
            // size: for sizes 3 and 2, iStart 4 gives iEnd 4+3-1=6, then iStart 7 gives iEnd 8, so
            // columns 4 to 6 and 7 to 8 merge, each centered.
            ButtonDisplay bdButtonDisplay = ButtonsAdapter.Instance().GetDisplayFromName(sName);
            List<int> liSections = bdButtonDisplay.GetSectionSizes();
            int iStart = 4;
            foreach (int iSize in liSections)
            {
                int iEnd = iStart + iSize - 1;
                objRange = GetRange(m_objTableSheets[iSheetIndex], GetColumnName(iStart) + "1", GetColumnName(iEnd) + "1");
                objRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, objRange, null);

                aobject = new object[1];
                aobject[0] = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                objRange.GetType().InvokeMember("HorizontalAlignment", System.Reflection.BindingFlags.SetProperty, null, objRange, aobject);

                iStart = iEnd + 1;
            }

            // Column indices here are 0-based from 3, so column 4 maps to button feature 0; only
            // columns whose feature is non-empty get the theme color and tint on rows 3 to
            // iRowCnt, and the rest keep the default font.
            for (int iCol = 3; iCol < iColumnCnt; iCol++)
            {
                // Ignore empties in all columns irrespective of section
                if (!string.IsNullOrEmpty(bdButtonDisplay.GetButtonFeature(iCol - 3)))
                {
                    objRange = GetRange(m_objTableSheets[iSheetIndex], GetColumnName(iCol + 1) + "3", GetColumnName(iCol + 1) + iRowCnt.ToString());
                    object objFont = objRange.GetType().InvokeMember("Font", System.Reflection.BindingFlags.GetProperty, null, objRange, null);

                    aobject = new object[1];
                    aobject[0] = 2;
                    objFont.GetType().InvokeMember("ThemeColor", System.Reflection.BindingFlags.SetProperty, null, objFont, aobject);

                    aobject = new object[1];
                    aobject[0] = 0.499984740745262;
                    objFont.GetType().InvokeMember("TintAndShade", System.Reflection.BindingFlags.SetProperty, null, objFont, aobject);
                }
            }

            for (int iCol = 0; iCol < iColumnCnt; iCol++)
            {
                // Columns 1 to 3 are autofit from row 1, which holds their merged heading; later
                // columns start at row 2, leaving out the merged section titles that span several
                // columns.
                objRange = GetRange(m_objTableSheets[iSheetIndex], GetColumnName(iCol + 1) + ((iCol < 3) ? "1" : "2"), GetColumnName(iCol + 1) + iRowCnt.ToString());
                object objColumn = objRange.GetType().InvokeMember("Columns", System.Reflection.BindingFlags.GetProperty, null, objRange, null);
                objColumn.GetType().InvokeMember("AutoFit", System.Reflection.BindingFlags.InvokeMethod, null, objColumn, null);
            }
        }
    }
}
