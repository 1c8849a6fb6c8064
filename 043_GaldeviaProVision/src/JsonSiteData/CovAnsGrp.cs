/*
 * Defines data-contract types for site data: a group with a number, a name and twenty numbered ext
 * members; a named path made of an ordered list of points; and a station record with identity,
 * location and cabling fields. Every member is an optional string or list, so nothing is parsed or
 * checked here, and any member absent from the input is left null after reading. CAGstation and
 * CovPath both carry a coveragePath string, but no code here joins the two.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Galdevia.ProVision.JsonSiteData
{
    /// <summary>
    /// No Name is given on the contract or its members, so serialized keys are the property names
    /// exactly as spelled, and renaming a property changes the key the input must use.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CovAnsGrp
    {
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string groupNumber { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string groupName { get; set; }

        #region Unlabeled fields
        /// <summary>
        /// ext1 to ext20 are twenty separate members rather than a list, so input keys must match
        /// these names and code that walks them has to address each property by name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext1 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext2 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext3 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext4 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext5 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext6 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext7 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext8 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext9 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext10 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext11 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext12 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext13 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext14 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext15 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext16 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext17 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext18 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext19 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ext20 { get; set; }
        #endregion
    }

    /// <summary>
    /// A path record that pairs a path id string with its points.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CovPath
    {
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string coveragePath { get; set; }

        /// <summary>
        /// The list keeps the order of the input array and is null rather than empty when the key
        /// is absent, since no initializer runs; callers must check before iterating.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public List<CovPathPoint> points { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class CovPathPoint
    {
        /// <summary>
        /// pointNum is text, so sorting points by it compares strings: "10" sorts before "9".
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string pointNum { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string dest { get; set; }

        /// <summary>
        /// rings is text as well; a count would have to be parsed where it is read.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string rings { get; set; }
    }

    /// <summary>
    /// One station record; like the other types it holds only data, with every value kept as
    /// received.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CAGstation
    {
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string stationExtension { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string stationName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string stationType { get; set; }

        /// <summary>
        /// Holds a path id as text; no match against CovPath.coveragePath is enforced here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string coveragePath { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string cor { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string building { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string floor { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string roomNumber { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string jack { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string cable { get; set; }

         

    }
}
