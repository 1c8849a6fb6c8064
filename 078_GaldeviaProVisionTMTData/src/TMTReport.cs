using System.Data;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.TMT.Data
{
	/// <summary>
	/// A report a step writes: a table of the project named after the report, one text column a
	/// report column. Whether it passed is kept with the table.
	/// </summary>
	public class TMTReport : Report
	{
		private const string PASS = "Pass";
		private DataTable m_table;

		public TMTReport(DataTable table)
		{
			m_table = table;
		}

		public override string ReportName { get { return m_table.TableName; } }
		public override int Count { get { return m_table.Rows.Count; } }
		public override int ColCount { get { return m_table.Columns.Count; } }
		public override string HeaderNote { get { return null; } }
		public override string FooterNote { get { return null; } }

		/// <summary>
		/// The merge report has the merge type; any other report is of the other type.
		/// </summary>
		public override string ReportType
		{
			get { return ReportName == MERGE_REPORT ? MERGE_REPORT_TYPE : OTHER_REPORT_TYPE; }
		}

		public override bool Pass
		{
			get { return !false.Equals(m_table.ExtendedProperties[PASS]); }
			set { m_table.ExtendedProperties[PASS] = value; }
		}

		public override void Clear()
		{
			m_table.Clear();
		}

		public override void AcceptChanges()
		{
			m_table.AcceptChanges();
		}

		public override void AddRow(string[] row)
		{
			m_table.Rows.Add(row);
		}

		public override void AddMergeReportRow(string switchName, string formName, string fieldName, string desc)
		{
			AddRow(new string[] { switchName, formName, fieldName, desc });
		}

		public override void AddMergeStepHeader(string strStep)
		{
			if (ReportType == MERGE_REPORT_TYPE)
			{
				AddEmptyLine();
				AddMergeReportRow(strStep, "", "", "");
			}
		}

		public override void AddEmptyLine()
		{
			string[] empty = new string[ColCount];
			for (int i = 0; i < empty.Length; i++)
			{
				empty[i] = string.Empty;
			}
			AddRow(empty);
		}

		public override void AddField(string val, int row, int col)
		{
			m_table.Rows[row][col] = val;
		}
	}
}
