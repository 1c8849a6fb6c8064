/*
 * A hunt group to create: name, extension, SIP name and ring mode.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class HuntGroupsCreation
    {
        public string name { get; set; }
        public string extension { get; set; }
        public string sipName { get; set; }
        public string ringMode { get; set; }
    }
}
