using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using Galdevia.ProVision.JsonSiteData;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Importer;

namespace Galdevia.ProVision.PvnWebServiceParser
{
    /// <summary>
    /// Base class instance object.
    /// The CreatePvnTable method opens a table in the device's storage folder.
    /// </summary>
    internal abstract class TableParser
    {
        /// <summary>
        /// Buffer for the record being built. UpdatePvnRecord adds to it, and UpdatePvnTable passes
        /// it to SetRecord and then clears it. Every table shares it, so one record must be
        /// finished before the next is started.
        /// </summary>
        protected Dictionary<string, string> m_dTableRecord = new Dictionary<string, string>();
        protected JsontoPvnParser.AuraDevice m_device;
        protected TorsaRixData m_TorsarixAgency;
        /// <summary>
        /// This field is static, so the worker of the most recently constructed parser receives
        /// progress for all of them.
        /// </summary>
        private static BackgroundWorker m_BgWkr;

        protected const string CLOUD_DOMAIN = "tenant.cloud.example";
        protected const string PRESENCE_CLOUD_DOMAIN = "presence.tenant.cloud.example";

        /// <summary>
        /// To add a new device to parser, add a device folder name within this list
        /// and add a static SortedList for new device tables.
        /// </summary>
        private static List<string> lDevicePath = new List<string>() {
            "Switch.swi",                               // CM
            "Session Manager.smi",                      // SMGR
            "Galdevia Messaging.ami",                      // AVM
            "Mimeto",                                        // MIMETO
            "",                                           // Media Server - not provisioned with ProVision
            "Call Management System.sai",               // CMS
        };
        protected static List<string> lSipUserTables = new List<string>()
        {
            "sip user",
            "sip user communication profile",
            "sip user communication profile address",
            "sip user buttons",
            "sip user associated contacts",
            "sip user address",
            "sip user station"
        };

        protected static List<string> lSipRoutingTables = new List<string>()
        {
            "sip dial pattern"
        };

        /// <summary>
        /// Each name maps to "&lt;storage path&gt;&lt;name&gt;.tbl" in DeletePvnTables. A CM table
        /// missing from this list survives a run without a config folder.
        /// </summary>
        private static List<string> lCmTables = new List<string>()
        {
            "agent-loginID",
            "vdn",
            "station-detail",
            "hunt-group",
            "coverage answer-group",
            "coverage path",
            "ars digit-conversion",
            "public-unknown-numbering"
        };

        private static List<string> lOfcLnxTables = new List<string>()
        {
            "avm user",
            "avm user address",
            "avm department",
            "avm user message options"
        };

        protected static List<string> lCustPortalTables = new List<string>()
        {
            "orgastruktur",
            "standort",
            "stammdaten",
            "berechtigungen",
            "vdn"
        };

        private static List<string> lCmsTables = new List<string>()
        {
            "cms users",
            "cms feature access",
            "cms vdn access",
            "cms split-skill access",
            "cms vdns",
            "cms splits-skills"
        };

        protected static Dictionary<string, string> m_dTimeZone = new Dictionary<string, string>()
        {
            {"Eastern",  "(-4:0)Eastern Time (US & Canada)"},
            {"Central",  "(-5:0)Central Time (US & Canada)"},
            {"Mountain", "(-6:0)Mountain Time (US & Canada)"},
            {"Pacific",  "(-7:0)Pacific Time (US & Canada)"},
            {"Hawaii",   "(-10:0)Hawaii"}
        };

        //For convenience. In a tabular view, the actual "pos#" will be equal to this data position -1.
        //Data1 has pos2.
        protected static Dictionary<string, string> m_dButtonDataPos = new Dictionary<string, string>()
        {
            {"aut-msg-wt",  "data1"},
            {"sip-sobsrv",  "data4"},
            {"autodial", "data5"}
        };

        /// <summary>
        /// These fields are static, so all parsers share the storage path and office voicemail, and
        /// the latest constructor sets them. A device with an empty folder name leaves the previous
        /// path in place.
        /// </summary>
        protected static string m_sStoragePath;
        protected static string m_sOfficeVoiceMail;
        protected static int m_iTableCount;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="agency">site data</param>
        /// <param name="device">device to build tables for</param>
        /// <param name="RulesXmlLoc">directory of the import rules</param>
        /// <param name="ResultsLoc">directory for the project folder</param>
        /// <param name="bgWkr">background worker for progress</param>
        /// <param name="configPath">config folder, if used instead of the project folder</param>
        public TableParser(TorsaRixData agency, JsontoPvnParser.AuraDevice device, string RulesXmlLoc, string ResultsLoc,
                            BackgroundWorker bgWkr, string configPath = "")
        {
            m_TorsarixAgency = agency;
            m_device = device;
            m_BgWkr = bgWkr;
            // RulesXmlLoc must not be null. An empty string keeps the directory already set on the
            // ImportRulesAdapter singleton; a non-empty one changes it for every later user.
            if (RulesXmlLoc.Length > 0)
                ImportRulesAdapter.Instance.DataDir = RulesXmlLoc;

            string sProjPath;

            //if specified, store processed data as a project folder at resultsLoc
            if (!string.IsNullOrEmpty(ResultsLoc))
                sProjPath = ResultsLoc;
            else
                sProjPath = BaseConfig.PVProjectsPath;

            // Spaces become underscores, e.g. "North Agency" gives "North_Agency.prj". lDevicePath
            // is indexed by the device enum value, so its order must match the enum. ResultsLoc
            // "C:\Out" with CM gives "C:\Out\North_Agency.prj\Switch.swi\Config.cfg\". The
            // trailing backslash is needed because DeletePvnTables appends name + ".tbl" directly.
            string sProjName = agency.agencyName.Replace(' ', '_');

            // Build the storage path for the device tables
            if (!string.IsNullOrEmpty(lDevicePath[(int)m_device]))
            {
                // Specify different folder if using a cfg file.
                if (!string.IsNullOrEmpty(configPath))
                    m_sStoragePath =string.Format("{0}\\{1}\\{2}\\", configPath, lDevicePath[(int)m_device], "Config.cfg");
                else
                    m_sStoragePath = string.Format("{0}\\{1}{2}\\{3}\\{4}\\", sProjPath, sProjName, ".prj", lDevicePath[(int)m_device],"Config.cfg");
            }

            // If a config path was not specified, delete old tables from the project folder.
            if (string.IsNullOrEmpty(configPath))
                DeletePvnTables(m_sStoragePath);

            // This must follow the assignment of m_TorsarixAgency, which GetOfficeVM reads for its
            // null check.
            m_sOfficeVoiceMail = GetOfficeVM(agency);
        }
        
        /// <summary>
        /// Update background worker status
        /// </summary>
        /// <param name="iDevice">device</param>
        public static void UpdateBackgroundWorker (int iDevice)
        {
            // Update status bar
            if (m_BgWkr != null)
            {
                // Integer percent of the device's position in lDevicePath. For example, CM (0)
                // gives 1*100/6 = 16 and CMS (5) gives 100.
                int percent = (iDevice + 1) * 100 / lDevicePath.Count;
                m_BgWkr.ReportProgress(percent);
            }
        }
        
        /// <summary>
        /// Writes the raw site data to "&lt;name&gt;.prj\&lt;name&gt;_&lt;unix seconds&gt;.txt",
        /// but only if that project folder already exists; no folder is created. Two calls for the
        /// same site within one second target the same file, and File.Create truncates it.
        /// </summary>
        public static void StoreAgencyData(string ResultsLoc, string siteData, string siteName )
        {
            string sProjPath;

            //if specified, store processed data as a project folder at resultsLoc
            if (!string.IsNullOrEmpty(ResultsLoc))
                sProjPath = ResultsLoc;
            else
                sProjPath = BaseConfig.PVProjectsPath;

            string sProjName = siteName.Replace(' ', '_');

            //  Output JSON data to file
            System.TimeSpan diff = DateTime.UtcNow - new DateTime(1970, 1, 1);
            int Timestamp = (int)diff.TotalSeconds;

            // Write the data into the project folder, if it exists
            string folder = string.Format("{0}\\{1}{2}", sProjPath, sProjName, ".prj");
            if (Directory.Exists(folder))
            {
                using (FileStream fs = File.Create(
                        string.Format("{0}\\{1}_{2}.txt", folder, sProjName, Timestamp.ToString())))
                {
                    // GetBytes never includes the preamble, so no byte order mark is written even
                    // though the encoding is built with one enabled.
                    byte[] info = new System.Text.UTF8Encoding(true).GetBytes(siteData);
                    fs.Write(info, 0, info.Length);
                }
            }
        }

        /// <summary>
        /// Create Pvn Project folder with Storage Path
        /// </summary>
        /// <param name="sPath">storage path</param>
        private bool CreatePvnProjectPath(string sPath)
        {
            // Returns true only when it created the folder. DeletePvnTables relies on this to skip
            // deleting in a fresh folder.
            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create Pvn System table
        /// </summary>
        /// <param name="sTable">table name</param>
        protected PvnTable CreatePvnTable(string sTable)
        {
            PvnTable tTable = new PvnTable(sTable, m_sStoragePath);
            tTable.Open();
            return tTable;
        }

        /// <summary>
        /// Copy Pvn System table
        /// </summary>
        /// <param name="sTable">table name</param>
        protected void CopyPvnTable(string sTable, string sSourceDir)
        {
            // Unlike CreatePvnTable, this method neither opens nor closes the table.
            PvnTable tTable = new PvnTable(sTable, m_sStoragePath);
            tTable.CopyTableIntoConfig(sSourceDir);
        }

        /// <summary>
        /// Close Table
        /// </summary>
        /// <param name="table">Pvn Table</param>
        protected void ClosePvnTable(ref PvnTable table)
        {
            table.Close();
        }

        /// <summary>
        /// Update Record buffer
        /// </summary>
        /// <param name="sField">Field label</param>
        /// <param name="sValue">Field value</param>
        /// <param name="sDefault">Default if value is null</param>
        protected void UpdatePvnRecord(string sField, string sValue, string sDefault = "")
        {
            // A null or empty value uses sDefault, and with no default the field is left out. A
            // whitespace-only value is not empty, so it is trimmed and stored as "". Defaults are
            // stored untrimmed.
            if (!String.IsNullOrEmpty(sValue))
                m_dTableRecord.Add(sField, sValue.Trim());
            else
                if (sDefault.Length > 0)
                    m_dTableRecord.Add(sField, sDefault);
        }

        /// <summary>
        /// Update Pvn Table
        /// </summary>
        /// <param name="table">Pvn Table</param>
        /// <param name="sRulesXML">rules name</param>
        protected void UpdatePvnTable(ref PvnTable table, string sRulesXML)
        {
            //PvnTable.SetRecord will do the row format and validate field length, etc.
            table.SetRecord(m_dTableRecord, sRulesXML);
            // If SetRecord throws, this clear is skipped and the record's fields stay in the
            // buffer.
            m_dTableRecord.Clear();
        }

        /// <summary>
        /// Delete Pvn Tables
        /// </summary>
        /// <param name="sPath">storage path</param>
        protected void DeletePvnTables(string sPath)
        {
            // Create the Storage folder, if its' not there - return if true
            if (lDevicePath[(int)m_device] != "Mimeto")
            {
                // Mimeto never creates a folder here, and the switch below returns without
                // deleting anything for it.
                if (CreatePvnProjectPath(sPath))
                    return;
            }

            // Delete the tables in those folders.
            List<List<string>> lTables = new List<List<string>>();

            // A device with no case here deletes nothing.
            switch (m_device)
            {
                case JsontoPvnParser.AuraDevice.SMGR: // 1
                    lTables.Add(lSipUserTables);
                    lTables.Add(lSipRoutingTables);
                    break;
                case JsontoPvnParser.AuraDevice.CM: // 0
                    lTables.Add(lCmTables);
                    break;
                case JsontoPvnParser.AuraDevice.AVM: // 2
                    lTables.Add(lOfcLnxTables);
                    break;
                case JsontoPvnParser.AuraDevice.MIMETO:
                    return;
                case JsontoPvnParser.AuraDevice.CMS:
                    lTables.Add(lCmsTables);
                    break;
            }

            foreach (List<string> list in lTables)
            {
                foreach (string tableName in list)
                {
                    string fileName = sPath + tableName + ".tbl";
                    if (File.Exists(fileName))
                    {
                        // Any delete failure is replaced by a message naming the table; the
                        // original exception is not kept.
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch
                        {
                            throw new Exception(string.Format("Cannot open '{0}' table. Check that table is not open by ProVision or another application.", tableName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get Office Voice Mail Address
        /// </summary>
        /// <param name="agency">all data</param>
        /// <returns>office voice mail box</returns>
        protected string GetOfficeVM(TorsaRixData agency)
        {
            // The constructor sets m_TorsarixAgency to this same agency before calling. The match
            // is case-insensitive through ToUpper, and the first match wins.
            if (m_TorsarixAgency.voicemail == null)
                return "";

            foreach (VoiceMail vm in agency.voicemail)
            {
                if (vm.name.ToUpper().Contains("OFFICE"))
                    return vm.officeVoicemailBox;
            }

            return "";
        }
        
        /// <summary>
        /// Provide y or n based on boolean input
        /// </summary>
        /// <param name="bValue">input</param>
        /// <returns>y or n</returns>
        protected string GetBooleanValueAsYesNo(bool bValue)
        {
            if (bValue)
                return "y";
            return "n";
        }

        protected string CreatePassword(string extension)
        {
            // Returns the 2nd, 1st, 10th and 9th characters, e.g. "1234567890" gives "2109". Any
            // other length gives "". extension must not be null.
            char[] val = extension.ToCharArray();
            if (val.Length == 10)
            { 
                return string.Format("{0}{1}{2}{3}", val[1], val[0], val[9], val[8]);
            }
            return  "";
        }

        /// <summary>
        /// Device interface
        /// </summary>
        public abstract void CreateTables();
    }


}
