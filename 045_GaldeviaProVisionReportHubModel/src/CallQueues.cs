namespace Galdevia.ProVision.ReportHub.Model
{
    /// <summary>
    /// A call queue definition; member extensions are held as one text value.
    /// </summary>
    public class CallQueues
    {
        public string QueueName { get; set; }
        public string Extension { get; set; }
        public string VMEmail { get; set; }
        public string RingType { get; set; }
        public string MembersExtension { get; set; }
        public string UserRingTime { get; set; }
        public string PhoneNumber { get; set; }
    }
}
