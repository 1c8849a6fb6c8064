/*
 * Parses one entry holding an address, FQDN or host name, port, protocol, weight and priority, and
 * records the parent address it came from. Calls must follow the order Extract, VerifyIP,
 * NodeValidation: NodeValidation needs isValidIP, which only VerifyIP sets. VerifyIP also works
 * out sRedirectedIPAdd, the main address of the known node that owns the entry's IP, or the
 * entry's own IP when none does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Net;

namespace Galdevia.ProVision.AVT.Data
{
    public class LhnrNodes : BaseAsci
    {
        private enum eLhnrNode { FqDn, HostName, IPAddr, Port, Protocol, Weight, Priority };
        private const string IPADDR = "ip";
        private const string FQDN = "fqdn";
        private const string HOST_NAME = "hostname";
        private const string PORT = "port";
        private const string PROTOCOL = "protocol";
        private const string WEIGHT = "weight";
        private const string PRIORITY = "priority";
        private string SIpAddr;
        private string SFqdn;
        private string SPort;
        private string SProtocol;
        private string SWeight;
        private string SPriority;
        private string SParentIPAdd;
        private string SRedirectedIPAdd;
        private bool isValidIP;

        public string sIpAddr
        {
            get { return SIpAddr; }
        }
        public string sFqdn
        {
            get { return SFqdn; }
        }
        public string sPort
        {
            get { return SPort; }
        }
        public string sProtocol
        {
            get { return SProtocol; }
        }
        public string sWeight
        {
            get { return SWeight; }
        }
        public string sPriority
        {
            get { return SPriority; }
        }
        public string sParentIPAdd
        {
            get { return SParentIPAdd; }
        }
        public string sRedirectedIPAdd
        { get { return SRedirectedIPAdd; } }


        /// <summary>
        /// Index order must match the switch in Extract: 0 fqdn, 1 hostname, 2 ip, and so on.
        /// </summary>
        private string[] sLhnrNode = {FQDN,HOST_NAME,IPADDR,PORT,PROTOCOL,WEIGHT,PRIORITY};

        
        public LhnrNodes()  //konstruktor
        {
            SFqdn = ""; SIpAddr = ""; SPort = ""; SProtocol = "";
            SWeight = ""; SPriority = ""; SParentIPAdd = "";
            SRedirectedIPAdd = "";
        }

        public void Extract(XmlNode xnNode,string parentNode)
        {
            int i = 0;
            // Held apart so that the FQDN can fall back to the host name once all children are
            // read.
            string tmp_fqdn = "";
            string tmp_hostname = "";
            SParentIPAdd = parentNode;

            foreach (string sL in sLhnrNode)
            {
                string sLhnrNodeItem = sLhnrNode[i];
                XmlNode xnTmp = GetNodeFromBaseNode(xnNode, sL);
                 if (xnTmp != null)
                {
                    switch (i)
                    {
                        case 2: SIpAddr = xnTmp.InnerXml; break;
                        case 0: tmp_fqdn = xnTmp.InnerXml; break;
                        case 1: tmp_hostname = xnTmp.InnerXml; break;
                        case 3: SPort = xnTmp.InnerXml; break;
                        case 4: SProtocol = xnTmp.InnerXml; break;
                        case 5: SWeight = xnTmp.InnerXml; break;
                        case 6: SPriority = xnTmp.InnerXml; break;
                    }
                }

                i += 1;
            }
            // E.g. no fqdn child but a hostname of "lhnr01" gives sFqdn "lhnr01"; a non-empty fqdn
            // wins.
            if (String.IsNullOrEmpty(tmp_fqdn))
                SFqdn = tmp_hostname;
            else
                SFqdn = tmp_fqdn;
        }

        public void VerifyIP(List<AllNodes> allNodes)
        {
            // An entry without an address is invalid, and its redirected address stays empty.
            if(String.IsNullOrWhiteSpace(sIpAddr))
            {
                isValidIP = false;
                return;
            }
            foreach (AllNodes node in allNodes)
            {
                if (node.sIPAddr.Equals(sIpAddr)|| node.sNic.Contains(sIpAddr+"|"))
                {
                    SRedirectedIPAdd = node.sIPAddr;
                    isValidIP = true;
                    break;                   
                }
            }
            // With no match the entry points at its own address.
            if(!isValidIP)
            {
                SRedirectedIPAdd = sIpAddr;
            }

        }

        public override bool NodeValidation()
        {
            IPAddress ip; 
            // Needs both a parseable address and a match found by VerifyIP.
            return IPAddress.TryParse(SIpAddr, out ip) && isValidIP;
        }
    }
}
