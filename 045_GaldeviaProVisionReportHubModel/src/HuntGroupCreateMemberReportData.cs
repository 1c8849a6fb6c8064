/*
 * One report row for adding a hunt group member: component kind, login, extension, processing
 * state, tracking number and comment, all as strings.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class HuntGroupCreateMemberReportData
    {
        public string kindOfComponent { get; set; }
        public string login { get; set; }
        public string extension { get; set; }
        public string processing { get; set; }
        public string trackingNumber { get; set; }
        public string comment { get; set; }
    }
}
