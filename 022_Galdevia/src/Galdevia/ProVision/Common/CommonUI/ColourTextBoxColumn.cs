using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace Galdevia.ProVision.Common.CommonUI
{
    /// <summary>
    /// DataGridTextBoxColumn extention to allow changing the background color.
    /// </summary>
    public class ColourTextBoxColumn : System.Windows.Forms.DataGridTextBoxColumn
    {
        /// <summary>
        /// Occurs when a cell is about to be painted.
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs when the executing step has progressed.")]
        public event PaintCellEventHandler PaintCell;

        #region Public Methods

        /// <summary>
        /// Paint the cell with the assigned colour.
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="bounds">Bounds</param>
        /// <param name="source">Source</param>
        /// <param name="rowNum">Row</param>
        /// <param name="backBrush">Back brush</param>
        /// <param name="foreBrush">Fore brush</param>
        /// <param name="alignToRight">Alignement</param>
        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Brush backBrush, System.Drawing.Brush foreBrush, bool alignToRight)
        {
            // Raise event to get the appropriate colours (if required)
            PaintCellEventArgs args = new PaintCellEventArgs(source.List[rowNum] as DataRowView, rowNum, backBrush, foreBrush);
            // No subscribers means the incoming brushes are used unchanged.
            if (PaintCell != null)
            {
                // Handlers may replace BackBrush or ForeBrush on args. Those brushes are used for
                // painting. A row that is not a DataRowView is passed as null.
                PaintCell(this, args);
            }

            // Ensure the base class is called to perform default behaviour
            base.Paint(g, bounds, source, rowNum, args.BackBrush, args.ForeBrush, alignToRight);
        }

        #endregion
    }
}
