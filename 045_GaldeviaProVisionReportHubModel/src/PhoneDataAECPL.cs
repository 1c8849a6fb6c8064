/*
 * Phone details for one extension: phone type and software version, all held as plain strings.
 */
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class PhoneDataAECPL
    {
        public string Extension { get; set; }
        public string PhoneType { get; set; }
        public string swVersion { get; set; }
    }
}
