using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Importer
{
    /// <summary>
    /// The import rules: one file per rules name, "&lt;rules name&gt;.xml" in DataDir, read once and
    /// kept. Each file says which table its records go to (see ImportRules).
    /// </summary>
    public class ImportRulesAdapter
    {
        public const string RULES_FOLDER = "ImportRules";

        private static readonly ImportRulesAdapter s_instance = new ImportRulesAdapter();

        private string m_sDataDir;
        private Dictionary<string, ImportRules> m_dRules = new Dictionary<string, ImportRules>();

        public static ImportRulesAdapter Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Folder of the rules files and template tables; the one shipped beside the programs
        /// (bin\ImportRules) until another is set.
        /// </summary>
        public string DataDir
        {
            get { return m_sDataDir ?? Path.Combine(BaseConfig.pvBinPath, RULES_FOLDER); }
            set { m_sDataDir = value; }
        }

        /// <summary>
        /// The rules of that name; a missing rules file throws FileNotFoundException.
        /// </summary>
        public ImportRules GetRules(string rulesName)
        {
            string sFile = Path.Combine(DataDir, rulesName + ".xml");
            if (!File.Exists(sFile))
            {
                throw new FileNotFoundException(string.Format("The import rules '{0}' are missing: '{1}' not found.", rulesName, sFile), sFile);
            }
            return Load(sFile);
        }

        /// <summary>
        /// The rules that fill the table, or null when no rules file names it.
        /// </summary>
        public ImportRules GetTableRules(string table)
        {
            if (Directory.Exists(DataDir))
            {
                foreach (string sFile in Directory.GetFiles(DataDir, "*.xml"))
                {
                    ImportRules rules = Load(sFile);
                    if (rules.Table == table)
                    {
                        return rules;
                    }
                }
            }
            return null;
        }

        private ImportRules Load(string sFile)
        {
            ImportRules rules;
            if (!m_dRules.TryGetValue(sFile, out rules))
            {
                rules = new ImportRules(XElement.Load(sFile));
                m_dRules[sFile] = rules;
            }
            return rules;
        }
    }
}
