/*
 * Row types for a user list report; the main row holds the user's extension, name, email and
 * office together with phone type, MAC address and firmware.
 */
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class UserListReportData
    {
        public string extension { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string emailAddress { get; set; }
        public string office { get; set; }
        public string phoneType { get; set; }
        public string macAddress { get; set; }
        public string firmware { get; set; }
    }

    /// <summary>
    /// Second-section row keeping only office and phone details, with no extension, name or email.
    /// </summary>
    public class UserListReportDataSection2
    {
        public string office { get; set; }
        public string phoneType { get; set; }
        public string macAddress { get; set; }
        public string firmware { get; set; }
    }
}
