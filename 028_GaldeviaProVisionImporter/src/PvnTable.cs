using System;
using System.Collections.Generic;
using System.IO;

using Galdevia.ProVision.PvnData;

namespace Galdevia.ProVision.Importer
{
    /// <summary>
    /// A ProVision table written from titled values: the file "&lt;table&gt;.tbl" in a config's
    /// storage folder. The table's rules (ImportRulesAdapter) give each title its FID and length
    /// and the table its key; a record whose key is already in the table replaces that record.
    /// </summary>
    public class PvnTable
    {
        private string m_sTable;
        private string m_sStorageDir;
        private RecordTable m_table;
        // The key of each record of the table, in file order (null for a table without a key).
        private List<string> m_lKeys = new List<string>();

        public PvnTable(string table, string storageDir)
        {
            m_sTable = table;
            m_sStorageDir = storageDir;
        }

        private string FileName
        {
            get { return Path.Combine(m_sStorageDir, m_sTable + ".tbl"); }
        }

        /// <summary>
        /// Opens the table, creating its folder and file where missing, and reads its keys.
        /// </summary>
        public void Open()
        {
            Directory.CreateDirectory(m_sStorageDir);
            m_table = new RecordTable(FileName);
            if (!m_table.Open())
            {
                m_table = null;
                throw new IOException(string.Format("Cannot open '{0}' table. Check that table is not open by ProVision or another application.", m_sTable));
            }

            ImportRules rules = ImportRulesAdapter.Instance.GetTableRules(m_sTable);
            m_lKeys.Clear();
            while (!m_table.Eof())
            {
                PvnRecordRaw record = new PvnRecordRaw();
                record.Read(m_table);
                m_lKeys.Add(rules == null ? null : rules.GetKey(record));
            }
        }

        public void Close()
        {
            if (m_table != null)
            {
                m_table.Close();
                m_table = null;
            }
        }

        public bool HasKey(string key)
        {
            return key != null && m_lKeys.Contains(key);
        }

        /// <summary>
        /// Writes one record from field titles and values, by the rules of that name.
        /// </summary>
        public void SetRecord(Dictionary<string, string> titled, string rulesName)
        {
            ImportRules rules = ImportRulesAdapter.Instance.GetRules(rulesName);
            PvnRecordRaw record = rules.GetRecord(titled);
            string sKey = rules.GetKey(record);

            int iExisting = (sKey == null) ? -1 : m_lKeys.IndexOf(sKey);
            if (iExisting >= 0)
            {
                // Read up to the old record and mark it removed.
                m_table.First();
                for (int i = 0; i < iExisting; i++)
                {
                    new PvnRecordRaw().Read(m_table);
                }
                m_table.Remove();
                m_lKeys.RemoveAt(iExisting);
            }
            record.AddToTable(m_table);
            m_lKeys.Add(sKey);
        }

        /// <summary>
        /// Copies the table of the same name from srcDir (e.g. a template) into the storage folder.
        /// </summary>
        public void CopyTableIntoConfig(string srcDir)
        {
            Directory.CreateDirectory(m_sStorageDir);
            File.Copy(Path.Combine(srcDir, m_sTable + ".tbl"), FileName, true);
        }
    }
}
