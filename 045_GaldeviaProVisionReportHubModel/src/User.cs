/*
 * A user's extension, full name and voicemail email address.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class User
    {
        public string extension { get; set; }
        public string fullName { get; set; }
        public string voiceMailEmail { get; set; }
    }
}
