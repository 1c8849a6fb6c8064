/*
 * A location id paired with its name, both held as plain strings.
 */
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class LocationAECPL
    {
        public string LocationId { get; set; }
        public string LocationName { get; set; }
    }
}
