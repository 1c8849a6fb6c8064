/*
 * Parses one communication-manager element of an inventory XML into its main address and a list of
 * extra NIC addresses, using the lookup helpers from BaseAsci. Extract must run first: it reads
 * the "ip" child, then walks every nic element, then checks for entitylink and relatednode
 * children. NodeValidation afterwards accepts the node only when the main address parses as an IP
 * address, so a missing "ip" child, left as "", fails it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Net;

namespace Galdevia.ProVision.AVT.Data
{
    public class CommMgrNodes : BaseAsci
    {
        private enum eCmNode { IPAddr, NicIP };
        private const string IPADDR = "ip";
        private const string NIC_IP = "ipmask";
        private string SIpAddr;
        private string SEth1;
        private string SEth2;
        private List<string> NicIPs;
        private bool HasEntityLinks;

        public string sIpAddr
        {
            get { return SIpAddr; }
        }

        /// <summary>
        /// Prefers the eth1 address and falls back to eth2; the result is empty when neither NIC
        /// was found.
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
        /// Extract treats index 0 as the main address; the ipmask entry is not stored by that loop
        /// and is read per NIC by ExtractNicIPs instead.
        /// </summary>
        private string[] sCmNode = { IPADDR, NIC_IP };

        
        public CommMgrNodes()  //konstruktor
        {
            SIpAddr = "";
            SEth1 = "";
            SEth2 = "";
            NicIPs = new List<string>();
        }

        public void Extract(XmlNode xnNode)
        {            
            int i = 0;
            foreach (string sCmND in sCmNode)
            {
                string sCmNodeItem = sCmNode[i];
                XmlNode xnTmp = GetNodeFromBaseNode(xnNode, sCmND);
                if (xnTmp != null)
                {
                    // Only index 0, the "ip" child, is stored here.
                    if (i == 0)
                        SIpAddr = xnTmp.InnerXml;
                }
                i += 1;
            }
            // Runs after the main address is set, because ExtractNicIPs leaves out any NIC address
            // equal to it.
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
            foreach (XmlNode chN in GetNodesFromBaseNode(xnSessMgr, nodeName))
            {
                nodeName = NIC_IP;
                XmlNodeList nL = GetNodesFromBaseNode(chN, nodeName);

                nodeName = "nicname";
                XmlNodeList nLName = GetNodesFromBaseNode(chN, nodeName);
                string ethN = (nLName != null && nLName.Count > 0 ? nLName[0].InnerXml.ToString() : "");
                foreach (XmlNode nN in nL)
                {
                    int intgr = nN.InnerXml.ToString().IndexOf("/");
                    string ipAdd = (intgr >= 0 ? nN.InnerXml.ToString().Remove(intgr) : nN.InnerXml.ToString());

                    try
                    {
                        // Loopback addresses and the main address are left out of the list; text
                        // that does not parse jumps to the catch, which shows the error in a
                        // message box titled with that text and goes on with the next address.
                        if (!IPAddress.IsLoopback(IPAddress.Parse(ipAdd)) && ipAdd != SIpAddr)
                        {
                            NicIPs.Add(ipAdd);
                            // Only the first address seen on a NIC named eth1 or eth2, in any
                            // case, is kept for sSM100IpAddr; later ones still go into NicIPs.
                            if (SEth1 == "" && string.Compare(ethN, "eth1",true)==0)
                                SEth1 = ipAdd;
                            else if (SEth2 == "" && string.Compare(ethN, "eth2",true) == 0)
                                SEth2 = ipAdd;
                        }
                        
                    }
                    catch (Exception ex)
                    { MessageBox.Show(ex.Message, ipAdd); }
                }
            }
        }

        private void CheckForELs(XmlNode xnCommsMgr)
        {
            string nodeName = "entitylink";
            XmlNodeList xnIterator = GetNodesFromBaseNode(xnCommsMgr, nodeName);
            XmlNodeList xnRelated = null;
            nodeName = "relatednode";
            xnRelated = GetNodesFromBaseNode(xnCommsMgr, nodeName);
            HasEntityLinks = (xnIterator.Count > 0) || xnRelated.Count > 0;
        }
    }
}
