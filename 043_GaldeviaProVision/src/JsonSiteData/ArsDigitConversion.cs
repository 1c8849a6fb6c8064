/*
 * Holds one entry of site data read through data-contract serialization: seven text members and
 * two flags, all optional. It carries no logic, so a missing string is left null and a missing
 * flag is left false.
 */
namespace Galdevia.ProVision.JsonSiteData
{
    #region serialize classes

    [System.Runtime.Serialization.DataContractAttribute()]
    public class ArsDigitConversion
    {
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string matchingPattern { get; set; }

        /// <summary>
        /// min and max are plain strings; nothing here parses them or checks that min is not above
        /// max.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string min { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string max { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string location { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string del { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string replacementString { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string net { get; set; }

        /// <summary>
        /// conv and aniReq are plain bools, so input cannot tell an absent flag from an explicit
        /// false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public bool conv { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public bool aniReq { get; set; }
    }
    #endregion

}
