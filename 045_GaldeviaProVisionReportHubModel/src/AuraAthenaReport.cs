/*
 * Five plain string-property classes with no behaviour: a system name, a user keyed by extension
 * with name, email and cell fields, an extension and a location that both carry a locationId, and
 * per-extension phone type and software version.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class AuraAthenaSystem
    {
        public string name { get; set; }
    }

    public class AuraAthenaUser
    {
        public string extension { get; set; }
        public string name { get; set; }
        public string fullName { get; set; }
        public string voiceMailEmail { get; set; }
        public string cellPhone { get; set; }
    }

    public class AuraAthenaExtension
    {
        public string extensionName { get; set; }
        public string locationId { get; set; }
    }

    public class AuraAthenaLocation
    {
        public string locationId { get; set; }
        public string locationName { get; set; }
    }

    public class AuraAthenaPhoneData
    {
        public string extension { get; set; }
        public string phoneType { get; set; }
        public string swVersion { get; set; }
    }
}
