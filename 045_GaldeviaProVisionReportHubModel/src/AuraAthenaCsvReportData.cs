/*
 * Plain string container for one person's contact row: an email, the name in three parts, and work
 * and cell phone numbers, with no validation.
 */
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class AuraAthenaCsvReportData
    {
        public string email { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
        public string lastName { get; set; }
        public string workPhone { get; set; }
        public string cellPhone { get; set; }
    }
}
