/*
 * An extension name paired with its location id, both strings.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class Extension
    {
        public string extensionName { get; set; }
        public string locationId { get; set; }
    }
}
