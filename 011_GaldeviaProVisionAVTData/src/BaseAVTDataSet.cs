using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.AVT.Data
{
    /// <summary>
    /// The dataset AVT draws from: the diagram tools' Title and EventLog tables, plus the tables
    /// of an ASCI inventory, which OnLoad(string) reads from the inventory XML being loaded.
    /// </summary>
    public abstract class BaseAVTDataSet : BaseDiagramDataset
    {
        protected override void OnLoad()
        {
            OnLoad(mConfigPath);
        }

        /// <summary>
        /// Fills the tool's tables from the inventory XML at xmlPath.
        /// </summary>
        protected abstract void OnLoad(string xmlPath);
    }
}
