namespace Galdevia.ProVision.MMT.MMTData
{
    /// <summary>
    /// Counts of the enhanced lists (ELA) and personal distribution lists (PDL) of a source
    /// device and their members.
    /// </summary>
    public class DistributionListReport
    {
        public string MachineName { get; set; }

        public int ElaCount { get; set; }
        public int AveElaMemberCount { get; set; }
        public int MaxElaMemberCount { get; set; }
        public int MinElaMemberCount { get; set; }
        public int TotalElaMemberCount { get; set; }

        public int PdlCount { get; set; }
        public int AvePdlMemberCount { get; set; }
        public int MaxPdlMemberCount { get; set; }
        public int MinPdlMemberCount { get; set; }
        public int TotalPdlMemberCount { get; set; }
    }
}
