/*
 * Edits a mapping table whose second column holds integers within a given range. Existing values
 * are left-padded with zeros to the digit count of the maximum value. `RowChanging` rejects any
 * edit that does not parse or falls out of range. `RowChanged` pads accepted edits.
 * `ValidateTable` then checks column 1 for duplicate strings and flags them in the grid. The
 * constructor pads first and accepts the changes before attaching the row handlers, so start-up
 * padding is neither range-checked nor counted as an edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Galdevia.ProVision.TMT.Model;


namespace Galdevia.ProVision.TMT.UI
{
    public class GenericIntegerOldNewMappingForm : BaseOldNewMappingForm
    {
        /// <summary>
        /// Filled with the column header text and the repeated value.
        /// </summary>
        private string DUPLICATE_ERROR_MESSAGE = "Column '{0}' is constrained to be unique.  Value '{1}' is already present.";

        private int m_minCellValue;
        private int m_maxCellValue;
        /// <summary>
        /// Digit count of the maximum, e.g. 255 gives 3, so a stored 7 is shown as `007`.
        /// </summary>
        private int m_maxCellChars;

        public GenericIntegerOldNewMappingForm(TMTProject project, string tableName, int minCellValue, int maxCellValue)
            : base(project, tableName)
        {
            InitializeComponent();

            m_minCellValue = minCellValue;
            m_maxCellValue = maxCellValue;
            m_maxCellChars = GetMaxCellChars(maxCellValue);

            // Parse and format cell values to be left zero padded too the appropriate char count
            PreProcessCells();

            m_dataTable.RowChanging += new DataRowChangeEventHandler(m_dataTable_RowChanging);
            m_dataTable.RowChanged += new DataRowChangeEventHandler(m_dataTable_RowChanged);
        }

        /// <summary>
        /// Compares column-1 strings pairwise; at the first repeated value it gathers every row
        /// holding it, flags them and returns false, so only one duplicate value is reported per
        /// call. Example: `001, 002, 001, 001` flags rows 0, 2 and 3. String comparison relies on
        /// padding, which makes `7` and `007` equal.
        /// </summary>
        protected override bool ValidateTable()
        {            
            // Optimized for speed; check current with each subsequent down
            string currentCell = string.Empty;
            int count = m_dataTable.Rows.Count;
            for (int row1 = 0; row1 < count; row1++)
            {
                currentCell = m_dataTable.Rows[row1][1].ToString();
                for (int row2 = row1 + 1; row2 < count; row2++)
                {
                    string newValue = m_dataTable.Rows[row2][1].ToString();
                    if (currentCell == newValue)
                    {
                        List<int> rows = new List<int>();
                        rows.Add(row1);
                        rows.Add(row2);

                        // Search for dupes from row2 -> end
                        for (int row3 = row2 + 1; row3 < count; row3++)
                        {
                            if (m_dataTable.Rows[row3][1].ToString() == newValue)
                            {
                                rows.Add(row3);
                            }
                        }

                        string columnName = m_dataGridView.Columns[1].HeaderText;
                        string errorString = string.Format(DUPLICATE_ERROR_MESSAGE, columnName, newValue);

                        // Setting the ColumnError's will flag the cells red in the grid
                        foreach (int row in rows)
                        {
                            m_dataTable.Rows[row].SetColumnError(1, errorString);
                        }

                        HandleConstraintException(columnName);                       
                        
                        // Setting the RowError's will flag the rows red in the grid
                        foreach (int row in rows)
                        {
                            m_dataTable.Rows[row].RowError = errorString;
                        }

                        return false;
                    }
                }
            }
 
            return true;
        }

        void m_dataTable_RowChanging(object sender, DataRowChangeEventArgs args)
        {
            string cellValue = args.Row[1].ToString();

            int converted;
            // Throwing here rejects the change. With range 0–255, both `abc` and `300` fail; only
            // column 1 is checked.
            if (!int.TryParse(cellValue, out converted) || converted < m_minCellValue || converted > m_maxCellValue)
            {
                throw new Exception(string.Format("'{0}' has incorrect format!\n\nCell values must be in the range '{1}' - '{2}'",
                    cellValue, m_minCellValue, m_maxCellValue));
            }
        }

        void m_dataTable_RowChanged(object sender, DataRowChangeEventArgs args)
        {
            string newValue = args.Row[1].ToString();      
            if (PadValue(ref newValue))
            {
                // Writing back raises the row events again; the second time the value already has
                // full width, `PadValue` returns false and nothing more is written.
                args.Row[1] = newValue; // modified: refresh new value
            }
        }

        private int GetMaxCellChars(int maxVal)
        {
            return maxVal.ToString().Length;
        }

        private void PreProcessCells()
        {
            // Pads every cell of every row, not only column 1, through the grid so the bound table
            // parses and stores the values.
            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // Allow table to parse and format
                    string val = cell.Value.ToString();
                    if (PadValue(ref val))
                    {
                        cell.Value = val; 
                    }
                }
            }
            // Accept changes to avoid pollution for table changes checks
            m_dataTable.AcceptChanges();
        }

        /// <summary>
        /// Ensure max cell values are padded evenly with 0's (or smaller cells are left padded)
        /// </summary>
        private bool PadValue(ref string val)
        {
            // Pads only values shorter than the width; e.g. width 3 turns `12` into `012` and
            // returns true, while `123` or longer values stay as they are and return false.
            if (m_maxCellChars > val.Length)
            {
                val = val.PadLeft(m_maxCellChars, '0');
                return true; // Value modified
            }
            return false; // No mod
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components;
	}
}
