using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.SAT.Data
{
    /// <summary>
    /// A typed table of the SAT datasets (076's TypedTable) whose rows foreach and LINQ read as
    /// TRow: AsEnumerable and the query operators give them as a plain sequence.
    /// </summary>
    public class SATTable<TRow> : TypedTable<TRow>, IEnumerable<TRow> where TRow : DataRow
    {
        public SATTable(string tableName)
            : base(tableName)
        {
        }

        public IEnumerable<TRow> AsEnumerable()
        {
            return this;
        }

        public new IEnumerator<TRow> GetEnumerator()
        {
            return Rows.Cast<TRow>().GetEnumerator();
        }
    }
}
