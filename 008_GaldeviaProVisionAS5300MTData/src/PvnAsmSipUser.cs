using System.Collections.Generic;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.AS5300MT.Data
{
    /// <summary>
    /// Writes the migrated AS5300 users as SIP users into the forms of a Session Manager (SMGR)
    /// config: the user and its communication profile. The SMGR forms and their field IDs are not
    /// in the tree; they are named here, once, as HSMT (024) names them: every form is keyed by the
    /// login name in LOGIN_NAME_FID, and field N is (N &lt;&lt; 16) | 0xFF00.
    /// </summary>
    public class PvnAsmSipUser
    {
        #region SMGR forms and fields

        private const string SIP_USER_FORM = "sip user";
        private const string COMM_PROFILE_FORM = "sip user communication profile";
        private static readonly string[] FORMS = { SIP_USER_FORM, COMM_PROFILE_FORM };

        private const int GENERATED_FID = 1;
        private const string MARK_TO_SEND = "n";
        private const int LOGIN_NAME_FID = 0x72FF00;

        // sip user
        private const int FIRST_NAME_FID = 0x02FF00;
        private const int LAST_NAME_FID = 0x03FF00;
        private const int LANGUAGE_FID = 0x04FF00;
        private const int TIME_ZONE_FID = 0x06FF00;

        // sip user communication profile
        private const int EXTENSION_FID = 0x02FF00;

        #endregion

        /// <summary>
        /// An AS5300 user with the extension and SIP domain it is migrated to.
        /// </summary>
        public struct Station_Data
        {
            public string Username;
            public string Extension;
            public string Domain;
            public string FirstName;
            public string LastName;
            public string Language;
            public string TimeZone;

            public Station_Data(string username, string extension, string domain, string firstName, string lastName, string language, string timeZone)
            {
                Username = username;
                Extension = extension;
                Domain = domain;
                FirstName = firstName;
                LastName = lastName;
                Language = language;
                TimeZone = timeZone;
            }

            /// <summary>
            /// The SIP user's login name, the AS5300 user name at the SIP domain.
            /// </summary>
            public string LoginName
            {
                get { return Username + "@" + Domain; }
            }
        }

        private static readonly PvnAsmSipUser mInstance = new PvnAsmSipUser();

        private readonly List<Station_Data> mStationData = new List<Station_Data>();
        private readonly Dictionary<string, List<NetTableRecord>> mAsmTableRecs = new Dictionary<string, List<NetTableRecord>>();
        private string mAsmConfig;

        public event AS5300DataSet.LogEventDelegate LogEvent;

        private PvnAsmSipUser()
        {
        }

        public static PvnAsmSipUser Instance
        {
            get { return mInstance; }
        }

        public List<Station_Data> StationData { get { return mStationData; } }

        /// <summary>
        /// The records of the SMGR forms by form name; empty when the config could not be loaded.
        /// </summary>
        public Dictionary<string, List<NetTableRecord>> AsmTableRecs { get { return mAsmTableRecs; } }

        public void AddStationData(Station_Data stationData)
        {
            mStationData.Add(stationData);
        }

        /// <summary>
        /// Reads the SMGR forms of the config; a form the config lacks starts empty.
        /// </summary>
        public void Load(string asmConfig, AS5300DataSet data)
        {
            mAsmConfig = asmConfig;
            mAsmTableRecs.Clear();
            if (!Directory.Exists(asmConfig))
            {
                DoLog("Error", "SMGR config " + asmConfig + " not found.");
                return;
            }
            foreach (string form in FORMS)
            {
                string path = FormPath(form);
                mAsmTableRecs.Add(form, File.Exists(path) ? BaseDevice.LoadForm(path) : new List<NetTableRecord>());
            }
        }

        /// <summary>
        /// Delete all empties the forms; replace existing removes the records of the users about to
        /// be added; add if not defined keeps them (AddSipUsers then skips those users).
        /// </summary>
        public void ClearAsmTables(AS5300MTConfig.REPLACE replace)
        {
            foreach (List<NetTableRecord> records in mAsmTableRecs.Values)
            {
                if (replace == AS5300MTConfig.REPLACE.DeleteAll)
                {
                    records.Clear();
                }
                else if (replace == AS5300MTConfig.REPLACE.ReplaceExisiting)
                {
                    records.RemoveAll(r => mStationData.Exists(s => s.LoginName == r.Get(LOGIN_NAME_FID)));
                }
            }
        }

        /// <summary>
        /// Adds the user and its communication profile; a user already in the config is skipped.
        /// </summary>
        public bool AddSipUsers(Station_Data station)
        {
            string login = station.LoginName;
            if (mAsmTableRecs[SIP_USER_FORM].Exists(r => r.Get(LOGIN_NAME_FID) == login))
            {
                DoLog("Warning", "SIP user " + login + " skipped as already present.");
                return false;
            }

            NetTableRecord user = NewRecord(SIP_USER_FORM, login);
            user.Set(FIRST_NAME_FID, station.FirstName);
            user.Set(LAST_NAME_FID, station.LastName);
            user.Set(LANGUAGE_FID, station.Language);
            user.Set(TIME_ZONE_FID, station.TimeZone);

            NetTableRecord profile = NewRecord(COMM_PROFILE_FORM, login);
            profile.Set(EXTENSION_FID, station.Extension);
            return true;
        }

        public void SaveAsmTables()
        {
            foreach (KeyValuePair<string, List<NetTableRecord>> form in mAsmTableRecs)
            {
                BaseDevice.SaveForm(form.Value, FormPath(form.Key));
            }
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
            record.Set(LOGIN_NAME_FID, login);
            record.Set(GENERATED_FID, MARK_TO_SEND);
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
