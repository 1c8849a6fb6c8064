/*
 * One report row of plain strings for a user: login, first and last name, email, extension, phone
 * type and office, with no checks or derived values.
 */
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class AuraAthenaUserReportData
    {
        public string login { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string emailAddress { get; set; }
        public string extension { get; set; }
        public string phoneType { get; set; }
        public string office { get; set; }
    }
}
