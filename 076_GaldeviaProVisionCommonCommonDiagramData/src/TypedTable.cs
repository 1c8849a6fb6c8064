using System;
using System.Data;
using System.Reflection;

namespace Galdevia.ProVision.Common.CommonDiagramData
{
    /// <summary>
    /// A DataTable whose rows are of type TRow, as a typed DataSet's tables are: Select,
    /// GetChildRows, the indexer and enumeration (LINQ included) give TRow rows. TRow needs a
    /// constructor taking a DataRowBuilder.
    /// </summary>
    public class TypedTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        public TypedTable(string tableName)
        {
            TableName = tableName;
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return (TRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { builder }, null);
        }

        /// <summary>
        /// A copy of a typed table is a typed table with the same columns.
        /// </summary>
        protected override DataTable CreateInstance()
        {
            return (DataTable)Activator.CreateInstance(GetType(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { TableName }, null);
        }
    }
}
