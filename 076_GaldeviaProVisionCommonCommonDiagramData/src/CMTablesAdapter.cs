using System;

namespace Galdevia.ProVision.Common.CommonDiagramData
{
    /// <summary>
    /// The CM tables of one ProVision config, read through PVN from its form files
    /// (config\form.tbl). A form the config does not have leaves its table empty.
    /// </summary>
    public class CMTablesAdapter : CMTables
    {
        private readonly string mConfigPath;

        public CMTablesAdapter(string configPath)
        {
            mConfigPath = configPath;
            LoadForms(configPath);
        }

        public string ConfigPath
        {
            get { return mConfigPath; }
        }
    }
}
