#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Galdevia.ProVision.AS5300MT.Data
{
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("AS5300DataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class AS5300DataSet : global::System.Data.DataSet
    {

        #region event related variables
        /// <summary>
        /// Delegate of function called to log a message/warning/error
        /// </summary>
        /// <param name="sType">event Label - Warning|Error</param>
        /// <param name="sDesc">Decription of </param>
        public delegate void LogEventDelegate(string sType, string sDesc);

        /// <summary>
        /// Event to call when log event is to be generated
        /// </summary>
        public static event LogEventDelegate LogEvent;

        /// <summary>
        /// Event to raise when progress has to be reported
        /// </summary>
        public static event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;
        #endregion

        #region constants
        /*generated and model*/
        private const int GENERATED_FID = 1;
        private const int MODEL_FID = 3;
        private string CMVersion = null;
        private const int MODEL_NAME_FID = 0x8001;

        //FIDs used for processing address-book
        private const int SET_FID = 0x4654FF00; // Type
        private const int EXTENSION_FID = unchecked((int)0x8005FF00); // Extension
        private const int TYPE_FID = 0x004FFF00; // Model
        private const int EMERGENCY_LOC_EXT = 0x6E00FF00;
        private const int NAME_FID = unchecked((int)0x8003FF00); // Full Name
        private const int PORT_FID = unchecked((int)0x8004FF00); // Port
        private const int MSG_LAMP_EXT = 0x4A42FF00;
        private const int TYPE_OF_3PCC_FID = 0x7702FF00; // Type of 3PCC enabled
        private const int SIP_TRUNK_FID = unchecked((int)0xF80EFF00);

        private const string MARK_TO_SEND = "n"; //Station is marked to be sent

        /*web site query constants*/
        private const string HTTPS = "https://";
        private const string XML_MAIN = "/soapenv:Envelope/soapenv:Body/";     /*body tag*/
        private const string XML_MULTIREF = "multiRef";     /*body tag*/
        private const string GET_USERS_BY_DOAMIN = "user:getUsersByDomain";
        private const string GET_DEVICES_IN_DOMAIN = "user:getDevicesInDomain";
        private const string GET_USER_DIRECTORYNO = "user:getUserDirectoryNumber";
        private const string GET_USER_ALIAS = "user:getUserAlias";
        private const string GET_USERS_FOR_DEVICE = "user:getUsersForDevice";
        private const string GET_DEVICES_CONFIG_FILE = "user:getSIPClientDeviceConfigFile";
        #endregion

        #region boolean
        private bool m_bCanceled = false;
        private bool m_bExceptionHandled = false;

        /// <summary>
        /// Indication whether migration to be canceled
        /// </summary>
        public bool Canceled
        {
            get { lock (this) { return m_bCanceled; } }
            set
            {
                lock (this) { 
                    m_bCanceled = value; 
                    if (!m_bCanceled) m_bExceptionHandled = false; 
                }
            }
        }

        /// <summary>
        /// Indication if exception reported to user
        /// </summary>
        public bool ExceptionHandled
        {
            get { lock (this) { return m_bExceptionHandled; } }
            set { lock (this) { m_bExceptionHandled = value; } }
        }
        #endregion

        #region internal variables for web site
        private string m_Host = null;
        private string m_Port = null;
        private string m_UserName = null;
        private string m_Password = null;
        private string m_Domain = null;
        #endregion

        #region data tables
        private LogDataTable tableLog;
        private SummaryDataTable tableSummary;
        private ModelDataTable tableModel;
        private MultiSortDataTable tableMultiSort;
        private SubscribersDataTable tableSubscribers;
        private StationDataTable tableStation;
        private UserDataTable tableUser;
        #endregion


        /// <summary>
        /// CM Cofiguration version
        /// </summary>
        public string CM_Version
        {
            get { return CMVersion;  }
            set{ CMVersion = value; }
        }

        #region event related functions
        /// <summary>
        /// Function called to log a message/warning/error
        /// </summary>
        /// <param name="sLvl">event Label - Warning|Error</param>
        /// <param name="sDesc">Decription of </param>
        public void DoLog(string sLvl, string sDesc)
        {
            if (LogEvent != null)
                LogEvent(sLvl, sDesc);
        }


        /// <summary>
        /// Function to report progress for long running process
        /// </summary>
        /// <param name="progressValue"></param>
        /// <param name="progressInfo"></param>
        /// <param name="args"></param>
        public static void ReportProgress(int progressValue, string progressInfo, params object[] args)
        {
            if (ProgressChanged != null)
            {
                string desc = String.Format(progressInfo, args);
                ProgressChanged(null, new System.ComponentModel.ProgressChangedEventArgs(progressValue, desc));
            }
        }
        #endregion

        #region Load Data in DataSet

        public void AddSummaryRow(string sItemName, string sItemValue, string sReportName)
        {
            DoLog("Info", "Adding " + sItemName + " to " + sReportName + " Report");
            Summary.AddSummaryRow(sItemName, sItemValue,"","");
        }

        public void AddSummaryRow(string sItemName, string sItemValue, string sItemValue2, string sItemValue3)       
        {
            Summary.AddSummaryRow(sItemName, sItemValue, sItemValue2, sItemValue3);
        }

        public bool LoadModel(string sConfig)
        {
            bool bNoModel = false;

            if (Canceled)
            {
                DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
                return bNoModel;
            }
                
            ReportProgress(0, "Loading Models");

            #region Load Models
            DoLog("Info", "Loading config " + sConfig);
            StationButtons buttons = null;
            try
            {
                buttons = StationButtons.GetInstance();
            }
            catch (Exception e)
            {
                DoLog("Warning", "Cannot open CMModelKeyFids.xml. " + e.Message);
                DoLog("Info", "Done");
                ReportProgress(100, "Loading Models failed");
                return bNoModel;
            }
            string modelFile = System.IO.Path.Combine(sConfig, "model.tbl");
            string modelText;

            Model.Rows.Clear();
            List<Galdevia.ProVision.Common.CommonModel.NetTableRecord> models = OpenForm(modelFile, false);

            if (models == null)
            {
                DoLog("Warning", "Table model cannot be opened.");
                DoLog("Warning", "Migration stopped");
                ExceptionHandled = true;
                ReportProgress(100, "Loading Models failed");
                return bNoModel;
            }
            //Add empty row to Model table for No model mapping
            Model.AddModelRow("","");
            int step = 0;
            foreach (Galdevia.ProVision.Common.CommonModel.NetTableRecord model in models)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return false;
                }
                    
                int status = (step++ * 100) / models.Count;
                ReportProgress(status, "");
                modelText = model.Get(MODEL_FID);
                if (modelText == String.Empty)
                    continue;
                string type = model.Get(TYPE_FID);
                if (String.IsNullOrEmpty(type))
                {
                    DoLog("Error", "No type for Model " + modelText + ", cannot be loaded");
                    continue;
                }

                if (!buttons.IsSupported(type))
                {
                    DoLog("Warning", "Cannot use Model " + modelText + " as " + type + " type is not supported.");
                    continue;
                }

                if (!buttons.IsForAS5300MT(type))
                {
                    DoLog("Warning", "Cannot use Model " + modelText + " as " + type + " type is not supported.");
                    continue;
                }

                bNoModel = true;
                Model.AddModelRow(modelText, type);
                DoLog("Info", "Model " + modelText + " loaded");
            }

            DoLog("Info", "Done");
            ReportProgress(99, "Models Loaded");
            return bNoModel;
            #endregion
        }

        public void ConnectAndProcess(string Host, string Port, string UserName, string Password, string Domain)
        {
            m_Host = Host;
            m_Port = Port;
            m_UserName = UserName;
            m_Password = Password;
            m_Domain = Domain;

            int batch_no = 1;

            #region get users by domain
            ReportProgress(0, "Making web request to get users in domain");
            DoLog("Info", "Making web request to get users in domain " + m_Domain);
            if (!GetSaveWebServiceResponse(0, ""))
                return;
            if (Canceled)
            {
                DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
                return;
            }

            if (m_loginname_name.Count == 0)
            {
                DoLog("Info", "No user found in domain " + m_Domain);
                ReportProgress(100, "No user found in domain");
                return;
            }

            int division = m_loginname_name.Count/batch_no;
            if(division == batchSize)
            {
                bool GotUsersInDomain = GetSaveWebServiceResponse(0, "CheckForMoreUsers");
                if (!GotUsersInDomain)
                    return;
                batch_no++;
            }
            else
            { 
                ReportProgress(99, "Extracting user data complete.");
                DoLog("Info", "Extracting user data complete.");
                DoLog("Info", "Total users extracted successfully = " + m_loginname_name.Count);
                DoLog("Info", "Done.");
            }
            #endregion

            #region get devices in domain
            ReportProgress(0, "Making web request to get devices in domain");
            DoLog("Info", "Making web request to get devices in domain " + m_Domain);
            if (!GetSaveWebServiceResponse(1, ""))
                return;
            DoLog("Info", "Total devices extracted successfully = " + m_DeviceList.Count);
            DoLog("Info", "Done.");
            #endregion

            #region get directory no for each user and associated devices
            int counter = 0;
            int percent = 0;
            ReportProgress(0, "Making web requests to get directory number for each user");
            if (m_loginname_name.Count != 0)
            {
                foreach (var dict in m_loginname_name)
                {
                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(100, "Operation Canceled");
                        return;
                    }
                    counter++;
                    percent = (counter * 100) / m_loginname_name.Count;
                    if (percent == 100)
                        percent = 99;
                    DoLog("Info", "Making web request to get directory number for user " + dict.Key);
                    ReportProgress(percent, "Making web requests to get directory number for each user");
                    if (!GetSaveWebServiceResponse(2, dict.Key))
                        return;
                }
            }
            DoLog("Info", "Extracted directory number for each user");
            DoLog("Info", "Done.");
            #endregion

            #region get aliases for each users
            counter = 0;
            percent = 0;
            ReportProgress(0, "Making web requests to get alias for each user");
            if (m_loginname_name.Count != 0)
            {
                foreach (var dict in m_loginname_name)
                {
                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(100, "Operation Canceled");
                        return;
                    }
                    counter++;
                    percent = (counter * 100) / m_loginname_name.Count;
                    if (percent == 100)
                        percent = 99;
                    DoLog("Info", "Making web request to get aliases for user " + dict.Key);
                    ReportProgress(percent, "Making web requests to get aliases for each user");
                    if (!GetSaveWebServiceResponse(3, dict.Key))
                        return;
                }
            }
            DoLog("Info", "Extracted aliases for each user");
            DoLog("Info", "Done.");
            #endregion

            #region get users for each device
            if (m_DeviceList.Count != 0)
            {
                counter = 0;
                percent = 0;
                foreach (string device in m_DeviceList)
                {
                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(100, "Operation Canceled");
                        return;
                    }

                    counter++;
                    percent = (counter * 100) / m_DeviceList.Count;
                    if (percent == 100)
                        percent = 99;
                    ReportProgress(percent, "Making web requests to get users for each device");
                    DoLog("Info", "Making web request to get users for device " + device);
                    if (!GetSaveWebServiceResponse(4, device))
                        return;
                }
            }
            DoLog("Info", "Extracted users for each device");
            DoLog("Info", "Done.");
            #endregion

            ReportProgress(99, "Retrieved all the data");

            AddDataToStationDataTable();

            ReportProgress(99, "Retrieved all the data");

            #region Populate Summary Table
            ReportProgress(0, "Loading Site Evaluation Summary");
            DoLog("Info", "Loading Site Evaluation Summary");
            AddSummaryRow("Host", m_Host, "Site Evaluation");
            AddSummaryRow("Domain", m_Domain, "Site Evaluation");
            /*add blank row*/
            AddSummaryRow("", "", "", "");

            AddSummaryRow("Number of users in Domain " + m_Domain, m_loginname_ext.Count.ToString(), "Site Evaluation");

            /*add blank row*/
            AddSummaryRow("", "", "", "");

            //Add Loginname, Extension, Directory Number, Aliases
            #region add to Site Evaluation
            DoLog("Info", "Adding Loginname, Extension, Directory Number, Aliases to Site Evaluation Report");

            AddSummaryRow("Loginname", "Extension", "Directory Number", "Aliases");
            string sDirNum = "";
            string sAlias = "";
            string sLoginName = "";
            string sExt = "";
            foreach (var dict in m_loginname_ext)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }
                sLoginName = dict.Key;
                sExt = dict.Value;
                sDirNum = "";
                if (!m_loginname_direc.TryGetValue(sLoginName, out sDirNum))
                    sDirNum = "";
                sAlias = "";
                if (!m_loginname_alias.TryGetValue(sLoginName, out sAlias))
                    sAlias = "";
                AddSummaryRow(sLoginName, sExt, sDirNum, sAlias);
            }
            #endregion

            /*add blank row*/
            AddSummaryRow("", "", "", "");
            //Add all devices
            AddSummaryRow("Number of devices in Domain " + m_Domain, m_DeviceList.Count.ToString(), "Site Evaluation");
            /*add blank row*/
            AddSummaryRow("", "", "", "");

            #region add to Site Evaluation
            AddSummaryRow("Device", "", "Site Evaluation");
            foreach (string device in m_DeviceList)
            {
                AddSummaryRow(device, "", "", "");
            }
            #endregion

            /*add blank row*/
            AddSummaryRow("", "", "", "");

            //Add Device - users for device
            #region add to Site Evaluation
            if (m_device_users.Count != 0)
            {
                DoLog("Info", "Adding Device - Users for device to Site Evaluation Report");
                AddSummaryRow("Device", "Users for device", "", "");

                foreach (var dict in m_device_users)
                {

                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(100, "Operation Canceled");
                        return;
                    }

                    string sDevice = dict.Key;
                    List<string> list = dict.Value;
                    string sUsers = "";
                    foreach (string user in list)
                    {
                        sUsers = String.IsNullOrEmpty(sUsers) ? user : sUsers + ", " + user;
                    }
                    AddSummaryRow(sDevice, sUsers,"","");
                }
            }
            else
            {
                AddSummaryRow("Device", "No Data available for 'Users for any device'", "Site Evaluation");
            }
        #endregion

        DoLog("Info", "Done");
        ReportProgress(100, "File Loaded");
        #endregion
    }

        public void CreatePvnTable(string sCMConfig, string sASMConfig)
        {

            try
            {
                ReportProgress(0, "Loading Models");
                /*load model to station-button mapping*/
                DoLog("Info", "Loading models from " + sCMConfig);
                string modelFile = System.IO.Path.Combine(sCMConfig, "model.tbl");
                List<Galdevia.ProVision.Common.CommonModel.NetTableRecord> models = OpenForm(modelFile, false);

                if (models == null)
                {
                    DoLog("Error", "Table model cannot be opened.");
                    DoLog("Info", "Failed");
                    ReportProgress(100, "Migration Failed!");

                    return;
                }

                DoLog("Info", "Model loaded");
                ReportProgress(99, "");

                ReportProgress(0, "Loading ProVision config");
                string inFormName = "station";
                AS5300MTConfig.TARGET migrateTo = AS5300MTConfig.Instance.Target;
                if (migrateTo == AS5300MTConfig.TARGET.StationDetail)
                {
                    inFormName = "station-detail";
                }
                string outFile = System.IO.Path.Combine(sCMConfig, inFormName + ".tbl");
                List<Galdevia.ProVision.Common.CommonModel.NetTableRecord> stations = OpenForm(outFile, true);

                if (stations == null)
                {
                    DoLog("Error", "Table " + inFormName + " cannot be opened.");
                    DoLog("Info", "Failed");
                    ReportProgress(100, "Migration Failed!");
                    return;
                }

                StationButtons buttons = StationButtons.GetInstance(); ;

                DoLog("Info", inFormName + " loaded");
                ReportProgress(99, "");

                PvnAsmSipUser.Instance.StationData.Clear();

                ReportProgress(5, "Processing stations");
                DoLog("Info", "Processing stations");

                int step = 0;

                var list = new List<string>();
                foreach (StationRow wRow in Station.Rows)
                {
                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(100, "Operation Canceled");
                        return;
                    }
                    int status = (step++ * 100) / Station.Rows.Count;
                    ReportProgress(status, "Processing stations");
                    string sModel = !wRow.IsModelNull() ? wRow.Model.ToString() : "";
                    string sDomain = !wRow.IsDomainNull() ? wRow.Domain.ToString() : "";
                    string sDevice = wRow.Device.ToString();
                    string sType = "";

                    string sNewExt = !wRow.IsExtensionNull() ? wRow.Extension.ToString() : "";
                    string sFullName = wRow.FullName.ToString();
                    string sUserName = wRow.Username.ToString();
                    if (string.IsNullOrEmpty(sNewExt))
                    {
                        DoLog("Warning", "User " + sUserName + " not migrated as no extension assigned.");
                        continue;
                    }
                    if (sNewExt.Contains(" "))
                    {
                        Regex r = new Regex(@"\d{3}\s{1}\d{1}\s{1}\d{2}\s{1}\d{2}");
                        Match m = r.Match(sNewExt);
                        if (!(m.Groups.Count == 1))
                        {
                            DoLog("Warning", "User " + sUserName + " not migrated");
                        }
                        continue;
                    }

                    if (list.Contains(sNewExt))
                    {
                        DoLog("Warning", "User " + sUserName + " not migrated duplicate extension.");
                        continue;
                    }

                    if (string.IsNullOrEmpty(sModel))
                    {
                        DoLog("Warning", "Station " + sNewExt + " not migrated as no model assigned.");
                        continue;
                    }

                    if (string.IsNullOrEmpty(sDomain))
                    {
                        DoLog("Warning", "Station " + sNewExt + " not migrated as no domain assigned.");
                        continue;
                    }

                    bool bAdd = true;

                    if ((AS5300MTConfig.Instance.Replace == AS5300MTConfig.REPLACE.AddIfNotDefined) ||
                        (AS5300MTConfig.Instance.Replace == AS5300MTConfig.REPLACE.ReplaceExisiting))
                    {
                        for (int i = 0; i < stations.Count; i++)
                        {
                            if (stations[i].Get(EXTENSION_FID) == sNewExt)
                            {
                                if (AS5300MTConfig.Instance.Replace == AS5300MTConfig.REPLACE.AddIfNotDefined)
                                {
                                    DoLog("Warning", "Station " + sNewExt + " not migrated as already present.");
                                    bAdd = false;
                                    break;
                                }
                                else
                                {
                                    DoLog("Warning", "Station " + sNewExt + " replaced with SIP station.");
                                    stations.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                    }

                    if (bAdd)
                    {
                        foreach (Galdevia.ProVision.Common.CommonModel.NetTableRecord model in models)
                        {
                            string sModelName = model.Get(MODEL_FID);
                            if (sModelName == sModel)
                            {
                                list.Add(sNewExt);
                                string sButtons;
                                sType = model.Get(TYPE_FID);
                                sButtons = model.Get(SET_FID);
                                string port = AssignPort(sType);

                                Galdevia.ProVision.Common.CommonModel.NetTableRecord nr = new Galdevia.ProVision.Common.CommonModel.NetTableRecord();
                                /*add fids from Source File*/
                                nr.Set(EXTENSION_FID, sNewExt);
                                nr.Set(MSG_LAMP_EXT, sNewExt);
                                nr.Set(EMERGENCY_LOC_EXT, sNewExt);
                                nr.Set(TYPE_FID, sType);
                                nr.Set(SET_FID, sButtons);

                                nr.Set(TYPE_OF_3PCC_FID, "Galdevia");
                                nr.Set(SIP_TRUNK_FID, "aar");
                                nr.Set(NAME_FID, sFullName);
                                nr.Set(PORT_FID, port);
                                if (migrateTo == AS5300MTConfig.TARGET.StationDetail)
                                {
                                    nr.Set(MODEL_NAME_FID, sModelName);
                                }

                                /*Add FIDS from Source file*/
                                /*FIDS to be ignored*/
                                foreach (int fid in model.Keys())
                                {
                                    if (fid == MODEL_FID || fid == GENERATED_FID || fid == EXTENSION_FID || fid == NAME_FID || fid == PORT_FID || fid == MSG_LAMP_EXT || fid == EMERGENCY_LOC_EXT || fid == MODEL_NAME_FID)
                                        continue;
                                    nr.Set(fid, model.Get(fid));
                                }

                                /*mark fid for update*/
                                nr.Set(GENERATED_FID, MARK_TO_SEND);

                                stations.Add(nr);

                                AddSubscriberRow(sNewExt, sType);
                                DoLog("Info", "Station " + sNewExt + " migrated using model " + sModelName + ".");

                                break;
                            }
                        }

                        var aRows = User.Select("Username='" + sUserName.Replace("'", "''") + "'");
                        foreach (var row in aRows)
                        {
                            PvnAsmSipUser.Station_Data sData = new PvnAsmSipUser.Station_Data(sUserName, sNewExt,sDomain, row["FirstName"].ToString(), row["LastName"].ToString(), row["Language"].ToString(), row["Timezone"].ToString());
                            PvnAsmSipUser.Instance.AddStationData(sData);
                        }
                    }
                }
                ReportProgress(0, "");

                if (PvnAsmSipUser.Instance.StationData.Count > 0)
                {
                    DoLog("Info", "Loading Target SIP User tables");
                    PvnAsmSipUser.Instance.Load(sASMConfig, this);

                    if (PvnAsmSipUser.Instance.AsmTableRecs.Count == 0)
                    {
                        ReportProgress(100, "Migration Failed!");
                        ExceptionHandled = true;
                        throw new System.Exception("Failed to load Target SMGR tables");
                    }
                    DoLog("Info", "Loading Target SIP User tables complete");

                    PvnAsmSipUser.Instance.ClearAsmTables(AS5300MTConfig.Instance.Replace);

                    if (AS5300MTConfig.Instance.Replace == AS5300MTConfig.REPLACE.ReplaceExisiting)
                    {
                        DoLog("Info", "Existing records removed from target SMGR SIP User tables.");
                    }

                    DoLog("Info", "Populating target SIP User tables");
                    step = 0;
                    foreach (PvnAsmSipUser.Station_Data sData in PvnAsmSipUser.Instance.StationData)
                    {
                        if (Canceled)
                        {
                            DoLog("Warning", "Operation Canceled");
                            ReportProgress(100, "Operation Canceled");
                            return;
                        }
                        int status = (step++ * 100) / PvnAsmSipUser.Instance.StationData.Count;
                        ReportProgress(status, "Populating target SMGR SIP User tables");
                        if (PvnAsmSipUser.Instance.AddSipUsers(sData))
                        {
                            DoLog("Info", sData.LoginName + " added to target SMGR SIP User tables.");
                        }
                        else
                        {
                            DoLog("Error", "Failed to add " + sData.Username + " to target SMGR SIP User tables.");
                        }

                    }
                    DoLog("Info", "Populating target SIP User tables complete");
                }
                else
                {
                    DoLog("Warning", "No valid extension data available to populate target SMGR SIP User tables.");
                }


                Galdevia.ProVision.Common.CommonModel.BaseDevice.SaveForm(stations, outFile);
                PvnAsmSipUser.Instance.SaveAsmTables();
            }

            catch (Exception e)
            {
                Canceled = true;
                DoLog("Error", e.Message);
                DoLog("Error", "Operation Canceled.");
                ReportProgress(100, "Operation Canceled");
            }
        }

        public void CompleteMigrationReport()
        {
            Summary.Clear();
            Summary.AddSummaryRow("Number of stations migrated", tableSubscribers.Rows.Count.ToString(), "", "");

            DoLog("Info", "Done");
            ReportProgress(100, "Migration complete!");

            
        }

       
        private string AssignPort(string sType)
        {
            if (sType.StartsWith("9601"))
                return "WT";
            else if (sType.ToLower().Equals("h.323") ||
                (sType.StartsWith("46")) ||
                (sType.StartsWith("96") &&
                !sType.StartsWith("9601")))
                return "IP";
            else if (sType.ToLower().Equals("virtual"))
                return "";
            else if (sType.StartsWith("CS1"))
                return "IP";
            else
                return "X";
        }

        private void AddSubscriberRow(string sExt, string sType)
        {
            Subscribers.AddSubscribersRow(sExt, sType);
        }


        #endregion



        #region Populate Station Data Table
        public void AddDataToStationDataTable()
        {
            string sFullName = "";
            string sLoginName = "";
            string sExt = "";
            string sDevice = "";
            int step = 0;
            foreach (var dict in m_loginname_ext)
            {
                sLoginName = dict.Key;
                sExt = dict.Value;
                sFullName = ""; sDevice = "";
                m_loginname_name.TryGetValue(sLoginName, out sFullName);          
                string[] splitname = sLoginName.Split('@');
                step++;
                int percent = (step * 100) / m_loginname_ext.Count;
                foreach (var deviceuserlistdict in m_device_users)
                {
                    var list = new List<string>();
                    if (deviceuserlistdict.Value.Contains(sLoginName))
                    {
                        sDevice = String.IsNullOrEmpty(sDevice) ? deviceuserlistdict.Key : sDevice + ", " + deviceuserlistdict.Key;
                    }
                }
                
                Station.AddStationRow(splitname[0], sExt, sDevice, sFullName, m_Domain,"");
            }
        }

        private string GetDeviceTypeFromFile(string strFile)
        {
            string strDeviceType = "";
            int iVal = 0;

            System.IO.StringReader oReader = new System.IO.StringReader(strFile);
            string sLine = "";

            sLine = oReader.ReadLine();
            string[] ch = sLine.Split(' ');

            if (int.TryParse(ch[1],out iVal))
                strDeviceType = ch[1];

            return strDeviceType;

        }
       
        #endregion

        #region Web Site Response Handlers
        private string GetKeyValue(string varKey, Dictionary<string, string> dictCollection)
        {
            string sValue = "";
            foreach (var dict in dictCollection)
            {
                if (varKey == dict.Key)
                {
                    sValue = dict.Value;
                    break;
                }
            }
            return sValue;
        }

        private void SaveUserData(System.Xml.XmlDocument xmlDoc, System.Xml.XmlNode node, System.Xml.XmlNamespaceManager namespaceManager)
        {
            System.Xml.XmlAttribute attrType = node.Attributes["xsi:type"];
            string sValue = "";
            string sLoginName = "";
            string sTimeZone = "";
            string sEmail = "";

            if (attrType.Value.EndsWith(":UserDO"))
            {
                sLoginName = node.SelectSingleNode("name").InnerText;
               
                try
                {
                    if (sLoginName == "")
                    {
                        DoLog("Warning", "Invalid record found."); 
                        return;
                    }
                    else
                    {
                        var splitusername = sLoginName.Split('@');
                        username = splitusername[0];
                        sEmail = splitusername[1];
                        long result = 0;
                        if(long.TryParse(username, out result))
                            m_loginname_ext.Add(sLoginName, result.ToString());
                        else
                        {
                            m_loginname_ext.Add(sLoginName, "");
                            DoLog("Warning", "Cannot assign username=" + username + " to extension, as extension should be numeric");
                        }
                    }

                    string fullname = "";
                    if (node.SelectSingleNode("lastName").InnerText == "")
                        fullname = node.SelectSingleNode("firstName").InnerText;
                    else if (node.SelectSingleNode("firstName").InnerText == "")
                        fullname = node.SelectSingleNode("lastName").InnerText;
                    else
                        fullname = node.SelectSingleNode("lastName").InnerText + ", " + node.SelectSingleNode("firstName").InnerText;
                    m_loginname_name.Add(sLoginName, fullname);

                    /*Preferred Language*/
                    string locale = ""; string locName = "";
                    string sLocaleIdVal = node.SelectSingleNode("locale").Attributes["href"].Value;

                    if (string.IsNullOrEmpty(sLocaleIdVal))
                    {
                        DoLog("Warning", "No value found for 'Preferred Language' for " + sLoginName + ".");
                    }
                    else
                    {
                        if (sLocaleIdVal.Contains("#"))
                        {
                            sLocaleIdVal = sLocaleIdVal.Substring(1);
                            //Get Language from multiRef localeNaturalKeyDO for Preferred Language
                            bool nAvailable = false;
                            foreach (System.Xml.XmlNode nodeDevCPref in xmlDoc.DocumentElement.SelectNodes(XML_MAIN + XML_MULTIREF, namespaceManager))
                            {
                                System.Xml.XmlAttribute attrTemp = nodeDevCPref.Attributes["xsi:type"];
                                if (attrTemp.Value.EndsWith(":LocaleNaturalKeyDO") && nodeDevCPref.Attributes["id"].Value == sLocaleIdVal)
                                {
                                    locName = nodeDevCPref.SelectSingleNode("name").InnerText;
                                    locale = GetKeyValue(locName, mapLocale);
                                    nAvailable = true;
                                    if (locale == "")
                                    {
                                        locale = nodeDevCPref.SelectSingleNode("name").InnerText;
                                        DoLog("Warning", "Preferred Language is in different format for " + sLoginName + ".");
                                    }
                                }
                                if (nAvailable)
                                    break;
                            }
                        }
                        else
                        {
                            DoLog("Warning", "Invalid entry found for 'Preferred Language' for " + sLoginName + ".");
                        }
                    }

                    /*timezone*/
                    string sTimeZoneIdVal = node.SelectSingleNode("timezone").Attributes["href"].Value;
                    if (string.IsNullOrEmpty(sTimeZoneIdVal))
                    {
                        DoLog("Warning", "No value found for 'Time Zone' for " + sLoginName + ".");
                    }
                    else
                    {
                        if (sTimeZoneIdVal.Contains("#"))
                        {
                            sTimeZoneIdVal = sTimeZoneIdVal.Substring(1);
                            //Get Time Zone from multiRef TimeZoneNaturalKeyDO
                            bool nAvailable = false;
                            foreach (System.Xml.XmlNode nodeDevCPref in xmlDoc.DocumentElement.SelectNodes(XML_MAIN + XML_MULTIREF, namespaceManager))
                            {
                                System.Xml.XmlAttribute attrTemp = nodeDevCPref.Attributes["xsi:type"];
                                if (attrTemp.Value.EndsWith(":TimeZoneNaturalKeyDO") && nodeDevCPref.Attributes["id"].Value == sTimeZoneIdVal)
                                {
                                    sValue = nodeDevCPref.SelectSingleNode("name").InnerText;
                                    sTimeZone = GetKeyValue(sValue, mapTimeZone);
                                    nAvailable = true;
                                    if (sTimeZone == "")
                                    {
                                        sTimeZone = nodeDevCPref.SelectSingleNode("name").InnerText;
                                        DoLog("Warning", "Time Zone is in different format for " + sLoginName + ".");
                                    }
                                }
                                if (nAvailable)
                                    break;
                            }
                        }
                        else
                        {
                            DoLog("Warning", "Invalid entry found for 'Time Zone' for " + sLoginName + ".");
                        }
                    }
                    User.AddUserRow(username, sEmail, node.SelectSingleNode("firstName").InnerText, node.SelectSingleNode("lastName").InnerText, locale, sTimeZone);

                    DoLog("Info", "Extraction of " + sLoginName + " data complete.");
                }
                catch
                {
                    DoLog("Error", "Invalid node found for user " + sLoginName + ".");
                }
            }
        }
        #endregion

    }
}

#pragma warning restore 1591
