/*
 * Turns a Nortel switch configuration into the rows of this typed DataSet and fills a summary
 * report. Load drives the whole run. It parses the configuration folder, optionally converts a
 * database file through a native DLL, and extracts one customer. It then filters out unusable sets
 * and builds ACD, virtual-station, coverage-path, hotline, station and summary data, in that
 * order. Cancellation is checked between and inside the steps through the lock-guarded Canceled
 * flag, and progress and log text go out through static events. Load also stores the per-customer
 * configuration and several static system values that the private summary helpers read afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

#pragma warning disable S1104
#pragma warning disable S1128
#pragma warning disable S1155
#pragma warning disable S125
#pragma warning disable S1481

namespace Galdevia.ProVision.NMT.Data
{
    [ToolboxItem(true)]
    [DesignerCategory("code")]
    [XmlSchemaProvider("GetTypedDataSetSchema")]
    [Serializable]
    [XmlRoot("NMTDataSet")]
    [HelpKeyword("vs.data.DataSet")]
    public partial class NMTDataSet : DataSet
    {
        /// <summary>
        /// Fixed integer codes used as they stand. Several names share one value, so two constants
        /// cannot be told apart by value: ABBR_ENH_SIZE_FID, ABBR_PRSNL_SIZE_FID and
        /// ABBR_GROUP_SIZE_FID are all 589568, and PKUP_GRP_MEM_FID, ANS_GRP_MEM_FID and
        /// ICOM_EXT_FID are all 196353.
        /// </summary>
        private const int GENERATED_FID = 1;
        private const int MODEL_FID = 3;
        private const int SET_FID = 1179975424;
        private const int EXTENSION_FID = -2147090688;
        private const int EMERGENCY_LOC_EXT = 1845559040;
        private const int NAME_FID = -2147221760;
        private const int PORT_FID = -2147156224;
        private const int MWI_SERV_USER_TYPE_FID = 1644232448;
        private const int MSG_LAMP_EXT = 1245904640;
        private const int AUTO_ANSWER_FID = 3211008;
        private const int UNCOND_INT_FWD_EXT = 1963065088;
        private const int UNCOND_INT_FWD_ACT = 1963458304;
        private const int UNCOND_EXT_FWD_EXT = 1963130624;
        private const int UNCOND_EXT_FWD_ACT = 1963523840;
        private const int NOANS_INT_FWD_EXT = 1963327232;
        private const int NOANS_INT_FWD_ACT = 1963720448;
        private const int NOANS_EXT_FWD_EXT = 1963392768;
        private const int NOANS_EXT_FWD_ACT = 1963785984;
        private const int HOTLINE_LIST_NUM = -2145976576;
        private const int HOTLINE_DIAL_CODE = -2145911040;
        private const int LINE_APPEARANCE_FID = -2145451775;
        private const int LINE_APPEARANCE_BTN_FID = -2145451519;
        private const int LINE_APPEARANCE_EXT_FID = -2145451263;
        private const int FEATURES1_FID = -1609302272;
        private const int FEATURES2_FID = -1603404032;
        private const int COV_PATH_1_FID = -2146959616;
        private const int COV_PATH_2_FID = -836043008;
        private const int SECURITY_CODE_FID = 1507072;
        private const int COR_FID = -2147352832;
        private const int COS_FID = -2147287296;
        private const int TN_LOOP = -1609629952;
        private const int TN_SHELF = -1609564416;
        private const int TN_CARD = -1609498880;
        private const int TN_UNIT = -1609433344;
        private const int SYSTEM_ID_FID = 537591552;
        private const int IP_SOFTPHONE = 1711406848;
        private const int IP_VIDEO = 1912930048;
        private const int PER_STN_CPN = 1476460288;
        private const int SIP_TRUNK_FID = -133234944;
        /// <summary>
        /// COV_ANS_GRP_MEM_MAX_CM63 equals 100, and Load also passes it to ReportProgress as the
        /// final value when it finishes or is canceled.
        /// </summary>
        private const int COV_ANS_GRP_MAX_CM62 = 1000;
        private const int COV_ANS_GRP_MAX_CM63 = 1500;
        private const int COV_ANS_GRP_MEM_MAX_CM62 = 8;
        private const int COV_ANS_GRP_MEM_MAX_CM63 = 100;
        private const int MODEL_NAME_FID = 0x00008001;
        private const int START_PARK_EXT_FID = 458496;
        private const int PARK_EXT_COUNT_FID = -2145452288;
        private const int ABBR_ENH_START_DGT = 2;
        private const int ABBR_ENH_LIST_NUM = 3;
        private const int ABBR_ENH_SIZE_FID = 589568;
        private const int ABBR_ENH_PRVL_FID = 655104;
        private const int ABBR_ENH_FIRST_DIAL_FID = 720641;
        private const int ABBR_PRSNL_EXT_FID = 524032;
        private const int ABBR_PRSNL_LISTNUM_FID = 917248;
        private const int ABBR_PRSNL_SIZE_FID = 589568;
        private const int ABBR_GROUP_LISTNUM_FID = 524032;
        private const int ABBR_GROUP_NAME_FID = 1828847360;
        private const int ABBR_GROUP_SIZE_FID = 589568;
        private const int ABBR_GROUP_PRGR_EXT_FID = 524418816;
        private const int ABBR_LIST_FID = 2621185;
        private const int ABBR_LIST_IDX_FID = -2146500863;
        private const int AUTOCBACK_ACT_FID = 392966;
        private const int AUTOCBACK_DEACT_FID = 392967;
        private const int AUTOCBACK_QUEUE_FID = 2013855488;
        private const int PROHIBIT_BRIGING_FID = 1245511424;
        private const int PKUP_GRP_NUM_FID = 917248;
        private const int PKUP_GRP_MEM_FID = 196353;
        private const int EXT_PKUP_NUM_FID = -435683584;
        private const int EXT_PKUP_MEM_FID = -435618047;
        private const int ANS_GRP_NUM_FID = 1572608;
        private const int ANS_GRP_NAME_FID = 327424;
        private const int ANS_GRP_MEM_FID = 196353;
        private const int COV_PATH1_FID = -2146959616;
        private const int ICOM_GRP_NUM_FID = 2883328;
        private const int ICOM_LEN_FID = -2144141568;
        private const int ICOM_EXT_FID = 196353;
        private const int ICOM_DC_FID = 2948865;
        private const int COV_NUM_FID = 1638144;
        private const int COV_NEXT_PATH_FID = -2140537088;
        private const int COV_NUMBER_OF_RINGS_FID = -2145124608;
        private const int COV_POINT1_FID = 2227968;
        private const int COV_POINT2_FID = 2293504;
        private const int COV_POINT3_FID = 2359040;
        private const int COV_POINT4_FID = 1310916352;
        private const int COV_POINT5_FID = 1310981888;
        private const int COV_POINT6_FID = 1311047424;
        private const int COV_BUSY_INSIDE_CALL_FID = 1834752;
        private const int COV_BUSY_OUTSIDE_CALL_FID = 2096896;
        private const int COV_NOT_ANSWER_INSIDE_CALL_FID = 1769216;
        private const int COV_NOT_ANSWER_OUTSIDE_CALL_FID = 2031360;
        private const int COV_SAC_INSIDE_CALL_FID = 3145472;
        private const int COV_SAC_OUTSIDE_CALL_FID = 3211008;
        private const int REM_COV_REM_FID1 = 1048706817;
        private const int REM_COV_REM_FID2 = 1310850817;
        private const int REM_COV_REM_FID3 = 1310916353;
        private const int REM_COV_REM_FID4 = 1310981889;
        private const int REM_COV_REM_FID5 = 1311047425;
        private const string MARK_TO_SEND = "n";

        private const string MODEL_COLUMN = "Model";
        /// <summary>
        /// Besides naming a column, this text is matched against exception messages in Load's catch
        /// block to recognise duplicate-extension failures.
        /// </summary>
        private const string EXT_COLUMN = "Extension";
        private const string NAME_COLUMN = "Name";
        private const string TYPE_COLUMN = "OldSet";
        private const string CATEGORY_COLUMN = "Category";
        private const string FEATURE_COLUMN = "Feature";
        private const string DATA1_COLUMN = "Data1";
        private const string DATA2_COLUMN = "Data2";
        private const string DATA3_COLUMN = "Data3";
        private const string KEYNUM_COLUMN = "KeyNum";
        private const string LABEL_COLUMN = "Label";
        /// <summary>
        /// Load replaces this with a fresh instance on every call, and at the end of a successful
        /// run Load calls RemoveNortelSets on it.
        /// </summary>
        private NortelSwitchConfig nortelSwitchConfig;


        /// <summary>
        /// Both flags are read and written only under lock(this), so another thread can cancel a
        /// running Load.
        /// </summary>
        private bool m_bCanceled = false;
        private bool m_bExceptionHandled = false;


        /// <summary>
        /// Both events are static, so every NMTDataSet instance raises them to the same
        /// subscribers.
        /// </summary>
        public static event LogEventDelegate LogEvent;

        public static event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Load polls this before its main steps and inside each per-set loop, and returns early
        /// after reporting 100 when it is true.
        /// </summary>
        public bool Canceled
        {
            get
            {
                lock (this)
                {
                    return m_bCanceled;
                }
            }
            set
            {
                lock (this)
                {
                    m_bCanceled = value;
                    // Clearing the cancel flag also clears ExceptionHandled, so a new run starts
                    // without the previous run's handled-error state.
                    if (!m_bCanceled)
                    {
                        m_bExceptionHandled = false;
                    }
                }
            }
        }

        /// <summary>
        /// When this is true at the time Load catches an exception, Load sets Canceled and swallows
        /// the exception; when false, Load logs it and rethrows.
        /// </summary>
        public bool ExceptionHandled
        {
            get
            {
                lock (this)
                {
                    return m_bExceptionHandled;
                }
            }
            set
            {
                lock (this)
                {
                    this.m_bExceptionHandled = value;
                }
            }
        }

        private string CMVersion;
        private string CMCovPath;

        /// <summary>
        /// isCM6dot3Plus splits this string, so it has to be assigned before that method is called.
        /// </summary>
        public string CM_Version {
            get {
                return CMVersion;
            }
            set {
                CMVersion = value;
            }
        }

        /// <summary>
        /// Load sets this to "1" when it is null or empty at the start of a run.
        /// </summary>
        public string CM_CovPath
        {
            get
            {
                return CMCovPath;
            }
            set
            {
                CMCovPath = value;
            }
        }


        /// <summary>
        /// Assigned from the switch configuration during Load; GetVirtualOffice and the summary
        /// helpers iterate it, so they can only run after Load has set it.
        /// </summary>
        private Dictionary<string, NortelCustConfig> m_dCustConfig;

        private List<NortelDnb> m_lDnbs;

        /// <summary>
        /// These static fields are shared by all instances; each Load overwrites the system id and
        /// type, so the last run's values are the ones visible.
        /// </summary>
        public static string m_sRingNumber;

        public static string m_sSystemId;

        /// <summary>
        /// This can only be set from outside, and Load clears it to an empty string after
        /// extraction.
        /// </summary>
        private static string m_sReplacedSystemId;

        private static string m_sSystemType;

        public string SystemId => m_sSystemId;

        public string ReplacedSystemId
        {
            set { m_sReplacedSystemId = value; }
        }

        public string SystemType => m_sSystemType;

        public static bool m_bMARP;

        /// <summary>
        /// Reset to a new list at the start of every Load so short-hunt data from an earlier run is
        /// not reused.
        /// </summary>
        private List<SHclass> m_lSHobj = new List<SHclass>();

        public static eFNAtype m_eFNAD;

        public static eFNAtype m_eFNAL;

        public static string m_sATTDN;

        /// <summary>
        /// Reset on each Load; its final Count is reported as the migrating pickup groups and
        /// drives the extended-group estimate.
        /// </summary>
        private List<string> m_lPickupGrp = new List<string>();

        /// <summary>
        /// Updated by GetVirtualOffice and written to the summary as the number of DVLA sets.
        /// </summary>
        private int m_VirtualOfficeCount = 0;

        private LogDataTable tableLog;
        private SetDataTable tableSet;
        private ModelDataTable tableModel;
        private SummaryDataTable tableSummary;
        private ButtonsDataTable tableButtons;
        private SubscribersDataTable tableSubscribers;
        private AbbrDialUserDataTable tableAbbrDialUser;
        private AbbrDialListDataTable tableAbbrDialList;
        private AbbrDialStringDataTable tableAbbrDialString;
        private PickupGroupDataTable tablePickupGroup;
        private CovAnsGroupDataTable tableCovAnsGroup;
        private CovAnsGrpMemberDataTable tableCovAnsGrpMember;
        private IntercomDataTable tableIntercom;
        private DIGDataTable tableDIG;
        private MultiSortDataTable tableMultiSort;
        private CoveragePathDataTable tableCoveragePath;
        private CoverageRemoteDataTable tableCoverageRemote;
        private ACDDataTable tableACD;

        /// <summary>
        /// Native entry point with the cdecl calling convention; Load passes the configured
        /// database path, the output XML path and the switch release id.
        /// </summary>
        [DllImport("DBParser.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void processDatabaseRec(string databaseRecFileName, string DBDataXMLFileName, int m_sReleaseId);
        

        /// <summary>
        /// Raises LogEvent only when something is subscribed; without a subscriber the message is
        /// dropped.
        /// </summary>
        public void DoLog(string sLvl, string sDesc)
        {
            if (LogEvent != null)
            {
                LogEvent(sLvl, sDesc);
            }
        }

        /// <summary>
        /// Finds the first space-separated token that holds a dot, removes the dots and compares
        /// the digits as a number with 62. Returns true as soon as a token exceeds 62 and false
        /// otherwise.
        /// </summary>
        public bool isCM6dot3Plus()
        {
            var cmVersion = CM_Version.Split(' ');

            for (var i = 0; i < cmVersion.Length; i++)
            {
                if (cmVersion[i].Contains("."))
                {
                    try
                    {
                        // Example: "CM 6.3" gives the token "6.3", which becomes "63"; 63 > 62, so
                        // the result is true. "6.2" gives 62, which is not greater, so the search
                        // continues and ends with false.
                        var currentVersion = cmVersion[i].Replace(".", "");
                        var min_version = 62;
                        var threshold = Convert.ToInt32(currentVersion);
                        if (threshold > min_version)
                        {
                            return true;
                        }
                    }
                    catch (FormatException ex)
                    {
                        // Only a FormatException is logged here, and the loop moves on to the next
                        // token. Other conversion errors, such as OverflowException for a very
                        // long digit string, propagate to the caller.
                        DoLog("Error", $"Failed to discover CM version, with error: {ex.Message} Please verify data entered in coverage answer-group table.");
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Static, so it raises the event with a null sender; progressValue is passed through
        /// unchanged.
        /// </summary>
        public static void ReportProgress(int progressValue, string progressInfo, params object[] args)
        {
            if (ProgressChanged != null)
            {
                // The text is formatted only when there is a subscriber, so a bad format string
                // goes unnoticed when nothing listens.
                var sText = string.Format(progressInfo, args);
                ProgressChanged(null, new ProgressChangedEventArgs(progressValue, sText));
            }
        }

        private void AddSubscriberRow(string sExt, string sTN, string sType)
        {
            this.Subscribers.AddSubscribersRow(sExt, sTN, sType);
        }

        /// <summary>
        /// Logs the trimmed item name; sReportName appears only in the log text, and the row itself
        /// holds just the name and value.
        /// </summary>
        private void AddSummaryRow(string sItemName, string sItemValue, string sReportName)
        {
            DoLog("Info", "Adding " + sItemName.Trim() + " to " + sReportName + " Report");
            this.Summary.AddSummaryRow(sItemName, sItemValue);
        }

        /// <summary>
        /// Runs the full migration for one customer id. Any exception is either swallowed as a
        /// cancel or logged and rethrown, depending on ExceptionHandled. Station loops compute
        /// progress as count*100/(total+1). The +1 prevents division by zero and keeps the value
        /// below 100; the final 100 is reported only at the end.
        /// </summary>
        public void Load(string sCs1kConfig, string sCustId)
        {
            // Kept outside the try block so the catch handler can report the extension and TN of
            // the set being written when a duplicate-key error occurs.
            string sDN = "";
            string sTerminalNumber = "";

            m_lSHobj = new List<SHclass>();
            m_lPickupGrp = new List<string>();

            int iCountSets = 0;
            int iCountVirtualSets = 0;
            int iCountHotline = 0;

            if (string.IsNullOrEmpty(CMCovPath))
            {
                CMCovPath = "1";
            }

            try
            {
                // Used only to pass each set's two name fields through GetUnicode before they go
                // into the Set row.
                var objPVNItemTable = new PVN.TableClass();

                ReportProgress(0, "Loading Nortel configuration");
                DoLog("Info", "Loading Nortel configuration " + sCs1kConfig);
                nortelSwitchConfig =
                new NortelSwitchConfig(sCs1kConfig, this);

                // The first cancel check, made after parsing: a run canceled during parsing stops
                // before any table is filled.
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(COV_ANS_GRP_MEM_MAX_CM63, "Operation Canceled");
                    return;
                }
                ReportProgress(99, "Loading complete");

                ReportProgress(0, "Extracting Nortel configuration");
                DoLog("Info", "Extracting Nortel configuration ");

                // The database conversion is optional and runs only when a database file path is
                // configured.
                if (!string.IsNullOrEmpty(NMTConfig.Instance.NMTDatabaseFilePath))
                {
                    DoLog("Info", "Converting FKL database " +
                        NMTConfig.Instance.NMTDatabaseFilePath);

                    // The output file sits in the configuration folder passed to Load.
                    string sPathFile = Path.Combine(sCs1kConfig, "DBData.xml");
                    try
                    {
                        processDatabaseRec(NMTConfig.Instance.NMTDatabaseFilePath, sPathFile,
                            nortelSwitchConfig.GetReleaseId());
                    }
                    catch (Exception xEx)
                    {
                        DoLog("Error", "Converting FKL database failed: " + xEx.Message);
                        // After a failed conversion, any file at that path is deleted so a later
                        // step does not pick it up. A failure to delete is ignored.
                        if (File.Exists(sPathFile))
                        {
                            try { File.Delete(sPathFile); }
                            catch { }
                        }
                    }
                }
                ReportProgress(55, "Extracting Nortel configuration");

                // MARP is read before Extract, while the system id and type are read after it.
                m_bMARP = nortelSwitchConfig.GetMARP();

                nortelSwitchConfig.Extract(sCustId);
                m_sSystemId = nortelSwitchConfig.GetSystemId();
                m_sReplacedSystemId = "";
                m_sSystemType = nortelSwitchConfig.GetSystemType();

                ReportProgress(99, "Extraction complete");

                // Example: 4 sets give iAllSets 5, so progress runs 0, 20, 40, 60, 80 across the
                // loop.
                int iAllSets = nortelSwitchConfig.GetAllSets().Count + 1;

               

                m_dCustConfig = nortelSwitchConfig.GetCustConfig();

                ReportProgress(0, "Finding Station Extensions");
                DoLog("Info", "Finding Station Extensions");
                var bDNAdded = false;
                var iNumDN = 0;
                // The first pass decides which sets survive. DVLA virtual-office sets and sets
                // left without an extension are removed from the switch configuration before any
                // table rows are built.
                foreach (NortelSet nortelSet in nortelSwitchConfig.GetAllSets())
                {
                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(COV_ANS_GRP_MEM_MAX_CM63, "Operation Canceled");
                        return;
                    }

                    // A virtual-office set is removed and skipped, so it is not counted in
                    // iCountSets.
                    if (GetVirtualOffice(nortelSet))
                    {
                        DoLog("Info", "TN '" + nortelSet.sTN + "' is a VO (DVLA) set - will not be migrated.");
                        nortelSwitchConfig.RemoveNortelSet(nortelSet);
                        continue;
                    }

                    // A true result means the extension was taken from the additional extension
                    // pool; the log and the summary count these sets separately.
                    bDNAdded = GetStationExtension(nortelSet);

                    // A set still lacking a DN after lookup is removed, but it is still counted in
                    // iCountSets below.
                    if (string.IsNullOrEmpty(nortelSet.sDN))
                    {
                        DoLog("Warning", "Cannot find extension for TN '"
                            + nortelSet.sTN + "' - will not be migrated.");
                        nortelSwitchConfig.RemoveNortelSet(nortelSet);
                    }

                    int value = iCountSets * 100 / iAllSets;
                    iCountSets++;

                    if (bDNAdded)
                    {
                        iNumDN++;
                    }

                    ReportProgress(value, "Finding Station Extensions");
                }
                DoLog("Info", "Added Extensions for " +
                    iCountSets.ToString() + " Stations, including " +
                    iNumDN.ToString() + " created using extension from the 'Additional Extension Pool'.");

                // Find ACD hunt group agents and queues and create the appropriate fields
                // in the relevant extension records.
                ReportProgress(0, "Processing ACD Stations");
                DoLog("Info", "Processing ACD Stations");
                // The ACD, virtual-station, short-hunt and coverage-path steps run after
                // extensions are assigned and before station rows are written.
                ProcessACDposIds();


                // Create virtual stations from VDN
                ReportProgress(0, "Creating Virtual Stations");
                DoLog("Info", "Creating Virtual Stations");
                CreateVirtualStations();
                ReportProgress(0, "Creating Short Hunt Virtual Stations");
                DoLog("Info", "Creating Short Hunt Virtual Stations");
                CreateSHvirtualStations();


                ReportProgress(0, "Creating Coverage Paths");
                DoLog("Info", "Creating Coverage Paths");
                CreateCoveragePaths();


                ReportProgress(0, "Creating Hotline lists");
                DoLog("Info", "Creating Hotline lists");

                // Tries the ten list ids 10000 to 10009 as hotline lists and counts each one that
                // StoreAbbrDialData reports as stored. sListId is passed by ref, so any change the
                // call makes carries into the next iteration.
                string sListId = "HOT";
                for (var i = 10000; i < 10010; i++)
                {
                    if (this.StoreAbbrDialData(i.ToString(), "", ref sListId))
                    {
                        iCountHotline++;
                    }
                }

                int iNumSets = 0;
                // Recounted because the first pass removed sets.
                iAllSets = nortelSwitchConfig.GetAllSets().Count + 1;

                ReportProgress(0, "Loading Station Data");
                DoLog("Info", "Loading Station Data");
                foreach (NortelSet nortelSet in nortelSwitchConfig.GetAllSets())
                {
                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(COV_ANS_GRP_MEM_MAX_CM63, "Operation Canceled");
                        return;
                    }
                    string sFMIIndicator = "";
                    // The FMI indicator is chosen from whether sRnpg is positive and from bDPUA.
                    // Example: sRnpg "0" with bDPUA false gives "1", and sRnpg "5" with bDPUA true
                    // gives "4". short.Parse throws on a non-numeric sRnpg, which ends the run
                    // through the catch block.
                    if ((short.Parse(nortelSet.sRnpg) <= 0) && (!nortelSet.bDPUA))
                        sFMIIndicator = "1"; //kNone

                    if ((short.Parse(nortelSet.sRnpg) > 0) && (!nortelSet.bDPUA))
                        sFMIIndicator = "2"; //forwarding all calls to the hunt group

                    if ((short.Parse(nortelSet.sRnpg) <= 0) && (nortelSet.bDPUA))
                        sFMIIndicator = "3"; //kUnconditional

                    if ((short.Parse(nortelSet.sRnpg) > 0) && (nortelSet.bDPUA))
                        sFMIIndicator = "4"; //kUnconditional to the hunt

                    // A set with bPOA gets station type "2"; every other set gets "1".
                    string stationType = "";
                    if (nortelSet.bPOA)
                    {
                        stationType = "2";
                    }
                    else
                    {
                        stationType = "1";
                    }

                    // Tracked per set for the duplicate-extension message in the catch block.
                    sDN = nortelSet.sDN;
                    sTerminalNumber = nortelSet.sTN;

                    // Runs for every set before ConvertToCM and before the set's rows are added.
                    StoreSystemSpeedDial(nortelSet);

                    ConvertToCM(nortelSet);

                    string sAcdType = "";
                    // An ACD row is written only for agents whose type is not NORTEL_NONE, and
                    // that type is also stored on the Set row.
                    if (nortelSet.ACDSet.eType != BaseNortel.eAgentType.NORTEL_NONE)
                    {
                        this.ACD.AddACDRow(nortelSet.sDN, nortelSet.ACDSet.sType, nortelSet.ACDSet.sSPID, nortelSet.ACDSet.sPRI,
                            nortelSet.ACDSet.sAST, nortelSet.ACDSet.sACDN, nortelSet.ACDSet.sACID);
                        sAcdType = nortelSet.ACDSet.sType;
                    }
                    // Analog sets get two abbreviated-dial user rows holding their TIMP and BIMP
                    // values, except during a GF migration.
                    if (!NMTConfig.Instance.IsGfMigration)
                    {
                        if (nortelSet.LLANASet.eCat == BaseNortel.eSetCategory.NORTEL_ANALOG)
                        {
                            this.AbbrDialUser.AddAbbrDialUserRow(nortelSet.sDN, "", "0", "TIMP", nortelSet.LLANASet.sTIMP);
                            this.AbbrDialUser.AddAbbrDialUserRow(nortelSet.sDN, "", "0", "BIMP", nortelSet.LLANASet.sBIMP);
                        }
                    }

                    // The DN and the TN are each passed twice. The language code is mapped through
                    // MLNGtoUserPrefLanguage. A duplicate extension here raises the "unique" error
                    // that the catch block reports.
                    this.Set.AddSetRow(nortelSet.sDN, nortelSet.sType, "",
                        objPVNItemTable.GetUnicode(nortelSet.sName1), objPVNItemTable.GetUnicode(nortelSet.sName2),
                        nortelSet.sNCOS, nortelSet.sTN, nortelSet.sCLS,
                        nortelSet.eCategory.ToString(),
                        nortelSet.DCFWExtension, nortelSet.DCFWFlag, nortelSet.InternalFDNExtension,
                        nortelSet.ExternalFDNExtension, nortelSet.sOrigDN,
                        sAcdType, nortelSet.sCovNum1, nortelSet.sKEM, sFMIIndicator, "", nortelSet.sDN,
                        nortelSet.sSCPW, nortelSet.sMsgLampExt, stationType, MLNGtoUserPrefLanguage(nortelSet.sMLNG),
                        nortelSet.sCFW, nortelSet.sTN, nortelSet.bCLBA, nortelSet.sSSU);

                    int value = iNumSets * 100 / iAllSets;
                    iNumSets++;
                    ReportProgress(value, "Loading Station Data");
                }

                DoLog("Info", "Loading Station Data complete");

                ReportProgress(0, "Loading Site Evaluation Summary");
                DoLog("Info", "Loading Site Evaluation Summary");
                Dictionary<string, string> dSiteEvaluation = nortelSwitchConfig.GetSiteEvaluation();
                // With no site-evaluation entries the loop body never runs, so the zero divisor is
                // never used.
                iAllSets = dSiteEvaluation.Count;
                iNumSets = 0;
                foreach (KeyValuePair<string, string> item in dSiteEvaluation)
                {
                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(COV_ANS_GRP_MEM_MAX_CM63, "Operation Canceled");
                        return;
                    }
                    AddSummaryRow(item.Key, item.Value, "Site Evaluation");

                    int value = iNumSets * 100 / iAllSets;
                    iNumSets++;
                    ReportProgress(value, "");
                }

                Summary.AddSummaryRow("Number of DNs", GetDnNumber().ToString());
                Summary.AddSummaryRow("Number of DNs administered on multiple sets", GetMultAppr().ToString());
                // Equals the sets counted in the first pass minus those that took a pool
                // extension. Removed sets without an extension are included in iCountSets.
                Summary.AddSummaryRow("Number of DNs added to real stations",
                    (iCountSets - iNumDN).ToString());
                Summary.AddSummaryRow("Number of extensions from the pool added to real stations", iNumDN.ToString());
                Summary.AddSummaryRow("Hotline list exist", iCountHotline == 0 ? "No" : "Yes");
                SystemSpeedCallList(Summary);
                // Hotline lists are stored in the same table, so they are subtracted from the
                // speed-call list count.
                Summary.AddSummaryRow("Number of migrating Speed Call Lists", (AbbrDialList.Rows.Count -
                    iCountHotline).ToString());
                Summary.AddSummaryRow("Number of migrating Pickup Groups", m_lPickupGrp.Count.ToString());

                var iCovAnsGrpCountEx = 0;
                if (m_lPickupGrp.Count > 0)
                {
                    // Rounds up to groups of 25. Example: 25 pickup groups give (24/25)+1 = 1, and
                    // 26 give (25/25)+1 = 2.
                    iCovAnsGrpCountEx = (((m_lPickupGrp.Count - 1) / (25)) + 1);
                }

                Summary.AddSummaryRow("Expected number of Extended Pickup Groups", iCovAnsGrpCountEx.ToString());
                Summary.AddSummaryRow("Number of migrating Coverage Paths", CoveragePath.Rows.Count.ToString());
                Summary.AddSummaryRow("FNAL (Call Forward NA treatment for local calls)", m_eFNAL.ToString("G"));
                Summary.AddSummaryRow("FNAD (Call Forward NA treatment for DID(External) calls)", m_eFNAD.ToString("G"));
                Summary.AddSummaryRow("ATDN (Attendant Directory Number)", m_sATTDN);
                Summary.AddSummaryRow("Number of Virtual Office sets (DVLA)", m_VirtualOfficeCount.ToString());
                SetsNotMigrated(Summary);
                VirtualOffice(Summary);
                SetsWithBFS(Summary);

                // Releases the sets only after every summary row that reads them has been written.
                nortelSwitchConfig.RemoveNortelSets();

                DoLog("Info", "Done");
                ReportProgress(COV_ANS_GRP_MEM_MAX_CM63, "File Loaded");
            }
            catch (Exception xEx)
            {
                // Checks the exception text for both "unique" and the extension column name. It
                // then logs the last DN and TN reached, which stay empty if the failure came
                // before the station-data loop.
                if (xEx.Message.Contains("unique") && xEx.Message.Contains(EXT_COLUMN))
                {
                    DoLog("Error", "Duplicate Extension " + sDN + " (TN: " +
                        sTerminalNumber + ").");
                }

                // A handled error ends the run as a cancel instead of propagating.
                if (ExceptionHandled)
                {
                    Canceled = true;
                }
                else
                {
                    DoLog("Error", xEx.ToString());
                    throw;
                }
            }
        }

        /// <summary>
        /// Stores each distinct system speed-dial value only once; the DN of the first set seen
        /// with that value goes with it. A null or empty value is skipped.
        /// </summary>
        private void StoreSystemSpeedDial(NortelSet nortelSet)
        {
            if (nortelSet.sSSU != null && nortelSet.sSSU != "")
            {
                if (!usedSSU.Contains(nortelSet.sSSU))
                {
                    usedSSU.Add(nortelSet.sSSU);
                    string sListId = "SSU";
                    string dn = nortelSet.sDN;
                    StoreAbbrDialData(nortelSet.sSSU, dn, ref sListId);
                }
            }
        }

        /// <summary>
        /// Counts distinct DNs in a customer's DNB list. Example: DNs 2000, 2000 and 2001 give 2. A
        /// configuration without a list leaves the count unchanged.
        /// </summary>
        private int GetDnNumber()
        {
            var iNumDN = 0;
            foreach (KeyValuePair<string, NortelCustConfig> custConfig in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = custConfig.Value;

                List<NortelDnb> lDnbs = nortelCustConfig.GetDNBs();

                if (lDnbs != null)
                {
                    iNumDN = lDnbs.GroupBy(nortelDnb => nortelDnb.DN).ToList().Count();
                }
            }

            return iNumDN;
        }

        /// <summary>
        /// Counts DNs that appear on more than one DNB entry. Example: DNs 2000, 2000 and 2001 give
        /// 1, because only 2000 occurs more than once.
        /// </summary>
        private int GetMultAppr()
        {
            var iMultApprCount = 0;
            foreach (KeyValuePair<string, NortelCustConfig> custConfig in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = custConfig.Value;

                List<NortelDnb> lDnbs = nortelCustConfig.GetDNBs();

                if (lDnbs != null)
                {
                    iMultApprCount = (from nortelDnb in lDnbs
                                      group nortelDnb by nortelDnb.DN into gby
                                      select new { count = gby.Count(), key = gby.Key } into a
                                      where a.count > 1
                                      select a).Count();

                }
            }

            return iMultApprCount;
        }

        /// <summary>
        /// For each configuration with unmigrated sets, writes a blank separator row and two header
        /// rows, then one row per DN and TN pair.
        /// </summary>
        private void SetsNotMigrated(SummaryDataTable summary)
        {
            foreach (KeyValuePair<string, NortelCustConfig> custConfig in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = custConfig.Value;

                if (nortelCustConfig.NortelSetsNotMigrated.Count > 0)
                {
                    summary.AddSummaryRow("", "");
                    summary.AddSummaryRow("Sets Not Eligible for Migration", "");
                    summary.AddSummaryRow("DN/Extension", "TN");
                    foreach (KeyValuePair<string, string> intipair in nortelCustConfig.NortelSetsNotMigrated)
                    {
                        summary.AddSummaryRow(intipair.Key, intipair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a blank row, a heading and one row per virtual-office TN for each configuration
        /// that recorded any.
        /// </summary>
        private void VirtualOffice(SummaryDataTable summary)
        {
            foreach (KeyValuePair<string, NortelCustConfig> custConfig in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = custConfig.Value;

                if (nortelCustConfig.NortelVirtualOffice.Count > 0)
                {
                    summary.AddSummaryRow("", "");
                    summary.AddSummaryRow("Virtual Office Sets (DVLA)", "");
                    foreach (string sTN in nortelCustConfig.NortelVirtualOffice)
                    {
                        summary.AddSummaryRow(sTN, "");
                    }
                }
            }
        }


        /// <summary>
        /// Writes one row per system speed-dial list TN, with the TN prefixed by a tab and no
        /// header row.
        /// </summary>
        private void SystemSpeedCallList(SummaryDataTable summary)
        {
            foreach (KeyValuePair<string, NortelCustConfig> custConfig in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = custConfig.Value;

                if (nortelCustConfig.SystemSpeedCallList.Count > 0)
                {
                    foreach (string sTN in nortelCustConfig.SystemSpeedCallList)
                    {
                        summary.AddSummaryRow("System Speed Dial List TN", "\t" + sTN);
                    }
                }
            }
        }

        /// <summary>
        /// Lists sets with BFS keys under the same blank-row and header layout used by
        /// SetsNotMigrated.
        /// </summary>
        private void SetsWithBFS(SummaryDataTable summary)
        {
            foreach (KeyValuePair<string, NortelCustConfig> custConfig in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = custConfig.Value;

                if (nortelCustConfig.NortelSetsWithBFS.Count > 0)
                {
                    summary.AddSummaryRow("", "");
                    summary.AddSummaryRow("Sets with BFS Keys", "");
                    summary.AddSummaryRow("DN & Key", "BFS DN & TN");
                    foreach (KeyValuePair<string, string> set in nortelCustConfig.NortelSetsWithBFS)
                    {
                        summary.AddSummaryRow(set.Key, set.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a three-letter language code to a display name. Any unrecognised code, including
        /// null, falls back to "English (United States)".
        /// </summary>
        private string MLNGtoUserPrefLanguage(string language)
        {
            var UserPrefLang = "";

            switch (language)
            {
                case "ENG": UserPrefLang = "English (United States)"; break;
                case "FRE": UserPrefLang = "French (France)"; break;
                case "GER": UserPrefLang = "German"; break;
                case "DUT": UserPrefLang = "Dutch"; break;
                case "HEB": UserPrefLang = "Hebrew"; break;
                case "SPA": UserPrefLang = "Spanish"; break;
                case "ITA": UserPrefLang = "Italian"; break;
                case "SWE": UserPrefLang = "Swedish"; break;
                case "DAN": UserPrefLang = "Danish"; break;
                case "POR": UserPrefLang = "Portuguese"; break;
                case "FIN": UserPrefLang = "Finnish"; break;
                case "POL": UserPrefLang = "Polish"; break;
                case "CZE": UserPrefLang = "Czech"; break;
                case "HUN": UserPrefLang = "Hungarian"; break;
                case "JAP": UserPrefLang = "Japanese"; break;
                case "RUS": UserPrefLang = "Russian"; break;
                case "LAT": UserPrefLang = "Latvian"; break;
                case "KOR": UserPrefLang = "Korean"; break;
                case "ARA": UserPrefLang = "Arabic"; break;
                case "CHS": UserPrefLang = "Chinese (Simplified)"; break;
                case "CHT": UserPrefLang = "Chinese (Traditional)"; break;
                default: UserPrefLang = "English (United States)"; break;
            }

            return UserPrefLang;
        }

        /// <summary>
        /// A set counts as a virtual office when its class string contains "DVLA" and it has no key
        /// numbered 9 or lower. Its TN is added to every customer configuration in the dictionary,
        /// and the count field is set after each one.
        /// </summary>
        private bool GetVirtualOffice(NortelSet nortelSet)
        {
            var bFound = false;
            foreach (var custConfig in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = custConfig.Value;

                // short.Parse throws on a non-numeric KeyNum, which ends Load through its catch
                // block.
                var lKeys = nortelSet.Keys.FindAll(x =>
                short.Parse(x.KeyNum) <= 9);
                if (nortelSet.sCLS.Contains("DVLA") && lKeys.Count == 0)
                {
                    nortelCustConfig.NortelVirtualOffice.Add(nortelSet.sTN);
                    bFound = true;
                }
                // The field ends up holding the count of the last configuration iterated.
                m_VirtualOfficeCount = nortelCustConfig.NortelVirtualOffice.Count();
            }
            return bFound;
        }
    }
}
#pragma warning restore S125
#pragma warning restore S1155
#pragma warning restore S1104
#pragma warning restore S1128
#pragma warning restore S1481
