/*
 * Wraps one report DataTable together with its Reports row, which holds name, type, header and
 * footer, and its ReportsInfo row, which holds the Pass flag. A report is built either by creating
 * a new table with given string columns or by wrapping an existing table. When the table is null
 * every row method does nothing and the counts are 0. Added rows go through AddRow, which keeps at
 * most two blank rows in a row.
 */
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SMT.Data
{
	public class SMTReport : Report
	{
		private System.Data.DataTable m_table;
		private SMTDataset.ReportsRow m_reportsRow;
		private SMTDataset.ReportsInfoRow m_reportsInfoRow;
		
		/// <summary>
		/// Column names by position, used by AddField to turn a column index into a name.
		/// </summary>
		private string[] m_columns;
		
		//Just for creating a new report
		private int m_lineCounter;
		public SMTReport(SMTDataset ds, string tableName, string[] columns)
		{
			m_table = ds.Tables.Add(tableName);
			m_columns = columns;
			foreach(string colName in columns)
			{
				m_table.Columns.Add(colName, typeof(string));
			}
			// The Reports row may be absent; a ReportsInfo row is created with Pass true when
			// missing.
			m_reportsRow = ds.Reports.FindByReportName(tableName);
			m_reportsInfoRow = ds.ReportsInfo.FindByReportName(tableName);
			if(m_reportsInfoRow==null) {
				m_reportsInfoRow=(SMTDataset.ReportsInfoRow)ds.ReportsInfo.NewRow();
				m_reportsInfoRow.ReportName=tableName;
				m_reportsInfoRow.Pass=true;
				ds.ReportsInfo.AddReportsInfoRow(m_reportsInfoRow);
			}

		}

		public SMTReport(System.Data.DataTable table, SMTDataset.ReportsRow row, SMTDataset.ReportsInfoRow iRow)
		{
			m_reportsRow = row;
			m_reportsInfoRow = iRow;
			m_table = table;
			if(table != null)
			{
				m_columns = new string[m_table.Columns.Count];
				int index = 0;
				foreach(System.Data.DataColumn col in table.Columns)
				{
					m_columns[index] = col.ColumnName;
					index++;
				}
			}
		}

		public override string ReportName
		{
			get
			{
				return m_reportsRow.ReportName;
			}
		}

		public override int Count
		{
			get{ 
                if(m_table == null)
                {
                    return 0;
                }
                return m_table.Rows.Count;
			}
		}

		public override int ColCount
		{
			get
			{
                if(m_table == null)
                {
                    return 0;
                }
				return m_table.Columns.Count;
			}
		}

		public override bool Pass
		{
			get
			{
				return m_reportsInfoRow.Pass;
			}
			set
			{
				m_reportsInfoRow.Pass = value;
			}
		}

		public override void Clear()
		{
            if(m_table != null)
            {
			    m_table.Clear();
            }
		}

		public override void AcceptChanges()
		{
            if(m_table != null)
            {
			    m_table.AcceptChanges();
            }
		}

		public override void AddRow(string[] row)
		{
			if(m_table==null) return;
			
			bool allEmpty = true;
			foreach(string elem in row)
				if(elem!=string.Empty) {
					allEmpty = false;
					break;
				}

			// Rows need exactly one value per column or an exception is thrown. m_lineCounter
			// counts blank rows since the last non-blank one, and a blank row is dropped once it
			// reaches 2: blank, blank, blank keeps two, and a non-blank row resets the count to 0.
			if(row.Length == m_table.Columns.Count)
			{
				if(allEmpty && m_lineCounter>=2) return;
				if(!allEmpty) m_lineCounter=0;

				m_table.Rows.Add(row);
				
				if(allEmpty) m_lineCounter++;
			}
			else
			{
				throw new System.Exception("Incorrect length of row!");
			}
		}

		public override void AddMergeReportRow(string switchName, string formName, string fieldName, string desc)
		{			
			if(m_table!=null) {
				string[] row = new string[]{switchName, formName, fieldName, desc};
				AddRow(row);
				m_table.AcceptChanges();
			}
		}

		/// <summary>
		/// Only for reports of type "Merge Report": two blank lines, then a row with the step text
		/// in the first column; AddMergeReportRow builds four values, so the table needs four
		/// columns.
		/// </summary>
		public override void AddMergeStepHeader(string strStep) {			
			if(ReportType!="Merge Report") return;
			
			AddEmptyLine();
			AddEmptyLine();
			AddMergeReportRow(strStep, "", "", "");
		}

		public override void AddEmptyLine()
		{			
			int col = ColCount;
			string[] emptyArray = new string[col];
			for(int i=0; i<col; i++)
				emptyArray[i] = string.Empty;
			AddRow(emptyArray);
		}
		
		public override void AddField(string val, int row, int col)
		{
			if(m_table!=null)
			{	
				// row and col are zero-based positions; col is mapped to a column name through
				// m_columns, and changes are accepted at once.
				m_table.Rows[row][m_columns[col]] = val;
				m_table.AcceptChanges();
			}
		}

		public override string HeaderNote
		{
			get{ return m_reportsRow.Header;}
		}
		
		public override string FooterNote
		{
			get{ return m_reportsRow.Footer;}
		}

		public override string ReportType
		{
			get{ return m_reportsRow.Type;}
		}

		public bool IsHeaderNull()
		{
			return m_reportsRow.IsHeaderNull();
		}
	}
}
