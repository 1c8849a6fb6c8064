using System.Collections.Generic;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.HSMT.Data
{
    /// <summary>
    /// Writes the migrated stations as SIP users into the forms of a Session Manager (SMGR) config:
    /// the users, their communication profiles, buttons and private contacts. The SMGR forms and
    /// their field IDs are not in the tree; they are named here, once. The buttons take the fields
    /// HSMTDataSet names, every form is keyed by the login name (extension@domain) in
    /// LOGIN_NAME_FID, and the other fields follow the form-field rule of those IDs: field N is
    /// (N &lt;&lt; 16) | 0xFF00.
    /// </summary>
    public class PvnAsmSipUser
    {
        #region SMGR forms and fields

        public const string SIP_USER_FORM = "sip user";
        public const string COMM_PROFILE_FORM = "sip user communication profile";
        public const string BUTTONS_FORM = "sip user buttons";
        private const string PRIVATE_CONTACTS_FORM = "sip user private contacts";
        private static readonly string[] FORMS = { SIP_USER_FORM, COMM_PROFILE_FORM, BUTTONS_FORM, PRIVATE_CONTACTS_FORM };

        // sip user
        public const int FIRST_NAME_FID = 0x02FF00;
        public const int LAST_NAME_FID = 0x03FF00;
        public const int LANGUAGE_FID = 0x04FF00;
        private const int COMM_PASSWORD_FID = 0x05FF00;

        // sip user communication profile
        public const int EXTENSION_FID = 0x02FF00;
        public const int SET_TYPE_FID = 0x03FF00;
        private const int SECURITY_CODE_FID = 0x04FF00;
        private const int PRIMARY_SM_FID = 0x05FF00;
        private const int SECONDARY_SM_FID = 0x06FF00;
        private const int ORIGINATION_SEQ_FID = 0x07FF00;
        private const int TERMINATION_SEQ_FID = 0x08FF00;
        private const int HOME_LOCATION_FID = 0x09FF00;
        private const int EMERGENCY_ORIGINATION_SEQ_FID = 0x0AFF00;
        private const int EMERGENCY_TERMINATION_SEQ_FID = 0x0BFF00;
        private const int ENDPOINT_SYSTEM_FID = 0x0CFF00;
        private const int PRESENCE_PROFILE_FID = 0x0DFF00;

        // sip user buttons: a button's data fields, in order
        public static readonly int[] DATA_FIDS = { HSMTDataSet.DATA1_FID, HSMTDataSet.DATA2_FID, HSMTDataSet.DATA3_FID,
            HSMTDataSet.DATA4_FID, HSMTDataSet.DATA5_FID, HSMTDataSet.DATA6_FID };

        // sip user private contacts
        private const int CONTACT_NAME_FID = 0x02FF00;
        private const int CONTACT_NUMBER_FID = 0x03FF00;

        #endregion

        #region Types

        public struct Station_Data
        {
            public string Extension;
            public string Domain;
            public string FirstName;
            public string LastName;
            public string Type;
            public string Language;
            public string SecurityCode;

            public Station_Data(string extension, string domain, string firstName, string lastName, string type, string language, string securityCode)
            {
                Extension = extension;
                Domain = domain;
                FirstName = firstName;
                LastName = lastName;
                Type = type;
                Language = language;
                SecurityCode = securityCode;
            }
        }

        /// <summary>
        /// The data of a CM button; FeatureInfo tells which of the button's data fields take them.
        /// </summary>
        public struct Station_KeyData
        {
            public CMFeatureInfo FeatureInfo;
            public string[] Data;

            public Station_KeyData(CMFeatureInfo featureInfo, string data1, string data2, string data3)
            {
                FeatureInfo = featureInfo;
                Data = new string[] { data1, data2, data3 };
            }
        }

        /// <summary>
        /// A button of a SIP user; KeyNum is its position ("3", "F2" on the second page, "E5" on a
        /// button module).
        /// </summary>
        public struct Station_Buttons
        {
            public string Extension;
            public string Domain;
            public string KeyNum;
            public string Feature;
            public string Label;
            public Station_KeyData KeyData;

            public Station_Buttons(string extension, string domain, string keyNum, string feature, string label, Station_KeyData keyData)
            {
                Extension = extension;
                Domain = domain;
                KeyNum = keyNum;
                Feature = feature;
                Label = label;
                KeyData = keyData;
            }
        }

        /// <summary>
        /// A contact of a station's phone backup.
        /// </summary>
        public struct PhoneBackup_Data
        {
            public string Extension;
            public string Type;
            public string ContactName;
            public string ContactNumber;

            public PhoneBackup_Data(string extension, string type, string contactName, string contactNumber)
            {
                Extension = extension;
                Type = type;
                ContactName = contactName;
                ContactNumber = contactNumber;
            }
        }

        #endregion

        private static readonly PvnAsmSipUser mInstance = new PvnAsmSipUser();

        private readonly List<Station_Data> mStationData = new List<Station_Data>();
        private readonly List<Station_Buttons> mStationButtons = new List<Station_Buttons>();
        private readonly List<PhoneBackup_Data> mPrivateContacts = new List<PhoneBackup_Data>();
        private readonly Dictionary<string, List<NetTableRecord>> mAsmTableRecs = new Dictionary<string, List<NetTableRecord>>();
        // Login names of the users added since the last Load; only they take buttons and contacts.
        private readonly HashSet<string> mAddedUsers = new HashSet<string>();
        private string mAsmConfig;
        private HSMTDataSet mData;

        /// <summary>
        /// The communication profile settings every new SIP user gets.
        /// </summary>
        public PvnAsmUserCommunicationProfileSettings communicationProfileSettings = new PvnAsmUserCommunicationProfileSettings();

        public event LogEventDelegate LogEvent;

        private PvnAsmSipUser()
        {
        }

        public static PvnAsmSipUser Instance
        {
            get { return mInstance; }
        }

        public List<Station_Data> StationData { get { return mStationData; } }
        public List<Station_Buttons> StationButtons { get { return mStationButtons; } }
        public List<PhoneBackup_Data> PrivateContacts { get { return mPrivateContacts; } }

        /// <summary>
        /// The records of the SMGR forms by form name; empty when the config could not be loaded.
        /// </summary>
        public Dictionary<string, List<NetTableRecord>> AsmTableRecs { get { return mAsmTableRecs; } }

        public void AddStationData(Station_Data stationData)
        {
            mStationData.Add(stationData);
        }

        public void AddSetButtons(Station_Buttons button)
        {
            mStationButtons.Add(button);
        }

        public void AddPrivateContacts(PhoneBackup_Data contact)
        {
            mPrivateContacts.Add(contact);
        }

        /// <summary>
        /// Reads the SMGR forms of the config; a form the config lacks starts empty.
        /// </summary>
        public void Load(string asmConfig, HSMTDataSet data)
        {
            mAsmConfig = asmConfig;
            mData = data;
            mAddedUsers.Clear();
            mAsmTableRecs.Clear();
            if (!Directory.Exists(asmConfig))
            {
                DoLog("Error", "SMGR config " + asmConfig + " not found.");
                return;
            }
            foreach (string form in FORMS)
            {
                string path = FormPath(form);
                List<NetTableRecord> records = File.Exists(path) ? BaseDevice.LoadForm(path) : new List<NetTableRecord>();
                if (records == null)
                {
                    DoLog("Error", "Table " + form + " cannot be opened.");
                    mAsmTableRecs.Clear();
                    return;
                }
                mAsmTableRecs.Add(form, records);
            }
        }

        public void ClearAsmTables(HSMTConfig.REPLACE replace)
        {
            if (replace != HSMTConfig.REPLACE.DeleteAll)
            {
                return;
            }
            foreach (List<NetTableRecord> records in mAsmTableRecs.Values)
            {
                records.Clear();
            }
        }

        /// <summary>
        /// Adds the user and its communication profile. A user already in the config is kept
        /// when only new users are added, else replaced with all its records.
        /// </summary>
        public bool AddSipUsers(Station_Data station, PvnAsmUserCommunicationProfileSettings settings)
        {
            string login = LoginName(station.Extension, station.Domain);
            if (mAsmTableRecs[SIP_USER_FORM].Exists(r => r.Get(HSMTDataSet.LOGIN_NAME_FID) == login))
            {
                if (HSMTConfig.Instance.Replace == HSMTConfig.REPLACE.AddIfNotDefined)
                {
                    DoLog("Warning", "SIP user " + login + " skipped as already present.");
                    return false;
                }
                foreach (List<NetTableRecord> records in mAsmTableRecs.Values)
                {
                    records.RemoveAll(r => r.Get(HSMTDataSet.LOGIN_NAME_FID) == login);
                }
                DoLog("Warning", "SIP user " + login + " replaced.");
            }

            NetTableRecord user = NewRecord(SIP_USER_FORM, login);
            user.Set(FIRST_NAME_FID, station.FirstName);
            user.Set(LAST_NAME_FID, station.LastName);
            user.Set(LANGUAGE_FID, station.Language);
            if (HSMTConfig.Instance.HSMTUseStationPassword)
            {
                user.Set(COMM_PASSWORD_FID, station.SecurityCode);
            }

            NetTableRecord profile = NewRecord(COMM_PROFILE_FORM, login);
            profile.Set(EXTENSION_FID, station.Extension);
            profile.Set(SET_TYPE_FID, station.Type);
            profile.Set(SECURITY_CODE_FID, station.SecurityCode);
            profile.Set(PRIMARY_SM_FID, settings.PrimarySessionManager);
            profile.Set(SECONDARY_SM_FID, settings.SecondarySessionManager);
            profile.Set(ORIGINATION_SEQ_FID, settings.OriginationSequence);
            profile.Set(TERMINATION_SEQ_FID, settings.TerminationSequence);
            profile.Set(HOME_LOCATION_FID, settings.HomeLocation);
            profile.Set(EMERGENCY_ORIGINATION_SEQ_FID, settings.EmergencyCallingOriginalSequence);
            profile.Set(EMERGENCY_TERMINATION_SEQ_FID, settings.EmergencyCallingTerminationSequence);
            profile.Set(ENDPOINT_SYSTEM_FID, settings.EndpointProfileSystem);
            profile.Set(PRESENCE_PROFILE_FID, settings.PresenceProfile);
            mAddedUsers.Add(login);
            return true;
        }

        /// <summary>
        /// Adds the button to its user, labelled as in the phone backup. The button's data go into
        /// the data fields ButtonChanger.txt names for its feature.
        /// </summary>
        public bool AddSipUserButton(Station_Buttons button)
        {
            string login = LoginName(button.Extension, button.Domain);
            if (!mAddedUsers.Contains(login))
            {
                return false;
            }
            mData.AddLabels(ref button);

            NetTableRecord record = NewRecord(BUTTONS_FORM, login);
            record.Set(HSMTDataSet.NUMBER_FID, button.KeyNum);
            record.Set(HSMTDataSet.FEATURE_TYPE_FID, button.Feature);
            CMFeatureInfo info = button.KeyData.FeatureInfo;
            int next = 0;
            for (int i = 0; i < info.GetNumData(button.Feature) && i < DATA_FIDS.Length; i++)
            {
                if (!string.IsNullOrEmpty(info.GetParam(button.Feature, i)) && next < button.KeyData.Data.Length)
                {
                    record.Set(DATA_FIDS[i], button.KeyData.Data[next++]);
                }
            }
            record.Set(HSMTDataSet.LABEL_FID, button.Label);
            return true;
        }

        /// <summary>
        /// Adds the contact to the user migrated from the contact's station.
        /// </summary>
        public bool AddSipUserPrivateContats(PhoneBackup_Data contact)
        {
            foreach (Station_Data station in mStationData)
            {
                string login = LoginName(station.Extension, station.Domain);
                if (station.Extension == contact.Extension && mAddedUsers.Contains(login))
                {
                    NetTableRecord record = NewRecord(PRIVATE_CONTACTS_FORM, login);
                    record.Set(CONTACT_NAME_FID, contact.ContactName);
                    record.Set(CONTACT_NUMBER_FID, contact.ContactNumber);
                    return true;
                }
            }
            return false;
        }

        public void SaveAsmTables()
        {
            foreach (KeyValuePair<string, List<NetTableRecord>> form in mAsmTableRecs)
            {
                BaseDevice.SaveForm(form.Value, FormPath(form.Key));
            }
        }

        private static string LoginName(string extension, string domain)
        {
            return extension + "@" + domain;
        }

        private string FormPath(string form)
        {
            return Path.Combine(mAsmConfig, form + ".tbl");
        }

        /// <summary>
        /// A new record of the form for the user, marked to be sent.
        /// </summary>
        private NetTableRecord NewRecord(string form, string login)
        {
            NetTableRecord record = new NetTableRecord();
            record.Set(HSMTDataSet.LOGIN_NAME_FID, login);
            record.Set(HSMTDataSet.GENERATED_FID, HSMTDataSet.MARK_TO_SEND);
            mAsmTableRecs[form].Add(record);
            return record;
        }

        private void DoLog(string sLvl, string sDesc)
        {
            if (LogEvent != null)
                LogEvent(sLvl, sDesc);
        }
    }
}
