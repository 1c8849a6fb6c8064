/*
 * Holds one CARTDatasetAdapter per configuration path and exposes the selected one to the rule
 * steps through CMTableData. InitializeCMTablesForConfig must run first to build the list, and
 * SwitchToConfig then picks the active adapter. Until a switch succeeds, CMTableData is null.
 */
using System.Collections;

namespace Galdevia.ProVision.CART.Model
{
    using Galdevia.ProVision.CART.Data;
    using System.IO;

    /// <summary>
    /// Provides access to table data from P* translations
    /// </summary>
    public static class CMTables
    {
        #region Class Members

        private static ArrayList cmTableDataList;

        private static CARTDatasetAdapter currentCMTableData;

        private static ArrayList adapterConfigList;

        public static CARTDatasetAdapter CMTableData
        {
            get { return currentCMTableData; }
        }

        public static ArrayList AllCMData
        {
            get { return cmTableDataList; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces any earlier list, and each adapter gets the same software version and smgr
        /// config list. It does not select a current config.
        /// </summary>
        public static void InitializeCMTablesForConfig(ArrayList configList, ArrayList smgrConfigList, string softwareVersion)
        {
            cmTableDataList = new ArrayList();
            adapterConfigList = configList;
            CARTDatasetAdapter cmTables = null;
            foreach (string config in configList)
            {
                cmTables = new CARTDatasetAdapter(config, softwareVersion, smgrConfigList);
                cmTableDataList.Add(cmTables);
            }
        }

        /// <summary>
        /// The path must equal DatasetConfig exactly. With no match, both the current adapter and
        /// Config.CARTSelectedProjectPath stay as they were.
        /// </summary>
        public static void SwitchToConfig(string configPath)
        {
            foreach (CARTDatasetAdapter cmTable in cmTableDataList)
            {
                if (cmTable.DatasetConfig == configPath)
                {
                    currentCMTableData = cmTable;
                    Config.CARTSelectedProjectPath = configPath;
                    break;
                }
            }
        }

        public static string GetConfig()
        {
            string config = currentCMTableData.DatasetConfig;
            // Strips the projects root and one separator. For example, root "/pvn" and dataset
            // "/pvn/ProjA/Cfg1" give "ProjA/Cfg1".
            return config.Replace(Config.CARTPVNProjectsPath + Path.DirectorySeparatorChar, string.Empty);
        }
        public static string GetProject()
        {
            string config = GetConfig();
            // Returns the part before the first separator, "ProjA" in that example. If the result
            // has no separator, IndexOf returns -1 and Substring throws.
            return config.Substring(0, config.IndexOf(Path.DirectorySeparatorChar));
        }

        #endregion
    }
}
