using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Galdevia.ProVision.Importer
{
    /// <summary>
    /// One rules file: the table it fills, the fields of that table in form order with their FIDs
    /// (hex) and lengths, and the table's key, a pattern of field titles in braces:
    /// &lt;Rules Table="vdn" Key="{Extension}"&gt;&lt;Field Title="Extension" Fid="00010000" Length="13" /&gt;...&lt;/Rules&gt;
    /// A table without a Key has no key: each record is added.
    /// </summary>
    public class ImportRules
    {
        private Dictionary<string, int> m_dFids = new Dictionary<string, int>();
        private Dictionary<string, int> m_dLengths = new Dictionary<string, int>();

        public string Table { get; private set; }
        public string Key { get; private set; }

        public ImportRules(XElement rules)
        {
            Table = (string)rules.Attribute("Table");
            Key = (string)rules.Attribute("Key");
            foreach (XElement field in rules.Elements("Field"))
            {
                string sTitle = (string)field.Attribute("Title");
                m_dFids.Add(sTitle, int.Parse((string)field.Attribute("Fid"), NumberStyles.HexNumber));
                m_dLengths.Add(sTitle, (int)field.Attribute("Length"));
            }
        }

        /// <summary>
        /// The record of the titled values, each under its title's FID. Empty values are left out;
        /// a title the table lacks, or a value longer than its field, throws ArgumentException.
        /// </summary>
        public PvnRecordRaw GetRecord(Dictionary<string, string> titled)
        {
            PvnRecordRaw record = new PvnRecordRaw();
            foreach (KeyValuePair<string, string> kvp in titled)
            {
                if (!m_dFids.ContainsKey(kvp.Key))
                {
                    throw new ArgumentException(string.Format("Table '{0}' has no field '{1}'.", Table, kvp.Key));
                }
                string sValue = (kvp.Value ?? "").Trim();
                if (sValue.Length == 0)
                {
                    continue;
                }
                if (sValue.Length > m_dLengths[kvp.Key])
                {
                    throw new ArgumentException(string.Format("'{0}' is longer than the {1} characters of field '{2}' in table '{3}'.", sValue, m_dLengths[kvp.Key], kvp.Key, Table));
                }
                record.Set(m_dFids[kvp.Key], sValue);
            }
            return record;
        }

        /// <summary>
        /// The key of the record, e.g. "5551230001@example.com |$| Primary"; null when the table has
        /// no key.
        /// </summary>
        public string GetKey(PvnRecordRaw record)
        {
            if (Key == null)
            {
                return null;
            }
            return Regex.Replace(Key, @"\{([^}]*)\}", m => record.Get(m_dFids[m.Groups[1].Value]));
        }
    }
}
