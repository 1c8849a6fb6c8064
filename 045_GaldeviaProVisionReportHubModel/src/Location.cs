/*
 * A location id paired with its display name, both strings.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class Location
    {
        public string locationId { get; set; }
        public string locationName { get; set; }
    }
}
