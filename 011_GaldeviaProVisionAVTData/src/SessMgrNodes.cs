/*
 * Parses one session-manager element into its main address, its type, the manager type and the
 * primary, secondary and master manager addresses under smgr, and its extra NIC addresses. Extract
 * reads the single-valued paths first, then walks each nic element, then checks for entitylink and
 * relatednode children, using the lookup helpers from BaseAsci. Fields whose elements are absent
 * stay the empty strings set by the constructor. NodeValidation afterwards requires only that the
 * main address parse as an IP address.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Net;

namespace Galdevia.ProVision.AVT.Data
{
    public class SessMgrNodes : BaseAsci
    {
        private enum eSmNode { IPAddr, Type, SmgrType, PriSmgrIP, SecSmgrIP, MasSmgrIP, NicIP };
        private const string IPADDR = "ip";
        private const string TYPE = "type";
        private const string SMGR_TYPE = "smgr/smgrtype";
        private const string PRI_SMGR_IP = "smgr/primary/ip";
        private const string SEC_SMGR_IP = "smgr/secondary/ip";
        private const string MAS_SMGR_IP = "smgr/master/ip";
        private const string NIC_IP = "ipmask";
        private string SIpAddr;
        private string SType;
        private string SSmgrType;
        private string SPriSmgrIP;
        private string SSecSmgrIP;
        private string SMasSmgrIP;
        private string SEth1;
        private string SEth2;
        private List<string> NicIPs;
        private bool HasEntityLinks;

        public string sIpAddr
        {
            get { return SIpAddr; }
        }

        public string sType
        {
            get { return SType; }
        }


        public string sSmgrType
        {
            get { return SSmgrType; }
        }


        public string sPriSmgrIP
        {
            get { return SPriSmgrIP; }
        }


        public string sSecSmgrIP
        {
            get { return SSecSmgrIP; }
        }


        public string sMasSmgrIP
        {
            get { return SMasSmgrIP; }
        }

        /// <summary>
        /// eth1 wins over eth2; the result is empty when the element listed neither.
        /// </summary>
        public string sSM100IpAddr
        {
            get
            {
                return (SEth1 != "" ? SEth1 : SEth2);
            }
        }

        public List<string> lNicIPs
        {
            get { return NicIPs; }
        }


        /// <summary>
        /// Order must match the switch in Extract; the last entry, ipmask, has no case there and is
        /// read per NIC by ExtractNicIPs instead.
        /// </summary>
        private string[] sSmNode = { IPADDR, TYPE, SMGR_TYPE, PRI_SMGR_IP,
                                     SEC_SMGR_IP, MAS_SMGR_IP, NIC_IP};

        
        public SessMgrNodes()  //konstruktor
        {
            SIpAddr = "";
            SType = "";
            SSmgrType = "";
            SPriSmgrIP = "";
            SSecSmgrIP = "";
            SMasSmgrIP = "";
            SEth1 = "";
            SEth2 = "";
            NicIPs = new List<string>();
        }

        public void Extract(XmlNode xnNode)
        {            
            int i = 0;

            foreach (string sSm in sSmNode)
            {
                string sSmNodeItem = sSmNode[i];
                // Paths like "smgr/primary/ip" reach nested children, e.g. the ip inside a primary
                // element inside smgr.
                XmlNode xnTmp = GetNodeFromBaseNode(xnNode, sSmNodeItem);
                if (xnTmp != null)
                {
                    switch (i)
                    {
                        case 0: SIpAddr = xnTmp.InnerXml; break;
                        case 1: SType = xnTmp.InnerXml; break;
                        case 2: SSmgrType = xnTmp.InnerXml; break;
                        case 3: SPriSmgrIP = xnTmp.InnerXml; break;
                        case 4: SSecSmgrIP = xnTmp.InnerXml; break;
                        case 5: SMasSmgrIP = xnTmp.InnerXml; break;
                    }
                }
                i += 1;
            }
            // Must follow the loop: ExtractNicIPs leaves out any NIC address equal to the main
            // address set above.
            ExtractNicIPs(xnNode);
            CheckForELs(xnNode);
        }

        public override bool NodeValidation()
        {
              IPAddress ip;
              return IPAddress.TryParse(SIpAddr, out ip);
        }

        private void ExtractNicIPs(XmlNode xnSessMgr)
        {
            string nodeName = "nic";
            // Each nic element may hold several ipmask children and a nicname; all its ipmask
            // values share that NIC's name.
            foreach (XmlNode chN in GetNodesFromBaseNode(xnSessMgr, nodeName))
            {
                nodeName = NIC_IP;
                XmlNodeList nL = GetNodesFromBaseNode(chN, nodeName);

                nodeName = "nicname";
                XmlNodeList nLName = GetNodesFromBaseNode(chN, nodeName);
                // Only the first nicname counts; a NIC without one gets "", so its addresses go
                // into NicIPs but never into eth1 or eth2.
                string ethN = (nLName != null && nLName.Count > 0 ? nLName[0].InnerXml.ToString() : "");
                foreach (XmlNode nN in nL)
                {
                    int intgr = nN.InnerXml.ToString().IndexOf("/");
                    string ipAdd = (intgr >= 0 ? nN.InnerXml.ToString().Remove(intgr) : nN.InnerXml.ToString());

                    try
                    {
                        // Parse throws on text that is not an address; the catch below reports it
                        // in a message box titled with that text and the loop goes on with the
                        // next value.
                        if (!IPAddress.IsLoopback(IPAddress.Parse(ipAdd)) && ipAdd != SIpAddr)
                        {
                            NicIPs.Add(ipAdd);
                            // Names compare without regard to case; only the first qualifying
                            // address for each name is kept.
                            if (SEth1 == "" && string.Compare(ethN, "eth1", true) == 0)
                                SEth1 = ipAdd;
                            else if (SEth2 == "" && string.Compare(ethN, "eth2", true) == 0)
                                SEth2 = ipAdd;
                        }
                    }
                    catch (Exception ex)
                    { MessageBox.Show(ex.Message, ipAdd); }
                }
            }
        }

        private void CheckForELs(XmlNode xnSessMgr)
        {
            string nodeName = "entitylink";
            XmlNodeList xnItrator = GetNodesFromBaseNode(xnSessMgr, nodeName);
            XmlNodeList xnRelated = null;
            nodeName = "relatednode";
            xnRelated = GetNodesFromBaseNode(xnSessMgr, nodeName);
            // True when the element has at least one entitylink or relatednode child.
            HasEntityLinks = (xnItrator.Count > 0) || xnRelated.Count>0;
        }
    }
}
