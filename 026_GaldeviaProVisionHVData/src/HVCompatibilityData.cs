/*
 * Keeps an XML compatibility document in the current user's roaming application-data folder and
 * answers firmware and version compatibility questions against it with XPath queries that use a
 * "cm" prefix. initialize() must run first, because every lookup and check reads m_compData and
 * mCMnamespaceManager, which only it assigns. Callers resolve ids in a chain (GetReleaseId,
 * GetPriCompId, then GetSubCompId) and pass the resulting ids to the Check methods, which return
 * false and usually leave a reason in ErrMsg. DownloadData fetches a fresh document, merges in
 * rows the user marked as overridden when MERGE is chosen and a local file exists, and writes the
 * result to disk.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CompatibilityData;
using System.Xml;
using System.IO;

using System.Data;

namespace Galdevia.ProVision.HV.Data
{
    public class HVCompatibilityData
    {

        private const string COMPATIBILITY_DATA_FILE = "HVCompatibilityData.xml";
        /// <summary>
        /// Document the queries run against; it stays null until initialize() assigns it.
        /// </summary>
        private XmlDocument m_compData;
        /// <summary>
        /// Last failure text. Only initialize() clears it, so after a successful check it can still
        /// hold an earlier message, and some false returns leave it unchanged.
        /// </summary>
        string errMsg;
        public string ErrMsg { get { return errMsg; } }

        public XmlDocument CompatibilityData
        {
            get
            {
                // Reading CompatibilityFilePath creates the folder if needed. Each get loads a new
                // copy from disk and returns null when the file is absent; malformed XML makes
                // XmlDocument.Load throw.
                string compFilePath = Path.Combine(CompatibilityFilePath, COMPATIBILITY_DATA_FILE);
             
                if (File.Exists(compFilePath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(compFilePath);
                    return doc;
                }
                else
                    return null;
            }
        }

        public static string ApplicationPath
        {
            get
            {
                string allUserPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return Path.Combine(allUserPath, @"Galdevia\ProVision");
            }
        }


        public static string CompatibilityFilePath
        {
            get
            {
                // The folder is created on read, so callers never need to create it before saving.
                string path = Path.Combine(ApplicationPath, @"Data\Compatibility");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                return path;
            }
        }

        public static string TempFilePath
        {
            get
            {
                // Same create-on-read behaviour, for a temp subfolder beneath the compatibility
                // folder.
                string path = Path.Combine(ApplicationPath, @"Data\Compatibility\temp");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                return path;
            }
        }

        private System.Xml.XmlNamespaceManager mCMnamespaceManager;
        private System.Xml.XmlNamespaceManager CMNameSpaceManager
        {
            get
            {
                // XPath 1.0 cannot match names in a default namespace without a prefix, so "cm" is
                // bound to the root element's namespace URI. A new manager is built on each get,
                // and m_compData must already be loaded or this throws NullReferenceException.
                XmlNamespaceManager m_namespace = new XmlNamespaceManager(m_compData.NameTable);
                m_namespace.AddNamespace("cm", m_compData.DocumentElement.NamespaceURI);
                return m_namespace;
            }
        }

        public bool initialize()
        {
            errMsg = string.Empty;
            // Returns false with an empty ErrMsg when the file is missing.
            m_compData = CompatibilityData;
            if (m_compData == null)
            {
                //retrun empty error message
                return false;
            }
                

            mCMnamespaceManager = CMNameSpaceManager;
            if (mCMnamespaceManager == null)
                return false;

            // Even when this returns false, m_compData and the namespace manager stay set, so
            // later lookups still run. True needs the element name read by
            // CheckMGTypeInteroperability to appear anywhere in the document text.
            string temp = m_compData.InnerXml.ToString();
            if (temp.Contains("OverriddenINTEROPPROGRAMRELEASE"))
                return true;
            else
                return false;
            
        }
        /// <summary>
        /// OVERWRITE replaces the local file with the downloaded data. MERGE keeps locally
        /// overridden rows.
        /// </summary>
        public enum downloadOptions :int { MERGE, OVERWRITE };             
        public void DownloadData(downloadOptions option)
        {
            string downloadPath = Path.Combine(CompatibilityFilePath, COMPATIBILITY_DATA_FILE);
            DownloadData(downloadPath, option);
           
        }

        public void DownloadData(string compFilePath, downloadOptions option)
        {
            // A null result from fetching or merging becomes a generic Exception. The save needs
            // the target folder to exist already; otherwise it throws after the data has been
            // fetched.
            System.Xml.XmlDocument doc = UpdateCompatibilityData(option);
            if (doc == null)
                throw new Exception("Some error occured while downloading the data. \nPlease try after some time.");

            if (Directory.Exists(Path.GetDirectoryName(compFilePath)))
            {
                doc.Save(compFilePath);
            }
            else
            {
                throw new Exception("File downloaded but unable to save as - \n" + compFilePath);
            }
        }

        public bool CheckFWCompatibilityPort(int subCompId, string code, string suffix,  string vintage)
        {
            // Row text must hold exactly one '$'. The part after it is the version rule, for
            // example "12", "12 B:15" or "HV2-4:6 HV5+:8".
            string data = RetrieveDataRow(subCompId, code);

            if (data == null || data.Equals(""))
            {

                errMsg = "No upgrades available for " + code;
                return false;
            }
            
            string[] strArr = data.Split(new Char[] { '$' });
            // Malformed rows fail without setting ErrMsg.
            if (strArr.Length != 2)
                return false;
            string verStr = strArr[1];

            if (verStr == null || verStr.Equals(""))
            {
                
                errMsg = "No vintage information found for " + code;
                return false;
            }


            string hwVersionStr = "";
            string fwVersionStr = "";
            // The vintage is either a bare integer taken as the FW number, or "HW<n> FW<m>" with
            // one space between. Any other form leaves fwVersionStr empty.
            ExtractHWFW(ref hwVersionStr, ref fwVersionStr, vintage);
            if (fwVersionStr.Length < 1)
            {
                
                errMsg = "FW information not found.";
                return false;
            }
            int fw = -1;
            if (ISInteger(fwVersionStr))
                fw = int.Parse(fwVersionStr);
            else
                return false;

            int version = -1;
            // This always strips one "B:n" entry from verStr, even when the suffix is not B. For
            // "12 B:15" it returns 15 and leaves "12 ", so a B part with FW 14 fails with "Latest
            // FW version is 15", while any other suffix compares against 12.
            version = ProcessBSuffixString(ref verStr);
            // When the suffix is B but the row has no single B entry, version is -1 and the check
            // falls through to the general rule.
            if (suffix.ToUpper().Equals("B") && version > 0)
            {
                if (fw < version)
                {
                    
                    errMsg = "Latest FW version is " + version.ToString();
                    return false;
                }
                return true;
            }

            version = -1;
            // int.Parse accepts surrounding whitespace, so the "12 " left after stripping a B
            // entry still counts as a plain integer.
            if (ISInteger(verStr))
            {
                version = int.Parse(verStr);
                if (fw < version)
                {
                    
                    errMsg = "Latest FW version is " + version.ToString();
                    return false;
                }
            }
            else
            {
                int hwVersion = -1;
                // A missing HW part leaves hwVersion at -1, which matches no exact, '+' or range
                // HV entry.
                if (ISInteger(hwVersionStr))
                    hwVersion = int.Parse(hwVersionStr);
                // Example: verStr "HV2-4:6" with vintage "HW3 FW5" gives version 6, and 5 < 6
                // fails.
                version = RetrieveFWVersion(verStr, hwVersion);
                if (version < 1)
                {
                    
                    errMsg = "Latest FW version = " + verStr;
                    return false;
                }
                if (fw < version)
                {
                    
                    errMsg = "Latest FW version is " + version.ToString();
                    return false;
                }
            }

            return true;
        }

        public bool CheckCompatibilityMGPort(int subCompId, string code, string suffix, string vintage)
        {
            code = code.Trim();
            // Only codes starting "MM" are checked. Every other code passes.
            if (code.StartsWith("MM") == false)
                return true;
            return CheckFWCompatibilityPort(subCompId, code, suffix,  vintage);

        }

        public bool CheckCompatibilityTNPort(int subCompId, string code, string suffix,  string vintage)
        {
            code = code.Trim();
            // Only codes starting "TN" are checked. Every other code passes.
            if (code.StartsWith("TN") == false)
                return true;
            return CheckFWCompatibilityPort(subCompId, code, suffix,  vintage);
        }

        public bool CheckMGTypeCompatibility(string mgType, int subCompId, string fmv)
        {

            // The DataRow text is lowercased before the contains test, and mgType is used exactly
            // as given.
            string xpath = string.Format("//cm:DataRowTable[(cm:SubComponentID = '{0}') and  contains(translate(cm:DataRow, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz'), {1})]",
                        subCompId.ToString(), XPathLiteral(mgType));

            
            XmlNodeList nodeList = m_compData.SelectNodes(xpath, mCMnamespaceManager);

            string mgFW = null;
            

            
            foreach (XmlNode _node in nodeList)
            {
                // The loop stops at the first row whose post-'$' text mentions most, recent or
                // latest, or contains a dot. Otherwise mgFW ends as the last row's value, which is
                // the whole DataRow when that row lacks exactly one '$'. mgFW is null only when no
                // row matched.
                mgFW = null;
                mgFW = _node["DataRow"].InnerText;
                string[] strArr = mgFW.Split(new Char[] { '$' });
                

                if (strArr.Length == 2)
                {
                    mgFW = strArr[1];
                    if (mgFW.Contains("most") || mgFW.Contains("recent") || mgFW.Contains("latest"))
                        break;
                    if (mgFW.Contains("."))
                        break;
                }
            }

            if (mgFW == null)
            {
                errMsg = "Data not found for : " + mgType;
                return false;
            }
            
            // Takes the first "digits.word.word" token, for example "6.3.0" from "latest 6.3.0-1",
            // since \w stops at '-'. With no such token the check fails and ErrMsg is left
            // unchanged.
            Regex regExpress = new Regex(@"[0-9]+\.[\w]+\.[\w]+", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection matchVer = regExpress.Matches(mgFW);

            if (matchVer.Count < 1)
                return false;

            string str = matchVer[0].Value;
            
            // A data version newer than the installed fmv fails. An equal or older one passes.
            if (IsFirstGreater(str, fmv))
            {
                errMsg = "Most Recent Version " + str;
                return false;
            }

            return true;
        }

        public bool CheckMGTypeInteroperability(string mgType, int releaseId, string fmv)
        {
            // TESTPROGRAMID is compared unquoted, so the test is numeric. The program name is
            // matched against lowercased text, as in CheckMGTypeCompatibility.
            string xpath = string.Format("//cm:Stage_INTEROPERABILITY[(cm:TESTPROGRAMID = {0})and  contains(translate(cm:INTEROPPROGRAMNAME, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz'), {1})]",
                        releaseId.ToString(), XPathLiteral(mgType));
            XmlNodeList nodeList = m_compData.SelectNodes(xpath, mCMnamespaceManager);
            

            string mgFW = null;
            foreach (XmlNode _node in nodeList)
            {
                // mgFW is reset for each row, so rows without an override element end as null and
                // fail unless an earlier row broke the loop.
                mgFW = null;
                if (_node["OverriddenINTEROPPROGRAMRELEASE"] != null)
                    mgFW = _node["OverriddenINTEROPPROGRAMRELEASE"].InnerText;

                if (!string.IsNullOrEmpty(mgFW))
                {
                    if (mgFW.Contains("most") || mgFW.Contains("recent") || mgFW.Contains("latest"))
                        break;
                    if (mgFW.Contains("."))
                        break;
                }
            }

            if (string.IsNullOrEmpty(mgFW))
            {
                errMsg = "Data not found for : " + mgType;
                return false;
            }
            

            Regex regExpress = new Regex(@"[0-9]+\.[\w]+\.[\w]+", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection matchVer = regExpress.Matches(mgFW);

            if (matchVer.Count < 1)
                return false;

            string str = matchVer[0].Value;
         
            if (IsFirstGreater(str, fmv))
            {
                errMsg = "Most Recent Version " + str;
                return false;
            }

            return true;
        }

        public int GetReleaseId(string releaseVersion)
        {
            if (m_compData == null || releaseVersion.Trim().Length < 1)
                return -1;
            // This is a substring match, so "6.2" also matches "16.2". The first match's PROGRAMID
            // is returned, and a non-numeric id makes int.Parse throw.
            string xpath = string.Format("//cm:program_releases[contains(cm:programrelease, {0})]", XPathLiteral(releaseVersion));
            
            XmlNodeList nodeList = m_compData.SelectNodes(xpath, mCMnamespaceManager);
                       

            
            foreach (XmlNode _node in nodeList)
            {
                return int.Parse(_node["PROGRAMID"].InnerText);
            }

            return -1;
        }

        public int GetPriCompId(string compName)
        {
            if (compName.Trim().Length <= 0)
                return -1;

            // Every space-separated word must occur in Name, case-sensitively. "Main Unit" builds
            // //cm:PrimaryComponent[ contains(cm:Name, 'Main')and contains(cm:Name, 'Unit')] once
            // the trailing "and" is cut. Doubled spaces add contains(cm:Name, ''), which is always
            // true.
            string[] arr = compName.Split(new char[] { ' ' });
            int len = arr.Length;
            if (m_compData == null || len < 1)
                return -1;

            string priCompXpath = string.Format("//cm:PrimaryComponent[");

            foreach (string name in arr)
            {
                priCompXpath += " contains(cm:Name, " + XPathLiteral(name) + ")and";
            }
            if (priCompXpath.EndsWith("and"))
            {
                int index = priCompXpath.LastIndexOf("and");
                priCompXpath = priCompXpath.Substring(0, index);
            }
            priCompXpath += "]";
            

            XmlNodeList nodeList = m_compData.SelectNodes(priCompXpath, mCMnamespaceManager);
            int priCompId = -1;
            foreach (XmlNode _node in nodeList)
            {
                priCompId = int.Parse(_node["PrimaryComponentID"].InnerText);
                break;
            }
            return priCompId;
        }

        public int GetSubCompId(int releaseId, int priCompId)
        {
            // "NA" (any case) means no name filter.
            return GetSubCompId(releaseId, priCompId, "NA");
        }
        public int GetSubCompId(int releaseId, int priCompId, string name)
        {
            if (m_compData == null)
                return -1;

            // Both ids are compared as quoted strings against the element text. The name, when
            // given, is a lowercase substring of the lowercased Name. The first match's
            // SubComponentID is returned, or -1 if there is none.
            string strXPath = string.Format("//cm:SubComponent[(cm:ReleaseID = '{0}') and  (cm:PrimaryComponentID = '{1}')",
                        releaseId.ToString(), priCompId.ToString());
            if (!name.Equals("NA", StringComparison.OrdinalIgnoreCase))
            {
                name = name.ToLower();
                strXPath += " and contains(translate(cm:Name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz'), " + XPathLiteral(name) + ")";
            }
            strXPath += "]";



            XmlNodeList nodeList = m_compData.SelectNodes(strXPath, mCMnamespaceManager);

            int subCompId = -1;
            foreach (XmlNode _node in nodeList)
            {
                subCompId = int.Parse(_node["SubComponentID"].InnerText);
                break;
            }
            return subCompId;
        }


        private XmlDocument UpdateCompatibilityData(downloadOptions option)
        {
            CompatibilityData compData = new CompatibilityData();
            XmlDocument compatibilityData = new XmlDocument();
            // Returns null when the fetch yields nothing, which DownloadData turns into an
            // exception.
            compatibilityData = compData.GetLatestCompatibilityData();
            if (compatibilityData == null)
                return null;

            string compFilePath = Path.Combine(CompatibilityFilePath, COMPATIBILITY_DATA_FILE);
            // Without a local file there is nothing to merge, so MERGE behaves like OVERWRITE.
            if (option == downloadOptions.OVERWRITE || !File.Exists(compFilePath))
                return compatibilityData;

            //MERGE COMPATIBILITY DATA CODE
            System.Xml.XmlDocument localCompDataXml = new System.Xml.XmlDocument();
            localCompDataXml.Load(compFilePath);

            return MergeCompDocs(compatibilityData, localCompDataXml);
        }

        private XmlDocument MergeCompDocs(XmlDocument compatibilityData, XmlDocument localCompData)
        {
            
            // The prefix is bound to the local root's namespace URI and reused on the downloaded
            // document, so both must share that URI for the downloaded rows to be found.
            XmlNamespaceManager mCMnamespaceManager = new XmlNamespaceManager(localCompData.NameTable);
            mCMnamespaceManager.AddNamespace("cm", localCompData.DocumentElement.NamespaceURI);

            //Select Nodes for Overriden Records
            string overriddenXpath = "//cm:DataRowTable[contains (translate(cm:OverriddenByUser, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz'), 'true')]";
            // Rows whose OverriddenByUser text contains "true" in any case are the user's edits
            // that survive a download.
            XmlNodeList overridenNodeList = localCompData.SelectNodes(overriddenXpath, mCMnamespaceManager);

            XmlNode pricRootChild = compatibilityData.SelectSingleNode("//cm:CMPrimaryComponentsInfo", mCMnamespaceManager);

            //Update the overriddencmnode in the downloaded data..
            foreach (XmlNode _node in overridenNodeList)
            {

                string dataRowId = _node["DataRowID"].InnerText;

                // Each overridden row replaces the downloaded row with the same DataRowID,
                // compared unquoted and so numerically. Overridden rows with no downloaded
                // counterpart are dropped. ReplaceChild requires the matched row to be a direct
                // child of CMPrimaryComponentsInfo.
                string dataRowXPath = "//cm:DataRowTable[cm:DataRowID=" + dataRowId + "]";
                XmlNode downloadedNode = pricRootChild.SelectSingleNode(dataRowXPath, mCMnamespaceManager);

                // ImportNode deep-copies the local row into the downloaded document, since a node
                // cannot be inserted into a document it does not belong to.
                XmlNode localDataNode = compatibilityData.ImportNode(_node, true);
                if (downloadedNode != null)
                    pricRootChild.ReplaceChild(localDataNode, downloadedNode);

            }

            //merge overridden data for compatibility interoperability
            string interopXpath = "//cm:Stage_INTEROPERABILITY[contains (translate(cm:OverriddenByUser, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz'), 'true')]";
            XmlNodeList intOverriddenNodes = localCompData.SelectNodes(interopXpath, mCMnamespaceManager);

            pricRootChild = compatibilityData.SelectSingleNode("//cm:CMPrimaryComponentsInfo", mCMnamespaceManager);

            //Update the overridden interoperability node in the downloaded data..
            foreach (XmlNode _node in intOverriddenNodes)
            {
                string testProgramId = _node["TESTPROGRAMID"].InnerText;
                string interopProgramName = _node["INTEROPPROGRAMNAME"].InnerText;
                string interopProgramRelease = _node["INTEROPPROGRAMRELEASE"].InnerText;
                // Rows are keyed by test program, name and the original INTEROPPROGRAMRELEASE, not
                // the overridden value, so the key still matches the freshly downloaded row.
                string interopRowXPath = "//cm:Stage_INTEROPERABILITY[(cm:TESTPROGRAMID=" + testProgramId + ") and (cm:INTEROPPROGRAMNAME=" + XPathLiteral(interopProgramName) + ") and (cm:INTEROPPROGRAMRELEASE=" + XPathLiteral(interopProgramRelease) + ")]";

                XmlNode downloadedNode = pricRootChild.SelectSingleNode(interopRowXPath, mCMnamespaceManager);
                XmlNode localDataNode = compatibilityData.ImportNode(_node, true);
                if (downloadedNode != null && localDataNode != null)
                    pricRootChild.ReplaceChild(localDataNode, downloadedNode);
            }

            return compatibilityData;
        }

        

        private void ExtractHWFW(ref string hwStr, ref string fwStr, string vintage)
        {
            // Example: "7" gives FW "7" and empty HW. "HW3 FW5" gives "3" and "5". Any other shape
            // leaves both refs as the caller set them.
            if (ISInteger(vintage))
            {
                hwStr = string.Empty;
                fwStr = vintage;
                return;
            }
            string[] strArr = vintage.Split(new char[] { ' ' });
            if (strArr.Length == 2)
            {
                if (strArr[0].ToString().Trim().StartsWith("HW"))
                    hwStr = strArr[0].ToString().Trim().Substring(2);
                if (strArr[1].ToString().Trim().StartsWith("FW"))
                    fwStr = strArr[1].ToString().Trim().Substring(2);
            }
        }

        private bool ISInteger(string value)
        {
            try
            {
                // Uses the default integer style, so whitespace and a sign are accepted. Null,
                // overflow and non-digits return false.
                int.Parse(value);
            }
            catch { return false; }
            return true;
        }

        private static string XPathLiteral(string value)
        {
            if (value == null)
                return "''";
            // Uses whichever quote is absent. When both occur, a'b"c becomes concat('a', "'",
            // 'b"c'), because an XPath 1.0 literal cannot escape quotes.
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        private bool IsFirstGreater(string first, string second)
        {
            // Compares up to three dot-separated parts, left to right, and returns true only if
            // first is strictly newer. Equal values or missing parts end in false.
            string[] arrFirst = first.Split(new char[] { '.' });
            string[] arrSecond = second.Split(new char[] { '.' });

            // Major parts are compared only when both are integers. Equal or non-numeric majors
            // move on to the next part.
            if (arrFirst.Length > 0 && arrSecond.Length > 0)
                if (ISInteger(arrFirst[0]) && ISInteger(arrSecond[0]))
                {
                    if (int.Parse(arrFirst[0]) > int.Parse(arrSecond[0]))
                        return true;
                    else if (int.Parse(arrFirst[0]) < int.Parse(arrSecond[0]))
                        return false;

                }

            // If second's part is numeric, a non-numeric part in first loses. If only first's part
            // is numeric, first wins. If both are non-numeric, the next part decides. Example:
            // "6.3.0" vs "6.2.5" is true at this step.
            if (arrFirst.Length > 1 && arrSecond.Length > 1)
                if (ISInteger(arrSecond[1]))
                {
                    if (!ISInteger(arrFirst[1]))
                        return false;
                    if (int.Parse(arrFirst[1]) > int.Parse(arrSecond[1]))
                        return true;
                    else if (int.Parse(arrFirst[1]) < int.Parse(arrSecond[1]))
                        return false;
                }
                else if (ISInteger(arrFirst[1]))
                    return true;


            // At the third part, equal numbers give false, so "6.2.1" vs "6.2.1" is not greater.
            if (arrFirst.Length > 2 && arrSecond.Length > 2)
                if (ISInteger(arrSecond[2]))
                {
                    if (!ISInteger(arrFirst[2]))
                        return false;
                    if (int.Parse(arrFirst[2]) > int.Parse(arrSecond[2]))
                        return true;
                    else
                        return false;
                }
                else if (ISInteger(arrFirst[2]))
                    return true;

            return false;
        }


        private int RetrieveFWVersion(string versionStr, int HWversion)
        {

            // Entries are tried in text order and the first whose hardware condition holds wins,
            // so overlapping rules depend on their order.
            string[] arr = ParseHVTypeString(versionStr);
            if (arr == null)
                return -1;

            foreach (string str in arr)
            {
                int verInt = ProcessHWFWVersionStr(str, HWversion);
                if (verInt > 0)
                    return verInt;
            }
            return -1;
        }

        private int ProcessBSuffixString(ref string versionStr)
        {
            // Matches are case-insensitive, and digits right before B join the match, so "12B:15"
            // is removed whole. Zero or several B entries return -1 and leave the string
            // unchanged.
            Regex regExpress = new Regex(@"[0-9]*B[\s]*:[\s]*[0-9]+", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            MatchCollection matchVer = regExpress.Matches(versionStr);
            if (matchVer.Count != 1)
                return -1;

            string str = matchVer[0].Value.ToString();
            versionStr = versionStr.Replace(str, "");
            str = str.Trim();
            int index = str.IndexOf(':');
            string strVer = str.Substring(index + 1);
            if (ISInteger(strVer))
                return int.Parse(strVer);
            else
                return -1;
        }

        /// Ex : HV2: 2A, HV+3:5A, HV2-4:6A

        private string[] ParseHVTypeString(string versionStr)
        {
            // Returns null, not an empty array, when no entry matches. Characters after the colon
            // digits are not part of the match.
            Regex regExpress = new Regex(@"HV[\s]*[-+><0-9]+[\s]*:[\s]*[0-9]+", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            MatchCollection matchVer = regExpress.Matches(versionStr);

            string[] arr = null;
            int arrLen = matchVer.Count;
            if (arrLen < 1)
                return arr;

            arr = new string[arrLen];
            for (int i = 0; i < arrLen; ++i)
            {
                Match match = matchVer[i];
                arr[i] = match.Value;
            }
            return arr;
        }

        /// <summary>Ex : : HV2: 2A
        /// HV+3:5A
        /// HV2-4:6A</summary>

        private int ProcessHWFWVersionStr(string hwfwVersion, int hwVersion)
        {
            // Drops the first two characters ("HV") and splits at the colon. The FW number must
            // parse or -1 is returned.
            int fw = -1;
            hwfwVersion = hwfwVersion.Substring(2);
            int index = hwfwVersion.IndexOf(':');
            string hwStr = hwfwVersion.Substring(0, index);
            hwStr = hwStr.Trim();

            string fwStr = hwfwVersion.Substring(index + 1);

            if (!ISInteger(fwStr))
                return fw;

            Regex regExpress = new Regex(@"[-+><]", RegexOptions.Multiline);
            MatchCollection op = regExpress.Matches(hwStr);
            int opLen = op.Count;
            // More than one operator character, as in "2-<4", is rejected.
            if (opLen > 1)
                return fw;
            else if (opLen == 0)
            {
                // No operator means exact hardware equality: "HV2:2" gives 2 only for hardware 2.
                if (!ISInteger(hwStr))
                    return fw;
                if (hwVersion == int.Parse(hwStr))
                    return int.Parse(fwStr);
                else
                    return fw;
            }

            char ch = op[0].Value[0];
            switch (ch)
            {
                case '+':
                    // Takes the number before '+' as a minimum: "HV3+:5" gives 5 for hardware 3 or
                    // more.
                    hwStr = hwStr.Substring(0, hwStr.IndexOf('+'));
                    if (!ISInteger(hwStr))
                        return fw;

                    int hwInt = int.Parse(hwStr);
                    if (hwVersion >= hwInt)
                        return int.Parse(fwStr);
                    break;
                case '-':
                    // Inclusive range: "HV2-4:6" gives 6 for hardware 2, 3 and 4.
                    string lower = hwStr.Substring(0, hwStr.IndexOf('-'));
                    string higher = hwStr.Substring(hwStr.IndexOf('-') + 1);
                    if (!ISInteger(lower) || !ISInteger(higher))
                        return fw;

                    int hwl = int.Parse(lower);
                    int hwh = int.Parse(higher);
                    if (hwVersion >= hwl && hwVersion <= hwh)
                        return int.Parse(fwStr);
                    break;
                case '<':
                    // The number after '<' is an exclusive upper bound: "HV<3:5" gives 5 for
                    // hardware below 3.
                    hwStr = hwStr.Substring(hwStr.IndexOf('<') + 1);
                    if (!ISInteger(hwStr))
                        return fw;
                    if (hwVersion < int.Parse(hwStr))
                        return int.Parse(fwStr);
                    break;
                case '>':
                    // The number after '>' is an exclusive lower bound.
                    hwStr = hwStr.Substring(hwStr.IndexOf('>') + 1);
                    if (!ISInteger(hwStr))
                        return fw;
                    if (hwVersion > int.Parse(hwStr))
                        return int.Parse(fwStr);
                    break;
                default:
                    return fw;
            }
            return fw;
        }
        private string RetrieveDataRow(int subCompId, string code)
        {
            // Codes without a space get one after their first two characters, so "MM710" becomes
            // "MM 710" to match the row prefix. A code shorter than two characters makes Insert
            // throw.
            code = code.Trim();
            if (!code.Contains(" "))
                code = code.Insert(2, " ");

            // Returns the first matching row's DataRow text, or null when none starts with the
            // code.
            string strXPath = string.Format("//cm:DataRowTable[(cm:SubComponentID = '{0}') and  starts-with(cm:DataRow, {1})]",
                        subCompId.ToString(), XPathLiteral(code));

            
            XmlNodeList nodeList = m_compData.SelectNodes(strXPath, mCMnamespaceManager);
            string compData = null;
            foreach (XmlNode _node in nodeList)
            {
                compData = _node["DataRow"].InnerText;
                break;
            }
            return compData;
        }
    }
}
