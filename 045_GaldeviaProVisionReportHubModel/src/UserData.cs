/*
 * An extension paired with a name, both plain strings.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class UserData
    {
        public string extension { get; set; }
        public string name { get; set; }
    }
}
