using System.Collections;
using System.Data;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.TMT.Data
{
	/// <summary>
	/// An old/new mapping over a table of the project whose first column holds the old values
	/// and second the new ones: CircuitPackSlots, GatewayNumbers or a table a step added
	/// ("Old Value", "New Value").
	/// </summary>
	public class TMTMappingTable : MappingTable
	{
		private const string PREVAILING = "Prevailing";
		private DataTable m_table;

		public TMTMappingTable(DataTable table)
		{
			m_table = table;
		}

		public override string TableName
		{
			get { return m_table.TableName; }
		}

		/// <summary>
		/// Null, not an empty list, when the table has no rows.
		/// </summary>
		public override ArrayList MappingTableRows
		{
			get
			{
				ArrayList rows = new ArrayList();
				foreach (DataRow row in m_table.Rows)
				{
					rows.Add(new TMTMappingTableRow(row));
				}
				return rows.Count > 0 ? rows : null;
			}
		}

		public override int Count
		{
			get { return m_table.Rows.Count; }
		}

		public override bool Prevailing
		{
			get { return true.Equals(m_table.ExtendedProperties[PREVAILING]); }
			set { m_table.ExtendedProperties[PREVAILING] = value; }
		}

		public override void Clear()
		{
			m_table.Clear();
		}

		public override void AcceptChanges()
		{
			m_table.AcceptChanges();
		}

		public override MappingTableRow AddRow(string oldVal, string newVal)
		{
			return new TMTMappingTableRow(m_table.Rows.Add(oldVal, newVal));
		}

		/// <summary>
		/// The first row with this old value, or null.
		/// </summary>
		public override MappingTableRow FindByOldValue(string oldValue)
		{
			foreach (DataRow row in m_table.Rows)
			{
				if (row[0] as string == oldValue)
				{
					return new TMTMappingTableRow(row);
				}
			}
			return null;
		}
	}

	public class TMTMappingTableRow : MappingTableRow
	{
		private DataRow m_row;

		public TMTMappingTableRow(DataRow row)
		{
			m_row = row;
		}

		public override string OldValue
		{
			get { return m_row[0] as string; }
			set { m_row[0] = value; }
		}

		public override string NewValue
		{
			get { return m_row[1] as string; }
			set { m_row[1] = value; }
		}
	}
}
