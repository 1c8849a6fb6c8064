/*
 * An extension with its phone type and a combined MAC address and firmware field.
 */
namespace Galdevia.ProVision.ReportHub.Model
{
    public class Phone
    {
        public string extension { get; set; }
        public string phoneType { get; set; }
        public string macAddressAndFirmware { get; set; }
    }
}
