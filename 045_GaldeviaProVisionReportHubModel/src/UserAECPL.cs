/*
 * Holds one user provisioning row as strings: identity, org unit and location, bundle and report
 * group, agent and station ids to duplicate, an extension, and request flags.
 */
using System.Xml.Serialization;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class UserAECPL
    {
        public string userID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string orgUnit { get; set; }
        public string Location { get; set; }
        public string Bundle { get; set; }
        public string ReportUserGrp { get; set; }
        public string AgentToDup { get; set; }
        public string AgentLoginID { get; set; }
        public string StationUIDToDup { get; set; }
        public string Extension { get; set; }
        /// <summary>
        /// These request values are strings, not booleans, and nothing here parses them.
        /// </summary>
        public string IsDIDReq { get; set; }
        public string IsVoiceMailReq { get; set; }
        public string IsCMSSuervisorReq { get; set; }
    }
}
