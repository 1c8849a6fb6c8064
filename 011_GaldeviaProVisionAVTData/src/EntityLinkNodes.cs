/*
 * Holds one entity link between a node and a far end: the near and far addresses, SIP entities and
 * listen ports, plus the owning node's address. An instance is either filled from an entitylink
 * XML element through Extract, or built directly by the five-argument constructor, which marks it
 * valid with empty ports. Equals and GetHashCode treat a link and its reverse as the same link, so
 * hash-based collections keep one of the two.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Schema;

namespace Galdevia.ProVision.AVT.Data
{
    public class EntityLinkNodes : BaseAsci
    {
        private enum eElNode { NearIPAddr, NearSipEntity, NearListenPort, FarIPAddr, FarSipEntity, FarListenPort };
        private const string NE_NEAR_IP = "nearend/nearip";
        private const string NE_SIP_ENTITY = "nearend/sipentity";
        private const string NE_LISTEN_PORT = "nearend/listenport";
        private const string FE_SMGR_IP = "farend/farip";
        private const string FE_SIP_ENTITY = "farend/sipentity";
        private const string FE_LISTEN_PORT = "farend/listenport";

        /// <summary>
        /// Paths are relative to the link element; Extract maps each index to a field in its
        /// switch, so this order must match it.
        /// </summary>
        private string[] sElNode = { NE_NEAR_IP, NE_SIP_ENTITY, NE_LISTEN_PORT,
                                     FE_SMGR_IP, FE_SIP_ENTITY, FE_LISTEN_PORT };
        private string SIpAddr;
        private string SNearIPAddr;
        private string SNearSipEntity;
        private string SNearListenPort;
        private string SFarIPAddr;
        private string SFarSipEntity;
        private string SFarListenPort;
        private string SFarType;
        private bool isValidEL;


        public string sIpAddr
        {
            get { return SIpAddr; }
        }
        public string sNearIPAddr
        {
            get { return SNearIPAddr; }
        }
        public string sNearSipEntity
        {
            get { return SNearSipEntity; }
        }
        public string sNearListenPort
        {
            get { return SNearListenPort; }
        }
        public string sFarIPAddr
        {
            get { return SFarIPAddr; }
        }
        public string sFarSipEntity
        {
            get { return SFarSipEntity; }
        }
        public string sFarListenPort
        {
            get { return SFarListenPort; }
        }
        public string sFarType
        {
            get { return SFarType; }
        }

        /// <summary>
        /// isValidEL stays false until Extract runs, so a link built this way fails NodeValidation
        /// before then.
        /// </summary>
        public EntityLinkNodes(string iPaddr)
        {
            SIpAddr = iPaddr;
            SNearIPAddr = "";
            SNearSipEntity = "";
            SNearListenPort = "";
            SFarIPAddr = "";
            SFarSipEntity = "";
            SFarListenPort = "";
            SFarType = "";
        }

        /// <summary>
        /// The owning address doubles as the near address; ports stay empty and the link counts as
        /// valid without any check.
        /// </summary>
        public EntityLinkNodes(string ipAddr,string farIp, string nearNodeEntity, string  farNodeEntity,string farType)
        {
            SIpAddr = ipAddr;
            SNearIPAddr = ipAddr;
            SNearSipEntity = nearNodeEntity;
            SNearListenPort = "";
            SFarIPAddr = farIp;
            SFarSipEntity = farNodeEntity;
            SFarListenPort = "";
            SFarType = farType;
            isValidEL = true;
        }

        /// <summary>
        /// Fields whose path is missing in the element keep their earlier values, which are empty
        /// strings after the first constructor.
        /// </summary>
        public void Extract(XmlNode ELNode, List<string> NicIPs)
        {
            int i = 0;

            foreach (string E in sElNode)
            {
                string sElNodeItem = sElNode[i];
                XmlNode xnTmp = GetNodeFromBaseNode(ELNode, sElNodeItem);
                if (xnTmp != null)
                {
                    switch (i)
                    {
                        case 0: SNearIPAddr = xnTmp.InnerXml; break;
                        case 1: SNearSipEntity = xnTmp.InnerXml; break;
                        case 2: SNearListenPort = xnTmp.InnerXml; break;
                        case 3: SFarIPAddr = xnTmp.InnerXml; break;
                        case 4: SFarSipEntity = xnTmp.InnerXml; break;
                        case 5: SFarListenPort = xnTmp.InnerXml; break;
                    }
                }

                i += 1;
            }
            // A link needs both a near and a far address; blank or whitespace-only text fails.
            // Entity names and ports are optional.
            isValidEL = !String.IsNullOrWhiteSpace(SNearIPAddr) && !String.IsNullOrWhiteSpace(sFarIPAddr);
        }
        public override bool NodeValidation()
        {
            return isValidEL;
        }

        /// <summary>
        /// Two links are the same link when they join the same two addresses, in either
        /// direction; AsciInventoryReport keeps one of them.
        /// </summary>
        public override bool Equals(object obj)
        {
            EntityLinkNodes other = obj as EntityLinkNodes;
            return other != null &&
                ((SNearIPAddr == other.SNearIPAddr && SFarIPAddr == other.SFarIPAddr) ||
                 (SNearIPAddr == other.SFarIPAddr && SFarIPAddr == other.SNearIPAddr));
        }

        /// <summary>
        /// XOR gives the same result in either order, so a link from A to B and one from B to A
        /// hash alike, as Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            return SNearIPAddr.GetHashCode() ^ SFarIPAddr.GetHashCode();
        }
    }
}
