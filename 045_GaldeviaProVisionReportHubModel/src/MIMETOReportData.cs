using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Galdevia.ProVision.ReportHub.Model
{
    /// <summary>
    /// To store MIMETO, Stations, Agents parsed data.
    /// </summary>
    [DataContract]
    public class MIMETOReportData
    {
        /// <summary>
        /// agency Name
        /// </summary>
        [DataMember]
        public string agencyName { get; set; }
        /// <summary>
        /// List of station data
        /// </summary>
        [DataMember]
        public List<StationData> stationData { get; set; }
        /// <summary>
        /// Agent Login Ids 
        /// </summary>
        [DataMember]
        public List<AgentIds> agentIds { get; set; }
        /// <summary>
        /// User Communication Profile 
        /// </summary>
        [DataMember]
        public string SmgrUserCommProfile { get; set; }
    }

    /// <summary>
    /// To store individual station data 
    /// </summary>
    [DataContract]
    public class StationData
    {
        /// <summary>
        /// Station Name
        /// </summary>
        [DataMember]
        public string name { get; set; }
        /// <summary>
        /// Station Email
        /// </summary>
        [DataMember]
        public string email { get; set; }
        /// <summary>
        /// Station PhoneNumber 
        /// </summary>
        [DataMember]
        public string phoneNumber { get; set; }
        /// <summary>
        /// Station Password
        /// </summary>
        [DataMember]
        public string password { get; set; }
        /// <summary>
        ///  MIMETO Data  
        /// </summary>
        [DataMember]
        public MimetoData mimetoData { get; set; }
    };
    /// <summary>
    /// To store MIMETO Data
    /// </summary>
    [DataContract]
    public class MimetoData
    {
        /// <summary>
        /// Station Groupname
        /// </summary>
        [DataMember]
        public string groupName { get; set; }
        /// <summary>
        /// Station Template
        /// </summary>
        [DataMember]
        public string template { get; set; }
        /// <summary>
        /// Station Profile
        /// </summary>
        [DataMember]
        public string profile { get; set; }
        /// <summary>
        /// Station contacttype
        /// </summary>
        [DataMember]
        public string contactType { get; set; }
        /// <summary>
        /// Agent LoginId
        /// </summary>
        [DataMember]
        public string loginId { get; set; }
    };
    /// <summary>
    /// To store AGENTid with Skill names 
    /// </summary>
    [DataContract]
    public class AgentIds
    {
        /// <summary>
        /// Agent LoginId
        /// </summary>
        [DataMember]
        public string loginId { get; set; }
        /// <summary>
        /// Agent Skill 
        /// </summary>
        [DataMember]
        public string skill1 { get; set; }
        /// <summary>
        /// Agent Level
        /// </summary>
        [DataMember]
        public string level1 { get; set; }
    };
}
