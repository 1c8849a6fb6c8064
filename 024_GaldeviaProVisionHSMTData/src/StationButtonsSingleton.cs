/*
 * Loads two XML files from the executable directory into one shared instance: a per-station-type
 * key layout file and a template file whose DataSet's first table backs the supported-type and SIP
 * checks. GetButtonsList builds fresh CMStationButton objects on each call, so their IsUsed flags
 * start false for every caller. Because the instance is created by the type's static
 * initialisation, a missing file makes first use of GetInstance throw, and later uses fail too,
 * since a type whose initialisation failed cannot be initialised again.
 */
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System;
using System.IO;

using Galdevia.ProVision.Common;

namespace Galdevia.ProVision.HSMT.Data
{
    /// <summary>
    /// One key-assign from the layout file; KeyType and KeyNum hold the kty and knum attribute
    /// text, and IsUsed is set by AddButtons once a button has taken the slot.
    /// </summary>
    public class CMStationButton
    {
        public CMStationButton()
        {
        }
        public bool IsUsed { get; set; }    

        public string ProButtonType
        {
            get; set;
        }

        public int Priority { get; set; }

        public string FeatureType
        {
            get; set;
        }

        public string KeyType
        {
            get; set;
        }

        public string KeyNum
        {
            get; set;
        }
    }

    public sealed class StationButtons
    {
        private const string STATION_FILE = "StationButtons.xml";
        private const string STATION_TEMPLATE_FILE = "StationButtonTemplates.xml";

        private static readonly StationButtons instance = new StationButtons();
        private readonly string m_defaultButtonMappingFile;

        private XmlDataDocument m_doc;
        private XmlNodeList m_stns;
        private XmlDataDocument m_template;
        private XmlNodeList m_templates;

        /// <summary>
        /// The explicit static constructor makes the instance be created when the type is first
        /// used rather than earlier.
        /// </summary>
        static StationButtons()
        {
        }

        private StationButtons()
        {
            // The same field is reused for both paths, so after construction it holds the template
            // file path.
            m_defaultButtonMappingFile = Path.Combine(BaseCommon.EXEPath, STATION_FILE);
            m_doc = new XmlDataDocument();

            this.loadDataDoc(m_doc, m_defaultButtonMappingFile, out m_stns);

            m_defaultButtonMappingFile = Path.Combine(BaseCommon.EXEPath, STATION_TEMPLATE_FILE);
            m_template = new XmlDataDocument();
            this.loadDataDoc(m_template, m_defaultButtonMappingFile, out m_templates);
        }

        public static StationButtons GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The returned nodes are the children of the root's first element child; if the root has
        /// no element child, the root's own children are used, and a document with no root leaves
        /// the nodes null.
        /// </summary>
        private void loadDataDoc(XmlDataDocument doc, string path, out XmlNodeList nodes)
        {
            nodes = null;

            if (!File.Exists(path))
            {
                throw new Exception("File not found: " + path);
            }

            doc.Load(path);

            var node = doc.DocumentElement as XmlNode;
            if (node == null) 
                return;

            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.NodeType == XmlNodeType.Element)
                {
                    node = n;
                    break;
                }
            }

            nodes = node.ChildNodes;
        }

        /// <summary>
        /// Finds the first "station" element whose type attribute matches, then its first child
        /// whose button-type attribute equals buttonType. With an empty buttonType, a child lacking
        /// that attribute matches, since GetAttribute returns an empty string for missing
        /// attributes. Both outputs are null when no station matches.
        /// </summary>
        private void getStationElement(string type, string buttonType, out XmlElement stationElement, out XmlElement buttonTypeElement)
        {
            stationElement = null;
            buttonTypeElement = null;

            var index = 0;
            while (index < m_stns.Count)
            {
                var node = m_stns.Item(index);
                stationElement = node as XmlElement;

                if (stationElement != null && (stationElement.Name == "station") && (stationElement.GetAttribute("type") == type))
                {
                    var index1 = 0;
                    while (index1 < node.ChildNodes.Count)
                    {
                        var n = node.ChildNodes.Item(index1);
                        buttonTypeElement = n as XmlElement;

                        //<webdoc> <key-assign button-type ="CALL APPR" default="yes" permit-xferable="yes" feature-btn-num="1"/> </webdoc>
                        if (buttonTypeElement != null && buttonTypeElement.GetAttribute("button-type") == buttonType)
                        {
                            return;
                        }
                        
                        index1++;
                    }
                    buttonTypeElement = null;
                    return;
                }
                index++;
            }
            stationElement = null;
        }


        /// <summary>
        /// Returns null for a type missing from the template table, an empty list when the layout
        /// file has no station of that type, and otherwise every key-assign under each
        /// "key-assigns" child, filtered by button type when one is given. A missing or empty
        /// priority attribute makes Convert.ToInt32 throw.
        /// </summary>
        public List<CMStationButton> GetButtonsList(string station, string buttonType)
        {
            if (!IsSupported(station))
            {
                return null;
            }

            var cmStationList = new List<CMStationButton>();
            XmlElement stationElement;
            XmlElement buttonTypeElement;
            getStationElement(station, buttonType, out stationElement, out buttonTypeElement);
            if (stationElement == null)
            {
                return cmStationList;
            }

            var index = 0;
            while (index < stationElement.ChildNodes.Count)
            {
                var node = stationElement.ChildNodes.Item(index);
                buttonTypeElement = node as XmlElement;
                if (buttonTypeElement != null && buttonTypeElement.Name == "key-assigns")
                {
                    foreach (XmlNode n in node.ChildNodes)
                    {
                        if (n.NodeType != XmlNodeType.Element) continue;
                        var element = n as XmlElement;
                        if (!string.IsNullOrEmpty(buttonType) && element.GetAttribute("button-type") != buttonType) continue;

                        var cmStation = new CMStationButton
                        {
                            ProButtonType = element.GetAttribute("button-type"),
                            Priority = Convert.ToInt32(element.GetAttribute("priority")),
                            FeatureType = element.GetAttribute("feature-type"),
                            KeyType = element.GetAttribute("kty"),
                            KeyNum = element.GetAttribute("knum")
                        };
                        cmStationList.Add(cmStation);
                    }
                }
                index++;
            }
            return cmStationList;
        }

        /// <summary>
        /// A type is supported when the first template table has a row whose Id equals it; quotes
        /// are doubled to keep the filter literal intact.
        /// </summary>
        public bool IsSupported(string type)
        {
            return m_template.DataSet.Tables[0].Select("Id='" + (type ?? string.Empty).Replace("'", "''") + "'", "").Length > 0;
        }

        public bool IsSIP(string type)
        {
            var dataRowArray = m_template.DataSet.Tables[0].Select("Id='" + (type ?? string.Empty).Replace("'", "''") + "'", "");
            if (dataRowArray.Length <= 0)
            {
                return false;
            }
            // SIP means the matching row's Set_Type parses to 2; a non-numeric Set_Type makes
            // short.Parse throw.
            return short.Parse(dataRowArray[0]["Set_Type"].ToString()) == 2;
        }

        public bool IsNortelSet(string type, bool bSIP)
        {
            // Returns true only when bSIP is false and the type begins with the digit "2".
            return !bSIP && type.ToLower().StartsWith("2");
        }
    }
}
