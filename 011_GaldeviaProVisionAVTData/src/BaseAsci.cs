using System.Xml;

namespace Galdevia.ProVision.AVT.Data
{
  /// <summary>
  /// Ascii base class
  /// </summary>
  public abstract class BaseAsci
  {
    protected const string PRODUCT_SMGR = "System Manager";
    protected const string PRODUCT_SM = "Session Manager";
    protected const string PRODUCT_CM = "Communication Manager";

    /// <summary>
    /// This is static so node classes can read the document without passing it in. Every query
    /// throws until a report has loaded it.
    /// </summary>
    protected static XmlDocument xdDoc = null;

    /// <summary>
    /// Override methodto do aschild node validation routine
    /// </summary>
    /// <returns></returns>
    public abstract bool NodeValidation();

    public BaseAsci()
    {
    }

    /// <summary>
    /// Get Single Node
    /// </summary>
    /// <param name="sFilter"></param>
    /// <returns></returns>
    protected XmlNode GetNode(string sFilter)
    {
      XmlNode xNode = xdDoc.SelectSingleNode(sFilter);

      return xNode;
    }

    /// <summary>
    /// Get Nodes List
    /// </summary>
    /// <param name="sFilter"></param>
    /// <returns></returns>
    protected XmlNodeList GetNodes(string sFilter)
    {
      XmlNodeList xNodes = xdDoc.SelectNodes(sFilter);

      return xNodes;
    }

    /// <summary>
    /// Get Sub Single Node
    /// </summary>
    /// <param name="xnBaseNode"></param>
    /// <param name="sFilter"></param>
    /// <returns></returns>
    protected XmlNode GetNodeFromBaseNode(XmlNode xnBaseNode, string sFilter)
    {
      XmlNode xNode = xnBaseNode.SelectSingleNode(sFilter);

      return xNode;
    }

    /// <summary>
    /// Get Sub Nodes List
    /// </summary>
    /// <param name="xnBaseNode"></param>
    /// <param name="sFilter"></param>
    /// <returns></returns>
    protected XmlNodeList GetNodesFromBaseNode(XmlNode xnBaseNode, string sFilter)
    {
      XmlNodeList xNodes = xnBaseNode.SelectNodes(sFilter);

      return xNodes;
    }

    /// <summary>
    /// Get Node By Tags
    /// </summary>
    /// <param name="sTag"></param>
    /// <returns></returns>
    protected XmlNodeList GetNodesByTag(string sTag)
    {
      var xNode = xdDoc.GetElementsByTagName(sTag);
      return xNode;
    }
  }
}
