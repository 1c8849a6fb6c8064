/*
 * An incoming call route as a number and its destination, both strings.
 */
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class IncallRouteInfo
    {
        public string iCRDestination { get; set; }
        public string iCRNumber { get; set; }
    }
}
