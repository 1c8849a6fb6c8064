using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;

namespace Galdevia.ProVision.Common.CommonDiagramData
{
    /// <summary>
    /// A DataTable whose rows are of type TRow, as a typed DataSet's tables are: foreach, Select,
    /// GetChildRows and the indexer give TRow rows. TRow needs a constructor taking a DataRowBuilder.
    /// </summary>
    public class TypedTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
    {
        public TypedTable(string tableName)
            : base(tableName)
        {
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        public IEnumerator<TRow> GetEnumerator()
        {
            return Rows.Cast<TRow>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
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
