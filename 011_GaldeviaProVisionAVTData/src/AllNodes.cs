/*
 * Reads the common values of one inventory node element into string properties, and treats the
 * node as valid when its main IP parses. Extract walks a fixed list of relative XPath paths. The
 * position of each path is cast to an enum, so each matched element goes to the field for that
 * position. Every field starts empty, and a later match for the same path overwrites an earlier
 * one. NIC addresses are gathered into one pipe-terminated string that leaves out loopback
 * addresses and the node's own main IP.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Net;
using System.Xml.XPath;

namespace Galdevia.ProVision.AVT.Data
{
  /// <summary>
  /// All the Common Nodes
  /// </summary>
  public class AllNodes : BaseAsci
  {
    /// <summary>
    /// Relative XPath paths evaluated against a node element; the slash forms select the ip or type
    /// child of a vmhost or vmguest child.
    /// </summary>
    private const string IPADDR = "ip";
    private const string HOSTNAME = "hostname";
    private const string PRODUCT = "product";
    private const string VERSION = "version";
    private const string HARDWARE = "hardware";
    private const string PRODUCTID = "productid";
    private const string SEID = "seid";
    private const string NIC = "nic";
    private const string VMHOST_IP = "vmhost/ip";
    private const string VMHOST_TYPE = "vmhost/type";
    private const string VMGUEST_IP = "vmguest/ip";
    private const string VMGUEST_TYPE = "vmguest/type";
    private const string VERT_PIPE = "|";

    private string SIpAddr;
    public string sIPAddr { get { return SIpAddr; } }

    private string SHostName;
    public string sHostName { get { return SHostName; } }

    private string SProduct;
    public string sProduct { get { return SProduct; } }

    private string SVersion;
    public string sVersion { get { return SVersion; } }

    private string SHardware;
    public string sHardware { get { return SHardware; } }

    private string SProductID;
    public string sProductID { get { return SProductID; } }

    private string SSeID;
    public string sSeID { get { return SSeID; } }
    
    private string SNic;
    public string sNic { get { return SNic; } }

    private string SVmHostIP;
    public string sVmHostIP { get { return SVmHostIP; } }

    private string SVmHostType;
    public string sVmHostType { get { return SVmHostType; } }

    private string SVmGuestIP;
    public string sVmGuestIP { get { return SVmGuestIP; } }

    private string SVmGuestType;
    public string sVmGuestType { get { return SVmGuestType; } }

    /// <summary>
    /// Empty strings rather than null, so the SNic.Length check in ExtractNicIPs works before any
    /// NIC address is added, and missing elements read back as empty.
    /// </summary>
    public AllNodes()
    {
      // Blank  Ascii Node 
      SIpAddr = "";
      SHostName = "";
      SProduct = "";
      SVersion = "";
      SHardware = "";
      SProductID = "";
      SSeID = "";
      SNic = "";
      SVmHostIP = "";
      SVmHostType = "";
      SVmGuestIP = "";
      SVmGuestType = "";
    }

    // Nodes Inside Each Ascii Node
    // <ip></ip>
    // <hostname></hostname>
    // <product>Communication Manager</product>
    // <version></version>
    // <hardware></hardware>
    // <productid></productid>
    // <seid></seid>
    // <nic>
    //  <ipmask>ip/prefix</ipmask>
    //
    // <vmhost>
    //  <ip></ip>
    //  <type></type>
    // </vmhost>
    // <vmguest>
    //  <ip></ip>
    //  <type></type>
    // </vmguest>

    private enum eAsciNode
    {   
      IPAddr = 0,
      HostName,
      Product,
      Version,
      Hardware,
      ProductID,
      SeID,
      Nic,
      VmHostIP,
      VmHostType,
      VmGuestIP,
      VmGuestType
    };

    /// <summary>
    /// Order must match eAsciNode, since Extract casts the array position to that enum; IPADDR
    /// comes before NIC, so SIpAddr is already filled when ExtractNicIPs compares NIC addresses
    /// against it.
    /// </summary>
    private string[] sAsciNode = {IPADDR, HOSTNAME, PRODUCT,
                            VERSION, HARDWARE, PRODUCTID,
                            SEID, NIC, VMHOST_IP,
                            VMHOST_TYPE, VMGUEST_IP, VMGUEST_TYPE };

    public void Extract(XmlNode xnNode)
    {
      int iIndex = 0;

      foreach (string s in sAsciNode)
      {
        // A path with no match gives an empty list, so the field keeps its previous value.
        XmlNodeList xNodeOthers = GetNodesFromBaseNode(xnNode, s);

        foreach (XmlNode node in xNodeOthers)
        {
          if (node != null)
          {
            switch((eAsciNode)iIndex)
            {
                case eAsciNode.IPAddr:
                    SIpAddr = node.InnerXml;
                    break;
                case eAsciNode.HostName:
                    SHostName = node.InnerXml;
                    break;
                case eAsciNode.Product:
                    SProduct = node.InnerXml;
                    break;
                case eAsciNode.Version:
                    SVersion = node.InnerXml;
                    break;
                case eAsciNode.Hardware:
                    SHardware = node.InnerXml;
                    break;
                case eAsciNode.ProductID:
                    SProductID = node.InnerXml;
                    break;
                case eAsciNode.SeID:
                    SSeID = node.InnerXml;
                    break;
                case eAsciNode.Nic:
                    // Every matching nic element is processed, and each one appends to SNic rather
                    // than replacing it.
                    ExtractNicIPs(node);
                    break;
                case eAsciNode.VmHostIP:
                    SVmHostIP = node.InnerXml;
                    break;
                case eAsciNode.VmHostType:
                    SVmHostType = node.InnerXml;
                    break;
                case eAsciNode.VmGuestIP:
                    SVmGuestIP = node.InnerXml;
                    break;
                case eAsciNode.VmGuestType:
                    SVmGuestType = node.InnerXml;
                    break;
                default:
                    break;
            }          
          }
        }
        // Advanced once per path, even when nothing matched, so the index stays aligned with
        // sAsciNode.
        ++iIndex;
      }
    }

    /// <summary>
    /// Validate All Ascii Node
    /// </summary>
    /// <returns></returns>
    public override bool NodeValidation()
    {
      // Just check IP Address
      IPAddress lIp;
      // Only the main IP is checked; an empty string fails to parse, so a node without an ip
      // element is invalid.
      if (IPAddress.TryParse(SIpAddr,out lIp))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Extract the Nic Node and IP addresses
    /// </summary>
    /// <param name="xnNic"></param>
    private void ExtractNicIPs(XmlNode xnNic)
    {
      // Multiple IPMasks for every Nic
      string sFilter = "ipmask";

      XmlNodeList xnIps = GetNodesFromBaseNode(xnNic, sFilter);

      foreach (XmlNode xnIp in xnIps)
      {
         // The value is normally in "ip/prefix" form. Without a slash the whole value is taken
         // as the IP.
         int iFindCIDR = xnIp.InnerXml.ToString().IndexOf('/');
         string sIP = (iFindCIDR < 0) ? xnIp.InnerXml.ToString() : xnIp.InnerXml.ToString().Remove(iFindCIDR);

        // IPAddress.Parse throws on a malformed value, so the loopback test and the append both
        // sit inside the try; 127.x.x.x and ::1 are dropped.
        try
        {
          // Check LoopBackAddress is not stored
            if (true != IPAddress.IsLoopback(IPAddress.Parse(sIP)))
            {
            if (sIP != SIpAddr)
            {
              if ((0 == SNic.Length))
              {
                // Each address is followed by the pipe, so two kept addresses give "a|b|" with a
                // trailing separator.
                SNic = String.Format("{0}{1}", sIP, VERT_PIPE);
              }
              else
              {
                SNic = String.Format("{0}{1}{2}", SNic, sIP, VERT_PIPE);
              }
            }
          }
        }
        catch (Exception e)
        {
          // A bad address shows a message box captioned with the value, and the loop moves on to
          // the next ipmask, so extraction waits for the user but doesn't abort.
          MessageBox.Show(e.Message,sIP);
        } 
      }                    
    }
  }
}
