using System;
using System.Data;
using System.IO;
using PVN;

namespace Galdevia.ProVision.Common.CommonDiagramData
{
    /// <summary>
    /// The CM tables of one ProVision config, read through PVN from its form files
    /// (config\form.tbl). A form the config does not have leaves its table empty.
    /// </summary>
    public class CMTablesAdapter : CMTables
    {
        /// <summary>
        /// Array entries are looked for at these many indexes.
        /// </summary>
        private const int MAX_ENTRIES = 256;

        private readonly string mConfigPath;

        public CMTablesAdapter(string configPath)
        {
            mConfigPath = configPath;
            foreach (DataTable table in Tables)
            {
                if (table.ParentRelations.Count == 0)
                {
                    LoadForm(table, configPath);
                }
            }
            AcceptChanges();
        }

        public string ConfigPath
        {
            get { return mConfigPath; }
        }

        /// <summary>
        /// Fills the table from its form file in the config (ExtendedProperties[FORM] names the
        /// form, each column's ExtendedProperties[FID] its field), and its child tables from the
        /// records' array entries. A form the config does not have leaves the table empty.
        /// </summary>
        public static void LoadForm(DataTable table, string configPath)
        {
            string formName = (string)table.ExtendedProperties[FORM];
            string formFile = Path.Combine(configPath, formName + ".tbl");
            if (!File.Exists(formFile))
            {
                return;
            }

            Table form = new TableClass();
            // Open failing means the form is locked by another program.
            if (!form.Open(formName, formFile))
            {
                throw new IOException(string.Format("The form {0} is in use.", formName));
            }
            try
            {
                form.First();
                while (!form.Eof)
                {
                    TableRecord record = new TableRecordClass();
                    form.Read(record);
                    AddRow(table, record, null, 0);
                }
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// Adds the row a record (parent null) or one of its array entries (at offset) holds, then
        /// the row's own array entries. An array entry none of whose fields is present is no row.
        /// </summary>
        private static bool AddRow(DataTable table, TableRecord record, DataRow parent, int offset)
        {
            DataRow row = table.NewRow();
            bool present = false;
            foreach (DataColumn column in table.Columns)
            {
                object fid = column.ExtendedProperties[FID];
                if (fid != null && record.Has((int)fid + offset))
                {
                    row[column] = ToValue(column, record.Get((int)fid + offset));
                    present = true;
                }
            }
            if (parent != null)
            {
                if (!present)
                {
                    return false;
                }
                DataRelation relation = table.ParentRelations[0];
                for (int i = 0; i < relation.ChildColumns.Length; i++)
                {
                    row[relation.ChildColumns[i]] = parent[relation.ParentColumns[i]];
                }
            }
            table.Rows.Add(row);

            foreach (DataRelation relation in table.ChildRelations)
            {
                for (int i = 0; i < MAX_ENTRIES; i++)
                {
                    AddRow(relation.ChildTable, record, row, (offset << 8) + i);
                }
            }
            return true;
        }

        /// <summary>
        /// An empty field is the column's default (DBNull unless the table names one), a number
        /// field holding no number DBNull.
        /// </summary>
        private static object ToValue(DataColumn column, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return column.DefaultValue;
            }
            if (column.DataType != typeof(int))
            {
                return value;
            }
            int number;
            return int.TryParse(value.Trim(), out number) ? (object)number : DBNull.Value;
        }
    }
}
