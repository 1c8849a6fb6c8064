/*
 * Reads a loaded switch configuration and turns it into per-customer migration data, evaluation
 * and report dictionaries, and an XML import file describing media gateway controllers. The
 * constructor records names taken from the configuration path and loads the tables into the shared
 * PvnCs1kSet.Instance singleton, so every later table lookup reads that shared state. Extract must
 * run next: it picks one customer id from the loaded tables and builds that customer's config into
 * dCustConfig, which the set, speed-list, park and evaluation methods then walk. Migration totals
 * are reset by InitMigrTotals, raised by IncrMigratedSets and SetMigratedTables during a run, and
 * read back by GetMigrationReport.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.NMT.Data
{
    public class NortelSwitchConfig : BaseNortel
    {
        /// <summary>
        /// Labels used as dictionary keys in the evaluation and migration report; the leading
        /// spaces in the per-category labels are part of the key text, so lookups must use these
        /// constants rather than retyped strings.
        /// </summary>
        const string SITE_NAME = "Site Name";
        const string NUM_CUSTS = "Number of customers defined";
        const string CUST_NUM = "Customer";
        const string TOTAL_SYS_SPEED_LISTS = "Number of system speed call lists";
        const string TOTAL_IND_SPEED_LISTS = "Number of individual speed call lists";
        const string ANALOG_TOTAL = "    Number of Analog sets mapped";
        const string DIGITAL_TOTAL = "    Number of Digital sets mapped";
        const string IP_TOTAL = "    Number of Unistim IP sets mapped";
        const string ACD_SPV_TOTAL = "    Number of CC Supervisor sets mapped";
        const string ACD_AGN_TOTAL = "    Number of CC Agents sets mapped";
        const string BRI_TOTAL = "    Number of BRI sets mapped";
        const string UEXT_TOTAL = "    Number of UEXT sets mapped";
        const string VIRTUAL_TOTAL = "    Number of Virtual sets mapped";
        const string COV_PATH_TOTAL = "    Number of Coverage Paths mapped";
        const string COV_REM_TOTAL = "    Number of Coverage Remotes mapped";
        const string PICKUP_TOTAL = "    Number of Pickup Groups mapped";
        const string EXT_PKUP_TOTAL = "    Number of Extended Pickup Groups mapped";
        const string ABBR_HOT_TOTAL = "    Number of Abbreviated Dialing Groups for Hotline list mapped";
        const string ABBR_SPEED_TOTAL = "    Number of Abbreviated Dialing Groups for Speed Call list mapped";

        /// <summary>
        /// Filled only by SetPvnNames from the configuration path; each stays null if the path has
        /// no segment with the matching extension.
        /// </summary>
        private string sProject;
        private string sDevice;
        private string sConfig;
        private string sConfigPath;
        private string sSiteName;

        /// <summary>
        /// Keyed by the zero-padded customer id; Extract adds exactly one entry per call, and every
        /// aggregate method below iterates this dictionary.
        /// </summary>
        private Dictionary<string, NortelCustConfig> dCustConfig;

        /// <summary>
        /// Per-category migration counters; they are reset only by InitMigrTotals, so a second run
        /// that skips it adds onto the previous totals.
        /// </summary>
        int iTotalMigrAnalog;
        int iTotalMigrDigital;
        int iTotalMigrIP;
        int iTotalMigrSPV;
        int iTotalMigrAGN;
        int iTotalMigrBRIs;
        int iTotalMigrUEXT;
        int iTotalMigrVIRT;
        int iTotalMigrCovPath;
        int iTotalMigrCovRem;
        int iTotalMigrPickup;
        int iTotalMigrExtPkup;
        int iTotalMigrAbbrHot;
        int iTotalMigrAbbrSpeed;

        /// <summary>
        /// Maps each gateway attribute name to the field id read from a 'cs mgc' record; only names
        /// that also appear in MGC_XML_ELEMENTS are ever copied into the output, so entries like
        /// "SUPL" and "G722 preference order" are read for matching or not at all.
        /// </summary>
        Dictionary<string, int> MGC_FIDS = new Dictionary<string, int>()
        {
            {"SUPL", 0x20FF00}, // "SUPL", 
            {"Type", 0x21FF00},
            {"ELAN IP", 0x22FF00}, // "ELAN IP", 
            {"ELAN mask", 0x23FF00}, // "ELAN mask", 
            {"ELAN gateway", 0x24FF00}, // "ELAN gateway", 
            {"TLAN IP", 0x25FF00}, // "TLAN IP", 
            {"TLAN mask", 0x26FF00}, // "TLAN mask", 
            {"TLAN gateway", 0x27FF00}, // "TLAN gateway", 
            {"DSP DB1 IP", 0x28FF00}, // "DSP DB1 IP", 
            {"DSP DB2 IP", 0x2BFF00}, // "DSP DB2 IP", 
            {"Country", 0x2FFF00}, 
            {"Primary Cluster", 0x30FF00},
            {"Alternate 1 Cluster", 0x31FF00},
            {"Alternate 2 Cluster", 0x32FF00}, 
            {"Alternate to Primary Switchback mode", 0x33FF00},
            {"Failover timer", 0x34FF00}, 
            {"G711 codec enabled", 0x29FF00}, // "G711 codec enabled", 
            {"G711 preference order", 0x35FF00}, // "G711 preference order", 
            {"G711 VAD enabled", 0x36FF00}, // "G711 VAD enabled", 
            {"G722 preference order", 0x37FF00}, // "G722 preference order", 
            {"G723.1 preference order", 0x38FF00}, // "G723.1 preference order", 
            {"G723.1 codec enabled", 0x39FF00}, // "G723.1 codec enabled", 
            {"G723.1 codec rate", 0x3AFF00}, // "G723.1 codec rate", 
            {"G729 preference order", 0x3BFF00}, // "G729 preference order", 
            {"G729 codec enabled", 0x3CFF00}, // "G729 codec enabled", 
            {"codecG729VAD", 0x3DFF00}, // "codecG729VAD", 
            {"Echo canceller", 0x42FF00}, 
            {"Echo canceller tail delay", 0x43FF00}, 
            {"Dynamic attenuation", 0x44FF00}, 
            {"Voice activity detection threshold", 0x45FF00}, 
            {"Idle noise", 0x46FF00}, 
            {"R factor calculation", 0x47FF00}, 
            {"Remove DTMF delay", 0x48FF00}, 
            {"Diff codecpoint (DSCP) for RTCP packets", 0x49FF00}, 
            {"DTMF minimum level", 0x4AFF00}, 
            {"DTMF burst time / interdigit pause", 0x4BFF00}, 
            {"Enable CLID and VMVI on CLASS sets", 0x4CFF00}, 
            {"Signalling method", 0x4DFF00}, 
            {"Analog line card D-A transmission loss auto-detection", 0x4EFF00},
            {"Analog line card D-A transmission loss value", 0x4FFF00}, 
            {"ELAN custom routes", 0x50FF00}
        };

        /// <summary>
        /// Field ids read from 'cs mgc ports' records; the "SUPL" id is used to match a port record
        /// to its gateway, and "Version" is never copied because MGC_XML_ELEMENTS has no such key.
        /// </summary>
        Dictionary<string, int> MGC_PORTS_FIDS = new Dictionary<string, int>()
        {
            {"SUPL", 0x20FF00}, // "SUPL", 
            {"Version", 0x20FF01}, 
            {"ELAN passthrough port", 0x20FF02}, // "ELAN passthrough port", 
            {"Faceplate ELAN port", 0x20FF03}, // "Faceplate ELAN port", 
            {"Backplane ELAN connection", 0x20FF04}, // "Backplane ELAN connection", 
            {"TLAN passthrough port", 0x20FF05}, // "TLAN passthrough port", 
            {"Faceplate TLAN port", 0x20FF06}, // "Faceplate TLAN port", 
            {"Backplane TLAN connection", 0x20FF07}, // "Backplane TLAN connection", 
            {"DSP channels start RTP port", 0x20FF08} // "DSP channels start RTP port", 
        };

        /// <summary>
        /// Default attribute values for each gateway and, at the same time, the whitelist of
        /// attribute names written to the XML; GetMgcData copies this dictionary and overwrites an
        /// entry only when the table holds a non-empty value for it.
        /// </summary>
        Dictionary<string, string> MGC_XML_ELEMENTS = new Dictionary<string, string>()
        {
            {"Type", "MGC" },
            {"ELAN IP", "" },
            {"ELAN mask", "" },
            {"ELAN gateway", "" },
            {"TLAN IP", "" },
            {"TLAN mask", "" },
            {"TLAN gateway", "" },
            {"DSP DB1 IP", "" },
            {"DSP DB2 IP", "" },
            {"Country", "USA" },
            {"Primary Cluster", "" },
            {"Alternate 1 Cluster", "" },
            {"Alternate 2 Cluster", "" },
            {"Alternate to Primary Switchback mode", "" },
            {"Failover timer", "" },
            {"G711 codec enabled", "false" },
            {"G711 preference order", "1" },
            {"G711 VAD enabled", "false" },
            {"G723.1 preference order", "3" },
            {"G723.1 codec enabled", "false" },
            {"G723.1 codec rate", "5.3" }, 
            {"G729 preference order", "2" },
            {"G729 codec enabled", "false" },
            {"codecG729VAD", "false" },
            {"Echo canceller", "" },
            {"Echo canceller tail delay", "" },
            {"Dynamic attenuation", "" },
            {"Voice activity detection threshold", "" },
            {"Idle noise", "" },
            {"R factor calculation", "" },
            {"Remove DTMF delay", "" },
            {"ELAN passthrough port", "CE" },
            {"Faceplate ELAN port", "1E" },
            {"Backplane ELAN connection", "1ELAN" },
            {"TLAN passthrough port", "CT" },
            {"Faceplate TLAN port", "2T" },
            {"Backplane TLAN connection", "2TLAN" },
            {"DSP channels start RTP port", "5201" },
            {"DTMF minimum level", "-26" }, 
            {"DTMF burst time / interdigit pause", "60/90" },

            {"Enable CLID and VMVI on CLASS sets", "false" },
            {"Signalling method", "ETSI" },
            {"Analog line card D-A transmission loss auto-detection", "false" },
            {"Analog line card D-A transmission loss value", "-7.2" },
            {"ELAN custom routes", ",,,,"}
        };

        /// <summary>
        /// A constructor used in type1 migration.
        /// Initializes the customer configs and loads the given configuration.
        /// </summary>
        /// <param name="sConfig"></param>
        /// <param name="data"></param>
        /// <exception cref="Exception"></exception>
        public NortelSwitchConfig(string sConfig, NMTDataSet data)
        {
            // Must run before loading so that sConfigPath and the site name are set even if the
            // load below throws.
            SetPvnNames(sConfig);
            dCustConfig = new Dictionary<string, NortelCustConfig>();
     
            try
            {
                // Loads into the process-wide singleton rather than into this object, so
                // GetTableRecords and the customer configs see the tables only after this call
                // succeeds.
                PvnCs1kSet.Instance.Load(sConfig, data);
            }
            catch (Exception ex)
            {
                DoLog("Error", "Cannot proceed, " + sConfig + " has errors.");
                DoLog("Error", ex.Message);
                // Reporting 100 percent ends the progress display before the error propagates;
                // ExceptionHandled marks that the failure has already been logged.
                NMTDataSet.ReportProgress(100, "", new object[] { });
                data.ExceptionHandled = true;
                throw ex;
            }
        }


        /// <summary>
        /// Returns a List of Customer numbers. 
        /// </summary>
        /// <returns>List of Customer numbers</returns>
        private List<string> GetCustomerList()
        {
            // Collects customer ids from every table listed in CUST_FIDS, deduplicated by numeric
            // value, then re-pads them all to the longest raw width seen. For example "0" in one
            // table and "12" in another give ids 0 and 12, width 2, and the result "00", "12" in
            // first-seen order.
            Dictionary<string, List<NetTableRecord>> dTables = PvnCs1kSet.Instance.Cs1kTables;

            int iCUST_FIELD_LEN = 1; // min field length - typically (0) only
            List<int> lCustIds = new List<int>();
            foreach (KeyValuePair<string, int> kvp in CUST_FIDS)
            {
                if (dTables.ContainsKey(kvp.Key))
                {
                    foreach (NetTableRecord ntr in dTables[kvp.Key])
                    {
                        // Records lacking the customer field, or holding only whitespace there,
                        // are skipped rather than treated as customer 0.
                        if (ntr.Has(kvp.Value) && !string.IsNullOrWhiteSpace(ntr.Get(kvp.Value)))
                        {
                            string sCustId = ntr.Get(kvp.Value);
                            int iCustId = 0;
                            try
                            {
                                // A non-numeric customer value stops the whole scan: it is logged,
                                // flagged as handled and rethrown, so no partial list is returned.
                                iCustId = int.Parse(sCustId);
                            }
                            catch (Exception ex)
                            {
                                DoLog("Error", "Unexpected value '" + sCustId + "' for CUST field found in '" + kvp.Key + "' table.");
                                PvnCs1kSet.Instance.ExceptionHandled = true;
                                throw ex;
                            }
                            // Deduplicating on the parsed integer makes "0" and "00" count as the
                            // same customer.
                            if (!lCustIds.Contains(iCustId))
                                lCustIds.Add(iCustId);
                            if (sCustId.Length > iCUST_FIELD_LEN)
                                iCUST_FIELD_LEN = sCustId.Length;
                        }
                    }
                }
            }

            List<string> lCust = new List<string>();
            foreach (int iCustId in lCustIds)
            {
                string sCustId = iCustId.ToString();
                // Padding with the overall maximum width keeps every returned id the same length,
                // which Extract relies on when it pads a requested id to the length of the first
                // entry.
                sCustId = sCustId.PadLeft(iCUST_FIELD_LEN, '0');
                lCust.Add(sCustId);
                DoLog("Info", "Customer Id " + sCustId + " found.");
            }

            return lCust;
        }//GetCustomerList

        public static void ReportSetProgress(string sLable, int iEntriesProcessed, int iTotalEntries)
        {
            // Adding one to the total avoids division by zero when there are no entries; for
            // example 50 of 100 processed gives 5000/101 = 49 percent, and 0 of 0 gives 0.
            NMTDataSet.ReportProgress(iEntriesProcessed*100/(iTotalEntries+1), sLable);
        }

        public List<NortelSet> GetAllSets()
        {
            // Concatenates the sets of every extracted customer in dictionary order; before
            // Extract the result is empty.
            List<NortelSet> lsAllSets = new List<NortelSet>();
            foreach (KeyValuePair<string, NortelCustConfig> kvp in dCustConfig)
            {
                lsAllSets.AddRange(kvp.Value.GetAllSets());
            }

            return lsAllSets;
        }

        public void RemoveNortelSets()
        {
            // Calls GetAllSets on each customer config and clears and trims the list it returns.
            foreach (KeyValuePair<string, NortelCustConfig> kvp in dCustConfig)
            {
                kvp.Value.GetAllSets().Clear();
                kvp.Value.GetAllSets().TrimExcess();
            }        
        }

        public void RemoveNortelSet(NortelSet nortelSet)
        {
            // Each customer config is asked to remove the set, so the set is removed from
            // whichever customer holds it.
            foreach (KeyValuePair<string, NortelCustConfig> kvp in dCustConfig)
            {
                kvp.Value.RemoveNortelSet(nortelSet);
            }
        }

        public bool IsCS1KRelease7()
        {
            // Returns true without inspecting any table.
            return true;
        }

        public void Extract(string sCustId)
        {
            // Three cases: no id given while the number of customers is not exactly one fails
            // (this includes zero customers); zero customers with an id given fails with "No
            // customers found"; otherwise one customer is chosen, either the only one or the
            // requested one.
            List<string> lsCust = GetCustomerList();
            if (lsCust.Count != 1 && string.IsNullOrEmpty(sCustId))
            {
                DoLog("Error", lsCust.Count + " customers found. Specify Customer Id that you want to migrate.");
                PvnCs1kSet.Instance.ExceptionHandled = true;
                throw new Exception("Customer Id not specified.");
            }
            else if (lsCust.Count == 0)
            {
                DoLog("Error", "No customers found in Nortel config.");
                PvnCs1kSet.Instance.ExceptionHandled = true;
                throw new Exception("No customers found.");
            }
            else
            {
                string sCust;
                if (!string.IsNullOrEmpty(sCustId))
                {
                    // The requested id is padded to the common width of the listed ids, so with
                    // customers "00" and "12" a request for "5" becomes "05", is not found, and
                    // throws.
                    sCust = sCustId.PadLeft(lsCust[0].Length, '0');
                    if (!lsCust.Contains(sCust))
                    {
                        DoLog("Error", "Customer with Id " + sCustId + " not found in Nortel config.");
                        PvnCs1kSet.Instance.ExceptionHandled = true;
                        throw new Exception("Specified customer Id not found.");
                    }
                }
                else
                    sCust = lsCust[0];
                DoLog("Info", "Migrating customer " + sCust + ".");

                // The customer config is built from the same configuration path the constructor
                // recorded; calling Extract twice for the same customer makes Dictionary.Add throw
                // on the duplicate key.
                NortelCustConfig ncc  = new NortelCustConfig(sCust);
                ncc.GetCustConfig(sConfigPath);
                dCustConfig.Add(sCust, ncc);
            }
        }//Extract

        public string GetSiteName()
        {
            return sSiteName;
        }

        public string GetNumberOfCustomers()
        {
            // Counts extracted customers, not customers present in the tables, so it is "0" before
            // Extract and normally "1" after.
            return dCustConfig.Count.ToString();
        }

        public Dictionary<string, NortelCustConfig> GetCustConfig()
        {
            return dCustConfig;
        }

        /// <summary>
        /// Returns the total number of individual speed call lists. 
        /// The number of system speed call lists is passed in an output parameter.
        /// </summary>
        private int GetTotalIndSpeedCallLists(List<NetTableRecord> recScls, out int iNumSysSCL)
        {
            // A record with the field absent or blank counts as an individual list, any other as a
            // system list; for three records where one holds a value, the result is 2 individual
            // and 1 system.
            int iNumIndSCL = 0;
            iNumSysSCL = 0;
            foreach (NetTableRecord rec in recScls)
            {
                if (!rec.Has(0x22FF08) || string.IsNullOrWhiteSpace(rec.Get(0x22FF08)))
                    iNumIndSCL++;
                else
                    iNumSysSCL++;
            }
            return iNumIndSCL;
        }

        public string GetSystemId()
        {
            // Reads the first record of 'cs issp'; a null list means the table was not loaded and
            // an empty list means it has no records, and both give an empty id with a warning.
            List<NetTableRecord> lNTR = GetTableRecords("cs issp");

            string sSysId = "";
            if (lNTR == null)
                DoLog("Warning", "Table 'cs issp' has not been loaded. System Id will not be migrated.");
            else if (lNTR.Count == 0)
                DoLog("Warning", "Table 'cs issp' is empty. System Id will not be migrated.");
            else
            {
                sSysId = lNTR[0].Get(0x10FF00);
                if (string.IsNullOrEmpty(sSysId))
                    DoLog("Warning", "System Id is <blank>.");
            }
            return sSysId;
        }

        public int GetReleaseId()
        {
            List<NetTableRecord> lNTR = GetTableRecords("cs issp");

            int iRelId = 0;
            if (lNTR == null)
                DoLog("Warning", "Table 'cs issp' has not been loaded. Release Id cannot be obtained, FKL can be migrated incorrectly for old releases.");
            else if (lNTR.Count == 0)
                DoLog("Warning", "Table 'cs issp' is empty. Release Id cannot be obtained, FKL can be migrated incorrectly for old releases.");
            else
            {
                // A blank or non-numeric value leaves TryParse's result at 0, which is also the
                // value returned when the table is missing, so callers cannot tell those cases
                // apart.
                int.TryParse(lNTR[0].Get(0x13FF00), out iRelId);
                if (iRelId == 0)
                    DoLog("Warning", "Release Id is <blank>, FKL can be migrated incorrectly for old releases.");
            }
            return iRelId;
        }

        public string GetSystemType()
        {
            // Returns an empty string when the table is missing, empty or the field is blank, each
            // with its own warning.
            List<NetTableRecord> lNTR = GetTableRecords("cs issp");

            string sSysType = "";
            if (lNTR == null)
                DoLog("Warning", "Table 'cs issp' has not been loaded. System type (CS1000M/CS1000E) not recorded.");
            else if (lNTR.Count == 0)
                DoLog("Warning", "Table 'cs issp' is empty. System type (CS1000M/CS1000E) not recorded.");
            else
            {
                string sTemp = lNTR[0].Get(0x12FF00);
                if (string.IsNullOrEmpty(sTemp))
                    DoLog("Warning", "System type is <blank>.");
                else
                    sSysType = sTemp;
            }
            return sSysType;
        }

        public void CreateMgcXml(string sAsmConfig)
        {
            // With no gateway records the method returns before creating the file, so no XML is
            // written at all in that case.
            List<NetTableRecord> lNTR = GetTableRecords("cs mgc");
            if (lNTR == null || lNTR.Count == 0)
            {
                DoLog("Warning", "Table 'cs mgc' has not been loaded, or it is empty.");
                return;
            }

            // A missing ports table is allowed; GetMgcData then keeps the default port values from
            // MGC_XML_ELEMENTS.
            List<NetTableRecord> lMGC_P = GetTableRecords("cs mgc ports");
            if (null == lMGC_P)
                DoLog("Warning", "Table 'cs mgc ports' has not been loaded, so using defaults.");

            // Writes into the given folder under a fixed file name, replacing any existing file of
            // that name.
            string sFile = System.IO.Path.Combine(sAsmConfig, "MGCs_Import.xml");
            XmlTextWriter xMgcData = new XmlTextWriter(sFile, null);
            xMgcData.Formatting = Formatting.Indented;
            xMgcData.WriteStartDocument();
            // The structure is a root element with schema and namespace attributes, holding one
            // container element with one child element per gateway record that has a type.
            xMgcData.WriteStartElement("RTSElements");
            xMgcData.WriteAttributeString("xsi:schemaLocation", "http://www.galdevia.com/rts ApplicationSystems.xsd");
            xMgcData.WriteAttributeString("xmlns", "http://www.galdevia.com/rts");
            xMgcData.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

            xMgcData.WriteStartElement("ApplicationSystems");

            foreach (NetTableRecord rec in lNTR)
            {
                // The SUPL value identifies the gateway; it becomes the element name and is later
                // split into loop and shelf.
                string sSuplNum = GetAttributeValue(rec, MGC_FIDS["SUPL"]);
                Dictionary<string, string> dMgcData = GetMgcData(sSuplNum, rec, lMGC_P);
                // GetMgcData returns null when the record's type field is empty, and such records
                // are skipped with a warning.
                if (dMgcData == null)
                {
                    DoLog("Warning", "No MGC data available for SUPL " + sSuplNum);
                    continue;
                }
                AddMgcXmlAttr(xMgcData, sSuplNum, dMgcData);
            }
            // Closes the container element and then the root; these two calls must match the two
            // start elements above.
            xMgcData.WriteEndElement();

            xMgcData.WriteEndElement();
            xMgcData.WriteEndDocument();
            xMgcData.Close();

            DoLog("Info", "MGCs_Import.xml file saved to target SMGR config folder.");
        }//CreateMgcXml

        private void AddMgcXmlAttr(XmlWriter xMgcData, string sMgc, Dictionary<string, string> dMgcData)
        {
            // Writes one gateway element: a host element carrying the ELAN IP, a fixed system type
            // element, loop and shelf attributes derived from the SUPL string, and then every
            // entry of the merged data.
            xMgcData.WriteStartElement("ApplicationSystem");

            xMgcData.WriteAttributeString("name", sMgc);
            xMgcData.WriteAttributeString("displaykey", "NewCS1000MGW");
            xMgcData.WriteAttributeString("description", "MGC");

            xMgcData.WriteStartElement("Host");
            xMgcData.WriteAttributeString("description", "Host");
            string sValue = "";
            string sIp = "";
            // An absent ELAN IP entry leaves the host address empty rather than failing.
            if (dMgcData.TryGetValue("ELAN IP", out sValue))
                sIp = sValue;
            xMgcData.WriteAttributeString("ipaddress", sIp);
            xMgcData.WriteAttributeString("ostype", "Host");
            xMgcData.WriteEndElement();

            xMgcData.WriteStartElement("ApplicationSystemType");
            xMgcData.WriteAttributeString("name", "CS1KMGW");
            xMgcData.WriteAttributeString("version", "0.0.0.4");
            xMgcData.WriteEndElement();

            xMgcData.WriteStartElement("Attributes");

            xMgcData.WriteStartElement("Attribute");
            xMgcData.WriteAttributeString("name", "Loop");
            // The first three characters form the loop, with leading zeros stripped but at least
            // one character kept, and the rest form the shelf; for "0081" the loop is "8" and the
            // shelf "1", for "0001" the loop is "0". Remove(3) throws unless the string is longer
            // than three characters.
            string sLoop = sMgc.Remove(3);
            while (sLoop.StartsWith("0") && sLoop.Length > 1)
                sLoop = sLoop.Remove(0, 1);
            xMgcData.WriteAttributeString("value", sLoop);
            xMgcData.WriteEndElement();

            xMgcData.WriteStartElement("Attribute");
            xMgcData.WriteAttributeString("name", "Shelf");
            xMgcData.WriteAttributeString("value", sMgc.Remove(0,3));
            xMgcData.WriteEndElement();

            // Every entry of the merged data is written as a name and value pair, including
            // entries still holding their empty defaults.
            foreach (KeyValuePair<string, string> kvp in dMgcData)
            {
                xMgcData.WriteStartElement("Attribute");
                xMgcData.WriteAttributeString("name", kvp.Key);
                xMgcData.WriteAttributeString("value", kvp.Value);
                xMgcData.WriteEndElement();
            }

            xMgcData.WriteEndElement();

            xMgcData.WriteEndElement();
        }//AddMgcXmlAttr

        private Dictionary<string, string> GetMgcData(string sSuplNum, NetTableRecord MgcRec, List<NetTableRecord> lMgcPorts)
        {
            // A record without a type value produces no gateway data.
            if (string.IsNullOrEmpty(GetAttributeValue(MgcRec, MGC_FIDS["Type"])))
                return null;

            // Copying the defaults first means a blank table value never erases a default, and
            // only the names present in the defaults can be set.
            Dictionary<string, string> dMgcData = new Dictionary<string,string>(MGC_XML_ELEMENTS);
            foreach (KeyValuePair<string, int> kvp in MGC_FIDS)
            {
                if (dMgcData.ContainsKey(kvp.Key))
                {
                    string sValue = GetAttributeValue(MgcRec, kvp.Value);
                    if (sValue.Length > 0)
                        dMgcData[kvp.Key] = sValue;
                }
            }

            if (lMgcPorts == null)
                return dMgcData;

            // Every port record whose SUPL matches is applied in table order, so if several match,
            // the last non-empty value for each name wins.
            int iMgcNum = MGC_PORTS_FIDS["SUPL"];
            foreach (NetTableRecord rec in lMgcPorts)
            {
                if (sSuplNum != GetAttributeValue(rec, iMgcNum))
                    continue;

                foreach (KeyValuePair<string, int> kvp in MGC_PORTS_FIDS)
                {
                    if (dMgcData.ContainsKey(kvp.Key))
                    {
                        string sValue = GetAttributeValue(rec, kvp.Value);
                        if (sValue.Length > 0)
                            dMgcData[kvp.Key] = sValue;
                    }
                }
            }

            return dMgcData;
        }//GetMgcData

        #region ESM Data
        public bool GetMARP()
        {
            // Reads the first record of 'cs parm'.
            List<NetTableRecord> lNTR = GetTableRecords("cs parm");

            bool bMARP = false;
            string sMARP = "";
            if (lNTR == null)
                DoLog("Warning", "Table 'cs parm' has not been loaded. MARP system config will not be taken in account.");
            else if (lNTR.Count == 0)
                DoLog("Warning", "Table 'cs parm' is empty. MARP system config will not be taken in account.");
            else
            {
                sMARP = lNTR[0].Get(0x1CFF00); // global BARS parameter
                if (string.IsNullOrEmpty(sMARP))
                    DoLog("Warning", "MARP is <blank>.");
            }

            // Only the exact, case-sensitive value "YES" enables MARP; a missing table, empty
            // table or blank field all give false.
            if (sMARP.Equals("YES"))
                bMARP = true;

            return bMARP;
        }

        /// <summary>
        /// Gets the various data that an evaluation needs.
        /// </summary>
        public Dictionary<string, string> GetSiteEvaluation()
        {
            // Builds the evaluation dictionary from the site name, the customer count and then
            // every entry each customer config returns.
            Dictionary<string, string> dCustData = new Dictionary<string, string>();

            dCustData.Add(SITE_NAME, GetSiteName());
            dCustData.Add(NUM_CUSTS, GetNumberOfCustomers());

            List<NetTableRecord> lRecSys = GetTableRecords("cs scl");
            int iNumSysSCL = 0;
            int iNumIndSCL = 0;
            // If 'cs scl' is not loaded, both counts stay at zero.
            if (lRecSys == null)
                DoLog("Warning", "Table 'cs scl' has not been loaded. Speed call lists will not be counted.");
            else
                iNumIndSCL = GetTotalIndSpeedCallLists(lRecSys, out iNumSysSCL);

            foreach (KeyValuePair<string, NortelCustConfig> kvp in dCustConfig)
            {
                // Each customer's evaluation entries follow its id; because Dictionary.Add rejects
                // duplicate keys, this works as long as only one customer has been extracted.
                dCustData.Add(CUST_NUM, kvp.Key);
                foreach (KeyValuePair<string, string> cust in kvp.Value.GetCustEvaluation())
                {
                    dCustData.Add(cust.Key, cust.Value);
                }
            }

            return dCustData;
        }
        #endregion

        #region Migration Report
        
        /// <summary>
        /// Call before each migration run; the counters are not reset anywhere else.
        /// </summary>
        public void InitMigrTotals()
        {
            iTotalMigrAnalog = 0;
            iTotalMigrDigital = 0;
            iTotalMigrIP = 0;
            iTotalMigrSPV = 0;
            iTotalMigrAGN = 0;
            iTotalMigrBRIs = 0;
            iTotalMigrUEXT = 0;
            iTotalMigrVIRT = 0;
            iTotalMigrCovPath = 0;
            iTotalMigrCovRem = 0;
            iTotalMigrPickup = 0;
            iTotalMigrExtPkup = 0;
            iTotalMigrAbbrHot = 0;
            iTotalMigrAbbrSpeed = 0;
        }//InitMigrTotals

        /// <summary>
        /// NMT5K has no notion of park extensions. 
        /// We therefore have to get park config outside of datagrid before doing resource allocation checks.
        /// </summary>
        public void GetParkExt(out string parkExt, out int parkCnt)
        {
            // The start extension comes from the first customer in dictionary order that has a
            // non-empty one, while the count is summed over all customers; with no customers the
            // result is null and 0.
            parkExt = null;
            parkCnt = 0;
            foreach (KeyValuePair<string, NortelCustConfig> kvp in dCustConfig)
            {
                NortelCustConfig cconfig = kvp.Value;
                if (string.IsNullOrEmpty(parkExt))
                {
                    parkExt = cconfig.StartParkExt;
                }
                parkCnt += cconfig.ParkExtCnt;
            }
        }//GetParkExt

        /// <summary>
        /// This count does not include incomplete mappings i.e. station and virtual set mapping has to be complete. 
        /// Consider set migrated when set successfully mapped. Do not care if Virtual set has DN / Unistim password for dialled entry and CC Agent is not agent.
        /// In SMGR 6.X migration was counted on SMGR.
        /// </summary>
        public void IncrMigratedSets(string sCategory)
        {
            // Each call counts one set of the given category; unrecognised categories are ignored.
            switch (sCategory)
            {
                case "NORTEL_ANALOG":
                    iTotalMigrAnalog++;
                    break;
                case "NORTEL_DIGITAL":
                    iTotalMigrDigital++;
                    break;
                case "NORTEL_IP":
                    iTotalMigrIP++;
                    break;
                case "NORTEL_IP_ACD_SUPV":
                    iTotalMigrSPV++;
                    break;
                case "NORTEL_IP_ACD_AGN":
                    iTotalMigrAGN++;
                    break;
                case "NORTEL_BRI":
                    iTotalMigrBRIs++;
                    break;
                case "NORTEL_UEXT":
                    iTotalMigrUEXT++;
                    break;
                case "NORTEL_VIRTUAL":
                    iTotalMigrVIRT++;
                    break;
            }
        }//IncrMigratedSets

        public void SetMigratedTables(string sCategory, int iCount)
        {
            // Unlike IncrMigratedSets this assigns rather than adds, so the last call for a
            // category determines its total.
            switch (sCategory)
            {
                case "COVERAGE_PATH":
                    iTotalMigrCovPath = iCount;
                    break;
                case "COVERAGE_REMOTE":
                    iTotalMigrCovRem = iCount;
                    break;
                case "PICKUP_GROUP":
                    iTotalMigrPickup = iCount;
                    break;
                case "EXTENDED_PICKUP":
                    iTotalMigrExtPkup = iCount;
                    break;
                case "ABBR_LIST_HOT":
                    iTotalMigrAbbrHot = iCount;
                    break;
                case "ABBR_LIST_SPEED":
                    iTotalMigrAbbrSpeed = iCount;
                    break;
            }
        }//SetMigratedTables

        public Dictionary<string, string> GetMigrationReport()
        {
            // The BRI and UEXT totals are included only when the global MigrateAll option is set;
            // all other totals are always present, even when zero.
            Dictionary<string, string> dMigRep = new Dictionary<string, string>();
            dMigRep.Add(SITE_NAME, GetSiteName());
            dMigRep.Add(ANALOG_TOTAL, iTotalMigrAnalog.ToString());
            dMigRep.Add(DIGITAL_TOTAL, iTotalMigrDigital.ToString());
            dMigRep.Add(IP_TOTAL, iTotalMigrIP.ToString());
            dMigRep.Add(ACD_SPV_TOTAL, iTotalMigrSPV.ToString());
            dMigRep.Add(ACD_AGN_TOTAL, iTotalMigrAGN.ToString());
            dMigRep.Add(VIRTUAL_TOTAL, iTotalMigrVIRT.ToString());
            if (NMTConfig.Instance.MigrateAll)
            {
                dMigRep.Add(BRI_TOTAL, iTotalMigrBRIs.ToString());
                dMigRep.Add(UEXT_TOTAL, iTotalMigrUEXT.ToString());
            }
            dMigRep.Add(COV_PATH_TOTAL, iTotalMigrCovPath.ToString());
            dMigRep.Add(COV_REM_TOTAL, iTotalMigrCovRem.ToString());
            dMigRep.Add(PICKUP_TOTAL, iTotalMigrPickup.ToString());
            dMigRep.Add(EXT_PKUP_TOTAL, iTotalMigrExtPkup.ToString());
            dMigRep.Add(ABBR_HOT_TOTAL, iTotalMigrAbbrHot.ToString());
            dMigRep.Add(ABBR_SPEED_TOTAL, iTotalMigrAbbrSpeed.ToString());

            return dMigRep;
        }
        #endregion


        public List<NortelSpeedCallList> GetAllSpeedLists()
        {
            // Concatenates the speed call lists of every extracted customer in dictionary order.
            List<NortelSpeedCallList> lsAllSpeedLists = new List<NortelSpeedCallList>();
            foreach (KeyValuePair<string, NortelCustConfig> kvp in dCustConfig)
            {
                lsAllSpeedLists.AddRange(kvp.Value.GetSpeedLists());
            }

            return lsAllSpeedLists;
        }

        private void SetPvnNames(string sPath)
        {
            // Only backslash separators are recognised, and later matching segments overwrite
            // earlier ones. For example a path with segments "A.prj", "B.csi" and "C.cfg" gives
            // project "A", device and site name "B", and config "C".
            sConfigPath = sPath;
            string[] aSubPath = sPath.Split('\\');
            foreach (string sElement in aSubPath)
            {
                if (sElement.EndsWith(".prj"))
                    sProject = sElement.Remove(sElement.Length - ".prj".Length);
                else if (sElement.EndsWith(".csi"))
                {
                    sDevice = sElement.Remove(sElement.Length - ".csi".Length);
                    sSiteName = sDevice;
                }
                else if (sElement.EndsWith(".cfg"))
                    sConfig = sElement.Remove(sElement.Length - ".cfg".Length);
            }
        }
    }
}
