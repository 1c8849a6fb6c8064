/*
 * Holds one relatednode entry under a node: the owner's address passed in, plus the related
 * address and type read by Extract. NodeValidation is false until Extract finds a non-blank
 * related address. Equals and GetHashCode compare the owner and related addresses and ignore the
 * type, so repeats under one node collapse in hash-based collections.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Schema;

namespace Galdevia.ProVision.AVT.Data
{
    public class RelatedNodes:BaseAsci
    {
        private enum eRnNode { RelatedIp,RelatedType};
        private const string RELATED_IP = "ip";
        private const string RELATED_TYPE = "type";
        /// <summary>
        /// Order must match the switch in Extract: 0 address, 1 type.
        /// </summary>
        private string[] sRnNode = { RELATED_IP, RELATED_TYPE};

        private string SIpAddr;
        private string SRelatedIPAddr;
        private string SRelatedType;
        bool isValidRN;


        public string sIpAddr
        {
            get { return SIpAddr; }
        }
        public string sRelatedIp
        {
            get { return SRelatedIPAddr; }
        }
        public string sRelatedType
        {
            get { return SRelatedType; }
        }
        

        public RelatedNodes(string iPaddr)
        {
            SIpAddr = iPaddr;
            SRelatedIPAddr = "";
            SRelatedType = "";
        }
        public void Extract(XmlNode RnNode)
        {
            int i = 0;

            foreach (string r in sRnNode)
            {
                string sRnNodeItem = sRnNode[i];
                XmlNode xnTmp = GetNodeFromBaseNode(RnNode, sRnNodeItem);
                if (xnTmp != null)
                {
                    switch (i)
                    {
                        case 0: SRelatedIPAddr = xnTmp.InnerXml; break;
                        case 1: SRelatedType = xnTmp.InnerXml; break;
                    }
                }
                i += 1;
            }
            // Only the address decides validity; a missing type leaves sRelatedType empty.
            isValidRN = !String.IsNullOrWhiteSpace(sRelatedIp) ;
        }
        public override bool NodeValidation()
        {
            return isValidRN;
        }

        /// <summary>
        /// The same related address under the same node; AsciInventoryReport keeps one of them.
        /// </summary>
        public override bool Equals(object obj)
        {
            RelatedNodes other = obj as RelatedNodes;
            return other != null && SIpAddr == other.SIpAddr && SRelatedIPAddr == other.SRelatedIPAddr;
        }

        public override int GetHashCode()
        {
            // Direction matters in Equals here: owner A with related B differs from owner B with
            // related A, though both hash alike.
            return SIpAddr.GetHashCode() ^ SRelatedIPAddr.GetHashCode();
        }
    }
}
