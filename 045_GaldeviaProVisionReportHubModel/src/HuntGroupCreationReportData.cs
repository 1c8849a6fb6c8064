/*
 * One report row for creating a hunt group: department, type, group number, name, extension,
 * displayed number, message center, processing state, tracking number and comment, all held as
 * strings.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class HuntGroupCreationReportData
    {
        public string allocateDepartment { get; set; }
        public string type { get; set; }
        public string groupNumber { get; set; }
        public string name { get; set; }
        public string extension { get; set; }
        public string displayedNumber { get; set; }
        public string messageCenter { get; set; }
        public string processing { get; set; }
        public string trackingNumber { get; set; }
        public string comment { get; set; }
    }
}
