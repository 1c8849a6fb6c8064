using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PVN;

namespace Galdevia.ProVision.SCT.Data
{
    /// <summary>
    /// The status data of the config being checked, which the SCT retrieval transactions put into
    /// the config's forms. A step reads the form that SCT.xml names in its stepParameters
    /// (formName) through PVN from the config's form file (config\form.tbl); each field of the
    /// form is a column, titled as PVN titles the field. The media gateway login file and the
    /// switch login are kept as they are given: nothing is read from the switch or the gateways.
    /// </summary>
    public class SCTDatasetAdapter
    {
        private readonly string m_config;
        private readonly string m_credentialsPath;
        private readonly string m_login;
        private readonly string m_password;
        private readonly XDocument m_rules = XDocument.Load(Path.Combine(Config.SCTRulesXMLPath, "SCT.xml"));

        /// <summary>
        /// The form read for each step, by topic and step.
        /// </summary>
        private readonly Dictionary<string, DataTable> m_stepData = new Dictionary<string, DataTable>();

        public SCTDatasetAdapter(string config, string credentialsPath, string login, string password)
        {
            m_config = config;
            m_credentialsPath = credentialsPath;
            m_login = login;
            m_password = password;
        }

        /// <summary>
        /// Reads the step's form; false when the config does not have it or it holds no records.
        /// </summary>
        public bool LoadTableData(string topic, string step)
        {
            string key = topic + "\n" + step;
            m_stepData.Remove(key);
            string formName = (from rule in m_rules.Elements("rules").Elements("rule")
                               where (string)rule.Attribute("name") == topic
                               from s in rule.Elements("steps").Elements("step")
                               where (string)s.Attribute("name") == step
                               from name in s.Elements("stepParameters").Elements("formName")
                               select name.Value).LastOrDefault();
            string formFile = Path.Combine(m_config, formName + ".tbl");
            if (formName == null || !File.Exists(formFile))
            {
                return false;
            }

            DataTable table = new DataTable(formName);
            Dictionary<int, DataColumn> columns = new Dictionary<int, DataColumn>();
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
                    DataRow row = table.NewRow();
                    for (record.Begin(); !record.End; record.Next())
                    {
                        DataColumn column;
                        if (!columns.TryGetValue(record.fid, out column))
                        {
                            column = table.Columns.Add(record.GetTitle(record.fid));
                            columns.Add(record.fid, column);
                        }
                        row[column] = record.value;
                    }
                    table.Rows.Add(row);
                }
            }
            finally
            {
                form.Close();
            }
            m_stepData[key] = table;
            return table.Rows.Count > 0;
        }

        /// <summary>
        /// The form the step read, if it did.
        /// </summary>
        public IEnumerable<DataTable> GetTableDataForStep(string topic, string step)
        {
            DataTable table;
            if (m_stepData.TryGetValue(topic + "\n" + step, out table))
            {
                yield return table;
            }
        }
    }
}
