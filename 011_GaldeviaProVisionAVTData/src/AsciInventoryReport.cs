/*
 * Loads an inventory XML file and sorts its node elements into typed lists: nodes with a parseable
 * IP, System, Session and Communication Manager nodes, entity links, related nodes and LHNR
 * entries. The constructor parses the file into the document shared by every BaseAsci instance.
 * Load then runs four steps in a fixed order: node selection, categorisation, turning related
 * nodes into entity links, and LHNR extraction, which matches against the already filled node
 * list. Problems with single nodes or links are logged as warnings and skipped rather than
 * stopping the load.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;

namespace Galdevia.ProVision.AVT.Data
{
  public class AsciInventoryReport : BaseAsci
  {
    /// <summary>
    /// The /inventory/node elements selected by ExtractNodes; null until Load runs.
    /// </summary>
    private XmlNodeList XmlNodes;
    public XmlNodeList lXmlNodes { get { return XmlNodes; } }

    private List<LhnrNodes> LhnrNodes;
    public List<LhnrNodes> lLhnrNodes { get { return this.LhnrNodes; } }

    private List<AllNodes> AllNodes;
    public List<AllNodes> lAllNodes { get { return this.AllNodes; } }

    /// <summary>
    /// List of IP used by All Nodes
    /// </summary>
    private List<String> AllIPs;

    /// <summary>
    /// System Manager nodes are plain AllNodes records, with no product-specific extraction.
    /// </summary>
    private List<AllNodes> SmgrNodes;
    public List<AllNodes> lSmgrNodes { get { return SmgrNodes; } }

    private List<SessMgrNodes> SmNodes;
    public List<SessMgrNodes> lSmNodes { get { return SmNodes; } }

    private List<CommMgrNodes> CmNodes;
    public List<CommMgrNodes> lCmNodes { get { return CmNodes; } }

    private List<EntityLinkNodes> EntityLinks;
    public List<EntityLinkNodes> lEntityLinks { get { return EntityLinks; } }

    /// <summary>
    /// Collected from Session and Communication Manager nodes in CategorizeNodes and used only to
    /// add entity links in ConvertRelatedNodesInELs.
    /// </summary>
    private List<RelatedNodes> RelatedNodes;

    private AVTDataSet mDataset;

    public AsciInventoryReport(string sXmlFile, AVTDataSet dataset)
    {
      // Initialise
      mDataset = dataset;
      this.AllNodes = new List<AllNodes>();
      this.AllIPs = new List<String>();

      this.LhnrNodes = new List<LhnrNodes>();
      this.SmgrNodes = new List<AllNodes>();
      this.SmNodes = new List<SessMgrNodes>();
      this.CmNodes = new List<CommMgrNodes>();
      this.RelatedNodes = new List<RelatedNodes>();
      this.EntityLinks = new List<EntityLinkNodes>();

      try
      {
        // Open the ASCI data to read from
        BaseAsci.xdDoc = new XmlDocument();
        // The document is static on BaseAsci, so loading here replaces what GetNode, GetNodes and
        // GetNodesByTag query for every BaseAsci-derived object.
        BaseAsci.xdDoc.Load(@sXmlFile);
      }
      catch (Exception ex)
      {
        // If the file can't be read or parsed, the error is logged, progress jumps to 100 with the
        // error text, and the exception is passed on, so no report object is returned.
        this.mDataset.Log(Common.CommonData.Severity.Error, "Cannot proceed, " + sXmlFile + " has errors.");
        this.mDataset.ReportProgress(100, sXmlFile + " has errors.");
        throw ex;
      }
    }

    /// <summary>
    /// Overall Inventory Reader method
    /// </summary>
    /// <returns></returns>
    public void Load()
    {
      // XmlNodes must be set before CategorizeNodes, AllNodes must be full before ExtractLHNR
      // calls VerifyIP, and the EntityLinks from categorisation must exist before related nodes
      // are compared with them.
      ExtractNodes();
      CategorizeNodes();
      ConvertRelatedNodesInELs();
      ExtractLHNR();
    }

    /// <summary>
    /// Verify Inventory File (all node)
    /// </summary>
    /// <returns></returns>
    public override bool NodeValidation()
    {
      // For Now True
      return true;
    }

    /// <summary>
    /// Common Extract, LHNR is a sub-node
    /// </summary>
    private void ExtractNodes()
    {
      string sFilter = "/inventory/node";
      // Absolute path from the document root, so only node children of a root inventory element
      // are taken.
      this.XmlNodes = GetNodes(sFilter);
    }

    /// <summary>
    /// To Extract all LHNR
    /// </summary>
    private void ExtractLHNR()
    {
      foreach (XmlNode xnNode in XmlNodes)
      {
        string sFilter = "lhnr";


        XmlNodeList xnLhnrs = GetNodesFromBaseNode(xnNode, sFilter);

        // The first child's inner XML is passed along with each lhnr element, so the result
        // depends on which child the inventory lists first under the node.
        var node = xnNode.FirstChild;
        string s = node.InnerXml;

        if (xnLhnrs.Count > 0)
        {
          // LHNR node
          foreach (XmlNode xnLhnr in xnLhnrs)
          {
            LhnrNodes lLhnrNode = new LhnrNodes();


            lLhnrNode.Extract(xnLhnr,s);
           
            // Verify if IP address is matching
            lLhnrNode.VerifyIP(AllNodes);

            // Add to list
            this.LhnrNodes.Add(lLhnrNode);
          }
        }
      }
    }

    /// <summary>
    /// Categorize the inventory as per its Node product type
    /// </summary>
    private void CategorizeNodes()
    {
      // Progress is reported as a whole percentage: with 4 nodes, the third gives (3 * 100) / 4 =
      // 75.
      int iTotalNodes = XmlNodes.Count;
      int iNodeCount = 0;

      if (0 != iTotalNodes)
      {
        this.mDataset.ReportProgress(iNodeCount, "Loading Nodes");
        foreach (XmlNode xnNode in XmlNodes)
        {
          ++iNodeCount;

          // Extraction of Common Asci Node Values
          AllNodes lAllNode = new AllNodes();
          lAllNode.Extract(xnNode);
          this.mDataset.ReportProgress((iNodeCount * 100) / iTotalNodes, "Loading Node " + lAllNode.sHostName);

          // Verify if its a valid node
          if (lAllNode.NodeValidation())
          {
            // remove loopback address drawn 
            if (lAllNode.sIPAddr.StartsWith("127.0.0"))
            {
                // Only a textual 127.0.0 prefix is filtered here; such nodes stay out of AllNodes
                // and AllIPs and get no product handling.
                this.mDataset.Log(Common.CommonData.Severity.Warning, "127.0.0.* " + lAllNode.sHostName);
                continue;
            }                        
            // Fill all nodes
            this.AllNodes.Add(lAllNode);
            this.AllIPs.Add(lAllNode.sIPAddr);
          }
          else
          {
            // Nodes whose main IP doesn't parse are logged and skipped before any product check.
            this.mDataset.Log(Common.CommonData.Severity.Warning, "Invalid Node : " + lAllNode.sHostName);

            continue;
          }

          

          // Product matching is an exact, case-sensitive string comparison with the BaseAsci
          // constants; a node that matches none stays only in AllNodes.
          if (lAllNode.sProduct == PRODUCT_SMGR)
          {
            // Fill specifics
            this.SmgrNodes.Add(lAllNode);
          }

          if (lAllNode.sProduct == PRODUCT_SM)
          {
            // Extract Node Specific
            SessMgrNodes lSmNode = new SessMgrNodes();
            // The Session Manager record is read again from the same node element; entity and
            // related links are collected only if it validates.
            lSmNode.Extract(xnNode);

            // Verify if its a valid Session Manager
            if (lSmNode.NodeValidation())
            {
              SmNodes.Add(lSmNode);

              // Extract Entity Links of Session Manager
              string sFilter = "entitylink";
              var xnEntityLinks = GetNodesFromBaseNode(xnNode, sFilter);

              var EntityLinkCount = xnEntityLinks.Count;

              foreach (XmlNode node in xnEntityLinks)
              {
                // Need to store the Near End and Far end for a EL, Near end is source IP of EL , Far end is target IP of EL, Node validation is also done interms of if both the IP are populated.

                EntityLinkNodes entityLinkNode = new EntityLinkNodes(lSmNode.sIpAddr);

                // Each link is built from the owning node's main IP and receives that node's NIC
                // IP list along with the link element.
                entityLinkNode.Extract(node, lSmNode.lNicIPs);

                if (entityLinkNode.NodeValidation())
                {
                  // Duplicates are found with List.Contains, so detection depends on the equality
                  // EntityLinkNodes defines; the first copy stays and later ones are only logged.
                  if (EntityLinks.Contains(entityLinkNode))
                  {
                    mDataset.Log(Common.CommonData.Severity.Warning, "Duplicate EntityLink : <{0}> to <{1}>", entityLinkNode.sNearIPAddr, entityLinkNode.sFarIPAddr);
                  }
                  else
                  {
                    EntityLinks.Add(entityLinkNode);
                  }
                }
                else
                {
                  mDataset.Log(Common.CommonData.Severity.Warning, "Invalid EntityLink : <{0}> to <{1}>", entityLinkNode.sNearIPAddr, entityLinkNode.sFarIPAddr);
                }
              }

              //Fetch relatedNodes

              string sFilter2 = "relatednode";
              var xnRelatedNodes = GetNodesFromBaseNode(xnNode, sFilter2);

              foreach (XmlNode node in xnRelatedNodes)
              {

                RelatedNodes relatedNode = new RelatedNodes(lSmNode.sIpAddr);

                relatedNode.Extract(node);

                if (relatedNode.NodeValidation())
                {
                  // Related nodes are deduplicated the same way, by List.Contains.
                  if (RelatedNodes.Contains(relatedNode))
                  {
                    mDataset.Log(Common.CommonData.Severity.Warning, "Duplicate Reated Node : <{0}> to <{1}>", relatedNode.sIpAddr, relatedNode.sRelatedIp); 
                  }
                  else
                  {
                    RelatedNodes.Add(relatedNode);
                  }
                }
                else
                {
                  mDataset.Log(Common.CommonData.Severity.Warning, "Invalid RelatedNode : <{0}> to <{1}>", relatedNode.sIpAddr, relatedNode.sRelatedIp);
                }
              }
            } // Session Manager Validation 
            else
            {
              mDataset.Log(Common.CommonData.Severity.Warning, "Invalid Session Manager : " + lAllNode.sHostName);

            }

          }

          // The Communication Manager branch repeats the Session Manager steps with its own record
          // and feeds the same EntityLinks and RelatedNodes lists, so a link seen from both ends
          // is kept once if the two compare equal.
          if (lAllNode.sProduct == PRODUCT_CM)
          {
            CommMgrNodes lCmNode = new CommMgrNodes();
            lCmNode.Extract(xnNode);

            // Verify if its a valid Communication Manager
            if (lCmNode.NodeValidation())
            {
              this.CmNodes.Add(lCmNode);

              // Extract Entity Links of Communication Manager
              string sFilter = "entitylink";
              var xnEntityLinks = GetNodesFromBaseNode(xnNode, sFilter);

              var EntityLinkCount = xnEntityLinks.Count;



              foreach (XmlNode node in xnEntityLinks)
              {
                EntityLinkNodes entityLinkNode = new EntityLinkNodes(lCmNode.sIpAddr);

                entityLinkNode.Extract(node, lCmNode.lNicIPs);

                if (entityLinkNode.NodeValidation())
                {
                  if (EntityLinks.Contains(entityLinkNode))
                  {
                    mDataset.Log(Common.CommonData.Severity.Warning, "Duplicate EntityLink : <{0}> to <{1}>", entityLinkNode.sNearIPAddr, entityLinkNode.sFarIPAddr);
                  }
                  else
                  {
                    EntityLinks.Add(entityLinkNode);
                  }
                }
                else
                {
                  mDataset.Log(Common.CommonData.Severity.Warning, "Invalid EntityLink : <{0}> to <{1}>", entityLinkNode.sNearIPAddr, entityLinkNode.sFarIPAddr);
                }
              }


              //Fetch relatedNodes

              string sFilter2 = "relatednode";
              var xnRelatedNodes = GetNodesFromBaseNode(xnNode, sFilter2);

              foreach (XmlNode node in xnRelatedNodes)
              {
                RelatedNodes relatedNode = new RelatedNodes(lCmNode.sIpAddr);

                relatedNode.Extract(node);

                if (relatedNode.NodeValidation())
                {
                  if (RelatedNodes.Contains(relatedNode))
                  {
                    mDataset.Log(Common.CommonData.Severity.Warning, "Duplicate Reated Node : <{0}> to <{1}>", relatedNode.sIpAddr, relatedNode.sRelatedIp); ;
                  }
                  else
                  {
                    RelatedNodes.Add(relatedNode);
                  }
                }
                else
                {
                  mDataset.Log(Common.CommonData.Severity.Warning, "Invalid RelatedNode : <{0}> to <{1}>", relatedNode.sIpAddr, relatedNode.sRelatedIp);
                }
              }
            } // Communication Manager Validation 
            else
            {
              mDataset.Log (Common.CommonData.Severity.Warning, "Invalid Session Manager : " + lAllNode.sHostName);
            }

          }

        }
      }
    }

    /// <summary>
    /// Adds an entity link for each related node that has no link yet between the same two IPs, in
    /// either direction.
    /// </summary>
    private void ConvertRelatedNodesInELs()
    {

      foreach (var relatedNode in RelatedNodes)
      {
        // A blank related IP can't form a link, so it is logged and skipped.
        if (String.IsNullOrWhiteSpace(relatedNode.sRelatedIp))
        {
          this.mDataset.Log(Common.CommonData.Severity.Warning, "Empty relatedNode : " + relatedNode.sRelatedIp );
          continue;
        }
        // Related Nodes create an EL if not already done.
        var el = EntityLinks.Where(EntityLinkNodes => EntityLinkNodes.sNearIPAddr == relatedNode.sIpAddr && EntityLinkNodes.sFarIPAddr == relatedNode.sRelatedIp ||
        EntityLinkNodes.sNearIPAddr == relatedNode.sRelatedIp && EntityLinkNodes.sFarIPAddr == relatedNode.sIpAddr);

        // The Where query is evaluated here against the current EntityLinks, including links added
        // earlier in this loop; related nodes A to B and B to A therefore yield one link, since
        // the second finds the first reversed.
        if (el != null && el.Count() > 0)
        {
          // Whichever direction the existing link has, nothing is added: the reversed case
          // continues, and the same-direction case falls through to the end of the loop.
          if (el.First().sNearIPAddr == relatedNode.sRelatedIp && el.First().sFarIPAddr == relatedNode.sIpAddr)
          {
            continue;
          }


        }
        else
        {



          // Host names come from the first AllNodes entry with a matching IP, or are empty when
          // the IP isn't an accepted node, such as a loopback or unlisted address.
          var nodeDetail = this.AllNodes.Find(nd => nd.sIPAddr == relatedNode.sIpAddr);
          var rlndNodeDetail = this.AllNodes.Find(nd => nd.sIPAddr == relatedNode.sRelatedIp);

          var nodeHostName = nodeDetail != null ? nodeDetail.sHostName : "";
          var RlndNodeHostName = rlndNodeDetail != null ? rlndNodeDetail.sHostName : "";

          EntityLinkNodes entityLinkNode = new EntityLinkNodes(relatedNode.sIpAddr, relatedNode.sRelatedIp,
            nodeHostName, RlndNodeHostName, relatedNode.sRelatedType);

          // The new link is checked like the extracted ones before it joins EntityLinks.
          if (entityLinkNode.NodeValidation())
          {
            EntityLinks.Add(entityLinkNode);
          }
          else
          {
            mDataset.Log(Common.CommonData.Severity.Warning, "Invalid EntityLink : <{0}> to <{1}>", entityLinkNode.sNearIPAddr, entityLinkNode.sFarIPAddr);
          }
        }
      }
    }
}
}
