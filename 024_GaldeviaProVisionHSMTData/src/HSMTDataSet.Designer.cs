namespace Galdevia.ProVision.HSMT.Data {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galdevia.ProVision.Common.CommonModel;

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.ComponentModel.ToolboxItem(true)]
    [System.Xml.Serialization.XmlSchemaProvider("GetTypedDataSetSchema")]
    [System.Xml.Serialization.XmlRoot("HSMTDataSet")]
    [System.ComponentModel.Design.HelpKeyword("vs.data.DataSet")]
    public partial class HSMTDataSet : System.Data.DataSet {
        public const int GENERATED_FID = 1;

        private const int MODEL_FID = 3;

        private const int SET_FID = 1179975424;

        private const int EXTENSION_FID = -2147090688;

        private const int TYPE_FID = 5242624;

        private const int EMERGENCY_LOC_EXT = 1845559040;

        private const int NAME_FID = -2147221760;

        private const int PORT_FID = -2147156224;

        private const int MODULES_FID = -182911232;

        private const int MODULE1_START_FID = -2145451741;

        private const int MODULE2_START_FID = -2145451702;

        private const int MODULE3_START_FID = -2145451670;

        private const int LOCK_MESSAGES_FID = 1441536;

        private const int SECURITY_CODE_FID = 1507072;

        private const int COV_PATH_1_FID = -2146959616;

        private const int COV_PATH_2_FID = -836043008;

        private const int HUNT_TO_STATION_FID = 1310916352;

        private const int TN_FID = 1245445888;

        private const int COR_FID = -2147352832;

        private const int COS_FID = -2147287296;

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

        private const int TN_LOOP = -1609629952;

        private const int TN_SHELF = -1609564416;

        private const int TN_CARD = -1609498880;

        private const int TN_UNIT = -1609433344;

        private const int SYSTEM_ID_FID = 537591552;

        private const int IP_SOFTPHONE = 1711406848;

        private const int IP_VIDEO = 1912930048;

        private const int TYPE_OF_3PCC_FID = 1996685056;

        private const int SIP_TRUNK_FID = -133234944;

        private const int STATUS_STATION_EXTENSION_FID = 196352;
        private const int MAC_ADDRESS_FID = 1845559040;

        private const int LIST_DIALING_START_AT_01_FID = 1246953216;

        private const int STATION_ABBR_DIALING_LIST_1_FID = 2621185;
        private const int STATION_ABBR_DIALING_LIST_1_NUM_FID = -2146500863;
        private const int STATION_ABBR_DIALING_LIST_2_FID = 2621186;
        private const int STATION_ABBR_DIALING_LIST_2_NUM_FID = -2146500862;
        private const int STATION_ABBR_DIALING_LIST_3_FID = 2621187;
        private const int STATION_ABBR_DIALING_LIST_3_NUM_FID = -2146500861;

        // Abbreviated Dialing System related fields
        private const int ABBR_ENH_START_DGT = 2;
        private const int ABBR_ENH_LIST_NUM = 3;
        private const int ABBR_ENH_SIZE_FID = 589568;
        private const int ABBR_ENH_PRVL_FID = 655104;
        private const int ABBR_ENH_FIRST_DIAL_FID = 720641;
        private const int ABBR_SYS_FIRST_DIAL_01_FID = 655617;
        private const int ABBR_SYS_FIRST_LABEL_01_FID = 1828913665;
        private const int ABBR_SYS_FIRST_DIAL_11_FID = 656129;
        private const int ABBR_SYS_FIRST_LABEL_11_FID = 1828914177;

        // Abbreviated Dialing Personal related fields
        private const int ABBR_PRSNL_EXT_FID = 524032;
        private const int ABBR_PRSNL_LISTNUM_FID = 917248;
        private const int ABBR_PRSNL_SIZE_FID = 589568;

        private const string EXCLUDED_BUTTON_TYPES_FILE = "FilteredButtons.txt";

        //Abbreviated Dialing Group related fields
        private const int ABBR_GROUP_LISTNUM_FID = 524032;
        private const int ABBR_GROUP_NAME_FID = 1828847360;
        private const int ABBR_GROUP_SIZE_FID = 589568;
        private const int ABBR_GROUP_PRGR_EXT_FID = 524418816;

        // Abbreviated Dial List related FIDs
        private const int ABBR_LIST_FID = 2621185;
        private const int ABBR_LIST_IDX_FID = -2146500863;

        // List type values
        private const string ABBR_LIST_SYSTEM = "system";
        private const string ABBR_LIST_PERSONAL = "personal";
        private const string ABBR_LIST_GROUP = "group";
        private const string ABBR_LIST_ENHANCED = "enhanced";
        private const string ABBR_LIST_UNKNOWN = "";

        private const int MODEL_NAME_FID = 32769;

        // keynum column constants
        private const string FEATURE_COLUMN = "Feature";
        private const string DATA1_COLUMN = "Data1";
        private const string DATA2_COLUMN = "Data2";
        private const string DATA3_COLUMN = "Data3";
        private const string KEYNUM_COLUMN = "KeyNum";
        private const string LABEL_COLUMN = "Label";

        //CM defaults with SMGR
        private const string SMGR_DEFAULT_LANGUAGE = "English (United States)";

        public const int LOGIN_NAME_FID = 7536384;
        public const int NUMBER_FID = 9633536;
        public const int FEATURE_TYPE_FID = 9699072;
        internal const int DATA1_FID = 9764608;
        internal const int DATA2_FID = 9830144;
        internal const int DATA3_FID = 9895680;
        internal const int DATA4_FID = 9961216;
        internal const int DATA5_FID = 10026752;
        internal const int DATA6_FID = 10092288;
        public const int LABEL_FID = 10223360;
        public const string MARK_TO_SEND = "n";

        private bool m_bCanceled;
        private bool m_bExceptionHandled;

        // Publisher
        public static event LogEventDelegate LogEvent;
        public static event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;

        private string CMVersion;

        private NetTableRecord m_AbbrDialSystem;
        private System.Collections.Generic.Dictionary<string, NetTableRecord> m_StatusStationData;

        private LogDataTable tableLog;
        private SummaryDataTable tableSummary;
        private ModelDataTable tableModel;
        private ButtonsDataTable tableButtons;
        private MultiSortDataTable tableMultiSort;
        private StationDataTable tableStation;
        private SubscribersDataTable tableSubscribers;
        private ButtonLabelDataTable tableButtonLabel;

        public bool Canceled {
            get {
                lock (this) {
                    return m_bCanceled;
                }
            }
            set {
                lock (this) {
                    m_bCanceled = value;
                    if (!m_bCanceled)
                        m_bExceptionHandled = false;
                }
            }
        }

        public bool ExceptionHandled {
            get {
                lock (this) {
                    return m_bExceptionHandled;
                }
            }
            set {
                lock (this) {
                    m_bExceptionHandled = value;
                }
            }
        }

        public string CM_Version {
            get { return CMVersion; }
            set { CMVersion = value; }
        }

        public void DoLog(string sLvl, string sDesc) {
            if (LogEvent != null)
                LogEvent(sLvl, sDesc);
        }

        public static void ReportProgress(int progressValue, string progressInfo, params object[] args) {
            if (ProgressChanged != null) {
                string info = string.Format(progressInfo, args);
                ProgressChanged(null, new System.ComponentModel.ProgressChangedEventArgs(progressValue, info));
            }
        }

        private void LoadAbbrDialingSystem(string sCMConfig) {
            string sFile = System.IO.Path.Combine(sCMConfig, "abbreviated-dialing system.tbl");
            System.Collections.Generic.List<NetTableRecord> listRecords = OpenForm(sFile, false);
            if (listRecords == null) {
                DoLog("Warning", "Table 'abbreviated-dialing system' cannot be opened.");
                DoLog("Info", "Done");
                ReportProgress(100, "Loading abbreviated-dialing system failed");
                return;
            }

            int index = 0;
            foreach (NetTableRecord r in listRecords) {
                if (this.Canceled) {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }

                int p = index * 100 / listRecords.Count;
                index++;
                ReportProgress(p, "Loading Abbreviated-dialing system Data");

                this.m_AbbrDialSystem = r;
            }

            DoLog("Info", "Abbreviated-dialing system data loaded.");
        }

        private void LoadAbbrDialingPersonal(string sCMConfig) {
            string sFile = System.IO.Path.Combine(sCMConfig, "abbreviated-dialing personal.tbl");
            System.Collections.Generic.List<NetTableRecord> listRecords = OpenForm(sFile, false);
            if (listRecords == null) {
                DoLog("Warning", "Table 'abbreviated-dialing personal' cannot be opened.");
                DoLog("Info", "Done");
                ReportProgress(100, "Loading abbreviated-dialing personal failed");
                return;
            }

            int index = 0;
            foreach (NetTableRecord r in listRecords) {
                if (this.Canceled) {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }

                int p = index * 100 / listRecords.Count;
                index++;
                ReportProgress(p, "Loading Abbreviated-dialing personal Data");

                string sPrefixExt = r.Get(ABBR_PRSNL_EXT_FID);
                if (sPrefixExt == string.Empty)
                    continue;

                string listNumber = r.Get(ABBR_PRSNL_LISTNUM_FID);
                if (!String.IsNullOrEmpty(listNumber)) {
                    string key = sPrefixExt + "List" + listNumber;
                    this.m_AbbrDialPersonal.Add(key, r);
                }
            }
        }

        private void LoadAbbrDialingGroup(string sCMConfig) {
            string sFile = System.IO.Path.Combine(sCMConfig, "abbreviated-dialing group.tbl");
            System.Collections.Generic.List<NetTableRecord> listRecords = OpenForm(sFile, false);
            if (listRecords == null) {
                DoLog("Warning", "Table 'abbreviated-dialing group' cannot be opened.");
                DoLog("Info", "Done");
                ReportProgress(100, "Loading abbreviated-dialing group failed");
                return;
            }

            int index = 0;
            foreach (NetTableRecord r in listRecords) {
                if (this.Canceled) {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }

                int p = index * 100 / listRecords.Count;
                index++;
                ReportProgress(p, "Loading Abbreviated-dialing group Data");

                string sPrefixExt = r.Get(ABBR_GROUP_LISTNUM_FID);
                if (!String.IsNullOrEmpty(sPrefixExt))
                    this.m_AbbrDialGroup.Add(sPrefixExt, r);
            }
        }

        private void LoadAbbrDialingEnhanced(string sCMConfig) {
            string sFile = System.IO.Path.Combine(sCMConfig, "abbreviated-dialing enhanced.tbl");
            System.Collections.Generic.List<NetTableRecord> listRecords = OpenForm(sFile, false);
            if (listRecords == null) {
                DoLog("Warning", "Table 'abbreviated-dialing enhanced' cannot be opened.");
                DoLog("Info", "Done");
                ReportProgress(100, "Loading abbreviated-dialing enhanced failed");
                return;
            }

            int index = 0;
            foreach (NetTableRecord r in listRecords) {
                if (this.Canceled) {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }

                int p = index * 100 / listRecords.Count;
                index++;
                ReportProgress(p, "Loading Abbreviated-dialing enhanced Data");

                string sPrefixExt = r.Get(ABBR_ENH_START_DGT);
                string listNumber = "";
                if (sPrefixExt == string.Empty) {
                    DoLog("Error", "Enhanced List = empty cannot be loaded");
                    continue;
                }

                if (sPrefixExt.StartsWith("0"))
                    sPrefixExt = sPrefixExt.Substring(1);

                string sListNumber = r.Get(ABBR_ENH_LIST_NUM);
                if (String.IsNullOrEmpty(sListNumber))
                    sListNumber = "blank";
                listNumber = sPrefixExt + "List" + sListNumber;
                this.m_AbbrDialEnhanced.Add(listNumber, r);

            }
        }

        private void LoadSysParaCustomerOpt(string sCMConfig) {
            string sFile = System.IO.Path.Combine(sCMConfig, "system-parameters customer-options.tbl");
            System.Collections.Generic.List<NetTableRecord> listRecords = OpenForm(sFile, false);
            if (listRecords == null) {
                DoLog("Warning", "Table 'system-parameters customer-options' cannot be opened.");
                DoLog("Info", "Done");
                ReportProgress(100, "Loading system-parameters customer-options failed");
                return;
            }

            if (listRecords.Count != 0) {
                this.m_ListDialingStartAt01 = listRecords[0].Get(LIST_DIALING_START_AT_01_FID);
            }
            else {
                DoLog("Warning", "Table 'system-parameters customer-options' cannot be opened.");
                DoLog("Info", "Done");
                ReportProgress(100, "Loading system-parameters customer-options failed");
                return;
            }

            DoLog("Info", "System-parameters customer-options data loaded.");
        }

        #region PHONE BACKUP

        void GetFinalDirectory(string strDir) {
            bool isFile = false;
            System.Collections.Generic.List<String> dirtag = new System.Collections.Generic.List<String>(System.IO.Directory.GetDirectories(strDir));

            foreach (string path in dirtag) {
                if (System.IO.File.Exists(System.IO.Path.Combine(path, "dummy.txt"))) {
                    finalDirectory.Add(path);
                    isFile = true;
                }
            }

            if (!isFile) {
                foreach (String path in dirtag) {
                    GetFinalDirectory(path);
                }
            }
        }


        //Applying phonebackup data to database
        private bool LoadPhoneBackupData(string sCMConfig) {
            // The contacts of an earlier estimate in this session go.
            PvnAsmSipUser.Instance.PrivateContacts.Clear();
            //Loading Phone Back Up Files
            if (!string.IsNullOrEmpty(HSMTConfig.Instance.HSMTPhoneBckupFilePath)) {

                DoLog("Info", "Loading Phone Backup files " + HSMTConfig.Instance.HSMTPhoneBckupFilePath);
                ReportProgress(0, "Loading Phone Backup files");

                try {
                    if (System.IO.Directory.Exists(System.IO.Path.Combine(sCMConfig, "PhoneBackup")))
                        System.IO.Directory.Delete(System.IO.Path.Combine(sCMConfig, "PhoneBackup"), true);

                    System.IO.Compression.ZipFile.ExtractToDirectory(HSMTConfig.Instance.HSMTPhoneBckupFilePath,
                      System.IO.Path.Combine(sCMConfig, "PhoneBackup"));
                }
                catch {
                    DoLog("Error", "Could not extract PhoneBackup files from selected zip folder.");
                    return false;
                }

                try {
                    if (System.IO.File.Exists(System.IO.Path.Combine(sCMConfig, "PhoneBackup\\dummy.txt")))
                        finalDirectory.Add(System.IO.Path.Combine(sCMConfig, "PhoneBackup"));
                    else
                        GetFinalDirectory(System.IO.Path.Combine(sCMConfig, "PhoneBackup"));

                    foreach (string sPath in finalDirectory) {
                        string[] fileArray = System.IO.Directory.GetFiles(sPath);

                        int index = 0;
                        foreach (string fileName in fileArray) {

                            if (this.Canceled) {
                                DoLog("Warning", "Operation Canceled");
                                ReportProgress(100, "Operation Canceled");
                                return false;
                            }
                            int p = index * 100 / (fileArray.Count());
                            index++;
                            ReportProgress(p, "Loading Phone Backup files");

                            string strFilename = System.IO.Path.GetFileName(fileName);

                            if (strFilename.Contains("_")) {
                                int i = strFilename.IndexOf('_');
                                string strExtn = strFilename.Substring(0, i);
                                String strType = strFilename.Substring(i + 1);

                                System.IO.StreamReader fileAkeys;
                                try {
                                    fileAkeys = System.IO.File.OpenText(fileName);
                                    ReadSavePhoneBackupData(fileAkeys, strExtn, strType);
                                    fileAkeys.Close();
                                }
                                catch (Exception e) {
                                    DoLog("Error", "Cannot open the file " + fileName + " . " + e.Message);
                                    return false;
                                }
                            }
                        }
                    }
                    System.IO.Directory.Delete(System.IO.Path.Combine(sCMConfig, "PhoneBackup"), true);
                    ReportProgress(99, "Loaded Phone Backup files");
                    DoLog("Info", "Loaded Phone Backup files");
                    DoLog("Info", "Done");
                }
                catch {
                    System.IO.Directory.Delete(System.IO.Path.Combine(sCMConfig, "PhoneBackup"), true);
                    DoLog("Error", "Error while loading phone back up file, please make sure it is in correct format");
                    ReportProgress(100, "Migration Failed!");
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region CSV File
        private bool LoadCsvData(PvnAsmUserCommunicationProfileSettings pvnAsmUserCommunicationProfileSettings) {
            if (!string.IsNullOrEmpty(HSMTConfig.Instance.HSMTCvsFilePath)) {
                DoLog("Info", "Loading CSV file " + HSMTConfig.Instance.HSMTCvsFilePath);
                string ext = HSMTConfig.Instance.HSMTCvsFilePath.Split('.').Last();
                //To Check if File Path is valid and then File exists;
                if (System.IO.File.Exists(HSMTConfig.Instance.HSMTCvsFilePath)) {
                    if (ext.Equals("txt") || ext.Equals("csv")) {
                        ReportProgress(0, "Loading CSV file");
                        //to split the values divided with ',' and save them in string List
                        System.Collections.Generic.List<string> line = System.IO.File.ReadAllText(HSMTConfig.Instance.HSMTCvsFilePath).Split(',').ToList();
                        //To Check if CSV conatins all values
                        if (line.Count > 7) {
                            pvnAsmUserCommunicationProfileSettings.setValues(line);
                        }
                        else {
                            DoLog("Error", "CSV values are invalid");
                            ReportProgress(100, "CSV file failed to load");
                            return false;
                        }
                    }
                    else {
                        DoLog("Error", "File extension is not accepted");
                        ReportProgress(100, "CSV file failed to load");
                        return false;
                    }
                }
                else {
                    DoLog("Error", "Path is invalid");
                    ReportProgress(100, "CSV file failed to load");
                    return false;
                }

            }
            return true;
        }
        #endregion

        private bool ReadSavePhoneBackupData(System.IO.StreamReader sr, string strExtn, string strType) {
            string line;
            short nPhnLableInt = 0;
            string nPhnLabelStr = "";
            bool bStart = false;
            bool bEnd = false;
            const string sPhoneLabel = "PHNLABEL";
            const string sSBMLabel = "SBMLABEL";
            const int MAX_PHONE_LABELS = 8;
            string nNameValue = "";
            string sStationName = "";
            string sAbbreviatedDialNumber = "";
            bool bIsName = false;
            bool bIsNumber = false;

            while ((line = sr.ReadLine()) != null) {
                if (line.StartsWith("ABKN")) {
                    string[] Parts = line.Split('=');
                    {
                        if (Parts[0].Contains("NAME")) {
                            sStationName = Parts[1];
                            bIsName = true;
                        }
                        if (Parts[0].Contains("NUMBER")) {

                            string inputData = Parts[1];
                            sAbbreviatedDialNumber = "";
                            foreach (char ch in inputData.ToCharArray()) {
                                bool valid = isAsciiPrintable(ch);
                                if (valid) {
                                    sAbbreviatedDialNumber = sAbbreviatedDialNumber + ch.ToString();
                                }
                            }
                            bIsNumber = true;
                        }

                        if (bIsName && bIsNumber) {
                            PvnAsmSipUser.PhoneBackup_Data request = new PvnAsmSipUser.PhoneBackup_Data(strExtn, strType, sStationName, sAbbreviatedDialNumber);
                            PvnAsmSipUser.Instance.AddPrivateContacts(request);
                            bIsName = false;
                            bIsNumber = false;
                        }
                    }
                }
                else if (line.StartsWith(sPhoneLabel)) {
                    int index = line.IndexOf('=');
                    nPhnLableInt = short.Parse(line.Substring(sPhoneLabel.Length, index - sPhoneLabel.Length));
                    nPhnLabelStr = nPhnLableInt.ToString();

                    if (nPhnLableInt > MAX_PHONE_LABELS) {
                        nPhnLableInt = (short)(nPhnLableInt - MAX_PHONE_LABELS);
                        nPhnLabelStr = $"F{nPhnLableInt}";
                    }
                    else
                    {
                        nPhnLabelStr = nPhnLableInt.ToString();
                    }

                    nNameValue = line.Substring(index + 1);
                    ButtonLabel.AddButtonLabelRow(strExtn, strType, nPhnLabelStr, nNameValue);
                    bStart = true;
                }
                else if (line.StartsWith(sSBMLabel)) {
                    int index = line.IndexOf('=');
                    nPhnLableInt = short.Parse(line.Substring(sSBMLabel.Length, index - sSBMLabel.Length));

                    nPhnLabelStr = $"E{nPhnLableInt}";

                    nNameValue = line.Substring(index + 1);
                    ButtonLabel.AddButtonLabelRow(strExtn, strType, nPhnLabelStr, nNameValue);
                    bStart = true;
                }
                else if (bStart) {
                    bEnd = true;
                    break;
                }
            }
            return true;
        }

        public static bool isAsciiPrintable(char ch) {
            return (ch >= 32 && ch < 127);
        }

        // Adds row to Station Report (Subscribers)
        private void AddSubscriberRow(string sExt, string sType) {

            Subscribers.AddSubscribersRow(sExt, sType);
        }

        // Adds row to Summary Report 
        private void AddSummaryRow(string sItemName, string sItemValue, string sReportName) {
            DoLog("Info", "Adding " + sItemName.Trim() + " to " + sReportName + " Report");
            Summary.AddSummaryRow(sItemName, sItemValue);

        }

        // Loads Station and Model data (CM)
        public bool LoadSourceCM(string sCMConfig) {

            if (this.Canceled) {
                DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
                return false;
            }
            ReportProgress(0, "Loading Stations");

            DoLog("Info", "Loading config " + sCMConfig);

            StationButtons stationButtons;
            try {
                stationButtons = StationButtons.GetInstance();
            }
            catch (Exception e) {
                DoLog("Warning", "Cannot open CMModelKeyFids.xml. " + e.Message);
                DoLog("Info", "Done");
                ReportProgress(100, "Loading Models failed");
                return false;
            }

            Dictionary<string, string> extOfSIPType = new Dictionary<string, string>();

            string sFile = System.IO.Path.Combine(sCMConfig, "station.tbl");
            Station.Rows.Clear();
            System.Collections.Generic.List<NetTableRecord> listRecords = OpenForm(sFile, false);
            if (listRecords == null) {
                DoLog("Warning", "Table station cannot be opened.");
                DoLog("Info", "Done");
                ReportProgress(100, "Loading Stations failed");
                return false;
            }
            int index = 0;
            foreach (NetTableRecord r in listRecords) {
                if (this.Canceled) {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return false;
                }

                int p = index * 100 / listRecords.Count;
                index++;
                ReportProgress(p, "Loading Station Data");

                string sExt = r.Get(EXTENSION_FID);
                if (sExt == string.Empty)
                    continue;

                string sType = r.Get(TYPE_FID);
                if (String.IsNullOrEmpty(sType)) {
                    DoLog("Error", "No type for Model " + sExt + ", cannot be loaded");
                    continue;
                }
                string sCode = r.Get(SECURITY_CODE_FID);

                if (stationButtons.IsSupported(sType) && !stationButtons.IsNortelSet(sType, false)) {
                    if (stationButtons.IsSIP(sType)) {
                        extOfSIPType.Add(sExt, sType);
                    }
                    else if (stationButtons.IsH323(sType)) {
                        string sConcatinatedName = r.Get(NAME_FID);
                        string sFirstName = "";
                        string sLastName = "";
                        if (sConcatinatedName.Contains(",")) {
                            sFirstName = String.Empty;
                            sLastName = String.Empty;
                            String[] name = new string[2] { sFirstName, sLastName };
                            name = sConcatinatedName.Split(',');
                            sLastName = name[0];
                            if (name[1].StartsWith(" ")) {
                                sFirstName = name[1].Substring(1);
                            }
                            else {
                                sFirstName = name[1];
                            }
                        }
                        else if (sConcatinatedName.Contains(" ")) {
                            int ind = sConcatinatedName.IndexOf(" ");
                            sLastName = sConcatinatedName.Substring(0, ind);
                            sFirstName = sConcatinatedName.Substring(ind + 1);
                        }
                        else {
                            sFirstName = sConcatinatedName;
                        }
                        Station.AddStationRow(sExt, sType, sFirstName, sLastName, "", "", sCode);
                        this.m_StationAllData.Add(sExt, r);
                    }
                }
                else {
                    m_StationNotSupported.Add(sExt, sType);
                }
            }

            DoLog("Info", "Done");
            ReportProgress(99, "Stations Loaded");

            DoLog("Info", "Adding number and list of stations not taking part in migration.");
            DoLog("Info", "Adding number of stations migrating...");

            AddToSummary(Summary, extOfSIPType);

            // Loads individual status station tables
            ReportProgress(0, "Loading  status station");

            string sFile2 = "status station %1";
            string path = System.IO.Path.Combine(sCMConfig, sFile2 + ".tbl");
            DoLog("Info", "Loading config " + path);
            System.Collections.Generic.List<NetTableRecord> listRecords2 = OpenForm(path, true);
            this.m_StatusStationData = new Dictionary<string, NetTableRecord>();
            if (listRecords2 != null) {
                foreach (NetTableRecord r in listRecords2) {
                    string extn = r.Get(STATUS_STATION_EXTENSION_FID).Replace("-", "");
                    this.m_StatusStationData.Add(extn, r);
                }
            }

            if (listRecords2 == null) {
                DoLog("Warning", "Status station not present");
            }
            else {
                DoLog("Info", "Done");
                ReportProgress(99, "Status Stations Loaded");
            }

            PvnAsmUserCommunicationProfileSettings pvnAsmUserCommunicationProfileSettings = new PvnAsmUserCommunicationProfileSettings();
            if (!LoadCsvData(pvnAsmUserCommunicationProfileSettings)) {
                return false;
            }
            PvnAsmSipUser.Instance.communicationProfileSettings = pvnAsmUserCommunicationProfileSettings;

            if (!LoadPhoneBackupData(sCMConfig)) {
                return false;
            }

            ReportProgress(0, "Loading Abbreviated-dialing system");

            DoLog("Info", "Loading 'Abbreviated-dialing system' " + sCMConfig);
            LoadAbbrDialingSystem(sCMConfig);
            DoLog("Info", "Done");
            ReportProgress(99, "Abbreviated-dialing system loaded");

            ReportProgress(0, "Loading System-parameter customer options");

            DoLog("Info", "Loading 'System-parameter customer options' " + sCMConfig);
            LoadSysParaCustomerOpt(sCMConfig);
            DoLog("Info", "Done");
            ReportProgress(99, "System-parameter customer options loaded");

            ReportProgress(0, "Loading Abbreviated-dialing personal");

            DoLog("Info", "Loading 'Abbreviated-dialing personal' " + sCMConfig);
            LoadAbbrDialingPersonal(sCMConfig);
            DoLog("Info", "Done");
            ReportProgress(99, "Abbreviated-dialing personal Loaded");

            ReportProgress(0, "Loading Abbreviated-dialing group");

            DoLog("Info", "Loading 'Abbreviated-dialing group' " + sCMConfig);
            LoadAbbrDialingGroup(sCMConfig);
            DoLog("Info", "Done");
            ReportProgress(99, "Abbreviated-dialing group Loaded");

            ReportProgress(0, "Loading Abbreviated-dialing enhanced");

            DoLog("Info", "Loading 'Abbreviated-dialing enhanced' " + sCMConfig);
            LoadAbbrDialingEnhanced(sCMConfig);
            DoLog("Info", "Done");
            ReportProgress(100, "Abbreviated-dialing enhanced Loaded");

            return true;
        }

        /// <summary>
        /// Add the list of stations not taking part in migration in the Summary Report Table
        /// </summary>
        /// <param name="summary">Summary datatable containing the master report</param>
        /// <param name="extOfSIPType">Stations already of SIP type</param>
        private void AddToSummary(SummaryDataTable summary, Dictionary<string, string> extOfSIPType) {
            //Add number of stations not taking part in migration.
            int count = extOfSIPType.Count + m_StationNotSupported.Count;
            summary.AddSummaryRow("Number of stations not part of migration", count.ToString());

            //Populate Summary table with list of stations not taking part in migration with appropriate remarks.
            summary.AddSummaryRow("", "");
            summary.AddSummaryRow("Extension", "Already SIP Type");

            foreach (KeyValuePair<string, string> pair in extOfSIPType) {
                summary.AddSummaryRow(pair.Key, pair.Value);
            }

            summary.AddSummaryRow("", "");
            summary.AddSummaryRow("Extension", "Not supported Type");

            foreach (KeyValuePair<string, string> pair in m_StationNotSupported) {
                summary.AddSummaryRow(pair.Key, pair.Value);
            }

            //Add number of stations migrating...
            summary.AddSummaryRow("Number of stations migrating...", Station.Rows.Count.ToString());
        }

        public void LoadAlias(string sTargCMConfig) {

            ReportProgress(0, "Loading Aliases");

            DoLog("Info", "Loading Aliases " + sTargCMConfig);

            StationButtons stationButtons;
            try {
                stationButtons = StationButtons.GetInstance();
            }
            catch (Exception e) {
                DoLog("Warning", "Cannot open CMModelKeyFids.xml. " + e.Message);
                DoLog("Info", "Done");
                ReportProgress(100, "Loading Models failed");
                return;
            }

            string sFile = System.IO.Path.Combine(sTargCMConfig, "alias station.tbl");
            this.m_Alias.Clear();
            System.Collections.Generic.List<NetTableRecord> listRecords = OpenForm(sFile, false);
            if (listRecords == null) {
                DoLog("Warning", "Table alias station cannot be opened.");
                DoLog("Info", "Done");
                ReportProgress(100, "Loading Aliases failed");
                return;
            }

            int index = 0;
            foreach (NetTableRecord r in listRecords) {
                string extn = null;
                do {
                    index += 1;
                    extn = r.Get(index | 130816);
                    if (String.IsNullOrEmpty(extn))
                        break;

                    string aliasType = r.Get(index | STATUS_STATION_EXTENSION_FID);
                    if (!String.IsNullOrEmpty(aliasType)) {
                        if (stationButtons.IsSupported(aliasType) && !stationButtons.IsSIP(aliasType))
                            DoLog("Warning", "Please modify Alias " + extn + " of type " + aliasType);
                        this.m_Alias.Add(extn, aliasType);
                    }
                    DoLog("Info", "Alias " + extn + " loaded");

                } while (!String.IsNullOrEmpty(extn));
            }
            DoLog("Info", "Done");
            ReportProgress(100, "Aliases Loaded");
        }
    }
}
