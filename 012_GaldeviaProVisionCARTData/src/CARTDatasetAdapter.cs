using System.Collections;
using System.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.CART.Data
{
    /// <summary>
    /// The CM tables of one config (its full path), read through PVN from the config's form files
    /// (config\form.tbl), and the locations of the Session Manager (.smi) configs of the project.
    /// </summary>
    public class CARTDatasetAdapter : CARTDataset
    {
        private readonly string mDatasetConfig;

        /// <summary>
        /// Location names of the SMGR configs (their form "locations", field 1), keyed on Name.
        /// </summary>
        public readonly TypedTable<DataRow> ASMLocation = new TypedTable<DataRow>("ASMLocation");

        /// <param name="smgrConfigList">SMGR configs, relative to BaseConfig.PVProjectsPath</param>
        public CARTDatasetAdapter(string config, string softwareVersion, ArrayList smgrConfigList)
        {
            mDatasetConfig = config;
            LoadForms(config);
            Add(ASMLocation, "locations", null, "Name");
            ASMLocation.PrimaryKey = new DataColumn[] { ASMLocation.Columns["Name"] };
            foreach (string smgrConfig in smgrConfigList)
            {
                LoadForm(ASMLocation, Path.Combine(BaseConfig.PVProjectsPath, smgrConfig));
            }
        }

        public string DatasetConfig
        {
            get { return mDatasetConfig; }
        }
    }
}
