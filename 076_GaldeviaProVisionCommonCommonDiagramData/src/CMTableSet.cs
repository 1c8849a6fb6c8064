using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PVN;

namespace Galdevia.ProVision.Common.CommonDiagramData
{
    /// <summary>
    /// A DataSet of Communication Manager tables read from a config's forms (config\form.tbl)
    /// through PVN, one table per form. Each column keeps its form field id (FID) in
    /// ExtendedProperties[FID]: the Nth field of a form is N &lt;&lt; 16 unless the spec names it;
    /// array entry i adds i, entry j of entry i adds (i &lt;&lt; 8) + j. Tables without a form
    /// (ExtendedProperties[FORM]) are not read.
    /// </summary>
    public class CMTableSet : DataSet
    {
        public const string FORM = "Form";
        public const string FID = "Fid";

        /// <summary>
        /// Array entries are looked for at these many indexes.
        /// </summary>
        private const int MAX_ENTRIES = 256;

        private int mNextField;
        private readonly Dictionary<DataTable, DataColumn[]> mKeys = new Dictionary<DataTable, DataColumn[]>();

        /// <summary>
        /// Adds a table for a form (no parent) or for the array entries of its parent's records
        /// (relation names the relation to the parent). A child table starts with its parent's key
        /// columns; a table's key is its parent's key plus its first own column.
        /// </summary>
        protected void Add(DataTable table, string formOrRelation, DataTable parent, params string[] columns)
        {
            Tables.Add(table);
            DataColumn[] parentKey = (parent == null) ? new DataColumn[0] : mKeys[parent];
            DataColumn[] key = new DataColumn[parentKey.Length + 1];
            for (int i = 0; i < parentKey.Length; i++)
            {
                key[i] = table.Columns.Add(parentKey[i].ColumnName, parentKey[i].DataType);
            }
            if (parent == null)
            {
                table.ExtendedProperties[FORM] = formOrRelation;
                mNextField = 1;
            }
            foreach (string column in columns)
            {
                string[] spec = column.Split(':');
                DataColumn dataColumn = table.Columns.Add(spec[0], (spec.Length > 1 && spec[1] == "int") ? typeof(int) : typeof(string));
                dataColumn.ExtendedProperties[FID] = (spec.Length > 2) ? Convert.ToInt32(spec[2], 16) : (mNextField << 16);
                mNextField++;
            }
            key[parentKey.Length] = table.Columns[parentKey.Length];
            mKeys[table] = key;
            if (parent != null)
            {
                DataColumn[] childColumns = new DataColumn[parentKey.Length];
                Array.Copy(key, childColumns, parentKey.Length);
                Relations.Add(formOrRelation, parentKey, childColumns);
            }
        }

        /// <summary>
        /// Reads every form table from the config folder. A form the config does not have leaves
        /// its table empty.
        /// </summary>
        protected void LoadForms(string configPath)
        {
            foreach (DataTable table in Tables)
            {
                if (table.ParentRelations.Count == 0 && table.ExtendedProperties[FORM] != null)
                {
                    LoadForm(table, configPath);
                }
            }
            AcceptChanges();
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

        /// <summary>
        /// A text field read while empty gives an empty string; a number field read while empty
        /// throws, as in a typed DataSet.
        /// </summary>
        public abstract class CMRow : DataRow
        {
            protected CMRow(DataRowBuilder builder) : base(builder) { }

            protected string GetText(string column)
            {
                return IsNull(column) ? string.Empty : (string)this[column];
            }

            protected int GetInt(string column)
            {
                if (IsNull(column))
                {
                    throw new StrongTypingException(string.Format("The value for column '{0}' in table '{1}' is DBNull.", column, Table.TableName));
                }
                return (int)this[column];
            }
        }
    }
}
