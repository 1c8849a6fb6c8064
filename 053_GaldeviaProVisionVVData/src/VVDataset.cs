using System.Data;

using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.VV.Data
{
    /// <summary>
    /// Holds the Vector Viewer data used to draw the diagrams.
    /// </summary>
    public class VVDataset : BaseDiagramDataset
    {
        #region Fields

        private readonly VVTables mVVTables;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets a value indicating whether there are any steps to draw.
        /// </summary>
        public override bool HasRelevantData
        {
            // Only the step count matters; vectors without any steps do not count as data to draw.
            get { return mVVTables.Step.Count > 0; }
        }

        /// <summary>
        /// Gets the Vector Viewer configuration.
        /// </summary>
        public override BaseDiagramConfig Config
        {
            get { return VVConfig.Instance; }
        }

        /// <summary>
        /// Gets the Vector Viewer specific tables.
        /// </summary>
        public override DataSet ExtendedTables
        {
            get { return mVVTables; }
        }

        /// <summary>
        /// Gets the Vector Viewer tables.
        /// </summary>
        public VVTables VVTables
        {
            get { return mVVTables; }
        }

        #endregion Properties

        #region Lifetime methods

        /// <summary>
        /// Initializes a new instance of the VVDataset.
        /// </summary>
        public VVDataset()
        {
            // The tables keep a reference back to this dataset, so they must be created here,
            // before any load.
            mVVTables = new VVTables(this);
        }

        /// <summary>
        /// Initializes a new instance of the VVDataset.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="path">The path.</param>
        public VVDataset(string id = "", string path = "")
        {
            // The id and path arguments are not used; both constructors build the same tables.
            mVVTables = new VVTables(this);
        }

        #endregion Lifetime methods

        #region BaseDiagramDataset members

        /// <summary>
        /// Loads the Vector Viewer tables.
        /// </summary>
        protected override void OnLoad()
        {
            // Called by the base class when loading; all Vector Viewer rows come from the tables'
            // own load.
            VVTables.Load();
        }

        #endregion BaseDiagramDataset members
    }
}
