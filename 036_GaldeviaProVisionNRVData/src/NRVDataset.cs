using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.NRV.Data
{
    /// <summary>
    /// Class containing the dataset for a NR View and any associated methods.
    /// </summary>
    public partial class NRVDataset : BaseDiagramDataset
    {
        /// <summary>
        /// Checks if there is any data in the dataset.
        /// </summary>
        public override bool HasRelevantData
        {
            get { return mNRTables.NetworkRegion.Count > 0; }
        }

        /// <summary>
        /// Gets the NRView configuration.
        /// </summary>
        public override BaseDiagramConfig Config
        {
            get { return NRVConfig.Instance; }
        }

        /// <summary>
        /// Returns all additional NR Tables.
        /// </summary>
        public override DataSet ExtendedTables
        {
            get { return mNRTables; }
        }

        public NRTables NRTables
        {
            get { return mNRTables; }
        }

        /// <summary>
        /// Initializes a new instance of the NRVDataset class.
        /// </summary>
        public NRVDataset(string id = "", string path = "")
        {
            mNRTables = new NRTables(this);
        }

        /// <summary>
        /// Only the tables are created here; they are filled by OnLoad.
        /// </summary>
        public NRVDataset()
        {
            mNRTables = new NRTables(this);
        }

        /// <summary>
        /// Loads the data into the network region tables.
        /// </summary>
        protected override void OnLoad()
        {
            // The base class calls this to fill the region, connection and bandwidth tables.
            NRTables.Load();
        }
    }
}
