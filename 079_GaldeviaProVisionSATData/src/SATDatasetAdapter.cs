namespace Galdevia.ProVision.SAT.Data
{
    /// <summary>
    /// The CM tables of the config being audited, read through PVN from its form files
    /// (config\form.tbl). A form the config does not have leaves its table empty.
    /// </summary>
    public class SATDatasetAdapter : SATDataset
    {
        public SATDatasetAdapter(string configPath)
        {
            Load(configPath);
        }
    }

    /// <summary>
    /// The CM tables of the initial config of a follow-up audit, read as SATDatasetAdapter reads
    /// the current one.
    /// </summary>
    public class SATFollowupDatasetAdapter : SATFollowupDataset
    {
        public SATFollowupDatasetAdapter(string configPath)
        {
            Load(configPath);
        }
    }
}
