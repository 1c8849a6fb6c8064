/*
 * An extension paired with the id of its location, both held as plain strings.
 */
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class ExtensionAECPL
    {
        public string Extension { get; set; }
        public string LocationId { get; set; }
    }
}
