/*
 * One IVR menu: its name, extension, phone number, prompt name and notes.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class IVRs
    {
        public string MenuName { get; set; }
        public string PhoneNumber { get; set; }
        public string PromptName { get; set; }
        public string Notes { get; set; }
        public string MenuExt { get; set; }
    }
}
