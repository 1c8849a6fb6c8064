/*
 * Shared base for the Octel readers: one static XmlDocument that every subclass queries through
 * GetNodes, with the "mango" prefix bound to a namespace of the same name, plus a percentage
 * progress helper.
 */
using System.Xml;

namespace Galdevia.ProVision.OMT.Data
{
    class BaseOctel : OMTDataSet
    {
        public const string XMLNS = "mango";
        public const string FILTERUSER = XMLNS + ":User";
        public static XmlDocument xmlDoc;

        public BaseOctel()
        {
        }
        //Common GetNodes() for all Octel classes.
        public XmlNodeList GetNodes(string sFilter)
        {
            XmlElement root = xmlDoc.DocumentElement;

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace(XMLNS, XMLNS);

            return root.SelectNodes(sFilter, nsmgr);
        }

        public static void ReportSetProgress(string sLable, int iEntriesProcessed, int iTotalEntries)
        {
            // Adding 1 to the total keeps the divisor nonzero for empty input; 5 of 5 entries
            // gives 500/6 = 83, so this never reports 100.
            ReportProgress(((iEntriesProcessed) * 100) / (iTotalEntries + 1), sLable);
        }
    }
}
