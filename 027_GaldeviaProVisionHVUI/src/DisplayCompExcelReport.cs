using System;
using System.Windows.Forms;
using System.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.HV.Data;

namespace Galdevia.ProVision.HV.UI
{
	/// <summary>
    /// DisplayCompExcelReport management class derived from DisplayTableInExcelReport commonUI class.
    /// Derived class contains specific comp excel report formats, e.g.: Color for Severity comp values .
    /// </summary>
    class DisplayCompExcelReport : DisplayTableInExcelReport
    {
        private string mSourcePath;

        public DisplayCompExcelReport(string tableName, DataSet ds, string sourcePath)
            : base(tableName, ds)
        {
            mSourcePath = sourcePath;
        }


		/// <summary>
		/// Get method of Source xls file path
		/// </summary>
        protected override string SourcePath
        {
            get { return mSourcePath; }
        }

		/// <summary>
		/// Get method of Excel template file name
		/// </summary>
        protected override string EXCEL_FILE_TEMPLATE
        {
            // Template name, resolved against SourcePath by the base class.
            get { return "CompTemp.xls"; }
        }

		/// <summary>
		/// Applies the comp report specific formatting: color of the Severity column.
		/// </summary>
		protected override void ApplyTableSpecificFormatting()
        {
            // Called by the base after the table is written, so m_rowCount and m_objSheet are
            // already set.
            ApplySeverityColColorSchema();
        }

		/// <summary>
		/// This supplementary method applies color to Severity column.
		/// </summary>
		private void ApplySeverityColColorSchema()
        {
            // Stays true only when m_rowCount is exactly 3, meaning one result row under the two
            // header rows. Any larger count switches to per-cell colouring.
            bool isOneSeverity = true;
            const int startRow = 2;

            //verify table is not empty 
            if (m_rowCount > 2 && m_dataTable.Columns.Count > 0)
            {
                //if we have more than one severity to format
                // if we have only 1, we use it in all component (so we don't need to color all rows)
                if (m_rowCount > 3)
                {
                    isOneSeverity = false;
                }

                //set range to apply satus schema to 
                int iSeverityDate = m_dataTable.Columns.IndexOf("Severity") + 1;

                object range = null;

                // IndexOf returns -1 when there is no Severity column, so iSeverityDate becomes 0
                // and the letter is built from that.
                string columnLetter = GetColumnName(iSeverityDate).ToString();
                //build range name - severity starts in row 3
                string sCellName = columnLetter + "3";

                //last row of the range is the row count
                string sLastRow = columnLetter + m_rowCount.ToString();

                // The range spans from the first data row to the last sheet row, so its height is
                // m_rowCount - 2.
                range = GetRange(m_objSheet, sCellName, sLastRow);

                // get range values
                object sevColorRange = range.GetType().InvokeMember(
                                                    "Value",
                                                    System.Reflection.BindingFlags.GetProperty,
                                                    null,
                                                    range,
                                                    null);
                //set color
                object[] warnningSevColor = { 6 };
                // Excel palette indexes for ColorIndex: 6 is applied to WARNING rows and 3 to
                // every other severity. The comparison ignores case.
                object[] otherSevColor = { 3 };
                string sSevVal = null;
                // Cleared before reuse because the field is shared with the base class.
                parameters = null;

                // With one data row Excel returns Value as a single scalar rather than a 2-D
                // array, so this branch paints that one cell and the loop branch is kept for
                // multi-row ranges.
                if (isOneSeverity)
                {
                    //Get range row value in 
                    sSevVal = sevColorRange.ToString();

                    //set range interior option to the current cell object
                    object interior = range.GetType().InvokeMember(
                                                        "Interior",
                                                        System.Reflection.BindingFlags.GetProperty,
                                                        null,
                                                        range,
                                                        null);
                    //Paint Severity Warning yellow, others red
                    parameters = sSevVal.ToUpper().Equals("WARNING") ? warnningSevColor : otherSevColor;

                    // ColorIndex is set through late-bound reflection, which means no Excel
                    // interop types are referenced at compile time.
                    interior.GetType().InvokeMember(
                                                    "ColorIndex",
                                                    System.Reflection.BindingFlags.SetProperty,
                                                    null,
                                                    interior,
                                                    parameters);
                }
                else
                {
                    //Get range row value in 
                    object[,] allRowsVals = (object[,])sevColorRange;
                    // Walks data rows 1 to m_rowCount - 2, the rows of the 1-based array read from
                    // sheet rows 3 to m_rowCount. With m_rowCount 6 that is four values, painted
                    // into rows 3 to 6.
                    for (int iRow = 1; iRow <= m_rowCount - 2; iRow++)
                    {
                        parameters = null;

                        // A blank severity cell reads back as null, so ToString here would throw.
                        // Every row in the range is expected to hold a value.
                        sSevVal = allRowsVals[iRow, 1].ToString();

                        //build range name - severity starts in row 3
                        sCellName = columnLetter + (startRow + iRow).ToString();

                        // The range is narrowed to the single cell so each row can get its own
                        // colour. The full column range is still needed above to read all values
                        // at once.
                        range = GetRange(m_objSheet, sCellName, sCellName);

                        //set range interior option to the current cell object
                        object interior = range.GetType().InvokeMember(
                                                              "Interior",
                                                              System.Reflection.BindingFlags.GetProperty,
                                                              null,
                                                              range,
                                                              null);
                        //Paint Severity Warning yellow, others red
                        parameters = sSevVal.ToUpper().Equals("WARNING") ? warnningSevColor : otherSevColor;
                        interior.GetType().InvokeMember(
                                                        "ColorIndex",
                                                        System.Reflection.BindingFlags.SetProperty,
                                                        null,
                                                        interior,
                                                        parameters);
                    }
                }
            }

        } //ApplySevirityColColorSchema
    }
}
