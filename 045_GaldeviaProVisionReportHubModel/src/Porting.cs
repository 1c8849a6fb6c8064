/*
 * One ported number with its destination and a target list.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class Porting
    {
        public string icrNumber { get; set; }
        public string icrDestination { get; set; }
        public string icrTargetList { get; set; }
    }
}
