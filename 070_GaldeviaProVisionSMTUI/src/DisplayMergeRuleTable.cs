using System;
using System.Windows.Forms;
using System.Data;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;

using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;


namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// DisplayTable is the class for creating a table to be displayed in Excel
	/// </summary>
	public class DisplayMergeRuleTable : SMTDisplayTableInExcelReport
	{
		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="ds"> has the table of data that is used to generate the report</param>
		public DisplayMergeRuleTable(SMTDataset ds)
			: base("MergeRule", ds)
		{
		}

		/// <summary>
		/// Enables the content managers to add their own formatting to a report - eg color cells.
		/// </summary>
		protected override void ApplyTableSpecificFormatting()
		{
			int FirstResultRow = 3;
			string sRangeFrom;

			string s1, s2;

			char[] sep = new char[] { ',' };

			Object oRange = null;
			foreach (DataRow dr in m_dataTable.Rows)
			{
				// Direct string casts throw on DBNull, so columns 0 to 2 must hold strings.
				s1 = (string)dr[1];
				s2 = (string)dr[2];

				if (s1.Trim() != s2.Split(sep)[0].Trim())
				{
					sRangeFrom = "A" + FirstResultRow.ToString();
					oRange = this.GetRange(m_objSheet, sRangeFrom, sRangeFrom);
					SetRangeBold(oRange, 0, ((string)dr[0]).Length, true);
				}

				FirstResultRow++;
			}
		}
	}
}
