/*
 * A hunt group name with an extension and an extensions field, all strings.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class HuntGroupCreateMember
    {
        public string name { get; set; }
        public string extensions { get; set; }
        public string extension { get; set; }
    }
}
