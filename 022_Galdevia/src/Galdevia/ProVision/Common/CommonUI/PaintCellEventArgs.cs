/*
 * Carries one grid row's data and its row number, together with background and foreground brushes,
 * as event data for painting a cell; the row and number are fixed at construction, while both
 * brushes can be replaced through their setters.
 */
using System;
using System.Data;
using System.Drawing;

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// Summary description for PaintCellEventArgs.
	/// </summary>
	public class PaintCellEventArgs : EventArgs
	{
		#region Constructors
		public PaintCellEventArgs(DataRowView rowView, int rowNum, Brush backBrush, Brush foreBrush)
		{
			// A null row view yields a null Row, so readers of Row must check for null.
			m_row = (rowView == null ? null : rowView.Row);
			m_backBrush = backBrush;
			m_foreBrush = foreBrush;
			m_rowNumber = rowNum;
		}// end of Constructors
		#endregion Constructors
		#region Properties
		public int RowIndex { get { return m_rowNumber; } }
		public DataRow Row {get{return m_row;}}
		public Brush  BackBrush { get{return m_backBrush;} set{m_backBrush = value;}}
		public Brush  ForeBrush { get{return m_foreBrush;} set{m_foreBrush = value;}}
		#endregion Properties
		#region Definitions
		readonly private DataRow m_row;
		private Brush  m_backBrush;
		private Brush  m_foreBrush;
		private int    m_rowNumber;
		#endregion Definitions
	}
}
